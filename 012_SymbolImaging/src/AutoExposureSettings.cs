using Symbol.Attributes;
using Symbol.Exceptions;

namespace Symbol.Imaging
{
	/// <summary>
	/// Stores all the settings related to auto exposure.
	/// </summary>
	public class AutoExposureSettings
	{
		/// <summary>
		/// Each property writes to the device and keeps a copy in the matching field. The getter
		/// reads the device again whenever an imager is present.
		/// </summary>
		Imager m_clsImager;

		internal int m_nFrameSkip;
		internal int m_nBrightness;
		internal int m_nSettle;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="imager"></param>
		public AutoExposureSettings(Imager imager)
		{
			if(imager == null)
			{
				throw new InvalidUsageException("The imager cannot be null. Specify a valid imager instance.");
			}
			m_clsImager	= imager;
		}

		/// <summary>
		/// Gets or sets the number of frames to skip when AutoExposure = TRUE
		/// </summary>
        [CapID(CapIDs.ACQCAP_AEFRAMESKIP)]
		public int FrameSkip
		{
			get
			{
				if(m_clsImager != null)
				{
					m_nFrameSkip	=  IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_AEFRAMESKIP);
				}
				return m_nFrameSkip;
			}
			set
			{
				// The check comes before the device write, so a negative value leaves both the
				// device and the cached field unchanged.
				if(value < 0)
				{
					throw new InvalidUsageException("Negative values are not allowed...");
				}

				if(m_clsImager != null)
				{
					IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_AEFRAMESKIP, value);
				}
				m_nFrameSkip = value;
			}
		}

		/// <summary>
		/// Gets or sets the auto exposure brightness value.
		/// </summary>
        [CapID(CapIDs.ACQCAP_BRIGHTNESS)]
		public int Brightness
		{
			get
			{
				if(m_clsImager != null)
				{
					m_nBrightness	= IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_BRIGHTNESS);
				}
				return m_nBrightness;
			}
			set
			{
				// The same rule applies here: a negative value throws before any state changes.
				if(value < 0)
				{
					throw new InvalidUsageException("Negative values are not allowed...");
				}

				if(m_clsImager != null)
				{
					IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_BRIGHTNESS, value);
				}
				m_nBrightness = value;
			}
		}

		/// <summary>
		/// Gets or sets the auto exposure settle.
		/// </summary>
        [CapID(CapIDs.ACQCAP_AESETTLE)]
		public int Settle
		{
			get
			{
				if(m_clsImager != null)
				{
					m_nSettle	= IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_AESETTLE);
				}
				return m_nSettle;
			}
			set
			{
				// The same rule applies here: a negative value throws before any state changes.
				if(value < 0)
				{
					throw new InvalidUsageException("Negative values are not allowed...");
				}

				if(m_clsImager != null)
				{
					IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_AESETTLE, value);
				}
				m_nSettle = value;
			}
		}
	}
}
