// Stand-in for Microsoft.WindowsCE.Forms (MessageWindow, Message) of the Windows CE framework, which Mono lacks.
// Each window gets a small unique Hwnd registered with libcoredll (CE_SetMessageHook), so a message posted or sent
// to it from managed or native code reaches WndProc: posted = asynchronous, sent = synchronous. Messages are
// delivered on the creating thread's SynchronizationContext (a Windows Forms UI thread) where there is one,
// else on a pump thread of the window.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace Microsoft.WindowsCE.Forms
{
    /// <summary>
    /// Imitates the Compact Framework's MessageWindow without any native window. Hwnd is a number
    /// counted up from 0x10000 and registered with the native hook, not a real window handle. When
    /// the creating thread has no SynchronizationContext, WndProc runs on a background pump thread
    /// of the window, not on the creating thread's message loop as with the real class.
    /// </summary>
    public struct Message
    {
        public IntPtr HWnd { get; set; }
        public int Msg { get; set; }
        public IntPtr WParam { get; set; }
        public IntPtr LParam { get; set; }
        public IntPtr Result { get; set; }

        public static Message Create(IntPtr hWnd, int msg, IntPtr wparam, IntPtr lparam)
        {
            return new Message { HWnd = hWnd, Msg = msg, WParam = wparam, LParam = lparam };
        }
    }

    public class MessageWindow : IDisposable
    {
        private delegate IntPtr MessageHook(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam, int send);

        [DllImport("coredll.dll")]
        private static extern void CE_SetMessageHook(MessageHook hook);

        private static readonly Dictionary<IntPtr, MessageWindow> windows = new Dictionary<IntPtr, MessageWindow>();
        private static MessageHook hook;   // kept alive while native code may call it
        private static int nextHandle = 0x10000;

        private readonly IntPtr hwnd;
        private readonly SynchronizationContext context;
        private readonly Queue<Action> pending;
        private readonly Thread pump;
        private bool disposed;

        public MessageWindow()
        {
            lock (windows)
            {
                if (hook == null)
                {
                    hook = Dispatch;
                    CE_SetMessageHook(hook);
                }
                hwnd = new IntPtr(nextHandle++);
                windows[hwnd] = this;
            }
            context = SynchronizationContext.Current;
            if (context == null)
            {
                pending = new Queue<Action>();
                pump = new Thread(Pump) { IsBackground = true, Name = "MessageWindow " + hwnd };
                pump.Start();
            }
        }

        public IntPtr Hwnd
        {
            get { return hwnd; }
        }

        protected virtual void WndProc(ref Message m)
        {
        }

        public void Dispose()
        {
            lock (windows)
                windows.Remove(hwnd);
            if (pending != null)
                lock (pending)
                {
                    disposed = true;
                    Monitor.PulseAll(pending);
                }
        }

        private static IntPtr Dispatch(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam, int send)
        {
            MessageWindow window;
            lock (windows)
                if (!windows.TryGetValue(hwnd, out window))
                    return IntPtr.Zero;
            Message m = Message.Create(hwnd, msg, wparam, lparam);
            if (send == 0)
            {
                window.Post(() => window.WndProc(ref m));
                return new IntPtr(1);
            }
            return window.Send(m);
        }

        private void Post(Action action)
        {
            if (context != null)
            {
                context.Post(_ => action(), null);
                return;
            }
            lock (pending)
            {
                pending.Enqueue(action);
                Monitor.PulseAll(pending);
            }
        }

        private IntPtr Send(Message m)
        {
            if (context == null ? Thread.CurrentThread == pump : context == SynchronizationContext.Current)
            {
                WndProc(ref m);
                return m.Result;
            }
            if (context != null)
            {
                context.Send(_ => WndProc(ref m), null);
                return m.Result;
            }
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                Post(() => { try { WndProc(ref m); } finally { done.Set(); } });
                done.WaitOne();
            }
            return m.Result;
        }

        private void Pump()
        {
            for (;;)
            {
                Action next;
                lock (pending)
                {
                    while (pending.Count == 0 && !disposed)
                        Monitor.Wait(pending);
                    if (disposed)
                        return;
                    next = pending.Dequeue();
                }
                next();
            }
        }
    }
}
