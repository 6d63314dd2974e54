/*
 * Tests for the notification API (LEDs, beeper, vibrator), run against a stub driver whose device
 * list is read from notify.txt. The device list is cached in a private static field. Forget clears
 * that field through reflection, so each test, and each Find call, enumerates again from the
 * current files. Tests check how the registry Simulation flag adds simulated devices, and that
 * state and cycle settings read back per device. They also check that state changes raise events
 * and that versions come from the driver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Symbol;
using Symbol.Exceptions;
using Symbol.Notification;
using Xunit;

namespace Tests
{
    public class NotificationTests : IDisposable
    {
        private readonly StubDir dir = new StubDir();
        /// <summary>
        /// One device per line: the type, then the name. The ObjectIndex each device gets is its
        /// position here, so Red LED is index 3.
        /// </summary>
        private const string Devices = "LED Green LED\nBEEPER Beeper\nVIBRATOR Vibrator\nLED Red LED\n";

        public NotificationTests()
        {
            Forget();
        }

        public void Dispose()
        {
            Forget();
            dir.Dispose();
        }

        // The device list is enumerated once a process; forget it so each test asks the driver anew.
        private static void Forget()
        {
            // The same reset is used before and after every test, so no test sees a list cached by
            // another.
            typeof(Device).GetField("m_aAvailableDevices", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>
        /// Rewrites notify.txt and enumerates anew. Single throws unless exactly one device has the
        /// given name.
        /// </summary>
        private Device Find(string name)
        {
            Forget();
            dir.Write("notify.txt", Devices);
            return Device.AvailableDevices.Single(d => d.DeviceName == name);
        }

        [Theory]
        [InlineData(Devices, null, "Green LED:LED:0,Beeper:BEEPER:1,Vibrator:VIBRATOR:2,Red LED:LED:3")]
        [InlineData(Devices, "Always", "Green LED:LED:0,Beeper:BEEPER:1,Vibrator:VIBRATOR:2,Red LED:LED:3,SimLED:LED:65535,SimBeeper:BEEPER:65535,SimVibrator:VIBRATOR:65535")]
        [InlineData(Devices, "Auto", "Green LED:LED:0,Beeper:BEEPER:1,Vibrator:VIBRATOR:2,Red LED:LED:3")]
        [InlineData(null, "Auto", "SimLED:LED:65535,SimBeeper:BEEPER:65535,SimVibrator:VIBRATOR:65535")]
        [InlineData(null, "Never", "")]
        public void ListsDevicesAndSimulatedOnesByTheFlag(string devices, string flag, string expected)
        {
            if (devices != null)
                dir.Write("notify.txt", devices);
            if (flag != null)
                dir.Registry("[HKEY_LOCAL_MACHINE\\SOFTWARE\\Symbol\\Notification\\Settings]\n\"Simulation\"=\"" + flag + "\"\n");
            // Each device is rendered as name:type:index and joined with commas, so an empty list
            // gives "".
            Assert.Equal(expected, string.Join(",", Device.AvailableDevices.Select(d => d.DeviceName + ":" + d.ObjectType + ":" + d.ObjectIndex)));
        }

        [Fact]
        public void StateGoesOffOnAndCycle()
        {
            using (LED led = new LED(Find("Red LED")))
            {
                Assert.Equal(NotifyState.OFF, led.State);
                foreach (NotifyState state in new[] { NotifyState.ON, NotifyState.CYCLE, NotifyState.OFF })
                {
                    led.State = state;
                    Assert.Equal(state, led.State);
                }
                // UNKNOWN can be read back as a state but cannot be set.
                Assert.Throws<Exception>(() => led.State = NotifyState.UNKNOWN);
            }
            // A simulated device built directly, without the device list, works the same way.
            using (Vibrator vibrator = new Vibrator(new Device("SimVibrator", NotifyType.VIBRATOR, 0xFFFF, true)))
            {
                vibrator.State = NotifyState.CYCLE;
                Assert.Equal(NotifyState.CYCLE, vibrator.State);
            }
        }

        [Fact]
        public void CycleParametersOfEachKindReadBack()
        {
            // Only fills the device list: index 0 is Green LED, 1 Beeper, 2 Vibrator and 3 Red
            // LED.
            Find("Beeper");
            using (LED led = new LED(Device.AvailableDevices[3]))
            using (Beeper beeper = new Beeper(Device.AvailableDevices[1]))
            using (Vibrator vibrator = new Vibrator(Device.AvailableDevices[2]))
            {
                led.OnDuration = 250; led.OffDuration = 750; led.CycleCount = 7;
                beeper.Frequency = 3000; beeper.Volume = 2; beeper.Duration = 150;
                vibrator.Duration = 900;
            }
            // New objects on the same devices read back the values set above. They were kept by
            // the driver, not by the disposed objects.
            using (LED led = new LED(Device.AvailableDevices[3]))
            using (LED other = new LED(Device.AvailableDevices[0]))
            using (Beeper beeper = new Beeper(Device.AvailableDevices[1]))
            using (Vibrator vibrator = new Vibrator(Device.AvailableDevices[2]))
            {
                Assert.Equal(new[] { 250, 750, 7 }, new[] { led.OnDuration, led.OffDuration, led.CycleCount });
                // The settings belong to one device; the Green LED did not get the Red LED's on
                // duration.
                Assert.NotEqual(250, other.OnDuration);
                Assert.Equal(new[] { 3000, 2, 150 }, new[] { beeper.Frequency, beeper.Volume, beeper.Duration });
                Assert.Equal(900, vibrator.Duration);
                // A negative cycle count is rejected before it reaches the driver.
                Assert.Throws<InvalidUsageException>(() => led.CycleCount = -1);
            }
            // An LED cannot be opened on the beeper, and a beeper cannot be opened on a generic
            // device.
            Assert.Equal((int)Results.E_NTFY_INVALIDPARAMS, Assert.Throws<OperationFailureException>(() => new LED(Device.AvailableDevices[1])).Result);
            Assert.Equal((int)Results.E_NTFY_INVALIDPARAMS, Assert.Throws<OperationFailureException>(() => new Beeper(new Symbol.Generic.Device("x", "x"))).Result);
        }

        [Fact]
        public void StateChangeIsRaised()
        {
            Device device = Find("Green LED");
            List<NotifyState> states = new List<NotifyState>();
            LED led = UiThread.Run(() => new LED(device));
            try
            {
                // The handler reads the state from the sender when the event fires, and stores it
                // under a lock because the events arrive off the test thread.
                UiThread.Run(() => led.StateChange += (s, e) => { lock (states) states.Add(((NotifyObject)s).State); });
                System.Threading.Thread.Sleep(300);
                led.State = NotifyState.CYCLE;
                Assert.True(Wait.Until(() => { lock (states) return states.Count > 0; }));
                led.State = NotifyState.OFF;
                Assert.True(Wait.Until(() => { lock (states) return states.Count > 1; }));
                // One event per change, in the order the states were set.
                Assert.Equal(new[] { NotifyState.CYCLE, NotifyState.OFF }, states.ToArray());
            }
            finally
            {
                UiThread.Run(() => led.Dispose());
            }
        }

        [Fact]
        public void VersionComesFromTheDriver()
        {
            using (Beeper beeper = new Beeper(Find("Beeper")))
                Assert.Equal("1.3", beeper.Version.CAPI);
            using (Beeper beeper = new Beeper(new Device("SimBeeper", NotifyType.BEEPER, 0xFFFF, true)))
                Assert.Equal("0.0", beeper.Version.CAPI);
        }
    }
}
