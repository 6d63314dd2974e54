using System;

namespace TelbeLix
{
    /// <summary>
    /// A value type, so assigning or passing it copies the scalar fields, but the tag type array is
    /// shared by reference between copies. The parameterless default leaves the array null,
    /// bypassing the constructor check.
    /// </summary>
    public struct AntennaConfig
    {

        //Private members
        private int portNumber;
        private string antennaName;
        private TagType[] tagTypesInUse;
        private UInt32 txPower;
        private UInt32 rxPower;
        private bool isConnected;
        private bool isEnabled;


        /// <summary>
        /// This constructor is used for to initialize an AntennaConfig structure.
        /// </summary>
        /// <param name="antName">Antenna Name</param>
        /// <param name="tagTypesInUse">Tag types in use</param>
        /// <param name="tx">Tx Power</param>
        /// <param name="rx">Rx Power</param>
        /// <param name="isconnected">Whether the Antenna Peripheral is physically attached</param>
        public AntennaConfig(string antName, TagType[] tagTypesInUse, uint tx, uint rx, bool isconnected)
        {
            //check if tag types are null, if so throw an exception to the user
            if (tagTypesInUse == null || tagTypesInUse.Length == 0)
            {
                // A config with no tag types is rejected here, so a constructed instance always
                // holds at least one.
                throw new ReaderException("Select atleast one tag type");
            }

            antennaName = antName;
            txPower = tx;
            rxPower = rx;
            isConnected = isconnected;
            isEnabled = true;
            this.tagTypesInUse = tagTypesInUse;
            // The port always starts at zero; it is only changed later through SetPortNumber or
            // SetPortNo.
            portNumber = 0;
        }

        /// <summary>
        /// This constructor is used for to initialize an AntennaConfig structure.
        /// </summary>
        /// <param name="antName">Antenna Name</param>
        /// <param name="tagTypesInUse">Tag types in use</param>
        /// <param name="tx">Tx Power</param>
        /// <param name="rx">Rx Power</param>
        /// <param name="isconnected">Whether the Antenna Peripheral is physically attached</param>
        /// <param name="isEnabled">Whether the antenna is enabled or disabled</param>
        public AntennaConfig(string antName, TagType[] tagTypesInUse, uint tx, uint rx, bool isconnected, bool isEnabled)
        {
            //check if tag types are null, if so throw an exception to the user
            if (tagTypesInUse == null || tagTypesInUse.Length == 0)
            {
                throw new ReaderException("Select atleast one tag type");
            }

            antennaName = antName;
            txPower = tx;
            rxPower = rx;
            isConnected = isconnected;
            // Unlike the shorter overload, which always enables the antenna, this one takes the
            // enabled state from the caller.
            this.isEnabled = isEnabled;
            this.tagTypesInUse = tagTypesInUse;
            portNumber = 0;
        }

        internal void SetTagTypesInUse(TagType[] tagTypesInUse)
        {
            // The catch rethrows any failure, including the empty-array check, as a single "Unable
            // to Set Tagtype" exception, so callers never see the more specific message.
            try 
            { 
                if (tagTypesInUse == null || tagTypesInUse.Length == 0)
                {
                    throw new ReaderException("Select atleast one tag type.");
                }
                this.tagTypesInUse = tagTypesInUse; 
            }
            catch { 
                throw new ReaderException("Unable to Set Tagtype");
            }
        }

		internal void SetPortNumber(int portNo)
		{
			portNumber = portNo;
		}

        #region Getters and Setters

        /// <summary>
        /// Write-only. Only the exact names "Antenna1" to "Antenna4" map to ports 0 to 3; any other
        /// string, including a different case, leaves the port unchanged without error.
        /// </summary>
        public string SetPortNo
        {
            set
            {               
                switch (value)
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
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Get property for AntennaName
        /// </summary>
        public string AntennaName
        {
            get { return antennaName; }
        }

        /// <summary>
        /// Get/Set property for TagTypesInUse
        /// </summary>
        public TagType[] TagTypesInUse
        {
            get { return tagTypesInUse; }
            // This setter skips the null and empty check enforced by the constructors and
            // SetTagTypesInUse.
            set { tagTypesInUse = value; }
        }

        /// <summary>
        /// Get/Set property for TxPower
        /// </summary>
        public UInt32 TxPower
        {
            get { return txPower; }
            set { txPower = value; }
        }

        /// <summary>
        /// Get/Set property for RxPower
        /// </summary>
        public UInt32 RxPower
        {
            get { return rxPower; }
            set { rxPower = value; }
        }

        /// <summary>
        /// This property indicates whether the antenna peripheral is attached.
        /// </summary>
        public bool IsConnected
        {
            get { return isConnected; }
        }

        /// <summary>
        /// This property indicates whether the antenna is enabled.
        /// </summary>
        public bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        /// <summary>
        /// This property indicates the antenna port number.
        /// </summary>
        public int PortNumber
        {
            get { return portNumber; }
        }

        #endregion
    }
}
