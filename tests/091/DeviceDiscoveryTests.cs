using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.VelviVia;
using Xunit;

namespace Tests.P091
{
    public class DeviceDiscoveryTests : IDisposable
    {
        // The home key path is read from a built part's constant (part 068).
        static readonly string Key = (string)typeof(Agilent.MassSpectrometry.Optimator.DataAccessManager.TallalorDataAccessManager).Assembly
            .GetType("Agilent.MassSpectrometry.Optimator.DataAccessManager.Globals").GetField("AGTOPT_AGILENT_MASSHUNTER").GetValue(null);
        readonly string dir = TestUtil.TempDir();
        // The engine loads the LC's auto-configuration and the drivers beside itself: the shipped ones are copied there when the
        // test host runs it from a folder of its own, and only those copies are removed.
        readonly List<string> copied = new List<string>();

        public DeviceDiscoveryTests()
        {
            TestUtil.SetRegistry(Key, "CustomerHome", dir);
            TestUtil.SetRegistry(Key + @"\Workstation\Acq", "Home", dir);
            string engineDir = Path.GetDirectoryName(typeof(VelviViaEngine).Assembly.Location);
            foreach (string file in new[] { "Agilent.LCDrivers.RapidControl.AutoConfiguration.dll", "AutoConfigModules.txt" })
                if (!File.Exists(Path.Combine(engineDir, file)))
                {
                    File.Copy(new[] { ".", ".." }.Select(d => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, d, file)).First(File.Exists), Path.Combine(engineDir, file));
                    copied.Add(Path.Combine(engineDir, file));
                }
            // An earlier test may have loaded the auto-configuration from a folder of its own (062's): the list goes beside that copy too.
            var loaded = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "Agilent.LCDrivers.RapidControl.AutoConfiguration");
            string list = loaded == null ? null : Path.Combine(Path.GetDirectoryName(loaded.Location), "AutoConfigModules.txt");
            if (list != null && !File.Exists(list))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(list));
                File.Copy(Path.Combine(engineDir, "AutoConfigModules.txt"), list);
                copied.Add(list);
            }
        }

        public void Dispose()
        {
            copied.ForEach(File.Delete);
            try { Directory.Delete(dir, true); } catch { }
        }

        static string Shipped(string name)
        {
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "System", name));
        }

        static string Module(string id, string name, string cluster)
        {
            return $"<VoyModule><DevID>{id}</DevID><DevName>{name}</DevName><DisplayName>{name}</DisplayName><OrdinalNumber>1</OrdinalNumber><ModelNumber>X</ModelNumber>" +
                   $"<SerialNumber>S</SerialNumber><ConfigXML /><isRCDevice>true</isRCDevice><ClusterParentID>{cluster}</ClusterParentID></VoyModule>";
        }

        // The shipped catalogue, the LC's shipped stand-in (two chip cubes) and the chip cube's driver (part 035).
        [Fact]
        public void Discovery_AddsTheLCsModulesWithTheirAddress_AndDropsTheRest()
        {
            TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), Shipped("AllRCDeviceModuleTypes.xml"));
            TestUtil.WriteBoth(ConfigHelper.GetAllSCICCDeviceXML(), Shipped("AllSCICDeviceTypes.xml"));
            TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList>" +
                Module("Pump_1", "Pump", "LC") + Module("Pump_2", "Pump", "CECluster") + "</VoyModuleList></instrDevice>" +
                "<instrumentInfo><DevConfigs><VoyInstrDevice><DevID>LC_1</DevID><DevName>LC</DevName><TypeID>407</TypeID><ConnectionInfo>127.0.0.1</ConnectionInfo></VoyInstrDevice></DevConfigs>" +
                "<isVirtual>false</isVirtual></instrumentInfo></InstrConfig>");

            IFensaVanRW rw = new FensaVanRW(ConfigHelper.GetDefaultInstrConfigXml());
            IVoyModule[] previous = rw.GetConfiguredModule();
            using (var engine = new VelviViaEngine())
            {
                IVelviVia discovery = engine;
                discovery.SetPreviousConfiguredModules(ref previous);
                Assert.True(discovery.RCDiscoverDevice(ref rw, rw.GetModuleType("LC_1"), "127.0.0.1"));
            }

            // The saved pump was not found and the other cluster's pump goes: the two chip cubes stay, named apart.
            var modules = rw.GetConfiguredModule().OrderBy(m => m.DevID).ToArray();
            Assert.Equal(new[] { "ChipCube_1", "ChipCube_2" }, modules.Select(m => m.DevID));
            Assert.Equal(new[] { "Chip Cube 1", "Chip Cube 2" }, modules.Select(m => m.DisplayName));
            Assert.All(modules, m => Assert.Equal("LC", m.ClusterParentID));
            // Each driver's settings hold what the LC reported: the module's serial number and the address it answered at.
            var settings = modules.Select(m => XElement.Parse(m.ConfigXML)).ToArray();
            Assert.Equal(new[] { "DE60555501", "DE60555502" }, settings.Select(s => (string)s.Element("SerialNumber")));
            Assert.All(settings, s => Assert.Equal("127.0.0.1", (string)s.Element("ConnectionInfo").Element("IPAddress")));
            Assert.All(settings, s => Assert.Equal("ConnectionType_IPAddress", (string)s.Element("ConnectionInfo").Element("ConnectionType")));
        }
    }
}
