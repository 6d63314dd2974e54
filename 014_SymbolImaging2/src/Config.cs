using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Symbol.Imaging2 {
	/// <summary>
	/// Class to get and set values for the Capture DLL attributes
    /// (
    /// Device capability- Configuration attributes common to all DTC devices and applications 
    /// Acquisition capability- Configuration attributes for controlling the image acquisition 
    /// functions of the DTC device
    /// Image attributes - Configuration attributes for the image attributes 
    /// Viewfinder attributes - Configuration attributes for controlling the Viewfinder
    /// )
    /// </summary>
	public class Config
	{
		// Holds the pointer to the PInvokes class
		private PInvokes PIObject;
		
		// Holds an array of supported capabilities 
		internal CapIDs[] m_aSupportedCaps = null;
		internal CapabilityClass[] m_AvailableCapabilities = null;
		
		// Configuration attribute instances
		internal DeviceCapabilityClass pDeviceCapability = null;
		internal AcquisitionCapabilityClass pAcquisitionCapability = null;
		internal ImageCapabilityClass pImageCapability = null;
		internal ViewfinderCapabilityClass pViewfinderCapability = null;
		internal ActivatorsClass pCaptureActivators = null;
		
		/// <summary>
		/// Activators holds only managed settings and is created at once. Each capability section
		/// is created lazily, because building one queries the device for every attribute in it.
		/// </summary>
		internal Config(PInvokes PInvokes)
		{
			pCaptureActivators = new ActivatorsClass();
			PIObject = PInvokes;
		}
		
		/// <summary>
		/// Array of all the capabilities that the device supports
		/// </summary>
		public CapabilityClass[] AvailableCapabilities
		{
			get
			{
				CAPINFO attrInfo;
				int[] capArray;
				ArrayList aImgSupportedCaps;
				int n;
			
				// The supported-ID list is read from the device only once per Config and then
				// cached, so later changes on the device are not seen.
				if(m_aSupportedCaps == null)
				{
					// Query the list of supported capabilities
					attrInfo = new CAPINFO();
					// dwAllocated must hold the struct's own size before the call, so the native
					// side knows how much of CAPINFO it may fill in.
					attrInfo.StructInfo.dwAllocated = (uint) Marshal.SizeOf(attrInfo);
					PIObject.GetCapInfo((int)InternalCapIDs.DEVCAP_SUPPORTEDCAPS, ref attrInfo);
					// The container size returned by the info query above sizes this array read,
					// so the two calls must stay in this order.
					capArray = PIObject.GetCapArray((int)InternalCapIDs.DEVCAP_SUPPORTEDCAPS, (int)attrInfo.dwContainerSize);

					aImgSupportedCaps = new ArrayList();
					foreach(int capInt in capArray)
					{
						// IDs the device reports that are not members of CapIDs are dropped here,
						// so later casts never produce undefined enum values.
						if(Enum.IsDefined(typeof(CapIDs), capInt))
							aImgSupportedCaps.Add((CapIDs)capInt);
					}

					m_aSupportedCaps = new CapIDs[aImgSupportedCaps.Count];
					aImgSupportedCaps.CopyTo(m_aSupportedCaps, 0);
				}
				
				// The capability list is also built only once. Its entries come from the section
				// getters, so they are the same instances that DeviceCapability,
				// AcquisitionCapability and the other sections hand out.
				if(m_AvailableCapabilities == null)
				{
					ArrayList alCaps = new ArrayList();
					for(n = 0; n < m_aSupportedCaps.Length; n++)
					{
						// Supported IDs with no case below are skipped. The result can therefore
						// be shorter than m_aSupportedCaps, and it keeps the order in which the
						// device reported the IDs.
						switch(m_aSupportedCaps[n])
						{
							case CapIDs.DEVCAP_BITORDER:
								alCaps.Add(DeviceCapability.BitOrder);
								break;
							case CapIDs.DEVCAP_COLORFORMAT:
								alCaps.Add(DeviceCapability.ColorFormat);
								break;
							case CapIDs.DEVCAP_GETIMAGETIMEOUT:
								alCaps.Add(DeviceCapability.GetImageTimeout);
								break;
							case CapIDs.DEVCAP_LIGHTSOURCE:
								alCaps.Add(DeviceCapability.LightSource);
								break;
							case CapIDs.DEVCAP_PLANEORCHUNKY:
								alCaps.Add(DeviceCapability.ColorDataFormat);
								break;
							case CapIDs.DEVCAP_POWERMODE:
								alCaps.Add(DeviceCapability.PowerMode);
								break;
							case CapIDs.DEVCAP_RESOLUTION:
								alCaps.Add(DeviceCapability.Resolution);
								break;
							case CapIDs.DEVCAP_XNATIVERESOLUTION:
								alCaps.Add(DeviceCapability.XNativeResolution);
								break;
							case CapIDs.DEVCAP_YNATIVERESOLUTION:
								alCaps.Add(DeviceCapability.YNativeResolution);
								break;
							case CapIDs.ACQCAP_AEFRAMESKIP:
								alCaps.Add(AcquisitionCapability.AutoExposureFrameSkip);
								break;
							case CapIDs.ACQCAP_AESETTLE:
								alCaps.Add(AcquisitionCapability.AutoExposureSettle);
								break;
							case CapIDs.ACQCAP_AIMING:
								alCaps.Add(AcquisitionCapability.AimingMode);
								break;
							case CapIDs.ACQCAP_AUTOEXPOSURE:
								alCaps.Add(AcquisitionCapability.AutoExposure);
								break;
							case CapIDs.ACQCAP_BRIGHTNESS:
								alCaps.Add(AcquisitionCapability.AutoExposureBrightness);
								break;
							case CapIDs.ACQCAP_EXPOSURETIME:
								alCaps.Add(AcquisitionCapability.ExposureTime);
								break;
							case CapIDs.ACQCAP_FOCUSLENGTH:
								alCaps.Add(AcquisitionCapability.FocusLength);
								break;
							case CapIDs.ACQCAP_GAINANALOG:
								alCaps.Add(AcquisitionCapability.AnalogGain);
								break;
							case CapIDs.ACQCAP_GAINDIGITAL:
								alCaps.Add(AcquisitionCapability.DigitalGain);
								break;
							case CapIDs.ACQCAP_LAMPSTATE:
								alCaps.Add(AcquisitionCapability.LampOn);
								break;
							case CapIDs.IMGCAP_CROPHEIGHT:
								alCaps.Add(ImageCapability.CropHeight);
								break;
							case CapIDs.IMGCAP_CROPWIDTH:
								alCaps.Add(ImageCapability.CropWidth);
								break;
							case CapIDs.IMGCAP_CROPX:
								alCaps.Add(ImageCapability.CropX);
								break;
							case CapIDs.IMGCAP_CROPY:
								alCaps.Add(ImageCapability.CropY);
								break;
							case CapIDs.IMGCAP_FILEFORMAT:
								alCaps.Add(ImageCapability.FileFormat);
								break;
							case CapIDs.IMGCAP_FLIPHORIZONTAL:
								alCaps.Add(ImageCapability.FlipHorizontal);
								break;
							case CapIDs.IMGCAP_FLIPVERTICAL:
								alCaps.Add(ImageCapability.FlipVertical);
								break;
							case CapIDs.IMGCAP_JPEGQUALITY:
								alCaps.Add(ImageCapability.JpegQuality);
								break;
							case CapIDs.IMGCAP_JPEGSIZE:
								alCaps.Add(ImageCapability.JpegSize);
								break;
							case CapIDs.IMGCAP_MATCHVFCAPCROP:
								alCaps.Add(ImageCapability.MatchVFCapCrop);
								break;
							case CapIDs.IMGCAP_NEGATIVE:
								alCaps.Add(ImageCapability.Negative);
								break;
							case CapIDs.VFCAP_CROPHEIGHT:
								alCaps.Add(ViewfinderCapability.CropHeight);
								break;
							case CapIDs.VFCAP_CROPSTYLE:
								alCaps.Add(ViewfinderCapability.CropStyle);
								break;
							case CapIDs.VFCAP_CROPWIDTH:
								alCaps.Add(ViewfinderCapability.CropWidth);
								break;
							case CapIDs.VFCAP_CROPX:
								alCaps.Add(ViewfinderCapability.CropX);
								break;
							case CapIDs.VFCAP_CROPY:
								alCaps.Add(ViewfinderCapability.CropY);
								break;
							case CapIDs.VFCAP_FIXASPECTRATIO:
								alCaps.Add(ViewfinderCapability.FixAspectRatio);
								break;
							case CapIDs.VFCAP_FRAMERATE:
								alCaps.Add(ViewfinderCapability.FrameRate);
								break;
						}
					}

					// The typed ToArray gives a CapabilityClass[] rather than object[]. It is
					// empty, not null, when no supported ID matched.
					m_AvailableCapabilities = (CapabilityClass[])alCaps.ToArray(typeof(CapabilityClass));
				}

				return m_AvailableCapabilities;
			}
		}

		/// <summary>
		/// Device capability- Configuration attributes common to all DTC devices and applications 
		/// </summary>
		public DeviceCapabilityClass DeviceCapability
		{
			get
			{
				// The first access builds all device attributes, each of which queries the device
				// in its constructor. Later accesses reuse the cached instance.
				if(pDeviceCapability == null)
				{
					pDeviceCapability = new DeviceCapabilityClass(PIObject);
				}
				return pDeviceCapability;
			}
		}
		
		/// <summary>
		/// Acquisition capability- Configuration attributes for controlling the image acquisition 
		/// functions of the DTC device
		/// </summary>
		public AcquisitionCapabilityClass AcquisitionCapability
		{
			get
			{
				if(pAcquisitionCapability == null)
				{
					pAcquisitionCapability = new AcquisitionCapabilityClass(PIObject);
				}
				return pAcquisitionCapability;
			}
		}
		
		/// <summary>
		/// Image capability- Configuration attributes for the image attributes 
		/// </summary>
		public ImageCapabilityClass ImageCapability
		{
			get
			{
				if(pImageCapability == null)
				{
					pImageCapability = new ImageCapabilityClass(PIObject);
				}
				return pImageCapability;
			}
		}
		
		/// <summary>
		/// Viewfinder capability- Configuration attributes for the Viewfinder
		/// </summary>
		public ViewfinderCapabilityClass ViewfinderCapability
		{
			get
			{
				if(pViewfinderCapability == null)
				{
					pViewfinderCapability = new ViewfinderCapabilityClass(PIObject);
				}
				return pViewfinderCapability;
			}
		}
		
		/// <summary>
		/// Instance of Activator class
		/// </summary>
		public ActivatorsClass Activators
		{
			get
			{
				return pCaptureActivators;
			}
		}
		
		/// <summary>
		/// Configuration attributes common to all DTC devices and applications 
		/// </summary>
		public class DeviceCapabilityClass
		{
			// Instance of DEVICECAP_POWERMODE configuration attribute
			internal PowerModeClass pPowerMode;
			
			// Instance of DEVICECAP_XNATIVERESOLUTION configuration attribute 
			internal XNativeResolutionClass pXNativeResolution;
			
			// Instance of DEVICECAP_YNATIVERESOLUTION configuration attribute 
			internal YNativeResolutionClass pYNativeResolution;
			
			// Instance of DEVICECAP_COLORFORMAT configuration attribute 
			internal ColorFormatClass pColorFormat;
			
			// Instance of DEVICECAP_BITORDER configuration attribute 
			internal BitOrderClass pBitOrder;
			
			// Instance of DEVICECAP_PLANEORCHUNKY configuration attribute 
			internal ColorDataFormatClass pColorDataFormat;
			
			// Instance of DEVICECAP_LIGHTSOURCE configuration attribute 
			internal LightSourceClass pLightSource;
			
			// Instance of DEVICECAP_GETIMAGETIMEOUT configuration attribute 
			internal GetImageTimeoutClass pGetImageTimeout;
			
			// Instance of DEVICECAP_RESOLUTION configuration attribute 
			internal ResolutionClass pResolution;
			
			/// <summary>
			/// Each constructor below runs the CapabilityClass base constructor, which makes native
			/// calls to read support, default and allowed values for that ID.
			/// </summary>
			internal DeviceCapabilityClass(PInvokes PIObject)
			{
				pBitOrder = new BitOrderClass(CapIDs.DEVCAP_BITORDER, PIObject);
				pPowerMode = new PowerModeClass(CapIDs.DEVCAP_POWERMODE, PIObject);
				pXNativeResolution = new XNativeResolutionClass(CapIDs.DEVCAP_XNATIVERESOLUTION, PIObject);
				pYNativeResolution = new YNativeResolutionClass(CapIDs.DEVCAP_YNATIVERESOLUTION, PIObject);
				pColorFormat = new ColorFormatClass(CapIDs.DEVCAP_COLORFORMAT, PIObject);
				pColorDataFormat = new ColorDataFormatClass(CapIDs.DEVCAP_PLANEORCHUNKY, PIObject);
				pLightSource = new LightSourceClass(CapIDs.DEVCAP_LIGHTSOURCE, PIObject);
				pGetImageTimeout = new GetImageTimeoutClass(CapIDs.DEVCAP_GETIMAGETIMEOUT, PIObject);
				pResolution = new ResolutionClass(CapIDs.DEVCAP_RESOLUTION, PIObject);
			}
			
			/// <summary>
			/// Application requested power mode for the device.
			/// <para>DEVCAP_POWERMODE ConfigID = 10001</para>
			/// <para>DEVCAP_POWERMODE DefaultValue = PowerModes.FULL</para>
			/// <para>DEVCAP_POWERMODE Size = Variable</para>
			/// <para>DEVCAP_POWERMODE ValueType = PowerModes</para>
			/// </summary>
			public PowerModeClass PowerMode
			{
				get
				{
					return pPowerMode;
				}
			}
			
			/// <summary>
			/// Image samples per row, or horizontal resolution.  (Includes rows that are not acquired due to cropping, 
			/// and rows that are not displayed but are acquired due to the DCT encoding.)
			/// <para>DEVCAP_XNATIVERESOLUTION ConfigID = 10002</para>
			/// <para>DEVCAP_XNATIVERESOLUTION DefaultValue = Variable</para>
			/// <para>DEVCAP_XNATIVERESOLUTION Size = 4 bytes</para>
			/// <para>DEVCAP_XNATIVERESOLUTION ValueType = Int32</para>
			/// </summary>
			public XNativeResolutionClass XNativeResolution
			{
				get
				{
					return pXNativeResolution;
				}
			}

			/// <summary>
			/// Image columns, or vertical resolution
			/// <para>DEVCAP_YNATIVERESOLUTION ConfigID = 10003</para>
			/// <para>DEVCAP_YNATIVERESOLUTION DefaultValue = Variable</para>
			/// <para>DEVCAP_YNATIVERESOLUTION Size = 4 bytes</para>
			/// <para>DEVCAP_YNATIVERESOLUTION ValueType = Int32</para>
			/// </summary>
			public YNativeResolutionClass YNativeResolution
			{
				get
				{
					return pYNativeResolution;
				}
			}

			/// <summary>
			/// Format of image colors--black and white, grayscale variation.
			/// <para>DEVCAP_COLORFORMAT ConfigID = 10004</para>
			/// <para>DEVCAP_COLORFORMAT DefaultValue = ColorFormats.BLACKANDWHITE</para>
			/// <para>DEVCAP_COLORFORMAT Size = Variable</para>
			/// <para>DEVCAP_COLORFORMAT ValueType = ColorFormats</para>
			/// </summary>
			public ColorFormatClass ColorFormat
			{
				get
				{
					return pColorFormat;
				}
			}

			/// <summary>
			/// Ordering of bits when only one bit is used per color.
			/// <para>DEVCAP_BITORDER ConfigID = 10005</para>
			/// <para>DEVCAP_BITORDER DefaultValue = BitOrders.LSB</para>
			/// <para>DEVCAP_BITORDER Size = 4 Bytes</para>
			/// <para>DEVCAP_BITORDER ValueType = BitOrders</para>
			/// </summary>
			public BitOrderClass BitOrder
			{
				get
				{
					return pBitOrder;
				}
			}

			/// <summary>
			/// Whether to return colors as an integer value consisting of packed bits for each color. 
			/// Or a buffer with each color in a different plane.
			/// <para>DEVCAP_PLANEORCHUNKY ConfigID = 10006</para>
			/// <para>DEVCAP_PLANEORCHUNKY DefaultValue = ColorDataFormats.CHUNKY</para>
			/// <para>DEVCAP_PLANEORCHUNKY Size = 4 Bytes</para>
			/// <para>DEVCAP_PLANEORCHUNKY ValueType = ColorDataFormats</para>
			/// </summary>
			public ColorDataFormatClass ColorDataFormat
			{
				get
				{
					return pColorDataFormat;
				}
			}
			
			/// <summary>
			/// Contains in the application, a list of desired light sources. Must query the device driver 
			/// for actual light sources available.
			/// <para>DEVCAP_LIGHTSOURCE ConfigID = 10007</para>
			/// <para>DEVCAP_LIGHTSOURCE DefaultValue = LightSources.SOURCE_WHITELIGHT</para>
			/// <para>DEVCAP_LIGHTSOURCE Size = Variable</para>
			/// <para>DEVCAP_LIGHTSOURCE ValueType = LightSources</para>
			/// </summary>
			public LightSourceClass LightSource
			{
				get
				{
					return pLightSource;
				}
			}

			/// <summary>
			/// Imager timeout for capturing an image before function returns failure.
			/// <para>DEVCAP_GETIMAGETIMEOUT ConfigID = 10008</para>
			/// <para>DEVCAP_GETIMAGETIMEOUT DefaultValue = 2000 ms</para>
			/// <para>DEVCAP_GETIMAGETIMEOUT Size = 4 Bytes</para>
			/// <para>DEVCAP_GETIMAGETIMEOUT ValueType = Int32</para>
			/// </summary>
			public GetImageTimeoutClass GetImageTimeout
			{
				get
				{
					return pGetImageTimeout;
				}
			}

			/// <summary>
			/// Resolution setting if active
			/// <para>DEVCAP_RESOLUTION ConfigID = 10011</para>
			/// <para>DEVCAP_RESOLUTION DefaultValue = Resolutions.LOW</para>
			/// <para>DEVCAP_RESOLUTION Size = Variable</para>
			/// <para>DEVCAP_RESOLUTION ValueType = Resolutions</para>
			/// </summary>
			public ResolutionClass Resolution
			{
				get
				{
					return pResolution;
				}
			}
			
			/// <summary>
			///  Application requested power mode for the device.
			/// </summary>
			public class PowerModeClass : CapabilityClass
			{
				/// <summary>
				/// This keeps the same PInvokes instance that the base class stores in Pinvoke; it
				/// is used for the current-value calls.
				/// </summary>
				private PInvokes PIObject;
				
				internal PowerModeClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or get the Power mode setting
				/// </summary>
				[CapIDAttribute(CapIDs.DEVCAP_POWERMODE)]
				public PowerModes Value
				{
					// Every read and write goes straight to the device. Nothing is cached, and the
					// int is cast to PowerModes without validation.
					get {return (PowerModes)PIObject.GetCapCurrValue((int)CapIDs.DEVCAP_POWERMODE);}
					set {PIObject.SetCapCurrValue((int)CapIDs.DEVCAP_POWERMODE, (int)value);}
				}
			}

			/// <summary>
			/// Image samples per row, or horizontal resolution.  (Includes rows that are not acquired due to cropping, 
			/// and rows that are not displayed but are acquired due to the DCT encoding.)
			/// </summary>
			public class XNativeResolutionClass : CapabilityClass
			{
				private PInvokes PIObject;
				
				internal XNativeResolutionClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Get the X resolution setting
				/// </summary>
				[CapIDAttribute(CapIDs.DEVCAP_XNATIVERESOLUTION)]
				public int Value
				{
					// This attribute is read-only here; no setter is offered.
					get {return PIObject.GetCapCurrValue((int)CapIDs.DEVCAP_XNATIVERESOLUTION);}
				}
			}

			/// <summary>
			/// Image columns, or vertical resolution
			/// </summary>
			public class YNativeResolutionClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal YNativeResolutionClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}
				
				/// <summary>
				/// Query the Y resolution setting
				/// </summary>
				[CapIDAttribute(CapIDs.DEVCAP_YNATIVERESOLUTION)]
				public int Value
				{
					get {return PIObject.GetCapCurrValue((int)CapIDs.DEVCAP_YNATIVERESOLUTION);}
				}
			}

			/// <summary>
			/// Format of image colors--black and white, grayscale variation.
			/// </summary>
			public class ColorFormatClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal ColorFormatClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}
				
				/// <summary>
				/// Get the Color format setting
				/// </summary>
				[CapIDAttribute(CapIDs.DEVCAP_COLORFORMAT)]
				public ColorFormats Value
				{
					get {return (ColorFormats)PIObject.GetCapCurrValue((int)CapIDs.DEVCAP_COLORFORMAT);}
				}
			}

			/// <summary>
			/// Ordering of bits when only one bit is used per color.
			/// </summary>
			public class BitOrderClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal BitOrderClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Query the Bit order setting
				/// </summary>
				[CapIDAttribute(CapIDs.DEVCAP_BITORDER)]
				public BitOrders Value
				{
					get {return (BitOrders)PIObject.GetCapCurrValue((int)CapIDs.DEVCAP_BITORDER);}
				}
			}

			/// <summary>
			/// Whether to return colors as an integer value consisting of packed bits for each color. 
			/// Or a buffer with each color in a different plane.
			/// </summary>
			public class ColorDataFormatClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal ColorDataFormatClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}
				
				/// <summary>
				/// Query the Color data format
				/// </summary>
				[CapIDAttribute(CapIDs.DEVCAP_PLANEORCHUNKY)]
				public ColorDataFormats Value
				{
					get {return(ColorDataFormats)PIObject.GetCapCurrValue((int)CapIDs.DEVCAP_PLANEORCHUNKY);}
				}
			}

			/// <summary>
			/// Contains in the application, a list of desired light sources. Must query the device driver 
			/// for actual light sources available.
			/// </summary>
			public class LightSourceClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal LightSourceClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Get the Light source setting
				/// </summary>
				[CapIDAttribute(CapIDs.DEVCAP_LIGHTSOURCE)]
				public LightSources Value
				{
					get {return(LightSources)PIObject.GetCapCurrValue((int)CapIDs.DEVCAP_LIGHTSOURCE);}
				}
			}

			/// <summary>
			/// Imager timeout for capturing an image before function returns failure.
			/// </summary>
			public class GetImageTimeoutClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal GetImageTimeoutClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the Image time out setting
				/// </summary>
				[CapIDAttribute(CapIDs.DEVCAP_GETIMAGETIMEOUT)]
				public int Value
				{
					get {return PIObject.GetCapCurrValue((int)CapIDs.DEVCAP_GETIMAGETIMEOUT);}
					set
					{
						// Negative timeouts are rejected before any native call. Zero is accepted
						// and passed through.
						if(value < 0)
						{
							// The message text comes from the shared resource table that PIObject
							// holds.
							throw new InvalidUsageException(PIObject.Resource.GetString("IMG_NEGATIVE_NUM"));
						}
						PIObject.SetCapCurrValue((int)CapIDs.DEVCAP_GETIMAGETIMEOUT, value);
					}
				}
			}

			/// <summary>
			/// Resolution setting if active
			/// </summary>
			public class ResolutionClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal ResolutionClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Get or Set the Resolution setting
				/// </summary>
				[CapIDAttribute(CapIDs.DEVCAP_RESOLUTION)]
				public Resolutions Value
				{
					get {return (Resolutions)PIObject.GetCapCurrValue((int)CapIDs.DEVCAP_RESOLUTION);}
					set {PIObject.SetCapCurrValue((int)CapIDs.DEVCAP_RESOLUTION, (int)value);}
				}
			}
		}
		
		/// <summary>
		/// Class to get and set various attributes for configuring the scanner device. Capability class provides the
		/// necessary details to query whether a configuration attribute is supported and the other configuration
		/// attributes that are supported.
		/// </summary>
		public class CapabilityClass
		{
			// Holds the CapID
			internal CapIDs pCapID;
			// Flag to indicate if the CapID is supported
			internal bool pIsSupported;
			// Data type
			internal Type pValueType;
			// Array of allowed values of the CapID
			internal Array pAllowedValues;
			// Allowed range of values for the CapID
			internal Range pRange;
			// Default value for the CapID
			internal object pDefaultValue;
			// Holds the pointer to the PInvokes class
			internal PInvokes Pinvoke;
			
			/// <summary>
			/// CapID for the Configuration attribute
			/// </summary>
			public CapIDs CapID
			{
				get{return pCapID;}
			}
			
			/// <summary>
			/// Flag to indicate if the Configuration attribute is supported
			/// </summary>
			public bool IsSupported
			{
				get{return pIsSupported;}
			}
			
			/// <summary>
			/// ValueType for the Configuration attribute
			/// </summary>
			public Type ValueType
			{
				get{return pValueType;}
			}
			
			/// <summary>
			/// Array of allowed values for this Configuration attribute
			/// </summary>
			public Array AllowedValues
			{
				get{return pAllowedValues;}
			}
			
			/// <summary>
			/// Range of values for the Configuration attribute
			/// </summary>
			public Range AllowedValueRange
			{
				get{return pRange;}
			}
			
			/// <summary>
			/// Default value for the Configuration attribute
			/// </summary>
			public object DefaultValue
			{
				get{return pDefaultValue;}
			}
			
			/// <summary>
			/// Reads the attribute's metadata once, at construction. Value getters and setters go
			/// to the device on every call instead.
			/// </summary>
			internal CapabilityClass(CapIDs capId, PInvokes pi)
			{
				// CapID
				pCapID = capId;
						
				// These are the values an unsupported attribute keeps, because the constructor
				// returns early once support is ruled out.
				pRange = Range.Empty;
				pAllowedValues = null;
				pDefaultValue = null;
				pValueType = null;
				 
				// Get the Cap info
				Pinvoke = pi;
				CAPINFO attrInfo;
				attrInfo = new CAPINFO();
				attrInfo.StructInfo.dwAllocated = (uint) Marshal.SizeOf(attrInfo);
				Pinvoke.GetCapInfo((int)capId, ref attrInfo);
				pIsSupported = attrInfo.bSupported;
				
				// Unsupported IDs stop here, so AllowedValues, DefaultValue and ValueType stay
				// null and AllowedValueRange stays Range.Empty.
				if(!pIsSupported)
					return;
				
				// Process all the CapID types 
				CapContainerTypes containerType = (CapContainerTypes)(int)attrInfo.dwContainerId;
				CapDataTypes valueType = (CapDataTypes)(int)attrInfo.dwDataTypeId;
				int nCapSize = (int)attrInfo.dwContainerSize;
				int[] nCapValues = null;
				int nDefaultValue = 0;
								
				// Process Container Types
				switch(containerType)
				{
					// Enumeration and array containers both return a list of ints, sized by the
					// container size from the info query.
					case CapContainerTypes.ENUMERATION:
						nCapValues = Pinvoke.GetCapEnum((int)capId, nCapSize);
						break;
					case CapContainerTypes.ARRAY:
						nCapValues = Pinvoke.GetCapArray((int)capId,nCapSize);
						break;
					// A single-value container is treated as a one-element list that holds the
					// default value.
					case CapContainerTypes.ONEVALUE:
						nCapValues = new int[1];
						nCapValues[0] = Pinvoke.GetCapDfltValue((int)capId);
						break;
					// A range container fills pRange instead of a value list, so nCapValues is
					// null for it.
					case CapContainerTypes.RANGE:
						pRange = Pinvoke.GetCapRange((int)capId);
						nCapValues = null;
						break;
				}
				// For array containers this block is skipped, so nDefaultValue stays 0 and any
				// default built further down comes from 0.
				if(containerType != CapContainerTypes.ARRAY)
				{
					switch(valueType)
					{
						// Any nonzero default counts as true. For example, a native default of 5
						// becomes true, and 0 becomes false.
						case CapDataTypes.BOOL:
							nDefaultValue = Pinvoke.GetCapDfltValue((int)capId);
							pDefaultValue = (nDefaultValue == 0) ?
											false : true;
							pValueType = typeof(bool);
							break;
						case CapDataTypes.DWORD:
							// Only the raw int is kept here. pDefaultValue is filled from it in
							// the per-ID switch below.
							nDefaultValue = Pinvoke.GetCapDfltValue((int)capId);
							pValueType = typeof(int);
							break;
						// Other data types keep the raw native default, boxed, with object as the
						// value type.
						default:
							nDefaultValue = Pinvoke.GetCapDfltValue((int)capId);
							pDefaultValue = nDefaultValue;
							pValueType = typeof(object);
							break;
					}
				}
			
				// Switch on CapID,
				// Assign default and allowed values
				switch (pCapID)
				{
					case CapIDs.DEVCAP_BITORDER:
						pValueType = typeof(BitOrders);					
						// The array is created with the enum element type so that callers can cast
						// AllowedValues to the specific enum array.
						pAllowedValues = Array.CreateInstance(typeof(BitOrders), nCapValues.Length);
						for(int i=0;i<nCapValues.Length;i++)
							pAllowedValues.SetValue((BitOrders)nCapValues[i],i);
						
						// The int is cast to the enum without checking, so a value the enum does
						// not define passes through as a number.
						pDefaultValue = (BitOrders)nDefaultValue;
						break;
					
					case CapIDs.DEVCAP_COLORFORMAT:
						
						pValueType = typeof(ColorFormats);
						pAllowedValues = Array.CreateInstance(typeof(ColorFormats), nCapValues.Length);
						for(int i=0;i<nCapValues.Length;i++)
							pAllowedValues.SetValue((ColorFormats)nCapValues[i],i);
						
						pDefaultValue = (ColorFormats)nDefaultValue;
						break;
					
					case CapIDs.IMGCAP_FILEFORMAT:
						
						pValueType = typeof(FileFormats);
						pAllowedValues = Array.CreateInstance(typeof(FileFormats), nCapValues.Length);
						for(int i=0;i<nCapValues.Length;i++)
							pAllowedValues.SetValue((FileFormats)nCapValues[i],i);
						
						pDefaultValue = (FileFormats)nDefaultValue;
						break;
					
					case CapIDs.DEVCAP_LIGHTSOURCE:

						pValueType = typeof(LightSources);
						pAllowedValues = Array.CreateInstance(typeof(LightSources), nCapValues.Length);
						for(int i=0;i<nCapValues.Length;i++)
							pAllowedValues.SetValue((LightSources)nCapValues[i],i);
						
						pDefaultValue = (LightSources)nDefaultValue;
						break;
						
					case CapIDs.DEVCAP_PLANEORCHUNKY:

						pValueType = typeof(ColorDataFormats);
						pAllowedValues = Array.CreateInstance(typeof(ColorDataFormats), nCapValues.Length);
						for(int i=0;i<nCapValues.Length;i++)
							pAllowedValues.SetValue((ColorDataFormats)nCapValues[i],i);
						
						pDefaultValue = (ColorDataFormats)nDefaultValue;
						break;

					case CapIDs.DEVCAP_POWERMODE:
					
						pValueType = typeof(PowerModes);					
						pAllowedValues = Array.CreateInstance(typeof(PowerModes), nCapValues.Length);
						for(int i=0;i<nCapValues.Length;i++)
							pAllowedValues.SetValue((PowerModes)nCapValues[i],i);
						
						pDefaultValue = (PowerModes)nDefaultValue;
						break;

					case CapIDs.VFCAP_CROPSTYLE:
					
						pValueType = typeof(CropStyles);					
						pAllowedValues = Array.CreateInstance(typeof(CropStyles), nCapValues.Length);
						for(int i=0;i<nCapValues.Length;i++)
							pAllowedValues.SetValue((CropStyles)nCapValues[i],i);
						
						pDefaultValue = (CropStyles)nDefaultValue;
						break;

					default:
						// Boolean attributes get their allowed ints mapped the same way as the
						// default. For example, {0, 1} becomes {false, true} and {0, 3} becomes
						// {false, true}.
						if(valueType == CapDataTypes.BOOL)
						{
							// Typecast allowed int values to bool values
							pAllowedValues = Array.CreateInstance(typeof(bool), nCapValues.Length);
							for(int i=0;i<nCapValues.Length;i++)
								pAllowedValues.SetValue((nCapValues[i] == 0) ? 
																	false : 
																	true, 
														i);
							pDefaultValue =	(nDefaultValue == 0) ? 
												false : 
												true;
						}
						else // Cast to required data type
						{
							// Non-boolean attributes without their own enum expose the raw int
							// array and the raw int default.
							pAllowedValues = nCapValues;
							pDefaultValue = nDefaultValue;
						}
						break;
				}
			}
		}
		
		/// <summary>
		/// Acquisition capability- Configuration attributes for controlling the image acquisition 
		/// functions of the device 
		/// </summary>
		public class AcquisitionCapabilityClass
		{
			// Instance of ACQCAP_FOCUSLENGTH configuration attribute
			internal FocusLengthClass pFocusLength;
			
			// Instance of ACQCAP_AUTOEXPOSURE configuration attribute 
			internal AutoExposureClass pAutoExposure;
			
			// Instance of ACQCAP_AEFRAMESKIP configuration attribute 
			internal AutoExposureFrameSkipClass pAutoExposureFrameSkip;
			
			// Instance of ACQCAP_AESETTLE configuration attribute 
			internal AutoExposureSettleClass pAutoExposureSettle;
			
			// Instance of ACQCAP_BRIGHTNESS configuration attribute 
			internal AutoExposureBrightnessClass pAutoExposureBrightness;
			
			// Instance of ACQCAP_EXPOSURETIME configuration attribute 
			internal ExposureTimeClass pExposureTime;
			
			// Instance of ACQCAP_GAINANALOG configuration attribute 
			internal AnalogGainClass pAnalogGain;
			
			// Instance of ACQCAP_GAINDIGITAL configuration attribute 
			internal DigitalGainClass pDigitalGain;
			
			// Instance of ACQCAP_LAMPSTATE configuration attribute 
			internal LampOnClass pLampOn;
			
			// Instance of ACQCAP_AIMING configuration attribute 
			internal AimingClass pAiming;
			
			// Pi Object for PInvokes class
			internal AcquisitionCapabilityClass(PInvokes PIObject)
			{
				pFocusLength = new FocusLengthClass(CapIDs.ACQCAP_FOCUSLENGTH, PIObject);
				pAutoExposure = new AutoExposureClass(CapIDs.ACQCAP_AUTOEXPOSURE, PIObject);
				pAutoExposureFrameSkip = new AutoExposureFrameSkipClass(CapIDs.ACQCAP_AEFRAMESKIP, PIObject);
				pAutoExposureSettle = new AutoExposureSettleClass(CapIDs.ACQCAP_AESETTLE, PIObject);
				pAutoExposureBrightness = new AutoExposureBrightnessClass(CapIDs.ACQCAP_BRIGHTNESS, PIObject);
				pExposureTime = new ExposureTimeClass(CapIDs.ACQCAP_EXPOSURETIME, PIObject);
				pAnalogGain = new AnalogGainClass(CapIDs.ACQCAP_GAINANALOG, PIObject);
				pDigitalGain = new DigitalGainClass(CapIDs.ACQCAP_GAINDIGITAL, PIObject);
				pLampOn = new LampOnClass(CapIDs.ACQCAP_LAMPSTATE, PIObject);
				pAiming = new AimingClass(CapIDs.ACQCAP_AIMING, PIObject);
			}
			
			/// <summary>
			/// Focus length to use for acquisition if active.
			/// <para>ACQCAP_FOCUSLENGTH ConfigID = 30000</para>
			/// <para>ACQCAP_FOCUSLENGTH DefaultValue = 0</para>
			/// <para>ACQCAP_FOCUSLENGTH Size = Variable</para>
			/// <para>ACQCAP_FOCUSLENGTH ValueType = Int32</para>
			/// </summary>
			public FocusLengthClass FocusLength
			{
				get
				{
					return pFocusLength;
				}
			}
			
			/// <summary>
			/// Indicates whether or not to use auto exposure
			/// <para>ACQCAP_AUTOEXPOSURE ConfigID = 30001</para>
			/// <para>ACQCAP_AUTOEXPOSURE DefaultValue = False</para>
			/// <para>ACQCAP_AUTOEXPOSURE Size = 4 Bytes</para>
			/// <para>ACQCAP_AUTOEXPOSURE ValueType = Boolean</para>
			/// </summary>
			public AutoExposureClass AutoExposure
			{
				get
				{
					return pAutoExposure;
				}
			}
			
			/// <summary>
			/// Number of frames to skip when auto exposure conditions change
			/// <para>ACQCAP_AEFRAMESKIP ConfigID = 30009</para>
			/// <para>ACQCAP_AEFRAMESKIP DefaultValue = 2</para>
			/// <para>ACQCAP_AEFRAMESKIP ValueType = Int32</para>
			/// </summary>
			public AutoExposureFrameSkipClass AutoExposureFrameSkip
			{
				get
				{
					return pAutoExposureFrameSkip;
				}
			}
			
			/// <summary>
			/// Time afforded to auto exposure to adjust for a previous change in conditions
			/// <para>ACQCAP_AESETTLE ConfigID = 30008</para>
			/// <para>ACQCAP_AESETTLE DefaultValue = 100 ms</para>
			/// <para>ACQCAP_AESETTLE Size = 4 Bytes</para>
			/// <para>ACQCAP_AESETTLE ValueType = Int32</para>
			/// </summary>
			public AutoExposureSettleClass AutoExposureSettle
			{
				get
				{
					return pAutoExposureSettle;
				}
			}
			
			/// <summary>
			/// Brightness target for Auto Exposure.
			/// <para>ACQCAP_BRIGHTNESS ConfigID = 30002</para>
			/// <para>ACQCAP_BRIGHTNESS DefaultValue = 100</para>
			/// <para>ACQCAP_BRIGHTNESS Size = 4 Bytes</para>
			/// <para>ACQCAP_BRIGHTNESS ValueType = Int32</para>
			/// </summary>
			public AutoExposureBrightnessClass AutoExposureBrightness
			{
				get
				{
					return pAutoExposureBrightness;
				}
			}
			
			/// <summary>
			/// Exposure time to use
			/// <para>ACQCAP_EXPOSURETIME ConfigID = 30003</para>
			/// <para>ACQCAP_EXPOSURETIME DefaultValue = 100 ms</para>
			/// <para>ACQCAP_EXPOSURETIME Size = 4 Bytes</para>
			/// <para>ACQCAP_EXPOSURETIME ValueType = Int32</para>
			/// </summary>
			public ExposureTimeClass ExposureTime
			{
				get
				{
					return pExposureTime;
				}
			}
			
			/// <summary>
			/// Analog gain.
			/// <para>ACQCAP_GAINANALOG ConfigID = 30004</para>
			/// <para>ACQCAP_GAINANALOG DefaultValue = 0</para>
			/// <para>ACQCAP_GAINANALOG Size = 4 Bytes</para>
			/// <para>ACQCAP_GAINANALOG ValueType = Int32</para>
			/// </summary>
			public AnalogGainClass AnalogGain
			{
				get
				{
					return pAnalogGain;
				}
			}
			
			/// <summary>
			/// Digital gain
			/// <para>ACQCAP_GAINDIGITAL ConfigID = 30005</para>
			/// <para>ACQCAP_GAINDIGITAL DefaultValue = 0</para>
			/// <para>ACQCAP_GAINDIGITAL Size = 4 Bytes</para>
			/// <para>ACQCAP_GAINDIGITAL ValueType = Int32</para>
			/// </summary>
			public DigitalGainClass DigitalGain
			{
				get
				{
					return pDigitalGain;
				}
			}
			
			/// <summary>
			/// Indicates whether or not the Lamps should be turned on during acquisition
			/// <para>ACQCAP_LAMPSTATE ConfigID = 30006</para>
			/// <para>ACQCAP_LAMPSTATE DefaultValue = 0</para>
			/// <para>ACQCAP_LAMPSTATE Size = 4 Bytes</para>
			/// <para>ACQCAP_LAMPSTATE ValueType = Boolean</para>
			/// </summary>
			public LampOnClass LampOn
			{
				get
				{
					return pLampOn;
				}
			}
			
			/// <summary>
			/// Indicates whether or not the Aiming LED is lit during acquisition
			/// <para>ACQCAP_AIMING ConfigID = 30007</para>
			/// <para>ACQCAP_AIMING DefaultValue = AimingModes.ON</para>
			/// <para>ACQCAP_AIMING Size = 4 Bytes</para>
			/// <para>ACQCAP_AIMING ValueType = AimingModes</para>
			/// </summary>
			public AimingClass AimingMode
			{
				get
				{
					return pAiming;
				}
			}
			
			/// <summary>
			/// Focus length to use for acquisition if active
			/// </summary>
			public class FocusLengthClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal FocusLengthClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the Focus length
				/// </summary>
				[CapIDAttribute(CapIDs.ACQCAP_FOCUSLENGTH)]
				public int Value
				{
					get {return PIObject.GetCapCurrValue((int)CapIDs.ACQCAP_FOCUSLENGTH);}
					set {PIObject.SetCapCurrValue((int)CapIDs.ACQCAP_FOCUSLENGTH, value);}
				}
			}
			
			/// <summary>
			/// Indicates whether or not to use auto exposure
			/// </summary>
			public class AutoExposureClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal AutoExposureClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the Auto exposure setting
				/// </summary>
				[CapIDAttribute(CapIDs.ACQCAP_AUTOEXPOSURE)]
				public bool Value
				{
					// Any nonzero device value reads as true. Writes always send exactly 0 or 1.
					get {return (PIObject.GetCapCurrValue((int)CapIDs.ACQCAP_AUTOEXPOSURE) == 0) ?
									false : 
									true;
					}
					set {PIObject.SetCapCurrValue((int)CapIDs.ACQCAP_AUTOEXPOSURE, 
										(value == false)? 0 :1);
					}
				}
			}
			
			/// <summary>
			/// Number of frames to skip when auto exposure conditions change
			/// </summary>
			public class AutoExposureFrameSkipClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal AutoExposureFrameSkipClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the Auto exposure frame skip setting
				/// </summary>
				[CapIDAttribute(CapIDs.ACQCAP_AEFRAMESKIP)]
				public int Value
				{
					get {return PIObject.GetCapCurrValue((int)CapIDs.ACQCAP_AEFRAMESKIP);}
					set
					{
						// Negative frame-skip counts are refused here. Zero is allowed.
						if(value < 0)
							throw new InvalidUsageException(PIObject.Resource.GetString("IMG_NEGATIVE_NUM"));
	
						PIObject.SetCapCurrValue((int)CapIDs.ACQCAP_AEFRAMESKIP, value);
					}
				}
			}
			
			/// <summary>
			/// Time afforded to auto exposure to adjust for a previous change in conditions
			/// </summary>
			public class AutoExposureSettleClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal AutoExposureSettleClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the Auto exposure settle setting
				/// </summary>
				[CapIDAttribute(CapIDs.ACQCAP_AESETTLE)]
				public int Value
				{
					get {return PIObject.GetCapCurrValue((int)CapIDs.ACQCAP_AESETTLE);}
					set
					{
						// Negative settle times are refused here. Zero is allowed.
						if(value < 0)
							throw new InvalidUsageException(PIObject.Resource.GetString("IMG_NEGATIVE_NUM"));
	
						PIObject.SetCapCurrValue((int)CapIDs.ACQCAP_AESETTLE, value);
					}
				}
			}
			
			/// <summary>
			/// Brightness target for Auto Exposure.
			/// </summary>
			public class AutoExposureBrightnessClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal AutoExposureBrightnessClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the Auto exposure brightness setting
				/// </summary>
				[CapIDAttribute(CapIDs.ACQCAP_BRIGHTNESS)]
				public int Value
				{
					get {return PIObject.GetCapCurrValue((int)CapIDs.ACQCAP_BRIGHTNESS);}
					set
					{
						// Negative brightness targets are refused here. Zero is allowed.
						if(value < 0)
							throw new InvalidUsageException(PIObject.Resource.GetString("IMG_NEGATIVE_NUM"));
	
						PIObject.SetCapCurrValue((int)CapIDs.ACQCAP_BRIGHTNESS, value);
					}
				}
			}
			
			/// <summary>
			/// Exposure time to use
			/// </summary>
			public class ExposureTimeClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal ExposureTimeClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the Exposure time setting
				/// </summary>
				[CapIDAttribute(CapIDs.ACQCAP_EXPOSURETIME)]
				public int Value
				{
					get {return PIObject.GetCapCurrValue((int)CapIDs.ACQCAP_EXPOSURETIME);}
					set 
					{
						// Unlike the settle and brightness setters, no sign check is made, so any
						// int reaches the device.
						PIObject.SetCapCurrValue((int)CapIDs.ACQCAP_EXPOSURETIME, value);
					}
				}
			}
			
			/// <summary>
			/// Analog gain.
			/// </summary>
			public class AnalogGainClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal AnalogGainClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the Analog gain setting
				/// </summary>
				[CapIDAttribute(CapIDs.ACQCAP_GAINANALOG)]
				public int Value
				{
					get {return PIObject.GetCapCurrValue((int)CapIDs.ACQCAP_GAINANALOG);}
					// Gain values are passed to the device unchecked, including negative ones.
					set {PIObject.SetCapCurrValue((int)CapIDs.ACQCAP_GAINANALOG, value);}
				}
			}
			
			/// <summary>
			/// Digital gain
			/// </summary>
			public class DigitalGainClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal DigitalGainClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the Digital gain setting
				/// </summary>
				[CapIDAttribute(CapIDs.ACQCAP_GAINDIGITAL)]
				public int Value
				{
					get {return PIObject.GetCapCurrValue((int)CapIDs.ACQCAP_GAINDIGITAL);}
					set {PIObject.SetCapCurrValue((int)CapIDs.ACQCAP_GAINDIGITAL, value);}
				}
			}
			
			/// <summary>
			/// Indicates whether or not the Lamps should be turned on during acquisition
			/// </summary>
			public class LampOnClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal LampOnClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the Lamp on setting
				/// </summary>
				[CapIDAttribute(CapIDs.ACQCAP_LAMPSTATE)]
				public bool Value
				{
					// Nonzero reads as true. Writes always send exactly 0 or 1.
					get {return (PIObject.GetCapCurrValue((int)CapIDs.ACQCAP_LAMPSTATE) == 0) ?
									false : 
									true;
					}
					set {PIObject.SetCapCurrValue((int)CapIDs.ACQCAP_LAMPSTATE,
										(value == false)? 0 :1);
					}
				}
			}
			
			/// <summary>
			/// Indicates whether or not the Aiming LED is lit during acquisition.
			/// </summary>
			public class AimingClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal AimingClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the Aiming setting
				/// </summary>
				[CapIDAttribute(CapIDs.ACQCAP_AIMING)]
				public AimingModes Value
				{
					// The device value is cast to AimingModes without checking that the enum
					// defines it.
					get {return (AimingModes)PIObject.GetCapCurrValue((int)CapIDs.ACQCAP_AIMING);}
					set {PIObject.SetCapCurrValue((int)CapIDs.ACQCAP_AIMING, (int)value);}
				}
			}
		}
		
		/// <summary>
		/// Image capability- Configuration attributes for the image attributes 
		/// </summary>
		public class ImageCapabilityClass
		{
			// Instance of IMGCAP_FILEFORMAT configuration attribute
			internal FileFormatClass pFileFormat;
			
			// Instance of IMGCAP_JPEGQUALITY configuration attribute 
			internal JpegQualityClass pJpegQuality;
			
			// Instance of IMGCAP_JPEGSIZE configuration attribute 
			internal JpegSizeClass pJpegSize;
			
			// Instance of IMGCAP_CROPX configuration attribute 
			internal CropXClass pCropX;
			
			// Instance of IMGCAP_CROPY configuration attribute 
			internal CropYClass pCropY;
			
			// Instance of IMGCAP_CROPWIDTH configuration attribute 
			internal CropWidthClass pCropWidth;
			
			// Instance of IMGCAP_CROPHEIGHT configuration attribute 
			internal CropHeightClass pCropHeight;
			
			// Instance of IMGCAP_MATCHVFCAPCROP configuration attribute 
			internal MatchVFCapCropClass pMatchVFCapCrop;
			
			// Instance of IMGCAP_FLIPHORIZONTAL configuration attribute 
			internal FlipHorizontalClass pFlipHorizontal;
			
			// Instance of IMGCAP_FLIPVERTICAL configuration attribute 
			internal FlipVerticalClass pFlipVertical;
			
			// Instance of IMGCAP_NEGATIVE configuration attribute
			internal NegativeClass pNegative;
			
			/// <summary>
			/// Pinvokes object
			/// </summary>
			internal ImageCapabilityClass(PInvokes pi)
			{
				pFileFormat = new FileFormatClass(CapIDs.IMGCAP_FILEFORMAT, pi);
				pJpegQuality = new JpegQualityClass(CapIDs.IMGCAP_JPEGQUALITY, pi);
				pJpegSize = new JpegSizeClass(CapIDs.IMGCAP_JPEGSIZE, pi);
				pCropX = new CropXClass(CapIDs.IMGCAP_CROPX, pi);
				pCropY = new CropYClass(CapIDs.IMGCAP_CROPY, pi);
				pCropWidth = new CropWidthClass(CapIDs.IMGCAP_CROPWIDTH, pi);
				pCropHeight = new CropHeightClass(CapIDs.IMGCAP_CROPHEIGHT, pi);
				pMatchVFCapCrop = new MatchVFCapCropClass(CapIDs.IMGCAP_MATCHVFCAPCROP, pi);
				pFlipHorizontal = new FlipHorizontalClass(CapIDs.IMGCAP_FLIPHORIZONTAL, pi);
				pFlipVertical = new FlipVerticalClass(CapIDs.IMGCAP_FLIPVERTICAL, pi);
				pNegative = new NegativeClass(CapIDs.IMGCAP_NEGATIVE, pi);
			}
			
			/// <summary>
			/// File format
			/// <para>IMGCAP_FILEFORMAT ConfigID = 40000</para>
			/// <para>IMGCAP_FILEFORMAT DefaultValue = FileFormats.BMP</para>
			/// <para>IMGCAP_FILEFORMAT Size = Variable</para>
			/// <para>IMGCAP_FILEFORMAT ValueType = FileFormats</para>
			/// </summary>
			public FileFormatClass FileFormat
			{
				get
				{
					return pFileFormat;
				}
			}
			
			/// <summary>
			/// JPEG Quality setting. If file format not active this setting is ignored.
			/// <para>IMGCAP_JPEGQUALITY ConfigID = 40001</para>
			/// <para>IMGCAP_JPEGQUALITY DefaultValue = 100%</para>
			/// <para>IMGCAP_JPEGQUALITY Size = 4 Bytes</para>
			/// <para>IMGCAP_JPEGQUALITY ValueType = Int32</para>
			/// </summary>
			public JpegQualityClass JpegQuality
			{
				get
				{
					return pJpegQuality;
				}
			}
			
			/// <summary>
			/// JPEG size as a percentage of the RAW image. If file format not active this setting is ignored.
			/// <para>IMGCAP_JPEGSIZE ConfigID = 40002</para>
			/// <para>IMGCAP_JPEGSIZE Size = 4 Bytes</para>
			/// <para>IMGCAP_JPEGSIZE ValueType = Int32</para>
			/// </summary>
			public JpegSizeClass JpegSize
			{
				get
				{
					return pJpegSize;
				}
			}
			
			/// <summary>
			/// Upper left X(horizontal) position of cropping area (red).
			/// <para>IMGCAP_CROPX ConfigID = 40003</para>
			/// <para>IMGCAP_CROPX DefaultValue = 0</para>
			/// <para>IMGCAP_CROPX Size = 4 Bytes</para>
			/// <para>IMGCAP_CROPX ValueType = Int32</para>
			/// </summary>
			public CropXClass CropX
			{
				get
				{
					return pCropX;
				}
			}
			
			/// <summary>
			/// Upper left Y(vertical) position of cropping area (red).
			/// <para>IMGCAP_CROPY ConfigID = 40004</para>
			/// <para>IMGCAP_CROPY DefaultValue = 0</para>
			/// <para>IMGCAP_CROPY Size = 4 Bytes</para>
			/// <para>IMGCAP_CROPY ValueType = Int32</para>
			/// </summary>
			public CropYClass CropY
			{
				get
				{
					return pCropY;
				}
			}
			
			/// <summary>
			/// Width of cropping area.
			/// <para>IMGCAP_CROPWIDTH ConfigID = 40005</para>
			/// <para>IMGCAP_CROPWIDTH DefaultValue = DEVICECAP_WIDTH</para>
			/// <para>IMGCAP_CROPWIDTH Size = 4 Bytes</para>
			/// <para>IMGCAP_CROPWIDTH ValueType = Int32</para>
			/// </summary>
			public CropWidthClass CropWidth
			{
				get
				{
					return pCropWidth;
				}
			}
			
			/// <summary>
			/// Height of cropping area.
			/// <para>IMGCAP_CROPHEIGHT ConfigID = 40006</para>
			/// <para>IMGCAP_CROPHEIGHT DefaultValue = DEVICECAP_COLUMNS</para>
			/// <para>IMGCAP_CROPHEIGHT Size = 4 Bytes</para>
			/// <para>IMGCAP_CROPHEIGHT ValueType = Int32</para>
			/// </summary>
			public CropHeightClass CropHeight
			{
				get
				{
					return pCropHeight;
				}
			}
			
			/// <summary>
			/// Use the viewfinder capture cropping for image acquisition cropping.
			/// <para>IMGCAP_MATCHVFCAPCROP ConfigID = 40007</para>
			/// <para>IMGCAP_MATCHVFCAPCROP DefaultValue = False</para>
			/// <para>IMGCAP_MATCHVFCAPCROP Size = 4 Bytes</para>
			/// <para>IMGCAP_MATCHVFCAPCROP ValueType = Boolean</para>
			/// </summary>
			public MatchVFCapCropClass MatchVFCapCrop
			{
				get
				{
					return pMatchVFCapCrop;
				}
			}
			
			/// <summary>
			/// Flip image about vertical axis.  Horizontal flip.
			/// <para>IMGCAP_FLIPHORIZONTAL ConfigID = 40008</para>
			/// <para>IMGCAP_FLIPHORIZONTAL DefaultValue = False</para>
			/// <para>IMGCAP_FLIPHORIZONTAL Size = 4 Bytes</para>
			/// <para>IMGCAP_FLIPHORIZONTAL ValueType = Boolean</para>
			/// </summary>
			public FlipHorizontalClass FlipHorizontal
			{
				get
				{
					return pFlipHorizontal;
				}
			}
			
			/// <summary>
			/// Flip image about horizontal axis.  Vertical flip
			/// </summary>
			public FlipVerticalClass FlipVertical
			{
				get
				{
					return pFlipVertical;
				}
			}
			
			/// <summary>
			/// Produce a negative image
			/// </summary>
			public NegativeClass Negative
			{
				get
				{
					return pNegative;
				}
			}
			
			/// <summary>
			/// Format of image returned
			/// </summary>
			public class FileFormatClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal FileFormatClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the Image file format setting
				/// </summary>
				[CapIDAttribute(CapIDs.IMGCAP_FILEFORMAT)]
				public FileFormats Value
				{
					// The value is read from the device on every access. The enum casts in both
					// directions do not validate the value.
					get {return (FileFormats)PIObject.GetCapCurrValue((int)CapIDs.IMGCAP_FILEFORMAT);}
					set {PIObject.SetCapCurrValue((int)CapIDs.IMGCAP_FILEFORMAT, (int)value);}
				}
			}
			
			/// <summary>
			/// JPEG Quality setting.  If file format not active this setting is ignored. 
			/// </summary>
			public class JpegQualityClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal JpegQualityClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the Jpeg quality setting
				/// </summary>
				[CapIDAttribute(CapIDs.IMGCAP_JPEGQUALITY)]
				public int Value
				{
					get {return PIObject.GetCapCurrValue((int)CapIDs.IMGCAP_JPEGQUALITY);}
					// The cast is a no-op on an int; the value goes to the device unchecked.
					set {PIObject.SetCapCurrValue((int)CapIDs.IMGCAP_JPEGQUALITY, (int)value);}
				}
			}
			
			/// <summary>
			/// JPEG size as a percentage of the RAW image. If file format not active this setting is ignored.
			/// </summary>
			public class JpegSizeClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal JpegSizeClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the Jpeg size setting 
				/// </summary>
				[CapIDAttribute(CapIDs.IMGCAP_JPEGSIZE)]
				public int Value
				{
					get {return PIObject.GetCapCurrValue((int)CapIDs.IMGCAP_JPEGSIZE);}
					set {PIObject.SetCapCurrValue((int)CapIDs.IMGCAP_JPEGSIZE, (int)value);}
				}
			}
			
			/// <summary>
			/// Upper left X(horizontal) position of cropping area (red).
			/// </summary>
			public class CropXClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal CropXClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the Crop x position
				/// </summary>
				[CapIDAttribute(CapIDs.IMGCAP_CROPX)]
				public int Value
				{
					get {return PIObject.GetCapCurrValue((int)CapIDs.IMGCAP_CROPX);}
					// Crop coordinates are passed through unchecked. Any limits are left to the
					// device.
					set {PIObject.SetCapCurrValue((int)CapIDs.IMGCAP_CROPX, (int)value);}
				}
			}
			
			/// <summary>
			/// Upper left Y(vertical) position of cropping area (red).
			/// </summary>
			public class CropYClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal CropYClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the Crop Y position
				/// </summary>
				[CapIDAttribute(CapIDs.IMGCAP_CROPY)]
				public int Value
				{
					get {return PIObject.GetCapCurrValue((int)CapIDs.IMGCAP_CROPY);}
					set {PIObject.SetCapCurrValue((int)CapIDs.IMGCAP_CROPY, (int)value);}
				}
			}
			
			/// <summary>
			/// Width of cropping area.
			/// </summary>
			public class CropWidthClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal CropWidthClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the Crop width setting
				/// </summary>
				[CapIDAttribute(CapIDs.IMGCAP_CROPWIDTH)]
				public int Value
				{
					get {return PIObject.GetCapCurrValue((int)CapIDs.IMGCAP_CROPWIDTH);}
					set {PIObject.SetCapCurrValue((int)CapIDs.IMGCAP_CROPWIDTH, (int)value);}
				}
			}
			
			/// <summary>
			/// Height of cropping area.
			/// </summary>
			public class CropHeightClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal CropHeightClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the Crop height setting
				/// </summary>
				[CapIDAttribute(CapIDs.IMGCAP_CROPHEIGHT)]
				public int Value
				{
					get {return PIObject.GetCapCurrValue((int)CapIDs.IMGCAP_CROPHEIGHT);}
					set {PIObject.SetCapCurrValue((int)CapIDs.IMGCAP_CROPHEIGHT, (int)value);}
				}
			}
			
			/// <summary>
			/// Use the viewfinder capture cropping for image acquisition cropping.
			/// </summary>
			public class MatchVFCapCropClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal MatchVFCapCropClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the Match Viewfinder crop setting
				/// </summary>
				[CapIDAttribute(CapIDs.IMGCAP_MATCHVFCAPCROP)]
				public bool Value
				{
					// Convert.ToBoolean maps any nonzero int to true, the same rule as the
					// ternaries used elsewhere.
					get {return Convert.ToBoolean(PIObject.GetCapCurrValue((int)CapIDs.IMGCAP_MATCHVFCAPCROP));}
					set {PIObject.SetCapCurrValue((int)CapIDs.IMGCAP_MATCHVFCAPCROP, 
													value == false ? 0 : 1);}
				}
			}
			
			/// <summary>
			/// Flip image about vertical axis.  Horizontal flip.
			/// </summary>
			public class FlipHorizontalClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal FlipHorizontalClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the Flip Image horizontally
				/// </summary>
				[CapIDAttribute(CapIDs.IMGCAP_FLIPHORIZONTAL)]
				public bool Value
				{
					get {return Convert.ToBoolean(PIObject.GetCapCurrValue((int)CapIDs.IMGCAP_FLIPHORIZONTAL));}
					set {PIObject.SetCapCurrValue((int)CapIDs.IMGCAP_FLIPHORIZONTAL, 
													value == false ? 0 : 1);}
				}
			}
			
			/// <summary>
			/// Flip image about horizontal axis.  Vertical flip.
			/// </summary>
			public class FlipVerticalClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal FlipVerticalClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the Flip image vertically
				/// </summary>
				[CapIDAttribute(CapIDs.IMGCAP_FLIPVERTICAL)]
				public bool Value
				{
					get {return Convert.ToBoolean(PIObject.GetCapCurrValue((int)CapIDs.IMGCAP_FLIPVERTICAL));}
					set {PIObject.SetCapCurrValue((int)CapIDs.IMGCAP_FLIPVERTICAL, 
													value == false ? 0 : 1);}
				}
			}
			
			/// <summary>
			/// Produce a negative image.
			/// </summary>
			public class NegativeClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal NegativeClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the Negative image setting
				/// </summary>
				[CapIDAttribute(CapIDs.IMGCAP_NEGATIVE)]
				public bool Value
				{
					get {return Convert.ToBoolean(PIObject.GetCapCurrValue((int)CapIDs.IMGCAP_NEGATIVE));}
					set {PIObject.SetCapCurrValue((int)CapIDs.IMGCAP_NEGATIVE, 
													value == false ? 0 : 1);}
				}
			}
		}
		
		/// <summary>
		/// Viewfinder capability- Configuration attributes for the Viewfinder
		/// </summary>
		public class ViewfinderCapabilityClass
		{
			// Instance of VFCAP_CROPSTYLE configuration attribute
			internal CropStyleClass pCropStyle;
			
			// Instance of VFCAP_FIXASPECTRATIO configuration attribute 
			internal FixAspectRatioClass pFixAspectRatio;
			
			// Instance of VFCAP_FRAMERATE configuration attribute 
			internal FrameRateClass pFrameRate;
			
			// Instance of VFCAP_CROPX configuration attribute 
			internal CropXClass pCropX;
			
			// Instance of VFCAP_CROPY configuration attribute 
			internal CropYClass pCropY;
			
			// Instance of VFCAP_CROPWIDTH configuration attribute 
			internal CropWidthClass pCropWidth;
			
			// Instance of VFCAP_CROPHEIGHT configuration attribute 
			internal CropHeightClass pCropHeight;
			
			/// <summary>
			/// Pinvokes object
			/// </summary>
			internal ViewfinderCapabilityClass(PInvokes pi)
			{
				// These viewfinder crop classes are distinct nested types from the image crop
				// classes of the same name, and they use the VFCAP IDs.
				pCropStyle = new CropStyleClass(CapIDs.VFCAP_CROPSTYLE, pi);
				pFixAspectRatio = new FixAspectRatioClass(CapIDs.VFCAP_FIXASPECTRATIO, pi);
				pFrameRate = new FrameRateClass(CapIDs.VFCAP_FRAMERATE, pi);
				pCropX = new CropXClass(CapIDs.VFCAP_CROPX, pi);
				pCropY = new CropYClass(CapIDs.VFCAP_CROPY, pi);
				pCropWidth = new CropWidthClass(CapIDs.VFCAP_CROPWIDTH, pi);
				pCropHeight = new CropHeightClass(CapIDs.VFCAP_CROPHEIGHT, pi);
			}
			
			/// <summary>
			/// Type of size and position modifications to the Viewfinder dimensions.
			/// <para>VFCAP_CROPSTYLE ConfigID = 50004</para>
			/// <para>VFCAP_CROPSTYLE DefaultValue = CropStyles.WRAPRED</para>
			/// <para>VFCAP_CROPSTYLE Size = 4 Bytes</para>
			/// <para>VFCAP_CROPSTYLE ValueType = CropStyles</para>
			/// </summary>
			public CropStyleClass CropStyle
			{
				get
				{
					return pCropStyle;
				}
			}
			
			/// <summary>
			/// Set this value to true to prevent the resizing action from stretching the image.
			/// <para>VFCAP_FIXASPECTRATIO ConfigID = 50005</para>
			/// <para>VFCAP_FIXASPECTRATIO DefaultValue = True</para>
			/// <para>VFCAP_FIXASPECTRATIO Size = 4 Bytes</para>
			/// <para>VFCAP_FIXASPECTRATIO ValueType = Boolean</para>
			/// </summary>
			public FixAspectRatioClass FixAspectRatio
			{
				get
				{
					return pFixAspectRatio;
				}
			}
			
			/// <summary>
			/// Calculated rate of frames per second the device driver updates the viewfinder.
			/// <para>VFCAP_FRAMERATE ConfigID = 50006</para>
			/// <para>VFCAP_FRAMERATE Size = 4 Bytes</para>
			/// <para>VFCAP_FRAMERATE ValueType = Int32</para>
			/// </summary>
			public FrameRateClass FrameRate
			{
				get
				{
					return pFrameRate;
				}
			}
			
			/// <summary>
			/// A red rectangle, representing the acquisition image's size and position relative to the viewfinder. 
			/// X (horizontal) position of upper left corner of cropping area.
			/// <para>VFCAP_CROPX ConfigID = 50000</para>
			/// <para>VFCAP_CROPX DefaultValue = DEVCAP_XNATIVERESOLUTION/2</para>
			/// <para>VFCAP_CROPX Size = 4 Bytes</para>
			/// <para>VFCAP_CROPX ValueType = Int32</para>
			/// </summary>
			public CropXClass CropX
			{
				get
				{
					return pCropX;
				}
			}
			
			/// <summary>
			/// Y(vertical) position of upper left corner of cropping area.
			/// <para>VFCAP_CROPY ConfigID = 50001</para>
			/// <para>VFCAP_CROPY DefaultValue = DEVCAP_YNATIVERESOLUTION/2</para>
			/// <para>VFCAP_CROPY Size = 4 Bytes</para>
			/// <para>VFCAP_CROPY ValueType = Int32</para>
			/// </summary>
			public CropYClass CropY
			{
				get
				{
					return pCropY;
				}
			}
			
			/// <summary>
			/// Width of cropping area.
			/// <para>VFCAP_CROPWIDTH ConfigID = 50002</para>
			/// <para>VFCAP_CROPWIDTH DefaultValue = Determine using rules</para>
			/// <para>VFCAP_CROPWIDTH Size = 4 Bytes</para>
			/// <para>VFCAP_CROPWIDTH ValueType = Int32</para>
			/// </summary>
			public CropWidthClass CropWidth
			{
				get
				{
					return pCropWidth;
				}
			}
			
			/// <summary>
			/// Height of cropping area.
			/// <para>VFCAP_CROPHEIGHT ConfigID = 50003</para>
			/// <para>VFCAP_CROPHEIGHT DefaultValue = Determine using rules</para>
			/// <para>VFCAP_CROPHEIGHT Size = 4 Bytes</para>
			/// <para>VFCAP_CROPHEIGHT ValueType = Int32</para>
			/// </summary>
			public CropHeightClass CropHeight
			{
				get
				{
					return pCropHeight;
				}
			}
			
			/// <summary>
			/// Type of size and position modifications to the Viewfinder dimensions.
			/// </summary>
			public class CropStyleClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal CropStyleClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the crop style setting
				/// </summary>
				[CapIDAttribute(CapIDs.VFCAP_CROPSTYLE)]
				public CropStyles Value
				{
					// The crop style is read fresh from the device. Casts in both directions do
					// not check the enum.
					get {return (CropStyles)PIObject.GetCapCurrValue((int)CapIDs.VFCAP_CROPSTYLE);}
					set {PIObject.SetCapCurrValue((int)CapIDs.VFCAP_CROPSTYLE, (int)value);}
				}
			}
			
			/// <summary>
			/// Set this value to true to prevent the resizing action from stretching the image.
			/// </summary>
			public class FixAspectRatioClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal FixAspectRatioClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				
				/// <summary>
				/// Set or Get the Fix aspect ratio setting
				/// </summary>
				[CapIDAttribute(CapIDs.VFCAP_FIXASPECTRATIO)]
				public bool Value
				{
					// Nonzero reads as true. Writes always send exactly 0 or 1.
					get {return (PIObject.GetCapCurrValue((int)CapIDs.VFCAP_FIXASPECTRATIO) == 0) ?
									false : 
									true;
					}
					set {PIObject.SetCapCurrValue((int)CapIDs.VFCAP_FIXASPECTRATIO,
										(value == false)? 0 :1);
					}
				}
			}
			
			/// <summary>
			/// Calculated rate of frames per second the device driver updates the viewfinder.
			/// </summary>
			public class FrameRateClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal FrameRateClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Get the frame rate setting
				/// </summary>
				[CapIDAttribute(CapIDs.VFCAP_FRAMERATE)]
				public int Value
				{
					// The frame rate can only be read here; no setter is offered.
					get {return PIObject.GetCapCurrValue((int)CapIDs.VFCAP_FRAMERATE);}
				}
			}
			
			/// <summary>
			/// Horizontal position of upper left corner of cropping area
			/// </summary>
			public class CropXClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal CropXClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the crop position X
				/// </summary>
				[CapIDAttribute(CapIDs.VFCAP_CROPX)]
				public int Value
				{
					get {return PIObject.GetCapCurrValue((int)CapIDs.VFCAP_CROPX);}
					// Viewfinder crop values are sent to the device unchecked.
					set {PIObject.SetCapCurrValue((int)CapIDs.VFCAP_CROPX, value);}
				}
			}
			
			/// <summary>
			/// Y(vertical) position of upper left corner of cropping area.
			/// </summary>
			public class CropYClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal CropYClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the crop position Y
				/// </summary>
				[CapIDAttribute(CapIDs.VFCAP_CROPY)]
				public int Value
				{
					get {return PIObject.GetCapCurrValue((int)CapIDs.VFCAP_CROPY);}
					set {PIObject.SetCapCurrValue((int)CapIDs.VFCAP_CROPY, value);}
				}
			}
			
			/// <summary>
			/// Width of cropping area.
			/// </summary>
			public class CropWidthClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal CropWidthClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the crop width setting
				/// </summary>
				[CapIDAttribute(CapIDs.VFCAP_CROPWIDTH)]
				public int Value
				{
					get {return PIObject.GetCapCurrValue((int)CapIDs.VFCAP_CROPWIDTH);}
					set {PIObject.SetCapCurrValue((int)CapIDs.VFCAP_CROPWIDTH, value);}
				}
			}
			
			/// <summary>
			/// Height of cropping area.
			/// </summary>
			public class CropHeightClass : CapabilityClass
			{
				private PInvokes PIObject;
				internal CropHeightClass(CapIDs capId, PInvokes pi) : base(capId,pi)
				{
					PIObject = pi;
				}

				/// <summary>
				/// Set or Get the crop height setting
				/// </summary>
				[CapIDAttribute(CapIDs.VFCAP_CROPHEIGHT)]
				public int Value
				{
					get {return PIObject.GetCapCurrValue((int)CapIDs.VFCAP_CROPHEIGHT);}
					set {PIObject.SetCapCurrValue((int)CapIDs.VFCAP_CROPHEIGHT, value);}
				}
			}
		}
		
		/// <summary>
		/// Associates a capability property with its capability ID
		/// </summary>
		[AttributeUsage(AttributeTargets.Property,AllowMultiple = false)]
		internal class CapIDAttribute : Attribute
		{
			private CapIDs m_capId;

			public CapIDAttribute(CapIDs capId)
			{
				m_capId = capId;
			}

			public CapIDs CapID
			{
				get
				{
					return m_capId;
				}
			}
		}
		
		/// <summary>
		/// Class to get and set the slave mode attributes 
		/// </summary>
		public class ActivatorsClass
		{
			/// <summary>
			/// Holds the freeze timeout value
			/// </summary>
			private int pFreezeTimeout = -1;
			
			/// <summary>
			/// Holds an enum containing the triggers
			/// </summary>
			internal Triggers[] pTriggers = null;
			
			/// <summary>
			/// Holds an enum containing the activator keys
			/// </summary>
			internal Keys[] pKeys = null;
			
			/// <summary>
			/// Handle to the Image capture event
			/// </summary>
			private IntPtr m_hNotifyEvent = IntPtr.Zero;
			
			/// <summary>
			/// Handle to the Stop event
			/// </summary>
			private IntPtr m_hStopEvent = IntPtr.Zero;
			
			/// <summary>
			/// Constructor initializes triggers and keys
			/// </summary>
			internal ActivatorsClass()
			{
				// By default any trigger starts a capture.
				pTriggers = new Triggers[1];
				pTriggers[0] = Symbol.Imaging2.Triggers.ALLTRIGGERS;

				// By default the Enter key starts a capture.
				pKeys = new Keys[1];
				pKeys[0] = System.Windows.Forms.Keys.Enter;
			}

			/// <summary>
			/// Set or Get the triggers that activate a capture (at most 10)
			/// </summary>
			public Triggers[] Triggers
			{
				get
				{
					// The stored array itself is returned, so a caller who changes its elements
					// changes the stored triggers.
					return pTriggers;
				}
				set
				{
					int nCount;
					// More than 10 triggers are cut to the first 10. For example, 12 entries keep
					// indexes 0 to 9. A null array throws when Length is read.
					if(value.Length > 10)
						nCount = 10;
					else
						nCount = value.Length;
				
					// The value is copied into a new array, so later changes to the caller's array
					// do not affect the stored triggers. An empty input leaves an empty array.
					pTriggers = new Triggers[nCount];
				
					for (int i = 0; i < nCount ; i++)
					{
						pTriggers[i] = value[i];
					}
				}
			}
			
			/// <summary>
			/// Set or Get the keys that activate a capture (at most 4)
			/// </summary>
			public Keys[] Keys
			{
				get
				{
					// The stored array itself is returned, so a caller who changes its elements
					// changes the stored keys.
					return pKeys;
				}
				set
				{
					int nCount;
					// More than 4 keys are cut to the first 4. For example, 6 entries keep indexes
					// 0 to 3. A null array throws when Length is read.
					if(value.Length > 4)
						nCount = 4;
					else
						nCount = value.Length;
				
					// The value is copied, so the caller's array stays independent. An empty input
					// leaves an empty array.
					pKeys = new Keys[nCount];
				
					for (int i = 0; i < nCount ; i++)
					{
						pKeys[i] = value[i];
					}
				}
			}
			
			/// <summary>
			/// Set or Get the freeze timeout; negative values are stored as -1
			/// </summary>
			public int FreezeTimeout
			{
				get
				{
					return pFreezeTimeout;
				}
				set
				{
					// Every negative value is stored as -1. For example, -50 becomes -1, 0 stays
					// 0, and 300 stays 300.
					if(value < 0)
					{
						pFreezeTimeout = -1;
					}
					else
					{
						pFreezeTimeout = value;
					}
				}
			}
		}
	}	
}
