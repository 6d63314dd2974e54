/*
 * Defines parameter sets for Gen2 tag operations. A base class holds the select flag, session,
 * target, starting Q and the RSSI and phase switches, and derived classes add the fields for the
 * kill, block permalock, read, write and lock commands. The base class keeps a versionNumber that
 * starts at a random value and is incremented by each of its property setters and by KillPassword
 * in the derived kill set. Derived sets are mostly built from an existing Gen2Parameters through
 * the copy constructor, and their public fields are plain and not versioned.
 * Gen2SelectRecordParameters and IOPinStatus are separate holders.
 */
using System;
using TelbeLix;

namespace TelbeLix
{

    // Gen2Parameters - this is the most basic set.  This is the same parameter set
    // as found in the 900.
    public class Gen2Parameters
    {
        /// <summary>
        /// Meaningful only relative to an earlier read of the same object, since the starting value
        /// is random.
        /// </summary>
        internal Int32 VersionNumber
        {
            get
            {
                return versionNumber;
            }
        }


        // Select Flag
        private Gen2.InventorySelectFlag sel;
        public Gen2.InventorySelectFlag SelectFlag
        {
            get
            {
                return sel;
            }
            set
            {
                // Each setter in this class bumps the version even when the new value equals the
                // old one.
                sel = value;
                versionNumber++;
            }
        }
        // Session
        private Gen2.SessionFlag session;
        public Gen2.SessionFlag SessionFlag
        {
            get
            {
                return session;
            }
            set
            {
                session = value;
                versionNumber++;
            }
        }
        // Target flag
        private Gen2.TargetFlag target;
        public Gen2.TargetFlag TargetFlag
        {
            get
            {
                return target;
            }
            set
            {
                target = value;
                versionNumber++;
            }
        }
        //  Q-Value for initial Inventory 
        private byte startingQ;
        public byte StartingQ
        {
            get { return startingQ; }
            set
            {
                startingQ = value;
                versionNumber++;
            }
        }

        private Boolean RSSIEnabled_;
        /// <summary>
        /// Experimental.   Whether or not RSSI is enabled.
        /// </summary>
        public Boolean RSSIEnabled
        {
            get { return RSSIEnabled_; }
            set
            {
                RSSIEnabled_ = value;
                versionNumber++;
            }
        }
        private Boolean phaseEnabled_;
        /// <summary>
        /// Experimental.   Whether or not phase is enabled.
        /// </summary>
        internal Boolean PhaseEnabled
        {
            get { return phaseEnabled_; }
            set
            {
                phaseEnabled_ = value;
                versionNumber++;
            }
        }

        #region Constructors
        static private System.Random randomNumberGenerator = new System.Random();
        /// <summary>
        /// Protected so that derived sets such as Gen2ParmKill can bump it from their own setters.
        /// </summary>
        protected Int32 versionNumber = randomNumberGenerator.Next();
        // Constructors.
        public Gen2Parameters()
        {
            // Defaults are ignore SL, session S0, target A and starting Q 4, with RSSI and phase
            // left off.
            sel = Gen2.InventorySelectFlag.Ignore_SL;
            session = Gen2.SessionFlag.S0;
            target = Gen2.TargetFlag.Bit_A;
            startingQ = 4;
        }

        /// <summary>
        /// Copies the six settings but not versionNumber, so the copy starts from its own random
        /// version.
        /// </summary>
        public Gen2Parameters(Gen2Parameters rhs)
        {
            sel = rhs.sel;
            session = rhs.session;
            target = rhs.target;
            startingQ = rhs.startingQ;
            RSSIEnabled_ = rhs.RSSIEnabled_;
            phaseEnabled_ = rhs.phaseEnabled_;
        }

        public Gen2Parameters(Gen2.InventorySelectFlag sel, Gen2.SessionFlag session, Gen2.TargetFlag target, byte startingQ)
        {
            // SelectFlag is assigned through its property and bumps the version once; the other
            // three are written straight to the fields.
            SelectFlag = sel;
            this.session = session;
            this.target = target;
            this.startingQ = startingQ;
        }

        public Gen2Parameters(Gen2.InventorySelectFlag sel, Gen2.SessionFlag session, Gen2.TargetFlag target, byte startingQ, Boolean RSSIEnabled, Boolean PhaseEnabled)
        {
            // As in the four-argument form, only the select flag assignment increments the
            // version.
            SelectFlag = sel;
            this.session = session;
            this.target = target;
            this.startingQ = startingQ;
            RSSIEnabled_ = RSSIEnabled;
            phaseEnabled_ = PhaseEnabled;
        }
        #endregion
    }
    /// <summary>
    /// Gen2 Parameter set for the Gen2 Kill command.
    /// </summary>
    public class Gen2ParmKill : Gen2Parameters
    {
        private UInt32 killPswd;

        public UInt32 KillPassword
        {
            get { return killPswd; }
            set
            {
                killPswd = value;
                versionNumber++;
            }
        }

        #region Constructors

        [Obsolete("Used the one that accepts Gen2Parameters as a complete structure")]
        public Gen2ParmKill(Gen2.InventorySelectFlag sel, Gen2.SessionFlag session, Gen2.TargetFlag target, byte startingQ, UInt32 killPswd)
            : base(sel, session, target, startingQ)
        {
            this.killPswd = killPswd;
        }

        /// <summary>
        /// Takes the shared settings by copy and adds only the password.
        /// </summary>
        public Gen2ParmKill(Gen2Parameters parameters, UInt32 killPswd)
            : base(parameters)
        {
            this.killPswd = killPswd;
        }

        [Obsolete("Don't use default constructors")]
        public Gen2ParmKill()
            : base((Gen2.InventorySelectFlag)0, (Gen2.SessionFlag)0, (Gen2.TargetFlag)0, 3, false, false)
        {
            // All-ones password; the base call passes zero for each enum and a Q of 3.
            killPswd = 0xffffffff;
        }
        #endregion
    }

    /// <summary>
    /// Adds the Block Permalock fields to a copied set of Gen2 settings; these fields are public,
    /// and changing them does not bump the version.
    /// </summary>
    public class Gen2BlockPermalockParameters : Gen2Parameters
    {
        // Access properties
        public UInt32 accessPassword_;
        /// <summary>
        /// Neither constructor sets options_ or RFU_, so they stay 0 unless assigned directly.
        /// </summary>
        public byte options_;
        public byte RFU_;
        public byte lockIt_;
        public Gen2.MemoryBank memoryBank_;
        public UInt16 blockPointer_;
        public byte blockRange_;
        public byte[] mask_;


        public Gen2BlockPermalockParameters(Gen2Parameters parameters, UInt32 accessPassword,
            Boolean lockIt, Gen2.MemoryBank memoryBank, UInt16 blockPointer, byte blockRange, byte[] mask)
            : base(parameters)
        {
            accessPassword_ = accessPassword;
            // The boolean is stored as a byte: 1 for true, 0 for false.
            lockIt_ = lockIt ? (byte)1 : (byte)0;
            memoryBank_ = memoryBank;
            blockPointer_ = blockPointer;
            blockRange_ = blockRange;
            // Cloned so that later edits to the caller's array do not reach this object; a null
            // mask throws here.
            mask_ = (byte[])mask.Clone();
        }

        [Obsolete("Use the constructor that takes a Gen2Parameters")]
        public Gen2BlockPermalockParameters(Gen2.InventorySelectFlag sel, Gen2.SessionFlag session, Gen2.TargetFlag target, byte startingQ,
            UInt32 accessPassword, Boolean lockIt, Gen2.MemoryBank memoryBank,
            UInt16 blockPointer, byte blockRange, byte[] mask)
            : base(sel, session, target, startingQ)
        {
            accessPassword_ = accessPassword;
            lockIt_ = lockIt ? (byte)1 : (byte)0;
            memoryBank_ = memoryBank;
            blockPointer_ = blockPointer;
            blockRange_ = blockRange;
            mask_ = (byte[])mask.Clone();
        }
    }
    /// <summary>
    /// Gen2 Parameter set for the Gen2 Read command.
    /// </summary>
    public class Gen2ParmRead : Gen2Parameters
    {
        /// <summary>
        /// Plain public fields; assigning them leaves the version unchanged.
        /// </summary>
        public uint accPswd;
        public Gen2.MemoryBank memBank;
        public ushort wordPtr;
        public byte wordCnt;

        [Obsolete("use the constructor that takes a Gen2Parameters")]
        public Gen2ParmRead(Gen2.InventorySelectFlag sel, Gen2.SessionFlag session, Gen2.TargetFlag target, byte startingQ,
            uint accpswd, Gen2.MemoryBank membank, ushort wordptr, byte wordcnt)
            : base(sel, session, target, startingQ)
        {
            accPswd = accpswd;
            memBank = membank;
            wordPtr = wordptr;
            wordCnt = wordcnt;
        }

        public Gen2ParmRead(Gen2Parameters gen2Parameters,
            System.UInt32 accpswd, Gen2.MemoryBank membank, System.UInt16 wordptr, System.Byte wordcnt)
            : base(gen2Parameters)
        {
            accPswd = accpswd;
            memBank = membank;
            wordPtr = wordptr;
            wordCnt = wordcnt;
        }


        [Obsolete("Default constructors are dangerous - use the full constructors")]
        public Gen2ParmRead()
            : base((Gen2.InventorySelectFlag)0, (Gen2.SessionFlag)0, (Gen2.TargetFlag)0, 3, false, false)
        {
            // Read defaults are no access password, the EPC bank, word pointer 2 and count 6, on
            // zeroed enum settings with Q 3.
            accPswd = 0;
            memBank = Gen2.MemoryBank.EPC;
            wordPtr = 2;
            wordCnt = 6;
        }

    }

    /// <summary>
    /// Gen2 Parameter set for the Gen2 Write command.
    /// </summary>
    public class Gen2ParmWrite : Gen2ParmRead
    {
        /// <summary>
        /// Access password, bank, pointer and count come from Gen2ParmRead; these fields add the
        /// write option, the lock option and the data to write.
        /// </summary>
        public Gen2ParmWriteOpts wrtOpts;
        public Gen2ParmWriteLockOpts lockOpt;
        public byte[] newData;

        [Obsolete("Use the constructor that takes a Gen2Param")]
        public Gen2ParmWrite(Gen2.InventorySelectFlag sel, Gen2.SessionFlag session, Gen2.TargetFlag target, byte startingQ,
            uint accpswd, Gen2.MemoryBank membank, ushort wordptr, byte wordcnt, Gen2ParmWriteOpts wrtopts, Gen2ParmWriteLockOpts lockopt, byte[] newdata)
            : base(sel, session, target, startingQ, accpswd, membank, wordptr, wordcnt)
        {
            wrtOpts = wrtopts;
            lockOpt = lockopt;
            // This form keeps the caller's array itself, while the constructor taking a
            // Gen2Parameters clones it.
            newData = newdata;
        }
        [Obsolete("Dangerous, default constructors shouldn't be used for this")]
        public Gen2ParmWrite()
            : base((Gen2.InventorySelectFlag)0, (Gen2.SessionFlag)0, (Gen2.TargetFlag)0, 3, (uint)0, Gen2.MemoryBank.EPC, 2, 6)
        {
            wrtOpts = Gen2ParmWriteOpts.NORMAL_WRITE;
            lockOpt = Gen2ParmWriteLockOpts.DONT_LOCK;
            // Defaults to a normal write with no lock and no data.
            newData = null;
        }

        public Gen2ParmWrite(Gen2Parameters gen2Parameters,
            System.UInt32 accpswd, Gen2.MemoryBank membank, System.UInt16 wordptr, System.Byte wordcnt,
            Gen2ParmWriteOpts wrtopts, Gen2ParmWriteLockOpts lockopt, byte[] newdata)
            : base(gen2Parameters, accpswd, membank, wordptr, wordcnt)
        {
            wrtOpts = wrtopts;
            lockOpt = lockopt;
            // Cloned so the caller may reuse its buffer; a null newdata throws here.
            newData = (byte[])newdata.Clone();

        }
    }


    /// <summary>Parameter set for the Gen2 Select Record concept.
    /// </summary>
    public class Gen2SelectRecordParameters
    {
        // bitItems
        protected Gen2.SelectTarget target_;
        protected Gen2.SelectAction action_;

        /// <summary>
        /// These initial values apply when the parameterless constructor is used: the EPC bank, bit
        /// pointer 32 and a zeroed 32-byte mask.
        /// </summary>
        protected Gen2.MemoryBank memoryBank_ = Gen2.MemoryBank.EPC;
        protected UInt16 bitPointer_ = 32;
        protected byte bitLength_;
        /// <summary>
        /// Fixed at 32 bytes. Mask and the constructor copy into it rather than replace it, so a
        /// source longer than 32 bytes throws, and a shorter one leaves the remaining bytes as they
        /// were.
        /// </summary>
        protected byte[] mask_ = new byte[32];
        protected byte truncate_;
        protected Boolean selRecDefault_;
        #region Properties
        /// <summary>
        /// Select Target 
        /// </summary>
        public Gen2.SelectTarget Target
        {
            get { return target_; }
            set { target_ = value; }
        }
        /// <summary>
        /// Select Action
        /// </summary>
        public Gen2.SelectAction Action
        {
            get { return action_; }
            set { action_ = value; }
        }
        /// <summary>
        /// The memory bank to be used when finding the "selected" Gen2 tags.
        /// </summary>
        public Gen2.MemoryBank MemoryBank
        {
            get { return memoryBank_; }
            set { memoryBank_ = value; }
        }
        /// <summary>
        /// The memory bit pointer to be used when doing the select.
        /// </summary>
        public UInt16 BitPointer
        {
            get { return bitPointer_; }
            set { bitPointer_ = value; }
        }
        /// <summary>
        /// The length of the bit mask.
        /// </summary>
        public byte BitLength
        {
            get { return bitLength_; }
            set { bitLength_ = value; }
        }
        /// <summary>
        /// The bit mask to be used in the Gen2 Select Record.
        /// </summary>
        public byte[] Mask
        {
            get { return mask_; }
            // Returns the internal array itself, so writes through the returned array change this
            // record.
            set { value.CopyTo(mask_, 0); }
        }
        /// <summary>
        /// Whether or not to report the truncate bit.
        /// </summary>
        public byte Truncate
        {
            get { return truncate_; }
            set { truncate_ = value; }
        }
        #endregion


        /// <summary>
        /// Whether or not to Gen2 Select Record.
        /// </summary>
        public Boolean Default
        {
            get { return selRecDefault_; }
            set { selRecDefault_ = value; }
        }

        /// <summary>
        /// Gen2 Select Record Parameters.
        /// </summary>
        /// <param name="target">Select Target</param>
        /// <param name="action">Select Action</param>
        /// <param name="memoryBank">Selected Tags Memory Bank</param>
        /// <param name="bitPointer">Bit Pointer</param>
        /// <param name="bitLength">Bit Length</param>
        /// <param name="mask">Mask</param>
        public Gen2SelectRecordParameters(
            Gen2.SelectTarget target, Gen2.SelectAction action,
            Gen2.MemoryBank memoryBank, UInt16 bitPointer, Byte bitLength, Byte[] mask, byte truncate)
        {
            // None of these fields is versioned, unlike the Gen2Parameters family.
            target_ = target;
            action_ = action;
            memoryBank_ = memoryBank;
            bitPointer_ = bitPointer;
            bitLength_ = bitLength;
            mask.CopyTo(mask_, 0);
            truncate_ = truncate;
            selRecDefault_ = false;
        }

        /// <summary>
        /// Gen2 Select Record Parameters.
        /// </summary>
        public Gen2SelectRecordParameters()
        {
        }
    }

    /// <summary>
    /// Built from the four base settings, so the SelectFlag assignment bumps the version; mask and
    /// action are kept as the raw 16-bit values given.
    /// </summary>
    public class Gen2ParmLock: Gen2Parameters
    {
        public uint accPswd;
        public ushort mask;
        public ushort action;
        public Gen2ParmLock(
            Gen2.InventorySelectFlag sel,
            Gen2.SessionFlag session,
            Gen2.TargetFlag target,
            byte startingQ,
            uint accPswd,
            ushort mask,
            ushort action
            )
            : base(sel, session, target, startingQ)
        {
            this.accPswd = accPswd;
            this.mask = mask;
            this.action = action;
        }
        public Gen2ParmLock()
            : base((Gen2.InventorySelectFlag)0, (Gen2.SessionFlag)0, (Gen2.TargetFlag)0, 3)
        {
            // Zero password, mask and action, on zeroed enum settings with Q 3.
            accPswd = 0;
            mask = 0;
            action = 0;
        }
    }


    /// <summary>
    /// Structure for returning a pin/status pair from the GT800 IO Ports
    /// </summary>
    public struct IOPinStatus
    {
        /// <summary>
        /// Enumeration corresponding to the particular IO Pins.
        /// </summary>
        public IOPins pin;
        /// <summary>
        /// Status of the pin-true == on, false == off or low.
        /// It is value-dependent.
        /// </summary>
        public Boolean pinStatus;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pin">Pin that is returning the status.</param>
        /// <param name="pinStatus">Whether the pin is considered "on" or not.
        /// On or off is value-dependant based on the pin.  true = on</param>
        public IOPinStatus(IOPins pin, Boolean pinStatus)
        {
            // Both fields are plain values and are copied with the struct.
            this.pin = pin;
            this.pinStatus = pinStatus;
        }
    }
}
