/*
 * Listens for hardware trigger presses through the EMDK activator service and calls a delegate on
 * a background thread for each one. The constructor turns a TRIGGER_ID into a trigger mask.
 * RegisterTriggers registers that mask with a manual-reset notify event and, on success, creates a
 * stop event and starts TriggerThread. The thread waits on both events: it runs
 * OnTriggerNotificationHandler when the notify event fires and closes both handles once the stop
 * event fires. DeInitialize unregisters the activators and sets the stop event. The caller must
 * assign the handler before calling RegisterTriggers.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Imaging
{
    internal class TriggerManagement
    {
        #region Delegates
        internal delegate void OnTriggerNotificationDelegate();
        #endregion
        private uint m_uTrigID;
        internal OnTriggerNotificationDelegate OnTriggerNotificationHandler;

        #region Imports
        [DllImport("Coredll.dll", EntryPoint = "WaitForSingleObject", SetLastError = true)]
        internal static extern uint WaitForSingleObject(System.IntPtr lpHandle, uint dwMilliseconds);

        [DllImport("Coredll.dll", EntryPoint = "WaitForMultipleObjects", SetLastError = true)]
        internal static extern uint WaitForMultipleObjects(uint nCount, IntPtr[] lpHandles, bool fWaitAll, uint dwMilliseconds);

        [DllImport("Coredll.dll", EntryPoint = "CreateEvent", SetLastError = true)]
        internal static extern System.IntPtr CreateEvent(System.IntPtr passZero, int manualReset, int initState, string name);

        [DllImport("Coredll.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        internal static extern bool CloseHandle(System.IntPtr handle);

        [DllImport("Coredll.dll", EntryPoint = "EventModify", SetLastError = true)]
        internal static extern int EventModify(System.IntPtr hEvent, EventAction action);

        /// <summary>
        /// These are the actions passed to EventModify; SetEvent and ResetEvent use the set and
        /// reset values.
        /// </summary>
        internal enum EventAction : uint
        {
            EVENT_PULSE = 0x01,
            EVENT_RESET = 0x02,
            EVENT_SET = 0x03
        }

        internal struct STRUCT_INFO
        {
            internal uint dwAllocated;
            internal uint dwUsed;
        }

        /// <summary>
        /// This layout is passed by reference to RegisterActivators, and uKeyCodes is marshalled
        /// inline as exactly five entries.
        /// </summary>
        internal struct ACTIVATORS_INFO
        {
            internal STRUCT_INFO StructInfo;
            internal uint dwTriggerID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            internal uint[] uKeyCodes;
            internal uint dwKeyCount;
            internal IntPtr hCallbackEvent;
        }


        [DllImport("EMDKServices.dll", EntryPoint = "RegisterActivators", SetLastError = true)]
        internal static extern uint RegisterActivators(ref ACTIVATORS_INFO lpActivatorsInfo);

        [DllImport("EMDKServices.dll", EntryPoint = "UnRegisterActivators", SetLastError = true)]
        internal static extern uint UnRegisterActivators();

        [DllImport("EMDKServices.dll", EntryPoint = "GetLastActivator", SetLastError = true)]
        internal static extern uint GetLastActivator(ref Boolean lpbIsTrigger, ref uint lpdwCode);
        #endregion

        /// <summary>
        /// Both events are created manual-reset, so each must be reset explicitly after it is
        /// handled.
        /// </summary>
        private IntPtr m_hNotifyEvent = IntPtr.Zero;
        private IntPtr m_hStopEvent = IntPtr.Zero;

        internal TriggerManagement(TRIGGER_ID trigID)
        {
            m_uTrigID = GetUintFromTrigID(trigID);
        }

        /// <summary>
        /// Registers all triggers with the EMDK service to receive the trigger notifications
        /// </summary>
        internal void RegisterTriggers()
        {
            m_hNotifyEvent = CreateEvent(IntPtr.Zero, 1, 0, null);
            ACTIVATORS_INFO activatorInfo = new ACTIVATORS_INFO();
            // The size fields report the whole structure as both allocated and used.
            activatorInfo.StructInfo.dwAllocated = (uint)Marshal.SizeOf(typeof(ACTIVATORS_INFO));
            activatorInfo.StructInfo.dwUsed = activatorInfo.StructInfo.dwAllocated;
            activatorInfo.hCallbackEvent = m_hNotifyEvent;
            // The array is allocated with exactly the five elements declared for inline
            // marshaling; the key codes and dwKeyCount are left at zero.
            activatorInfo.uKeyCodes = new uint[5];
            activatorInfo.dwTriggerID = m_uTrigID;

            uint ret = RegisterActivators(ref activatorInfo);
            // Zero means registration succeeded. Only then is the stop event created and the wait
            // thread started; otherwise the notify event is closed again.
            if (ret == 0)
            {
                m_hStopEvent = CreateEvent(IntPtr.Zero, 1, 0, null);
                Thread t = new Thread(new ThreadStart(TriggerThread));
                t.Start();
            }
            else
            {
                CloseHandle(m_hNotifyEvent);
            }
        }
        /// <summary>
        /// TRIGGER1 through TRIGGER7 map to single bits from 0x0100 up to 0x4000, each one bit left
        /// of the last; for example, TRIGGER3 gives 0x0400. Both ALL_AVAILABLE_TRIGGERS and
        /// FIRST_AVAILABLE_TRIGGER give 0xFFFF, and any other value gives 0.
        /// </summary>
        private uint GetUintFromTrigID(TRIGGER_ID trigID)
        {
            uint val = 0;
            switch (trigID)
            {
                case TRIGGER_ID.TRIGGER1:
                    val = 0x0100;
                    break;
                case TRIGGER_ID.TRIGGER2:
                    val = 0x0200;
                    break;
                case TRIGGER_ID.TRIGGER3:
                    val = 0x0400;
                    break;
                case TRIGGER_ID.TRIGGER4:
                    val = 0x0800;
                    break;
                case TRIGGER_ID.TRIGGER5:
                    val = 0x1000;
                    break;
                case TRIGGER_ID.TRIGGER6:
                    val = 0x2000;
                    break;
                case TRIGGER_ID.TRIGGER7:
                    val = 0x4000;
                    break;
                case TRIGGER_ID.ALL_AVAILABLE_TRIGGERS:
                    val = 0xFFFF;
                    break;
                case TRIGGER_ID.FIRST_AVAILABLE_TRIGGER:
                    val = 0xFFFF;
                    break;
            }
            return val;
        }

        private void TriggerThread()
        {
            IntPtr[] arrEvents = { m_hNotifyEvent, m_hStopEvent };
            while (true)
            {
                // A result of 0 means the notify event fired, and 1 means the stop event fired. On
                // the 15 second timeout, or any other result, the loop just waits again.
                uint ev = WaitForMultipleObjects(2, arrEvents, false, 15000);
                if (ev == 0)
                {
                    // The handler runs on this thread, and the event is reset only after it
                    // returns.
                    OnTriggerNotificationHandler();
                    ResetEvent(m_hNotifyEvent);
                }
                else if (ev == 1)
                {
                    ResetEvent(m_hStopEvent);
                    break;
                }
            }
            // The handles are closed here on the wait thread, after the stop event ends the loop.
            CloseHandle(m_hNotifyEvent);
            CloseHandle(m_hStopEvent);
        }

        internal void DeInitialize()
        {
            // Setting the stop event wakes TriggerThread, which then closes both handles;
            // DeInitialize itself does not wait for it.
            uint ret = UnRegisterActivators();
            SetEvent(m_hStopEvent);
        }


        internal void SetEvent(IntPtr hEvent)
        {
            EventModify(hEvent, EventAction.EVENT_SET);
        }
        internal void ResetEvent(IntPtr hEvent)
        {
            EventModify(hEvent, EventAction.EVENT_RESET);
        }
    }
}
