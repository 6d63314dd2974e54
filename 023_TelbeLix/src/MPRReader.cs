using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TelbeLix
{
	/// <summary>
	/// This class provides the communication and interpretation
	/// of the embedded UHF reader.
	/// </summary>
	/// <remarks>
	/// As the APIs are for class 1 Gen2 tag reads/writes, the other settings are HARDCODED.
	/// </remarks>
	internal class MPRReader : IDisposable
    {
        /// <summary>
        /// Not referenced in the code shown. Reconnect waits its own 500 ms.
        /// </summary>
        private const int MprBootupTime = 250;
		/// <summary>
		/// The maximum number of antennas ever possible for any reader.  Specific readers
		/// might have less antennas.
		/// </summary>
        public const int MaxNumberOfAntennas = 2;
        protected int settingsVersionNumber;
        protected MPRComm comm;
        private string SerialPortName;
        private string BaudRate;
        private bool ReconnectOnResume;
        /// <summary>
        /// Created only on Windows CE, so on other platforms this stays null and PowerFailRecovery
        /// does nothing.
        /// </summary>
        private CEPower.PowerNotification powerNotification = null;
        /// <summary>
        /// Counts consecutive read timeouts in ReceiveInventory_New and is reset by any frame that
        /// arrives.
        /// </summary>
        private uint errorCount_ = 0;

		private string _DeviceModelNumber;
		private string _DeviceSerialNumber;
		private string _HardwareVersion;
		private string _ManufactureDate;
		private string _ManufacturerName;
		private string _FirmwareVersion;
		private int _FirmwareMinorVersion = 0;
		private int _FirmwareMajorVersion = 0;
		private string _BootLoaderVersion;
		private int _BootLoaderMinorVersion = 0;
		private int _BootLoaderMajorVersion = 0;
		/// <summary>
		/// Retrieves the antenna configuration for each antenna
		/// </summary>
		public AntennaConfig[] AntennaConfiguration
		{
			get
			{
				// Array.Clone is shallow, so callers cannot replace entries but do share and can
				// modify the AntennaConfig objects.
				return (AntennaConfig[]) antennaConfiguration.Clone();
			}
		}
		
		/// <summary>
		/// Retrieves the current set of select records.  If none are set, a default record is returned.
		/// </summary>
		public ReadOnlyCollection<Gen2SelectRecordParameters> SelectRecords
		{
			get
			{
				// The default record is built on every call, is never stored in selectList_ and is
				// never sent to the reader. Callers can tell it apart by Default being true.
				if (selectList_.Count == 0) // return default config if empty
				{
					Gen2SelectRecordParameters[] returnList = new Gen2SelectRecordParameters[1];
                    int value1 = 4;
                    int value2 = 0;
                    int value3 = 1;
                    int value4 = 0;
                    int value5 = 0;
                    byte[] value6 = new byte[1];
                    Gen2SelectRecordParameters value7;

					// Target 4, action 0, bank 1, pointer 0, length 0 and a one-byte zero mask,
					// cast straight into the Gen2 enums.
					value7 = new Gen2SelectRecordParameters((Gen2.SelectTarget)(byte)value1, (Gen2.SelectAction)(byte)value2, (Gen2.MemoryBank)value3, (UInt16)value4, (byte)value5, value6, 0x00);
                    value7.Default = true;
					returnList[0] = value7;
					return new ReadOnlyCollection<Gen2SelectRecordParameters>(returnList);
				}
				else
				{
					// ReadOnlyCollection wraps the live list, so later adds and removes show
					// through this view.
					return new ReadOnlyCollection<Gen2SelectRecordParameters>(selectList_);
				}
			}
		}
		
		/// <summary>
		/// Universal method for adding selectRecord.  Tries to add as many select records as possible to the current reader.
		/// </summary>
		/// <param name="selectList"></param>
		/// <returns>number of records added</returns>
		public Int32 setSelectRecords(IEnumerable<Gen2SelectRecordParameters> selectList)
		{
			// Clears both the reader and the cache first, so the result holds only the records
			// from this call.
			SelectListRemoveAll();
			Int32 numAdded = 0;
			foreach (Gen2SelectRecordParameters selectRecord in selectList)
			{
				try
				{
					int retVal = SelectListAdd(selectRecord);
					if (retVal < 0 || retVal >= 4) break;
				}
				catch
				{
					// Stops at the first exception or rejected record, so records after it are
					// never tried and are not counted.
					break;
				}
				numAdded++;
			}
			return numAdded;
		}

        protected AntennaConfig[] antennaConfiguration = new AntennaConfig[MaxNumberOfAntennas];
        List<Gen2SelectRecordParameters> selectList_ = new List<Gen2SelectRecordParameters>();
        protected bool _KeepEventDataInBuffer = true;
        private byte txPowerMin = 0x00;
        private byte txPowerMax = 0xFF;
        public MPRReader()
		{
            for (int i = 0; i < antennaConfiguration.Length; i++)
			{
                // TxPower and RxPower start at 255 and are clamped to the model limit once
                // UpdateReaderInfo has run.
                antennaConfiguration[i] = new AntennaConfig(new TagType[] { TagType.EPCClass1_GEN2 }, 255, 255);
				antennaConfiguration[i].PortNumber = i;
			}
			// Index 1 is hardcoded, which needs MaxNumberOfAntennas to be at least 2.
			antennaConfiguration[1].IsEnabled = false;   //disable the second antenna
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                powerNotification = new
                     CEPower.PowerNotification(CEPower.SafeNativeMethods.PowerBroadcastTypes.RESUME);
                powerNotification.enableNotifications();
            }
        }

        /// <summary>
        /// Replays the state after a resume, or after an inventory timeout has set the flag.
        /// Execute calls this before every send.
        /// </summary>
        private void PowerFailRecovery()
        {

            if (powerNotification != null && powerNotification.PowerEventFlag)
            {
                // The flag must be cleared before any command is sent. The Execute calls below
                // come back here, and with the flag still set they would recurse without end.
                powerNotification.PowerEventFlag = false;
                Reconnect();
                // The NoUpdate variants change only the reader, so selectList_ survives as the
                // source for the replay. Adding through SelectListAdd would modify the list while
                // it is being enumerated.
                SelectListRemoveAllNoUpdate();
                foreach (Gen2SelectRecordParameters sr in selectList_)
                {
                    SelectListAddNoUpdate(sr);
                }
            }
        }

		/// <summary>
		/// Returns the model number.  Only available if the reader is not unknonwn
		/// </summary>
		public string DeviceModelNumber
		{
			get{return _DeviceModelNumber;}
		}
        
        /// <summary>
		/// Returns the serial number.
		/// </summary>
		public string DeviceSerialNumber 
		{
			get{return _DeviceSerialNumber;}
		}

		/// <summary>
		/// Returns the hardware version.  Only available if the reader is not unknonwn
		/// </summary>
		public string HardwareVersion 
		{
			get{return _HardwareVersion;}
		}

		/// <summary>
		/// Returns the manufacture date.
		/// </summary>
		public string ManufactureDate 
		{
			get{return _ManufactureDate;}
		}

		/// <summary>
		/// Returns the manufacturer.  Only available if the reader is not unknonwn
		/// </summary>
		public string ManufacturerName 
		{
			get{return _ManufacturerName;}
		}
		
		/// <summary>
		/// Returns the current firmware version
		/// </summary>
		public string FirmwareVersion
		{
			get{return _FirmwareVersion;}
		}

		/// <summary>
		/// Returns the firmware version major number
		/// </summary>
		public int FirmwareMajorVersion
		{
			get{return _FirmwareMajorVersion;}
		}

		/// <summary>
		/// Returns the firmware version minor number
		/// </summary>
		public int FirmwareMinorVersion
		{
			get{return _FirmwareMinorVersion;}
		}

		/// <summary>
		/// Returns the current bootloader version.
		/// </summary>
		public string BootLoaderVersion 
		{
			get{return _BootLoaderVersion;}
		}
		/// <summary>
		/// Returns the bootloader version major number
		/// </summary>
		public int BootloaderMajorVersion
		{
			get{return _BootLoaderMajorVersion;}
		}

		/// <summary>
		/// Retrieves the bootloader version minor number
		/// </summary>
		public int BootloaderMinorVersion
		{
			get{return _BootLoaderMinorVersion;}
		}

		/// <summary>
		/// Retreives the reader info and updates all the reader info fields.  Will work in both the bootloader and the code.
		/// </summary>
		/// <returns>True if communications successful</returns>
		public bool UpdateReaderInfo()
		{
			// Runs on every Connect and needs an open port.
			if(comm==null)
			{
				throw new ReaderException("Reader is not connected");
			}
			bool succeeded=false;
			// Every field is reset first, so a response of unexpected length leaves "unknown" in
			// each one and returns false.
			_DeviceModelNumber="unknown";
			_DeviceSerialNumber="unknown";
			_HardwareVersion="unknown";
			_ManufactureDate="unknown";
			_ManufacturerName="unknown";
			_FirmwareVersion="unknown";
			_BootLoaderVersion="unknown";
			Logger.instance.critical("Lets get info");
			MPRMsg readInfo;
			lock (comm)
            {
                Execute(MPRCommands.buildReaderInfo());
                // Longer timeout than the 1000 ms used for tag operations.
                readInfo = Receive_New(5000);
			}
			Logger.instance.critical("Got info");
			// The short 10-byte form has no model name, so RecomputeTxPowerLimits falls through to
			// its 0–255 branch when the firmware test passes.
			if(readInfo.DataBytes.Count==10)
			{
				_DeviceModelNumber="";
				_DeviceSerialNumber=readInfo.DataBytes.subList(0,8).ToHexString();
				_HardwareVersion="";
				_ManufactureDate="";
				_ManufacturerName="";
				// The parse below expects "MM.mm" in hex. For example, "04.0B" gives major 4 and
				// minor 11.
				_FirmwareVersion=readInfo.DataBytes.subList(8,10).ToHexString(".");
				try
				{
					string[] s=_FirmwareVersion.Split('.');
					_FirmwareMinorVersion=int.Parse(s[1],System.Globalization.NumberStyles.AllowHexSpecifier);
					_FirmwareMajorVersion=int.Parse(s[0],System.Globalization.NumberStyles.AllowHexSpecifier);
				}
				catch
				{
					_FirmwareMinorVersion=0;
					_FirmwareMajorVersion=0;
				}
				_BootLoaderVersion="";
				succeeded=true;
			}
			else if(readInfo.DataBytes.Count==56)
			{
				_DeviceModelNumber=readInfo.DataBytes.subList(0,8).ToString();
				_DeviceSerialNumber=readInfo.DataBytes.subList(8,20).ToString();
				_HardwareVersion=readInfo.DataBytes.subList(20,28).ToString();
				_ManufactureDate=readInfo.DataBytes.subList(28,36).ToString();
				_ManufacturerName=readInfo.DataBytes.subList(36,52).ToString();
				_FirmwareVersion=readInfo.DataBytes.subList(52,54).ToHexString(".");
				_BootLoaderVersion=readInfo.DataBytes.subList(54,56).ToHexString(".");
				try
				{
					string[] firmwareVerNum=_FirmwareVersion.Split('.');
					_FirmwareMinorVersion=int.Parse(firmwareVerNum[1],System.Globalization.NumberStyles.AllowHexSpecifier);
					_FirmwareMajorVersion=int.Parse(firmwareVerNum[0],System.Globalization.NumberStyles.AllowHexSpecifier);
					string[] bootVerNum=_BootLoaderVersion.Split('.');
					_BootLoaderMinorVersion=int.Parse(bootVerNum[1],System.Globalization.NumberStyles.AllowHexSpecifier);
					_BootLoaderMajorVersion=int.Parse(bootVerNum[0],System.Globalization.NumberStyles.AllowHexSpecifier);
				}
				catch
				{
					_BootLoaderMinorVersion=0;
					_BootLoaderMajorVersion=0;
				}
				_BootLoaderVersion=readInfo.DataBytes.subList(54,56).ToHexString(".");
				succeeded=true;
			}
			// Must run after the version and model fields are filled in, because the limits depend
			// on both.
			RecomputeTxPowerLimits();
			// Only the upper limit is enforced. Values below txPowerMin are left as they are, and
			// RxPower is also compared against txPowerMax.
			foreach (AntennaConfig aConfig in antennaConfiguration)
			{
				if (aConfig.TxPower > txPowerMax) aConfig.TxPower = txPowerMax;
				if (aConfig.RxPower > txPowerMax) aConfig.RxPower = txPowerMax;
			}
			return succeeded;
		}

		/// <summary>
		/// Recomputes the txPowerLimits.  Update the limits for our devices here
		/// </summary>
		void RecomputeTxPowerLimits()
		{
			// Firmware 04.0B and later, 5.02 included. A WJR7181 with older firmware drops into
			// the next branch and gets 0–255.
			if((FirmwareMajorVersion>4||FirmwareMajorVersion==4&&FirmwareMinorVersion>=11)&&_DeviceModelNumber.Trim()=="WJR7181")
			{
				txPowerMin=18;
				txPowerMax=30;
			}
			else if(FirmwareMajorVersion>=1||FirmwareMinorVersion>=24)
			{
				if(_DeviceModelNumber.Trim()=="MPR5000"||_DeviceModelNumber.Trim()=="MPR6000")
				{
					txPowerMin=15;
					txPowerMax=27;
				}
				else if(_DeviceModelNumber.Trim()=="MPR7000"||_DeviceModelNumber.Trim()=="MPR7100")
				{
					txPowerMin=18;
					txPowerMax=30;
				}
				else if(_DeviceModelNumber.Trim()=="WJR7180")
				{
					txPowerMin=18;
					txPowerMax=24;
				}
				else if(_DeviceModelNumber.Trim()=="WJR7190"||_DeviceModelNumber.Trim()=="WJR7100" || _DeviceModelNumber.Trim() == "WJR7090")
				{
					txPowerMin=18;
					txPowerMax=30;
				}
				else
				{
					// Unrecognized models, including the empty name from the 10-byte response, get
					// the full byte range.
					txPowerMin=0;
					txPowerMax=255;
				}
			}
		}

		/// <summary>
		/// Reports the minimum txPower setting for this reader.
		/// </summary>
		public byte TxPowerMin
		{
			get{return txPowerMin;}
		}

		/// <summary>
		/// Reports the maximum txPower setting for this reader
		/// </summary>
		public byte TxPowerMax
		{
			get{return txPowerMax;}
		}

		/// <summary>
		/// Disposes of this object.
		/// </summary>
		~MPRReader()
		{
			// The finalizer path only sets the disposed flag. The port and the power notification
			// are released only through Dispose().
			Dispose(false);
        }
        #region Dispose Pattern
        private bool disposed = false;
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool calledByApplication)
        {
            if (!disposed)
            {
                if (calledByApplication)
                {
                    Disconnect();
                    if (powerNotification != null)
                    {
                        powerNotification.Dispose();
                    }
                }
                disposed = true;
            }
        }

        #endregion Dispose Pattern
		#region Connect/Disconnect Methods

		/// <summary>
		/// Connects to the reader AND ASSUMES A MPR APPLICAITON ALREADY RUNNING
		/// </summary>
		/// <returns></returns>
        public Boolean Connect(string SerialPortName, string BaudRate)
        {
            // Stored for the parameterless Connect, ConnectBL and Resume.
            this.SerialPortName = SerialPortName;
            this.BaudRate = BaudRate;
            // Releases any port already open before a new MPRComm is created.
            Disconnect();
            comm = new MPRComm(SerialPortName, BaudRate);
            // Open the port and reset into the appliction mode.
            comm.Open();
            comm.appModeSetup();
            Reconnect();
            // Every connect starts with an empty select list, both on the reader and in the cache.
            SelectListRemoveAll();
            UpdateReaderInfo();
            // The result of UpdateReaderInfo is ignored. Only the port state is reported.
            return comm.IsOpen;
        }
        public Boolean Connect()
        {
            return Connect(SerialPortName, BaudRate);
        }

		public Boolean ConnectBL(string SerialPortName, string BaudRate)
		{
			this.SerialPortName = SerialPortName;
			this.BaudRate = BaudRate;
			Disconnect();
			comm = new MPRComm(SerialPortName, BaudRate);
			// Open the port and reset into the bootloader mode.
			comm.Open();
            // Bootloader mode skips Reconnect, the select list reset and UpdateReaderInfo.
            comm.blModeSetup();
			return comm.IsOpen;
		}

		public Boolean ConnectBL()
		{
            // Always uses 115200 whatever BaudRate was stored.
            return ConnectBL(SerialPortName, "115200");
		}

		public void Disconnect()
		{
			if (comm != null)
			{
				comm.Dispose();
                comm = null;
			}
		}

		public void Reconnect()
		{
			if (comm == null)
			{
				// Connect calls Reconnect again, but comm is set by then, so this runs only one
				// level deep.
				Connect();
			}
			// Just a safety thing to ensure it is in the correct state
            SerialIO.SetBootloadLine(false);
            SerialIO.SetResetLine(false);
            SerialIO.SetPowerState(true);
            // Wait the bootup time.
            System.Threading.Thread.Sleep(500);
		}

		public void Suspend()
		{
			if (comm != null)
			{
				// If comm is already null, the previous value is kept.
				ReconnectOnResume = comm.IsOpen;
			}
			Disconnect();
		}

		public void Resume()
		{
			if (ReconnectOnResume)
			{
				Connect();
			}
		}

		/// <summary>
		/// Indicates whether the reader is connected.
		/// </summary>
		public bool IsConnected
		{
			get { return comm != null && comm.IsOpen; }
		}

		#endregion

		/// <summary>
		/// Property for getting or setting whether events should remain buffered when the system is quiet.
		/// </summary>
		public bool KeepEventDataInBuffer
		{
			get { return this._KeepEventDataInBuffer; }
			set { this._KeepEventDataInBuffer = value; }
		}

		/// <summary>
		/// Retrieves the current serial port settings for this reader object.
		/// </summary>
		public string CommParams
		{
			get 
			{
				if (comm == null)
				{
					return "No Comm";
				}
				return comm.PortSetting;
			}
		}

        #region Mid-layer control block I/O.

        /// <summary>
		/// Sends a message to the reader without modifying format given.
		/// </summary>
		/// <remarks>
		/// This method makes no attempt to format the <c>msg</c>
		/// parameter in any fashion.  In particular commands in
		/// the intermediate block <i>(on iso part)</i> must be
		/// specifically specified.  Furthermore, <c>Execute()</c>
		/// will not wait for a response.
		/// </remarks>
		/// <param name="theMessage">The message to be sent</param>
		public void Execute(MPRFrame theMessage)
		{
            // The first command after a resume triggers the reconnect and the select list replay
            // before its own bytes go out. Callers hold lock(comm), and the replay takes the same
            // lock again on the same thread.
            PowerFailRecovery();
			this.comm.SendBytes(theMessage.ToArray());
		}

		/// <summary>
		/// Receives an answer from the device, reading frames until the final one arrives.
		/// </summary>
		/// <param name="millisecondTimeout">the timeout time in milliseconds</param>
		/// <returns>a message object containing the received data</returns>
		public MPRMsg Receive_New(UInt32 millisecondTimeout)
		{
            // Every frame's payload is appended, the final Status 0 frame included.
            MPRMsg New = new MPRMsg();
            MPRFrame msg;

            do
            {
                //wait till we receive a control frame
                msg = comm.readFrame(millisecondTimeout);
                if (!msg.isValid)
                {
					// infinite loop at this point, reset needed
					while(true)
					{
						comm.readFrame(1000);
					}
                }
                if (msg.Status == StatusCode.Error)
                {
					String temp=((WJErrorCode)msg.Payload[0]).ToString();
					// The reader's error byte becomes the exception's ErrorCode.
					// SelectListAddNoUpdate relies on this to detect 0xA1.
					throw new MPRException("Reader indicates error :"+temp, msg.Payload[0]);
                }
                //for the msg is correct control frame, append the current payload to the recv frame 
                New.DataBytes.Add(msg.Payload);
                //if the current frame has more data expected, continue reading till we get the complete frame.
            } while (msg.Status != 0);
            return New;
        }

		/// <summary>
		/// Receives data that would become a tag response.  Struct InventorySummary contains the control block response as well as the control block for the final frame for each inventory cycle.
		/// </summary>
		/// <param name="antennaIndex">Index of the antenna being used.  This is used to check if the timeout was caused by attempting to inventory an antenna that is not plugged in.</param>
		/// <param name="millisecondTimeout">Timeout in milliseconds.</param>
		/// <param name="summary">InventorySummary.  Contains a different number of control blocks and data-depending on how many frames were requested.</param>
		/// <returns></returns>
        public MPRMsg ReceiveInventory_New(UInt32 antennaIndex, UInt32 millisecondTimeout, out InventorySummary summary)
        {

            MPRMsg New = new MPRMsg();
            while (true)
            {
                //wait till we receive a control frame
				MPRFrame msg=null;
                try
                {
                    msg = comm.readFrame(millisecondTimeout);
                    this.errorCount_ = 0;
                }
                catch (TimeoutException te)
                {
                    // A timeout returns null with the flag set, so the next Execute reconnects and
                    // replays the select records. Only the fourth consecutive timeout is rethrown.
                    // The notification exists only on Windows CE.
                    summary = null;

                    if (powerNotification != null && powerNotification.PowerEventFlag)
                    {
                        powerNotification.PowerEventFlag = true;
                        return null;
                    }

                    if (++this.errorCount_ > 3) throw te;
                    if (powerNotification != null) powerNotification.PowerEventFlag = true;
                    return null;

                }

				if (!msg.isValid)
				{
					// infinite loop at this point, reset needed
					while(true)
					{
						comm.readFrame(1000);
					}
				}

                if (msg.Status == StatusCode.Error)
                {
					// bad data segment errors are tolerated a few times before the antenna is marked disconnected
                    if (msg.Payload[0] == (byte)WJErrorCode.RFIDDataBadSegmentSizeOrOutsideTagMemory)
                    {
                        if (this.antennaConfiguration[antennaIndex].incrementErrorCount() > 3u)
                        {
                            this.antennaConfiguration[antennaIndex].IsConnected = false;
							String temp=((WJErrorCode)msg.Payload[0]).ToString();
							throw new MPRException("Antenna indicates error. Index: " + antennaIndex + " ErrorCode: " + temp, msg.Payload[0]);
                        }
                    }
					else
					{
						String temp=((WJErrorCode)msg.Payload[0]).ToString();
						throw new MPRException("Antenna indicates error. Index: " + antennaIndex + " ErrorCode: " + temp, msg.Payload[0]);
					}
                }
                else
                {
                    // Any frame without an error status marks the antenna connected and resets its
                    // error count.
                    this.antennaConfiguration[antennaIndex].IsConnected = true;
                    this.antennaConfiguration[antennaIndex].clearErrorCount();
                }
                // The final frame's payload goes into the summary, not into DataBytes, unlike
                // Receive_New.
                if (msg.Status == 0)
                {
                    summary = new InventorySummary(msg);
                    break;
                }
                //for the msg is correct control frame, append the current payload to the recv frame 
                New.DataBytes.Add(msg.Payload);
                //if the current frame has more data expected, continue reading till we get the complete frame.
            }
            return New;
        }
        #endregion Mid-layer control block I/O.
		
		#region operations on "ALL MEMORY BANKS" 

		/// <summary>
		/// Performs an inventory cycle but only returns EPCs
		/// </summary>
		/// <param name="antennaIndex">index of the antenna to use</param>
		/// <param name="parameters">inventory parameters</param>
		/// <returns>an IEnumerable object, functionally a list of EPCs</returns>
        public IEnumerable<RFIDTag> Gen2InventoryOnly(byte antennaIndex, Gen2Parameters parameters)
		{
			if (comm == null)
			{
				throw new ReaderException("Reader is not connected");
			}

            // antennaIndex indexes antennaConfiguration directly, so values of 2 or more throw
            // IndexOutOfRangeException. A disabled antenna is rejected before anything is sent.
            if (this.antennaConfiguration[antennaIndex].IsEnabled)
            {

                MPRFrame msg;

                msg = MPRCommands.buildGen2Inventory(antennaIndex,
                    this.antennaConfiguration[antennaIndex].TxPower, parameters);
                InventorySummary summary;
				MPRMsg New;
				// The lock covers both the send and the receive so that another thread's frames
				// cannot interleave with this response.
				lock (comm)
				{
					this.Execute(msg);
					New = this.ReceiveInventory_New(antennaIndex, 1000, out summary);
				}
                if (New == null) return new RFIDTag[0];
                // ChannelNo is used only when the final frame reports extended data.
                if (summary.ExtendedDataAvailable)
                {
                    return MPRResponse.parseInventory(DateTime.Now, antennaIndex, summary.ChannelNo, New);
                }
                return MPRResponse.parseInventory(DateTime.Now, antennaIndex, New);
            }
            else
            {
                throw new ReaderException("Antenna not enabled");
            }
		}

		public IEnumerable<RFIDTag> Gen2InventoryOnly(byte antennaIndex, Gen2.InventorySelectFlag sel, Gen2.SessionFlag session, Gen2.TargetFlag target, byte startingQ)
		{
            Gen2Parameters gp = new Gen2Parameters(sel, session, target, startingQ);
			return Gen2InventoryOnly(antennaIndex, gp);
		}

		/// <summary>
		/// Reads data from a tag's memory
		/// </summary>
		/// <param name="antennaIndex">index of the antenna to use</param>
		/// <param name="gen2ReadParameters">read parameters</param>
		/// <returns></returns>
        public IEnumerable<RFIDTag> Gen2Read(byte antennaIndex, Gen2ParmRead gen2ReadParameters)
		{
			if (comm == null)
			{
				throw new ReaderException("Reader is not connected");
			}

            if (this.antennaConfiguration[antennaIndex].IsEnabled)
            {
                MPRFrame msg;
                msg = MPRCommands.buildGen2ReadTagsMemoryBank(antennaIndex,
                    this.antennaConfiguration[antennaIndex].TxPower, gen2ReadParameters);
                InventorySummary summary;
                MPRMsg New;

                lock (comm)
                {
                    this.Execute(msg);
                    New = this.ReceiveInventory_New(antennaIndex, 1000, out summary);
                }
                if (New == null) return new RFIDTag[0];
                if (summary.ExtendedDataAvailable)
                {
                    return MPRResponse.parseAccess(DateTime.Now, antennaIndex, summary.ChannelNo, New);
                }
                return MPRResponse.parseAccess(DateTime.Now, antennaIndex, New);
            }
            else
            {
                throw new ReaderException("Antenna not enabled");
            }
		}

        public IEnumerable<RFIDTag> Gen2Read(byte antennaIndex, Gen2.InventorySelectFlag sel, Gen2.SessionFlag session, Gen2.TargetFlag target, byte startingQ, UInt32 accessPassword,
          Gen2.MemoryBank memBank, UInt16 wordPointer, byte wordCount)
        {
            Gen2ParmRead gen2ReadParameters = new Gen2ParmRead(new Gen2Parameters(sel, session, target, startingQ), accessPassword, memBank, wordPointer, wordCount);
            return Gen2Read(antennaIndex, gen2ReadParameters);
        }

        /// <summary>
        /// Write to a tag's memory.
        /// </summary>
        /// <param name="antennaIndex">index of the antenna to use</param>
        /// <param name="writeParameters">write parameters</param>
        /// <returns></returns>
        public virtual IEnumerable<RFIDTag> Gen2Write(byte antennaIndex, Gen2ParmWrite writeParameters)
        {
            if (comm == null)
            {
                throw new ReaderException("Reader is not connected");
            }

            if (this.antennaConfiguration[antennaIndex].IsEnabled)
            {
                MPRFrame msg;
                msg = MPRCommands.buildGen2WriteTagsMemoryBank(antennaIndex,
                    this.antennaConfiguration[antennaIndex].TxPower, writeParameters);
                InventorySummary summary;
                MPRMsg New;
				lock (comm)
				{
					this.Execute(msg);
					New = this.ReceiveInventory_New(antennaIndex, 1000, out summary);
				}
                if (New == null) return new RFIDTag[0];
                if (summary.ExtendedDataAvailable)
                {
                    return MPRResponse.parseAccess(DateTime.Now, antennaIndex, summary.ChannelNo, New);
                }
                return MPRResponse.parseAccess(DateTime.Now, antennaIndex, New);
            }
            else
            {
                throw new ReaderException("Antenna not enabled");
            }
        }
		public virtual IEnumerable<RFIDTag> Gen2Write(byte antennaIndex, Gen2.InventorySelectFlag sel, Gen2.SessionFlag session, Gen2.TargetFlag target, byte startingQ, UInt32 accessPassword,
			Gen2ParmWriteOpts options, Gen2ParmWriteLockOpts lockOptions, Gen2.MemoryBank memBank, UInt16 wordPointer, byte wordCount, byteList data)
		{
            Gen2ParmWrite writeParameters = new Gen2ParmWrite(new Gen2Parameters(sel, session, target, startingQ), accessPassword, memBank, wordPointer, wordCount, options, lockOptions, data.ToArray());
            return Gen2Write(antennaIndex,writeParameters);
		}

		/// <summary>
		/// Locks or Unlocks a tags memory banks or passwords
		/// </summary>
		/// <param name="antennaIndex">index of the antenna to use</param>
		/// <param name="LockParms">lock parameters</param>
		/// <returns></returns>
		public virtual IEnumerable<RFIDTag> Gen2Lock(byte antennaIndex, Gen2ParmLock LockParms)
		{
			if (comm == null)
			{
				throw new ReaderException("Reader is not connected");
			}

			PowerFailRecovery();

            if (this.antennaConfiguration[antennaIndex].IsEnabled)
            {
                MPRFrame msg;
                msg = MPRCommands.buildGen2LockTagsMemory(antennaIndex,
                    this.antennaConfiguration[antennaIndex].TxPower,
                    LockParms);
                InventorySummary summary;
                MPRMsg New;
                lock (comm)
                {
                    this.Execute(msg);
                    New = this.ReceiveInventory_New(antennaIndex, 1000, out summary);
                }
                if (New == null) return new RFIDTag[0];
                if (summary.ExtendedDataAvailable)
                {
                    return MPRResponse.parseAccess(DateTime.Now, antennaIndex, summary.ChannelNo, New);
                }
                return MPRResponse.parseAccess(DateTime.Now, antennaIndex, New);
            }
            else
            {
                throw new ReaderException("Antenna not enabled");
            }
		}

		public IEnumerable<RFIDTag> Gen2Lock(byte antennaIndex, Gen2.InventorySelectFlag sel, Gen2.SessionFlag session, Gen2.TargetFlag target,
            byte startingQ, UInt32 accessPassword, UInt16 lockMask, UInt16 lockAction)
			{
			Gen2ParmLock LockParms = new Gen2ParmLock(sel, session, target,startingQ, accessPassword, lockMask, lockAction);
			return Gen2Lock(antennaIndex, LockParms);
		}

		/// <summary>
		/// Kills tags and irreversibly disables them.
		/// </summary>
		/// <param name="antennaIndex">index of the antenna to use</param>
		/// <param name="killParms">kill parameters</param>
		/// <returns></returns>
		public virtual IEnumerable<RFIDTag> Gen2Kill(byte antennaIndex, Gen2ParmKill killParms)
		{
			if (comm == null)
			{
				throw new ReaderException("Reader is not connected");
			}

            if (this.antennaConfiguration[antennaIndex].IsEnabled)
            {
                MPRFrame msg;
                msg = MPRCommands.buildGen2KillTags(antennaIndex,
                    this.antennaConfiguration[antennaIndex].TxPower,
                    killParms);
                InventorySummary summary;
                MPRMsg New;

                lock (comm)
                {
                    this.Execute(msg);
                    New = this.ReceiveInventory_New(antennaIndex, 1000, out summary);
                }
                if (New == null) return new RFIDTag[0];
                if (summary.ExtendedDataAvailable)
                {
                    return MPRResponse.parseAccess(DateTime.Now, antennaIndex, summary.ChannelNo, New);
                }
                return MPRResponse.parseAccess(DateTime.Now, antennaIndex, New);
            }
            else
            {
                throw new ReaderException("Antenna not enabled");
            }
		}

		public IEnumerable<RFIDTag> Gen2Kill(byte antennaIndex, Gen2.InventorySelectFlag sel, Gen2.SessionFlag session, Gen2.TargetFlag target, byte startingQ, UInt32 killPassword, byte RFU)
		{
			Gen2ParmKill killParms = new Gen2ParmKill(new Gen2Parameters(sel, session, target, startingQ), killPassword);
			return Gen2Kill(antennaIndex, killParms);
		}

        /// <summary>
        /// Performs a block permalock on a filtered list of tags.
        /// </summary>
        /// <param name="antennaIndex">index of the antenna to use</param>
        /// <param name="blockPermaLockParams">block permalock parameters</param>
        /// <returns></returns>
        public virtual IEnumerable<RFIDTag> Gen2BlockPermalock(byte antennaIndex, Gen2BlockPermalockParameters blockPermaLockParams)
        {
            if (comm == null)
            {
                throw new ReaderException("Reader is not connected");
            }
            if (this.antennaConfiguration[antennaIndex].IsEnabled)
            {
                MPRFrame msg;
                msg = MPRCommands.buildGen2BlockPermalock(antennaIndex,
                this.antennaConfiguration[antennaIndex].TxPower,
                    blockPermaLockParams);
                InventorySummary summary;
                MPRMsg New;
                lock (comm)
                {
                    this.Execute(msg);
                    New = this.ReceiveInventory_New(antennaIndex, 1000, out summary);
                }
                if (New == null) return new RFIDTag[0];
                if (summary.ExtendedDataAvailable)
                {
                    return MPRResponse.parseAccess(DateTime.Now, antennaIndex, summary.ChannelNo, New);
                }
                return MPRResponse.parseAccess(DateTime.Now, antennaIndex, New);
            }
            else
            {
                throw new ReaderException("Antenna not enabled");
            }
        }
        public virtual IEnumerable<RFIDTag> Gen2BlockPermalock(byte antennaIndex, Gen2.InventorySelectFlag sel, Gen2.SessionFlag session, Gen2.TargetFlag target, byte startingQ,
            UInt32 accessPassword, byte options, bool lockIt, Gen2.MemoryBank memoryBank, UInt16 blockPointer, byte blockRange, byteList mask)
        {
            Gen2BlockPermalockParameters blockPermaLockParams = new Gen2BlockPermalockParameters(new Gen2Parameters(sel, session, target, startingQ), accessPassword, 
				lockIt, memoryBank, blockPointer, blockRange, mask.ToArray());
            return Gen2BlockPermalock(antennaIndex,blockPermaLockParams);
        }

		/// <summary>
		/// Adds a Select record the indicated select list.
		/// </summary>
		/// <remarks>
		/// See Gen2SelectRecordParameters for information about
		/// construction of SelectRecords.
		/// </remarks>
		/// <returns>0=OK, nonzero=something failed</returns>
		/// <param name="sr">A new select record to add</param>
		public int SelectListAdd(Gen2SelectRecordParameters sr)
		{
			// Sends to the reader first. The cache is updated only when the reader's answer counts
			// as accepted, which keeps the replay list in step with the reader.
			PowerFailRecovery();
			int retVal = SelectListAddNoUpdate(sr);
			// Only reader codes 0 through 3 count as accepted. SelectListAddNoUpdate maps reader
			// error 0xA1 to -1 and every other reader error to 255.
			if (0 <= retVal && retVal < 4)
			{
				selectList_.Add(sr);
            }
            return retVal;
		}

        /// <summary>
        /// Touches only the reader, never selectList_, so PowerFailRecovery can use it to replay
        /// the cache.
        /// </summary>
        private int SelectListAddNoUpdate(Gen2SelectRecordParameters sr)
        {
            if (comm == null)
            {
                throw new ReaderException("Reader is not connected");
            }

            MPRFrame msg = MPRCommands.buildGen2AddSelectRecord(sr);
            int retVal;
            MPRMsg New;
    
            lock (comm)
            {
                this.Execute(msg);
                try
                {
                    New = this.Receive_New(1000);
                    // The first byte of the reader's answer is returned as the status code.
                    retVal = New.DataBytes[0];
                }
                catch (MPRException mprEx)
                {
                    if (mprEx.ErrorCode == 0xA1)
                    {
                        retVal = -1;
                    }
                    else
                    {
                        retVal = 255;
                    }
                }
            }
            return retVal;
        }

		/// <summary>
		/// Removes a select record from the indicated select list.
		/// </summary>
		/// <remarks>
		/// See Gen2SelectRecordParameters for information about
		/// construction of SelectRecords.
		/// </remarks>
		/// <returns>0=OK, nonzero=something failed</returns>
		/// <param name="index">which selectRecord to remove.  Use 0xff to remove all.</param>
        public int SelectListRemove(byte index)
        {
			if (comm == null)
			{
				throw new ReaderException("Reader is not connected");
			}
			// Any index other than 0xff must address a cached record. Cache positions are assumed
			// to match the order on the reader.
			if (index != 0xff && index >= this.selectList_.Count)
			{
				throw new IndexOutOfRangeException("No such select record available");
			}

			MPRFrame msg = MPRCommands.buildGen2RemoveSelectRecord(index);
            lock(comm)
            {
			    this.Execute(msg);
			    // Receive_New throws on a reader error, so the cache is left unchanged when the
			    // removal fails.
			    this.Receive_New(1000);
            }
			if (index == 0xff)
			{
				selectList_.Clear();
			}
			else
			{
				selectList_.RemoveAt(index);
			}
			return 0;
		}

        /// <summary>
        /// Clears the reader's list but keeps the cache, which the replay after a resume depends
        /// on.
        /// </summary>
        private void SelectListRemoveAllNoUpdate()
        {
            if (comm == null)
            {
                throw new ReaderException("Reader is not connected");
            }

            MPRFrame msg = MPRCommands.buildGen2RemoveSelectRecord(0xff);
            lock (comm)
            {
                this.Execute(msg);
                this.Receive_New(1000);
            }
        }
		public void SelectListRemoveAll()
		{
			SelectListRemoveAllNoUpdate();
			selectList_.Clear();
		}
    }

	#endregion
}
