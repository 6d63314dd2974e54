namespace Symbol.Imaging2 {
	using System;
	using System.Collections;
	using System.Resources;
	using System.Runtime.InteropServices;
	
	/// <summary>
	/// Devices enumerates the internal imaging devices available on 
	/// the device. 
	/// </summary>
	/// <example>
	///   The following code demonstrates the usage of the Devices class. 
    ///   <code>
	///     Device[] DeviceList;
	///     DeviceList = Devices.AvailableDevices;
	///     System.Console.Write("Number of devices:" + DeviceList.Length);
	///   </code>
	/// </example>
	/// <seealso cref="Device" />
	public class Devices
	{
		static Device[] pAvailableDevices=null;
		
		internal static ResourceManager Resource;
		
		/// <summary>
		/// AvailableDevices is a static property which returns a list of 
		/// internal imaging devices. The returned 
		/// list is an array of Device objects.
		/// </summary>
		/// <value>An array of Device objects representing the available 
		/// imaging devices.</value>
		/// <exception cref="OperationFailureException">When the underlying 
		/// call to FindFirst, the subsequent calls to FindNext or the call 
		/// to FindClose fail.</exception>
		/// <remarks>
		/// This is a static property and can be accessed without 
		/// instantiating the Devices class.
		/// </remarks>	
		public static Device[] AvailableDevices
		{
			get
			{
				// The list is built once and reused. Devices that appear later are not seen, and
				// nothing here guards against two threads building it at the same time.
				if (pAvailableDevices==null)
				{
					PInvokes sdk = new PInvokes(Resource);
					IMAGE_FINDINFO FindInfo = new IMAGE_FINDINFO();
					IMGResults ret;
					IntPtr lpCtx = new IntPtr(0);
					ArrayList DevList = new ArrayList();
				
					// The native search reads the allocated and used sizes to check the structure,
					// so both must hold the marshalled size before FindFirst is called.
					FindInfo.StructInfo.dwAllocated = (uint) Marshal.SizeOf(FindInfo);
					FindInfo.StructInfo.dwUsed = (uint) Marshal.SizeOf(FindInfo);
					// Start the find API
					ret = sdk.FindFirst(ref FindInfo, ref lpCtx);
				
					// If the call failed
					if (ret!=IMGResults.E_IMG_SUCCESS)
					{
						Marshal.FreeHGlobal(lpCtx);
						// The message text is looked up by the result's enum name, so each
						// IMGResults member needs a resource string of the same name.
						throw new OperationFailureException("FindFirst: "+Resource.GetString(ret.ToString()),ret);
					}
					do
					{
						DevList.Add(new Device(FindInfo));
						ret = sdk.FindNext(ref FindInfo,lpCtx);
						// E_IMG_NOMOREITEMS is the normal end of the search, not an error. The
						// record already added in this pass came from the previous successful
						// call, so the last device is not lost.
						if (ret!=IMGResults.E_IMG_SUCCESS && ret!=IMGResults.E_IMG_NOMOREITEMS)
						{	
							Marshal.FreeHGlobal(lpCtx);
							throw new OperationFailureException("FindNext: "+Resource.GetString(ret.ToString()),ret);
						}
					} while (ret==IMGResults.E_IMG_SUCCESS);
					ret = sdk.FindClose(lpCtx);
					if (ret != IMGResults.E_IMG_SUCCESS) 
					{
						Marshal.FreeHGlobal(lpCtx);
						throw new OperationFailureException("FindClose: "+Resource.GetString(ret.ToString()),ret);
					}
					// With no devices found the cache stays null, so the property returns null
					// rather than an empty array, and every later read repeats the whole search.
					if (DevList.Count > 0) 
					{
						pAvailableDevices = (Device[])DevList.ToArray(typeof(Device));
					}
				}
				return pAvailableDevices;
			}
		}
	}

	/// <summary>
	/// Device instances represent hardware imaging devices.
	/// </summary>
	/// <example>
	///   The following code demonstrates the usage of the Device class. 
    ///   <code>
	///      Device[] DeviceList;
	///      DeviceList = Devices.AvailableDevices;
	///      System.Console.Write("Available Devices on the system\n");
	///      for (int i=0;i&lt;DeviceList.Length;i++) {
	///          System.Console.Write("Device " + (i+1));
	///          System.Console.Write(" Enum Name: "+DeviceList[i].FriendlyName);			
	///          System.Console.Write(" Reg path: "+DeviceList[i].RegBasePath);			
	///          System.Console.Write(" Device Name: "+DeviceList[i].DeviceName);			
	///          System.Console.Write(" Type: "+DeviceList[i].DeviceType+"\n");			
	///      }
	///   </code>
	/// </example>
	/// <seealso cref="Devices" />
	/// <remarks>
	/// Device is a abstraction for the physical imaging device.
	/// </remarks>	
	public class Device 
	{
		internal string pFriendlyName;
		internal string pRegBasePath;
		internal string pDeviceName;
		internal DEVICETYPES pDeviceType;
		
		/// <summary>
		/// These counters are static, so numbering continues across every Device built in the
		/// process. For example, two cameras found in one scan become INTERNAL_CAMERA1 and
		/// INTERNAL_CAMERA2, and a third would need INTERNAL_CAMERA3 to exist in DEVICETYPES.
		/// </summary>
		private static int	IntImgCnt = 1;
		private static int  IntCamCnt = 1;
		
		internal Device (IMAGE_FINDINFO clsFindInfo) 
		{
			pDeviceName 	= clsFindInfo.tszDeviceName;
			pFriendlyName 	= clsFindInfo.tszFriendlyName;
			pRegBasePath 	= clsFindInfo.tszRegistryBasePath;
			pDeviceType 	= GetDeviceType(pFriendlyName);
		}
		
		private DEVICETYPES GetDeviceType(string Name)
		{
			DEVICETYPES	DevType = DEVICETYPES.INTERNAL_CAMERA1;
			
			// Matching is case-insensitive, and "camera" is tested before "image capture", so a
			// name containing both counts as a camera. A name matching neither keeps
			// INTERNAL_CAMERA1 and does not advance either counter.
			if (Name.ToLower().IndexOf("camera")>=0)
			{
				DevType=GetDeviceEnum("INTERNAL_CAMERA"+IntCamCnt);
				IntCamCnt++;
			}
			// Specific test on image capture devices.
			else if (Name.ToLower().IndexOf("image capture")>=0)
			{
				DevType=GetDeviceEnum("INTERNAL_IMAGER"+IntImgCnt);
				IntImgCnt++;
			}
			
            return DevType;
		}		
		
		/// <summary>
		/// DeviceName returns the device name as stored in the registry.
		/// </summary>
		/// <value>the device name as stored in the registry.</value>
		public string DeviceName
		{
			get
			{
				return pDeviceName;
			}
		}
		/// <summary>
		/// FriendlyName returns the device's friendly name as stored in registry.
		/// </summary>
		/// <value>Device's friendly name as stored in registry.</value>
		public string FriendlyName 
		{
			get 
			{
				return pFriendlyName;
			}
		}
		/// <summary>
		/// RegBasePath returns the device's registry key path.
		/// </summary>
		/// <value>Device's registry key path.</value>
		public string RegBasePath
		{
			get
			{
				return pRegBasePath;
			}
		}
		/// <summary>
		/// DeviceType returns the type of the device.
		/// </summary>
		/// <value>The type of the device as defined in DEVICETYPES enum.</value>
		public DEVICETYPES DeviceType
		{
			get
			{
				return pDeviceType;
			}
		}

		private DEVICETYPES GetDeviceEnum(string dev)
		{
			DEVICETYPES	DevType;
			// Enum.Parse throws ArgumentException when the built name has no matching DEVICETYPES
			// member, so more devices of one kind than the enum lists fail construction.
			DevType = (DEVICETYPES)Enum.Parse(typeof(DEVICETYPES),dev,true);
		 	return DevType;
		}
	}
}
