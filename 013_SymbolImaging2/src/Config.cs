namespace Symbol.Imaging2
{
  using System;
  using System.Windows.Forms;
  using System.Runtime.InteropServices;
  using System.Collections;

  /// <summary>
  /// Sub-class of <see cref="Capture"/> which hosts the all capabilites and the activators
  /// </summary>
  /// <remarks>
  /// Only the imager specific capabilities are exposed and only the capabilites which are supported on the host platform are avilable for configuration through the SDK. <br></br>
  /// Some image capabilities are mutually exclusive; for example <see href="Config.ImageCapability.CropWidthClass.html">CropWidth</see> and <see href="Config.ImageCapability.MatchVFCapCropClass.html">MatchVFCapCrop</see>. Altering one capability may implicity alter the other. 
  /// </remarks>
  public class Config
  {

    #region Attributes

    internal     Config.DeviceCapabilityClass       pDeviceCapability;
    internal     Config.AcquisitionCapabilityClass  pAcquisitionCapability;
    internal     Config.ImageCapabilityClass        pImageCapability;
    internal     Config.ViewfinderCapabilityClass   pViewfinderCapability;
    internal     Config.ActivatorsClass             pCaptureActivators; 


    internal     CapIDs[]                           m_aSupportedCaps;
    internal     Config.CapabilityClass[]           m_AvailableCapabilities;
    private       PInvokes                           PIObject;
    #endregion

    #region Constructor

    internal Config(PInvokes PInvokes)
    {
      // Activators are built eagerly because they hold only managed defaults and make no native
      // calls. The capability groups are built on first access instead.
      this.pCaptureActivators   = new Config.ActivatorsClass();
      this.PIObject = PInvokes;
    }

    /// <summary>
    /// Provides information about the capabilities which are supported.
    /// </summary>
    /// <remarks>
    /// This is a list of all the capabilities of type <see cref="Config.CapabilityClass"/> which are supported on the current targetted device. 
    /// </remarks>
    public Config.CapabilityClass[] AvailableCapabilities
    {
      get 
      {
        // The supported-id list is fetched once per Config and cached. Capabilities the device
        // adds or drops later are not seen by this instance.
        if (this.m_aSupportedCaps == null)
        {
          //Fetch all the supported capabilites
          CAPINFO capinfo = new CAPINFO();
          // dwAllocated must hold the managed size of the structure before the call, so the native
          // side knows how much it may fill in.
          capinfo.StructInfo.dwAllocated = (uint)Marshal.SizeOf(capinfo);
          PIObject.GetCapInfo(10000,ref capinfo);
          // The container size reported by the first call sets how many entries the second call
          // returns.
          int[] caps = PIObject.GetCapArray(10000,(int)capinfo.dwContainerSize);

          //Create a list of our own caps
          ArrayList localCaps = new ArrayList();
          // Ids are kept in the order the device reports them.
          foreach(int invalue in caps)
          {
            // Ids that have no member in CapIDs are dropped silently, so the result can be shorter
            // than the device list.
            if (Enum.IsDefined(typeof(CapIDs),invalue))
            {
              localCaps.Add((CapIDs)invalue);
            }
          }

          //Convert the local arraylist to a CapIDs array
          m_aSupportedCaps = new CapIDs[localCaps.Count];
          // An empty device list yields an empty array, not null, so this block runs only once.
          localCaps.CopyTo(m_aSupportedCaps, 0);
        }

        // This is cached separately from the id list. The wrapper list is built once and then
        // always returned as the same array instance.
        if (this.m_AvailableCapabilities == null)
        {
          ArrayList tempAvailableCaps = new ArrayList();
          // The output follows the order of the supported-id list. An id with no case below is
          // skipped, so the result can be shorter than m_aSupportedCaps.
          for (int i=0;i < this.m_aSupportedCaps.Length;i++)
          {
            switch (m_aSupportedCaps[i])
            {
              // Device Capablities
              case CapIDs.DEVCAP_BITORDER:
              {
                // The first touch of a group property builds every wrapper in that group, and each
                // wrapper queries the device in its constructor.
                tempAvailableCaps.Add( this.DeviceCapability.BitOrder);
                break;
              }
              case CapIDs.DEVCAP_COLORFORMAT:
              {
                tempAvailableCaps.Add( this.DeviceCapability.ColorFormat);
                break;
              }
              case CapIDs.DEVCAP_GETIMAGETIMEOUT:
              {
                tempAvailableCaps.Add( this.DeviceCapability.GetImageTimeout);
                break;
              }
              case CapIDs.DEVCAP_LIGHTSOURCE:
              {
                tempAvailableCaps.Add( this.DeviceCapability.LightSource);
                break;
              }
              case CapIDs.DEVCAP_PLANEORCHUNKY:
              {
                // DEVCAP_PLANEORCHUNKY maps to the ColorDataFormat wrapper.
                tempAvailableCaps.Add( this.DeviceCapability.ColorDataFormat);
                break;
              }
              case CapIDs.DEVCAP_POWERMODE:
              {
                tempAvailableCaps.Add( this.DeviceCapability.PowerMode);
                break;
              }
              case CapIDs.DEVCAP_RESOLUTION:
              {
                tempAvailableCaps.Add( this.DeviceCapability.Resolution);
                break;
              }
              case CapIDs.DEVCAP_XNATIVERESOLUTION:
              {
                tempAvailableCaps.Add( this.DeviceCapability.XNativeResolution);
                break;
              }
              case CapIDs.DEVCAP_YNATIVERESOLUTION:
              {
                tempAvailableCaps.Add( this.DeviceCapability.YNativeResolution);
                break;
              }

              // Acquisition Capabilities
              case CapIDs.ACQCAP_AEFRAMESKIP:
              {
                // The property named AutoExposureFrameSkip wraps the ACQCAP_AEFRAMESKIP id, so the
                // names differ between the two lists.
                tempAvailableCaps.Add( this.AcquisitionCapability.AutoExposureFrameSkip) ;
                break;
              }
              case CapIDs.ACQCAP_AESETTLE:
              {
                tempAvailableCaps.Add( this.AcquisitionCapability.AutoExposureSettle) ;
                break;
              }
              case CapIDs.ACQCAP_AIMING:
              {
                tempAvailableCaps.Add( this.AcquisitionCapability.AimingMode) ;
                break;
              }
              case CapIDs.ACQCAP_AUTOEXPOSURE:
              {
                tempAvailableCaps.Add( this.AcquisitionCapability.AutoExposure) ;
                break;
              }
              case CapIDs.ACQCAP_BRIGHTNESS:
              {
                // ACQCAP_BRIGHTNESS maps to the AutoExposureBrightness wrapper.
                tempAvailableCaps.Add( this.AcquisitionCapability.AutoExposureBrightness) ;
                break;
              }
              case CapIDs.ACQCAP_EXPOSURETIME:
              {
                tempAvailableCaps.Add( this.AcquisitionCapability.ExposureTime) ;
                break;
              }
              case CapIDs.ACQCAP_FOCUSLENGTH:
              {
                tempAvailableCaps.Add( this.AcquisitionCapability.FocusLength) ;
                break;
              }
              case CapIDs.ACQCAP_GAINANALOG:
              {
                tempAvailableCaps.Add( this.AcquisitionCapability.AnalogGain) ;
                break;
              }
              case CapIDs.ACQCAP_GAINDIGITAL:
              {
                tempAvailableCaps.Add( this.AcquisitionCapability.DigitalGain) ;
                break;
              }
              case CapIDs.ACQCAP_LAMPSTATE:
              {
                // ACQCAP_LAMPSTATE maps to the LampOn wrapper.
                tempAvailableCaps.Add( this.AcquisitionCapability.LampOn) ;
                break;
              }
              // Image Capabilities
              case CapIDs.IMGCAP_CROPHEIGHT:
              {
                tempAvailableCaps.Add( this.ImageCapability.CropHeight) ;
                break;
              }
              case CapIDs.IMGCAP_CROPWIDTH:
              {
                tempAvailableCaps.Add( this.ImageCapability.CropWidth) ;
                break;
              }
              case CapIDs.IMGCAP_CROPX:
              {
                tempAvailableCaps.Add( this.ImageCapability.CropX) ;
                break;
              }
              case CapIDs.IMGCAP_CROPY:
              {
                tempAvailableCaps.Add( this.ImageCapability.CropY) ;
                break;
              }
              case CapIDs.IMGCAP_FILEFORMAT:
              {
                tempAvailableCaps.Add( this.ImageCapability.FileFormat) ;
                break;
              }
              case CapIDs.IMGCAP_FLIPHORIZONTAL:
              {
                tempAvailableCaps.Add( this.ImageCapability.FlipHorizontal) ;
                break;
              }
              case CapIDs.IMGCAP_FLIPVERTICAL:
              {
                tempAvailableCaps.Add( this.ImageCapability.FlipVertical) ;
                break;
              }
              case CapIDs.IMGCAP_JPEGQUALITY:
              {
                tempAvailableCaps.Add( this.ImageCapability.JpegQuality) ;
                break;
              }
              case CapIDs.IMGCAP_JPEGSIZE:
              {
                tempAvailableCaps.Add( this.ImageCapability.JpegSize) ;
                break;
              }
              case CapIDs.IMGCAP_MATCHVFCAPCROP:
              {
                tempAvailableCaps.Add( this.ImageCapability.MatchVFCapCrop) ;
                break;
              }
              case CapIDs.IMGCAP_NEGATIVE:
              {
                tempAvailableCaps.Add( this.ImageCapability.Negative) ;
                break;
              }

              // Viewfinder Capablities
              case CapIDs.VFCAP_CROPHEIGHT:
              {
                tempAvailableCaps.Add( this.ViewfinderCapability.CropHeight) ;
                break;
              }
              case CapIDs.VFCAP_CROPSTYLE:
              {
                tempAvailableCaps.Add( this.ViewfinderCapability.CropStyle) ;
                break;
              }
              case CapIDs.VFCAP_CROPWIDTH:
              {
                tempAvailableCaps.Add( this.ViewfinderCapability.CropWidth) ;
                break;
              }
              case CapIDs.VFCAP_CROPX:
              {
                tempAvailableCaps.Add( this.ViewfinderCapability.CropX) ;
                break;
              }
              case CapIDs.VFCAP_CROPY:
              {
                tempAvailableCaps.Add( this.ViewfinderCapability.CropY) ;
                break;
              }
              case CapIDs.VFCAP_FIXASPECTRATIO:
              {
                tempAvailableCaps.Add( this.ViewfinderCapability.FixAspectRatio) ;
                break;
              }
              case CapIDs.VFCAP_FRAMERATE:
              {
                tempAvailableCaps.Add( this.ViewfinderCapability.FrameRate) ;
                break;
              }
            }
          }

          this.m_AvailableCapabilities = new CapabilityClass[tempAvailableCaps.Count];
          tempAvailableCaps.CopyTo(this.m_AvailableCapabilities);
        }

        return this.m_AvailableCapabilities;
      }
    }

    #endregion

    #region Device Capability
    /// <summary>
    /// Gets the various capabilities of Device Capability.
    /// </summary>
    /// <remarks>
    /// The <see cref="Config.DeviceCapabilityClass"/> section of the structure when populated provides a read-only view of the capabilities of the device on which it is operating. 
    /// Device capabilites cannot be updated.
    /// </remarks>
    public Config.DeviceCapabilityClass DeviceCapability
    {
      get
      {
        // The group is created lazily. The first access builds nine wrappers, each making its own
        // GetCapInfo call, so the first access costs more than later ones.
        if (this.pDeviceCapability == null)
        {
          this.pDeviceCapability = new Config.DeviceCapabilityClass(this.PIObject);
        }
        return this.pDeviceCapability;
      }
    }

    /// <summary>
    /// Gets the various capabilities of Acquisition Capability.
    /// </summary>
    public Config.AcquisitionCapabilityClass AcquisitionCapability
    {
      get
      {
        if (this.pAcquisitionCapability == null)
        {
          // This is created lazily like the device group. Every wrapper here queries the device
          // once, in its constructor.
          this.pAcquisitionCapability = new Config.AcquisitionCapabilityClass(this.PIObject);
        }
        return this.pAcquisitionCapability;
      }
    }

    /// <summary>
    /// Gets the various capabilities of Image Capability.
    /// </summary>
    public Config.ImageCapabilityClass ImageCapability
    {
      get
      {
        if (this.pImageCapability == null)
        {
          // This is created lazily. All eleven image wrappers are built together.
          this.pImageCapability = new Config.ImageCapabilityClass(this.PIObject);
        }
        return this.pImageCapability;
      }
    }

    /// <summary>
    /// Gets the various capabilities of Viewfinder Capability.
    /// </summary>
    public Config.ViewfinderCapabilityClass ViewfinderCapability
    {
      get
      {
        if (this.pViewfinderCapability == null)
        {
          // This is created lazily. All seven viewfinder wrappers are built together.
          this.pViewfinderCapability = new Config.ViewfinderCapabilityClass(this.PIObject);
        }
        return this.pViewfinderCapability;
      }
    }

    /// <summary>
    /// Gets the activators which trigger a capture.
    /// </summary>
    public Config.ActivatorsClass Activators
    {
      get
      {
        // The same ActivatorsClass instance is always returned, so changes made through it persist
        // on this Config.
        return this.pCaptureActivators;
      }
    }

    /// <summary>
    /// DeviceCapabilityClass contains properties to configure device specific capabilities.
    /// </summary>
    /// <remarks>
    /// All instance members of <see cref="Config.DeviceCapabilityClass"/> provide information about capabilities which are device specific. Information for each capability can be retrived by the process outlined at <see href="ExampleCapabilities.html">code example</see>
    /// </remarks>
	  public class DeviceCapabilityClass
	  {
      #region Property Attributes
      internal Config.DeviceCapabilityClass.PowerModeClass       pPowerMode;
      internal Config.DeviceCapabilityClass.XNativeResolutionClass    pXNativeResolution;
		  internal Config.DeviceCapabilityClass.YNativeResolutionClass    pYNativeResolution;
		  internal Config.DeviceCapabilityClass.ColorFormatClass          pColorFormat;
		  internal Config.DeviceCapabilityClass.BitOrderClass             pBitOrder;
		  internal Config.DeviceCapabilityClass.ColorDataFormatClass      pColorDataFormat;
      internal Config.DeviceCapabilityClass.LightSourceClass          pLightSource;
      internal Config.DeviceCapabilityClass.GetImageTimeoutClass      pGetImageTimeout;
      internal Config.DeviceCapabilityClass.ResolutionClass           pResolution;
      #endregion

      #region Constructor

      internal DeviceCapabilityClass(PInvokes PIObject)
      {
			  this.pBitOrder       = new Config.DeviceCapabilityClass.BitOrderClass(CapIDs.DEVCAP_BITORDER, PIObject);
        this.pPowerMode      = new Config.DeviceCapabilityClass.PowerModeClass(CapIDs.DEVCAP_POWERMODE, PIObject);
        this.pXNativeResolution     = new Config.DeviceCapabilityClass.XNativeResolutionClass(CapIDs.DEVCAP_XNATIVERESOLUTION, PIObject);
        this.pYNativeResolution = new Config.DeviceCapabilityClass.YNativeResolutionClass(CapIDs.DEVCAP_YNATIVERESOLUTION, PIObject);
        this.pColorFormat = new Config.DeviceCapabilityClass.ColorFormatClass(CapIDs.DEVCAP_COLORFORMAT, PIObject);
			  this.pColorDataFormat= new Config.DeviceCapabilityClass.ColorDataFormatClass(CapIDs.DEVCAP_PLANEORCHUNKY, PIObject);
        this.pLightSource    = new Config.DeviceCapabilityClass.LightSourceClass(CapIDs.DEVCAP_LIGHTSOURCE, PIObject);
        this.pGetImageTimeout= new Config.DeviceCapabilityClass.GetImageTimeoutClass(CapIDs.DEVCAP_GETIMAGETIMEOUT, PIObject);
        this.pResolution     = new Config.DeviceCapabilityClass.ResolutionClass(CapIDs.DEVCAP_RESOLUTION, PIObject);
      }
      #endregion

      #region Property Members

      /// <summary>
      /// Gets current power mode settings.
      /// </summary>
      public Config.DeviceCapabilityClass.PowerModeClass PowerMode { get { return this.pPowerMode; } }

      /// <summary>
      /// Gets the native X-resolution of the image.
      /// </summary>
      public Config.DeviceCapabilityClass.XNativeResolutionClass XNativeResolution { get { return this.pXNativeResolution; } }

      /// <summary>
      /// Gets the native Y-resolution of the image. 
      /// </summary>
      public Config.DeviceCapabilityClass.YNativeResolutionClass YNativeResolution { get { return this.pYNativeResolution; } }

      /// <summary>
      /// Gets the color format of the image. 
      /// </summary>
      public Config.DeviceCapabilityClass.ColorFormatClass ColorFormat { get { return this.pColorFormat; } }

      /// <summary>
      /// Gets the bit order for each byte in the image data. 
      /// </summary>
      public Config.DeviceCapabilityClass.BitOrderClass BitOrder { get { return this.pBitOrder; } }

      /// <summary>
      /// Gets the method in which the image subsamples are represented; chunky or planar. 
      /// </summary>
      public Config.DeviceCapabilityClass.ColorDataFormatClass ColorDataFormat { get { return this.pColorDataFormat; } }

      /// <summary>
      /// Gets the light source for automatic white-balance calculation.
      /// </summary>
      public Config.DeviceCapabilityClass.LightSourceClass LightSource { get { return this.pLightSource; } }

      /// <summary> 
      /// Gets the get image function's timeout setting. 
      /// </summary>
      public Config.DeviceCapabilityClass.GetImageTimeoutClass GetImageTimeout { get { return this.pGetImageTimeout; } }
      
      /// <summary>
      /// Gets the current image resolution.
      /// </summary>
      public Config.DeviceCapabilityClass.ResolutionClass Resolution { get { return this.pResolution; } }
      #endregion

      #region Wrapper Classes
      
      /// <summary>
      /// Sub-class of <see cref="Config.DeviceCapabilityClass"/> which hosts the Power Mode capability and exposes relevant properties.
      /// </summary>
      public class PowerModeClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal PowerModeClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {
          this.PIObject = pi;
        }
        #endregion

        #region Property Members
        /// <summary>
        /// Gets or sets the current power mode settings.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.DEVCAP_POWERMODE)]
        public PowerModes Value
        {
          get 
          {
            // The device value is cast without checking. A number with no PowerModes member comes
            // back as that number.
            return (PowerModes)this.PIObject.GetCapCurrValue(10001);
          }
          set 
          {
            // The get and the set use the same native id, and both must change together if the id
            // changes.
            this.PIObject.SetCapCurrValue(10001,(int)value);
          }
        }
        #endregion
      }
 
      /// <summary>
      /// Sub-class of <see cref="Config.DeviceCapabilityClass"/> which hosts the X-Native Resolution capability and exposes relevant properties. 
      /// </summary>
      public class XNativeResolutionClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal XNativeResolutionClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {
          this.PIObject = pi;
        }
        #endregion

        #region Property Members
        /// <summary>
        /// Gets the native x-resolution, in percent.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.DEVCAP_XNATIVERESOLUTION)]
        public int Value { get { return this.PIObject.GetCapCurrValue(10002); } }
        #endregion
      }

      /// <summary>
      /// Sub-class of <see cref="Config.DeviceCapabilityClass"/> which hosts the Y-Native Resolution capability and exposes relevant properties. 
      /// </summary>
      public class YNativeResolutionClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal YNativeResolutionClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {
          this.PIObject = pi;
        }
        #endregion

        #region Property Members
        /// <summary>
        /// Gets the native y-resolution, in percent.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.DEVCAP_YNATIVERESOLUTION)]
        public int Value { get { return this.PIObject.GetCapCurrValue(10003); } }
        #endregion
      }

      /// <summary>
      /// Sub-class of <see cref="Config.DeviceCapabilityClass"/> which hosts the Colour Format capability and exposes relevant properties. 
      /// </summary>
      public class ColorFormatClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal ColorFormatClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {
          this.PIObject = pi;
        }
        #endregion

        #region Property Members
        /// <summary>
        /// Gets the color format of the image.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.DEVCAP_COLORFORMAT)]
        public ColorFormats Value { get { return (ColorFormats)this.PIObject.GetCapCurrValue(10004); } }
        #endregion
      }

      /// <summary>
      /// Sub-class of <see cref="Config.DeviceCapabilityClass"/> which hosts the Bit Order capability and exposes relevant properties.
      /// </summary>
      public class BitOrderClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal BitOrderClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {
          this.PIObject = pi;
        }
        #endregion

        #region Property Members
        /// <summary>
        /// Gets the output bit-data format:chunky or planar.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.DEVCAP_BITORDER)]
        public BitOrders Value { get { return (BitOrders)this.PIObject.GetCapCurrValue(10005); } }
        #endregion
      }

      /// <summary>
      /// Sub-class of <see cref="Config.DeviceCapabilityClass"/> which hosts the Data Format capability and exposes relevant properties.
      /// </summary>
      public class ColorDataFormatClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal ColorDataFormatClass(CapIDs capId, PInvokes pi):base(capId, pi)
        {
          this.PIObject = pi;
        }
        #endregion

        #region Property Members
        /// <summary>
        /// Gets the data format for color images.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.DEVCAP_PLANEORCHUNKY)]
        public ColorDataFormats Value { get { return (ColorDataFormats)this.PIObject.GetCapCurrValue(10006); } }
        #endregion
      }

      /// <summary>
      /// Sub-class of <see cref="Config.DeviceCapabilityClass"/> which hosts the Light Source capability and exposes relevant properties.
      /// </summary>
      public class LightSourceClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal LightSourceClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {
          this.PIObject = pi;
        }
        #endregion

        #region Property Members
        /// <summary>
        /// Gets the lighting conditions used for automatic white-balance calculation.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.DEVCAP_LIGHTSOURCE)]
        public LightSources Value { get { return (LightSources)this.PIObject.GetCapCurrValue(10007); } }
        #endregion
      }

      /// <summary>
      /// Sub-class of <see cref="Config.DeviceCapabilityClass"/> which hosts the Get Image Timeout capability and exposes relevant properties.
      /// </summary>
      public class GetImageTimeoutClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal GetImageTimeoutClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {
          this.PIObject = pi;
        }
        #endregion

        #region Property Members
        /// <summary>
        /// Gets or sets the timeout setting for capture in milliseconds.
        /// </summary>
        /// <remarks>
        /// Invalid timeout values will result in a <see cref="InvalidUsageException"/>
        /// </remarks>
        [Config.CapIDAttribute(CapIDs.DEVCAP_GETIMAGETIMEOUT)]
        public int Value 
        { 
          get { return this.PIObject.GetCapCurrValue(10008); } 
          set 
          { 
            // Negative timeouts are rejected here, before any native call. The message text comes
            // from the IMG_NEGATIVE_NUM resource.
            if (value < 0)
            {
              throw new InvalidUsageException(this.PIObject.Resource.GetString("IMG_NEGATIVE_NUM"));
            }
            this.PIObject.SetCapCurrValue(10008,value);
          }
        }
        #endregion
      }

      /// <summary>
      /// Sub-class of <see cref="Config.DeviceCapabilityClass"/> which hosts the Resolution capability and exposes relevant properties.
      /// </summary>
      public class ResolutionClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal ResolutionClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {
          this.PIObject = pi;
        }
        #endregion

        #region Property Members
        /// <summary>
        /// Gets or sets the current image resolution.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.DEVCAP_RESOLUTION)]
        public Resolutions Value 
        { 
          get { return (Resolutions)this.PIObject.GetCapCurrValue(10011); } 
          set { this.PIObject.SetCapCurrValue(10011,(int)value); }
        }
        #endregion
      }
      #endregion
    }

    #endregion
    #region CapabilityClass
    /// <summary>
    /// Provides a base class for all Capability classes for this namespace
    /// </summary>
    /// <remarks>
    /// This base class is the super class for all the capabilities listed in this class and its sub-classes.  
    /// Querying this class provides general information about any capability as opposed to information regarding the capability's values which is stored in the Wrapper classes
    /// </remarks>
    public class CapabilityClass
    {
      #region Property Attributes

      internal CapIDs     pCapID;
      internal bool       pIsSupported;
      internal Type       pValueType;
      internal Array      pAllowedValues;
      internal Range      pRange;
      internal object     pDefaultValue;
      internal PInvokes   Pinvoke;
      #endregion

      #region Property Members
      /// <summary>
      /// Gets the identifier for this capability
      /// </summary>
      public CapIDs CapID{get{return pCapID;}}

      /// <summary>
      /// Returns a flag indicating whether this capability is supported in the current context
      /// </summary>
      public bool   IsSupported{get{return pIsSupported;}}
      
      /// <summary>
      /// Gets the type information for the value stored against this capability
      /// </summary>
      public Type ValueType{get{return pValueType;}}
      
      /// <summary>
      /// Returns an array containing the allowed values of this capability
      /// </summary>
      public Array AllowedValues{get{return pAllowedValues;}}
      
      /// <summary>
      /// Gets the range of accepted values
      /// </summary>
      public Range AllowedValueRange{get{return pRange;}}
      
      /// <summary>
      /// Gets the default value for this capability
      /// </summary>
      public object DefaultValue{get{return pDefaultValue;}}
      #endregion

      #region Constructor

      /// <summary>
      /// Reads support, container and default information from the device once. The values are then
      /// fixed for the life of the wrapper.
      /// </summary>
      internal CapabilityClass(CapIDs capId, PInvokes pi)
      {
        this.pCapID=capId;
        // These neutral values are set before the support check, so an unsupported capability
        // reports Range.Empty and null for the allowed values, default and value type.
        this.pRange = Range.Empty;
        this.pAllowedValues = null;
        this.pDefaultValue = null;
        this.pValueType = null;
        this.Pinvoke = pi;

        
        //Find out whether this is supported
        CAPINFO pCapInfo = new CAPINFO();
        // The native call needs the managed structure size in dwAllocated before it is made.
        pCapInfo.StructInfo.dwAllocated = (uint)Marshal.SizeOf(pCapInfo);
        Pinvoke.GetCapInfo((int)capId,ref pCapInfo);
        this.pIsSupported = pCapInfo.bSupported;

        //Stop here if not supported
        if (!this.pIsSupported)
        {
          // An unsupported capability stops here. AllowedValues, DefaultValue and ValueType stay
          // null, and the wrapper's Value accessors still reach the device.
          return;
        }

        //Get the container and data types
        CapContainerTypes containerDataType = (CapContainerTypes)(int)pCapInfo.dwContainerId;
        CapDataTypes valueDataType = (CapDataTypes)(int)pCapInfo.dwDataTypeId;
        int containerSize = (int)pCapInfo.dwContainerSize;

        // This stays null for container types with no case below. It is also null for RANGE, where
        // the limits go into pRange instead of a list.
        int[] arrayOfInts = null;
        // This is 0 for an ARRAY container; otherwise the branch below fills it. The conversion
        // switch reads it as the default for enum, bool and int capabilities.
        int intValue=0;
        
        //Get the container contents based on the container type
        switch (containerDataType)
        {
          case CapContainerTypes.ENUMERATION:
          {
            arrayOfInts = this.Pinvoke.GetCapEnum((int)capId, containerSize);
            break;
          }
          case CapContainerTypes.ARRAY:
          {
            arrayOfInts = this.Pinvoke.GetCapArray((int)capId, containerSize);
            break;
          }
          case CapContainerTypes.ONEVALUE:
          {
            // A single-value container exposes its default as the only allowed value, in a
            // one-element array.
            arrayOfInts = new int[1];
            arrayOfInts[0] = this.Pinvoke.GetCapDfltValue((int)capId);
            break;
          }
          case CapContainerTypes.RANGE:
          {
            // For ranges the limits live in AllowedValueRange, and no list of allowed values is
            // built.
            this.pRange = this.Pinvoke.GetCapRange((int)capId);
            arrayOfInts=null;
            break;
          }
        }

        //Get the default value  
        if (containerDataType != CapContainerTypes.ARRAY)
        {
          switch (valueDataType)
          {
            case CapDataTypes.BOOL:
            {
              // Any nonzero native default maps to true.
              intValue = this.Pinvoke.GetCapDfltValue((int)capId);
              this.pDefaultValue = (intValue==0)?false:true;
              pValueType = typeof(Boolean);
              break;
            }
            case CapDataTypes.DWORD:
            {
              // The DWORD default is held in intValue and stored in pDefaultValue by the
              // conversion switch below.
              intValue = this.Pinvoke.GetCapDfltValue((int)capId);
              pValueType = typeof(Int32);
              break;
            }
            default:
            {
              // Other data types keep the raw int boxed as the default, with ValueType set to
              // Object.
              intValue = this.Pinvoke.GetCapDfltValue((int)capId);
              this.pDefaultValue = intValue;
              pValueType = typeof(Object);
              break;
            }
          }  
        }

        
        //Convert the data to required type
        switch (pCapID)
        {
          // For enum-typed capabilities, ValueType is replaced with the enum type. Each allowed
          // int is cast to it, and values with no named member are kept as numbers.
          case CapIDs.DEVCAP_BITORDER:
          {
            pValueType = typeof(BitOrders);
            pAllowedValues = Array.CreateInstance(typeof(BitOrders),arrayOfInts.Length);
            for(int i=0;i<arrayOfInts.Length;i++)
            {
              pAllowedValues.SetValue((BitOrders)arrayOfInts[i],i);
            }
            // The enum default comes from intValue. That is 0 for an ARRAY container.
            this.pDefaultValue = (BitOrders)intValue;
            break;
          }
          case CapIDs.DEVCAP_COLORFORMAT:
          {
            pValueType = typeof(ColorFormats);
            pAllowedValues = Array.CreateInstance(typeof(ColorFormats),arrayOfInts.Length);
            for(int i=0;i<arrayOfInts.Length;i++)
            {
              pAllowedValues.SetValue((ColorFormats)arrayOfInts[i],i);
            }
            this.pDefaultValue = (ColorFormats)intValue;
            break;
          }
          case CapIDs.IMGCAP_FILEFORMAT:
          {
            pValueType = typeof(FileFormats);
            pAllowedValues = Array.CreateInstance(typeof(FileFormats),arrayOfInts.Length);
            for(int i=0;i<arrayOfInts.Length;i++)
            {
              pAllowedValues.SetValue((FileFormats)arrayOfInts[i],i);
            }
            this.pDefaultValue = (FileFormats)intValue;
            break;
          }
          case CapIDs.DEVCAP_LIGHTSOURCE:
          {
            pValueType = typeof(LightSources);
            pAllowedValues = Array.CreateInstance(typeof(LightSources),arrayOfInts.Length);
            for(int i=0;i<arrayOfInts.Length;i++)
            {
              pAllowedValues.SetValue((LightSources)arrayOfInts[i],i);
            }
            this.pDefaultValue = (LightSources)intValue;
            break;
          }
          case CapIDs.DEVCAP_PLANEORCHUNKY:
          {
            pValueType = typeof(ColorDataFormats);
            pAllowedValues = Array.CreateInstance(typeof(ColorDataFormats),arrayOfInts.Length);
            for(int i=0;i<arrayOfInts.Length;i++)
            {
              pAllowedValues.SetValue((ColorDataFormats)arrayOfInts[i],i);
            }
            this.pDefaultValue = (ColorDataFormats)intValue;
            break;
          }
          case CapIDs.DEVCAP_POWERMODE:
          {
            pValueType = typeof(PowerModes);
            pAllowedValues = Array.CreateInstance(typeof(PowerModes),arrayOfInts.Length);
            for(int i=0;i<arrayOfInts.Length;i++)
            {
              pAllowedValues.SetValue((PowerModes)arrayOfInts[i],i);
            }
            this.pDefaultValue = (PowerModes)intValue;
            break;
          }
          case CapIDs.VFCAP_CROPSTYLE:
          {
            pValueType = typeof(CropStyles);
            pAllowedValues = Array.CreateInstance(typeof(CropStyles),arrayOfInts.Length);
            for(int i=0;i<arrayOfInts.Length;i++)
            {
              pAllowedValues.SetValue((CropStyles)arrayOfInts[i],i);
            }
            this.pDefaultValue = (CropStyles)intValue;
            break;
          }
          default:
          {
            // Each allowed value and the default map 0 to false and anything else to true.
            if(valueDataType==CapDataTypes.BOOL)
            {
              pAllowedValues = Array.CreateInstance(typeof(bool),arrayOfInts.Length);
              for(int i=0;i<arrayOfInts.Length;i++)
              {
                pAllowedValues.SetValue((arrayOfInts[i]==0)? false: true,i);
              }
              this.pDefaultValue = (intValue==0)?false:true; 
            }
            else
            {
              // Integer capabilities expose the array returned by the native call directly, with
              // no copy.
              pAllowedValues = arrayOfInts;
              this.pDefaultValue = intValue; 
            }
            break;
          }
        }
      }
      #endregion
    }
    
    #endregion

    #region AcquisitionCapability
    /// <summary>
    /// Sub-class of <see cref="Symbol.Imaging2.Config"/> which hosts the acquisition capabilities and exposes relevant properties.
    /// </summary>
    /// Acquisition capabilities include those capabilities which are specific to the image capture device
    public class AcquisitionCapabilityClass
    {
      #region Property Attributes
      internal Config.AcquisitionCapabilityClass.FocusLengthClass           pFocusLength;
      internal Config.AcquisitionCapabilityClass.AutoExposureClass          pAutoExposure;
      internal Config.AcquisitionCapabilityClass.AutoExposureFrameSkipClass pAutoExposureFrameSkip;
      internal Config.AcquisitionCapabilityClass.AutoExposureSettleClass    pAutoExposureSettle;
      internal Config.AcquisitionCapabilityClass.AutoExposureBrightnessClass pAutoExposureBrightness;
      internal Config.AcquisitionCapabilityClass.ExposureTimeClass          pExposureTime;
      internal Config.AcquisitionCapabilityClass.AnalogGainClass            pAnalogGain;
      internal Config.AcquisitionCapabilityClass.DigitalGainClass           pDigitalGain;
      internal Config.AcquisitionCapabilityClass.LampOnClass                pLampOn;
      internal Config.AcquisitionCapabilityClass.AimingClass                pAiming;

      #endregion

      #region constructor
      internal AcquisitionCapabilityClass(PInvokes PIObject)
      {
		    this.pFocusLength = new Config.AcquisitionCapabilityClass.FocusLengthClass(CapIDs.ACQCAP_FOCUSLENGTH,PIObject);
		    this.pAutoExposure = new Config.AcquisitionCapabilityClass.AutoExposureClass(CapIDs.ACQCAP_AUTOEXPOSURE,PIObject);
		    this.pAutoExposureFrameSkip = new Config.AcquisitionCapabilityClass.AutoExposureFrameSkipClass(CapIDs.ACQCAP_AEFRAMESKIP,PIObject);
		    this.pAutoExposureSettle = new Config.AcquisitionCapabilityClass.AutoExposureSettleClass(CapIDs.ACQCAP_AESETTLE,PIObject);
		    this.pAutoExposureBrightness = new Config.AcquisitionCapabilityClass.AutoExposureBrightnessClass(CapIDs.ACQCAP_BRIGHTNESS,PIObject);
        this.pExposureTime = new Config.AcquisitionCapabilityClass.ExposureTimeClass(CapIDs.ACQCAP_EXPOSURETIME,PIObject);
		    this.pAnalogGain = new Config.AcquisitionCapabilityClass.AnalogGainClass(CapIDs.ACQCAP_GAINANALOG,PIObject);
		    this.pDigitalGain = new Config.AcquisitionCapabilityClass.DigitalGainClass(CapIDs.ACQCAP_GAINDIGITAL,PIObject);
		    this.pLampOn = new Config.AcquisitionCapabilityClass.LampOnClass(CapIDs.ACQCAP_LAMPSTATE,PIObject);
		    this.pAiming = new Config.AcquisitionCapabilityClass.AimingClass(CapIDs.ACQCAP_AIMING,PIObject);
      }
      #endregion

      #region Properties
      /// <summary>
      /// Gets the focus adjustment length on this device.
      /// </summary>
      public Config.AcquisitionCapabilityClass.FocusLengthClass FocusLength {get {return pFocusLength;}}

      /// <summary>
      /// Gets the state of the auto-exposure (auto-iris  for STE M1a) feature.
      /// </summary>
      public Config.AcquisitionCapabilityClass.AutoExposureClass AutoExposure {get {return pAutoExposure;}}

      /// <summary>
      /// Gets the number of frame to skip before updating the auto exposure setting.
      /// </summary>
      public Config.AcquisitionCapabilityClass.AutoExposureFrameSkipClass AutoExposureFrameSkip {get {return pAutoExposureFrameSkip;}}

      /// <summary>
      /// Gets the number of frames the device should wait after it has adjusted the auto-exposure.
      /// </summary>
      public Config.AcquisitionCapabilityClass.AutoExposureSettleClass AutoExposureSettle {get {return pAutoExposureSettle;}}

      /// <summary>
      /// Gets the auto-exposure target brightness value for this device.
      /// </summary>
      public Config.AcquisitionCapabilityClass.AutoExposureBrightnessClass AutoExposureBrightness {get {return pAutoExposureBrightness;}}

      /// <summary>
      /// Gets the exposure time for the device.
      /// </summary>
      public Config.AcquisitionCapabilityClass.ExposureTimeClass ExposureTime {get {return pExposureTime;}}

      /// <summary>
      /// Gets the current analog gain factor for the device.
      /// </summary>
      public Config.AcquisitionCapabilityClass.AnalogGainClass AnalogGain {get {return pAnalogGain;}}

      /// <summary>
      /// Gets the current digital gain factor for the device.
      /// </summary>
      public Config.AcquisitionCapabilityClass.DigitalGainClass DigitalGain {get {return pDigitalGain;}}

      /// <summary>
      /// Gets the current setting of the device's imaging lamp.
      /// </summary>
      public Config.AcquisitionCapabilityClass.LampOnClass LampOn {get {return pLampOn;}}

      /// <summary>
      /// This wraps the ACQCAP_AIMING capability.
      /// </summary>
      public Config.AcquisitionCapabilityClass.AimingClass AimingMode {get {return pAiming;}}
      #endregion

      #region Wrapper Classes
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.AcquisitionCapabilityClass"/> which hosts the FocusLength capability and exposes relevant properties.
      /// </summary>
      public class FocusLengthClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal FocusLengthClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the focus legth to adjust to
        /// </summary>
        [Config.CapIDAttribute(CapIDs.ACQCAP_FOCUSLENGTH)]
        public int Value 
        { 
          get 
          { 
            return PIObject.GetCapCurrValue(30000); 
          } 
          set 
          { 
            this.PIObject.SetCapCurrValue(30000,value);
          }
        }
        #endregion
      }
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.AcquisitionCapabilityClass"/> which hosts the AutoExposure capability and exposes relevant properties.
      /// </summary>
      public class AutoExposureClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal AutoExposureClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the current auto-exposure feature setting.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.ACQCAP_AUTOEXPOSURE)]
        public bool Value 
        { 
          // Any nonzero device value reads as true. The setter always writes 1 or 0.
          get { return (this.PIObject.GetCapCurrValue(30001)==0)?false:true; } 
          set { this.PIObject.SetCapCurrValue(30001,(value)?1:0); } 
        }
        #endregion
      }
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.AcquisitionCapabilityClass"/> which hosts the AutoExposureFrameSkip capability and exposes relevant properties.
      /// </summary>
      public class AutoExposureFrameSkipClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal AutoExposureFrameSkipClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the number of frame to skip before updating the auto-exposure setting in milliseconds.
        /// </summary>
        /// <remarks>
        /// Invalid timeout values will result in a <see cref="InvalidUsageException"/>
        /// </remarks>
        [Config.CapIDAttribute(CapIDs.ACQCAP_AEFRAMESKIP)]
        public int Value 
        {
          get { return this.PIObject.GetCapCurrValue(30009); } 
          set 
          {
            // Negative values are rejected before the native call. Zero is accepted.
            if (value < 0)
            {
              throw new InvalidUsageException(this.PIObject.Resource.GetString("IMG_NEGATIVE_NUM"));
            }

            this.PIObject.SetCapCurrValue(30009,value);
          } 
        }
        #endregion
      }
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.AcquisitionCapabilityClass"/> which hosts the AutoExposureSettle capability and exposes relevant properties.
      /// </summary>
      public class AutoExposureSettleClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal AutoExposureSettleClass(CapIDs capId, PInvokes pi):base(capId, pi)
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the number of frames the device should wait after it has adjusted the auto-exposure setting in milliseconds.
        /// </summary>
        /// <remarks>
        /// Invalid timeout values will result in a <see cref="InvalidUsageException"/>
        /// </remarks>
        [Config.CapIDAttribute(CapIDs.ACQCAP_AESETTLE)]
        public int Value 
        { 
          get { return this.PIObject.GetCapCurrValue(30008); } 
          set 
          {
            // Negative values are rejected before the native call. Zero is accepted.
            if (value < 0)
            {
              throw new InvalidUsageException(this.PIObject.Resource.GetString("IMG_NEGATIVE_NUM"));
            }
            this.PIObject.SetCapCurrValue(30008,value);
          }
        }
        #endregion
      }
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.AcquisitionCapabilityClass"/> which hosts the AutoExposureBrightness capability and exposes relevant properties.
      /// </summary>
      public class AutoExposureBrightnessClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal AutoExposureBrightnessClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the auto-exposure target brightness value for this device.
        /// </summary>
        /// <remarks>
        /// Invalid timeout values will result in a <see cref="InvalidUsageException"/>
        /// </remarks>
        [Config.CapIDAttribute(CapIDs.ACQCAP_BRIGHTNESS)]
        public int Value 
        { 
          get { return this.PIObject.GetCapCurrValue(30002); } 
          set 	
          {
            // Negative values are rejected before the native call. Zero is accepted.
            if (value < 0)
            {
              throw new InvalidUsageException(this.PIObject.Resource.GetString("IMG_NEGATIVE_NUM"));
            }
            this.PIObject.SetCapCurrValue(30002,value);
          }
        }
        #endregion
      }
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.AcquisitionCapabilityClass"/> which hosts the ExposureTime capability and exposes relevant properties.
      /// </summary>
      public class ExposureTimeClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal ExposureTimeClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets exposure time for this device.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.ACQCAP_EXPOSURETIME)]
        public int Value 
        { 
          get { return this.PIObject.GetCapCurrValue(30003); } 
          set 
          { 
            // No range check is made here, so any int goes to the device as is.
            this.PIObject.SetCapCurrValue(30003,value);
          } 
        }
        #endregion
      }
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.AcquisitionCapabilityClass"/> which hosts the AnalogGain capability and exposes relevant properties.
      /// </summary>
      public class AnalogGainClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal AnalogGainClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the current analog gain factor for this device.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.ACQCAP_GAINANALOG)]
        public int Value 
        { 
          get { return this.PIObject.GetCapCurrValue(30004); } 
          set { this.PIObject.SetCapCurrValue(30004,value); } 
        }
        #endregion
      }
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.AcquisitionCapabilityClass"/> which hosts the DigitalGain capability and exposes relevant properties.
      /// </summary>
      public class DigitalGainClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal DigitalGainClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the current digital gain factor for this device.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.ACQCAP_GAINDIGITAL)]
        public int Value 
        { 
          get 
          { 
            return this.PIObject.GetCapCurrValue(30005); 
          } 
          set 
          { 
            this.PIObject.SetCapCurrValue(30005,value);
          } 
        }
        #endregion
      }
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.AcquisitionCapabilityClass"/> which hosts the LampOn capability and exposes relevant properties.
      /// </summary>
      public class LampOnClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal LampOnClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the current setting of the lamp.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.ACQCAP_LAMPSTATE)]
        public bool Value 
        { 
          get 
          {
            // Any nonzero device value reads as the lamp being on. The setter writes 1 or 0.
            return (this.PIObject.GetCapCurrValue(30006)==0)?false:true; 
          } 
          set 
          {
            this.PIObject.SetCapCurrValue(30006,(value)?1:0);
          } 
        }
        #endregion
      }
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.AcquisitionCapabilityClass"/> which hosts the AimingMode capability and exposes relevant properties.
      /// </summary>
      public class AimingClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal AimingClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets/Sets the device targeting associated with capture
        /// </summary>
        [Config.CapIDAttribute(CapIDs.ACQCAP_AIMING)]
        public AimingModes Value 
        { 
          // The device value is cast without checking, so an unnamed number comes back as that
          // number.
          get {return(AimingModes)this.PIObject.GetCapCurrValue(30007);} 
          set {this.PIObject.SetCapCurrValue(30007,(int)value);} 
        }
        #endregion
      }
      #endregion
    }
    /// <summary>
    /// Sub-class of <see cref="Symbol.Imaging2.Config">Config</see> which hosts the image capabilities and exposes relevant properties.
    /// </summary>
    /// Image capabilities include capabilities which are device independent for example FileFormat.
    public class ImageCapabilityClass
    {
      #region Property Attributes
      internal Config.ImageCapabilityClass.FileFormatClass     pFileFormat;
      internal Config.ImageCapabilityClass.JpegQualityClass    pJpegQuality;
      internal Config.ImageCapabilityClass.JpegSizeClass       pJpegSize;
      internal Config.ImageCapabilityClass.CropXClass          pCropX;
      internal Config.ImageCapabilityClass.CropYClass          pCropY;
      internal Config.ImageCapabilityClass.CropWidthClass      pCropWidth;
      internal Config.ImageCapabilityClass.CropHeightClass     pCropHeight;
      internal Config.ImageCapabilityClass.MatchVFCapCropClass pMatchVFCapCrop;
      internal Config.ImageCapabilityClass.FlipHorizontalClass pFlipHorizontal;
      internal Config.ImageCapabilityClass.FlipVerticalClass   pFlipVertical;
      internal Config.ImageCapabilityClass.NegativeClass       pNegative;
      #endregion	
      
      #region Constructor
      internal ImageCapabilityClass(PInvokes pi)
      {
 		    this.pFileFormat     = new Config.ImageCapabilityClass.FileFormatClass(CapIDs.IMGCAP_FILEFORMAT,pi);
        this.pJpegQuality    = new Config.ImageCapabilityClass.JpegQualityClass(CapIDs.IMGCAP_JPEGQUALITY,pi);
		    this.pJpegSize       = new Config.ImageCapabilityClass.JpegSizeClass(CapIDs.IMGCAP_JPEGSIZE,pi);
		    this.pCropX          = new Config.ImageCapabilityClass.CropXClass(CapIDs.IMGCAP_CROPX,pi);
		    this.pCropY          = new Config.ImageCapabilityClass.CropYClass(CapIDs.IMGCAP_CROPY,pi);
		    this.pCropWidth      = new Config.ImageCapabilityClass.CropWidthClass(CapIDs.IMGCAP_CROPWIDTH,pi);
		    this.pCropHeight     = new Config.ImageCapabilityClass.CropHeightClass(CapIDs.IMGCAP_CROPHEIGHT,pi);
		    this.pMatchVFCapCrop = new Config.ImageCapabilityClass.MatchVFCapCropClass(CapIDs.IMGCAP_MATCHVFCAPCROP,pi);
		    this.pFlipHorizontal = new Config.ImageCapabilityClass.FlipHorizontalClass(CapIDs.IMGCAP_FLIPHORIZONTAL,pi);
        this.pFlipVertical   = new Config.ImageCapabilityClass.FlipVerticalClass(CapIDs.IMGCAP_FLIPVERTICAL,pi);
		    this.pNegative       = new Config.ImageCapabilityClass.NegativeClass(CapIDs.IMGCAP_NEGATIVE,pi);
      }
      #endregion

      #region Properties
      /// <summary>
      /// Gets the FileFormat capability.
      /// </summary>
      public Config.ImageCapabilityClass.FileFormatClass FileFormat {get {return this.pFileFormat;}}

      /// <summary>
      /// Gets the JpegQuality capability.
      /// </summary>
      public Config.ImageCapabilityClass.JpegQualityClass JpegQuality {get {return this.pJpegQuality;}}

      /// <summary>
      /// Gets the JpegSize capability.
      /// </summary>
      public Config.ImageCapabilityClass.JpegSizeClass JpegSize {get {return this.pJpegSize;}}

      /// <summary>
      /// Gets the CropX capability.
      /// </summary>
      public Config.ImageCapabilityClass.CropXClass CropX {get {return this.pCropX;}}

      /// <summary>
      /// Gets the CropY capability.
      /// </summary>
      public Config.ImageCapabilityClass.CropYClass CropY {get {return this.pCropY;}}

      /// <summary>
      /// Gets the CropWidth capability.
      /// </summary>
      public Config.ImageCapabilityClass.CropWidthClass CropWidth {get {return this.pCropWidth;}}

      /// <summary>
      /// Gets the CropHeight capability.
      /// </summary>
      public Config.ImageCapabilityClass.CropHeightClass CropHeight {get {return this.pCropHeight;}}

      /// <summary>
      /// Gets the MatchVFCapCrop capability.
      /// </summary>
      public Config.ImageCapabilityClass.MatchVFCapCropClass MatchVFCapCrop {get {return this.pMatchVFCapCrop;}}

      /// <summary>
      /// Gets the FlipHorizontal capability.
      /// </summary>
      public Config.ImageCapabilityClass.FlipHorizontalClass FlipHorizontal {get {return this.pFlipHorizontal;}}

      /// <summary>
      /// Gets the FlipVertical capability.
      /// </summary>
      public Config.ImageCapabilityClass.FlipVerticalClass FlipVertical {get {return this.pFlipVertical;}}

      /// <summary>
      /// Gets the Negative capability.
      /// </summary>
      public Config.ImageCapabilityClass.NegativeClass Negative{get {return this.pNegative;}}
      #endregion

      #region Wrapper Classes
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.ImageCapabilityClass">ImageCapabilityClass</see> which hosts the FileFormat capabilities and exposes relevant properties.
      /// </summary>
      public class FileFormatClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal FileFormatClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the current image file format.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.IMGCAP_FILEFORMAT)]
        public FileFormats Value 
        { 
          // The device value is cast to FileFormats without checking against AllowedValues.
          get { return (FileFormats)this.PIObject.GetCapCurrValue(40000); } 
          set { this.PIObject.SetCapCurrValue(40000,(int)value); } 
        }
        #endregion
      }
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.ImageCapabilityClass">ImageCapabilityClass</see> which hosts the JpegQuality capability and exposes relevant properties.
      /// </summary>
      public class JpegQualityClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal JpegQualityClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the current percentag quality for the decompressed image.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.IMGCAP_JPEGQUALITY)]
        public int Value 
        { 
          get { return this.PIObject.GetCapCurrValue(40001); } 
          set 
          {
            // No range check is made here. Any limits come from AllowedValueRange and the device.
            this.PIObject.SetCapCurrValue(40001,value);
          } 
        }
        #endregion
      }
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.ImageCapabilityClass">ImageCapabilityClass</see> which hosts the JpegSize capability and exposes relevant properties.
      /// </summary>
      public class JpegSizeClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal JpegSizeClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the value representing the quality level for the compression scheme. 1 = Highest quality/lower compression, 2 = Middle quality/middle compression, 3 = Low quality/higher compression.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.IMGCAP_JPEGSIZE)]
        public int Value 
        { 
          get 
          {
            return this.PIObject.GetCapCurrValue(40002); 
          } 
          set 
          { 
            // The value passes through unchecked, so numbers outside 1 to 3 reach the device as
            // is.
            this.PIObject.SetCapCurrValue(40002,value);
          } 
        }
        #endregion
      }
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.ImageCapabilityClass">ImageCapabilityClass</see> which hosts the CropX capability and exposes relevant properties.
      /// </summary>
      public class CropXClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal CropXClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the current X-origin of the crop window.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.IMGCAP_CROPX)]
        public int Value 
        { 
          get { return this.PIObject.GetCapCurrValue(40003); } 
          set { this.PIObject.SetCapCurrValue(40003,value); } 
        }
        #endregion
      }
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.ImageCapabilityClass">ImageCapabilityClass</see> which hosts the CropY capability and exposes relevant properties.
      /// </summary> 
      public class CropYClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal CropYClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the current Y-origin of the crop window.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.IMGCAP_CROPY)]
        public int Value 
        { 
          get { return this.PIObject.GetCapCurrValue(40004); } 
          set { this.PIObject.SetCapCurrValue(40004,value); } 
        }
        #endregion
      }
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.ImageCapabilityClass">ImageCapabilityClass</see> which hosts the CropWidth capability and exposes relevant properties.
      /// </summary>
      public class CropWidthClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal CropWidthClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the current width of the crop window.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.IMGCAP_CROPWIDTH)]
        public int Value 
        { 
          get { return this.PIObject.GetCapCurrValue(40005); } 
          // Setting this may change MatchVFCapCrop on the device, as the class remarks describe.
          // Re-read dependent values after a write.
          set { this.PIObject.SetCapCurrValue(40005,value); } 
        }
        #endregion
      }
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.ImageCapabilityClass">ImageCapabilityClass</see> which hosts the CropHeight capability and exposes relevant properties.
      /// </summary>
      public class CropHeightClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal CropHeightClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the current height of the crop window.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.IMGCAP_CROPHEIGHT)]
        public int Value 
        { 
          get { return this.PIObject.GetCapCurrValue(40006); } 
          set { this.PIObject.SetCapCurrValue(40006,value); } 
        }
        #endregion
      }
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.ImageCapabilityClass">ImageCapabilityClass</see> which hosts the MatchVFCapCrop capability and exposes relevant properties.
      /// </summary>
      public class MatchVFCapCropClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal MatchVFCapCropClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets whether the capture and viewfinder crop settings should be synced.
        /// </summary>
        /// <remarks>
        /// This capability is mutually exclusive with <see href="Config.ImageCapabilityClass.CropWidthClass.html">CropWidth</see> ,<see href="Config.ImageCapabilityClass.CropHeightClass.html">CropHeight</see> , <see href="Config.ImageCapabilityClass.CropXClass.html">CropX</see> and <see href="Config.ImageCapabilityClass.CropYClass.html">CropY</see>. Setting this value to <b>true</b> implicitly alters properties in the Viewfinder capabilities.
        /// </remarks>
        [Config.CapIDAttribute(CapIDs.IMGCAP_MATCHVFCAPCROP)]
        public bool Value 
        { 
          // Convert.ToBoolean maps any nonzero value to true.
          get { return Convert.ToBoolean(this.PIObject.GetCapCurrValue(40007)); } 
          // Setting true may also change viewfinder crop values on the device. Read them again
          // after this write.
          set { this.PIObject.SetCapCurrValue(40007, (value) ? 1 : 0); } 
        }
        #endregion
      }
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.ImageCapabilityClass">ImageCapabilityClass</see> which hosts the FlipHorizontal capability and exposes relevant properties.
      /// </summary>
      public class FlipHorizontalClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal FlipHorizontalClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets whether image will be flipped horizontally.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.IMGCAP_FLIPHORIZONTAL)]
        public bool Value 
        { 
          get { return Convert.ToBoolean(this.PIObject.GetCapCurrValue(40008)); } 
          set { this.PIObject.SetCapCurrValue(40008, (value) ? 1 : 0); } 
        }
        #endregion
      }
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.ImageCapabilityClass">ImageCapabilityClass</see> which hosts the FlipVertical capability and exposes relevant properties.
      /// </summary>
      public class FlipVerticalClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal FlipVerticalClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets whether image will be flipped vertically.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.IMGCAP_FLIPVERTICAL)]
        public bool Value 
        { 
          get { return Convert.ToBoolean(this.PIObject.GetCapCurrValue(40009)); } 
          set { this.PIObject.SetCapCurrValue(40009, (value) ? 1 : 0); } 
        }
        #endregion
      }
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.ImageCapabilityClass">ImageCapabilityClass</see> which hosts the Negative capability and exposes relevant properties.
      /// </summary>
      public class NegativeClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal NegativeClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets whether image color will be negative.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.IMGCAP_NEGATIVE)]
        public bool Value 
        { 
          get { return Convert.ToBoolean(this.PIObject.GetCapCurrValue(40011)); } 
          set { this.PIObject.SetCapCurrValue(40011, (value) ? 1 : 0); } 
        }
        #endregion
      }
      #endregion
    }
    /// <summary>
    /// Sub-class of <see cref="Config.ViewfinderCapabilityClass">ViewfinderCapabilityClass</see> which hosts the ViewfinderCapabilityClass capabilities and exposes relevant properties.
    /// </summary>
    /// <remarks>
    /// ViewfinderCapabilityClass capabilities relate to the clipping properties of the viewfinder on the screen. Some values are mutually exclusive and setting one may implicitly cause another value to alter.
    /// </remarks>
    public class ViewfinderCapabilityClass
    {
      #region Property Attributes
      internal Config.ViewfinderCapabilityClass.CropStyleClass      pCropStyle;
      internal Config.ViewfinderCapabilityClass.FixAspectRatioClass pFixAspectRatio;
      internal Config.ViewfinderCapabilityClass.FrameRateClass      pFrameRate;
      internal Config.ViewfinderCapabilityClass.CropXClass          pCropX;
      internal Config.ViewfinderCapabilityClass.CropYClass          pCropY;
      internal Config.ViewfinderCapabilityClass.CropWidthClass      pCropWidth;
      internal Config.ViewfinderCapabilityClass.CropHeightClass     pCropHeight;
      #endregion	
      
      #region Constructor
      internal ViewfinderCapabilityClass(PInvokes pi)
      {
        this.pCropStyle      = new Config.ViewfinderCapabilityClass.CropStyleClass(CapIDs.VFCAP_CROPSTYLE,pi);
        this.pFixAspectRatio = new Config.ViewfinderCapabilityClass.FixAspectRatioClass(CapIDs.VFCAP_FIXASPECTRATIO,pi);
        this.pFrameRate      = new Config.ViewfinderCapabilityClass.FrameRateClass(CapIDs.VFCAP_FRAMERATE,pi);
        this.pCropX          = new Config.ViewfinderCapabilityClass.CropXClass(CapIDs.VFCAP_CROPX,pi);
        this.pCropY          = new Config.ViewfinderCapabilityClass.CropYClass(CapIDs.VFCAP_CROPY,pi);
        this.pCropWidth      = new Config.ViewfinderCapabilityClass.CropWidthClass(CapIDs.VFCAP_CROPWIDTH,pi);
        this.pCropHeight     = new Config.ViewfinderCapabilityClass.CropHeightClass(CapIDs.VFCAP_CROPHEIGHT,pi);
      }
      #endregion

      #region Properties
      /// <summary>
      /// Gets the CropStyle capability.
      /// </summary>
      public Config.ViewfinderCapabilityClass.CropStyleClass CropStyle {get {return this.pCropStyle;}}

      /// <summary>
      /// Gets the FixAspectRatio capability.
      /// </summary>
      public Config.ViewfinderCapabilityClass.FixAspectRatioClass FixAspectRatio {get {return this.pFixAspectRatio;}}

      /// <summary>
      /// Gets the FrameRate capability.
      /// </summary>
      public Config.ViewfinderCapabilityClass.FrameRateClass FrameRate {get {return this.pFrameRate;}}

      /// <summary>
      /// Gets the CropX capability.
      /// </summary>
      public Config.ViewfinderCapabilityClass.CropXClass CropX {get {return this.pCropX;}}

      /// <summary>
      /// Gets the CropY capability.
      /// </summary>
      public Config.ViewfinderCapabilityClass.CropYClass CropY {get {return this.pCropY;}}

      /// <summary>
      /// Gets the CropWidth capability.
      /// </summary>
      public Config.ViewfinderCapabilityClass.CropWidthClass CropWidth {get {return this.pCropWidth;}}

      /// <summary>
      /// Gets the CropHeight capability.
      /// </summary>
      public Config.ViewfinderCapabilityClass.CropHeightClass CropHeight {get {return this.pCropHeight;}}
      #endregion

      #region Wrapper Classes
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.ViewfinderCapabilityClass"/> which hosts the CropStyle capability and exposes relevant properties.
      /// </summary>
      public class CropStyleClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal CropStyleClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the current crop style setting.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.VFCAP_CROPSTYLE)]
        public CropStyles Value 
        { 
          // The device value is cast to CropStyles unchecked.
          get { return (CropStyles)this.PIObject.GetCapCurrValue(50004); } 
          set { this.PIObject.SetCapCurrValue(50004,(int)value); } 
        }
        #endregion
      }
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.ViewfinderCapabilityClass"/> which hosts the FixAspectRatio capability and exposes relevant properties.
      /// </summary>
      public class FixAspectRatioClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal FixAspectRatioClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the current state of whether an aspect ratio is to fixed on the preview window.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.VFCAP_FIXASPECTRATIO)]
        public bool Value 
        { 
          // Any nonzero device value reads as true. The setter writes 1 or 0.
          get { return (this.PIObject.GetCapCurrValue(50005)==0)?false:true; } 
          set { this.PIObject.SetCapCurrValue(50005,(value)?1:0); } 
        }
        #endregion
      }
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.ViewfinderCapabilityClass"/> which hosts the FrameRate capability and exposes relevant properties.
      /// </summary>
      public class FrameRateClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal FrameRateClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Reserved for future expansion.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.VFCAP_FRAMERATE)]
        public int Value 
        { 
          // This is read-only. No setter is exposed even when the device supports the capability.
          get { return this.PIObject.GetCapCurrValue(50006); }
        }
        #endregion
      }
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.ViewfinderCapabilityClass"/> which hosts the CropX capability and exposes relevant properties.
      /// </summary>
      public class CropXClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal CropXClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the current X-origin of the crop window.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.VFCAP_CROPX)]
        public int Value 
        { 
          get { return this.PIObject.GetCapCurrValue(50000); } 
          // Viewfinder crop values may shift when other crop settings or MatchVFCapCrop change, so
          // cache them with care.
          set { this.PIObject.SetCapCurrValue(50000,value); } 
        }
        #endregion
      }
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.ViewfinderCapabilityClass"/> which hosts the CropY capability and exposes relevant properties.
      /// </summary>
      public class CropYClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal CropYClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the current Y-origin of the crop window.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.VFCAP_CROPY)]
        public int Value 
        { 
          get { return this.PIObject.GetCapCurrValue(50001); } 
          set { this.PIObject.SetCapCurrValue(50001,value); } 
        }
        #endregion
      }
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.ViewfinderCapabilityClass"/> which hosts the CropWidth capability and exposes relevant properties.
      /// </summary>
      public class CropWidthClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal CropWidthClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the current width of the crop window.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.VFCAP_CROPWIDTH)]
        public int Value 
        { 
          get { return this.PIObject.GetCapCurrValue(50002); } 
          set { this.PIObject.SetCapCurrValue(50002,value); } 
        }
        #endregion
      }
      /// <summary>
      /// Sub-class of <see cref="Symbol.Imaging2.Config.ViewfinderCapabilityClass"/> which hosts the CropHeight capability and exposes relevant properties.
      /// </summary>
      public class CropHeightClass : Config.CapabilityClass
      {
        private PInvokes PIObject;

        #region Constructor
        internal CropHeightClass(CapIDs capId, PInvokes pi):base(capId, pi) 
        {	
          this.PIObject = pi;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the current height of the crop window.
        /// </summary>
        [Config.CapIDAttribute(CapIDs.VFCAP_CROPHEIGHT)]
        public int Value 
        { 
          get { return this.PIObject.GetCapCurrValue(50003); } 
          set { this.PIObject.SetCapCurrValue(50003,value); } 
        }
        #endregion
      }
      #endregion
    }
      
    #endregion

    #region Helpers
      /// <summary>
      /// Custom attribte class to provide support for setting and retrieving the capability id represented by each of the wrapper class properties.
      /// </summary>
      [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
      internal class CapIDAttribute : Attribute
      {
        CapIDs m_capId;
        /// <summary>
        /// Records which capability id a wrapper's Value property represents. Only one may be
        /// applied to a property.
        /// </summary>
        public CapIDAttribute(CapIDs capId)
        {
          this.m_capId = capId;
        }

        public CapIDs CapID
        {
          get
          {
            return this.m_capId;
          }
        }
      }

      #endregion

    #region Activators
    /// <summary>
    /// CaptureActivators provides the information on how a capture is triggered.
    /// </summary>
    public class ActivatorsClass
    {
      #region private attributes
      internal Triggers[] pTriggers;
      internal System.Windows.Forms.Keys[] pKeys;
      /// <summary>
      /// -1 is the default. Any negative value set later is stored as -1 too.
      /// </summary>
      private int pFreezeTimeout = -1;
      private IntPtr m_hNotifyEvent = IntPtr.Zero;
      private IntPtr m_hStopEvent = IntPtr.Zero;
      #endregion 

      #region constructor
      internal ActivatorsClass()
      {
        // By default every trigger starts a capture, and the Return key does as well.
        this.pTriggers= new Triggers[]{Symbol.Imaging2.Triggers.ALLTRIGGERS} ;
        this.pKeys = new System.Windows.Forms.Keys[]{System.Windows.Forms.Keys.Return};
      }
      #endregion

      #region Properties
      /// <summary>
      /// Gets or sets the set of triggers that trigger a capture
      /// </summary>
      public Triggers[] Triggers
      {
        // The getter returns the stored array itself, so editing its elements changes the stored
        // triggers without going through the setter.
        get {return pTriggers;}
        set 
        { 
          int validLength;
          // At most 10 triggers are kept. For example, 12 given keeps the first 10. A null array
          // throws NullReferenceException here.
          if(value.Length>10)
          {
            validLength= 10;
          }
          else
          {
            validLength=value.Length;
          }

          // A new array is copied, so later changes to the caller's array do not affect the stored
          // triggers. An empty array leaves no triggers.
          pTriggers=new Triggers[validLength];
          for(int i=0;i<validLength;i++)
          {
            pTriggers[i]= value[i];
          }
        }
      }

      /// <summary>
      /// Gets or sets the key(s) which triggers a capture (Key Press)
      /// </summary>
      public System.Windows.Forms.Keys[] Keys
      {
        // The stored array itself is returned, so edits to it bypass the length limit check.
        get {return pKeys;}
        set 
        { 
          int validLength;
          // At most 4 keys are kept. For example, 6 given keeps the first 4. A null array throws
          // NullReferenceException.
          if(value.Length>4)
          {
            validLength= 4;
          }
          else
          {
            validLength=value.Length;
          }

          // The keys are copied into a new array, so the caller's array stays independent.
          pKeys=new System.Windows.Forms.Keys[validLength];
          for(int i=0;i<validLength;i++)
          {
            pKeys[i]= value[i];
          }
        }
      }

      /// <summary>
      /// Gets or sets the timeout value for the snapshot frames to be displayed on the screen (milli secs). An exception is thrown when an invalid value is set. 
      /// </summary>
      public int FreezeTimeout
      {
        get {return pFreezeTimeout;}
        set 
        {
          // Negative values are turned into the -1 default rather than rejected. For example, -50
          // becomes -1, while 0 is kept as 0.
          if(value < 0)
          {
            // no need to throw an exception. if invalid, set it to the default value
            pFreezeTimeout = -1;
          }
          else
          {
            pFreezeTimeout = value;
          }
        }
      }
      #endregion
    }
    #endregion 
  }
}
