/*
 * Wraps the native power-notification message queue in a managed event source. A background thread
 * waits on either a stop event or the queue. Each power broadcast it reads sets a read-and-clear
 * flag and raises PowerEvent. The stop event is created in the constructor and shared with that
 * thread: disableNotifications sets it and then joins the thread. Changing PowerBroadcastType
 * while running restarts the thread so the new filter takes effect, and Dispose stops the thread
 * before closing the event handle.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
namespace CEPower
{
    internal class PowerNotification : IDisposable
    {
        /// <summary>
        /// Filter passed to the native notification request when the thread starts; the
        /// parameterless constructor sets it to NOTIFY_ALL.
        /// </summary>
        SafeNativeMethods.PowerBroadcastTypes powerBroadcastType;
        /// <summary>
        /// Event handle created in both constructors; setting it ends the thread's wait loop. It is
        /// closed only when Dispose is called directly, not from the finalizer.
        /// </summary>
        IntPtr stopThreadEvent;
        bool disposed;
        /// <summary>
        /// Non-null exactly while notifications are enabled, so enable and disable use it as their
        /// on/off state.
        /// </summary>
        Thread powerNotificationThread;
        public delegate void PowerEventHandler(object sender, PowerEventArgs args);
        PowerEventHandler powerEventHandler;
        /// <summary>
        /// Written by the notification thread and read-and-cleared by callers under the instance
        /// lock.
        /// </summary>
        volatile bool powerEventFlag;
        public SafeNativeMethods.PowerBroadcastTypes PowerBroadcastType
        {
            get { return powerBroadcastType; }
            // The thread reads the filter only once at start-up, so a running thread is stopped
            // and started again to request the new type.
            set
            {
                powerBroadcastType = value;
                if (powerNotificationThread != null)
                {
                    disableNotifications();
                    enableNotifications();
                }
            }
        }
        public event PowerEventHandler PowerEvent
        {
            // Synchronized instance accessors lock on this, the same lock the PowerEventFlag
            // accessors take.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { powerEventHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { powerEventHandler -= value; }
        }
        public bool PowerEventFlag
        {
            get
            {
                // Returns whether any message arrived since the last read and clears it, so two
                // reads with no message in between give true, then false.
                lock (this)
                {
                    bool ret = powerEventFlag;
                    powerEventFlag = false;
                    return ret;
                }
            }
            set
            {
                lock (this) powerEventFlag = value;
            }
        }
        public PowerNotification()
        {
            powerBroadcastType = SafeNativeMethods.PowerBroadcastTypes.NOTIFY_ALL;
            stopThreadEvent = SafeNativeMethods.CECreateEvent(
                IntPtr.Zero, false, false, null);
            if (stopThreadEvent == IntPtr.Zero)
                throw new ApplicationException(new StringBuilder("CreateEvent failed with an error code of: ") +
                   Marshal.GetLastWin32Error().ToString());
        }
        public PowerNotification(SafeNativeMethods.PowerBroadcastTypes type)
        {
            powerBroadcastType = type;
            stopThreadEvent = SafeNativeMethods.CECreateEvent(
                IntPtr.Zero, false, false, null);
            if (stopThreadEvent == IntPtr.Zero)
                throw new ApplicationException(new StringBuilder("CreateEvent failed with an error code of: ")
                    + Marshal.GetLastWin32Error().ToString());
        }
        ~PowerNotification()
        {
            Dispose(false);
        }
        /// <summary>
        /// Does nothing if a thread already exists. As a background thread it will not keep the
        /// process alive.
        /// </summary>
        public void enableNotifications()
        {
            if (powerNotificationThread == null)
            {
                powerNotificationThread = new Thread(
                    new ThreadStart(powerNotifyThread));
                powerNotificationThread.IsBackground = true;
                powerNotificationThread.Name = "powerNotificationThread";
                powerNotificationThread.Start();
            }
        }
        public void disableNotifications()
        {
            if (powerNotificationThread != null)
            {
                // If signalling fails, this throws before the join and the thread field stays set,
                // so the instance still counts as enabled.
                if (SafeNativeMethods.CEEventModify(
                    stopThreadEvent, SafeNativeMethods.EventFlags.SET) == false)
                    throw new ApplicationException(new StringBuilder("CESetEvent failed with an error code of: ")
                        + Marshal.GetLastWin32Error().ToString());
                else
                    powerNotificationThread.Join();
                powerNotificationThread = null;
            }
        }
        /// <summary>
        /// Runs on the background thread: it creates the queue, requests notifications for the
        /// current filter, and loops until the stop event is signalled.
        /// </summary>
        void powerNotifyThread()
        {
            SafeNativeMethods.MessageQueueOptions messageQueueOptions =
                new SafeNativeMethods.MessageQueueOptions();
            messageQueueOptions.Size =
                (uint)Marshal.SizeOf(messageQueueOptions);
            messageQueueOptions.Flags = 0x00000001;
            messageQueueOptions.MaxMessages = 32;
            messageQueueOptions.MaxMessage = 512;
            messageQueueOptions.ReadAccess = 0x00000001;
            IntPtr powerMessageQueue = IntPtr.Zero;
            powerMessageQueue = SafeNativeMethods.CECreateMsgQueue(
                    "PowerNotifications", ref messageQueueOptions);
            IntPtr powerNotification = IntPtr.Zero;
            powerNotification = SafeNativeMethods.CERequestPowerNotifications(
                    powerMessageQueue, powerBroadcastType);
            // If either native call returned zero, the thread exits quietly and no events are ever
            // raised.
            if (powerMessageQueue == IntPtr.Zero ||
                    powerNotification == IntPtr.Zero)
                return;
            while (true)
            {
                // The stop event is at index 0, so WAIT_OBJECT_0 means stop; any other successful
                // result means the queue has data.
                IntPtr[] waitObjects = new IntPtr[2];
                waitObjects[0] = stopThreadEvent;
                waitObjects[1] = powerMessageQueue;
                SafeNativeMethods.WaitForMultipleObjectsResults waitResult =
                    (SafeNativeMethods.WaitForMultipleObjectsResults)
                    SafeNativeMethods.CEWaitForMultipleObjects(
                    (uint)waitObjects.Length, waitObjects, false, -1);
                if (waitResult == SafeNativeMethods.WaitForMultipleObjectsResults.FAILED)
                    throw new ApplicationException(
                    new StringBuilder("CEWaitForMultipleObjects failed with an error code of: ")
                               + Marshal.GetLastWin32Error().ToString());
                else if (waitResult == SafeNativeMethods.WaitForMultipleObjectsResults.WAIT_OBJECT_0)
                    break; 
                SafeNativeMethods.PowerBroadcast powerBroadcast =
                     new SafeNativeMethods.PowerBroadcast();
                uint dwsize = (uint)Marshal.SizeOf(powerBroadcast);
                uint dwItemCount = 0;
                uint dwFlags = 0;
                if (SafeNativeMethods.CEReadMsgQueue(powerMessageQueue,
                    out powerBroadcast, dwsize, out dwItemCount, 0, ref
                    dwFlags) == false)
                {
                    int error = Marshal.GetLastWin32Error();
                    // This error code leads back to the wait instead of throwing.
                    if (error == 1460)
                        continue;
                    else
                        throw new ApplicationException(new StringBuilder("CEReadMsgQueue failed with an error code of: ")
                            + error.ToString() +
                            " Wait result: " + waitResult.ToString());
                }
                // The flag is set before handlers run, so a handler that reads PowerEventFlag sees
                // true.
                PowerEventFlag = true;
                if (powerEventHandler != null)
                {
                    PowerEventArgs eventArguments = new
                        PowerEventArgs(powerBroadcast);
                    // Handlers run on the notification thread, not on the thread that subscribed.
                    powerEventHandler(this, eventArguments);
                }
            }
            // Reached only after the stop event ends the loop.
            SafeNativeMethods.CEStopPowerNotifications(powerNotification);
            if (SafeNativeMethods.CECloseMsgQueue(powerMessageQueue) == false)
                throw new ApplicationException(
                        new StringBuilder("CEStopPowerNotifications failed with an error code of: ")
                        + Marshal.GetLastWin32Error().ToString());
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// applicationInitiated is false when called from the finalizer, so in that case the stop
        /// event handle is left open.
        /// </summary>
        protected virtual void Dispose(bool applicationInitiated)
        {
            if (!disposed)
            {
                disableNotifications();
                if (applicationInitiated)
                    SafeNativeMethods.CECloseHandle(stopThreadEvent);
                disposed = true;
            }
        }
    }
}
