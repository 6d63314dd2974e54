/*
 * Holds the IPv4 settings of a profile as strings, and every string setter refuses values longer
 * than MAX_IP_ADDRESS_LENGTH. IsValid checks formats only when the mode is STATIC: it requires an
 * IP address, then checks each field in turn and throws on the first one that fails.
 * IPv4formatCheck, which IsValid relies on, splits a string into pieces and accepts it when every
 * piece parses as an integer from 0 to 255, or when the string is empty, so blank optional fields
 * pass. In DHCP mode IsValid returns true without looking at any field.
 */
namespace Symbol.Fusion.WLAN
{
	using System;
	/// <summary>
	/// Holds IP settings
	/// </summary>
	public class IPSettings 
	{
		private AddressingModes m_AddressingMode;
		private string m_sIPAddress;
		private string m_sSubnetMask;
		private string m_sGateWay;
		private string m_sGateWay2;
		private string m_sDNS1;
		private string m_sDNS2;
		private string m_sWINS1;
		private string m_sWINS2;
		/// <summary>
		/// Shared by all instances; CR and LF split a string the same way dots do.
		/// </summary>
		private static char[] delimiters = new char[] { '.', '\r', '\n' };

		internal IPSettings()
		{
			// DHCP is the default, so a new object passes IsValid until its mode is set to STATIC.
			m_AddressingMode = AddressingModes.DHCP;
			m_sIPAddress = "";
			m_sSubnetMask = "";
			m_sGateWay = "";
			m_sGateWay2 = "";
			m_sDNS1 = "";
			m_sDNS2 = "";
			m_sWINS1 = "";
			m_sWINS2 = "";
		}
		/// <summary>
		/// Max length of IP address
		/// </summary>
		public const int MAX_IP_ADDRESS_LENGTH = 16; 
		/// <summary>
		/// IP addressing modes
		/// </summary>
		public enum AddressingModes
		{
			/// <summary>
			/// Static IP
			/// </summary>
			STATIC = 0,
			/// <summary>
			/// Dynamic Host Configuration Protocol
			/// </summary>
			DHCP = 1
		}
		/// <summary>
		/// Addressing mode
		/// </summary>
		public AddressingModes AddressingMode
		{
			get{return m_AddressingMode;}
			set{m_AddressingMode = value;}
		}  
		/// <summary>
		/// IP Address
		/// </summary>
		public string IPAddress
		{
			get{return m_sIPAddress;}
			set
			{
				if( value.Length > MAX_IP_ADDRESS_LENGTH )
				{
					throw new Symbol.Exceptions.InvalidRequestException(Symbol.Fusion.Resources.GetString("IPAddressTooLong"));
				}
				m_sIPAddress = value;
			}
		}
		/// <summary>
		/// Subnet mask
		/// </summary>
		public string SubnetMask
		{
			get{return m_sSubnetMask;}
			set
			{
				if( value.Length > MAX_IP_ADDRESS_LENGTH )
				{
					throw new Symbol.Exceptions.InvalidRequestException(Symbol.Fusion.Resources.GetString("SubnetMaskTooLong"));
				}
				m_sSubnetMask = value;
			}
		}
		/// <summary>
		/// GateWay
		/// </summary>
		public string GateWay
		{
			get{return m_sGateWay;}
			set
			{
				if( value.Length > MAX_IP_ADDRESS_LENGTH )
				{
					throw new Symbol.Exceptions.InvalidRequestException(Symbol.Fusion.Resources.GetString("GateWayTooLong"));
				}
				m_sGateWay = value;
			}
		}
		/// <summary>
		/// GateWay2
		/// </summary>
		public string GateWay2
		{
			get{return m_sGateWay2;}
			set
			{
				if( value.Length > MAX_IP_ADDRESS_LENGTH )
				{
					throw new Symbol.Exceptions.InvalidRequestException(Symbol.Fusion.Resources.GetString("GateWayTooLong"));
				}
				m_sGateWay2 = value;
			}
		}
		/// <summary>
		/// DNS1
		/// </summary>
		public string DNS1
		{
			get{return m_sDNS1;}
			set
			{
				if( value.Length > MAX_IP_ADDRESS_LENGTH )
				{
					throw new Symbol.Exceptions.InvalidRequestException(Symbol.Fusion.Resources.GetString("DNS1TooLong"));
				}
				m_sDNS1 = value;
			}
		}
		/// <summary>
		/// DNS2
		/// </summary>
		public string DNS2
		{
			get{return m_sDNS2;}
			set
			{
				if( value.Length > MAX_IP_ADDRESS_LENGTH )
				{
					throw new Symbol.Exceptions.InvalidRequestException(Symbol.Fusion.Resources.GetString("DNS2TooLong"));
				}
				m_sDNS2 = value;
			}
		}
		/// <summary>
		/// WINS1
		/// </summary>
		public string WINS1
		{
			get{return m_sWINS1;}
			set
			{
				if( value.Length > MAX_IP_ADDRESS_LENGTH )
				{
					throw new Symbol.Exceptions.InvalidRequestException(Symbol.Fusion.Resources.GetString("WINS1TooLong"));
				}
				m_sWINS1 = value;
			}
		}
		/// <summary>
		/// WINS2
		/// </summary>
		public string WINS2
		{
			get{return m_sWINS2;}
			set
			{
				if( value.Length > MAX_IP_ADDRESS_LENGTH )
				{
					throw new Symbol.Exceptions.InvalidRequestException(Symbol.Fusion.Resources.GetString("WINS2TooLong"));
				}
				m_sWINS2 = value;
			}
		}
		/// <summary>
		/// Check the validity of the object
		/// </summary>
		/// <returns>Return true if valid, return false elsewhere</returns>
		public bool IsValid()
		{
			// Only static addressing needs the addresses; in DHCP mode none of the fields is
			// checked.
			if( AddressingModes.STATIC == AddressingMode )
			{
				// The IP address is the one field that must be present; the others may stay empty
				// because IPv4formatCheck accepts an empty string.
				if( m_sIPAddress == "")
				{
					throw new Symbol.Exceptions.InvalidRequestException(Symbol.Fusion.Resources.GetString("NoIPAddress"));
				}
				if(!IPv4formatCheck(m_sIPAddress))
				{
					throw new Symbol.Exceptions.InvalidDataTypeException(Symbol.Fusion.Resources.GetString("IncorrectlyFormattedIPAddress"));
				}
				// Fields are checked in this fixed order and the first failure throws, so a bad
				// subnet mask is reported even if later fields are also bad.
				if(!IPv4formatCheck(m_sSubnetMask))
				{
					throw new Symbol.Exceptions.InvalidDataTypeException(Symbol.Fusion.Resources.GetString("IncorrectlyFormattedSubnetMask"));
				}
				if(!IPv4formatCheck(m_sGateWay))
				{
					throw new Symbol.Exceptions.InvalidDataTypeException(Symbol.Fusion.Resources.GetString("IncorrectlyFormattedPrimaryGateWay"));
				}
				if(!IPv4formatCheck(m_sGateWay2))
				{
					throw new Symbol.Exceptions.InvalidDataTypeException(Symbol.Fusion.Resources.GetString("IncorrectlyFormattedSecondaryGateWay"));
				}
				if(!IPv4formatCheck(m_sWINS1))
				{
					throw new Symbol.Exceptions.InvalidDataTypeException(Symbol.Fusion.Resources.GetString("IncorrectlyFormattedWINS1"));
				}
				if(!IPv4formatCheck(m_sDNS1))
				{
					throw new Symbol.Exceptions.InvalidDataTypeException(Symbol.Fusion.Resources.GetString("Incorrectly formatted DNS1"));
				}
				if(!IPv4formatCheck(m_sWINS2))
				{
					throw new Symbol.Exceptions.InvalidDataTypeException(Symbol.Fusion.Resources.GetString("IncorrectlyFormattedWINS2"));
				}
				if(!IPv4formatCheck(m_sDNS2))
				{
					throw new Symbol.Exceptions.InvalidDataTypeException(Symbol.Fusion.Resources.GetString("Incorrectly formatted DNS2"));
				}
			}
			return true;
		}
		internal bool IPv4formatCheck(string address)
		{
			// An empty string means the field is not set, and it is accepted so optional fields
			// can be left blank.
			if( address == "" )
			{
				return true;
			}
			int buff;
			foreach(string sAddr in address.Split(delimiters))
			{
				// An empty piece such as the one "1..2" gives, letters, or too many digits make
				// int.Parse throw, and the address is then reported as invalid.
				try
				{
					buff = int.Parse(sAddr);
				}
				catch(FormatException)
				{
					return false;
				}
				catch(OverflowException)
				{
					return false;
				}
				// int.Parse accepts a leading sign, so "-1" parses and needs this lower bound to
				// be rejected.
				if( buff < 0 || 255 < buff)
				{
					return false;
				}
			}
			return true;
		}
	}
}
