using System;
using System.Runtime.InteropServices;
namespace Symbol.Sensor
{ 
	#region Enums

#pragma warning disable 618
    /// <summary>
    /// Device identifier.
    /// </summary>
    public enum DEVICE_IDENTIFIER
    {
        /// <summary>Accelerometer device identifier</summary>
        ACCELEROMETER1 = 0,
        /// <summary>Accelerometer device identifier</summary>
        [Obsolete("Multiple devices of the same type are not supported.  Use 'ACCELEROMETER1' instead.", false)]
        ACCELEROMETER2 = 1,

        /// <summary>Orientation device identifier</summary>
        ORIENTATION1 = 10,
        /// <summary>Orientation device identifier</summary>
        [Obsolete("Multiple devices of the same type are not supported.  Use 'ORIENTATION1' instead.", false)]
        ORIENTATION2 = 11,

        /// <summary>TiltAngle device identifier</summary>
        TILT_ANGLE1 = 20,
        /// <summary>TiltAngle device identifier</summary>
        [Obsolete("Multiple devices of the same type are not supported.  Use 'TILT_ANGLE1' instead.", false)]
        TILT_ANGLE2 = 21,

         /// <summary>Motion device identifier</summary>
        MOTION1 = 30,
        /// <summary>Motion device identifier</summary>
        [Obsolete("Multiple devices of the same type are not supported.  Use 'MOTION1' instead.", false)]
        MOTION2 = 31,

        /// <summary>ECompass device identifier</summary>
        ECOMPASS1 = 40,
        /// <summary>ECompass device identifier</summary>
        [Obsolete("Multiple devices of the same type are not supported.  Use 'ECOMPASS1' instead.", false)]
        ECOMPASS2 = 41,

        /// <summary>AmbientLight device identifier</summary>
        AMBIENT_LIGHT1 = 50,
        /// <summary>AmbientLight device identifier</summary>
        [Obsolete("Multiple devices of the same type are not supported.  Use 'AMBIENT_LIGHT1' instead.", false)]
        AMBIENT_LIGHT2 = 51,

         /// <summary>Proximity device identifier</summary>
        PROXIMITY1 = 60,
        /// <summary>Proximity device identifier</summary>
        [Obsolete("Multiple devices of the same type are not supported.  Use 'PROXIMITY1' instead.", false)]
        PROXIMITY2 = 61,

        /// <summary>Temperature device identifier</summary>
        TEMPERATURE1 = 70,
        /// <summary>Temperature device identifier</summary>
        TEMPERATURE2 = 71,
        /// <summary>Temperature device identifier</summary>
        TEMPERATURE3 = 72,

        /// <summary>Humidity device identifier</summary>
        HUMIDITY1 = 80,
        /// <summary>Humidity device identifier</summary>
        [Obsolete("Multiple devices of the same type are not supported.  Use 'HUMIDITY1' instead.", false)]
        HUMIDITY2 = 81,
    } 
#pragma warning restore 618
    #endregion


    #region Enums
    /// <summary>
    /// Sensor type
    /// </summary>
    public enum SENSOR_TYPE
    {
        /// <summary> Not defined </summary>
        UNDEFINED = 0,
        /// <summary> Accelerometer type </summary>
        ACCELEROMETER = 1,
        /// <summary> Orientation type </summary>
        ORIENTATION = 2,
        /// <summary> TiltAngle type </summary>
        TILT_ANGLE = 3,
        /// <summary> Motion type </summary>
        MOTION = 4,
        /// <summary> ECompass type </summary>
        ECOMPASS = 5,
        /// <summary> AmbientLight type </summary>
        AMBIENT_LIGHT = 8,
        /// <summary> Proximity type </summary>
        PROXIMITY = 9,
        /// <summary> Temperature type </summary>
        TEMPERATURE = 12,
        /// <summary> Humidity type </summary>
        HUMIDITY = 13,
    }

    /// <summary>
    /// Sensor type used for internal use
    /// </summary>
    internal enum SENSOR_TYPE_INTERNAL
    {
        /// <summary>
        /// This value lies far outside the public SENSOR_TYPE values, so it cannot collide with a
        /// real sensor type.
        /// </summary>
        ALL = 9999,	// This is not defined in SDK - used internal only

    }

    /// <summary>
    /// Sensor data type used for internal use
    /// </summary>
    internal enum DATA_TYPE
    {
        NONE = 0,
        VECTOR = 1,
        SCALAR = 2,
    }


    /// <summary>
    /// Sensor motion type
    /// </summary>
    public enum DEVICE_MOTION
    {
        /// <summary> Undefined </summary>
        UNDEFINED = 0x0000, 
        /// <summary> High motion </summary>
        HIGH_MOTION = 0x0040,	
        /// <summary> Free fall </summary>
        FREEFALL = 0x0080, 
    }


    /// <summary>
    /// Sensor orientation type
    /// </summary>
    public enum DEVICE_ORIENTATION
    {
        /// <summary>Portrait down orientation</summary>
        PORTRAIT_DOWN = 0x00,   
        /// <summary>Portrait up orientation</summary>
        PORTRAIT_UP,            
        /// <summary>Landscape left orientation</summary>
        LANDSCAPE_LEFT,	
        /// <summary>Landscape right orientation</summary>
        LANDSCAPE_RIGHT,			
        /// <summary>Device face up orientation</summary>
        FACE_UP,
        /// <summary>Device face down orientation</summary>
        FACE_DOWN,
        /// <summary>Undefined orientation</summary>
        UNDEFINED = 0xFF,
    }

    /// <summary>
    /// Sensor sampling type
    /// </summary>
    public enum SAMPLING_TYPE
    {
        /// <summary> Undefined </summary>
        NONE = 0x00,    
        /// <summary>Data is generated at change of data</summary>
        ON_CHANGE,      
        /// <summary>Data is generated at sampling rate in Hz</summary>
        ON_RATE,            
    }

    /// <summary>
    /// Sensor data measurement units
    /// </summary>
    public enum DATA_UNIT
    {
        /// <summary> None </summary>
        NONE = 0,
        /// <summary>G</summary>
        G = 1,
        /// <summary>Lux</summary>
        LUX = 2,
        /// <summary>Degree</summary>
        DEGREES = 3,
        /// <summary>Celsius</summary>
        CELSIUS = 6,
        /// <summary>Percent</summary>
        PERCENT = 8,
    }

    /// <summary>
    /// Connection type
    /// </summary>
    public enum CONNECTION_TYPE
    {
        /// <summary> Undefined </summary>
        UNDEFINED = 0,
        /// <summary>Internal</summary>
        INTERNAL,
        /// <summary>Attached</summary>
        ATTACHED,
        /// <summary>Wireless</summary>
        WIRELESS,
        /// <summary>Wired</summary>
        WIRED,
        /// <summary>Network</summary>
        NETWORK,
        /// <summary>Derived</summary>
        DERIVED,
    }

    /// <summary>
    /// Configuration type
    /// </summary>
    public enum CONFIG_TYPE
    {
        /// <summary> The minimum value in the sensor's data property. </summary>
        DATABOUNDS_MIN = 1, 
        /// <summary> The maximum value in  the sensor's data property. </summary>
        DATABOUNDS_MAX = 2, 
        /// <summary> The range of the sensor’s data property. It is equivalent to DATABOUNDS_MAX - DATABOUNDS_MIN. </summary>
        RANGE = 3,
        /// <summary> Threshold value at which the sensor's data property goes below </summary>
        LOW_THRESHOLD = 4, 
        /// <summary> Threshold value at which the sensor's data property goes above. </summary>
        HIGH_THRESHOLD = 5, 
        /// <summary> Level of internal calibration and compensation of the sensor read. </summary>
        ACCURACY = 7, 

    }
    /// <summary>
    /// Configuration type used for internal only
    /// </summary>
    internal enum CONFIG_TYPE_INTERNAL
    {
        /// <summary>
        /// These values match CONFIG_TYPE for 1 to 5 and 7, so a public value casts directly.
        /// SAMPLE_RATE (6), SCALE_FACTOR (8) and USER_DEFINED (1000) exist only internally.
        /// </summary>
        UNDEFINED = 0,
        MIN_VALUE = 1,
        MAX_VALUE = 2,
        RANGE = 3,
        LOW_THRESHOLD  = 4,
        HIGH_THRESHOLD = 5,
        SAMPLE_RATE = 6,
        ACCURACY = 7,
        SCALE_FACTOR = 8,
        USER_DEFINED = 1000,
    };



    /// <summary>
    /// Sensor sampling rate in Hz
    /// </summary>
    public enum SAMPLE_RATE
    {
        /// <summary> 1 Hz </summary>
        RATE_1_HZ = 1, 
        /// <summary> 2 Hz </summary>
        RATE_2_HZ = 2, 
        /// <summary> 5 Hz </summary>
        RATE_5_HZ = 5, 
        /// <summary> 10 Hz </summary>
        RATE_10_HZ = 10,
        /// <summary> 20 Hz </summary>
        RATE_20_HZ = 20,
         /// <summary> 50 Hz </summary>
        RATE_50_HZ = 50,
        /// <summary> 100 Hz </summary>
        RATE_100_HZ = 100,
        /// <summary> 200 Hz </summary>
        RATE_200_HZ = 200,
        /// <summary> 400 Hz </summary>
        RATE_400_HZ = 400,
    };


    /// <summary>
    /// Contexts can be used by applications to determine the appropriate sensor to use
    /// </summary>
    public enum SENSOR_CONTEXT
    {
        /// <summary>No context such as where it is located</summary>
        UNDEFINED,
        /// <summary>Physically a part of the device</summary>
        DEVICE,
        /// <summary>External to the device but related to its environment</summary>
        ENVIRONMENT,
        /// <summary>Sensor sensing the environment for user specific information, such as pedometer</summary>
        USER,
        /// <summary>Sensor external to the device and to its environment, like a slave laser engine</summary>
        REMOTE,
    }

    

    /// <summary>
    /// Enable mode used for enabling orientation or tiltangle sensor
    /// </summary>
    public enum ENABLE_MODE
    {
        /// <summary>Check for platform orientation support on Windows Mobile and enables the sensor only if enabled platform supports it, ignored on RhoMobile. Default mode for both platforms</summary>
        DEFAULT,
        /// <summary>
        /// <para>On Windows Mobile or "Windows CE" platforms, set this mode to enable this software orientation Sensor.</para>
        /// <para>This mode is ignored on RhoMobile platform.</para>
        /// </summary>
        MASTER
    };

    /// <summary>
    /// Notifier type
    /// </summary>
    internal enum NOTIFIER_TYPE
    {
        /// <summary>
        /// Nothing is assigned explicitly after NONE, so EVENT is 1 and CALLBACK is 2.
        /// </summary>
        NONE = 0,
        EVENT,
        CALLBACK,
    }

    #endregion

    #region Enums
    /// <summary>
    /// ScalarData generic type, internal only
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)] // to get right size
    internal struct ScalarDataGeneric
    {
        /// <summary>
        /// With Pack = 1 and a single Int32 field, Marshal.SizeOf gives 4 bytes for this struct.
        /// </summary>
        internal Int32 Value;
    }

    /// <summary>
    /// System Component
    /// </summary>
    internal enum SYSTEM_COMPONENT
    {
        /// <summary>
        /// These numbers are the component identifiers passed to the native GetVersion. They are
        /// not contiguous, so reordering or renumbering would query a different component.
        /// </summary>
        MICRO = 1,
        FIRMWARE = 2,
        VP = 10,
        HAL = 11,
        DRIVER = 12,
        API = 13,
        SERVICE = 14,
    }

    #endregion

    #region Event signaling 
    /// <summary>
    /// Event Action flag used internal only
    /// </summary>
    internal enum EVENT_ACTION : uint
    {
        /// <summary>
        /// Numbering starts at 1, so EVENT_RESET is 2 and EVENT_SET is 3. The underlying type is
        /// uint to match the native argument.
        /// </summary>
        EVENT_PULSE = 1,
        EVENT_RESET, 
        EVENT_SET, 
    }
    #endregion
}
