/*
 * Declares the Windows CE calls and native layouts for watching power broadcasts. A message queue
 * made by CECreateMsgQueue is registered with CERequestPowerNotifications. The queue and an event
 * can be waited on together with CEWaitForMultipleObjects, and each broadcast is read into a
 * PowerBroadcast with CEReadMsgQueue. The notification handle, the queue and the event are
 * released by CEStopPowerNotifications, CECloseMsgQueue and CECloseHandle respectively.
 */
using System;
using System.Runtime.InteropServices;

namespace CEPower
{
    /// <summary>
    /// The Windows CE power notification calls of coredll.dll that PowerNotification uses (WinCE only).
    /// </summary>
    internal class SafeNativeMethods
    {
        public enum PowerBroadcastTypes : uint
        {
            /// <summary>
            /// As the Flags of a notification request, NOTIFY_ALL asks for every broadcast type;
            /// RESUME is the Message value of a resume broadcast.
            /// </summary>
            RESUME = 0x00000002,
            NOTIFY_ALL = 0xFFFFFFFF
        }

        public enum EventFlags : uint
        {
            /// <summary>
            /// EventModify with SET signals the event, which is how Windows CE sets an event.
            /// </summary>
            SET = 3
        }

        public enum WaitForMultipleObjectsResults : uint
        {
            /// <summary>
            /// The wait returns an int, so FAILED arrives as -1 and must be cast before comparing.
            /// WAIT_OBJECT_0 plus n means the handle at index n was signalled.
            /// </summary>
            WAIT_OBJECT_0 = 0,
            FAILED = 0xFFFFFFFF
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MessageQueueOptions
        {
            /// <summary>
            /// Size must hold the struct's byte size, 20 for these five uints, before the struct is
            /// passed to CECreateMsgQueue.
            /// </summary>
            public uint Size;
            public uint Flags;
            public uint MaxMessages;
            public uint MaxMessage;
            public uint ReadAccess;
        }

        /// <summary>POWER_BROADCAST without its variable-length system power state name.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct PowerBroadcast
        {
            public uint Message;
            public uint Flags;
            public uint Length;
        }

        [DllImport("coredll.dll", EntryPoint = "CreateEvent", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr CECreateEvent(IntPtr lpEventAttributes, bool bManualReset, bool bInitialState, string lpName);

        [DllImport("coredll.dll", EntryPoint = "EventModify", SetLastError = true)]
        public static extern bool CEEventModify(IntPtr hEvent, EventFlags ef);

        [DllImport("coredll.dll", EntryPoint = "CreateMsgQueue", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr CECreateMsgQueue(string lpszName, ref MessageQueueOptions lpOptions);

        [DllImport("coredll.dll", EntryPoint = "RequestPowerNotifications", SetLastError = true)]
        public static extern IntPtr CERequestPowerNotifications(IntPtr hMsgQ, PowerBroadcastTypes Flags);

        [DllImport("coredll.dll", EntryPoint = "WaitForMultipleObjects", SetLastError = true)]
        public static extern int CEWaitForMultipleObjects(uint nCount, IntPtr[] lpHandles, bool fWaitAll, int dwMilliseconds);

        [DllImport("coredll.dll", EntryPoint = "ReadMsgQueue", SetLastError = true)]
        public static extern bool CEReadMsgQueue(IntPtr hMsgQ, out PowerBroadcast lpBuffer, uint cbBufferSize, out uint lpNumberOfBytesRead, int dwTimeout, ref uint pdwFlags);

        /// <summary>
        /// Takes the handle that CERequestPowerNotifications returned, not the queue handle.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "StopPowerNotifications", SetLastError = true)]
        public static extern bool CEStopPowerNotifications(IntPtr hPowerNotif);

        [DllImport("coredll.dll", EntryPoint = "CloseMsgQueue", SetLastError = true)]
        public static extern bool CECloseMsgQueue(IntPtr hMsgQ);

        [DllImport("coredll.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        public static extern bool CECloseHandle(IntPtr hObject);
    }

    /// <summary>
    /// A power notification: the broadcast message (e.g. PBT_RESUME) and its flags.
    /// </summary>
    internal class PowerEventArgs : EventArgs
    {
        private SafeNativeMethods.PowerBroadcast powerBroadcast_;

        public PowerEventArgs(SafeNativeMethods.PowerBroadcast powerBroadcast)
        {
            // PowerBroadcast is a struct, so the args keep their own copy of it.
            powerBroadcast_ = powerBroadcast;
        }

    }
}
