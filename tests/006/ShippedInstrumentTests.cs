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
using PumpControl = Agilent.LCDrivers.RapidControl.Pump.ControlIF;

namespace Tests.P006
{
    /// <summary>The engine core on the shipped instrument: the shipped configuration and catalogs (062) and the logical instrument's shipped lists
    /// (014, 107, 119), in homes made in a temp folder; the host hands in no device object (the MS's method is not loaded).</summary>
    [Collection("Registry")]
    public class ShippedInstrumentTests
    {
        static readonly Type G = typeof(PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");

        /// <summary>Homes in a temp folder (returned) holding the shipped configuration and catalogs and the logical instrument's shipped lists;
        /// with the sampler, the catalog's ALS_1 takes the MS's place in the instrument (LC modules alone) and injects (listed first to run).</summary>
        static string ShippedHomes(bool sampler)
        {
            string home = TestUtil.TempDir(), root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../..");
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null), "CustomerHome", home);
            TestUtil.SetRegistry(@"SOFTWARE\Agilent\MassHunter", "CustomerHome", home);
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), "Home", home);
            string config = Path.Combine(root, "062_AgilentMassSpectrometryLCMSAcqui", "config");
            TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(Path.Combine(config, "instr", "default", "InstrConfig.xml")),
                "<VoyModule>\\s*<DevID>QTOF_MS_1.*?</VoyModule>", m => sampler ? "<VoyModule><DevID>ALS_1</DevID><DevName>ALS</DevName><OrdinalNumber>1</OrdinalNumber><ConfigXML />" +
                "<isRCDevice>true</isRCDevice></VoyModule>" : m.Value, System.Text.RegularExpressions.RegexOptions.Singleline));
            TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), File.ReadAllText(Path.Combine(config, "Configuration", "System", "AllRCDeviceModuleTypes.xml")));
            TestUtil.WriteBoth(ConfigHelper.GetAllSCICCDeviceXML(), File.ReadAllText(Path.Combine(config, "Configuration", "System", "AllSCICDeviceTypes.xml")));
            foreach (string shipped in new[] { "014_AgilentMassSpectrometryLCMSAcqui/config/Configuration/system/LI/RunPriorityList.xml",
                "107_AgilentMassSpectrometryLCMSAcqui/config/Configuration/system/LI/DataSignalReOrder.xml", "119_Agilent/config/Configuration/system/SCICDeviceImageConfig.xml" })
                TestUtil.Write(Path.Combine(home, shipped.Substring(shipped.IndexOf("/config/") + 8)), File.ReadAllText(Path.Combine(root, shipped)));
            if (sampler)
                TestUtil.Write(Path.Combine(home, "Configuration", "system", "LI", "RunPriorityList.xml"), "<?xml version=\"1.0\"?><RunPriorityList><Module>ALS_1</Module></RunPriorityList>");
            return home;
        }

        [Fact]
        public void ARunOnTheShippedInstrumentStartsItsPumpAndEndsAfterThePumpsStopTime()
        {
            string home = ShippedHomes(false);
            try { Assert.Equal("InitializeDeviceForRun StartRun;True True", P037.RunTimeEstimatorTests.InHostProgram(Run, home)); }
            finally { Directory.Delete(home, true); }
        }

        /// <summary>In a host program of its own (the core's device list and runner are the process's): the engine core started, the pump's
        /// program downloaded, a sample run; what the pump was told from its preparation on, whether the run completed and the pump is idle.</summary>
        static void Run()
        {
            var events = new List<XElement>();
            var core = Core(events);
            try
            {
                var pumpControl = (PumpControl)((List<DeviceObj>)TestUtil.Get(core, "devList")).Single(o => o.sResourceName == "BinPump_1").ControlIF;
                Download(core, PumpProgram("0.01"));
                // No module listed to inject: the logical instrument starts the run on the pump, whose stop time ends it.
                XElement complete = RunSample(core, events, "s1.d");
                AppDomain.CurrentDomain.SetData("out", string.Join(" ", pumpControl.Operations.Where(o => o != "DownloadSettings").SkipWhile(o => o != "InitializeDeviceForRun")) +
                    ";" + (complete != null) + " " + pumpControl.IsDeviceRunComplete());
            }
            finally
            {
                core.ShutDown();
            }
        }

        /// <summary>The engine core started on the instrument of the homes, its events kept.</summary>
        static AgtVoyAcgEngCore Core(List<XElement> events)
        {
            var core = new AgtVoyAcgEngCore();
            core.d += (id, xml) => { lock (events) events.Add(XElement.Parse(xml)); };
            core.SetObjList(new object[0]);
            core.Initlize("Instrument 1");
            return core;
        }

        /// <summary>The pump's program: its defaults, stopping after the minutes given (null: no limit).</summary>
        static string PumpProgram(string minutes)
        {
            string pump;
            new Agilent.LCDrivers.RapidControl.Pump.ProcessIF().GetDefaultMethodSettings(out pump);
            return minutes == null ? pump : pump.Replace(">NoLimit<", ">Set<").Replace("\"StopTime_Time\" Type=\"Double\">0<", "\"StopTime_Time\" Type=\"Double\">" + minutes + "<");
        }

        static void Download(AgtVoyAcgEngCore core, string pump)
        {
            ((IHelperInterface)core).OnDownloadMethodSettings(new[] { "BinPump_1" }, new[] { (int)CommonEnum.MethodType.eMethod }, new[] { pump });
        }

        /// <summary>Loads a method (a folder made in the host's folder) holding the pump's program and the sampler's defaults.</summary>
        static void Load(AgtVoyAcgEngCore core, string name, string pump)
        {
            string method = Path.Combine((string)AppDomain.CurrentDomain.GetData("in"), name), sampler, pretreatment;
            new Agilent.LCDrivers.RapidControl.Sampler.ProcessIF().GetDefaultMethodSettings(out sampler);
            new Agilent.LCDrivers.RapidControl.Sampler.ProcessIF().GetDefaultPretreatSettings(out pretreatment);
            TestUtil.Write(Path.Combine(method, "BinPump_1.xml"), pump);
            TestUtil.Write(Path.Combine(method, "ALS_1.xml"), sampler);
            TestUtil.Write(Path.Combine(method, "ALS_1_Pretreatment.xml"), pretreatment);
            TestUtil.Write(Path.Combine(method, "info.xml"), "<?xml version=\"1.0\"?><Properties><Version>B.05.00</Version><PreRunScript><ProjectName /><ProcedureName />" +
                "<InParameter /><DisplayString /></PreRunScript><PostRunScript><ProjectName /><ProcedureName /><InParameter /><DisplayString /></PostRunScript>" +
                "<Description /><EstimatedRunTime>0</EstimatedRunTime></Properties>");
            bool missing, inconsistent;
            int loaded = ((IHelperInterface)core).OnLoadMethod(method, false, out missing, out inconsistent);
            if (loaded != 1)
                throw new InvalidOperationException("Not loaded: " + missing + " " + inconsistent);
        }

        /// <summary>Runs a sample into a data file (named, in the folder the host was handed), as the engine's mass spectrometer makes it, doing what
        /// is asked once it runs; the run's completion (event CONSTANT_RUN_STATE), null when none came in 10 s.</summary>
        static XElement RunSample(AgtVoyAcgEngCore core, List<XElement> events, string name, Action whileRunning = null)
        {
            string data = Path.Combine((string)AppDomain.CurrentDomain.GetData("in"), name);
            Directory.CreateDirectory(Path.Combine(data, "AcqData"));
            lock (events)
                events.Clear();
            Func<string, string, string> field = (n, value) => "<Field><Name>" + n + "</Name><DisplayName>" + n + "</DisplayName><Value>" + value +
                "</Value><DataType>8</DataType><Units /><FieldType>SYSTEM</FieldType></Field>";
            string sample = "<SampleInfo>" + field("Sample Name", name) + field("Data File", data) + field("Sample Position", "P1-A1") + field("Inj Vol (µl)", "2") +
                field("Barcode", "") + field("Method", "run.m") + field("Override DA Method", "") + field("Comment", "") + field("Method Type", "Acquisition Only") + "</SampleInfo>";
            string exec = "<ExecInfo>" + string.Concat(new[] { "OperatorName=user", "RunType=0", "ReadyTimeOut=0.5", "AutoIncr=0", "OverWriteDataFile=1" }
                .Select(p => "<Param><Name>" + p.Split('=')[0] + "</Name><Value>" + p.Split('=')[1] + "</Value></Param>")) + "</ExecInfo>";
            ((IHelperInterface)core).RunSingleSample(sample, exec, "", "user");
            if (whileRunning != null)
                whileRunning();
            XElement complete = null;
            for (int waited = 0; waited < 10000 && complete == null; waited += 50, Thread.Sleep(50))
                lock (events)
                    complete = events.LastOrDefault(e => (int)e.Element("EventType") == (int)CommonEnum.EventType.CONSTANT_RUN_STATE);
            return complete;
        }

        [Fact]
        public void TwoSamplesOnThePumpAndSamplerRunToTheirEndsAndTheUsersStopEndsAThird()
        {
            string home = ShippedHomes(true);
            try { Assert.Equal("1 True; 1 True; stopped True False", P037.RunTimeEstimatorTests.InHostProgram(RunOnPumpAndSampler, home)); }
            finally { Directory.Delete(home, true); }
        }

        /// <summary>In a host program: two samples run on the pump (its program stopping after 0.01 min) and the sampler, which injects; then a
        /// third, the pump's program without a stop time, stopped by the user once the pump runs. For each of the first two, the run's end state
        /// and whether the pump's traces are in the data file; for the third, whether the run completed and the core still runs.</summary>
        static void RunOnPumpAndSampler()
        {
            var events = new List<XElement>();
            var core = Core(events);
            try
            {
                var pump = (PumpControl)((List<DeviceObj>)TestUtil.Get(core, "devList")).Single(o => o.sResourceName == "BinPump_1").ControlIF;
                Load(core, "run.m", PumpProgram("0.05"));
                string result = string.Concat(new[] { "s1.d", "s2.d" }.Select(name =>
                {
                    XElement complete = RunSample(core, events, name);
                    string lcData = Path.Combine((string)AppDomain.CurrentDomain.GetData("in"), name, "LCData.txt");
                    return (complete == null ? "none" : (string)complete.Element("EventState")) + " " +
                        (File.Exists(lcData) && File.ReadAllText(lcData).Contains("Flow")) + "; ";
                }));
                Load(core, "nolimit.m", PumpProgram(null));
                XElement stopped = RunSample(core, events, "s3.d", () =>
                {
                    for (int waited = 0; waited < 10000 && pump.IsDeviceRunComplete(); waited += 50)
                        Thread.Sleep(50);
                    ((IHelperInterface)core).StopRun();
                });
                bool running;
                ((IHelperInterface)core).IsRunning(out running);
                AppDomain.CurrentDomain.SetData("out", result + "stopped " + (stopped != null) + " " + running);
            }
            finally
            {
                core.ShutDown();
            }
        }
    }
}
