using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Symbol.Imaging2
{
	/// <summary>
	/// Owns the native imager handle, a capture thread waiting on activators, and an unfreeze
	/// thread that ends a frozen preview.
	/// </summary>
	public class Imaging2 : IDisposable			//DO NOT Remove the IDisposible interface implementation
	{
		#region - Member Variables -

		//Constants
		private const uint INFINITE = 0xFFFFFFFF;

		private const string PICTUREBOXCONTROL_FULLNAME			= "System.Windows.Forms.PictureBox";
		/// <summary>
		/// Milliseconds. This bounds the wait for the capture thread in CaptureCancel and Dispose.
		/// </summary>
		private const int MAX_WAIT_THREAD_EXIT		= 1000;

		internal PInvokes           PInvokes								=	null;
		internal ResourceManager    Resource                                =	null;
		//Member Variables
		internal bool               pbAcquisitionStarted                    =	false;
		private nint[]			    TriggerHandles							=	null;

		private bool                AsyncCaptureThreadRunning               =	false;
		//Eventhandlers - Start
		private OnCaptureHandler    pOnCapture;
		private OnStatusHandler     pOnStatus;
		//Number of subscribers of the event OnCapture
		private int                 OnCaptureEventHandlerCount              =	0;
		//Number of subscribers of the event OnStatus
		private int                 OnStatusEventHandlerCount               =	0;
		//Eventhandlers - End
		//Global Image
		private ImageData           GlobalImage                              =	null;

		//Class Global lock object
		private readonly object     _CaptureLocker                           =	new object();
		private readonly object     AccessCapturePending                     =  new object();

		//Global System Handles
		private Config pConfig										 = null;
		private Version pVersion									 = null;
		private nint  ipImagingHandle							     = IntPtr.Zero;
		private nint  ipCaptureTriggerEventHandle				     = IntPtr.Zero;
		private nint  ipUnFreezeWaitEvent						     = IntPtr.Zero;
		private nint[] UnfreezeWaitHandles							 = new nint[2];
		private nint	ipTriggerNotifyEvent					     = IntPtr.Zero;
		private nint	ipAsyncStopEvent							 = IntPtr.Zero;
		private nint  ipUnfreezeStopEvent							 = IntPtr.Zero;
		private nint  ipCaptureCancelWaitEvent						 = IntPtr.Zero;
		//Status Flags
		internal bool pbHasViewfinder							 = false;
		private bool pbIsEnabled									 = false;
		private CaptureState pCaptureState							 = CaptureState.None;
		private bool bIsDisposed									 = false;
		internal bool pbIsCapturePending					         = false;
		private bool pbIsCancelInProgress							 = false;
		private bool pbIsViewFinderStoppedForFreezing				 = false;

		//Other member Variables
		private nint[]	pCaptureHandles								 = new nint[1];
		private Control	pCurrentViewFinder							 = null;
		private bool	pbIsTrigger									 = false;
		private uint	puCode										 = 0;
		internal bool   pbIsUnFreezeThreadRunning					 = false;
		internal string psDeviceName								 = null;
		private bool    FileCheckFlag                                = true;
		private PictureBoxSizeMode	pSizeMode						 = 0;
		private bool				pbIsSizeModeModified			 = false;
	
		//Event handlers to control resize event of the viewfinder
		private EventHandler VFControlResizeHandler                  = null;

		//Name of the test control to use for On* event invokes
		private Control OnCaptureInvokeControl                       = new Control();
		private Control OnStatusInvokeControl                        = new Control();

		//Flags for explicit stoppage of the unfreeze thread on disable
		private bool                bIsStoppingUnfreezeThread        = false;

		//Imager object states
		//Local story - set by the acq thread - check for this event to understand acq thread has exited
		internal ManualResetEvent  pAsyncCaptureThreadCompletedEvent = null;

		/// <summary>
		/// Disable in progress flag should be used to avoid all simultaneous invokes between foreground and acq threads.
		/// Whenever a call to Disable method is made, this flag is set to true. Acq thread checks for this by calling the
		/// "ControlInvoke" method before doing any simultaneous invoke stuff. For example, while stopping the unfreeze thread,
		/// disable may be called. The unblocked unfreeze thread now sees that disable is in progress and exits normally without
		/// doing the invoke stuff. This makes sure that everything's controlled by either the bIsDisableInProgress flag or the
		/// bIsStoppingUnfreezeThread flag
		/// </summary>
		private bool          pbIsDisableInProgress                  = false;
		private object		  pLockDisableInProgressFlagAccess       = new object();

		#endregion
		
		#region - Constructors - 

		/// <summary>
		/// Everytime the base class constructor is called, the ResourceManager should be loaded to see 
		/// if there is any specific culture to be loaded. All strings used by the exceptions are made part 
		/// of the resx file
		/// </summary>
		public Imaging2()
		{
			//Load default resource manager here
			Resource					=		new ResourceManager("Symbol.Imaging2.Resource", this.GetType().Assembly);
			// Every constructor replaces the resource manager Devices uses, so the most recently
			// constructed instance's resources apply there.
			Devices.Resource			=		Resource;
			FirstAvailDeviceInit();
		}

		/// <summary>
		/// Intialize with the first available device.
		/// Also load the resource manager here.
		/// </summary>
		internal void FirstAvailDeviceInit()
		{
			// With no device present the constructor throws, and no object is created.
			if(Devices.AvailableDevices.Length > 0)
			{
				Initialize(Devices.AvailableDevices[0].DeviceName);
			}
			else
			{
				throw (new OperationFailureException(Resource.GetString("INVALIDDEVICE") + Resource.GetString("E_SCN_INVALIDDEVICE"), IMGResults.E_IMG_INVALIDDEVICE));
			}
		}
		public Imaging2(string DeviceName)
		{
			Resource					=		new ResourceManager("Symbol.Imaging2.Resource", this.GetType().Assembly);
			Devices.Resource			=		Resource;
			Initialize(DeviceName);
		}
		/// <summary>
		/// Added to allow inheritance for the ImagingExtLib
		/// To load the Imaging2ExtLib's resource file
		/// </summary>
		internal Imaging2(string DeviceName, string resourceBaseName)
		{
			Resource					=		new ResourceManager(resourceBaseName, this.GetType().Assembly);
			Devices.Resource			=		Resource;
			// A null or empty name selects the first available device.
			if ((DeviceName == null) || (DeviceName == ""))
			{
				FirstAvailDeviceInit();
			}
			else
			{
				Initialize(DeviceName);
			}
		}

		/// <summary>
		/// Added to allow inheritance for the ImagingExtLib.
		/// To load the Imaging2ExtLib's resource file.
		/// </summary>
		internal Imaging2(DEVICETYPES deviceType, string resourceBaseName)
		{
			Resource					=		new ResourceManager(resourceBaseName, this.GetType().Assembly);
			Devices.Resource			=		Resource;
			if (deviceType == DEVICETYPES.FIRSTAVAILABLE) 
			{
				FirstAvailDeviceInit();
			}
			else
			{
				foreach(Device d in Devices.AvailableDevices)
				{
					if(d.DeviceType == deviceType)
					{
						Initialize(d.DeviceName);
						return;
					}
				}
				throw (new OperationFailureException(Resource.GetString("INVALIDDEVICE") + (Resource.GetString("E_IMG_INVALIDDEVICE")), IMGResults.E_IMG_INVALIDDEVICE));
			}
		}

		public Imaging2(Device imagerDevice)
		{
			Resource					=		new ResourceManager("Symbol.Imaging2.Resource", this.GetType().Assembly);
			Devices.Resource			=		Resource;
			Initialize(imagerDevice.DeviceName);
		}

		/// <param name="deviceType">To initialize imager object with a specific type of image device</param>
		public Imaging2(DEVICETYPES deviceType) 
		{
			Resource					=		new ResourceManager("Symbol.Imaging2.Resource", this.GetType().Assembly);
			Devices.Resource			=		Resource;
			if (deviceType == DEVICETYPES.FIRSTAVAILABLE) 
			{
				FirstAvailDeviceInit();
			}
			else
			{
				foreach(Device d in Devices.AvailableDevices)
				{
					if(d.DeviceType == deviceType)
					{
						Initialize(d.DeviceName);
						return;
					}
				}
				throw (new OperationFailureException(Resource.GetString("INVALIDDEVICE") + (Resource.GetString("E_IMG_INVALIDDEVICE")), IMGResults.E_IMG_INVALIDDEVICE));
			}
		}
		#endregion

		#region - Event Handler Definition -

		/// <summary>
		/// Public declaration of the OnCapture event subscription function 
		/// </summary>
		public event OnCaptureHandler OnCapture
		{
			add
			{
				pOnCapture = (OnCaptureHandler)Delegate.Combine(pOnCapture, value);
				this.OnCaptureEventHandlerCount++;
			}
			remove
			{
				pOnCapture = (OnCaptureHandler)Delegate.Remove(pOnCapture, value);
				this.OnCaptureEventHandlerCount--;
			}
		}

		/// <summary>
		/// Delegate to keep track of all subscribers to OnCapture event
		/// </summary>
		public delegate void OnCaptureHandler(ImageData imageData); 
		
		/// <summary>
		/// Queues up all subscribers of the event OnCapture so that
		/// every subscriber of the event OnCapture has to release the 
		/// event before the next subscriber gets notified
		/// </summary>
		private event OnCaptureHandler OnCaptureCallback
		{
			// Synchronized locks on this instance for the duration of the accessor.
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add
			{
				pOnCapture = (OnCaptureHandler)Delegate.Combine(pOnCapture, value);
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove
			{
				pOnCapture = (OnCaptureHandler)Delegate.Remove(pOnCapture, value);
			}
		}

		/// <summary>
		/// Public declaration of the OnStatus event subscription function 
		/// </summary>
		public event OnStatusHandler OnStatus
		{
			add
			{
				pOnStatus = (OnStatusHandler)Delegate.Combine(pOnStatus, value);
				this.OnStatusEventHandlerCount++;
			}
			remove
			{
				pOnStatus = (OnStatusHandler)Delegate.Remove(pOnStatus, value);
				this.OnStatusEventHandlerCount--;
			}
		}
		
		/// <summary>
		///  Delegate to keep track of all subscribers to OnStatus event
		/// </summary>
		public delegate void OnStatusHandler(StatusData statusData);   

		private delegate void UpdateControlDelegate(ImageData imageData);
		/// <summary>
		/// Queues up all subscribers of the event OnStatus so that 
		/// every subscriber of the event OnStatus has to release the event before the 
		/// next subscriber gets notified
		/// </summary>
		private event OnStatusHandler OnStatusCallback                                   
		{
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add
			{
				pOnStatus = (OnStatusHandler)Delegate.Combine(pOnStatus, value);
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove
			{
				pOnStatus = (OnStatusHandler)Delegate.Remove(pOnStatus, value);
			}
		}

		#endregion

		#region - Core Methods - 
		[DllImport("ImgApi32.dll", EntryPoint = "IMAGE_Close")]
		private static extern IMGResults IMAGE_Close (nint	hImager);
		[DllImport("ImgApi32.dll", EntryPoint = "IMAGE_StopAcquisition")]
		private static extern IMGResults IMAGE_StopAcquisition(nint	hImager);

		/// <summary>
		/// No device is opened here. Enable opens it, either when called or on first use of Config,
		/// Version or acquisition.
		/// </summary>
		private void Initialize(string sDeviceName)
		{
			psDeviceName							 = sDeviceName;
			// The invoke controls get their handles on the constructing thread, so the capture thread's
			// OnCapture and OnStatus Invokes run there.
			OnCaptureInvokeControl.CreateControl();
			OnStatusInvokeControl.CreateControl();
			pbAcquisitionStarted					 = false;
			PInvokes								 = new PInvokes(Resource);
			pbHasViewfinder							 = false;
			bIsDisposed								 = false;		
		}

		/// <summary>
		/// Sets the device handle and h=makes the imgager object useable
		/// </summary>
		public void Enable()
		{
			CheckDisposed();
			// Calling Enable again while enabled does nothing and keeps the same handle.
			if (pbIsEnabled == false)
			{
				ipImagingHandle						 = PInvokes.OpenImager(psDeviceName);
				pbIsEnabled							 = true;
			}
		}

		/// <summary>
		/// Disables the device and closes the device handle. Disables 
		/// all all the processes as well
		/// </summary>
		public void Disable()
		{
			object lockObj;
			//Setting this flag indicates to the acq thread a disable is in progress
			System.Threading.Monitor.Enter(lockObj = pLockDisableInProgressFlagAccess);
			try
			{
				pbIsDisableInProgress = true;
			}
			finally
			{
				System.Threading.Monitor.Exit(lockObj);
			}

			Close();

			//Unsetting this flag on return from user disable.
			System.Threading.Monitor.Enter(lockObj = pLockDisableInProgressFlagAccess);
			try
			{
				pbIsDisableInProgress = false;
			}
			finally
			{
				System.Threading.Monitor.Exit(lockObj);
			}

		}

		private void CheckDisposed()
		{
			if (bIsDisposed)
			{
				throw new ObjectDisposedException("");
			}
		}
		#endregion

		#region - properties - 
		public Config Config
		{
			get
			{
				// Reading Config opens the imager as a side effect.
				if (pbIsEnabled == false)
				{
					Enable();
				}
				if (pConfig == null)
				{
					pConfig									 = new Config(PInvokes);
				}
				return pConfig;
			}
		}

		public Version Version
		{
			get
			{
				if (pbIsEnabled == false)
				{
					Enable();
				}
				if (pVersion == null)
				{
					pVersion								 = new Version(PInvokes);
				}
				return pVersion;
			}
		}


		public bool AcquisitionStarted
		{
			get
			{
				return pbAcquisitionStarted;
			}
		}

		public bool IsEnabled
		{
			get
			{
				return pbIsEnabled;
			}
		}

		public bool IsCapturePending
		{
			get
			{
				return pbIsCapturePending;
			}
		}

		//Specifies if the current Imager object has a viewfinder associated to it.
		public bool HasViewfinder
		{
			get
			{
				return pbHasViewfinder;	
			}
		}
		#endregion

		#region - Methods - 

		public ImageData CaptureImageNow()
		{
			// A synchronous capture runs only when no activator capture is waiting. Otherwise a
			// PENDING result is returned without touching the device.
			if(pCaptureState == CaptureState.None)
			{
				if(pbAcquisitionStarted == false)
				{
					StartAcquisition();
				}
				if(GlobalImage != null)
				{
					// The previous ImageData is Reset before it is replaced, so a result from an
					// earlier call should not be relied on after the next capture.
					GlobalImage.Reset();
				}
				pbIsCapturePending		 = true;
				GlobalImage				 = new ImageData(PInvokes, puCode, pbIsTrigger);
				pbIsCapturePending		 = false;
				return GlobalImage;
			}
			else
			{
				if(GlobalImage != null)
				{
					GlobalImage.Reset();
				}
				else
				{
					GlobalImage			 = new ImageData();
				}
				GlobalImage.pResult		 = IMGResults.PENDING;
				return GlobalImage;
			}
		}

		/// <summary>
		/// API to capture and save an image file while specifying the file name. (Will overwrite the existing file if OverWrite is set to "true")
		/// </summary>
		public ImageData CaptureImageNow(string fileName, bool OverWrite)
		{
			if ((fileName == null) || (fileName.Trim() == ""))
			{
				throw new InvalidUsageException("FileName: " + Resource.GetString("INVALIDPARAM"));
			}
			if(GlobalImage != null)
			{
				GlobalImage.Reset();
			}
			// An existing file with OverWrite false means no image is captured at all.
			if ((File.Exists(fileName)) && (OverWrite == false))
			{
				GlobalImage			 = new ImageData();
				GlobalImage.pResult	 = IMGResults.FILEALREADYEXISTS;
				return GlobalImage;
			}
			GlobalImage					 = CaptureImageNow();
			if (GlobalImage.pResult != IMGResults.PENDING)
			{
				ImageToFile(GlobalImage, fileName, OverWrite);
			}
			return GlobalImage;
		}

		public IMGResults CaptureImage()
		{
			// With the flag cleared, the overload below skips both the file-name check and the
			// file-exists check. The empty name then means no file is saved.
			FileCheckFlag		= false;			//So that when CaptureImage(string fileName, bool OverWrite) is called from this method, the check is performed in that method
			return	CaptureImage("", false);
		}

		public IMGResults CaptureImage(string fileName, bool OverWrite)
		{
			if (((fileName == null) || (fileName.Trim() == "")) && (FileCheckFlag == true))
			{
				throw new InvalidUsageException("FileName: " + Resource.GetString("INVALIDPARAM"));
			}
			if(pCaptureState == CaptureState.None)
			{
				if (FileCheckFlag == true)
				{
					if ((File.Exists(fileName)) && (OverWrite == false))
					{
						return IMGResults.FILEALREADYEXISTS;
					}
				}
				// Restore the default before capturing so the next direct call validates the file
				// name again.
				FileCheckFlag		= true;			//Changing back to default value

				if (pbIsUnFreezeThreadRunning)
				{
					StopUnFreezeThread();
				}
				if(pbAcquisitionStarted == false)
				{
					StartAcquisition();
				}
				if(pbIsViewFinderStoppedForFreezing)
				{
					//(This flag is used to avoid starting viewfinder if was not stopped for freeze)
					//If the unfreeze thread was explicitly stopped (to avoid, a keypress activator for example, 
					//ignoring it for subsequent captures), the viewfinder should be different started here.
					PInvokes.StartViewfinder();
					pbIsViewFinderStoppedForFreezing	= false;
				}
				// A frozen frame is shown through PictureBox.Image. The check compares the exact
				// type name, so a class derived from PictureBox is rejected.
				if ((this.Config.Activators.FreezeTimeout != 0) && (pbHasViewfinder == true))
				{
					if (PICTUREBOXCONTROL_FULLNAME != pCurrentViewFinder.GetType().FullName)
					{
						throw new Exception(Resource.GetString("INCORRECTVIEWFINDERCONTROL"));
					}
				}

				pbIsCapturePending					 = true;
				// Without keys or triggers nothing could wake the capture thread, so no thread is
				// started.
				if((Config.Activators.Keys != null) || (Config.Activators.Triggers != null))
				{
					pCaptureState					 = CaptureState.Capture;
				
					ipTriggerNotifyEvent			 = PInvokes.CreateEventWrapper(IntPtr.Zero, 1, 0, null);	//Auto reset event
					ipAsyncStopEvent				 = PInvokes.CreateEventWrapper(IntPtr.Zero, 1, 0, null);	//Auto reset event
					try
					{
						SetupActivators(ipTriggerNotifyEvent);
					}
					catch
					{
						PInvokes.CloseHandle_W(ipTriggerNotifyEvent);
						ipTriggerNotifyEvent			 = IntPtr.Zero;
						PInvokes.CloseHandle_W(ipAsyncStopEvent);
						ipAsyncStopEvent				 = IntPtr.Zero;
						pbIsCapturePending				 = false;
						pCaptureState					 = CaptureState.None;
						throw;
					}

					ThreadStart ts					 = new ThreadStart(delegate() {AsyncTriggerWithCallback(fileName, OverWrite);});
					new Thread(ts).Start();
					// Spin until the worker has set AsyncCaptureThreadRunning. CaptureCancel
					// relies on that flag to decide whether to signal ipAsyncStopEvent and wait,
					// so returning earlier would let a cancel issued right after this call miss
					// the thread.
					while(AsyncCaptureThreadRunning == false)
					{
						Thread.Sleep(1);
					}
					return IMGResults.SUCCESS;
				}
				else
				{
					return IMGResults.NOACTIVATORSPRESENT;	
				}
			}
			else
			{
				FileCheckFlag		= true;			//Changing back to default value
				return IMGResults.PENDING;
			}
		}

		private void UpdateControl(ImageData imageData)
		{
			// On the first frozen frame the control's size mode is saved and replaced with
			// StretchImage. StopViewfinder puts the saved mode back.
			if((((PictureBox)pCurrentViewFinder).SizeMode) != PictureBoxSizeMode.StretchImage)
			{
				pSizeMode									 = ((PictureBox)pCurrentViewFinder).SizeMode;
				((PictureBox)pCurrentViewFinder).SizeMode	 = PictureBoxSizeMode.StretchImage;
				pbIsSizeModeModified						 = true;
			}
			if(imageData.Results == IMGResults.SUCCESS)
			{
				((PictureBox)pCurrentViewFinder).Image		 = imageData.GetBitmap();
			}
		}

		private void UnFreezeViewFinder()
		{
			try
			{
				pbIsUnFreezeThreadRunning						 = true;
				UnfreezeWaitHandles[0]							 = ipTriggerNotifyEvent;
				UnfreezeWaitHandles[1]							 = ipUnfreezeStopEvent;
				// Waits for a new activator (0), an explicit stop (1), or FreezeTimeout
				// milliseconds to pass, whichever comes first.
				uint temp										 = PInvokes.WaitForMultipleObjects(2, UnfreezeWaitHandles, false, (uint)Config.Activators.FreezeTimeout);
				if(temp == 0)
				{
					PInvokes.StartViewfinder();
					//If the Unfreeze thread was awaken from the trigger, reset the trigger.
					PInvokes.ResetEvent(ipTriggerNotifyEvent);			
				}
				else if (temp == 1)
				{
					PInvokes.ResetEvent(ipUnfreezeStopEvent);
				}
				else if (temp == (uint)WaitResult.WAIT_TIMEOUT)
				{
					PInvokes.StartViewfinder();
				}
				PInvokes.CloseHandle_W(ipTriggerNotifyEvent);
				ipTriggerNotifyEvent							 = IntPtr.Zero;

				PInvokes.CloseHandle_W(ipUnfreezeStopEvent);
				ipUnfreezeStopEvent								 = IntPtr.Zero;

				DeInitializeActivators();
				//Doing this to avoid doing any thread outside the unfreeze thread after this
				//Such as : ControlInvoke(VFControl, updateDelegate, null);
				//Set to false in case of "Timeout expiry" as well as success cases					
				pbIsUnFreezeThreadRunning							 = false;
				// ipUnFreezeWaitEvent is non-zero only while StopUnFreezeThread is waiting.
				// Signalling it ends that wait without its 100 ms poll.
				if(ipUnFreezeWaitEvent != IntPtr.Zero)
				{
					PInvokes.SetEvent(ipUnFreezeWaitEvent);
				}
				// UNFREEZE is reported only when the freeze ended on its own, by trigger or
				// timeout, and not when it was stopped from outside.
				if(bIsStoppingUnfreezeThread == false)
				{
					RaiseOnStatusCallback(new StatusData(STATUSEVENTTYPES.UNFREEZE));
				}
				else
				{
					bIsStoppingUnfreezeThread						 = false;
				}
			}
			catch
			{
				bIsStoppingUnfreezeThread							 = false;
				pbIsUnFreezeThreadRunning							 = false;
			}
		}
	
		private void ImageToFile(ImageData img, string file, bool OverWrite)
		{
			if (img != null)
			{
				FileStream fInfo;
				if (OverWrite)
				{
					// Create truncates an existing file. CreateNew throws IOException if the file
					// exists.
					fInfo	= new FileStream(file, FileMode.Create);
				}
				else
				{
					fInfo	= new FileStream(file, FileMode.CreateNew);
				}
				img.pMemoryStream.WriteTo(fInfo);
				fInfo.Close();
			}
		}

		private void DeInitializeActivators()
		{
			uint continueLooping   	= PInvokes.UnRegisterActivators_W();
		}

		/// <summary>
		/// Captures an image upon a specific activator is detected. Will be stopped
		/// if asynchronously "CaptureCancel" is called. Also file save can be performed
		/// parallel to this asynchronous set-up.. Hence avoiding the need to perform an 
		/// additional image processing iteration
		/// </summary>
		private void AsyncTriggerWithCallback(string fileName, bool OverWrite)
		{
			try
			{
				AsyncCaptureThreadRunning									 = true;
				if(pAsyncCaptureThreadCompletedEvent == null)
				{
					//Manual reset event because the release on this event is not done in a synchronous manner
					pAsyncCaptureThreadCompletedEvent						 = new ManualResetEvent(false);
				}
				
				// Index 0 is the activator (key or trigger) and index 1 is the stop request.
				// WaitForMultipleObjects returns the index of the handle that fired.
				TriggerHandles	= new nint[2]{this.ipTriggerNotifyEvent, ipAsyncStopEvent};

				uint iRet			= PInvokes.WaitForMultipleObjects(2, TriggerHandles, false, INFINITE);
				if(iRet == 0)
				{
					PInvokes.ResetEvent(ipTriggerNotifyEvent);
					PInvokes.GetLastActivator_W(ref pbIsTrigger, ref puCode);

					if(GlobalImage != null)
					{
						GlobalImage.Reset();
					}
					GlobalImage													 = new ImageData(PInvokes, puCode, this.pbIsTrigger);
					RaiseOnStatusCallback(new StatusData(STATUSEVENTTYPES.CAPTURE));

					if(fileName != "")
					{
						ImageToFile(GlobalImage, fileName, OverWrite);
						RaiseOnStatusCallback(new StatusData(STATUSEVENTTYPES.FILESAVE));
					}

					//The UnFreeze thread should be started only if Freeze times out is not 0
					if ((pConfig.Activators.FreezeTimeout != 0) && (pbHasViewfinder == true) && (GlobalImage.objBitmap != null) && (pbIsCancelInProgress == false))
					{
						PInvokes.StopViewfinder();
						pbIsViewFinderStoppedForFreezing							 = true;
						object[] wParams											 = new object[]{GlobalImage};
						// PictureBox must be updated on its owning thread. Invoke blocks this
						// worker until UpdateControl has run there.
						this.pCurrentViewFinder.Invoke(new UpdateControlDelegate(UpdateControl), wParams);
						RaiseOnStatusCallback(new StatusData(STATUSEVENTTYPES.FREEZE));

						ipUnfreezeStopEvent											 = PInvokes.CreateEventWrapper(IntPtr.Zero, 1, 0, null);	//Auto reset event
						ThreadStart ts												 = new ThreadStart(UnFreezeViewFinder);
						new Thread(ts).Start();
						// Same handshake for the unfreeze thread: StopUnFreezeThread and
						// CaptureCancel only act when pbIsUnFreezeThreadRunning is true, so it
						// must be set before this thread goes on.
						while(pbIsUnFreezeThreadRunning == false)
						{
							Thread.Sleep(1);
						}
					}
					else
					{
						DeInitializeActivators();
					}
					lock(AccessCapturePending)
					{
						pbIsCapturePending=false;
					}
					lock(_CaptureLocker)
					{
						pCaptureState											 = CaptureState.None;
					}
					// When a freeze was started, the unfreeze thread still waits on
					// ipTriggerNotifyEvent and closes it itself. It is closed here only when no
					// freeze happens.
					if(pConfig.Activators.FreezeTimeout == 0 || (pbHasViewfinder == false))
					{
						PInvokes.CloseHandle_W(ipTriggerNotifyEvent);
						ipTriggerNotifyEvent									 = IntPtr.Zero;
					}
					PInvokes.CloseHandle_W(ipAsyncStopEvent);
					ipAsyncStopEvent											 = IntPtr.Zero;
					AsyncCaptureThreadRunning									 = false;
					// OnCapture is raised last, after the pending flag, capture state and running
					// flag are cleared, so a handler can start the next CaptureImage without
					// getting PENDING.
					RaiseOnCaptureCallback(GlobalImage);
				}
				else if (iRet == 1)
				{
					PInvokes.ResetEvent(ipAsyncStopEvent);

					PInvokes.CloseHandle_W(ipAsyncStopEvent);
					ipAsyncStopEvent											 = IntPtr.Zero;

					PInvokes.CloseHandle_W(ipTriggerNotifyEvent);
					ipTriggerNotifyEvent										 = IntPtr.Zero;
					DeInitializeActivators();
					lock(AccessCapturePending)
					{
						this.pbIsCapturePending=false;
					}
					lock(_CaptureLocker)
					{
						this.pCaptureState										 = CaptureState.None;
					}
					AsyncCaptureThreadRunning									 = false;
					if(ipCaptureCancelWaitEvent != IntPtr.Zero)
					{
						PInvokes.SetEvent(ipCaptureCancelWaitEvent);
					}
				}
			
				// Signalled on both the capture and the stop path. The event is manual reset, so
				// it stays set and Dispose's wait then returns at once.
				pAsyncCaptureThreadCompletedEvent.Set();						 
			}
			catch
			{
				lock(AccessCapturePending)
				{
					pbIsCapturePending=false;
				}
				lock(_CaptureLocker)
				{
					pCaptureState												 = CaptureState.None;
				}
				AsyncCaptureThreadRunning										 = false;
				if(pAsyncCaptureThreadCompletedEvent != null)
				{
					pAsyncCaptureThreadCompletedEvent.Set();
				}
			}
		}

		/// <summary>
		/// This method raises the OnCaptureCallback event for the UI to subscribe to
		/// </summary>
		private void RaiseOnCaptureCallback(ImageData GlobalImage)
		{
			if (pOnCapture != null)
			{
				ControlInvoke(OnCaptureInvokeControl, pOnCapture, GlobalImage);
			}
		}

		/// <summary>
		/// This method raises the OnStatusCallback event for the UI to subscribe to
		/// </summary>
		private void RaiseOnStatusCallback(StatusData statusData)
		{
			if (pOnStatus != null)
			{
				ControlInvoke(OnStatusInvokeControl, pOnStatus, statusData);
			}
		}

		/// <summary>
		/// Common function for all Control.Invoke done across the dll
		///	Handles the invoke calls - was introduced to handle an exception that occured in some 
		///	cases where the Control was disposed while invoke was being called from the imager obj
		/// </summary>
		internal void ControlInvoke(Control control, Delegate method, params object[] args)
		{
			try
			{
				// Invokes are skipped while disabled or while Disable is running. The UI thread
				// may be inside Disable, waiting for this worker in CaptureCancel, so a blocking
				// Control.Invoke back onto it would stall until that wait times out.
				if (pbIsEnabled && !pbIsDisableInProgress) control.Invoke(method, args);
			}
			catch (System.ObjectDisposedException objDisposedException)
			{
				// A disposed target control is tolerated only if reading its Handle also reports
				// ObjectDisposedException. Any other failure rethrows the original exception.
				Type temp = null;
				try
				{
					//Explicit invoke to enable reset the main exception thrown
					nint handle			= control.Handle;
					throw objDisposedException;
				}
				catch(System.Exception e)
				{
					temp			= e.GetType();
					if (temp.FullName == "System.ObjectDisposedException")
					{
						//Explicit invokes to Handle to release the dangling invoke hanging about
					}
					else
					{
						throw objDisposedException;
					}
				}
			}
			catch (System.NullReferenceException nullRefException)
			{
				// A NullReferenceException is swallowed only when there is no delegate to call.
				// With a delegate present it is rethrown.
				if (method == null)
				{
					//If someone disposes the control and doesnt remove the subscriptions to 
					//either the OnCapture or the OnStatus event. In this case ignore this null reference exception - which is thrown within the "Invoke" method itself
				}
				else
				{
					throw nullRefException;
				}
			}
		}

		private void SetupActivators(nint activatorNotify)
		{
			ACTIVATORS_INFO triggerActivator	 = new ACTIVATORS_INFO();
			triggerActivator.StructInfo.dwAllocated	 = (uint)Marshal.SizeOf(typeof(ACTIVATORS_INFO));
			triggerActivator.StructInfo.dwUsed	 = triggerActivator.StructInfo.dwAllocated;
			triggerActivator.hCallbackEvent		 = activatorNotify;
			int i;
			if(pConfig.Activators.Keys != null)
			{
				// The native structure takes at most five key codes. Keys must not hold more than
				// five entries, or the loop indexes past the array.
				triggerActivator.uKeyCodes	 = new uint[5];		//Maximum number of key codes
				for(i = 0; i < pConfig.Activators.Keys.Length; i++)
				{
					triggerActivator.uKeyCodes[i]	 = Convert.ToUInt32(pConfig.Activators.Keys[i]);
				}
				triggerActivator.dwKeyCount = Convert.ToUInt32(pConfig.Activators.Keys.Length);
			}
			uint temp								 = 0;
			if(pConfig.Activators.Triggers != null)
			{
				for(i = 0; i < pConfig.Activators.Triggers.Length; i++)
				{
					// Trigger values are OR-ed into one bitmask. For example, triggers 0x1 and 0x4
					// give dwTriggerID 0x5.
					temp							|= Convert.ToUInt32(pConfig.Activators.Triggers[i]);
				}
				triggerActivator.dwTriggerID		 = temp;
			}
			uint iRet								 = PInvokes.RegisterActivators_W(ref triggerActivator);
			if (iRet != (uint)IMGResults.SUCCESS)
			{
				throw new OperationFailureException("RegisterActivators: ", IMGResults.ACTIVATORREGISTRATIONFAILURE);
			}
		}

		public IMGResults StartAcquisition()
		{
			Enable();
			IMGResults Result		 = IMGResults.SUCCESS;
			if(pbAcquisitionStarted == false)
			{
				PInvokes.StartAcquisition();
				pbAcquisitionStarted = true;
			}
			return Result;
		}

		public IMGResults StartAcquisition(Control control)
		{
			IMGResults Result;
			StartAcquisition();
			Result = StartViewfinder(control);
			return Result;
		}

		public IMGResults StopAcquisition()
		{
			IMGResults result		 = IMGResults.SUCCESS;
			if(pbAcquisitionStarted ==true)
			{
				// Any pending capture is cancelled and the viewfinder stopped before the device
				// stops acquiring.
				CaptureCancel();
				if(pbHasViewfinder)
				{
					StopViewfinder();	
				}
				result				 = PInvokes.StopAcquisition(); 
				pbAcquisitionStarted = false;
			}
			return result;
		}

		public IMGResults StartViewfinder(Control control)
		{
			// If a viewfinder is already running, the control argument is ignored. The preview is
			// only restarted if a freeze stopped it.
			if(pbHasViewfinder == true)
			{
				if(pbIsViewFinderStoppedForFreezing)
				{
					PInvokes.StartViewfinder();
					pbIsViewFinderStoppedForFreezing = false;
				}
				return IMGResults.SUCCESS;
			}
			
			Enable();
			pCurrentViewFinder		 = control;
			//Event handler to track and update as the owner control is resized
			VFControlResizeHandler	 = new EventHandler(pCurrentViewFinder_Resize);
			pCurrentViewFinder.Resize += this.VFControlResizeHandler;		
			// While the control holds mouse capture, GetCaptureWrapper returns that control's
			// window handle. The handle is passed as PARAM_WINDOW, and capture is released at
			// once.
			pCurrentViewFinder.Capture	= true;
			nint hTemp				 = PInvokes.GetCaptureWrapper();
			pCurrentViewFinder.Capture	= false;
			// The preview is sized to the control. pCurrentViewFinder_Resize keeps the size in
			// step afterwards.
			PInvokes.SetCapCurrValue((int)CapIDs.VFCAP_WINWIDTH, pCurrentViewFinder.Width);
			PInvokes.SetCapCurrValue((int)CapIDs.VFCAP_WINHEIGHT, pCurrentViewFinder.Height);
			PInvokes.SetCapCurrValue((int)InternalCapIDs.VFCAP_WINHANDLE, (int)hTemp);				   
			PInvokes.StartViewfinder();
			pbHasViewfinder			 = true;
			return IMGResults.SUCCESS;
		}
		
		/// <summary>
		///  This method makes sure that the captures will always hence the viewfinder area on resizing of the viewfinder  
		/// </summary>
		private void pCurrentViewFinder_Resize(object sender, EventArgs e)
		{
			PInvokes.SetCapCurrValue((int)CapIDs.VFCAP_WINWIDTH, pCurrentViewFinder.Width);
			PInvokes.SetCapCurrValue((int)CapIDs.VFCAP_WINHEIGHT, pCurrentViewFinder.Height);
		}

		public IMGResults StopViewfinder()
		{
			if(pbHasViewfinder == false) return IMGResults.SUCCESS;

			if (pbIsUnFreezeThreadRunning)
			{
				//Stop and wait for the unfreeze thread to exit
				StopUnFreezeThread();
			}
			PInvokes.StopViewfinder();
			if(pbIsSizeModeModified)
			{
				((PictureBox)pCurrentViewFinder).SizeMode	 = pSizeMode;
				pbIsSizeModeModified						 = false;
			}
			if(VFControlResizeHandler != null)
			{
				//Remove the resize event handler to the View finder control

				pCurrentViewFinder.Resize -= this.VFControlResizeHandler;
				VFControlResizeHandler				   = null;					   
			}
			if (PICTUREBOXCONTROL_FULLNAME == pCurrentViewFinder.GetType().FullName)
			{
				((PictureBox)pCurrentViewFinder).Image	 = null;
			}
			pbHasViewfinder								 = false;
			return IMGResults.SUCCESS;
		}

		public IMGResults CaptureCancel()
		{
			IMGResults Result = IMGResults.NOCAPTUREISSUED;

			// Checked by the capture thread so that a capture completing during the cancel does
			// not start a freeze.
			pbIsCancelInProgress = true;
			if (pbIsUnFreezeThreadRunning)
			{
				StopUnFreezeThread();
				Result = IMGResults.SUCCESS;
			}
			if (AsyncCaptureThreadRunning)
			{
				// The capture thread signals this event after handling the stop request.
				ipCaptureCancelWaitEvent = PInvokes.CreateEventWrapper(IntPtr.Zero,1,0,null);
				if(ipAsyncStopEvent != IntPtr.Zero)
				{
					PInvokes.SetEvent(ipAsyncStopEvent);
				}
				try
				{
					// Waits at most MAX_WAIT_THREAD_EXIT ms, then carries on whether or not the
					// thread confirmed.
					if (0 == PInvokes.WaitForSingleObject(ipCaptureCancelWaitEvent,(uint)MAX_WAIT_THREAD_EXIT))
					{
						PInvokes.ResetEvent(ipCaptureCancelWaitEvent);
					}
				}
				catch(OperationFailureException)
				{
					//Handle the exception occurred while the app is closing. In this case, waitforsingleobject fails with an exception
				}
				PInvokes.CloseHandle_W(ipCaptureCancelWaitEvent);
				ipCaptureCancelWaitEvent								 = IntPtr.Zero;
				Result													 = IMGResults.SUCCESS;
			}
			pbIsCancelInProgress = false;
			return Result;
		}

		private void StopUnFreezeThread()
		{				
			// Without a stop event no unfreeze wait was set up, so there is nothing to signal.
			if(ipUnfreezeStopEvent != IntPtr.Zero)
			{
				bIsStoppingUnfreezeThread = true;
				ipUnFreezeWaitEvent		= PInvokes.CreateEventWrapper(IntPtr.Zero, 1, 0, null);	//Auto reset event
				PInvokes.SetEvent(ipUnfreezeStopEvent);
				// Polls every 100 ms until the flag clears. This also covers the thread ending
				// through a trigger or timeout before it saw the stop event.
				while (pbIsUnFreezeThreadRunning)
				{
					PInvokes.WaitForSingleObject(ipUnFreezeWaitEvent, 100);
					//If control comes back here (without the SetEvent below having been invoked, there has been a thread
					//exit because of a trigger => ok!)
				}
				PInvokes.ResetEvent(ipUnFreezeWaitEvent);
				PInvokes.CloseHandle_W(ipUnFreezeWaitEvent);
				ipUnFreezeWaitEvent	= IntPtr.Zero;
			}
		}

		public IMGResults LockImager()
		{
			Enable();
			PInvokes.LockImager();
			return IMGResults.SUCCESS;
		}
		public IMGResults UnlockImager()
		{
			PInvokes.UnlockImager();
			return IMGResults.SUCCESS;
		}

		#endregion
		
		#region - Shutdown -
		/// <summary>
		/// This method is used internally by the class to properly shutdown the classes imaging system object. It is 
		/// called by both the user and the finalizer methods, as such it must be able to handle being called 
		/// twice and have no effect. 
		/// It can no longer reset the SystemHwnd to Imaging's default, since the wrapper is no longer. 
		/// users of the wrapper class will have to reset the hwnd themselves.
		/// </summary>
		private void Close()
		{
			// Cancelling runs even when not enabled, so capture and unfreeze threads are stopped
			// before the handle is closed.
			CaptureCancel();
			if (pbIsEnabled)
			{
				StopAcquisition();
				PInvokes.CloseImager();
				ipImagingHandle			 = IntPtr.Zero;
				pbIsEnabled				 = false;
			}
		}

		public void Dispose()
		{
			Dispose(true);

			// Waits at most MAX_WAIT_THREAD_EXIT ms for the capture thread. If it has not
			// signalled by then, the event subscriptions and invoke controls are left as they are.
			if (pAsyncCaptureThreadCompletedEvent != null)
			{
				if (pAsyncCaptureThreadCompletedEvent.WaitOne(MAX_WAIT_THREAD_EXIT, false))
				{
					pAsyncCaptureThreadCompletedEvent.Reset();
					pAsyncCaptureThreadCompletedEvent =	null;
					//Call cleanup only if pAsyncCaptureThreadCompletedEvent was not null. I.E even if the if the acq thread was not running
					CleanUpControlResources();
				}
			}
			else
			{
				CleanUpControlResources();
			}

			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// On the finalizer path the native calls use the raw handle directly, without going
		/// through PInvokes or other managed objects.
		/// </summary>
		private void Dispose(bool bDisposing)
		{
			if (!bDisposing)
			{
				IMAGE_StopAcquisition(ipImagingHandle);
				IMAGE_Close         (ipImagingHandle);
			}
			if (bDisposing)
			{
				//Call Disable method
				Close();
			}
			bIsDisposed = true;
		}

		private void CleanUpControlResources()
		{
			//Cleanup for OnStatus event here
			if (OnStatusEventHandlerCount > 0)
			{
				// The counts include only subscriptions made through the public OnStatus and
				// OnCapture events. OnStatusCallback and OnCaptureCallback do not change them.
				Delegate[] invocationList = pOnStatus.GetInvocationList();
				for (int i=0; i<invocationList.Length; i++)
				{
					OnStatusHandler handler = (OnStatusHandler) invocationList[i];
					pOnStatus -= handler;
				}
				pOnStatus = null;
			}
			OnStatusInvokeControl.Dispose();

			if (OnCaptureEventHandlerCount > 0)
			{
				Delegate[] invocationList = pOnCapture.GetInvocationList();
				for (int i=0; i<invocationList.Length; i++)
				{
					OnCaptureHandler handler = (OnCaptureHandler) invocationList[i];
					pOnCapture -= handler;
				}
				pOnCapture = null;
			}
			OnCaptureInvokeControl.Dispose();

		}

		~Imaging2()
		{
			// Finalizer path: only the native handle is released here.
			Dispose(false);			//DO NOT Remove or Edit this line
		}
		#endregion
	}
}
