/*
 * Exercises the Bluetooth scan-and-pair tool and the location-triggered action list through files
 * written into a per-test StubDir. The pairing test uses a device list and a label file, and the
 * locating test uses a position file. Each test object owns its own StubDir, and Dispose releases
 * it after the test.
 */
using System;
using System.Collections.Generic;
using Symbol.PowerTools;
using Xunit;

namespace Tests
{
    public class PowerToolsTests : IDisposable
    {
        /// <summary>
        /// Created fresh for each test, since xUnit builds one instance of the class per test
        /// method.
        /// </summary>
        private readonly StubDir dir = new StubDir();

        public void Dispose()
        {
            dir.Dispose();
        }

        [Fact]
        public void ScanAndPairThenUnpairTheScannedDevice()
        {
            // Each line holds an address and a name, and the printer line also holds the string
            // ScanAndPair must be given: 1234 is accepted below, and 9999 is refused with
            // ERROR_BT_PAIR.
            dir.Write("bt_devices.txt", "00A0961234AB Printer 1234\n00A096FFFF01 Headset\n");
            // The label file supplies what the scan reads; it names the printer's address, so the
            // pair attempts target that device.
            dir.Write("scanandpair_label.txt", "00A0961234AB\n");
            ScanAndPairTool tool = new ScanAndPairTool();
            tool.AlwaysScan = true;
            Assert.Equal(ScanAndPairResults.ERROR_BT_PAIR, tool.ScanAndPair("9999"));
            Assert.Equal(ScanAndPairResults.SUCCESS, tool.ScanAndPair("1234"));
            Assert.Equal("00A0961234AB", tool.ScanInfo.ScannedData);
            Assert.Equal("Printer", tool.BluetoothInfo.Name);
            Assert.Equal("00A0961234AB", tool.BluetoothInfo.Address);
            Assert.True(tool.BluetoothInfo.LocalComPort > 0);

            ScanAndPairTool later = new ScanAndPairTool();   // GetDefaults: what the last call left
            Assert.Equal("Printer", later.BluetoothInfo.Name);
            Assert.Equal(tool.BluetoothInfo.LocalComPort, later.BluetoothInfo.LocalComPort);

            // Unpairing twice shows the pairing is gone after the first call: the second returns
            // ERROR_BT_NOTPAIRED.
            Assert.Equal(ScanAndPairResults.SUCCESS, tool.ScanAndUnPair());
            Assert.Equal(ScanAndPairResults.ERROR_BT_NOTPAIRED, tool.ScanAndUnPair());
            // An address absent from bt_devices.txt makes the device lookup fail with
            // ERROR_BT_FINDDEVICEFAIL.
            dir.Write("scanandpair_label.txt", "00A0961234FF\n");
            Assert.Equal(ScanAndPairResults.ERROR_BT_FINDDEVICEFAIL, tool.ScanAndPair());
            // A 16-character string is refused with an exception rather than a result code.
            Assert.Throws<Exception>(() => tool.ScanAndPair("0123456789abcdef"));
            tool.Dispose();
            // After Dispose the tool throws instead of returning a result.
            Assert.Throws<Exception>(() => tool.ScanAndPair());
        }

        [Fact]
        public void ActionsAreAddedAndDeletedByFriendlyName()
        {
            LocateAndLaunchTool lal = new LocateAndLaunchTool();
            Assert.Equal(LocateAndLaunchResults.LAL_SUCCESS, lal.Start());
            lal.Actions.FriendlyName = "Dock";
            lal.Actions.ID = LAL_ACTION_ID.NOTIFY_ONLY;
            Assert.Equal(LocateAndLaunchResults.LAL_SUCCESS, lal.Actions.Add());
            // Actions are keyed by FriendlyName: adding the same name again returns
            // LAL_ERROR_DUPLICATE_FRIENDLYNAME, and the next Add reuses the other fields with only
            // the name changed.
            Assert.Equal(LocateAndLaunchResults.LAL_ERROR_DUPLICATE_FRIENDLYNAME, lal.Actions.Add());
            lal.Actions.FriendlyName = "Gate";
            Assert.Equal(LocateAndLaunchResults.LAL_SUCCESS, lal.Actions.Add());
            Assert.Equal(2, lal.Actions.Length);
            Assert.Equal(LocateAndLaunchResults.LAL_SUCCESS, lal.Actions.Delete("Dock"));
            Assert.Equal(LocateAndLaunchResults.LAL_ERROR_NOTINLIST, lal.Actions.Delete("Dock"));
            // After Dock is deleted, Gate moves to index 0.
            Assert.Equal("Gate", lal.Actions[0].FriendlyName);
            // Stop empties the action list, so Length drops from 1 to 0.
            Assert.Equal(LocateAndLaunchResults.LAL_SUCCESS, lal.Stop());
            Assert.Equal(0, lal.Actions.Length);
            // A 33-character friendly name is refused by the property setter itself.
            Assert.Throws<Exception>(() => lal.Actions.FriendlyName = new string('x', 33));
            lal.Dispose();
        }

        [Fact]
        public void OnActionFiresWhenThePositionEntersTheRange()
        {
            // The start position 51.0, 7.0 lies half a degree of latitude from the target, far
            // outside the range set below.
            dir.Write("gps.txt", "51.0000 7.0000\n");
            LocateAndLaunchTool lal = new LocateAndLaunchTool();
            List<ActionResult> results = new List<ActionResult>();
            ActionResult current = null;
            // The handler runs off the test thread, so results is only touched under its lock.
            // Setting DeleteAction on each result asks for that action to be removed.
            lal.OnAction += collection =>
            {
                current = collection.Current;
                foreach (ActionResult r in collection) { r.DeleteAction = true; lock (results) results.Add(r); }
            };
            lal.Start();
            lal.Actions.Latitude = 51.5;
            lal.Actions.Longitude = 7.25;
            lal.Actions.Range = 500;
            lal.Actions.ActionWhen = LAL_ACTION_WHEN.MOVE_IN_RANGE;
            lal.Actions.ID = LAL_ACTION_ID.NOTIFY_ONLY;
            lal.Actions.ActionString = "arrived";
            lal.Actions.FriendlyName = "Depot";
            Assert.Equal(LocateAndLaunchResults.LAL_SUCCESS, lal.Actions.Add());
            // The pause gives the position check time to run while still out of range, so an empty
            // list shows there was no early firing.
            System.Threading.Thread.Sleep(200);
            Assert.Empty(results);
            // The new position 51.5010, 7.2500 is 0.001 degrees of latitude, about 111 m, from the
            // target, inside the Range of 500.
            dir.Write("gps.txt", "51.5010 7.2500\n");
            Assert.True(Wait.Until(() => { lock (results) return results.Count == 1; }));
            ActionResult result = results[0];
            // Current is the same object as the one enumerated, since only one action fired.
            Assert.Same(result, current);
            Assert.Equal("Depot", result.FriendlyName);
            Assert.Equal("arrived", result.ActionString);
            Assert.Equal(LAL_ACTION_RESULT.COMPLETED, result.Result);
            Assert.Equal(LAL_ACTION_WHEN.MOVE_IN_RANGE, result.ActionWhen);
            Assert.Equal(51.5, result.Latitude);
            Assert.True(Wait.Until(() => lal.Actions.Length == 0));   // DeleteAction unregisters it
            lal.Dispose();
        }
    }
}
