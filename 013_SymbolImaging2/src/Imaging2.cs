using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Resources;
using System.Runtime.CompilerServices;
using System.IO;
using System.Threading;
namespace Symbol.Imaging2
{
	/// <summary>
	/// Summary description for Imaging2.
	/// </summary>
	/// 
	public class Imaging2 : System.IDisposable
	{
		internal ResourceManager Resource;
		internal bool pbAcquisitionStarted;

        /// <summary>
        /// Cleared by the parameterless CaptureImage so that its empty file name passes the checks
        /// below. It is set back to true once CaptureImage gets past the pending check.
        /// </summary>
        private bool FileCheckFlag = true;

		#region "EVENTS"

		/// <summary>
		/// Subscriber counts. CleanUpControlResources walks an invocation list only when its count
		/// is above zero, because the event field is null when there are no subscribers.
		/// </summary>
		private int OnCaptureEventHandlerCount = 0;

		private int OnStatusEventHandlerCount = 0;

		private event OnCaptureHandler OnCaptureCallback;

		private event OnStatusHandler OnStatusCallback;
	
		public event OnCaptureHandler OnCapture
		{

			add {

				OnCaptureCallback += value;

				OnCaptureEventHandlerCount +=1;

			}

			remove {

				OnCaptureCallback -= value;

				OnCaptureEventHandlerCount -=1;

			}

		}

		public event OnStatusHandler OnStatus
		{

			add {

				OnStatusCallback += value;

				OnStatusEventHandlerCount +=1;

			}

			remove {

				OnStatusCallback -= value;

				OnStatusEventHandlerCount -=1;

			}

		}

		/// <summary>
		/// _CaptureLocker guards writes of pCaptureState from the async capture thread, and
		/// AccessCapturePending guards its writes of pbIsCapturePending.
		/// </summary>
		private readonly object _CaptureLocker = new object();

		private readonly object AccessCapturePending = new object();

		#endregion "EVENTS"

		#region "HANDLES"
		private System.IntPtr ipImagingHandle = System.IntPtr.Zero;
		
		private System.IntPtr ipCaptureTriggerEventHandle = System.IntPtr.Zero;

		private System.IntPtr ipUnFreezeWaitEvent = System.IntPtr.Zero;

		/// <summary>
		/// Order matters here. WaitForMultipleObjects returns the index of the signalled handle, so
		/// 0 means an activator was pressed and 1 means a stop was requested.
		/// </summary>
		private System.IntPtr[] UnfreezeWaitHandles = new IntPtr[2];
		
		private System.IntPtr ipTriggerNotifyEvent = System.IntPtr.Zero;

		private System.IntPtr ipAsyncStopEvent = System.IntPtr.Zero;

		private System.IntPtr ipUnfreezeStopEvent = System.IntPtr.Zero;

		private System.IntPtr ipCaptureCancelWaitEvent = System.IntPtr.Zero;

		private System.IntPtr[] pCaptureHandles = new IntPtr[1];

		private System.IntPtr[] TriggerHandles;
		
		#endregion "HANDLES"

		#region "BOOLEANS"

		private bool AsyncCaptureThreadRunning = false;
		
		private bool pbIsEnabled = false;

		private CaptureState pCaptureState = CaptureState.None;

		private bool bIsDisposed = false;
	
		internal bool pbIsCapturePending = false;

		private bool pbIsCancelInProgress = false;

		private bool pbIsViewFinderStoppedForFreezing = false;

		private bool pbIsSizeModeModified = false;

        private bool bIsStoppingUnfreezeThread = false;

		#endregion "BOOLEANS"

		#region "CONTROLS"
		
		/// <summary>
		/// Events are raised through Invoke on these controls, so handlers run on the thread that
		/// constructed this object rather than on the capture or unfreeze worker threads.
		/// </summary>
		private System.Windows.Forms.Control OnCaptureInvokeControl = new Control();
		
		private System.Windows.Forms.Control OnStatusInvokeControl = new Control();

		private System.Windows.Forms.Control pCurrentViewFinder = null;

		#endregion "CONTROLS"

        #region "PICTUREBOXMETADATA"
        
        /// <summary>
        /// Compared with the exact runtime type name, so a class derived from PictureBox does not
        /// match.
        /// </summary>
        private const string PICTUREBOXCONTROL_FULLNAME = "System.Windows.Forms.PictureBox";
        
        #endregion "PICTUREBOXMETADATA"

		#region "OBJECTS"

		private Config pConfig;

		private Version pVersion;

		private ImageData GlobalImage = null;

		internal PInvokes PInvokes;

		internal ManualResetEvent pAsyncCaptureThreadCompletedEvent = null;
		#endregion "OBJECTS"

		#region "ENUMS"

		public delegate void OnCaptureHandler(ImageData imageData);

		public delegate void OnStatusHandler(StatusData statusData);

		private delegate void UpdateControlDelegate(ImageData imageData);
	
		#endregion "ENUMS"

		#region "VARIABLES"
		
		private bool pbIsTrigger;

        private object pLockDisableInProgressFlagAccess = new object();

        private bool pbIsDisableInProgress = false;

		private uint puCode;

		internal bool pbHasViewfinder = false;
		
		internal bool pbIsUnFreezeThreadRunning = false;

		internal string psDeviceName;

		private System.Windows.Forms.PictureBoxSizeMode pSizeMode;

		private System.EventHandler VFControlResizeHandler;
		
		/// <summary>
		/// Passed as the wait timeout, so the async thread waits until an activator fires or a stop
		/// is requested.
		/// </summary>
		private const uint INFINITE = 0xFFFFFFFF;
		
		/// <summary>
		/// Milliseconds allowed for the async capture thread to finish. Used by CaptureCancel and
		/// Dispose.
		/// </summary>
		private const int MAX_WAIT_THREAD_EXIT = 1000;

		#endregion "VARIABLES"

        #region "CONSTRUCTOR_DESTRUCTOR"
        /// <summary>
        /// Instantiates Imaging2 Object for the first available Imager device
        /// </summary>
        public Imaging2() 
		{
			Resource = new ResourceManager("Symbol.Imaging2.Resource", this.GetType().Assembly);
			// Devices is shared by all instances, and each constructor replaces its
			// ResourceManager with its own.
			Devices.Resource = Resource;
            FirstAvailDeviceInit();		
		}

        internal void FirstAvailDeviceInit()
        {
            // Throws when no imager is listed, instead of leaving the object without a device.
            if (Devices.AvailableDevices.Length > 0)
                Initialize(Devices.AvailableDevices[0].DeviceName);
            else
                throw new OperationFailureException(Resource.GetString("INVALIDDEVICE") + Resource.GetString("E_SCN_INVALIDDEVICE"), IMGResults.E_IMG_INVALIDDEVICE);
        }

        
		/// <summary>
		/// Instantiates Imaging2 Object for the specified Imager device name as along with the specific the resource base name
		/// </summary>
		/// <param name="DeviceName">Input - the imager device name</param>
		/// <exception cref="OperationFailureException">Thrown if the device is invalid</exception>
		public Imaging2(string DeviceName) 
		{
			Resource = new ResourceManager("Symbol.Imaging2.Resource", this.GetType().Assembly);
			Devices.Resource = Resource;
			Initialize(DeviceName);
		}

         internal Imaging2(string DeviceName,string resourceBaseName)
         {
             Resource = new ResourceManager(resourceBaseName, this.GetType().Assembly);
             Devices.Resource = Resource;

             // A null or empty name falls back to the first available imager.
             if (DeviceName == null || DeviceName == "")
                 FirstAvailDeviceInit();
             else
                 Initialize(DeviceName);
         }
 
         internal Imaging2(DEVICETYPES deviceType, string resourceBaseName)
         {
             Resource = new ResourceManager(resourceBaseName, this.GetType().Assembly);
             Devices.Resource = Resource;
 
             if (deviceType == DEVICETYPES.FIRSTAVAILABLE)
             {
                 FirstAvailDeviceInit();
                 return;
             }
             else
             {
                 // The first device of the requested type wins. If none matches, control falls
                 // through to the exception below.
                 foreach (Device device in Devices.AvailableDevices)
                 {
                     if (device.DeviceType == deviceType)
                     {
                         Initialize(device.DeviceName);
                         return;
                     }
                 }
             }
 
             throw new OperationFailureException(Resource.GetString("INVALIDDEVICE") + Resource.GetString("E_IMG_INVALIDDEVICE"), IMGResults.E_IMG_INVALIDDEVICE);
         }

		/// <summary>
		/// Instantiates Imaging2 Object for the specified Imager device as along with the specific the resource base name
		/// </summary>
		/// <param name="imagerDevice">Input - the imager device</param>
		/// <exception cref="OperationFailureException">Thrown if the device is invalid</exception>
		public Imaging2(Device imagerDevice) 
		{
			Resource = new ResourceManager("Symbol.Imaging2.Resource", this.GetType().Assembly);
			Devices.Resource = Resource;
			// A null imagerDevice throws NullReferenceException here.
			Initialize(imagerDevice.DeviceName);
		}
        
		/// <summary>
		/// Instantiates Imaging2 Object for the specified Imager device type
		/// </summary>
		/// <param name="deviceType">Input - the imager device type</param>
		/// <exception cref="OperationFailureException">Thrown if the device type is invalid</exception>
		public Imaging2(DEVICETYPES deviceType) 
		{
			Resource = new ResourceManager("Symbol.Imaging2.Resource", this.GetType().Assembly);
			Devices.Resource = Resource;

            if (deviceType == DEVICETYPES.FIRSTAVAILABLE)
            {
                FirstAvailDeviceInit();
                return;
            }
            else
            {

                foreach (Device device in Devices.AvailableDevices)
                {
                    if (device.DeviceType == deviceType)
                    {
                        Initialize(device.DeviceName);
                        return;
                    }
                }
            }
			throw new OperationFailureException(Resource.GetString("INVALIDDEVICE") + Resource.GetString("E_IMG_INVALIDDEVICE"), IMGResults.E_IMG_INVALIDDEVICE);
			
		}
        
		#endregion "CONSTRUCTOR_DESTRUCTOR"

		#region "PROPERTIES"
		/// <param name="sDeviceName">Device Name</param>

		private void Initialize(string sDeviceName)
		{
			psDeviceName = sDeviceName;
			pbAcquisitionStarted = false;
			PInvokes = new PInvokes(Resource);
			pbHasViewfinder = false;
			bIsDisposed = false;
		}
		/// <summary>
		/// Opens the imager at most once; repeated calls do nothing until Disable clears
		/// pbIsEnabled. Throws ObjectDisposedException after Dispose.
		/// </summary>
		public void Enable()
		{
			CheckDisposed();
			if (pbIsEnabled == false)
			{
				ipImagingHandle = PInvokes.OpenImager(psDeviceName);
				pbIsEnabled = true;
			}
		}

		/// <summary>
		/// While the flag is set, ControlInvoke drops OnCapture and OnStatus events, so the cancel
		/// inside Close does not call back into the application.
		/// </summary>
		public void Disable()
		{
            lock (pLockDisableInProgressFlagAccess)
            {
                pbIsDisableInProgress = true;
            }
			Close();
            lock (pLockDisableInProgressFlagAccess)
            {
                pbIsDisableInProgress = false;
            }
        }

		private void CheckDisposed()
		{
			if (bIsDisposed == true)
				throw (new System.ObjectDisposedException(""));
		}

		/// <summary>
		/// Returns configuration object for the initialized imager
		/// </summary>
		[BrowsableAttribute(false)]
		public Symbol.Imaging2.Config Config
		{
			get
			{
				// Reading Config opens the imager as a side effect. The Config object is created
				// once and reused.
				if (pbIsEnabled == false)
					Enable();
				if (pConfig == null) 
					pConfig = new Config(PInvokes);
				return pConfig;
			}
		}

		/// <summary>
		/// Returns version object for the initialized imager
		/// </summary>
		[BrowsableAttribute(false)]
		public Symbol.Imaging2.Version Version
		{
			get 
			{	
				if (pbIsEnabled == false)
					Enable();
				if (pVersion == null)
                    pVersion = new Version(PInvokes);
				return pVersion;
			}
		}
		/// <summary>
		/// Returns Acquisition status, specifying whether image acquisition has been started or not
		/// </summary>
		[BrowsableAttribute(false)]
		public bool AcquisitionStarted
		{
			get 
			{	
				return pbAcquisitionStarted;
			}
		}

		/// <summary>
		/// Returns Enable status, specifying whether initialization is performed or not
		/// </summary>
		[BrowsableAttribute(false)]
		public bool IsEnabled
		{
			get
			{
				return pbIsEnabled;
			}
		}
		/// <summary>
		/// Returns Status indicating whether capture is pending or not for the current instance
		/// </summary>
		[BrowsableAttribute(false)]
		public bool IsCapturePending
		{
			get
			{
				return pbIsCapturePending;
			}
		}

		/// <summary>
		/// Returns Status indicating whether viewfinder is currently on or not
		/// </summary>
		[BrowsableAttribute(false)]
		public bool HasViewfinder
		{
			get
			{
				return pbHasViewfinder;
			}
		}
		#endregion

		#region "METHODS"

		/// <summary>
		/// This method is used to capture an image immediately
		/// 
		/// </summary>
		/// <returns>
		/// ImageData - ImageData object for captured image
		/// <exception cref="OperationFailureException">Thrown if the capture operation fails</exception>
		///	The returned ImageData object for captured image contains IMGResults.PENDING if still the capture operation is not performed
		/// </returns>
		/// <remarks>
		/// This function is used to force a capture of an image using an instance of imaging2 with out the use of triggers
		/// </remarks>
		public ImageData CaptureImageNow()
		{
            #region SUPPORT_MULTIPLE_CAPTURES
            
            // If there is no capture pending, then do a capturenow
            if (pCaptureState == CaptureState.None )
            {
                
                // Check if acquisition has been started, if not then start acquisition
                if (pbAcquisitionStarted == false)
                {
                    // A synchronous capture starts acquisition implicitly but never starts the
                    // viewfinder.
                    StartAcquisition();
                }


                // Reset any pending capture
                if (GlobalImage != null)
                    GlobalImage.Reset();
                
                // Reset has already been called on the previous result before it is replaced, so
                // an ImageData returned earlier should not be relied on after the next capture.
                // puCode and pbIsTrigger hold the last activator reported by the async thread, or
                // 0 and false before any.
                pbIsCapturePending = true;
                
                // Perform CaptureNow
                GlobalImage = new ImageData(PInvokes, puCode, pbIsTrigger);
                
                // Reset pending capture
                pbIsCapturePending = false;

            }
            
            // If there is a capture already pending, then return pending status object
            else
            {

                // Reset any pending capture
                if (GlobalImage != null)
                    GlobalImage.Reset();
                else
                    GlobalImage = new ImageData();

                // No capture happens while an async capture is armed. The last ImageData, or a new
                // empty one, is returned carrying PENDING.
                GlobalImage.pResult = IMGResults.PENDING;
            }
            
            
            #endregion SUPPORT_MULTIPLE_CAPTURES
		
            return GlobalImage;
		}

		/// <summary>
		/// This method is used to capture an image immediately and save it to a file
		/// </summary>
		/// <returns>
		/// ImageData - ImageData object for captured image
		/// <exception cref="OperationFailureException">Thrown if the capture operation fails</exception>
		///	The returned ImageData object for captured image contains IMGResults.PENDING if still the capture operation is not performed
		/// </returns>
		/// <param name="fileName">Input - filename for the captured image</param>
		/// <param name="OverWrite">Input - flag initialized to true if an existing file is to be overwritten or false if it is to be notified as an error</param>
		/// <exception cref="InvalidUsageException">Thrown if filename parameter passed is empty</exception>
		/// <exception cref="OperationFailureException">Thrown if the capture operation fails</exception>
		///	The returned ImageData object for captured image contains IMGResults.PENDING if still the capture operation is not performed
		/// <remarks>
		/// This method captures an image and also saves the captured image to the file instantly in order to
		/// avoid performance overhead due to memory transfer, from the native drivers to managed code and then from managed code to the 
		/// saved file. The managed code wrapper will marshall image data from native code to managed code only if the pixel array is referenced
		/// by the application.
		/// </remarks>
		public ImageData CaptureImageNow(string fileName,bool OverWrite)
		{
			// Whitespace-only names are rejected as well as null and empty ones.
			if (fileName == null || fileName.Trim() == "") 
			{
				throw new InvalidUsageException("FileName: " + Resource.GetString("INVALIDPARAM"));
			}

            // Reset any pending capture
            if (GlobalImage != null)
                GlobalImage.Reset();
            
            // If file already exists
			if (File.Exists(fileName) == true && OverWrite == false) 
			{
                // An existing file with OverWrite false yields FILEALREADYEXISTS without capturing
                // anything.
                GlobalImage = new ImageData();
				GlobalImage.pResult = IMGResults.FILEALREADYEXISTS;
			} 

            // Else perform CaptureNow and save to file
            else
            {
			
                GlobalImage = CaptureImageNow();
                // With OverWrite false, FileMode.CreateNew throws IOException if the file appeared
                // after the check above.
                if (GlobalImage.pResult != IMGResults.PENDING)
                    ImageToFile(GlobalImage, fileName, OverWrite);

            }
            return GlobalImage;
		}
        
		
		/// <summary>
		/// This method initiated capture of an image asynchronously and callback method will be called when capture is complete
		/// </summary>
		/// <returns>
		/// IMGResults - error code from the enumeration IMGResults
		/// </returns>
		/// 
		public IMGResults CaptureImage()
		{
            // Lets the empty file name through validation. The async thread saves nothing when the
            // name is empty.
            FileCheckFlag = false;

			return CaptureImage("",false);
		}
		/// <summary>
        /// This method is used to perform asynchrnous image capture from the specified imager, when the previously configured activators are engaged by the user  
		/// </summary>
		/// <param name="fileName">Specify 'filename' if an image file to be saved</param>
		/// <param name="OverWrite">If <b>true</b> existing file is overwritten<br></br> 
		/// If <b>false</b> and a file with specified <b>file name</b> exists, then error will be 
		/// returned as a <b>IMGResults.FILEALREADYEXISTS</b></param>
		/// <returns>
		/// <b>IMGResults.FILEALREADYEXISTS</b> - If 'OverWrite' is false and file already exists<br></br>
		/// <b>IMGResults.NOACTIVATORSPRESENT</b> - If Activators are not initialized before calling capture<br></br>
		/// <b>IMGResults.SUCCESS</b> - On Successful initiation of asynchronus capture<br></br>
		/// <b>IMGResults.PENDING</b> - Error when capture is already pending in the current instance of Imaging2 object<br></br>
        ///  
		/// </returns>
		/// <remarks>
		/// Will throw InvalidUsageException if fileName is empty
		/// </remarks>
		public IMGResults CaptureImage(string fileName,bool OverWrite)
		{

			if (fileName == null || fileName.Trim() == "")
			{
                if(FileCheckFlag)
				    throw new InvalidUsageException("FileName: " + Resource.GetString("INVALIDPARAM"));
			}

			// Only one async capture may be armed per instance, so a second call returns PENDING.
			if (pCaptureState == CaptureState.None)
			{

                // Check if file already exists
                if (FileCheckFlag)
                {
                    if (File.Exists(fileName) == true && OverWrite == false)
                    {
                        return IMGResults.FILEALREADYEXISTS;
                    }
                }
                FileCheckFlag = true;

				IntPtr ipTriggerCloneHandle = System.IntPtr.Zero;
					
					// If UnFreeze thread is still running, then stop thread
				if (pbIsUnFreezeThreadRunning == true)
				{
					// The unfreeze thread uses ipTriggerNotifyEvent and the registered activators,
					// so it is stopped before new ones are created.
					StopUnFreezeThread();
				}

				// Check if acquisition has been started, if not then start acquisition
				if (pbAcquisitionStarted == false)
				{
					StartAcquisition();
				}

				// If the ViewFinder was stopped for freezing, then turn on the ViewFinder again

				if (pbIsViewFinderStoppedForFreezing == true)
				{
					// Leaves a frozen preview so that the new capture starts from a live
					// viewfinder.
					PInvokes.StartViewfinder();
					pbIsViewFinderStoppedForFreezing = false;
				}

				// Reading Config here also creates pConfig, which SetupActivators and the async
				// thread read directly.
				if(Config.Activators.FreezeTimeout != 0 && pbHasViewfinder == true)
				{
					if (Imaging2.PICTUREBOXCONTROL_FULLNAME != pCurrentViewFinder.GetType().FullName)
					{
						// freezing is only supported on a PictureBox viewfinder
						throw new System.Exception(Resource.GetString("INCORRECTVIEWFINDERCONTROL"));
					}
				}

				pbIsCapturePending = true;
				
				// Without keys or triggers nothing can fire the capture, and pCaptureState stays
				// None.
				if (Config.Activators.Keys != null || Config.Activators.Triggers != null)
				{
					this.pCaptureState = CaptureState.Capture;
					ipTriggerNotifyEvent = PInvokes.CreateEventWrapper(System.IntPtr.Zero,1,0,null);
					ipAsyncStopEvent = PInvokes.CreateEventWrapper(System.IntPtr.Zero,1,0,null);
					
					// Registered activators signal ipTriggerNotifyEvent, which the worker thread
					// waits on.
					try
					{
						SetupActivators(ipTriggerNotifyEvent);
					}
					catch
					{
						PInvokes.CloseHandle_W(ipTriggerNotifyEvent);
						ipTriggerNotifyEvent = System.IntPtr.Zero;
						PInvokes.CloseHandle_W(ipAsyncStopEvent);
						ipAsyncStopEvent = System.IntPtr.Zero;
						pbIsCapturePending = false;
						this.pCaptureState = CaptureState.None;
						throw;
					}
					ThreadStart threadStart = delegate { AsyncTriggerWithCallback(fileName, OverWrite); };
						new Thread(threadStart).Start();

					// Spins until the worker has set its running flag, so a CaptureCancel issued
					// right after this returns sees the thread and stops it. SUCCESS means the
					// capture is armed, not taken.
					while (AsyncCaptureThreadRunning == false)
					{
						System.Threading.Thread.Sleep(1);
					}

					return IMGResults.SUCCESS;
					
				}
				else
					return IMGResults.NOACTIVATORSPRESENT;
				
			}
			else
			{
				FileCheckFlag = true;
				return IMGResults.PENDING;
			}

		}


		/// <summary>
		/// Runs on the viewfinder's thread via Invoke. The original SizeMode is saved only when it
		/// is changed, so StopViewfinder can restore it. The bitmap is shown only on SUCCESS.
		/// </summary>
		private void UpdateControl(ImageData imageData)
		{
 
			if (((PictureBox)this.pCurrentViewFinder).SizeMode != PictureBoxSizeMode.StretchImage)
			{
				this.pSizeMode = ((PictureBox)this.pCurrentViewFinder).SizeMode;
				((PictureBox)this.pCurrentViewFinder).SizeMode = PictureBoxSizeMode.StretchImage;
				this.pbIsSizeModeModified = true;
			}

			if (imageData.Results == IMGResults.SUCCESS)
			{
				((PictureBox)this.pCurrentViewFinder).Image = (Image)imageData.GetBitmap();
			}
		}

		private void UnFreezeViewFinder()
		{
			// pbIsUnFreezeThreadRunning is set first because AsyncTriggerWithCallback spins until
			// it is true, and StopUnFreezeThread polls until it is false again.
			try
			{
				// Set event to wait for activators, so that this thread does not complete
				pbIsUnFreezeThreadRunning = true;
				UnfreezeWaitHandles[0] = ipTriggerNotifyEvent;
				UnfreezeWaitHandles[1] = ipUnfreezeStopEvent;

				// Index 0 is a further activator press and 1 a stop from StopUnFreezeThread. 258
				// is the Win32 wait timeout, returned after FreezeTimeout milliseconds. Activators
				// stay registered from the capture, so pressing one ends the freeze early.
				uint uiValue = PInvokes.WaitForMultipleObjects(2,UnfreezeWaitHandles,false,(uint)Config.Activators.FreezeTimeout);

				// if the activators are engaged then start viewfinder again
				if (uiValue == 0)
				{
					PInvokes.StartViewfinder();
					PInvokes.ResetEvent(ipTriggerNotifyEvent);
				}
				// if stop unfreeze thread then reset its event and bail out from the thread with out starting
				// viewfinder
				else if (uiValue == 1)
				{
					// The viewfinder stays stopped on this path. pbIsViewFinderStoppedForFreezing
					// remains true, so StartViewfinder or the next CaptureImage restarts it.
					PInvokes.ResetEvent(ipUnfreezeStopEvent);
				}
				// Time Up, i.e. no activators ran to start the ViewFinder again, then resume it
				else if (uiValue == 258)
				{
					PInvokes.StartViewfinder();
				}

				// Close handles of the unfreeze thread
				PInvokes.CloseHandle_W(ipTriggerNotifyEvent);
				ipTriggerNotifyEvent = System.IntPtr.Zero;

				PInvokes.CloseHandle_W(ipUnfreezeStopEvent);
				ipUnfreezeStopEvent = System.IntPtr.Zero;

				DeInitializeActivators();
				pbIsUnFreezeThreadRunning = false;

				if (ipUnFreezeWaitEvent != System.IntPtr.Zero)
				{
					// Wakes StopUnFreezeThread, which otherwise polls every 100 ms.
					PInvokes.SetEvent(ipUnFreezeWaitEvent);
				}

				// UNFREEZE is reported only after a timeout or an activator press, not when the
				// thread was stopped on request.
				if (bIsStoppingUnfreezeThread == false)
				{
					StatusData statusData = new StatusData(STATUSEVENTTYPES.UNFREEZE);
					RaiseOnStatusCallback(statusData);
				}
				else
				{
					bIsStoppingUnfreezeThread = false;
				}
			}
			catch
			{
				// Clearing the running flag here keeps StopUnFreezeThread from polling forever.
				bIsStoppingUnfreezeThread = false;
				pbIsUnFreezeThreadRunning = false;
			}

		}

		private void ImageToFile(ImageData img,string file, bool OverWrite)
		{
			if(img != null)
			{
				// A null image writes nothing. OverWrite true truncates an existing file; false
				// throws IOException if the file exists.
				FileStream w;
				if(OverWrite == true) 
					w = new FileStream(file,FileMode.Create);
				else
					w = new FileStream(file,FileMode.CreateNew);

				img.pMemoryStream.WriteTo(w);
				w.Close();
			}
		}

		private void DeInitializeActivators()
		{
            PInvokes.UnRegisterActivators_W();
		}

		private void AsyncTriggerWithCallback(string fileName,bool OverWrite)
		{
			
			try
			{

				// Set first because CaptureImage spins until it is true.
				AsyncCaptureThreadRunning = true;

                // Created once and reused. Dispose waits on it before releasing the invoke
                // controls.
                if (pAsyncCaptureThreadCompletedEvent == null)
                {
				    pAsyncCaptureThreadCompletedEvent = new ManualResetEvent(false);
                }

                TriggerHandles = new IntPtr[2];
				TriggerHandles[0] = ipTriggerNotifyEvent;
				TriggerHandles[1] = ipAsyncStopEvent;

				// Blocks with no timeout until an activator press (0) or a stop from CaptureCancel
				// (1).
				uint uiValue = PInvokes.WaitForMultipleObjects(2,TriggerHandles,false,INFINITE);

				if (uiValue == 0)
				{
					PInvokes.ResetEvent(ipTriggerNotifyEvent);
					// Records which key or trigger fired. The new ImageData and later
					// CaptureImageNow calls use it.
					PInvokes.GetLastActivator_W(ref pbIsTrigger,ref puCode);

                    if (GlobalImage != null)
                        GlobalImage.Reset();

					GlobalImage = new ImageData(PInvokes,puCode,pbIsTrigger);

					StatusData statusData = new StatusData(STATUSEVENTTYPES.CAPTURE);
					RaiseOnStatusCallback(statusData);

					// Save image to file if filename != empty
					if (fileName != "")
					{
						ImageToFile(GlobalImage,fileName,OverWrite);
						statusData = new StatusData(STATUSEVENTTYPES.FILESAVE);
						RaiseOnStatusCallback(statusData);
					}

					// Perform Freeze if FreezeTimeout is not set to zero, ViewFinder is running and Image data is 
					// there in the bitmap also check if capture cancel is not in progress
					if (pConfig.Activators.FreezeTimeout !=0 && pbHasViewfinder == true && GlobalImage.objBitmap != null && pbIsCancelInProgress == false)
					{
						PInvokes.StopViewfinder();
						pbIsViewFinderStoppedForFreezing = true;
						
						// Invoke blocks until the frozen image is shown on the viewfinder's
						// thread.
						pCurrentViewFinder.Invoke(new UpdateControlDelegate(this.UpdateControl),new object[] { GlobalImage });
						
						statusData = new StatusData(STATUSEVENTTYPES.FREEZE);
						RaiseOnStatusCallback(statusData);

						ipUnfreezeStopEvent = PInvokes.CreateEventWrapper(System.IntPtr.Zero,1,0,null);
						ThreadStart threadUnfreezeStart = new ThreadStart(UnFreezeViewFinder);
						new Thread(threadUnfreezeStart).Start();

						// Waits until the unfreeze thread has started waiting before this thread
						// goes on.
						while (pbIsUnFreezeThreadRunning == false)
						{
							System.Threading.Thread.Sleep(1);
						}

					}
					else
					{
                        // Runs only when not freezing. A freeze leaves the activators registered
                        // for the unfreeze thread.
                        DeInitializeActivators();
					}

					// Make IsCapturePending false and code from CaptureImage can proceed
                    lock (AccessCapturePending)
                    {
                        // Pending state is cleared before OnCapture is raised, so a handler may
                        // call CaptureImage again.
                        pbIsCapturePending = false;
                    }

                    lock (_CaptureLocker)
                    {
                        pCaptureState = CaptureState.None;
                    }

					// Close handles used, if freeze is not performed
					if (pConfig.Activators.FreezeTimeout == 0 || pbHasViewfinder == false)
					{
						PInvokes.CloseHandle_W(ipTriggerNotifyEvent);
						ipTriggerNotifyEvent = System.IntPtr.Zero;
					}
					PInvokes.CloseHandle_W(ipAsyncStopEvent);
					ipAsyncStopEvent = System.IntPtr.Zero;

					// Cleared before the callback, so a CaptureCancel during the handler finds
					// nothing to stop.
					AsyncCaptureThreadRunning = false;

					// Raise OnCaptureCallback
					RaiseOnCaptureCallback(GlobalImage);
				}
				else if (uiValue == 1)
				{
					// Cancel path: releases both events and the activators, clears the pending
					// state, then signals CaptureCancel if it is waiting.
					PInvokes.ResetEvent(ipAsyncStopEvent);
					// Close the event Handle
					PInvokes.CloseHandle_W(ipAsyncStopEvent);
					ipAsyncStopEvent = System.IntPtr.Zero;

					PInvokes.CloseHandle_W(ipTriggerNotifyEvent);
					ipTriggerNotifyEvent = System.IntPtr.Zero;

					DeInitializeActivators();
					
                    // Make IsCapturePending false and code from CaptureImage can proceed

                    lock (AccessCapturePending)
                    {
					    pbIsCapturePending = false;
                    }

                    lock (_CaptureLocker)
                    {
                        pCaptureState = CaptureState.None;
                    }
					
					AsyncCaptureThreadRunning = false;
					
					// if any thread is waiting on ipCaptureCancelWaitEvent then set the event and 
					// let that thread proceed

					if (ipCaptureCancelWaitEvent != System.IntPtr.Zero)
						PInvokes.SetEvent(ipCaptureCancelWaitEvent);
				}
                // Set after either wait result, and Dispose waits on it.
                pAsyncCaptureThreadCompletedEvent.Set();
            }
			catch
			{
				lock (AccessCapturePending)
				{
					pbIsCapturePending = false;
				}

				lock (_CaptureLocker)
				{
					pCaptureState = CaptureState.None;
				}

				AsyncCaptureThreadRunning = false;

				if (pAsyncCaptureThreadCompletedEvent != null)
					pAsyncCaptureThreadCompletedEvent.Set();
			}

		}

		private void RaiseOnCaptureCallback(ImageData GlobalImage)
		{
			
			if(OnCaptureCallback!=null)
			{
				object[] o = { GlobalImage };
				ControlInvoke(OnCaptureInvokeControl,OnCaptureCallback,o);
			}
		}

		private void RaiseOnStatusCallback(StatusData statusData)
		{
			if(OnStatusCallback!=null)
			{
				object[] o = { statusData };
				// raise event
				ControlInvoke(OnStatusInvokeControl,OnStatusCallback,o);
			}
		}

		/// <summary>
		/// Events are dropped while disabled or while Disable runs. Invoke blocks the worker thread
		/// until the handler returns on the control's thread.
		/// </summary>
		internal void ControlInvoke(Control control,Delegate method, params object[] args)
		{
			try
			{
                if (pbIsEnabled && !pbIsDisableInProgress)
                {
				    control.Invoke(method, args);
                }
			}
			catch (System.ObjectDisposedException Ex)
			{
				// The original ObjectDisposedException is swallowed when reading Handle succeeds,
				// because the rethrow lands in the inner catch. It is also swallowed when the read
				// fails with ObjectDisposedException. It escapes only if the read fails with
				// another exception type.
				try
				{
					IntPtr cHandle = control.Handle;
					throw(Ex);
				}
				catch (Exception cEx)
				{
					System.Type mcType = cEx.GetType();
					if(mcType.FullName != "System.ObjectDisposedException") 
						throw Ex;
				}
			}
			catch (System.NullReferenceException Ex)
			{
				/* THIS IS AN UNPREDICTABLE BEHAVIOR, WHERE SOME TIMES 
				 * 'InvokeRequired' RETURN WRONG RESULT. WHEN CONTROL IS CREATED ON 
				 * MAIN WINDOW AND IT UPDATED ITSELF FROM OTHER THREAD THEN IT RETURNS FALSE. 
                 * THIS TYPE OF USAGE IS NOT MUCH USED BY SDK USER.
				 * SO THIS HANDLING IS DONE.
				 */ 
			
				if (method != null)
					throw Ex;  // Application bug
			}
		}

		private void SetupActivators(IntPtr activatorNotify)
		{
            ACTIVATORS_INFO activatorInfo = new ACTIVATORS_INFO();
            activatorInfo.StructInfo.dwAllocated = (uint)Marshal.SizeOf(typeof(ACTIVATORS_INFO));
            activatorInfo.StructInfo.dwUsed = activatorInfo.StructInfo.dwAllocated;
            activatorInfo.hCallbackEvent = activatorNotify;
            
            // pConfig is read directly here. CaptureImage reads Config before calling this, which
            // creates it.
            if (pConfig.Activators.Keys != null)
            {
                // There is room for five key codes, and more than five keys throws
                // IndexOutOfRangeException. dwKeyCount carries the number actually used.
                activatorInfo.uKeyCodes = new uint[5];
                for (int i = 0; i < pConfig.Activators.Keys.Length; i++)
                {
                    activatorInfo.uKeyCodes[i] = (uint)pConfig.Activators.Keys[i];
                }
                activatorInfo.dwKeyCount = (uint)pConfig.Activators.Keys.Length;
            }

            if (pConfig.Activators.Triggers != null)
            {
                // Triggers are OR'ed into one bitmask, so duplicates collapse. For example, values
                // 0x1 and 0x4 give 0x5.
                uint temp = 0;
                for (int i = 0; i < pConfig.Activators.Triggers.Length; i++)
                {
                    temp = temp | (uint)(pConfig.Activators.Triggers[i]);
                }
                activatorInfo.dwTriggerID = (uint)(temp);
            }

            uint uRet = PInvokes.RegisterActivators_W(ref activatorInfo);
            // Any non-zero return counts as a failure.
            if (uRet != 0)
                throw new OperationFailureException("RegisterActivators: ", IMGResults.ACTIVATORREGISTRATIONFAILURE);
		}

		#endregion "METHODS"

		#region "ACQUSITION METHODS"

		/// <summary>
		/// This method initializes the imager for imaging operation and needs to be called before calling Start / StopViewfinder and CaptureImage functions.
		/// </summary>
		/// <returns>
		/// IMGResults - error code from the enumeration IMGResults
		/// </returns>
		/// <see cref="Symbol.Imaging2.IMGResults"/>
		public IMGResults StartAcquisition()
		{
			
			// Opens the imager if needed. Calling again while acquisition is running does nothing
			// and still returns SUCCESS.
			Enable();
			IMGResults iRet = IMGResults.SUCCESS;
			if (pbAcquisitionStarted == false)
			{
				PInvokes.StartAcquisition();
				pbAcquisitionStarted = true;
			}
				
			return iRet;
		}
		/// <summary>
		/// This method initializes the imager for imaging operation and needs to be called before calling CaptureImage function.<br></br>
		/// This method also starts the viewfinder on the specified bitmap control and so need not be called separately.
		/// </summary>
		/// <param name="control">Specify the windows bitmap control object (c#) on which the viewfinder is to be put</param>
		/// <returns>
		/// IMGResults - error code from the enumeration IMGResults
		/// </returns>
		/// <see cref="Symbol.Imaging2.IMGResults"/>
		public IMGResults StartAcquisition(Control control)
		{
			IMGResults iRet = IMGResults.SUCCESS;
			// Acquisition is started before the viewfinder, the reverse of the order
			// StopAcquisition uses.
			StartAcquisition();
			StartViewfinder(control);
			return iRet;
		}
		/// <summary>
		/// This method stops the image acquisition specified imaging instance 
		/// This method also stops the viewfinder that was started on the specified bitmap control
		/// </summary>
		/// <returns>
		/// IMGResults - error code from the enumeration IMGResults
		/// </returns>
		/// <remarks>CaptureCancel is issued before stopping the acquisition</remarks>
		/// <see cref="Symbol.Imaging2.IMGResults"/>
		public IMGResults StopAcquisition() 
		{ 
			IMGResults iRet = IMGResults.SUCCESS;
			// Cancelling first stops the async and unfreeze threads, which could otherwise restart
			// the viewfinder after it is stopped. The native result is returned only when
			// acquisition was running; otherwise the result is SUCCESS.
			if (pbAcquisitionStarted == true)
			{
				// Give capture cancel currently running
				CaptureCancel();
				if (pbHasViewfinder == true)
					StopViewfinder();
				iRet = PInvokes.StopAcquisition();
				pbAcquisitionStarted = false;
			}
			return iRet;
		}

		
		/// <summary>
		/// This method is used to start the viewfinder on the specified bitmap control
		/// </summary>
		/// <param name="control">Windows Bitmap control (c#) object on which the viewfinder to been initialized</param>
		/// <returns>
		/// IMGResults - error code from the enumeration IMGResults
		/// </returns>
		/// <see cref="Symbol.Imaging2.IMGResults"/>
		public IMGResults StartViewfinder(Control control)
		{
			// If the viewfinder is already running, the control argument is ignored and only a
			// frozen preview is resumed.
			if (pbHasViewfinder)
			{
				if (pbIsViewFinderStoppedForFreezing)
				{
					PInvokes.StartViewfinder();
					pbIsViewFinderStoppedForFreezing = false;
				}
				return IMGResults.SUCCESS;
			}


			Enable();
			
			pCurrentViewFinder = control;
			VFControlResizeHandler = new System.EventHandler(pCurrentViewFinder_Resize);
			pCurrentViewFinder.Resize += VFControlResizeHandler;
			
			// Giving the control mouse capture lets GetCaptureWrapper return its window handle.
			// Capture is released straight after.
			pCurrentViewFinder.Capture = true;
			IntPtr hwnd = PInvokes.GetCaptureWrapper();
			pCurrentViewFinder.Capture = false;

			// Size and window are passed before StartViewfinder. The Resize handler keeps the size
			// current afterwards.
			PInvokes.SetCapCurrValue((uint)CONFIGCAPS.VFC_VIEWFINDER_WIDTH,pCurrentViewFinder.Width);
			PInvokes.SetCapCurrValue((uint)CONFIGCAPS.VFC_VIEWFINDER_HEIGHT,pCurrentViewFinder.Height);
		    PInvokes.SetCapCurrValue((uint)CONFIGCAPS.VFC_VIEWFINDER_PZHWND,(int)hwnd);
			PInvokes.StartViewfinder();

			pbHasViewfinder = true;

			return IMGResults.SUCCESS;
		}

		private void pCurrentViewFinder_Resize(object sender,System.EventArgs e)
		{
			PInvokes.SetCapCurrValue((uint)CONFIGCAPS.VFC_VIEWFINDER_WIDTH,pCurrentViewFinder.Width);
			PInvokes.SetCapCurrValue((uint)CONFIGCAPS.VFC_VIEWFINDER_HEIGHT,pCurrentViewFinder.Height);
		}

		/// <summary>
		/// This method is used to stop the viewfinder on the Windows Bitmap control
		/// </summary>
		/// <returns>
		/// IMGResults - error code from the enumeration IMGResults
		/// </returns>
		/// <see cref="Symbol.Imaging2.IMGResults"/>
		public IMGResults StopViewfinder()
		{

			if(pbHasViewfinder == false)
				return IMGResults.SUCCESS;
					
			// If wait thread is still running then stop it, as the thread running is internal 
			// and is used for unfreeze

			if (pbIsUnFreezeThreadRunning)
			{
				StopUnFreezeThread();
			}

			// stop viewfinder
			PInvokes.StopViewfinder();
            
			// Undoes the StretchImage mode forced by UpdateControl.
			if (pbIsSizeModeModified == true)
			{
				((PictureBox)pCurrentViewFinder).SizeMode = pSizeMode;
				pbIsSizeModeModified = false;
			}

			if(VFControlResizeHandler != null)
			{
	            pCurrentViewFinder.Resize -= VFControlResizeHandler;
				VFControlResizeHandler = null;
			}

			// Clears a frozen frame. Controls other than PictureBox are left as they are.
			if (Imaging2.PICTUREBOXCONTROL_FULLNAME == pCurrentViewFinder.GetType().FullName)
			{
				((PictureBox)pCurrentViewFinder).Image = null;	
			}
			
			pbHasViewfinder = false;

			return IMGResults.SUCCESS;
		}

		/// <summary>
		/// This method is used to cancel an pending capture
		/// </summary>
		/// <returns>
		/// IMGResults - error code from the enumeration IMGResults
		/// </returns>
		/// <see cref="Symbol.Imaging2.IMGResults"/>
		public IMGResults CaptureCancel()
		{
			// Stays NOCAPTUREISSUED when neither worker thread is running. pbIsCancelInProgress
			// stops the async thread from freezing the viewfinder during the cancel.
			IMGResults iRet = IMGResults.NOCAPTUREISSUED;

			// Set bool cancel in progress is true
			pbIsCancelInProgress = true;
			// Check if unfreeze thread is running

			if (pbIsUnFreezeThreadRunning)
			{
				StopUnFreezeThread();
				iRet = IMGResults.SUCCESS;
			}
			
			// Check if wait thread for trigger is running
			if (AsyncCaptureThreadRunning)
			{
				// Give event to wait on, to know when async thread has exited.
				// or time has elapsed
				ipCaptureCancelWaitEvent = PInvokes.CreateEventWrapper(System.IntPtr.Zero,1,0,null);

				// Sets thread running for capture to exit
				if (ipAsyncStopEvent != System.IntPtr.Zero)
					PInvokes.SetEvent(ipAsyncStopEvent);

				try
				{
					// Waits at most MAX_WAIT_THREAD_EXIT ms for the async thread to signal. On
					// timeout the handle is closed anyway and SUCCESS is still returned, and
					// failures of the wait are ignored.
					uint uiValue = PInvokes.WaitForSingleObject(ipCaptureCancelWaitEvent,MAX_WAIT_THREAD_EXIT);

					if (uiValue == 0)
					{
						PInvokes.ResetEvent(ipCaptureCancelWaitEvent);
					}

				}
				catch (OperationFailureException)
				{
				}

				PInvokes.CloseHandle_W(ipCaptureCancelWaitEvent);
				ipCaptureCancelWaitEvent = System.IntPtr.Zero;

				iRet = IMGResults.SUCCESS;
			}

			// Reset cancel in progress to false
			pbIsCancelInProgress = false;
			
			return iRet;
		}

		/// <summary>
		/// Acts only while the unfreeze thread has a stop event to wait on.
		/// bIsStoppingUnfreezeThread suppresses the UNFREEZE status for this stop.
		/// </summary>
		private void StopUnFreezeThread()
		{
			// check if the unfreeze thread is waiting on events
            if (ipUnfreezeStopEvent != System.IntPtr.Zero)
			{

                bIsStoppingUnfreezeThread = true;
				
                ipUnFreezeWaitEvent = PInvokes.CreateEventWrapper(System.IntPtr.Zero, 1, 0, null);
				
                // wait for unfreeze thread to stop
				PInvokes.SetEvent(ipUnfreezeStopEvent);

                // Polls every 100 ms. The thread sets ipUnFreezeWaitEvent on exit to end the wait
                // sooner.
                while (pbIsUnFreezeThreadRunning == true)
				{
					PInvokes.WaitForSingleObject(ipUnFreezeWaitEvent,100);
				}

                
				PInvokes.ResetEvent(ipUnFreezeWaitEvent);
				PInvokes.CloseHandle_W(ipUnFreezeWaitEvent);
				ipUnFreezeWaitEvent = System.IntPtr.Zero;
			}
		}

		/// <summary>
		/// This method is used to acquire the lock on camera and the calling process has exclusive rights on camera.<br></br>
		/// See UnlockImager () method to unlock exclusivity.
		/// </summary>
		/// <returns>
		/// IMGResults - error code from the enumeration IMGResults
		/// </returns>
		/// <see cref="Symbol.Imaging2.IMGResults"/>
		/// <remarks>If another imager instance exists locked by another process then acquire lock will not initialize Config and Version objects in that process</remarks>
		public IMGResults LockImager()
		{
			// Opens the imager if it is not enabled yet.
			Enable();
			PInvokes.LockImager();
			return IMGResults.SUCCESS;
		}

		/// <summary>
		/// This method is used to enable other processes to use camera
		/// </summary>
		/// <returns>
		/// IMGResults - error code from the enumeration IMGResults
		/// </returns>
		/// <see cref="Symbol.Imaging2.IMGResults"/>
		public IMGResults UnlockImager()
		{
			PInvokes.UnlockImager();
			return IMGResults.SUCCESS;
		}

		/// <summary>
		/// The cancel runs even when the imager is not enabled. StopAcquisition cancels again, and
		/// that second cancel finds nothing running.
		/// </summary>
		private void Close()
		{
			// Cancel any pending capture operation
			CaptureCancel();

			if(pbIsEnabled == true)
			{
				// Stop acquisition
				StopAcquisition();

				// Close imager
				PInvokes.CloseImager();
				ipImagingHandle = (System.IntPtr) 0;
				pbIsEnabled = false;
			}
		}

		#endregion "ACQUSITION METHODS"

		#region "DISPOSE METHODS"

		public void Dispose()
		{
            // Dispose(true) closes the imager before the wait below, and sets bIsDisposed so later
            // Enable calls throw.
            Dispose(true);
            
            // If special thread used for callback capture then 
            // wait for thread completion and then cleanup the 
            // control resources

            if(pAsyncCaptureThreadCompletedEvent != null)
            { 
                // Controls and handlers are released only if the async thread completed within
                // MAX_WAIT_THREAD_EXIT ms; otherwise they are left in place. The event stays set
                // after any finished capture, so the wait normally returns at once.
                if (pAsyncCaptureThreadCompletedEvent.WaitOne(
                     MAX_WAIT_THREAD_EXIT, false) == true)
                {
                    pAsyncCaptureThreadCompletedEvent.Reset();
                    pAsyncCaptureThreadCompletedEvent = null;
                    CleanUpControlResources();
                }
            }
            else
            {
                CleanUpControlResources();
            }
            
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool bDisposing)
		{
           	// The finalizer path calls the native library directly with the stored handle instead
           	// of going through Close and PInvokes.
           	if(bDisposing == false)
			{
				IMAGE_StopAcquisition(ipImagingHandle);
				IMAGE_Close(ipImagingHandle);
			}
			if(bDisposing==true)
			{
				// Dispose managed resources
				Close();
			}
		
			bIsDisposed = true;
		}

		private void CleanUpControlResources()
		{
			// remove event handlers
			if (OnStatusEventHandlerCount > 0)
			{
				// GetInvocationList would throw on a null event, hence the count check above. Each
				// handler is removed before the field is set to null.
				Delegate[] cbDelegates = OnStatusCallback.GetInvocationList();
				
				foreach (Delegate cbDelegate in cbDelegates)
				{
					OnStatusHandler onstatusHandler = (OnStatusHandler)cbDelegate;
					
					OnStatusCallback -= onstatusHandler;				
				}

				OnStatusCallback = null;
			}
				
			// After disposal, Invoke on this control throws ObjectDisposedException, which
			// ControlInvoke catches.
			OnStatusInvokeControl.Dispose();


			if (OnCaptureEventHandlerCount > 0)
			{
				Delegate[] cbDelegates = OnCaptureCallback.GetInvocationList();
				
				foreach (Delegate cbDelegate in cbDelegates)
				{
					OnCaptureHandler onCaptureHandler = (OnCaptureHandler)cbDelegate;
					OnCaptureCallback -= onCaptureHandler;				
				}

				OnCaptureCallback = null;
			}

			OnCaptureInvokeControl.Dispose();
			   
		}
        #endregion "DISPOSE METHODS"

 
		
		/// <summary>
		/// Destructor of the class Imaging2. Calls Dispose(false) to release the native imager.
		/// </summary>
		~Imaging2()
		{
			Dispose(false);
		}

		#region "DLL IMPORTS"
		[DllImportAttribute("ImgApi32.dll", EntryPoint="IMAGE_Close")]


		private static extern IMGResults IMAGE_Close(System.IntPtr hImager);

		[DllImportAttribute("ImgApi32.dll", EntryPoint="IMAGE_StopAcquisition")]

		
		private static extern IMGResults IMAGE_StopAcquisition(System.IntPtr hImager);


		#endregion

    }
}
