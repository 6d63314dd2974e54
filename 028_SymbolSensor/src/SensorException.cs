using System;

namespace Symbol.Sensor
{
	#region Enums

    /// <summary>
    /// Sensor results
    /// </summary>
	internal enum Results_Internal
    {
		/// <summary>
		/// These are the signed 32-bit forms of the hex codes in the trailing comments, for example
		/// 0xE0000004 is -536870900. They fill the gaps between the public Results codes and are
		/// kept out of the public enum.
		/// </summary>
		E_SENSOR_NOT_FOUND = -536870900,    // 0xE0000004
		E_SENSOR_NO_MORE_ITEMS = -536870899,// 0xE0000005
    }

    /// <summary>
    /// Sensor results
    /// </summary>
	public enum Results
    {
		/// <summary>success</summary>
		SUCCESS = 0,
		/// <summary>not enabled</summary>
		NOT_ENABLED						= -65535,
		/// <summary>operation failed</summary>
		OPERATION_FAILED				= -65534,	
		/// <summary>Invalid object</summary>
		INVALID_OBJECT					= -65533,	
		/// <summary>Sensor not found</summary>
		SENSOR_NOT_FOUND				= -65532,	
		/// <summary>Sensor not supported</summary>
		SENSOR_UNSUPPORTED				= -65531,	
		/// <summary>already disabled</summary>
		ALREADY_DISABLED				= -65530,	
		/// <summary>Sensor already enabled</summary>
		ALREADY_ENABLED					= -65529,	
		/// <summary>Failed to set enable mode. User already enabled sensor</summary>
		FAILED_TO_SET_ENABLE_MODE		= -65528,		
		/// <summary>invalid configuration value</summary>
		INVALID_CONFIG_VALUE			= -65527,	
		/// <summary>onData callback is in progress</summary>
		ONDATA_CALLBACK_IN_PROGRESS     = -65526,
		/// <summary>calbackOnConfig is in progress</summary>
		ONCONFIG_CALLBACK_IN_PROGRESS	= -65525,	
		/// <summary>Buffer size smaller than notification threshold</summary>
		BUFFER_SIZE_SMALLER_THAN_NOTIFY_THRESHOLD   = -65524,    
		/// <summary>Failed to delete all sensors</summary>
		ERROR_DELETE_ALL_SENSORS = -65523,		
		/// <summary>Failed to set notify threshold: Existing max notification threshold and buffer size used.</summary>
		FAILED_TO_SET_NOTIFY_THRESHOLD_EXISTING_VALUES_USED	= -65522,		
		/// <summary>Failed to set notify threshold:No change of notification parameters. </summary>
		FAILED_TO_SET_NOTIFY_THRESHOLD_NO_NOTIFICATIONS	= -65521,	
		/// <summary>failed to set notify threshold:
        /// New notification and buffer size used.</summary>
		FAILED_TO_SET_NOTIFY_THRESHOLD_NEW_BUFFER_SIZE_SET = -65520,	
		/// <summary>Failed to set notify threshold:
        /// No change of notification parameters.
        /// New notification and buffer size used.</summary>
		FAILED_TO_SET_NOTIFY_THRESHOLD_NO_NOTIFICATIONS_NEW_BUFFER_SIZE_SET = -65519,
		/// <summary>Failed to set buffer size:
        /// New notification and buffer size used</summary>
		FAILED_TO_SET_BUFFER_SIZE_NEW_NOTIFY_THRESHOLD_SET	= -65518,		
		/// <summary>Failed to set high threshold:
        /// New notification and buffer size used.</summary>
		FAILED_TO_SET_HIGH_THRESHOLD_NEW_LOW_THRESHOLD_SET = -65517,	
		/// <summary>Failed to set low threshold:
        /// New notification and buffer size used.</summary>
		FAILED_TO_SET_LOW_THRESHOLD_NEW_HIGH_THRESHOLD_SET = -65516,	
		/// <summary>Sensor driver exception occurred</summary>
		E_SENSOR_UNSUPPORTED_FEATURE		  = -536870911,	
		/// <summary>Failed to access sensor driver. Sensor device might be disabled on terminal</summary>
		E_SENSOR_FAILED_TO_ACCESS_DRIVER	  = -536870910,	
		/// <summary>Resource manager error</summary>
		E_SENSOR_FAILED_TO_ACCESS_SERVICE	  = -536870909,	
		/// <summary>Invalid parameter value used for a sensor function</summary>
		E_SENSOR_INVALID_PARAMETER			  = -536870908,	
		/// <summary>out of memory exception occurred</summary>
		E_SENSOR_FAILED_TO_ALLOCATE_MEMORY	  = -536870907,	
		/// <summary>Failed to allocate resource, such as thread id handle</summary>
		E_SENSOR_FAILED_TO_ALLOCATE_RESOURCE  = -536870906,	
		/// <summary>Stale sensor handle</summary>
		E_SENSOR_INVALID_HANDLE				  = -536870905,	
		/// <summary>Current Sampling is in progress. Should not use blocking calls like SetConfig</summary>
		E_SENSOR_SAMPLING_IN_PROGRESS		  = -536870904,	
		/// <summary>Reading from registry failed</summary>
		E_SENSOR_FAILED_TO_READ_REGISTRY	  = -536870901,	
		/// <summary>Master handle has already been registered</summary>
		E_SENSOR_MASTER_ALREADY_USED		  = -536870898,	
		/// <summary>Unknwon failure occurred</summary>
		E_SENSOR_UNKNOWN_FAILURE_IN_DRIVER	  = -536870897,	
		/// <summary>User trying to modify master</summary>
		E_SENSOR_SETTING_PARAMS				  = -536870896,	
		/// <summary>Access has been denied</summary>
		E_SENSOR_READ_ONLY					  = -536870895,	
		/// <summary>No Data is available to be read</summary>
		E_SENSOR_NO_DATA					  = -536870894,	
	}
    #endregion
	
}
