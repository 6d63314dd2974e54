/*
 * Wraps the scanner's scan-parameter block as an editable object and writes it back to the device.
 * A SCAN_PARAMS value is read through the reader's native calls when the object is built. Scalar
 * properties and a tree of per-event feedback objects change its fields and set a modified flag.
 * SetParameters then sends the whole block back only when that flag is set. Every
 * FeedbackPropertyInfo reaches the block through its m_Parent reference and holds none of its own
 * values, so changes made at any level of the tree end up in one place. Save and Restore capture
 * and reapply a snapshot.
 */
namespace Symbol.Barcode
{
  using System;
  using Symbol.Attributes;
	
  /// <summary>
  /// Top of the feedback tree; the nested FeedbackListPropertyInfo and FeedbackPropertyInfo objects
  /// both write into this instance's m_ScanParams.
  /// </summary>
  public class ScanParamsAPI : API
  {
    /// <summary>
    /// Reader whose native calls fill and send the parameter block, and whose Info.IsSimulating
    /// flag skips those calls.
    /// </summary>
    internal Reader m_clsReader;
    /// <summary>
    /// Working copy of the device parameters; every property getter and setter in this file,
    /// including the nested feedback classes, reads or writes this one field.
    /// </summary>
    internal SCAN_PARAMS m_ScanParams;
    /// <summary>
    /// Dirty flag: set by every setter and by Restore, and cleared only by SetParameters, so an
    /// unchanged object never causes a native write.
    /// </summary>
    internal bool m_bModified;

    /// <summary>
    /// Built once in InitializeScanParamsAPI with this instance as parent and returned as-is by the
    /// Feedback property.
    /// </summary>
    internal ScanParamsAPI.FeedbackListPropertyInfo m_FeedbackList;

    /// <summary>
    /// Initialisation must come before GetScanParams, because GetScanParams reads m_clsReader.
    /// </summary>
    public ScanParamsAPI(Reader r)
    {
      InitializeScanParamsAPI(r);
      GetScanParams();
    }

    /// <summary>
    /// With bClone true the block is taken from the reader's m_clsParameters instead of being
    /// fetched from the device, so a clone needs no native call.
    /// </summary>
    internal ScanParamsAPI(Reader r, bool bClone)
    {
      InitializeScanParamsAPI(r);
      if (bClone)
      {
        // The source is the reader's current Parameters object, not necessarily the instance that
        // called Clone.
        m_ScanParams = r.m_clsParameters.m_ScanParams;
        return;
      }
      GetScanParams();
    }

    /// <summary>
    /// Shared setup for both constructors; it sets up an empty block and a feedback list whose
    /// children all point back to this object.
    /// </summary>
    internal void InitializeScanParamsAPI(Reader clsReader)
    {
      m_clsReader = clsReader;
      m_ScanParams = new SCAN_PARAMS();
      // The feedback objects keep a reference to this instance rather than to the block, so they
      // still see the new block after GetScanParams replaces m_ScanParams.
      m_FeedbackList = new ScanParamsAPI.FeedbackListPropertyInfo(this);
    }

    /// <summary>
    /// Builds a new ScanParamsAPI through the clone constructor; Save returns it as the snapshot
    /// that Restore later reads.
    /// </summary>
    internal object Clone()
    {
      return new ScanParamsAPI(m_clsReader, true);
    }

    public override string Text
    {
      get
      {
        return "Parameters";
      }
    }

    /// <summary>
    /// The bRecurseIntoSubClasses argument is ignored; the snapshot is always a Clone of the whole
    /// parameter block.
    /// </summary>
    protected override object Save(bool bRecurseIntoSubClasses)
    {
      return this.Clone();
    }

    /// <summary>
    /// Null restores nothing. A SaveInfo that is not a ScanParamsAPI fails the cast before any
    /// assignment and is dropped by the empty catch, so the current values stay as they are.
    /// </summary>
    protected override void Restore(object SaveInfo)
    {
      if (SaveInfo == null)
        return;
      try
      {
        // The saved block replaces the whole working block, feedback fields included.
        this.m_ScanParams = ((ScanParamsAPI) SaveInfo).m_ScanParams;
        // Marking the object modified makes the next SetParameters send the restored values to the
        // device.
        this.m_bModified = true;
      }
      catch
      {
      }
    }

    /// <summary>
    /// The enum value is stored as an unsigned integer and cast back on read, so a raw value with
    /// no named CodeIdTypes member still comes back as that number.
    /// </summary>
    [PropertyType(typeof (CodeIdTypes), "CodeIdTypes"), HelpText("Allows selection of the type of code id prefix to be reported."), PropertyValue("None", CodeIdTypes.None), PropertyValue("Symbol", CodeIdTypes.Symbol), PropertyValue("AIM", CodeIdTypes.AIM), PropertyName("Code ID Type")]
    public CodeIdTypes CodeIdType
    {
      set
      {
        this.m_ScanParams.dwCodeIdType = (uint) value;
        this.SetModifiedFlag();
      }
      get
      {
        return (CodeIdTypes) this.m_ScanParams.dwCodeIdType;
      }
    }

    /// <summary>
    /// Same cast round trip as CodeIdType, on dwScanType.
    /// </summary>
    [PropertyValue("Foreground", ScanTypes.Foreground), PropertyName("Scan Type"), PropertyValue("Background", ScanTypes.Background), PropertyType(typeof (ScanTypes), "ScanTypes"), PropertyValue("Monitor", ScanTypes.Monitor), HelpText("Allows selection of the type scan to use.")]
    public ScanTypes ScanType
    {
      set
      {
        this.m_ScanParams.dwScanType = (uint) value;
        this.SetModifiedFlag();
      }
      get
      {
        return (ScanTypes) this.m_ScanParams.dwScanType;
      }
    }

    /// <summary>
    /// Shares dwFeedbackType with FeedbackType, so setting either one changes what the other
    /// reports.
    /// </summary>
    [PropertyType(typeof (DisabledEnabled), "DisabledEnabled"), HelpText("Allows selection of whether feedback will be produced locally (e.g. at the Reader)."), PropertyName("Local Feedback"), PropertyValue("Disabled", DisabledEnabled.Disabled), PropertyValue("Enabled", DisabledEnabled.Enabled)]
    public DisabledEnabled LocalFeedback
    {
      set
      {
        this.m_ScanParams.dwFeedbackType = (uint) value;
        this.SetModifiedFlag();
      }
      get
      {
        // Only zero reads as Disabled; any non-zero value, such as one written through
        // FeedbackType, reads as Enabled.
        if (this.m_ScanParams.dwFeedbackType == 0u)
          return DisabledEnabled.Disabled;
        return DisabledEnabled.Enabled;
      }
    }

    [PropertyClass(typeof (ScanParamsAPI.FeedbackListPropertyInfo), "FeedbackListPropertyInfo"), PropertyName("Feedback")]
    public ScanParamsAPI.FeedbackListPropertyInfo Feedback
    {
      get
      {
        return this.m_FeedbackList;
      }
    }

    /// <summary>
    /// Writes the raw value to the same field as LocalFeedback; for example, setting a non-zero
    /// FEEDBACKTYPES value here makes LocalFeedback report Enabled.
    /// </summary>
    public FEEDBACKTYPES FeedbackType
    {
      set
      {
        this.m_ScanParams.dwFeedbackType = (uint) value;
        this.SetModifiedFlag();
      }
      get
      {
        return (FEEDBACKTYPES) this.m_ScanParams.dwFeedbackType;
      }
    }

    /// <summary>
    /// Single entry point for marking the block dirty; the feedback setters call it on their
    /// parent.
    /// </summary>
    internal void SetModifiedFlag()
    {
      this.m_bModified = true;
    }

    /// <summary>
    /// Reloads the block from the device, discarding any unsent edits.
    /// </summary>
    internal void GetScanParams()
    {
      // In simulation the current block is kept as it is, so a simulated reader starts from the
      // empty block set up in InitializeScanParamsAPI.
      if (this.m_clsReader.Info.IsSimulating)
        return;
      this.m_ScanParams = new SCAN_PARAMS();
      // Both header size fields are set to the marshalled size of the block before it is passed by
      // reference to GetScanParameters.
      this.m_ScanParams.StructInfo.Allocated = System.Runtime.InteropServices.Marshal.SizeOf((object) this.m_ScanParams);
      this.m_ScanParams.StructInfo.Used = System.Runtime.InteropServices.Marshal.SizeOf((object) this.m_ScanParams);
      this.m_clsReader.m_clsPInvokes.GetScanParameters(ref this.m_ScanParams);
    }

    /// <summary>
    /// Sends edits to the device; callers can call it freely because an unmodified object returns
    /// at once.
    /// </summary>
    internal void SetParameters()
    {
      if (!this.m_bModified)
        return;
      // In simulation nothing is sent, but the flag below is still cleared, so the edits count as
      // applied.
      if (!this.m_clsReader.Info.IsSimulating)
        this.m_clsReader.m_clsPInvokes.SetScanParameters(this.m_ScanParams);
      // Cleared only after the native call returns; if SetScanParameters throws, the flag stays
      // set and a later call tries again.
      this.m_bModified = false;
    }

    /// <summary>
    /// Groups the six per-event feedback settings under one parent; it holds no values of its own.
    /// </summary>
    public class FeedbackListPropertyInfo : API
    {
      /// <summary>
      /// The ScanParamsAPI whose block all six children read and write.
      /// </summary>
      internal ScanParamsAPI m_Parent;
      internal ScanParamsAPI.FeedbackPropertyInfo m_DecodeStartFeedback;
      internal ScanParamsAPI.FeedbackPropertyInfo m_DecodeSuccessFeedback;
      internal ScanParamsAPI.FeedbackPropertyInfo m_DecodeProblemFeedback;
      internal ScanParamsAPI.FeedbackPropertyInfo m_DecodeProceedFeedback;
      internal ScanParamsAPI.FeedbackPropertyInfo m_DecodeProgressFeedback;
      internal ScanParamsAPI.FeedbackPropertyInfo m_DecodeFailFeedback;

      /// <summary>
      /// The children are built against the given parent, so they share its block.
      /// </summary>
      public FeedbackListPropertyInfo(ScanParamsAPI parent)
      {
        this.m_Parent = parent;
        this.InitializeFeedbackListPropertyInfo(parent);
      }

      /// <summary>
      /// With bClone the parent is replaced by a Clone of it, and the children are bound to that
      /// copy instead of the live object.
      /// </summary>
      internal FeedbackListPropertyInfo(ScanParamsAPI parent, bool bClone)
      {
        if (bClone)
          this.m_Parent = (ScanParamsAPI) parent.Clone();
        this.InitializeFeedbackListPropertyInfo(this.m_Parent);
      }

      /// <summary>
      /// Each child is tagged with one FEEDBACKTYPE, and that tag picks which group of block fields
      /// it reads and writes.
      /// </summary>
      internal void InitializeFeedbackListPropertyInfo(ScanParamsAPI parent)
      {
        this.m_DecodeStartFeedback = new ScanParamsAPI.FeedbackPropertyInfo(parent, ScanParamsAPI.FEEDBACKTYPE.START);
        this.m_DecodeSuccessFeedback = new ScanParamsAPI.FeedbackPropertyInfo(parent, ScanParamsAPI.FEEDBACKTYPE.SUCCESS);
        this.m_DecodeProblemFeedback = new ScanParamsAPI.FeedbackPropertyInfo(parent, ScanParamsAPI.FEEDBACKTYPE.PROBLEM);
        this.m_DecodeProceedFeedback = new ScanParamsAPI.FeedbackPropertyInfo(parent, ScanParamsAPI.FEEDBACKTYPE.PROCEED);
        this.m_DecodeProgressFeedback = new ScanParamsAPI.FeedbackPropertyInfo(parent, ScanParamsAPI.FEEDBACKTYPE.PROGRESS);
        this.m_DecodeFailFeedback = new ScanParamsAPI.FeedbackPropertyInfo(parent, ScanParamsAPI.FEEDBACKTYPE.FAIL);
      }

      public override string Text
      {
        get
        {
          return "Feedback";
        }
      }

      [PropertyName("Success"), PropertyClass(typeof (ScanParamsAPI.FeedbackPropertyInfo), "Feedback")]
      public ScanParamsAPI.FeedbackPropertyInfo Success
      {
        get
        {
          return this.m_DecodeSuccessFeedback;
        }
      }

      [PropertyName("Start"), PropertyClass(typeof (ScanParamsAPI.FeedbackPropertyInfo), "Feedback")]
      public ScanParamsAPI.FeedbackPropertyInfo Start
      {
        get
        {
          return this.m_DecodeStartFeedback;
        }
      }

      [PropertyClass(typeof (ScanParamsAPI.FeedbackPropertyInfo), "Feedback"), PropertyName("Proceed")]
      public ScanParamsAPI.FeedbackPropertyInfo Proceed
      {
        get
        {
          return this.m_DecodeProceedFeedback;
        }
      }

      [PropertyName("Fail"), PropertyClass(typeof (ScanParamsAPI.FeedbackPropertyInfo), "Feedback")]
      public ScanParamsAPI.FeedbackPropertyInfo Fail
      {
        get
        {
          return this.m_DecodeFailFeedback;
        }
      }

      [PropertyClass(typeof (ScanParamsAPI.FeedbackPropertyInfo), "Feedback"), PropertyName("Problem")]
      public ScanParamsAPI.FeedbackPropertyInfo Problem
      {
        get
        {
          return this.m_DecodeProblemFeedback;
        }
      }

      [PropertyName("Progress"), PropertyClass(typeof (ScanParamsAPI.FeedbackPropertyInfo), "Feedback")]
      public ScanParamsAPI.FeedbackPropertyInfo Progress
      {
        get
        {
          return this.m_DecodeProgressFeedback;
        }
      }

      /// <summary>
      /// Snapshot is a clone of this list, bound to a cloned parent.
      /// </summary>
      protected override object Save(bool bRecurseIntoSubClasses)
      {
        return this.Clone();
      }

      /// <summary>
      /// Copies four values per event from the saved list by going through the child setters, so
      /// each assignment also flags this list's parent as modified.
      /// </summary>
      protected override void Restore(object SaveInfo)
      {
        if (SaveInfo == null)
          return;
        // Assignments run in order; if one throws, for example on a negative saved value, the
        // earlier ones stay applied, the later ones are skipped, and the empty catch hides the
        // error.
        try
        {
          this.m_DecodeStartFeedback.BeepFrequency = ((ScanParamsAPI.FeedbackListPropertyInfo) SaveInfo).m_DecodeStartFeedback.BeepFrequency;
          this.m_DecodeStartFeedback.BeepTime = ((ScanParamsAPI.FeedbackListPropertyInfo) SaveInfo).m_DecodeStartFeedback.BeepTime;
          this.m_DecodeStartFeedback.LedTime = ((ScanParamsAPI.FeedbackListPropertyInfo) SaveInfo).m_DecodeStartFeedback.LedTime;
          this.m_DecodeStartFeedback.WaveFile = ((ScanParamsAPI.FeedbackListPropertyInfo) SaveInfo).m_DecodeStartFeedback.WaveFile;
          this.m_DecodeSuccessFeedback.BeepFrequency = ((ScanParamsAPI.FeedbackListPropertyInfo) SaveInfo).m_DecodeSuccessFeedback.BeepFrequency;
          this.m_DecodeSuccessFeedback.BeepTime = ((ScanParamsAPI.FeedbackListPropertyInfo) SaveInfo).m_DecodeSuccessFeedback.BeepTime;
          this.m_DecodeSuccessFeedback.LedTime = ((ScanParamsAPI.FeedbackListPropertyInfo) SaveInfo).m_DecodeSuccessFeedback.LedTime;
          this.m_DecodeSuccessFeedback.WaveFile = ((ScanParamsAPI.FeedbackListPropertyInfo) SaveInfo).m_DecodeSuccessFeedback.WaveFile;
          this.m_DecodeProblemFeedback.BeepFrequency = ((ScanParamsAPI.FeedbackListPropertyInfo) SaveInfo).m_DecodeProblemFeedback.BeepFrequency;
          this.m_DecodeProblemFeedback.BeepTime = ((ScanParamsAPI.FeedbackListPropertyInfo) SaveInfo).m_DecodeProblemFeedback.BeepTime;
          this.m_DecodeProblemFeedback.LedTime = ((ScanParamsAPI.FeedbackListPropertyInfo) SaveInfo).m_DecodeProblemFeedback.LedTime;
          this.m_DecodeProblemFeedback.WaveFile = ((ScanParamsAPI.FeedbackListPropertyInfo) SaveInfo).m_DecodeProblemFeedback.WaveFile;
          this.m_DecodeProceedFeedback.BeepFrequency = ((ScanParamsAPI.FeedbackListPropertyInfo) SaveInfo).m_DecodeProceedFeedback.BeepFrequency;
          this.m_DecodeProceedFeedback.BeepTime = ((ScanParamsAPI.FeedbackListPropertyInfo) SaveInfo).m_DecodeProceedFeedback.BeepTime;
          this.m_DecodeProceedFeedback.LedTime = ((ScanParamsAPI.FeedbackListPropertyInfo) SaveInfo).m_DecodeProceedFeedback.LedTime;
          this.m_DecodeProceedFeedback.WaveFile = ((ScanParamsAPI.FeedbackListPropertyInfo) SaveInfo).m_DecodeProceedFeedback.WaveFile;
          this.m_DecodeProgressFeedback.BeepFrequency = ((ScanParamsAPI.FeedbackListPropertyInfo) SaveInfo).m_DecodeProgressFeedback.BeepFrequency;
          this.m_DecodeProgressFeedback.BeepTime = ((ScanParamsAPI.FeedbackListPropertyInfo) SaveInfo).m_DecodeProgressFeedback.BeepTime;
          this.m_DecodeProgressFeedback.LedTime = ((ScanParamsAPI.FeedbackListPropertyInfo) SaveInfo).m_DecodeProgressFeedback.LedTime;
          this.m_DecodeProgressFeedback.WaveFile = ((ScanParamsAPI.FeedbackListPropertyInfo) SaveInfo).m_DecodeProgressFeedback.WaveFile;
          this.m_DecodeFailFeedback.BeepFrequency = ((ScanParamsAPI.FeedbackListPropertyInfo) SaveInfo).m_DecodeFailFeedback.BeepFrequency;
          this.m_DecodeFailFeedback.BeepTime = ((ScanParamsAPI.FeedbackListPropertyInfo) SaveInfo).m_DecodeFailFeedback.BeepTime;
          this.m_DecodeFailFeedback.LedTime = ((ScanParamsAPI.FeedbackListPropertyInfo) SaveInfo).m_DecodeFailFeedback.LedTime;
          this.m_DecodeFailFeedback.WaveFile = ((ScanParamsAPI.FeedbackListPropertyInfo) SaveInfo).m_DecodeFailFeedback.WaveFile;
        }
        catch
        {
        }
      }

      /// <summary>
      /// The new list's children read from the cloned parent, which the clone constructor fills
      /// from the reader's m_clsParameters.
      /// </summary>
      internal object Clone()
      {
        return new ScanParamsAPI.FeedbackListPropertyInfo(this.m_Parent, true);
      }
    }

    /// <summary>
    /// One feedback event's settings (beep time, beep frequency, LED time and wave file), exposed
    /// as typed properties over the parent's block.
    /// </summary>
    public class FeedbackPropertyInfo : API
    {
      internal ScanParamsAPI m_Parent;
      /// <summary>
      /// Chooses the block fields used by GetFeedbackValue and SetFeedbackValue; see the
      /// FEEDBACKTYPE enum for the mapping.
      /// </summary>
      internal ScanParamsAPI.FEEDBACKTYPE m_FeedBackType;

      internal FeedbackPropertyInfo(ScanParamsAPI parent, ScanParamsAPI.FEEDBACKTYPE feedbackType)
      {
        this.m_Parent = parent;
        this.m_FeedBackType = feedbackType;
      }

      /// <summary>
      /// Clone form: when bClone is false, m_Parent is left unassigned.
      /// </summary>
      internal FeedbackPropertyInfo(ScanParamsAPI parent, ScanParamsAPI.FEEDBACKTYPE feedbackType, bool bClone)
      {
        this.m_FeedBackType = feedbackType;
        if (!bClone)
          return;
        this.m_Parent = (ScanParamsAPI) parent.Clone();
      }

      public override string Text
      {
        get
        {
          return "Feedback";
        }
      }

      protected override object Save(bool bRecurseIntoSubClasses)
      {
        return this.Clone();
      }

      /// <summary>
      /// Restores the event kind as well as the values, so later edits go to the saved event's
      /// fields.
      /// </summary>
      protected override void Restore(object SaveInfo)
      {
        if (SaveInfo == null)
          return;
        try
        {
          // The kind is assigned first, so the four setters below write into the fields of the
          // restored kind.
          this.m_FeedBackType = ((ScanParamsAPI.FeedbackPropertyInfo) SaveInfo).m_FeedBackType;
          this.BeepFrequency = ((ScanParamsAPI.FeedbackPropertyInfo) SaveInfo).BeepFrequency;
          this.BeepTime = ((ScanParamsAPI.FeedbackPropertyInfo) SaveInfo).BeepTime;
          this.LedTime = ((ScanParamsAPI.FeedbackPropertyInfo) SaveInfo).LedTime;
          this.WaveFile = ((ScanParamsAPI.FeedbackPropertyInfo) SaveInfo).WaveFile;
        }
        catch
        {
        }
      }

      internal object Clone()
      {
        return new ScanParamsAPI.FeedbackPropertyInfo(this.m_Parent, this.m_FeedBackType, true);
      }

      /// <summary>
      /// The setter only rejects negatives; the 0 to 2000 range in the attribute is metadata and is
      /// not checked here.
      /// </summary>
      [PropertyType(typeof (int), "int"), PropertyName("Beep Time"), PropertyRange(0, 2000, 100)]
      public int BeepTime
      {
        set
        {
          // A negative value would fail in Convert.ToUInt32 below; this check throws a library
          // exception first, and the block is left unchanged.
          if (value < 0)
            throw new Symbol.Exceptions.InvalidUsageException("Negative values are not allowed...");
          // For example, setting BeepTime to 100 on the Success child stores 100 in
          // dwDecodeBeepTime and marks the parent dirty; the device receives it at the next
          // SetParameters.
          this.SetFeedbackValue(this.m_FeedBackType, "BeepTime", (object) value);
          this.m_Parent.SetModifiedFlag();
        }
        get
        {
          // Convert.ToInt32 returns 0 when GetFeedbackValue returns null, and throws
          // OverflowException if the stored value is above int.MaxValue.
          return Convert.ToInt32(this.GetFeedbackValue(this.m_FeedBackType, "BeepTime"));
        }
      }

      /// <summary>
      /// As with BeepTime, only negative values are rejected; the 2500 to 3500 range is not
      /// enforced.
      /// </summary>
      [PropertyName("Beep Frequency"), PropertyRange(2500, 3500, 10), PropertyType(typeof (int), "int")]
      public int BeepFrequency
      {
        set
        {
          if (value < 0)
            throw new Symbol.Exceptions.InvalidUsageException("Negative values are not allowed...");
          this.SetFeedbackValue(this.m_FeedBackType, "BeepFrequency", (object) value);
          this.m_Parent.SetModifiedFlag();
        }
        get
        {
          return Convert.ToInt32(this.GetFeedbackValue(this.m_FeedBackType, "BeepFrequency"));
        }
      }

      /// <summary>
      /// The property is typed int but stored through Convert.ToUInt32; negatives are rejected, and
      /// the 0 to 5000 range is not checked.
      /// </summary>
      [PropertyName("Led Time"), PropertyType(typeof (uint), "uint"), PropertyRange(0, 5000, 500)]
      public int LedTime
      {
        set
        {
          if (value < 0)
            throw new Symbol.Exceptions.InvalidUsageException("Negative values are not allowed...");
          this.SetFeedbackValue(this.m_FeedBackType, "LedTime", (object) value);
          this.m_Parent.SetModifiedFlag();
        }
        get
        {
          return Convert.ToInt32(this.GetFeedbackValue(this.m_FeedBackType, "LedTime"));
        }
      }

      /// <summary>
      /// No validation: the string, null included, is stored in the block field as given.
      /// </summary>
      [PropertyType(typeof (string), "string"), PropertyName(".WAV File")]
      public string WaveFile
      {
        set
        {
          this.SetFeedbackValue(this.m_FeedBackType, "WaveFile", (object) value);
          this.m_Parent.SetModifiedFlag();
        }
        get
        {
          // A direct cast; null passes through, so an unset path reads as null.
          return (string) this.GetFeedbackValue(this.m_FeedBackType, "WaveFile");
        }
      }

      /// <summary>
      /// Looks up one field by event kind and name. Mapping: START uses Start fields, SUCCESS uses
      /// Decode fields and szWaveFile, FAIL uses Fatal, PROBLEM uses Nonfatal, PROCEED uses
      /// Intermed and PROGRESS uses Activity.
      /// </summary>
      internal object GetFeedbackValue(ScanParamsAPI.FEEDBACKTYPE feedbackType, string propertyName)
      {
        switch (feedbackType)
        {
          case ScanParamsAPI.FEEDBACKTYPE.START:
            if (propertyName == "BeepTime")
              return (object) this.m_Parent.m_ScanParams.dwStartBeepTime;
            if (propertyName == "BeepFrequency")
              return (object) this.m_Parent.m_ScanParams.dwStartBeepFrequency;
            if (propertyName == "LedTime")
              return (object) this.m_Parent.m_ScanParams.dwStartLedTime;
            if (propertyName == "WaveFile")
              return (object) this.m_Parent.m_ScanParams.szStartWaveFile;
            break;
          case ScanParamsAPI.FEEDBACKTYPE.SUCCESS:
            if (propertyName == "BeepTime")
              return (object) this.m_Parent.m_ScanParams.dwDecodeBeepTime;
            if (propertyName == "BeepFrequency")
              return (object) this.m_Parent.m_ScanParams.dwDecodeBeepFrequency;
            if (propertyName == "LedTime")
              return (object) this.m_Parent.m_ScanParams.dwDecodeLedTime;
            if (propertyName == "WaveFile")
              return (object) this.m_Parent.m_ScanParams.szWaveFile;
            break;
          case ScanParamsAPI.FEEDBACKTYPE.FAIL:
            if (propertyName == "BeepTime")
              return (object) this.m_Parent.m_ScanParams.dwFatalBeepTime;
            if (propertyName == "BeepFrequency")
              return (object) this.m_Parent.m_ScanParams.dwFatalBeepFrequency;
            if (propertyName == "LedTime")
              return (object) this.m_Parent.m_ScanParams.dwFatalLedTime;
            if (propertyName == "WaveFile")
              return (object) this.m_Parent.m_ScanParams.szFatalWaveFile;
            break;
          case ScanParamsAPI.FEEDBACKTYPE.PROBLEM:
            if (propertyName == "BeepTime")
              return (object) this.m_Parent.m_ScanParams.dwNonfatalBeepTime;
            if (propertyName == "BeepFrequency")
              return (object) this.m_Parent.m_ScanParams.dwNonfatalBeepFrequency;
            if (propertyName == "LedTime")
              return (object) this.m_Parent.m_ScanParams.dwNonfatalLedTime;
            if (propertyName == "WaveFile")
              return (object) this.m_Parent.m_ScanParams.szNonfatalWaveFile;
            break;
          case ScanParamsAPI.FEEDBACKTYPE.PROCEED:
            if (propertyName == "BeepTime")
              return (object) this.m_Parent.m_ScanParams.dwIntermedBeepTime;
            if (propertyName == "BeepFrequency")
              return (object) this.m_Parent.m_ScanParams.dwIntermedBeepFrequency;
            if (propertyName == "LedTime")
              return (object) this.m_Parent.m_ScanParams.dwIntermedLedTime;
            if (propertyName == "WaveFile")
              return (object) this.m_Parent.m_ScanParams.szIntermedWaveFile;
            break;
          case ScanParamsAPI.FEEDBACKTYPE.PROGRESS:
            if (propertyName == "BeepTime")
              return (object) this.m_Parent.m_ScanParams.dwActivityBeepTime;
            if (propertyName == "BeepFrequency")
              return (object) this.m_Parent.m_ScanParams.dwActivityBeepFrequency;
            if (propertyName == "LedTime")
              return (object) this.m_Parent.m_ScanParams.dwActivityLedTime;
            if (propertyName == "WaveFile")
              return (object) this.m_Parent.m_ScanParams.szActivityWaveFile;
            break;
        }
        // Reached for a name that matches none of the four recognised names; the numeric getters
        // then read 0 and WaveFile reads null.
        return (object) null;
      }

      /// <summary>
      /// Mirror of GetFeedbackValue with the same kind-to-field mapping. Numbers go through
      /// Convert.ToUInt32 and strings through a direct cast. An unknown name or kind changes
      /// nothing.
      /// </summary>
      internal void SetFeedbackValue(ScanParamsAPI.FEEDBACKTYPE feedbackType, string propertyName, object propertyValue)
      {
        switch (feedbackType)
        {
          case ScanParamsAPI.FEEDBACKTYPE.START:
            if (propertyName == "BeepTime")
            {
              this.m_Parent.m_ScanParams.dwStartBeepTime = Convert.ToUInt32(propertyValue);
              break;
            }
            if (propertyName == "BeepFrequency")
            {
              this.m_Parent.m_ScanParams.dwStartBeepFrequency = Convert.ToUInt32(propertyValue);
              break;
            }
            if (propertyName == "LedTime")
            {
              this.m_Parent.m_ScanParams.dwStartLedTime = Convert.ToUInt32(propertyValue);
              break;
            }
            if (propertyName == "WaveFile")
            {
              this.m_Parent.m_ScanParams.szStartWaveFile = (string) propertyValue;
              break;
            }
            break;
          case ScanParamsAPI.FEEDBACKTYPE.SUCCESS:
            if (propertyName == "BeepTime")
            {
              this.m_Parent.m_ScanParams.dwDecodeBeepTime = Convert.ToUInt32(propertyValue);
              break;
            }
            if (propertyName == "BeepFrequency")
            {
              this.m_Parent.m_ScanParams.dwDecodeBeepFrequency = Convert.ToUInt32(propertyValue);
              break;
            }
            if (propertyName == "LedTime")
            {
              this.m_Parent.m_ScanParams.dwDecodeLedTime = Convert.ToUInt32(propertyValue);
              break;
            }
            if (propertyName == "WaveFile")
            {
              this.m_Parent.m_ScanParams.szWaveFile = (string) propertyValue;
              break;
            }
            break;
          case ScanParamsAPI.FEEDBACKTYPE.FAIL:
            if (propertyName == "BeepTime")
            {
              this.m_Parent.m_ScanParams.dwFatalBeepTime = Convert.ToUInt32(propertyValue);
              break;
            }
            if (propertyName == "BeepFrequency")
            {
              this.m_Parent.m_ScanParams.dwFatalBeepFrequency = Convert.ToUInt32(propertyValue);
              break;
            }
            if (propertyName == "LedTime")
            {
              this.m_Parent.m_ScanParams.dwFatalLedTime = Convert.ToUInt32(propertyValue);
              break;
            }
            if (propertyName == "WaveFile")
            {
              this.m_Parent.m_ScanParams.szFatalWaveFile = (string) propertyValue;
              break;
            }
            break;
          case ScanParamsAPI.FEEDBACKTYPE.PROBLEM:
            if (propertyName == "BeepTime")
            {
              this.m_Parent.m_ScanParams.dwNonfatalBeepTime = Convert.ToUInt32(propertyValue);
              break;
            }
            if (propertyName == "BeepFrequency")
            {
              this.m_Parent.m_ScanParams.dwNonfatalBeepFrequency = Convert.ToUInt32(propertyValue);
              break;
            }
            if (propertyName == "LedTime")
            {
              this.m_Parent.m_ScanParams.dwNonfatalLedTime = Convert.ToUInt32(propertyValue);
              break;
            }
            if (propertyName == "WaveFile")
            {
              this.m_Parent.m_ScanParams.szNonfatalWaveFile = (string) propertyValue;
              break;
            }
            break;
          case ScanParamsAPI.FEEDBACKTYPE.PROCEED:
            if (propertyName == "BeepTime")
            {
              this.m_Parent.m_ScanParams.dwIntermedBeepTime = Convert.ToUInt32(propertyValue);
              break;
            }
            if (propertyName == "BeepFrequency")
            {
              this.m_Parent.m_ScanParams.dwIntermedBeepFrequency = Convert.ToUInt32(propertyValue);
              break;
            }
            if (propertyName == "LedTime")
            {
              this.m_Parent.m_ScanParams.dwIntermedLedTime = Convert.ToUInt32(propertyValue);
              break;
            }
            if (propertyName == "WaveFile")
            {
              this.m_Parent.m_ScanParams.szIntermedWaveFile = (string) propertyValue;
              break;
            }
            break;
          case ScanParamsAPI.FEEDBACKTYPE.PROGRESS:
            if (propertyName == "BeepTime")
            {
              this.m_Parent.m_ScanParams.dwActivityBeepTime = Convert.ToUInt32(propertyValue);
              break;
            }
            if (propertyName == "BeepFrequency")
            {
              this.m_Parent.m_ScanParams.dwActivityBeepFrequency = Convert.ToUInt32(propertyValue);
              break;
            }
            if (propertyName == "LedTime")
            {
              this.m_Parent.m_ScanParams.dwActivityLedTime = Convert.ToUInt32(propertyValue);
              break;
            }
            if (propertyName == "WaveFile")
            {
              this.m_Parent.m_ScanParams.szActivityWaveFile = (string) propertyValue;
              break;
            }
            break;
        }
      }
    }

    /// <summary>
    /// Values are declared without explicit numbers, so they count up from zero in this order,
    /// starting with SUCCESS. Each constant picks one group of SCAN_PARAMS fields in the getter and
    /// setter switches.
    /// </summary>
    internal enum FEEDBACKTYPE
    {
      SUCCESS,
      START,
      PROCEED,
      FAIL,
      PROBLEM,
      PROGRESS,
    }
  }
}
