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
using Agilent.LCDrivers.RapidControl.Sampler;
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
            internal static readonly string home = TestUtil.TempDir();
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
                TestUtil.Write(Path.Combine(home, "Configuration", "system", "LI", "DataSignalReOrder.xml"),
                    File.ReadAllText(Path.Combine(root, "107_AgilentMassSpectrometryLCMSAcqui", "config", "Configuration", "system", "LI", "DataSignalReOrder.xml")));
                // The sampler injects (its driver named in the catalog by its path: the test host copies each assembly to a folder of its own).
                TestUtil.Write(Path.Combine(home, "Configuration", "system", "LI", "RunPriorityList.xml"), "<?xml version=\"1.0\"?><RunPriorityList><Module>ALS_1</Module></RunPriorityList>");
                TestUtil.Write(Path.Combine(home, "Configuration", "system", "SCICDeviceImageConfig.xml"), "<SCICDeviceImageConfig><DeviceList><Device><Name>G1367_1</Name>" +
                    "<StatusXML><Item><Actual>Temperature</Actual><LocationStrings><LocationString>actual.ndr[Temp]</LocationString></LocationStrings></Item></StatusXML>" +
                    "</Device></DeviceList></SCICDeviceImageConfig>");
                TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), "<InstrTypes><instrType><Name>LC</Name><DeviceModuleTypes><DeviceModuleType><Name>ALS</Name>" +
                    "<ModuleType><Name>ALS</Name><ControlIFObj>Agilent.LCDrivers.RapidControl.Sampler.ControlIF</ControlIFObj><ControlIFAsm>" + typeof(ControlIF).Assembly.Location + "</ControlIFAsm>" +
                    string.Concat(new[] { "Config", "Process" }.Select(i => "<" + i + "IFObj>Agilent.LCDrivers.RapidControl.Sampler." + i + "IF</" + i + "IFObj><" + i + "IFAsm>" +
                        typeof(ControlIF).Assembly.Location + "</" + i + "IFAsm>")) +
                    "<Priority>2</Priority><isSampler>true</isSampler><Technique>LC</Technique></ModuleType></DeviceModuleType></DeviceModuleTypes></instrType></InstrTypes>");
                TestUtil.WriteBoth(ConfigHelper.GetAllSCICCDeviceXML(), "<AllSCICDeviceTypes><DeviceTypes><DeviceType><Name>G1367</Name><Technique>LC</Technique>" +
                    "<Priority>1</Priority><isSampler>false</isSampler><NoInjectionSupported>false</NoInjectionSupported><DeviceDriverIMOTypeID>1367</DeviceDriverIMOTypeID>" +
                    "</DeviceType></DeviceTypes></AllSCICDeviceTypes>");
                TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList><VoyModule><DevID>G1367_1</DevID><DevName>G1367</DevName>" +
                    "<OrdinalNumber>1</OrdinalNumber><isRCDevice>false</isRCDevice></VoyModule><VoyModule><DevID>ALS_1</DevID><DevName>ALS</DevName>" +
                    "<OrdinalNumber>1</OrdinalNumber><isRCDevice>true</isRCDevice></VoyModule></VoyModuleList></instrDevice>" +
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
                var sampler = (ControlIF)((List<DeviceObj>)TestUtil.Get(Core, "devList")).Single(o => o.sResourceName == "ALS_1").ControlIF;
                Core.ShutDown();
                // Shut down, the logical instrument has terminated the devices: the SCIC device and the sampler.
                Assert.True(Device.Operations.Last().EndsWith(" ACQO_Terminate"), Device.Operations.Last());
                Assert.Equal("TerminateDevice", sampler.Operations.Last());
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

        /// <summary>A method folder: the detector's set-point (its wavelength given), the sampler's method (its stop time given, in minutes) and
        /// pretreatment, and the method information (its pre- and post-run scripts given).</summary>
        static string Method(string wavelength, string preRunScript = "", string postRunScript = "", string stopTime = null)
        {
            string method = Path.Combine(TestUtil.TempDir(), "run.m");
            Directory.CreateDirectory(method);
            if (wavelength != null)
                File.WriteAllText(Path.Combine(method, "dad.stg"), Setpoint(wavelength).ToString());
            string sampler, pretreatment;
            new ProcessIF().GetDefaultMethodSettings(out sampler);
            new ProcessIF().GetDefaultPretreatSettings(out pretreatment);
            if (stopTime != null)
                sampler = sampler.Replace(">NoLimit<", ">Set<").Replace("\"StopTime_Time\" Type=\"Double\">0<", "\"StopTime_Time\" Type=\"Double\">" + stopTime + "<");
            File.WriteAllText(Path.Combine(method, "ALS_1.xml"), sampler);
            File.WriteAllText(Path.Combine(method, "ALS_1_Pretreatment.xml"), pretreatment);
            File.WriteAllText(Path.Combine(method, "info.xml"), "<?xml version=\"1.0\"?><Properties><Version>B.05.00</Version>" +
                "<PreRunScript><ProjectName>" + preRunScript + "</ProjectName><ProcedureName>SCP_Pre</ProcedureName><InParameter /><DisplayString /></PreRunScript>" +
                "<PostRunScript><ProjectName>" + postRunScript + "</ProjectName><ProcedureName>SCP_Post</ProcedureName><InParameter /><DisplayString /></PostRunScript>" +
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
            core.OnGetMethodMetaDataSetting(new[] { "G1367_1", "VWD_1" }, out meta);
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
        public void AnEmptyMetaDataSettingIsSkippedAndTheFollowingDevicesAreStillStored()
        {
            string setting = "<MethodMetaData><UseInjectorProgram>1</UseInjectorProgram></MethodMetaData>";
            Assert.Equal(1, core.OnSetMethodMetaDataSetting(new[] { "MetaA_1", "MetaB_1", "MetaC_1" }, new[] { setting, "", setting }));
            string[] meta;
            core.OnGetMethodMetaDataSetting(new[] { "MetaA_1", "MetaB_1", "MetaC_1" }, out meta);
            Assert.Equal(new[] { setting, string.Empty, setting }, meta);
        }

        [Fact]
        public void TheSamplersSettingsDownloadedAreUploadedBack()
        {
            string method, pretreatment;
            new ProcessIF().GetDefaultMethodSettings(out method);
            new ProcessIF().GetDefaultPretreatSettings(out pretreatment);
            var types = new[] { (int)CommonEnum.MethodType.eMethod, (int)CommonEnum.MethodType.ePretreatment };
            Assert.Equal(1, core.OnDownloadMethodSettings(new[] { "ALS_1", "ALS_1" }, types, new[] { method, pretreatment }));
            string[] uploaded;
            core.OnUploadMethodSettings(new[] { "ALS_1", "ALS_1" }, types, out uploaded);
            Assert.Equal(new[] { method, pretreatment }, uploaded);
            string read;
            core.OnGetPretreatmentSetting("ALS_1", out read);
            Assert.Equal(pretreatment, read);
        }

        [Fact]
        public void TheDetectorsSetPointIsReadBackAfterAMethodLoadAndAfterASet()
        {
            bool missing, inconsistent;
            Assert.Equal(1, core.OnLoadMethod(Method("280"), false, out missing, out inconsistent));
            object setpoint = new AGTPICSYSSERVICESLib.MethodIMO(85);
            core.GetSCICSetPointIMO("G1367_1", ref setpoint);
            Assert.Equal("280", ((HpChemIfc.IChemDataAccess)setpoint).Get("reg[setpoint].obj[1].ndr[Wavelength]", "VARIANT", 0));
            object wavelength = "254";
            ((HpChemIfc.IChemDataAccess)setpoint).Set(0, "reg[setpoint].obj[1].ndr[Wavelength]", "VARIANT", 0, ref wavelength);
            ((AgtVoyAcgEngCore)core).SetSCICSetPointsIMO("G1367_1", setpoint);
            object readBack = new AGTPICSYSSERVICESLib.MethodIMO(85);
            core.GetSCICSetPointIMO("G1367_1", ref readBack);
            Assert.Equal("254", ((HpChemIfc.IChemDataAccess)readBack).Get("reg[setpoint].obj[1].ndr[Wavelength]", "VARIANT", 0));
        }

        [Fact]
        public void PreAndPostSequenceReachTheLogicalInstrument()
        {
            // The logical instrument takes both operations (its plain modules have no sequence phases; it refuses an operation it lacks).
            core.DoPresequence();
            core.DoPostsequence();
        }

        /// <summary>A module's configuration interface whose settings hold its display name.</summary>
        class NamedConfig : Agilent.LCDrivers.RapidControl.RCDriverBase.RCKeyValueConfigIF
        {
            public NamedConfig() : base("ALS") { }

            protected override Agilent.LCDrivers.RapidControl.RCDriverBase.RCKeyValueBase[] DefineKeys(string containerID)
            {
                return containerID == ConfigContainer ? new[] { Agilent.LCDrivers.RapidControl.RCDriverBase.RCKeys.String("DisplayName", "ALS") } : null;
            }
        }

        [Fact]
        public void AModuleStillNamedAfterItsTypeIsRenamedWithItsOrder()
        {
            string config, name;
            ((AgtVoyAcgEngCore)core).HandleDisplayNameChange(new DeviceObj { sDeviceName = "ALS", OrderNumber = 2, ConfigIF = new NamedConfig() }, out config, out name);
            Assert.Equal("ALS_2", name);
            Assert.Contains("ALS_2", config);
        }

        /// <summary>The sampler's driver (control interface) as the core made it.</summary>
        ControlIF Sampler
        {
            get { return (ControlIF)((List<DeviceObj>)TestUtil.Get(core, "devList")).Single(o => o.sResourceName == "ALS_1").ControlIF; }
        }

        [Fact]
        public void ANewConfigurationReachesTheSampler()
        {
            string config;
            new ConfigIF().GetDefaultConfigSettings(out config);
            Assert.Equal(1, core.SetConfigSettings(new[] { "ALS_1" }, new[] { config }));
            Assert.Contains("DownloadConfigSettings", Sampler.Operations);
            object[] scic;
            core.GetConfigedSCICDevices(out scic);
            Assert.Same(device, scic.Single());
        }

        static string Field(string name, string value)
        {
            return "<Field><Name>" + name + "</Name><DisplayName>" + name + "</DisplayName><Value>" + value + "</Value><DataType>8</DataType><Units /><FieldType>SYSTEM</FieldType></Field>";
        }

        /// <summary>A script of the customer home's scripts (run by part 070's script manager) that notes the run it is given; returns the note's path.</summary>
        static string Script(string name)
        {
            string script = Path.Combine(EngineCore.home, "Scripts", "Acq", name + ".sh"), noted = Path.Combine(EngineCore.home, name + ".txt");
            TestUtil.Write(Path.Combine(EngineCore.home, "configuration", "system", "default", "script_config.xml"), "<ScriptConfig><Timeout>30</Timeout></ScriptConfig>");
            TestUtil.Write(script, "#!/bin/sh\ncp \"$1/SCP_RunInfo.xml\" \"" + noted + "\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
            return noted;
        }

        /// <summary>Runs the sample into a new data file, as the engine's mass spectrometer makes it: alone with the loaded method (run.m), or as a
        /// worklist's last sample with the method it names; returns the data file.</summary>
        string RunSample(string method = "run.m", bool worklist = false)
        {
            lock (events)
                events.Clear();
            string data = Path.Combine(TestUtil.TempDir(), "s1.d");
            Directory.CreateDirectory(Path.Combine(data, "AcqData"));
            string sample = "<SampleInfo>" + Field("Sample Name", "s1") + Field("Data File", data) + Field("Sample Position", "P1-A1") + Field("Inj Vol (µl)", "2") +
                Field("Barcode", "") + Field("Method", method) + Field("Override DA Method", "") + Field("Comment", "") + Field("Method Type", "Acquisition Only") + "</SampleInfo>";
            string exec = "<ExecInfo>" + string.Concat(new[] { "OperatorName=user", "RunType=0", "ReadyTimeOut=0.5", "AutoIncr=0", "OverWriteDataFile=1" }
                .Select(p => "<Param><Name>" + p.Split('=')[0] + "</Name><Value>" + p.Split('=')[1] + "</Value></Param>")) + "</ExecInfo>";
            var run = System.Threading.Tasks.Task.Run(() =>
            {
                if (worklist)
                    core.RunWorklistSample(sample, exec, null, "user");
                else
                    core.RunSingleSample(sample, exec, "", "user");
            });
            Assert.True(run.Wait(30000));
            return data;
        }

        [Fact]
        public void RunsASampleOnTheDevices()
        {
            // The method's pre-run script notes the sample.
            string noted = Script("pre");
            bool missing, inconsistent;
            Assert.Equal(1, core.OnLoadMethod(Method("254", "pre.sh"), false, out missing, out inconsistent));
            ControlIF sampler = Sampler;
            int injections = sampler.Operations.Count(o => o == "PerformInjection P1-A1");
            string data = RunSample();
            Assert.Contains("SCP_Pre", File.ReadAllText(noted));
            Assert.NotNull(LastEvent(e => EventType(e) == (int)eventTypes.RUN_STARTED_EVENT, 10000));
            // Prepared on the devices, then the sampler (its driver made from the catalog) injects: the logical instrument's run thread.
            for (int waited = 0; waited < 10000 && sampler.Operations.Count(o => o == "PerformInjection P1-A1") == injections; waited += 50)
                Thread.Sleep(50);
            Assert.True(Told("ACQO_InitializeRun"));
            Assert.Contains("InitializeDeviceForRun", sampler.Operations);
            Assert.Equal("PerformInjection P1-A1", sampler.Operations.Last());
            // Stopped by the user (the sampler's method sets no stop time): the run completes.
            core.Abort(false, "user");
            Assert.NotNull(LastEvent(e => EventType(e) == (int)CommonEnum.EventType.CONSTANT_RUN_STATE, 10000));
            bool running;
            core.IsRunning(out running);
            Assert.False(running);
            // The run's method is kept in the data file.
            Assert.True(File.Exists(Path.Combine(data, "AcqData", "run.m", "info.xml")));
            Assert.True(File.Exists(Path.Combine(data, "AcqData", "run.m", "85_1.stg")));
        }

        [Fact]
        public void TheUserStopsARunningSample()
        {
            bool missing, inconsistent;
            Assert.Equal(1, core.OnLoadMethod(Method("254"), false, out missing, out inconsistent));
            ControlIF sampler = Sampler;
            int injections = sampler.Operations.Count(o => o == "PerformInjection P1-A1");
            RunSample();
            for (int waited = 0; waited < 10000 && sampler.Operations.Count(o => o == "PerformInjection P1-A1") == injections; waited += 50)
                Thread.Sleep(50);
            // The sampler's method sets no stop time: the user's stop goes to the logical instrument, which stops the sampler's run.
            core.StopRun();
            Assert.Equal("AbortRun", sampler.Operations.Last());
            Assert.NotNull(LastEvent(e => EventType(e) == (int)CommonEnum.EventType.CONSTANT_RUN_STATE, 10000));
            bool running;
            core.IsRunning(out running);
            Assert.False(running);
        }

        [Fact]
        public void ASampleRunEndsAfterItsStopTimeAndRunsThePostRunScript()
        {
            string noted = Script("post");
            bool missing, inconsistent;
            Assert.Equal(1, core.OnLoadMethod(Method("254", postRunScript: "post.sh", stopTime: "0.01"), false, out missing, out inconsistent));
            string data = RunSample();
            // The sampler's stop time over, its run ends: the run completes as succeeded, after the post-run script and the method saved.
            XElement complete = LastEvent(e => EventType(e) == (int)CommonEnum.EventType.CONSTANT_RUN_STATE, 10000);
            Assert.Equal((int)CommonEnum.RunState.STATE_FINISHED_OK, (int)complete.Element("EventState"));
            Assert.Contains("SCP_Post", File.ReadAllText(noted));
            Assert.True(File.Exists(Path.Combine(data, "AcqData", "run.m", "info.xml")));
        }

        [Fact]
        public void AWorklistSampleLoadsTheMethodItNamesAndEndsAfterItsStopTime()
        {
            // Nothing loaded by the host: the worklist's sample names its method, loaded for the run (the sampler's settings kept for the run's start).
            string method = Method("254", stopTime: "0.01");
            string data = RunSample(method, worklist: true);
            string loaded;
            core.GetLastMethodNameLoaded(out loaded);
            Assert.Equal(method, loaded);
            Assert.NotNull(LastEvent(e => EventType(e) == (int)eventTypes.WORKLIST_RUN_STARTED_EVENT, 0));
            Assert.Null(LastEvent(e => EventType(e) == (int)eventTypes.RUN_STARTED_EVENT, 0));
            XElement complete = LastEvent(e => EventType(e) == (int)CommonEnum.EventType.CONSTANT_RUN_STATE, 10000);
            Assert.Equal((int)CommonEnum.RunState.STATE_FINISHED_OK, (int)complete.Element("EventState"));
            // The method named is kept in the data file under its folder's name.
            Assert.True(File.Exists(Path.Combine(data, "AcqData", "run.m", "info.xml")));
        }

        [Fact]
        public void EachSamplesRunParametersAreKeptApart()
        {
            string exec = "<ExecInfo><Param><Name>OperatorName</Name><Value>user</Value></Param></ExecInfo>";
            var first = CommRunParamHelper.GetRunParams("<SampleInfo>" + Field("Sample Name", "s1") + "</SampleInfo>", exec, ENUM_RUN_MODE.SINGLESAMPLE_RUN);
            var second = CommRunParamHelper.GetRunParams("<SampleInfo>" + Field("Sample Name", "s2") + "</SampleInfo>", exec, ENUM_RUN_MODE.SINGLESAMPLE_RUN);
            // The first sample's parameters, still held, are not overwritten by the second's.
            Assert.Equal("s1", first["Sample Name"]);
            Assert.Equal("s2", second["Sample Name"]);
        }

        /// <summary>A logical instrument whose stop is held until it is let go, and then fails; it takes an abort at once.</summary>
        class FailingStop : Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin.IOpcodeParser
        {
            public readonly ManualResetEvent Stopping = new ManualResetEvent(false), Release = new ManualResetEvent(false);

            public int DoOperation(string resourceName, CommonEnum.OpCode opcode, ref object param1, ref object param2, ref object param3, ref object param4)
            {
                if (opcode == CommonEnum.OpCode.STOP_RUN)
                {
                    Stopping.Set();
                    Release.WaitOne(10000);
                    throw new InvalidOperationException("the stop failed");
                }
                return 0;
            }

            public Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin.OutGoingEvent GetOutGoingEventObj() { return null; }
        }

        [Fact]
        public void AnAbortWhileTheUsersStopIsUnderWayLeavesTheStopItsOwnEndAndError()
        {
            var field = typeof(AgtVoyAcgEngCore).GetField("logicalCotrl", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            object logical = field.GetValue(core);
            var failing = new FailingStop();
            field.SetValue(core, failing);
            try
            {
                var stop = System.Threading.Tasks.Task.Run(() => core.StopRun());
                Assert.True(failing.Stopping.WaitOne(10000));
                // Meanwhile a run abortion reported by the instrument makes the core abort, from the event's thread (not under the command lock).
                ((AgtVoyAcgEngCore)core).AbortMain(false);
                Assert.False(stop.IsCompleted);
                failing.Release.Set();
                // The stop ends only with its own operation, and reports that operation's failure.
                var error = Assert.Throws<AggregateException>(() => stop.Wait(10000));
                Assert.Contains("the stop failed", error.InnerException.Message);
            }
            finally
            {
                failing.Release.Set();
                field.SetValue(core, logical);
                BrameVanRunner.Instance.SetLogicalCtrl((Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin.IOpcodeParser)logical);
            }
        }

        [Fact]
        public void ReadsTheActualsOfADeviceCommandsItAndAbortsTheRun()
        {
            object temperature = "37.5";
            device.Set(0, "actual.ndr[Temp]", "VARIANT", 0, ref temperature);
            string status;
            core.GetDeviceStatus("G1367_1", out status);
            Assert.Contains("37.5", status);
            string[] values;
            Assert.Equal(1, core.GetActualValues("G1367_1", new[] { "Temperature" }, out values));
            Assert.NotNull(values);
            core.DoDirectCommand("G1367_1", "<ControlList><UVLampOn /></ControlList>");
            Assert.True(Told("ACQO_SendExtendedCommand"));

            core.Abort(false, "user");
            Assert.True(Told("ACQO_AbortRun"));
            bool running;
            core.IsRunning(out running);
            Assert.False(running);
        }

        [Fact]
        public void AnswersARequestForADevicesRunStateAndTheInstrumentsStatus()
        {
            // The logical instrument answers a run state request itself, from the device's state; other requests go to the device.
            string response;
            core.DoRequestResponse("G1367_1", "RunState", out response);
            Assert.Matches("^<RunState><State>[0-9]+</State></RunState>$", response);
            // The instrument's status combines its devices' states: connected, ready and without error between runs.
            var status = (ICombinedInstrumentStatus)core.GetInstrumentStatus();
            Assert.DoesNotContain(status.StatusID, new[] { CombinedInstrumentStatus.Offline, CombinedInstrumentStatus.Error, CombinedInstrumentStatus.NotReady });
            Assert.Equal(string.Empty, status.StatusReason);
        }

        [Fact]
        public void ReadsADevicesResourcePropertiesAndRefusesAnUnknownDevice()
        {
            object temperature = "36.6";
            device.Set(0, "actual.ndr[Temp]", "VARIANT", 0, ref temperature);
            string[] ids = { "actual.ndr[Temp]" };
            object[] values;
            Assert.Equal(1, core.GetDeviceResourceProperty("G1367_1", "", ref ids, out values));
            Assert.Equal("36.6", values.Single());
            Assert.Equal(1, core.SetDeviceResourceProperty("G1367_1", "", ids, values));
            Assert.Contains("VWD_1", Assert.ThrowsAny<Exception>(() => core.SetDeviceResourceProperty("VWD_1", "", ids, values)).Message);
        }
    }
}
