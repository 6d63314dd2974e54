/*
 * Wraps a display device behind cached settings and turns changes in those settings into
 * notifications. The constructor accepts only a Symbol.Display.Device and creates a message window
 * whose callback raises ChangeNotify. Derived classes override the virtual properties to read
 * hardware or the registry. While a handler is attached, a pool thread polls those properties
 * every 250 ms and posts a DisplayStatus for each changed setting, which can be fetched with
 * GetNextStatus. Dispose stops the loop by setting m_bCloseThread and waiting on m_hCloseEvent,
 * which the thread sets as it exits.
 */
using System;
using Symbol.Generic;
using Symbol.Marshaller;
using Results = Symbol.Results;

namespace Symbol.Display
{
	//Controller
	public class Controller : Symbol.Generic.Controller
	{
		public static string Title{get{return "DisplayController";}}
		internal SymbolMessageWindow m_clsStatusMW = null;
		public override string Text{get{return "DisplayController";}}
		private EventHandler m_eChange = null;

		/// <summary>
		/// Starts true so the thread loop is not considered running until StartEventThread clears
		/// it.
		/// </summary>
		private bool m_bCloseThread = true;
		/// <summary>
		/// Created signaled so that Dispose does not block when the polling thread was never
		/// started; the thread resets it on entry and sets it on exit.
		/// </summary>
		private System.Threading.ManualResetEvent m_hCloseEvent = new System.Threading.ManualResetEvent(true);

		private bool m_bDisposed = false;

		//definition of virtual properties////
		internal int m_BacklightIntensityLevels;
		public virtual Int32 BacklightIntensityLevels{get{return m_BacklightIntensityLevels;}}

 
		internal int m_BacklightIntensityLevel;
		public virtual Int32 BacklightIntensityLevel{get{return m_BacklightIntensityLevel;}
			set
			{
				// Only negative values are rejected here, and the base setter only updates the
				// cache; StandardDisplay checks upper bounds against the hardware.
				if(value <0)
					throw new Symbol.Exceptions.InvalidUsageException("Negative values are not allowed...");
 
				m_BacklightIntensityLevel = value;
			}

		}


		

		internal BacklightState m_BacklightState;
		public virtual BacklightState BacklightState{get{return m_BacklightState;}
			set
			{
				m_BacklightState = value;
			}
		}

		internal int m_ContrastLevels;
		public virtual Int32 ContrastLevels{get{return m_ContrastLevels;}}

		internal int m_ContrastLevel;
		public virtual Int32 ContrastLevel{get{return m_ContrastLevel;}
			set
			{
				if(value <0)
					throw new Symbol.Exceptions.InvalidUsageException("Negative values are not allowed...");
 
				m_ContrastLevel = value;
			}
		}

		internal Version m_Version;
		public virtual Version Version{get{return m_Version;}}


		//construction/destruction////
		public Controller(Symbol.Generic.Device Device) : base(Device)
		{
			// Compares exact runtime types, so a subclass of Device is rejected too.
			if(Device.GetType()!=typeof(Symbol.Display.Device))
			{
				throw new Symbol.Exceptions.InvalidDataTypeException("Symbol.Display.Device Required");
			}

            // The window is given OnChangeNotify as its callback, which raises ChangeNotify to the
            // subscribed handlers.
            m_clsStatusMW = new SymbolMessageWindow(new SymbolMessageWindow.MessageWindowNotify(this.OnChangeNotify));
            // A derived controller starts the thread itself once it has read the device.
            if(GetType() == typeof(Controller))
                StartEventThread();
		}

		/// <summary>
		/// Each derived constructor calls this last, once it has filled the cached fields the
		/// polling thread takes its baselines from.
		/// </summary>
		internal void StartEventThread()
		{
			// Cleared before queuing the work item so the loop condition is already true when the
			// thread first checks it.
			m_bCloseThread = false;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(EventThread));
		}

		~Controller()
		{
			// Passes false so the message window, a managed object, is not disposed from the
			// finalizer thread.
			Dispose(false);
		}

		public override void Dispose()
		{
            if (!m_bDisposed)
            {
                Dispose(true);
                System.GC.SuppressFinalize(this);
            }
		}
		/// <summary>
		/// Order matters: handlers are dropped first so the loop stops reading properties. Then the
		/// close flag is set, and WaitOne blocks until the thread's finally block sets the event.
		/// Exceptions are swallowed so m_bDisposed is set regardless.
		/// </summary>
		private void Dispose(bool disposing)
		{
            try
            {
                m_eChange = null;
                m_bCloseThread = true;
                m_hCloseEvent.WaitOne();
                if (disposing)
                    m_clsStatusMW.Dispose();
            }
            catch { }
 
			m_bDisposed = true;
		}

		/// <summary>
		/// Returns the next queued DisplayStatus, or null if fetching it or casting it throws.
		/// </summary>
		public virtual DisplayStatus GetNextStatus()
		{ 
            try { return (DisplayStatus)m_clsStatusMW.GetNextObject(); }
            catch { return null; }
		}
	  
		//events////
     
		public event EventHandler ChangeNotify
		{
			// Subscription goes through the message window's helpers rather than a default
			// field-like event.
			add{SymbolMessageWindow.AddToEventHandler(ref m_eChange, value);}
			remove{SymbolMessageWindow.RemoveFromEventHandler(ref m_eChange, value);}
		}
        protected virtual void OnChangeNotify(EventArgs e)
        {
            if (m_eChange != null)
                m_eChange(this, e);
        }
 

        private void EventThread(object state)
        {
            try
            {
                m_hCloseEvent.Reset();
                // The baselines are the cached fields the derived constructor read from the device,
                // so the existing settings are not reported as changes; the loop reads the virtual
                // properties that the derived classes fetch from hardware or the registry.
                BacklightState PreviousBacklightState = m_BacklightState;
                Int32 PreviousBacklightIntensityLevel = m_BacklightIntensityLevel;
                Int32 PreviousContrastLevel = m_ContrastLevel;
                while (!m_bCloseThread)
                {
                    System.Threading.Thread.Sleep(250);
                    // With no handler attached, the properties are not read and the baselines stay
                    // put, so a change made in the meantime is reported once a handler subscribes.
                    // For example, with a contrast baseline of 5 that is set to 7 with no
                    // subscriber, the first poll after subscribing sees 7 ≠ 5 and posts one
                    // CONTRAST status.
                    if (m_eChange != null)
                    {
                        BacklightState NewBacklightState = this.BacklightState;
                        if (NewBacklightState != PreviousBacklightState)
                        {
                            // The baseline is updated before posting so each change is reported
                            // once, not on every 250 ms tick.
                            PreviousBacklightState = NewBacklightState;
                            m_clsStatusMW.DoNotify(
                                new DisplayStatus(EventTypes.STATE_CHANGE, ChangeType.BACKLIGHT));
                        }
                        Int32 NewBacklightIntensityLevel = this.BacklightIntensityLevel;
                        if (NewBacklightIntensityLevel != PreviousBacklightIntensityLevel)
                        {
                            PreviousBacklightIntensityLevel = NewBacklightIntensityLevel;
                            m_clsStatusMW.DoNotify(
                                new DisplayStatus(EventTypes.STATE_CHANGE, ChangeType.INTENSITY));
                        }
                        Int32 NewContrastLevel = this.ContrastLevel;
                        if (NewContrastLevel != PreviousContrastLevel)
                        {
                            PreviousContrastLevel = NewContrastLevel;
                            m_clsStatusMW.DoNotify(
                                new DisplayStatus(EventTypes.STATE_CHANGE, ChangeType.CONTRAST));
                        }
                    }
                }
            }
            catch (ObjectDisposedException) { }
            finally { m_hCloseEvent.Set(); }
        }
    }
}
