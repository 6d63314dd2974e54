/*
 * Holds a zone name and a list of antennas added and removed by reference. The name comes from the
 * constructor, the setters, or Configure, which reads the XML node's "name" attribute through
 * GetAttributeValue.
 */
using System;

namespace TelbeLix
{
	/* zone class, groups antennas */
	internal class Zone
	{
		private System.Collections.IList antennas;
		private String zoneName;

		public String ZoneName
		{
			get
			{
				return zoneName;
			}

			set
			{
				zoneName = value;
			}
			
		}

		public Zone()
		{
			antennas = new System.Collections.ArrayList();
		}

		public Zone(String z) /* constructor needs name */
		{
			zoneName = z;
			antennas = new System.Collections.ArrayList();
		}

		public void AddAntennaToZone(Antenna antenna)
		{
			antennas.Add(antenna);
		}

		public void RemoveAntennaFromZone(Antenna antenna)
		{
			// Only the first matching entry is removed, so an antenna added twice stays in once; a
			// missing antenna is ignored.
			antennas.Remove(antenna);
		}
		
		public int Configure(System.Xml.XmlNode atn)
		{ /* read name from init xml node */
			this.ZoneName = GetAttributeValue(atn, "name");
			// Reached only when the attribute lookup did not throw.
			return((int)STATUS_TYPE.SUCCESS);
		}
		
		public static String GetAttributeValue(System.Xml.XmlNode node, String attr)
		{ /* 
			* attrs should always be present - fail parse if not
			*/
			if (node.Attributes[attr] == null)
			{
				throw new ApiException();
			}
			String s = node.Attributes[attr].InnerText;
			if (s == null || s.Equals(""))
			{
				throw new ApiException();
			}
			return (s);
		}

		public void SetZoneName(String z)
		{
			zoneName = z;
		}
		
		public String GetZoneName()
		{
			return zoneName;
		}
	}
}
