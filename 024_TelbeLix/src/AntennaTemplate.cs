/*
 * Holds one antenna configuration read from an XML node's attributes and maps scan period codes 0
 * to 11 to display strings. Configure fills every field from the node, and motion is the only
 * attribute whose absence it tolerates. GetAttributeValue turns a missing attribute into null and
 * an empty one into an exception. The code-to-name table is static and shared by all instances,
 * and it is filled on first use by either constructor or either static accessor.
 */
using System;
using System.Collections;
using System.Xml;

namespace TelbeLix
{
    class AntennaTemplate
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

        /// <summary>
        /// Keys are boxed ints 0 to 11 and values their display names; filled only through
        /// initscanPeriod.
        /// </summary>
        static Hashtable scanPeriodTable = new Hashtable();
        

        public string TemplateName
        {
            get { return templateName; }
            set {templateName = value; }
        }

        public string AntennaType
        {
            get { return antennaType; }
            set { antennaType = value; }
        }

        public int ScanPeriod
        {
            get { return scanPeriod; }
            set { scanPeriod = value; }
        }

        public int ReadGain
        {
            get { return readGain; }
            set { readGain = value; }
        }

        public int WriteGain
        {
            get { return writeGain; }
            set { writeGain = value; }
        }

        public int RetryCount
        {
            get { return retryCount; }
            set { retryCount = value; }
        }

        public int EpcType
        {
            get { return epcType; }
            set { epcType = value; }
        }

        public string TagFilter
        {
            get { return tagFilter; }
            set { tagFilter = value; }
        }

        public int UseMotionDetector
        {
            get { return useMotionDetector; }
            set { useMotionDetector = value; }
        }


        public AntennaTemplate()
        {
            // The Count check keeps the table from being filled twice, since Hashtable.Add throws
            // on a duplicate key.
            if (scanPeriodTable.Count == 0)
                initscanPeriod();
        }

        public AntennaTemplate(string name)
        {
            templateName = name;
            if (scanPeriodTable.Count == 0)
                initscanPeriod();
        }

        public void Configure(XmlNode node)
        {
            templateName = GetAttributeValue(node, "name");
            antennaType = GetAttributeValue(node, "type");
            // The numeric attributes scan, gain, retry, protocol and writeGain are required: a
            // missing one yields null here and int.Parse then throws, leaving the fields assigned
            // before it already changed.
            scanPeriod = int.Parse(GetAttributeValue(node, "scan"));
            readGain = int.Parse(GetAttributeValue(node, "gain"));
            retryCount = int.Parse(GetAttributeValue(node, "retry"));
            tagFilter = GetAttributeValue(node, "filter");
            epcType = int.Parse(GetAttributeValue(node, "protocol"));
            writeGain = int.Parse(GetAttributeValue(node, "writeGain"));
            String tmpMotion = GetAttributeValue(node, "motion");
            // Motion is optional; when the attribute is absent useMotionDetector keeps its
            // previous value.
            if(tmpMotion != null)
                useMotionDetector = int.Parse(tmpMotion);
        }

        /// <summary>
        /// Returns the String name of the Scan Period corresponding with this int.
        /// </summary>
        /// <param name="intValue">The int value to be converted into ScanPeriod string.</param>
        /// <returns>String name of the ScanPeriod</returns>
        public static string GetScanPeriod(int intValue)
        {
            if (scanPeriodTable.Count == 0)
                initscanPeriod();
            // A code with no entry, such as 12, returns null because the Hashtable indexer yields
            // null for missing keys.
            return (String)scanPeriodTable[intValue];
        }

        /// <summary>
        /// Provides a collection of the Scan Period string values.
        /// </summary>
        /// <returns>A collection of Scan Period string values</returns>
        public static ICollection GetScanPeriodValues()
        {
            if (scanPeriodTable.Count == 0)
                initscanPeriod();
            // The returned collection is the live Values view, and a Hashtable does not promise
            // its values come back in code order.
            return scanPeriodTable.Values;
        }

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

        private static string GetAttributeValue(XmlNode node, string attr)
        {
            if (node.Attributes[attr] == null)
                return null;
            else
            {
                String val = node.Attributes[attr].InnerText;
                // An attribute that is present but empty is treated as an error rather than
                // returned, so null from this method means only that the attribute is absent.
                if ((val == null) || (val.Equals("")))
                {
                    throw new Exception("Failed to get the value of attribute: '" + attr + "', in node: '" + node.Name + "'");
                }
                return val;
            }
        }
    }
}
