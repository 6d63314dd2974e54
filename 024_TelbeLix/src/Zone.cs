using System;
using System.Xml;

namespace TelbeLix{
	/// <summary>
	/// Zone.cs
	/// A container class for Antenna classes that belong to a Zone
	/// </summary>		
	internal class Zone {
		#region Class Variables

		private System.Collections.IList antennas;
		private string zoneName;

		#endregion Class Variables


		#region Member Properties
		/// <summary>
		/// The name of the Zone.
		/// </summary>
		public string ZoneName {
			get {
				return zoneName;
			}
			set {
				zoneName = value;
			}
		}

		/// <summary>
		/// Zone ctor
		/// </summary>
		public Zone(){
			antennas = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Zone ctor that takes a zone name
		/// </summary>
		/// <param name="z">Name of the zone</param>
		public Zone(string z){
			zoneName = z;
			antennas = new System.Collections.ArrayList();
		}

		#endregion Member Properties


		#region Member Methods

		/// <summary>
		/// Add an antenna to a zone
		/// </summary>
		/// <param name="antenna">The antenna to add to the zone</param>
		public void AddAntennaToZone(Antenna antenna) {
			antennas.Add(antenna);
		}

		/// <summary>
		/// Remove an antenna from a zone
		/// </summary>
		/// <param name="antenna">The antenna to be removed from the zone</param>
		public void RemoveAntennaFromZone(Antenna antenna) {
			// ArrayList.Remove uses Equals and does nothing when the antenna is not in the zone.
			antennas.Remove(antenna);
		}

		/// <summary>
		/// Configure the zone with attributes from the xml node
		/// </summary>
		/// <param name="atn">The xml node of the antenna configuration</param>
		/// <returns></returns>
		public int Configure(XmlNode atn){
			// Throws ApiException when the "name" attribute is missing or empty. Otherwise the
			// result is always 0.
			zoneName = GetAttributeValue(atn, "name");
			return 0;
		}

		/// <summary>
		/// Gets an attribute value from an XmlNode
		/// </summary>
		/// <param name="node">The node to get a value from</param>
		/// <param name="attr">The attribute to get the value of</param>
		/// <returns></returns>
		public static string GetAttributeValue(XmlNode node, string attr) {
			// The attribute indexer yields null for an absent attribute, and that case is reported
			// as ApiException rather than NullReferenceException.
			if(node.Attributes[attr] == null){
				throw new ApiException();
			}
			string val = node.Attributes[attr].InnerText;
			if(val == null || val.Equals("")){
				throw new ApiException();
			}
			return val;
		}

		/// <summary>
		/// Set the name of the zone
		/// </summary>
		/// <param name="z">The zone name</param>
		public void SetZoneName(string z) {
			zoneName = z;
		}

		/// <summary>
		/// Get the name of the zone
		/// </summary>
		/// <returns></returns>
		public string GetZoneName() {
			return zoneName;
		}
		#endregion Member Methods
	}
}
