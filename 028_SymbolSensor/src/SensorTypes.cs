namespace Symbol.Sensor
{
    #region Accelerometer
    /// <summary>
    /// Accelerometer is an instrument that measures acceleration in X, Y and Z axis.
    /// </summary>
	public class Accelerometer : Sensor
    {
        /// <summary>
        /// The concrete config object is created here, once per sensor instance, and is what the
        /// Config getter casts back. A different config type stored in pConfig would make that cast
        /// throw InvalidCastException.
        /// </summary>
        internal Accelerometer(Device device) : base(device) { pConfig = new AccelerometerConfig(this); }

        /// <summary>
        ///  Get the <see cref="AccelerometerConfig">configuration</see> settings
        /// </summary>
        public AccelerometerConfig Config
        {
            get
            {
                // The disposed check runs before the cast, so a disposed sensor always reports
                // disposal rather than handing out its config.
                ExceptionIfDisposed();
                return (AccelerometerConfig)pConfig;
            }
        }

    }



    #endregion

    #region Orientation
    /// <summary>
    /// Orientation is an instrument that measures screen orientation in the device.
    /// </summary>
	public class Orientation : Sensor
    {
        /// <summary>
        /// Builds an OrientationConfig bound to this sensor. The Config getter below relies on
        /// pConfig holding exactly this type.
        /// </summary>
        internal Orientation(Device device) : base(device) { pConfig = new OrientationConfig(this); }


        /// <summary>
        ///  Get the <see cref="OrientationConfig">configuration</see> settings
        /// </summary>
        public OrientationConfig Config
        {
            get
            {
                ExceptionIfDisposed();
                return (OrientationConfig)pConfig;
            }
        }
	} 
    #endregion

	#region Tiltangle
    /// <summary>
    /// TiltAngle is an instrument that measures screen x and y tilt angles in the device.
    /// </summary>
	public class TiltAngle : Sensor
    {
        /// <summary>
        /// Builds a TiltAngleConfig bound to this sensor. The getter's cast depends on pConfig
        /// being this type.
        /// </summary>
        internal TiltAngle(Device device) : base(device) { pConfig = new TiltAngleConfig(this); }


        /// <summary>
        ///  Get the <see cref="TiltAngleConfig">configuration</see> settings
        /// </summary>
        public TiltAngleConfig Config
        {
            get
            {
                ExceptionIfDisposed();
                return (TiltAngleConfig)pConfig;
            }
        }
	}
#endregion

	#region Motion
    /// <summary>
    /// Motion is an instrument that measures motion by applying one floating point scalar in X, Y and Z axis.
    /// </summary>
	public class Motion : Sensor
    {
        /// <summary>
        /// Builds a MotionConfig bound to this sensor. The getter's cast depends on pConfig being
        /// this type.
        /// </summary>
        internal Motion(Device device) : base(device) { pConfig = new MotionConfig(this); }


        /// <summary>
        ///  Get the <see cref="MotionConfig">configuration</see> settings
        /// </summary>
        public MotionConfig Config
        {
            get
            {
                ExceptionIfDisposed();
                return (MotionConfig)pConfig;
            }
        }
    }
	#endregion


	#region ECompass
    /// <summary>
    /// ECompass is an instrument that measures heading in the device.
    /// </summary>
	public class ECompass : Sensor
    {
        /// <summary>
        /// Builds an ECompassConfig bound to this sensor. The getter's cast depends on pConfig
        /// being this type.
        /// </summary>
        internal ECompass(Device device) : base(device) { pConfig = new ECompassConfig(this); }


        /// <summary>
        ///  Get the <see cref="ECompassConfig">configuration</see> settings
        /// </summary>
        public ECompassConfig Config
        {
            get
            {
                ExceptionIfDisposed();
                return (ECompassConfig)pConfig;
            }
        }
	}

	#endregion

	#region AmbientLight
    /// <summary>
    /// AmbientLight is an instrument that measures ambient light in the device.
    /// </summary>
    public class AmbientLight : Sensor
    {
        /// <summary>
        /// Builds an AmbientLightConfig bound to this sensor. The getter's cast depends on pConfig
        /// being this type.
        /// </summary>
        internal AmbientLight(Device device) : base(device) { pConfig = new AmbientLightConfig(this); }
 
        /// <summary>
        ///  Get the <see cref="AmbientLightConfig">configuration</see> settings
        /// </summary>
        public AmbientLightConfig Config
        {
            get
            {
                ExceptionIfDisposed();
                return (AmbientLightConfig)pConfig;
            }
        }
    } 	
#endregion

    #region Proximity
    /// <summary>
    /// Proximity is an instrument that measures the proximity of an object to the device.
    /// </summary>
    public class Proximity : Sensor
    {
        /// <summary>
        /// Builds a ProximityConfig bound to this sensor. The getter's cast depends on pConfig
        /// being this type.
        /// </summary>
        internal Proximity(Device device) : base(device) { pConfig = new ProximityConfig(this); }

        /// <summary>
        ///  Get the <see cref="ProximityConfig">configuration</see> settings
        /// </summary>
        public ProximityConfig Config
        {
            get
            {
                ExceptionIfDisposed();
                return (ProximityConfig)pConfig;
            }
        }
    } 
    #endregion




	#region Temperature
    /// <summary>
    /// Temperature is an instrument that measures temperature.
    /// </summary>
	public class Temperature : Sensor
    {
        /// <summary>
        /// Builds a TemperatureConfig bound to this sensor. The getter's cast depends on pConfig
        /// being this type.
        /// </summary>
        internal Temperature(Device device) : base(device) { pConfig = new TemperatureConfig(this); }

        /// <summary>
        ///  Get the <see cref="TemperatureConfig">configuration</see> settings
        /// </summary>
        public TemperatureConfig Config
        {
            get
            {
                ExceptionIfDisposed();
                return (TemperatureConfig)pConfig;
            }
        }
    }
    #endregion

    #region Humidity
    /// <summary>
    /// Humidity is an instrument that measures relative Humidity.
    /// </summary>
	public class Humidity : Sensor
    {
        /// <summary>
        /// Builds a HumidityConfig bound to this sensor. The getter's cast depends on pConfig being
        /// this type.
        /// </summary>
        internal Humidity(Device device) : base(device) { pConfig = new HumidityConfig(this); }

        /// <summary>
        ///  Get the <see cref="HumidityConfig">configuration</see> settings
        /// </summary>
        public HumidityConfig Config
        {
            get
            {
                ExceptionIfDisposed();
                return (HumidityConfig)pConfig;
            }
        }
    }
	#endregion
}
