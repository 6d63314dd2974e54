/*
 * Reads and writes scanner attributes through three native SCNAPI32 calls on the one scanner
 * handle given at construction. Each get or set builds an 84-byte block in unmanaged memory
 * holding its size, API type, attribute number and data type, and passes it to the native call.
 * One-byte and two-byte values travel inline at offset 20. Strings and arrays use a separate
 * unmanaged buffer whose length sits at offset 20 and whose address is at offset 24. SetAttrib
 * declares the data type that NumberToType gives, while GetAttrib uses the type the native call
 * reports back.
 */
using System;
using System.Runtime.InteropServices; 

using Symbol.Exceptions;
using Symbol.Marshaller;     

namespace Symbol.Barcode
{

	internal class RSMMarshal
	{

		#region PInvoke_register

		[DllImport("SCNAPI32.dll")]            
		static extern uint SCAN_RSMGetSupportedAttributes(
			IntPtr  hScanner,
			ATTRIB_NUMBER[] lpAttribList,
			ref uint    lpdwAttribCount);

		[DllImport("SCNAPI32.dll")]            
		static extern uint SCAN_RSMGetAttribute(
			IntPtr  hScanner,
			ATTRIB_VALUE_TYPE eReqType,
			IntPtr  lpAttrib);

		[DllImport("SCNAPI32.dll")]            
		static extern uint SCAN_RSMSetAttribute (
			IntPtr  hScanner,
			IntPtr  lpAttrib );

		#endregion

		/// <summary>
		/// Native scanner handle passed to every SCAN_RSM call; this class only stores it and never
		/// releases it.
		/// </summary>
		private IntPtr m_hScanner;
		
		/// <summary>
		/// Element type read from offset 28 by the latest GetAttrib of an ARRAY attribute; every
		/// GetAttrib first resets it to UNTYPED.
		/// </summary>
		internal ATTRIB_TYPE m_ArraySubType = ATTRIB_TYPE.UNTYPED;

		internal RSMMarshal(IntPtr hScanner)
		{
			m_hScanner = hScanner;
		}

		/// <summary>
		/// Returns every attribute number the scanner supports. The first call passes a null list
		/// only to learn the count, so it is expected to answer E_SCN_BUFFERTOOSMALL.
		/// </summary>
		internal ATTRIB_NUMBER[] GetAllAttribs()
		{
			uint       nodeBufSz = 0;
			Results    eRetVal = Results.SUCCESS;
			ATTRIB_NUMBER[] ppNodes = null;
			
			// Get the attribute count
			// Create a buffer and retrieve the list
			eRetVal = (Results)SCAN_RSMGetSupportedAttributes(
				m_hScanner,
				ppNodes,
				ref nodeBufSz
				);
	
			// Buffer-too-small is accepted here because the probe supplied no list; any other
			// non-success code stops before the second call.
			if(eRetVal != Results.SUCCESS && eRetVal != Results.E_SCN_BUFFERTOOSMALL)
				throw new OperationFailureException("Get all supported attributes failed : " + eRetVal.ToString(), eRetVal);

			// nodeBufSz now holds the count from the probe, so 12 supported attributes give a
			// 12-element list; the second call must then succeed outright.
			ppNodes = new ATTRIB_NUMBER[nodeBufSz];

			eRetVal = (Results)SCAN_RSMGetSupportedAttributes(
				m_hScanner,
				ppNodes,
				ref nodeBufSz
				);

			if(eRetVal != Results.SUCCESS)
				throw new OperationFailureException("Get all supported attributes failed : " + eRetVal.ToString(), eRetVal);
	
			return ppNodes;
		}


		/// <summary>
		/// Returns the raw bytes of one attribute: two bytes for USHORT, one byte for other inline
		/// types, or a copy of a string or array. Strings and arrays take a second native call,
		/// because the first one only reports their type and length by answering
		/// E_SCN_BUFFERTOOSMALL.
		/// </summary>
		internal byte[] GetAttrib(ATTRIB_NUMBER AttribNumber, ATTRIB_VALUE_TYPE AttribValueType)
		{
			Results retVal;
			Int16 cbValue = 0;
			byte[]  value = null;

			// Cleared up front so a non-array read never keeps the subtype left by an earlier
			// array read.
			m_ArraySubType = ATTRIB_TYPE.UNTYPED;

			const int BARCODE_ATTRIB_SIZE = 84;

			IntPtr lpBarcodeData = SymbolMarshal.AllocHGlobal(BARCODE_ATTRIB_SIZE);
			IntPtr pAry = IntPtr.Zero;

			Marshal.WriteInt32(lpBarcodeData, 0, BARCODE_ATTRIB_SIZE);		// Size
			Marshal.WriteInt32(lpBarcodeData, 4, 16);						// API Type
			Marshal.WriteInt32(lpBarcodeData, 8, (int)AttribNumber);		// RSM Attribute
			Marshal.WriteInt32(lpBarcodeData, 12, 0);						// Data Type

			retVal = (Results)SCAN_RSMGetAttribute(
				m_hScanner,
				AttribValueType,
				lpBarcodeData
				);

			// Too-small is the normal first answer for strings and arrays, so only other failures
			// stop here.
			if(retVal != Results.SUCCESS && retVal != Results.E_SCN_BUFFERTOOSMALL)
				throw new OperationFailureException("Get attribute failed : " + retVal.ToString(), retVal);

			// The native call fills in the data type at offset 12, which went out as 0; both
			// branches below depend on it.
			ATTRIB_TYPE eType = (ATTRIB_TYPE) Marshal.ReadInt32(lpBarcodeData, 12);

			if(retVal == Results.E_SCN_BUFFERTOOSMALL)
			{
				if (eType == ATTRIB_TYPE.STRING || eType == ATTRIB_TYPE.ARRAY)
				{
					// For a string this length counts two-byte characters including the
					// terminator; for an array it counts bytes.
					cbValue = Marshal.ReadInt16(lpBarcodeData, 20);
					if (eType == ATTRIB_TYPE.STRING)
					{
						pAry = SymbolMarshal.AllocHGlobal(cbValue * 2);
						// The returned copy drops the two-byte terminator: cbValue 5 allocates 10
						// bytes and returns 8.
						value = new byte[(cbValue - 1) * 2];
					}
					else
					{
						pAry = SymbolMarshal.AllocHGlobal(cbValue);
						value = new byte[cbValue];
					}

					// The pointer is stored at its full width, so on a 64-bit host it also covers
					// the slot at 28.
					Marshal.WriteInt64(lpBarcodeData, 24, pAry.ToInt64());

					retVal = (Results)SCAN_RSMGetAttribute(
						m_hScanner,
						AttribValueType,
						lpBarcodeData
						);

					if(retVal != Results.SUCCESS)
						throw new OperationFailureException("Get attribute failed : " + retVal.ToString(), retVal);

					if (eType == ATTRIB_TYPE.STRING)
					{
						for (int  x = 0; x < (cbValue - 1) * 2; x++)
						{
							value[x] = Marshal.ReadByte(pAry, x);
						}
					}
					else
					{
						for (int  x = 0; x < cbValue; x++)
						{
							value[x] = Marshal.ReadByte(pAry, x);
						}
						// Only array reads record the element type, read from the slot after the
						// pointer once the native call has filled it.
						m_ArraySubType = (ATTRIB_TYPE) Marshal.ReadInt32( lpBarcodeData, 28);
					}
				}
				else
				{
					// Only strings and arrays may answer too-small; for any other type that answer
					// is a failure.
					throw new OperationFailureException("Get attribute failed : " + retVal.ToString(), retVal);
				}
			}
			else if (retVal == Results.SUCCESS)
			{
				// USHORT returns the bytes at offsets 20 and 21 in memory order; FLAG, BYTE,
				// ACTION and other types return only the byte at 20.
				if (eType == ATTRIB_TYPE.USHORT)
				{
					value = new byte[2];
					value[0] = Marshal.ReadByte(lpBarcodeData, 20);
					value[1] = Marshal.ReadByte(lpBarcodeData, 21);
				}
				else
				{
					value = new byte[1];
					value[0] = Marshal.ReadByte(lpBarcodeData, 20);
				}
			}
			else
			{
				throw new OperationFailureException("Get attribute failed : " + retVal.ToString(), retVal);
			}

			SymbolMarshal.FreeHGlobal(pAry);
			SymbolMarshal.FreeHGlobal(lpBarcodeData);

			return value;
		}


		/// <summary>
		/// The declared type comes from NumberToType, not from the caller, so AttribValue must
		/// match it: at least two bytes for USHORT, at least one for other inline types, and two
		/// bytes per character without a terminator for strings.
		/// </summary>
		internal void SetAttrib(ATTRIB_NUMBER AttribNumber, byte[] AttribValue)
		{
			Results retVal = Results.SUCCESS;
			Int16 cbValue = 0;
			byte[] arbValue;

			const int BARCODE_ATTRIB_SIZE = 84;

			IntPtr	lpBarcodeData = SymbolMarshal.AllocHGlobal(BARCODE_ATTRIB_SIZE);
			IntPtr pszValue = IntPtr.Zero;

			Marshal.WriteInt32(lpBarcodeData, 0, BARCODE_ATTRIB_SIZE);		// Size
			Marshal.WriteInt32(lpBarcodeData, 4, 16);						// API Type
			Marshal.WriteInt32(lpBarcodeData, 8, (int)AttribNumber);		// RSM Attribute
			ATTRIB_TYPE aAttribType = NumberToType(AttribNumber);
			Marshal.WriteInt32(lpBarcodeData, 12, (int)aAttribType );		// Data Type


			switch (aAttribType)
			{
				case ATTRIB_TYPE.STRING:
					arbValue = (byte[]) AttribValue.Clone();
					cbValue = (Int16)arbValue.Length;
					// Two bytes are added for the terminator written below. A 6-byte value gives
					// cbValue 8, sends 4 characters at offset 20, copies 6 bytes and zeroes bytes
					// 6 and 7.
					cbValue = (Int16)(cbValue + 2);
					Marshal.WriteInt32(lpBarcodeData, 20, cbValue/2);
					pszValue = SymbolMarshal.AllocHGlobal(cbValue);
					Marshal.Copy(arbValue, 0, pszValue, cbValue - 2);
					Marshal.WriteByte(pszValue, cbValue - 2, 0);
					Marshal.WriteByte(pszValue, cbValue - 1, 0);
					Marshal.WriteInt64(lpBarcodeData, 24, pszValue.ToInt64()); 
				break;
				// Arrays carry their plain byte count at offset 20 and get no terminator.
				case ATTRIB_TYPE.ARRAY:
					arbValue = (byte[]) AttribValue.Clone();
					cbValue = (Int16)(arbValue.Length);
					Marshal.WriteInt32(lpBarcodeData, 20, cbValue);
					pszValue = SymbolMarshal.AllocHGlobal(cbValue);
					Marshal.Copy(arbValue, 0, pszValue, cbValue);
					Marshal.WriteInt64(lpBarcodeData, 24, pszValue.ToInt64());
				break;
				case ATTRIB_TYPE.USHORT:
					arbValue = (byte[]) AttribValue.Clone();
					Marshal.WriteByte(lpBarcodeData, 20, arbValue[0]);
					Marshal.WriteByte(lpBarcodeData, 21, arbValue[1]);
				break;
				// BYTE, FLAG, ACTION and UNTYPED attributes all send only the first byte inline.
				default:
					arbValue = (byte[]) AttribValue.Clone();
					Marshal.WriteByte(lpBarcodeData, 20, arbValue[0]);
				break;
			}

			retVal = (Results)SCAN_RSMSetAttribute(
				m_hScanner,
				lpBarcodeData
				);

			if(retVal != Results.SUCCESS)
				throw new OperationFailureException("Set attribute failed : " + retVal.ToString(), retVal);

			SymbolMarshal.FreeHGlobal(pszValue);
			SymbolMarshal.FreeHGlobal(lpBarcodeData);
		}

		/// <summary>
		/// Fixed table of the value layout for each attribute; SetAttrib writes the result as the
		/// data type at offset 12 and switches on it to lay out the value.
		/// </summary>
		internal ATTRIB_TYPE NumberToType(ATTRIB_NUMBER AttrNum)
		{
			switch ( AttrNum)
			{
				case (ATTRIB_NUMBER.DATE_OF_MANUFACTURE) :   
				case (ATTRIB_NUMBER.DATE_OF_SERVICE) :       
				case (ATTRIB_NUMBER.SERIAL_NUMBER) :         
				case (ATTRIB_NUMBER.MODEL_NUMBER) :           
				case (ATTRIB_NUMBER.BT_FRIENDLY_NAME) :      
				case (ATTRIB_NUMBER.BT_PINCODE) :            
				case (ATTRIB_NUMBER.FIRM_VERSION) :           
				case (ATTRIB_NUMBER.DEVICE_CLASS) :           

					return ATTRIB_TYPE.STRING;


				case (ATTRIB_NUMBER.BT_ADDR) :	
					return ATTRIB_TYPE.ARRAY;


				case (ATTRIB_NUMBER.RECONNECT_ATTEMPTS) :    
					return ATTRIB_TYPE.USHORT;


				case (ATTRIB_NUMBER.BLUETOOTH_AUTO_RECON) :  
				case (ATTRIB_NUMBER.HID_AUTO_RECON) :        
				case (ATTRIB_NUMBER.LOW_BATTERY_IND_CYCLE) :  
				case (ATTRIB_NUMBER.HARDWARE_VERSION) :       
				case (ATTRIB_NUMBER.PREFERRED_WIRELESSHOST) :
				case (ATTRIB_NUMBER.SCANLINE_WIDTH) :       
				case (ATTRIB_NUMBER.PROXIMITY_DISTANCE) :   
				case (ATTRIB_NUMBER.PAGING_BEEP_SEQ) :      
				case (ATTRIB_NUMBER.BATTERY_ID) :
				case (ATTRIB_NUMBER.GOOD_SCANS_DELAY) :
					return ATTRIB_TYPE.BYTE;

				case (ATTRIB_NUMBER.BATTERY_STATUS) :
					return ATTRIB_TYPE.BYTE;

				case (ATTRIB_NUMBER.BATTERY_CAPACITY) :
					return ATTRIB_TYPE.USHORT;

				case (ATTRIB_NUMBER.BT_AUTHENTICATION) :     
				case (ATTRIB_NUMBER.BT_ENCRYPTION) :         
				case (ATTRIB_NUMBER.PIN_CODE_TYPE) :         
				case (ATTRIB_NUMBER.BT_INQUIRY_MODE) :        
				case (ATTRIB_NUMBER.MEMS_ENABLE) :           
				case (ATTRIB_NUMBER.PROXIMITY_ENABLE) :      
				case (ATTRIB_NUMBER.PAGING_ENABLE) :         
				case (ATTRIB_NUMBER.LOW_BATTERY_IND_EN) :    
				case (ATTRIB_NUMBER.SCAN_TRIG_WAKEUP_EN) :   
				case (ATTRIB_NUMBER.BEEP_ON_RECON_ATTEMPT) :
				case (ATTRIB_NUMBER.EXCLUSIVE_CODE128_EN) :
				case (ATTRIB_NUMBER.PROXIMITY_CONTINUOUS_EN) :
				case (ATTRIB_NUMBER.DISABLE_GOOD_DECODE_LED_BEEP) :
				case (ATTRIB_NUMBER.FORCE_PAIRING_SAVE) :
					return ATTRIB_TYPE.FLAG;


				case (ATTRIB_NUMBER.BT_DISCONNECT) :         
				case (ATTRIB_NUMBER.BT_UNPAIR) :             
				case (ATTRIB_NUMBER.PAGING_ACTIVATE) :      
					return ATTRIB_TYPE.ACTION;


				// Any attribute not listed is sent as UNTYPED and takes the one-byte path in
				// SetAttrib.
				default:  return ATTRIB_TYPE.UNTYPED;


			}
	
		}
	}
}
