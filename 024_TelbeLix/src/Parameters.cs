/*
 * Serializes LLRP-style reader capability and antenna parameters to byte arrays and parses them
 * back. Each parameter class's GetByteArray starts its length at the header size, adds each
 * field's byte count, builds the header with CreateParamHeaderByteArray, and then appends the
 * fields in order with MergeByteArrays; SetByteArray reads the fields back from set offsets after
 * the header. GeneralDeviceCapabilitiesParam nests firmware version, GPIO and per-antenna air
 * protocol parameters, and AntennaConfigurationParam nests RF receiver and transmitter parameters,
 * each handing work to the nested object's own methods. Errors are rethrown as
 * MsgFormatterException when serializing and as MsgParserException when parsing. Multi-byte fields
 * go through BitConverter, so their byte order is the machine's.
 */
using System;
using System.Collections;
using System.Xml.Schema;

namespace TelbeLix
{
	/// <summary>
	/// This section derives from the LLRPParameters class to define the General Device Capabilities parameter. 
	/// This parameter provides the  device’s manufacturer information, model name, firmware version, 
	/// radio characteristics, and supported features 
	/// </summary>
	internal class GeneralDeviceCapabilitiesParam : LLRPParameters
	{
		#region Data Members

		/// <summary>
		/// Written as ASCII with no padding, but SetByteArray reads it back from a fixed 16-byte
		/// slot.
		/// </summary>
		private string deviceManufacturerName;
		/// <summary>
		/// Read back from a fixed 8-byte slot, so a longer or shorter serialized name will shift or
		/// lose the fields after it when parsed.
		/// </summary>
		private string modelName;
		/// <summary>
		/// When parsed, this is every byte left after the per-antenna air protocol block.
		/// </summary>
		private string strSerialNumber;
		/// <summary>
		/// Besides being serialized, SetByteArray uses this as the number of per-antenna air
		/// protocol entries to read.
		/// </summary>
		internal ushort maxNumberOfAntennasSupported;
		private bool canSetAntennaProperties;
		internal ReceiveSensitivityTableEntryParameter[] receiveSensitivityTable;
		/// <summary>
		/// GetByteArray leaves out the whole block when this is null; SetByteArray rebuilds it with
		/// one entry per supported antenna.
		/// </summary>
		internal PerAntennaAirProtocolParameter[] airProtocolSupportedPerAntenna;
		/// <summary>
		/// Created up front so both GetByteArray and SetByteArray can call into the nested
		/// parameter without first assigning it.
		/// </summary>
		internal ReaderFirmwareVersionParameter firmwareVersion = new ReaderFirmwareVersionParameter();
		internal GPIOCapabilitiesParameter gpioSupport = new GPIOCapabilitiesParameter();
		private bool hasUTCClockCapability;

		#endregion

		#region Properties

		internal string Device_ManufacturerName
		{
			get { return deviceManufacturerName; }
			set{deviceManufacturerName = value;}
		}

		internal string Device_SerialNumber  
		{
			get { return this.strSerialNumber; }
			set { this.strSerialNumber = value; }
		}
		internal string Model_Name  
		{
			get { return this.modelName; }
			set { this.modelName = value; }
		}  

		internal bool Has_UTCClockCapability
		{
			get{return this.hasUTCClockCapability;}
			set{this.hasUTCClockCapability = value;}
		}

		internal bool Can_SetAntennaProperties
		{
			get{return this.canSetAntennaProperties;}
			set{this.canSetAntennaProperties = value;}
		}
		#endregion

		#region Public & Internal Methods

		/// <summary>
		/// This function serializes the General Device Capabilities parameter class C# attributes into byte array
		/// </summary>
		/// <returns>
		/// 	<c>byte[]</c> this returns the serialized byte array.
		/// </returns>
		internal byte[] GetByteArray()
		{
			// A null manufacturer, model or serial string makes ASCIIEncoding.GetBytes throw, and
			// that error comes out as MsgFormatterException.
			try
			{
				byte[] outBytes= null;
				// The length starts at the header size and grows by each field's byte count, so
				// the header can carry the full total before any bytes are joined.
				ushort paramLength=LLRPParameters.MIN_PARAMBYTES_LENGTH;
				// maximum no. of antennas
				byte[] maxAntennasBytes = BitConverter.GetBytes(maxNumberOfAntennasSupported);
				// BitConverter turns the ushort into 2 bytes in the machine's byte order.
				paramLength += (ushort) maxAntennasBytes.Length;

				// 14-bit reserved followed by 2-bit 1-bit CanSetAntProps & 1-bit UTCClock 
				byte[] B1 = BitConverter.GetBytes(canSetAntennaProperties);
				byte[] B2 = BitConverter.GetBytes(hasUTCClockCapability);
				// The merge order sets the bit layout: CanSetAntennaProperties first, UTC clock
				// second, then 14 zero bits, packed into a 2-byte field.
				BitArray ba1 = LLRPMessage.GetParamBitArray(1, B1);
				BitArray ba2 = LLRPMessage.GetParamBitArray(1, B2);
				BitArray ba3 = new BitArray(14);
				BitArray mergedBA = LLRPMessage.MergeBitArrays(ba1,ba2);
				mergedBA = LLRPMessage.MergeBitArrays(mergedBA,ba3);
				byte[] B = LLRPMessage.GetByteArray(mergedBA, 2);
				paramLength += (ushort) B.Length;

				System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();

				// ASCIIEncoding turns characters outside 7-bit ASCII into '?', so non-ASCII names
				// do not survive unchanged.
				byte[] deviceManufacturerNameBuf = asciiEncoding.GetBytes(this.deviceManufacturerName);
				paramLength += (ushort) deviceManufacturerNameBuf.Length; //no more padding

				byte[] modelBuf = asciiEncoding.GetBytes(this.modelName);
				paramLength += (ushort) modelBuf.Length; //no more padding


				// The firmware and GPIO buffers contain their own headers, so their lengths
				// already include the header bytes.
				byte[] readerFirmwareVersion= firmwareVersion.GetByteArray();
				paramLength += (ushort) readerFirmwareVersion.Length; 

				byte[] gpioCapabilitiesBuf = gpioSupport.GetByteArray();
				paramLength += (ushort) gpioCapabilitiesBuf.Length;

				// Collect byte array of each instance of PerAntennaAirProtocolParameter into an array list
				ArrayList arrayListAirProtocol = new ArrayList();
				byte[] airProtocolBuf = null;
				if(airProtocolSupportedPerAntenna != null)
				{
					foreach(PerAntennaAirProtocolParameter var in airProtocolSupportedPerAntenna)
					{
						// The bytes of all entries are joined in array order;
						// ToArray(typeof(byte)) on the next lines turns the ArrayList back into a
						// byte array.
						arrayListAirProtocol.AddRange(var.GetByteArray());
					}
				
					airProtocolBuf = new byte[arrayListAirProtocol.Count];
					airProtocolBuf = (byte[])arrayListAirProtocol.ToArray(typeof(byte));
					paramLength += (ushort) airProtocolBuf.Length;
				}

				byte[] strSerialNumBuf = asciiEncoding.GetBytes(this.strSerialNumber);
				paramLength += (ushort) strSerialNumBuf.Length;


			
				// The header is built only here, because it needs the total length. Wire order is
				// header, antenna count, flags, manufacturer, model, firmware, GPIO, air
				// protocols, serial number.
				byte[] hdr = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.GeneralDeviceCapabilitiesParam, paramLength);
				outBytes = new byte[paramLength];
				outBytes = LLRPMessage.MergeByteArrays(hdr, maxAntennasBytes);
				outBytes = LLRPMessage.MergeByteArrays(outBytes, B);
				outBytes = LLRPMessage.MergeByteArrays(outBytes, deviceManufacturerNameBuf);
				outBytes = LLRPMessage.MergeByteArrays(outBytes, modelBuf);
				outBytes = LLRPMessage.MergeByteArrays(outBytes, readerFirmwareVersion);
				outBytes = LLRPMessage.MergeByteArrays(outBytes, gpioCapabilitiesBuf);
				outBytes = LLRPMessage.MergeByteArrays(outBytes, airProtocolBuf);
				outBytes = LLRPMessage.MergeByteArrays(outBytes, strSerialNumBuf);
				return outBytes;
			}
			catch(Exception ex)
			{
				throw new MsgFormatterException("Error in GeneralDeviceCapabilitiesParameter GetByteArray() : ",ex);
			}
		}

		/// <summary>
		/// This function deserializes the byte array into: 
		// message header, 
		// maximum number of antennas supported, 
		// device manufacturer name, model name, firmware version,
		// GPIO support end 
		// RF air protocol list supported per antenna
		// serial number
		/// </summary>
		/// <param name="paramByteArray">
		/// 
		/// A <see cref="System.Byte"/>
		/// </param>
		internal void SetByteArray(byte[] paramByteArray)
		{
			try
			{
				// The LLRPException thrown here is caught below and rethrown as
				// MsgParserException, like any copy that runs past the array's end.
				if( paramByteArray == null || paramByteArray.Length == 0)
					throw new LLRPException("ParamByteArray null in GeneralDeviceCapabilitiesParameter.SetByteArray");

				int parambytelength = LLRPParameters.MIN_PARAMBYTES_LENGTH;
				int MIN_TAGREPORT_PARAM_BYTES_LENGTH = parambytelength;

				// Parsing starts just past this parameter's own header; the type and length in
				// that header are not read.
				int index= MIN_TAGREPORT_PARAM_BYTES_LENGTH;
				byte[] headerByteArray = new byte[MIN_TAGREPORT_PARAM_BYTES_LENGTH];
				LLRPParamType type;
				ushort paramLength = 0;

				System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();

				byte[] maxAntennasBuf = new byte[2];
				// Two bytes right after the header give the antenna count, which later controls
				// how many air protocol entries are read.
				Array.Copy(paramByteArray, index,maxAntennasBuf, 0, 2);
				this.maxNumberOfAntennasSupported = BitConverter.ToUInt16(maxAntennasBuf, 0);

				index += 2;
				byte[] B1 = new byte[1];
				// Only the first byte of the 2-byte flag field is inspected. BitArray puts its
				// lowest bit at [0], so bit 0 is CanSetAntennaProperties and bit 1 is UTC clock,
				// and index then moves past both bytes.
				Array.Copy(paramByteArray, index, B1,0, 1);
				BitArray bitArray = new BitArray(B1);
				this.canSetAntennaProperties = bitArray[0];
				this.hasUTCClockCapability = bitArray[1];
				index += 2;

				byte[] deviceManufacturerNameBuf = new byte[16];// the spec has a 16 byte space for manufacturer name
				Array.Copy(paramByteArray, index,deviceManufacturerNameBuf, 0, 16);
				// All 16 bytes are decoded, so a shorter name keeps any trailing zero bytes as
				// '\0' characters in the string.
				this.deviceManufacturerName = asciiEncoding.GetString(deviceManufacturerNameBuf, 0, 16);
				index += 16;

				byte[] modelNameBuf = new byte[8];// the spec has a 8 byte space for model name
				Array.Copy(paramByteArray, index,modelNameBuf, 0, 8);
				this.modelName = asciiEncoding.GetString(modelNameBuf,0,8);
				index += 8;

				// read the header of the next parameter
				Array.Copy(paramByteArray, index,headerByteArray, 0, MIN_TAGREPORT_PARAM_BYTES_LENGTH);
				// This peeks at the next header without moving index. The firmware bytes are
				// consumed only when the type matches and the length is larger than a bare header;
				// otherwise those bytes are read as GPIO below.
				LLRPParameters.ParseParamHeaderByteArray(headerByteArray,out type,out paramLength);
				if(type ==LLRPParamType.ReaderFirmwareVersionParam)
				{
					if(paramLength > MIN_TAGREPORT_PARAM_BYTES_LENGTH)
					{
						byte[] firmwareVersionByteArray = new byte[paramLength];
						// The copy keeps the sub-parameter header because
						// ReaderFirmwareVersionParameter.SetByteArray skips it itself.
						Array.Copy(paramByteArray, index,firmwareVersionByteArray, 0, (int)paramLength);
						this.firmwareVersion.SetByteArray(firmwareVersionByteArray);
						index+= paramLength;
					}
				}

				//GPIO SUPPORT
				byte[] gpioCapabilityBuf = new byte[8];
				// GPIO is taken as 8 bytes: the 4-byte header that
				// GPIOCapabilitiesParameter.SetByteArray skips, then two 2-byte counts.
				Array.Copy(paramByteArray, index,gpioCapabilityBuf, 0, 8);
				this.gpioSupport.SetByteArray(gpioCapabilityBuf);
				index+=8;

				//RF AIR
				//Get the Length first at index = paramHeder - length FF02 4 bytes + num of antennas
				byte[] lengthBuf = new byte[2];
				// len is located 2 bytes after index
				Array.Copy(paramByteArray,index+2,lengthBuf,0,2);
				// The length is read from the header of the first per-antenna entry and multiplied
				// by the antenna count, so every entry is assumed to be that size; for example,
				// length 7 with 4 antennas gives a 28-byte block.
				int paramLen = BitConverter.ToInt16(lengthBuf,0);
				paramLen = paramLen * this.maxNumberOfAntennasSupported;

				byte[] byteArray = new byte[paramLen];
				Array.Copy(paramByteArray,index,byteArray,0,paramLen);

				byte[] inByteArray = new byte[7];
				int pos = 0;

				this.airProtocolSupportedPerAntenna = new PerAntennaAirProtocolParameter [this.maxNumberOfAntennasSupported];
				for(int i = 0; i< this.maxNumberOfAntennasSupported; i++)
				{
					// Each entry is copied as 7 bytes. PerAntennaAirProtocolParameter.SetByteArray
					// splits these into the 4-byte header, the 2-byte antenna ID and whatever is
					// left as protocol bytes, so each antenna gets one protocol here.
					Array.Copy(byteArray,pos,inByteArray,0,7);
					this.airProtocolSupportedPerAntenna[i] = new PerAntennaAirProtocolParameter();
					this.airProtocolSupportedPerAntenna[i].SetByteArray(inByteArray);
					pos += 7;
				}
				// The block length computed above moves index forward, not the 7-byte stride of
				// the loop.
				index +=paramLen; //advance index

				// serial number is not a parameter. So slightly different parsing with nothing after it
				// Therefore the remaining bytes are the serial number
				paramLen = paramByteArray.Length - index;
				byte[]  serialBuf = new byte[paramLen];
				Array.Copy(paramByteArray, index, serialBuf, 0, paramLen);
				this.strSerialNumber = asciiEncoding.GetString(serialBuf, 0, serialBuf.Length);
			}
			catch(Exception ex)
			{
				throw new MsgParserException("Error in GeneralDeviceCapabilitiesParameter SetByteArray: ",ex);
			}
		}

		#endregion
	}

	#region Tagged Value Parameters
	/// <summary>
	/// This class defines the LLRP Reader Firmware version parameter.
	/// </summary>
	internal class ReaderFirmwareVersionParameter : LLRPParameters
	{
		#region Data Members

		/// <summary>
		/// Holds only the version bytes, with no header. It stays null until SetByteArray gets more
		/// bytes than a bare header.
		/// </summary>
		internal byte [] firmwareVersion;

		#endregion

		#region Public & Internal Methods

		/// <summary>
		/// byte[] GetByteArray()
		/// </summary>
		/// <returns>
		/// 	<c>byte[]</c> this returns the serialized byte array.
		/// </returns>
		internal byte[] GetByteArray()
		{
			try
			{
				byte[] outBytes= null;
				ushort paramLength=LLRPParameters.MIN_PARAMBYTES_LENGTH;

				// With no version bytes the length is the header alone, and the version bytes are
				// passed as null to the merge on the next lines.
				if(firmwareVersion != null)
				{
					paramLength +=  (ushort)firmwareVersion.Length;
				}

				byte[] hdr = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.ReaderFirmwareVersionParam, paramLength);
				outBytes = new byte[paramLength];
				outBytes = LLRPMessage.MergeByteArrays(hdr, firmwareVersion);
				return outBytes;
			}
			catch(Exception ex)
			{
				throw new MsgFormatterException("Error in ReaderFirmwareVersionParameter GetByteArray() : ",ex);
			}
		}

		/// <summary>
		/// void SetByteArray(byte[] paramByteArray)
		/// </summary>
		/// <param name="paramByteArray">"/>
		internal void SetByteArray(byte[] paramByteArray)
		{
			try
			{
				if( paramByteArray == null || paramByteArray.Length == 0)
					throw new LLRPException("ParamByteArray null");

				// A header-only array returns early and leaves any earlier firmwareVersion value
				// unchanged.
				if(paramByteArray.Length <= LLRPParameters.MIN_PARAMBYTES_LENGTH)
					return;

				int len = paramByteArray.Length - LLRPParameters.MIN_PARAMBYTES_LENGTH;
				this.firmwareVersion = new byte[len];

				// The body is taken from offset 4, right after the header, up to the end of the
				// array.
				Array.Copy(paramByteArray,4,this.firmwareVersion,0,len);
			}
			catch(Exception ex)
			{
				throw new MsgParserException("Error in ReaderFirmwareVersionParameter SetByteArray: ",ex);
			}
		}

		#endregion
	}
	/// <summary>
	/// This class defines the LLRP receive Sensitivity Table Entry parameter
	/// </summary>
	internal class ReceiveSensitivityTableEntryParameter : LLRPParameters
	{
		#region Data Members
		/// <summary>
		/// Serialized as 2 bytes, followed by the 4-byte float, so the parameter is the header plus
		/// 6 bytes.
		/// </summary>
		internal ushort index;
		internal float receiveSensitivityValue;

		#endregion

		#region Public & Internal Methods

		internal byte[] GetByteArray()
		{
			try
			{
				byte[] outBytes= null;
				ushort paramLength=LLRPParameters.MIN_PARAMBYTES_LENGTH;

				byte[] indexBuf = BitConverter.GetBytes(index);
				paramLength += (ushort) indexBuf.Length;

				byte[] valueBuf = BitConverter.GetBytes(receiveSensitivityValue);
				paramLength += (ushort) valueBuf.Length;

				byte[] hdr = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.ReceiveSensitivityTableEntryParam, paramLength);
				outBytes = new byte[paramLength];
				outBytes = LLRPMessage.MergeByteArrays(hdr, indexBuf);
				outBytes = LLRPMessage.MergeByteArrays(outBytes, valueBuf);

				return outBytes;
			}
			catch(Exception ex)
			{
				throw new MsgFormatterException("Error in ReceiveSensitivityTableEntryParameter GetByteArray() : ",ex);
			}
		}

		internal void SetByteArray(byte[] paramByteArray)
		{
			try
			{
				if( paramByteArray == null || paramByteArray.Length == 0)
					throw new LLRPException("ParamByteArray null ");

				byte[] indexBuf = new byte[2];
				byte[] valueBuf = new byte[4];

				// The fields are read at fixed offsets 4 and 6. An input shorter than 10 bytes
				// makes Array.Copy throw, and that error comes out as MsgParserException.
				Array.Copy(paramByteArray, 4, indexBuf, 0, 2);
				Array.Copy(paramByteArray, 4+2, valueBuf, 0, 4);

				this.index = BitConverter.ToUInt16(indexBuf,0);
				this.receiveSensitivityValue = BitConverter.ToSingle(valueBuf,0);
			}
			catch(Exception ex)
			{
				throw new MsgParserException("Error in ReceiveSensitivityTableEntryParameter SetByteArray: ",ex);
			}
		}

		#endregion
	}

	/// <summary>
	/// This class defines the LLRP PerAntennaAirProtocol parameter
	/// </summary>
	internal class PerAntennaAirProtocolParameter : LLRPParameters
	{
		#region Data Members

		internal ushort antennaID;
		/// <summary>
		/// Each protocol takes one byte on the wire, in array order after the antenna ID.
		/// </summary>
		internal AirProtocol[] airProtocolsSupported;

		#endregion

		#region Public & Internal Methods

		internal byte[] GetByteArray()
		{
			try
			{
				byte[] outBytes= null;
				ushort paramLength=LLRPParameters.MIN_PARAMBYTES_LENGTH;

				byte[] antIDBuf = BitConverter.GetBytes(antennaID);
				paramLength += (ushort)antIDBuf.Length;

				byte[] airProtocolBuf=null;
				byte airProtocol = 0;
				// A null or empty list gives a parameter with only the header and antenna ID.
				if(this.airProtocolsSupported != null && this.airProtocolsSupported.Length !=0)
				{
					airProtocolBuf = new byte[this.airProtocolsSupported.Length];

					for(int i=0;i<this.airProtocolsSupported.Length; i++)
					{
						// Convert.ToByte uses the enum's numeric value, and throws if that value
						// does not fit in a byte.
						airProtocol = Convert.ToByte(this.airProtocolsSupported[i]);
						airProtocolBuf[i] = airProtocol;
					}

					paramLength += (ushort) airProtocolBuf.Length;
				}
				byte[] hdr = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.PerAntennaAirProtocolParam, paramLength);
				outBytes = new byte[paramLength];
				outBytes = LLRPMessage.MergeByteArrays(hdr, antIDBuf);
				outBytes = LLRPMessage.MergeByteArrays(outBytes, airProtocolBuf);
				return outBytes;
			}
			catch(Exception ex)
			{
				throw new MsgFormatterException("Error in PerAntennaAirProtocolParameter GetByteArray() : ",ex);
			}
		}

		/// <summary>
		/// Deserializes PerAntennaAirProtocol sub-parameter.
		/// </summary>
		/// <param name="paramByteArray">
		/// 
		/// A <see cref="System.Byte"/>
		/// </param>
		internal void SetByteArray(byte[] paramByteArray)
		{
			try
			{
				if( paramByteArray == null || paramByteArray.Length == 0)
					throw new LLRPException("ParamByteArray null in PerAntennaAirProtocolParameter.SetByteArray");

				int paramLength = LLRPParameters.MIN_PARAMBYTES_LENGTH;

				// read antennaID
				byte[] antBuf = new byte[2];
				Array.Copy(paramByteArray, paramLength,antBuf, 0, 2);
				this.antennaID = BitConverter.ToUInt16(antBuf,0);
				paramLength+=2;

				// Every byte after the antenna ID is treated as one protocol; no remaining bytes
				// gives an empty array.
				int length = paramByteArray.Length - paramLength;

				byte[] airProtocolBuf = new byte[length];
				this.airProtocolsSupported = new AirProtocol[length];

				Array.Copy(paramByteArray, paramLength,airProtocolBuf, 0, length);
				int value=0;
				for (int i=0; i < length; i++)
				{
					value = Convert.ToInt32(airProtocolBuf[i]);
					this.airProtocolsSupported[i] = AirProtocol.UNSPECIFIED;
					// Only 1 maps to EPC1GEN2. Zero and any unknown value keep the UNSPECIFIED
					// default set just above; for example, bytes 01 05 give EPC1GEN2, UNSPECIFIED.
					switch (value)
					{
						case 0:
							this.airProtocolsSupported[i] = AirProtocol.UNSPECIFIED;
							break;
						case 1:
							this.airProtocolsSupported[i] = AirProtocol.EPC1GEN2;
							break;
						default:
							break;
					}
				}
			}
			catch(Exception ex)
			{
				throw new MsgParserException("Error in PerAntennaAirProtocolParameter SetByteArray: ",ex);
			}
		}

		#endregion
	}

	/// <summary>
	/// This class defines the LLRP GPIO Capabilities parameter
	/// </summary>
	internal class GPIOCapabilitiesParameter : LLRPParameters
	{
		#region Data Members
		/// <summary>
		/// Both counts are written as 2 bytes each after the header and read back from offsets 4
		/// and 6.
		/// </summary>
		internal ushort numGPIs;
		internal ushort numGPOs;

		#endregion

		#region Public & Internal Methods

		internal byte[] GetByteArray()
		{
			try
			{
				byte[] outBytes= null;
				ushort paramLength=LLRPParameters.MIN_PARAMBYTES_LENGTH;

				byte[] num1Buf = BitConverter.GetBytes(this.numGPIs);
				paramLength += (ushort)num1Buf.Length;

				byte[] num2Buf = BitConverter.GetBytes(this.numGPOs);
				paramLength += (ushort)num2Buf.Length;

				byte[] hdr = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.GPIOCapabilitiesParam, paramLength);
				outBytes = new byte[paramLength];
				outBytes = LLRPMessage.MergeByteArrays(hdr, num1Buf);
				outBytes = LLRPMessage.MergeByteArrays(outBytes, num2Buf);

				return outBytes;
			}
			catch(Exception ex)
			{
				throw new MsgFormatterException("Error in GPIOCapabilitiesParameter GetByteArray() : ",ex);
			}
		}

		internal void SetByteArray(byte[] paramByteArray)
		{
			try
			{
				if( paramByteArray == null || paramByteArray.Length == 0)
					throw new LLRPException("ParamByteArray null ");

				byte[] num1Buf = new byte[2];
				byte[] num2Buf = new byte[2];

				Array.Copy(paramByteArray, 4, num1Buf, 0, 2);
				Array.Copy(paramByteArray, 4+2, num2Buf, 0, 2);

				this.numGPIs = BitConverter.ToUInt16(num1Buf,0);
				this.numGPOs = BitConverter.ToUInt16(num2Buf,0);
			}
			catch(Exception ex)
			{
				throw new MsgParserException("Error in GPIOCapabilitiesParameter SetByteArray: ",ex);
			}
		}
		#endregion
	}

	#endregion

	#region Antenna Property parameters
	/// <summary>
	/// This section derives from the LLRPParameters class to define the Antenna Properties parameter. 
	/// This parameter is used to control the settings of the last antenna used, as well as 
	/// to determine what antennas are connected to the device. 
	/// </summary>
	internal class AntennaPropertiesParam : LLRPParameters
	{
		#region Data Members

		/// <summary>
		/// Defaults to antenna 1 until it is set or parsed.
		/// </summary>
		internal ushort antennaID = 1;
		internal bool antennaConnected;
		internal AntennaType antennaType;
		internal float antennaGain;

		#endregion

		#region Public & Internal Methods

		/// <summary>
		/// This function serializes the Antenna Properties parameter class C# attributes into byte array
		/// </summary>
		/// <returns>
		/// 	<c>byte[]</c> this returns the serialized byte array.
		/// </returns>
		internal byte[] GetByteArray()
		{
			try
			{
				byte[] outBytes= null;
				ushort paramLength= LLRPParameters.MIN_PARAMBYTES_LENGTH;
				// conversion & calc for B: 15-bit reserved followed by 1-bit ant connected 
				byte[] B = BitConverter.GetBytes(antennaConnected);

				// The connected flag takes the first bit, followed by 15 zero bits, packed into a
				// 2-byte field ahead of the antenna ID.
				BitArray ba1 = LLRPMessage.GetParamBitArray(1, B);
				BitArray ba2 = new BitArray(15);
				BitArray mergedBA = LLRPMessage.MergeBitArrays(ba1,ba2);
				byte[] mergedByteArray = LLRPMessage.GetByteArray(mergedBA, 2);

				paramLength += (ushort) mergedByteArray.Length;

				byte[] antIDBuf = BitConverter.GetBytes(this.antennaID);
				paramLength += (ushort) antIDBuf.Length;

				// The antenna type gets a 2-byte field, but only the first byte is filled from the
				// enum and the second stays zero.
				byte[] antTypeBuf = new byte[2];
				antTypeBuf[0] = Convert.ToByte(this.antennaType);
				paramLength += (ushort) antTypeBuf.Length;

				byte[] antGainBuf = BitConverter.GetBytes(antennaGain);
				paramLength += (ushort) antGainBuf.Length;

				// create header byte array
				byte[] hdr = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.AntennaPropertiesParam, paramLength);
				outBytes = new byte[paramLength];
				outBytes = LLRPMessage.MergeByteArrays(hdr, mergedByteArray);
				outBytes = LLRPMessage.MergeByteArrays(outBytes, antIDBuf);
				outBytes = LLRPMessage.MergeByteArrays(outBytes, antTypeBuf);
				outBytes = LLRPMessage.MergeByteArrays(outBytes, antGainBuf);
				return outBytes;
			}
			catch(Exception ex)
			{
				throw new MsgFormatterException("Error in AntennaPropertiesParameter GetByteArray() : ",ex);
			}
		}

		/// <summary>
		/// Deserializes Antenna Properties sub-parameter
		/// </summary>
		/// <param name="paramByteArray">
		/// </param>
		internal void SetByteArray(byte[] paramByteArray)
		{
			try
			{
				if( paramByteArray == null || paramByteArray.Length == 0)
					throw new LLRPException("ParamByteArray null ");

				int paramLength = LLRPParameters.MIN_PARAMBYTES_LENGTH;

				byte[] conBuf = new byte[1];
				Array.Copy(paramByteArray, paramLength,conBuf, 0, 1);
				// Only bit 0 of the first byte is read; the index then skips the whole 2-byte flag
				// field.
				BitArray bitArray = new BitArray(conBuf);
				this.antennaConnected = bitArray[0];
				paramLength+=2;

				byte[] antBuf = new byte[2];
				Array.Copy(paramByteArray, paramLength,antBuf, 0, 2);
				this.antennaID = BitConverter.ToUInt16(antBuf,0);
				paramLength+=2;

				byte[] typeBuf = new byte[2];
				Array.Copy(paramByteArray, paramLength,typeBuf, 0, 2);
				// Both type bytes are read as one Int16, which gives back the value written by
				// GetByteArray when the machine is little-endian.
				this.antennaType = (AntennaType) BitConverter.ToInt16(typeBuf,0);
				paramLength+=2;

				int lenAntGain = paramByteArray.Length - 	paramLength; // should be 4
				byte[] gainBuf = new byte[lenAntGain];
				// The gain takes all remaining bytes, and BitConverter.ToSingle throws if fewer
				// than 4 are left.
				Array.Copy(paramByteArray, paramLength,gainBuf, 0, lenAntGain);
				this.antennaGain = BitConverter.ToSingle(gainBuf,0);
			}
			catch(Exception ex)
			{
				throw new MsgParserException("Error in AntennaPropertiesParameter SetByteArray: ",ex);
			}
		}
		#endregion
	}
	#endregion

	#region Antenna Configuration Parameter
	
	/// <summary>
	/// This class defines the LLRP AntennaConfiguration parameter
	/// </summary>
	internal class AntennaConfigurationParam : LLRPParameters
	{
		#region Data Members
		
		internal ushort antennaID = 1;
		/// <summary>
		/// The receiver and transmitter settings are not created here. GetByteArray and
		/// SetByteArray call into them, so they must be assigned first or the call fails with a
		/// wrapped exception.
		/// </summary>
		internal RFReceiverParameters rfReceiverSettings;
		internal RFTransmitterParameters rfTransmitterSettings;
		/// <summary>
		/// Holds EPCTagType values, which are packed into a single bit-mask byte at the end of the
		/// parameter.
		/// </summary>
		internal ArrayList tagTypeSupported = new ArrayList();
		
		#endregion
		#region Public & Internal Methods

		internal byte[] GetByteArray()
		{
			try
			{
				byte[] outBytes;
				ushort paramLength = LLRPParameters.MIN_PARAMBYTES_LENGTH;

				byte[] antIDBuf = BitConverter.GetBytes(this.antennaID);
				byte[] reservedBuf = new byte[2];
				// The antenna ID is followed by 2 zero bytes, which SetByteArray skips.
				antIDBuf = LLRPMessage.MergeByteArrays(antIDBuf, reservedBuf);
				paramLength += (ushort)antIDBuf.Length;

				byte[] rfReceiverBuf = this.rfReceiverSettings.GetByteArray();
				paramLength += (ushort) rfReceiverBuf.Length;

				byte[] rfTransmitterBuf = this.rfTransmitterSettings.GetByteArray();
				paramLength += (ushort) rfTransmitterBuf.Length;

				// The tag-type mask is one byte, written last after both RF sub-parameters.
				byte tagType = ConvertTagTypeToByte();
				paramLength +=1;

				// create header byte array
				byte[] hdr = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.AntennaConfigurationParam, paramLength);
				
				outBytes = new byte[paramLength];
				outBytes = LLRPMessage.MergeByteArrays(hdr, antIDBuf);
				outBytes = LLRPMessage.MergeByteArrays(outBytes, rfReceiverBuf);
				outBytes = LLRPMessage.MergeByteArrays(outBytes, rfTransmitterBuf);
				byte[] B = {tagType};
				outBytes = LLRPMessage.MergeByteArrays(outBytes, B);

				return outBytes;
			}
			catch(Exception ex)
			{
				throw new MsgFormatterException("Error in AntennaConfigurationParameter GetByteArray() : ",ex);
			}
		}

		internal void SetByteArray(byte[] paramByteArray)
		{
			try
			{
				if (paramByteArray == null || paramByteArray.Length == 0)
					throw new LLRPException("ParamByteArray null ");

				int paramLength = LLRPParameters.MIN_PARAMBYTES_LENGTH;
				int index = paramLength;
				byte[] antIDBuf = new byte[2];
				Array.Copy(paramByteArray, index, antIDBuf, 0, antIDBuf.Length);
				this.antennaID = BitConverter.ToUInt16(antIDBuf,0);
				index += (ushort) antIDBuf.Length + 2; //for real time clock flag and reserved

				byte[] recTransBuf = new byte[paramLength]; // param header length
				LLRPParamType type = LLRPParamType.CustomParameter;
				ushort len = 0;
				byte[] recParamBuf = null;
				// This walks the nested sub-parameters by the length in each header, with i and
				// index moving together. A zero length stops the loop, unknown types are skipped,
				// and if fewer bytes than a header remain, type and len keep their previous
				// values. The loop stops before the last byte, which holds the tag-type mask.
				for (int i=index; i<paramByteArray.Length - 1; i+=len, index+=len)
				{
					if (paramByteArray.Length >= index+paramLength)
					{
						Array.Copy(paramByteArray, index, recTransBuf, 0, paramLength);
						LLRPParameters.ParseParamHeaderByteArray(recTransBuf, out type, out len);
					}
					if (len == 0) 
						break;
					recParamBuf = new byte[len];
					Array.Copy(paramByteArray, index, recParamBuf, 0, recParamBuf.Length);

					switch (type)
					{
						case LLRPParamType.RFReceiverParameter:
							rfReceiverSettings.SetByteArray(recParamBuf);
							break;

						case LLRPParamType.RFTransmitterParameter:
							rfTransmitterSettings.SetByteArray(recParamBuf);
							break;
					}
				}
				
				// After the loop, index should point at the tag-type byte that follows the last
				// sub-parameter.
				byte tagType = paramByteArray[index];
				this.tagTypeSupported = GetTagTypesFromByte(tagType);
			}
			catch(Exception ex)
			{
				throw new MsgParserException("Error in AntennaConfigurationParameter SetByteArray: ",ex);
			}
		}
		/// <summary>
		/// Bit 0 is CLASS0, bit 1 is CLASS1 and bit 2 is CLASS1_GEN2. For example, CLASS0 plus
		/// CLASS1_GEN2 gives 1 + 4 = 5. Because Contains is used, a duplicate entry adds nothing
		/// more.
		/// </summary>
		private byte ConvertTagTypeToByte()
		{
			byte tagType = 0;
			if (this.tagTypeSupported.Contains(EPCTagType.CLASS0))
				tagType +=1;
			if (this.tagTypeSupported.Contains(EPCTagType.CLASS1))
				tagType +=2;
			if (this.tagTypeSupported.Contains(EPCTagType.CLASS1_GEN2))
				tagType +=4;
			
			return tagType;
		}
		/// <summary>
		/// This is the inverse of ConvertTagTypeToByte. For example, 6 gives CLASS1 and
		/// CLASS1_GEN2, and bits above bit 2 are ignored.
		/// </summary>
		private ArrayList GetTagTypesFromByte(byte tagType)
		{
			ArrayList tagTypes = new ArrayList();
			if ((tagType>>0 & 1) == 1)
				tagTypes.Add(EPCTagType.CLASS0);
			if ((tagType>>1 & 1) == 1)
				tagTypes.Add(EPCTagType.CLASS1);
			if ((tagType>>2 & 1) == 1)
				tagTypes.Add(EPCTagType.CLASS1_GEN2);
			
			return tagTypes;
		}
		#endregion
		}
	#endregion
	
	/// <summary>
	/// This structure holds the GetReport parameters 
	/// using which GET_REPORT_RESPONSE command will be send to the reader
	/// </summary>
	internal struct GetReportParameters
	{
		internal ReportType reportType;
		internal uint rOSpecID;
		internal uint accessSpecID;
		/// <summary>
		/// Copies the report type and both spec IDs into the fields of the struct.
		/// </summary>
		internal GetReportParameters(ReportType Type, uint roSpecID, uint roAccessSpecID)
		{
			reportType = Type;
			rOSpecID = roSpecID;
			accessSpecID = roAccessSpecID;
		}
	};
}
