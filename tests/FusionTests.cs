// Symbol.Fusion (011): the WLAN API against the FusionInterface.dll stand-in (networks in range from wlan_networks.txt).
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.CSharp;
using Symbol.Exceptions;
using Symbol.Fusion;
using Symbol.Fusion.WLAN;
using Symbol.Wireless;
using Xunit;
using Wlan = Symbol.Fusion.WLAN.WLAN;

namespace Tests
{
    /// <summary>
    /// The constructor writes the networks file for each test, so a test may rewrite it without
    /// affecting the others.
    /// </summary>
    public class FusionTests : IDisposable
    {
        readonly StubDir dir = new StubDir();
        /// <summary>
        /// One access point per line: SSID, BSSID, signal strength in dBm, channel, then an
        /// optional secure or adhoc flag. Lab appears twice, at -45 and at -72.
        /// </summary>
        const string Networks = "Lab,00:11:22:33:44:55,-45,6,secure\nLab,00:11:22:33:44:66,-72,11\nCafe,00:22:33:44:55:66,-65,1\nPeer,02:00:00:00:00:01,-58,3,adhoc\n";

        public FusionTests() { dir.Write("wlan_networks.txt", Networks); }
        public void Dispose() { dir.Dispose(); }

        /// <summary>
        /// Adds an infrastructure profile for SSID Lab and connects without persistence. Afterwards
        /// the adapter is associated with the first Lab line, at -45.
        /// </summary>
        static Profile Connected(Wlan w)
        {
            Profile p = w.Profiles.CreateInfrastructureProfile(new InfrastructureProfileData("Office", "Lab"));
            // A connect is only queued, so the expected result is REQUEST_QUEUED_FOR_SUBMISSION
            // rather than SUCCESS.
            Assert.Equal(FusionResults.REQUEST_QUEUED_FOR_SUBMISSION, p.Connect(false));
            return p;
        }

        [Fact]
        public void OpensSessionWithTheAdapter()
        {
            // A default session uses command mode, has one adapter and starts with no profiles.
            using (Wlan w = new Wlan())
            {
                Assert.Equal(FusionAccessType.COMMAND_MODE, w.AccessType);
                Assert.Equal(1, w.Adapters.Length);
                Assert.Equal(0, w.Profiles.Length);
            }

            // A program that opened sessions ends cleanly once its finalizers have run at exit.
            string bin = Path.GetDirectoryName(typeof(Wlan).Assembly.Location), exe = Path.Combine(dir.Path, "session.exe");
            // Compiles a small program that opens and disposes a WLAN, creates three Config
            // objects it never disposes, then connects and prints the ESSID. A zero exit code
            // shows the process ends once those objects are finalized at shutdown.
            CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters(new[] { Path.Combine(bin, "Symbol.Fusion.dll") }, exe) { GenerateExecutable = true },
                "using Symbol.Fusion.WLAN; class Session { static void Main() { using (new WLAN()) {} for (int i = 0; i < 3; i++) new Symbol.Fusion.Config();"
                + " using (WLAN w = new WLAN()) {"
                + " w.Profiles.CreateInfrastructureProfile(new InfrastructureProfileData(\"Office\", \"Lab\")).Connect(false);"
                + " System.Console.Write(w.Adapters[0].ESSID); } } }");
            Assert.Empty(built.Errors);
            var start = new ProcessStartInfo("mono", exe) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            // MONO_PATH lets the child load the library beside the test assembly. DEVICE_STUB_DIR
            // points it at this test's directory, so it reads the same networks file.
            start.EnvironmentVariables["MONO_PATH"] = bin;
            start.EnvironmentVariables["DEVICE_STUB_DIR"] = dir.Path;
            using (Process session = Process.Start(start))
            {
                // Standard error is read in the background while standard output is read to the
                // end, so neither pipe can fill up and block the child.
                var error = session.StandardError.ReadToEndAsync();
                Assert.Equal("Lab", session.StandardOutput.ReadToEnd());
                session.WaitForExit();
                // On a nonzero exit, the failure message includes the child's standard error.
                Assert.True(session.ExitCode == 0, "exit code " + session.ExitCode + ": " + error.Result);
            }
        }

        [Fact]
        public void AdapterInformationListsAndSettings()
        {
            using (Wlan w = new Wlan())
            {
                Adapter a = w.Adapters[0];
                Assert.Equal("00:A0:F8:5C:10:01", a.MacAddress);
                Assert.Equal("B1", a.HardwareRevision);
                // Lists one entry per SSID in file order, so Lab appears once although it has two
                // access points. Its entry takes the first, secure line at -45.
                var ssids = a.GetSSIDs().Cast<Adapter.SSIDInfo>().ToList();
                Assert.Equal(new[] { "Lab", "Cafe", "Peer" }, ssids.Select(s => s.SSID).ToArray());
                Assert.Equal("00:11:22:33:44:55", ssids[0].MacAddress);
                Assert.True(ssids[0].SecurityEnabled);
                Assert.Equal(Adapter.SignalQualityRange.EXCELLENT, ssids[0].SignalQuality);
                // Both Lab lines count as access points.
                Assert.Equal(2, a.GetAccessPoints("Lab").Count);
                // Only the adhoc line is reported as a peer, with the IBSS operating mode.
                Assert.Equal(Adapter.WLANNetworkType.NDIS802_11IBSS, ((Adapter.SSIDInfo)a.GetPeers("").Cast<object>().Single()).OpMode);

                Profile p = Connected(w);
                Assert.Equal("Lab", a.ESSID);
                // -45 is the strength on the first Lab line, which maps to EXCELLENT.
                Assert.Equal(-45, a.SignalStrength);
                Assert.Equal(Adapter.SignalQualityRange.EXCELLENT, a.SignalQuality);
                // The active profile is the one Connected just created.
                Assert.Equal(p.ProfileID, a.ActiveProfile.ProfileID);
                Assert.Equal(FusionResults.SUCCESS, a.ConnectionStatus);
                Assert.Equal(FusionResults.SUCCESS, a.RenewDHCP());

                // Each setting is written first, then all of them are read back below.
                a.RFBand = Adapter.RFBandwidth.RF_5GHZ;
                a.IEEE80211dEnabled = true;
                a.IPManagementEnabled = false;
                a.CountryCode = "DE";
                a.OptimizeRadio = (WLAN_OPTIMIZE_RADIO)1;
                a.FIPSMode = (WLAN_FIPS_MODE)1;
                a.PAC.AutoProvisioning = true;
                a.IPv6.Enabled = true;
                // The second argument is read back later as the 2.4 GHz channel list.
                a.RFBandsAndChannels.Set(new Adapter.RFBandsAndChannelsSettings.RFBandsAndChannels(3, 0x3F, 0x0F));
                // Masking with 2 compares only the 5 GHz bit, whatever other bits the read
                // returns.
                Assert.Equal(Adapter.RFBandwidth.RF_5GHZ, (Adapter.RFBandwidth)((int)a.RFBand & 2));
                Assert.True(a.IEEE80211dEnabled);
                Assert.False(a.IPManagementEnabled);
                Assert.Equal("DE", a.CountryCode);
                Assert.Equal(1, (int)a.OptimizeRadio);
                Assert.Equal(1, (int)a.FIPSMode);
                Assert.True(a.PAC.AutoProvisioning);
                Assert.True(a.IPv6.Enabled);
                // Reset turns IPv6 back off.
                Assert.Equal(FusionResults.SUCCESS, a.IPv6.Reset());
                Assert.False(a.IPv6.Enabled);
                Assert.Equal(0x3Fu, a.RFBandsAndChannels.Get().ChannelList_2_4);

                // Powering off drops the association, so the ESSID is empty and quality is NONE
                // until power returns.
                a.PowerState = Adapter.PowerStates.OFF;
                Assert.Equal("", a.ESSID);
                Assert.Equal(Adapter.SignalQualityRange.NONE, a.SignalQuality);
                a.PowerState = Adapter.PowerStates.ON;
                Assert.Equal(Adapter.PowerStates.ON, a.PowerState);
            }
        }

        [Fact]
        public void NdisQueriesAndScan()
        {
            using (Wlan w = new Wlan())
            {
                // Connects first so the NDIS queries have an associated access point to report on.
                Connected(w);
                NDISInfo ndis = w.Adapters[0].NDIS;
                // Get fills the BSSID, SSID, RSSI and configuration from the current association.
                Assert.Equal(FusionResults.SUCCESS, ndis.Get());
                Assert.Equal("00:11:22:33:44:55", ndis.BSSID.BSSID);
                Assert.Equal("Lab", ndis.SSID.SSID);
                Assert.Equal(-45, ndis.RSSI.RSSI);
                // DSConfig is in kHz; channel 6 is 2437 MHz, which gives 2437000.
                Assert.Equal(2437000, ndis.Configuration.DSConfig);
                // After Scan and Get, the list holds every line of the file in order, including
                // both Lab access points and the peer, unlike GetSSIDs.
                Assert.Equal(FusionResults.SUCCESS, ndis.BSSIDList.Scan());
                Assert.Equal(FusionResults.SUCCESS, ndis.BSSIDList.Get());
                var list = ndis.BSSIDList.BSSIDList.Cast<NDIS_WLAN_BSSID>().ToList();
                Assert.Equal(new[] { "Lab", "Lab", "Cafe", "Peer" }, list.Select(b => b.SSID).ToArray());
                Assert.Equal("00:11:22:33:44:66", list[1].MACAddress);
                Assert.Equal(-72, list[1].RSSI);
            }
        }

        [Fact]
        public void ProfilesCreateOrderEnableConnectDelete()
        {
            using (Wlan w = new Wlan())
            {
                // The list keeps creation order until priorities change, and the IDs are saved to
                // look profiles up later.
                string adhoc = w.Profiles.CreateAdhocProfile(new AdhocProfileData("Meet", "Peer")).ProfileID;
                string infra = w.Profiles.CreateInfrastructureProfile(new InfrastructureProfileData("Office", "Lab")).ProfileID;
                Assert.Equal(new[] { "Meet", "Office" }, Enumerable.Range(0, w.Profiles.Length).Select(i => w.Profiles[i].Name).ToArray());
                // The profile refers to the same Adapter object the session holds, not a copy.
                Assert.Same(w.Adapters[0], w.Profiles[infra].CurrentAdapter);

                // Raising Office to HIGHEST moves it to index 0 and Meet's priority to 2.
                Assert.Equal(FusionResults.SUCCESS, w.Profiles.SetPriority(w.Profiles[infra], Profiles.SSIDPriority.HIGHEST));
                Assert.Equal("Office", w.Profiles[0].Name);
                Assert.Equal(2, w.Profiles[adhoc].Priority);

                w.Profiles[adhoc].Enabled = false;
                // Refresh reloads the list, and the disabled flag survives it.
                w.Profiles.Refresh();
                Assert.False(w.Profiles[adhoc].Enabled);
                // Connecting a disabled profile fails, while the enabled one is queued.
                Assert.Equal(FusionResults.FAPI_FAILURE, w.Profiles[adhoc].Connect(true));
                Assert.Equal(FusionResults.REQUEST_QUEUED_FOR_SUBMISSION, w.Profiles[infra].Connect(true));
                // Cancels the persistent connection that Connect(true) requested.
                Assert.Equal(FusionResults.SUCCESS, w.CancellConnectionPersistance());

                // Deleting the connected profile clears the adapter's ActiveProfile.
                Assert.Equal(FusionResults.SUCCESS, w.Profiles.DeleteProfile(w.Profiles[infra]));
                Assert.Null(w.Adapters[0].ActiveProfile);
                Assert.Equal(FusionResults.SUCCESS, w.Profiles.DeleteAll());
                Assert.Equal(0, w.Profiles.Length);

                var data = new InfrastructureProfileData("Token", "Lab");
                data.Authentication.LoginOperation = Authentication.ProfileLoginOperation.TOKEN_PASSWORD;
                // The login mode moves from TOKEN_PASSWORD back to AUTO with no token password
                // set, and the profile is still created.
                data.Authentication.LoginOperation = Authentication.ProfileLoginOperation.AUTO;   // no token password now
                data.Authentication.AuthenticationType = Authentication.AuthenticationTypes.PEAP_MSCHAPV2;
                Assert.Equal("Token", w.Profiles.CreateInfrastructureProfile(data).Name);
            }
        }

        [Fact]
        public void ExportsAndImportsProfilesOptionsAndStore()
        {
            // Wlan manages profiles while Config exports, resets and imports the options and the
            // whole data store.
            using (Wlan w = new Wlan())
            using (Config c = new Config())
            {
                w.Profiles.CreateAdhocProfile(new AdhocProfileData("Meet", "Peer"));
                var data = new InfrastructureProfileData("Office", "Lab");
                // Static addressing, AES with a passphrase and PEAP all show up in the text export
                // checked below.
                data.IPSettings.AddressingMode = IPSettings.AddressingModes.STATIC;
                data.IPSettings.IPAddress = "192.168.1.20";
                data.IPSettings.SubnetMask = "255.255.255.0";
                data.IPSettings.GateWay = "192.168.1.1";
                data.IPSettings.DNS1 = "192.168.1.2";
                data.Encryption.EncryptionType = Encryption.EncryptionTypes.AES;
                data.Encryption.PassPhrase = "a long pass phrase";
                data.Authentication.AuthenticationType = Authentication.AuthenticationTypes.PEAP_MSCHAPV2;
                Profile office = w.Profiles.CreateInfrastructureProfile(data);
                string officeId = office.ProfileID;
                // ExportAll writes every profile as XML, and Export writes only Office as text.
                Assert.Equal(FusionResults.SUCCESS, w.Profiles.ExportAll(FileFormat.XML, Profiles.ExportImportOpMode.MULTIPLE_PROFILE, dir.Path, "all.xml"));
                Assert.Equal(FusionResults.SUCCESS, office.Export(FileFormat.Text, dir.Path, "office.txt"));
                Assert.Contains("Name=\"Office\"", File.ReadAllText(Path.Combine(dir.Path, "all.xml")));
                string officeText = File.ReadAllText(Path.Combine(dir.Path, "office.txt"));
                // The text form separates fields with semicolons, writes enums as integers and
                // separates the address list with commas, leaving empty positions for addresses
                // that were not set.
                Assert.Contains(";" + (int)IPSettings.AddressingModes.STATIC + ";192.168.1.20,255.255.255.0,192.168.1.1,,192.168.1.2,,,;"
                    + (int)Encryption.EncryptionTypes.AES + ";" + (int)Authentication.AuthenticationTypes.PEAP_MSCHAPV2, officeText);
                w.Profiles.DeleteAll();
                // Importing the single text profile restores Office with its original ProfileID.
                Assert.Equal(FusionResults.SUCCESS, w.Profiles.Import(FileFormat.Text, Profiles.ExportImportOpMode.SINGLE_PROFILE, dir.Path, "office.txt"));
                // Imported profiles only show in the list after Refresh.
                w.Profiles.Refresh();
                Assert.Equal(officeId, w.Profiles[0].ProfileID);
                // Importing both profiles while Office is present leaves two profiles, so Office
                // is not duplicated.
                Assert.Equal(FusionResults.SUCCESS, w.Profiles.Import(FileFormat.XML, Profiles.ExportImportOpMode.MULTIPLE_PROFILE, dir.Path, "all.xml"));
                w.Profiles.Refresh();
                Assert.Equal(2, w.Profiles.Length);

                // The country code is an option, so it goes into options.txt.
                w.Adapters[0].CountryCode = "FR";
                Assert.Equal(FusionResults.SUCCESS, c.WLAN.Options.Export(FileFormat.Text, dir.Path, "options.txt"));
                Assert.Equal(FusionResults.SUCCESS, c.WLAN.ExportDataStore(FileFormat.XML, dir.Path, "store.xml"));
                // Resetting the store removes every profile and sets options back, so the country
                // code returns to US.
                Assert.Equal(FusionResults.SUCCESS, c.WLAN.ResetDataStore());
                w.Profiles.Refresh();
                Assert.Equal(0, w.Profiles.Length);
                Assert.Equal("US", w.Adapters[0].CountryCode);
                // Importing options brings back FR, and importing the store brings back both
                // profiles.
                Assert.Equal(FusionResults.SUCCESS, c.WLAN.Options.Import(FileFormat.Text, dir.Path, "options.txt"));
                Assert.Equal("FR", w.Adapters[0].CountryCode);
                Assert.Equal(FusionResults.SUCCESS, c.WLAN.ImportDataStore(FileFormat.XML, dir.Path, "store.xml"));
                w.Profiles.Refresh();
                Assert.Equal(2, w.Profiles.Length);
                Assert.Equal(FusionResults.SUCCESS, w.Profiles[officeId].Export(FileFormat.Text, dir.Path, "again.txt"));
                // Office exported after the full round trip matches its first export exactly.
                Assert.Equal(officeText, File.ReadAllText(Path.Combine(dir.Path, "again.txt")));
            }
        }

        [Fact]
        public void SignalQualityAndStatusEvents()
        {
            // Created on the UI thread so events arrive there. The lists are locked because
            // Wait.Until reads them from the test thread.
            Wlan w = UiThread.Run(() => new Wlan());
            var signal = new List<StatusChangeArgs>();
            var status = new List<StatusChangeEventArgs>();
            Adapter.SignalQualityHandler onSignal = (s, e) => { lock (signal) signal.Add(e); };
            Wlan.StatusChangeHandler onStatus = (s, e) => { lock (status) status.Add(e); };
            try
            {
                Connected(w);
                UiThread.Run(() =>
                {
                    // The event settings and static monitor flags are changed on the UI thread,
                    // and the finally block turns the monitors off so they do not carry into other
                    // tests.
                    w.EventResolution = 250;
                    w.Adapters[0].SignalQualityChanged += onSignal;
                    w.StatusChanged += onStatus;
                    Wlan.Monitor.AdapterPower = true;
                    Wlan.Monitor.AccessPoint = true;
                });
                // The first signal event reports EXCELLENT from the -45 access point.
                Assert.True(Wait.Until(() => { lock (signal) return signal.Any(e => e.SignalQuality == Adapter.SignalQualityRange.EXCELLENT); }));
                // Weakens the connected access point from -45 to -78, below the other Lab access
                // point at -72. The expected FAIR event at -72 and the AccesspointChanged event
                // for the other BSSID show the adapter moves to it.
                dir.Write("wlan_networks.txt", Networks.Replace("-45,6", "-78,6"));
                Assert.True(Wait.Until(() => { lock (signal) return signal.Any(e => e.SignalQuality == Adapter.SignalQualityRange.FAIR && e.SignalStrength == -72); }));
                Assert.True(Wait.Until(() => { lock (status) return status.Any(e => e.StatusChange == StatusChangeEventArgs.StatusChanges.AccesspointChanged
                    && ((StatusChangeEventArgs.APChangedEventData)e.StatusChangeData).BSSID == "00:11:22:33:44:66"); }));
                // Powering the adapter off must raise AdapterPowerOFF while power monitoring is
                // on.
                w.Adapters[0].PowerState = Adapter.PowerStates.OFF;
                Assert.True(Wait.Until(() => { lock (status) return status.Any(e => e.StatusChange == StatusChangeEventArgs.StatusChanges.AdapterPowerOFF); }));
            }
            finally
            {
                // Turns off monitors, removes handlers and disposes on the UI thread, where the
                // session was created.
                UiThread.Run(() =>
                {
                    Wlan.Monitor.AdapterPower = false;
                    Wlan.Monitor.AccessPoint = false;
                    w.Adapters[0].SignalQualityChanged -= onSignal;
                    w.StatusChanged -= onStatus;
                    w.Dispose();
                });
            }
        }

        [Fact]
        public void UserCredentialsOverrideAndReset()
        {
            using (Wlan w = new Wlan())
            {
                UserCredsOverride u = w.UserCredentials;
                u.UserCreds.UserName = "jdoe";
                u.UserCreds.Domain = "LAB";
                u.UserCreds.PassWord = "secret";
                // After the override is applied, Reset clears the user name to "". A second Reset
                // fails because no override is left to reset.
                Assert.Equal(FusionResults.SUCCESS, u.Override(false, true));
                Assert.Equal(FusionResults.SUCCESS, u.Reset());
                Assert.Equal("", u.UserCreds.UserName);
                Assert.Equal(FusionResults.FAPI_FAILURE, u.Reset());
                // A 70-character identity is over the 64-character limit and is reported as a
                // result code, not an exception.
                u.UserCreds.UserName = new string('x', 70);
                Assert.Equal(FusionResults.ERROR_USERCREDS_IDENTITY_LENGTH_HIGHER_THAN_64, u.Override(false, false));
            }
        }

        [Fact]
        public void Versions()
        {
            using (Config c = new Config())
            {
                Assert.Equal("3.00.0.0.020", c.Version.Fusion);
                Assert.Equal("04.04.003", c.Version.FusionPublicAPI);
                Assert.Equal("2.1.0.41", c.Version.RadioDriver);
                // ToString also lists components, such as WCSRV, that have no property of their
                // own.
                Assert.Contains("WCSRV : 3.00.0.0.017", c.Version.ToString());
                // Asking for all components returns the model and then the driver, while asking
                // for one ID returns a single entry.
                var all = c.VersionEx.GetExtendedInfo(VersionExComponentID.GET_ALL_COMPONENT_ID).Cast<VersionsEx.VersionExInfo>().ToList();
                Assert.Equal(new[] { VersionExComponentID.WLAN1_MODEL_COMPONENT_ID, VersionExComponentID.WLAN1_DRIVER_COMPONENT_ID }, all.Select(v => v.ComponentID).ToArray());
                Assert.Equal(4, c.VersionEx.MajorVersion);
                Assert.Single(c.VersionEx.GetExtendedInfo(VersionExComponentID.WLAN1_DRIVER_COMPONENT_ID));
            }
        }

        [Fact]
        public void ConfigOptionsPacDataStoreAndAccessControl()
        {
            using (Wlan w = new Wlan())
            using (Config c = new Config(FusionAccessType.COMMAND_MODE))
            {
                // Options Reset sets PreAuthentication back to false.
                w.Adapters[0].PreAuthentication = true;
                Assert.Equal(FusionResults.SUCCESS, c.WLAN.Options.Reset());
                Assert.False(w.Adapters[0].PreAuthentication);

                string pac = Path.Combine(dir.Path, "lab.pac");
                File.WriteAllText(pac, "PAC");
                // The first import succeeds. A repeat without overwrite fails because the PAC is
                // already present, overwriting succeeds, and a null path returns
                // ERROR_NULL_ARGUMENT_NOT_ALLOWED.
                Assert.Equal(FusionResults.SUCCESS, c.WLAN.PAC.Import(pac, "pw", false));
                Assert.Equal(FusionResults.FAPI_FAILURE, c.WLAN.PAC.Import(pac, "pw", false));
                Assert.Equal(FusionResults.SUCCESS, c.WLAN.PAC.Import(pac, "pw", true));
                Assert.Equal(FusionResults.ERROR_NULL_ARGUMENT_NOT_ALLOWED, c.WLAN.PAC.Import(null, "pw", true));

                w.Profiles.CreateAdhocProfile(new AdhocProfileData("Meet", "Peer"));
                Assert.Equal(FusionResults.SUCCESS, c.WLAN.ResetDataStore());
                w.Profiles.Refresh();
                Assert.Equal(0, w.Profiles.Length);

                // Locked with a PIN, adapter settings throw an error mentioning the lock. The
                // wrong PIN does not unlock, the right one does, and the country code can then be
                // set.
                Assert.Equal(FusionResults.SUCCESS, c.AccessControl(LockOperation.LOCK, "pin"));
                var locked = Assert.Throws<OperationFailureException>(() => w.Adapters[0].CountryCode = "IT");
                Assert.Contains("locked", locked.Message);
                Assert.Equal(FusionResults.FAPI_FAILURE, c.AccessControl(LockOperation.UNLOCK, "nope"));
                Assert.Equal(FusionResults.SUCCESS, c.AccessControl(LockOperation.UNLOCK, "pin"));
                w.Adapters[0].CountryCode = "IT";
                // A 65-character password is over the 64-character limit.
                Assert.Equal(FusionResults.FINTRF_ERROR_AC_PASSWORD_LENGTH_HIGHER_THAN_64, c.AccessControl(LockOperation.LOCK, new string('p', 65)));
            }
        }

        [Fact]
        public void StatisticsModeRefusesChanges()
        {
            using (Wlan w = new Wlan(FusionAccessType.STATISTICS_MODE))
            using (Config c = new Config(FusionAccessType.STATISTICS_MODE))
            {
                // In statistics mode, profile creation and data store import throw a plain
                // Exception.
                Assert.Equal("Not allowed in statistics mode", Assert.Throws<Exception>(() => w.Profiles.CreateAdhocProfile(new AdhocProfileData("Meet", "Peer"))).Message);
                Assert.Throws<Exception>(() => c.WLAN.ImportDataStore(FileFormat.Text, dir.Path, "x"));
                // Reading RFBand is allowed, and mask 1 checks the 2.4 GHz bit.
                Assert.Equal(Adapter.RFBandwidth.RF_2_4GHZ, (Adapter.RFBandwidth)((int)w.Adapters[0].RFBand & 1));
                // Writing RFBand throws, with the invalid access type as its Result.
                var e = Assert.Throws<OperationFailureException>(() => w.Adapters[0].RFBand = Adapter.RFBandwidth.RF_5GHZ);
                Assert.Equal((int)FusionResults.ERROR_INVALID_ACCESS_TYPE, e.Result);
            }
        }

        [Fact]
        public void NativeFailureCarriesTheServiceText()
        {
            using (Wlan w = new Wlan())
            {
                // With no association, reading SignalStrength throws, and the message joins the
                // failing call's name with the service's own text.
                var e = Assert.Throws<OperationFailureException>(() => w.Adapters[0].SignalStrength);
                Assert.Equal((int)FusionResults.FAPI_FAILURE, e.Result);
                Assert.Equal("GetAdapterSignalStrength failed : The adapter is not associated", e.Message);
                // Argument errors come back as result codes: a null profile, a single-profile
                // ExportAll with no profile ID, and an import from a missing file.
                Assert.Equal(FusionResults.ERROR_NULL_ARGUMENT_NOT_ALLOWED, w.Profiles.DeleteProfile(null));
                Assert.Equal(FusionResults.ERROR_PROFILEID_NULL, w.Profiles.ExportAll(FileFormat.Text, Profiles.ExportImportOpMode.SINGLE_PROFILE, dir.Path, "x"));
                Assert.Equal(FusionResults.FAPI_FAILURE, w.Profiles.Import(FileFormat.Text, Profiles.ExportImportOpMode.MULTIPLE_PROFILE, dir.Path, "missing.txt"));
            }
        }
    }
}
