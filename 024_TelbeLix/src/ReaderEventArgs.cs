using System;

namespace TelbeLix
{
    /// <summary>
    /// Raised by the reader for an indivial reader events.
    /// </summary>
    public class ReaderEventArgs : EventArgs
    {
        /// <summary>
        /// Starts as string.Empty, but the constructor stores whatever is passed, including null.
        /// </summary>
        string m_ReaderName = string.Empty;

        /// <summary>
        /// Constructor for ReaderEventArgs
        /// </summary>
        /// <param name="readerName"></param>
        public ReaderEventArgs(string readerName)
        {
            this.m_ReaderName = readerName;
        }

        /// <summary>
        /// Gets the Reader name
        /// </summary>
        public string ReaderName
        {
            get
            {
                return this.m_ReaderName;
            }
        }
    }

    /// <summary>
    /// Represents the RFID tag event
    /// </summary>
    public class TagEventArgs : ReaderEventArgs
    {
        /// <summary>
        /// The caller's array is held by reference, so later changes to it show through Tags.
        /// </summary>
        IRFIDTag[] m_Tags; //array of tags read

        /// <summary>
        /// Constructor for TagEventArgs
        /// </summary>
        /// <param name="readerName">Reader Name</param>
        /// <param name="tags">Tag infromation</param>
        public TagEventArgs(string readerName, IRFIDTag[] tags)
            : base(readerName)
        {
            this.m_Tags = tags;
        }

        /// <summary>
        /// Get the Tag information
        /// </summary>
        public IRFIDTag[] Tags
        {
            get
            {
                return this.m_Tags;
            }
        }
    }

    /// <summary>
    /// Represents the GPI event
    /// </summary>
    public class GPIStatusEventArgs : ReaderEventArgs
    {
        /// <summary>
        /// Kept by reference, not copied. Each element is one input pin's state, in the order the
        /// caller supplied.
        /// </summary>
        private bool[] inputPins;

        /// <summary>
        /// Constructor for GPIStatusEventArgs
        /// </summary>
        /// <param name="readerName">Reader Name</param>
        /// <param name="inputPins">Input pins</param>
        public GPIStatusEventArgs(string readerName, bool[] inputPins)
            : base(readerName)
        {
            this.inputPins = inputPins;
        }

        /// <summary>
        /// Get the Input Pin status information
        /// </summary>
        public bool[] InputStatus
        {
            get
            {
                return this.inputPins;
            }
        }
    }

    /// <summary>
    /// Represents the Management events
    /// </summary>
    public class ManagementEventArgs : ReaderEventArgs
    {
        private ReaderStatus readerStatus;
        private DateTime timeStamp;
        /// <summary>
        /// Held by reference like the other event arrays.
        /// </summary>
        AntennaConfig[] antennae;

        /// <summary>
        /// Constructor for ManagementEventArgs
        /// </summary>
        /// <param name="readerName">Reader Name</param>
        /// <param name="readerStatus">Reader Status</param>
        /// <param name="antennae">Antenna status</param>
        public ManagementEventArgs(string readerName, ReaderStatus readerStatus, AntennaConfig[] antennae)
            : base(readerName)
        {
            this.readerStatus = readerStatus;
            // Stamped in local time when the event object is created, not when the reader produced
            // the status.
            this.timeStamp = DateTime.Now;
            this.antennae = antennae;
        }

        /// <summary>
        /// Get the Management Status information
        /// </summary>
        public ReaderStatus ReaderStatus
        {
            get
            {
                return this.readerStatus;
            }
        }

        /// <summary>
        /// Gets the antenna status
        /// </summary>
        public AntennaConfig[] AntennaStatus
        {
            get
            {
                return antennae;
            }
        }
    }

    /// <summary>
    /// Repesents the Presense event
    /// </summary>
    public class ProximityEventArgs : ReaderEventArgs
    {
        // proximity at the sensor
        private ushort proximity;

        /// <summary>
        /// Constructor for ProximityEventArgs
        /// </summary>
        /// <param name="readerName">Reader Name</param>
        /// <param name="proximity">Proximity Value</param>
        public ProximityEventArgs(string readerName, ushort proximity)
            : base(readerName)
        {
            // Raw sensor value, passed through unscaled.
            this.proximity = proximity;
        }

        /// <summary>
        /// Gets the proximity of the object.
        /// </summary>
        public ushort Proximity
        {
            get
            {
                return this.proximity;
            }
        }
    }

    /// <summary>
    /// Represents the Motion event
    /// </summary>
    public class MotionEventArgs : ReaderEventArgs
    {
        // motion at the sensor
        private ushort xMotion;
        private ushort yMotion;
        private ushort zMotion;

        /// <summary>
        /// Constructor for MotionEventArgs
        /// </summary>
        /// <param name="readerName">Reader Name</param>
        /// <param name="xMotion">X axis Motion</param>
        /// <param name="yMotion">Y axis Motion</param>
        /// <param name="zMotion">Z axis Motion</param>
        public MotionEventArgs(string readerName, ushort xMotion, ushort yMotion, ushort zMotion)
            : base(readerName)
        {
            // Each axis is stored as the raw unsigned value received.
            this.xMotion = xMotion;
            this.yMotion = yMotion;
            this.zMotion = zMotion;

        }

        /// <summary>
        /// Gets the X axis motion.
        /// </summary>
        public ushort XMotion
        {
            get
            {
                return this.xMotion;
            }
        }

        /// <summary>
        /// Gets the Y axis motion.
        /// </summary>
        public ushort YMotion
        {
            get
            {
                return this.yMotion;
            }
        }

        /// <summary>
        /// Gets the Z axis motion.
        /// </summary>
        public ushort ZMotion
        {
            get
            {
                return this.zMotion;
            }
        }
    }

    /// <summary>
    /// Represents the Trigger event
    /// </summary>
    public class TriggerEventArgs : ReaderEventArgs
    {
        private TriggerState triggerState;

        /// <summary>
        /// Constructor for TriggerEventArgs
        /// </summary>
        /// <param name="readerName">Reader Name</param>
        /// <param name="triggerState">Trigger State</param>
        public TriggerEventArgs(string readerName, TriggerState triggerState)
            : base(readerName)
        {
            // Stores whatever state the caller passes.
            this.triggerState = triggerState;
        }

        /// <summary>
        /// Gets the state of the trigger.
        /// </summary>
        public TriggerState TriggerState
        {
            get
            {
                return this.triggerState;
            }
        }
    }

    /// <summary>
    /// Represents the RFID status monitor event
    /// </summary>
    public class RFIDStatusMonitorEventArgs : ReaderEventArgs
    {
        private bool enableRFID;

        /// <summary>
        /// Constructor for RFIDStatusMonitorEventArgs
        /// </summary>
        /// <param name="readerName">Reader Name</param>
        /// <param name="enableRFID">To enable the RF or not</param>
        public RFIDStatusMonitorEventArgs(string readerName, bool enableRFID)
            : base(readerName)
        {
            // Tells the handler whether RF should be on; this class does not act on it.
            this.enableRFID = enableRFID;
        }

        /// <summary>
        /// Gets whether the RF is to be enabled.
        /// </summary>
        public bool EnableRFID
        {
            get
            {
                return this.enableRFID;
            }
        }
    }
}
