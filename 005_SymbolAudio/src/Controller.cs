using System;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;

using Symbol;
using Symbol.Exceptions;
using Symbol.Marshaller;

namespace Symbol.Audio
{
	/// <summary>
	/// This class provides access to the audio settings of the device and plays audio.
	/// </summary>
	public class Controller : Symbol.Generic.Controller
	{
		#region Variables
		
		public static string Title
		{
			get
			{
				return "AudioController";
			}
		}

		public override string Text
		{
			get
			{
				return "AudioController";
			}
		}

		internal int m_BeeperVolumeLevels;
		internal int m_BeeperVolume = 0;
		internal int m_EarSaveDelay = 0;
		internal Version m_Version;

		internal SymbolMessageWindow m_clsStatusMW;

		private EventHandler m_eChange = null;

		private bool m_bDisposed = false;

		private bool m_bCloseThread = true;
		/// <summary>
		/// Starts signaled so that Dispose, including from the finalizer, does not block when the
		/// event thread never ran, for example if queuing it failed.
		/// </summary>
		private ManualResetEvent m_hCloseEvent = new ManualResetEvent(true);
		#endregion

		#region Construction, Destruction, and Dispose

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="Device">[in]This is the device controller the class will use.</param>
		public Controller(Symbol.Generic.Device Device) : base(Device)
		{
			// The check is for the exact type, so a class derived from Symbol.Audio.Device is
			// rejected too.
			if(Device.GetType() != typeof(Symbol.Audio.Device))
			{
				throw new InvalidDataTypeException("Symbol.Audio.Device Required");
			}

			m_clsStatusMW = new SymbolMessageWindow(OnChangeNotify);
			// A derived controller starts the thread itself once it has read the device.
			if(GetType() == typeof(Controller))
				StartEventThread();
		}

		/// <summary>
		/// Queues the event thread; each derived constructor calls it last, once it has filled the
		/// cached values the thread starts from.
		/// </summary>
		internal void StartEventThread()
		{
			m_bCloseThread = false;
			if(ThreadPool.QueueUserWorkItem(EventThread) == false)
			{
				Debug.Assert(false);
			}
		}

		/// <summary>
		/// Finalizes this class and performs garbage collection. It is recommended to call Dispose() when the class will not be referenced.
		/// </summary>
		~Controller()
		{
			Dispose(false);
		}

		public virtual int BeeperVolumeLevels
		{
			get
			{
				return m_BeeperVolumeLevels;
			}
		}
		
		public virtual int BeeperVolume
		{
			get
			{
				return m_BeeperVolume;
			}
			set
			{
				// Zero is accepted; only negative values are rejected.
				if (value < 0)
				{
					throw new InvalidUsageException("Negative values are not allowed...");
				}
				else
				{
					m_BeeperVolume = value;
				}
			}
		}

		public virtual int EarSaveDelay
		{
			get
			{
				return m_EarSaveDelay;
			}
			set
			{
				if(value < 0)
				{
					throw new InvalidUsageException("Negative values are not allowed...");
				}
				else
				{
					m_EarSaveDelay = value;
				}
			}
		}

		public virtual Version Version
		{
			get
			{
				return m_Version;
			}
		}

		/// <summary>
		/// This dispose the class and releases all resources.
		/// </summary>
		public override void Dispose()
		{
			if (m_bDisposed == false)
			{
				Dispose(true);

				GC.SuppressFinalize(this);			
			}
		}
		
		/// <summary>
		/// This dispose the class, stops the event thread and releases resources.
		/// </summary>
		/// <param name="disposing">[in] If this is false it will not call dispose on subclassed objects.</param>
		private void Dispose(bool disposing)
		{
			try
			{
				// Cleared first so the event thread stops comparing and queues no more
				// notifications.
				m_eChange = null;

				m_bCloseThread = true;
				// Blocks until the event thread leaves its loop, which can take up to one 250 ms
				// poll interval.
				m_hCloseEvent.WaitOne();

				if (disposing)
				{
					// Skipped from the finalizer, where the message window may already have been
					// finalized.
					m_clsStatusMW.Dispose();
				}
			}
			finally
			{
				// Set even if the wait or window disposal throws, so a later Dispose does nothing.
				m_bDisposed = true;
			}
		}

		#endregion

		#region Audio

		/// <summary>
		/// This method will return the next available status update.
		/// </summary>
		/// <returns>
		/// AudioStatus:This returns a status value corresponding to the next available status update.
		/// </returns>
		public virtual AudioStatus GetNextStatus()
		{
			try
			{
				return (AudioStatus)m_clsStatusMW.GetNextObject();
			}
			catch
			{
				// Any failure, including an object that is not an AudioStatus, returns null.
				return null;
			}
		}

		/// <summary>
		/// This method will play a wavefile.
		/// </summary>
		/// <param name="WaveFilename">[in]The file name of the wave file. Common format is "\Windows\beep.wav".</param>
		public void PlayWaveFile(String WaveFilename)
		{
			AudioMarshal.PlayWaveFile(WaveFilename, 0);
		}

		/// <summary>
		/// This method will play the given wave file, or the default decode sound for null.
		/// </summary>
		/// <param name="Duration">[in]The Duration in Milliseconds of the tone.</param>
		/// <param name="Frequency">[in]The Frequency in Hertz of the tone.</param>
		/// <param name="WaveFileName">[in]The file name of the wave file. Common format is "\Windows\beep.wav".</param>
		public virtual void PlayAudio(int Duration, int Frequency, String WaveFileName)
		{
			if((Duration < 0) || (Frequency < 0))
			{
				throw new InvalidUsageException("Negative values are not allowed...");
			}
			else
				AudioMarshal.PlayWaveFile(WaveFileName != null ? WaveFileName : "\\Windows\\decode.wav", 0);
		}

		/// <summary>
		/// This method will play the default decode sound.
		/// </summary>
		/// <param name="Duration">[in]The Duration in Milliseconds of the tone.</param>
		/// <param name="Frequency">[in]The Frequency in Hertz of the tone.</param> 
		public virtual void PlayAudio(int Duration, int Frequency)
		{
			if((Duration < 0) || (Frequency < 0))
			{
				throw new InvalidUsageException("Negative values are not allowed...");
			}
			else
				AudioMarshal.PlayWaveFile("\\Windows\\decode.wav", 0);
		}

		#endregion

		#region Events

		public event EventHandler ChangeNotify
		{
			add
			{
				SymbolMessageWindow.AddToEventHandler(ref m_eChange, value);
			}
			remove
			{
				SymbolMessageWindow.RemoveFromEventHandler(ref m_eChange, value);
			}
		}

		protected virtual void OnChangeNotify(EventArgs e)
		{
			if (m_eChange != null)
			{
				m_eChange(this, e);
			}
		}

		#endregion

		#region Thread

		private void EventThread(Object state)
		{
			int iCurrAudioBeeperVolume, iPrevAudioBeeperVolume;
			int iCurrAudioEarSaveDelay, iPrevAudioEarSaveDelay;

			try
			{
				// Cleared while the thread runs; the finally block signals it again even if the
				// loop throws, so Dispose cannot wait forever.
				m_hCloseEvent.Reset();
				// Starts from the values the constructor read from the device, so the first poll
				// does not report the existing settings as changes.
				iPrevAudioBeeperVolume = m_BeeperVolume;
				iPrevAudioEarSaveDelay = m_EarSaveDelay;
				while(m_bCloseThread == false)
				{
					// A value that changes and changes back within one interval is never reported.
					System.Threading.Thread.Sleep(250);

					// Polling only happens while a listener is attached, so a change made with no
					// listener is reported on the first poll after one subscribes.
					if (m_eChange != null)
					{
						iCurrAudioBeeperVolume = BeeperVolume;
						if (iCurrAudioBeeperVolume != iPrevAudioBeeperVolume)
						{
							iPrevAudioBeeperVolume = iCurrAudioBeeperVolume;
							// Raised through the message window, not called directly from this
							// pool thread.
							m_clsStatusMW.DoNotify(new AudioStatus(EventTypes.STATE_CHANGE, ChangeType.BeeperVolume));
						}

						iCurrAudioEarSaveDelay = EarSaveDelay;
						if (iCurrAudioEarSaveDelay != iPrevAudioEarSaveDelay)
						{
							iPrevAudioEarSaveDelay = iCurrAudioEarSaveDelay;
							m_clsStatusMW.DoNotify(new AudioStatus(EventTypes.STATE_CHANGE, ChangeType.EarSaveDelay));
						}
					}
				}
			}
			finally
			{
				m_hCloseEvent.Set();
			}
		}

		#endregion //Thread
	}
}
