using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.VelviVia;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Xunit;

namespace Tests.P091
{
    /// <summary>An LC module driver's config object as the test catalogue names it: its settings are a small XML of named items.</summary>
    public class ModuleDriver : IRCConfigIFBase, IRCConfigIFAutoCFGBase, IRCResourcesProvider, IRCResources, IDisposable
    {
        XElement config = new XElement("Config", new XElement("DisplayName", "Module"));

        public void SetAutoConfigSettings(string s)
        {
            // The discovery hands over what the LC reported of the module: its ID and the address it answered at.
            var found = XElement.Parse(s);
            string id = (string)found.Element("ModuleID");
            config = new XElement("Config", new XElement("DisplayName", id == "ALS" ? "Sampler" : "Pump"), new XElement("SerialNumber", "S-" + id),
                new XElement("ModuleType", id), new XElement("Firmware", "B.07"), new XElement("IPAddress", (string)found.Element("IPAddress")));
        }
        public void GetConfigSettings(out string s) { s = config.ToString(SaveOptions.DisableFormatting); }
        public void SetConfigSettings(string s) { config = XElement.Parse(s); }
        public void GetDefaultConfigSettings(out string s) { s = new XElement("Config", new XElement("DisplayName", "Module")).ToString(); }
        public void GetConfigOptions(out IRCConfigOptions o)
        {
            o = new Options { SerialNumber = (string)config.Element("SerialNumber"), FirmwareRevision = (string)config.Element("Firmware"), ModuleID = (string)config.Element("ModuleType") };
        }
        public void GetResourceInterface(string id, out IRCResources r) { r = id == "config" ? this : null; }
        public IRCResourceResult GetResourceProperty(string id, out IRCKeyValue v) { v = new Text { ID = id, Value = (string)config.Element(id) }; return null; }
        public IRCResourceResult SetResourceProperty(IRCKeyValue v) { config.SetElementValue(v.ID, ((IRCKeyValueString)v).Value); return null; }
        public void Dispose() { }

        class Text : IRCKeyValueString { public string ID { get; set; } public string Value { get; set; } }
        class Options : IRCConfigOptions
        {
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
    }

    public class DeviceDiscoveryTests : IDisposable
    {
        // The home key path is read from a built part's constant (part 068).
        static readonly string Key = (string)typeof(Agilent.MassSpectrometry.Optimator.DataAccessManager.TallalorDataAccessManager).Assembly
            .GetType("Agilent.MassSpectrometry.Optimator.DataAccessManager.Globals").GetField("AGTOPT_AGILENT_MASSHUNTER").GetValue(null);
        const string AutoConfig = "Agilent.LCDrivers.RapidControl.AutoConfiguration";
        readonly string dir = TestUtil.TempDir();
        // The engine loads the LC's auto-configuration beside itself (the test host may run it from a copy of its own).
        readonly string autoConfigDll = Path.Combine(Path.GetDirectoryName(typeof(VelviViaEngine).Assembly.Location), AutoConfig + ".dll");
        readonly bool copied;
        // The LC's stand-in lists the modules it finds beside its own assembly.
        readonly string found;

        public DeviceDiscoveryTests()
        {
            TestUtil.SetRegistry(Key, "CustomerHome", dir);
            TestUtil.SetRegistry(Key + @"\Workstation\Acq", "Home", dir);
            if (!File.Exists(autoConfigDll))
            {
                string built = new[] { ".", ".." }.Select(d => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, d, AutoConfig + ".dll")).First(File.Exists);
                File.Copy(built, autoConfigDll);
                copied = true;
            }
            object lc = Activator.CreateInstanceFrom(autoConfigDll, AutoConfig + ".AutoConfigurationIF").Unwrap();
            found = Path.Combine(Path.GetDirectoryName(lc.GetType().Assembly.Location), "AutoConfigModules.txt");
        }

        public void Dispose()
        {
            File.Delete(found);
            if (copied) File.Delete(autoConfigDll);
            try { Directory.Delete(dir, true); } catch { }
        }

        string Type(string name, string autoConfigId, string ifAsm, string ifObj, string uiAsm, string uiObj)
        {
            return $"<DeviceModuleType><Name>{name}</Name><ModuleType><Name>{name}</Name><DisplayName>{name}</DisplayName><AutoConfigID>{autoConfigId}</AutoConfigID>" +
                   $"<ConfigUIObj>{uiObj}</ConfigUIObj><ConfigUIAsm>{uiAsm}</ConfigUIAsm><ConfigIFObj>{ifObj}</ConfigIFObj><ConfigIFAsm>{ifAsm}</ConfigIFAsm>" +
                   "<Priority>1</Priority><isSampler>false</isSampler><NoInjectionSupported>false</NoInjectionSupported><Technique>LC</Technique></ModuleType></DeviceModuleType>";
        }

        static string Module(string id, string name, string display, string cluster, string model, string serial)
        {
            return $"<VoyModule><DevID>{id}</DevID><DevName>{name}</DevName><DisplayName>{display}</DisplayName><OrdinalNumber>1</OrdinalNumber><ModelNumber>{model}</ModelNumber>" +
                   $"<SerialNumber>{serial}</SerialNumber><ConfigXML>&lt;Config&gt;&lt;DisplayName&gt;{display}&lt;/DisplayName&gt;&lt;/Config&gt;</ConfigXML><isRCDevice>true</isRCDevice><ClusterParentID>{cluster}</ClusterParentID></VoyModule>";
        }

        [Fact]
        public void Discovery_AddsFoundModules_KeepsSavedOnes_AndDropsTheRest()
        {
            string asm = typeof(ModuleDriver).Assembly.Location, drv = typeof(ModuleDriver).FullName;
            TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), "<InstrTypes><instrType><Name>LC</Name><DeviceModuleTypes>" +
                Type("LC", "", "", "", autoConfigDll, AutoConfig + ".AutoConfigurationUI") +
                Type("Pump", "PUMP", asm, drv, "", "") + Type("ALS", "ALS", asm, drv, "", "") + Type("DAD", "DAD", asm, drv, "", "") +
                "</DeviceModuleTypes></instrType></InstrTypes>");
            TestUtil.WriteBoth(ConfigHelper.GetAllSCICCDeviceXML(), "<AllSCICDeviceTypes><DeviceTypes /></AllSCICDeviceTypes>");
            TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList>" +
                Module("Pump_1", "Pump", "My pump", "LC", "PUMP", "S-PUMP") + Module("DAD_1", "DAD", "Old detector", "LC", "DAD", "S-DAD") +
                Module("Pump_2", "Pump", "CE pump", "CECluster", "PUMP", "S-CE") + "</VoyModuleList></instrDevice>" +
                "<instrumentInfo><DevConfigs><VoyInstrDevice><DevID>LC_1</DevID><DevName>LC</DevName><TypeID>407</TypeID><ConnectionInfo>127.0.0.1</ConnectionInfo></VoyInstrDevice></DevConfigs>" +
                "<isVirtual>false</isVirtual></instrumentInfo></InstrConfig>");
            File.WriteAllText(found, "PUMP\nALS\n");

            IFensaVanRW rw = new FensaVanRW(ConfigHelper.GetDefaultInstrConfigXml());
            IVoyModule[] previous = rw.GetConfiguredModule();
            using (var engine = new VelviViaEngine())
            {
                IVelviVia discovery = engine;
                discovery.SetPreviousConfiguredModules(ref previous);
                Assert.True(discovery.RequireDefaultDeviceOrdering());
                Assert.True(discovery.RCDiscoverDevice(ref rw, rw.GetModuleType("LC_1"), "127.0.0.1"));
                Assert.False(discovery.RequireDefaultDeviceOrdering());
            }

            var modules = rw.GetConfiguredModule();
            Assert.Equal(new[] { "ALS_1", "Pump_1" }, modules.Select(m => m.DevID).OrderBy(i => i));
            var pump = modules.Single(m => m.DevName == "Pump");
            var als = modules.Single(m => m.DevName == "ALS");
            // The saved pump is matched by model and serial number: its name stays, its firmware is refreshed.
            Assert.Equal("My pump", pump.DisplayName);
            Assert.Equal("B.07", pump.FirmwareVersion);
            Assert.Equal("LC", pump.ClusterParentID);
            // The new sampler takes the driver's name and the configuration made at the address asked for.
            Assert.Equal("Sampler", als.DisplayName);
            Assert.Equal("S-ALS", als.SerialNumber);
            Assert.Equal("127.0.0.1", (string)XElement.Parse(als.ConfigXML).Element("IPAddress"));
        }

        [Fact]
        public void DisplayNames_AreReadFromTheDriverAndMadeUnique()
        {
            string asm = typeof(ModuleDriver).Assembly.Location, drv = typeof(ModuleDriver).FullName;
            TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), "<InstrTypes><instrType><Name>LC</Name><DeviceModuleTypes>" +
                Type("LC", "", "", "", autoConfigDll, AutoConfig + ".AutoConfigurationUI") +
                Type("Pump", "PUMP", asm, drv, "", "") + "</DeviceModuleTypes></instrType></InstrTypes>");
            TestUtil.WriteBoth(ConfigHelper.GetAllSCICCDeviceXML(), "<AllSCICDeviceTypes><DeviceTypes /></AllSCICDeviceTypes>");
            TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList /></instrDevice>" +
                "<instrumentInfo><DevConfigs><VoyInstrDevice><DevID>LC_1</DevID><DevName>LC</DevName><TypeID>407</TypeID></VoyInstrDevice></DevConfigs><isVirtual>false</isVirtual></instrumentInfo></InstrConfig>");
            File.WriteAllText(found, "PUMP\nPUMP\n");

            IFensaVanRW rw = new FensaVanRW(ConfigHelper.GetDefaultInstrConfigXml());
            using (var engine = new VelviViaEngine())
            {
                Assert.True(engine.RCDiscoverDevice(ref rw, rw.GetModuleType("LC_1"), "127.0.0.1"));
                // Two pumps named alike get their ordinal numbers appended, in their settings too.
                var pumps = rw.GetConfiguredModule().OrderBy(m => m.OrdinalNumber).ToArray();
                Assert.Equal(new[] { "Pump 1", "Pump 2" }, pumps.Select(m => m.DisplayName));
                Assert.Equal("Pump 2", (string)XElement.Parse(pumps[1].ConfigXML).Element("DisplayName"));

                // A name the user typed into the settings is read back into the module.
                IVoyModule second = pumps[1];
                second.ConfigXML = "<Config><DisplayName>Right pump</DisplayName><SerialNumber>S9</SerialNumber><ModuleType>G7104</ModuleType></Config>";
                engine.UpdateConfigItemsFromConfigXML(ref second);
                Assert.Equal(new[] { "Right pump", "S9", "G7104" }, new[] { second.DisplayName, second.SerialNumber, second.ModelNumber });
            }
        }
    }
}
