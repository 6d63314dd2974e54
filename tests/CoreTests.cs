using System;
using System.Collections.Generic;
using System.Threading;
using Symbol;
using Symbol.Attributes;
using Symbol.Marshaller;
using Xunit;

namespace Tests
{
    public class CoreTests : IDisposable
    {
        private readonly StubDir dir = new StubDir();
        private static readonly IntPtr HKLM = new IntPtr((int)Win32.RegKeyHandles.HKEY_LOCAL_MACHINE);

        public void Dispose()
        {
            dir.Dispose();
        }

        [Fact]
        public void NotifyFromWorkerThreadsReachesTheHandlerInOrder()
        {
            List<object> received = new List<object>();
            int handlerThread = -1, uiThread = UiThread.Run(() => Thread.CurrentThread.ManagedThreadId);
            SymbolMessageWindow window = null;
            window = UiThread.Run(() => new SymbolMessageWindow(e =>
            {
                handlerThread = Thread.CurrentThread.ManagedThreadId;
                lock (received) received.Add(window.GetNextObject());
            }));
            Thread[] workers = new Thread[3];
            for (int t = 0; t < workers.Length; t++)
            {
                int id = t;
                workers[t] = new Thread(() => { for (int i = 0; i < 20; i++) window.DoNotify(id * 100 + i); });
                workers[t].Start();
            }
            foreach (Thread w in workers) w.Join();
            Assert.True(Wait.Until(() => { lock (received) return received.Count == 60; }));
            Assert.Equal(uiThread, handlerThread);
            for (int t = 0; t < 3; t++)
            {
                List<int> mine = received.ConvertAll(o => (int)o).FindAll(n => n / 100 == t);
                Assert.Equal(20, mine.Count);
                for (int i = 0; i < 20; i++) Assert.Equal(t * 100 + i, mine[i]);
            }
            window.Dispose();
        }

        [Fact]
        public void EventHandlerHelpersAddOnceAndRemoveAll()
        {
            int calls = 0;
            EventHandler a = (s, e) => calls++, b = (s, e) => calls += 10, chain = null;
            SymbolMessageWindow.AddToEventHandler(ref chain, a);
            SymbolMessageWindow.AddToEventHandler(ref chain, a);
            SymbolMessageWindow.AddToEventHandler(ref chain, b);
            chain(null, EventArgs.Empty);
            Assert.Equal(11, calls);
            SymbolMessageWindow.RemoveFromEventHandler(ref chain, a);
            chain(null, EventArgs.Empty);
            Assert.Equal(21, calls);
            SymbolMessageWindow.AddToEventHandler(ref chain, null);
            Assert.Null(chain);
        }

        [Fact]
        public void RegistryHelpersRoundTrip()
        {
            IntPtr key;
            int disposition = 0;
            Assert.Equal(0, Win32.W32RegCreateKey(HKLM, "\\Software\\Test\\Settings", 0, null, 0, 0, null, out key, ref disposition));
            Assert.Equal((int)Win32.RegDispositionType.REG_CREATED_NEW_KEY, disposition);
            Assert.Equal(0, Win32.W32RegSetString(key, "Name", "scanner"));
            Assert.Equal(0, Win32.W32RegSetDWORD(key, "Level", -1));
            IntPtr sub;
            Win32.W32RegCreateKey(key, "Child", 0, null, 0, 0, null, out sub, ref disposition);
            Win32.W32RegCloseKey(sub);
            Win32.W32RegCloseKey(key);

            Assert.Equal(0, Win32.W32RegCreateKey(HKLM, "Software\\Test\\Settings", 0, null, 0, 0, null, out key, ref disposition));
            Assert.Equal((int)Win32.RegDispositionType.REG_OPENED_EXISTING_KEY, disposition);
            string s = null;
            int n;
            Assert.Equal(0, Win32.W32RegQueryString(key, "Name", ref s));
            Assert.Equal("scanner", s);
            Assert.Equal(0, Win32.W32RegQueryDword(key, "Level", out n));
            Assert.Equal(-1, n);
            Assert.Equal(0, Win32.W32EnumerateKey(key, 0, out s));
            Assert.Equal("Child", s);
            Assert.NotEqual(0, Win32.W32EnumerateKey(key, 1, out s));
            Assert.Null(s);
            s = "kept";
            Assert.NotEqual(0, Win32.W32RegQueryString(key, "Missing", ref s));
            Assert.Equal("kept", s);
            Win32.W32RegCloseKey(key);

            Assert.NotEqual(0, Win32.W32RegOpenKey(HKLM, "Software\\Test\\Missing", 0, 0, out key));
        }

        [Fact]
        public void SimulationFlagComesFromTheRegistry()
        {
            dir.Registry("[HKEY_LOCAL_MACHINE\\Software\\A]\n\"Simulation\"=\"Always\"\n" +
                         "[HKEY_LOCAL_MACHINE\\Software\\N]\n\"Simulation\"=\"Never\"\n" +
                         "[HKEY_LOCAL_MACHINE\\Software\\U]\n\"Simulation\"=\"Auto\"\n" +
                         "[HKEY_LOCAL_MACHINE\\Software\\L]\n\"Simulation\"=\"always\"\n" +
                         "[HKEY_LOCAL_MACHINE\\Software\\E]\n\"Other\"=\"Always\"\n");
            Assert.Equal(Win32.SimulationFlagType.Always, Win32.GetSimulationFlag("\\Software\\A"));
            Assert.Equal(Win32.SimulationFlagType.Never, Win32.GetSimulationFlag("\\Software\\N"));
            Assert.Equal(Win32.SimulationFlagType.Auto, Win32.GetSimulationFlag("\\Software\\U"));
            Assert.Equal(Win32.SimulationFlagType.error, Win32.GetSimulationFlag("\\Software\\L"));
            Assert.Equal(Win32.SimulationFlagType.error, Win32.GetSimulationFlag("\\Software\\E"));
            Assert.Equal(Win32.SimulationFlagType.error, Win32.GetSimulationFlag("\\Software\\Missing"));
        }

        private enum Beam { Narrow = 0, Wide = 1 }

        private class Settings : API
        {
            public Beam beam = Beam.Narrow;
            public int level = 10;
            public override string Text { get { return "Settings"; } }

            [PropertyName("Beam")]
            [PropertyType(typeof(Beam), "enum")]
            [PropertyValue("Narrow", Beam.Narrow)]
            [PropertyValue("Wide", Beam.Wide)]
            public Beam BeamWidth { get { return beam; } set { beam = value; } }

            [PropertyName("Level")]
            [PropertyType(typeof(int), "int")]
            [PropertyRange(10, 30, 5)]
            public int Level { get { return level; } set { level = value; } }

            public int Hidden { get; set; }

            protected override object Save(bool recurse) { return new object[] { beam, level }; }
            protected override void Restore(object o) { object[] a = (object[])o; beam = (Beam)a[0]; level = (int)a[1]; }
        }

        [Fact]
        public void PropertiesAreFoundAndSetThroughTheirAttributes()
        {
            Settings settings = new Settings();
            PropertyAttribute[] props = settings.GetProperties();
            Assert.Equal(2, props.Length);
            PropertyAttribute level = PropertyAttribute.FindPropertyByString(props, "Level");
            Assert.Equal(new[] { "10", "15", "20", "25", "30" }, level.ValueStrings);
            level.SetIndex(3);
            Assert.Equal(25, settings.Level);
            Assert.Equal(3, level.GetIndex());

            object saved = settings.Changes.Save();
            PropertyAttribute beam = PropertyAttribute.FindPropertyByString(props, "Beam");
            beam.SetValue(Beam.Wide);
            Assert.Equal(Beam.Wide, settings.BeamWidth);
            settings.Changes.Restore(saved);
            Assert.Equal(Beam.Narrow, settings.BeamWidth);
            Assert.Equal(25, settings.Level);
        }

        [Fact]
        public void PlatformTypeAndWaitCursor()
        {
            Assert.Equal("PocketPC", Win32.PlatformType);
            dir.Write("platform.txt", "Windows CE\n");
            Assert.Equal("Windows CE", Win32.PlatformType);
            Win32.WaitCursor = true;
            Assert.True(Win32.WaitCursor);
            Win32.WaitCursor = false;
            Assert.False(Win32.WaitCursor);
        }
    }
}
