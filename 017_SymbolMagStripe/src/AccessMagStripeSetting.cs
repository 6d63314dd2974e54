/*
 * Describes the reader's configuration record as an ordered list of 21 typed slots held by the
 * Accessable base, which MagStripeMarshal.GetSetting and SendSetting move between native memory
 * and managed objects. The default constructor fills every slot with a default value. The copy
 * constructor either rebuilds the slots from another instance or clears the object array. Static
 * accessors map each setting name to a slot index, so a setting is read or written as
 * setting[accessor]. Slots 12 to 20 hold nested Accessable records (six ReservedChar, then
 * AddedField, SendCmd and FlexField), and each nested record has its own slot list, accessors and
 * fixed string sizes.
 */
using System;

using Symbol;
using Symbol.Marshaller;

namespace Symbol.MagStripe
{
    /// <summary>
    /// Contains the configuration settings parameters for the device.
    /// </summary>
    internal class AccessMagStripeSetting : Accessable
    {
        /// <summary>
        /// Builds a fresh record with default values: most UintObject slots start at 48, the track
        /// separator starts at 0x00, and every string slot starts empty. UintCount and ObjCount are
        /// static because a constructor initializer cannot reference instance members. The base
        /// therefore receives 0 as the uint count and a new 21-element object array.
        /// </summary>
        internal AccessMagStripeSetting()
            : base(UintCount, new object[ObjCount])
        {
            this.Objects[0] = new UintObject(48, 1);
            this.Objects[1] = new UintObject(48, 1);
            // Preamble and postamble are sized 10 + 1; the 10 matches
            // MagStripeMarshal.MaxPrePostSize.
            this.Objects[2] = new StringObject("", 10 + 1, true);
            this.Objects[3] = new StringObject("", 10 + 1, true);
            this.Objects[4] = new UintObject(48, 1);
            this.Objects[5] = new UintObject(0x00, 1);
            this.Objects[6] = new UintObject(48, 1);
            this.Objects[7] = new UintObject(48, 1);
            this.Objects[8] = new UintObject(48, 1);
            // There is one track-format string per track, matching MaxTrackNum of 3. Each is sized
            // 4 + 1, which equals MagStripeMarshal.TrackFormatLength.
            this.Objects[9] = new StringObject("", 4 + 1, true);
            this.Objects[10] = new StringObject("", 4 + 1, true);
            this.Objects[11] = new StringObject("", 4 + 1, true);
            // Six ReservedChar records fill slots 12 to 17, matching MaxReservedCharNum of 6. Each
            // record starts with three zero uint values.
            this.Objects[12] = new ReservedChar();
            this.Objects[13] = new ReservedChar();
            this.Objects[14] = new ReservedChar();
            this.Objects[15] = new ReservedChar();
            this.Objects[16] = new ReservedChar();
            this.Objects[17] = new ReservedChar();
            // The last three slots hold nested records rather than scalars. Each is reached
            // through an ObjectAccessor and then through the nested class's own accessors.
            this.Objects[18] = new AddedField();
            this.Objects[19] = new SendCmd();
            this.Objects[20] = new FlexField();
        }

        /// <summary>
        /// Count, ObjCount and the highest index assigned in the constructors (20) must stay in
        /// step. Adding a slot means updating all three and adding a static accessor for the new
        /// index.
        /// </summary>
        public override int Count { get { return 21; } }
        private static int UintCount { get { return 0; } }
        private static int ObjCount { get { return 21; } }
        /// <summary>
        /// The value is a fixed 4096 regardless of slot contents, and every nested record in this
        /// file reports the same value.
        /// </summary>
        public override int MarshalSize { get { return 4096; } }

        /// <summary>
        /// This is the copy constructor. When bRecurseIntoSubClasses is true, each scalar and
        /// string slot is rebuilt from the value read out of msrParams through its static accessor,
        /// so the copy holds new slot objects. For example, slot 2 becomes a new StringObject
        /// holding msrParams[preamble], with the same 10 + 1 size as the default.
        /// </summary>
        public AccessMagStripeSetting(AccessMagStripeSetting msrParams, Boolean bRecurseIntoSubClasses)
            : base(msrParams)
        {
            if (bRecurseIntoSubClasses)
            {
                this.Objects[0] = new UintObject(msrParams[bufferMode], 1);
                this.Objects[1] = new UintObject(msrParams[terminator], 1);
                this.Objects[2] = new StringObject(msrParams[preamble], 10 + 1, true);
                this.Objects[3] = new StringObject(msrParams[postamble], 10 + 1, true);
                this.Objects[4] = new UintObject(msrParams[trackSelection], 1);
                this.Objects[5] = new UintObject(msrParams[trackSeparator], 1);
                this.Objects[6] = new UintObject(msrParams[lrcSetting], 1);
                this.Objects[7] = new UintObject(msrParams[dataEditSetting], 1);
                this.Objects[8] = new UintObject(msrParams[decoderMode], 1);
                this.Objects[9] = new StringObject(msrParams[track1Format], 4 + 1, true);
                this.Objects[10] = new StringObject(msrParams[track2Format], 4 + 1, true);
                this.Objects[11] = new StringObject(msrParams[track3Format], 4 + 1, true);
                // Slots 12 to 20 are not read from msrParams; they receive new default instances.
                // In the copy, reserved characters, added fields, send commands and flexible
                // fields therefore hold their defaults.
                this.Objects[12] = new ReservedChar();
                this.Objects[13] = new ReservedChar();
                this.Objects[14] = new ReservedChar();
                this.Objects[15] = new ReservedChar();
                this.Objects[16] = new ReservedChar();
                this.Objects[17] = new ReservedChar();
                this.Objects[18] = new AddedField();
                this.Objects[19] = new SendCmd();
                this.Objects[20] = new FlexField();
            }
            else
            {
                // Without recursion, the inherited m_Objects field is set to null, so the copy has
                // no slot objects of its own beyond what base(msrParams) established.
                m_Objects = null;
            }
        }

        #region Static Accessors
        /// <summary>
        /// Each accessor's index is the slot it reads and writes. It must equal the Objects index
        /// the constructors assign for the same setting; otherwise a read such as
        /// msrParams[bufferMode] reaches the wrong slot or type.
        /// </summary>
        static public UintObjectAccessor bufferMode = new UintObjectAccessor(0);
        static public UintObjectAccessor terminator = new UintObjectAccessor(1);
        static public StringObjectAccessor preamble = new StringObjectAccessor(2);
        static public StringObjectAccessor postamble = new StringObjectAccessor(3);
        static public UintObjectAccessor trackSelection = new UintObjectAccessor(4);
        static public UintObjectAccessor trackSeparator = new UintObjectAccessor(5);
        static public UintObjectAccessor lrcSetting = new UintObjectAccessor(6);
        static public UintObjectAccessor dataEditSetting = new UintObjectAccessor(7);
        static public UintObjectAccessor decoderMode = new UintObjectAccessor(8);
        static public StringObjectAccessor track1Format = new StringObjectAccessor(9);
        static public StringObjectAccessor track2Format = new StringObjectAccessor(10);
        static public StringObjectAccessor track3Format = new StringObjectAccessor(11);
        /// <summary>
        /// The reserved, added-field, send-command and flexible-field slots use the untyped
        /// ObjectAccessor, because those slots contain Accessable instances rather than a uint or a
        /// string.
        /// </summary>
        static public ObjectAccessor reservedChar1 = new ObjectAccessor(12);
        static public ObjectAccessor reservedChar2 = new ObjectAccessor(13);
        static public ObjectAccessor reservedChar3 = new ObjectAccessor(14);
        static public ObjectAccessor reservedChar4 = new ObjectAccessor(15);
        static public ObjectAccessor reservedChar5 = new ObjectAccessor(16);
        static public ObjectAccessor reservedChar6 = new ObjectAccessor(17);
        static public ObjectAccessor addedField = new ObjectAccessor(18);
        static public ObjectAccessor sendCmd = new ObjectAccessor(19);
        static public ObjectAccessor flexibleField = new ObjectAccessor(20);
        #endregion


        #region Nested Classes for Composite Access

        #region TrackFormat
        /// <summary>
        /// Six uint slots, indexes 0 to 5, each default to 48 and are reached through the id,
        /// format, ssBits, ssAscii, esBits and esAscii accessors. The outer record stores its three
        /// track formats as strings in slots 9 to 11, not as instances of this class.
        /// </summary>
        public class TrackFormat : Accessable
        {
            #region Static Accessors
            static public UintObjectAccessor id = new UintObjectAccessor(0);
            static public UintObjectAccessor format = new UintObjectAccessor(1);
            static public UintObjectAccessor ssBits = new UintObjectAccessor(2);
            static public UintObjectAccessor ssAscii = new UintObjectAccessor(3);
            static public UintObjectAccessor esBits = new UintObjectAccessor(4);
            static public UintObjectAccessor esAscii = new UintObjectAccessor(5);
            #endregion

            public TrackFormat()
                : base(UintCount, new object[ObjCount])
            {
                this.Objects[0] = new UintObject(48, 1);
                this.Objects[1] = new UintObject(48, 1);
                this.Objects[2] = new UintObject(48, 1);
                this.Objects[3] = new UintObject(48, 1);
                this.Objects[4] = new UintObject(48, 1);
                this.Objects[5] = new UintObject(48, 1);
            }

            public override int Count { get { return 6; } }
            private static int UintCount { get { return 0; } }
            private static int ObjCount { get { return 6; } }
            public override int MarshalSize { get { return 4096; } }
        }
        #endregion

        /// <summary>
        /// Holds six string slots sized 5 + 1, matching MagStripeMarshal.MaxAFldNum (6) and
        /// MaxAFldLength (6). Accessors field1 to field6 map to indexes 0 to 5.
        /// </summary>
        internal class AddedField : Accessable
        {
            public AddedField()
                : base(UintCount, new object[ObjCount])
            {
                this.Objects[0] = new StringObject("", 5 + 1, true);
                this.Objects[1] = new StringObject("", 5 + 1, true);
                this.Objects[2] = new StringObject("", 5 + 1, true);
                this.Objects[3] = new StringObject("", 5 + 1, true);
                this.Objects[4] = new StringObject("", 5 + 1, true);
                this.Objects[5] = new StringObject("", 5 + 1, true);
            }

            public override int Count { get { return 6; } }
            private static int UintCount { get { return 0; } }
            private static int ObjCount { get { return 6; } }
            public override int MarshalSize { get { return 4096; } }

            #region Static Accessors
            static public StringObjectAccessor field1 = new StringObjectAccessor(0);
            static public StringObjectAccessor field2 = new StringObjectAccessor(1);
            static public StringObjectAccessor field3 = new StringObjectAccessor(2);
            static public StringObjectAccessor field4 = new StringObjectAccessor(3);
            static public StringObjectAccessor field5 = new StringObjectAccessor(4);
            static public StringObjectAccessor field6 = new StringObjectAccessor(5);
            #endregion
        }

        /// <summary>
        /// Holds four command strings sized 39 + 1, matching MaxSCmdNum (4) and MaxSCmdLength (40).
        /// Accessors cmd1 to cmd4 map to indexes 0 to 3.
        /// </summary>
        internal class SendCmd : Accessable
        {
            public SendCmd()
                : base(UintCount, new object[ObjCount])
            {
                this.Objects[0] = new StringObject("", 39 + 1, true);
                this.Objects[1] = new StringObject("", 39 + 1, true);
                this.Objects[2] = new StringObject("", 39 + 1, true);
                this.Objects[3] = new StringObject("", 39 + 1, true);
            }

            public override int Count { get { return 4; } }
            private static int UintCount { get { return 0; } }
            private static int ObjCount { get { return 4; } }
            public override int MarshalSize { get { return 4096; } }

            #region Static Accessors
            static public StringObjectAccessor cmd1 = new StringObjectAccessor(0);
            static public StringObjectAccessor cmd2 = new StringObjectAccessor(1);
            static public StringObjectAccessor cmd3 = new StringObjectAccessor(2);
            static public StringObjectAccessor cmd4 = new StringObjectAccessor(3);
            #endregion
        }

        /// <summary>
        /// Holds sixteen strings sized 19 + 1, matching MaxFFldNum (16) and MaxFFldLength (20).
        /// Accessor ffldN reads index N - 1, so ffld16 reads index 15.
        /// </summary>
        internal class FlexField : Accessable
        {
            public FlexField()
                : base(UintCount, new object[ObjCount])
            {
                this.Objects[0] = new StringObject("", 19 + 1, true);
                this.Objects[1] = new StringObject("", 19 + 1, true);
                this.Objects[2] = new StringObject("", 19 + 1, true);
                this.Objects[3] = new StringObject("", 19 + 1, true);
                this.Objects[4] = new StringObject("", 19 + 1, true);
                this.Objects[5] = new StringObject("", 19 + 1, true);
                this.Objects[6] = new StringObject("", 19 + 1, true);
                this.Objects[7] = new StringObject("", 19 + 1, true);
                this.Objects[8] = new StringObject("", 19 + 1, true);
                this.Objects[9] = new StringObject("", 19 + 1, true);
                this.Objects[10] = new StringObject("", 19 + 1, true);
                this.Objects[11] = new StringObject("", 19 + 1, true);
                this.Objects[12] = new StringObject("", 19 + 1, true);
                this.Objects[13] = new StringObject("", 19 + 1, true);
                this.Objects[14] = new StringObject("", 19 + 1, true);
                this.Objects[15] = new StringObject("", 19 + 1, true);
            }

            public override int Count { get { return 16; } }
            private static int UintCount { get { return 0; } }
            private static int ObjCount { get { return 16; } }
            public override int MarshalSize { get { return 4096; } }

            #region Static Accessors
            static public StringObjectAccessor ffld1 = new StringObjectAccessor(0);
            static public StringObjectAccessor ffld2 = new StringObjectAccessor(1);
            static public StringObjectAccessor ffld3 = new StringObjectAccessor(2);
            static public StringObjectAccessor ffld4 = new StringObjectAccessor(3);
            static public StringObjectAccessor ffld5 = new StringObjectAccessor(4);
            static public StringObjectAccessor ffld6 = new StringObjectAccessor(5);
            static public StringObjectAccessor ffld7 = new StringObjectAccessor(6);
            static public StringObjectAccessor ffld8 = new StringObjectAccessor(7);
            static public StringObjectAccessor ffld9 = new StringObjectAccessor(8);
            static public StringObjectAccessor ffld10 = new StringObjectAccessor(9);
            static public StringObjectAccessor ffld11 = new StringObjectAccessor(10);
            static public StringObjectAccessor ffld12 = new StringObjectAccessor(11);
            static public StringObjectAccessor ffld13 = new StringObjectAccessor(12);
            static public StringObjectAccessor ffld14 = new StringObjectAccessor(13);
            static public StringObjectAccessor ffld15 = new StringObjectAccessor(14);
            static public StringObjectAccessor ffld16 = new StringObjectAccessor(15);
            #endregion
        }

        /// <summary>
        /// Holds three uint slots that start at 0, unlike the 48 that most top-level uint slots
        /// start with. The outer record holds six of these records, in slots 12 to 17.
        /// </summary>
        internal class ReservedChar : Accessable
        {
            public ReservedChar()
                : base(UintCount, new object[ObjCount])
            {
                this.Objects[0] = new UintObject(0, 1);
                this.Objects[1] = new UintObject(0, 1);
                this.Objects[2] = new UintObject(0, 1);
            }

            public override int Count { get { return 3; } }
            private static int UintCount { get { return 0; } }
            private static int ObjCount { get { return 3; } }
            public override int MarshalSize { get { return 4096; } }

            #region Static Accessors
            static public UintObjectAccessor format = new UintObjectAccessor(0);
            static public UintObjectAccessor sr_bits = new UintObjectAccessor(1);
            static public UintObjectAccessor sr_ascii = new UintObjectAccessor(2);
            #endregion
        }

        #endregion
    }
}
