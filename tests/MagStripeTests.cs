using System;
using System.Collections.Generic;
using Symbol.Exceptions;
using Symbol.MagStripe;
using Xunit;

namespace Tests
{
    public class MagStripeTests : IDisposable
    {
        private readonly StubDir dir = new StubDir();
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
                r.StatusNotify += (s, e) => { lock (events) events.Add(r.GetNextStatus().State); };
                r.ReadNotify += (s, e) => { lock (events) events.Add(r.GetNextReaderData()); };
                return r;
            });
        }

        private T Next<T>() where T : class
        {
            T found = null;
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
            Assert.Throws<OperationFailureException>(() => p.Preamble = "12345678901");
            Assert.Throws<OperationFailureException>(() => p.TrackSeparator = 256);

            dir.Write("cards.txt", "%B4111111111111111^DOE/JOHN?|;4111111111111111=2512?|;0123?\n");
            ReaderData rd = (ReaderData)reader.Actions.NewReaderData();
            reader.Actions.Read(rd);
            ReaderData data = Next<ReaderData>();
            Assert.Same(rd, data);
            Assert.Equal(Symbol.Results.SUCCESS, data.Result);
            Assert.Equal("<%B4111111111111111^DOE/JOHN?;;4111111111111111=2512?>\r\n", data.Text);
            Assert.Equal(0, reader.Info.PendingReads);

            reader.Actions.Disable();          // the reader keeps the settings sent
            reader.Actions.Enable();
            Assert.Equal(TrackSelections.TRACK_1_2, reader.Parameters.TrackSelection);
            Assert.Equal("<", reader.Parameters.Preamble);
            Assert.Equal(';', reader.Parameters.TrackSeparator);
            reader.Dispose();
        }

        [Fact]
        public void FlushCancelsThePendingRead()
        {
            Reader reader = Open(0);
            reader.Actions.Enable();
            ReaderData rd = (ReaderData)reader.Actions.NewReaderData();
            reader.Actions.Read(rd);
            Assert.Equal(1, reader.Info.PendingReads);
            Assert.Throws<InvalidRequestException>(() => reader.Actions.Read(rd));
            reader.Actions.Flush();
            Assert.Equal(0, reader.Info.PendingReads);
            Assert.Equal(Symbol.Results.CANCELED, Next<ReaderData>().Result);
            reader.Dispose();
        }

        [Fact]
        public void PinBlockHoldsTheTypedPin()
        {
            Reader reader = Open(0);
            Assert.Throws<InvalidUsageException>(() => { byte[] none = new byte[8]; reader.Actions.GetPINBlock("4111111111111111", 0, 30, ref none); });
            reader.Actions.Enable();
            byte[] block = new byte[8];
            Assert.Throws<OperationFailureException>(() => reader.Actions.GetPINBlock("4111111111111111", 0, 30, ref block));
            dir.Write("pin.txt", "1234\n");
            reader.Actions.GetPINBlock("4111111111111111", 0, 30, ref block);
            Assert.Equal(new byte[] { 0x04, 0x12, 0x25, 0xEE, 0xEE, 0xEE, 0xEE, 0xEE }, block);
            reader.Dispose();
        }

        [Fact]
        public void SimulatedReaderReadsCountingTexts()
        {
            Reader reader = Open(1);
            reader.Actions.Enable();
            Assert.True(reader.Info.IsSimulating);
            reader.Actions.Read(reader.Actions.NewReaderData());
            Assert.Equal("1", Next<ReaderData>().Text);
            reader.Dispose();
        }
    }
}
