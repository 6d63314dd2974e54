/*
 * Exposes the scan parameter block of a barcode Reader as editable properties and holds edits in
 * memory until they are written back. The public constructor reads the current block through the
 * reader's P/Invoke wrapper unless the reader is simulating. Every setter, including those on the
 * nested feedback objects, changes a field of the one m_ScanParams owned by the ScanParamsAPI and
 * raises m_bModified. SetParameters then pushes the block to the device, and does so only when
 * that flag is set. The nested FeedbackListPropertyInfo groups six FeedbackPropertyInfo entries,
 * each mapping its feedback kind and a setting name onto a struct field through string-keyed
 * switches, while Save and Restore take and reapply snapshots built from clones.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Symbol.Attributes;
using Symbol.Exceptions;

namespace Symbol.Barcode
{
    /// <summary>
    /// Symbol Barcode Class - Scan Parameters API For Custom Actions
    /// </summary>
    public class ScanParamsAPI : API
    {
        #region Private Member Variables
        /// <summary>
        /// Reader whose Info.IsSimulating flag and m_clsPInvokes wrapper decide whether parameters
        /// are read from and written to the device; clones made by Clone share this same reader.
        /// </summary>
        internal Reader m_clsReader;
        /// <summary>
        /// Single backing store for every property in this file, including the feedback settings,
        /// which the nested classes reach through their m_Parent link; GetScanParams and Restore
        /// replace it as a whole.
        /// </summary>
        internal SCAN_PARAMS m_ScanParams;
        /// <summary>
        /// Dirty flag, set by any setter or by Restore and cleared by SetParameters; while it is
        /// false SetParameters sends nothing, so a change made by writing m_ScanParams directly
        /// without SetModifiedFlag is not pushed.
        /// </summary>
        internal bool m_bModified = false;
        /// <summary>
        /// Created in InitializeScanParamsAPI and bound to this instance, so its feedback entries
        /// edit this object's m_ScanParams.
        /// </summary>
        internal FeedbackListPropertyInfo m_FeedbackList;
        #endregion

        /// <summary>
        /// Create an instance of Symbol.Barcode.ScanParamsAPI object.
        /// </summary>
        /// <param name="r">Symbol.Barcode.Reader object.</param>
        public ScanParamsAPI(Reader r)
        {
            // Initialization must come first because GetScanParams reads m_clsReader, which is
            // null until InitializeScanParamsAPI assigns it.
            InitializeScanParamsAPI(r);
            // Loads the current device values; when simulating, the empty SCAN_PARAMS created
            // during initialization is kept.
            GetScanParams();
        }

        /// <summary>
        /// Clone Constructor
        /// </summary>
        /// <param name="r"></param>
        /// <param name="bClone"></param>
        internal ScanParamsAPI(Reader r, bool bClone)
        {
            // Sets up the reader link, an empty parameter block and a fresh feedback list before
            // either branch fills in the parameters.
            InitializeScanParamsAPI(r);
            if (bClone)
            {
                // The clone's data is taken from the reader's m_clsParameters instance rather than
                // from the object on which Clone was called, and no device read is made.
                m_ScanParams = r.m_clsParameters.m_ScanParams;
            }
            else
            {
                // Without cloning this behaves like the public constructor and queries the device.
                GetScanParams();
            }
        }

        /// <summary>
        /// Shared setup for both constructors; it replaces m_ScanParams and m_FeedbackList, so
        /// calling it again discards the current block and the old feedback list.
        /// </summary>
        internal void InitializeScanParamsAPI(Reader clsReader)
        {
            m_clsReader = clsReader;
            m_ScanParams = new SCAN_PARAMS();
            // The list keeps this as its parent and reads the parent's m_ScanParams on each
            // access, so a later replacement of the block by GetScanParams or Restore is seen by
            // the entries without rebuilding them.
            m_FeedbackList = new FeedbackListPropertyInfo(this);
        }

        /// <summary>
        /// Create a copy of the current scan parameters.
        /// </summary>
        /// <returns>Generic object.</returns>
        internal object Clone()
        {
            // Goes through the clone constructor, so the copy makes no device call and starts with
            // m_bModified false from the field initializer.
            return (new ScanParamsAPI(m_clsReader, true));
        }

        /// <summary>
        /// Returns a string 'Parameters'.
        /// </summary>
        public override string Text
        {
            get
            {
                return ("Parameters");
            }  // get
        } //Text

        //------------- API Load/Save/Restore Methods -------------//
        /// <summary>
        /// Save structure.
        /// </summary>
        /// <param name="bRecurseIntoSubClasses">bRecurseIntoSubClasses</param>
        /// <returns>Generic object.</returns>
        protected override object Save(bool bRecurseIntoSubClasses)
        {
            // The snapshot is a whole ScanParamsAPI built by Clone; bRecurseIntoSubClasses is not
            // read.
            return (Clone());
        } //Save

        /// <summary>
        /// Restore structure.
        /// </summary>
        /// <param name="SaveInfo">Save information.</param>
        protected override void Restore(object SaveInfo)
        {
            // A null snapshot is ignored, leaving the current values and the dirty flag unchanged.
            if (SaveInfo != null)
            {
                // With the empty catch, a SaveInfo of another type fails the cast silently and
                // nothing is changed.
                try
                {
                    // Only the parameter block is taken from the snapshot; this instance keeps its
                    // reader and feedback list, and the list sees the new values because it reads
                    // through its parent.
                    m_ScanParams = ((ScanParamsAPI)SaveInfo).m_ScanParams;
                    // Marking the block dirty makes the next SetParameters send the restored
                    // values to the device.
                    m_bModified = true;
                }
                catch
                {
                }
            } //if
        } //Restore
        //---------------------------------------------------------//

        #region PUBLIC PROPERTIES
        /// <summary>
        /// Allows selection of the type of code id prefix to be reported.
        /// </summary>
        [HelpText("Allows selection of the type of code id prefix to be reported.")]
        [PropertyValue("None", CodeIdTypes.None)]
        [PropertyValue("Symbol", CodeIdTypes.Symbol)]
        [PropertyValue("AIM", CodeIdTypes.AIM)]
        [PropertyType(typeof(CodeIdTypes), "CodeIdTypes")]
        [PropertyName("Code ID Type")]
        public CodeIdTypes CodeIdType
        {
            // Casts the raw field to the enum; a stored number that matches no CodeIdTypes member
            // is still returned as that number.
            get { return ((CodeIdTypes)m_ScanParams.dwCodeIdType); }
            set
            {
                // Stores the enum's numeric value and marks the block dirty; nothing reaches the
                // device until SetParameters runs.
                m_ScanParams.dwCodeIdType = (uint)value;
                SetModifiedFlag();
            }
        } //CodeIdType

        /// <summary>
        /// Allows selection of the type scan to use.
        /// </summary>
        [HelpText("Allows selection of the type scan to use.")]
        [PropertyValue("Foreground", ScanTypes.Foreground)]
        [PropertyValue("Background", ScanTypes.Background)]
        [PropertyValue("Monitor", ScanTypes.Monitor)]
        [PropertyType(typeof(ScanTypes), "ScanTypes")]
        [PropertyName("Scan Type")]
        public ScanTypes ScanType
        {
            // Same raw-field cast as CodeIdType, with the same behaviour for unmatched numbers.
            get { return ((ScanTypes)m_ScanParams.dwScanType); }
            set
            {
                // As with the other setters, the value is only stored and flagged here.
                m_ScanParams.dwScanType = (uint)value;
                SetModifiedFlag();
            }
        } //ScanType

        /// <summary>
        /// Allows selection of whether feedback will be produced locally (e.g. at the Reader).
        /// </summary>
        [HelpText("Allows selection of whether feedback will be produced locally (e.g. at the Reader).")]
        [PropertyValue("Disabled", DisabledEnabled.Disabled)]
        [PropertyValue("Enabled", DisabledEnabled.Enabled)]
        [PropertyType(typeof(DisabledEnabled), "DisabledEnabled")]
        [PropertyName("Local Feedback")]
        public DisabledEnabled LocalFeedback
        {
            get
            {
                // Any nonzero dwFeedbackType reads as Enabled, so a value written through
                // FeedbackType, which uses the same field, shows here as Enabled unless it is
                // zero.
                if (m_ScanParams.dwFeedbackType == 0)
                {
                    return (DisabledEnabled.Disabled);
                }
                else
                {
                    return (DisabledEnabled.Enabled);
                }
            }
            set
            {
                // Writes the DisabledEnabled numeric value into the shared field, overwriting
                // whatever FeedbackType set.
                m_ScanParams.dwFeedbackType = (uint)value;
                SetModifiedFlag();
            }
        } //LocalFeedback

        /// <summary>
        /// Returns the feedback list.
        /// </summary>
        [PropertyClass(typeof(FeedbackListPropertyInfo), "FeedbackListPropertyInfo")]
        [PropertyName("Feedback")]
        public FeedbackListPropertyInfo Feedback
        {
            // Returns the list created in InitializeScanParamsAPI; there is no setter, so callers
            // edit the entries rather than swap the list.
            get { return (m_FeedbackList); }
        }

        /// <summary>
        /// Second view of dwFeedbackType, typed as FEEDBACKTYPES and without the designer
        /// attributes; it reads and writes the field as is, with no folding of values into zero and
        /// nonzero.
        /// </summary>
        public FEEDBACKTYPES FeedbackType
        {
            get
            {
                return ((FEEDBACKTYPES)m_ScanParams.dwFeedbackType);
            }
            set
            {
                m_ScanParams.dwFeedbackType = (uint)value;
                SetModifiedFlag();
            }
        }
        #endregion

        #region PRIVATE METHODS
        /// <summary>
        /// Called by every setter in this class and in FeedbackPropertyInfo; it only raises the
        /// flag, and SetParameters does the writing.
        /// </summary>
        internal void SetModifiedFlag()
        {
            m_bModified = true;
        }

        internal void GetScanParams()
        {
            // When simulating, nothing is read and m_ScanParams keeps its current value.
            if (m_clsReader.Info.IsSimulating == false)
            {
                m_ScanParams = new SCAN_PARAMS();
                // The header records the struct's marshaled size in both Allocated and Used before
                // the block is handed to GetScanParameters.
                m_ScanParams.StructInfo.Allocated = Marshal.SizeOf(m_ScanParams);
                m_ScanParams.StructInfo.Used = Marshal.SizeOf(m_ScanParams); ;
                // Passed by ref so the wrapper can write the device values back into this field.
                m_clsReader.m_clsPInvokes.GetScanParameters(ref m_ScanParams);
            }
        }
        internal void SetParameters()
        {
            // Skips the device call when nothing has changed since construction, cloning or the
            // last write.
            if (m_bModified == true)
            {
                // When simulating, edits stay in memory only, yet the flag is still cleared below.
                if (m_clsReader.Info.IsSimulating == false)
                {
                    m_clsReader.m_clsPInvokes.SetScanParameters(m_ScanParams);
                }
                // Cleared only after the call returns; if SetScanParameters throws, the flag stays
                // set and the next SetParameters tries again.
                m_bModified = false;
            }
        }
        #endregion

        #region "FeedbackList" Property

        /// <summary>
        /// Symbol.Barcode.ScanParamsAPI.FeedbackListPropertyInfo Class
        /// </summary>
        public class FeedbackListPropertyInfo : API
        {
            #region Private Member Variables
            /// <summary>
            /// Owning ScanParamsAPI, or for a clone the ScanParamsAPI copy made in the clone
            /// constructor.
            /// </summary>
            internal ScanParamsAPI m_Parent;
            /// <summary>
            /// One entry per FEEDBACKTYPE value; the entries hold no values of their own and read
            /// and write fields of the parent's m_ScanParams.
            /// </summary>
            internal FeedbackPropertyInfo m_DecodeStartFeedback;
            internal FeedbackPropertyInfo m_DecodeSuccessFeedback;
            internal FeedbackPropertyInfo m_DecodeProblemFeedback;
            internal FeedbackPropertyInfo m_DecodeProceedFeedback;
            internal FeedbackPropertyInfo m_DecodeProgressFeedback;
            internal FeedbackPropertyInfo m_DecodeFailFeedback;
            #endregion

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="parent">Symbol.Barcode.ScanParamsAPI object.</param>
            public FeedbackListPropertyInfo(ScanParamsAPI parent)
            {
                // The list and all six of its entries point to the same parent.
                m_Parent = parent;
                InitializeFeedbackListPropertyInfo(parent);
            }

            /// <summary>
            /// Clone Constructor
            /// </summary>
            /// <param name="parent">Symbol.Barcode.ScanParamsAPI object.</param>
            /// <param name="bClone">Boolean indicating Clone Constructor.</param>
            internal FeedbackListPropertyInfo(ScanParamsAPI parent, bool bClone)
            {
                if (bClone == true)
                {
                    // A clone gets its own ScanParamsAPI copy, so the snapshot's entries read
                    // values through that copy instead of the live object.
                    m_Parent = (ScanParamsAPI)parent.Clone();
                }
                // Entries are built against m_Parent, so in the clone path they follow the copied
                // parent rather than the one passed in.
                InitializeFeedbackListPropertyInfo(m_Parent);
            }

            /// <summary>
            /// Initializer
            /// </summary>
            /// <param name="parent">Symbol.Barcode.ScanParamsAPI object.</param>
            internal void InitializeFeedbackListPropertyInfo(ScanParamsAPI parent)
            {
                // Each entry is fixed to one FEEDBACKTYPE, which picks the group of struct fields
                // it uses in GetFeedbackValue and SetFeedbackValue; Start, for example, uses the
                // dwStart fields and szStartWaveFile.
                m_DecodeStartFeedback = new FeedbackPropertyInfo(parent, FEEDBACKTYPE.START);
                m_DecodeSuccessFeedback = new FeedbackPropertyInfo(parent, FEEDBACKTYPE.SUCCESS);
                m_DecodeProblemFeedback = new FeedbackPropertyInfo(parent, FEEDBACKTYPE.PROBLEM);
                m_DecodeProceedFeedback = new FeedbackPropertyInfo(parent, FEEDBACKTYPE.PROCEED);
                m_DecodeProgressFeedback = new FeedbackPropertyInfo(parent, FEEDBACKTYPE.PROGRESS);
                m_DecodeFailFeedback = new FeedbackPropertyInfo(parent, FEEDBACKTYPE.FAIL);
            }

            /// <summary>
            /// Returns a string "Feedback"
            /// </summary>
            public override string Text
            {
                get
                {
                    return ("Feedback");
                }  // get
            } //Text

            /// <summary>
            /// Returns decode success beep feedback parameters.
            /// </summary>
            [PropertyClass(typeof(FeedbackPropertyInfo), "Feedback")]
            [PropertyName("Success")]
            public FeedbackPropertyInfo Success
            {
                // Success uses the dwDecode fields and szWaveFile.
                get { return (m_DecodeSuccessFeedback); }
            }

            /// <summary>
            /// Returns decode start feedback parameters.
            /// </summary>
            [PropertyClass(typeof(FeedbackPropertyInfo), "Feedback")]
            [PropertyName("Start")]
            public FeedbackPropertyInfo Start
            {
                get { return (m_DecodeStartFeedback); }
            }

            /// <summary>
            /// Returns decode proceed feedback parameters.
            /// </summary>
            [PropertyClass(typeof(FeedbackPropertyInfo), "Feedback")]
            [PropertyName("Proceed")]
            public FeedbackPropertyInfo Proceed
            {
                // Proceed uses the dwIntermed fields and szIntermedWaveFile.
                get { return (m_DecodeProceedFeedback); }
            }

            /// <summary>
            /// Returns decode fail feedback parameters.
            /// </summary>
            [PropertyClass(typeof(FeedbackPropertyInfo), "Feedback")]
            [PropertyName("Fail")]
            public FeedbackPropertyInfo Fail
            {
                // Fail uses the dwFatal fields and szFatalWaveFile.
                get { return (m_DecodeFailFeedback); }
            }

            /// <summary>
            /// Returns decode problem feedback parameters.
            /// </summary>
            [PropertyClass(typeof(FeedbackPropertyInfo), "Feedback")]
            [PropertyName("Problem")]
            public FeedbackPropertyInfo Problem
            {
                // Problem uses the dwNonfatal fields and szNonfatalWaveFile.
                get { return (m_DecodeProblemFeedback); }
            }

            /// <summary>
            ///  Returns decode progress feedback parameters.
            /// </summary>
            [PropertyClass(typeof(FeedbackPropertyInfo), "Feedback")]
            [PropertyName("Progress")]
            public FeedbackPropertyInfo Progress
            {
                // Progress uses the dwActivity fields and szActivityWaveFile.
                get { return (m_DecodeProgressFeedback); }
            }

            //------------- API Load/Save/Restore Methods -------------//
            /// <summary>
            /// Save structure.
            /// </summary>
            /// <param name="bRecurseIntoSubClasses">Recurse into sub classes.</param>
            /// <returns>Generic object structure.</returns>
            protected override object Save(bool bRecurseIntoSubClasses)
            {
                // Returns a clone whose entries read through a copied parent;
                // bRecurseIntoSubClasses is not read.
                return (Clone());
            } //Save

            /// <summary>
            /// Restore structure.
            /// </summary>
            /// <param name="SaveInfo">Generic object structure.</param>
            protected override void Restore(object SaveInfo)
            {
                // A null snapshot leaves every entry unchanged.
                if (SaveInfo != null)
                {
                    // Values are copied one at a time through the public setters, so each copy
                    // marks the live parent dirty; if any step throws, for example a failed cast
                    // of SaveInfo or a stored value above int.MaxValue in a getter, the empty
                    // catch stops the rest silently and the earlier copies remain.
                    try
                    {
                        //Start beep & LED parameters
                        m_DecodeStartFeedback.BeepFrequency = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeStartFeedback.BeepFrequency;
                        m_DecodeStartFeedback.BeepTime = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeStartFeedback.BeepTime;
                        m_DecodeStartFeedback.LedTime = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeStartFeedback.LedTime;
                        m_DecodeStartFeedback.WaveFile = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeStartFeedback.WaveFile;

                        //Success beep & LED parameters
                        m_DecodeSuccessFeedback.BeepFrequency = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeSuccessFeedback.BeepFrequency;
                        m_DecodeSuccessFeedback.BeepTime = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeSuccessFeedback.BeepTime;
                        m_DecodeSuccessFeedback.LedTime = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeSuccessFeedback.LedTime;
                        m_DecodeSuccessFeedback.WaveFile = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeSuccessFeedback.WaveFile;

                        //Problem beep & LED parameters
                        m_DecodeProblemFeedback.BeepFrequency = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeProblemFeedback.BeepFrequency;
                        m_DecodeProblemFeedback.BeepTime = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeProblemFeedback.BeepTime;
                        m_DecodeProblemFeedback.LedTime = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeProblemFeedback.LedTime;
                        m_DecodeProblemFeedback.WaveFile = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeProblemFeedback.WaveFile;

                        //Proceed beep & LED parameters
                        m_DecodeProceedFeedback.BeepFrequency = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeProceedFeedback.BeepFrequency;
                        m_DecodeProceedFeedback.BeepTime = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeProceedFeedback.BeepTime;
                        m_DecodeProceedFeedback.LedTime = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeProceedFeedback.LedTime;
                        m_DecodeProceedFeedback.WaveFile = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeProceedFeedback.WaveFile;

                        //Progress beep & LED parameters
                        m_DecodeProgressFeedback.BeepFrequency = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeProgressFeedback.BeepFrequency;
                        m_DecodeProgressFeedback.BeepTime = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeProgressFeedback.BeepTime;
                        m_DecodeProgressFeedback.LedTime = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeProgressFeedback.LedTime;
                        m_DecodeProgressFeedback.WaveFile = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeProgressFeedback.WaveFile;

                        //Fail beep & LED parameters
                        m_DecodeFailFeedback.BeepFrequency = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeFailFeedback.BeepFrequency;
                        m_DecodeFailFeedback.BeepTime = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeFailFeedback.BeepTime;
                        m_DecodeFailFeedback.LedTime = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeFailFeedback.LedTime;
                        m_DecodeFailFeedback.WaveFile = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeFailFeedback.WaveFile;
                    }
                    catch
                    {
                    }
                }
            } //Restore
            //---------------------------------------------------------//

            /// <summary>
            /// Create a copy of the current FeedbackListPropertyInfo class data.
            /// </summary>
            /// <returns>Object containing an instance of FeedbackListPropertyInfo class.</returns>
            internal object Clone()
            {
                // The clone constructor copies m_Parent, so each call yields a new ScanParamsAPI
                // as well as a new list.
                return (new FeedbackListPropertyInfo(m_Parent, true));
            }
        }

        /// <summary>
        /// Symbol Barcode FeedbackPropertyInfo Class
        /// </summary>
        public class FeedbackPropertyInfo : API
        {
            #region Private Member Variables
            /// <summary>
            /// Parent whose m_ScanParams holds this entry's values; for a clone, a copy made from
            /// the original parent.
            /// </summary>
            internal ScanParamsAPI m_Parent;
            /// <summary>
            /// Selects which field group GetFeedbackValue and SetFeedbackValue touch; Restore can
            /// change it.
            /// </summary>
            internal FEEDBACKTYPE m_FeedBackType;
            #endregion

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="parent">Symbol.Barcode.ScanParamsAPI object.</param>
            /// <param name="feedbackType">FEEDBACKTYPE enum</param>
            internal FeedbackPropertyInfo(ScanParamsAPI parent, FEEDBACKTYPE feedbackType)
            {
                // The entry keeps only this link and the kind, and all four settings live in the
                // parent's struct.
                m_Parent = parent;
                m_FeedBackType = feedbackType;
            }

            /// <summary>
            /// Clone Constructor
            /// </summary>
            /// <param name="parent">Symbol.Barcode.ScanParamsAPI object.</param>
            /// <param name="feedbackType">FEEDBACKTYPE enum</param>
            /// <param name="bClone">Boolean indicating Clone Constructor.</param>
            internal FeedbackPropertyInfo(ScanParamsAPI parent, FEEDBACKTYPE feedbackType, bool bClone)
            {
                m_FeedBackType = feedbackType;
                if (bClone == true)
                {
                    // The snapshot reads through a fresh copy of the parent built by
                    // ScanParamsAPI.Clone, not through the live parent.
                    m_Parent = (ScanParamsAPI)parent.Clone();
                }
            }

            /// <summary>
            /// Returns a string "Feedback"
            /// </summary>
            public override string Text
            {
                get
                {
                    return ("Feedback");
                }  // get
            } //Text

            //------------- API Load/Save/Restore Methods -------------//
            /// <summary>
            /// Save structure.
            /// </summary>
            /// <param name="bRecurseIntoSubClasses">Recurse into sub classes.</param>
            /// <returns>Generic object.</returns>
            protected override object Save(bool bRecurseIntoSubClasses)
            {
                return (Clone());
            } //Save

            /// <summary>
            /// Restore structure.
            /// </summary>
            /// <param name="SaveInfo">Generic object structure.</param>
            protected override void Restore(object SaveInfo)
            {
                if (SaveInfo != null)
                {
                    try
                    {
                        // The kind is restored first so the four setters below write into the
                        // field group of the saved entry's kind.
                        m_FeedBackType = ((FeedbackPropertyInfo)SaveInfo).m_FeedBackType;
                        // Each setter rejects negatives and marks the parent dirty; the empty
                        // catch swallows a failed cast or conversion and leaves the later values
                        // uncopied.
                        BeepFrequency = ((FeedbackPropertyInfo)SaveInfo).BeepFrequency;
                        BeepTime = ((FeedbackPropertyInfo)SaveInfo).BeepTime;
                        LedTime = ((FeedbackPropertyInfo)SaveInfo).LedTime;
                        WaveFile = ((FeedbackPropertyInfo)SaveInfo).WaveFile;
                    }
                    catch
                    {
                    }
                }
            } //Restore
            //---------------------------------------------------------//

            /// <summary>
            /// Create a copy of the current FeedbackPropertyInfo class data.
            /// </summary>
            /// <returns>Object containing an instance of FeedbackPropertyInfo class.</returns>
            internal object Clone()
            {
                // The clone keeps the kind and reads through a copy of the parent.
                return (new FeedbackPropertyInfo(m_Parent, m_FeedBackType, true));
            }

            /// <summary>
            /// Property returning/setting beep tone duration.
            /// </summary>
            [PropertyName("Beep Time")]
            [PropertyType(typeof(int), "int")]
            [PropertyRange(0, 2000, 100)]
            public int BeepTime
            {
                // Reads the mapped field and converts it to int; if GetFeedbackValue returns null
                // for an unmatched kind, Convert.ToInt32 gives 0.
                get { return (Convert.ToInt32(GetFeedbackValue(m_FeedBackType, "BeepTime"))); }

                set
                {
                    // Only negatives are refused; the 0 to 2000 range in the attribute is not
                    // checked here, so 5000 is stored as given.
                    if (value < 0)
                    {
                        throw new InvalidUsageException("Negative values are not allowed...");
                    }
                    // The value is stored through Convert.ToUInt32, which is why negatives are
                    // stopped first: -1 would throw OverflowException there.
                    SetFeedbackValue(m_FeedBackType, "BeepTime", value);
                    // The edit stays in memory until the parent's SetParameters runs.
                    m_Parent.SetModifiedFlag();
                }
            } //BeepTime

            /// <summary>
            /// Property returning/setting beep tone frequency.
            /// </summary>
            [PropertyName("Beep Frequency")]
            [PropertyType(typeof(int), "int")]
            [PropertyRange(2500, 3500, 10)]
            public int BeepFrequency
            {
                get { return (Convert.ToInt32(GetFeedbackValue(m_FeedBackType, "BeepFrequency"))); }

                set
                {
                    // As with BeepTime, only negatives are refused; the 2500 to 3500 range in the
                    // attribute is not checked, so 100 is accepted.
                    if (value < 0)
                    {
                        throw new InvalidUsageException("Negative values are not allowed...");
                    }
                    SetFeedbackValue(m_FeedBackType, "BeepFrequency", value);
                    m_Parent.SetModifiedFlag();
                }
            } //BeepFrequency

            /// <summary>
            /// Property returning/setting LED modulation.
            /// </summary>
            [PropertyName("Led Time")]
            [PropertyType(typeof(uint), "uint")]
            [PropertyRange(0, 5000, 500)]
            public int LedTime
            {
                get { return (Convert.ToInt32(GetFeedbackValue(m_FeedBackType, "LedTime"))); }

                set
                {
                    // Same rule again; 7000 passes even though the attribute lists 0 to 5000.
                    if (value < 0)
                    {
                        throw new InvalidUsageException("Negative values are not allowed...");
                    }
                    SetFeedbackValue(m_FeedBackType, "LedTime", value);
                    m_Parent.SetModifiedFlag();
                }
            } //LedTime

            /// <summary>
            /// Property returning/setting wave file.
            /// </summary>
            [PropertyName(".WAV File")]
            [PropertyType(typeof(string), "string")]
            public string WaveFile
            {
                // A direct cast, so an unmatched kind gives null here rather than 0.
                get { return ((string)GetFeedbackValue(m_FeedBackType, "WaveFile")); }

                set
                {
                    // No check is made: null or any string is stored as given, and the parent is
                    // marked dirty.
                    SetFeedbackValue(m_FeedBackType, "WaveFile", value);
                    m_Parent.SetModifiedFlag();
                }
            } //WaveFile

            /// <summary>
            /// Two-level lookup: the kind picks a group of struct fields and the name picks one of
            /// BeepTime, BeepFrequency, LedTime or WaveFile. Numeric fields come back boxed in
            /// their stored type, so the getters convert them, and names are matched exactly and
            /// case-sensitively.
            /// </summary>
            internal object GetFeedbackValue(FEEDBACKTYPE feedbackType, string propertyName)
            {
                switch (feedbackType)
                {
                    // SUCCESS uses the dwDecode fields and szWaveFile, the only wave file field
                    // without a kind prefix.
                    case FEEDBACKTYPE.SUCCESS:
                        {
                            switch (propertyName)
                            {
                                case "BeepTime":
                                    {
                                        return (m_Parent.m_ScanParams.dwDecodeBeepTime);
                                    }
                                case "BeepFrequency":
                                    {
                                        return (m_Parent.m_ScanParams.dwDecodeBeepFrequency);
                                    }
                                case "LedTime":
                                    {
                                        return (m_Parent.m_ScanParams.dwDecodeLedTime);
                                    }
                                case "WaveFile":
                                    {
                                        return (m_Parent.m_ScanParams.szWaveFile);
                                    }
                            }
                            // An unknown name breaks out of the inner switch to the null return
                            // below instead of reaching another kind.
                            break;
                        }
                    case FEEDBACKTYPE.START:
                        {
                            switch (propertyName)
                            {
                                case "BeepTime":
                                    {
                                        return (m_Parent.m_ScanParams.dwStartBeepTime);
                                    }
                                case "BeepFrequency":
                                    {
                                        return (m_Parent.m_ScanParams.dwStartBeepFrequency);
                                    }
                                case "LedTime":
                                    {
                                        return (m_Parent.m_ScanParams.dwStartLedTime);
                                    }
                                case "WaveFile":
                                    {
                                        return (m_Parent.m_ScanParams.szStartWaveFile);
                                    }
                            }
                            break;
                        }
                    case FEEDBACKTYPE.PROCEED:
                        {
                            switch (propertyName)
                            {
                                case "BeepTime":
                                    {
                                        return (m_Parent.m_ScanParams.dwIntermedBeepTime);
                                    }
                                case "BeepFrequency":
                                    {
                                        return (m_Parent.m_ScanParams.dwIntermedBeepFrequency);
                                    }
                                case "LedTime":
                                    {
                                        return (m_Parent.m_ScanParams.dwIntermedLedTime);
                                    }
                                case "WaveFile":
                                    {
                                        return (m_Parent.m_ScanParams.szIntermedWaveFile);
                                    }
                            }
                            break;
                        }
                    case FEEDBACKTYPE.FAIL:
                        {
                            switch (propertyName)
                            {
                                case "BeepTime":
                                    {
                                        return (m_Parent.m_ScanParams.dwFatalBeepTime);
                                    }
                                case "BeepFrequency":
                                    {
                                        return (m_Parent.m_ScanParams.dwFatalBeepFrequency);
                                    }
                                case "LedTime":
                                    {
                                        return (m_Parent.m_ScanParams.dwFatalLedTime);
                                    }
                                case "WaveFile":
                                    {
                                        return (m_Parent.m_ScanParams.szFatalWaveFile);
                                    }
                            }
                            break;
                        }
                    case FEEDBACKTYPE.PROBLEM:
                        {
                            switch (propertyName)
                            {
                                case "BeepTime":
                                    {
                                        return (m_Parent.m_ScanParams.dwNonfatalBeepTime);
                                    }
                                case "BeepFrequency":
                                    {
                                        return (m_Parent.m_ScanParams.dwNonfatalBeepFrequency);
                                    }
                                case "LedTime":
                                    {
                                        return (m_Parent.m_ScanParams.dwNonfatalLedTime);
                                    }
                                case "WaveFile":
                                    {
                                        return (m_Parent.m_ScanParams.szNonfatalWaveFile);
                                    }
                            }
                            break;
                        }
                    case FEEDBACKTYPE.PROGRESS:
                        {
                            switch (propertyName)
                            {
                                case "BeepTime":
                                    {
                                        return (m_Parent.m_ScanParams.dwActivityBeepTime);
                                    }
                                case "BeepFrequency":
                                    {
                                        return (m_Parent.m_ScanParams.dwActivityBeepFrequency);
                                    }
                                case "LedTime":
                                    {
                                        return (m_Parent.m_ScanParams.dwActivityLedTime);
                                    }
                                case "WaveFile":
                                    {
                                        return (m_Parent.m_ScanParams.szActivityWaveFile);
                                    }
                            }
                            break;
                        }
                }
                // Reached for a kind or name with no case; the int getters turn this null into 0,
                // while WaveFile returns it as null.
                return (null);
            }

            /// <summary>
            /// Mirror of GetFeedbackValue over the same kind-to-field table; numbers go through
            /// Convert.ToUInt32 and the wave file through a string cast. An unmatched kind or name
            /// writes nothing and raises no error, yet the calling setter still marks the parent
            /// dirty.
            /// </summary>
            internal void SetFeedbackValue(FEEDBACKTYPE feedbackType, string propertyName, object propertyValue)
            {
                switch (feedbackType)
                {
                    // The field groups here must match those in GetFeedbackValue; a new kind or
                    // setting added to one switch and not the other makes reads and writes
                    // disagree.
                    case FEEDBACKTYPE.SUCCESS:
                        {
                            switch (propertyName)
                            {
                                case "BeepTime":
                                    {
                                        // Convert.ToUInt32 takes the int passed by the setters; a
                                        // negative value would throw OverflowException, which the
                                        // setters prevent by checking first.
                                        m_Parent.m_ScanParams.dwDecodeBeepTime = Convert.ToUInt32(propertyValue);
                                        return;
                                    }
                                case "BeepFrequency":
                                    {
                                        m_Parent.m_ScanParams.dwDecodeBeepFrequency = Convert.ToUInt32(propertyValue);
                                        return;
                                    }
                                case "LedTime":
                                    {
                                        m_Parent.m_ScanParams.dwDecodeLedTime = Convert.ToUInt32(propertyValue);
                                        return;
                                    }
                                case "WaveFile":
                                    {
                                        // A non-string value would throw InvalidCastException
                                        // here; the WaveFile setter passes a string.
                                        m_Parent.m_ScanParams.szWaveFile = (string)propertyValue;
                                        return;
                                    }
                            }
                            // An unmatched name leaves the struct unchanged.
                            break;
                        }
                    case FEEDBACKTYPE.START:
                        {
                            switch (propertyName)
                            {
                                case "BeepTime":
                                    {
                                        m_Parent.m_ScanParams.dwStartBeepTime = Convert.ToUInt32(propertyValue);
                                        return;
                                    }
                                case "BeepFrequency":
                                    {
                                        m_Parent.m_ScanParams.dwStartBeepFrequency = Convert.ToUInt32(propertyValue);
                                        return;
                                    }
                                case "LedTime":
                                    {
                                        m_Parent.m_ScanParams.dwStartLedTime = Convert.ToUInt32(propertyValue);
                                        return;
                                    }
                                case "WaveFile":
                                    {
                                        m_Parent.m_ScanParams.szStartWaveFile = (string)propertyValue;
                                        return;
                                    }
                            }
                            break;
                        }
                    case FEEDBACKTYPE.PROCEED:
                        {
                            switch (propertyName)
                            {
                                case "BeepTime":
                                    {
                                        m_Parent.m_ScanParams.dwIntermedBeepTime = Convert.ToUInt32(propertyValue);
                                        return;
                                    }
                                case "BeepFrequency":
                                    {
                                        m_Parent.m_ScanParams.dwIntermedBeepFrequency = Convert.ToUInt32(propertyValue);
                                        return;
                                    }
                                case "LedTime":
                                    {
                                        m_Parent.m_ScanParams.dwIntermedLedTime = Convert.ToUInt32(propertyValue);
                                        return;
                                    }
                                case "WaveFile":
                                    {
                                        m_Parent.m_ScanParams.szIntermedWaveFile = (string)propertyValue;
                                        return;
                                    }
                            }
                            break;
                        }
                    case FEEDBACKTYPE.FAIL:
                        {
                            switch (propertyName)
                            {
                                case "BeepTime":
                                    {
                                        m_Parent.m_ScanParams.dwFatalBeepTime = Convert.ToUInt32(propertyValue);
                                        return;
                                    }
                                case "BeepFrequency":
                                    {
                                        m_Parent.m_ScanParams.dwFatalBeepFrequency = Convert.ToUInt32(propertyValue);
                                        return;
                                    }
                                case "LedTime":
                                    {
                                        m_Parent.m_ScanParams.dwFatalLedTime = Convert.ToUInt32(propertyValue);
                                        return;
                                    }
                                case "WaveFile":
                                    {
                                        m_Parent.m_ScanParams.szFatalWaveFile = (string)propertyValue;
                                        return;
                                    }
                            }
                            break;
                        }
                    case FEEDBACKTYPE.PROBLEM:
                        {
                            switch (propertyName)
                            {
                                case "BeepTime":
                                    {
                                        m_Parent.m_ScanParams.dwNonfatalBeepTime = Convert.ToUInt32(propertyValue);
                                        return;
                                    }
                                case "BeepFrequency":
                                    {
                                        m_Parent.m_ScanParams.dwNonfatalBeepFrequency = Convert.ToUInt32(propertyValue);
                                        return;
                                    }
                                case "LedTime":
                                    {
                                        m_Parent.m_ScanParams.dwNonfatalLedTime = Convert.ToUInt32(propertyValue);
                                        return;
                                    }
                                case "WaveFile":
                                    {
                                        m_Parent.m_ScanParams.szNonfatalWaveFile = (string)propertyValue;
                                        return;
                                    }
                            }
                            break;
                        }
                    case FEEDBACKTYPE.PROGRESS:
                        {
                            switch (propertyName)
                            {
                                case "BeepTime":
                                    {
                                        m_Parent.m_ScanParams.dwActivityBeepTime = Convert.ToUInt32(propertyValue);
                                        return;
                                    }
                                case "BeepFrequency":
                                    {
                                        m_Parent.m_ScanParams.dwActivityBeepFrequency = Convert.ToUInt32(propertyValue);
                                        return;
                                    }
                                case "LedTime":
                                    {
                                        m_Parent.m_ScanParams.dwActivityLedTime = Convert.ToUInt32(propertyValue);
                                        return;
                                    }
                                case "WaveFile":
                                    {
                                        m_Parent.m_ScanParams.szActivityWaveFile = (string)propertyValue;
                                        return;
                                    }
                            }
                            break;
                        }
                }
            }
        }
        /// <summary>
        /// Key that chooses a field group in GetFeedbackValue and SetFeedbackValue; it is separate
        /// from the public FEEDBACKTYPES used by the FeedbackType property.
        /// </summary>
        internal enum FEEDBACKTYPE
        {
            SUCCESS = 0,
            START = 1,
            PROCEED = 2,
            FAIL = 3,
            PROBLEM = 4,
            PROGRESS = 5
        }
        #endregion
    }
}
