using System;

namespace TelbeLix
{
    /// <summary>
    /// Defines the data for the ReaderEvent event
    /// </summary>
    public class ReaderEventArgs : EventArgs
    {
        /// <summary>
        /// Stored as given. No constructor in this file rejects a null reader.
        /// </summary>
        private IRFIDReader reader_;
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="reader">The reader on which the event occured</param>
        public ReaderEventArgs(IRFIDReader reader)
        {
            // Every derived args class passes its reader through here.
            this.reader_ = reader;
        }
        /// <summary>
        /// The reader on which the event occured
        /// </summary>
        public IRFIDReader Reader
        {
            get { return reader_; }
        } 
    }

    /// <summary>
    /// Defines the data for the TagEvent
    /// </summary>
    public class TagEventArgs : ReaderEventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="reader">The reader on which the event occured</param>
        public TagEventArgs(IRFIDReader reader)
            : base(reader)
        {
        }
    }

    /// <summary>
    /// Defines the data for the GPI Status event
    /// </summary>
    public class GPIStatusEventArgs : ReaderEventArgs
    {
        /// <summary>
        /// Holds the caller's array itself, so later changes to that array show through
        /// InputStatus.
        /// </summary>
        private bool[] inputPins;
        /// <summary>
        /// Initializes a new instance of TelbeLix.GPIStatusEventArgs class
        /// </summary>
        /// <param name="reader">The reader on which the event occured</param>
        /// <param name="inputPins">input pins status. An element in the array is 'true' if the corrosponding input pin input goes high.</param>
        public GPIStatusEventArgs(IRFIDReader reader, bool[] inputPins)
            : base(reader)
        {
            // No length or null check. The index-to-pin mapping is whatever the caller built.
            this.inputPins = inputPins;
        }

        /// <summary>
        /// input pins status.
        /// An element in the array is 'true' if the corrosponding input pin input goes high.
        /// </summary>
        public bool[] InputStatus { get { return inputPins; } }
    }

    /// <summary>
    /// Defines the data for reader Management events
    /// </summary>
    public class ManagementEventArgs : ReaderEventArgs
    {
        private ReaderStatus readerStatus;
        /// <summary>
        /// Taken when the args object is built, not when the reader raised the event.
        /// </summary>
        private DateTime timeStamp;
        private AntennaConfig[] antennae;
        /// <summary>
        /// Initializes a new instance of the TelbeLix.ManagementEventArgs class
        /// </summary>
        /// <param name="reader">The reader on which the event occured</param>
        /// <param name="readerStatus">reader status</param>
        /// <param name="antennas">Reference to array of antenna configurations</param>
        public ManagementEventArgs(IRFIDReader reader, ReaderStatus readerStatus, AntennaConfig[] antennas)
            : base(reader)
        {
            this.readerStatus = readerStatus;
            // DateTime.Now gives local time, so values shift with the machine's time zone and
            // clock changes.
            this.timeStamp = DateTime.Now;
            // The antenna array is kept by reference, like the GPI input array.
            this.antennae = antennas;
        }

        /// <summary>
        /// reader status
        /// </summary>
        public ReaderStatus ReaderStatus { get { return this.readerStatus; } }

        /// <summary>
        /// Reference to array of antenna configurations
        /// </summary>
        public AntennaConfig[] AntennaStatus { get { return this.antennae; } }
    }

    /// <summary>
    /// Defines the data for the ProximityEvent event
    /// </summary>
    public class ProximityEventArgs : ReaderEventArgs
    {
        /// <summary>
        /// A raw sensor reading with no scaling or units applied.
        /// </summary>
        ushort proximity;
        /// <summary>
        /// Initializes a new instance of the TelbeLix.ProximityEventArgs class
        /// </summary>
        /// <param name="reader">The reader on which the event occured</param>
        /// <param name="proximity"> measures the reflectivity of the infrared light sources</param>
        public ProximityEventArgs(IRFIDReader reader, ushort proximity)
            : base(reader)
        {
            // Passed through unchanged from the embedded sensor event.
            this.proximity = proximity;
        }
        /// <summary>
        /// Measures the reflectivity of the infrared light sources on the external device
        /// </summary>
        public ushort Proximity { get { return this.proximity; } }
    }

    /// <summary>
    /// Defines the data for the MotionEvent 
    /// </summary>
    public class MotionEventArgs : ReaderEventArgs
    {
        /// <summary>
        /// All three are raw unsigned values, stored exactly as the sensor reported them.
        /// </summary>
        ushort xMotion;
        ushort yMotion;
        ushort zMotion;
        /// <summary>
        /// Initializes a new instance of the TelbeLix.MotionEventArgs class
        /// </summary>
        /// <param name="reader">The reader on which the event occured</param>
        /// <param name="xMotion"> raw value of the difference between successive samples of the external device acceleration in the X dimension</param> 
        /// <param name="yMotion"> raw value of the difference between successive samples of the external device acceleration in the Y dimension </param>
        /// <param name="zMotion"> raw value of the difference between successive samples of the external device acceleration in the Z dimension </param>
        public MotionEventArgs(IRFIDReader reader, ushort xMotion, ushort yMotion, ushort zMotion) :
            base(reader)
        {
            // No combining or filtering happens here. Each axis is stored independently.
            this.xMotion = xMotion;
            this.yMotion = yMotion;
            this.zMotion = zMotion;
        }
        /// <summary>
        /// Raw value of the difference between successive samples of the external device acceleration in the X dimension
        /// </summary>
        public ushort XMotion { get { return this.xMotion; } }
        /// <summary>
        /// Raw value of the difference between successive samples of the external device acceleration in the Y dimension 
        /// </summary>
        public ushort YMotion { get { return this.yMotion; } }
        /// <summary>
        /// Raw value of the difference between successive samples of the external device acceleration in the Z dimension 
        /// </summary>
        public ushort ZMotion { get { return this.zMotion; } }
}

    /// <summary>
    /// Defines the data for the protocol-level trigger press events
    /// </summary>
    [Obsolete("Don't use this class - shared resource instead")]
    public class TriggerEventArgs : ReaderEventArgs
    {
        TriggerState triggerState;

        /// <summary>
        /// Initializes a new instance of the TelbeLix.TriggerEventArgs class
        /// </summary>
        /// <param name="reader">The reader on which the event occurs</param>
        /// <param name="triggerState">trigger status <seealso cref="TelbeLix.TriggerState"/></param>
        public TriggerEventArgs(IRFIDReader reader, TriggerState triggerState):base(reader)
            {
             // The trigger state is stored as given.
             this.triggerState = triggerState;
            }

        /// <summary>
        /// Gets the trigger state.
        /// </summary>
        public TriggerState TriggerState
        {
            get { return this.triggerState; }
        }
    }

    /// <summary>
    /// Defines the data for the RFIDStatusMonitor event
    /// </summary>
    public class RFIDStatusMonitorEventArgs : ReaderEventArgs
    {
        private bool enableRFID;
        /// <summary>
        /// Initializes a new instance of the TelbeLix.RFIDStatusMonitorEventArgs class
        /// </summary>
        /// <param name="reader"> The reader on which the event occured</param>
        /// <param name="enableRFID"> 'true' when the RFID radio is automatically enabled by the Status Monitor Service, 
        ///    'false' when it is disabled</param>
        public RFIDStatusMonitorEventArgs(IRFIDReader reader, bool enableRFID) :
            base(reader)
        {
            // True means the radio was enabled, false means it was disabled.
            this.enableRFID = enableRFID;
        }
        /// <summary>
        /// Informs wether the RFID radio is automatically enabled or disabled. 
        /// </summary>
        public bool EnableRFID { get { return this.enableRFID; } }
    }
}
