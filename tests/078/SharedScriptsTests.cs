/*
 * Runs the shared scripts the way the script runner does, then checks what reaches the acquisition
 * engine, the file system and the logbook. The constructor points the customer-home and install
 * registry values at a fresh temp directory and writes a device-type file and an instrument
 * configuration with one Pump and one HiP-ALS module. It also clears the engine's recorded
 * commands, so each test sees only its own. Run wraps RunScript with an optional parameter array,
 * and Script writes a small shell executable that records its arguments, so tests can check how
 * external tools are called.
 */
using System;
using System.Diagnostics;
using System.IO;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MSAcquisition.SharedScripts;
using AGTPICAPPPLUGINIFCLib;
using AgtVoyAcgEngLib;
using AgtVoyEngLauncherLib;
using Xunit;

namespace Tests.P078
{
    /// <summary>Runs the shared scripts as the script runner does (new, then IAgtScript.RunScript); needs MONO_IOMAP=all as .ci/run sets.</summary>
    [Collection("Registry")]
    public class SharedScriptsTests
    {
        // Key paths and value names from the part's own constants.
        static string Const(string name) { return (string)typeof(CAgtSharedScripts).Assembly.GetType("Agilent.MSAcquisition.GlobalConstants").GetField(name).GetValue(null); }
        /// <summary>
        /// Read by reflection from the scripts' own assembly, so the test writes exactly the keys
        /// the scripts read.
        /// </summary>
        static readonly string BaseKey = Const("AGTPIC_AGILENT_MASSHUNTER"), AcqKey = Const("AGTPIC_MASSHUNTER_WORKSTATION_ACQ");
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own temp home with
        /// install beneath it.
        /// </summary>
        readonly string home = TestUtil.TempDir(), install;
        readonly AgtVoyAcqEngClass engine;

        public SharedScriptsTests()
        {
            install = Path.Combine(home, "install");
            TestUtil.SetRegistry(BaseKey, Const("AGTPIC_CUSTOMER_HOME"), home);
            TestUtil.SetRegistry(AcqKey, Const("AGTPIC_HOME"), install);
            // Only Pump is marked isPump, which is why SCP_PumpsAllOff sends its command to Pump_1
            // alone.
            TestUtil.Write(ConfigHelper.GetAllRCDeviceXML(), "<InstrTypes><instrType><Name>LC</Name><DeviceModuleTypes>" + Type("Pump", true) + Type("HiP-ALS", false) + "</DeviceModuleTypes></instrType></InstrTypes>");
            TestUtil.Write(ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList>" + Module("Pump_1", "Pump") + Module("HiP-ALS_1", "HiP-ALS") +
                "</VoyModuleList></instrDevice></InstrConfig>");
            object o = null;
            new AgtVoyEngLauncherClass().GetEngine("AcqEng", ref o);
            engine = (AgtVoyAcqEngClass)o;
            // Cleared so commands sent by earlier tests do not show up in this test's assertions.
            engine.Commands.Clear();
        }

        static string Type(string name, bool pump) { return $"<DeviceModuleType><Name>{name}</Name><ModuleType><Name>{name}</Name><isPump>{pump.ToString().ToLower()}</isPump></ModuleType></DeviceModuleType>"; }
        static string Module(string id, string name) { return $"<VoyModule><DevID>{id}</DevID><DevName>{name}</DevName><isRCDevice>true</isRCDevice></VoyModule>"; }

        /// <summary>An executable shell script that writes its arguments, one a line, to OUT.</summary>
        static void Script(string path, string output)
        {
            // printf '%s\n' "$@" writes each argument on its own line and overwrites the output
            // file on every run.
            TestUtil.Write(path, "#!/bin/sh\nprintf '%s\\n' \"$@\" > \"" + output + "\"\n");
            // Waits for chmod to finish so the script is executable before any test starts it.
            Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
        }

        static void Run(string script, params string[] parameters)
        {
            // No parameters are passed as a null array rather than an empty one, and the sample
            // info is always null.
            Array p = parameters.Length == 0 ? null : parameters, sampleInfo = null;
            ((IAgtScript)new CAgtSharedScripts()).RunScript(script, ref p, ref sampleInfo);
        }

        [Fact]
        public void StandbyGoesToTheInstrumentAndPumpsAllOffToEachConfiguredPump()
        {
            Run("SCP_InstrumentStandby");
            Run("SCP_PumpsAllOff");
            // Commands are read as "module: xml"; Standby is instrument-wide, so its module part
            // is empty.
            Assert.Equal(new[] { ": <ControlXML><Standby /></ControlXML>", "Pump_1: <ControlXML><Standby /></ControlXML>" }, engine.Commands);
            // A parameter to SCP_PumpsAllOff and an unknown script name both raise
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => Run("SCP_PumpsAllOff", "x"));
            Assert.Throws<ArgumentException>(() => Run("SCP_NoSuchScript"));
        }

        [Fact]
        public void LoadIdleMethodLoadsANameFromTheCustomerHomesMethodsFolder()
        {
            // The method is a directory named idle.m in the customer home's Methods folder.
            Directory.CreateDirectory(Path.Combine(home, "Methods", "idle.m"));
            Run("SCP_LoadIdleMethod", "idle.m");
            string loaded = null;
            engine.GetMethodNameLoaded(ref loaded);
            // Backslashes are turned into slashes before comparing, because the loaded name may
            // come back in Windows form.
            Assert.Equal(Path.Combine(home, "Methods", "idle.m"), loaded.Replace('\\', '/'));

            Assert.StartsWith("Error in loading the method file", Assert.Throws<ArgumentException>(() => Run("SCP_LoadIdleMethod", "none.m")).Message);
            // More than one method name is rejected.
            Assert.StartsWith("Error: Cannot select more", Assert.Throws<ArgumentException>(() => Run("SCP_LoadIdleMethod", "a.m", "b.m")).Message);
        }

        [Fact]
        public void SamplerResetSendsResetInjector()
        {
            Run("SCP_TELBEZOReset");
            Assert.Equal(new[] { ": <ControlXML><ResetInjector /></ControlXML>" }, engine.Commands);
        }

        [Fact]
        public void SendModuleAndPlateMovesGoToTheNamedModuleAndTheHipSampler()
        {
            Run("SCP_SendModule", "Pump_1", "PUMP ON");
            // "in" gives PLTE 1 and "OUT" gives PLTE 0, both sent to HiP-ALS_1 as found in the
            // configuration, and both in mixed case.
            Run("SCP_ALS_Automation_Interface", "in");
            Run("SCP_ALS_Automation_Interface", "OUT");
            Assert.Equal(new[] { "Pump_1: <ControlXML><SendModule><parameter>PUMP ON</parameter></SendModule></ControlXML>",
                "HiP-ALS_1: <ControlXML><SendModule><parameter>MAMI:PLTE 1</parameter></SendModule></ControlXML>",
                "HiP-ALS_1: <ControlXML><SendModule><parameter>MAMI:PLTE 0</parameter></SendModule></ControlXML>" }, engine.Commands);
            Assert.Throws<ArgumentException>(() => Run("SCP_ALS_Automation_Interface", "sideways"));
            // SendModule needs both a module and the text to send.
            Assert.Throws<ArgumentException>(() => Run("SCP_SendModule", "Pump_1"));
        }

        [Fact]
        public void TraceOnOffRunsTheTraceToolAndClearTraceEmptiesTheFile()
        {
            string args = Path.Combine(home, "args.txt"), trace = Path.Combine(home, "t.trc");
            // A stub tracecfg.exe under install/Bin records the arguments it is called with.
            Script(Path.Combine(install, "Bin", "tracecfg.exe"), args);
            Run("SCP_TraceOnOff", "On");
            Assert.Equal("-state:On\n", File.ReadAllText(args));
            Assert.Equal("Error in \"GetTraceStatus\" script: the parameter sent is either null or empty.", Assert.Throws<ArgumentException>(() => Run("SCP_TraceOnOff", "maybe")).Message);

            File.WriteAllText(trace, "old lines");
            // Truncates the file to zero length, and a missing file raises ArgumentException.
            Run("SCP_ClearTrace", trace);
            Assert.Equal(0, new FileInfo(trace).Length);
            Assert.Throws<ArgumentException>(() => Run("SCP_ClearTrace", Path.Combine(home, "none.trc")));
        }

        [Fact]
        public void ProcessQuantReportRunsTheBatchFileWithTheSamplesDataFile()
        {
            string args = Path.Combine(home, "args.txt");
            // The first parameter is empty and the second is "-x". The sample info is name/value
            // rows, and its Data File path holds a space.
            Array p = new[] { "", "-x" }, info = new string[,] { { "Sample Name", "S1" }, { "Data File", Path.Combine(home, "My Data", "run1.d") } };
            IAgtScript scripts = new CAgtSharedScripts();
            // Throws InvalidOperationException while the batch file does not exist yet.
            Assert.Throws<InvalidOperationException>(() => scripts.RunScript("SCP_ProcessQuantReport", ref p, ref info));

            Script(Path.Combine(home, "Scripts", "Quant", "AnalyzeSampleAndReport.bat"), args);
            scripts.RunScript("SCP_ProcessQuantReport", ref p, ref info);
            // The batch file gets the data folder, the file name and then "-x", each as its own
            // argument.
            Assert.Equal(Path.Combine(home, "My Data") + "\nrun1.d\n-x\n", File.ReadAllText(args));

            Array noFile = new string[,] { { "Sample Name", "S1" } };
            // Without a Data File row the script raises ArgumentException.
            Assert.Throws<ArgumentException>(() => scripts.RunScript("SCP_ProcessQuantReport", ref p, ref noFile));
        }

        [Fact]
        public void LogMessageAppendsAnEntryToTheSystemLogbook()
        {
            LogMessageToLogBook.LogMessage(new LogEnumObj { Msg = "idle method missing", logType = LogEnumObj.LogType.EVT_ERROR, eventUser = "op" });
            Assert.Equal("idle method missing", LogMessageToLogBook.GetLastLoggedErrorMessage());
            // The logbook line is tab-separated: event type, source, category, 0, user and
            // message, ending in a newline.
            Assert.EndsWith("\tEVT_ERROR\tSRC_INSTRMGR\tCAT_EMPTY\t0\top\tidle method missing" + Environment.NewLine,
                File.ReadAllText(Path.Combine(home, "Logbook", "SystemLog.txt")));
        }
    }
}
