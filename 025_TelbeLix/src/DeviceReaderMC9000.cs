/*
 * Drives a reader recorded as model MC9090 whose physical trigger can start and stop tag reading.
 * SetReaderMode, reached through the ReadMode setter, moves among AUTONOMOUS, TRIGGERED and
 * ONDEMAND, and refuses a direct switch between AUTONOMOUS and TRIGGERED, so the caller must pass
 * through ONDEMAND. Entering TRIGGERED connects and enables the Trigger created in Init and
 * subscribes trigger_TriggerEvent, which starts continuous reading while the trigger is pressed
 * and stops it otherwise. Leaving TRIGGERED, Disconnect and Dispose each disconnect that same
 * Trigger, and the shared m_ReadMode field is what the start and stop methods test to decide
 * whether to act.
 */
using System;
using System.IO;
using System.Collections.Generic;
using TelbeLix;

namespace TelbeLix
{
    /*
     * Implemtentation for MC9000 device Reader, derived from the Abstract Base
     * Class DeviceReader
     */
    internal class DeviceReaderMC9000 : DeviceReader
    {

        #region Members        

        /// <summary>
        /// Created in Init and used by every trigger method; it is connected when TRIGGERED mode is
        /// entered and disconnected on leaving it, on Disconnect and on Dispose.
        /// </summary>
        Trigger trigger;
        #endregion
     
        #region <<CONSTRUCTOR>>

        public DeviceReaderMC9000(string readerName, Stream configStream)
            : base(readerName, configStream)
        { 
            // Both constructors leave all setup to the base class and only set the model
            // afterwards.
            m_Model = ReaderModel.MC9090;
        }
        public DeviceReaderMC9000(string readerName, string configString)
            : base(readerName, configString)
        {
            m_Model = ReaderModel.MC9090;
        }
        #endregion
        
        #region Function Overrides
        // DeviceReader's ReadMode knows only AUTONOMOUS and ONDEMAND; this reader's modes go through
        // SetReaderMode below.
        public override ReadMode ReadMode
        {
            get { return m_ReadMode; }
            set { SetReaderMode(value); }
        }

        protected override void  Init()
        {
            try
            {
                // Base initialisation runs first; if it throws, the outer catch logs the message
                // and any inner message and rethrows as InternalErrorException, so no Trigger is
                // created.
                base.Init();
                Logger.instance.info("Initializing Trigger");
                // A failure here is swallowed and leaves trigger null, so later trigger calls
                // throw; Disconnect logs that and Dispose ignores it.
                try
                {
                    // Because this parse runs before the Trigger is built, a COM port name that is
                    // not three characters followed by an integer leaves trigger null: "COM4"
                    // parses to 4, while "COM" gives an empty string and a FormatException.
                    int port = Convert.ToInt32(m_COMPort.Substring(3));
                    trigger = new Trigger();
                }
                catch (Exception)
                {
                }
                // Logged even when the inner block failed and trigger is still null.
                Logger.instance.info("Trigger Initialized");
            }
            catch (Exception e)
            {
                Logger.instance.info("Error in initializing reader: " + e.Message);
                if (e.InnerException != null)
                {
                    Logger.instance.info(e.InnerException.Message);
                }
                throw new InternalErrorException("Error in Initializing Reader" + e.Message);
            }
        }
        
        ////////////////////////////////////////////////////////////////////

        //
        //	Description:
        //	    Cleans up the resources held by the reader
        //  
        //
        ////////////////////////////////////////////////////////////////////
        public override void Disconnect()
        {            
            // The base reader is disconnected first; a later trigger failure, such as a null
            // trigger, is only logged and never thrown.
            base.Disconnect();
            try 
            {                
                Logger.instance.info("Disconnecting trigger");                
                trigger.Disconnect();
                Logger.instance.info("Trigger Disconnected");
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


    	///////////////////////////////////////////////////////////////////////////
	    //
	    // Description:
	    //    Function to set the read mode for this reader
	    //    Read modes                       Comment / Action
	    //    Autonomous   =>                       // Note : Commencement of tag reads                       
	    //                                            Handled by the base class
	    //    TriggerRead  => Starts Trigger Mode   // Enabling the trigger
	    //    OnDemand     => Kill Cont Read or      // Note: Stop of tag reads
	    //                    Stop Trigger Mode       Handled by the base class
	    //                    (wrt oldmode)
        //
	    ///////////////////////////////////////////////////////////////////////////        
        protected override void SetReaderMode(ReadMode readMode)
        {
            Logger.instance.info("Setting Reader Mode:" + readMode.ToString());
            switch (readMode)
            {

                case TelbeLix.ReadMode.AUTONOMOUS:
                    // A direct switch between AUTONOMOUS and TRIGGERED is refused with
                    // ReaderException before anything changes, so m_ReadMode keeps its old value.
                    if (m_ReadMode == TelbeLix.ReadMode.TRIGGERED)
                    {
                        string sError = "Cannot set AUTONOMOUS mode as the reader is in TRIGGERED READ mode";
                        Logger.instance.info("SetReaderMode : " + sError);
                        throw new ReaderException(sError);
                    }
                    else
                    {
                        StartContRead();
                    }
                    break;

                case TelbeLix.ReadMode.TRIGGERED:
                    if (m_ReadMode == TelbeLix.ReadMode.AUTONOMOUS)
                    {
                        string sError = "Cannot set TRIGGERED READ mode as the reader is in AUTONOMOUS  mode";
                        Logger.instance.info("SetReaderMode : " + sError);
                        throw new ReaderException(sError);
                    }
                    else
                    {
                        StartTriggeredMode();
                    }
                    break;

                case TelbeLix.ReadMode.ONDEMAND:
                    // ONDEMAND stops whatever the old mode was doing, and from ONDEMAND itself
                    // nothing is stopped; for example, TRIGGERED then ONDEMAND detaches the
                    // handler and disconnects the trigger, after which AUTONOMOUS is allowed.
                    if (m_ReadMode == TelbeLix.ReadMode.AUTONOMOUS)
                    {
                        StopContRead();
                    }
                    else if (m_ReadMode == TelbeLix.ReadMode.TRIGGERED)
                    {
                        StopTriggeredMode();
                    }
                    break;

            }
            // Stored only after the switch succeeds: StartTriggeredMode and StopTriggeredMode test
            // m_ReadMode, so they must still see the old mode, and an exception leaves the
            // previous mode in place. A value outside the three cases is stored with no action.
            m_ReadMode = readMode;
            Logger.instance.info(" Reader Mode Set:" + readMode.ToString());
        }        
       

        protected override void Dispose(bool userInitiated)
        {
            try
            {
                // The trigger is disconnected before base disposal, and any failure, including a
                // null trigger, is ignored so that base.Dispose still runs.
                DisableRFIDTrigger();
            }
            catch (Exception)
            { }
            base.Dispose(userInitiated);
        }
        protected override void StartTriggeredMode()
        {
            try
            {
                // The guard keeps a repeated TRIGGERED request from connecting again and adding
                // the handler a second time.
                if (this.m_ReadMode != ReadMode.TRIGGERED)
                {                    
                    Logger.instance.info("Starting TriggeredMode");
                    EnableRFIDTrigger();                    
                    // Subscribed only after connect and enable succeed, so a failed enable leaves
                    // no handler attached.
                    trigger.TriggerEvent += new TriggerEventHandler(trigger_TriggerEvent);
                    Logger.instance.info("Started TriggeredMode");
                }
            }
            catch (Exception e)
            {
                Logger.instance.info("Error in StartTriggeredMode" + e.Message);
                if (e.InnerException != null)
                {
                    Logger.instance.info(e.InnerException.Message);
                }
                // Any failure, including the ReaderException from EnableRFIDTrigger, is rethrown
                // as a new ReaderException carrying only the message.
                throw new ReaderException(e.Message);
            }
        }

        protected override void StopTriggeredMode()
        {
            try
            {
                if (m_ReadMode == ReadMode.TRIGGERED)
                {
                    Logger.instance.info("Stopping TriggeredMode");                    
                    // Removing a newly built delegate detaches the handler added in
                    // StartTriggeredMode, because delegates with the same target and method
                    // compare equal.
                    trigger.TriggerEvent -= new TriggerEventHandler(trigger_TriggerEvent);
                    DisableRFIDTrigger();
                    Logger.instance.info("TriggeredMode Stopped");
                }
            }
            catch (Exception e)
            {
                Logger.instance.info("Error in StopTriggeredMode" + e.Message);
                if (e.InnerException != null)
                {
                    Logger.instance.info(e.InnerException.Message);
                }
                throw new ReaderException(e.Message);
            }
        }

        #endregion


        #region DevSpecific Functions

        private void EnableRFIDTrigger()
        {
            try
            {
                Logger.instance.info("Entering EnableRFIDTrigger...");
                // Connect must come before EnableTrigger; a failure in either is logged and
                // rethrown as ReaderException with the original as inner exception.
                trigger.Connect();
                trigger.EnableTrigger();
               Logger.instance.info("Leaving EnableRFIDTrigger...");
            }
            catch (Exception e)
            {
                Logger.instance.info("Error in Enable Trigger" + e.Message);
                if (e.InnerException != null)
                {
                    Logger.instance.info(e.InnerException.Message);
                }
                throw new ReaderException("Error in Enable Trigger", e);
            }
        }

        /// <summary>
        /// Runs when the trigger raises its event; exceptions from the listeners or from starting
        /// or stopping reads are logged here and not passed back to the Trigger.
        /// </summary>
        void trigger_TriggerEvent(object sender, EmbTriggerEventArgs e)
        {
            try
            {                
                // Listeners hear the trigger state before reading starts or stops. Any state other
                // than PRESSED stops continuous reading.
                FireTriggerPressedEventSync(e.TriggerState);
                if (e.TriggerState == TriggerState.PRESSED)
                {                   
                    StartContRead();
                }
                else
                {                    
                    StopContRead();
                }
            }
            catch (Exception Ex)
            {
               Logger.instance.info("Error in triggerEvent:" + Ex.Message);
            }
        }
       
        /// <summary>
        /// Fetches tags with GetTags and raises the tag-read event only for a PRESSED state; other
        /// states do nothing, and errors are only logged.
        /// </summary>
        void trigger_TagReadEvent(object sender, EmbTriggerEventArgs e)
        {
            try
            {                
                if (e.TriggerState == TriggerState.PRESSED)
                {
                    IEnumerable<IRFIDTag> lstTags = GetTags();
                    FireTagReadEventSync();
                }
            }
            catch (Exception Ex)
            {                
                Logger.instance.info("Error in trigger_TagReadEvent : " + Ex.Message);
            }
        }
        /// <summary>
        /// Uses the same trigger.Disconnect call as Disconnect, but unlike Disconnect it rethrows
        /// failures.
        /// </summary>
        private void DisableRFIDTrigger()
        {
            try
            {
                Logger.instance.info("Disabling Trigger");                
                trigger.Disconnect();
                Logger.instance.info("Disabled Trigger");
            }
            catch (Exception e)
            {
                Logger.instance.info("Error in Disable Trigger" + e.Message);
                if (e.InnerException != null)
                {
                    Logger.instance.info(e.InnerException.Message);
                }
                // Rethrown so StopTriggeredMode reports the failure; Dispose ignores it.
                throw new ReaderException("Error in Disable Trigger", e);
            }
        }
        #endregion
    }
}
