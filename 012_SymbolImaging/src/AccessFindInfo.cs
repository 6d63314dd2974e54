/*
 * Holds one device-discovery record that native code fills in: a short device name, a friendly
 * name and a registry base path, readable only through getters. Count is zero, so the base class
 * keeps no accessor slots. This class copies the three strings itself, after a struct-info header.
 */
using System;

using Symbol.Marshaller;

namespace Symbol.Imaging
{
	/// <summary>
	/// Summary description for AccessFindInfo.
	/// </summary>
	internal class AccessFindInfo : Accessable
	{
		private string m_sDeviceName = "";
		private string m_sFriendlyName = "";
		private string m_sRegistryBasePath = "";

		public AccessFindInfo() : base()
		{
		}

		#region Accessors
		public override int Count
		{
			get
			{
				return 0;
			}
		}
		public string DeviceName
		{
			get { return m_sDeviceName; }
		}

		public string FriendlyName
		{
			get { return m_sFriendlyName; }
		}

		public string RegistryBasePath
		{
			get { return m_sRegistryBasePath; }
		}
		#endregion

		#region Marshalling
		/// <summary>
		/// The widths are 6, 260 and 260 characters at 2 bytes each, so the block is StructInfoSize
		/// + 12 + 520 + 520 = StructInfoSize + 1052.
		/// </summary>
		private static int MarshalBlockSize
		{
			get { return SymbolMarshal.StructInfoSize + 
				 6 * 2 + // sDeviceName
				 260 * 2 + // sFriendlyName
				 260 * 2; // sRegistryBasePath
			}
		}

		public override int MarshalSize
		{
			get { return MarshalBlockSize; }
		}

		public override int MarshalTo(IntPtr ip, int nOffset)
		{
			nOffset = SymbolMarshal.MarshalStructInfoTo(ip, nOffset, MarshalBlockSize, MarshalBlockSize);
			// The string widths and their order must match MarshalBlockSize and UnmarshalFrom, or
			// later offsets shift.
			nOffset = SymbolMarshal.MarshalStringTo(ip, nOffset, m_sDeviceName, 6);
			nOffset = SymbolMarshal.MarshalStringTo(ip, nOffset, m_sFriendlyName, 260);
			nOffset = SymbolMarshal.MarshalStringTo(ip, nOffset, m_sRegistryBasePath, 260);
			return nOffset;
		}

		public override int UnmarshalFrom(IntPtr ip, int nOffset)
		{
			nOffset = SymbolMarshal.UnmarshalStructInfoFrom(ip, nOffset, MarshalBlockSize, MarshalBlockSize);
			// Each call overwrites its field through ref. Only this path changes the three
			// strings.
			nOffset = SymbolMarshal.UnmarshalStringFrom(ip, nOffset, ref m_sDeviceName, 6);
			nOffset = SymbolMarshal.UnmarshalStringFrom(ip, nOffset, ref m_sFriendlyName, 260);
			nOffset = SymbolMarshal.UnmarshalStringFrom(ip, nOffset, ref m_sRegistryBasePath, 260);
			return nOffset;
		}
		#endregion
	}
}
