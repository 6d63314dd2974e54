using System;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;

namespace Symbol.Sensor
{
    /// <summary>
    /// Represents a sensor. The sensor is disabled upon
    /// instantiation.
    /// </summary>
    public class Sensor
    {
        #region Constant Declarations

        // Infinite timeout for threads
        private const uint INFINITE = 0xFFFFFFFF;
        //Max timeout for waiting on thread exit. This timeout will be hit
        //mostly when there is a plugin and DDK issue that causes the thread
        //to never exit. We need to do a wait since a Terminate Thread is not
        //fully safe.
        private const Int32 MAX_WAIT_THREAD_EXIT = 1000;

        #endregion

        #region Variable Declarations

        // Sensor handle
        internal IntPtr ipSensorHandle = IntPtr.Zero;

        // Reference to device
        internal Device pDevice;

        // Configuration object
        internal Config pConfig;

        // Boolean value indicating whether data notification has been registered
        private bool bDataNotificationRegistered;

        // Boolean value indicating whether sensor is enabled
        private bool bEnabled;
        // Boolean value indicating whether the object is disposed
        private bool bDisposed;

        // The OnData event handler
        private OnDataHandler onDataHandler;

        // This lock is used for registering and deregistering data notification
        private object dataRegistrationLock = new object();

        // Boolean value used to flag if the async data thread should exit
        private bool bExitAsyncDataThread = true;

        // Indicates if the async data thread loop is running
        private bool bAsyncDataThreadRunning = false;

        // Waithandle used for sync up when starting the async data thread
        ManualResetEvent dataThreadStart = null;

        // Waithandle used for sync up when stopping the async data thread
        ManualResetEvent dataThreadStop = null;

        // Exit event handle to the async data thread
        IntPtr hDataExit = IntPtr.Zero;

        // Data Notification event handle
        IntPtr hData = IntPtr.Zero;

        // The OnConfig event handler
        private OnConfigHandler onConfigHandler;

        // Boolean value indicating whether property notification has been registered
        private bool bConfigNotificationRegistered;

        // Boolean value used to flag if the async config thread should exit
        private bool bExitAsyncConfigThread = true;

        // Indicates if the async config thread loop is running
        private bool bAsyncConfigThreadRunning = false;

        // Waithandle used for sync up when starting the async config thread
        ManualResetEvent configThreadStart = null;

        // Waithandle used for sync up when stopping the async config thread
        ManualResetEvent configThreadStop = null;

        // Exit event handle to the async config thread
        IntPtr hConfigExit = IntPtr.Zero;

        // Config Notification event handle
        IntPtr hConfig = IntPtr.Zero;
        #endregion


        #region Event Handling

        /// <summary>
        /// The data event of the sensor. Data event is fired whenever
        /// buffer notify threshold worth of data has been 
        /// accumulated in the buffer.
        /// </summary>
        public event OnDataHandler OnData
        {
            add
            {
                ExceptionIfDisposed();

                try
                {
                    // Add event handler
                    onDataHandler += value;

                    // If starting the worker throws, the handler just added is removed again, so
                    // the event is not left with a subscriber that has no thread behind it.
                    BeginAsyncDataHandler();
                }
                catch (Exception ex)
                {
                    // Remove event handler
                    if (onDataHandler != null)
                        onDataHandler -= value;

                    throw ex;
                }

            }
            remove
            {
                ExceptionIfDisposed();

                //Did we add the ondata event?
                if (onDataHandler != null)
                {
                    // The worker is stopped only when the last handler is removed; removing one of
                    // several leaves it running.
                    try
                    {
                        // Remove event handler
                        onDataHandler -= value;
                    }
                    finally
                    {
                        // If the event is removed, then unregister
                        if (onDataHandler == null)
                            EndAsyncDataHandler();
                    }
                }
            }
        }


        // The internal event handler bypasses multicast event mechanism
        // and takes advantage of safe multhreading thru SensorDataCollection
        internal void RegisterDataNotification(uint notifyThreshold)
        {
            // Register and deregister are reached from the subscriber's thread, StartSampling and
            // Disable, so the flag and the native call are kept together under one lock.
            lock (dataRegistrationLock)
            {
                if (!bDataNotificationRegistered)
                {
                    // hData must already exist; BeginAsyncDataHandler creates it just before this
                    // call. The threshold passed is the one current at registration.
                    PInvokes.RegisterDataNotification(ipSensorHandle, NOTIFIER_TYPE.EVENT, hData, notifyThreshold);
                    // Set only after the native call returns, so a failed registration leaves the
                    // flag false and a later call tries again.
                    bDataNotificationRegistered = true;
                }
            }

        }

        internal void DeregisterDataNotification()
        {
            lock (dataRegistrationLock)
            {
                if (bDataNotificationRegistered)
                {
                    // DisableHelper zeroes the handle before this runs, so the native call is
                    // skipped then, but the flag is still cleared.
                    if (ipSensorHandle != IntPtr.Zero)
                        PInvokes.DeregisterDataNotification(ipSensorHandle);

                    bDataNotificationRegistered = false;
                }
            }
        }

        /// <summary>
        /// Start the async data thread so that OnData event gets fired w/o having
        /// to explicitly call GetBufferData
        /// </summary>
        internal void BeginAsyncDataHandler()
        {
            // Nothing starts while disabled or with no subscriber. Subscribing before Enable only
            // stores the handler; the worker is started later by StartSampling.
            if (bEnabled == true && onDataHandler != null)
            {
                // Once registered, later subscribers share the existing worker, so nothing more is
                // done.
                if (bDataNotificationRegistered == false)
                {
                    // A thread still running with no registration means a previous worker did not
                    // exit within the stop timeout; starting a second one is refused.
                    if (bAsyncDataThreadRunning == false)
                    {
                        try
                        {
                            //Create the data notification event
                            hData = PInvokes.CreateEventWrapper(IntPtr.Zero, 0, 0, IntPtr.Zero);

                            //First setup data event notifications
                            RegisterDataNotification(pConfig.Buffering.Get().NotifyThreshold);

                            //Crank off the thread
                            bExitAsyncDataThread = false;

                            //Init the start event - manual reset event
                            dataThreadStart = new ManualResetEvent(false);

                            //Now create the background thread - this will exit
                            // when bExitAsyncDataThread is set to true
                            Thread asyncdatathread;
                            asyncdatathread = new Thread(AsyncDataThread);
                            asyncdatathread.Start();

                            //Wait for the thread to completely run before exiting
                            if (dataThreadStart != null)
                            {
                                // Blocks with no timeout until the worker has created hDataExit
                                // and set bAsyncDataThreadRunning, so a stop requested right after
                                // this returns finds a running thread with an exit event to
                                // signal.
                                dataThreadStart.WaitOne();
                                dataThreadStart.Close();
                                dataThreadStart = null;
                            }
                        }
                        catch (Exception ex)
                        {
                            if (hData != IntPtr.Zero)
                            {
                                PInvokes.CloseHandleWrapper(hData);
                                hData = IntPtr.Zero;
                            }
                            throw ex;
                        }

                    }
                    else
                        throw new OperationFailureException(Resources.ONDATA_CALLBACK_IN_PROGRESS,
                                                            Results.ONDATA_CALLBACK_IN_PROGRESS);
                }
            }
        }

        internal void EndAsyncDataHandler()
        {
            // Deregistering first stops the native side from signalling hData before the worker is
            // told to exit. The stop runs in finally, so the thread is still stopped if
            // deregistration throws.
            try
            {
                // Remove data notifications
                DeregisterDataNotification();
            }
            finally
            {
                //No matter what, stop the thread if its running
                if (bAsyncDataThreadRunning == true && bExitAsyncDataThread == false)
                {
                    //Tell the thread to exit
                    bExitAsyncDataThread = true;

                    //Set the exit event - since the background thread is waiting on 
                    //multiple objects - one of which is a
                    //sensor data event, we need a seperate event to kick it out of that
                    if (hDataExit != IntPtr.Zero)
                    {
                        //Init the stop event - manual reset event
                        dataThreadStop = new ManualResetEvent(false);

                        //Signal the exit
                        PInvokes.SetEventWrapper(hDataExit);

                        //Wait for the thread to completely exit before cleaning up
                        if (dataThreadStop != null)
                        {
                            // Waits at most MAX_WAIT_THREAD_EXIT (1000 ms). If the thread has not
                            // left by then, this method returns anyway and bAsyncDataThreadRunning
                            // stays true, so BeginAsyncDataHandler throws
                            // ONDATA_CALLBACK_IN_PROGRESS until that thread does finish.
                            dataThreadStop.WaitOne(MAX_WAIT_THREAD_EXIT, false);
                            dataThreadStop.Close();
                            dataThreadStop = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This thread will exit only when the exit event is signaled. To signal the
        /// exit event we set the bExitAsyncDataThread variable to true
        /// </summary>
        private void AsyncDataThread()
        {
            IntPtr[] hEvent;
            uint evtWait;
            uint dropCount;

            SensorDataGeneric[] data;
            uint result;
            SensorDataCollection sensorData;

            uint thresh = 1;


            try
            {
                // Created on the worker thread, which owns it and closes it in its finally block.
                // The start wait in BeginAsyncDataHandler makes sure it exists before
                // EndAsyncDataHandler can signal it.
                hDataExit = PInvokes.CreateEventWrapper(IntPtr.Zero, 1, 0, IntPtr.Zero);

                //Indicate successful startup
                bAsyncDataThreadRunning = true;

                //Signal background thread startup complete in case we need
                //a wait when launching the thread
                if (dataThreadStart != null)
                    dataThreadStart.Set();

                // Multiple handles to wait for - one of them being the event
                // registered wrapped up with OnData event handler
                hEvent = new IntPtr[] { hData, hDataExit };

                evtWait = 0;
                dropCount = 0;

                while (!bExitAsyncDataThread)
                {
                    // With waitAll false, the result names the signalled handle by its index in
                    // hEvent, so WAIT_OBJECT_0 is hData and WAIT_OBJECT_1 is hDataExit. Keep the
                    // array order in step with the cases. Any other result matches no case and the
                    // loop waits again.
                    evtWait = PInvokes.WaitForMultipleObjects((uint)hEvent.Length, hEvent, false, INFINITE);
                    switch ((WAIT_RESULT)evtWait)
                    {
                        case WAIT_RESULT.WAIT_OBJECT_0:
                            // Rechecked after every wake, since the event can fire while the
                            // sensor is being disabled, disposed or unsubscribed.
                            if (!bDisposed && bEnabled && onDataHandler != null)
                            {
                                // The threshold is read again for every batch, so a change to the
                                // buffering settings sizes the next batch. thresh is passed by
                                // reference, and whatever it holds afterwards is the count given
                                // to SensorDataCollection; with a threshold of 10 the array has 10
                                // slots, but the collection may report fewer.
                                thresh = pConfig.Buffering.Get().NotifyThreshold;
                                dropCount = 0;

                                //Pull data from the sensor buffer
                                data = new SensorDataGeneric[thresh];
                                result = PInvokes.GetBufferData(ipSensorHandle, data, ref thresh, ref dropCount);

                                // Results equal to this code raise no event; every other result,
                                // including other failures, is handed to the handler inside the
                                // collection.
                                if (result != 0xE0000012)
                                {
                                    //Create and fire the OnData event
                                    sensorData = new SensorDataCollection(ipSensorHandle, pDevice.SensorType, data, thresh, dropCount, result);
                                    InvokeOnData(sensorData);
                                }
                            }
                            break;

                        case WAIT_RESULT.WAIT_OBJECT_1:
                            //Reset the exit event
                            if (hDataExit != IntPtr.Zero)
                                PInvokes.ResetEventWrapper(hDataExit);

                            //Exit the while loop
                            bExitAsyncDataThread = true;
                            break;
                    } //switch
                } //while
            }
            finally
            {
                // Close sensor data event
                if (hData != IntPtr.Zero)
                {
                    // hData is created by BeginAsyncDataHandler but closed here, by the same
                    // thread that waits on it. bAsyncDataThreadRunning is cleared before
                    // dataThreadStop is set, so a stopper that wakes sees the thread as gone.
                    PInvokes.CloseHandleWrapper(hData);
                    hData = IntPtr.Zero;
                }

                // Close event handle
                if (hDataExit != IntPtr.Zero)
                {
                    PInvokes.CloseHandleWrapper(hDataExit);
                    hDataExit = IntPtr.Zero;
                }

                //Indicate the thread is exiting
                bAsyncDataThreadRunning = false;

                //Signal background thread end in case we need
                //a wait when exiting the thread
                if (dataThreadStop != null)
                    dataThreadStop.Set();
            }
        }

        // This is to invoke the handler safe multithreading lock
        private void InvokeOnData(SensorDataCollection data)
        {
            //This is because of some strange cross thread issue - its possible to have
            //the thread event kick in before the thread is signaled to exit. This
            //verifies that scenario and does not invoke the ondata handler
            if (onDataHandler != null)
            {
                // A NullReferenceException is swallowed only when onDataHandler has become null
                // meanwhile, as when Dispose clears the handlers. Any other exception from a
                // handler leaves the loop, and the finally block closes both handles and marks the
                // thread as stopped.
                try
                {
                    // Handlers run on the worker thread, not on the thread that subscribed or
                    // started sampling.
                    if (bEnabled)
                        onDataHandler(data);
                }
                catch (NullReferenceException ex)
                {
                    if (onDataHandler != null)
                        throw ex;
                }
            }
        }




        /// <summary>
        /// The config event of the sensor. Config event is fired whenever
        /// any of the sensor settings are changed the OEM or another 
        /// application.
        /// </summary>
        public event OnConfigHandler OnConfig
        {
            add
            {
                ExceptionIfDisposed();

                try
                {
                    //Add event handler
                    onConfigHandler += value;

                    BeginAsyncConfigHandler();
                }
                catch (Exception ex)
                {
                    // Remove event handler.
                    if (onConfigHandler != null)
                        onConfigHandler -= value;

                    throw ex;
                }
            }
            remove
            {
                ExceptionIfDisposed();

                //Did we add the onconfig event?
                if (onConfigHandler != null)
                {
                    try
                    {
                        // Remove event handler
                        onConfigHandler -= value;
                    }
                    finally
                    {
                        // If the event is removed, then unregister
                        if (onConfigHandler == null)
                            EndAsyncConfigHandler();
                    }
                }
            }
        }


        private void BeginAsyncConfigHandler()
        {
            if (bEnabled == true && onConfigHandler != null)
            {
                if (bConfigNotificationRegistered == false)
                {
                    //Start a separate thread to wait for the property change event
                    if (bAsyncConfigThreadRunning == false)
                    {
                        try
                        {
                            //Create the config notification event
                            hConfig = PInvokes.CreateEventWrapper(IntPtr.Zero, 0, 0, IntPtr.Zero);

                            //First setup property event notifications
                            PInvokes.RegisterPropertyNotification(ipSensorHandle, NOTIFIER_TYPE.EVENT, hConfig);
                            // Set right after registering so that EndAsyncConfigHandler, which
                            // checks this flag, will stop the thread.
                            bConfigNotificationRegistered = true;

                            //Crank off the thread
                            bExitAsyncConfigThread = false;

                            //Init the start event - manual reset event
                            configThreadStart = new ManualResetEvent(false);

                            //Now create the background thread - this will exit
                            // when bExitAsyncConfigThread is set to true
                            Thread asyncconfigthread;
                            asyncconfigthread = new Thread(AsyncConfigThread);
                            asyncconfigthread.Start();

                            //Wait for the thread to completely run before exiting
                            if (configThreadStart != null)
                            {
                                configThreadStart.WaitOne();
                                configThreadStart.Close();
                                configThreadStart = null;
                            }
                        }
                        catch (Exception ex)
                        {
                            if (hConfig != IntPtr.Zero)
                            {
                                PInvokes.CloseHandleWrapper(hConfig);
                                hConfig = IntPtr.Zero;
                            }
                            throw ex;
                        }
                    }
                    else
                        throw new OperationFailureException(Resources.ONCONFIG_CALLBACK_IN_PROGRESS,
                                                            Results.ONCONFIG_CALLBACK_IN_PROGRESS);
                }
            }
        }

        private void EndAsyncConfigHandler()
        {
            // Unlike the data side, the config thread is stopped only while the registration flag
            // is set; if the flag is already clear, nothing is signalled.
            if (bConfigNotificationRegistered == true)
            {
                try
                {
                    // Remove property notifications
                    if (ipSensorHandle != IntPtr.Zero)
                        PInvokes.DeregisterPropertyNotification(ipSensorHandle);

                    bConfigNotificationRegistered = false;
                }
                finally
                {
                    //No matter what, stop the thread if its running
                    if (bAsyncConfigThreadRunning == true && bExitAsyncConfigThread == false)
                    {
                        //Tell the thread to exit
                        bExitAsyncConfigThread = true;

                        //Set the exit event - since the background thread is waiting on multiple objects - one of which is a
                        //sensor config event, we need a seperate event to kick it out of that
                        if (hConfigExit != IntPtr.Zero)
                            {

                            //Init the stop event - manual reset event
                            configThreadStop = new ManualResetEvent(false);

                            //Signal the exit
                            PInvokes.SetEventWrapper(hConfigExit);

                            //Wait for the thread to completely exit before cleaning up
                            if (configThreadStop != null)
                            {
                                // The same 1000 ms bound as the data side. On timeout
                                // bAsyncConfigThreadRunning stays true, and a new OnConfig
                                // subscription throws ONCONFIG_CALLBACK_IN_PROGRESS until the old
                                // thread ends.
                                configThreadStop.WaitOne(MAX_WAIT_THREAD_EXIT, false);
                                configThreadStop.Close();
                                configThreadStop = null;
                            }
                        }
                    }
                }
            }
        }

        //This thread will exit only when the exit event is signaled. To signal the
        // exit event we set the bExitAsyncConfigThread variable to true
        private void AsyncConfigThread()
        {
            IntPtr[] hEvent;
            uint evtWait;
            CONFIG_TYPE configType = 0;
            Int32 property = 0;
            uint result;
            ConfigData configData;

            try
            {
                hConfigExit = PInvokes.CreateEventWrapper(IntPtr.Zero, 1, 0, IntPtr.Zero);

                //Indicate success msg
                bAsyncConfigThreadRunning = true;

                //Signal background thread startup complete in case we need
                //a wait when launching the thread
                if (configThreadStart != null)
                    configThreadStart.Set();

                //Multiple handles to wait for - one of them being the event
                //registered wrapped up with OnConfig event handler
                hEvent = new IntPtr[2] { hConfig, hConfigExit };

                while (!bExitAsyncConfigThread)
                {
                    evtWait = PInvokes.WaitForMultipleObjects((uint)hEvent.Length, hEvent, false, INFINITE);
                    switch ((WAIT_RESULT)evtWait)
                    {

                        case WAIT_RESULT.WAIT_OBJECT_0:
                            if (!bDisposed && bEnabled && onConfigHandler != null)
                            {
                                //Reset values before passing it in.
                                configType = 0;
                                property = 0;

                                // Unlike the data path, every result, including failures, is
                                // passed on to the handler.
                                result = (uint)PInvokes.GetChangedProperty(ipSensorHandle, ref configType, ref property);

                                //Create and fire the Onconfig event
                                configData = new ConfigData(ipSensorHandle, pDevice.SensorType, configType, property, result);
                                InvokeOnConfig(configData);
                            }
                            break;

                        case WAIT_RESULT.WAIT_OBJECT_1:
                            //Reset the exit event
                            if (hConfigExit != IntPtr.Zero)
                                PInvokes.ResetEventWrapper(hConfigExit);

                            //Exit the while loop
                            bExitAsyncConfigThread = true;
                            break;
                    } //switch
                }     //while
            }
            finally
            {
                //Close event handle
                if (hConfigExit != IntPtr.Zero)
                {
                    PInvokes.CloseHandleWrapper(hConfigExit);
                    hConfigExit = IntPtr.Zero;
                }

                //Close the sensor config event
                if (hConfig != IntPtr.Zero)
                {
                    PInvokes.CloseHandleWrapper(hConfig);
                    hConfig = IntPtr.Zero;
                }

                //Indicate the thread is leaving
                bAsyncConfigThreadRunning = false;

                //Signal background thread end in case we need
                //a wait when exiting the thread
                if (configThreadStop != null)
                    configThreadStop.Set();

            }
        }

        // This is to invoke the handler safely, in a multithreaded environment.
        private void InvokeOnConfig(ConfigData configData)
        {
            //This is because of some strange cross thread issue - its possible to have
            //the thread event kick in before the thread is signaled to exit. This
            //verifies that scenario and does not invoke the onconfig handler
            if (onConfigHandler != null)
            {
                try
                {
                    if (bEnabled)
                        onConfigHandler(configData);
                }
                catch (NullReferenceException ex)
                {
                    if (onConfigHandler != null)
                        throw ex;
                }
            }
        }


        internal void ClearEventHandlers()
        {
            OnDataHandler ondatadelegate;
            OnConfigHandler onconfigdelegate;

            // Remove data event handlers
            if (onDataHandler != null)
            {
                // Handlers are removed from the backing fields directly, bypassing the event
                // remove accessors, so the workers are not stopped here. For an enabled sensor,
                // Dispose calls this after DisableHelper has already asked them to stop.
                Delegate[] delegates = onDataHandler.GetInvocationList();

                foreach (Delegate delegateInstance in delegates)
                {
                    ondatadelegate = (OnDataHandler)delegateInstance;
                    onDataHandler -= ondatadelegate;
                }
            }

            // Remove config event handlers
            if (onConfigHandler != null)
            {
                Delegate[] delegates = onConfigHandler.GetInvocationList();

                foreach (Delegate delegateInstance in delegates)
                {
                    onconfigdelegate = (OnConfigHandler)delegateInstance;
                    onConfigHandler -= onconfigdelegate;
                }
            }
        }


        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether a sensor has been disposed.
        /// </summary>
        internal bool IsDisposed { get { return bDisposed; } }

        /// <summary>
        /// Gets a boolean value indicating whether sensor has been enabled.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                ExceptionIfDisposed();
                return bEnabled;
            }
        }

        /// <summary>
        /// Gets the sensor configuration pair.
        /// </summary>
        public virtual Config Config
        {
            get
            {
                ExceptionIfDisposed();
                return pConfig;
            }
        }

        /// <summary>
        /// Gets the sensor device pair.
        /// </summary>
        public Device Device
        {
            get
            {
                ExceptionIfDisposed();
                return pDevice;
            }
        }

        /// <summary>
        /// Gets sensor handle
        /// </summary>
        public IntPtr SensorHandle
        {
            get
            {
                ExceptionIfDisposed();
                // The handle is handed out only while enabled; after Disable it is zero.
                ExceptionIfNotEnabled();
                return ipSensorHandle;
            }
        }

        /// <summary>
        /// Gets the bool value for whether the data notification is registered.
        /// </summary>
        internal bool DataNotificationRegistered { get { return bDataNotificationRegistered; } }

        #endregion

        #region Constructors/Destructors

        /// <summary>
        /// Only the device is stored here; pConfig must be assigned before Enable, Dispose or the
        /// data worker use it.
        /// </summary>
        internal Sensor(Device device)
        {
            // Remember device
            pDevice = device;
        }

        /// <summary>
        /// Runs on the finalizer thread and disables the sensor if it is still enabled.
        /// </summary>
        ~Sensor()
        {
            // Call uninitialize the user didn't
            Dispose(false);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Enables a sensor.
        /// </summary>
        public void Enable()
        {
            ExceptionIfDisposed();

            if (bEnabled)
                throw new OperationFailureException(Resources.ALREADY_ENABLED,
                                                    Results.ALREADY_ENABLED);
            try
            {
                // Open sensor
                PInvokes.Open(pConfig.EnableMode, ref pDevice.sensorInfo, ref ipSensorHandle);

                // Set before SetConfig and BeginAsyncConfigHandler because that method does
                // nothing unless bEnabled is true, and so that Disable in the catch block finds
                // the sensor enabled and closes the handle.
                bEnabled = true;

                // Configure the sensor enough to get settings out of it
                pConfig.SetConfig();

                // The config worker starts at Enable when OnConfig already has subscribers; the
                // data worker waits for StartSampling.
                BeginAsyncConfigHandler();
            }
            catch (Exception ex)
            {
                //On failure - disable sensor and pass the exception
                try
                {
                    // If Open itself threw, bEnabled is still false and Disable throws
                    // ALREADY_DISABLED; the finally block then rethrows the original exception in
                    // its place.
                    Disable();
                }
                finally
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Disables a sensor.
        /// </summary>
        public void Disable()
        {
            ExceptionIfDisposed();

            if (bEnabled)
                DisableHelper();
            else
                throw new OperationFailureException(Resources.ALREADY_DISABLED,
                                                    Results.ALREADY_DISABLED);
        }

        private void DisableHelper()
        {
            // The order matters here. The handle is zeroed and bEnabled cleared before the worker
            // threads are stopped, so a thread that wakes in between skips its handler, and the
            // deregister calls skip the native call on a zero handle.
            try
            {
                //Important to NOT allow the async threads to access the sensor
                //handle once its been deallocated. Thus we wrap this in a try..finally
                // and set the sensor handle to zero.
                PInvokes.Close(ipSensorHandle);
            }
            finally
            {
                // Clean up to indicate sensor is disabled
                bEnabled = false;
                ipSensorHandle = IntPtr.Zero;

                //Clean up other stuff
                try
                {
                    EndAsyncDataHandler();
                }
                catch
                {
                }
                // Each stop is wrapped separately, so a failure while stopping the data thread
                // still lets the config thread be stopped; both failures are swallowed.
                try
                {
                    EndAsyncConfigHandler();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Clears the buffer.
        /// </summary>
        public Results ClearBuffer()
        {
            ExceptionIfDisposed();
            ExceptionIfNotEnabled();

            return (Results)PInvokes.ClearBuffer(ipSensorHandle);
        }


        /// <summary>
        /// Start sensor sampling.
        /// </summary>
        public Results StartSampling()
        {
            // After the disposed and enabled checks, failures come back as a result code instead
            // of an exception: an OperationFailureException gives its own Result, anything else
            // gives OPERATION_FAILED.
            Results ret = Results.OPERATION_FAILED;
            ExceptionIfDisposed();
            ExceptionIfNotEnabled();


            try
            {
                // The data notification is registered and its worker is waiting before sampling
                // starts. If this throws, sampling is not started and the exception's result code
                // is returned.
                BeginAsyncDataHandler();

                ret = (Results)PInvokes.StartSampling(ipSensorHandle);
            }
            catch (OperationFailureException ex)
            {

                ret = (Results)ex.Result;
            }
            catch 
            {
                ret = Results.OPERATION_FAILED;
            }
            
            return ret;
        }

        /// <summary>
        /// Stop sensor sampling.
        /// </summary>
        public Results StopSampling()
        {
            ExceptionIfDisposed();
            ExceptionIfNotEnabled();

            // Stopping sampling leaves the data worker and its registration in place; they end
            // only when the last OnData handler is removed or the sensor is disabled.
            return (Results)PInvokes.StopSampling(ipSensorHandle);
        }

        /// <summary>
        /// Counts number of samples stored in the sensor buffer. 
        /// </summary>
        public UInt32 GetBufferDataCount()
        {
            ExceptionIfDisposed();
            ExceptionIfNotEnabled();

            UInt32 requestedCount = 0;
            UInt32 dropCount = 0;
            SensorDataGeneric[] data = new SensorDataGeneric[0];

            // Called with an empty array and a requested count of 0. The count written back is
            // returned, and the result code and drop count are ignored.
            PInvokes.GetBufferData(ipSensorHandle, data, ref requestedCount, ref dropCount);
            return requestedCount;
        }


        /// <summary>
        /// Get sensor data from buffer.
        /// </summary>
        /// <param name="sampleCount">
        /// The sampleCount parameter contains the input parameter indicating 
        /// the number of samples to retrieve from the buffer.
        /// </param>
        public SensorDataCollection GetBufferData(UInt32 sampleCount)
        {
            ExceptionIfDisposed();
            ExceptionIfNotEnabled();

            UInt32 dropCount = 0;
            // A sampleCount of 0 gives an empty array. sampleCount is updated by reference, and
            // the collection receives that value and the result code, so a failure result does not
            // throw here.
            SensorDataGeneric[] data = new SensorDataGeneric[sampleCount];

            UInt32 Result = PInvokes.GetBufferData(ipSensorHandle, data, ref sampleCount, ref dropCount);
            return new SensorDataCollection(ipSensorHandle, pDevice.SensorType, data, sampleCount, dropCount, Result);
        }

        // Polled native sensor data will not be of any data type as it would 
        // not contain any timestamp
        public SensorDataCollection GetSensorData()
        {
            ExceptionIfDisposed();
            ExceptionIfNotEnabled();

            SensorDataGeneric sensorData = new SensorDataGeneric();
            // Tells the native side how many bytes the struct holds.
            sensorData.StructInfo.Allocated = (UInt32)Marshal.SizeOf(sensorData);

            UInt32 result = PInvokes.GetSensorData(ipSensorHandle, ref sensorData);

            // If data returned then the used and allocated bytes
            // will be greater than 0 otherwise
            // both will be 0
            if (sensorData.StructInfo.Used > 0)
            {
                // A single reading has a count of 1 and no drops.
                return new SensorDataCollection(ipSensorHandle, pDevice.SensorType,
                                                new SensorDataGeneric[] { sensorData },
                                                1, 0, result);
            }
            else
                throw new OperationFailureException(Resources.OPERATION_FAILED,
                                                    Results.OPERATION_FAILED);
        }

        internal void ExceptionIfNotEnabled()
        {
            if (!bEnabled)
                throw new OperationFailureException(Resources.NOT_ENABLED,
                                                    Results.NOT_ENABLED);
        }

        internal void ExceptionIfDisposed()
        {
            if (bDisposed)
                throw new ObjectDisposedException(String.Empty);
        }

        /// <summary>
        /// Dispose a sensor.
        /// </summary>
        internal void Dispose(bool isUserCall)
        {
            // Repeated calls do nothing.
            if (bDisposed)
            {
                return;
            }
            try
            {
                // Set first so every public member rejects calls and the worker loops skip their
                // handlers during teardown.
                bDisposed = true;
                if (bEnabled)
                {
                    DisableHelper();
                }
            }
            finally
            {
                // Runs in finally, so handlers are cleared and Config is disposed even if
                // disabling throws.
                ClearEventHandlers();

                pConfig.Dispose();
                pConfig = null;
                pDevice = null;
                // Any later call into RegisterDataNotification or DeregisterDataNotification
                // throws, since locking on a null reference raises ArgumentNullException.
                dataRegistrationLock = null;

                // Only an explicit dispose suppresses finalization; from the finalizer the call is
                // not needed.
                if (isUserCall)
                    GC.SuppressFinalize(this);
            }
        }

        internal void Dispose()
        {
            Dispose(true);
        }

        #endregion
    }
} 
