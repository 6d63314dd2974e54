namespace Symbol.Barcode
{
	using System;

	/// <summary>
	/// This class acts as a wrapper to the SETUPCEANPARAMS structure.
	/// </summary>
	public class UPCEANParamsAPI : API
	{
		/// <summary>
		/// The reader object that this instance wraps
		/// </summary>
		internal Reader m_clsReader;

		/// <summary>
		/// The UPCEAN params structure
		/// </summary>
		internal UPC_EAN_PARAMS m_UPCEANParams;
		
		/// <summary>
		/// Was this params structure modified?
		/// </summary>
		internal bool m_bModified;

		/// <summary>
		/// External constructor
		/// </summary>
		/// <param name="clsReader">The reader object</param>
		public UPCEANParamsAPI(Reader clsReader)
		{
			// Initialization must run first so GetParameters has a reader and a structure to fill.
			InitializeUPCEANParamsAPI(clsReader);
			GetParameters();
		}

		/// <summary>
		/// Special Clone constructor
		/// </summary>
		/// <param name="clsReader">The reader object</param>
		/// <param name="bClone">Supposed to be true ALWAYS</param>
		internal UPCEANParamsAPI(Reader clsReader, bool bClone)
		{
			InitializeUPCEANParamsAPI(clsReader);
			if (bClone)
			{
				// The clone copies the reader's current UPC_EAN_PARAMS instead of reading the
				// device, so the snapshot reflects pending unsent edits as well. This reads
				// clsReader.m_clsUPCEANParams, so that member must already be set when a clone is
				// made.
				m_UPCEANParams = clsReader.m_clsUPCEANParams.m_UPCEANParams;
				return;
			}
			// Reached only when bClone is false, which makes this behave like the public
			// constructor and read the settings from the device.
			GetParameters();
		}
		
		/// <summary>
		/// Common constructor
		/// </summary>
		/// <param name="clsReader">The reader object</param>
		internal void InitializeUPCEANParamsAPI(Reader clsReader)
		{
			m_clsReader = clsReader;
			m_UPCEANParams = new UPC_EAN_PARAMS();
			m_bModified = false;
		}

		/// <summary>
		/// Creates a copy of this object.
		/// </summary>
		/// <returns>A clone object.</returns> 
		internal object Clone()
		{
			// Clone always passes true, so the copy never queries the device and starts
			// unmodified.
			return new UPCEANParamsAPI(m_clsReader, true);
		}

		/// <summary>
		/// Implementation of base class API abstract method.
		/// Saves the UPCEAN parameters.
		/// </summary>
		/// <param name="bRecurseIntoSubClasses">Not used for UPCEAN parameters</param>
		/// <returns>A save state object.</returns> 
		protected override object Save(bool bRecurseIntoSubClasses)
		{
			// The flag is ignored; the snapshot is a whole copy of the parameter structure, since
			// there is no nested settings object beneath it.
			return Clone();
		}

		/// <summary>
		/// Implementation of base class API abstract method.
		/// Restores the explicit UPCEAN parameters.
		/// </summary>
		/// <param name="SaveInfo">The save state object to be used to restore from.</param>
		protected override void Restore(object SaveInfo)
		{			
			if (SaveInfo != null)
			{
				try
				{
					// A snapshot taken from another wrapper restores its whole structure; marking
					// it modified makes the next SetParameters push it to the device even if
					// values match. A SaveInfo of any other type makes the cast fail, and the
					// catch leaves the current values untouched.
					m_UPCEANParams = ((UPCEANParamsAPI) SaveInfo).m_UPCEANParams;
					m_bModified = true;
				}
				catch{};
			}
		}

		/// <summary>
		/// Implementation of base class API overridden property.
		/// Returns diagnostic text.
		/// </summary>
		public override string Text
		{
			get
			{
				return "UPCEAN General";
			}
		}

		/// <summary>
		/// Allows the amount of security to be controlled for UPC/EAN labels.
		/// </summary>
		[Symbol.Attributes.PropertyName("Security Level")]
		[Symbol.Attributes.PropertyType(typeof(UPCEAN.SecurityLevels), "Barcode.UPCEAN.SecurityLevels")]
		[Symbol.Attributes.PropertyValue("None", UPCEAN.SecurityLevels.None)]
		[Symbol.Attributes.PropertyValue("Ambiguous", UPCEAN.SecurityLevels.Ambiguous)]
		[Symbol.Attributes.PropertyValue("All", UPCEAN.SecurityLevels.All)]
		[Symbol.Attributes.HelpText("Allows the amount of security to be controlled for UPC/EAN labels.")]
		public UPCEAN.SecurityLevels SecurityLevel
		{
			get
			{
				// The getter casts the raw field directly, so a device value outside the enum's
				// members comes back as an unnamed enum value rather than an error.
				return ((UPCEAN.SecurityLevels) m_UPCEANParams.dwSecurityLevel);
			}
			set
			{
				// Every setter writes and marks the structure modified only when the value
				// differs, so assigning the current value never causes a device write.
				if (m_UPCEANParams.dwSecurityLevel != (uint) value)
				{
					m_UPCEANParams.dwSecurityLevel = (uint) value;
					m_bModified = true;
				}
			}
		}

		/// <summary>
		/// Determines whether to Enable or Disable the decode of the Supplemental 2 digit barcode extension.
		/// </summary>
		[Symbol.Attributes.PropertyName("Supplemental2")]
		[Symbol.Attributes.PropertyType(typeof(DisabledEnabled), "DisabledEnabled")]
		[Symbol.Attributes.PropertyValue("Disabled", DisabledEnabled.Disabled)]
		[Symbol.Attributes.PropertyValue("Enabled", DisabledEnabled.Enabled)]
		public DisabledEnabled Supplemental2
		{
			get
			{
				return ((DisabledEnabled) m_UPCEANParams.bSupplemental2);
			}
			set
			{
				// The enum value is stored as its integer form in the structure field; any enum
				// value is accepted without range checks.
				if (m_UPCEANParams.bSupplemental2 != (int) value)
				{
					m_UPCEANParams.bSupplemental2 = (int) value;
					m_bModified = true;
				}
			}
		}

		/// <summary>
		/// Determines whether to Enable or Disable the decode of the Supplemental 5 digit barcode extension.
		/// </summary>
		[Symbol.Attributes.PropertyName("Supplemental5")]
		[Symbol.Attributes.PropertyType(typeof(DisabledEnabled), "DisabledEnabled")]
		[Symbol.Attributes.PropertyValue("Disabled", DisabledEnabled.Disabled)]
		[Symbol.Attributes.PropertyValue("Enabled", DisabledEnabled.Enabled)]
		public DisabledEnabled Supplemental5
		{
			get
			{
				return ((DisabledEnabled) m_UPCEANParams.bSupplemental5);
			}
			set
			{
				if (m_UPCEANParams.bSupplemental5 != (int) value)
				{
					m_UPCEANParams.bSupplemental5 = (int) value;
					m_bModified = true;
				}
			}
		}

		/// <summary>
		/// Allows you to control the required length of a UPC Supplemental barcode extension before a bar 
		/// code label can be decoded.
		/// </summary>
		[Symbol.Attributes.PropertyName("Supplemental Mode")]
		[Symbol.Attributes.PropertyType(typeof(UPCEAN.SupplementalModes), "SupplementalModes")]
		[Symbol.Attributes.PropertyValue("None", UPCEAN.SupplementalModes.None)]
		[Symbol.Attributes.PropertyValue("Always", UPCEAN.SupplementalModes.Always)]
		[Symbol.Attributes.PropertyValue("Auto", UPCEAN.SupplementalModes.Auto)]
		[Symbol.Attributes.PropertyValue("Smart", UPCEAN.SupplementalModes.Smart)]
		[Symbol.Attributes.PropertyValue("S_378_379", UPCEAN.SupplementalModes.S_378_379)]
		[Symbol.Attributes.PropertyValue("S_978_979", UPCEAN.SupplementalModes.S_978_979)]
		[Symbol.Attributes.PropertyValue("S_977", UPCEAN.SupplementalModes.S_977)]
		[Symbol.Attributes.PropertyValue("S_414_419_434_439", UPCEAN.SupplementalModes.S_414_419_434_439)]
		public UPCEAN.SupplementalModes SupplementalMode
		{
			get
			{
				return ((UPCEAN.SupplementalModes) m_UPCEANParams.dwSupplementalMode);
			}
			set
			{
				if (m_UPCEANParams.dwSupplementalMode != (uint) value)
				{
					m_UPCEANParams.dwSupplementalMode = (uint) value;
					m_bModified = true;
				}
			}
		}
		
		/// <summary>
		/// Allows you to control the threshold required before the scanner can report a 'no decode' condition.
		/// If a UPC or EAN barcode label with a Supplemental extension (Supplemental 2 or Supplemental 5 barcode) 
		/// is read, and the retry count (or higher) is never reached during the scan attempt, the scanner will 
		/// output the UPC label without the Supplemental extension. 
		/// </summary>
		[Symbol.Attributes.PropertyName("Supplemental Retries")]
		[Symbol.Attributes.PropertyType(typeof(int), "int")]
		[Symbol.Attributes.PropertyRange(2, 10, 1)]
		public int SupplementalRetries
		{
			get
			{
				return ((int) m_UPCEANParams.dwRetryCount);
			}
			set
			{
				// Only negatives are refused here; the 2 to 10 range in the attribute is display
				// metadata and is not enforced, so 0, 1 or 11 are stored as given.
				if (value < 0)
				{
					throw new Exceptions.InvalidUsageException("Negative values are not allowed...");
				}

				// Comparing as int keeps an unchanged value from setting the modified flag. After
				// the check, the non-negative int converts to uint without loss, for example 5
				// stays 5.
				if ((int) m_UPCEANParams.dwRetryCount != value)
				{
					m_UPCEANParams.dwRetryCount = (uint) value;
					m_bModified = true;
				}
			}
		}
		
		/// <summary>
		/// Determines whether to Enable or Disable the decode of a barcode that includes a Random Weight 
		/// Check Digit.
		/// </summary>
		[Symbol.Attributes.PropertyName("Random Wt Chk Digit")]
		[Symbol.Attributes.PropertyType(typeof(DisabledEnabled), "DisabledEnabled")]
		[Symbol.Attributes.PropertyValue("Disabled", DisabledEnabled.Disabled)]
		[Symbol.Attributes.PropertyValue("Enabled", DisabledEnabled.Enabled)]
		public DisabledEnabled RandomWeightCheckDigit
		{
			get
			{
				return ((DisabledEnabled) m_UPCEANParams.bRandomWeightCheckDigit);
			}
			set
			{
				if (m_UPCEANParams.bRandomWeightCheckDigit != (int) value)
				{
					m_UPCEANParams.bRandomWeightCheckDigit = (int) value;
					m_bModified = true;
				}
			}
		}

		/// <summary>
		/// Determines whether to Enable or Disable the decode of linear UPC and EAN barcode labels.
		/// </summary>
		[Symbol.Attributes.PropertyName("Linear Decode")]
		[Symbol.Attributes.PropertyType(typeof(DisabledEnabled), "DisabledEnabled")]
		[Symbol.Attributes.PropertyValue("Disabled", DisabledEnabled.Disabled)]
		[Symbol.Attributes.PropertyValue("Enabled", DisabledEnabled.Enabled)]
		public DisabledEnabled LinearDecode
		{
			get
			{
				return ((DisabledEnabled) m_UPCEANParams.bLinearDecode);
			}
			set
			{
				if (m_UPCEANParams.bLinearDecode != (int) value)
				{
					m_UPCEANParams.bLinearDecode = (int) value;
					m_bModified = true;
				}
			}
		}

		/// <summary>
		/// Determines whether to Enable or Disable the decode of UPC and EAN Bookland barcode labels.
		/// </summary>
		[Symbol.Attributes.PropertyName("Bookland Code")]
		[Symbol.Attributes.PropertyType(typeof(DisabledEnabled), "DisabledEnabled")]
		[Symbol.Attributes.PropertyValue("Disabled", DisabledEnabled.Disabled)]
		[Symbol.Attributes.PropertyValue("Enabled", DisabledEnabled.Enabled)]
		public DisabledEnabled BooklandCode
		{
			get
			{
				return ((DisabledEnabled) m_UPCEANParams.bBookland);
			}
			set
			{
				if (m_UPCEANParams.bBookland != (int) value)
				{
					m_UPCEANParams.bBookland = (int) value;
					m_bModified = true;
				}
			}
		}

		/// <summary>
		/// Determines whether to Enable or Disable the decode of Coupon UPC barcode labels.
		/// </summary>
		[Symbol.Attributes.PropertyName("Coupon Code")]
		[Symbol.Attributes.PropertyType(typeof(DisabledEnabled), "DisabledEnabled")]
		[Symbol.Attributes.PropertyValue("Disabled", DisabledEnabled.Disabled)]
		[Symbol.Attributes.PropertyValue("Enabled", DisabledEnabled.Enabled)]
		public DisabledEnabled CouponCode
		{
			get
			{
				return ((DisabledEnabled) m_UPCEANParams.bCoupon);
			}
			set
			{
				if (m_UPCEANParams.bCoupon != (int) value)
				{
					m_UPCEANParams.bCoupon = (int) value;
					m_bModified = true;
				}
			}
		}

		/// <summary>
		/// Format to be used if BooklandCode is enabled.
		/// </summary>
		[Symbol.Attributes.PropertyName("Bookland Format")]
		[Symbol.Attributes.PropertyType(typeof(UPCEAN.BooklandFormat), "BooklandFormat")]
		[Symbol.Attributes.PropertyValue("BOOKLAND_FORMAT_ISBN_10", UPCEAN.BooklandFormat.BOOKLAND_FORMAT_ISBN_10)]
		[Symbol.Attributes.PropertyValue("BOOKLAND_FORMAT_ISBN_13", UPCEAN.BooklandFormat.BOOKLAND_FORMAT_ISBN_13)]
		public UPCEAN.BooklandFormat BooklandFormat
		{
			get
			{
				return ((UPCEAN.BooklandFormat) m_UPCEANParams.dwBooklandFormat);
			}
			set
			{
				if (m_UPCEANParams.dwBooklandFormat != (uint) value)
				{
					m_UPCEANParams.dwBooklandFormat = (uint) value;
					m_bModified = true;
				}
			}
		}

		/// <summary>
		/// Determines whether to Enable or Disable the conversion of RSS barcodes to EAN-UPC barcodes.
		/// </summary>
		[Symbol.Attributes.PropertyName("Convert RSS to UPCEAN")]
		[Symbol.Attributes.PropertyType(typeof(DisabledEnabled), "DisabledEnabled")]
		[Symbol.Attributes.PropertyValue("Disabled", DisabledEnabled.Disabled)]
		[Symbol.Attributes.PropertyValue("Enabled", DisabledEnabled.Enabled)]
		public DisabledEnabled ConvertRSSToUPCEAN
		{
			get
			{
				return ((DisabledEnabled) m_UPCEANParams.bConvertRSSToUPCEAN);
			}
			set
			{
				if (m_UPCEANParams.bConvertRSSToUPCEAN != (int) value)
				{
					m_UPCEANParams.bConvertRSSToUPCEAN = (int) value;
					m_bModified = true;
				}
			}
		}
        
        /// <summary>
        /// Coupon report Mode. Controls the style of Coupon GS1 128 coupon variants reported. The NEW style includes several all-numeric variants
        /// (equivalent to digit pair 99 - 97) and the complete Databar expanded coupon. The OLD style is mostly alphanumeric (equivalent to
        /// digit pair 96).
        /// </summary>
        [Symbol.Attributes.PropertyName("Coupon Report Mode")]
        [Symbol.Attributes.PropertyType(typeof(UPCEAN.COUPON_REPORT_MODES), "COUPON_REPORT_MODES")]
        [Symbol.Attributes.PropertyValue("OLD", UPCEAN.COUPON_REPORT_MODES.OLD)]
        [Symbol.Attributes.PropertyValue("NEW", UPCEAN.COUPON_REPORT_MODES.NEW)]
        [Symbol.Attributes.PropertyValue("BOTH", UPCEAN.COUPON_REPORT_MODES.BOTH)]
        public UPCEAN.COUPON_REPORT_MODES CouponReportMode
        {
            get
            {
                return ((UPCEAN.COUPON_REPORT_MODES)m_UPCEANParams.dwCouponReportMode);
            }
            set
            {
                if (m_UPCEANParams.dwCouponReportMode != (uint)value)
                {
                    m_UPCEANParams.dwCouponReportMode = (uint)value;
                    m_bModified = true;
                }
            }
        }

		/// <summary>
		/// Sets the UPCEANParams structure.
		/// </summary>
		internal void SetParameters()
		{
			// Only pending changes are written, so repeated calls without edits never touch the
			// device.
			if (m_bModified)
			{
				// In simulation the device call is skipped entirely, but the structure in memory
				// still holds the edited values that the getters return.
				if (!m_clsReader.Info.IsSimulating)
				{
					m_clsReader.m_clsPInvokes.SetUPCEANParameters(ref m_UPCEANParams);
				}
				// The flag is cleared even when simulating, so edits made in simulation count as
				// applied and are not written later if simulation ends.
				m_bModified = false;
			}
		}

		/// <summary>
		/// Gets the UPCEANParams structure.
		/// </summary>
		internal void GetParameters()
		{
			// When simulating, the structure keeps its freshly constructed values, or whatever was
			// copied in by clone or restore.
			if (!m_clsReader.Info.IsSimulating)
			{
				// The structure is passed by reference, so the device call fills this instance's
				// copy in place.
				m_clsReader.m_clsPInvokes.GetUPCEANParameters(ref m_UPCEANParams);
			}
		}
	}
}
