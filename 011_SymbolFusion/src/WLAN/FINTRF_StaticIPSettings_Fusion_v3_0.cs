/*
 * Copies eight IPv4 settings from an IPSettings object into 16-character inline buffers for native
 * code: address, subnet mask, two gateways, two DNS servers and two WINS servers.
 */
using System.Runtime.InteropServices;


namespace Symbol.Fusion.WLAN
{
	/// <summary>
	/// FINTRF_StaticIPSettings_Fusion_v3_0 equivalent struct.
	/// </summary>
	internal struct FINTRF_StaticIPSettings_Fusion_v3_0
	{
		// Static IP settings
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		internal string szIPV4Address;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		internal string szIPV4SubnetMask;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		internal string szIPV4Gateway;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		internal string szIPV4Gateway2;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		internal string szIPV4DNS1;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		internal string szIPV4DNS2; 
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		internal string szIPV4WINS1;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		internal string szIPV4WINS2;

		internal void SetValues(IPSettings ipSettings)
		{
			// The assignment order here doesn't matter, because the native layout follows the
			// field declaration order.
			this.szIPV4DNS1 = ipSettings.DNS1;
			this.szIPV4DNS2 = ipSettings.DNS2;
			this.szIPV4Gateway = ipSettings.GateWay;
			this.szIPV4Gateway2 = ipSettings.GateWay2;
			this.szIPV4Address = ipSettings.IPAddress;
			this.szIPV4SubnetMask = ipSettings.SubnetMask;
			this.szIPV4WINS1 = ipSettings.WINS1;
			this.szIPV4WINS2 = ipSettings.WINS2;
		}
	

	}
}
