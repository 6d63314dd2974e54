using System;

namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// The Trigger class provides access and notification to the device trigger.
	/// By default, the Trigger object will represent the single trigger that is
	/// found on a device.
	/// It can also be used to control access as a multi-user resource
	/// by allowing a user to register a notification for the extra buttons that
	/// have been added to the MC959x series.
	/// The Trigger class can be used to be notified of extra trigger button input.
	/// This is accomplished by creating a Trigger object for the
	/// trigger of interest (one that is available and not registered) and register using the
	/// Stage1Notify or Stage2Notify event handlers. The events are chosen based on what
	/// is advertised as being available by the Trigger object. The methods SupportsStage1Notify
	/// or SupportsStage2Notify can prove useful to make this determination. If the notification is
	/// to replace an existing notification (hard/soft trigger) or requires exclusive use, the
	/// IsExclusive property must be set to true prior to registration. Notification will stop
	/// when the event handler is removed or the Trigger is disposed.
	/// Only one Trigger may use the Exclusive property at a time.
	/// *NOTE* As of ResCoord v1.1, the state of the ExternalTrigger (index 0x0080) in
	/// the LParam for Stage2 messages will be 0xFF80 when the device is Released and 0x0080 when stage 2.
	/// </summary>
	public class Trigger : IDisposable
	{
		/// <summary>
		/// A stage handle is non-zero only while that stage is registered. One message window
		/// serves both stages.
		/// </summary>
		private TriggerDevice	m_clsDevice;
		private TriggerEventHandler m_eStage1Notify = null;
		private TriggerEventHandler m_eStage2Notify = null;
		private TriggerMessageWindow m_clsMessageWindow = null;
		private IntPtr			m_hStage1Handle = IntPtr.Zero;
		private IntPtr			m_hStage2Handle = IntPtr.Zero;
		private bool			m_bExclusive = false;
		private bool            m_bDisposed = false;

		/// <summary>
		/// Default trigger constructor, this default implementation uses the first trigger available for the device.
		/// </summary>
		public Trigger()
		{
			//grab the first one and go
			try
			{
				// Any failure to read the first entry, including an empty list, becomes a generic
				// exception.
				m_clsDevice = TriggerDevice.AvailableTriggers[0];
			}
			catch
			{
				throw new Exception("No Trigger available!");
			}
			// The driver is opened only after a device is found, so a failed lookup leaves nothing
			// to close. Dispose closes it once.
			ResCoordMarshal.OpenRCMDriver();
		}

		/// <summary>
		/// Basic trigger constructor, TriggerDevice contains IDs of available triggers.
		/// </summary>
		/// <param name="device">A TriggerDevice structure from the AvailableTriggers array</param>
		public Trigger(TriggerDevice device)
		{
			m_clsDevice = device;
			ResCoordMarshal.OpenRCMDriver();
		}

		/// <summary>
		/// Trigger destructor
		/// </summary>
		~Trigger()
		{
			Dispose(false);
		}

		/// <summary>
		/// Returns the state of the trigger
		/// </summary>
		public TriggerState State
		{
			get
			{
				uint ret = ResCoordMarshal.GetTriggerStatus();
				// Masking with the ID keeps only this trigger's bits. For example, TRIGGER2
				// (0x0202) on status 0x0203 leaves 0x0202, which GetState reads as STAGE2.
				ret &= (uint)m_clsDevice.ID; //grab just ours
				return GetState(ret);
			}
		}

		/// <summary>
		/// Returns the ID of the Stage1 trigger
		/// </summary>
		public TriggerID ID
		{
			get{ return m_clsDevice.ID; }
		}

		/// <summary>
		/// Returns an array of TriggerState values, depicting what our device
		/// supports
		/// </summary>
		public TriggerState[] AvailableStages
		{
			get{ return m_clsDevice.AvailableStages; }
		}

		/// <summary>
		/// Returns if Stage1 messages are supported by the device/trigger
		/// </summary>
		public bool IsStage1Supported
		{
			get
			{
				foreach( TriggerState ts in m_clsDevice.AvailableStages )
				{
					if( ts == TriggerState.STAGE1 )
						return true;
				}

				return false;
			}
		}


		/// <summary>
		/// Returns if Stage2 messages are supported by the device/trigger
		/// </summary>
		public bool IsStage2Supported
		{
			get
			{
				foreach( TriggerState ts in m_clsDevice.AvailableStages )
				{
					if( ts == TriggerState.STAGE2 )
						return true;
				}

				return false;	
			}
		}

		/// <summary>
		/// Readonly property returns whether Stage1 of this trigger is registered
		/// </summary>
		public bool IsStage1InUse
		{
			get
			{
				uint ret = ResCoordMarshal.GetTriggerRegistration();

				// The low byte of the ID is the stage 1 bit. For TRIGGER3 (0x0404) this tests
				// 0x04.
				if( (ret & (uint)m_clsDevice.ID & 0xFF) != 0 ) //stage1
                    return true;

				return false;
			}
		}

		/// <summary>
		/// Readonly property returns whether Stage2 of this trigger is registered
		/// </summary>
		public bool IsStage2InUse
		{
			get
			{
				uint ret = ResCoordMarshal.GetTriggerRegistration();

				// The high byte of the ID is the stage 2 bit. For TRIGGER3 this tests 0x0400.
				if( (ret & (uint)m_clsDevice.ID & 0xFF00) != 0 ) //stage2
                    return true;

				return false;
			}
		}


		/// <summary>
		/// Use this to determine if notification should be exclusive or shared.
		/// If exclusive and another app tries to register, they'll get a trigger busy message.
		/// Only one trigger at a time can have exclusive == true, so if an app registers with it
		/// and then another tries, those apps will get an exception.
		///
		/// NOTE: You CANNOT change this property after the first notification is registered, so be sure to
		/// set this prior to registering your first notification handler.
		/// </summary>
		public bool IsExclusive
		{
			get
			{
				return m_bExclusive;
			}
			set
			{
				// The flag is read only when a stage first registers, so changing it afterward
				// does not affect existing registrations.
				m_bExclusive = value;
			}
		}

		/// <summary>
		/// Static that returns all the triggers currently registered.
		/// </summary>
		public static RegisteredTriggerInfo[] RegisteredTriggers
		{
			get
			{
				uint curReg = ResCoordMarshal.GetTriggerRegistration();
				int i = 0;
				
				// One set bit means one registered stage, and the count sizes the result. For
				// example, 0x0301 gives three.
				for(uint j = curReg; j != 0; j >>= 1)
				{
					if( (j & 0x1) != 0 )
						i++; 
				}

				RegisteredTriggerInfo[] ret = new RegisteredTriggerInfo[i];
				i = 0;

				foreach( TriggerDevice td in TriggerDevice.AvailableTriggers )
				{
					// A trigger registered on both stages yields two entries.
					if( ((uint)td.ID & curReg & 0xFF) != 0 )
					{
						RegisteredTriggerInfo rti;
						rti.device = td;
						rti.registeredStage = TriggerState.STAGE1;
						ret[i++] = rti;
					}


					if( ((uint)td.ID & curReg & 0xFF00) != 0 )
					{
						RegisteredTriggerInfo rti;
						rti.device = td;
						rti.registeredStage = TriggerState.STAGE2;
						ret[i++] = rti;
					}
				}

				return ret;
			}
		}

		/// <summary>
		/// Register the event to determine when stage1 trigger messages
		/// have been received.
		/// </summary>
		public event TriggerEventHandler Stage1Notify
		{
			add
			{
				if( value == null ) //nothing to register, kick outta here
					return;

				// The window is created by the first handler added to either stage.
				if( m_clsMessageWindow == null ) //need a window
				{
					m_clsMessageWindow = new TriggerMessageWindow(new TriggerMessageWindow.MessageWindowNotify(DoStageNotify));
				}

				// Only the first handler registers with the driver. Later handlers just join the
				// delegate.
				if( m_eStage1Notify == null ) //this is our initial registration
				{
					//set the exclusive flag and register to get triggers
					m_hStage1Handle = ResCoordMarshal.RegisterTriggerMessage(m_clsDevice.ID, TriggerState.STAGE1, m_bExclusive, m_clsMessageWindow.Hwnd, TriggerMessageWindow.UM_NOTIFY1);

					// A zero handle means registration failed. The handler is not added, so the
					// next add tries again.
					if( m_hStage1Handle == IntPtr.Zero )
						throw new Exception("Unable to create TriggerMessageWindow!");
				}


				m_eStage1Notify += value;
			}

			remove
			{
				m_eStage1Notify -= value;

				// Deregistration happens when the last stage 1 handler goes. The window is
				// disposed only when neither stage has handlers.
				if( m_eStage1Notify == null && m_hStage1Handle != IntPtr.Zero ) //that's all for stage 1, deregister
				{
					ResCoordMarshal.DeregisterTrigger(m_hStage1Handle);
					m_hStage1Handle = IntPtr.Zero;

					if( m_eStage2Notify == null )
					{
						m_clsMessageWindow.Dispose();
						m_clsMessageWindow = null;
					}
				}		
			}
		}

		/// <summary>
		/// Register the event to receive stage 2 messages.
		/// </summary>
		public event TriggerEventHandler Stage2Notify
		{
			add
			{
				if( value == null ) //nothing to register, kick outta here
					return;

				if( m_clsMessageWindow == null ) //need a window
				{
					m_clsMessageWindow = new TriggerMessageWindow(new TriggerMessageWindow.MessageWindowNotify(DoStageNotify));
				}

				// This follows the same scheme as Stage1Notify, using STAGE2 and UM_NOTIFY2.
				if( m_eStage2Notify == null ) //this is our initial registration
				{
					//set the exclusive flag and register to get triggers
					m_hStage2Handle = ResCoordMarshal.RegisterTriggerMessage(m_clsDevice.ID, TriggerState.STAGE2, m_bExclusive, m_clsMessageWindow.Hwnd, TriggerMessageWindow.UM_NOTIFY2);

					if( m_hStage2Handle == IntPtr.Zero )
						throw new Exception("Unable to create TriggerMessageWindow!");
				}

				m_eStage2Notify += value;
			}

			remove
			{
				m_eStage2Notify -= value;

				if( m_eStage2Notify == null && m_hStage2Handle != IntPtr.Zero ) //that's all for stage 2, deregister
				{
					ResCoordMarshal.DeregisterTrigger(m_hStage2Handle);
					m_hStage2Handle = IntPtr.Zero;

					if( m_eStage1Notify == null )
					{
						m_clsMessageWindow.Dispose();
						m_clsMessageWindow = null;
					}
				}				
			}
		}

		/// <summary>
		/// Dispose method
		/// </summary>
		public void Dispose()
		{
			// Repeated calls do nothing after the first.
			if (!m_bDisposed)
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}
		
		/// <summary>
		/// Dispose of our trigger object and kill off any notifications still registered
		/// </summary>
		private void Dispose(bool disposing)
		{
			// Driver errors are swallowed, so this never throws, including from the finalizer.
			// m_bDisposed is set either way.
			try
			{
				if( m_hStage1Handle != IntPtr.Zero )
				{
					ResCoordMarshal.DeregisterTrigger(m_hStage1Handle);
					m_hStage1Handle = IntPtr.Zero;
				}

				if( m_hStage2Handle != IntPtr.Zero )
				{
					ResCoordMarshal.DeregisterTrigger(m_hStage2Handle);
					m_hStage2Handle = IntPtr.Zero;
				}

				// The window is a managed object, so it is released only on an explicit Dispose,
				// not from the finalizer.
				if( disposing && m_clsMessageWindow != null )
				{
					m_clsMessageWindow.Dispose();
					m_clsMessageWindow = null;
				}

				//closing our driver for this trigger
				ResCoordMarshal.CloseRCMDriver();
				
			}
			catch{}

			m_bDisposed = true;
		}

		/// <summary>
		/// Event notification handler, called by MessageWindow
		/// </summary>
		private void DoStageNotify(int msg,
								   uint curStatus,
								   uint prevStatus)
		{
			// msg selects the stage. The low byte of a status carries stage 1 bits and the high
			// byte carries stage 2 bits.
			switch( msg )
			{
				case TriggerMessageWindow.UM_NOTIFY1:
					// The handler fires when either the new or the old status has a stage 1 bit,
					// so a release (old set, new clear) is reported too.
					if( m_eStage1Notify == null )
						return;

					//fire only if the bits we do care about have changed, see if they pertain to us
					if( (curStatus & 0xFF) != 0 || (prevStatus & 0xFF) != 0)
						m_eStage1Notify(this, makeTriggerEventArgs(curStatus, prevStatus));
					break;
				case TriggerMessageWindow.UM_NOTIFY2:
					// Same as stage 1, but tested on the high byte, so stage 2 releases are also
					// reported.
					if( m_eStage2Notify == null )
						return;

					//fire only if the bits we do care about have changed, see if they pertain to us
					if( (curStatus & 0xFF00) != 0 || (prevStatus & 0xFF00) != 0)
						m_eStage2Notify(this, makeTriggerEventArgs(curStatus, prevStatus));

					break;
				default:
					break;
			}
		}

		/// <summary>
		/// This function is called by the message handling function. 
		/// It will create a TriggerEventArgs that can be passed onto the user.
		/// </summary>
		/// <param name="curStatus">The LParam received with the trigger message.</param>
		/// <param name="prevStatus">The WParam received with the trigger message.</param>
		/// <returns></returns>
		internal TriggerEventArgs makeTriggerEventArgs(uint curStatus, uint prevStatus)
		{
			TriggerID tID;
			
			// With ALL_TRIGGERS, the changed bits name the source. For example, xor 0x04 or 0x0400
			// both widen to 0x0404 (TRIGGER3). If several triggers change at once, the bits
			// combine.
			if (m_clsDevice.ID == TriggerID.ALL_TRIGGERS)
			{
				uint xor = curStatus ^ prevStatus;
				if (xor < 0xFF)
				{
					tID = (TriggerID) (xor | (xor << 8));
				}
				else
				{
					tID = (TriggerID) (xor | (xor >> 8));
				}
			}
			else
			{
				tID = m_clsDevice.ID;
			}

			// Both statuses are masked to the source trigger before they are mapped to states.
			uint currentTrigger = curStatus & (uint) tID;
			uint previousTrigger = prevStatus & (uint) tID;
			TriggerState prevState = GetState(previousTrigger);
			TriggerState newState = GetState(currentTrigger);
				
			return new TriggerEventArgs(prevState, newState, tID);
		}		

		/// <summary>
		/// Get the state of a trigger
		/// </summary>
		/// <param name="uStatus">curstatus member</param>
		/// <returns></returns>
		internal static TriggerState GetState(uint uStatus)
		{
			// Stage 2 wins when both bytes are set, so 0x0101 reads as STAGE2.
			if( (uStatus & 0xFF00) != 0 )
				return TriggerState.STAGE2;

			if( (uStatus & 0xFF) != 0 )
				return TriggerState.STAGE1;

			return TriggerState.RELEASED;
		}

		/// <summary>
		/// Trigger event delegate
		/// </summary>
		public delegate void TriggerEventHandler(Object sender,
												TriggerEventArgs e);
	}
}
