/*
 * Tests the sample position validator against an instrument configuration written into a temporary
 * home. Setup writes an RC device catalog, an empty SCIC catalog and a default instrument
 * configuration holding a pump and, when asked, the sampler ALS_1; each test then builds a
 * SamplePosValidator, calls Initialize and checks its answers. Before Initialize,
 * IsSamplerConfigured throws InvalidOperationException. ValidateSamplePosition also throws it when
 * no sampler is configured. One test changes the sampler's settings through the acquisition engine
 * and polls the validator's configuration object until the new XML shows up. The last test runs
 * the validator in its own application domain beside a data-store service domain, so FakeSampler's
 * store-and-request round trip of its driver data goes through the store.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.SamplePositionValidator;
using Agilent.Communication;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.DriverStorageInterfaces;
using Agilent.RapidControl.ProcessInterfaces;
using Xunit;

namespace Tests.P096
{
    /// <summary>
    /// The process interface of an RC sampler whose driver data the host keeps: when it is configured it asks its host to keep its
    /// settings as its driver data and reads them back (Restored).
    /// </summary>
    public class FakeSampler : IRCProcessIFAutosampler, IRCProcessIFControl, IRCDriverDataEventsIF, IRCDriverData, IRCDriverDataOptions
    {
        /// <summary>
        /// Config is the last settings string given, Status the last device status XML, and
        /// Restored the driver data read back through RequestDriverData right after storing; the
        /// test in the other domain compares Restored with the configured text.
        /// </summary>
        public string Config, Status, Restored;
        /// <summary>
        /// This object itself is what StoreDriverData hands over, so whatever DriverData holds at
        /// that call is the value the host keeps.
        /// </summary>
        public string DriverData { get; set; }
        public int Scope { get { return 0; } }
        public EDriverDataMode Mode { get { return EDriverDataMode.DDM_READWRITE; } }
        /// <summary>
        /// SetConfigSettings raises these three in the order store, request, unlock, all under the
        /// device id ALS_1.
        /// </summary>
        public event RequestDriverDataEventHandler RequestDriverData;
        public event StoreDriverDataEventHandler StoreDriverData;
        public event UnlockDriverDataEventHandler UnlockDriverData;

        public void SetConfigSettings(string configSettings)
        {
            // The same text becomes both Config and DriverData; with the configuration Setup
            // writes, that is <als/>, the value the data store test expects back.
            Config = DriverData = configSettings;
            // Hands this object to the host as the data to keep, keyed by ALS_1.
            StoreDriverData("ALS_1", this, this, 0);
            // A fresh FakeSampler goes in by ref as the slot the host fills or replaces, so
            // reading DriverData from it afterwards shows what the host returned rather than this
            // object's own value.
            IRCDriverData data = new FakeSampler();
            // The request fills the cookie, and the unlock below needs that same cookie to release
            // the entry.
            int cookie = 0;
            RequestDriverData("ALS_1", this, ref data, ref cookie);
            // Read before unlocking, while the entry returned by the request is still held.
            Restored = data.DriverData;
            UnlockDriverData("ALS_1", this, cookie);
        }
        public void SetDeviceStatus(string deviceStatusXml) { Status = deviceStatusXml; }

        public bool ValidateVial(string deviceId, string vial, out string errorString) { throw new NotSupportedException(); }

        public bool ValidateInjectionVolume(string deviceId, double volume, string vial, out string errorString) { throw new NotSupportedException(); }
    }

    public class SamplePosValidatorTests
    {
        /// <summary>An instrument holding a pump and, when asked, the RC sampler ALS_1 of the shipped catalog (its stand-in driver beside the
        /// program), or the given copy of this test assembly's FakeSampler; homes in a temporary folder.</summary>
        static void Setup(bool withSampler, string driverAssembly = null)
        {
            // Every call makes a fresh folder, so a second Setup in one test, as in
            // SamplerConfiguredFollowsTheInstrumentConfiguration, starts from clean files.
            string dir = TestUtil.TempDir();
            Tests.P052.PlateAssignmentTests.SetHomes(dir);
            // Without a driver assembly, the shipped catalog is read relative to the test
            // binaries' folder. With one, a two-type catalog is built: Pump, and ALS with Priority
            // 1 and isSampler true, whose process interface is FakeSampler's full type name in the
            // given assembly file.
            string catalog = driverAssembly == null ? File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../062_AgilentMassSpectrometryLCMSAcqui/config/Configuration/System/AllRCDeviceModuleTypes.xml"))
                : "<InstrTypes><instrType><Name>LC</Name><DeviceModuleTypes>" +
                "<DeviceModuleType><Name>Pump</Name><ModuleType><Name>Pump</Name><Priority>2</Priority><isSampler>false</isSampler><Technique>LC</Technique></ModuleType></DeviceModuleType>" +
                "<DeviceModuleType><Name>ALS</Name><ModuleType><Name>ALS</Name><Priority>1</Priority><isSampler>true</isSampler><Technique>LC</Technique>" +
                "<ProcessIFAsm>" + driverAssembly + "</ProcessIFAsm><ProcessIFObj>" + typeof(FakeSampler).FullName + "</ProcessIFObj></ModuleType></DeviceModuleType>" +
                "</DeviceModuleTypes></instrType></InstrTypes>";
            // ConfigHelper supplies each path, so the files land where the program's configuration
            // code looks for them.
            TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), catalog);
            // An empty SCIC device type list, so only RC devices take part.
            TestUtil.WriteBoth(ConfigHelper.GetAllSCICCDeviceXML(), "<AllSCICDeviceTypes><DeviceTypes /></AllSCICDeviceTypes>");
            // Pump_1 is always listed and ALS_1 only when withSampler is true; its ConfigXML holds
            // the escaped &lt;als/&gt;, which reads back as <als/>.
            TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList>" +
                "<VoyModule><DevID>Pump_1</DevID><DevName>Pump</DevName><isRCDevice>true</isRCDevice></VoyModule>" +
                (withSampler ? "<VoyModule><DevID>ALS_1</DevID><DevName>ALS</DevName><ConfigXML>&lt;als/&gt;</ConfigXML><isRCDevice>true</isRCDevice></VoyModule>" : "") +
                "</VoyModuleList></instrDevice><instrumentInfo><DevConfigs /><isVirtual>false</isVirtual></instrumentInfo></InstrConfig>");
        }

        [Fact]
        public void SamplePositionIsCheckedByTheSamplersDriver()
        {
            Setup(true);
            using (var validator = new SamplePosValidator())
            {
                // False is passed wherever the engine is not involved; only
                // EngineConfigurationChangeReachesTheModule passes true.
                validator.Initialize(false);
                string error, formatted;
                // A valid position comes back unchanged as the formatted text.
                Assert.True(validator.ValidateSamplePosition("P1-B7", out error, out formatted));
                Assert.Equal("P1-B7", formatted);
                // The shipped sampler's two plates of 8 x 12 wells.
                Assert.False(validator.ValidateSamplePosition("P3-B7", out error, out formatted));
                Assert.Equal("The sample position 'P3-B7' is not valid for the configured sampler.", error);
                // The ISamplePosValidator overload has no error output. P2-H12 is the last well of
                // the second plate: row H is the eighth row and 12 the last column of 8 x 12.
                Assert.True(((ISamplePosValidator)validator).ValidateSamplePosition("P2-H12", out formatted));
                // Text that is not in plate-well form is refused with the same message as a plate
                // out of range.
                Assert.False(validator.ValidateSamplePosition("vial 3", out error, out formatted));
                Assert.Equal("The sample position 'vial 3' is not valid for the configured sampler.", error);
            }
        }

        [Fact]
        public void InjectionVolumeIsCheckedByTheSamplersDriver()
        {
            Setup(true);
            using (var validator = new SamplePosValidator())
            {
                validator.Initialize(false);
                string error;
                // The volume arrives as text; 5 lies inside the range.
                Assert.True(validator.ValidateInjectionVolume("5", "P1-A1", out error));
                // The shipped sampler takes 0.1 to 100 µL.
                Assert.False(validator.ValidateInjectionVolume("500", "P1-A1", out error));
                Assert.Equal("The injection volume must lie between 0.1 and 100 µL.", error);
                // Text that doesn't parse gets its own message, distinct from the range message.
                Assert.False(validator.ValidateInjectionVolume("five", "P1-A1", out error));
                Assert.Equal("The injection volume must be a number.", error);
            }
        }

        [Fact]
        public void SamplerConfiguredFollowsTheInstrumentConfiguration()
        {
            Setup(false);
            using (var validator = new SamplePosValidator())
            {
                // Before Initialize, the property throws instead of answering false.
                Assert.Throws<InvalidOperationException>(() => validator.IsSamplerConfigured);
                validator.Initialize(false);
                // With only the pump configured, no sampler is found.
                Assert.False(validator.IsSamplerConfigured);
                string error, formatted;
                // Validating with no sampler configured throws rather than returning false.
                Assert.Throws<InvalidOperationException>(() => validator.ValidateSamplePosition("P1-A1", out error, out formatted));
            }
            // A new home whose configuration lists ALS_1 with isRCDevice true; a new validator
            // reads it and reports the sampler as configured and as an RC sampler.
            Setup(true);
            using (var validator = new SamplePosValidator())
            {
                validator.Initialize(false);
                Assert.True(validator.IsSamplerConfigured && validator.IsRCSampler);
            }
        }

        [Fact]
        public void EngineConfigurationChangeReachesTheModule()
        {
            Setup(true);
            using (var validator = new SamplePosValidator())
            {
                // True here, the one test in which changes made through the acquisition engine are
                // expected to reach the validator.
                validator.Initialize(true);
                object engine = null;
                // The engine is fetched from the launcher by name and handed new settings for
                // ALS_1.
                new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass().GetEngine("AcqEng", ref engine);
                ((AgtVoyAcgEngLib.IAgtVoyAcqEng)engine).SetConfigSettings(new[] { "ALS_1" }, new[] { "<als tray=\"2\"/>" });
                // The validator's private _instConfigRW is read by reflection to watch the stored
                // configuration.
                var config = (FensaVanRW)TestUtil.Get(validator, "_instConfigRW");
                string xml = null;
                // The change arrives asynchronously, so GetRCConfigXML is polled every 50 ms for
                // up to 10 s. The loop stops as soon as the new XML is seen, and a timeout
                // surfaces as a mismatch in the assert after it.
                var clock = Stopwatch.StartNew();
                while (xml != "<als tray=\"2\"/>" && clock.Elapsed < TimeSpan.FromSeconds(10))
                {
                    Thread.Sleep(50);
                    config.GetRCConfigXML("ALS_1", out xml);
                }
                Assert.Equal("<als tray=\"2\"/>", xml);
            }
        }
    
        /// <summary>The validator in a program's domain whose configuration names the data store (as part 034's callers have it).</summary>
        public sealed class Host : MarshalByRefObject
        {
            /// <summary>
            /// Created in the program's domain and called there through a proxy; only the returned
            /// string crosses back, so FakeSampler never has to leave that domain.
            /// </summary>
            public string RestoredDriverData()
            {
                using (var validator = new SamplePosValidator())
                {
                    validator.Initialize(false);
                    // The cast holds because the catalog Setup builds names FakeSampler. Restored
                    // is already set, so the sampler was configured during Initialize.
                    return ((FakeSampler)validator.DriverObject).Restored;
                }
            }
        }

        [Fact]
        public void SamplersDriverDataIsKeptInTheDataStore()
        {
            // The driver is loaded from where this assembly was built, as the program's domain loads it (not a shadow copy).
            Setup(true, new Uri(typeof(FakeSampler).Assembly.CodeBase).LocalPath);
            // The store service and the validator each get their own domain, so the driver data
            // can only reach the store through the service.
            var config = new Tests.P101.StoreConfig(providers: true);
            AppDomain server = config.Domain("store"), program = config.Domain("program");
            // Created inside the server domain, so the services it starts run there.
            var manager = (DynamicWCFServiceManager)server.CreateInstanceAndUnwrap(typeof(DynamicWCFServiceManager).Assembly.FullName, typeof(DynamicWCFServiceManager).FullName);
            try
            {
                manager.StartServices();
                var host = (Host)program.CreateInstanceAndUnwrap(typeof(Host).Assembly.FullName, typeof(Host).FullName);
                // The value restored in the program domain and the value read straight from the
                // store's Method scope under ALS_1 must both equal the configured <als/>.
                Assert.Equal("<als/>", host.RestoredDriverData());
                Assert.Equal("<als/>", config.Client().GetData(Agilent.DataStore.DataStoreScope.Method, "ALS_1"));
            }
            finally
            {
                // The services are stopped before the domains go (as in part 034's tests).
                manager.StopServices();
                // The program domain is unloaded before the server domain that serves it.
                AppDomain.Unload(program);
                AppDomain.Unload(server);
            }
        }
    }
}
