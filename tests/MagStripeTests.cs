/*
 * Tests for the magnetic stripe reader API, run against stub driver files. The constructor turns
 * on simulation, so the device list holds a real reader and a simulated one. Open creates a reader
 * on the UI thread and hooks its status and read events. Each handler pulls the next status or
 * reader data into the shared events list. Next<T> then waits for the first item of a given type
 * and takes it out. Cards, PIN entries and timeouts are driven by files written during each test.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Symbol.Exceptions;
using Symbol.MagStripe;
using Xunit;

namespace Tests
{
    public class MagStripeTests : IDisposable
    {
        private readonly StubDir dir = new StubDir();
        /// <summary>
        /// Filled by the event handlers on the event thread and read by the test thread, so every
        /// access takes the lock.
        /// </summary>
        private readonly List<object> events = new List<object>();

        public MagStripeTests()
        {
            // The device list is enumerated once per process: every test sees the same reader and the simulated one.
            dir.Registry("[HKEY_LOCAL_MACHINE\\SOFTWARE\\Symbol\\MagStripe\\Settings]\n\"Simulation\"=\"Always\"\n");
        }

        public void Dispose()
        {
            dir.Dispose();
        }

        private Reader Open(int device)
        {
            return UiThread.Run(() =>
            {
                Reader r = new Reader(Device.AvailableDevices[device]);
                // Each notification is answered by fetching exactly one item from the reader's
                // queue.
                r.StatusNotify += (s, e) => { lock (events) events.Add(r.GetNextStatus().State); };
                r.ReadNotify += (s, e) => { lock (events) events.Add(r.GetNextReaderData()); };
                return r;
            });
        }

        /// <summary>Runs the action on the UI thread; false when it has not returned within 5 s.</summary>
        private static bool ReturnsOnUiThread(Action a)
        {
            // A background thread does the waiting, so an action that never returns cannot keep
            // the test process alive. The Join result tells whether it finished within 5000 ms.
            Thread t = new Thread(() => UiThread.Run(a)) { IsBackground = true };
            t.Start();
            return t.Join(5000);
        }

        private T Next<T>() where T : class
        {
            T found = null;
            // Takes the first matching item and removes it, leaving other types in place. Statuses
            // and read data can therefore interleave in any order.
            Assert.True(Wait.Until(() => { lock (events) { found = events.Find(o => o is T) as T; if (found != null) events.Remove(found); return found != null; } }));
            return found;
        }

        [Fact]
        public void ReadersAreListedWithTheSimulatedOne()
        {
            Device[] devices = Device.AvailableDevices;
            Assert.Equal(2, devices.Length);
            Assert.Equal("MSR3000", devices[0].DeviceName);
            Assert.Equal("COM1", devices[0].PortName);
            Assert.Equal("Simulate", devices[1].DeviceName);
        }

        [Fact]
        public void SwipedCardIsReadWithTheSettingsSent()
        {
            Reader reader = Open(0);
            // A stopped status arrives before Enable is called.
            Assert.True(Wait.Until(() => { lock (events) return events.Contains(States.STOPPED); }));   // the first status
            reader.Actions.Enable();
            Assert.True(Wait.Until(() => { lock (events) return events.Contains(States.IDLE); }));
            Assert.True(reader.Info.IsEnabled);
            Assert.False(reader.Info.IsSimulating);
            Assert.Equal("MSR3000.DLL 1.0", reader.Version.DLL);

            MagStripeParams p = reader.Parameters;
            p.Preamble = "<";
            p.Postamble = ">";
            p.Terminator = TerminatorChars.CR_LF_MODE;
            p.TrackSelection = TrackSelections.TRACK_1_2;
            p.TrackSeparator = ';';
            p.LRCSetting = LRCSettings.SEND_LRC;
            p.DecoderMode = DecoderModes.GENERIC_DECODE;
            p.Track1Format = "%B";
            p.Track2Format = ";";
            p.Track3Format = "+";
            // Each setter rejects a value on the spot: an 11-character preamble, a separator above
            // 255, and a 6-character track format.
            Assert.Throws<OperationFailureException>(() => p.Preamble = "12345678901");
            Assert.Throws<OperationFailureException>(() => p.TrackSeparator = 256);
            Assert.Throws<OperationFailureException>(() => p.Track1Format = "123456");

            // In cards.txt, tracks are separated by '|'.
            string card1 = "%B4111111111111111^DOE/JOHN?|;4111111111111111=2512?|;0123?\n";
            dir.Write("cards.txt", card1);
            ReaderData rd = (ReaderData)reader.Actions.NewReaderData();
            reader.Actions.Read(rd);
            ReaderData data = Next<ReaderData>();
            Assert.Same(rd, data);
            Assert.Equal(Symbol.Results.SUCCESS, data.Result);
            // The LRC '^' is the XOR of the characters before it.
            Assert.Equal("<%B4111111111111111^DOE/JOHN?;;4111111111111111=2512?^>\r\n", data.Text);
            // The completed read is no longer counted as pending.
            Assert.Equal(0, reader.Info.PendingReads);

            reader.Actions.Disable();          // the reader keeps the settings sent
            reader.Actions.Enable();
            p = reader.Parameters;
            Assert.Equal("<", p.Preamble);
            Assert.Equal(">", p.Postamble);
            Assert.Equal(TerminatorChars.CR_LF_MODE, p.Terminator);
            Assert.Equal(TrackSelections.TRACK_1_2, p.TrackSelection);
            Assert.Equal(';', p.TrackSeparator);
            Assert.Equal(LRCSettings.SEND_LRC, p.LRCSetting);
            Assert.Equal(DecoderModes.GENERIC_DECODE, p.DecoderMode);
            Assert.Equal(new[] { "%B", ";", "+" }, new[] { p.Track1Format, p.Track2Format, p.Track3Format });

            // A card read before the Disable is not read again: the next read takes the next card swiped.
            dir.Write("cards.txt", card1 + "%B5500000000000004^ROE/JANE?|;5500000000000004=2612?|\n");
            // The same ReaderData object can be submitted again once its earlier read has
            // completed.
            reader.Actions.Read(rd);
            Assert.Equal("<%B5500000000000004^ROE/JANE?;;5500000000000004=2612?H>\r\n", Next<ReaderData>().Text);
            reader.Dispose();
        }

        [Fact]
        public void FlushAndDisposeOnTheUiThreadCancelThePendingReads()
        {
            Reader reader = Open(0);
            reader.Actions.Enable();
            ReaderData first = (ReaderData)reader.Actions.NewReaderData(), second = (ReaderData)reader.Actions.NewReaderData();
            reader.Actions.Read(first);
            // A ReaderData that is already queued cannot be queued again.
            Assert.Throws<InvalidRequestException>(() => reader.Actions.Read(first));
            reader.Actions.Read(second);
            Assert.Equal(2, reader.Info.PendingReads);
            // On the thread the read events go to, as a button of the application would call it.
            Assert.True(ReturnsOnUiThread(() => reader.Actions.Flush()));
            Assert.Equal(0, reader.Info.PendingReads);
            // Canceled reads are still delivered through ReadNotify, in the order they were
            // submitted.
            Assert.Same(first, Next<ReaderData>());
            Assert.Same(second, Next<ReaderData>());
            Assert.Equal(Symbol.Results.CANCELED, first.Result);
            Assert.Equal(Symbol.Results.CANCELED, second.Result);

            ReaderData third = (ReaderData)reader.Actions.NewReaderData(), fourth = (ReaderData)reader.Actions.NewReaderData();
            Assert.True(ReturnsOnUiThread(() =>
            {
                reader.Actions.Read(third);
                reader.Actions.Read(fourth);
                // Disposing with reads still queued cancels them the same way Flush does.
                reader.Dispose();
            }));
            Assert.Same(third, Next<ReaderData>());
            Assert.Same(fourth, Next<ReaderData>());
            Assert.Equal(Symbol.Results.CANCELED, third.Result);
            Assert.Equal(Symbol.Results.CANCELED, fourth.Result);
        }

        [Fact]
        public void PinBlockHoldsTheTypedPin()
        {
            Reader reader = Open(0);
            // Before Enable, the call fails as a usage error.
            Assert.Throws<InvalidUsageException>(() => { byte[] none = new byte[8]; reader.Actions.GetPINBlock("4111111111111111", 0, 30, ref none); });
            reader.Actions.Enable();
            byte[] block = new byte[8];
            // Enabled, but with no pin.txt yet, the call fails in the driver.
            Assert.Throws<OperationFailureException>(() => reader.Actions.GetPINBlock("4111111111111111", 0, 30, ref block));
            dir.Write("pin.txt", "1234\n");
            // The typed PIN is read from pin.txt and the 8-byte block is written back through the
            // ref parameter.
            reader.Actions.GetPINBlock("4111111111111111", 0, 30, ref block);
            Assert.Equal(new byte[] { 0x04, 0x12, 0x25, 0xEE, 0xEE, 0xEE, 0xEE, 0xEE }, block);
            reader.Dispose();
        }

        [Fact]
        public void SimulatedReaderReadsCountingTexts()
        {
            // Index 1 is the simulated reader added by the Simulation flag.
            Reader reader = Open(1);
            reader.Actions.Enable();
            Assert.True(reader.Info.IsSimulating);
            reader.Actions.Read(reader.Actions.NewReaderData());
            // The first simulated read returns "1".
            Assert.Equal("1", Next<ReaderData>().Text);
            reader.Dispose();
        }
    }
}
