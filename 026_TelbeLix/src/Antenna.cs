/*
 * Holds one antenna port's settings, filled either by a constructor or by Configure from an XML
 * element whose first child carries the name, template, zone, status and id. A template or zone
 * object can be attached later. Until one is attached, AntennaTemplateName and ZoneName answer
 * with the names stored at construction or configuration, and attaching one caches its current
 * name. Every attribute read goes through GetAttributeValue, which turns a missing or empty
 * attribute into an ApiException.
 */
using System;
using System.Xml;
namespace TelbeLix
{
	internal class Antenna
	{
		public int WritePowerGain 
		{
			get
			{
				return this.writePowerGain;
			}
			set
			{
				this.writePowerGain=value;
			}
		}
		public int ReadPowerGain 
		{
			get
			{
				return this.readPowerGain;
			}
			set
			{
				this.readPowerGain=value;
			}
		}
		public int EpcType 
		{
			get
			{
				return this.epcType;
			}
			set
			{
				this.epcType=value;
			}
		}

	
		public int AntennaCombination 
		{
			get
			{
				return this.antCombination;
			}
			set
			{
				this.antCombination=value;
			}
		}

		public bool Enabled 
		{
			get
			{
				return this.enabled;
			}
			set
			{
				this.enabled=value;
			}
		}
		public int PortNum
		{
			get{return portNum;}
			set{portNum = value;}
		}
		public int AntennaStatus
		{
			get{return antennaStatus;}
			set{antennaStatus= value;}
		}
		public int AntennaId
		{
			get{return antennaId;}
			set{antennaId = value;}
		}
		public string AntennaName
		{
			get{return antennaName;}
			set{antennaName = value;}
		}
		public AntennaTemplate AntennaTemplate
		{
			get
			{
				return antennaTemplate;
			}
			// The value must not be null, because its TemplateName is read here and stored as the
			// fallback name.
			set
			{
				antennaTemplate = value;
				antennaTemplateName = antennaTemplate.TemplateName;
			}
		}
		public Zone Zone
		{
			get
			{
				return zone;
			}
			set
			{
				zone = value;
				zoneName = zone.ZoneName;
			}
		}
		public string AntennaTemplateName
		{
			// Prefers the attached template's live name, so a rename on the template shows here.
			// With no template attached it returns the name from a constructor or from Configure,
			// which may be null.
			get
			{
				if(antennaTemplate == null)
				{
					return antennaTemplateName;
				}
				else
					return antennaTemplate.TemplateName;
			}
		}
		public string ZoneName
		{
			get
			{
				if(zone == null)
				{
					return zoneName;
				}else
					return zone.ZoneName;
			}
		}
		private int portNum;
		private string antennaPortName;
		/// <summary>
		/// New antennas start as sysDisabled until Configure reads the "flags" attribute into this
		/// field.
		/// </summary>
		private int antennaStatus=(int)AntennaStatusTypes.sysDisabled;
		private int antennaId;
		private string antennaName;
		private AntennaTemplate antennaTemplate;
		private Zone zone;
		private string zoneName;
		private string antennaTemplateName;
		private bool enabled = true;
		private int writePowerGain;
		private int readPowerGain;
		private int epcType;
		private int antCombination;
		public Antenna() {}
		public Antenna(int portNum, string name)
		{
			this.portNum = portNum;
			antennaName = name;
			// Only this constructor defaults the zone name; the other constructors leave it null
			// unless a zone name is passed in.
			zoneName = "default";
			antennaPortName = "Antenna" + this.portNum;
		}
		public Antenna(int portNum, string name, string template)
		{
			this.portNum = portNum;
			antennaName = name;
			antennaTemplateName = template;
			antennaPortName = "Antenna" + this.portNum;
		}
		public Antenna(int portNum, string name, string template, string zoneName)
		{
			this.portNum = portNum;
			antennaName = name;
			antennaTemplateName = template;
			this.zoneName = zoneName;
			antennaPortName = "Antenna" + this.portNum;
		}
		public void Configure(XmlNode ant)
		{
			// portNum is required even when the element has no children, and in that case nothing
			// else changes.
			portNum = Int32.Parse(GetAttributeValue(ant, "portNum"));
			if(ant.HasChildNodes)
			{
				// Only the first child is read; any further children are ignored.
				XmlNode antennaConfig = ant.FirstChild;
				antennaTemplateName = GetAttributeValue(antennaConfig, "class");
				antennaName = GetAttributeValue(antennaConfig, "name");
				zoneName = GetAttributeValue(antennaConfig, "zone");
				antennaStatus = Int32.Parse(GetAttributeValue(antennaConfig, "flags"));
				antennaId = Int32.Parse(GetAttributeValue(antennaConfig, "id"));
			}
		}

		enum AntennaStatusTypes
		{
			enabled,
			sysDisabled,
			userEnabled,
			userDisabled,
			parentSysEnabled,
			parentSysDisabled,
			ParentUserEnabled,
			parentUserDisabled
		}
		
		public override string ToString()
		{
			return antennaName;
		}
		private static string GetAttributeValue(XmlNode node, string attr)
		{
			// Attribute lookup is case-sensitive, as XML names are, hence the hint in the message.
			if(node.Attributes[attr] == null)
				throw new ApiException("Attribute: '" + attr + "' not found in element: '" + node.Name +"'. Please check the case too.");
			string retValue = node.Attributes[attr].InnerText;
			if(retValue == null || retValue.Equals(""))
				throw new ApiException("Attribute: '" + attr + "', found in element: '" + node.Name +"', doesn't contain any value.");
			return retValue;
		}
	}
}
