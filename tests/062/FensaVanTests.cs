/*
 * Tests an instrument-configuration reader and writer against XML module-type catalogs and a
 * configuration file written into a temporary home that the registry points to. The constructor
 * points the registry homes at a fresh temp folder before each test runs. Setup then writes two
 * catalogs and a three-module configuration and builds the reader from the configuration path.
 * FakeDriver is named in the catalogs as the config and method driver, so the reader creates it
 * and the tests can read back the settings it was given. Dispose restores the working directory,
 * which the auto-configuration test changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.UI.MethodInterfaces;
using Xunit;

namespace Tests.P062
{
    /// <summary>A module driver named by the test catalogs: keeps the settings it is handed.</summary>
    public class FakeDriver : IRCConfigIFBase, IRCConfigIFAutoCFGBase, IRCUIMethodBase, IRCConfigOptions
    {
        /// <summary>
        /// The config and method setters share this one field, so the last setter to run wins. The
        /// tests read it back to see which ConfigXML a module's driver received.
        /// </summary>
        public string Settings;
        public void SetConfigSettings(string s) { Settings = s; }
        public void SetMethodSettings(string s) { Settings = s; }
        public void GetMethodSettings(out string s) { s = Settings; }
        public bool ValidateMethodSettings() { return true; }
        public void ShowHelp() { }
        public event Agilent.RapidControl.Types.LogEntryEventHandler LogEntry { add { } remove { } }
        /// <summary>
        /// The options object is the driver itself, which is why a test expects ConfigOption to be
        /// the same instance as ConfigIF.
        /// </summary>
        public void GetConfigOptions(out IRCConfigOptions o) { o = this; }
        /// <summary>
        /// Auto-configured input is wrapped in cfg tags, which tells it apart from settings passed
        /// through SetConfigSettings.
        /// </summary>
        public void SetAutoConfigSettings(string s) { Settings = "<cfg>" + s + "</cfg>"; }
        public void GetConfigSettings(out string s) { s = Settings; }
        public void GetDefaultConfigSettings(out string s) { s = null; }
        public string UniqueStorageName { get; set; }
        public bool WantPrePostSequencePhases { get; set; }
        public bool HideExpectedTraceGraph { get; set; }
        public bool EnablePDA { get; set; }
        public bool EnableSEC { get; set; }
        public bool SampleIdentification { get; set; }
        public string SerialNumber { get; set; }
        public string FirmwareRevision { get; set; }
        public string ModuleID { get; set; }
    }

    /// <summary>
    /// Tests in the Registry collection are not run in parallel with each other, since they write
    /// the same registry values.
    /// </summary>
    [Collection("Registry")]
    public class FensaVanTests : IDisposable
    {
        // The home key path is read from a built part's constant (part 068).
        static readonly string Key = (string)typeof(Agilent.MassSpectrometry.Optimator.DataAccessManager.TallalorDataAccessManager).Assembly
            .GetType("Agilent.MassSpectrometry.Optimator.DataAccessManager.Globals").GetField("AGTOPT_AGILENT_MASSHUNTER").GetValue(null);
        static readonly string AcqKey = Key + @"\Workstation\Acq";
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own temp folder.
        /// </summary>
        readonly string dir = TestUtil.TempDir();
        /// <summary>
        /// This is captured at construction so that Dispose can undo the auto-configuration test's
        /// change of the current directory.
        /// </summary>
        readonly string cwd = Environment.CurrentDirectory;

        public FensaVanTests()
        {
            // With both homes pointing at dir, ConfigHelper's paths resolve inside the temp
            // folder. The first test asserts this for the instrument configuration path.
            TestUtil.SetRegistry(Key, "CustomerHome", dir);
            TestUtil.SetRegistry(AcqKey, "Home", dir);
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = cwd;
        }

        /// <summary>
        /// Builds one RC catalog entry. Only ConfigIF and MethodUI get the assembly path and the
        /// FakeDriver type; the other six parts get empty Asm elements. The sampler flag fills both
        /// isSampler and NoInjectionSupported. AutoConfigID is the upper-cased name, so "Pump"
        /// gives "PUMP", the word the auto-configuration test writes to its module list.
        /// </summary>
        static string Module(string name, string prio, bool sampler, string asm)
        {
            var parts = new[] { "StatusUI", "MethodUI", "ConfigUI", "PretreatmentUI", "UnifiedStatusUI", "ConfigIF", "ProcessIF", "UnifiedControlIF" };
            return $"<DeviceModuleType><Name>{name}</Name><ModuleType><Name>{name}</Name><AutoConfigID>{name.ToUpper()}</AutoConfigID><Priority>{prio}</Priority>" +
                $"<isSampler>{sampler}</isSampler><NoInjectionSupported>{sampler}</NoInjectionSupported><Technique>LC</Technique>" +
                string.Concat(parts.Select(k => (k == "ConfigIF" || k == "MethodUI") ? $"<{k}Asm>{asm}</{k}Asm><{k}Obj>{typeof(FakeDriver).FullName}</{k}Obj>" : $"<{k}Asm />")) +
                "</ModuleType></DeviceModuleType>";
        }

        // Catalogs (Pump, sampler ALS, QTOF) and a configuration holding Pump_1, ALS_1 and QTOF_MS_1.
        FensaVanRW Setup()
        {
            // This is the test assembly's path, so the reader loads FakeDriver from it.
            string asm = typeof(FakeDriver).Assembly.Location;
            // Pump has priority 2 and ALS has priority 1, so a priority reorder puts ALS ahead of
            // Pump.
            TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), "<InstrTypes><instrType><Name>LC</Name><DeviceModuleTypes>" + Module("Pump", "2", false, asm) + Module("ALS", "1", true, asm) + "</DeviceModuleTypes></instrType></InstrTypes>");
            TestUtil.WriteBoth(ConfigHelper.GetAllSCICCDeviceXML(), "<AllSCICDeviceTypes><DeviceTypes><DeviceType><Name>QTOF</Name><Technique>MS</Technique><Priority>10</Priority><isSampler>false</isSampler><NoInjectionSupported>false</NoInjectionSupported></DeviceType></DeviceTypes></AllSCICDeviceTypes>");
            TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList>" +
                "<VoyModule><DevID>Pump_1</DevID><DevName>Pump</DevName><ConfigXML>&lt;p/&gt;</ConfigXML></VoyModule>" +
                "<VoyModule><DevID>ALS_1</DevID><DevName>ALS</DevName><ConfigXML>&lt;a/&gt;</ConfigXML></VoyModule>" +
                "<VoyModule><DevID>QTOF_MS_1</DevID><DevName>QTOF</DevName><isRCDevice>false</isRCDevice></VoyModule></VoyModuleList></instrDevice>" +
                "<instrumentInfo><DevConfigs><VoyInstrDevice><DevID>LC_1</DevID><TypeID>407</TypeID><ConnectionInfo>127.0.0.1</ConnectionInfo></VoyInstrDevice></DevConfigs>" +
                "<isVirtual>false</isVirtual></instrumentInfo></InstrConfig>");
            return new FensaVanRW(ConfigHelper.GetDefaultInstrConfigXml());
        }

        /// <summary>
        /// Wraps the out parameter so that assertions can compare the ordered IDs directly.
        /// </summary>
        static string[] Ids(FensaVanRW rw) { string[] ids; rw.GetOrderedConfigDeviceIDs(out ids); return ids; }

        [Fact]
        public void ShippedConfigurationLoadsFromTheRegistryHomes()
        {
            string shipped = AppDomain.CurrentDomain.BaseDirectory;
            TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), File.ReadAllText(Path.Combine(shipped, "instr/default/InstrConfig.xml")));
            TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), File.ReadAllText(Path.Combine(shipped, "Configuration/System/AllRCDeviceModuleTypes.xml")));
            TestUtil.WriteBoth(ConfigHelper.GetAllSCICCDeviceXML(), File.ReadAllText(Path.Combine(shipped, "Configuration/System/AllSCICDeviceTypes.xml")));
            Assert.StartsWith(dir, ConfigHelper.GetDefaultInstrConfigXml());

            var rw = new FensaVanRW(ConfigHelper.GetDefaultInstrConfigXml());
            // The shipped configuration holds one RC pump and one non-RC MS module, in this order.
            Assert.Equal(new[] { "BinPump_1", "QTOF_MS_1" }, Ids(rw));
            Assert.Equal(new[] { "LC", "MS" }, new[] { rw.GetModuleType("BinPump_1").Technique, rw.GetModuleType("QTOF_MS_1").Technique });
            Assert.Equal(new[] { true, false }, new[] { rw.IsRCConfigDevice("BinPump_1"), rw.IsRCConfigDevice("QTOF_MS_1") });
            // Every module type of the shipped catalogs (RC, then SCIC).
            Assert.Equal(System.Xml.Linq.XElement.Load(ConfigHelper.GetAllRCDeviceXML()).Descendants("DeviceModuleType").Count() +
                System.Xml.Linq.XElement.Load(ConfigHelper.GetAllSCICCDeviceXML()).Descendants("DeviceType").Count(), rw.GetModuleTypes().Length);
            Assert.Equal("127.0.0.1", rw.GetDevConnectionInfo(407));

            // A path with no file behind it is rejected in the constructor, with this error code
            // and message prefix.
            var missing = Assert.Throws<TallalorVoyException>(() => new FensaVanRW(Path.Combine(dir, "none.xml")));
            Assert.Equal(-2147217500, missing.ErrorCode);
            Assert.StartsWith("1141:", missing.Message);
        }

        [Fact]
        public void SaveCreatesFoldersAndABadFileIsDroppedKeepingTheLoadedConfiguration()
        {
            var rw = Setup();
            string saved = Path.Combine(dir, "a", "b", "saved.xml");
            // The a/b folders do not exist yet, so the save must create them.
            rw.SaveInstrConfig(saved);
            // After clearing, GetConfiguredModule returns null, so only the reload can bring back
            // the three modules.
            rw.ClearInstrConfig();
            Assert.Null(rw.GetConfiguredModule());
            rw.LoadInstrConfig(saved);
            Assert.Equal(new[] { "Pump_1", "ALS_1", "QTOF_MS_1" }, Ids(rw));

            string bad = Path.Combine(dir, "bad.xml");
            File.WriteAllText(bad, "not xml");
            // The file is set read-only, yet the test still expects it to be deleted after the
            // failed parse. The load fails with a 1148 message, and the three modules loaded
            // earlier remain.
            File.SetAttributes(bad, FileAttributes.ReadOnly);
            var e = Assert.Throws<TallalorVoyException>(() => rw.LoadInstrConfig(bad));
            Assert.StartsWith("1148:", e.Message);
            Assert.False(File.Exists(bad));
            Assert.Equal(3, Ids(rw).Length);
        }

        [Fact]
        public void ModuleListIsEditedRenumberedAndReordered()
        {
            var rw = Setup();
            string xml, id;
            rw.GetRCConfigDeviceInfo("Pump_1", out xml);
            // Adding a copy of Pump_1's info gets the next ordinal, Pump_2. The QTOF copy likewise
            // becomes QTOF_MS_2.
            rw.AddRCConfigDevice(xml, out id);
            Assert.Equal("Pump_2", id);
            rw.GetSCICConfigDeviceInfo("QTOF_MS_1", out xml);
            rw.AddSCICConfigDevice(xml, out id);
            Assert.Equal("QTOF_MS_2", id);
            rw.RemoveConfiguredModule("QTOF_MS_2");
            // Setting a module whose DevID already exists replaces it, as the ConfigXML read back
            // shows.
            rw.SetConfiguredModule(new VoyModule { DevID = "ALS_1", DevName = "ALS", ConfigXML = "<new/>" });
            rw.GetRCConfigXML("ALS_1", out xml);
            Assert.Equal("<new/>", xml);

            rw.SetRCOrdinalNumber(3, 2);
            Assert.Equal(2, rw.GetRCOrdinalNumber(3));
            // A reorder with false moves ALS_1 ahead of Pump_1, while Pump_2 stays after
            // QTOF_MS_1.
            rw.ReOrderDevice(false);
            Assert.Equal(new[] { "ALS_1", "Pump_1", "QTOF_MS_1", "Pump_2" }, Ids(rw));
            // A second sampler, as discovery adds it, then the reorder 033 runs: every bumped priority that is taken moves on.
            rw.GetRCConfigDeviceInfo("ALS_1", out xml);
            rw.AddRCConfigDevice(xml, out id);
            // A reorder with true sorts fully by catalog priority: both samplers (1), then both
            // pumps (2), then QTOF (10).
            rw.ReOrderDevice(true);
            Assert.Equal(new[] { "ALS_1", "ALS_2", "Pump_1", "Pump_2", "QTOF_MS_1" }, Ids(rw));
            // With the first pump removed, a new pump takes its free ordinal, not the second pump's.
            rw.RemoveConfiguredModule("Pump_1");
            rw.GetRCConfigDeviceInfo("Pump_2", out xml);
            rw.AddRCConfigDevice(xml, out id);
            Assert.Equal("Pump_1", id);
            // This call with 9 fails, and the test checks only that the message starts with 1144.
            Assert.StartsWith("1144:", Assert.ThrowsAny<Exception>(() => rw.SetSCICOrdinalNumber(9, 1)).Message);
            // A module of a type no catalog knows fails the reorder, and every module stays configured.
            rw.SetConfiguredModule(new VoyModule { DevID = "Oven_1", DevName = "Oven" });
            var before = Ids(rw);
            // Oven has no catalog entry, so its type lookup yields null and the reorder throws.
            // Comparing the IDs taken before and after checks that nothing was dropped.
            Assert.Throws<NullReferenceException>(() => rw.ReOrderDevice(true));
            Assert.Equal(before, Ids(rw));
        }

        [Fact]
        public void ModuleTypesAnswerSamplerAndInjectionQueries()
        {
            var rw = Setup();
            // The count is three: Pump and ALS from the RC catalog and QTOF from the SCIC catalog.
            Assert.Equal(3, rw.GetModuleTypes().Length);
            string[] samplers;
            rw.GetSamplerDeviceIDs(out samplers);
            // Only ALS is flagged as a sampler in the catalog, so it is the only sampler ID.
            Assert.Equal(new[] { "ALS_1" }, samplers);
            Assert.Equal(new[] { true, false, false }, new[] { rw.IsNoInjectionSupported("ALS_1"), rw.IsNoInjectionSupported("Pump_1"), rw.IsNoInjectionSupported("QTOF_MS_1") });
            IVoySCICModuleType scic;
            // The lower-case ID still resolves, so this lookup ignores the letter case of the ID.
            rw.GetSCICConfigModuleType("qtof_MS_1", out scic);
            Assert.Equal("MS", scic.Technique);
            Assert.Null(rw.GetModuleType("Oven_1"));
        }

        [Fact]
        public void LoadedDeviceObjectsCarryTheirDriversAndSettings()
        {
            var rw = Setup();
            List<DeviceObj> objs;
            // Only RC modules with drivers are listed, so QTOF_MS_1 is absent. StatusUI is null
            // because the catalog gives StatusUIAsm no value.
            Assert.True(rw.GetLoadedDeviceObjs(out objs));
            Assert.Equal(new[] { "Pump_1", "ALS_1" }, objs.Select(o => o.sResourceName));
            var pump = objs[0];
            Assert.Equal("Pump", pump.sDeviceName);
            Assert.Equal("<p/>", ((FakeDriver)pump.ConfigIF).Settings);
            // Both properties come from one FakeDriver instance through GetConfigOptions.
            Assert.Same(pump.ConfigIF, pump.ConfigOption);
            Assert.Equal("<p/>", ((FakeDriver)pump.MethodUI).Settings);
            Assert.Equal("<a/>", ((FakeDriver)objs[1].ConfigIF).Settings);
            Assert.Null(pump.StatusUI);
        }

        [Fact]
        public void AutoConfigurationAddsTheModulesTheLcReports()
        {
            Setup();
            string dll = Path.Combine(dir, "Agilent.LCDrivers.RapidControl.AutoConfiguration.dll");
            // The auto-configuration assembly is copied into the temp home next to the
            // configuration.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../Agilent.LCDrivers.RapidControl.AutoConfiguration.dll"), dll);
            // An earlier test may have loaded the auto-configuration from another folder: the list goes beside the loaded copy.
            string list = Path.Combine(Path.GetDirectoryName(Activator.CreateInstanceFrom(dll, "Agilent.LCDrivers.RapidControl.AutoConfiguration.AutoConfigurationIF")
                .Unwrap().GetType().Assembly.Location), "AutoConfigModules.txt");
            // PUMP matches the Pump entry's AutoConfigID. The module it reports is appended as
            // Pump_2, with XML holding the module type and the LC connection 127.0.0.1.
            File.WriteAllText(list, "PUMP\n");
            try
            {
                // The working directory is moved into the temp home before the reader is built;
                // Dispose puts it back.
                Environment.CurrentDirectory = dir;

                var rw = FensaVanRW.GetFensaVan();
                Assert.Equal(new[] { "Pump_1", "ALS_1", "QTOF_MS_1", "Pump_2" }, Ids(rw));
                string xml;
                rw.GetRCConfigXML("Pump_2", out xml);
                Assert.Contains("<ModuleType>PUMP</ModuleType>", xml);
                Assert.Contains(">127.0.0.1</", xml);
                Assert.Equal("MS", rw.GetModuleType("QTOF_MS_1").Technique);
            }
            finally
            {
                // The list is deleted in finally, so a failed assertion cannot leave it beside the
                // loaded assembly for later tests.
                File.Delete(list);
            }
        }
    }
}
