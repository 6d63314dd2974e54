/*
 * Exercises the Symbol core library against seeded device data: a message window that carries
 * notifications from any thread to the thread that created it, helpers for event handler chains,
 * registry and string marshalling wrappers, event waits, the simulation flag, barcode properties
 * set through their attributes, and the platform and cursor queries. Each test instance owns a
 * StubDir whose Registry and Write calls seed what the library reads, and Dispose removes it when
 * the test ends. Objects bound to a window are created inside UiThread.Run, so their handlers run
 * on that one thread. Results that arrive asynchronously are polled with Wait.Until.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using Symbol;
using Symbol.Attributes;
using Symbol.Barcode;
using Symbol.Marshaller;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts with a fresh StubDir and
    /// never sees another test's registry or files.
    /// </summary>
    public class CoreTests : IDisposable
    {
        private readonly StubDir dir = new StubDir();
        /// <summary>
        /// Parent handle for opening keys by path below the local machine root.
        /// </summary>
        private static readonly IntPtr HKLM = new IntPtr((int)Win32.RegKeyHandles.HKEY_LOCAL_MACHINE);

        public void Dispose()
        {
            dir.Dispose();
        }

        [Fact]
        public void NotifyFromWorkerThreadsReachesTheHandlerInOrder()
        {
            List<object> received = new List<object>();
            // The handler must later report this same thread id, which shows that notifications
            // sent from worker threads are handled on the thread that built the window.
            int handlerThread = -1, uiThread = UiThread.Run(() => Thread.CurrentThread.ManagedThreadId);
            SymbolMessageWindow window = null;
            // window is declared first and assigned here because the handler's closure reads it;
            // notifications only start after construction, so it is set before any handler runs.
            window = UiThread.Run(() => new SymbolMessageWindow(e =>
            {
                handlerThread = Thread.CurrentThread.ManagedThreadId;
                // GetNextObject takes the object queued by the matching DoNotify call, one per
                // notification. received is locked because Wait.Until reads it from the test
                // thread.
                lock (received) received.Add(window.GetNextObject());
            }));
            Thread[] workers = new Thread[3];
            for (int t = 0; t < workers.Length; t++)
            {
                // Copies the loop variable so each worker captures its own id rather than the
                // final value of t.
                int id = t;
                // Values encode their sender: worker 2 posts 200 to 219, so value / 100 gives back
                // the worker.
                workers[t] = new Thread(() => { for (int i = 0; i < 20; i++) window.DoNotify(id * 100 + i); });
                workers[t].Start();
            }
            foreach (Thread w in workers) w.Join();
            // Three workers times 20 posts gives 60. Delivery is asynchronous, so the count must
            // be awaited even after every worker has been joined.
            Assert.True(Wait.Until(() => { lock (received) return received.Count == 60; }));
            Assert.Equal(uiThread, handlerThread);
            for (int t = 0; t < 3; t++)
            {
                // Posts from different workers interleave in any order, so only the order inside
                // each worker's own values is checked. For t = 1 the filter keeps 100 to 119,
                // which must appear in sequence.
                List<int> mine = received.ConvertAll(o => (int)o).FindAll(n => n / 100 == t);
                Assert.Equal(20, mine.Count);
                for (int i = 0; i < 20; i++) Assert.Equal(t * 100 + i, mine[i]);
            }
            window.Dispose();
        }

        [Fact]
        public void EachNoticeWithTheSharedEmptyArgsReachesTheHandler()
        {
            int calls = 0;
            SymbolMessageWindow window = null;
            // The handler drains one queued object per call. calls is only changed on the UI
            // thread, so the test also reads it through UiThread.Run.
            window = UiThread.Run(() => new SymbolMessageWindow(e => { window.GetNextObject(); calls++; }));
            // The same EventArgs.Empty instance is posted twice from the UI thread itself; both
            // posts must still produce a handler call rather than being merged.
            UiThread.Run(() => { window.DoNotify(EventArgs.Empty); window.DoNotify(EventArgs.Empty); });
            Assert.True(Wait.Until(() => UiThread.Run(() => calls) == 2));
            window.Dispose();
        }

        [Fact]
        public void EventHandlerHelpersAddOnceAndRemoveAll()
        {
            int calls = 0;
            // a adds 1 and b adds 10, so the total of calls shows which delegates ran.
            EventHandler a = (s, e) => calls++, b = (s, e) => calls += 10, chain = null;
            SymbolMessageWindow.AddToEventHandler(ref chain, a);
            // The second add of a is ignored, so one invocation gives 1 + 10 = 11 rather than 12.
            SymbolMessageWindow.AddToEventHandler(ref chain, a);
            SymbolMessageWindow.AddToEventHandler(ref chain, b);
            chain(null, EventArgs.Empty);
            Assert.Equal(11, calls);
            // After a is removed only b runs, which takes calls from 11 to 21.
            SymbolMessageWindow.RemoveFromEventHandler(ref chain, a);
            chain(null, EventArgs.Empty);
            Assert.Equal(21, calls);
            // The test expects that adding a null handler leaves the chain null, with b gone as
            // well.
            SymbolMessageWindow.AddToEventHandler(ref chain, null);
            Assert.Null(chain);
        }

        [Fact]
        public void RegistryHelpersRoundTrip()
        {
            IntPtr key;
            int disposition = 0;
            // A result of 0 is success. Because the key does not exist yet, the disposition
            // reports that it was newly created.
            Assert.Equal(0, Win32.W32RegCreateKey(HKLM, "\\Software\\Test\\Settings", 0, null, 0, 0, null, out key, ref disposition));
            Assert.Equal((int)Win32.RegDispositionType.REG_CREATED_NEW_KEY, disposition);
            Assert.Equal(0, Win32.W32RegSetString(key, "Name", "scanner"));
            // -1 is stored as a DWORD and read back as -1 further down, so signed values survive
            // the 32-bit round trip.
            Assert.Equal(0, Win32.W32RegSetDWORD(key, "Level", -1));
            IntPtr sub;
            // Creates a single subkey so that enumeration has exactly one entry.
            Win32.W32RegCreateKey(key, "Child", 0, null, 0, 0, null, out sub, ref disposition);
            Win32.W32RegCloseKey(sub);
            Win32.W32RegCloseKey(key);

            // The same path without its leading backslash opens the key created above, so both
            // spellings name one key.
            Assert.Equal(0, Win32.W32RegCreateKey(HKLM, "Software\\Test\\Settings", 0, null, 0, 0, null, out key, ref disposition));
            Assert.Equal((int)Win32.RegDispositionType.REG_OPENED_EXISTING_KEY, disposition);
            string s = null;
            int n;
            Assert.Equal(0, Win32.W32RegQueryString(key, "Name", ref s));
            Assert.Equal("scanner", s);
            Assert.Equal(0, Win32.W32RegQueryDword(key, "Level", out n));
            Assert.Equal(-1, n);
            // Index 0 returns the only subkey. Index 1 fails and sets the out string to null.
            Assert.Equal(0, Win32.W32EnumerateKey(key, 0, out s));
            Assert.Equal("Child", s);
            Assert.NotEqual(0, Win32.W32EnumerateKey(key, 1, out s));
            Assert.Null(s);
            // When a value is missing, the query fails and leaves the ref argument untouched,
            // which "kept" surviving shows.
            s = "kept";
            Assert.NotEqual(0, Win32.W32RegQueryString(key, "Missing", ref s));
            Assert.Equal("kept", s);
            Win32.W32RegCloseKey(key);

            // Unlike create, open fails for a key that was never made.
            Assert.NotEqual(0, Win32.W32RegOpenKey(HKLM, "Software\\Test\\Missing", 0, 0, out key));
        }

        [Fact]
        public void AStringThatFillsItsFieldReadsBackWithoutTheNextField()
        {
            IntPtr block = SymbolMarshal.AllocHGlobal(16);
            // "abcd" fills its 4-character field with no room for a terminator. The return value
            // is the offset where the next field starts.
            int next = SymbolMarshal.MarshalStringTo(block, 0, "abcd", 4);
            // "xy" is written right after it, so a reader that scanned on for a terminator would
            // run into this field.
            SymbolMarshal.MarshalStringTo(block, next, "xy", 4);
            string s = null;
            // Reading stops at the field width of 4 and returns the same next offset, so "abcd"
            // comes back without "xy" appended.
            Assert.Equal(next, SymbolMarshal.UnmarshalStringFrom(block, 0, ref s, 4));
            Assert.Equal("abcd", s);
            SymbolMarshal.FreeHGlobal(block);
        }

        [Fact]
        public void SimulationFlagComesFromTheRegistry()
        {
            // Three keys use the exact spellings, one uses lower case, and one stores the word
            // under a different value name.
            dir.Registry("[HKEY_LOCAL_MACHINE\\Software\\A]\n\"Simulation\"=\"Always\"\n" +
                         "[HKEY_LOCAL_MACHINE\\Software\\N]\n\"Simulation\"=\"Never\"\n" +
                         "[HKEY_LOCAL_MACHINE\\Software\\U]\n\"Simulation\"=\"Auto\"\n" +
                         "[HKEY_LOCAL_MACHINE\\Software\\L]\n\"Simulation\"=\"always\"\n" +
                         "[HKEY_LOCAL_MACHINE\\Software\\E]\n\"Other\"=\"Always\"\n");
            Assert.Equal(Win32.SimulationFlagType.Always, Win32.GetSimulationFlag("\\Software\\A"));
            Assert.Equal(Win32.SimulationFlagType.Never, Win32.GetSimulationFlag("\\Software\\N"));
            Assert.Equal(Win32.SimulationFlagType.Auto, Win32.GetSimulationFlag("\\Software\\U"));
            // The match is case sensitive, so "always" gives error.
            Assert.Equal(Win32.SimulationFlagType.error, Win32.GetSimulationFlag("\\Software\\L"));
            Assert.Equal(Win32.SimulationFlagType.error, Win32.GetSimulationFlag("\\Software\\E"));
            // A missing key and a missing value both give error, not Auto.
            Assert.Equal(Win32.SimulationFlagType.error, Win32.GetSimulationFlag("\\Software\\Missing"));
        }

        [Fact]
        public void PropertiesAreFoundSetSavedAndRestoredThroughTheirAttributes()
        {
            using (Reader reader = UiThread.Run(() => new Reader("SCN1:")))
            {
                // Actions are enabled before any parameter is read or written.
                reader.Actions.Enable();
                UPCEANParamsAPI upcean = reader.UPCEAN;
                PropertyAttribute[] props = upcean.GetProperties();
                // The property is found by its display string among the attributes that
                // GetProperties returns.
                PropertyAttribute retries = PropertyAttribute.FindPropertyByString(props, "Supplemental Retries");
                // The allowed values run from 2 to 10, so index i stands for the value i + 2.
                Assert.Equal(new[] { "2", "3", "4", "5", "6", "7", "8", "9", "10" }, retries.ValueStrings);
                // Index 3 selects "5", so the reader property becomes 5 and GetIndex maps it back
                // to 3.
                retries.SetIndex(3);
                Assert.Equal(5, upcean.SupplementalRetries);
                Assert.Equal(3, retries.GetIndex());

                // Snapshot taken while SecurityLevel is None and retries is 5.
                object saved = upcean.Changes.SaveEx(false);
                PropertyAttribute level = PropertyAttribute.FindPropertyByString(props, "Security Level");
                level.SetValue(UPCEAN.SecurityLevels.All);
                retries.SetIndex(0);
                Assert.Equal(UPCEAN.SecurityLevels.All, upcean.SecurityLevel);
                // Restore rolls back both changes: the security level and retries, which index 0
                // had set to 2.
                upcean.Changes.Restore(saved);
                Assert.Equal(UPCEAN.SecurityLevels.None, upcean.SecurityLevel);
                Assert.Equal(5, upcean.SupplementalRetries);
            }
        }

        [DllImport("coredll.dll")]
        private static extern IntPtr SetCursor(IntPtr cursor);
        [DllImport("coredll.dll")]
        private static extern IntPtr LoadCursor(IntPtr instance, IntPtr id);

        /// <summary>The cursor the stand-in shows now (SetCursor gives back the one it replaces).</summary>
        private static IntPtr ShownCursor()
        {
            // SetCursor returns the cursor it replaces, so setting Zero and then putting the old
            // one back reads the current cursor and leaves it unchanged.
            IntPtr shown = SetCursor(IntPtr.Zero);
            SetCursor(shown);
            return shown;
        }

        [Fact]
        public void WaitsForWhicheverOfSeveralEventsIsSet()
        {
            // The test relies on b, the event built with true first, staying signalled after a
            // satisfied wait, while a and c are cleared by one.
            using (Win32.W32Event a = new Win32.W32Event(false, false), b = new Win32.W32Event(true, false), c = new Win32.W32Event(false, false))
            {
                Win32.W32Event[] all = { a, b, c };
                // 258 is the Win32 WAIT_TIMEOUT result, and a timeout of 0 just polls.
                Assert.Equal(258, Win32.W32WaitForMultipleObjects(all, false, 0));
                b.SetEvent();
                // A wait for any event returns the index of the signalled one: 1 for b.
                Assert.Equal(1, Win32.W32WaitForMultipleObjects(all, false, 100));
                // Waiting for all of them still times out while a and c are unset.
                Assert.Equal(258, Win32.W32WaitForMultipleObjects(all, true, 0));
                a.SetEvent();
                c.SetEvent();
                // Once all three are set, the wait for all returns 0 and consumes a and c.
                Assert.Equal(0, Win32.W32WaitForMultipleObjects(all, true, 100));
                // Only b is still signalled afterwards, so a wait for any returns 1.
                Assert.Equal(1, Win32.W32WaitForMultipleObjects(all, false, 0));
                b.ResetEvent();
                // After ResetEvent, even a single wait on b times out.
                Assert.Equal(258, Win32.W32WaitForSingleObject(b, 0));
            }
        }

        [Fact]
        public void PlatformTypeAndWaitCursor()
        {
            // With no platform.txt the type reads "PocketPC". Writing the file changes the result
            // at once, so the value is read on every access.
            Assert.Equal("PocketPC", Win32.PlatformType);
            dir.Write("platform.txt", "Windows CE\n");
            Assert.Equal("Windows CE", Win32.PlatformType);
            Win32.WaitCursor = true;
            // A true WaitCursor shows the cursor loaded for id 32514, the standard IDC_WAIT, and
            // false leaves no cursor shown.
            Assert.Equal(LoadCursor(IntPtr.Zero, (IntPtr)32514), ShownCursor());
            Win32.WaitCursor = false;
            Assert.Equal(IntPtr.Zero, ShownCursor());
        }
    }
}
