/*
 * Tests the sample run-time estimator three ways: from the settings downloaded to a device, from a
 * method folder, and from set-points handed to it directly. It also tests the worklist estimator
 * and the thread procedure that starts the engines. Setup writes the device catalog and an
 * instrument holding one RC pump into a temporary home. Tests that need the pump's driver run
 * their job in a second application domain based in bin, and pass input and result through its
 * "in" and "out" data slots. Every single-sample total is the device's own time plus one minute of
 * overhead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator;
using Agilent.RapidControl.ProcessInterfaces;
using Xunit;

namespace Tests.P037
{
    /// <summary>A device's set-point as the instrument hands it out: values by location, typed as VARIANTs.</summary>
    class Setpoint : HpChemIfc.IChemDataAccess
    {
        /// <summary>
        /// Case-insensitive keys let a location be found under any spelling, since the tests mix
        /// "Setpoint.ndr" and "setpoint.ndr".
        /// </summary>
        readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Arguments alternate between a location and its value. An odd count throws at pairs[i +
        /// 1], a non-string location throws on the cast, and a repeated location keeps its last
        /// value.
        /// </summary>
        public Setpoint(params object[] pairs) { for (int i = 0; i < pairs.Length; i += 2) values[(string)pairs[i]] = pairs[i + 1]; }
        /// <summary>
        /// An unknown location throws KeyNotFoundException rather than giving null, so any read the
        /// test did not provide for fails the test; format and wait are ignored.
        /// </summary>
        public object Get(string location, string format, int wait) { return values[location]; }
        /// <summary>
        /// Adds or overwrites the value; cookie, format and wait are ignored.
        /// </summary>
        public void Set(int cookie, string location, string format, int wait, ref object pValue) { values[location] = pValue; }
        /// <summary>
        /// Add does nothing and LocKeywords gives null, so these set-points expose only the
        /// locations passed to the constructor.
        /// </summary>
        public void Add(int cookie, string location, string type, int bAfter) { }
        public HpChemIfc.IChemLocKeywords LocKeywords(string location) { return null; }
    }

    /// <summary>
    /// Each test calls Setup first because the estimator reads the catalog and instrument
    /// configuration that Setup rewrites; the catalog is found by a path relative to bin.
    /// </summary>
    public class RunTimeEstimatorTests
    {
        /// <summary>An instrument holding the RC binary pump BinPump_1 of the shipped catalog (its stand-in driver beside the program); homes in a
        /// temporary folder, which is returned.</summary>
        static string Setup()
        {
            // A fresh folder per test, made the homes through the other test class's SetHomes, so
            // the configuration paths below resolve inside it.
            string dir = TestUtil.TempDir();
            Tests.P052.PlateAssignmentTests.SetHomes(dir);
            // The catalog is copied from the program's configuration folder in the source tree, as
            // every configuration file here is written, with WriteBoth.
            TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "../../062_AgilentMassSpectrometryLCMSAcqui/config/Configuration/System/AllRCDeviceModuleTypes.xml")));
            // An empty SCIC device-type list, so only the RC catalog supplies module types.
            TestUtil.WriteBoth(ConfigHelper.GetAllSCICCDeviceXML(), "<AllSCICDeviceTypes><DeviceTypes /></AllSCICDeviceTypes>");
            // One module, BinPump_1. That ID is the one the tests download settings to and name
            // the method's settings file after.
            TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList>" +
                "<VoyModule><DevID>BinPump_1</DevID><DevName>BinPump</DevName><ConfigXML /><isRCDevice>true</isRCDevice></VoyModule>" +
                "</VoyModuleList></instrDevice><instrumentInfo><DevConfigs /><isVirtual>false</isVirtual></instrumentInfo></InstrConfig>");
            return dir;
        }

        /// <summary>A pump method stopping after the given minutes.</summary>
        static string StopAfter(string minutes)
        {
            // minutes is spliced in verbatim, so callers pass an invariant-culture number such as
            // "12.5"; StopTime_Mode is Set so that StopTime_Time applies.
            return "<Settings><Key ID=\"StopTime_Mode\" Type=\"String\">Set</Key><Key ID=\"StopTime_Time\" Type=\"Double\">" + minutes + "</Key></Settings>";
        }

        static AgtVoyAcgEngLib.IAgtVoyAcqEng Engine()
        {
            object engine = null;
            // The launcher hands the engine back through the ref argument as a plain object, which
            // is then cast to the engine interface.
            new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass().GetEngine("AcqEng", ref engine);
            return (AgtVoyAcgEngLib.IAgtVoyAcqEng)engine;
        }

        /// <summary>
        /// Runs a job in an application domain whose program is VelveZa.exe (any program of bin/ would do): the estimator
        /// runs inside a host program and loads a module's driver from beside the program's exe. Returns what the job left.
        /// </summary>
        internal static string InHostProgram(CrossAppDomainDelegate job, string input)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            // The new domain shares only the application base, so the driver and VelveZa.exe are
            // looked up in bin.
            AppDomain host = AppDomain.CreateDomain("host", null, new AppDomainSetup { ApplicationBase = bin });
            try
            {
                // ExecuteAssembly makes VelveZa.exe the domain's entry assembly, whose folder the
                // estimator loads drivers from; it runs before the job does.
                host.ExecuteAssembly(Path.Combine(bin, "VelveZa.exe"), new string[0]);
                // The input is set after the program has run and before the job, which reads it as
                // "in" and leaves its result in "out".
                host.SetData("in", input);
                // DoCallBack takes the static job methods below, so no test instance has to cross
                // the domain boundary.
                host.DoCallBack(job);
                // If the job stored nothing, GetData gives null and the assertion compares against
                // null.
                return (string)host.GetData("out");
            }
            finally
            {
                // Unloading in finally drops the domain and its loaded driver even when the job or
                // an assertion throws.
                AppDomain.Unload(host);
            }
        }

        static void EstimateFromDevices()
        {
            // The loaded method has sent the pump a 5-minute program.
            Engine().DownloadMethodSettings(new[] { "BinPump_1" }, new[] { CommonEnum.MethodType.eMethod }, new[] { StopAfter("5") });
            // The estimator is disposed inside the job, before the domain is unloaded.
            using (var estimator = new SampleRunTimeEstimator())
            {
                double total;
                bool noLimit;
                estimator.GetEstSampleRunTimeFromDevices(out total, out noLimit);
                // Invariant formatting keeps "6" free of any culture's decimal mark, and
                // bool.ToString gives "False" or "True", matching the expected "6 False".
                AppDomain.CurrentDomain.SetData("out", total.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + noLimit);
            }
        }

        static void EstimateFromMethod()
        {
            using (var estimator = new SampleRunTimeEstimator())
            {
                bool noLimit;
                // The method folder path arrives as the domain's "in" value.
                double total = estimator.GetEstSampleRunTimeFromMethod((string)AppDomain.CurrentDomain.GetData("in"), out noLimit);
                AppDomain.CurrentDomain.SetData("out", total.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + noLimit);
            }
        }

        [Fact]
        public void EstimateFromTheDevicesLoadedSettings()
        {
            Setup();
            // 5 min of the pump's program and one of overhead.
            Assert.Equal("6 False", InHostProgram(EstimateFromDevices, null));
        }

        [Fact]
        public void EstimateFromAMethodFolder()
        {
            // The method folder M1.m holds one settings file per device, named after its DevID.
            string method = Path.Combine(Setup(), "M1.m");
            TestUtil.Write(Path.Combine(method, "BinPump_1.xml"), StopAfter("12.5"));
            // 12.5 minutes of stop time plus 1 of overhead gives 13.5, formatted "13.5".
            Assert.Equal("13.5 False", InHostProgram(EstimateFromMethod, method));
            // This estimator runs in the test's own domain; a method folder that does not exist
            // must throw SampleRuntimeEstException rather than give a time.
            using (var estimator = new SampleRunTimeEstimator())
            {
                bool noLimit;
                Assert.Throws<SampleRuntimeEstException>(() => estimator.GetEstSampleRunTimeFromMethod(Path.Combine(method, "none"), out noLimit));
            }
        }

        [Fact]
        public void EstimateFromSetpointsFollowsTheSamplersTimes()
        {
            Setup();
            // An autosampler (type 403) stopping with the master time after 4 min, 1 min post time: 4 + 1 + 1 overhead.
            Func<int, Setpoint> als = useMasterTime => new Setpoint("ObjType", 403, "Setpoint.ndr[Overlap]", 0.0, "Setpoint.ndr[Stoptime]", 4.0,
                "Setpoint.ndr[Posttime]", 1.0, "setpoint.ndr[UseMasterTime]", useMasterTime, "setpoint.ndr[Injectmode]", 0);
            using (var estimator = new SampleRunTimeEstimator())
            {
                bool noLimit;
                // With no overlap, 4 min of stop time, 1 min of post time and 1 min of overhead
                // give 6, compared to six digits.
                Assert.Equal(6.0, estimator.GetEstSampleRunTimeFromSetpoints(new object[] { als(1) }, out noLimit), 6);
                Assert.False(noLimit);
                // Stopping on its own time alone sets no limit.
                Assert.Equal(0.0, estimator.GetEstSampleRunTimeFromSetpoints(new object[] { als(0) }, out noLimit));
                // With UseMasterTime 0 the total is 0 and noLimit is true; the master time is what
                // bounds the run.
                Assert.True(noLimit);
            }
        }

        [Fact]
        public void EstimateFromSetpointsReadsTheSamplersInjectionProgram()
        {
            Setup();
            // An autosampler (403) or well-plate sampler (413) injecting by a program of one standard injection (5 ul), its table
            // rows counted from 1: 4 + 1 + 1 overhead, as with a plain injection.
            foreach (int type in new[] { 403, 413 })
            {
                // Injectmode 1 makes the estimator read the injection program: one row, with cells
                // addressed from row 1, holding FunctionCode 1 and Param1 5.
                var sampler = new Setpoint("ObjType", type, "Setpoint.ndr[Overlap]", 0.0, "Setpoint.ndr[Stoptime]", 4.0, "Setpoint.ndr[Posttime]", 1.0,
                    "setpoint.ndr[UseMasterTime]", 1, "setpoint.ndr[Injectmode]", 1, "setpoint.ndr[InjProgram].tabhdr[NumberOfRows]", 1,
                    "setpoint.ndr[InjProgram].tabcell[1,FunctionCode]", 1, "setpoint.ndr[InjProgram].tabcell[1,Param1]", 5);
                using (var estimator = new SampleRunTimeEstimator())
                {
                    bool noLimit;
                    // The program gives the same 6 minutes as the plain injection of the test
                    // above, for both sampler types.
                    Assert.Equal(6.0, estimator.GetEstSampleRunTimeFromSetpoints(new object[] { sampler }, out noLimit), 6);
                }
            }
        }

        /// <summary>
        /// Writes the info.xml whose EstimatedRunTime the worklist estimator sums; invariant
        /// formatting writes 4.5 as "4.5".
        /// </summary>
        static void Method(string path, double estimatedRunTime)
        {
            TestUtil.Write(Path.Combine(path, "info.xml"), "<?xml version=\"1.0\"?><Properties><Version>B.05.00</Version>" +
                "<PreRunScript><ProjectName /><ProcedureName /><InParameter /><DisplayString /></PreRunScript>" +
                "<PostRunScript><ProjectName /><ProcedureName /><InParameter /><DisplayString /></PostRunScript>" +
                "<Description /><EstimatedRunTime>" + estimatedRunTime.ToString(System.Globalization.CultureInfo.InvariantCulture) + "</EstimatedRunTime></Properties>");
        }

        [Fact]
        public void WorklistTimeSumsTheMethodsOfTheSamplesStillToRun()
        {
            string dir = Setup();
            Method(Path.Combine(dir, "A.m"), 4.5);
            Method(Path.Combine(dir, "B.m"), 10);
            // Two samples of A.m (by name in the worklist's method folder) and one of B.m (by full path) still to run; one run A.m.
            string worklist = Path.Combine(dir, "w.wkl");
            // _x0020_ is the XML name encoding of a space. A bare method name is looked up in
            // AcqMethodPath, while a full path is used as it stands.
            TestUtil.Write(worklist, "<Worklist><ExecutionInfo><AcqMethodPath>" + dir + "</AcqMethodPath></ExecutionInfo>" +
                "<Sample RunCompleted=\"False\"><Acq_x0020_Method>A.m</Acq_x0020_Method></Sample><Sample RunCompleted=\"True\"><Acq_x0020_Method>A.m</Acq_x0020_Method></Sample>" +
                "<Sample RunCompleted=\"False\"><Acq_x0020_Method>" + Path.Combine(dir, "B.m") + "</Acq_x0020_Method></Sample>" +
                "<Sample RunCompleted=\"False\"><Acq_x0020_Method>A.m</Acq_x0020_Method></Sample></Worklist>");
            bool noLimit;
            // Two unfinished A.m samples give 2 × 4.5 = 9, plus 10 for B.m, for 19; the completed
            // A.m sample is skipped and no overhead is added.
            Assert.Equal(19.0, new WorklistRunTimeEstimator().GetWorklistEstimatedTime(worklist, out noLimit), 6);
            Assert.False(noLimit);
            // A worklist file that does not exist throws SampleRuntimeEstException.
            Assert.Throws<SampleRuntimeEstException>(() => new WorklistRunTimeEstimator().GetWorklistEstimatedTime(Path.Combine(dir, "none.wkl"), out noLimit));
        }

        [Fact]
        public void StartThreadProcStartsTheEnginesAndSignals()
        {
            var launcher = new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass();
            // eventX is set before the thread starts, because DoAction signals it once the engines
            // are started.
            var proc = new StartThreadProc { eventX = new ManualResetEvent(false) };
            proc.SetActionObj(launcher);
            new Thread(proc.DoAction).Start();
            // A wait past 10 seconds returns false and fails the test.
            Assert.True(proc.eventX.WaitOne(TimeSpan.FromSeconds(10)));
            Array names, states;
            launcher.GetEngineStates(out names, out states);
            // Once the signal has come, no engine may still report EngStateDown.
            Assert.DoesNotContain(AgtVoyEngLauncherLib.EngineState.EngStateDown, states.Cast<AgtVoyEngLauncherLib.EngineState>());
        }
    }
}
