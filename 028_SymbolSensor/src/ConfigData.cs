/*
 * Carries the outcome of a configuration operation on one sensor: the handle, sensor type,
 * property, value and result code.
 */
using System;
namespace Symbol.Sensor
{
    public class ConfigData
    {
		private IntPtr ipSensorHandle = IntPtr.Zero;
		private CONFIG_TYPE configType;
        private int configValue;
        private SENSOR_TYPE sensorType;
		private Results result;

        internal ConfigData(IntPtr ipSensor, SENSOR_TYPE type, CONFIG_TYPE prop, int propertyValue, UInt32 resultValue)
        {
            configType = prop;
			ipSensorHandle = ipSensor;
            configValue = propertyValue;
            sensorType = type;
			// The raw unsigned result is reinterpreted as a Results value without checking that it
			// is defined.
			result = (Results)resultValue;
		}

        public CONFIG_TYPE ConfigType
        {
            get { return configType; }
        }
        public int ConfigValue
        {
            get { return configValue; }
        }
        public IntPtr SensorHandle
        {
            get { return ipSensorHandle; }
        }
        public SENSOR_TYPE SensorType
        {
            get { return sensorType; }
        }
		public Results Result
		{
			get { return result; }
		}
	}
}
