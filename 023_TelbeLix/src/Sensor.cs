using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace TelbeLix
{
	internal class Sensor
	{
		#region private data member variables

		//Handle to MPSDriver.
		unsafe private IntPtr handleMPSDriver = new IntPtr(0);
		
		/// <summary>
		/// These events are waited on by the background threads and are signalled through the
		/// driver registration. Each one is an AutoResetEvent, so one signal releases exactly one
		/// wait.
		/// </summary>
		private AutoResetEvent proximityWin32Event = new AutoResetEvent(false);
		private AutoResetEvent motionWin32Event = new AutoResetEvent(false);

		unsafe private IntPtr proximityEventPtr = new IntPtr(0);
		unsafe private IntPtr motionEventPtr = new IntPtr(0);

		/// <summary>
		/// Every driver call, from the public methods and from both event threads, is serialized on
		/// this object. Monitor locks are reentrant, so the nested locking in the read paths does
		/// not deadlock.
		/// </summary>
		private object lockMPSDriver = new object();

		private event ProximityEventHandler proximityEventHandler;
		private event MotionEventHandler motionEventHandler;

		private GCHandle gchProximityEvent;
		private GCHandle gchMotionEvent;

		private Thread proximityEventThread;
		private Thread motionEventThread;

		/// <summary>
		/// This holds the last mask passed to RegisterProximityEventHandler. It starts as all
		/// events.
		/// </summary>
		private ProximityEventMask proximityEventMask = ProximityEventMask.PROX_ALL_EVENTS;

		/// <summary>
		/// These values go straight to Thread.Sleep after each handled signal. 0 only yields, and
		/// Timeout.Infinite (-1) would park the thread after its first event.
		/// </summary>
		private int proximityTimeIntervalMS = 500; //Sleep 500 ms.
		private int motionTimeIntervalMS = 500; //Sleep 500 ms.

		#endregion //private data member variables

		#region Interop to C MPS_API function definitions
		[DllImport("coredll.dll",SetLastError=true)]
		private static extern uint WaitForSingleObject(IntPtr hHandle, uint dwMilliseconds);

		/// <summary>
		/// Interop to MPS_Open in MPS_API.DLL 
		/// </summary>
		/// <param name="dwIndex">Device Index</param>
		/// <returns>If the function succeeds, the return value is nonzero. If the function fails, the return value is IntPtr.Zero.</returns>
		[DllImport("MPS_API.dll",SetLastError=true)]
		unsafe private static extern IntPtr MPS_Open(uint dwIndex);

		/// <summary>
		/// Interop to MPS_Close in MPS_API.DLL 
		/// </summary>
		/// <param name="hDevice">Handle to the MPS Driver</param>
		/// <returns>Returns true if the function succeeds. Returns false if the function fails</returns>
		[DllImport("MPS_API.dll",SetLastError=true)]
		unsafe private static extern bool MPS_Close(IntPtr hDevice);

		/// <summary>
		/// Interop to MPS_ProxEventsRegister in MPS_API.DLL 
		/// </summary>
		/// <param name="hDevice">Handle to a MPS Driver</param>		
		/// <param name="wEventMask"> Event mask, can be a combination of events : 
		///									PROX_EVENT_INITIALIZE 
		///									PROX_EVENT_READ_OCCURED 
		///									PROX_EVENT_WAKE_OCCURED 
		///									This parameter is ignored if phEvent is null 
		/// </param>
		/// <param name="phEvent"> Pointer to a handle of a signalled win32 event
		///								The win32 events will be signalled when proximity events occur.</param>
		/// <returns>Returns true if the function succeeds. Returns false if the function fails</returns>
		[DllImport("MPS_API.dll",SetLastError=true)]
		unsafe private static extern bool MPS_ProxEventsRegister(IntPtr hDevice, ushort wEventMask, ref IntPtr phEvent);

		/// <summary>
		/// Interop to MPS_ProxEventsUnRegister in MPS_API.DLL 
		/// </summary>
		/// <param name="hDevice">Handle to a MPS Driver</param>		
		/// <param name="phEvent">Pointer of the win32 event handle</param>
		/// <returns>Returns true if the function succeeds. Returns false if the function fails</returns>
		[DllImport("MPS_API.dll",SetLastError=true)]
		unsafe private static extern bool MPS_ProxEventsUnRegister(IntPtr hDevice, ref IntPtr phEvent);

		/// <summary>
		/// Interop to MPS_ProxEnable in MPS_API.DLL 
		/// </summary>
		/// <param name="hDevice">Handle to a MPS Driver</param>
		/// <returns>Returns true if the function succeeds. Returns false if the function fails</returns>
		[DllImport("MPS_API.dll",SetLastError=true)]
		unsafe private static extern bool MPS_ProxEnable(IntPtr hDevice);

		/// <summary>
		/// Interop to MPS_ProxDisable in MPS_API.DLL 
		/// </summary>
		/// <param name="hDevice">Handle to a MPS Driver</param>
		/// <returns>Returns true if the function succeeds. Returns false if the function fails</returns>
		[DllImport("MPS_API.dll",SetLastError=true)]
		unsafe private static extern bool MPS_ProxDisable(IntPtr hDevice);
		
		/// <summary>
		/// Interop to MPS_ProxGetEvents in MPS_API.DLL 
		/// </summary>
		/// <param name="hDevice">Handle to a MPS Driver</param>
		/// <param name="hEvent">Handle of a signalled win32 event</param>
		/// <param name="pwEventMask">pointer to DWORD that will contain event mask</param>
		/// <returns>Returns true if the function succeeds. Returns false if the function fails</returns>
		[DllImport("MPS_API.dll",SetLastError=true)]
		unsafe private static extern bool MPS_ProxGetEvents(IntPtr hDevice, IntPtr hEvent, ref UIntPtr pwEventMask);

		/// <summary>
		/// Interop to MPS_ProxSetEventMask in MPS_API.DLL 
		/// </summary>
		/// <param name="hDevice">Handle to a MPS Driver</param>
		/// <param name="hEvent">Handle of a signalled win32 event</param>
		/// <param name="wEventMask">Event mask value</param>
		/// <returns>Returns true if the function succeeds. Returns false if the function fails</returns>
		[DllImport("MPS_API.dll",SetLastError=true)]
		unsafe private static extern bool MPS_ProxSetEventMask(IntPtr hDevice, IntPtr hEvent, ushort wEventMask);

		/// <summary>
		/// Interop to MPS_ProxGetEventMask in MPS_API.DLL 
		/// </summary>
		/// <param name="hDevice">Handle to a MPS Driver</param>
		/// <param name="hEvent">Handle of a signalled win32 event</param>
		/// <param name="pwEventMask">pointer to DWORD to receive event mask value</param>
		/// <returns>Returns true if the function succeeds. Returns false if the function fails</returns>
		[DllImport("MPS_API.dll",SetLastError=true)]
		unsafe private static extern bool MPS_ProxGetEventMask(IntPtr hDevice, IntPtr hEvent, UIntPtr pwEventMask);

		/// <summary>
		/// Interop to MPS_ProxRawRead in MPS_API.DLL 
		/// </summary>
		/// <param name="hDevice">Handle to a MPS Driver</param>
		/// <param name="pwProximity">pointer to DWORD to receive proximity value</param>		
		/// <returns>Returns true if the function succeeds. Returns false if the function fails</returns>
		[DllImport("MPS_API.dll",SetLastError=true)]
		unsafe private static extern bool MPS_ProxRawRead(IntPtr hDevice, ref ushort pwProximity);

		/// <summary>
		/// Interop to MPS_MotionEventsRegister in MPS_API.DLL 
		/// </summary>
		/// <param name="hDevice">Handle to a MPS Driver</param>
		/// <param name="wThreshold">
		///		Pointer to Motion detect threshold array [x,y,z]. 
		///		Each element in the threshold array is a value of type word and 
		///		cannot exceed 0x0020 (32 in a decimal number). This parameter 
		///		is ignored if phEvent is null</param>
		/// <param name="phEvent">Pointer to a handle of a signalled win32 event
		///		The win32 events will be signalled when motion events occur.</param>
		/// <returns>Returns true if the function succeeds. Returns false if the function fails</returns>
		[DllImport("MPS_API.dll",SetLastError=true)]
		unsafe private static extern bool MPS_MotionEventsRegister(IntPtr hDevice, ushort[] wThreshold, ref IntPtr phEvent);

		/// <summary>
		/// Interop to MPS_MotionEventsUnRegister in MPS_API.DLL 
		/// </summary>
		/// <param name="hDevice">Handle to a MPS Driver</param>
		/// <param name="phEvent">Pointer of the win32 event handle</param>
		/// <returns>Returns true if the function succeeds. Returns false if the function fails</returns>
		[DllImport("MPS_API.dll",SetLastError=true)]
		unsafe private static extern bool MPS_MotionEventsUnRegister(IntPtr hDevice, ref IntPtr phEvent);

		/// <summary>
		/// Interop to MPS_MotionEnable in MPS_API.DLL 
		/// </summary>
		/// <param name="hDevice">Handle to a MPS Driver</param>
		/// <returns>Returns true if the function succeeds. Returns false if the function fails</returns>
		[DllImport("MPS_API.dll",SetLastError=true)]
		unsafe private static extern bool MPS_MotionEnable(IntPtr hDevice);

		/// <summary>
		/// Interop to MPS_MotionDisable in MPS_API.DLL 
		/// </summary>
		/// <param name="hDevice">Handle to a MPS Driver</param>
		/// <returns>Returns true if the function succeeds. Returns false if the function fails</returns>
		[DllImport("MPS_API.dll",SetLastError=true)]
		unsafe private static extern bool MPS_MotionDisable(IntPtr hDevice);

		/// <summary>
		/// Interop to MPS_MotionRead in MPS_API.DLL 
		/// </summary>
		/// <param name="hDevice">Handle to a MPS Driver</param>
		/// <param name="hEvent">Handle of a signalled win32 event</param>
		/// <param name="xMotion">pointer to word value in variable that will receive X-axis motion</param>
		/// <param name="yMotion">pointer to word value in variable that will receive Y-axis motion</param>
		/// <param name="zMotion">pointer to word value in variable that will receive Z-axis motion</param>
		/// <returns>Returns true if the function succeeds. Returns false if the function fails</returns>
		[DllImport("MPS_API.dll",SetLastError=true)]
		unsafe private static extern bool MPS_MotionRead(IntPtr hDevice, IntPtr hEvent, ref ushort xMotion, ref ushort yMotion, ref ushort zMotion);

		/// <summary>
		/// Interop to MPS_MotionRawRead in MPS_API.DLL 
		/// </summary>
		/// <param name="hDevice">Handle to a MPS Driver</param>
		/// <param name="x">pointer to word value in variable that will receive X-axis motion</param>
		/// <param name="y">pointer to word value in variable that will receive Y-axis motion</param>
		/// <param name="z">pointer to word value in variable that will receive Z-axis motion</param>
		/// <returns>Returns true if the function succeeds. Returns false if the function fails</returns>
		[DllImport("MPS_API.dll",SetLastError=true)]
		unsafe private static extern bool MPS_MotionRawRead(IntPtr hDevice, ref ushort x, ref ushort y, ref ushort z);

		/// <summary>
		/// Interop to MPS_MotionGetTestData in MPS_API.DLL 
		/// </summary>
		/// <param name="hDevice">Handle to a MPS Driver</param>
		/// <param name="xMotion">pointer to word value in variable that will receive X-axis motion</param>
		/// <param name="yMotion">pointer to word value in variable that will receive Y-axis motion</param>
		/// <param name="zMotion">pointer to word value in variable that will receive Z-axis motion</param>
		/// <returns>Returns true if the function succeeds. Returns false if the function fails</returns>
		[DllImport("MPS_API.dll",SetLastError=true)]
		unsafe private static extern bool MPS_MotionGetTestData(IntPtr hDevice, ref ushort xMotion, ref ushort yMotion, ref ushort zMotion);

		/// <summary>
		/// Interop to MPS_MotionSetThreshold in MPS_API.DLL 
		/// </summary>
		/// <param name="hDevice">Handle to a MPS Driver</param>
		/// <param name="hEvent">Handle of a signalled win32 event</param>
		/// <param name="wThreshold">Pointer to Motion detect threshold array[x,y,z]</param>
		/// <returns>Returns true if the function succeeds. Returns false if the function fails</returns>
		[DllImport("MPS_API.dll",SetLastError=true)]
		unsafe private static extern bool MPS_MotionSetThreshold(IntPtr hDevice, IntPtr hEvent, ushort[] wThreshold);

		/// <summary>
		/// Interop to MPS_MotionGetThreshold in MPS_API.DLL 
		/// </summary>
		/// <param name="hDevice">Handle to a MPS Driver</param>
		/// <param name="hEvent">Handle of a signalled win32 event</param>
		/// <param name="pwThreshold">Pointer to DWORD that receives threshold value</param>
		/// <returns>Returns true if the function succeeds. Returns false if the function fails</returns>
		[DllImport("MPS_API.dll",SetLastError=true)]
		unsafe private static extern bool MPS_MotionGetThreshold(IntPtr hDevice, IntPtr hEvent, UIntPtr pwThreshold);

		/// <summary>
		/// Interop to MPS_GetVersion in MPS_API.DLL 
		/// </summary>
		/// <param name="hDevice">Handle to a MPS Driver</param>
		/// <param name="pbDrvrMajor">driver version major</param>
		/// <param name="pbDrvrMinor">driver version minor</param>
		/// <param name="pbFWMajor">Firmware version major</param>
		/// <param name="pbFWMinor">Firmware version minor</param>
		/// <returns>Returns true if the function succeeds. Returns false if the function fails</returns>
		[DllImport("MPS_API.dll",SetLastError=true)]
		unsafe private static extern bool MPS_GetVersion(IntPtr hDevice, ref byte pbDrvrMajor, ref byte pbDrvrMinor, ref byte pbFWMajor, ref byte pbFWMinor);

		/// <summary>
		/// Interop to MPS_FlashFirmware in MPS_API.DLL 
		/// </summary>
		/// <param name="hDevice">Handle to a MPS Driver</param>
		/// <param name="lpszFilename">Firmware File path to update</param>
		/// <returns>Returns true if the function succeeds. Returns false if the function fails</returns>
		[DllImport("MPS_API.dll",SetLastError=true)]
		unsafe private static extern bool MPS_FlashFirmware(IntPtr hDevice, ref string lpszFilename);

		#endregion //Interop to MPS_API function definitions

		#region private helper methods

		//throw a exception with error code.(short)
		void ThrowExceptionWithErrorCode(string errorMessage)
		{						
			// The driver entry points are declared with SetLastError, so the code read here
			// belongs to the most recent failing native call. This helper must run straight after
			// that call, before any other interop can overwrite the value.
			int errorCode =0;
			try
			{
				errorCode = Marshal.GetLastWin32Error();
			}
			catch(Exception)
			{
				//DO NOT DO Anything
			}
			// A zero code means nothing was recorded, so the message stays plain and the
			// exception's errorCode keeps its default of 0.
			if(errorCode!=0)
				throw new SensorException( errorMessage + string.Format("\nErrorCode = {0}", errorCode), errorCode);
			else
				throw new SensorException( errorMessage );
		}

		//throw a exception with error code.(short)
		void ThrowExceptionWithErrorCode(string errorMessage, Exception innnerException)
		{
			// Outer catch blocks call this overload, so a SensorException thrown inside a try is
			// wrapped again. The caller then gets a SensorException whose inner exception is the
			// first one, and the last Win32 error is read a second time.
			int errorCode = 0;
			try
			{
				errorCode = Marshal.GetLastWin32Error();
			}
			catch(Exception)
			{
				//DO NOT DO Anything
			}
			if(errorCode!=0)
				throw new SensorException( errorMessage + string.Format("\nErrorCode = {0}", errorCode), errorCode, innnerException );
			else
				throw new SensorException( errorMessage, innnerException );			
		}

		#endregion //private helper methods

		#region private methods

		//Start proximity event thread.
		unsafe private void StartProximityEventThread()
		{			
			// At most one proximity thread exists at a time, so a running one is stopped before it
			// is replaced.
			if(proximityEventThread!=null)
				StopProximityEventThread();

			proximityEventThread = new Thread(new ThreadStart(ProximityEventThreadEntryPoint) );
			proximityEventThread.Priority = ThreadPriority.Normal;
			proximityEventThread.Name = "ProximityEventThread";

			proximityEventThread.Start();
		}

		//Stop proximity event thread.
		private void StopProximityEventThread()
		{								
			if(proximityEventThread==null)
				return;

			// Join waits at most 100 ms. If the thread has not ended by then, this method returns
			// anyway and the thread field still refers to the old thread.
			proximityEventThread.Abort();
			proximityEventThread.Join(100);	//Wait up to 100 ms for the thread to return
		}

		//Start motion event thread.
		unsafe private void StartMotionEventThread()
		{						
			// As with proximity, any previous motion thread is stopped first so that only one
			// thread waits on motionWin32Event.
			if(motionEventThread!=null)
				StopMotionEventThread();	//make sure the thread has been stopped.

			motionEventThread = new Thread(new ThreadStart(MotionEventThreadEntryPoint) );
			motionEventThread.Priority = ThreadPriority.Normal;
			motionEventThread.Name = "MotionEventThread";

			motionEventThread.Start();
		}

		//Stop Motion event thread.
		unsafe private void StopMotionEventThread()
		{										
			if(motionEventThread==null)
				return;

			motionEventThread.Abort();
			motionEventThread.Join(100);	//Wait up to 100 ms for the thread to return
		}

		//Proximity event thread. 
		unsafe private void ProximityEventThreadEntryPoint()
		{				
			// The loop ends only through ThreadAbortException. Any other exception, including a
			// failed raw read or an exception from a subscriber, is swallowed and the thread waits
			// again.
			for(;;)
			{
				try
				{
					//Wait the signal of the proximity event the driver returned at registration.
					WaitForSingleObject(proximityEventPtr, 0xFFFFFFFF);

					//Read proximity
					if(proximityEventHandler!=null)
					{										
						// The read is done on this background thread, not the UI thread, so a
						// Windows Forms subscriber has to marshal to its control before touching
						// it. The sender passed is null here, while the motion thread passes this.
						ushort proximity = 0;

						// ProximityRawRead takes the same lock itself. The outer lock keeps the
						// read and the lock release together; reentrancy makes the double lock
						// harmless.
						lock(lockMPSDriver)
						{
							ProximityRawRead(ref proximity);
						}

						//Raise the proximity event.
						proximityEventHandler(null, new EmbProximityEventArgs(proximity) );
					}
					// The event is reset and then the thread sleeps, which throttles delivery to
					// about one event per interval (500 ms by default). A signal arriving during
					// the sleep stays set and is handled on the next pass.
					proximityWin32Event.Reset();					
					Thread.Sleep(proximityTimeIntervalMS);
				}
				catch (ThreadAbortException)
				{
					// Breaking here ends the loop. The runtime would re-raise the abort at the end
					// of this catch anyway.
					break; //so that the thread is terminated properly
				}
				catch (Exception)
				{
					//DO NOT DO ANYTHING
				}
			}
		}

		//Motion event thread. 
		unsafe private void MotionEventThreadEntryPoint()
		{				
			for(;;)
			{
				try
				{
					//Wait the signal of the motion event the driver returned at registration.
					WaitForSingleObject(motionEventPtr, 0xFFFFFFFF);

					//Read Motion.
					if(motionEventHandler!=null)
					{				
						// The values start at zero, so if the read throws, no event is raised for
						// this signal.
						ushort xMotion = 0;
						ushort yMotion = 0;
						ushort zMotion = 0;

						lock(lockMPSDriver)
						{
							// EventBasedMotionRead locks again and then calls MotionRawRead, which
							// also locks. All three locks are on the same object, and that object
							// is reentrant.
							EventBasedMotionRead(ref xMotion, ref yMotion, ref zMotion);
						}

						//Raise the Motion event.
						motionEventHandler(this, new EmbMotionEventArgs(xMotion, yMotion, zMotion) );
					}

					// This uses the same reset-then-sleep throttling as the proximity thread,
					// timed by motionTimeIntervalMS.
					motionWin32Event.Reset();
					Thread.Sleep(motionTimeIntervalMS);
				}
				catch (ThreadAbortException)
				{
					break; //so that the thread is terminated properly
				}
				catch (Exception)
				{
					//DO NOT DO ANYTHING
				}
			}
		}

		#endregion //private methods

		#region internal methods

		//Sets the number of millisecond the proximity sensor thread sleeps
		internal int ProximityTimeIntervalMS 
		{
			get { return proximityTimeIntervalMS; } 
			set { proximityTimeIntervalMS = value;} 
		}

		//Sets the number of millisecond the motion sensor thread sleeps
		internal int MotionTimeIntervalMS 
		{
			get { return motionTimeIntervalMS; }
			set { motionTimeIntervalMS = value;}
		}

		#endregion //internal methods

		#region Sensor public methods

		/// <summary>
		/// Get the handle to the MPS driver.
		/// </summary>
		unsafe public void Connect()
		{
			try
			{
				// Index 0 selects the first device. The returned handle is stored as is, and every
				// later call passes it to the driver.
				uint dwIndex = 0;

				lock(lockMPSDriver)
				{
					//MPS_Open in MPS_API.DLL
					//Retrieves the handle to a specified device. If the function succeeds, the return value is nonzero, else returns zero.
					handleMPSDriver = MPS_Open(dwIndex);
				}
			}
			catch (Exception ex)
			{			
				ThrowExceptionWithErrorCode("Failed connect with the sensor.\n", ex);
			}
		}

		/// <summary>
		/// Release the handle to the MPS driver.
		/// </summary>
		unsafe public void Disconnect()
		{			
			try
			{
				// The driver handle is closed first. If closing fails, the exception leaves before
				// the threads are stopped and the pinned handles are freed, so both stay alive.
				lock(lockMPSDriver)
				{
					//MPS_Close in MPS_API.DLL
					//Releases a MPS driver handle previously obtained with the MPS_Open function.
					if(MPS_Close(handleMPSDriver) == false)
						ThrowExceptionWithErrorCode("Failed to disconnect from the sensor.\n");
				}

				// The threads are stopped before the GCHandles are freed, so that no event thread
				// is still reading through the driver while the pinned memory is released.
				StopProximityEventThread();		//make sure the thread has been stopped.

				//Free the Pinned Object reference
				if(gchProximityEvent.IsAllocated)
					gchProximityEvent.Free();
				
				// A zeroed pointer marks "not registered" for ProxGetEvents and the other calls
				// that pass the event pointer.
				proximityEventPtr = new IntPtr(0);

				StopMotionEventThread();	//make sure the thread has been stopped.

				//Free the Pinned Object reference
				if(gchMotionEvent.IsAllocated)
					gchMotionEvent.Free();

				motionEventPtr = new IntPtr(0);
			}
			catch (Exception ex)
			{			
				ThrowExceptionWithErrorCode("Failed to disconnect from the sensor.\n",ex);
			}						
		}

		/// <summary>
		/// Registers proximity event handler.
		/// </summary>
		/// <param name="proximityEventHandler">A handler of proximity events</param>
		/// <param name="proximityEventMask">Proximity EventMask</param>
		unsafe public void RegisterProximityEventHandler(ProximityEventHandler proximityEventHandler, ProximityEventMask proximityEventMask)
		{						
			try
			{							
				// The handler is added before native registration. If registration fails, the
				// delegate stays subscribed even though the exception reaches the caller.
				this.proximityEventHandler += proximityEventHandler;

				//Get event mask
				ushort wEventMask = Convert.ToUInt16( proximityEventMask );
				this.proximityEventMask = proximityEventMask;
				
				// A previous pin is released before a new one is made, so calling this method
				// again does not leave an extra pinned GCHandle behind.
				if(gchProximityEvent.IsAllocated)
					gchProximityEvent.Free();

				//Allocates a GCHandle for proximityWin32Event.Handle
				gchProximityEvent = GCHandle.Alloc(proximityWin32Event.Handle, GCHandleType.Pinned);
				
				//Retrieves the address of an object in a Handle.
				proximityEventPtr = gchProximityEvent.AddrOfPinnedObject();

				lock(lockMPSDriver)
				{
					//MPS_ProxEventsRegister in MPS_API.DLL
					//Registers the Proximity Event to a win32 event
					if(MPS_ProxEventsRegister(handleMPSDriver, wEventMask, ref proximityEventPtr)==false)
						ThrowExceptionWithErrorCode("Failed to register proximity event handler.\n");
				}

				// The thread is started only after the driver accepted the registration. A failure
				// therefore leaves any earlier thread untouched.
				StartProximityEventThread();
			}
			catch(Exception ex)
			{						
				ThrowExceptionWithErrorCode("Failed to register proximity event handler.\n", ex);
			}
		}

		/// <summary>
		/// Unregisters proximity event handler.
		/// </summary>
		/// <param name="proximityEventHandler">A handler of proximity events</param>
		unsafe public void UnregisterProximityEventHandler(ProximityEventHandler proximityEventHandler)
		{
			try
			{			
				// If nothing is subscribed, the call returns without touching the driver.
				if(this.proximityEventHandler == null )
					return; //not registered.

				this.proximityEventHandler -= proximityEventHandler;				

				// The driver is unregistered and the thread is stopped only when the last
				// subscriber has gone. Removing one of several handlers keeps delivery running for
				// the rest.
				if(this.proximityEventHandler == null )
				{		
					lock(lockMPSDriver)
					{
						//MPS_ProxEventsUnRegister in MPS_API.DLL
						//Unregisters the Proximity Event from a win32 event
						if(MPS_ProxEventsUnRegister(handleMPSDriver, ref proximityEventPtr )==false)
							ThrowExceptionWithErrorCode("Failed to unregister proximity event handler.\n");
					}

					StopProximityEventThread();		//make sure the thread has been stopped.

					//Free the Pinned Object reference
					if(gchProximityEvent.IsAllocated)
						gchProximityEvent.Free();

					proximityEventPtr = new IntPtr(0);			
				}
			}
			catch (Exception ex)
			{				
				ThrowExceptionWithErrorCode("Failed to unregister proximity event handler.\n",ex);
			}		
		}

		/// <summary>
		/// Registers motion event handler.
		/// </summary>
		/// <param name="motionEventHandler">A handler of motion events</param>
		/// <param name="threshold">Motion detect threshold array [x,y,z]. 
		/// Each element in the threshold array is a value of type word and cannot exceed 0x0020 (32 in a decimal number).</param>
		unsafe public void RegisterMotionEventHandler(MotionEventHandler motionEventHandler, ushort[] threshold)
		{
			try
			{
				//M6 Sled Threshold data can be entered. The data should be Pointer to Motion detect threshold array [x,y,z].
				//Each element in the threshold array is a value of type word and cannot exceed 0x0020 (32 in a decimal number). 
				if(threshold.Length!=3)
					ThrowExceptionWithErrorCode("Failed to register motion event handler.\nThe number of Threshold should be three.\n");
				// The elements are ushort, so only zero fails this test. The 0x0020 upper limit is
				// not checked here and is left to the driver. A null array throws inside the try
				// and is wrapped as a SensorException.
				if(threshold[0]<=0 || threshold[1]<=0 || threshold[2]<=0)
					ThrowExceptionWithErrorCode("Failed to register motion event handler.\nThreshold should be greater than zero.\n");

				// The handler is added only after the threshold checks pass, so invalid input
				// never subscribes it.
				this.motionEventHandler += motionEventHandler;

				// This releases the earlier pin, the same way the proximity registration does.
				if(gchMotionEvent.IsAllocated)
					gchMotionEvent.Free();

				//Allocates a GCHandle for motionWin32Event.Handle
				gchMotionEvent = GCHandle.Alloc(motionWin32Event.Handle, GCHandleType.Pinned);
				
				//Retrieves the address of an object in a Handle.
				motionEventPtr = gchMotionEvent.AddrOfPinnedObject();

				lock(lockMPSDriver)
				{
					//MPS_MotionEventsRegister in MPS_API.DLL
					//Registers the Motion Event to a win32 event
					if(MPS_MotionEventsRegister(handleMPSDriver, threshold, ref motionEventPtr)==false)
						ThrowExceptionWithErrorCode("Failed to register motion event handler.\n");
				}

				StartMotionEventThread();
			}
			catch(Exception ex)
			{							
				ThrowExceptionWithErrorCode("Failed to register motion event handler.\n",ex);
			}
		}

		/// <summary>
		/// Unregisters motion event handler.
		/// </summary>
		/// <param name="motionEventHandler">A handler of motion events</param>
		unsafe public void UnregisterMotionEventHandler(MotionEventHandler motionEventHandler)
		{			
			try
			{
				// The early return and the last-subscriber rule follow the proximity unregister.
				if(this.motionEventHandler == null )
					return; //not registered.

				this.motionEventHandler -= motionEventHandler;				

				if(this.motionEventHandler == null )
				{					
					lock(lockMPSDriver)
					{
						//MPS_MotionEventsUnRegister in MPS_API.DLL
						//Unregisters the Motion Event from a win32 event
						if(MPS_MotionEventsUnRegister(handleMPSDriver, ref motionEventPtr )==false)
							ThrowExceptionWithErrorCode("Failed to unregister motion event handler.\n");
					}

					StopMotionEventThread();	//make sure the thread has been stopped.

					//Free the Pinned Object reference
					if(gchMotionEvent.IsAllocated)
						gchMotionEvent.Free();

					motionEventPtr = new IntPtr(0);
				}
			}
			catch (Exception ex)
			{
				ThrowExceptionWithErrorCode("Failed to unregister motion event handler.\n",ex);
			}			
		}

		/// <summary>
		/// Enable proximity sensor.
		/// </summary>
		unsafe public void EnableProximitySensor()
		{
			try
			{
				lock(lockMPSDriver)
				{
					if(MPS_ProxEnable(handleMPSDriver)==false)
						ThrowExceptionWithErrorCode("Failed to enable proximity sensor.\n");
				}
			}
			catch (Exception ex)
			{			
				ThrowExceptionWithErrorCode("Failed to enable proximity sensor.\n",ex);
			}
		}

		/// <summary>
		/// Disable proximity sensor.
		/// </summary>
		unsafe public void DisableProximitySensor()
		{
			try
			{
				lock(lockMPSDriver)
				{
					if(MPS_ProxDisable(handleMPSDriver)==false)
						ThrowExceptionWithErrorCode("Failed to disable proximity sensor.\n");
				}
			}
			catch (Exception ex)
			{			
				ThrowExceptionWithErrorCode("Failed to disable proximity sensor.\n",ex);
			}
		}

		/// <summary>
		/// Retrieve proximity event.
		/// </summary>
		/// <returns>Proximity Event Mask</returns>
		unsafe public ProximityEventMask ProxGetEvents()
		{
			// This default is never returned on a failure path, because every failure throws.
			ProximityEventMask proximityEventMask = ProximityEventMask.PROX_ALL_EVENTS;
			try
			{
				UIntPtr pwEventMask = new UIntPtr();
				lock(lockMPSDriver)
				{
					//MPS_ProxGetEvents in MPS_API.DLL
					if(MPS_ProxGetEvents(handleMPSDriver, proximityEventPtr, ref pwEventMask)==false)
						ThrowExceptionWithErrorCode("Failed to get proximity event.\n");
				}

				// Convert.ToUInt16 throws OverflowException for a driver value above 65535, and
				// that exception is wrapped below. Example: a returned 0x0003 becomes mask value
				// 3.
				proximityEventMask = (ProximityEventMask)Convert.ToUInt16( pwEventMask.ToUInt32() );
			}
			catch (Exception ex)
			{	
				ThrowExceptionWithErrorCode("Failed to get proximity event.\n",ex);
			}
			return proximityEventMask;
		}

		/// <summary>
		/// Retrieve proximity information. Each Proximity sensor in a cell generates a 12-bit value 
		/// between 0 and 0x0FFF (4095 in a decimal number). 
		/// </summary>
		/// <param name="proximity">proximity value</param>
		unsafe public void ProximityRawRead(ref ushort proximity)
		{					
			try
			{
				// The output is zeroed first, so a caller that catches the exception sees 0 rather
				// than a stale reading. A valid reading is 12-bit, from 0 to 4095.
				proximity = 0;

				lock(lockMPSDriver)
				{
					//MPS_ProxRawRead in MPS_API.DLL
					//Gets raw proximity value of a currently selected cell.
					if(MPS_ProxRawRead(handleMPSDriver, ref proximity)==false)
						ThrowExceptionWithErrorCode("Proximity raw read failed.\n");
				}
			}
			catch (Exception ex)
			{			
				ThrowExceptionWithErrorCode("Proximity raw read failed.\n",ex);
			}						 
		}		

		/// <summary>
		/// Enable motion sensor.
		/// </summary>
		unsafe public void EnableMotionSensor()
		{
			try
			{
				lock(lockMPSDriver)
				{
					if(MPS_MotionEnable(handleMPSDriver)==false)
						ThrowExceptionWithErrorCode("Failed to enable motion sensor.\n");
				}
			}
			catch (Exception ex)
			{			
				ThrowExceptionWithErrorCode("Failed to enable motion sensor.\n",ex);
			}	
		}

		/// <summary>
		/// Disable motion sensor.
		/// </summary>
		unsafe public void DisableMotionSensor()
		{
			try
			{
				lock(lockMPSDriver)
				{
					if(MPS_MotionDisable(handleMPSDriver)==false)
						ThrowExceptionWithErrorCode("Failed to disable motion sensor.\n");
				}
			}
			catch (Exception ex)
			{			
				ThrowExceptionWithErrorCode("Failed to disable motion sensor.\n",ex);
			}
		}		

		/// <summary>
		/// Raw reading on X-axis, Y-axis and Z-axis. 
		/// </summary>
		/// <param name="xMotion">x axis motion value</param>
		/// <param name="yMotion">y axis motion value</param>
		/// <param name="zMotion">z axis motion value</param>
		unsafe public void EventBasedMotionRead(ref ushort xMotion, ref ushort yMotion, ref ushort zMotion)
		{
			try
			{
				// The outputs are zeroed here and again inside MotionRawRead. The two methods
				// differ only in the wrapping error message.
				xMotion = 0;
				yMotion = 0;
				zMotion = 0;

				lock(lockMPSDriver)
				{					
					MotionRawRead(ref xMotion, ref yMotion, ref zMotion);					
				}
			}
			catch (Exception ex)
			{			
				ThrowExceptionWithErrorCode("Event Based Motion read failed.\n",ex);
			}			
		}

		/// <summary>
		/// Raw reading on X-axis, Y-axis and Z-axis.
		/// </summary>
		/// <param name="xMotion">x axis motion value</param>
		/// <param name="yMotion">y axis motion value</param>
		/// <param name="zMotion">z axis motion value</param>
		unsafe public void MotionRawRead(ref ushort xMotion, ref ushort yMotion, ref ushort zMotion)
		{			
			try
			{
				xMotion = 0;
				yMotion = 0;
				zMotion = 0;

				lock(lockMPSDriver)
				{				
					//MPS_MotionRawRead in MPS_API.DLL
					//Gets raw motion values of a motion sensor.
					if(MPS_MotionRawRead(handleMPSDriver, ref xMotion, ref yMotion, ref zMotion)==false)
						ThrowExceptionWithErrorCode("Motion raw read failed.\n");
			
				}
			}
			catch (Exception ex)
			{			
				ThrowExceptionWithErrorCode("Motion raw read failed.\n",ex);
			}
		}

		/// <summary>
		/// Get Motion test data
		/// </summary>
		/// <param name="xMotion">x axis motion value</param>
		/// <param name="yMotion">y axis motion value</param>
		/// <param name="zMotion">z axis motion value</param>
		unsafe public void MotionGetTestData(ref ushort xMotion, ref ushort yMotion, ref ushort zMotion)
		{
			try{
				xMotion = 0;
				yMotion = 0;
				zMotion = 0;

				lock(lockMPSDriver)
				{
					//MPS_MotionGetTestData in MPS_API.DLL
					if(MPS_MotionGetTestData(handleMPSDriver, ref xMotion, ref yMotion, ref zMotion)==false)
						ThrowExceptionWithErrorCode("Failed to get motion test data.\n");
				}
			}
			catch (Exception ex)
			{			
				ThrowExceptionWithErrorCode("Failed to get motion test data.\n",ex);
			}						
		}

		/// <summary>
		/// Set Motion threshold
		/// </summary>
		/// <param name="motionThreshold">motion threshold array [x, y , z]</param>
		unsafe public void MotionSetThreshold(ushort[] motionThreshold)
		{		
			try
			{		
				//M6 Sled Threshold data can be entered. The data should be Pointer to Motion detect threshold array [x,y,z].
				//Each element in the threshold array is a value of type word and cannot exceed 0x0020 (32 in a decimal number). 
				if(motionThreshold.Length!=3)
					ThrowExceptionWithErrorCode("Failed to set motion threshold.\nThe number of Threshold should be three.\n");
				// This applies the same length and nonzero rules as RegisterMotionEventHandler.
				// The event pointer passed to the driver is zero unless a motion handler is
				// registered.
				if(motionThreshold[0]<=0 || motionThreshold[1]<=0 || motionThreshold[2]<=0)
					ThrowExceptionWithErrorCode("Failed to set motion threshold.\nThreshold should be greater than zero.\n");

				lock(lockMPSDriver)
				{
					//MPS_MotionSetThreshold in MPS_API.DLL
					if(MPS_MotionSetThreshold(handleMPSDriver, motionEventPtr, motionThreshold)==false)
						ThrowExceptionWithErrorCode("Failed to set motion threshold.\n");
				}			
			}
			catch (Exception ex)
			{			
				ThrowExceptionWithErrorCode("Failed to set motion threshold.\n",ex);
			}					
		}

		/// <summary>
		/// Get Motion threshold
		/// </summary>
		/// <returns>threshold value</returns>
		unsafe public ushort MotionGetThreshold()
		{
			ushort threshold = 0;
			try
			{
				UIntPtr pwThreshold = new UIntPtr();

				lock(lockMPSDriver)
				{
					//MPS_MotionGetThreshold in MPS_API.DLL
					if(MPS_MotionGetThreshold(handleMPSDriver, motionEventPtr, pwThreshold)==false)
						ThrowExceptionWithErrorCode("Failed to get motion threshold.\n");
				}
				// The value is narrowed with an overflow check. A driver value above 65535 throws
				// and is reported as a failure to get the threshold.
				threshold = Convert.ToUInt16(pwThreshold.ToUInt32());
			}
			catch (Exception ex)
			{			
				ThrowExceptionWithErrorCode("Failed to get motion threshold.\n",ex);
			}
			return threshold;
		}


		/// <summary>
		/// Get driver version and firmware version
		/// </summary>
		/// <param name="drvrMajor">device driver major version number</param>
		/// <param name="drvrMinor">device driver minor version number</param>
		/// <param name="fwMajor">Firmware major version number</param>
		/// <param name="fwMinor">Firmware minor version number</param>
		unsafe public void GetVersion(ref byte drvrMajor, ref byte drvrMinor, ref byte fwMajor, ref byte fwMinor)
		{

			try{
				// The outputs are cleared before the call so that they read 0 when the version
				// query fails.
				drvrMajor = 0;
				drvrMinor = 0;
				fwMajor = 0;
				fwMinor = 0;
				lock(lockMPSDriver)
				{
					if(MPS_GetVersion(handleMPSDriver, ref drvrMajor, ref drvrMinor, ref fwMajor, ref fwMinor)==false)
						ThrowExceptionWithErrorCode("Failed to get version.\n");
				}
			}
			catch (Exception ex)
			{			
				ThrowExceptionWithErrorCode("Failed to get version.\n",ex);
			}
		}

		#endregion //Sensor public methods
    }


	/// <summary>
	/// The exception that is thrown to indicate the Sensor error.
	/// </summary>
	internal class SensorException : Exception
	{
		/// <summary>
		/// This field stays 0 when the exception is built without an error code.
		/// </summary>
		private int errorCode;

		/// <summary>
		/// Initializes a new instance of the SensorException class with a specified error message.
		/// </summary>
		/// <param name="message">a message that describes the error.</param>
		public SensorException(string message)
			: base(message){}

		/// <summary>
		/// Initializes a new instance of the SensorException class with a specified error message
		/// and a reference to the inner exception that the exception.
		/// </summary>
		/// <param name="message">a message that describes the error.</param>
		/// <param name="innerException">the exception that caused the the exception</param>
		public SensorException(string message, Exception innerException)
			: base(message, innerException){}

		/// <summary>
		/// Initializes a new instance of the SensorException class with a specified error message
		/// and a  Sensor error code.
		/// </summary>
		/// <param name="message">a message that describes the error.</param>
		/// <param name="errorCode">a sensor error code</param>
		public SensorException(string message, int errorCode)
			:base(message)
		{
			this.errorCode = errorCode;
		}

		/// <summary>
		/// Initializes a new instance of the SensorException class with a specified error message
		/// and a Sensor error code,and a reference to the inner exception that the exception.
		/// </summary>
		/// <param name="message">a message that describes the error.</param>
		/// <param name="errorCode">a sensor error code</param>
		/// <param name="innerException">the exception that caused the the exception</param>
		public SensorException(string message, int errorCode, Exception innerException)
			: base(message, innerException)
		{
			this.errorCode = errorCode;
		}
	}

	/// <summary>
	/// This is an immutable snapshot of one proximity reading taken on the event thread.
	/// </summary>
	internal class EmbProximityEventArgs : EventArgs
	{
		private ushort proximity = 0;		

		public EmbProximityEventArgs(ushort proximity)
		{			
			this.proximity = proximity;			
		}

		public ushort Proximity
		{
			get{ return proximity; }			
		}		
	}


	/// <summary>
	/// This is an immutable snapshot of one three-axis reading, in the x, y, z order used by the
	/// driver reads.
	/// </summary>
	internal class EmbMotionEventArgs : EventArgs
	{		
		private ushort xMotion = 0;
		private ushort yMotion = 0;
		private ushort zMotion = 0;		

		public EmbMotionEventArgs(ushort xMotion, ushort yMotion, ushort zMotion)
		{
			this.xMotion = xMotion;
			this.yMotion = yMotion;
			this.zMotion = zMotion;
		}
		
		public ushort XMotion
		{
			get{ return xMotion; }			
		}
		
		public ushort YMotion
		{
			get{ return yMotion; }			
		}

		public ushort ZMotion
		{
			get{ return zMotion; } 
		}		
	}
}
