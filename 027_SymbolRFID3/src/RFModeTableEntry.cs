namespace Symbol.RFID3
{
	/// <summary>
	/// Encapuslates an RF mode table entry.
	/// </summary>
	public class RFModeTableEntry
	{
		#region Fields

		/// <summary>
		/// Numeric fields start at zero and the flag at false until the capabilities call fills
		/// them in.
		/// </summary>
		internal uint				modeIdentifer		= 0;
		internal uint				bdrValue			= 0;
		internal MODULATION			modulation;
		internal DIVIDE_RATIO		divideRatio;
		internal FORWARD_LINK_MODULATION	forwardLinkModulationType;
		internal uint						pieValue			= 0;
		/// <summary>
		/// The Tari minimum, maximum and step describe a range of values and only apply to PR-ASK
		/// modes.
		/// </summary>
		internal uint						minTariValue		= 0;
		internal uint						maxTariValue		= 0;
		internal uint						stepTariValue		= 0;
		internal SPECTRAL_MASK_INDICATOR	spectralMaskIndicator;
		internal bool						epcHAGTCConformance	= false;

		#endregion 
		#region Constructors

		internal RFModeTableEntry()
		{
		}
		#endregion
		#region Properties

		/// <summary>
		/// Returns the mode identifier corresponding to the RF Mode.
		/// </summary>
		public uint ModeIdentifier						
		{
			get
			{
				return(modeIdentifer);
			}
		}

        /// <summary>
        /// Gets the bit rate associated with the RF mode entry.
        /// </summary>
		public uint BdrValue							
		{
			get
			{
				return(bdrValue);
			}
		}

        /// <summary>
        /// Gets the modulation associated with the RF mode entry.
        /// </summary>
		public MODULATION Modulation							
		{
			get
			{
				return(modulation);
			}
		}

		/// <summary>
		/// Returns the divide by 8 ratio associated with the DR bit in the Query command. 
		/// </summary>
		public DIVIDE_RATIO DivideRatio							
		{
			get
			{
				return(divideRatio);
			}
		}

		/// <summary>
		/// Returns the forward link modulation type ASK or PR ASK defined in C1G2.
		/// </summary>
		public FORWARD_LINK_MODULATION ForwardLinkModulationType							
		{
			get
			{
				return(forwardLinkModulationType);
			}
		}

		/// <summary>
		/// Returns the PIE value if the reader chooses to override the reader determined PIE value.
		/// </summary>
		public uint PieValue							
		{
			get
			{
				return(pieValue);
			}
		}

		/// <summary>
		/// Returns the minimum value of Tari in case of PRASK.
		/// </summary>
		public uint MinTariValue							
		{
			get
			{
				return(minTariValue);
			}
		}

		/// <summary>
		/// Returns the maximum value of Tari in case of PRASK.
		/// </summary>
		public uint MaxTariValue							
		{
			get
			{
				return(maxTariValue);
			}
		}

		/// <summary>
		/// Returns the step value of Tari in case of PRASK.
		/// </summary>
		public uint StepTariValue							
		{
			get
			{
				return(stepTariValue);
			}
		}

		/// <summary>
		/// Returns the Mask percentage converted to enum value spectralMask to simplify for the Application.
		/// </summary>
		public SPECTRAL_MASK_INDICATOR SpectralMaskIndicator				
		{
			get
			{
				return(spectralMaskIndicator);
			}
		}

		/// <summary>
		/// Returns whether the provided RF Mode entry has EPCHAGTC conformance.
		/// </summary>
		public bool EPCHAGTCConformance							
		{
			get
			{
				return(epcHAGTCConformance);
			}
		}
		#endregion
	}
}
