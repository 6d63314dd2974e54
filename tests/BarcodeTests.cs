/*
 * Tests the barcode reader wrapper against a stub directory. Its text files describe the scanners,
 * queued labels, versions and RSM attributes, and its registry text sets the Simulation flag. Most
 * tests open "SCN1:" through Open, which builds the Reader on UiThread and enables it. Reads
 * finish on other threads, so tests poll with Wait.Until. Settings sent with SetParameters are
 * checked through a second Reader on the same name, which shows they outlive one instance. Dispose
 * closes whichever reader a test left in the field, clears the cached device list and disposes the
 * directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Symbol;
using Symbol.Attributes;
using Symbol.Barcode;
using Symbol.Exceptions;
using Xunit;

namespace Tests
{
    public class BarcodeTests : IDisposable
    {
        private readonly StubDir dir = new StubDir();
        /// <summary>
        /// Reader assigned by Open or by a test directly; kept in a field so Dispose closes it even
        /// when an assertion fails.
        /// </summary>
        private Reader reader;

        public void Dispose()
        {
            // Null when a test only used local readers.
            if (reader != null)
                reader.Dispose();
            // This class clears the list after each test and before each enumeration it checks,
            // not at construction.
            ClearDeviceList();
            dir.Dispose();
        }

        // Device.AvailableDevices is kept for the life of the process; tests of enumeration start from scratch.
        private static void ClearDeviceList()
        {
            typeof(Device).GetField("m_AvailableDevices", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        private Reader Open()
        {
            // Only construction goes through UiThread.Run; Enable is called from the test thread.
            reader = UiThread.Run(() => new Reader("SCN1:"));
            reader.Actions.Enable();
            return reader;
        }

        /// <summary>
        /// Reuses rd when one is given, otherwise asks Actions for a new buffer. It then queues the
        /// read and waits until the buffer is no longer pending. Asserting on Wait.Until makes a
        /// read that never completes fail the test instead of returning pending data.
        /// </summary>
        private static ReaderData ReadOne(Reader r, ReaderData rd = null)
        {
            rd = rd ?? (ReaderData)r.Actions.NewReaderData();
            r.Actions.Read(rd);
            Assert.True(Wait.Until(() => !rd.IsPending));
            return rd;
        }

        [Fact]
        public void EnumeratesScannersWithTheSimulationFlag()
        {
            // Each line gives the name, scanner type, transport and then a friendly name that runs
            // to the end of the line, so "SCN2: imager bluetooth BT Imager" gives IMAGER,
            // BLUETOOTH_SSI and "BT Imager".
            dir.Write("scanners.txt", "SCN1: laser internal Internal Laser\nSCN2: imager bluetooth BT Imager\n");
            dir.Registry("[HKEY_LOCAL_MACHINE\\SOFTWARE\\Symbol\\Barcode\\Settings]\n\"Simulation\"=\"Always\"\n");
            ClearDeviceList();
            Device[] all = Device.AvailableDevices;
            // With "Always", the scanners appear in file order followed by the simulated
            // "Simulate" device.
            Assert.Equal(new[] { "SCN1:", "SCN2:", "Simulate" }, Array.ConvertAll(all, d => d.DeviceName));
            Assert.Equal("BT Imager", all[1].FriendlyName);
            Assert.Equal(SCANNER_TYPE.IMAGER, all[1].DeviceType.ScannerType);
            Assert.Equal(TRANSPORT_TYPE.BLUETOOTH_SSI, all[1].DeviceType.TransportType);

            // No scanner and the flag Auto (or missing): the simulated one alone.
            dir.Write("scanners.txt", "");
            // Empty registry text leaves the flag missing.
            dir.Registry("");
            ClearDeviceList();
            Assert.Equal(new[] { "Simulate" }, Array.ConvertAll(Device.AvailableDevices, d => d.DeviceName));
        }

        [Fact]
        public void OpensAndClosesByDefaultNameAndDevice()
        {
            dir.Registry("[HKEY_LOCAL_MACHINE\\SOFTWARE\\Symbol\\Barcode\\Settings]\n\"Simulation\"=\"Never\"\n");
            ClearDeviceList();
            // With "Never", the default constructor opens the first scanner, SCN1:.
            using (Reader r = new Reader())
                Assert.Equal("SCN1:", r.Text);
            using (Reader r = new Reader(Device.AvailableDevices[0]))
                Assert.False(r.Info.IsSimulating);
            // The name is matched regardless of case, and a second Dispose does not throw.
            Reader named = new Reader("scn1:");
            named.Dispose();
            named.Dispose();
            // An unknown name fails at construction, and the exception's Result carries
            // E_SCN_INVALIDDEVICE.
            OperationFailureException e = Assert.Throws<OperationFailureException>(() => new Reader("SCN9:"));
            Assert.Equal((int)Results.E_SCN_INVALIDDEVICE, e.Result);
        }

        [Fact]
        public void EnablesAndDisables()
        {
            reader = UiThread.Run(() => new Reader("SCN1:"));
            // Reading before Enable is rejected with InvalidUsageException.
            Assert.Throws<InvalidUsageException>(() => reader.Actions.Read(reader.Actions.NewReaderData()));
            Assert.Equal(INTERFACE_TYPE.INTERFACE_TYPE_QSNAC, reader.InterfaceParameters.InterfaceType);
            reader.Actions.SetParameters();  // before Enable only changed interface parameters go to the scanner
            reader.Actions.Enable();
            Assert.True(reader.Info.IsEnabled);
            reader.Actions.Disable();
            Assert.False(reader.Info.IsEnabled);
        }

        [Fact]
        public void ReadsALabelThroughReadNotify()
        {
            // Each labels.txt line is a decoder name and the label data; the line is consumed by
            // the read, leaving the file empty, as checked at the end.
            dir.Write("labels.txt", "EAN13 4006381333931\n");
            Open();
            ReaderData got = null;
            // The handler takes the data off the queue with GetNextReaderData on another thread;
            // the test polls got.
            UiThread.Run(() => reader.ReadNotify += (s, e) => got = reader.GetNextReaderData());
            reader.Actions.Read(reader.Actions.NewReaderData());
            Assert.True(Wait.Until(() => got != null));
            Assert.Equal(Results.SUCCESS, got.Result);
            Assert.Equal("4006381333931", got.Text);
            Assert.Equal(DecoderTypes.EAN13, got.Type);
            Assert.Equal("SCN1:", got.Source);
            // The time stamp must fall within a window of -1 to 5 seconds of now.
            Assert.InRange((DateTime.Now - got.TimeStamp).TotalSeconds, -1, 5);
            Assert.Equal("", File.ReadAllText(Path.Combine(dir.Path, "labels.txt")));
        }

        [Fact]
        public void ReadsByPollingTextAndBinary()
        {
            dir.Write("labels.txt", "CODE128 ABC-123\n13 binary\n");
            Open();
            ReaderData rd = ReadOne(reader);
            Assert.Equal("ABC-123", rd.Text);
            Assert.Equal(DecoderTypes.CODE128, rd.Type);
            // A binary buffer of four bytes receives only the first four bytes of "binary", and
            // asking such a buffer for Text throws InvalidDataTypeException.
            ReaderData bin = ReadOne(reader, new ReaderData(ReaderDataTypes.Binary, 4));
            Assert.Equal(4, bin.Length);
            Assert.Equal("bina", System.Text.Encoding.ASCII.GetString(bin.RawData, 0, 4));
            Assert.Throws<InvalidDataTypeException>(() => bin.Text);
        }

        [Fact]
        public void CancelsAPendingReadAndFlushes()
        {
            Open();
            // No labels are queued, so this read stays pending until it is cancelled.
            ReaderData rd = (ReaderData)reader.Actions.NewReaderData();
            reader.Actions.Read(rd);
            Assert.True(rd.IsPending);
            Assert.True(Wait.Until(() => rd.RequestId != 0)); // set by the read thread
            // Cancelling ends the pending state at once and sets Result to CANCELED.
            reader.Actions.CancelRead(rd);
            Assert.False(rd.IsPending);
            Assert.Equal(Results.CANCELED, rd.Result);

            reader.Actions.Read(rd);
            // Reading again into a buffer that is still pending throws InvalidRequestException.
            Assert.Throws<InvalidRequestException>(() => reader.Actions.Read(rd));
            reader.Actions.Flush();
            Assert.False(rd.IsPending);
            Assert.Equal(Results.CANCELED, rd.Result);

            // Several reads pending at once, each on its own pool thread, all end with one Flush.
            ReaderData[] reads = { rd, (ReaderData)reader.Actions.NewReaderData(), (ReaderData)reader.Actions.NewReaderData() };
            // Each of the 40 rounds waits for all three reads to be pending, then requires
            // PendingReads to be 0 immediately after Flush, with every buffer cancelled and none
            // pending.
            for (int round = 0; round < 40; round++)
            {
                foreach (ReaderData r in reads)
                    reader.Actions.Read(r);
                Assert.True(Wait.Until(() => reader.Info.PendingReads == 3));
                reader.Actions.Flush();
                Assert.Equal(0, reader.Info.PendingReads);
                Assert.All(reads, r => Assert.Equal(Results.CANCELED, r.Result));
                Assert.All(reads, r => Assert.False(r.IsPending));
            }
        }

        [Fact]
        public void TogglesTheSoftTrigger()
        {
            Open();
            // The soft trigger starts off after Open, and each toggle flips it.
            Assert.False(reader.Info.SoftTrigger);
            reader.Actions.ToggleSoftTrigger();
            Assert.True(reader.Info.SoftTrigger);
            reader.Actions.ToggleSoftTrigger();
            Assert.False(reader.Info.SoftTrigger);
        }

        [Fact]
        public void NotifiesStatusChanges()
        {
            Open();
            // A concurrent queue because the handler enqueues on another thread while the test
            // reads; the null check matters since GetNextStatus's result is queued unchecked.
            var got = new System.Collections.Concurrent.ConcurrentQueue<BarcodeStatus>();
            UiThread.Run(() => reader.StatusNotify += (s, e) => got.Enqueue(reader.GetNextStatus()));
            reader.Actions.Read(reader.Actions.NewReaderData());
            Assert.True(Wait.Until(() => got.Any(b => b != null && b.State == States.READY)));
            BarcodeStatus ready = got.First(b => b != null && b.State == States.READY);
            Assert.Equal(EventTypes.STATE_CHANGE, ready.Type);
            // The Ready state change arrives typed STATE_CHANGE with the text "State = Ready".
            Assert.Equal("State = Ready", ready.Text);
        }

        [Fact]
        public void KeepsScanAndUpcEanParameters()
        {
            Open();
            // Defaults after Open: foreground scan, local feedback, and success feedback of 200
            // beep time, 2670 frequency and 3000 LED time.
            ScanParamsAPI fresh = reader.Parameters;
            Assert.Equal(ScanTypes.Foreground, fresh.ScanType);
            Assert.Equal(FEEDBACKTYPES.LOCAL, fresh.FeedbackType);
            Assert.Equal(new[] { 200, 2670, 3000 }, new[] { fresh.Feedback.Success.BeepTime, fresh.Feedback.Success.BeepFrequency, fresh.Feedback.Success.LedTime });
            reader.Parameters.CodeIdType = CodeIdTypes.AIM;
            reader.UPCEAN.SecurityLevel = UPCEAN.SecurityLevels.All;
            reader.UPCEAN.SupplementalRetries = 7;
            // Sends the changes to the device; the second Reader sees them only after its own
            // Enable.
            reader.Actions.SetParameters();
            using (Reader other = new Reader("SCN1:"))
            {
                other.Actions.Enable();
                Assert.Equal(CodeIdTypes.AIM, other.Parameters.CodeIdType);
                Assert.Equal(UPCEAN.SecurityLevels.All, other.UPCEAN.SecurityLevel);
                Assert.Equal(7, other.UPCEAN.SupplementalRetries);
            }
        }

        [Fact]
        public void EnablesDecodersAndSetsDecoderParameters()
        {
            Open();
            DecoderAPI d = reader.Decoders;
            Assert.True(d.IsEnabled(DecoderTypes.EAN13));
            // Disabling EAN13 and changing Code 39 parameters are both carried by one
            // SetParameters, while Redundancy keeps its false default.
            d.SetEnabled(DecoderTypes.EAN13, false);
            d.CODE39.FullAscii = true;
            d.CODE39.MaxLength = 20;
            reader.Actions.SetParameters();
            using (Reader other = new Reader("SCN1:"))
            {
                other.Actions.Enable();
                Assert.False(other.Decoders.IsEnabled(DecoderTypes.EAN13));
                Assert.True(other.Decoders.IsEnabled(DecoderTypes.CODE39));
                Assert.True(other.Decoders.CODE39.FullAscii);
                Assert.False(other.Decoders.CODE39.Redundancy);
                Assert.Equal(20, other.Decoders.CODE39.MaxLength);
            }
        }

        [Fact]
        public void DescribesDecodersForSettingScreens()
        {
            Open();
            DecoderAPI d = reader.Decoders;
            // Properties are looked up by their display string; "Code 39" is a class property
            // whose SubClass.i holds the CODE39 decoder value.
            PropertyAttribute code39 = PropertyAttribute.FindPropertyByString(d.GetProperties(), "Code 39");
            Assert.True(code39.IsClass);
            Assert.Equal((int)DecoderTypes.CODE39, code39.SubClass.i);
            API sub = code39.GetSubClass(d);
            Assert.True(sub.IsSupported);
            PropertyAttribute fullAscii = PropertyAttribute.FindPropertyByString(sub.GetProperties(), "Full ASCII");
            // For the Full ASCII property, index 1 stands for true, shown by FullAscii reading
            // true and GetIndex giving back 1.
            fullAscii.SetIndex(sub, 1);
            Assert.True(d.CODE39.FullAscii);
            Assert.Equal(1, fullAscii.GetIndex(sub));
            // EAN13 has no parameter list, so GetProperties gives null.
            Assert.Null(d.EAN13.GetProperties());
            // Title builds the screen heading by appending " Parameters" to the display string.
            Assert.Equal("Code 39 Parameters", d.Title("Code 39"));
        }

        [Fact]
        public void KeepsReaderAndInterfaceParameters()
        {
            Open();
            Assert.Equal(READER_TYPE.READER_TYPE_LASER, reader.ReaderParameters.ReaderType);
            reader.ReaderParameters.ReaderSpecific.LaserSpecific.BeamTimer = 2500;
            reader.ReaderParameters.ReaderSpecific.LaserSpecific.SameSymbolTimeout = 700;
            Assert.Equal(INTERFACE_TYPE.INTERFACE_TYPE_QSNAC, reader.InterfaceParameters.InterfaceType);
            reader.InterfaceParameters.InterfaceSpecific.QSNACSpecific.EnableSettlingTime = 40;
            reader.Actions.SetParameters();
            using (Reader other = new Reader("SCN1:"))
            {
                other.Actions.Enable();
                Assert.Equal(2500, other.ReaderParameters.ReaderSpecific.LaserSpecific.BeamTimer);
                Assert.Equal(700, other.ReaderParameters.ReaderSpecific.LaserSpecific.SameSymbolTimeout);
                // EnableSettlingTime is unsigned, hence the 40u.
                Assert.Equal(40u, other.InterfaceParameters.InterfaceSpecific.QSNACSpecific.EnableSettlingTime);
            }
        }

        [Fact]
        public void GivesDeviceInfoAndVersions()
        {
            dir.Write("scanners.txt", "SCN1: imager internal Imager\n");
            // Each version is a 32-bit value: the high word becomes the major part and the low
            // word two digits, so 0x00020015 gives "2.15".
            dir.Write("scanner_versions.txt", "hardware=0x00020015\ndecoder=0x00030001\npdd=0x00040002\nmdd=0x00050003\ncapi=0x00060004\n");
            Open();
            Assert.Contains(DecoderTypes.PDF417, reader.Info.Decoders);
            // An imager lists PDF417 but not POINTER, can show a view finder, and has an image
            // rectangle 640 wide.
            Assert.DoesNotContain(DecoderTypes.POINTER, reader.Info.Decoders);
            Assert.True(reader.Info.ViewFinderCapable);
            Assert.Equal(640, reader.Info.MaxImageRect.Right);
            Assert.Equal(READER_TYPE.READER_TYPE_IMAGER, reader.ReaderParameters.ReaderType);
            var v = reader.Version;
            Assert.Equal(new[] { "2.15", "3.01", "4.02", "5.03", "6.04" }, new[] { v.Hardware, v.Decoder, v.PDD, v.MDD, v.CAPI });
        }

        [Fact]
        public void GivesRemoteFeedbackAndRsmAttributes()
        {
            // Each rsm.txt line is an attribute name and its value; three lines give three
            // supported attributes, and the serial number is unsupported because it is absent.
            dir.Write("rsm.txt", "MODEL_NUMBER LS1234\nBT_FRIENDLY_NAME Ring\nRECONNECT_ATTEMPTS 6\n");
            Open();
            reader.Actions.DoRemoteFeedBack(new Actions.RemoteFeedbackParams { BeepTime = 100, BeepFrequency = 3000, LEDTime = 50, WaveFile = "ok.wav" });
            // The feedback call is recorded as one line naming the device, the beep and LED
            // settings with their patterns, and the wave file.
            Assert.Equal("SCN1: beep 100 ms 3000 Hz pattern 0, led 50 ms pattern 0, wave 'ok.wav'\n", File.ReadAllText(Path.Combine(dir.Path, "feedback.txt")));

            Assert.Equal(3, reader.RSM.SupportedAttribs.Length);
            Assert.False(reader.RSM.SerialNumber.IsSupported);
            Assert.Equal("LS1234", reader.RSM.ModelNumber.CurrentValue);
            // Setting the current value leaves the factory default from rsm.txt in place.
            reader.RSM.BluetoothFriendlyName.CurrentValue = "Scanner 7";
            Assert.Equal("Scanner 7", reader.RSM.BluetoothFriendlyName.CurrentValue);
            Assert.Equal("Ring", reader.RSM.BluetoothFriendlyName.FactoryDefaultValue);
            Assert.Equal(6, reader.RSM.ReconnectAttempts.CurrentValue);
        }

        [Fact]
        public void RestoresASettingsSnapshot()
        {
            Open();
            // SaveEx(true) returns an opaque snapshot. Restore followed by SetParameters and then
            // GetParameters must bring back the values from the snapshot: no security, no code ID,
            // CODABAR enabled and CLSI editing off.
            object saved = reader.Changes.SaveEx(true);
            reader.UPCEAN.SecurityLevel = UPCEAN.SecurityLevels.All;
            reader.Parameters.CodeIdType = CodeIdTypes.Symbol;
            reader.Decoders.SetEnabled(DecoderTypes.CODABAR, false);
            reader.Decoders.CODABAR.ClsiEditing = true;
            reader.Actions.SetParameters();
            reader.Changes.Restore(saved);
            reader.Actions.SetParameters();
            reader.Actions.GetParameters();
            Assert.Equal(UPCEAN.SecurityLevels.None, reader.UPCEAN.SecurityLevel);
            Assert.Equal(CodeIdTypes.None, reader.Parameters.CodeIdType);
            Assert.True(reader.Decoders.IsEnabled(DecoderTypes.CODABAR));
            Assert.False(reader.Decoders.CODABAR.ClsiEditing);
        }

        [Fact]
        public void SimulatedReaderCountsItsLabels()
        {
            // With no scanners and no registry text, only the simulated device is listed and the
            // default constructor opens it.
            dir.Write("scanners.txt", "");
            ClearDeviceList();
            reader = new Reader();
            reader.Actions.Enable();
            Assert.Equal(Symbol.Generic.Device.SIMULATE, reader.Text);
            ReaderData rd = ReadOne(reader);
            // The simulated reader returns a counter as label text, "1" then "2", with source
            // "SIM1:Simulated", even when the same buffer is reused.
            Assert.Equal("1", rd.Text);
            Assert.Equal("SIM1:Simulated", rd.Source);
            Assert.Equal("2", ReadOne(reader, rd).Text);
            Assert.True(reader.Decoders.IsEnabled(DecoderTypes.UPCA));
        }
    }
}
