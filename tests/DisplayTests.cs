/*
 * Tests the Symbol.Display API. Device.AvailableDevices picks which devices to list from the
 * Simulation value under the display settings key. StandardDisplay applies backlight, intensity
 * and contrast through the driver, while SimulatedDisplay keeps the same settings as DWORD values
 * under that key. Each test seeds the registry through StubDir.Registry before the list is read.
 * Because the list is cached in a static field, the constructor, Dispose and Find all clear it by
 * reflection. Change notification is checked on a display created on the UI thread while a second
 * display on the same device makes the changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Symbol;
using Symbol.Display;
using Symbol.Exceptions;
using Xunit;

namespace Tests
{
    public class DisplayTests : IDisposable
    {
        private readonly StubDir dir = new StubDir();
        /// <summary>
        /// Header line of the seeded registry text; the Simulation value and any extra value lines
        /// are appended after it.
        /// </summary>
        private const string Key = "[HKEY_LOCAL_MACHINE\\SOFTWARE\\Symbol\\Display\\Settings]\n";

        public DisplayTests()
        {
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
            // Nulls the private static m_AvailableDevices cache by name, so the next read of
            // AvailableDevices enumerates the registry again.
            typeof(Device).GetField("m_AvailableDevices", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>
        /// Reseeds the key with the given flag and extra value lines, then returns the one device
        /// of the requested type. Single throws if the flag lists none or more than one of that
        /// type.
        /// </summary>
        private Device Find(string flag, DisplayType type, string values = "")
        {
            // Clears first, so a list cached by an earlier Find in the same test is not reused.
            Forget();
            dir.Registry(Key + "\"Simulation\"=\"" + flag + "\"\n" + values);
            return Device.AvailableDevices.Single(d => d.DisplayType == type);
        }

        /// <summary>
        /// Reads a DWORD straight from the registry rather than through a display, to check what
        /// SimulatedDisplay stored.
        /// </summary>
        private static int Setting(string name)
        {
            IntPtr key;
            int value;
            Win32.W32RegOpenKey(new IntPtr((int)Win32.RegKeyHandles.HKEY_LOCAL_MACHINE), "\\SOFTWARE\\Symbol\\Display\\Settings", 0, 0, out key);
            Win32.W32RegQueryDword(key, name, out value);
            Win32.W32RegCloseKey(key);
            return value;
        }

        /// <summary>
        /// Always lists both devices, Never only the standard one, and Auto or an unset value only
        /// the simulated one. An unknown word gives a null list rather than an empty array.
        /// </summary>
        [Theory]
        [InlineData("Always", "StandardDisplay,SimulatedDisplay")]
        [InlineData("Never", "StandardDisplay")]
        [InlineData("Auto", "SimulatedDisplay")]
        [InlineData(null, "SimulatedDisplay")]
        [InlineData("Off", null)]
        public void ListsDevicesByTheSimulationFlag(string flag, string expected)
        {
            // With a null flag nothing is written, so the key is absent when the list is read.
            if (flag != null)
                dir.Registry(Key + "\"Simulation\"=\"" + flag + "\"\n");
            Device[] devices = Device.AvailableDevices;
            Assert.Equal(expected, devices == null ? null : string.Join(",", devices.Select(d => d.FriendlyName)));
            // The key was never seeded here, yet the flag is expected to read Auto afterwards.
            // Listing devices therefore leaves Auto stored under the key.
            if (flag == null)
                Assert.Equal(Win32.SimulationFlagType.Auto, Win32.GetSimulationFlag("\\SOFTWARE\\Symbol\\Display\\Settings"));
        }

        [Fact]
        public void BacklightTurnsOnAndOff()
        {
            using (StandardDisplay display = new StandardDisplay(Find("Never", DisplayType.StandardDisplay)))
            {
                // Both states are written and read back, so neither can be a fixed answer.
                display.BacklightState = BacklightState.OFF;
                Assert.Equal(BacklightState.OFF, display.BacklightState);
                display.BacklightState = BacklightState.ON;
                Assert.Equal(BacklightState.ON, display.BacklightState);
            }
        }

        [Fact]
        public void IntensityAndContrastStayWithinTheirLevels()
        {
            using (StandardDisplay display = new StandardDisplay(Find("Never", DisplayType.StandardDisplay)))
            {
                // Five levels means the valid range is 0 to 4.
                Assert.Equal(5, display.BacklightIntensityLevels);
                display.BacklightIntensityLevel = 4;
                Assert.Equal(4, display.BacklightIntensityLevel);
                // One past the top level raises OperationFailureException, a negative level raises
                // InvalidUsageException, and neither failed set changes the stored 4.
                Assert.Throws<OperationFailureException>(() => display.BacklightIntensityLevel = 5);
                Assert.Throws<InvalidUsageException>(() => display.BacklightIntensityLevel = -1);
                Assert.Equal(4, display.BacklightIntensityLevel);

                // Eight contrast levels give a range of 0 to 7, and 8 is refused in the same way.
                Assert.Equal(8, display.ContrastLevels);
                display.ContrastLevel = 7;
                Assert.Equal(7, display.ContrastLevel);
                Assert.Throws<OperationFailureException>(() => display.ContrastLevel = 8);
                Assert.Equal(7, display.ContrastLevel);
            }
        }

        [Fact]
        public void ChangeNotifyReportsEachChange()
        {
            Device device = Find("Never", DisplayType.StandardDisplay);
            List<ChangeType> changes = new List<ChangeType>();
            using (StandardDisplay other = new StandardDisplay(device))
            {
                // Settings other than the fields' zero, so a poll that started from zero would report them.
                other.BacklightState = BacklightState.ON;
                other.BacklightIntensityLevel = 3;
                other.ContrastLevel = 2;
                // Created on the UI thread so its change events reach the handler on that thread;
                // other makes every change.
                StandardDisplay display = UiThread.Run(() => new StandardDisplay(device));
                try
                {
                    // Each event takes one status with GetNextStatus and records what changed.
                    UiThread.Run(() => display.ChangeNotify += (s, e) => { lock (changes) changes.Add(((Controller)s).GetNextStatus().Change); });
                    // A quiet 600 ms with no event shows that polling started from the current
                    // nonzero settings rather than from zero.
                    System.Threading.Thread.Sleep(600);
                    lock (changes) Assert.Empty(changes);
                    other.BacklightState = BacklightState.OFF;
                    // Each change is awaited before the next one, so the three are reported one at
                    // a time and in order.
                    Assert.True(Wait.Until(() => { lock (changes) return changes.Count == 1; }));
                    other.BacklightIntensityLevel = 1;
                    Assert.True(Wait.Until(() => { lock (changes) return changes.Count == 2; }));
                    other.ContrastLevel = 3;
                    Assert.True(Wait.Until(() => { lock (changes) return changes.Count == 3; }));
                    // A second quiet period checks that no extra or repeated event follows.
                    System.Threading.Thread.Sleep(600);
                    lock (changes) Assert.Equal("BACKLIGHT,INTENSITY,CONTRAST", string.Join(",", changes));
                }
                finally
                {
                    // Disposed on the UI thread, where it was created.
                    UiThread.Run(() => display.Dispose());
                }
            }
        }

        [Fact]
        public void VersionComesFromTheDriver()
        {
            // The version string is expected to come from the driver.
            using (StandardDisplay display = new StandardDisplay(Find("Never", DisplayType.StandardDisplay)))
                Assert.Equal("1.04", display.Version.CAPIVersion);
        }

        [Fact]
        public void SimulatedDisplayKeepsItsSettingsInTheRegistry()
        {
            // Only BackLightState is seeded, with 1 read as ON; every other setting falls back to
            // its default.
            Device device = Find("Auto", DisplayType.SimulatedDisplay, "\"BackLightState\"=dword:00000001\n");
            using (SimulatedDisplay display = new SimulatedDisplay(device))
            {
                Assert.Equal(BacklightState.ON, display.BacklightState);
                // Defaults: 8 contrast levels, contrast 5, 5 intensity levels and intensity 4.
                Assert.Equal(new[] { 8, 5, 5, 4 }, new[] { display.ContrastLevels, display.ContrastLevel, display.BacklightIntensityLevels, display.BacklightIntensityLevel });
                display.BacklightState = BacklightState.OFF;
                display.BacklightIntensityLevel = 2;
                display.ContrastLevel = 6;
                Assert.Equal("1.0", display.Version.CAPIVersion);
            }
            // Read from the registry after the display is disposed: OFF is stored as 0, along with
            // 2 and 6, so the settings outlive the instance.
            Assert.Equal(new[] { 0, 2, 6 }, new[] { Setting("BacklightState"), Setting("BacklightIntensityLevel"), Setting("ContrastLevel") });
            // A new instance on the same device reads the stored contrast of 6 back.
            using (SimulatedDisplay display = new SimulatedDisplay(device))
                Assert.Equal(6, display.ContrastLevel);
        }
    }
}
