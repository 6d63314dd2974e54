// Shared test helpers: the device input folder ($DEVICE_STUB_DIR) and a Windows Forms UI thread on which API
// objects are created, as a device application does, so their events arrive through its message loop.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>A fresh $DEVICE_STUB_DIR for one test class, with the stand-in registry read from it anew.</summary>
    public sealed class StubDir : IDisposable
    {
        [DllImport("coredll.dll")]
        private static extern void CE_ResetRegistry();

        public string Path { get; }

        public StubDir()
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "stub-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
            Environment.SetEnvironmentVariable("DEVICE_STUB_DIR", Path);
            ResetRegistry();
        }

        /// <summary>Writes an input file of the stand-ins.</summary>
        public void Write(string name, string text)
        {
            File.WriteAllText(System.IO.Path.Combine(Path, name), text);
        }

        /// <summary>Writes registry.txt and makes the stand-in registry read it again.</summary>
        public void Registry(string text)
        {
            Write("registry.txt", text);
            ResetRegistry();
        }

        public void ResetRegistry()
        {
            CE_ResetRegistry();
        }

        public void Dispose()
        {
            try { Directory.Delete(Path, true); } catch (IOException) { }
        }
    }

    /// <summary>A thread running a Windows Forms message loop; Run executes code on it and returns the result.</summary>
    public static class UiThread
    {
        private static Form form;
        private static readonly object gate = new object();

        private static Form Form
        {
            get
            {
                lock (gate)
                {
                    if (form != null)
                        return form;
                    using (ManualResetEvent ready = new ManualResetEvent(false))
                    {
                        Thread t = new Thread(() =>
                        {
                            Form f = new Form { ShowInTaskbar = false };
                            IntPtr h = f.Handle;
                            form = f;
                            ready.Set();
                            Application.Run();
                        });
                        t.IsBackground = true;
                        t.SetApartmentState(ApartmentState.STA);
                        t.Start();
                        ready.WaitOne();
                    }
                    return form;
                }
            }
        }

        public static T Run<T>(Func<T> f)
        {
            return (T)Form.Invoke(f);
        }

        public static void Run(Action a)
        {
            Form.Invoke(a);
        }
    }

    public static class Wait
    {
        /// <summary>Waits until the condition holds or the time runs out; returns the condition's last value.</summary>
        public static bool Until(Func<bool> condition, int ms = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Thread.Sleep(10);
            }
            return true;
        }
    }
}
