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

        [Fact]
        public void ARunOnTheShippedInstrumentStartsItsPumpAndEndsAfterThePumpsStopTime()
        {
            string home = TestUtil.TempDir(), root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../..");
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null), "CustomerHome", home);
            TestUtil.SetRegistry(@"SOFTWARE\Agilent\MassHunter", "CustomerHome", home);
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), "Home", home);
            string config = Path.Combine(root, "062_AgilentMassSpectrometryLCMSAcqui", "config");
            TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), File.ReadAllText(Path.Combine(config, "instr", "default", "InstrConfig.xml")));
            TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), File.ReadAllText(Path.Combine(config, "Configuration", "System", "AllRCDeviceModuleTypes.xml")));
            TestUtil.WriteBoth(ConfigHelper.GetAllSCICCDeviceXML(), File.ReadAllText(Path.Combine(config, "Configuration", "System", "AllSCICDeviceTypes.xml")));
            foreach (string shipped in new[] { "014_AgilentMassSpectrometryLCMSAcqui/config/Configuration/system/LI/RunPriorityList.xml",
                "107_AgilentMassSpectrometryLCMSAcqui/config/Configuration/system/LI/DataSignalReOrder.xml", "119_Agilent/config/Configuration/system/SCICDeviceImageConfig.xml" })
                TestUtil.Write(Path.Combine(home, shipped.Substring(shipped.IndexOf("/config/") + 8)), File.ReadAllText(Path.Combine(root, shipped)));
            try { Assert.Equal("InitializeDeviceForRun StartRun;True True", P037.RunTimeEstimatorTests.InHostProgram(Run, home)); }
            finally { Directory.Delete(home, true); }
        }

        /// <summary>In a host program of its own (the core's device list and runner are the process's): the engine core started, the pump's
        /// program downloaded, a sample run; what the pump was told from its preparation on, whether the run completed and the pump is idle.</summary>
        static void Run()
        {
            // The pump's program, stopping after 0.01 min.
            string data = Path.Combine((string)AppDomain.CurrentDomain.GetData("in"), "s1.d"), pump;
            new Agilent.LCDrivers.RapidControl.Pump.ProcessIF().GetDefaultMethodSettings(out pump);
            pump = pump.Replace(">NoLimit<", ">Set<").Replace("\"StopTime_Time\" Type=\"Double\">0<", "\"StopTime_Time\" Type=\"Double\">0.01<");
            Directory.CreateDirectory(Path.Combine(data, "AcqData"));
            var events = new List<XElement>();
            var core = new AgtVoyAcgEngCore();
            core.d += (id, xml) => { lock (events) events.Add(XElement.Parse(xml)); };
            core.SetObjList(new object[0]);
            core.Initlize("Instrument 1");
            try
            {
                var pumpControl = (PumpControl)((List<DeviceObj>)TestUtil.Get(core, "devList")).Single(o => o.sResourceName == "BinPump_1").ControlIF;
                ((IHelperInterface)core).OnDownloadMethodSettings(new[] { "BinPump_1" }, new[] { (int)CommonEnum.MethodType.eMethod }, new[] { pump });
                Func<string, string, string> field = (name, value) => "<Field><Name>" + name + "</Name><DisplayName>" + name + "</DisplayName><Value>" + value +
                    "</Value><DataType>8</DataType><Units /><FieldType>SYSTEM</FieldType></Field>";
                string sample = "<SampleInfo>" + field("Sample Name", "s1") + field("Data File", data) + field("Sample Position", "P1-A1") + field("Inj Vol (µl)", "2") +
                    field("Barcode", "") + field("Method", "run.m") + field("Override DA Method", "") + field("Comment", "") + field("Method Type", "Acquisition Only") + "</SampleInfo>";
                string exec = "<ExecInfo>" + string.Concat(new[] { "OperatorName=user", "RunType=0", "ReadyTimeOut=0.5", "AutoIncr=0", "OverWriteDataFile=1" }
                    .Select(p => "<Param><Name>" + p.Split('=')[0] + "</Name><Value>" + p.Split('=')[1] + "</Value></Param>")) + "</ExecInfo>";
                ((IHelperInterface)core).RunSingleSample(sample, exec, "", "user");
                // No module listed to inject: the logical instrument starts the run on the pump, whose stop time ends it.
                XElement complete = null;
                for (int waited = 0; waited < 10000 && complete == null; waited += 50, Thread.Sleep(50))
                    lock (events)
                        complete = events.LastOrDefault(e => (int)e.Element("EventType") == (int)CommonEnum.EventType.CONSTANT_RUN_STATE);
                AppDomain.CurrentDomain.SetData("out", string.Join(" ", pumpControl.Operations.Where(o => o != "DownloadSettings").SkipWhile(o => o != "InitializeDeviceForRun")) +
                    ";" + (complete != null) + " " + pumpControl.IsDeviceRunComplete());
            }
            finally
            {
                core.ShutDown();
            }
        }
    }
}
