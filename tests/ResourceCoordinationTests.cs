// Symbol.ResourceCoordination (in the core Symbol assembly): triggers, terminal information, configuration and
// smart battery, against the Rcm2API32 stand-in (terminal.txt, trigger.txt).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Symbol.ResourceCoordination;
using Xunit;

namespace Tests
{
    public class ResourceCoordinationTests : IDisposable
    {
        readonly StubDir dir = new StubDir();

        public ResourceCoordinationTests() { Forget(); }

        public void Dispose()
        {
            Forget();
            dir.Dispose();
        }

        // The trigger list is enumerated once a process; forget it so each test reads its configuration anew.
        internal static void Forget()
        {
            typeof(TriggerDevice).GetField("m_clsAvailableDevices", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        static string Stages(TriggerDevice d) { return d.ID + ":" + string.Join("+", d.AvailableStages); }

        [Fact]
        public void TriggerStateRegistrationsAndStageNotifyOnPresses()
        {
            dir.Write("terminal.txt", "trigger=0x0303\n");
            Trigger t = UiThread.Run(() => new Trigger());
            Assert.Equal(TriggerID.TRIGGER1, t.ID);
            Assert.True(t.IsStage1Supported && t.IsStage2Supported);
            var stage1 = new List<TriggerEventArgs>();
            var stage2 = new List<TriggerEventArgs>();
            Trigger.TriggerEventHandler on1 = (s, e) => { lock (stage1) stage1.Add(e); }, on2 = (s, e) => { lock (stage2) stage2.Add(e); };
            UiThread.Run(() => { t.Stage1Notify += on1; t.Stage2Notify += on2; });
            Assert.Equal(new[] { TriggerState.STAGE1, TriggerState.STAGE2 }, Trigger.RegisteredTriggers.Select(r => r.registeredStage).ToArray());
            Assert.True(t.IsStage1InUse && t.IsStage2InUse);
            dir.Write("trigger.txt", "2 stage1\n1 stage1\n");
            Assert.True(Wait.Until(() => stage1.Count == 1));
            Assert.Equal(TriggerState.STAGE1, t.State);
            dir.Write("trigger.txt", "2 stage1\n1 stage1\n1 stage2\n1 release\n");
            Assert.True(Wait.Until(() => stage1.Count == 2 && stage2.Count == 2));
            Assert.Equal(new[] { "RELEASED>STAGE1", "STAGE2>RELEASED" }, stage1.Select(e => e.PreviousState + ">" + e.NewState));
            Assert.Equal(new[] { "STAGE1>STAGE2", "STAGE2>RELEASED" }, stage2.Select(e => e.PreviousState + ">" + e.NewState));
            Assert.All(stage1.Concat(stage2), e => Assert.Equal(TriggerID.TRIGGER1, e.TriggerID));
            Assert.Equal(TriggerState.RELEASED, t.State);
            UiThread.Run(() => { t.Stage1Notify -= on1; t.Stage2Notify -= on2; });
            Assert.Empty(Trigger.RegisteredTriggers);
            t.Dispose();
        }

        [Fact]
        public void AnExclusiveTriggerIsRefusedToOthers()
        {
            dir.Write("terminal.txt", "trigger=0x0303\n");
            Trigger a = UiThread.Run(() => new Trigger(new TriggerDevice(TriggerID.ALL_TRIGGERS, new[] { TriggerState.STAGE1 })) { IsExclusive = true });
            Trigger b = UiThread.Run(() => new Trigger(new TriggerDevice(TriggerID.TRIGGER2, new[] { TriggerState.STAGE1 })));
            Trigger.TriggerEventHandler none = (s, e) => { };
            UiThread.Run(() => a.Stage1Notify += none);
            Exception e = UiThread.Run(() => Record.Exception(() => b.Stage1Notify += none));
            Assert.Equal("RCM_RegisterTriggerMessage failed: E_RCM_TRIGGERINUSE", e.Message);
            a.Dispose();
            UiThread.Run(() => b.Stage1Notify += none);
            Assert.Equal(TriggerID.TRIGGER2, Trigger.RegisteredTriggers.Single().device.ID);
            b.Dispose();
            Assert.Empty(Trigger.RegisteredTriggers);
        }

        [Fact]
        public void AvailableTriggersFromRegistryElseConfigurationElseDefault()
        {
            Assert.Equal("TRIGGER1:STAGE2", Stages(TriggerDevice.AvailableTriggers.Single()));
            Forget();
            dir.Write("terminal.txt", "trigger=0x0202\n");
            Assert.Equal("TRIGGER2:STAGE1+STAGE2", Stages(TriggerDevice.AvailableTriggers.Single()));
            Forget();
            dir.Registry("[HKEY_LOCAL_MACHINE\\Software\\Symbol\\ResourceCoordinator\\Settings]\n\"Trigger\"=dword:00008081\n");
            Assert.Equal(new[] { "TRIGGER1:STAGE1", "EXTERNAL_TRIGGER:STAGE1+STAGE2" }, TriggerDevice.AvailableTriggers.Select(Stages));
        }

        [Fact]
        public void TerminalInfoUuidVersionConfigurationAndEsn()
        {
            dir.Write("terminal.txt", "uuid=00A0F8123456789A0B0C0D0E0F101112\nesn=M0123456789\nterminal=0x751\nkeyboard=0x701\nscanner=0x100\ngps=1\ntrigger=0x0101\n");
            TerminalInfo info = new TerminalInfo();
            Assert.Equal("00A0F8123456789A0B0C0D0E0F101112", BitConverter.ToString(info.UniqueUnitID).Replace("-", ""));
            Assert.Equal("M0123456789", info.ESN);
            Assert.Equal(new[] { "2.1", "2.0", "1.2" }, new[] { info.ResCoordVersion.CAPIVersion, info.ResCoordVersion.ResCoordVersion, info.ResCoordVersion.UUIDVersion });
            ConfigData c = info.ConfigData;
            Assert.Equal((int)TerminalTypes.CONFIG_TYPE_TERMINAL_MC75_PRO_60, c.TERMINAL);
            Assert.Equal((int)KeyboardTypes.MC75_QWERTYKEY, c.KEYBOARD);
            Assert.Equal((int)ScannerTypes.SE955, c.SCANNER);
            Assert.Equal(new[] { 1, 0x0101, -1, -1 }, new[] { c.GPS, c.TRIGGER, c.WLAN, c.CAMERA });
            // Without the terminal's data each part is left out.
            dir.Write("terminal.txt", "");
            info = new TerminalInfo();
            Assert.Null(info.UniqueUnitID);
            Assert.Null(info.ESN);
            Assert.Equal(-1, info.ConfigData.KEYBOARD);
        }

        [Fact]
        public void GetConfigDataByType()
        {
            dir.Write("terminal.txt", "keyboard=0x701\nwlan=0x80\n");
            ConfigData c = new ConfigData();
            dir.Write("terminal.txt", "keyboard=0x553\n");
            Assert.Equal((int)KeyboardTypes.MC55_NUMERICKEY, c.GetConfigData((int)ConfigType.KEYBOARD));
            Assert.Equal((int)WLANTypes.JEDI_802_11_BG, c.WLAN);
            Assert.Equal("RCM_GetConfigurationData failed: E_RCM_NOTSUPPORTED", Assert.Throws<Exception>(() => c.GetConfigData((int)ConfigType.WLAN)).Message);
            Assert.Equal("RCM_GetConfigurationData failed: E_RCM_INVALIDCONFIGTYPE", Assert.Throws<Exception>(() => c.GetConfigData(25)).Message);
        }

        [Fact]
        public void SmartBatteryStatusIsReadOnEachRefresh()
        {
            dir.Write("terminal.txt", "battery.serial=B123456789012345\nbattery.part=21-65587-02\nbattery.cycles=37\nbattery.capacity=4800\nbattery.date=2009-12-05\nbattery.health=87\n");
            SmartBatteryStatus b = new TerminalInfo().SmartBatteryStatus;
            Assert.Equal(new object[] { "B123456789012345", "21-65587-02", (short)37, (short)4800, 87 },
                new object[] { b.BatterySerialNumber, b.BatteryPartNumber, b.ChargeCycles, b.RatedCapacity, b.StateOfHealth });
            Assert.Equal(new[] { 2009, 12, 5 }, new int[] { b.BatteryMfgDate.Year, b.BatteryMfgDate.Month, b.BatteryMfgDate.Day });
            dir.Write("terminal.txt", "");
            Assert.Equal("RCM_GetSmartBatteryStatus failed: E_RCM_NOTSUPPORTED", Assert.Throws<Exception>(() => b.Refresh()).Message);
            Assert.Equal("", b.BatterySerialNumber);
        }
    }
}
