using System;
using Symbol.Marshaller;

namespace Symbol.Barcode
{
	/// <summary>
	/// AccessFindInfo - tested and functional
	/// This is currently implemented w / o accessors because of the nested
	/// structures - this could be accessed differently now if necessary.
	/// </summary>
	internal class AccessFindInfo: Accessable
	{
		string m_sDeviceName = "";
		string m_sPortName = "";
		string m_sFriendlyName = "";
		string m_sRegistryBasePath = "";
		public  AccessFindInfo()
		{}
		/// <summary>
		/// Count - meta-info - property
		/// </summary>
		public override int Count
		{
			get { return 0; }
		}
		/// <summary>
		/// This, among the following four read only strings are properties of Barcode
		/// </summary>
		public string DeviceName
		{
			get { return m_sDeviceName;}
		}
		public string PortName
		{
			get { return m_sPortName;}
		}
		public string FriendlyName
		{
			get { return m_sFriendlyName;}
		}
		public string RegistryBasePath
		{
			get { return m_sRegistryBasePath;}
		}

		/// <summary>
		/// Header plus two 6-char and two 260-char wide strings: 12 + 12 + 520 + 520 bytes after
		/// the header.
		/// </summary>
		private static int MarshalBlockSize
		{
			get
			{
				return SymbolMarshal.StructInfoSize +
					12 + 12 + 520 + 520;
			}
		}
		public override int MarshalSize
		{
			get
			{
				return MarshalBlockSize;
			}
		}
		public override int MarshalTo( IntPtr ip, int nOffset)
		{
			// Used size and allocated size are both the full block, so the driver sees a fully
			// sized structure.
			nOffset = SymbolMarshal.MarshalStructInfoTo(ip, nOffset, MarshalBlockSize, MarshalBlockSize);
			// Character counts must match MarshalBlockSize at two bytes per character and stay in
			// this order.
			nOffset = SymbolMarshal.MarshalStringTo(ip, nOffset, m_sDeviceName, 6);
			nOffset = SymbolMarshal.MarshalStringTo(ip, nOffset, m_sPortName, 6);
			nOffset = SymbolMarshal.MarshalStringTo(ip, nOffset, m_sFriendlyName, 260);
			nOffset = SymbolMarshal.MarshalStringTo(ip, nOffset, m_sRegistryBasePath, 260);
			return nOffset;
		}
		public override int UnmarshalFrom(IntPtr ip, int nOffset)
		{
			// Reads fields in the same order and widths as MarshalTo; changing one without the
			// other shifts every later string.
			nOffset = SymbolMarshal.UnmarshalStructInfoFrom(ip, nOffset, MarshalBlockSize, MarshalBlockSize);
			nOffset = SymbolMarshal.UnmarshalStringFrom(ip, nOffset, ref m_sDeviceName, 6);
			nOffset = SymbolMarshal.UnmarshalStringFrom(ip, nOffset, ref m_sPortName, 6);
			nOffset = SymbolMarshal.UnmarshalStringFrom(ip, nOffset, ref m_sFriendlyName, 260);
			nOffset = SymbolMarshal.UnmarshalStringFrom(ip, nOffset, ref m_sRegistryBasePath, 260);
			return nOffset;
		}
	}
}
