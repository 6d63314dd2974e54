/*
 * Extends the base reader with an embedded motion and proximity sensor that is driven through a
 * private Sensor object alongside the base reader connection. Connect opens the base reader and
 * then the sensor. Each Enable method stores its sampling interval, switches the sensor on,
 * registers a private handler, and sets an on/off flag that the Is…On properties report. The
 * handlers pass sensor readings straight to the base class's Fire…Sync methods. Disconnect
 * switches both sensors off before closing the sensor link, and Dispose unregisters both handlers.
 */
using System;
using System.IO;

namespace TelbeLix
{
    /// <summary>
    /// DeviceReaderRD5000 derived from the DeviceReader base class to support the
    /// EmbeddedMotionProximitySensor connection
    /// </summary>
    class DeviceReaderRD5000 : DeviceReader
    {

        /// <summary>
        /// Set once by Dispose so that a second call skips the handler cleanup.
        /// </summary>
        bool disposed_;
        /// <summary>
        /// Set true only after an Enable call gets all the way through, and cleared by the matching
        /// Disable or by a failed Enable; the IsProximitySensorOn and IsMotionSensorOn properties
        /// return these flags.
        /// </summary>
        bool isProximitySensorOn;
        bool isMotionSensorOn;
        /// <summary>
        /// Created with the reader and shared by every method here, so a sensor call made before
        /// Connect reaches a sensor that has not been connected.
        /// </summary>
        private Sensor sensor = new Sensor();
        private int proximityTimeIntervalMS = 500;
        private int motionTimeIntervalMS = 500;

        /// <summary>
        /// Each three-word array is sent whole to MotionSetThreshold by EnableMotionSensor, which
        /// sets flag bits in element 0 of the last three arrays before sending them.
        /// </summary>
        private ushort[] MIN_DET_DEFAULT = { 0x15F, 0x160, 0x161 };           //Default:351,352,353
        private ushort[] MIN_START_DEFAULT = { 0x162, 0x163, 0x164 };     //Default: 354,355, 356
        private ushort[] RECAL_DEFAULT = { 0x165, 0x166, 0x167 };     //Default: 357, 358, 359
        private ushort[] MISC_DEFAULT = { 0x15E, 0x15E, 0x15E } ;           //Default: 350, 350, 350

        /// <summary>
        /// Passed to RegisterMotionEventHandler, not to MotionSetThreshold.
        /// </summary>
        private ushort[] MOTION_THRESHOLD = { 0x15E, 0x15E, 0x15E };	//Default: 350,350, 350




        public DeviceReaderRD5000(string readerName, Stream configStream)
			:
			base(readerName,configStream)
		{
            m_Model = ReaderModel.RD5000;
            // The eleven flags follow the order given in the trailing comment; only the first two
            // and the last are true.
            m_ReaderCapability = new ReaderCapability(true, true, false, false,  //bool I18n, bool gpi, bool gpiDebounce, bool gpiLed,
                  false, false, false, false, false, false, true);//bool temperatureMonitoring, bool rssiFilteringThreshold, bool rssiFilteringOutlier, bool rssiFilteringSwtichOff, bool rssiFilteringTimeConstant, bool minPowerTagSelection, bool embeddedMotionProximitySensor);
          
		}

        public DeviceReaderRD5000(string readerName, string configString)
			:
            base(readerName, configString)
		{
            m_Model = ReaderModel.RD5000;
            m_ReaderCapability = new ReaderCapability(true, true, false, false,  //bool I18n, bool gpi, bool gpiDebounce, bool gpiLed,
                  false, false, false, false, false, false, true);//bool temperatureMonitoring, bool rssiFilteringThreshold, bool rssiFilteringOutlier, bool rssiFilteringSwtichOff, bool rssiFilteringTimeConstant, bool minPowerTagSelection, bool embeddedMotionProximitySensor);
          
        }

       

        public override void Connect()
        {
            // The base reader is connected before the sensor, so the sensor is never connected
            // when the base connect throws.
            base.Connect();
            this.sensor.Connect();
}

        public override void Disconnect()
        {
            // The base reader is closed first and outside the try, so an exception from it skips
            // sensor cleanup. A failure in any later step is only logged, and the steps after it
            // are skipped.
            base.Disconnect();
            try
            {
                Logger.instance.info("Diconnecting Sensor...");
                // Both sensors are switched off and their handlers removed before the sensor link
                // is closed.
                this.DisableMotionSensor();
                this.DisableProximitySensor();
                this.sensor.Disconnect();
                Logger.instance.info("Sensor Disconnected...");
            }
            catch (Exception e)
            {
                 Logger.instance.info("Error in disconnecting reader:" + e.Message);
                if (e.InnerException != null)
                {
                    Logger.instance.info(e.InnerException.Message);
                }

            }
        }


        protected override void Dispose(bool userInitiated)
        {
            // The base class is disposed first on every call, even when this object's disposed_
            // flag is already set.
            base.Dispose(userInitiated);
            if (!this.disposed_)
            {
                try
                {
                    // The handlers are unregistered only on an explicit Dispose; any exception
                    // from that is ignored.
                    if (userInitiated)
                    {
                        this.sensor.UnregisterMotionEventHandler(this.MotionEvent);
                        this.sensor.UnregisterProximityEventHandler(this.ProximityEvent);
                    }
                }
                catch (System.Exception)
                {
                }
                finally
                {
                    // Set in finally, so the object counts as disposed even when unregistering
                    // threw.
                    this.disposed_ = true;
                }
            }
        }

      


        private void MotionEvent(object sender, EmbMotionEventArgs e)
        {
            // The three raw axis values go unchanged to the base class's synchronous motion event.
            FireMotionSensorEventSync(e.XMotion, e.YMotion, e.ZMotion);
        }

        private void ProximityEvent(object sender, EmbProximityEventArgs e)
        {
            // The raw proximity value goes unchanged to the base class's synchronous proximity
            // event.
            FireProximitySensorEventSync(e.Proximity);
        }

       

        public override bool IsProximitySensorOn
        {
            get { return this.isProximitySensorOn; }
        }

        public override bool IsMotionSensorOn
        {
            get { return this.isMotionSensorOn; }
        }

       

        public override int ProximityTimeIntervalMS
        {
            get { return this.proximityTimeIntervalMS; }
        }

        public override int MotionTimeIntervalMS
        {
            get { return this.motionTimeIntervalMS; }
        }

        public override void EnableProximitySensor(int timeintervalMS)
        {
            try
            {
                Logger.instance.info("Enabling Proximity Sensor");
                // The interval is stored both on the sensor and here, before enabling, so
                // ProximityTimeIntervalMS reports the requested value even if a later step fails.
                sensor.ProximityTimeIntervalMS = timeintervalMS;
                this.proximityTimeIntervalMS = timeintervalMS;
                sensor.EnableProximitySensor();
                // The handler is registered after the sensor is switched on, with the mask that
                // selects every proximity event.
                sensor.RegisterProximityEventHandler(new ProximityEventHandler(this.ProximityEvent), ProximityEventMask.PROX_ALL_EVENTS);
                this.isProximitySensorOn = true;
                Logger.instance.info("Proximity Sensor Enabled");
            }
            catch (Exception e)
            {
                Logger.instance.info("Error in EnableProximitySensor:" + e.Message);
                if (e.InnerException != null)
                {
                    Logger.instance.info(e.InnerException.Message);
                }
                // Any failing step leaves the flag false and is wrapped in a ReaderException that
                // keeps the original as its inner exception.
                this.isProximitySensorOn = false;
                throw new ReaderException("EnableProximitySensor Operation Failed . " , e );
            }
        }

        public override void DisableProximitySensor()
        {
            try
            {
                Logger.instance.info("Disabling Proximity Sensor");
                this.sensor.DisableProximitySensor();
                // A new delegate built on the same instance method compares equal to the one that
                // was registered, so it can be used to unregister it.
                sensor.UnregisterProximityEventHandler(new ProximityEventHandler(this.ProximityEvent));
                this.isProximitySensorOn = false;
                Logger.instance.info("Proximity Sensor Disabled");
            }
            catch (Exception e)
            {
                Logger.instance.info("Error in DisableProximitySensor:" + e.Message);
                if (e.InnerException != null)
                {
                    Logger.instance.info(e.InnerException.Message);
                }

                // The flag keeps its previous value when disabling fails.
                throw new ReaderException("DisableProximitySensor Operation Failed.", e);
            }
        }

        public override void EnableMotionSensor(int timeintervalMS)
        {
            try
            {
                Logger.instance.info("Enabling Motion Sensor");
                sensor.MotionTimeIntervalMS = timeintervalMS;
                this.motionTimeIntervalMS = timeintervalMS;
                sensor.EnableMotionSensor();
                // The handler is registered before the four threshold writes, so motion events may
                // arrive while the thresholds are still being set.
                sensor.RegisterMotionEventHandler(new MotionEventHandler(this.MotionEvent), this.MOTION_THRESHOLD);

                sensor.MotionSetThreshold(this.MIN_DET_DEFAULT);

                // The flag bit is ORed into the field itself, so it stays set after the call;
                // ORing it again on a later enable gives the same value.
                this.MIN_START_DEFAULT[0] = ((ushort)(0x02000 | this.MIN_START_DEFAULT[0]));
                sensor.MotionSetThreshold(this.MIN_START_DEFAULT);

                this.RECAL_DEFAULT[0] = ((ushort)(0x04000 | this.RECAL_DEFAULT[0]));
                 sensor.MotionSetThreshold(this.RECAL_DEFAULT);

                 this.MISC_DEFAULT[0] = ((ushort)(0x04000 | this.MISC_DEFAULT[0]));
                 sensor.MotionSetThreshold(this.MISC_DEFAULT);

                // Any failure before this point leaves the flag false, including a failure partway
                // through the threshold writes.
                this.isMotionSensorOn = true;
                Logger.instance.info("Motion Sensor Enabled");
            }
            catch (Exception e)
            {
                Logger.instance.info("Error in EnableMotionSensor:" + e.Message);
                if (e.InnerException != null)
                {
                    Logger.instance.info(e.InnerException.Message);
                }
                this.isMotionSensorOn = false;
                throw new ReaderException("EnableMotionSensor Operation Failed.", e);
            }
        }

        public override void DisableMotionSensor()
        {
            try
            {
                Logger.instance.info("Disabling Motion Sensor");
                this.sensor.DisableMotionSensor();
                // Unlike Connect, this does not close the sensor link; only Disconnect does that.
                sensor.UnregisterMotionEventHandler(new MotionEventHandler(this.MotionEvent));
                this.isMotionSensorOn = false;
                Logger.instance.info("Motion Sensor Disabled");
            }
            catch (Exception e)
            {
                Logger.instance.info("Error in EnableMotionSensor:" + e.Message);
                if (e.InnerException != null)
                {
                    Logger.instance.info(e.InnerException.Message);
                }

                throw new ReaderException("DisableMotionSensor Operation Failed.", e);
            }
        }
    }
}
