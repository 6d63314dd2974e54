namespace TelbeLix
{
	/// <summary>
	/// Configuration of an antenna.
	/// </summary>
	public struct AntennaConfig
	{
		/// <summary>
		/// antenna port number
		/// </summary>
		private int portNumber;
		/// <summary>
		/// antenna name
		/// </summary>
		private string antennaName;
		
		/// <summary>
		/// tag types that it can receive
		/// </summary>
		private TagType[] tagTypesInUse;
		
		/// <summary>
		/// transmit power
		/// </summary>
		private uint txPower;
		
		/// <summary>
		/// receive power
		/// </summary>
		private uint rxPower;
		
		/// <summary>
		/// is this antenna connected?
		/// </summary>
		private bool isConnected;

		/// <summary>
		/// is this antenna enabled for doing inventory operation
		/// </summary>
		private bool isEnabled;
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="antName">antenna name</param>
		/// <param name="tagTypesInUse">tag types that can be received by the antenna</param>
		/// <param name="tx">transmit power</param>
		/// <param name="rx">receive power</param>
		/// <param name="isconnected">is this antenna connected</param>
		public AntennaConfig(string antName, TagType[] tagTypesInUse, uint tx, uint rx,
			bool isconnected)
		{
			// At least one tag type is required; a null or empty array throws before any field is
			// set.
			if(tagTypesInUse == null || tagTypesInUse.Length == 0)
				throw new ReaderException("Select atleast one tag type");
			this.antennaName = antName;
			this.txPower = tx;
			this.rxPower = rx;
			this.isConnected = isconnected;
			// This overload always starts the antenna enabled.
			isEnabled = true;
			this.tagTypesInUse = tagTypesInUse;
			// Port starts at 0, the same value the name "Antenna1" maps to.
			this.portNumber =0;
		}

		public AntennaConfig(string antName, TagType[] tagTypesInUse, uint tx, uint rx,
			bool isconnected, bool isEnabled)
		{
			if(tagTypesInUse == null || tagTypesInUse.Length == 0)
				throw new ReaderException("Select atleast one tag type");
			this.antennaName = antName;
			this.txPower = tx;
			this.rxPower = rx;
			this.isConnected = isconnected;
			this.isEnabled = isEnabled;
			this.tagTypesInUse = tagTypesInUse;
			this.portNumber =0;
		}
		/// <summary>
		/// sets the tag types that this antenna can receive
		/// </summary>
		/// <param name="tagTypesInUse">tag types that it can receive</param>
		internal void SetTagTypesInUse(TagType[] tagTypesInUse)
		{
			try
			{
				// The ReaderException thrown here is caught below and replaced by the generic one,
				// so callers only see "Unable to Set Tagtype".
				if(tagTypesInUse == null || tagTypesInUse.Length == 0)
					throw new ReaderException("Select atleast one tag type.");
				this.tagTypesInUse = tagTypesInUse;
			}
			catch
			{
				throw new ReaderException("Unable to Set Tagtype");
			}
			
		}

		internal void SetPortNumber(int portNo)
		{
			portNumber = portNo;
		}

		/// <summary>
		/// Maps "Antenna1" to "Antenna8" onto ports 0 to 7; any other name, including null, leaves
		/// the port unchanged.
		/// </summary>
		public string SetPortNo
		{
			set
			{
				string port = value;
				switch (port)
				{
					case "Antenna1":
						portNumber = 0;
						break;
					case "Antenna2":
						portNumber = 1;
						break;
					case "Antenna3":
						portNumber = 2;
						break;
					case "Antenna4":
						portNumber = 3;
						break;
					case "Antenna5":
						portNumber = 4;
						break;
					case "Antenna6":
						portNumber = 5;
						break;
					case "Antenna7":
						portNumber = 6;
						break;
					case "Antenna8":
						portNumber = 7;
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// antenna name
		/// </summary>
		public string AntennaName
		{
			get{return antennaName;}
		}
		
		/// <summary>
		/// what are the tag types that this antenna can receive
		/// </summary>
		public TagType[] TagTypesInUse
		{
			get {return tagTypesInUse;}
			// Unlike the constructors and SetTagTypesInUse, this setter accepts null or an empty
			// array.
			set{ tagTypesInUse = value;}
		}

		/// <summary>
		/// TX power of antenae
		/// </summary>
		public uint TxPower
		{
			get { return txPower; }
			set { txPower = value; }
		}

		/// <summary>
		/// RX power of antenna
		/// </summary>
		public uint RxPower
		{
			get { return rxPower; }
			set { rxPower = value; }
		}

		/// <summary>
		/// is this antenna connected?
		/// </summary>
		public bool IsConnected
		{
			get { return isConnected; }
		}

		/// <summary>
		/// is this antenna enabled for doing inventory operation or any other operation
		/// </summary>
		public bool IsEnabled
		{
			get { return isEnabled; }
			set { isEnabled = value; }
		}

		public int PortNumber
		{
			get { return portNumber; }
		}

	}
}
