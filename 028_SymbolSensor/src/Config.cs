/*
 * Provides the base configuration that every sensor type shares, holding the sensor and the
 * Buffering and DataBounds helpers that call back into it. GetProperty and SetProperty are the
 * single path to the native property calls, and both throw unless the sensor is enabled. SetConfig
 * lets subclasses push their settings again after the buffer size, and Dispose releases the
 * helpers and then the sensor reference.
 */
using System;

namespace Symbol.Sensor
{
    public class Config
    {
		/// <summary>
		/// Reached by the helpers (Buffering, DataBounds, Threshold) for the enabled check and the
		/// native handle.
		/// </summary>
		internal Sensor pSensor;

        private ENABLE_MODE pEnableMode;

        private Buffering pBuffering;
        private DataBounds pDataBounds;

		internal Config(Sensor sensor)
        {
            pSensor = sensor;
            // Create the buffering and data bounds objects
            pBuffering = new Buffering(this);
            pDataBounds = new DataBounds(this);
        }

        /// <summary>
        /// Held locally. It can be changed only while the sensor is disabled; setting the same
        /// value is a no-op even when enabled.
        /// </summary>
        public ENABLE_MODE EnableMode
        {
            get { return pEnableMode; }
            set
            {
                if (pEnableMode != value)
                {
                    if (!pSensor.IsEnabled)
                    {
                        pEnableMode = value;
                    }
                    else
                    {
                        throw new OperationFailureException(Resources.FAILED_TO_SET_ENABLE_MODE, Results.FAILED_TO_SET_ENABLE_MODE);
                    }
                }
            }
        }

        public Buffering Buffering
        {
            get { return pBuffering; }
        }

        public DataBounds DataBounds
        {
            get { return pDataBounds; }
        }

        /// <summary>
        /// Read from the device on each access, so it fails while the sensor is disabled.
        /// </summary>
        public Int32 ScaleFactor
        {
            get { return GetProperty(CONFIG_TYPE_INTERNAL.SCALE_FACTOR); }
        }

        internal virtual void SetConfig()
        {

            pBuffering.SetConfig();

        }

        /// <summary>
        /// The native call fills the local, which starts at 0, so the value returned is whatever
        /// the device wrote into it.
        /// </summary>
        internal Int32 GetProperty(CONFIG_TYPE_INTERNAL prop)
        {
            pSensor.ExceptionIfNotEnabled();
            
            Int32 propertyVal = 0;
            PInvokes.GetProperty(pSensor.SensorHandle, prop, ref propertyVal);
            return propertyVal;
        }

        internal void SetProperty(CONFIG_TYPE_INTERNAL prop, Int32 value)
        {
            pSensor.ExceptionIfNotEnabled();

            PInvokes.SetProperty(pSensor.SensorHandle, prop, value);
        }

        internal virtual void Dispose()
        {
            pBuffering.Dispose(); pBuffering = null;
            pDataBounds.Dispose(); pDataBounds = null;
            pSensor = null;
        }
    }
}
