using System;
using Symbol.Exceptions;
using Microsoft.WindowsCE.Forms;
using Symbol.Marshaller;

namespace Symbol.ResourceCoordination
{
    /// <summary>
    /// An object encapsulating a Trigger.
    /// </summary>
    /// This class has three uses.  One is to act a manager which fires events when a trigger state change 
    /// occurs, or to create a specific instance of trigger to find out the trigger information (ID and stage states) of 
    /// the physical trigger.  Also, a Trigger object can act as a manager object to query the XML information about
    /// all the physical triggers that are available.
    public class Trigger : IDisposable
    {
        /// <summary>
        /// The device ID is used as a bit mask throughout this class: the low byte carries stage 1
        /// bits and the second byte carries stage 2 bits.
        /// </summary>
        private  TriggerDevice m_clsDevice;

        private TriggerEventHandler m_eStage1Notify;
        private TriggerEventHandler m_eStage2Notify;
        private TriggerMessageWindow m_clsMessageWindow;

        /// <summary>
        /// A handle is nonzero only while its stage event has at least one handler. Dispose
        /// deregisters whichever handles are still set.
        /// </summary>
        private IntPtr m_hStage1Handle;
        private IntPtr m_hStage2Handle;
        private bool m_bExclusive;
        private bool m_bDisposed = false;


        /// <summary>
        ///  Constructor method for the Trigger class.
        /// </summary>
        public Trigger()
        {
            // Create a device attached to the first trigger listed
            try
            {
                // Any failure reading the first entry, including an empty list, turns into this
                // generic exception, and the underlying exception is discarded.
                m_clsDevice = TriggerDevice.AvailableTriggers[0];
            }
            catch
            {
                throw new Exception("No Trigger available!");
            }
            // Every instance opens the driver once, and Dispose closes it once, so each open is
            // paired with a close per object.
            ResCoordMarshal.OpenRCMDriver();
        }

        /// <summary>
        ///    Constructor method for Trigger class given an instance of a TriggerDevice
        /// </summary>
        /// <param name="device">An instance of a TriggerDevice to use to create this object</param>
        public Trigger(TriggerDevice device)
        {
            m_clsDevice = device;
            ResCoordMarshal.OpenRCMDriver();
        }

        /// <summary>
        /// Destructor method for the Trigger class
        /// </summary>
        ~Trigger()
        {
            Dispose(false);
        }

        /// <summary>
        /// Gets the state of the trigger corresponding to this instance 
        /// </summary>
        public TriggerState State
        {
            get
            {
                uint uStat = ResCoordMarshal.GetTriggerStatus();
                // Masking with this device's ID leaves only its own bits. GetState then reports
                // STAGE2 over STAGE1 when both are set.
                uStat &= (uint) m_clsDevice.ID;
                return GetState(uStat);
            }
        }

        /// <summary>
        /// Gets the TriggerID corresponding to this instance.
        /// </summary>
        public TriggerID ID
        {
            get
            {
                return m_clsDevice.ID;
            }
        }
        /// <summary>
        /// Gets the upSupported (and tied together) stages corresponding to this instance
        /// </summary>
        public TriggerState[] AvailableStages
        {
            get
            {
                return m_clsDevice.AvailableStages;
            }
        }

        /// <summary>
        /// Gets if Stage1 is supported
        /// </summary>
        public bool IsStage1Supported
        {
            get
            {
                foreach (TriggerState t in m_clsDevice.AvailableStages)
                {
                    if (t == TriggerState.STAGE1)
                        return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Gets if Stage2 is supported
        /// </summary>
        public bool IsStage2Supported
        {
            get
            {
                foreach (TriggerState t in m_clsDevice.AvailableStages)
                {
                    if (t == TriggerState.STAGE2)
                        return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Gets if stage1 is currently registered for in a trigger by any application
        /// </summary>
        /// This uses unmanaged GetTriggerRegistration to figure it out.
        public bool IsStage1InUse
        {
            get
            {
                uint uRegVal;
                uRegVal = ResCoordMarshal.GetTriggerRegistration();
                // The registration word counts claims from any application, including this
                // instance's own registrations.
                if ((uRegVal & (uint)m_clsDevice.ID & 0x000000ff) != 0)
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Gets if stage2 is currently registered for in a trigger by any application
        /// </summary>
        /// This uses unmanaged GetTriggerRegistration to figure it out.
        public bool IsStage2InUse
        {
            get
            {
                uint uRegVal;
                uRegVal = ResCoordMarshal.GetTriggerRegistration();
                if ((uRegVal & (uint)m_clsDevice.ID & 0x0000ff00) != 0)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Gets and sets if this instance is exclusively using this trigger
        /// </summary>
        public bool IsExclusive
        {
            get
            {
                return m_bExclusive;
            }
            set
            {
                // Exclusivity is passed to the driver only when a stage is first registered.
                // Changing this value does not affect handles that are already registered.
                m_bExclusive = value;
            }
        }



        /// <summary>
        /// An array of structures containing information about a physical trigger and for which stage it is registered in currently (if any)
        /// </summary>
        public static RegisteredTriggerInfo[] RegisteredTriggers
        {
            get
            {
                uint uRegVal;
                int iCount=0;
                uRegVal = ResCoordMarshal.GetTriggerRegistration();

                // count number of registered triggers
                for (uint i = uRegVal; i != 0; i >>= 1)
                    if ((i & 0x1) != 0) iCount++;

                // create the registered return struct array
                RegisteredTriggerInfo[] rti = new RegisteredTriggerInfo[iCount];
                RegisteredTriggerInfo t;
                
                //fill info array
                iCount = 0;
                // Each available trigger can add up to two entries, one for each registered stage,
                // with stage 1 first.
                foreach (TriggerDevice trg in TriggerDevice.AvailableTriggers)
                {
                    if ((((uint)trg.ID) & uRegVal & (uint)0x000000ff) != 0)
                    {
                        t.device = trg;
                        t.registeredStage = TriggerState.STAGE1;
                        rti[iCount++] = t;
                    }
                    if ((((uint)trg.ID) & uRegVal & (uint)0x0000ff00) != 0)
                    {
                        t.device = trg;
                        t.registeredStage = TriggerState.STAGE2;
                        rti[iCount++] = t;
                    }
                }
                return rti;
            }
        }

        /// <summary>
        /// A delegate to handle Stage One event notification.
        /// </summary>
        public event TriggerEventHandler Stage1Notify
        {
            add
            {
                // A null handler is ignored and never causes a driver registration.
                if (value == null) return;

                // create the message window if not set
                if (m_clsMessageWindow == null)
                    m_clsMessageWindow = new TriggerMessageWindow(new TriggerMessageWindow.MessageWindowNotify(DoStageNotify));
            
                // if no instance exists until now, register the trigger for event notification
                if (m_eStage1Notify == null)
                {
                    // Only the first handler registers with the driver. Later handlers just join
                    // the delegate, and m_bExclusive is read at this moment.
                    m_hStage1Handle = ResCoordMarshal.RegisterTriggerMessage
                        (m_clsDevice.ID, TriggerState.STAGE1, m_bExclusive, m_clsMessageWindow.Hwnd, (uint)TriggerMessageWindow.UM_NOTIFY1);

                    // The throw happens before the handler is added, so the next subscription
                    // tries to register again.
                    if (m_hStage1Handle == IntPtr.Zero)
                        throw new Exception("Unable to create TriggerMessageWindow!");
                }

                m_eStage1Notify += value; //add the TriggerEventHandler instance
            }
            remove
            {
                m_eStage1Notify -= value;
                // Deregistration happens only when the last handler is removed. The shared window
                // is kept while the other stage still has handlers.
                if (m_eStage1Notify == null && m_hStage1Handle != IntPtr.Zero)
                {
                    ResCoordMarshal.DeregisterTrigger(m_hStage1Handle);
                    m_hStage1Handle = IntPtr.Zero;

                    if (m_eStage2Notify == null)
                    {
                        m_clsMessageWindow.Dispose();
                        m_clsMessageWindow = null;
                    }
                }
            }
        }
        /// <summary>
        /// A delegate to handle Stage Two event notification.
        /// </summary>
        public event TriggerEventHandler Stage2Notify
        {
            add
            {
                if (value == null) return;

                // create the message window if not set
                if (m_clsMessageWindow == null)
                    m_clsMessageWindow = new TriggerMessageWindow(new TriggerMessageWindow.MessageWindowNotify(DoStageNotify));

                // if no instance exists until now, register the trigger for event notification
                if (m_eStage2Notify == null)
                {
                    m_hStage2Handle = ResCoordMarshal.RegisterTriggerMessage
                        (m_clsDevice.ID, TriggerState.STAGE2, m_bExclusive, m_clsMessageWindow.Hwnd, (uint)TriggerMessageWindow.UM_NOTIFY2);
                    
                    if (m_hStage2Handle == IntPtr.Zero)
                        throw new Exception("Unable to create TriggerMessageWindow!");
                }

                m_eStage2Notify += value; // add the TriggerEventHandler instance
            }
            remove
            {
                m_eStage2Notify -= value;
                if (m_eStage2Notify == null && m_hStage2Handle != IntPtr.Zero)
                {
                    ResCoordMarshal.DeregisterTrigger(m_hStage2Handle);
                    m_hStage2Handle = IntPtr.Zero;

                    if (m_eStage1Notify == null)
                    {
                        m_clsMessageWindow.Dispose();
                        m_clsMessageWindow = null;
                    }
                }
            }
        }

        /// <summary>
        /// A public IDisposable method for the Trigger class.  Deregisters from the driver all handles, 
        /// and closes the driver.
        /// </summary>
        public void Dispose()
        {
            // A second call to Dispose does nothing.
            if (m_bDisposed == false)
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        private void Dispose(bool disposing)
        {
            // Errors from deregistering or closing are swallowed, so m_bDisposed is always set and
            // a failing driver cannot make Dispose throw.
            try
            {
                if (m_hStage1Handle != IntPtr.Zero)
                {
                    ResCoordMarshal.DeregisterTrigger(m_hStage1Handle);
                    m_hStage1Handle = IntPtr.Zero;
                }
                if (m_hStage2Handle != IntPtr.Zero)
                {
                    ResCoordMarshal.DeregisterTrigger(m_hStage2Handle);
                    m_hStage2Handle = IntPtr.Zero;
                }
                // The message window is released only on the explicit Dispose path. The finalizer
                // still deregisters the handles and closes the driver.
                if (disposing && m_clsMessageWindow != null)
                {
                    m_clsMessageWindow.Dispose();
                    m_clsMessageWindow = null;
                }
                ResCoordMarshal.CloseRCMDriver();
            }
            catch { }
            m_bDisposed = true;
        }

        /// <summary>
        /// A delegate for an event receiver method to be called when notification is needed
        /// </summary>
        /// <param name="sender">The object reporting the event</param>
        /// <param name="e">An object containing specifics about the event</param>
        public delegate void TriggerEventHandler(Object sender, TriggerEventArgs e);

        /// <summary>
        /// This runs from the message window's WndProc. curStatus comes from WParam and prevStatus
        /// from LParam.
        /// </summary>
        private void DoStageNotify(int msg, uint curStatus, uint prevStatus)
        {
            switch (msg)
            {
                case TriggerMessageWindow.UM_NOTIFY1: // stage one
                    // Stage 1 handlers fire only when the low byte is set before or after the
                    // change, which filters out changes that involve only stage 2.
                    if (m_eStage1Notify != null &&
                        ((curStatus & 0xff) != 0 || (prevStatus & 0xff) != 0))
                    {
                        m_eStage1Notify(this, this.makeTriggerEventArgs(curStatus, prevStatus));
                    }
                    break;
                case TriggerMessageWindow.UM_NOTIFY2: // stage two
                    if (m_eStage2Notify != null &&
                        ((curStatus & 0xff00) != 0 || (prevStatus & 0xff00) != 0))
                    {
                        m_eStage2Notify(this, this.makeTriggerEventArgs(curStatus, prevStatus));
                    }
                    break;
            }
        }



        // get the trigger state from the status
        internal static TriggerState GetState(uint uStatus)
        {
            // Stage 2 is tested first, so a status with both bytes set reads as STAGE2.
            if ((uStatus & 0x0000FF00) != 0) return TriggerState.STAGE2;
            if ((uStatus & 0x000000FF) != 0) return TriggerState.STAGE1;
            return TriggerState.RELEASED;
        }

        // makes event args
        internal TriggerEventArgs makeTriggerEventArgs(uint curStatus, uint prevStatus)
        {
            TriggerID id;
            uint State, prevState, changeState ;
            TriggerState s;
            TriggerState ps;

            // if this object is tied to all triggers, create the ID based on the status and sub-status
            // if one stage changed
            if (m_clsDevice.ID == TriggerID.ALL_TRIGGERS)
            {
                // XOR keeps only the bits that changed. A change in the low byte is copied up into
                // the second byte, and a change in the second byte is folded down. Either way the
                // ID covers both stages. For example, 0x04 becomes 0x0404, and 0x0400 becomes
                // 0x0404 as well.
                changeState = curStatus ^ prevStatus;
                if (changeState < 0xFF)
                {
                    id = (TriggerID)(changeState | (changeState << 8));
                }
                else
                {
                    id = (TriggerID)(changeState | (changeState >> 8));
                }
            }
            else // if this triggers (our instance) id, just use that.
            {
                id = m_clsDevice.ID;
            }
            // Masking both statuses with the chosen ID limits the reported states to that one
            // trigger.
            State = curStatus & (uint)id;
            prevState = prevStatus & (uint)id;

            ps = GetState(prevState);
            s = GetState(State);
            return new TriggerEventArgs(ps, s, id);
        }
    }

    /// <summary>
    /// The arguments passed to the event notification delegate (of type TriggerEventHandler) to detail the event occured.
    /// </summary>
    /// These arguments contain the new and previous states, Trigger ID and stage of the trigger that made the message notification.
    public class TriggerEventArgs : EventArgs
    {
        private TriggerState m_prevState;
        private TriggerState m_newState;
        private TriggerID m_triggerID;

        /// <summary>
        /// Creates a TriggerEventArgs object
        /// </summary>
        /// <param name="prevState">The previous state of the stage</param>
        /// <param name="newState">The state of the stage now</param>
        /// <param name="triggerID">The ID of the trigger that created this event</param>
        public TriggerEventArgs(TriggerState prevState, TriggerState newState, TriggerID triggerID)
        {
            m_prevState = prevState;
            m_newState = newState;
            m_triggerID = triggerID;
        }



        /// <summary>
        /// Gets the previous state of the stage
        /// </summary>
        public TriggerState PreviousState
        {
            get
            {
                return m_prevState;
            }
        }
        /// <summary>
        /// Gets the current state of the stage
        /// </summary>
        public TriggerState NewState
        {
            get
            {
                return m_newState;
            }
        }
        /// <summary>
        /// Gets the ID of the trigger causing the event.
        /// </summary>
        public TriggerID TriggerID
        {
            get
            {
                return m_triggerID;
            }
        }


    }

    internal class TriggerMessageWindow : MessageWindow1
    {
        /// <summary>
        /// These numbers must match those passed to RegisterTriggerMessage. DoStageNotify switches
        /// on the same two constants.
        /// </summary>
        public const int UM_NOTIFY1 = 1281;
        public const int UM_NOTIFY2 = 1282;

        public TriggerMessageWindow(MessageWindowNotify mwn) : base()
        {
            m_delMWN = mwn;
        }

        public delegate void MessageWindowNotify(int nMsg, uint uWParam, uint uLParam);
        MessageWindowNotify m_delMWN = null;

        protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message m)
        {
            switch (m.Msg)
            {
                case TriggerMessageWindow.UM_NOTIFY1:
                    if (m_delMWN != null)
                    {
                        // WParam is passed as the current status and LParam as the previous
                        // status, in that order.
                        m_delMWN(TriggerMessageWindow.UM_NOTIFY1, (uint)m.WParam, (uint)m.LParam);
                    }
                    break;


                case TriggerMessageWindow.UM_NOTIFY2:
                    if (m_delMWN != null)
                    {
                        m_delMWN(TriggerMessageWindow.UM_NOTIFY2, (uint)m.WParam, (uint)m.LParam);
                    }
                    break;
            }
            // Every message, including the two handled above, is still passed to the base window
            // procedure.
            base.WndProc(ref m);
        }
    }
}
