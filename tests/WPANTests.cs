/*
 * Runs the Bluetooth wrapper BT against each of its two stacks, MS_STACK and SS_STACK, chosen
 * through the SSStack registry value before each instance is built. The constructor writes the
 * device input files (OEM info, found devices with their classes and services, local radio data,
 * COM ports and DLL versions) plus the SS settings and one saved profile, and Dispose deletes both
 * registry trees and the folder. Instances are created on UiThread. The tests cover radio modes,
 * local info, discovery with filters, events and cancelling, custom devices, pairing, serial ports
 * and the stack choice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Symbol.WPAN.Bluetooth;
using Xunit;
using BT = Symbol.WPAN.Bluetooth.Bluetooth;

namespace Tests
{
    public class WPANTests : IDisposable
    {
        private readonly StubDir dir = new StubDir();
        /// <summary>
        /// Root of the SS stack's settings. Its BTExplorer subkeys hold the radio modes and the
        /// saved profiles.
        /// </summary>
        private const string Ss = @"Software\Stonestreet One";

        /// <summary>
        /// The folder is set only when none is given yet, so an outside setting wins. The static
        /// constructor runs once, before the first test.
        /// </summary>
        static WPANTests()
        {
            // The API keeps its settings in the host registry (Mono's); give it a folder of its own.
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "wpan-registry"));
        }

        public WPANTests()
        {
            // OnlySupportedDevicesAndValidClassFilters overwrites this file to check that an
            // unsupported OEM text is refused.
            dir.Write("oeminfo.txt", "PRITATRO handheld\n");
            // Two found devices, each with an address and a name. The printer's trailing 1234
            // matches the PIN that pairing accepts in the tests.
            dir.Write("bt_devices.txt", "001122334455 Printer 1234\n00AABBCCDDEE Scanner\n");
            // Class-of-device values: 000680 gives the printer IMAGING / IMAGING_PRINTER, and
            // 000540 is the scanner, which the PERIPHERAL keyboard filter keeps.
            dir.Write("bt_classes.txt", "001122334455 000680\n00AABBCCDDEE 000540\n");
            // A service number and name for each device, the same values the RemoteDevice
            // constructors in the tests pass.
            dir.Write("bt_services.txt", "001122334455 1 Serial Port\n00AABBCCDDEE 3 SPP\n");
            // On the MS stack, 3, 1234, 3 and 5678 come back zero-padded to eight digits as the
            // HCI and LMP versions and revisions.
            dir.Write("bt_local.txt", "address 00A0F8010203\nversion 3 1234 3 5678 F\n");
            // COM1, COM5, COM9 and COM11 exist. Both stacks' port lists in
            // LocalAddressNameVersionAndFreeComPorts are derived from these.
            dir.Write("comports.txt", "COM1\nCOM5\nCOM9\nCOM11\n");
            // The presence of this file lets the SS stack use the enhanced API.
            // SsPinGoesThroughTheCallbackWithoutTheEnhancedApi deletes it.
            dir.Write("dllversions.txt", "Customerdll.dll 1.3.0.24500\n");
            Registry.LocalMachine.CreateSubKey("SOFTWARE").Close();
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(Ss + @"\BTExplorer\Device Settings"))
            {
                k.SetValue("ConnectabilityMode", 1);
                // With these two modes, Enable on the SS stack yields
                // BTH_DISCOVERABLE_AND_CONNECTABLE.
                k.SetValue("DiscoverabilityMode", 2);
            }
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(Ss + @"\BTExplorer\Device Profiles"))
            {
                k.SetValue("NumberProfiles", 1);
                // One saved profile. Its last field, 9, ties it to COM9, so the SS port list
                // leaves COM9 out.
                k.SetValue("Profile1", "0,Headset,000000000001,9");
            }
        }

        public void Dispose()
        {
            // throwOnMissingSubKey is false, so cleanup still works for tests that never wrote a
            // key.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\SymbolBluetooth", false);
            Registry.LocalMachine.DeleteSubKeyTree(Ss, false);
            dir.Dispose();
        }

        /// <summary>
        /// Writes the stack choice as an int to SSStack, then builds BT on UiThread. The
        /// constructor reads the value there.
        /// </summary>
        private static BT Open(BTH_STACK stack)
        {
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SymbolBluetooth"))
                k.SetValue("SSStack", (int)stack);
            return UiThread.Run(() => new BT());
        }

        [Theory, InlineData(BTH_STACK.MS_STACK), InlineData(BTH_STACK.SS_STACK)]
        public void EnableDisableAndRadioMode(BTH_STACK stack)
        {
            using (BT bt = Open(stack))
            {
                bt.Enable();
                Assert.True(bt.IsEnabled);
                // The MS stack turns an off radio on as connectable; the SS stack reads the mode from its settings.
                Assert.Equal(stack == BTH_STACK.MS_STACK ? BTH_RADIO_MODE.BTH_CONNECTABLE : BTH_RADIO_MODE.BTH_DISCOVERABLE_AND_CONNECTABLE, bt.RadioMode);
                bt.RadioMode = BTH_RADIO_MODE.BTH_DISCOVERABLE;
                Assert.Equal(BTH_RADIO_MODE.BTH_DISCOVERABLE, bt.RadioMode);
                bt.Disable();
                Assert.False(bt.IsEnabled);
            }
        }

        [Theory, InlineData(BTH_STACK.MS_STACK), InlineData(BTH_STACK.SS_STACK)]
        public void LocalAddressNameVersionAndFreeComPorts(BTH_STACK stack)
        {
            using (BT bt = Open(stack))
            {
                Assert.Equal("00A0F8010203", bt.LocalDeviceAddress);
                // The local name is expected to equal the host's DNS name.
                Assert.Equal(System.Net.Dns.GetHostName(), bt.LocalDeviceName);
                if (stack == BTH_STACK.MS_STACK)
                {
                    Assert.Equal(new[] { "00000003", "00001234", "00000003", "00005678" },
                        new[] { bt.Version.HCI_Version, bt.Version.HCI_Revision, bt.Version.LMP_Version, bt.Version.LMP_SubVersion });
                    Assert.Equal(new[] { 2, 3, 4, 6, 7, 8, 0 }, bt.LocalComPorts);   // COM1, 5, 9, 11 exist
                }
                else
                {
                    // This version string comes from dllversions.txt.
                    Assert.Equal("1.3.0.24500", bt.Version.BTExplorerVersion);
                    Assert.Equal(new[] { 5, 11 }, bt.LocalComPorts);   // the stack's ports, COM9 taken by a profile
                }
            }
        }

        [Theory, InlineData(BTH_STACK.MS_STACK), InlineData(BTH_STACK.SS_STACK)]
        public void DiscoverDevicesWithAndWithoutAClassFilter(BTH_STACK stack)
        {
            using (BT bt = Open(stack))
            {
                // The found devices are listed without an explicit Refresh, with the address shown
                // colon-separated.
                RemoteDevices rds = bt.RemoteDevices;
                Assert.Equal(2, rds.Length);
                Assert.Equal("Printer", rds[0].Name);
                Assert.Equal("00:11:22:33:44:55", rds[0].Address);
                Assert.Equal(MajorClassofDevice.IMAGING, rds[0].ClassOfDevice.MajorClass);
                Assert.Equal(MinorClassOfDevice.IMAGING_PRINTER, rds[0].ClassOfDevice.MinorClass);
                Assert.True(rds[1].IsDiscovered);

                // The PERIPHERAL keyboard filter keeps only the scanner, and Length reflects the
                // filter as soon as it is set.
                Assert.Equal(BluetoothResults.SUCCESS, rds.QueryClassofDevice.SetFilter(MajorClassofDevice.PERIPHERAL,
                    MinorClassOfDevice.PERIPHERAL_KEYBOARD, SubMinorClassOfDevice.UNUSED));
                Assert.Equal(1, rds.Length);
                Assert.Equal("Scanner", rds[0].Name);
            }
        }

        [Theory, InlineData(BTH_STACK.MS_STACK), InlineData(BTH_STACK.SS_STACK)]
        public void DiscoverWithEventsAndCancel(BTH_STACK stack)
        {
            // The test thread reads seen while events are adding to it, so both sides lock it.
            List<RefreshStatus> seen = new List<RefreshStatus>();
            using (BT bt = Open(stack))
            {
                bt.RemoteDevices.RefreshNotify += (s, e) => { lock (seen) seen.Add(e.Status); };
                bt.RemoteDevices.Refresh();
                Assert.True(Wait.Until(() => { lock (seen) return seen.Contains(RefreshStatus.COMPLETED); }));
                // Two devices give one INPROGRESS each between STARTED and COMPLETED.
                Assert.Equal(new[] { RefreshStatus.STARTED, RefreshStatus.INPROGRESS, RefreshStatus.INPROGRESS, RefreshStatus.COMPLETED }, seen.ToArray());
            }
            seen.Clear();
            // Stays -1 unless a CANCELLED event arrives.
            int count = -1;
            using (BT bt = Open(stack))
            {
                bt.RemoteDevices.RefreshNotify += (s, e) =>
                {
                    // Cancelling inside the first INPROGRESS stops the run after one device, so
                    // CANCELLED carries Count 1.
                    if (e.Status == RefreshStatus.INPROGRESS) bt.RemoteDevices.RefreshCancel();
                    if (e.Status == RefreshStatus.CANCELLED) count = e.Count;
                    lock (seen) seen.Add(e.Status);
                };
                bt.RemoteDevices.Refresh();
                Assert.True(Wait.Until(() => { lock (seen) return seen.Contains(RefreshStatus.CANCELLED); }));
                Assert.Equal(1, count);
            }
        }

        [Theory, InlineData(BTH_STACK.MS_STACK), InlineData(BTH_STACK.SS_STACK)]
        public void RefreshEndsQuietlyWhenTheLastHandlerLeaves(BTH_STACK stack)
        {
            using (BT bt = Open(stack))
            {
                RemoteDevices rds = bt.RemoteDevices;
                ManualResetEvent gone = new ManualResetEvent(false);
                RemoteDevices.RefreshNotifyEventHandler once = null;
                // once is declared before it is assigned so the lambda can name itself when it
                // unsubscribes.
                once = (s, e) => { if (e.Status == RefreshStatus.INPROGRESS) { rds.RefreshNotify -= once; gone.Set(); } };
                rds.RefreshNotify += once;
                rds.Refresh();
                Assert.True(gone.WaitOne(5000));
                Thread.Sleep(200);   // the run ends with no handler left
                Assert.Equal(1, rds.Length);   // cancelled after the first device
            }
        }

        [Theory, InlineData(BTH_STACK.MS_STACK), InlineData(BTH_STACK.SS_STACK)]
        public void CustomDevicesStayInTheListAndMergeWithFoundOnes(BTH_STACK stack)
        {
            using (BT bt = Open(stack))
            {
                RemoteDevices rds = bt.RemoteDevices;
                // The address is lowercase and has no colons, yet it still matches the scanner, so
                // this custom entry merges with the found device.
                rds.Add(new RemoteDevice("Mine", "00aabbccddee", "SPP"));
                // Far is not found, so it stays as an undiscovered custom entry after the found
                // devices.
                rds.Add(new RemoteDevice("Far", "00:99:88:77:66:55", 2u));
                rds.Refresh();
                Assert.Equal(new[] { "Printer", "Scanner", "Far" }, new[] { rds[0].Name, rds[1].Name, rds[2].Name });
                Assert.True(rds[1].IsCustomDevice && rds[1].IsDiscovered);
                Assert.False(rds[2].IsDiscovered);
                rds.Delete(rds[2]);
                Assert.Equal(2, rds.Length);
                // "00:11" is too short to be an address, and the constructor throws Exception
                // itself.
                Assert.Throws<Exception>(() => new RemoteDevice("Bad", "00:11", ""));
            }
        }

        [Theory, InlineData(BTH_STACK.MS_STACK), InlineData(BTH_STACK.SS_STACK)]
        public void PairAndUnpairWithAndWithoutPin(BTH_STACK stack)
        {
            using (BT bt = Open(stack))
            {
                RemoteDevice printer = new RemoteDevice("Printer", "001122334455", "Serial Port");
                RemoteDevice scanner = new RemoteDevice("Scanner", "00AABBCCDDEE", 3u);
                bt.RemoteDevices.Add(printer);
                bt.RemoteDevices.Add(scanner);
                // The free ports are recorded before pairing so they can be compared after
                // UnPairAll.
                int[] free = bt.LocalComPorts;
                // A wrong PIN fails and leaves the printer unpaired. The scanner then pairs with
                // no PIN.
                Assert.ThrowsAny<Exception>(() => printer.Pair("9999"));
                Assert.False(printer.IsPaired);
                printer.Pair("1234");
                scanner.Pair();
                Assert.True(printer.IsPaired && scanner.IsPaired);
                // Each paired device gets its own COM port.
                Assert.NotEqual(printer.LocalComPort, scanner.LocalComPort);
                bt.RemoteDevices.UnPairAll();
                Assert.False(printer.IsPaired || scanner.IsPaired);
                Assert.Equal(free, bt.LocalComPorts);   // the ports are free again
                Assert.Throws<Exception>(() => new RemoteDevice("Other", "001122334466", "").Pair());   // not in the list
            }
        }

        [Theory, InlineData(BTH_STACK.MS_STACK), InlineData(BTH_STACK.SS_STACK)]
        public void SerialPortOfAPairedDevice(BTH_STACK stack)
        {
            // spp_<address>.in holds the data the paired device sends, and spp_<address>.out
            // collects what is written to it.
            dir.Write("spp_001122334455.in", "HELLO");
            using (BT bt = Open(stack))
            {
                RemoteDevice printer = new RemoteDevice("Printer", "001122334455", "Serial Port");
                bt.RemoteDevices.Add(printer);
                Assert.Throws<Exception>(() => printer.OpenPort());   // not paired yet
                printer.Pair("1234");
                printer.OpenPort();
                Assert.True(printer.IsComPortOpened);
                printer.Write(Encoding.ASCII.GetBytes("PING"));
                Assert.Equal("HELLO", Encoding.ASCII.GetString(printer.Read(5)));
                // The five bytes were already read, so a further read returns an empty array.
                Assert.Empty(printer.Read(1, 100));
                printer.ClosePort();
                Assert.False(printer.IsComPortOpened);
                // The written bytes are found in the .out file once the port is closed.
                Assert.Equal("PING", File.ReadAllText(Path.Combine(dir.Path, "spp_001122334455.out")));
                printer.UnPair();
            }
        }

        [Fact]
        public void SsPinGoesThroughTheCallbackWithoutTheEnhancedApi()
        {
            // Without dllversions.txt, the SS stack runs without the enhanced API.
            File.Delete(Path.Combine(dir.Path, "dllversions.txt"));
            using (BT bt = Open(BTH_STACK.SS_STACK))
            {
                Assert.Equal("", bt.LocalDeviceAddress);   // only the enhanced API reads it
                RemoteDevice printer = bt.RemoteDevices[0];   // found: the first serial port service is taken
                Assert.ThrowsAny<Exception>(() => printer.Pair("4321"));
                printer.Pair("1234");
                // A full collection and finalizer run happen between the two pairings, and the
                // later Pair must still receive its PIN.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                printer.UnPair();
                printer.Pair("1234");   // the stack calls back again
                Assert.True(printer.IsPaired);
                printer.UnPair();
            }
        }

        [Fact]
        public void LoadedStackChoosesTheStackOfLaterInstances()
        {
            // With the SSStack setting removed, the constructor falls back to the SS stack.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\SymbolBluetooth", false);
            using (BT bt = UiThread.Run(() => new BT()))
            {
                Assert.Equal(BTH_STACK.SS_STACK, bt.LoadedStack);   // no setting: the SS stack
                // Setting LoadedStack selects the stack for instances built afterwards.
                bt.LoadedStack = BTH_STACK.MS_STACK;
                Assert.Equal(BTH_STACK.MS_STACK, bt.LoadedStack);
                Assert.Equal("", bt.Version.HCI_Version);   // this instance keeps the SS stack
            }
            using (BT bt = UiThread.Run(() => new BT()))
                Assert.Equal("00000003", bt.Version.HCI_Version);
        }

        [Fact]
        public void OnlySupportedDevicesAndValidClassFilters()
        {
            dir.Write("oeminfo.txt", "Other Maker\n");
            // An OEM text the library does not accept makes the constructor throw Exception.
            Assert.Throws<Exception>(() => new BT());
            // Its finalizer runs on an object left as the throw leaves it (the test host swallows finalizer exceptions).
            BT half = (BT)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(BT));
            typeof(BT).GetMethod("Finalize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(half, null);
            dir.Write("oeminfo.txt", "symbol device\n");
            BT bt = Open(BTH_STACK.SS_STACK);
            QueryClassOfDevice q = bt.RemoteDevices.QueryClassofDevice;
            // AV with a phone minor class is refused as INVALID_PARAMETER. IMAGING with
            // windows_mobile is accepted but matches no device, so Length is 0.
            Assert.Equal(BluetoothResults.INVALID_PARAMETER, q.SetFilter(MajorClassofDevice.AV, MinorClassOfDevice.PHONE_CELLULAR, SubMinorClassOfDevice.UNUSED));
            Assert.Equal(BluetoothResults.SUCCESS, q.SetFilter(MajorClassofDevice.IMAGING, MinorClassOfDevice.windows_mobile, SubMinorClassOfDevice.UNUSED));
            Assert.Equal(0, bt.RemoteDevices.Length);
            bt.Dispose();
            // After Dispose, both RemoteDevices and a second Dispose throw Exception.
            Assert.Throws<Exception>(() => bt.RemoteDevices);
            Assert.Throws<Exception>(() => bt.Dispose());
        }
    }
}
