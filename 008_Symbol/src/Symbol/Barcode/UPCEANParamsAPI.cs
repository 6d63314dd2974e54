/*
 * Keeps an in-memory copy of a scanner's UPC/EAN decoding settings and moves it to and from the
 * device through the reader's platform-invoke layer. Public properties read and write fields of
 * one parameter block, and each setter raises a modified flag only when the stored value actually
 * changes. SetParameters pushes the block to the device only when that flag is set, and
 * GetParameters refreshes the block from the device. Both skip the device call while the reader
 * reports that it is simulating. Save and Restore let a caller snapshot the settings and hand them
 * back, with Restore marking them for the next write.
 */
using System;
using Symbol.Attributes;

namespace Symbol.Barcode
{
    /// <summary>
    /// Each property carries attribute metadata such as a name, type, listed values or range, while
    /// its getter and setter only cast between the enum or int type and the raw field of the
    /// parameter block.
    /// </summary>
    public class UPCEANParamsAPI : API
    {
        #region Self Management
        /// <summary>
        /// Owning reader, used for its simulation state, its platform-invoke wrapper and, when
        /// cloning, its own UPC/EAN settings object.
        /// </summary>
        internal Reader m_clsReader;
        /// <summary>
        /// Raw parameter block passed to the device by reference; every property reads or writes
        /// one of its fields.
        /// </summary>
        internal UPC_EAN_PARAMS m_UPCEANParams;
        /// <summary>
        /// Set when a setter changes a field or Restore installs saved settings, and cleared by
        /// SetParameters, which uses it to avoid a device write when nothing changed.
        /// </summary>
        internal bool m_bModified;

        /// <summary>
        /// Reads the current settings from the device at once, so the properties start out
        /// reflecting the scanner unless the reader is simulating, in which case the block keeps
        /// its newly created contents.
        /// </summary>
        public UPCEANParamsAPI(Reader clsReader)
        {
            InitializeUPCEANParamsAPI(clsReader);
            GetParameters();
        }

        /// <summary>
        /// With bClone true the new object takes the parameter block held by the reader's own
        /// UPC/EAN settings object and makes no device call; with false it behaves like the public
        /// constructor.
        /// </summary>
        internal UPCEANParamsAPI(Reader clsReader, bool bClone)
        {
            InitializeUPCEANParamsAPI(clsReader);
            if (bClone)
            {
                // The source is clsReader.m_clsUPCEANParams rather than the instance being cloned,
                // so that object must already exist on the reader.
                m_UPCEANParams      =   clsReader.m_clsUPCEANParams.m_UPCEANParams;
            }
            else
            {
                GetParameters();
            }
        }

        /// <summary>
        /// Must run before GetParameters, which needs m_clsReader, and starts the object unmodified
        /// so a fresh read is not written back on the next SetParameters.
        /// </summary>
        internal void InitializeUPCEANParamsAPI(Reader clsReader)
        {
            m_clsReader = clsReader;
            m_UPCEANParams = new UPC_EAN_PARAMS();
            m_bModified = false;
        }

        /// <summary>
        /// Goes through the cloning constructor, so the result holds the reader's current UPC/EAN
        /// block and starts with the modified flag cleared.
        /// </summary>
        internal object Clone()
        {
            return new UPCEANParamsAPI(m_clsReader, true);
        }

        /// <summary>
        /// bRecurseIntoSubClasses is ignored; the snapshot is always a clone.
        /// </summary>
        protected override object Save(bool bRecurseIntoSubClasses)
        {
            return this.Clone();
        }

        /// <summary>
        /// A null argument is ignored, and an argument that is not a UPCEANParamsAPI fails the cast
        /// inside the empty catch, leaving the current settings and flag untouched.
        /// </summary>
        protected override void  Restore(object SaveInfo)
        {
            if (SaveInfo != null)
            {
                try
                {
                    m_UPCEANParams      =   ((UPCEANParamsAPI)SaveInfo).m_UPCEANParams;
                    // Forcing the flag makes the next SetParameters send the restored block even
                    // if it matches the device; Restore itself does not write to the device.
                    m_bModified         =   true;
                }
                catch
                {
                }
            }
        }
        #endregion
        #region Properties Mananagement
        /// <summary>
        /// Fixed label for this settings group.
        /// </summary>
        public override string Text { get { return "UPCEAN General"; } }

        [PropertyType(typeof(UPCEAN.SecurityLevels), "Barcode.UPCEAN.SecurityLevels")]
        [PropertyName("Security Level")]
        [HelpText("Allows the amount of security to be controlled for UPC/EAN labels.")]
        [PropertyValue("None", UPCEAN.SecurityLevels.None)]
        [PropertyValue("Ambiguous", UPCEAN.SecurityLevels.Ambiguous)]
        [PropertyValue("All", UPCEAN.SecurityLevels.All)]
        public UPCEAN.SecurityLevels SecurityLevel 
        { 
            get {return (UPCEAN.SecurityLevels)m_UPCEANParams.dwSecurityLevel;}
            set
            {
                // Assigning the level that is already stored, such as All while All is held,
                // leaves m_bModified false, so no device write follows.
                if (m_UPCEANParams.dwSecurityLevel != (uint)value)
                {
                    m_UPCEANParams.dwSecurityLevel = (uint)value;
                    m_bModified = true;
                }
            }
        }

        [PropertyType(typeof(DisabledEnabled), "DisabledEnabled")]
        [PropertyName("Supplemental2")]
        [PropertyValue("Disabled", DisabledEnabled.Disabled)]
        [PropertyValue("Enabled", DisabledEnabled.Enabled)]
        public DisabledEnabled Supplemental2
        {
            get { return (DisabledEnabled)m_UPCEANParams.bSupplemental2; }
            set 
            { 
                // The enum is stored as an int and cast back by the getter, so any int the device
                // reports comes back as a DisabledEnabled value even if it has no named member.
                if ((int)m_UPCEANParams.bSupplemental2 != (int)value)
                {
                    m_UPCEANParams.bSupplemental2 = (int)value;
                    m_bModified = true;
                }
            }
        }

        [PropertyType(typeof(DisabledEnabled), "DisabledEnabled")]
        [PropertyName("Supplemental5")]
        [PropertyValue("Disabled", DisabledEnabled.Disabled)]
        [PropertyValue("Enabled", DisabledEnabled.Enabled)]
        public DisabledEnabled Supplemental5
        {
            get { return (DisabledEnabled)m_UPCEANParams.bSupplemental5; }
            set
            {
                if ((int)m_UPCEANParams.bSupplemental5 != (int)value)
                {
                    m_UPCEANParams.bSupplemental5 = (int)value;
                    m_bModified = true;
                }
            }
        }

        [PropertyType(typeof(UPCEAN.SupplementalModes), "SupplementalModes")]
        [PropertyName("Supplemental Mode")]
        [PropertyValue("None", UPCEAN.SupplementalModes.None)]
        [PropertyValue("Auto", UPCEAN.SupplementalModes.Auto)]
        [PropertyValue("Smart", UPCEAN.SupplementalModes.Smart)]
        [PropertyValue("S_378_379", UPCEAN.SupplementalModes.S_378_379)]
        [PropertyValue("S_978_979", UPCEAN.SupplementalModes.S_978_979)]
        [PropertyValue("S_977", UPCEAN.SupplementalModes.S_977)]
        [PropertyValue("S_414_419_434_439", UPCEAN.SupplementalModes.S_414_419_434_439)]
        [PropertyValue("Always", UPCEAN.SupplementalModes.Always)]
        public UPCEAN.SupplementalModes SupplementalMode
        {
            get {return(UPCEAN.SupplementalModes)m_UPCEANParams.dwSupplementalMode;}
            set
            {
                if (m_UPCEANParams.dwSupplementalMode != (uint)value)
                {
                    m_UPCEANParams.dwSupplementalMode = (uint)value;
                    m_bModified = true;
                }
            }
        }

        [PropertyType(typeof(int), "int")]
        [PropertyName("Supplemental Retries")]
        [PropertyRange(2, 10, 1)]
        public int SupplementalRetries
        {
            get { return (int)m_UPCEANParams.dwRetryCount; }
            set
            {
                // Only negatives are rejected; the 2 to 10 range in the attribute is not checked
                // here, so 0 or 11 would be stored and later sent.
                if( value < 0 ) 
                  throw new Symbol.Exceptions.InvalidUsageException("Negative values are not allowed...");

                // After the negative check the cast to uint keeps the number, so 5 is stored as 5.
                if ((uint)m_UPCEANParams.dwRetryCount != (uint)value)
                {
                    m_UPCEANParams.dwRetryCount = (uint)value;
                    m_bModified = true;
                }
            }
        }

        [PropertyType(typeof(DisabledEnabled), "DisabledEnabled")]
        [PropertyName("Random Wt Chk Digit")]
        [PropertyValue("Disabled", DisabledEnabled.Disabled)]
        [PropertyValue("Enabled", DisabledEnabled.Enabled)]
        public DisabledEnabled RandomWeightCheckDigit
        {
            get { return (DisabledEnabled)m_UPCEANParams.bRandomWeightCheckDigit; }
            set
            {
                if ((int)m_UPCEANParams.bRandomWeightCheckDigit != (int)value)
                {
                    m_UPCEANParams.bRandomWeightCheckDigit = (int)value;
                    m_bModified = true;
                }
            }
        }

        [PropertyType(typeof(DisabledEnabled), "DisabledEnabled")]
        [PropertyName("Linear Decode")]
        [PropertyValue("Disabled", DisabledEnabled.Disabled)]
        [PropertyValue("Enabled", DisabledEnabled.Enabled)]
        public DisabledEnabled LinearDecode
        {
            get { return (DisabledEnabled)m_UPCEANParams.bLinearDecode; }
            set
            {
                if ((int)m_UPCEANParams.bLinearDecode != (int)value)
                {
                    m_UPCEANParams.bLinearDecode = (int)value;
                    m_bModified = true;
                }
            }
        }

        [PropertyType(typeof(DisabledEnabled), "DisabledEnabled")]
        [PropertyName("Bookland Code")]
        [PropertyValue("Disabled", DisabledEnabled.Disabled)]
        [PropertyValue("Enabled", DisabledEnabled.Enabled)]
        public DisabledEnabled BooklandCode
        {
            get { return (DisabledEnabled)m_UPCEANParams.bBookland; }
            set 
            { 
                if ((int)m_UPCEANParams.bBookland != (int)value)
                {
                    m_UPCEANParams.bBookland = (int)value;
                    m_bModified = true;
                }
            }
        }

        [PropertyType(typeof(DisabledEnabled), "DisabledEnabled")]
        [PropertyName("Coupon Code")]
        [PropertyValue("Disabled", DisabledEnabled.Disabled)]
        [PropertyValue("Enabled", DisabledEnabled.Enabled)]
        public DisabledEnabled CouponCode
        {
            get { return (DisabledEnabled)m_UPCEANParams.bCoupon; }
            set 
            { 
                if ((int)m_UPCEANParams.bCoupon != (int)value)
                {
                    m_UPCEANParams.bCoupon = (int)value;
                    m_bModified = true;
                }
            }
        }

        [PropertyType(typeof(UPCEAN.BooklandFormat), "BooklandFormat")]
        [PropertyName("Bookland Format")]
        [PropertyValue("BOOKLAND_FORMAT_ISBN_13", UPCEAN.BooklandFormat.BOOKLAND_FORMAT_ISBN_13)]
        [PropertyValue("BOOKLAND_FORMAT_ISBN_10", UPCEAN.BooklandFormat.BOOKLAND_FORMAT_ISBN_10)]
        public UPCEAN.BooklandFormat BooklandFormat
        {
            get { return (UPCEAN.BooklandFormat)m_UPCEANParams.dwBooklandFormat; }
            set
            {
                if ((uint)m_UPCEANParams.dwBooklandFormat != (uint)value)
                {
                    m_UPCEANParams.dwBooklandFormat = (uint)value;
                    m_bModified = true;
                }
            }
        }

        [PropertyType(typeof(DisabledEnabled), "DisabledEnabled")]
        [PropertyName("Convert RSS to UPCEAN")]
        [PropertyValue("Disabled", DisabledEnabled.Disabled)]
        [PropertyValue("Enabled", DisabledEnabled.Enabled)]
        public DisabledEnabled ConvertRSSToUPCEAN
        {
            get { return (DisabledEnabled)m_UPCEANParams.bConvertRSSToUPCEAN; }
            set
            {
                if ((int)m_UPCEANParams.bConvertRSSToUPCEAN != (int)value)
                {
                    m_UPCEANParams.bConvertRSSToUPCEAN = (int)value;
                    m_bModified = true;
                }
            }
        }

        [PropertyType(typeof(UPCEAN.COUPON_REPORT_MODES), "COUPON_REPORT_MODES")]
        [PropertyName("Coupon Report Mode")]
        [PropertyValue("OLD", UPCEAN.COUPON_REPORT_MODES.OLD)]
        [PropertyValue("NEW", UPCEAN.COUPON_REPORT_MODES.NEW)]
        [PropertyValue("BOTH", UPCEAN.COUPON_REPORT_MODES.BOTH)]
        public UPCEAN.COUPON_REPORT_MODES CouponReportMode
        {
            get { return (UPCEAN.COUPON_REPORT_MODES)m_UPCEANParams.dwCouponReportMode; }
            set
            {
                // As with the other enum setters, any value is accepted, including ones outside
                // OLD, NEW and BOTH, because only the raw uint is compared and stored.
                if( (uint)m_UPCEANParams.dwCouponReportMode != (uint)value )
                {
                    m_UPCEANParams.dwCouponReportMode = (uint)value;
                    m_bModified = true;
                }
            }
        }
        #endregion
        #region C# interfacing to Flat API
        /// <summary>
        /// Call after changing properties to apply them; it does nothing while m_bModified is
        /// false.
        /// </summary>
        internal void SetParameters()
        {
            if (m_bModified)
            {
                // In simulation the device is skipped but the flag is still cleared below, so
                // edited values stay in memory only and are not resent by a later call.
                if (!m_clsReader.Info.IsSimulating)
                {
                        m_clsReader.m_clsPInvokes.SetUPCEANParameters(ref m_UPCEANParams);
                }
                m_bModified = false;
            }
        }

        /// <summary>
        /// m_bModified is left unchanged by this read.
        /// </summary>
        internal void GetParameters()
        {
            // When simulating, the block is left as it is, so values set through the properties
            // remain readable.
            if (!m_clsReader.Info.IsSimulating)
            {
                m_clsReader.m_clsPInvokes.GetUPCEANParameters(ref m_UPCEANParams);
            }
        }
        #endregion
    }
}
