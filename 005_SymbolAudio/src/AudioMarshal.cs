using System;
using System.Runtime.InteropServices;
using Symbol.Audio.Structs;
using Symbol.Exceptions;

namespace Symbol.Audio
{
	/// <summary>
	/// Interop Class
	/// </summary>
	internal class AudioMarshal
	{
	#region "        Native Functions        "

		//for playing sound
		[DllImport("CoreDLL.dll")]
		extern static bool sndPlaySound(char[] lpszSoundName, uint fuSound);

		//Gets Beeper Volume
		[DllImport("AudioAPI32.DLL")]
		extern static uint AUDIO_GetBeeperVolume(ref uint uBeeperVolume);

		//Getting Beeper Volume Levels
		[DllImport("AudioAPI32.DLL")]
		extern static uint AUDIO_GetBeeperVolumeLevels(ref uint uBeeperVolumeLevels);

		//Getting Ear Delay
		[DllImport("AudioAPI32.DLL")]
		extern static uint AUDIO_GetEarSaveDelay(ref uint uEarSaveDelay);

		//Setting Beeper Volume
		[DllImport("AudioAPI32.DLL")]
		extern static uint AUDIO_SetBeeperVolume(uint uBeeperVolume);

		//Setting Ear Save Delay
		[DllImport("AudioAPI32.DLL")]
		extern static uint AUDIO_SetEarSaveDelay(uint EarSaveDelay);

		//Gets Audio Version
		[DllImport("AudioAPI32.DLL")]
		extern static uint AUDIO_GetVersion(ref AUDIO_VERSION_INFO lpAudioVersionInfo);

		//Playind Beep
		[DllImport("AudioAPI32.DLL")]
		extern static uint AUDIO_PlayBeeper(ref AUDIO_INFO lpAudioInfo);
	#endregion
					
	#region "        Class Constructor and Member Functions        "


		/// <summary>
		/// Default Constructor
		/// </summary>
		public AudioMarshal()
		{
		}

		/// <summary>
		/// Converts the Native call to an error code
		/// </summary>
		/// <param name="uErrorCode">Native call Error code</param>
		/// <returns> Returns the Error code</returns>
		public static string AudioErrorCode(uint uErrorCode)
		{
			//Translate error codes
			switch(uErrorCode)
			{
				// The success string has a trailing space, so compare with StartsWith rather than
				// equality.
				case (uint)ErrorConstants.E_AUD_SUCCESS:	//success
					return "E_AUD_SUCCESS "; 
				case (uint)ErrorConstants.E_AUD_NULLPOINTER:
					return "E_AUD_NULLPOINTER";
				case (uint)ErrorConstants.E_AUD_CREATEMUTEX:
					return "E_AUD_CREATEMUTEX";
				case (uint)ErrorConstants.E_AUD_BUSYMUTEX:
					return "E_AUD_BUSYMUTEX";
				case (uint)ErrorConstants.E_AUD_OUTOFRANGE:
					return "E_AUD_OUTOFRANGE";
				case (uint)ErrorConstants.E_AUD_IOCTRLFAILED:
					return "E_AUD_IOCTRLFAILED";
				case (uint)ErrorConstants.E_AUD_NTFYFAILED:
					return "E_AUD_NTFYFAILED";
				case (uint)ErrorConstants.E_AUD_NOTSUPPORTED:
					return "E_AUD_NOTSUPPORTED";
				case (uint)ErrorConstants.E_AUD_STRUCTINFO:
					return "E_AUD_STRUCTINFO";
				case (uint)ErrorConstants.E_AUD_MISSINGFIELD:
					return "E_AUD_MISSINGFIELD";
				default:
					// Unknown codes come back as bare hex, e.g. 0x1A gives "1A".
					return uErrorCode.ToString("X");
			}
		}

		/// <summary>
		/// Plays a sound. 
		/// </summary>
		/// <param name="WaveFileName">Wave file to play sound from. If both BuffPtr and Filename and WaveSoundFlag are set to zero, play the default beep once.</param>
		/// <param name="uSoundFlag">SoundFlags</param>
		public static void PlayWaveFile(string WaveFileName, uint uSoundFlag)
		{
			// The name is padded with a terminating null before ToCharArray. A null WaveFileName throws
			// NullReferenceException.
			bool bRetVal = sndPlaySound(WaveFileName.PadRight(WaveFileName.Length + 1, '\0').ToCharArray(),uSoundFlag);
			if(bRetVal == false)
			{
				throw new OperationFailureException("SndPlaySound Failed", Results.E_DEVICE_NOTFOUND);
			}
		}

		/// <summary>
		/// Get Beeper Volume
		/// </summary>
		/// <returns>Returns the current Beeper Volume</returns>
		public static uint GetBeeperVolume()
		{
			//Get current Beeper Volume
			uint VolumeLevel = GetBeeperVolumeLevels();
			// A device reporting 0 levels has no beeper volume, so 0 is returned without the
			// native get.
			if(VolumeLevel == 0)
			{
				return 0;
			}

			//Getting the value
			uint uBeeper = 0;
			uint uRetVal = AUDIO_GetBeeperVolume(ref uBeeper);
            
			//If success then return the value else throw an exception
			if(uRetVal == (uint)ErrorConstants.E_AUD_SUCCESS)
			{
				return uBeeper;
			}
			else
			{
				throw new OperationFailureException("AUDIO_GetBeeperVolume,Error Code "+AudioErrorCode(uRetVal),Results.E_DEVICE_NOTFOUND);
			}		
		}

		/// <summary>
		/// Gets Beeper Volume Levels
		/// </summary>
		/// <returns>Returns he Beeper Volume levels</returns>
		public static uint GetBeeperVolumeLevels()
		{
			//Getting the value
			uint uVolumenLevels = 0;
			uint uRetVal = AUDIO_GetBeeperVolumeLevels(ref uVolumenLevels);

			//If success then return the value else throw an exception
			if(uRetVal == (uint)ErrorConstants.E_AUD_SUCCESS)
			{
				return uVolumenLevels;
			}
			else
			{
				throw new OperationFailureException("AUDIO_GetBeeperVolumeLevels,Error Code "+AudioErrorCode(uRetVal),Results.E_DEVICE_NOTFOUND);
			}	
		}

		/// <summary>
		/// Checks whether the ear save delay is supported
		/// </summary>
		/// <returns></returns>
		public static bool IsESDSupport()
		{
			//Getting the value
			uint uESD = 0;
			// Success of a get is used as the support test; the read value is discarded.
			uint uRetVal = AUDIO_GetEarSaveDelay(ref uESD);
			if(uRetVal == (uint)ErrorConstants.E_AUD_SUCCESS)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets Ear Save Delay
		/// </summary>
		/// <returns>Returns the native calls ear save delay</returns>
		public static uint GetEarSaveDelay()
		{
			//Getting the value
			uint uEarSaveDelay = 0;
			uint uRetVal = AUDIO_GetEarSaveDelay(ref uEarSaveDelay );

			if(uRetVal == (uint)ErrorConstants.E_AUD_SUCCESS)
			{
				return uEarSaveDelay;
			}
				//In some cases a not supported error is returned;
			else if(AudioErrorCode(uRetVal).StartsWith("E_AUD_NOTSUPPORTED"))
			{
				return 0;
			}
			else
			{
				throw new OperationFailureException("AUDIO_GetEarSaveDelay,Error Code "+AudioErrorCode(uRetVal),Results.E_DEVICE_NOTFOUND);
			}	
		}

		/// <summary>
		/// Sets BeeperVolume
		/// </summary>
		/// <param name="uBeeperVolume">Volume you want to set</param>
		public static void SetBeeperVolume(uint uBeeperVolume)
		{
			//Setting the Native call  
			uint uRetVal = AUDIO_SetBeeperVolume(uBeeperVolume);
			if(uRetVal != (uint)ErrorConstants.E_AUD_SUCCESS)
			{
				throw new OperationFailureException("AUDIO_SetBeeperVolume,Error Code "+AudioErrorCode(uRetVal),Results.E_DEVICE_NOTFOUND);
			}
		}

		/// <summary>
		/// Sets Earsave Delay
		/// </summary>
		/// <param name="uEarSaveDelay">The new Ear Save Delay</param>
		public static void SetEarSaveDelay(uint uEarSaveDelay)
		{
			//Setting the Native call  
			uint uRetVal = AUDIO_SetEarSaveDelay(uEarSaveDelay);
			if(uRetVal != (uint)ErrorConstants.E_AUD_SUCCESS)
			{
				throw new OperationFailureException("AUDIO_SetEarSaveDelay,Error Code "+AudioErrorCode(uRetVal),Results.E_DEVICE_NOTFOUND);
			}
		}

		/// <summary>
		/// Gets the Audio API Version
		/// </summary>
		/// <param name="sVNotfy">Notify Version</param>
		/// <param name="sCVersion">Current CAPI Verion</param>
		public static void GetVersion(ref string sVNotfy,ref string sCVersion)
		{
			//Declaring the variables and its value
			AUDIO_VERSION_INFO _AudioVersionInfo = new AUDIO_VERSION_INFO();//variable
			// dwAllocated is the full managed struct size; dwUsed is 8, the size of STRUCT_INFO
			// (two uints).
			_AudioVersionInfo.StructInfo.dwAllocated = (uint)Marshal.SizeOf(_AudioVersionInfo); //Initializing the Version Information
			_AudioVersionInfo.StructInfo.dwUsed = 8;//8 bytes used;

			//Calling the native call
			uint uRetVal = AUDIO_GetVersion(ref _AudioVersionInfo);

			//If return value is success
			if(uRetVal==(uint)ErrorConstants.E_AUD_SUCCESS)
			{
				//Assingning to the out parameters
				sCVersion = GetStringVersion(_AudioVersionInfo.dwCAPIVersion ); 
				sVNotfy = GetStringVersion(_AudioVersionInfo.dwNotifyAPIVersion);	
			}
			else //Throwing an exception in case of failure
			{
				throw new OperationFailureException("Audio_GetVersion,Error Code "+AudioErrorCode(uRetVal),Results.E_DEVICE_NOTFOUND);
			}
			
		}

		/// <summary>
		/// Converting a packed version number to a string
		/// </summary>
		/// <param name="version">Major in the high word, minor in the low word</param>
		/// <returns>Major.Minor</returns>
		private static string GetStringVersion(uint version)
		{
			uint iMajor,iMinor;
			// Major is in the high word and minor in the low, with minor padded to two digits,
			// e.g. 0x00020005 gives "2.05".
			iMajor=(version >> 16) & 0xFFFF;
			iMinor=version & 0xFFFF;
			return iMajor.ToString()+"."+iMinor.ToString("D2");
		}
		/// <summary>
		/// Plays beep 
		/// </summary>
		/// <param name="Duration">Time to play beep</param>
		/// <param name="Frequency">Frequency of the beep</param>
		/// <param name="WaveFileName">Wave File required</param>
		public static void PlayAudio(int Duration, int Frequency,string WaveFileName)
		{
			//Initailizing the values
			AUDIO_INFO _AudioInfo = new AUDIO_INFO();
			// Marshalled into a fixed 260-character buffer, so longer paths are cut to fit; null
			// plays a beep.
			_AudioInfo.szSound = WaveFileName;
			_AudioInfo.dwDuration = (uint)Duration;
			_AudioInfo.dwFrequency = (uint)Frequency;
			
			//Calling the Native api
			uint uRetVal = AUDIO_PlayBeeper(ref _AudioInfo);

			//Throws an exception in case of failure
			if(uRetVal != (uint)ErrorConstants.E_AUD_SUCCESS)
			{
				throw new OperationFailureException("AUDIO_PlayBeeper,Error Code "+AudioErrorCode(uRetVal),Results.E_DEVICE_NOTFOUND);
			}
		}
		#endregion
	}
}
