/*
 * Drives the worklist engine manager the way the worklist engine does: an acquisition engine
 * holding device status is handed to it through Init, and then it is called for the run. Each
 * test's constructor writes a temp customer home with registry keys, device catalogs, an
 * instrument configuration and device-info settings. Injection counting and data-file device info
 * need the data store, so WithStore starts the store services in one application domain, stores
 * the column setup, and runs the engine in another. The report tests run ReportingEngine in a
 * shadow-copied domain, and the remaining tests call the manager directly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using AgtVoyAcgEngLib;
using AGTPICWORKLISTLib;
using Agilent.DataStore;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.MidaZo;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Tests.P101;
using Xunit;

namespace Tests.P072
{
    /// <summary>
    /// Plays the worklist engine around a sample run, as it drives the manager: creates it, hands it the acquisition
    /// engine (the engine stand-in) through Init, then calls it for the run. Done in an application domain whose
    /// configuration holds the data store endpoint, where a store is needed.
    /// </summary>
    public sealed class WorklistEngine : MarshalByRefObject
    {
        /// <summary>
        /// Both objects are built in whichever application domain creates this class, so in the
        /// store tests they live beside the endpoint configuration.
        /// </summary>
        public readonly AgtVoyAcqEngClass AcqEngine = new AgtVoyAcqEngClass();
        public readonly TallalorVoyWorklistEngMgr Manager = new TallalorVoyWorklistEngMgr();

        public WorklistEngine()
        {
            // The TCC's column switching valve stands at position 2.
            Array names = new[] { "ColumnSwitchingValve_Position" }, values = new[] { "Position2" };
            // names and values are parallel arrays passed by ref: the property at each index of
            // names takes the value at the same index of values.
            AcqEngine.SetDeviceResourceProperty("TCC_1", "status", ref names, ref values);
            // The valve position is set before Init, so it is already on the engine when the
            // manager receives it.
            Manager.Init(AcqEngine);
        }

        /// <summary>Before the injection, then after it: the injection counted on the columns.</summary>
        public void CountInjection()
        {
            // Recording comes first, because the counts follow each TCC's recorded valve position.
            Manager.RecordValvePositions();
            Manager.UpdateInjectionCounter();
        }

        /// <summary>
        /// Start matches the CaptureTime of every resource in DeviceConfigInfoSettings.xml, so all
        /// three resources are captured.
        /// </summary>
        public void SaveDataFileInfo(string dataFile) { Manager.SaveDataFileInfo(dataFile, "Start"); }

        /// <summary>Where a TCC's column switching valve stands.</summary>
        public void SetValvePosition(string device, string position)
        {
            // Writes the same status property the constructor sets, but for any device ID, so a
            // second TCC can be given its own position.
            Array names = new[] { "ColumnSwitchingValve_Position" }, values = new[] { position };
            AcqEngine.SetDeviceResourceProperty(device, "status", ref names, ref values);
        }
    }

    /// <summary>
    /// The worklist engine's program, run from a copy of its folder (shadow-copied to a temp folder): the shipped report
    /// configuration lies beside it. Saves the report of the loaded method into each data file.
    /// </summary>
    public sealed class ReportingEngine : MarshalByRefObject
    {
        public string[] SaveReport(string reportConfig, string method, params string[] dataFiles)
        {
            // In this domain the assembly's location is the shadow-copy cache folder, so the
            // report configuration is copied beside that copy, overwriting any earlier one, and
            // the output folder is left untouched.
            File.Copy(reportConfig, Path.Combine(Path.GetDirectoryName(typeof(ReportingEngine).Assembly.Location), "AgtMassHunterAcquisitionReportConfig.xml"), true);
            var engine = new WorklistEngine();
            bool migrated = false, pretreatMigrated = false;
            engine.AcqEngine.LoadMethod(method, false, ref migrated, ref pretreatMigrated);
            // Only ALS_1 is given method settings, which is why the isocratic report lists only
            // the sampler.
            engine.AcqEngine.DownloadMethodSettings(new[] { "ALS_1" }, new[] { CommonEnum.MethodType.eMethod }, new[] { "<Method><InjectionVolume>5</InjectionVolume></Method>" });
            foreach (string dataFile in dataFiles)
                engine.Manager.SaveReportXml(dataFile);
            // Returns each data file's saved AcqMethod.xml as text, in the order given, so the
            // reports cross the domain boundary as strings.
            return dataFiles.Select(d => File.ReadAllText(Path.Combine(d, "AcqData", "AcqMethod.xml"))).ToArray();
        }
    }

    [Collection("Registry")]
    public class WorklistEngMgrTests
    {
        /// <summary>
        /// The Globals type is looked up by name so that its registry key constants can be read by
        /// reflection in the constructor.
        /// </summary>
        static readonly Type G = typeof(PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");
        readonly string dir = TestUtil.TempDir();

        /// <summary>
        /// The install and customer homes in a temp folder: an LC of a TCC (serial DE1) and a sampler, their catalog, and
        /// the values saved into a data file at "Start" (the TCC's valve position from the engine, its columns' product
        /// numbers and injections from the column setup).
        /// </summary>
        public WorklistEngMgrTests()
        {
            // The customer home is set under the key taken from Globals and under the fixed key,
            // and the acquisition Home under a third key; all three point at dir.
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null), "CustomerHome", dir);
            TestUtil.SetRegistry(@"SOFTWARE\Agilent\MassHunter", "CustomerHome", dir);
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), "Home", dir);
            // Builds one catalog module whose name also serves as its module type and
            // auto-configuration ID; the flag sets isSampler, which is true only for ALS.
            Func<string, bool, string> module = (name, sampler) => "<DeviceModuleType><Name>" + name + "</Name><ModuleType><Name>" + name + "</Name><AutoConfigID>" +
                name + "</AutoConfigID><Priority>1</Priority><isSampler>" + sampler + "</isSampler><Technique>LC</Technique></ModuleType></DeviceModuleType>";
            TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), "<InstrTypes><instrType><Name>LC</Name><DeviceModuleTypes>" + module("TCC", false) + module("ALS", true) + "</DeviceModuleTypes></instrType></InstrTypes>");
            TestUtil.WriteBoth(ConfigHelper.GetAllSCICCDeviceXML(), "<AllSCICDeviceTypes><DeviceTypes /></AllSCICDeviceTypes>");
            // TCC_1 has serial DE1, which ties it to the first two columns of the column setup;
            // ALS_1 has DE2, which no column lists.
            TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList>" +
                "<VoyModule><DevID>TCC_1</DevID><DevName>TCC</DevName><DisplayName>Column Comp.</DisplayName><SerialNumber>DE1</SerialNumber></VoyModule>" +
                "<VoyModule><DevID>ALS_1</DevID><DevName>ALS</DevName><DisplayName>Sampler</DisplayName><SerialNumber>DE2</SerialNumber></VoyModule>" +
                "</VoyModuleList></instrDevice></InstrConfig>");
            // Store-sourced display names get a {0} placeholder, so P-100's tags are saved as
            // ProductNumber and NoOfInjections and P-200's as ProductNumber2 and NoOfInjections2.
            Func<string, string, string, string> resource = (name, id, source) => "<ResourceInfo><DeviceName>TCC</DeviceName><ResourceName>" + name + "</ResourceName><ResourceId>" + id +
                "</ResourceId><DisplayName>" + id + (source == "DataStore" ? "{0}" : "") + "</DisplayName><Unit /><Source>" + source + "</Source><CaptureTime>Start</CaptureTime></ResourceInfo>";
            // Three TCC resources, all captured at Start: the valve position read from the
            // engine's status, and the product number and injection count read from the stored
            // column tags.
            TestUtil.Write(Path.Combine(dir, "Configuration", "System", "DeviceConfigInfoSettings.xml"), "<DeviceConfigInfoSettings>" +
                resource("status", "ColumnSwitchingValve_Position", "AcqEng") + resource("columntags", "ProductNumber", "DataStore") + resource("columntags", "NoOfInjections", "DataStore") +
                "</DeviceConfigInfoSettings>");
        }

        /// <summary>Two columns on the TCC and one on another, as the column setup stores them.</summary>
        const string Columns = "<DSColumnInfo>" +
            "<ColumnInfo><DeviceSerialNumber>DE1</DeviceSerialNumber><ProductNumber>P-100</ProductNumber><IncrementCounter>2</IncrementCounter><NoOfInjections>3</NoOfInjections><Tagged>false</Tagged></ColumnInfo>" +
            "<ColumnInfo><DeviceSerialNumber>DE1</DeviceSerialNumber><ProductNumber>P-200</ProductNumber><IncrementCounter>1,Always</IncrementCounter><NoOfInjections>0</NoOfInjections><Tagged>false</Tagged></ColumnInfo>" +
            "<ColumnInfo><DeviceSerialNumber>XX9</DeviceSerialNumber><ProductNumber>P-300</ProductNumber><IncrementCounter>Always</IncrementCounter><NoOfInjections>7</NoOfInjections><Tagged>false</Tagged></ColumnInfo>" +
            "</DSColumnInfo>";

        /// <summary>Runs the worklist engine against the data store served from the configuration (part 101), holding the column setup.</summary>
        static void WithStore(Action<StoreConfig, WorklistEngine> test)
        {
            var config = new StoreConfig(providers: true);
            // The store services run in one domain and the worklist engine in another, both built
            // from the same configuration.
            AppDomain server = config.Domain("store"), client = config.Domain("engine");
            // The service manager is created inside the server domain, so the calls made on it
            // here go through a proxy into that domain.
            var manager = (Agilent.Communication.DynamicWCFServiceManager)server.CreateInstanceAndUnwrap(typeof(Agilent.Communication.DynamicWCFServiceManager).Assembly.FullName,
                typeof(Agilent.Communication.DynamicWCFServiceManager).FullName);
            try
            {
                manager.StartServices();
                // The column setup is stored only after the services start, under the Method scope
                // and the same key the tests read back.
                config.Client().StoreData(DataStoreScope.Method, "ColumnSetupConfig", Columns);
                test(config, (WorklistEngine)client.CreateInstanceFromAndUnwrap(typeof(WorklistEngine).Assembly.Location, typeof(WorklistEngine).FullName));
            }
            finally
            {
                // Stopped, not unregistered: under Mono a domain that has served WCF is not unloaded.
                manager.StopServices();
                // The client domain is unloaded first, so the engine is gone before the store it
                // talks to.
                AppDomain.Unload(client);
                AppDomain.Unload(server);
            }
        }

        [Fact]
        public void AnInjectionIsCountedOnTheColumnsOfTheValvePositionsAndAlways()
        {
            // With no store and no recorded valve positions, counting an injection throws
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => new WorklistEngine().Manager.UpdateInjectionCounter());
            WithStore((config, engine) =>
            {
                engine.CountInjection();
                var counts = XDocument.Parse(config.Client().GetData(DataStoreScope.Method, "ColumnSetupConfig")).Root.Elements("ColumnInfo")
                    .Select(c => (string)c.Element("ProductNumber") + "=" + (string)c.Element("NoOfInjections"));
                // TCC_1 (DE1) stands at Position2. P-100 lists 2 and goes from 3 to 4, and P-200
                // lists Always and goes from 0 to 1. P-300 belongs to XX9, which no configured
                // device has here, so it stays at 7.
                Assert.Equal(new[] { "P-100=4", "P-200=1", "P-300=7" }, counts);
            });
        }

        // With a second TCC (serial XX9) whose valve stands at position 1, a column of the first TCC listing position 1 is not counted.
        [Fact]
        public void AnInjectionIsCountedOnlyForThePositionOfTheColumnsOwnValve()
        {
            // Adds TCC_2 with serial XX9, so P-300 now belongs to a configured TCC.
            TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList>" +
                "<VoyModule><DevID>TCC_1</DevID><DevName>TCC</DevName><DisplayName>Column Comp.</DisplayName><SerialNumber>DE1</SerialNumber></VoyModule>" +
                "<VoyModule><DevID>TCC_2</DevID><DevName>TCC</DevName><DisplayName>Column Comp. 2</DisplayName><SerialNumber>XX9</SerialNumber></VoyModule>" +
                "<VoyModule><DevID>ALS_1</DevID><DevName>ALS</DevName><DisplayName>Sampler</DisplayName><SerialNumber>DE2</SerialNumber></VoyModule>" +
                "</VoyModuleList></instrDevice></InstrConfig>");
            WithStore((config, engine) =>
            {
                engine.SetValvePosition("TCC_2", "Position1");
                engine.CountInjection();
                var counts = XDocument.Parse(config.Client().GetData(DataStoreScope.Method, "ColumnSetupConfig")).Root.Elements("ColumnInfo")
                    .Select(c => (string)c.Element("ProductNumber") + "=" + (string)c.Element("NoOfInjections"));
                // With TCC_2 at Position1, P-300 is counted through Always, from 7 to 8; the DE1
                // columns still follow TCC_1's Position2, as in the first case.
                Assert.Equal(new[] { "P-100=4", "P-200=1", "P-300=8" }, counts);
            });
        }

        [Fact]
        public void TheSamplersActualInjectionVolumeIsReadFromTheEngine()
        {
            // Needs no store: the volume comes from the ALS_1 status property Sample_Volume on the
            // engine.
            var engine = new WorklistEngine();
            // Nothing injected yet: no actual volume.
            Assert.Equal(-1.0, engine.Manager.GetActualInjectionVolume());
            Array names = new[] { "Sample_Volume" }, values = new[] { "5.5" };
            engine.AcqEngine.SetDeviceResourceProperty("ALS_1", "status", ref names, ref values);
            Assert.Equal(5.5, engine.Manager.GetActualInjectionVolume());
            values = new[] { "n/a" };
            engine.AcqEngine.SetDeviceResourceProperty("ALS_1", "status", ref names, ref values);
            // xUnit's Assert.Throws matches the exact type, so a value that isn't a number must
            // raise a plain Exception, not a subclass.
            Assert.Throws<Exception>(() => engine.Manager.GetActualInjectionVolume());
        }

        [Fact]
        public void TheDevicesValuesAndTheTccsColumnsAreSavedIntoTheDataFile()
        {
            string data = Path.Combine(dir, "S1.d");
            Directory.CreateDirectory(Path.Combine(data, "AcqData"));
            // The store is needed because the column tags come from the stored column setup.
            WithStore((config, engine) => engine.SaveDataFileInfo(data));
            var root = XDocument.Load(Path.Combine(data, "AcqData", "DeviceConfigInfo.xml")).Root;
            // Only the TCC appears, because the sampler has no resource in the device-info
            // settings.
            Assert.Equal(new[] { "Column Comp." }, root.Elements("Device").Select(d => d.Element("DisplayName").Value));
            // The values are sorted because only the set matters: the valve position from the
            // engine and the tags of both DE1 columns, numbered by the placeholder, while XX9's
            // P-300 is left out.
            Assert.Equal(new[] { "ColumnSwitchingValve_Position:Position2", "NoOfInjections:3", "NoOfInjections2:0", "ProductNumber:P-100", "ProductNumber2:P-200" },
                root.Elements("Parameter").Select(p => p.Element("DisplayName").Value + ":" + p.Element("Value").Value).OrderBy(s => s));
        }

        [Fact]
        public void TheLoadedMethodsReportIsSavedIntoTheDataFile()
        {
            string method = Path.Combine(dir, "iso.m"), data = Path.Combine(dir, "S2.d"), data2 = Path.Combine(dir, "S3.d");
            TestUtil.Write(Path.Combine(method, "info.xml"), "<?xml version=\"1.0\"?><Properties><Version>B.05.00</Version><Description>Isocratic run</Description></Properties>");
            Directory.CreateDirectory(Path.Combine(data, "AcqData"));
            Directory.CreateDirectory(Path.Combine(data2, "AcqData"));
            // A data file folder that doesn't exist, passed to a manager that was given no engine,
            // throws ArgumentException.
            Assert.Throws<ArgumentException>(() => new TallalorVoyWorklistEngMgr().SaveReportXml(Path.Combine(dir, "none.d")));
            // Shadow copying with its own application name and cache path runs the program from a
            // temp copy of the output folder, so the configuration that SaveReport copies beside
            // it stays inside that copy.
            AppDomain program = AppDomain.CreateDomain("engine", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ApplicationName = "engine", ShadowCopyFiles = "true", CachePath = TestUtil.TempDir() });
            try
            {
                var engine = (ReportingEngine)program.CreateInstanceFromAndUnwrap(typeof(ReportingEngine).Assembly.Location, typeof(ReportingEngine).FullName);
                // The report configuration shipped beside the programs, saved into two data files.
                foreach (string xml in engine.SaveReport(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AgtMassHunterAcquisitionReportConfig.xml"), method, data, data2))
                {
                    var report = XDocument.Parse(xml);
                    // The devices whose method settings the engine holds (the sampler; not the TCC).
                    Assert.Equal(new[] { "ALS_1" }, report.Descendants("DeviceId").Select(d => d.Value));
                    Assert.Equal("Sampler", report.Descendants("DisplayName").Single().Value);
                }
            }
            finally
            {
                AppDomain.Unload(program);
            }
        }

        [Fact]
        public void TheReportOfAPumpAndQtofMethodHoldsBothDevicesSettings()
        {
            // The pump's driver stand-in (as 062's catalog names it) and the Q-TOF whose device object the engine hands out.
            var pump = typeof(Agilent.LCDrivers.RapidControl.Pump.ProcessIF);
            // The pump's catalog entry names the ProcessIF type and its assembly file, so the
            // pump's process interface can be found by type name and assembly path.
            TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), "<InstrTypes><instrType><Name>LC</Name><DeviceModuleTypes><DeviceModuleType><Name>Pump</Name><ModuleType><Name>Pump</Name>" +
                "<DisplayName>LC Pump</DisplayName><ProcessIFObj>" + pump.FullName + "</ProcessIFObj><ProcessIFAsm>" + pump.Assembly.Location + "</ProcessIFAsm><Priority>1</Priority>" +
                "<isSampler>false</isSampler><Technique>LC</Technique></ModuleType></DeviceModuleType></DeviceModuleTypes></instrType></InstrTypes>");
            // SetpointIMOTypeID 442 ties the QTOF type to the method's 442_1.stg setpoint file and
            // to its ObjType value.
            TestUtil.WriteBoth(ConfigHelper.GetAllSCICCDeviceXML(), "<AllSCICDeviceTypes><DeviceTypes><DeviceType><ModelNumber>QTOF</ModelNumber><DisplayName>Q-TOF MS</DisplayName>" +
                "<Name>QTOF</Name><SetpointIMOTypeID>442</SetpointIMOTypeID><Technique>MS</Technique></DeviceType></DeviceTypes></AllSCICDeviceTypes>");
            // Pump_1 is flagged as an RC device and QTOF_MS_1 is not, so their settings end up in
            // RCDevicesXml and SCICDevicesXml respectively.
            TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList>" +
                "<VoyModule><DevID>Pump_1</DevID><DevName>Pump</DevName><DisplayName>LC Pump</DisplayName><OrdinalNumber>1</OrdinalNumber><ConfigXML /><isRCDevice>true</isRCDevice></VoyModule>" +
                "<VoyModule><DevID>QTOF_MS_1</DevID><DevName>QTOF</DevName><DisplayName>Q-TOF MS</DisplayName><OrdinalNumber>1</OrdinalNumber><isRCDevice>false</isRCDevice></VoyModule>" +
                "</VoyModuleList></instrDevice></InstrConfig>");
            // The export stylesheet is searched for under a config folder relative to the output
            // directory; Single fails unless exactly one copy is found.
            string template = Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../001_AgilentMSAcquisition/config"), "QTOF_export.xsl", SearchOption.AllDirectories).Single();
            // The stylesheet is placed under the customer home's report templates, in the folder
            // for the installed UI culture's three-letter language name.
            TestUtil.WriteBoth(dir + "/ReportTemplates\\acquisitionmethod\\xml\\" + System.Globalization.CultureInfo.InstalledUICulture.ThreeLetterWindowsLanguageName + "\\QTOF_export.xsl", File.ReadAllText(template));
            string method = Path.Combine(dir, "grad.m"), data = Path.Combine(dir, "S4.d");
            TestUtil.Write(Path.Combine(method, "info.xml"), "<?xml version=\"1.0\"?><Properties><Version>B.05.00</Version><PreRunScript><ProjectName /><ProcedureName /><InParameter />" +
                "<DisplayString /></PreRunScript><PostRunScript><ProjectName /><ProcedureName /><InParameter /><DisplayString /></PostRunScript><Description>Gradient</Description></Properties>");
            TestUtil.Write(Path.Combine(method, "Pump_1.xml"), "<Settings><Key ID=\"Flow\" Type=\"Double\">2.5</Key></Settings>");
            TestUtil.Write(Path.Combine(method, "442_1.stg"), "<Setpoint><Value Location=\"ObjType\">442</Value><Value Location=\"reg[configuration].obj[1].ndr[ComponentModel]\">QTOF</Value>" +
                "<Value Location=\"reg[configuration].obj[1].ndr[ComponentOrdinal]\">1</Value><Value Location=\"reg[setpoint].obj[1].ndr[GasTemp]\">325</Value></Setpoint>");
            Directory.CreateDirectory(Path.Combine(data, "AcqData"));
            AppDomain program = AppDomain.CreateDomain("engine", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ApplicationName = "engine", ShadowCopyFiles = "true", CachePath = TestUtil.TempDir() });
            try
            {
                var engine = (ReportingEngine)program.CreateInstanceFromAndUnwrap(typeof(ReportingEngine).Assembly.Location, typeof(ReportingEngine).FullName);
                string xml = engine.SaveReport(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AgtMassHunterAcquisitionReportConfig.xml"), method, data).Single();
                // RCDevicesXml and SCICDevicesXml hold XML as text, so each element's value is
                // parsed a second time.
                Func<string, XDocument> devices = name => XDocument.Parse(XDocument.Parse(xml).Descendants(name).Single().Value);
                // Each Section pairs a ParameterName with a ParameterValue, so the pump's Flow key
                // shows up as Flow=2.5.
                Assert.Contains("Flow=2.5", devices("RCDevicesXml").Descendants("Section").Select(s => (string)s.Element("ParameterName") + "=" + (string)s.Element("ParameterValue")));
                Assert.Contains("325", devices("SCICDevicesXml").Descendants("Value").Select(v => v.Value));
            }
            finally
            {
                AppDomain.Unload(program);
            }
        }

        [Fact]
        public void TheSampleInfoXmlHoldsTheSystemColumnsThenTheAddedOnes()
        {
            // Reserved1 is a system column the sample has no value for, and no field is written
            // for it.
            var columns = new[]
            {
                new SWkl_AttributeInfo { m_bstrAttrSystemName = "Sample Name", m_bstrAttrHeaderName = "Name" },
                new SWkl_AttributeInfo { m_bstrAttrSystemName = "Acq Method", m_bstrAttrHeaderName = "Method" },
                new SWkl_AttributeInfo { m_bstrAttrSystemName = "Inj Vol (\u00B5l)", m_bstrAttrHeaderName = "Inj Vol" },
                new SWkl_AttributeInfo { m_bstrAttrSystemName = "Reserved1", m_bstrAttrHeaderName = "R1" },
            };
            // The added attributes carry their own field types: enumUser, and a setpoint column
            // text type.
            var sample = new SWkl_SampleAttributeInfo { m_bstrSampleName = "Blank", m_bstrAcqMethod = "iso.m", m_dInjectionVolume = 2.5,
                m_pSampleAttribDataArray = new[] { new SWkl_SampleAttributeData { m_bstrAttrSystemName = "Temp", m_bstrAttrHeaderName = "Temp", m_varDataValue = 1.5, m_enumAttrFieldType = EnumFieldType.enumUser },
                    new SWkl_SampleAttributeData { m_bstrAttrSystemName = "Col", m_bstrAttrHeaderName = "Column", m_varDataValue = "C18", m_enumAttrFieldType = EnumFieldType.enumSCICSetpointColText } } };
            var xml = XDocument.Parse(new TallalorVoyWorklistEngMgr().GetSampleInfoXml(columns, sample));
            // System fields come first, typed SYSTEM and filled from the sample's own members
            // (Blank, iso.m, 2.5). The added ones follow: Temp typed USER and Col typed
            // DeviceColumn.
            Assert.Equal(new[] { "Sample Name=Blank SYSTEM", "Method=iso.m SYSTEM", "Inj Vol (\u00B5l)=2.5 SYSTEM", "Temp=1.5 USER", "Col=C18 DeviceColumn" },
                xml.Root.Elements("Field").Select(f => (string)f.Element("Name") + "=" + (string)f.Element("Value") + " " + (string)f.Element("FieldType")));
            Assert.Throws<ArgumentNullException>(() => new TallalorVoyWorklistEngMgr().GetSampleInfoXml(null, sample));
        }

        /// <summary>A post-analysis script run by the script manager: a shell script that keeps the sample information it is handed.</summary>
        [Fact]
        public void ThePostAnalysisScriptRunsWithTheSamplesColumnValues()
        {
            // The script manager finds the script under the customer home's Scripts/Acq and needs
            // the default script configuration there as well.
            string acq = Path.Combine(dir, "Scripts", "Acq");
            Directory.CreateDirectory(Path.Combine(acq, "config"));
            TestUtil.Write(Path.Combine(dir, "configuration", "system", "default", "script_config.xml"), "<ScriptConfig><Timeout>30</Timeout></ScriptConfig>");
            string script = Path.Combine(acq, "post.sh");
            // The script appends the run information it is handed, so seen.xml gains one copy per
            // run.
            File.WriteAllText(script, "#!/bin/sh\ncat \"$1/SCP_RunInfo.xml\" >> \"" + dir + "/seen.xml\"\n");
            Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();

            // The project name is the script file, and the procedure name Report is what the run
            // information shows as ScriptToRun.
            var macro = new SWkl_ScriptInfo { m_bstrProjectName = "post.sh", m_bstrProcedureName = "Report", m_bstrInParameter = "p1" };
            var columns = new[] { new SWkl_AttributeInfo { m_bstrAttrSystemName = "Sample ID", m_bstrAttrHeaderName = "Sample ID" } };
            var sample = new SWkl_SampleAttributeInfo { m_bstrSampleID = "S-7",
                m_pSampleAttribDataArray = new[] { new SWkl_SampleAttributeData { m_bstrAttrSystemName = "Conc", m_varDataValue = 0.25 } } };
            var manager = new TallalorVoyWorklistEngMgr();
            // m_bUsePostAnalysisMacro = 1 turns the macro on; the new job's single sample, with ID
            // S-7 and a Conc of 0.25, is handed over along with the columns.
            manager.ExecutePostAnalysisScript(new SWkl_WorklistExecutionInfo { m_bUsePostAnalysisMacro = 1, m_SPostAnalysisMacro = macro },
                new SWkl_NewJobData { m_pSampleAttributeInfo = new[] { sample } }, columns);

            // Through the worklist data manager, for an analysis run apart from the acquisition; not at all when not asked for.
            var wdm = new AgtPicWklDataManagerClass();
            wdm.CreateWorklist(null);
            wdm.WorklistExecutionInfo = new SWkl_WorklistExecutionInfo { m_bUsePostAnalysisMacro = 1, m_SPostAnalysisMacro = macro };
            // Renaming the sample to S-8 tells this run's output apart from the first run's.
            sample.m_bstrSampleID = "S-8";
            manager.ExecutePostAnalysisScriptOnAsyncDA(wdm, new[] { sample });
            // This is the same macro without the use flag, so this call must run nothing.
            wdm.WorklistExecutionInfo = new SWkl_WorklistExecutionInfo { m_SPostAnalysisMacro = macro };
            manager.ExecutePostAnalysisScriptOnAsyncDA(wdm, new[] { sample });

            string seen = File.ReadAllText(Path.Combine(dir, "seen.xml"));
            // Splitting on the ScriptToRun element yields one more piece than there are runs: 3
            // pieces mean 2 runs, the first call and the flagged asynchronous one.
            Assert.Equal(2, seen.Split(new[] { "<ScriptToRun>Report</ScriptToRun>" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("S-7", seen);
            Assert.Contains("S-8", seen);
            Assert.Contains("0.25", seen);
        }
    }
}
