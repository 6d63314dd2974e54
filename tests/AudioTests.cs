/*
 * Tests the audio wrapper against a stub directory. Registry text written through StubDir decides
 * which devices Device.AvailableDevices lists. StandardAudio and SimulatedAudio are then opened on
 * the chosen device, and anything they play is read back from sound.log in that directory. The
 * constructor, Dispose and Find all clear the cached device list by reflection, so each lookup
 * enumerates from the registry text the test just wrote. Change notification is tested with two
 * instances: a subscribed one created on UiThread, and another that changes the shared settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Symbol;
using Symbol.Audio;
using Symbol.Exceptions;
using Xunit;

namespace Tests
{
    public class AudioTests : IDisposable
    {
        private readonly StubDir dir = new StubDir();
        /// <summary>
        /// Registry section header; each value line appended after it must end in a newline, as
        /// Find and the theory build it.
        /// </summary>
        private const string Key = "[HKEY_LOCAL_MACHINE\\SOFTWARE\\Symbol\\Audio\\Settings]\n";

        public AudioTests()
        {
            // Clearing at construction means a list cached by an earlier test is never reused
            // here.
            Forget();
        }

        public void Dispose()
        {
            Forget();
            dir.Dispose();
        }

        // The device list is enumerated once a process; forget it so each test reads the registry anew.
        private static void Forget()
        {
            typeof(Device).GetField("m_AvailableDevices", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>
        /// Single throws unless exactly one listed device has the requested type, so the flag must
        /// yield one device of that type.
        /// </summary>
        private Device Find(string flag, AudioType type, string values = "")
        {
            Forget();
            // Example: Find("Auto", AudioType.SimulatedAudio, "\"EarSaveDelay\"=dword:000001f4\n")
            // writes the header, a Simulation line and the EarSaveDelay line.
            dir.Registry(Key + "\"Simulation\"=\"" + flag + "\"\n" + values);
            return Device.AvailableDevices.Single(d => d.AudioType == type);
        }

        private string[] Sounds()
        {
            string f = Path.Combine(dir.Path, "sound.log");
            // No log file means nothing has been played yet, which gives an empty array rather
            // than a read failure.
            return File.Exists(f) ? File.ReadAllLines(f) : new string[0];
        }

        [Theory]
        [InlineData("Always", "StandardAudio,SimulatedAudio")]
        [InlineData("Never", "StandardAudio")]
        [InlineData("Auto", "SimulatedAudio")]
        [InlineData(null, "SimulatedAudio")]
        [InlineData("Off", null)]
        public void ListsDevicesByTheSimulationFlag(string flag, string expected)
        {
            // With a null flag no registry text is written, so the case checks that a missing
            // value acts as Auto.
            if (flag != null)
                dir.Registry(Key + "\"Simulation\"=\"" + flag + "\"\n");
            Device[] devices = Device.AvailableDevices;
            // Joins the FriendlyName values with commas, or gives null when the list itself is
            // null, which "Off" expects.
            Assert.Equal(expected, devices == null ? null : string.Join(",", devices.Select(d => d.FriendlyName)));
            if (flag == null)
                Assert.Equal(Win32.SimulationFlagType.Auto, Win32.GetSimulationFlag("\\SOFTWARE\\Symbol\\Audio\\Settings"));
        }

        [Fact]
        public void BeeperVolumeStaysWithinItsLevels()
        {
            using (StandardAudio audio = new StandardAudio(Find("Never", AudioType.StandardAudio)))
            {
                // Four levels allow 0 to 3. Setting 4 fails with OperationFailureException, a
                // negative value with InvalidUsageException, and neither failure changes the
                // stored 0.
                Assert.Equal(4, audio.BeeperVolumeLevels);
                audio.BeeperVolume = 3;
                Assert.Equal(3, audio.BeeperVolume);
                audio.BeeperVolume = 0;
                Assert.Equal(0, audio.BeeperVolume);
                Assert.Throws<OperationFailureException>(() => audio.BeeperVolume = 4);
                Assert.Throws<InvalidUsageException>(() => audio.BeeperVolume = -1);
                Assert.Equal(0, audio.BeeperVolume);
            }
        }

        [Fact]
        public void EarSaveDelayReadsBack()
        {
            using (StandardAudio audio = new StandardAudio(Find("Never", AudioType.StandardAudio)))
            {
                audio.EarSaveDelay = 1500;
                Assert.Equal(1500, audio.EarSaveDelay);
                Assert.Throws<InvalidUsageException>(() => audio.EarSaveDelay = -5);
            }
        }

        [Fact]
        public void PlaysToneAndWaveFile()
        {
            Directory.CreateDirectory(Path.Combine(dir.Path, "Windows"));
            // A 12-byte file; the log records each wave's path with its byte length, hence the 12
            // below.
            File.WriteAllBytes(Path.Combine(dir.Path, "Windows", "beep.wav"), new byte[] { 0x52, 0x49, 0x46, 0x46, 36, 0, 0, 0, 0x57, 0x41, 0x56, 0x45 });
            using (StandardAudio audio = new StandardAudio(Find("Never", AudioType.StandardAudio)))
            {
                // The log line lists these two arguments in reverse order: (150, 2000) is logged
                // as "tone 2000 150".
                audio.PlayAudio(150, 2000);
                // With zero for both numbers and a file name, the file is played as a wave, logged
                // the same as PlayWaveFile.
                audio.PlayAudio(0, 0, "\\Windows\\beep.wav");
                audio.PlayWaveFile("\\Windows\\beep.wav");
                Assert.Equal(new[] { "tone 2000 150", "wave \\Windows\\beep.wav 12", "wave \\Windows\\beep.wav 12" }, Sounds());
                // A file that does not exist fails through both entry points with
                // OperationFailureException.
                Assert.Throws<OperationFailureException>(() => audio.PlayWaveFile("\\Windows\\none.wav"));
                Assert.Throws<OperationFailureException>(() => audio.PlayAudio(0, 0, "\\Windows\\none.wav"));
                Assert.Throws<InvalidUsageException>(() => audio.PlayAudio(-1, 2000));
            }
        }

        [Fact]
        public void ChangeNotifyReportsVolumeAndEarSaveDelay()
        {
            Device device = Find("Never", AudioType.StandardAudio);
            List<ChangeType> changes = new List<ChangeType>();
            using (StandardAudio other = new StandardAudio(device))
            {
                // Settings other than the fields' zero, so a poll that started from zero would report them.
                other.BeeperVolume = 1;
                // The instance under test is created, subscribed and disposed through
                // UiThread.Run; only other changes settings.
                StandardAudio audio = UiThread.Run(() => new StandardAudio(device));
                try
                {
                    // The handler runs off the test thread, so the list is locked both here and
                    // wherever it is read.
                    UiThread.Run(() => audio.ChangeNotify += (s, e) => { lock (changes) changes.Add(((Controller)s).GetNextStatus().Change); });
                    // A quiet interval with no change made must produce no notification.
                    System.Threading.Thread.Sleep(600);
                    lock (changes) Assert.Empty(changes);
                    other.BeeperVolume = 2;
                    // Each single change on other must be reported once; the count is awaited
                    // before the next change.
                    Assert.True(Wait.Until(() => { lock (changes) return changes.Count == 1; }));
                    other.EarSaveDelay = other.EarSaveDelay + 100;
                    Assert.True(Wait.Until(() => { lock (changes) return changes.Count == 2; }));
                    // A second quiet interval shows no extra report follows, before the order of
                    // the two reports is checked.
                    System.Threading.Thread.Sleep(600);
                    lock (changes) Assert.Equal("BeeperVolume,EarSaveDelay", string.Join(",", changes));
                }
                finally
                {
                    UiThread.Run(() => audio.Dispose());
                }
            }
        }

        [Fact]
        public void VersionComesFromTheDriver()
        {
            using (StandardAudio audio = new StandardAudio(Find("Never", AudioType.StandardAudio)))
            {
                Assert.Equal("1.02", audio.Version.CAPIVersion);
                Assert.Equal("1.02", audio.Version.NotifyAPIVersion);
            }
        }

        [Fact]
        public void SimulatedAudioKeepsItsSettingsInTheRegistry()
        {
            // dword 0x1f4 is 500, read back as EarSaveDelay below; BeeperVolumeLevels and
            // BeeperVolume come out as 5 and 3.
            Device device = Find("Auto", AudioType.SimulatedAudio, "\"EarSaveDelay\"=dword:000001f4\n");
            using (SimulatedAudio audio = new SimulatedAudio(device))
            {
                Assert.Equal(500, audio.EarSaveDelay);
                Assert.Equal(5, audio.BeeperVolumeLevels);
                Assert.Equal(3, audio.BeeperVolume);
                audio.BeeperVolume = 9;
                audio.EarSaveDelay = 250;
                Assert.Equal("1.0", audio.Version.CAPIVersion);
                Assert.Throws<InvalidUsageException>(() => audio.BeeperVolume = -1);
            }
            // A new instance on the same device reads back 9 and 250, so the values written by the
            // first instance persist in the registry.
            using (SimulatedAudio audio = new SimulatedAudio(device))
            {
                Assert.Equal(9, audio.BeeperVolume);
                Assert.Equal(250, audio.EarSaveDelay);
                // PlayAudio without a file name fails until Windows\decode.wav exists, and then
                // plays that file.
                Assert.Throws<OperationFailureException>(() => audio.PlayAudio(100, 100));
                Directory.CreateDirectory(Path.Combine(dir.Path, "Windows"));
                File.WriteAllBytes(Path.Combine(dir.Path, "Windows", "decode.wav"), new byte[] { 0x52, 0x49, 0x46, 0x46, 0, 0, 0, 0, 0x57, 0x41, 0x56, 0x45 });
                audio.PlayAudio(100, 100);
                Assert.Equal(new[] { "wave \\Windows\\decode.wav 12" }, Sounds());
                // One byte longer than decode.wav, so the logged size of 13 shows that the named
                // file was played.
                File.WriteAllBytes(Path.Combine(dir.Path, "Windows", "beep.wav"), new byte[] { 0x52, 0x49, 0x46, 0x46, 0, 0, 0, 0, 0x57, 0x41, 0x56, 0x45, 0 });
                audio.PlayAudio(100, 100, "\\Windows\\beep.wav");
                Assert.Equal("wave \\Windows\\beep.wav 13", Sounds().Last());
            }
        }
    }
}
