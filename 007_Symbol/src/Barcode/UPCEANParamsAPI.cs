/*
 * Holds the UPC/EAN decoder settings for one Reader in a UPC_EAN_PARAMS record and exposes each
 * field as a typed property, with attributes that supply display names, allowed values and help
 * text. A setter writes to the record only when the new value differs, and then it sets
 * m_bModified. SetParameters later sends the record through the reader's P/Invoke layer only when
 * that flag is set. Construction fills the record from the device, or in clone mode from the
 * reader's own UPCEANParamsAPI. Save returns such a clone and Restore puts its record back, and no
 * device call is made while the reader is simulating.
 */
using System;
using Symbol.Attributes;
using Symbol.Exceptions;

namespace Symbol.Barcode
{
  public class UPCEANParamsAPI : API
  {
    #region Fields
    /// <summary>
    /// Owning reader: it supplies Info.IsSimulating, the P/Invoke object, and the source record for
    /// clones.
    /// </summary>
    internal Reader m_clsReader;
    /// <summary>
    /// The record that every property reads and writes; it is passed by ref to GetUPCEANParameters
    /// and SetUPCEANParameters.
    /// </summary>
    internal UPC_EAN_PARAMS m_UPCEANParams;
    /// <summary>
    /// Set by any setter that changes a value and by Restore; SetParameters clears it.
    /// </summary>
    internal bool m_bModified;
    #endregion

    #region Constructors
    /// <summary>
    /// Starts from a default record, then reads the current settings from the device unless the
    /// reader is simulating.
    /// </summary>
    public UPCEANParamsAPI(Reader clsReader)
    {
      InitializeUPCEANParamsAPI(clsReader);
      GetParameters();
    }

    /// <summary>
    /// With bClone true the record is taken from clsReader.m_clsUPCEANParams, so the reader must
    /// already hold a UPCEANParamsAPI; with false it behaves like the public constructor.
    /// </summary>
    internal UPCEANParamsAPI(Reader clsReader, bool bClone)
    {
      InitializeUPCEANParamsAPI(clsReader);
      if (bClone)
      {
        this.m_UPCEANParams = clsReader.m_clsUPCEANParams.m_UPCEANParams;
      }
      else
      {
        GetParameters();
      }
    }

    /// <summary>
    /// Both constructors call this first, so the record and the modified flag are in a known state
    /// before they are filled.
    /// </summary>
    internal void InitializeUPCEANParamsAPI(Reader clsReader)
    {
      this.m_clsReader = clsReader;
      this.m_UPCEANParams = new UPC_EAN_PARAMS();
      m_bModified = false;
    }

    /// <summary>
    /// The clone's record comes from the reader's m_clsUPCEANParams instance, not from this
    /// object's own field.
    /// </summary>
    internal object Clone()
    {
      return new UPCEANParamsAPI(this.m_clsReader, true);
    }
    protected override object Save(bool bRecurseIntoSubClasses)
    {
      return Clone();
    }

    /// <summary>
    /// Marking the object modified makes the next SetParameters send the restored record to the
    /// device. A SaveInfo of another type fails the cast and leaves the record unchanged.
    /// </summary>
    protected override void Restore(object SaveInfo)
    {
      if (SaveInfo != null)
      {
        try
        {
          this.m_UPCEANParams = ((UPCEANParamsAPI)SaveInfo).m_UPCEANParams;
          this.m_bModified = true;
        }
        catch
        {
          //Not a problem, we were just trying to restore it...
        }
      }
    }

    /// <summary>
    /// Display label for this settings group.
    /// </summary>
    public override string Text
    {
      get
      {
        return "UPCEAN General";
      }
    }

    #endregion

    #region Properties
    [PropertyValue("All", UPCEAN.SecurityLevels.All)]
    [PropertyValue("Ambiguous", UPCEAN.SecurityLevels.Ambiguous)]
    [PropertyValue("None", UPCEAN.SecurityLevels.None)]
    [PropertyType(typeof(UPCEAN.SecurityLevels), "Barcode.UPCEAN.SecurityLevels")]
    [PropertyName("Security Level")]
    [HelpText("Allows the amount of security to be controlled for UPC/EAN labels.")]
    public UPCEAN.SecurityLevels SecurityLevel
    {
      get
      {
        // The raw uint field is cast straight to the enum, so a device value outside the listed
        // members comes back as an unnamed enum value.
        return (UPCEAN.SecurityLevels)m_UPCEANParams.dwSecurityLevel;
      }
      set
      {
        // Comparing first keeps an assignment of the current value from setting m_bModified; every
        // setter below follows this pattern.
        if (this.m_UPCEANParams.dwSecurityLevel != (uint)value)
        {
          this.m_UPCEANParams.dwSecurityLevel = (uint)value;
          this.m_bModified = true;
        }
      }
    }
    [PropertyValue("Disabled", DisabledEnabled.Disabled)]
    [PropertyValue("Enabled", DisabledEnabled.Enabled)]
    [PropertyName("Supplemental2")]
    [PropertyType(typeof(DisabledEnabled), "DisabledEnabled")]
    public DisabledEnabled Supplemental2
    {
      get
      {
        // The int field is cast directly to DisabledEnabled, and the setter writes the enum's int
        // value back.
        return (DisabledEnabled)m_UPCEANParams.bSupplemental2;
      }
      set
      {
        if (this.m_UPCEANParams.bSupplemental2 != (int)value)
        {
          this.m_UPCEANParams.bSupplemental2 = (int)value;
          this.m_bModified = true;
        }
      }
    }
    [PropertyValue("Disabled", DisabledEnabled.Disabled)]
    [PropertyValue("Enabled", DisabledEnabled.Enabled)]
    [PropertyName("Supplemental5")]
    [PropertyType(typeof(DisabledEnabled), "DisabledEnabled")]
    public DisabledEnabled Supplemental5
    {
      get
      {
        return (DisabledEnabled)m_UPCEANParams.bSupplemental5;
      }
      set
      {
        if (this.m_UPCEANParams.bSupplemental5 != (int)value)
        {
          this.m_UPCEANParams.bSupplemental5 = (int)value;
          this.m_bModified = true;
        }
      }
    }
    [PropertyValue("None", UPCEAN.SupplementalModes.None)]
    [PropertyValue("Auto", UPCEAN.SupplementalModes.Auto)]
    [PropertyValue("Always", UPCEAN.SupplementalModes.Always)]
    [PropertyValue("Smart", UPCEAN.SupplementalModes.Smart)]
    [PropertyValue("S_378_379", UPCEAN.SupplementalModes.S_378_379)]
    [PropertyValue("S_978_979", UPCEAN.SupplementalModes.S_978_979)]
    [PropertyValue("S_977", UPCEAN.SupplementalModes.S_977)]
    [PropertyValue("S_414_419_434_439", UPCEAN.SupplementalModes.S_414_419_434_439)]
    [PropertyType(typeof(UPCEAN.SupplementalModes), "SupplementalModes")]
    [PropertyName("Supplemental Mode")]
    public UPCEAN.SupplementalModes SupplementalMode
    {
      get
      {
        return (UPCEAN.SupplementalModes)m_UPCEANParams.dwSupplementalMode;
      }
      set
      {
        if (this.m_UPCEANParams.dwSupplementalMode != (uint)value)
        {
          this.m_UPCEANParams.dwSupplementalMode = (uint)value;
          this.m_bModified = true;
        }
      }
    }
    [PropertyType(typeof(int), "int")]
    [PropertyRange(2, 10, 1)]
    [PropertyName("Supplemental Retries")]
    public int SupplementalRetries
    {
      get
      {
        // The uint retry count is cast to int for callers.
        return (int)m_UPCEANParams.dwRetryCount;
      }
      set
      {
        // The setter itself rejects only values below zero. For example, 3 with a stored 2 stores
        // 3u and sets the flag, while a second 3 leaves the flag alone.
        if (value < 0)
        {
          throw new InvalidUsageException("Negative values are not allowed...");
        }
        else if ((int)this.m_UPCEANParams.dwRetryCount != value)
        {
          this.m_UPCEANParams.dwRetryCount = (uint)value;
          this.m_bModified = true;
        }
      }
    }
    [PropertyValue("Disabled", DisabledEnabled.Disabled)]
    [PropertyValue("Enabled", DisabledEnabled.Enabled)]
    [PropertyName("Random Wt Chk Digit")]
    [PropertyType(typeof(DisabledEnabled), "DisabledEnabled")]
    public DisabledEnabled RandomWeightCheckDigit
    {
      get
      {
        return (DisabledEnabled)m_UPCEANParams.bRandomWeightCheckDigit;
      }
      set
      {
        if (m_UPCEANParams.bRandomWeightCheckDigit != (int)value)
        {
          m_UPCEANParams.bRandomWeightCheckDigit = (int)value;
          this.m_bModified = true;
        }
      }
    }
    [PropertyValue("Disabled", DisabledEnabled.Disabled)]
    [PropertyValue("Enabled", DisabledEnabled.Enabled)]
    [PropertyName("Linear Decode")]
    [PropertyType(typeof(DisabledEnabled), "DisabledEnabled")]
    public DisabledEnabled LinearDecode
    {
      get
      {
        return (DisabledEnabled)m_UPCEANParams.bLinearDecode;
      }
      set
      {
        if (m_UPCEANParams.bLinearDecode != (int)value)
        {
          m_UPCEANParams.bLinearDecode = (int)value;
          this.m_bModified = true;
        }
      }
    }
    [PropertyValue("Disabled", DisabledEnabled.Disabled)]
    [PropertyValue("Enabled", DisabledEnabled.Enabled)]
    [PropertyName("Bookland Code")]
    [PropertyType(typeof(DisabledEnabled), "DisabledEnabled")]
    public DisabledEnabled BooklandCode
    {
      get
      {
        return (DisabledEnabled)m_UPCEANParams.bBookland;
      }
      set
      {
        if (m_UPCEANParams.bBookland != (int)value)
        {
          m_UPCEANParams.bBookland = (int)value;
          this.m_bModified = true;
        }
      }
    }
    [PropertyValue("Disabled", DisabledEnabled.Disabled)]
    [PropertyValue("Enabled", DisabledEnabled.Enabled)]
    [PropertyName("Coupon Code")]
    [PropertyType(typeof(DisabledEnabled), "DisabledEnabled")]
    public DisabledEnabled CouponCode
    {
      get
      {
        return (DisabledEnabled)m_UPCEANParams.bCoupon;
      }
      set
      {
        if (m_UPCEANParams.bCoupon != (int)value)
        {
          m_UPCEANParams.bCoupon = (int)value;
          this.m_bModified = true;
        }
      }
    }
    [PropertyType(typeof(UPCEAN.BooklandFormat), "BooklandFormat")]
    [PropertyName("Bookland Format")]
    [PropertyValue("BOOKLAND_FORMAT_ISBN_13", UPCEAN.BooklandFormat.BOOKLAND_FORMAT_ISBN_13)]
    [PropertyValue("BOOKLAND_FORMAT_ISBN_10", UPCEAN.BooklandFormat.BOOKLAND_FORMAT_ISBN_10)]
    public UPCEAN.BooklandFormat BooklandFormat
    {
      get
      {
        return (UPCEAN.BooklandFormat)m_UPCEANParams.dwBooklandFormat;
      }
      set
      {
        if (this.m_UPCEANParams.dwBooklandFormat != (uint)value)
        {
          this.m_UPCEANParams.dwBooklandFormat = (uint)value;
          this.m_bModified = true;
        }
      }
    }
    [PropertyValue("Disabled", DisabledEnabled.Disabled)]
    [PropertyValue("Enabled", DisabledEnabled.Enabled)]
    [PropertyType(typeof(DisabledEnabled), "DisabledEnabled")]
    [PropertyName("Convert RSS to UPCEAN")]
    public DisabledEnabled ConvertRSSToUPCEAN
    {
      get
      {
        return (DisabledEnabled)m_UPCEANParams.bConvertRSSToUPCEAN;
      }
      set
      {
        if (this.m_UPCEANParams.bConvertRSSToUPCEAN != (int)value)
        {
          this.m_UPCEANParams.bConvertRSSToUPCEAN = (int)value;
          this.m_bModified = true;
        }
      }
    }

    [PropertyValue("OLD", UPCEAN.COUPON_REPORT_MODES.OLD)]
    [PropertyValue("NEW", UPCEAN.COUPON_REPORT_MODES.NEW)]
    [PropertyValue("BOTH", UPCEAN.COUPON_REPORT_MODES.BOTH)]
    [PropertyName("Coupon Report Mode")]
    [PropertyType(typeof(UPCEAN.COUPON_REPORT_MODES), "COUPON_REPORT_MODES")]
    public UPCEAN.COUPON_REPORT_MODES CouponReportMode
    {
      get
      {
        return (UPCEAN.COUPON_REPORT_MODES)m_UPCEANParams.dwCouponReportMode;
      }
      set
      {
        // Same change check as the other setters, here on the uint coupon report mode.
        if (this.m_UPCEANParams.dwCouponReportMode != (uint)value)
        {
          this.m_UPCEANParams.dwCouponReportMode = (uint)value;
          this.m_bModified = true;
        }
      }
    } 
    #endregion

    #region Internal Functions
    /// <summary>
    /// Does nothing when unmodified. While simulating, it clears the flag without a device call, so
    /// those changes are not sent on a later call.
    /// </summary>
    internal void SetParameters()
    {
      if (m_bModified)
      {
        if (!m_clsReader.Info.IsSimulating)
        {
          this.m_clsReader.m_clsPInvokes.SetUPCEANParameters(ref this.m_UPCEANParams);
        }
        m_bModified = false;
      }
    }
    /// <summary>
    /// While simulating, the record keeps its current contents, which after construction are the
    /// defaults from InitializeUPCEANParamsAPI. This method does not touch m_bModified.
    /// </summary>
    internal void GetParameters()
    {
      if (!m_clsReader.Info.IsSimulating)
      {
        this.m_clsReader.m_clsPInvokes.GetUPCEANParameters(ref this.m_UPCEANParams);
      }
    } 
    #endregion
  }
}
