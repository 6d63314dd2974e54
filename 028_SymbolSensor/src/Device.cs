namespace Symbol.Sensor
{

    /// <summary>
    /// Represents a sensor on the device.
    /// </summary>
    public class Device
    {
        /// <summary>
        /// A value-type copy taken when the object is built; the properties below show that
        /// snapshot and never re-query the native side.
        /// </summary>
        internal SensorInfo sensorInfo;


        #region Properties

        /// <summary>
        /// Gets the unique identifier for the reference to the sensor.
        /// </summary>
        public uint UID
        {
            get
            {
                return sensorInfo.UID;
            }
        }

        /// <summary>
        /// Gets the type of the sensor.
        /// </summary>
        public SENSOR_TYPE SensorType
        {
            get
            {
                return sensorInfo.Type;
            }
        }

        /// <summary>
        /// Gets the context of the sensor.
        /// </summary>
        public SENSOR_CONTEXT Context
        {
            get
            {
                return sensorInfo.Context;
            }
        }


        /// <summary>
        /// Gets the connection type of the sensor.
        /// </summary>
        public CONNECTION_TYPE ConnectionType
        {
            get
            {
                return sensorInfo.Connection;
            }
        }


        /// <summary>
        /// Gets the type of sampling datum that the sensor return when queried.
        /// </summary>
        public SAMPLING_TYPE SamplingType
        {
            get
            {
                return sensorInfo.SamplingType;
            }
        }



        /// <summary>
        /// Gets the unit of measurement for the data reported by the sensor.
        /// </summary>
        public DATA_UNIT UOM
        {
            get
            {
                return sensorInfo.Unit;
            }
        }

        /// <summary>
        /// Gets the name of the sensor.
        /// </summary>
        public string Name
        {
            get
            {
                return sensorInfo.Name;
            }
        }


        /// <summary>
        /// Gets the name of the vendor who manufactured the sensor.
        /// </summary>
        public string VendorName
        {
            get
            {
                return sensorInfo.Vendor;
            }
        }

        #endregion

        /// <summary>
        /// Device constructor
        /// </summary>
        private Device()
        {
        }

        /// <summary>
        /// Constructs a <see cref="Device"/> object.
        /// </summary>
        /// <param name="sensInfo">A structure containing detailed information about the sensor.</param>
        internal Device(SensorInfo sensInfo)
        {
            // Copies the structure, so later changes to the enumeration buffer do not affect this
            // Device.
            sensorInfo = sensInfo;
        }
    }
}
