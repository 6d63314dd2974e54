using System;

using Symbol.Attributes;

namespace Symbol.Imaging
{
	/// <summary>
	/// This is to mark the Imager properties. So it's easier to get the CapID for the
	/// property.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public class CapIDAttribute : Attribute
	{
		/// <summary>
		/// The capability ID that the marked property reads and writes. One attribute per property
		/// is allowed.
		/// </summary>
		private CapIDs m_capId;

		/// <summary>
		/// Constructor that takes the CapID and saves it
		/// </summary>
		/// <param name="capId">The CapID of the imager property</param>
		public CapIDAttribute(CapIDs capId)
		{
			m_capId = capId;
		}

		/// <summary>
		/// Get the CapID
		/// </summary>
		public CapIDs CapID
		{
			get
			{
				return m_capId;
			}
		}
	}
}
