using System;
using System.Runtime.InteropServices;

namespace Symbol.Barcode
{
	/// <summary>
	/// <para>This Class is used to get and set the reader specific parameters.</para>
	/// </summary>
	public class ReaderParams
	{
		#region " CoreDll Import "

		const uint LMEM_FIXED = 0;		/* Allocates fixed memory obj */
		const uint LMEM_ZEROINIT = 0x0040;		/* Obj init to 0 */
		const uint LPTR = (LMEM_FIXED | LMEM_ZEROINIT);		/* Obj is FIXED | ZEROINIT */

		/// <summary>
		/// <para>This method is used to get the reader specific parameters.</para>
		/// </summary>
		/// <param name="hReader">reader handle obtained from a previous call to SCAN_InitReader.</param>
		/// <param name="pReaderParameters">returned reader specific parameters.</param>
		[DllImport("SCNAPI32.dll")]
		static extern Symbol.Results SCAN_GetReaderParams(IntPtr hReader,IntPtr pReaderParameters);

		/// <summary>
		/// <para>This method is used to set the reader specific parameters.</para>
		/// </summary>
		/// <param name="hReader">reader handle obtained from a previous call to SCAN_InitReader.</param>
		/// <param name="pReaderParameters">reader specific parameters to be set.</param>
		[DllImport("SCNAPI32.dll")]
		static extern Symbol.Results SCAN_SetReaderParams(IntPtr hReader,IntPtr pReaderParameters);

		/// <summary>
		/// <para>This method is used to allocate a block of memory as specified by the dwBytes and uFlags parameter</para>
		/// </summary>
		/// <param name="uFlags">combination of heap allocation flags</param>
		/// <param name="dwBytes">memory block size specified in bytes</param>
		[DllImport("CoreDLL.dll")]
		static extern IntPtr LocalAlloc(uint uFlags, int dwBytes);

		/// <summary>
		/// <para>This method is used to free a specified memory block</para>
		/// </summary>
		/// <param name="pPtr">pointer to the allocated block of memory</param>
		[DllImport("CoreDLL.dll")]
		static extern void LocalFree(IntPtr pPtr);

		#endregion

		/// <summary>
		/// <para>Structure containing information about a data structure whose members can be modified or queried.</para>
		/// </summary>
		public STRUCT_INFO StructInfo = new STRUCT_INFO();

		/// <summary>
		/// <para>Reader type of the reader being used on Data Collection Device.</para>
		/// </summary>
		public READER_TYPE ReaderType;

		/// <summary>
		/// <para>Structures which contain various reader specific parameters.</para>
		/// </summary>
		public READER_SPECIFIC ReaderSpecific = new READER_SPECIFIC();

		/// <summary>    
		/// <para>reader handle obtained from a previous call to SCAN_InitReader.</para>
		/// </summary>
		private IntPtr hdlReader;

		/// <summary>
		/// Constructor of ReaderParams class
		/// </summary>
		/// <param name="hReader">Reader Handle</param>
		internal ReaderParams(IntPtr hReader)
		{
			hdlReader = hReader;
			GetReaderParams();
		}	

		/// <summary>
		/// This method is used to get the reader specific parameters.
		/// </summary>
		internal void GetReaderParams()
		{	
			int Position = 0;
			// LPTR asks for zero-filled memory, so every slot this method does not read back
			// starts at zero and the buffer is never left with stale bytes.
			IntPtr pReaderParameters = LocalAlloc(LPTR, 500);
			if(pReaderParameters == IntPtr.Zero)
			{
				// A failed allocation is reported as WrongMarshalSizeException, and nothing has
				// been read, so the current field values stay as they were.
				throw new Symbol.Exceptions.WrongMarshalSizeException("SCAN_GetReaderParams");
			}

			//Write Size of structure
			Marshal.WriteInt32(pReaderParameters,Position,500);

			//Write Version of structure
			Marshal.WriteInt32(pReaderParameters,4, 8);

			// The driver fills the block after the header. It relies on the size at offset 0 and
			// the version at offset 4 written just before this call.
			Results result = SCAN_GetReaderParams(hdlReader,pReaderParameters);
			if(result != Symbol.Results.SUCCESS)
			{
				// The block is freed before throwing so a failed query does not hold native
				// memory.
				LocalFree(pReaderParameters);
				throw new Symbol.Exceptions.OperationFailureException("SCAN_GetReaderParams",result);
			}

			// Layout of the header: offset 0 holds the allocated size, 4 the bytes used, and 8 the
			// reader type. Reader-specific fields start at 12, and each one takes a 4-byte slot.
			StructInfo.Allocated = Marshal.ReadInt32(pReaderParameters,Position);
			StructInfo.Used = Marshal.ReadInt32(pReaderParameters,Position+=4);
			// Only the block that matches this reader type is refreshed. The other two reader
			// classes keep whatever values and modified flags they already had.
			ReaderType = (READER_TYPE)Marshal.ReadInt32(pReaderParameters,Position+=4);
						
			if(ReaderType == READER_TYPE.READER_TYPE_LASER)
			{
				ReaderSpecific.LaserSpecific.AimType = (AIM_TYPE)Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.LaserSpecific.AimDuration = Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.LaserSpecific.AimMode = (AIM_MODE)Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.LaserSpecific.BeamWidth = (BEAM_WIDTH)Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.LaserSpecific.RasterMode = (RASTER_MODE)Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.LaserSpecific.BeamTimer = Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.LaserSpecific.ControlScanLed = ReadBool(pReaderParameters,Position+=4);
				ReaderSpecific.LaserSpecific.ScanLedLogicLevel = ReadBool(pReaderParameters,Position+=4);
				ReaderSpecific.LaserSpecific.KlasseEinsEnable = ReadBool(pReaderParameters,Position+=4);
				ReaderSpecific.LaserSpecific.BidirRedundancy = ReadBool(pReaderParameters,Position+=4);
				ReaderSpecific.LaserSpecific.LinearSecurityLevel = (LINEAR_SECURITY_LEVEL)Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.LaserSpecific.PointerTimer = Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.LaserSpecific.RasterHeight = Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.LaserSpecific.DBPMode = (DBP_MODE)Marshal.ReadInt32(pReaderParameters,Position+=4);
				Position+=8;	//  DBP_MODE_SETTINGS_EX is not applicable for laser scanners
				// The trailing fields are read only while Used leaves at least 4 more bytes, so a
				// driver that fills a shorter structure leaves these properties at their earlier
				// values instead of reading past its data.
				if((StructInfo.Used-Position) >= 4)			// for more bytes check until any data is un-read 
				{
					ReaderSpecific.LaserSpecific.SameSymbolTimeout = Marshal.ReadInt32(pReaderParameters,Position);
					Position += 4;
					if((StructInfo.Used-Position) >= 4)		// for more bytes check until any data is un-read
					{
						ReaderSpecific.LaserSpecific.DifferentSymbolTimeout = Marshal.ReadInt32(pReaderParameters,Position);
						Position += 4;
						if((StructInfo.Used-Position) >= 4)	// for more bytes check until any data is un-read
						{
							ReaderSpecific.LaserSpecific.AdaptiveScanning = (ADAPTIVESCANNING)Marshal.ReadInt32(pReaderParameters,Position);
							Position += 4;
						}
					}
				}
				// The backing fields were set through the property setters, which mark the block
				// modified, so the flag is cleared here. This makes freshly read values count as
				// unchanged.
				ReaderSpecific.LaserSpecific.m_bModified = false;
			}
			else if(ReaderType == READER_TYPE.READER_TYPE_CONTACT)
			{
				ReaderSpecific.ContactSpecific.QuietZoneRatio = Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.ContactSpecific.InitialScanTime = Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.ContactSpecific.PulseDelay = Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.ContactSpecific.m_bModified = false;
			}
			else if(ReaderType == READER_TYPE.READER_TYPE_IMAGER)
			{
				ReaderSpecific.ImagerSpecific.AimType = (AIM_TYPE)Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.ImagerSpecific.AimDuration = Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.ImagerSpecific.AimMode = (AIM_MODE)Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.ImagerSpecific.BeamTimer = Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.ImagerSpecific.PointerTimer = Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.ImagerSpecific.ImageCaptureTimeout = Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.ImagerSpecific.ImageCompressionTimeout = Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.ImagerSpecific.LinearSecurityLevel = (LINEAR_SECURITY_LEVEL)Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.ImagerSpecific.FocusMode = (FOCUS_MODE)Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.ImagerSpecific.FocusPosition = (FOCUS_POSITION)Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.ImagerSpecific.PoorQuality1DMode = ReadBool(pReaderParameters,(Position+=4));
				//Since the variable PicklistMode cannot handle the new field PicklistModeEx we have to use two variables to support both
				//the old and the new variable.
				ReaderSpecific.ImagerSpecific.PicklistModeEx = (PICKLIST_MODE)Marshal.ReadInt32(pReaderParameters, (Position+=4));
				// The bool view is true for any nonzero picklist mode, so both properties describe
				// the same driver value after a read.
				ReaderSpecific.ImagerSpecific.PicklistMode = Convert.ToBoolean(ReaderSpecific.ImagerSpecific.PicklistModeEx);
				ReaderSpecific.ImagerSpecific.DPMMode = (DPM_MODE)Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.ImagerSpecific.IlluminationMode = (ILLUMINATION_MODE)Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.ImagerSpecific.VFPosition.Left = Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.ImagerSpecific.VFPosition.Top = Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.ImagerSpecific.VFPosition.Right = Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.ImagerSpecific.VFPosition.Bottom = Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.ImagerSpecific.VFMode = (VIEWFINDER_MODE)Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.ImagerSpecific.VFFeedback = (VIEWFINDER_FEEDBACK)Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.ImagerSpecific.VFFeedbackTime = Marshal.ReadInt32(pReaderParameters,Position+=4);
				ReaderSpecific.ImagerSpecific.Inverse1DMode = (INVERSE1D_MODE)Marshal.ReadInt32(pReaderParameters,Position+=4);
				Position+=8;	//  dwReserved1 is not applicable for imagers 
				// This uses the same Used-based guard as the laser block. SameSymbolTimeout,
				// DifferentSymbolTimeout and LCDMode are taken only when the driver reported
				// enough bytes for them.
				if((StructInfo.Used-Position) >= 4)			// for more bytes check until any data is un-read 
				{
					ReaderSpecific.ImagerSpecific.SameSymbolTimeout = Marshal.ReadInt32(pReaderParameters,Position);
					Position += 4;
					if((StructInfo.Used-Position) >= 4)		// for more bytes check until any data is un-read
					{
						ReaderSpecific.ImagerSpecific.DifferentSymbolTimeout = Marshal.ReadInt32(pReaderParameters,Position);
						Position += 4;
						if((StructInfo.Used-Position) >= 4)	// for more bytes check until any data is un-read
						{
							ReaderSpecific.ImagerSpecific.LCDMode = (LCD_MODE)Marshal.ReadInt32(pReaderParameters,Position);
							Position += 4;
						}
					}
				}
				// All three flags are cleared, so the next SetReaderParams sees no pending change
				// until a setter reports a real difference.
				ReaderSpecific.ImagerSpecific.m_bModified = false;
				ReaderSpecific.ImagerSpecific.m_bPicklistModeModified = false;
				ReaderSpecific.ImagerSpecific.m_bPicklistModeExModified = false;
			}
			LocalFree(pReaderParameters);
		}

		/// <summary>
		/// This method is used to set the reader specific parameters.
		/// </summary>
		internal void SetReaderParams()
		{	
			int Position = 0;
			// A zero-filled buffer matters here. WriteBool copies fewer bytes than a slot holds,
			// and the slot only reads as a clean 0 or 1 because the rest of it is already zero.
			IntPtr pReaderParameters = LocalAlloc(LPTR, 500);
			if(pReaderParameters == IntPtr.Zero)
			{
				throw new Symbol.Exceptions.WrongMarshalSizeException("SCAN_SetReaderParams");
			}

			//Write Size of structure
			Marshal.WriteInt32(pReaderParameters,Position,500);
			
			// The used-size slot at offset 4 is left at zero for now. It is filled in after the
			// fields are written, once the final position is known.
			Position+=4;	//  Structure Used must be 0
			Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderType);
						
			if(ReaderType == READER_TYPE.READER_TYPE_LASER)
			{
				// If nothing in the laser block changed, the method returns without calling the
				// driver, so an unchanged setting never causes a native write.
				if(ReaderSpecific.LaserSpecific.m_bModified == false)
				{
					LocalFree(pReaderParameters);
					return;
				}
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.LaserSpecific.AimType);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.LaserSpecific.AimDuration);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.LaserSpecific.AimMode);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.LaserSpecific.BeamWidth);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.LaserSpecific.RasterMode);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.LaserSpecific.BeamTimer);
				WriteBool(pReaderParameters,Position+=4,ReaderSpecific.LaserSpecific.ControlScanLed);
				WriteBool(pReaderParameters,Position+=4,ReaderSpecific.LaserSpecific.ScanLedLogicLevel);
				WriteBool(pReaderParameters,Position+=4,ReaderSpecific.LaserSpecific.KlasseEinsEnable);
				WriteBool(pReaderParameters,Position+=4,ReaderSpecific.LaserSpecific.BidirRedundancy);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.LaserSpecific.LinearSecurityLevel);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.LaserSpecific.PointerTimer);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.LaserSpecific.RasterHeight);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.LaserSpecific.DBPMode);
				Position+=4;	//  DBP_MODE_SETTINGS_EX is not applicable for laser scanners
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.LaserSpecific.SameSymbolTimeout);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.LaserSpecific.DifferentSymbolTimeout);
				Marshal.WriteInt32(pReaderParameters, Position+=4, (int)ReaderSpecific.LaserSpecific.AdaptiveScanning);
			}
			else if(ReaderType == READER_TYPE.READER_TYPE_CONTACT)
			{
				// The same rule applies to the contact block: with no changed value, the buffer is
				// released and the driver is not called.
				if(ReaderSpecific.ContactSpecific.m_bModified == false)
				{
					LocalFree(pReaderParameters);
					return;
				}
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ContactSpecific.QuietZoneRatio);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ContactSpecific.InitialScanTime);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ContactSpecific.PulseDelay);
			}
			else if(ReaderType == READER_TYPE.READER_TYPE_IMAGER)
			{
				// With no changed imager value, the driver is not called at all.
				if(ReaderSpecific.ImagerSpecific.m_bModified == false)
				{
					LocalFree(pReaderParameters);
					return;
				}
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ImagerSpecific.AimType);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ImagerSpecific.AimDuration);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ImagerSpecific.AimMode);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ImagerSpecific.BeamTimer);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ImagerSpecific.PointerTimer);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ImagerSpecific.ImageCaptureTimeout);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ImagerSpecific.ImageCompressionTimeout);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ImagerSpecific.LinearSecurityLevel);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ImagerSpecific.FocusMode);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ImagerSpecific.FocusPosition);
				WriteBool(pReaderParameters,Position+=4,ReaderSpecific.ImagerSpecific.PoorQuality1DMode);
				//Since the variable PicklistMode cannot handle the new field PicklistModeEx we have to use two variables to support both
				//the old and the new variable. Later use the member which was modified
				if(ReaderSpecific.ImagerSpecific.m_bPicklistModeModified && !ReaderSpecific.ImagerSpecific.m_bPicklistModeExModified)
					WriteBool(pReaderParameters,Position+=4,ReaderSpecific.ImagerSpecific.PicklistMode);
				else
					Marshal.WriteInt32(pReaderParameters, Position+=4, (Int32)ReaderSpecific.ImagerSpecific.PicklistModeEx);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ImagerSpecific.DPMMode);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ImagerSpecific.IlluminationMode);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ImagerSpecific.VFPosition.Left);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ImagerSpecific.VFPosition.Top);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ImagerSpecific.VFPosition.Right);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ImagerSpecific.VFPosition.Bottom);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ImagerSpecific.VFMode);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ImagerSpecific.VFFeedback);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ImagerSpecific.VFFeedbackTime);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ImagerSpecific.Inverse1DMode);
				Position+=4;	//  dwReserved1 is not applicable for imagers
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ImagerSpecific.SameSymbolTimeout);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ImagerSpecific.DifferentSymbolTimeout);
				Marshal.WriteInt32(pReaderParameters,Position+=4,(Int32)ReaderSpecific.ImagerSpecific.LCDMode);
			}
			// Position points at the start of the last slot written, so 4 is added to give the
			// byte count. For example, a contact reader ends with PulseDelay at 20, giving Used =
			// 24. A laser reader ends at 80, giving 84, and an imager ends at 112, giving 116.
			Position+=4;
			// The used size goes back into offset 4. The driver then takes exactly that many
			// bytes, counting from the start of the block.
			Marshal.WriteInt32(pReaderParameters,4,Position);

			// This call is reached only for a reader type whose block was changed, or for a type
			// that matches none of the three branches.
			Results result = SCAN_SetReaderParams(hdlReader, pReaderParameters);
			if(result != Symbol.Results.SUCCESS)
			{
				// On failure the modified flags stay set, so the same changes are sent again by
				// the next call.
				LocalFree(pReaderParameters);
				throw new Symbol.Exceptions.OperationFailureException("SCAN_SetReaderParams",result);
			}

			switch(this.ReaderType)
			{
				case READER_TYPE.READER_TYPE_LASER:
					// The flag is cleared only after the driver accepted the values. Clearing it
					// earlier would lose changes when the call fails.
					ReaderSpecific.LaserSpecific.m_bModified = false;			//Set this flag to false since parameters are set using this function
					break;
				case READER_TYPE.READER_TYPE_CONTACT:
					ReaderSpecific.ContactSpecific.m_bModified = false;
					break;
				case READER_TYPE.READER_TYPE_IMAGER:
				{
					if((ReaderSpecific.ImagerSpecific.m_bPicklistModeModified == true) || (ReaderSpecific.ImagerSpecific.m_bPicklistModeExModified == true))
					{
						//If the picklist mode has been  modified then we clear the modified flag by reloading the parameters. This will also update both picklist
						//variables with the new value
						GetReaderParams();
					}
					else
						ReaderSpecific.ImagerSpecific.m_bModified = false;			//Set this flag to false since parameters are set using this function
					break;
				}
			}
			LocalFree(pReaderParameters);
		}

		#region " Private Methods "

		/// <summary>
		/// BitConverter.GetBytes(bool) yields a single byte, 1 or 0, so only the first byte of the
		/// 4-byte slot is written. The slot still reads as 0 or 1 only because the buffer was
		/// zero-filled.
		/// </summary>
		internal static void WriteBool(IntPtr ptr,int offset, bool val)
		{
			byte [] byts = BitConverter.GetBytes(val);
			System.Runtime.InteropServices.Marshal.Copy(byts,0,new IntPtr(ptr.ToInt64()+offset),byts.Length);
		}

		/// <summary>
		/// Any nonzero 32-bit value counts as true, so a driver that stores true as something other
		/// than 1 is still read correctly.
		/// </summary>
		internal static bool ReadBool(IntPtr ptr,int offset)
		{
			int val = Marshal.ReadInt32(ptr,offset);
			if(val == 0)
			{
				return false;
			}
			return true;
		}

		#endregion
	}

	/// <summary>
	/// Structure containing information about a data structure whose members can be modified or queried.
	/// </summary>
	public class STRUCT_INFO
	{
		/// <summary>
		/// <para>Structure size, in bytes, available for use.</para>
		/// </summary>
		internal int Allocated;
		/// <summary>
		/// <para>Size of the structure, in bytes, used by the client system or</para>
		/// <para>data collection device when sending or retrieving parameters.</para>
		/// </summary>
		internal int Used;
	}
	
	/// <summary>
	///  Structure containing different parameters specific to different type of Readers.
	/// </summary>
	public class READER_SPECIFIC
	{
		/// <summary>
		/// Class object containing laser scanner specific parameters.
		/// </summary>
		public LASER_SPECIFIC LaserSpecific;
		/// <summary>
		/// Class object containing contact scanner specific parameters.
		/// </summary>
		public CONTACT_SPECIFIC ContactSpecific;
		/// <summary>
		/// Class object containing imager specific parameters.
		/// </summary>
		public IMAGER_SPECIFIC ImagerSpecific;

		/// <summary>
		/// Constructor of READER_SPECIFIC Class
		/// </summary>
		public READER_SPECIFIC()
		{
			// All three blocks are always created, whatever the reader type. Callers can therefore
			// touch any of them without a null check, though only the block matching ReaderType is
			// sent to or read from the driver.
			LaserSpecific = new LASER_SPECIFIC();
			ContactSpecific = new CONTACT_SPECIFIC();
			ImagerSpecific = new IMAGER_SPECIFIC();
		}
	}

	/// <summary>
	/// Class containing laser scanner specific parameters.
	/// </summary>
	public class LASER_SPECIFIC
	{
		private AIM_TYPE m_AimType;
		private int	m_nAimDuration;
		private AIM_MODE m_AimMode;
		private BEAM_WIDTH m_BeamWidth;
		private RASTER_MODE m_RasterMode;
		private int	m_nBeamTimer;
		private bool m_bControlScanLed;
		private bool m_bScanLedLogicLevel;
		private bool m_bKlasseEinsEnable;
		private bool m_bBidirRedundancy;
		private LINEAR_SECURITY_LEVEL m_LinearSecurityLevel;
		private int m_nPointerTimer;
		private int m_nRasterHeight;
		private int m_nDBPMode;
		private int m_nSameSymbolTimeout;
		private int m_nDifferentSymbolTimeout;
		/// <summary>
		/// This flag is set by any setter that receives a different value. It is cleared only by
		/// ReaderParams after a read, or after the driver accepts a write.
		/// </summary>
		internal bool m_bModified;
		internal ADAPTIVESCANNING m_AdaptiveScanning;
		
		/// <summary>
		/// <para>Laser scanner specific parameters.</para>
		/// </summary>
		public LASER_SPECIFIC()
		{
			// A new block starts unmodified, so nothing is sent until a setter sees a change.
			m_bModified = false;			//Setting the flag to default values
		}
		/// <summary>
		/// <para>Specifies the type of aim pattern.</para>
		/// </summary>
		///<seealso cref="AIM_TYPE"/>	
		public AIM_TYPE AimType
		{
			get{return this.m_AimType;}
			set	
			{
				// Assigning the value the field already holds leaves the flag alone. This keeps
				// redundant assignments from triggering a native write.
				if(value != this.m_AimType)
				{
					this.m_AimType = value;
					this.m_bModified = true;
				}
			}
		}
		/// <summary>
		/// <para>Specifies the length of time (in milliseconds) after SCAN_Control is called that the aim pattern is activated.</para>	
		/// </summary>
		public int AimDuration
		{
			get {return this.m_nAimDuration;}
			set	
			{	
				if(value != this.m_nAimDuration)
				{
					this.m_nAimDuration = value;
					this.m_bModified = true;
				}
			}
		}
		/// <summary>
		/// <para>Specifies the aim feedback mode.</para>
		/// </summary>
		///  <seealso cref="AIM_MODE"/>
		public AIM_MODE AimMode
		{
			get {return this.m_AimMode;}
			set	
			{
				if(value != this.m_AimMode)
				{
					this.m_AimMode = value;
					this.m_bModified = true;
				}
			}
		}
		
		/// <summary>
		/// <para>Specifies the type of laser raster (scan motion) pattern.</para>
		/// </summary>
		///  <seealso cref="RASTER_MODE"/>
		public RASTER_MODE RasterMode
		{
			get {return this.m_RasterMode;}
			set	
			{
				if(value != this.m_RasterMode)
				{
					this.m_RasterMode = value;
					this.m_bModified = true;
				}
			}
		}
		
		
		/// <summary>
		/// <para>Specifies the length of time, in milliseconds, that the laser scanner takes to 
		/// energize the laser and decode the symbol data after SCAN_Control() is called.</para>
		/// </summary>
		public int BeamTimer
		{
			get {return this.m_nBeamTimer;}
			set	
			{
				if(value != this.m_nBeamTimer)
				{
					this.m_nBeamTimer = value;
					this.m_bModified = true;
				}
			}
		}
		
		/// <summary>
		/// <para>Specifies whether the reader is to turn on the scan indicator LED when the SCAN_Control() API 
		/// function and the trigger are set.</para>
		/// </summary>
		public bool ControlScanLed
		{

			get {return this.m_bControlScanLed;}
			set	
			{
				if(value != this.m_bControlScanLed)
				{
					this.m_bControlScanLed = value;
					this.m_bModified = true;
				}
			}
		}

		/// <summary>
		/// <para>Specifies the signal level that is driven to turn on the scan indicator LED.</para>
		/// </summary>
		public bool ScanLedLogicLevel
		{
			
			get {return this.m_bScanLedLogicLevel;}
			set	
			{
				if(value != this.m_bScanLedLogicLevel)
				{
					this.m_bScanLedLogicLevel = value;
					this.m_bModified = true;
				}
			}
		}
		
		/// <summary>
		/// <para>Specifies whether intelligent scan power optimization in enabled.</para>
		/// </summary>
		public bool KlasseEinsEnable
		{
			
			get {return this.m_bKlasseEinsEnable;}
			set	
			{
				if(value != this.m_bKlasseEinsEnable)
				{
					this.m_bKlasseEinsEnable = value;
					this.m_bModified = true;
				}
			}
		}
		
		/// <summary>
		/// <para>Indicates whether the data collection device decodes symbols that have been scanned in a 
		/// bi-direction (left to right, right to left) raster scan (laser specific parameters only).</para>
		/// </summary>
		public bool BidirRedundancy
		{
			
			get {return this.m_bBidirRedundancy;}
			set	
			{
				if(value != this.m_bBidirRedundancy)
				{
					this.m_bBidirRedundancy = value;
					this.m_bModified = true;
				}
			}
		}
		
		/// <summary>
		/// <para>Security level.</para>
		/// </summary>
		///  <seealso cref="LINEAR_SECURITY_LEVEL"/>
		public LINEAR_SECURITY_LEVEL LinearSecurityLevel
		{

			get {return this.m_LinearSecurityLevel;}
			set	
			{
				if(value != this.m_LinearSecurityLevel)
				{
					this.m_LinearSecurityLevel = value;
					this.m_bModified = true;
				}
			}
		}
		
		/// <summary>
		/// <para>Specifies the length of time, in milliseconds, that the MS9500VS displays the pointer light 
		/// after the SCAN_Control function is called.</para>
		///  </summary>
		public int PointerTimer
		{

			get	{return this.m_nPointerTimer;}
			set	
			{
				if(value != this.m_nPointerTimer)
				{
					this.m_nPointerTimer = value;
					this.m_bModified = true;
				}
			}
		}
		
		/// <summary>
		/// <para>Specifies the height of the scan, in pixels, for laser scanner rasters (RASTER_MODE_RASTER).</para>
		/// </summary>
		public int RasterHeight
		{

			get {return m_nRasterHeight;}
			set	
			{
				if(value != this.m_nRasterHeight)
				{
					this.m_nRasterHeight = value;
					this.m_bModified = true;
				}
			}
		}
		
		/// <summary>
		/// <para>Specifies one of the four DBP modes.</para>
		/// </summary>
		///  <seealso cref="DBP_MODE"/>
		public DBP_MODE DBPMode
		{
			// The DBP mode is kept as an int and cast at the boundary. Both the getter and the
			// setter go through the DBP_MODE enum, so callers only ever see the enum.
			get {return (DBP_MODE)this.m_nDBPMode;}
			set	
			{
				if(value != (DBP_MODE)this.m_nDBPMode)
				{
					this.m_nDBPMode = (int)value;
					this.m_bModified = true;
				}
			}
		}
		
		/// <summary>
		/// <para>Specifies the length of time after a decode is reported, in milliseconds, that the same symbol 
		/// can be reported.</para>
		///  </summary>
		public int SameSymbolTimeout
		{
			get {return this.m_nSameSymbolTimeout;}
			set	
			{
				if(value != this.m_nSameSymbolTimeout)
				{
					// The negative check runs only when the value differs. Assigning the current
					// value never throws, even though the range rule is checked on every real
					// change.
					if(value < 0)
						throw new Symbol.Exceptions.InvalidUsageException("Negative values are not allowed...");
					this.m_nSameSymbolTimeout = value;
					this.m_bModified = true;
				}
			}
		}
		
		/// <summary>
		/// <para>Specifies the length of time after a decode is reported, in milliseconds, that a new symbol 
		/// can be decoded.</para>
		/// </summary>
		public int DifferentSymbolTimeout
		{
			get {return this.m_nDifferentSymbolTimeout;}
			set	
			{
				if(value != this.m_nDifferentSymbolTimeout)
				{
					// This follows the same rule as SameSymbolTimeout: a negative value is
					// rejected before the field or the flag changes, so a failed assignment leaves
					// the block as it was.
					if(value < 0)
						throw new Symbol.Exceptions.InvalidUsageException("Negative values are not allowed...");
					this.m_nDifferentSymbolTimeout = value;
					this.m_bModified = true;
				}
			}
		}
		
		/// <summary>
		/// <para>Specifies narrow beam width (laser specific parameters only).</para>
		/// </summary>
		public bool NarrowBeam
		{
			get
			{
				if(this.m_BeamWidth == BEAM_WIDTH.NARROW)
					return true;
				return false;
			}
			set
			{
				// The bool is stored through the enum as 1 for true and 0 for false. Unlike the
				// other setters, this one marks the block modified even when the value is
				// unchanged.
				this.m_BeamWidth = (BEAM_WIDTH)Convert.ToInt32(value);
				this.m_bModified = true;

			}
		}

		/// <summary>
		/// <para>Specifies the beam width (laser specific parameters only).</para>
		/// </summary>
		///  <seealso cref="BEAM_WIDTH"/>
		public BEAM_WIDTH BeamWidth
		{
			get{return this.m_BeamWidth;}
			set	
			{
				if(value != this.m_BeamWidth)
				{
					this.m_BeamWidth = value;
					this.m_bModified = true;
				}
			}
		}

		/// <summary>
		/// <para>Specifies the adaptive scanning mode (laser specific parameters only).</para>
		/// </summary>
		///  <seealso cref="ADAPTIVESCANNING"/>
		public ADAPTIVESCANNING AdaptiveScanning
		{
			get{return this.m_AdaptiveScanning;}
			set	
			{
				if(value != this.m_AdaptiveScanning)
				{
					this.m_AdaptiveScanning = value;
					this.m_bModified = true;
				}
			}
		}
	}
	/// <summary>
	///  Class containing contact scanner specific parameters.
	/// </summary>
	public class CONTACT_SPECIFIC
	{
		private int	m_nQuietZoneRatio;
		private int	m_nInitialScanTime;
		private int	m_nPulseDelay;
		internal bool	m_bModified;

		/// <summary>
		/// <para>Contact Scanner specific parameters</para>
		/// </summary>
		public CONTACT_SPECIFIC()
		{
			// A new contact block starts unmodified, so SetReaderParams skips the driver until one
			// of its three values actually changes.
			m_bModified = false;			//Setting the flag to default values
		}
		/// <summary>
		/// <para>Specifies the minimum quiet zone, in milli-inches, that must exist on either side of a symbol.</para>
		/// </summary>
		public int QuietZoneRatio
		{
			get {return this.m_nQuietZoneRatio;}
			set	
			{
				if(value != this.m_nQuietZoneRatio)
				{
					this.m_nQuietZoneRatio = value;
					this.m_bModified = true;
				}
			}
		}
		/// <summary>
		/// <para>Specifies the length of time, in milliseconds, of the first scan.</para>
		/// </summary>
		public int InitialScanTime
		{
			get {return this.m_nInitialScanTime;}
			set	
			{
				if(value != this.m_nInitialScanTime)
				{
					this.m_nInitialScanTime = value;
					this.m_bModified = true;
				}
			}
		}

		/// <summary>
		/// <para>Specifies the length of time, in microseconds, delay discrete pulses from the scanner.</para>
		/// </summary>
		public int PulseDelay
		{
			get {return this.m_nPulseDelay;}
			set	
			{
				if(value != this.m_nPulseDelay)
				{
					this.m_nPulseDelay = value;
					this.m_bModified = true;
				}
			}
		}
	}
}
