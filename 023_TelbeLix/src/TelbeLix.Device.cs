namespace TelbeLix
{
	using System;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using System.Threading;

	/// <summary>
	/// Interface for classes to receive an array of EPCs, called by all classes that can 
	/// receive a message (e.g., MPRMsgHandler)
	/// </summary>
	public interface IRFIDTag
	{
		ushort Channel { get; }
		double Phase { get; }
		TelbeLix.Range TagRange { get; }
		ushort RSSI { get; }
		byte[] TagData { get; }
		// this is what is normally used in an inventory operation
		byte[] TagID { get; }
		[Obsolete("URNs not understood at this level - perhaps a utility class in the future")]
		string EpcURI { get; }
		[Obsolete("Not understood at this level.  Perhaps a future utility class")]
		byte ReadPageSize { get; }
		[Obsolete("Not understood at this level.  Perhaps a future utility class")]
		byte WritePageSize { get; }
		// for Class 1 Gen 2
		[Obsolete("Tags length should be determined from TagID")]
		bool IsEPC96TagID { get; }
		[Obsolete("Tags length should be determined from TagID")]
		bool IsEPC64TagID { get; }
		[Obsolete("Tags length should be determined from TagID")]
		int TagIDLength { get; }
		bool IsIDInit { get; }

		// for keeping track of how long since a tag was last seen
		System.DateTime LastSeen { get; }
		string ReaderName { get; }
		string AntennaName { get; }
		// this is what is normally used in an inventory operation
		byte[] RawTagID { get; }
		TagType TagType { get; }
		ulong  AccessStatus { get; }
	}





	[StructLayout (LayoutKind.Sequential)]
		internal struct OVERLAPPED
	{
		/// <summary>
		/// Field order and widths follow the native OVERLAPPED layout; sequential layout keeps them
		/// in that order, so reordering or resizing a field corrupts overlapped I/O.
		/// </summary>
		internal UIntPtr Internal; 
		internal UIntPtr InternalHigh; 
		internal uint Offset; 
		internal uint OffsetHigh; 
		internal IntPtr hEvent;
	}
	
	// These define methods within ReaderInterface
	internal delegate void MethodInvoker();   
	internal delegate void MethodCallInvoker(object[] o);

	enum RTSControlFlows {disable=0, enable, handshake, toggle}

	// Types of inventory selection options
	internal enum InternalInventorySelectFlag:byte 
	   { Ignore_SL = 0x00, 
		 SL_Not_Set = 0x02, 
		 SL_Set = 0x03,
	     /// <summary>
	     /// RSSI_On and Phase_On are high bits meant to be OR'd onto a select-list value, e.g.
	     /// SL_Set | RSSI_On gives 0x83.
	     /// </summary>
	     RSSI_On = 0x80,
	     Phase_On = 0x40,
	     /// <summary>
	     /// None shares 0x00 with Ignore_SL, so the two compare equal and cannot be told apart once
	     /// read back.
	     /// </summary>
	     None = 0x00
	   } 

	// select the tag length type for inventory mode
	enum TagLengthStyleEnum:byte { TagID64=1, TagID96=2, TagID96Ambig=3 }

	// Error response codes 
	// (Defined in embedded server code base in wjerrs.h)
	enum WJErrorCode: byte
	{ /* General Error codes */
	  NoError = 0x00,								  
	  /// <summary>
	  /// Values are the single-byte codes the firmware returns, so they must not be renumbered.
	  /// </summary>
	  InvalidParams = 0xF0,	
	  InsufficientData = 0xF1,	
	  UnsupportedCommand = 0xF2,	
	  UnsupportedPowerLevel = 0xF3,	
	  PLLLockFail = 0xF4,	
	  AntennaFault = 0xF5,			// detected during inventory
	  UnsupportedSubcommand = 0xF6,
	  InvalidSubCommandParameter = 0xF7,
	
	  /* Errors associated with NVStorage commands */
	  InvalidNVSTable = 0xF8, // table not valid, erased or data written not forming validly
	  NVSAlignError = 0xF9,			
	  NVSProtectionViolation = 0xFA,	
	  NVSAccessError = 0xFB,		
	  NVSWriteVerifyFail = 0xFC,	
	
	  /* Security Errors */
	  IncorrectPasscode = 0xFD,	
	
	  /* Unknown Command Code */
	  InvalidCommand = 0xFE,							
	  
	  /* Errors returned when the firmware encounters another internal error that is not one of the above */
	  UndefinedError = 0xFF,
	
	  /* Errors which can occur during GEN2 tag operations now return error codes */
	  Gen2SelectListFull = 0xA1,	
	  Gen2UnknownSelectRecord = 0xA2,
	  RFIDDataBadSegmentSizeOrOutsideTagMemory = 0xA3,
	
	  /* Ping test specific error codes. */
	  PingMaskOverflow = 0xDA,
	  PingMaskNegativeShift = 0xDB,
	  /// <summary>
	  /// The hex literal prefix is case-insensitive, so 0XDC is the same as 0xDC.
	  /// </summary>
	  PingJobOverflow =	0XDC,
	  CurrentOutOfRange =	0xDD,
	  VoltageOutOfRange =	0xDE,
	
	  /* Region Information access errors in normal mode */
	  AppHeaderAccessError = 0xDF,
	
	  /* Errors returned by Class0Plus functions */
	  Class0PlusErrorErasingPage = 0xE0,
	  Class0PlusErrorProgrammingPage = 0xE1,
	  Class0PlusErrorProgrammingTIB = 0xE2,
	  Class0PlusErrorLockingPage = 0xE3,
	  Class0PlusErrorPageLocked = 0xE4,
	  Class0PlusErrorVerifyFailed = 0xE5,
	  Class0PlusErrorReadingPage = 0xE6,
	  Class0PlusErrorNoTagSingulated = 0xE7	  
	}

	// Used in Register Write command
	enum ParityValue :byte { none = 0x00, odd=0x01, even=0x02, mark=0x03, space=0x04 }
	enum StopBitsValue :byte {one=0x00, onePointFive=0x01, two=0x02}

	/// <summary>
	/// Numeric values appear to be exchanged with the reader, so keep them fixed when adding
	/// members.
	/// </summary>
	internal enum RFIDProtocol:int { EPCClass0 = 0, 
		EPCClass1 = 1, 
		EPCGen2 = 2, 
		ISO180006B = 3, 
		Unknown = 4}


	// ********************************************
	// ReaderModels
	// define model types supported
	public enum ReaderModel:int {XR480, XR400, XR440,RD5000,MC9090,XR450};

	// Reader status
	public enum ReaderStatus: int {ONLINE, OFFLINE, USER_OFFLINE, ERROR};

	// Reader modes
	public enum ReadMode:int {AUTONOMOUS, ONDEMAND, TRIGGERED};

	// Triggers
	/// <summary>
	/// The state of the trigger
	/// </summary>
	[System.Obsolete]
		public enum TriggerState : int {PRESSED, RELEASED};

	/// <summary>
	/// EPC specific tag length options
	/// </summary>
	internal enum TagLengthOptionEnum:byte {
		/// <summary>
		/// EPC_NoParam is 4 although declared first; the remaining values 0 to 3 are assigned
		/// explicitly.
		/// </summary>
		EPC_NoParam=4,
		EPC=0,
		Only64 = 1,
		Only96 = 2,
		Auto = 3
	};

	/// <summary>
	/// The various RFID types supported by the RFID readers
	/// Mirrors the values in the embedded firmware
	/// </summary>
	public enum TagType:int {EPCClass0, EPCClass1, EPClass0_PLUS,
								/// <summary>
								/// Values come from declaration order (0 to 4) and mirror the
								/// firmware, so reordering breaks decoding.
								/// </summary>
								EPCClass1_GEN2, ISO180006B }; 


	/// <summary>
	/// Error is 255, the all-ones byte, kept apart from the small progress codes 0 to 2.
	/// </summary>
	internal enum StatusCode:byte {Error=255, Complete=0,InProgress=1, 
												 unknown=2}

	/// <summary>
	/// Implicit values run from NoStatus = 0 through MsgRcvd = 5.
	/// </summary>
	internal enum RspStatus:int { NoStatus = 0, OK, ErrorRsp, ErrorComm, TimeOut, MsgRcvd};

	internal enum RootKeys: uint
	{
		/// <summary>
		/// These equal the Win32 predefined registry key handles, so they can be passed as such
		/// handles.
		/// </summary>
		ClassesRoot = 0x80000000,
		CurrentUser = 0x80000001,
		LocalMachine = 0x80000002,
		Users = 0x80000003
	}
 
	/// <summary>
	/// Generic reader events of the ReaderEventHandler type are
	///	instantiated in a ReaderEventArgs. They are sent to the
	/// client after SelectReader() is called on the client
	/// </summary>
	/// 
	public delegate void ReaderEventHandler(object sender, ReaderEventArgs args);

	internal delegate void StringEventHandler(String Message);

	internal delegate void MPRMsgEventHandler(MPRMsg Message);

	internal delegate void TagEventHandler(RFIDTag Tag);

	enum ProximityEventMask : ushort
	{
		/// <summary>
		/// Each member is a single bit, so events can be combined and tested with bitwise masks.
		/// </summary>
		PROX_ON_FORKS             = 0x0001,
		PROX_APPROACHING_STATE_1  = 0x0002,
		PROX_APPROACHING_STATE_2  = 0x0004,
		PROX_APPROACHING_STATE_3  = 0x0008,
		PROX_APPROACHING_STATE_4  = 0x0010,
		PROX_APPROACHING_STATE_5  = 0x0020,
		PROX_APPROACHING_STATE_6  = 0x0040,
		PROX_LEAVING_STATE_1      = 0x0200,
		PROX_LEAVING_STATE_2      = 0x0400,
		PROX_LEAVING_STATE_3      = 0x0800,
		PROX_LEAVING_STATE_4      = 0x1000,
		PROX_LEAVING_STATE_5      = 0x2000,
		PROX_LEAVING_STATE_6      = 0x4000,
		PROX_LEAVING_STATE_7      = 0x8000,
		/// <summary>
		/// 0xFE7F is the OR of every member above; bits 0x0080 and 0x0100 have no member and stay
		/// clear.
		/// </summary>
		PROX_ALL_EVENTS           = 0xFE7F
	}

	/// <summary>
	/// Event handler for proximity events
	/// </summary>
	internal delegate void ProximityEventHandler (object sender, EmbProximityEventArgs e);

	/// <summary>
	/// Flags lets the options be combined, e.g. CheckEPC | LockEPC gives 0x05.
	/// </summary>
	[Flags]
	enum ZumaProgramOptions : byte
	{
		None       = 0x00, // No options
		CheckEPC   = 0x01, // Check for novel EPC
		LockFP     = 0x02, // Lock the Factory Programming
		LockEPC    = 0x04, // Close off the possiblility to re-program EPC
		ProgramKill = 0x08,
		LockKill   = 0x10
	}

	/// <summary>
	/// Controls pseudoreader behaviour
	/// </summary>
	enum TCPMsgCmd : byte {AddTag=1, RemoveTag=2};

	/// <summary>
	/// event definition for the motion event
	/// </summary>
	internal delegate void MotionEventHandler(object sender, EmbMotionEventArgs e);

	/// <summary>
	/// Event from the TwoButtonTrigger
	/// </summary>
	[System.Obsolete("Don't use this class - shared resource instead")]
		internal delegate void TriggerEventHandler(object sender, EmbTriggerEventArgs e);

	/// <summary>
	/// Interface for snapin class
	/// </summary>
	internal interface ISnapIn
	{
		/// <summary>
		/// Called with the reader the snap-in will work with.
		/// </summary>
		void Init(MPRReader Reader);
		string MenuName { get; }
		EventHandler OnOpen { get; }
	}

}
