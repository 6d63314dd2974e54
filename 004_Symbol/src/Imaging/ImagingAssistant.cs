using System;
using System.Collections;
using System.IO;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Symbol.Exceptions;

namespace Symbol.Imaging
{
    /// <summary>
    /// An imager is used to manage the configuration of an application's device(s) 
    /// and the states of the application during image capture. The application can 
    /// use this class to configure an imager, control image acquisition, and 
    /// obtain the acquired image.
    /// </summary>
    /// <remarks>
    /// An application must construct an imager object for each scanner that it 
    /// intends to use.
    /// </remarks>
    public class Imager : IDisposable
    {
        #region Fields

        private IntPtr m_hImager;

        private Viewfinder m_clsViewfinder;
        private ImageFormat m_clsImageFormat;
        private DeviceParams m_clsDevParams;
        private AcquisitionParams m_clsAcqParams;
        private Capabilities m_clsCaps;
        private Version m_clsVersion;

        private bool m_bStarted;
        private bool m_bDisposed = false;

        #endregion

        #region Construction & Destruction
        /// <summary>
        /// Constructs an imager object for the specified device beginning image capture. If 
        /// configuration or control operations cannot be completed successfully, an exception 
        /// is raised. 
        /// </summary>
        /// <param name="device">The device to image</param>
        /// <exception cref="OperationFailureException"/>
        public Imager(Symbol.Generic.Device device)
        {
            // The parameter is already typed as Device, so this test fails only for null, which is
            // reported as an OperationFailureException with result -1.
            if (!(device is Symbol.Generic.Device))
                throw new Symbol.Exceptions.OperationFailureException("Invalid device!", -1);

            // Opening the imager comes before the helper objects are built, because they take this
            // instance and reach the device through its handle.
            m_hImager = IMGMarshal.OpenImager(((Symbol.Generic.Device)device).DeviceName);

            m_clsViewfinder = new Viewfinder(this);
            m_clsImageFormat = new ImageFormat(this);
            m_clsDevParams = new DeviceParams(this);
            m_clsAcqParams = new AcquisitionParams(this);
            m_clsCaps = new Capabilities(this);
            m_clsVersion = new Version(this);

            m_bStarted = false;
        }

        /// <summary>
        /// Imager destructor
        /// </summary>
        ~Imager()
        {
            // Finalization closes the native handle through the same path as an explicit Dispose;
            // Dispose(bool) does the same work whatever its argument.
            Dispose();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initiate a hardware scan to acquire an image. The captured image is processed according to the current configuration.
        /// </summary>
        /// <exception cref="OperationFailureException"/>
        /// <exception cref="TimeoutException"/>
        /// <exception cref="OutOfMemoryException"/>
        public void StartAcquisition()
        {
            // Repeated calls while started are no-ops. The flag is set only after the native call
            // returns, so a failed start leaves the imager marked as stopped.
            if (!m_bStarted)
            {
                IMGMarshal.StartAcquisition(m_hImager);
                m_bStarted = true;
            }
        }

        /// <summary>
        /// Stop any active acquisitions. This only applies to burst 
        /// mode capture. If this feature is not supported for a device 
        /// or aesthetic, this function has no effect.
        /// </summary>
        /// <exception cref="OperationFailureException"/>
        public void StopAcquisition()
        {
            // The native stop is issued only after a successful StartAcquisition; calling this
            // while stopped does nothing.
            if (m_bStarted)
            {
                IMGMarshal.StopAcquisition(m_hImager);
                m_bStarted = false;
            }
        }

        /// <summary>
        /// Retrieve the image associated with an acquisition. The exact format 
        /// of the image depends on the capture settings prior to acquisition. 
        /// This function locks the imager until the GetImage function is called.
        /// </summary>
        /// <exception cref="OperationFailureException"/>
        /// <exception cref="TimeoutException"/>
        /// <exception cref="OutOfMemoryException"/>
        /// <returns>The MemoryStream containing the image.</returns>
        public MemoryStream GetImage()
        {
            return IMGMarshal.GetImage(m_hImager);
        }

        /// <summary>
        /// Locks the imager until it is unlocked.
        /// </summary>
        /// <exception cref="OperationFailureException"/>
        public void Lock()
        {
            IMGMarshal.LockImager(m_hImager);
        }

        /// <summary>
        /// Unlocks a locked imager.
        /// </summary>
        /// <exception cref="OperationFailureException"/>
        public void Unlock()
        {
            IMGMarshal.UnlockImager(m_hImager);
        }

        /// <summary>
        /// Returns a copy of the imager's last image format retrieved.
        /// The given values are read-only.
        /// </summary>
        /// <returns>A new instance of the ImageFormat class.</returns>
        public ImageFormat GetLastImageFormat()
        {
            // The new ImageFormat has no imager, so its properties read only the fields filled below.
            // Any group that the device reports as unsupported keeps the default field values.
            ImageFormat format = new ImageFormat();
            // Each try block is one group of reads. A NOSUPPORT result on any read skips the rest
            // of that group, and those fields stay at their defaults.
            try
            {
                int nTmpXpos = IMGMarshal.GetCapImgAcqValue(m_hImager, (int)CapIDs.IMGCAP_CROPX);
                int nTmpYpos = IMGMarshal.GetCapImgAcqValue(m_hImager, (int)CapIDs.IMGCAP_CROPY);
                int nTmpWidth = IMGMarshal.GetCapImgAcqValue(m_hImager, (int)CapIDs.IMGCAP_CROPWIDTH);
                int nTmpHeight = IMGMarshal.GetCapImgAcqValue(m_hImager, (int)CapIDs.IMGCAP_CROPHEIGHT);
                format.CropRect = new System.Drawing.Rectangle(nTmpXpos, nTmpYpos, nTmpWidth, nTmpHeight);
            }
            catch (OperationFailureException ofe)
            {
                // Only the "not supported" result is tolerated; any other device failure
                // propagates to the caller.
                if (ofe.Result != (int)IMGResults.E_IMG_CAPNOTSUPPORTED)
                    throw ofe;
            }

            try
            {
                format.m_fileFormat = (FileFormats)IMGMarshal.GetCapImgAcqValue(m_hImager, (int)CapIDs.IMGCAP_FILEFORMAT);
            }
            catch (OperationFailureException ofe)
            {
                if (ofe.Result != (int)IMGResults.E_IMG_CAPNOTSUPPORTED)
                    throw ofe;
            }

            try
            {
                // Any nonzero device value maps to true, not only 1.
                format.m_bFlipHorizontal = (0 == IMGMarshal.GetCapImgAcqValue(m_hImager, (int)CapIDs.IMGCAP_FLIPHORIZONTAL)) ? false : true;
                format.m_bFlipVertical = (0 == IMGMarshal.GetCapImgAcqValue(m_hImager, (int)CapIDs.IMGCAP_FLIPVERTICAL)) ? false : true;
                format.m_bNegative = (0 == IMGMarshal.GetCapImgAcqValue(m_hImager, (int)CapIDs.IMGCAP_NEGATIVE)) ? false : true;
                // The rotation value is stored as the device returned it, with no range check or
                // conversion.
                format.m_nRotate = IMGMarshal.GetCapImgAcqValue(m_hImager, (int)CapIDs.IMGCAP_ROTATE);
            }
            catch (OperationFailureException ofe)
            {
                if (ofe.Result != (int)IMGResults.E_IMG_CAPNOTSUPPORTED)
                    throw ofe;
            }

            try
            {
                format.m_nJPEGQuality = IMGMarshal.GetCapImgAcqValue(m_hImager, (int)CapIDs.IMGCAP_JPEGQUALITY);
                format.m_nJPEGSize = IMGMarshal.GetCapImgAcqValue(m_hImager, (int)CapIDs.IMGCAP_JPEGSIZE);
            }
            catch (OperationFailureException ofe)
            {
                if (ofe.Result != (int)IMGResults.E_IMG_CAPNOTSUPPORTED)
                    throw ofe;
            }

            return format;
        }

        /// <summary>
        /// Returns a copy of the imager's last acquisition parameters used.
        /// The given values are read-only.
        /// </summary>
        /// <returns>A new instance of the AcquisitionParams class.</returns>
        public AcquisitionParams GetLastAcqParams()
        {
            // Works like GetLastImageFormat: unsupported groups keep the defaults of a fresh
            // AcquisitionParams, and other failures propagate.
            AcquisitionParams acqparams = new AcquisitionParams();
            try
            {
                // Both aiming fields come from the same LASTAIMINGTYPE value. The flag is true for
                // any nonzero aiming type, and the raw type is kept next to it.
                acqparams.m_bAiming = (0 == IMGMarshal.GetCapImgAcqValue(m_hImager, (int)CapIDs.ACQCAP_AIMING)) ? false : true;
                acqparams.m_nAiming = IMGMarshal.GetCapImgAcqValue(m_hImager, (int)CapIDs.ACQCAP_AIMING);
            }
            catch (OperationFailureException ofe)
            {
                if (ofe.Result != (int)IMGResults.E_IMG_CAPNOTSUPPORTED)
                    throw ofe;
            }

            try
            {
                acqparams.m_nExposureTime = IMGMarshal.GetCapImgAcqValue(m_hImager, (int)CapIDs.ACQCAP_EXPOSURETIME);
                acqparams.m_nAnalogGain = IMGMarshal.GetCapImgAcqValue(m_hImager, (int)CapIDs.ACQCAP_GAINANALOG);
                acqparams.m_nDigitalGain = IMGMarshal.GetCapImgAcqValue(m_hImager, (int)CapIDs.ACQCAP_GAINDIGITAL);
            }
            catch (OperationFailureException ofe)
            {
                if (ofe.Result != (int)IMGResults.E_IMG_CAPNOTSUPPORTED)
                    throw ofe;
            }

            try
            {
                acqparams.m_nFocusLength = IMGMarshal.GetCapImgAcqValue(m_hImager, (int)CapIDs.ACQCAP_FOCUSLENGTH);
            }
            catch (OperationFailureException ofe)
            {
                if (ofe.Result != (int)IMGResults.E_IMG_CAPNOTSUPPORTED)
                    throw ofe;
            }

            try
            {
                acqparams.m_bLampOn = (0 == IMGMarshal.GetCapImgAcqValue(m_hImager, (int)CapIDs.ACQCAP_LAMPSTATE)) ? false : true;
            }
            catch (OperationFailureException ofe)
            {
                if (ofe.Result != (int)IMGResults.E_IMG_CAPNOTSUPPORTED)
                    throw ofe;
            }

            try
            {
                acqparams.m_bAutoExposure = (0 == IMGMarshal.GetCapImgAcqValue(m_hImager, (int)CapIDs.ACQCAP_AUTOEXPOSURE)) ? false : true;
                // The auto-exposure sub-settings sit in the same group as the flag, so if the flag
                // read is unsupported, these reads are skipped too.
                acqparams.AutoExposureSettings.m_nBrightness = IMGMarshal.GetCapImgAcqValue(m_hImager, (int)CapIDs.ACQCAP_BRIGHTNESS);
                acqparams.AutoExposureSettings.m_nFrameSkip = IMGMarshal.GetCapImgAcqValue(m_hImager, (int)CapIDs.ACQCAP_AEFRAMESKIP);
                acqparams.AutoExposureSettings.m_nSettle = IMGMarshal.GetCapImgAcqValue(m_hImager, (int)CapIDs.ACQCAP_AESETTLE);
            }
            catch (OperationFailureException ofe)
            {
                if (ofe.Result != (int)IMGResults.E_IMG_CAPNOTSUPPORTED)
                    throw ofe;
            }

            return acqparams;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the viewfinder configuration.
        /// </summary>
        public Viewfinder Viewfinder
        {
            get { return m_clsViewfinder; }
        }

        /// <summary>
        /// Gets the image format configuration.
        /// </summary>
        public ImageFormat ImageFormat
        {
            get { return m_clsImageFormat; }
        }

        /// <summary>
        /// Gets the device parameters configuration.
        /// </summary>
        public DeviceParams DevParams
        {
            get { return m_clsDevParams; }
        }

        /// <summary>
        /// Gets the acquisition parameters configuration.
        /// </summary>
        public AcquisitionParams AcqParams
        {
            get { return m_clsAcqParams; }
        }

        /// <summary>
        /// Gets an instance of the capabilities structure that provides a
        /// basic description of various imager features supported by the current hardware.
        /// </summary>
        /// <value>An instance of the capabilities structure.</value>
        public Capabilities Capabilities
        {
            get { return m_clsCaps; }
        }

        /// <summary>
        /// Gets an instance of the version structure that provides imager version information.
        /// </summary>
        /// <value>An instance of the version structure.</value>
        public Version Version
        {
            get { return m_clsVersion; }
        }

        #endregion

        #region Internal Accessors

        /// <summary>
        /// Gets the status of the acquisition. True if acquiring, false if not.
        /// </summary>
        public bool IsStarted
        {
            // This reflects only calls made through this instance, not whether the hardware is
            // still capturing.
            get { return m_bStarted; }
        }

        /// <summary>
        /// Internal accessor method to get the imager handle.
        /// </summary>
        internal IntPtr Handle
        {
            get { return m_hImager; }
        }


        #endregion

        #region IDisposable Members

        /// <summary>
        /// Closes the currently opened connection.
        /// </summary>
        /// <param name="disposing">Check if disposing or not</param>
        protected virtual void Dispose(bool disposing)
        {
            //Dispose unmanaged resources 
            if (m_hImager != System.IntPtr.Zero)
            {
                // Close errors are swallowed so disposal and finalization never throw.
                try { IMGMarshal.CloseImager(m_hImager); }
                catch
                { }
                // Zeroing the handle makes a second pass through this method skip the native
                // close.
                m_hImager = System.IntPtr.Zero;
            }
            m_bDisposed = true;
        }


        /// <summary>
        /// Call Dispose
        /// </summary>
        public void Dispose()
        {
            // The guard makes Dispose idempotent. After the first call, finalization is
            // suppressed, so the handle is closed only once.
            if (!m_bDisposed)
            {
                // Dispose of the object's resources.
                Dispose(true);
                // Suppress finalization for this object.
                GC.SuppressFinalize(this);
            }
        }

        #endregion
    }//End of  class


    #region Helper structures

    /// <summary>
    /// Specifies a numeric range with minimum and maximum values, and step units between valid values.
    /// </summary>
    public struct Range
    {
        #region Fields

        // Fields
        private int m_nMin;
        private int m_nMax;
        private int m_nStep;

        #endregion

        #region Methods

        /// <summary>
        /// Constructor to initilize the member variables
        /// </summary>
        /// <param name="min">Min range</param>
        /// <param name="max">Max range</param>
        /// <param name="step">Increment value</param>
        public Range(int min, int max, int step)
        {
            m_nMin = min;
            m_nMax = max;
            m_nStep = step;
        }

        /// <summary>
        /// Equals for the Range
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (!(obj is Range))
            {
                return false;
            }
            Range range = (Range)obj;
            // Two ranges are equal only when min, max and step all match.
            return (((range.m_nMin == this.m_nMin) && (range.m_nMax == this.m_nMax)) && (range.m_nStep == this.m_nStep));
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The fields are shifted into different bit positions before combining. For example,
            // min 1, max 2, step 1 gives 1 ^ 16384 ^ 524288 = 540673. High bits of max and step
            // shifted past 32 bits are lost, which only affects how well hashes spread.
            return ((this.m_nMin ^ (this.m_nMax << 13)) ^ (this.m_nStep << 19));
        }

        /// <summary>
        /// Equality (==) operator for the Range
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator ==(Range left, Range right)
        {
            return (((left.m_nMin == right.m_nMin) && (left.m_nMax == right.m_nMax)) && (left.m_nStep == right.m_nStep));
        }

        /// <summary>
        /// Inequality (!=) operator for the Range
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator !=(Range left, Range right)
        {
            return !(left == right);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the minimum value in the range.
        /// </summary>
        public int Min
        {
            get { return m_nMin; }
            set { m_nMin = value; }
        }

        /// <summary>
        /// Gets or sets the maximum value in the range.
        /// </summary>
        public int Max
        {
            get { return m_nMax; }
            set { m_nMax = value; }
        }

        /// <summary>
        /// Gets or sets the range step quantity or unit.
        /// </summary>
        public int Step
        {
            get { return m_nStep; }
            set { m_nStep = value; }
        }

        /// <summary>
        /// Specifies whether this Range contains valid values.
        /// </summary>
        public bool IsEmpty
        {
            // Empty is default(Range), all zeros, so a range reported as min 0, max 0, step 0 also
            // counts as empty.
            get { return this == Empty; }
        }

        /// <summary>
        /// A Range whose members have been initialized to their default values.
        /// </summary>
        public static readonly Range Empty;

        #endregion
    }

    /// <summary>
    /// Describes an imager capability. Each imager has a set of compile-time defined 
    /// values that it uses to determine the features that it supports. 
    /// The application can retrieve the information for each capability 
    /// item in this table by using <see cref="Capabilities"/>.
    /// </summary>
    public struct CapabilityInfo
    {

        #region Fields

        private CapIDs m_CapID;
        private bool m_bIsSupported;
        private Type m_clsValueType;
        private Array m_aAllowedValues;
        private Range m_tRange;
        private object m_oDefaultValue;

        #endregion

        #region Construction & Destruction

        /// <summary>
        /// The constructor for the CapabilityInfo struct.
        /// </summary>
        /// <param name="imager">The imager to represent.</param>
        /// <param name="capId">The capability id.</param>
        public CapabilityInfo(Symbol.Imaging.Imager imager, CapIDs capId)
        {
            // Every result field is assigned before the native query because this is a struct
            // constructor; an unsupported capability returns with these defaults.
            m_CapID = capId;

            // Default all result values
            m_tRange = Range.Empty;
            m_aAllowedValues = null;
            m_oDefaultValue = null;
            m_clsValueType = null;

            // Get the info for the requested capId
            Structs.CAPINFO capInfo = new Structs.CAPINFO();
            // dwAllocated tells the native side how large the managed buffer is.
            capInfo.StructInfo.dwAllocated = (uint)Marshal.SizeOf(typeof(Structs.CAPINFO));
            capInfo.StructInfo.dwUsed = 8;
            IMGMarshal.GetCapInfo(imager.Handle, (int)capId, ref capInfo);
            m_bIsSupported = capInfo.bSupported;

            // Early quit if the capId is not supported
            if (!m_bIsSupported)
                return;

            // Initilize
            CapContainerTypes containerType = (CapContainerTypes)(int)capInfo.dwContainerId;
            CapDataTypes dataType = (CapDataTypes)(int)capInfo.dwDataTypeId;
            int containerSize = (int)capInfo.dwContainerSize;

            // aDataItems stays null for a range container and for any container type not handled
            // below.
            int[] aDataItems = null;
            int dwRetVal = 0;
            switch (containerType)
            {
                case CapContainerTypes.ENUMERATION:
                    aDataItems = IMGMarshal.GetCapEnum(imager.Handle, (int)capId, containerSize);
                    break;
                case CapContainerTypes.ARRAY:
                    aDataItems = IMGMarshal.GetCapArray(imager.Handle, (int)capId, containerSize);
                    break;
                case CapContainerTypes.ONEVALUE:
                    aDataItems = new int[1];
                    aDataItems[0] = IMGMarshal.GetCapDfltValue(imager.Handle, (int)capId);
                    break;
                case CapContainerTypes.RANGE:
                    m_tRange = IMGMarshal.GetCapRange(imager.Handle, (int)capId);
                    aDataItems = null;
                    break;
            }

            // Array containers skip the default-value read, so dwRetVal stays 0 for them and the
            // enum cases below report the enum's zero value as default.
            if (containerType != CapContainerTypes.ARRAY)
            {
                switch (dataType)
                {
                    case CapDataTypes.BOOL:
                        m_oDefaultValue = (0 == IMGMarshal.GetCapDfltValue(imager.Handle, (int)capId)) ? false : true;
                        m_clsValueType = typeof(bool);
                        break;
                    case CapDataTypes.DWORD:
                        // DWORD defaults are kept in dwRetVal so the capability-specific cases
                        // below can convert them to an enum.
                        dwRetVal = IMGMarshal.GetCapDfltValue(imager.Handle, (int)capId);
                        break;
                    default:
                        m_oDefaultValue = IMGMarshal.GetCapDfltValue(imager.Handle, (int)capId);
                        m_clsValueType = typeof(object);
                        break;
                }
            }

            // Set appropriate return values based on the capid
            switch (m_CapID)
            {
                // These enum cases read aDataItems.Length, so they rely on the capability using an
                // enumeration, array or single-value container.
                case CapIDs.DEVCAP_BITORDER:
                    m_clsValueType = typeof(CapabilityInfo.BitOrders);
                    m_aAllowedValues = Array.CreateInstance(typeof(CapabilityInfo.BitOrders), aDataItems.Length);
                    for (int i = 0; i < aDataItems.Length; i++)
                        m_aAllowedValues.SetValue((CapabilityInfo.BitOrders)aDataItems[i], i);
                    // The default is cast from dwRetVal, which is set only for DWORD data; other
                    // data types leave it at 0 here.
                    m_oDefaultValue = (CapabilityInfo.BitOrders)dwRetVal;
                    break;
                case CapIDs.DEVCAP_COLORFORMAT:
                    m_clsValueType = typeof(ColorFormats);
                    m_aAllowedValues = Array.CreateInstance(typeof(ColorFormats), aDataItems.Length);
                    for (int i = 0; i < aDataItems.Length; i++)
                        m_aAllowedValues.SetValue((ColorFormats)aDataItems[i], i);
                    m_oDefaultValue = (ColorFormats)dwRetVal;
                    break;
                case CapIDs.IMGCAP_FILEFORMAT:
                    m_clsValueType = typeof(FileFormats);
                    m_aAllowedValues = Array.CreateInstance(typeof(FileFormats), aDataItems.Length);
                    for (int i = 0; i < aDataItems.Length; i++)
                        m_aAllowedValues.SetValue((FileFormats)aDataItems[i], i);
                    m_oDefaultValue = (FileFormats)dwRetVal;
                    break;
                case CapIDs.DEVCAP_LIGHTSOURCE:
                    m_clsValueType = typeof(LightSources);
                    m_aAllowedValues = Array.CreateInstance(typeof(LightSources), aDataItems.Length);
                    for (int i = 0; i < aDataItems.Length; i++)
                        m_aAllowedValues.SetValue((LightSources)aDataItems[i], i);
                    m_oDefaultValue = (LightSources)dwRetVal;
                    break;
                case CapIDs.DEVCAP_PLANEORCHUNKY:
                    m_clsValueType = typeof(ColorDataFormats);
                    m_aAllowedValues = Array.CreateInstance(typeof(ColorDataFormats), aDataItems.Length);
                    for (int i = 0; i < aDataItems.Length; i++)
                        m_aAllowedValues.SetValue((ColorDataFormats)aDataItems[i], i);
                    m_oDefaultValue = (ColorDataFormats)dwRetVal;
                    break;
                case CapIDs.DEVCAP_POWERMODE:
                    m_clsValueType = typeof(PowerModes);
                    m_aAllowedValues = Array.CreateInstance(typeof(PowerModes), aDataItems.Length);
                    for (int i = 0; i < aDataItems.Length; i++)
                        m_aAllowedValues.SetValue((PowerModes)aDataItems[i], i);
                    m_oDefaultValue = (PowerModes)dwRetVal;
                    break;
                case CapIDs.VFCAP_CROPSTYLE:
                    m_clsValueType = typeof(CropStyles);
                    m_aAllowedValues = Array.CreateInstance(typeof(CropStyles), aDataItems.Length);
                    for (int i = 0; i < aDataItems.Length; i++)
                        m_aAllowedValues.SetValue((CropStyles)aDataItems[i], i);
                    m_oDefaultValue = (CropStyles)dwRetVal;
                    break;
                default:
                    if (dataType == CapDataTypes.BOOL)
                    {
                        m_aAllowedValues = Array.CreateInstance(typeof(bool), aDataItems.Length);
                        for (int i = 0; i < aDataItems.Length; i++)
                            m_aAllowedValues.SetValue((0 == aDataItems[i]) ? false : true, i);
                        if (m_oDefaultValue == null)
                            m_oDefaultValue = (0 == dwRetVal) ? false : true;
                    }
                    else
                    {
                        // Other capabilities expose the raw int values. This is null for a range
                        // container, where AllowedValueRange holds the limits instead.
                        m_aAllowedValues = aDataItems;
                        if (m_oDefaultValue == null)
                            m_oDefaultValue = dwRetVal;
                    }
                    break;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the capability id.
        /// </summary>
        public CapIDs CapID
        {
            get { return m_CapID; }
        }

        /// <summary>
        /// Gets a value indicating whether the capability is supported.
        /// </summary>
        public bool IsSupported
        {
            get { return m_bIsSupported; }
        }

        /// <summary>
        /// Gets the .NET variable type used for the values of this capability.
        /// </summary>
        public Type ValueType
        {
            get { return m_clsValueType; }
        }

        /// <summary>
        /// Gets the subset array of valid values the capability id may be set to.
        /// </summary>
        public Array AllowedValues
        {
            get { return m_aAllowedValues; }
        }

        /// <summary>
        /// Gets the specified subset range of valid values 
        /// the capability id may be set to.
        /// </summary>
        public Range AllowedValueRange
        {
            get { return m_tRange; }
        }

        /// <summary>
        /// Gets the default value for this capability attribute.
        /// </summary>
        public object DefaultValue
        {
            get { return m_oDefaultValue; }
        }

        #endregion

        #region BitOrders Structure
        /// <summary>
        /// Describes the bit order of the platform.
        /// </summary>
        /// <seealso cref="CapIDs.DEVCAP_BITORDER"/>
        public enum BitOrders
        {
            /// <summary>
            /// Describes the bit order of the platform.
            /// </summary>
            HighBitLast = 0,
            /// <summary>
            /// Describes the bit order of the platform.
            /// </summary>
            LowBitLast = 1
        }

        #endregion

    }

    /// <summary>
    /// Provides a basic description of various imager features supported by the 
    /// current hardware. This includes version information, feature lists, data ranges, etc.
    /// </summary>
    public class Capabilities
    {
        #region Fields
        /// <summary>
        /// The imager must outlive this object, because every query goes through its handle.
        /// </summary>
        Imager m_clsImager;

        // Note: This cannot obtained through IMGMarshal without a large overhead, so save the value
        CapIDs[] m_aSupportedCaps;

        #endregion

        #region Construction & Destruction

        /// <summary>
        /// Constructor for the capabilities class.
        /// </summary>
        /// <param name="imager">The imager to represent.</param>
        public Capabilities(Imager imager)
        {
            if (imager == null)
            {
                throw new InvalidUsageException("The imager cannot be null. Specify a valid imager instance.");
            }

            m_clsImager = imager;
            m_aSupportedCaps = null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets an array of CapIDs supported by the imager.
        /// </summary>
        /// <value>An array of the capids supported by the imager.</value>
        public CapIDs[] SupportedCaps
        {
            get
            {
                // The list is built on first access and cached for the life of this object, so
                // later device changes are not picked up.
                if (m_aSupportedCaps == null)
                {
                    Structs.CAPINFO capinfo = new Structs.CAPINFO();
                    capinfo.StructInfo.dwAllocated =
                      (uint)Marshal.SizeOf(typeof(Structs.CAPINFO));
                    // The header is filled in the same way as in the CapabilityInfo constructor;
                    // GetCapInfo reports the container size that the array read needs.
                    capinfo.StructInfo.dwUsed = 8;
                    IMGMarshal.GetCapInfo(m_clsImager.Handle,
                      (int)InternalCapIDs.DEVCAP_SUPPORTEDCAPS, ref capinfo);
                    int[] aSupport = IMGMarshal.GetCapArray(m_clsImager.Handle,
                      (int)InternalCapIDs.DEVCAP_SUPPORTEDCAPS, (int)capinfo.dwContainerSize);
                    ArrayList alSupport = new ArrayList();
                    foreach (int nId in aSupport)
                    {
                        // Ids the device reports that have no CapIDs member are dropped, so the
                        // result can be shorter than the device's list.
                        if (Enum.IsDefined(typeof(CapIDs), nId))
                            alSupport.Add((CapIDs)nId);
                    }
                    m_aSupportedCaps = new CapIDs[alSupport.Count];
                    alSupport.CopyTo(m_aSupportedCaps, 0);
                }
                return m_aSupportedCaps;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a <see cref="CapabilityInfo">capability info structure</see>, 
        /// which describes the capability item specified by the index value as defined 
        /// by CapIDs.h. For example, a index value of CAPID_SUPPORTEDCAPS would 
        /// describe the supported capabilities (CapIDs.h) range.
        /// </summary>
        /// <param name="capId">The capability id of the imager to query.</param>
        public CapabilityInfo this[CapIDs capId]
        {
            // Not cached: every access builds a new CapabilityInfo and queries the device again.
            get { return new CapabilityInfo(m_clsImager, capId); }
        }

        #endregion
    }

    #endregion

}//End of namespace
