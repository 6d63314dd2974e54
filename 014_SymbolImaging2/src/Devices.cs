using System;
using System.Collections;
using System.Resources;
using System.Runtime.InteropServices;

namespace Symbol.Imaging2
{
	/// <summary>
	/// Provides device information regarding the imaging devices internal to the Pocket PC devices.
	/// </summary>
	public class Devices
	{
		/// <summary>
		/// Cached once a non-empty list is found, and later reads return the same array. When
		/// nothing is found it stays null, so each read enumerates again and returns null.
		/// </summary>
		private static Device[] pAvailableDevices = null;
		/// <summary>
		/// Must be assigned before AvailableDevices is read, because every failure path calls
		/// GetString on it.
		/// </summary>
		internal static ResourceManager Resource = null;

		/// <summary>
		/// Returns the list of available imaging devices.
		/// </summary>
		public static Device[] AvailableDevices {
			get {
				if (pAvailableDevices == null) {

					PInvokes CallerLib = new PInvokes(Resource);
					IMAGE_FINDINFO FndInfo = new IMAGE_FINDINFO();
					// Both size fields are set to the marshaled size of the struct that is passed
					// to FindFirst.
					FndInfo.StructInfo.dwAllocated = (uint)Marshal.SizeOf(FndInfo);
					FndInfo.StructInfo.dwUsed = (uint)Marshal.SizeOf(FndInfo);
					IntPtr hFind = new System.IntPtr(0);
					IMGResults Result;

					ArrayList ar = new ArrayList();

					// Find First
					Result = CallerLib.FindFirst(ref FndInfo, ref hFind);
					// A FindFirst failure throws OperationFailureException carrying the result
					// code, and no device is listed.
					if (Result != IMGResults.SUCCESS) {
						Marshal.FreeHGlobal(hFind);
						throw new OperationFailureException("FindFirst: " + Resource.GetString(Result.ToString()), Result);
					}

					// The first device is added before FindNext runs. The loop ends on
					// E_IMG_NOMOREITEMS, and any other non-success result throws.
					do {
						ar.Add(new Device(FndInfo));

						// Find Next
						Result = CallerLib.FindNext(ref FndInfo, hFind);
						if (Result != IMGResults.SUCCESS && Result != IMGResults.E_IMG_NOMOREITEMS) {
							Marshal.FreeHGlobal(hFind);
							throw new OperationFailureException("FindNext: " + Resource.GetString(Result.ToString()), Result);
						}
					} while (Result == IMGResults.SUCCESS);

					// Do a FindClose() if FindFirst was successful
					Result = CallerLib.FindClose(hFind);
					if (Result != IMGResults.SUCCESS) {
						Marshal.FreeHGlobal(hFind);
						throw new OperationFailureException("FindClose: " + Resource.GetString(Result.ToString()), Result);
					}

					if (ar.Count > 0) {
                        pAvailableDevices = (Device[])ar.ToArray(typeof(Device));
					}
				}
				return pAvailableDevices;
			}
		}

	}

	/// <summary>
	/// This class provides information about the imaging device. 	
	/// <br></br> This is the list of devices that are provided in all Pocket PC devices.
	///     <list type = "Bullet">
	///         <item>INTERNAL_IMAGER - Some devices have the imager built in.  This will tell you the name of that device if the imager is installed on your device.</item>
	///         <item>INTERNAL_CAMERA - Some devices have the camera built in.  This will tell you the name of that device if the camera is installed on your device.</item>
	///         <item>REMOTE_IMAGER - Some devices have a remote imager (Ex: PSM imager) attached to it.  This will tell you the name of that device if the remote imager is connected. </item>
	///     </list>
	/// </summary>
	public class Device
	{
		internal string pFriendlyName;
		internal string pRegBasePath;
		internal string pDeviceName;
		internal DEVICETYPES pDeviceType;
		internal Device(IMAGE_FINDINFO clsFindInfo) {
			pDeviceName = clsFindInfo.tszDeviceName;
			pFriendlyName = clsFindInfo.tszFriendlyName;
			pRegBasePath = clsFindInfo.tszRegistryBasePath;
			pDeviceType = GetDeviceType(pFriendlyName);
        }

        /// <summary>
        /// Static and never reset, so numbering continues across every Device built in the process.
        /// The second "camera" name gives INTERNAL_CAMERA2, and a later enumeration keeps counting
        /// from there.
        /// </summary>
        private static int IntImgCnt = 1;
        private static int IntCamCnt = 1;
		private DEVICETYPES GetDeviceType(string Name) {
            DEVICETYPES DevType = DEVICETYPES.INTERNAL_CAMERA1;
			// Case-insensitive substring match. A name containing neither word keeps
			// INTERNAL_CAMERA1 and does not advance either counter.
			if (Name.ToLower().IndexOf("camera") >= 0) {
                DevType = GetDeviceEnum("INTERNAL_CAMERA" + IntCamCnt );
                IntCamCnt++;
			}
			else if (Name.ToLower().IndexOf("image capture") >= 0) {
                DevType = GetDeviceEnum("INTERNAL_IMAGER" + IntImgCnt);
                IntImgCnt++;
			}
			return DevType;
		}
		/// <summary>
		/// Returns the name of the device assigned by the manufacturer.
		/// </summary>
		public string DeviceName {
			get {
                return pDeviceName;
			}
		}

		/// <summary>
		/// Returns the human recognizable name of the device.
		/// </summary>
		public string FriendlyName {
			get {
                return pFriendlyName;
			}
		}

		/// <summary>
		/// Returns the registry base path for this device.
		/// </summary>
		public string RegBasePath {
			get {
                return pRegBasePath;
			}
		}

		/// <summary>
		/// Returns the device type.
		/// </summary>
		public DEVICETYPES DeviceType {
			get {
				return pDeviceType;
			}
		}

        private DEVICETYPES GetDeviceEnum(string dev)
        {
            // Parsing ignores case. It throws ArgumentException when no DEVICETYPES member has the
            // built name.
            DEVICETYPES DevType = (DEVICETYPES)Enum.Parse(typeof(DEVICETYPES), dev, true); 
            return DevType;
        }
	}
}
