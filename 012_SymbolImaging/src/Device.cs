using System;
using System.Collections;

using Symbol.Imaging.Structs;

namespace Symbol.Imaging
{
	/// <summary>
	/// Device encapsulates an imager by providing the device name and friendly name.
	/// </summary>
	public class Device : Symbol.Generic.Device
	{	
		/// <summary>
		/// One cache is shared by all instances. It stays null until the first enumeration.
		/// </summary>
		private static Device[] m_aAvailableDevices;

		private string m_sRegBasePath;

		/// <summary>
		/// Constructor
		/// </summary>
		public Device() : base("IMG1:", "Default Imager")
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="sDeviceName">The device name.</param>
		public Device(string sDeviceName) : base(sDeviceName, "")
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="sDeviceName">The device name.</param>
		/// <param name="sFriendlyName">The friendly name.</param>
		public Device(string sDeviceName, string sFriendlyName) : base(sDeviceName, sFriendlyName)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="clsFindInfo">Indicates the find information</param>
		internal Device(IMAGE_FINDINFO clsFindInfo)
		{
			DeviceName	= clsFindInfo.tszDeviceName;
			FriendlyName	= clsFindInfo.tszFriendlyName;
			m_sRegBasePath	= clsFindInfo.tszRegistryBasePath;
		}

		/// <summary>
		/// Gets the title for the device.
		/// </summary>
		public static string Title
		{
			get
			{
				return "Imager";
			}
		}

		/// <summary>
		/// Gets an array of available imagers.
		/// </summary>
		/// <returns>Array of available imagers</returns>
		public static Device[] AvailableDevices
		{
			get
			{
				// Enumeration runs only once. Later reads return the same array.
				if(m_aAvailableDevices == null)
				{
					EnumerateDevices();
				}
				return (m_aAvailableDevices);
			}
		}

		/// <summary>
		/// Gets the registry base path.
		/// </summary>
		public string RegistryBasePath
		{
			get
			{
				return (m_sRegBasePath);
			}
		}

		/// <summary>
		/// Discovers/enumerates the available imagers on the device.
		/// This set of available imagers remains the same for the component until the next call to this method.
		/// </summary>
		internal static void EnumerateDevices()
		{
			// A non-null cache, even an empty one, ends the call, so a failed or empty enumeration
			// is never retried.
			if(m_aAvailableDevices != null)
			{
				return;
			}
			
			IMAGE_FINDINFO findInfo;
			findInfo = new IMAGE_FINDINFO();

			IntPtr	findHandle = new IntPtr(0);
			bool	bMore		= true;
			ArrayList clsArrayList	= new ArrayList();

			try
			{
				// FindFirst fills the first entry. The loop stores each entry before asking for
				// the next one, so the entry passed to the FindNext call that returns false is not
				// added.
				findHandle = IMGMarshal.FindFirst(ref findInfo);
				do
				{
					Device clsDevice = new Device(findInfo);
					clsArrayList.Add(clsDevice);

					// A fresh struct is used for each call so that fields from the previous device
					// are not carried over.
					findInfo = new IMAGE_FINDINFO();
					bMore = IMGMarshal.FindNext(ref findInfo, findHandle);

				}while (bMore);
				IMGMarshal.FindClose(findHandle);
			}
			catch(Symbol.Exceptions.OperationFailureException)
			{
				// The above method can throw an exception if there is no imager in the unit.
				// In that case there is nothing to do. So just eat up the exceptions.
			}

			// With no imager, or after a failure, this leaves an empty array rather than null.
			m_aAvailableDevices = new Device[clsArrayList.Count];
			clsArrayList.CopyTo(m_aAvailableDevices, 0);

		}
	}
}
