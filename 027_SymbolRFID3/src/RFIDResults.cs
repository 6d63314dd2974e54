namespace Symbol.RFID3 {
	/// <summary>
	/// Codes come back from the native layer as numbers, so these values must stay fixed; they are
	/// grouped by hundreds per area.
	/// </summary>
	public enum RFIDResults
	{
		RFID_API_SUCCESS			            = 0,
		RFID_API_COMMAND_TIMEOUT		        = 1,
		RFID_API_PARAM_ERROR                    = 2,
		RFID_API_PARAM_OUT_OF_RANGE             = 3,	// Parameter value is out of range
		RFID_API_CANNOT_ALLOC_MEM               = 4,
		RFID_API_UNKNOWN_ERROR                  = 5,
		RFID_API_INVALID_HANDLE                 = 6,
		RFID_API_BUFFER_TOO_SMALL               = 7,
		RFID_READER_FUNCTION_UNSUPPORTED        = 8,    // Function unsupported on 3rd party reader
		RFID_RECONNECT_FAILED                   = 9,

		// Communiction Errors
		RFID_COMM_OPEN_ERROR                    = 100,
		RFID_COMM_CONNECTION_ALREADY_EXISTS     = 101,
		RFID_COMM_RESOLVE_ERROR                 = 102,
		RFID_COMM_SEND_ERROR                    = 103,
		RFID_COMM_RECV_ERROR                    = 104,
		RFID_COMM_NO_CONNECTION                 = 105,
		RFID_INVALID_SOCKET                     = 106,  // RFID3 client API couldn't establish socket connection with the reader
		RFID_READER_REGION_NOT_CONFIGURED       = 107,  // Region not configured
		/// <summary>
		/// The numbers jump from 107 to 121, so values in between are not defined.
		/// </summary>
		RFID_SLED_EVENTS_REGISTER_ERROR			= 121,	// Registration failed for the sled events
		RFID_SLED_EVENTS_CONNECTION_ALREADY_EXISTS	= 122,	// Reader connection already exists to receive sled events

		// Configuration Errors
		RFID_CONFIG_GET_FAILED                  = 200,
		RFID_CONFIG_SET_FAILED                  = 201,

		// Capabilities Errors
		RFID_CAP_NOT_SUPPORTED                  = 300,
		RFID_CAP_GET_FAILED                     = 301,

		// Filter related errors
		RFID_FILTER_NO_FILTER                   = 400,
		RFID_FILTER_INVALID_INDEX               = 401,
		RFID_FILTER_MAX_FILTERS_EXCEEDED        = 402,  // Max filters exceeded
		RFID_NO_READ_TAGS                       = 403,  // No tags read, and hence no response from the reader
		RFID_NO_REPORTED_EVENTS                 = 404,  // No events reported by the reader

		// Inventory Related Errors
		RFID_INVENTORY_MAX_TAGS_EXCEEDED        = 405,  // Max tags exceeded for inventory
		RFID_INVENTORY_IN_PROGRESS              = 406,  // Inventory already running
		RFID_NO_INVENTORY_IN_PROGRESS           = 407,  // Inventory not running

		// Locate Tag Related Errors
		RFID_TAG_LOCATING_IN_PROGRESS           = 420,  // Locate tag operation is already going on
		RFID_NO_TAG_LOCATING_IN_PROGRESS        = 421,  // Locate tag operation is not going on
		// NXP EAS 
		RFID_NXP_EAS_SCAN_IN_PROGRESS           = 422,  // NXP EAS Scanning operation is already running
		RFID_NO_NXP_EAS_SCAN_IN_PROGRESS        = 423,  // NXP EAS Scanning operation is not running
		RFID_PORTAL_DIRECTIONALITY_OPERTATION_IN_PROGRESS		= 424, // PortalDirectionality operation already in progress
		RFID_NO_PORTAL_DIRECTIONALITY_OPERTATION_IN_PROGRESS	= 425,  // No PortalDirectionality operation already in progress

		// Access Related Errors
		RFID_ACCESS_IN_PROGRESS                 = 500,  // Access already in progress
		RFID_NO_ACCESS_IN_PROGRESS              = 501,  // No access in progress
		RFID_ACCESS_TAG_READ_FAILED             = 502,  // Tag Read Failed
		RFID_ACCESS_TAG_WRITE_FAILED            = 503,  // Tag Write Failed
		RFID_ACCESS_TAG_LOCK_FAILED             = 504,  // Tag Lock  Failed
		RFID_ACCESS_TAG_KILL_FAILED             = 505,  // Tag Kill failed
		RFID_ACCESS_TAG_BLOCK_ERASE_FAILED      = 506,  // Tag Block Erase Failed
		RFID_ACCESS_TAG_BLOCK_WRITE_FAILED      = 507,  // Tag Block Write Failed
		RFID_ACCESS_TAG_NOT_FOUND               = 508,  // Specific tag not found
		/// <summary>
		/// 509 is skipped; casting it gives an unnamed value.
		/// </summary>
		RFID_ACCESS_SEQUENCE_NOT_INITIALIZED    = 510,  // Access sequence not initialized
		RFID_ACCESS_SEQUENCE_EMPTY              = 511,  // Access sequence is empty
		RFID_ACCESS_SEQUENCE_IN_USE             = 512,  // Access sequence already in use
		RFID_ACCESS_SEQUENCE_MAX_OP_EXCEEDED    = 513,  // Max Access operations exceeded
		RFID_ACCESS_TAG_RECOMMISSION_FAILED     = 514,  // Tag recommission operation failed
		RFID_ACCESS_TAG_BLOCK_PERMALOCK_FAILED  = 515,  // Tag block permalock operation failed
		RFID_ACCESS_NXP_TAG_SET_EAS_FAILED      = 516,  // Tag EAS operation failed
		RFID_ACCESS_NXP_TAG_READ_PROTECT_FAILED = 517,  // Tag Read protection operation failed
		// Fujitsu Tag Operation errors
		RFID_ACCESS_FUJITSU_CHANGE_WORDLOCK_FAILED		 = 518,	// Change wordlock failed
		RFID_ACCESS_FUJITSU_CHANGE_BLOCKLOCK_FAILED		 = 519, // Change blocklock failed
		RFID_ACCESS_FUJITSU_READ_BLOCKLOCK_FAILED	     = 520, // Read blocklock failed
		RFID_ACCESS_FUJITSU_BURST_WRITE_FAILED			 = 521, // Burst write failed
		RFID_ACCESS_FUJITSU_BURST_ERASE_FAILED			 = 522, // Burst erase failed
		RFID_ACCESS_FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD_FAILED = 523, // Change block group or area group password
		RFID_ACCESS_FUJITSU_AREA_READLOCK_FAILED		 = 524,  // Area readlock	
		RFID_ACCESS_FUJITSU_AREA_WRITELOCK_FAILED		 = 525, // Area writelock	
		RFID_ACCESS_FUJITSU_AREA_WRITELOCK_WOPASSWORD_FAILED = 526, // Area writelock write once
		RFID_ACCESS_NXP_CHANGE_CONFIG_FAILED                             = 527,  // NXP change config operation failed
		RFID_ACCESS_IMPINJ_QT_READ_FAILED                                = 528,  // Impinj QT read operation failed
		RFID_ACCESS_IMPINJ_QT_WRITE_FAILED                               = 529,  // Impinj QT write operation failed 

		// Reader Management Specific Errors
		RFID_RM_INVALID_USERNAME_PASSWORD       = 601,
		RFID_RM_NO_UPDATION_IN_PROGRESS         = 602,
		RFID_RM_UPDATION_IN_PROGRESS            = 603,
		RFID_RM_COMMAND_FAILED                  = 604,

		// Invalid Error
		RFID_INVALID_ERROR_CODE                 = 700
	}
}
