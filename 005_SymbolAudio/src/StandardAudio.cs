using System;
using System.Runtime.InteropServices;
using Symbol.Exceptions;
using Symbol.Audio.Structs;


namespace Symbol.Audio
{
	/// <summary>
	/// Represents the Wave File Flags
	/// </summary>
	internal enum SoundFlags
	{
		/// <summary>
		/// SND_SYNC is 0, so it is the absence of SND_ASYNC and cannot be tested with a bitwise
		/// AND.
		/// </summary>
		SND_SYNC = 0x0,       
		SND_ASYNC = 0x1,
		SND_NODEFAULT = 0x2,
		SND_MEMORY = 0x4,
		SND_LOOP = 0x8,
		SND_NOSTOP = 0x10
	}

	/// <summary>
	/// This class provides management of volume for the beeper and enables the retrieval of device status. 
	/// The structure of <c>StandardAudio</c> presents the events in a serialized fashion.
	/// </summary>
	public class StandardAudio: Controller
	{
		#region "        Base Class Definitions        "
		/// <summary>
		/// Parameterized Constructor Use to create sound channel
		/// </summary>
		/// <param name="Device">Device from Device.AvailableDevices</param>
		/// <remarks>
		/// Validates device if device is ACTUAL and Retrieves volume levels
		/// Throws an exception if the device is not StandardAudio. Use Device.AvailableDevices to verify the available devices.
		/// </remarks>
		public StandardAudio(Device Device):base(Device)
		{
			//Making sure that actual API is requested
			if((object)Device != (object)Device.StandardAudio)
			{
				// Reference check against the shared static instance.
				throw new InvalidDataTypeException("StandardAudio required");
			}

			// Each getter calls the native driver, so construction throws if the driver is absent
			// or fails.
			m_BeeperVolumeLevels = BeeperVolumeLevels;
			m_BeeperVolume = BeeperVolume;
			m_EarSaveDelay = EarSaveDelay;
			m_Version = new Version(Device);
			StartEventThread();
		}

		/// <summary>
		/// This is a blocking call, the method will block for the specified timeout.
		/// </summary>
		/// <returns>
		/// Status of current state of the AUDIO.
		/// </returns>
		public override AudioStatus GetNextStatus()
		{
			try
			{
				// Any exception, including an invalid cast, is swallowed and returned as null.
				return (AudioStatus)m_clsStatusMW.GetNextObject();
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Plays a sound - both continuous and finite. This can be a beeper tone or a WAV file played through the speaker. 
		/// If only the duration and frequency parameters are provided, a beep will play without a sound source. The beep will use the device's default frequency.
		/// To play a beep, set the wave file source to null.
		/// </summary>
		/// <param name="Duration">Duration of sound to be played</param>
		/// <param name="Frequency">Frequency of sound to be played</param>
		/// <param name="WaveFileName">Wave File</param>
		public override void PlayAudio(int Duration, int Frequency, string WaveFileName)
		{
			// Checked before the casts to uint in AudioMarshal, where a negative value would wrap
			// to a large number.
			if(Duration < 0 || Frequency < 0)
			{
				throw new InvalidUsageException("Negative values are not allowed...");
			}

			AudioMarshal.PlayAudio(Duration,Frequency,WaveFileName);
		}

		/// <summary>
		/// Plays a sound - both continuous and finite. This can be a beeper tone or a WAV file played through the speaker. 
		/// If only the duration and frequency parameters are provided, a beep will play without a sound source. The beep will use the device's default frequency.
		/// To play a beep, set the wave file source to null.
		/// </summary>
		/// <param name="Duration">Duration of sound to be played</param>
		/// <param name="Frequency">Frequency of sound to be played</param>
		public override void PlayAudio(int Duration, int Frequency)
		{
			if(Duration < 0 || Frequency < 0)
			{
				throw new InvalidUsageException("Negative values are not allowed...");
			}

			AudioMarshal.PlayAudio(Duration, Frequency, null);
		}

		/// <summary>
		/// To obtain the total number of beeper volume intervals that have been configured for this device.
		/// </summary>
		public override int BeeperVolumeLevels
		{
			get
			{
				//Getting native call
				m_BeeperVolumeLevels = (int)AudioMarshal.GetBeeperVolumeLevels();
				return m_BeeperVolumeLevels;
			}
		}

		/// <summary>
		/// Use to set and retrieve the volume control level of the device beeper.
		/// </summary>
		public override int BeeperVolume
		{
			get
			{
				//Getting Native Call
				m_BeeperVolume = (int)AudioMarshal.GetBeeperVolume();

				return m_BeeperVolume;
			}
			set
			{
				if(value < 0)
				{
					throw new InvalidUsageException("Negative values are not allowed...");
				}
				//Checking for >0 and setting value
				uint VolumeLevels = (uint)BeeperVolumeLevels;
				// Valid volumes are 0..levels-1, e.g. with 5 levels, 4 is accepted and 5 throws.
				// With 0 levels every value is rejected.
				if((uint)value < VolumeLevels)
				{
					AudioMarshal.SetBeeperVolume((uint)value);
					m_BeeperVolume = value;
				}
				else
				{
					throw new OperationFailureException("BeeperVolumeLevels-Out of Range", Results.E_DEVICE_NOTFOUND);
				}
				
			}
		}

		/// <summary>
		/// Use to set and retrieve the current ear save delay.
		/// </summary>
		public override int EarSaveDelay
		{
			
			get
			{
				//Getting the Native call
				m_EarSaveDelay = (int)AudioMarshal.GetEarSaveDelay();
				return m_EarSaveDelay;
			}
			set
			{
				if(value < 0)
				{
					throw new InvalidUsageException("Negative values are not allowed...");
				}
				// Support is probed with a get call before each set.
				if(AudioMarshal.IsESDSupport())
				{
				
					//Native call to set value
					AudioMarshal.SetEarSaveDelay((uint)value);
					m_EarSaveDelay = value;
				}
				else
				{
					// Without driver support, only 0 is accepted and it is cached without any
					// native call.
					if(value == 0)
					{
						m_EarSaveDelay = value;
						
					}
					else
					{
						throw new OperationFailureException("EarSaveDelay-No Support", Results.E_DEVICE_NOTFOUND);
					}
				}

			}
		}

		/// <summary>
		/// To obtain the current version information for AudioAPI32.dll.
		/// </summary>
		public override Symbol.Audio.Version Version
		{
			get
			{
				//Returning Version
				return m_Version;
			}
		}
		#endregion
		}
}
