/*
 * Holds one antenna's settings: transmit and receive power, an enabled flag, and which tag
 * protocols to use, kept as five booleans behind the TagTypesInUse array property. Each settings
 * setter increments versionNumber, which starts at a random value from a shared Random. A holder
 * that saved VersionNumber can therefore see that a setter has run since. Connection state is set
 * internally and raises ConnectionStateChanged only when it actually changes; neither it nor
 * PortNumber touches the version. A separate error counter is incremented and cleared under a lock
 * on the instance.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace TelbeLix
{
    /// <summary>
    /// Antenna Configuration parameters
    /// </summary>
    public class AntennaConfig
    {
        #region EventsDelegates
        /// <summary>
        /// Carries the state both before and after a connection change, so a handler need not read
        /// IsConnected, which still holds the old value while the event runs.
        /// </summary>
        internal class ConnectionStateChangeArgs : EventArgs
        {
            public readonly Boolean oldState_;
            public readonly Boolean newState_;

            public ConnectionStateChangeArgs(Boolean oldState, Boolean newState)
            {
                oldState_ = oldState;
                newState_ = newState;
            }
        }

        internal delegate void ConnectionStateChangedDelegate(Object os, ConnectionStateChangeArgs arg);

        /// <summary>
        /// Raised synchronously from the IsConnected setter, on the thread doing the set, before
        /// the new state is stored.
        /// </summary>
        internal event ConnectionStateChangedDelegate ConnectionStateChanged;
        #endregion
        
        #region Antenna Error Reporting
        private uint errorCount_ = 0;
        /// <summary>
        /// Returns the current error count.
        /// </summary>
        public uint ErrorCount 
        {
            get { return errorCount_; }
        }
        /// <summary>
        /// Increments the error count.
        /// </summary>
        internal uint incrementErrorCount()
        {
            // Increment and clear take the same instance lock, so they cannot interleave, and the
            // returned count is the value this call produced.
            lock (this)
            {
                errorCount_++;
                return errorCount_;
            }
        }
        /// <summary>
        /// Clears the error count.
        /// </summary>
        internal void clearErrorCount()
        {
            lock (this)
            {
                errorCount_ = 0;
            }
        }
        #endregion

        /// <summary>
        /// Compare this against a saved value to learn whether any versioned setter has run since;
        /// the number itself means nothing because it starts random.
        /// </summary>
        public int VersionNumber
        {
            get
            {
                return versionNumber;
            }
        }

        /// <summary>
        /// Defaults to Gen2 only; assigning TagTypesInUse here also bumps the version once.
        /// </summary>
        public AntennaConfig()
        {
            txPower_ = 0xFF;
            rxPower_ = 0xFF;
            TagType[] types = { TelbeLix.TagType.EPCClass1_GEN2 };
            TagTypesInUse = types;
        }

        public AntennaConfig(TagType[] tagTypesInUse, Byte txPower, Byte rxPower)
        {
            txPower_ = txPower;
            rxPower_ = rxPower;
            TagTypesInUse = tagTypesInUse;
        }

         /// <summary>
         /// Marked obsolete as an error, so callers cannot compile against it; antName and
         /// isconnected are not stored.
         /// </summary>
         [Obsolete("use simplified constructor",true)]
        public AntennaConfig(string antName, TagType[] tagTypesInUse, Byte tx, Byte rx, Boolean isconnected)
        {
            txPower_ = tx;
            rxPower_ = rx;
            TagTypesInUse = tagTypesInUse;
        }

        /// <summary>
        /// antName and isconnected are not stored; only isEnabled is kept beyond the powers and tag
        /// types.
        /// </summary>
        [Obsolete("note: Gen2 only!!! and don't use name")]
        public AntennaConfig(string antName, TagType[] tagTypesInUse, Byte txPower, Byte rxPower, Boolean isconnected ,bool isEnabled)
        {
            txPower_ = txPower;
            rxPower_ = rxPower;
            TagTypesInUse = tagTypesInUse;
            isEnabled_=isEnabled;
        }


        /// <summary>
        /// One flag per supported tag type; TagTypesInUse converts between these flags and an
        /// array.
        /// </summary>
        private bool enableClass0;
        private bool enableEPCClass1;
        private bool enableEPClass0_PLUS;
        private bool enableEPCClass1_GEN2 = true;
        private bool enableISO180006B;

        [Obsolete("gen2 only")]
        public TagType[] TagTypesInUse
        {
            get
            {
                // Builds the array in a fixed order (Class0, Class1, Class0_PLUS, Gen2,
                // ISO180006B) whatever order it was set in, so setting {ISO180006B,
                // EPCClass1_GEN2} reads back as {EPCClass1_GEN2, ISO180006B}.
                System.Collections.Generic.List<TagType> returnValue
                    = new System.Collections.Generic.List<TagType>();
                if (enableClass0)
                {
                    returnValue.Add(TagType.EPCClass0);
                }
                if (enableEPCClass1)
                {
                    returnValue.Add(TagType.EPCClass1);
                }
                if (enableEPClass0_PLUS)
                {
                    returnValue.Add(TagType.EPClass0_PLUS);
                }
                if (enableEPCClass1_GEN2)
                {
                    returnValue.Add(TagType.EPCClass1_GEN2);
                }
                if (enableISO180006B)
                {
                    returnValue.Add(TagType.ISO180006B);
                }
                return returnValue.ToArray();
            }
            set
            {
                // Every flag is cleared first, so the new array replaces the old set rather than
                // adding to it; an empty array leaves no type enabled, and a null array throws as
                // the foreach starts.
                enableClass0 = false;
                enableEPCClass1 = false;
                enableEPClass0_PLUS = false;
                enableEPCClass1_GEN2 = false;
                enableISO180006B = false;

                // A duplicate just sets the same flag again, and a value outside the five cases is
                // ignored.
                foreach (TagType type in value)
                {
                    switch(type)
                    {
                        case TagType.EPCClass0:
                            enableClass0 = true;
                            break;
                        case TagType.EPCClass1:
                            enableEPCClass1 = true;
                            break;
                        case TagType.EPClass0_PLUS:
                            enableEPClass0_PLUS = true;
                            break;
                        case TagType.EPCClass1_GEN2:
                            enableEPCClass1_GEN2 = true;
                            break;
                        case TagType.ISO180006B:
                            enableISO180006B = true;
                            break;
                    }
                }
                // Bumped once per assignment, even when the resulting set of types is unchanged.
                versionNumber++;
            }
        }
        [Obsolete("Antenna name is unique for XR series readers")]
        public string AntennaName
        {
            // Derived from the port number, so port 2 gives "Antenna2".
            get
            { return "Antenna"+portNumber_.ToString(); }
        }
        private Byte txPower_;
        public Byte TxPower
        {
            get { return txPower_; }
            set
            {
                txPower_ = value;
                versionNumber++;
            }
        }


        private Byte rxPower_;
        public Byte RxPower
        {
            get { return rxPower_; }
            set
            {
                rxPower_ = value;
                versionNumber++;
            }
        }
        private Boolean isConnected_;

        public Boolean IsConnected
        {
            get { return isConnected_; }
            internal set
            {
                // Only a real change raises the event, and the handler runs before the field is
                // written, so a read of IsConnected inside it sees the old value.
                if (this.isConnected_ != value)
                {
                    if (ConnectionStateChanged != null)
                    {
                        ConnectionStateChanged(this,
                            new ConnectionStateChangeArgs(this.isConnected_, value));
                    }
                    this.isConnected_ = value;
                }
            }
        }

        private bool isEnabled_ = true;
        public Boolean IsEnabled
        {
            get { return isEnabled_; }
            set
            {
                isEnabled_ = value;
                // Unlike IsConnected, a change here counts as a configuration change and bumps the
                // version.
                versionNumber++;
            }
        }

        [Obsolete("Use position in array as indicator of port number")]
        private Int32 portNumber_;
        [Obsolete("Port number shall be determined by location in array")]
        public Int32 PortNumber
        {
            get { return portNumber_; }
            // Settable only from inside the assembly, and setting it does not bump the version.
            internal set { portNumber_ = value; }
        }

        private static System.Random randomNumberGenerator = new System.Random();
        /// <summary>
        /// Seeded per instance from the shared static Random, so separate instances are unlikely to
        /// start with equal versions.
        /// </summary>
        private Int32 versionNumber = randomNumberGenerator.Next();
    }
}
