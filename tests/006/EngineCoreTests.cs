using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.BrameVan;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Xunit;
using Driver = SCICDeviceDriver.SCICDeviceDriver;

namespace Tests.P006
{
    /// <summary>
    /// The engine core as the acquisition engine hosts it: the host hands the core its device objects, initializes it with
    /// the instrument (one SCIC module, through the logical instrument 014 and the SCIC adapter 116, configured in homes made
    /// in temp folders) and sends its commands through IHelperInterface, listening to the core's event XML.
    /// </summary>
    [Collection("Registry")]
    public class EngineCoreTests : IClassFixture<EngineCoreTests.EngineCore>
    {
        static readonly Type G = typeof(PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");
        static readonly List<XElement> events = new List<XElement>();

        /// <summary>The host's engine core, one for all the tests (as the engine holds one), shut down after them.</summary>
        public class EngineCore : IDisposable
        {
            static readonly string home = TestUtil.TempDir();
            public readonly AgtVoyAcgEngCore Core = new AgtVoyAcgEngCore();
            public readonly Driver Device = new Driver();

            /// <summary>The homes (put back after each test).</summary>
            public static void Homes()
            {
                TestUtil.SetRegistry((string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null), "CustomerHome", home);
                // The key as part 062 spells it (Mono keeps one value cache per spelling of a key in a process).
                TestUtil.SetRegistry(@"SOFTWARE\Agilent\MassHunter", "CustomerHome", home);
                TestUtil.SetRegistry((string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), "Home", home);
            }

            /// <summary>The instrument configuration (a detector, G1367_1), the logical instrument's shipped lists, and the core.</summary>
            public EngineCore()
            {
                Homes();
                string root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../..");
                foreach (string[] f in new[] { new[] { "014_AgilentMassSpectrometryLCMSAcqui", "RunPriorityList.xml" }, new[] { "107_AgilentMassSpectrometryLCMSAcqui", "DataSignalReOrder.xml" } })
                    TestUtil.Write(Path.Combine(home, "Configuration", "system", "LI", f[1]), File.ReadAllText(Path.Combine(root, f[0], "config", "Configuration", "system", "LI", f[1])));
                TestUtil.Write(Path.Combine(home, "Configuration", "system", "SCICDeviceImageConfig.xml"), "<SCICDeviceImageConfig><DeviceList><Device><Name>G1367_1</Name>" +
                    "<StatusXML><Item><Actual>Temperature</Actual><LocationStrings><LocationString>actual.ndr[Temp]</LocationString></LocationStrings></Item></StatusXML>" +
                    "</Device></DeviceList></SCICDeviceImageConfig>");
                TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), "<InstrTypes><instrType><Name>LC</Name><DeviceModuleTypes><DeviceModuleType><Name>Pump</Name>" +
                    "<ModuleType><Name>Pump</Name><Priority>2</Priority><Technique>LC</Technique></ModuleType></DeviceModuleType></DeviceModuleTypes></instrType></InstrTypes>");
                TestUtil.WriteBoth(ConfigHelper.GetAllSCICCDeviceXML(), "<AllSCICDeviceTypes><DeviceTypes><DeviceType><Name>G1367</Name><Technique>LC</Technique>" +
                    "<Priority>1</Priority><isSampler>false</isSampler><NoInjectionSupported>false</NoInjectionSupported><DeviceDriverIMOTypeID>1367</DeviceDriverIMOTypeID>" +
                    "</DeviceType></DeviceTypes></AllSCICDeviceTypes>");
                TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList><VoyModule><DevID>G1367_1</DevID><DevName>G1367</DevName>" +
                    "<OrdinalNumber>1</OrdinalNumber><isRCDevice>false</isRCDevice></VoyModule></VoyModuleList></instrDevice>" +
                    "<instrumentInfo><isVirtual>false</isVirtual><InstrName>Instrument 1</InstrName></instrumentInfo><instrType>LC</instrType></InstrConfig>");
                // The device object as the engine makes it: its set-point type and configuration.
                foreach (string[] v in new[] { new[] { "reg[setpoint].ObjType", "85" }, new[] { "reg[configuration].obj[1].ndr[ComponentModel]", "G1367" },
                    new[] { "reg[configuration].obj[1].ndr[ComponentOrdinal]", "1" } })
                {
                    object value = v[1];
                    Device.Set(0, v[0], "VARIANT", 0, ref value);
                }
                Core.d += (id, xml) => { lock (events) events.Add(XElement.Parse(xml)); };
                try
                {
                    Core.SetObjList(new object[] { Device });
                    Assert.Equal(1, Core.Initlize("Instrument 1"));
                }
                catch
                {
                    // No test runs after a failed fixture, so the homes are put back here.
                    TestUtil.RestoreRegistry();
                    throw;
                }
            }

            public void Dispose()
            {
                // The homes are put back after each test: the engine shuts down against its own.
                Homes();
                Core.ShutDown();
            }
        }

        readonly IHelperInterface core;
        readonly Driver device;

        public EngineCoreTests(EngineCore engine)
        {
            EngineCore.Homes();
            core = engine.Core;
            device = engine.Device;
        }

        /// <summary>A method folder: the detector's set-point (its wavelength given) and the method information.</summary>
        static string Method(string wavelength)
        {
            string method = Path.Combine(TestUtil.TempDir(), "run.m");
            Directory.CreateDirectory(method);
            if (wavelength != null)
                File.WriteAllText(Path.Combine(method, "dad.stg"), Setpoint(wavelength).ToString());
            File.WriteAllText(Path.Combine(method, "info.xml"), "<?xml version=\"1.0\"?><Properties><Version>B.05.00</Version>" +
                "<PreRunScript><ProjectName /><ProcedureName /><InParameter /><DisplayString /></PreRunScript>" +
                "<PostRunScript><ProjectName /><ProcedureName /><InParameter /><DisplayString /></PostRunScript>" +
                "<Description>Run method</Description><EstimatedRunTime>1</EstimatedRunTime></Properties>");
            return method;
        }

        static XElement Setpoint(string wavelength)
        {
            return new XElement("Setpoint", new[] { new[] { "ObjType", "85" }, new[] { "reg[configuration].obj[1].ndr[ComponentModel]", "G1367" },
                new[] { "reg[configuration].obj[1].ndr[ComponentOrdinal]", "1" }, new[] { "reg[setpoint].obj[1].ndr[Wavelength]", wavelength } }
                .Select(v => new XElement("Value", new XAttribute("Location", v[0]), v[1])));
        }

        static XElement LastEvent(Func<XElement, bool> match, int timeoutMs)
        {
            for (int waited = 0; ; waited += 50)
            {
                lock (events)
                {
                    XElement e = events.LastOrDefault(match);
                    if (e != null || waited >= timeoutMs)
                        return e;
                }
                Thread.Sleep(50);
            }
        }

        static int EventType(XElement e) { return (int)e.Element("EventType"); }

        bool Told(string operation)
        {
            lock (device.Operations)
                return device.Operations.Any(o => o.EndsWith(" " + operation));
        }

        [Fact]
        public void LoadsAMethodIntoTheDevicesAndReportsMissingSettings()
        {
            string method = Method("254");
            bool missing, inconsistent;
            Assert.Equal(1, core.OnLoadMethod(method, false, out missing, out inconsistent));
            Assert.False(missing);
            Assert.False(inconsistent);
            string loaded;
            core.GetLastMethodNameLoaded(out loaded);
            Assert.Equal(method, loaded);
            Assert.NotNull(LastEvent(e => EventType(e) == (int)eventTypes.eMethodUpdated && (string)e.Element("EventMsg") == method, 0));
            // The method's set-point went to the detector.
            Assert.True(Told("ACQO_LoadSetpoint"));

            // Without the detector's set-point (and no defaults allowed) nothing is loaded, and the device is named.
            string empty = Method(null);
            Assert.Equal(0, core.OnLoadMethod(empty, false, out missing, out inconsistent));
            Assert.True(missing);
            string[] devices;
            int[] types;
            core.GetDevicesWithNoMethod(empty, out devices, out types);
            Assert.Equal(new[] { "G1367_1" }, devices);
        }

        [Fact]
        public void SavesTheMethodIntoAFolder()
        {
            Assert.Equal(1, core.OnSetMethodMetaDataSetting(new[] { "G1367_1" }, new[] { "<MethodMetaData><UseInjectorProgram>0</UseInjectorProgram></MethodMetaData>" }));
            string[] meta;
            core.OnGetMethodMetaDataSetting(new[] { "G1367_1", "ALS_1" }, out meta);
            Assert.Contains("UseInjectorProgram", meta[0]);
            Assert.Equal(string.Empty, meta[1]);

            string folder = Path.Combine(TestUtil.TempDir(), "saved.m");
            Assert.True(((AgtVoyAcgEngCore)core).OnSaveMethod(folder));
            // The detector filled a set-point of its type, saved into the folder.
            Assert.True(Told("ACQO_SaveSetpoints"));
            Assert.Equal("85", XElement.Load(Path.Combine(folder, "85_1.stg")).Elements("Value").First(v => (string)v.Attribute("Location") == "ObjType").Value);
            // The metadata file's name is built with a backslash: under Mono it lands beside the folder under that literal name.
            string file = new[] { Path.Combine(folder, "G1367_1_MethodMetaData.XML"), folder + "\\G1367_1_MethodMetaData.XML" }.First(File.Exists);
            Assert.Equal("0", XDocument.Parse(File.ReadAllText(file)).Root.Element("UseInjectorProgram").Value);
        }

        [Fact]
        public void ReadsTheActualsOfADeviceAndAbortsTheRun()
        {
            object temperature = "37.5";
            device.Set(0, "actual.ndr[Temp]", "VARIANT", 0, ref temperature);
            string status;
            core.GetDeviceStatus("G1367_1", out status);
            Assert.Contains("37.5", status);
            string[] values;
            Assert.Equal(1, core.GetActualValues("G1367_1", new[] { "Temperature" }, out values));
            Assert.NotNull(values);

            core.Abort(false, "user");
            Assert.True(Told("ACQO_AbortRun"));
            bool running;
            core.IsRunning(out running);
            Assert.False(running);
        }
    }
}
