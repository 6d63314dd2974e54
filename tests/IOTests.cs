// Symbol.IO (015): the I/O module's ports through IO, against the IOApi32 stand-in (inputs from io.txt).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Symbol.IO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test starts with its own directory and
    /// IO object. A test sets the port readings by writing io.txt through dir before it reads the
    /// ports.
    /// </summary>
    public class IOTests : IDisposable
    {
        readonly StubDir dir = new StubDir();
        readonly IO io = new IO();

        /// <summary>
        /// Releases IO before the directory whose io.txt it reads. In PortChangeOnAnInputChange, io
        /// is already disposed by the time this runs.
        /// </summary>
        public void Dispose()
        {
            io.Dispose();
            dir.Dispose();
        }

        [Fact]
        public void DigitalInputStateAndConfig()
        {
            // Reads follow the file's contents at the time of each read. For this value, port 3
            // reports closed and port 2 reports open.
            dir.Write("io.txt", "di=0x0A\n");
            Assert.Equal(DI.DI_PORT_STATE.PORT_CLOSE, io.DI.DIPorts[DI.DI_PORT_NUM.DI_PORT_3].PortState);
            Assert.Equal(DI.DI_PORT_STATE.PORT_OPEN, io.DI.DIPorts[DI.DI_PORT_NUM.DI_PORT_2].PortState);
            DI.Port port = io.DI.DIPorts[DI.DI_PORT_NUM.DI_PORT_5];
            // A wakeup state of 1 with battery ground 0 is accepted and read back through the port
            // indexer.
            port.SetPortConfig(new DI.PortConfig(1, 0));
            DI.PortConfig config = io.DI.DIPorts[DI.DI_PORT_NUM.DI_PORT_5].GetPortConfig();
            Assert.Equal(new uint[] { 1, 0 }, new[] { config.WakeupState, config.SwitchBatteryGround });
            // A wakeup state of 2 is refused with E_IO_INVALIDPARAM, and the message names
            // DiSetPortConfig.
            OperationFailureException e = Assert.Throws<OperationFailureException>(() => port.SetPortConfig(new DI.PortConfig(2, 0)));
            Assert.Equal(IOResults.E_IO_INVALIDPARAM, e.Result);
            Assert.Equal("DiSetPortConfig : Error Setting DI1..12 port configuration.", e.Message);
        }

        [Fact]
        public void DigitalOutputStateBootConfigAndResetAll()
        {
            DO.Ports ports = io.DO.DOPorts;
            // Port 4 is closed and then opened to show that the last write wins, while port 1
            // stays closed until ResetAll.
            ports[DO.DO_PORT_NUM.DO_PORT_1].PortState = DO.DO_PORT_STATE.PORT_CLOSE;
            ports[DO.DO_PORT_NUM.DO_PORT_4].PortState = DO.DO_PORT_STATE.PORT_CLOSE;
            ports[DO.DO_PORT_NUM.DO_PORT_4].PortState = DO.DO_PORT_STATE.PORT_OPEN;
            Assert.Equal(DO.DO_PORT_STATE.PORT_CLOSE, ports[DO.DO_PORT_NUM.DO_PORT_1].PortState);
            Assert.Equal(DO.DO_PORT_STATE.PORT_OPEN, ports[DO.DO_PORT_NUM.DO_PORT_4].PortState);
            // Warm-boot and cold-boot states are stored separately and read back unchanged from
            // the same port.
            ports[DO.DO_PORT_NUM.DO_PORT_2].SetPortConfig(new DO.PortConfig(DO_BOOT_STATE.PORT_BOOT_STATE_RESTORE, DO_BOOT_STATE.PORT_BOOT_STATE_1));
            DO.PortConfig config = ports[DO.DO_PORT_NUM.DO_PORT_2].GetPortConfig();
            Assert.Equal(DO_BOOT_STATE.PORT_BOOT_STATE_RESTORE, config.AfterWarmBootState);
            Assert.Equal(DO_BOOT_STATE.PORT_BOOT_STATE_1, config.AfterColdBootState);
            // ResetAll brings port 1 back from closed to open.
            ports.ResetAll();
            Assert.Equal(DO.DO_PORT_STATE.PORT_OPEN, ports[DO.DO_PORT_NUM.DO_PORT_1].PortState);
        }

        [Fact]
        public void AnalogValueThresholdsDebounceAndWakeUp()
        {
            // The file holds only an5, which IO_RAW_DC reports. GP_AN1 has no line and reads 0.
            dir.Write("io.txt", "an5=12400\n");
            AN.Port port = io.AN.ANPorts[AN.AN_PORT_NUM.IO_RAW_DC];
            Assert.Equal(12400u, port.PortValue);
            Assert.Equal(0u, io.AN.ANPorts[AN.AN_PORT_NUM.IO_GP_AN1].PortValue);
            // The three values come back as minimum, maximum and debounce, so 11000, 14500 and 250
            // here.
            port.SetPortConfig(new AN.PortConfig(true, 11000, 14500, 250));
            AN.PortConfig config = port.GetPortConfig();
            Assert.True(config.Wakeup);
            Assert.Equal(new uint[] { 11000, 14500, 250 }, new[] { config.MinThresholdVal, config.MaxThresholdVal, config.Debounce });
            // A minimum above the maximum is refused and the configuration stays.
            Assert.Equal(IOResults.E_IO_INVALIDPARAM, Assert.Throws<OperationFailureException>(() => port.SetPortConfig(new AN.PortConfig(false, 2, 1, 0))).Result);
            // The earlier minimum of 11000 survives the refused call.
            Assert.Equal(11000u, port.GetPortConfig().MinThresholdVal);
        }

        [Fact]
        public void SystemInputsIgnitionAndPowerSource()
        {
            // With this si value and power=lighter, POWER_SRC_1 is on, BAT_DOOR is off, ignition
            // is on, and the power source maps to IO_SI_CIGARETTE_LIGHTER_POWER.
            dir.Write("io.txt", "si=0x41\npower=lighter\n");
            Assert.Equal(SI.SI_PORT_STATE.PORT_ON, io.SI.SIPorts[SI.SI_PORT_NUM.IO_SI_POWER_SRC_1].PortState);
            Assert.Equal(SI.SI_PORT_STATE.PORT_OFF, io.SI.SIPorts[SI.SI_PORT_NUM.IO_SI_BAT_DOOR].PortState);
            Assert.True(io.SI.IgnitionState);
            Assert.Equal(SI_POWER_SOURCE_TYPE.IO_SI_CIGARETTE_LIGHTER_POWER, io.SI.PowerSourceType);
            // The new contents have no power line. Ignition then reads false, and PowerSourceType
            // throws E_IO_UNKNOWMPOWERSOURCE instead of returning a value.
            dir.Write("io.txt", "si=0\n");
            Assert.False(io.SI.IgnitionState);
            Assert.Equal(IOResults.E_IO_UNKNOWMPOWERSOURCE, Assert.Throws<OperationFailureException>(() => io.SI.PowerSourceType).Result);
        }

        [Fact]
        public void PortChangeOnAnInputChange()
        {
            var events = new List<string>();
            // The handler locks the list because events arrive off the test thread, as the polling
            // with Wait.Until shows.
            io.PortChange += (s, e) => { lock (events) events.Add(e.PortType + " " + e.PortNumber); };
            io.DI.DIPorts[DI.DI_PORT_NUM.DI_PORT_2].NotifyReceipt = true;
            io.SI.SIPorts[SI.SI_PORT_NUM.IO_SI_IGNITION].NotifyReceipt = true;
            // Only IO_VCAR gets thresholds of 4500 to 5500 before its notification is turned on. A
            // reading of 5000 stays inside them and raises nothing, while 4000 falls below the
            // minimum and raises the analog event.
            io.AN.ANPorts[AN.AN_PORT_NUM.IO_VCAR].SetPortConfig(new AN.PortConfig(false, 4500, 5500, 0));
            io.AN.ANPorts[AN.AN_PORT_NUM.IO_VCAR].NotifyReceipt = true;
            Assert.True(io.DI.DIPorts[DI.DI_PORT_NUM.DI_PORT_2].NotifyReceipt);
            // Port 3 is not registered; a reading inside the thresholds is no event.
            dir.Write("io.txt", "di=0x0C\nan2=5000\n");
            Assert.True(Wait.Until(() => events.Count >= 1));
            // The second write turns ignition on and drops the analog reading below 4500, which
            // makes three events in all.
            dir.Write("io.txt", "di=0x0C\nsi=1\nan2=4000\n");
            Assert.True(Wait.Until(() => events.Count >= 3));
            // The pause lets any extra event arrive before the exact comparison.
            Thread.Sleep(100);
            // The events are sorted because events from different ports can arrive in any order.
            Assert.Equal(new[] { "IO_ANALOG_INPUT 2", "IO_DIGITAL_INPUT 2", "IO_SYSTEM_INPUT 0" }, events.ToArray().OrderBy(x => x));
            io.DI.DIPorts[DI.DI_PORT_NUM.DI_PORT_2].NotifyReceipt = false;
            dir.Write("io.txt", "di=0\nsi=1\nan2=4000\n");
            // Port 2 is no longer registered, and si and an2 are unchanged, so the digital change
            // must raise nothing within 150 ms. The count therefore stays at 3.
            Thread.Sleep(150);
            Assert.Equal(3, events.Count);
            io.Dispose();
            // After Dispose, reading DI throws ObjectDisposedException.
            Assert.Throws<ObjectDisposedException>(() => io.DI);
        }
    }
}
