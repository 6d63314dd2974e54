/*
 * Describes a named antenna template read from an XML element, and keeps a shared lookup from
 * scan-period codes to display text. The static table is filled lazily by whichever constructor or
 * static accessor runs first while it is empty. This class's GetAttributeValue returns null for a
 * missing attribute instead of throwing, so only a present but empty attribute raises an error.
 */
using System;
using System.Xml;
using System.Collections;

namespace TelbeLix
{
	internal class AntennaTemplate
	{
		private string templateName;
		private string antennaType;
		private int scanPeriod;
		private int readGain;
		private int writeGain;
		private int retryCount;
		private int epcType;
		private string tagFilter;
		private int useMotionDetector;
        public string TemplateName
        {
            get
            {
                return templateName;
            }
            set
            {
                templateName = value;
            }
        }
		public string AntennaType
		{
			get
			{
				return antennaType;
			}
			set
			{
				antennaType = value;
			}
		}
		public int ScanPeriod
		{
			get
			{
				return scanPeriod;
			}
			set
			{
				scanPeriod = value;
			}
		}
		public int ReadGain
		{
			get
			{
				return readGain;
			}
			set
			{
				readGain = value;
			}
		}
		public int WriteGain
		{
			get
			{
				return writeGain;
			}
			set
			{
				writeGain = value;
			}
		}
		public int RetryCount
		{
			get
			{
				return retryCount;
			}
			set
			{
				retryCount = value;
			}
		}
		public int EpcType
		{
			get
			{
				return epcType;
			}
			set
			{
				epcType = value;
			}
		}
		public string TagFilter
		{
			get
			{
				return tagFilter;
			}
			set
			{
				tagFilter = value;
			}
		}
		public int UseMotionDetector
		{
			get
			{
				return useMotionDetector;
			}
			set
			{
				useMotionDetector = value;
			}
		}

		public AntennaTemplate()
		{
			// The Count check fills the shared table once, so later instances don't add the same
			// keys again, which Hashtable.Add would reject.
			if(scanPeriodTable.Count == 0)
				initscanPeriod();
		}
		public AntennaTemplate(string name) 
		{ 
			templateName = name;
			if(scanPeriodTable.Count == 0)
				initscanPeriod();
        }
        public void Configure(XmlNode node)
        {
            templateName = GetAttributeValue(node, "name");
            antennaType = GetAttributeValue(node, "type");
            // A missing numeric attribute comes back as null and Int32.Parse then throws
            // ArgumentNullException, so scan, writeGain, retry, protocol and gain are in effect
            // required. By contrast, name, type and filter may be stored as null.
            scanPeriod = Int32.Parse(GetAttributeValue(node, "scan"));
            writeGain = Int32.Parse(GetAttributeValue(node, "writeGain"));
            retryCount = Int32.Parse(GetAttributeValue(node, "retry"));
            tagFilter = GetAttributeValue(node, "filter");
            epcType = Int32.Parse(GetAttributeValue(node, "protocol"));
            // The value for readGain is taken from the "gain" attribute, while writeGain
            // comes from "writeGain".
            readGain = Int32.Parse(GetAttributeValue(node, "gain"));
            string temp = GetAttributeValue(node, "motion");
            // motion is the one optional numeric attribute. When it is absent, useMotionDetector
            // keeps its previous value, which is 0 on a new template.
            if (temp != null)
                useMotionDetector = Int32.Parse(temp);
        }

		public static string GetScanPeriod(int intValue)
		{
			if(scanPeriodTable.Count == 0)
				initscanPeriod();
			// Codes outside 0 to 11 give null, since the Hashtable indexer returns null for an
			// absent key. For example, GetScanPeriod(3) gives "10 Minutes".
			return (string)scanPeriodTable[intValue];
		}
		public static ICollection GetScanPeriodValues()
		{
			if(scanPeriodTable.Count == 0)
				initscanPeriod();
			// Hashtable does not guarantee enumeration order, so callers should not expect the
			// values sorted by code.
			return scanPeriodTable.Values;
		}
		static Hashtable scanPeriodTable = new Hashtable();
		private static void initscanPeriod()
		{
			scanPeriodTable.Add(0, "Polled");
			scanPeriodTable.Add(1, "On Demand");
			scanPeriodTable.Add(2, "5 Minutes");
			scanPeriodTable.Add(3, "10 Minutes");
			scanPeriodTable.Add(4, "30 Minutes");
			scanPeriodTable.Add(5, "1 Hours");
			scanPeriodTable.Add(6, "2 Hours");
			scanPeriodTable.Add(7, "8 Hours");
			scanPeriodTable.Add(8, "12 Hours"); 
			scanPeriodTable.Add(9, "1 Day");
			scanPeriodTable.Add(10, "7 Day");
			scanPeriodTable.Add(11, "14 Day");
		}
		//** Gets attribute value from XmlNode
		private static string GetAttributeValue(XmlNode node, string attr)
		{
		    if(node.Attributes[attr] == null)
			    return null;
		    string retValue = node.Attributes[attr].InnerText;

		    // A present but empty attribute throws a plain Exception, unlike the null returned for
		    // an absent one.
		    if(retValue == null || retValue.Equals(""))
                throw new Exception("Failed to get the value of attribute: '" + attr + "', in node: '" + node.Name +"'");
		        return retValue;
		}
	}
}
