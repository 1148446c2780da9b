/*
 * Runs the acquisition script runner's entry point against a temporary home folder and checks
 * which device commands reach the acquisition engine. The constructor first points three registry
 * values at the temp home. It then writes the core configuration copied from the shipped app
 * configuration, two empty device catalogues and an instrument file, fetches the engine from the
 * launcher and clears its recorded commands. Each test writes SCP_RunInfo.xml naming a script and
 * its parameters, calls the runner's Main on the script folder, and reads the status and error
 * message back from SCP_Results.xml. Dispose puts the old registry values back and deletes the
 * folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.SCICDeviceImageConfig;
using AgtVoyAcgEngLib;
using AgtVoyEngLauncherLib;
using Microsoft.Win32;
using Xunit;

namespace Tests.P079
{
    /// <summary>Runs the triple-quad scripts as the script runner (084) does: its Main on a script folder, the plug-in
    /// found through the shipped app configuration. Needs MONO_IOMAP=all as .ci/run sets.</summary>
    [Collection("Registry")]
    public class QQQScriptTests : IDisposable
    {
        /// <summary>
        /// Reads a public static string field of the Globals type by reflection, so the key paths
        /// come from the assembly under test. A missing type or field ends in a
        /// NullReferenceException while the class is initialised.
        /// </summary>
        static string Const(string name) { return (string)typeof(PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals").GetField(name).GetValue(null); }
        /// <summary>
        /// BaseKey takes CustomerHome, AcqKey takes Home, and QuantKey takes the quantitation Home;
        /// all three are read once per class.
        /// </summary>
        static readonly string BaseKey = Const("MASSHUNTERBASEREGKEY"), AcqKey = Const("MASSHUNTER_WORKSTATION_ACQ"), QuantKey = Const("QuantRegPath");
        /// <summary>
        /// Values returned by TestUtil.SetRegistry before it overwrote them; Restore writes them
        /// back, or deletes the value when one is null.
        /// </summary>
        readonly object oldCustomer, oldHome, oldQuant;
        /// <summary>
        /// Each test gets its own class instance under xUnit, so each test gets a fresh temp home
        /// and script folder.
        /// </summary>
        readonly string home = TestUtil.TempDir(), folder;
        readonly AgtVoyAcqEngClass engine;
        /// <summary>
        /// Assembly-qualified "type, assembly" name that TestUtil.RunMain is given to find the
        /// runner's entry class.
        /// </summary>
        const string Main = "Agilent.MSAcquisition.AcqScripts.CMH_Acq_Scripts, MH_Acq_Scripts";

        /// <summary>
        /// CallerFilePath fills self with this source file's path at compile time, so the shipped
        /// configuration is found relative to the source tree rather than to the build output.
        /// </summary>
        static string Shipped([CallerFilePath] string self = "")
        {
            return Path.Combine(Path.GetDirectoryName(self), "../../079_Agilent/config/Configuration/system/QQQ/app_config.xml");
        }

        public QQQScriptTests()
        {
            // Script folder: Run writes SCP_RunInfo.xml here and reads SCP_Results.xml from here.
            folder = Path.Combine(home, "scp");
            // CustomerHome carries a trailing slash; the LC conditioning test builds the expected
            // method path from home + "/" to match it.
            oldCustomer = TestUtil.SetRegistry(BaseKey, "CustomerHome", home + "/");
            oldHome = TestUtil.SetRegistry(AcqKey, "Home", home);
            oldQuant = TestUtil.SetRegistry(QuantKey, "Home", Path.Combine(home, "quant"));
            // The shipped plug-in line, read as the core configuration: the technique's file is chosen by the
            // instrument information in <home>/Instr, which Mono's path mapping would mix up with <home>/instr here.
            TestUtil.Write(home + "/Configuration/system/Default/core_config.xml", File.ReadAllText(Shipped()));
            // Empty root elements: the device type catalogue exists but lists no types.
            TestUtil.Write(home + "/Configuration/System/AllRCDeviceModuleTypes.xml", "<InstrTypes />");
            // Same for the other device type catalogue: present, with no entries.
            TestUtil.Write(home + "/Configuration/System/AllSCICDeviceTypes.xml", "<AllSCICDeviceTypes />");
            // The LC starts out configured; the LC conditioning test rewrites the file with it
            // unconfigured.
            WriteInstrument(true);
            object o = null;
            // The launcher hands the engine back through the ref argument. The cast exposes
            // Commands, which records every command sent. It is cleared here and in Dispose, so
            // each test sees only its own commands.
            new AgtVoyEngLauncherClass().GetEngine("AcqEng", ref o);
            engine = (AgtVoyAcqEngClass)o;
            engine.Commands.Clear();
        }

        public void Dispose()
        {
            Restore(BaseKey, "CustomerHome", oldCustomer);
            Restore(AcqKey, "Home", oldHome);
            Restore(QuantKey, "Home", oldQuant);
            engine.Commands.Clear();
            // Recursive delete of the whole temp home, after the registry no longer points at it.
            Directory.Delete(home, true);
        }

        static void Restore(string key, string name, object old)
        {
            // CreateSubKey opens the key or creates it, so restoring works even when the key is
            // gone. DeleteValue with false does not throw when the value is absent.
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key))
                if (old != null) k.SetValue(name, old); else k.DeleteValue(name, false);
        }

        /// <summary>A binary pump and the triple-quad MS; the LC configured or not.</summary>
        void WriteInstrument(bool lcConfigured)
        {
            // The pump's DevID BinPump_1 and the MS's DevID QQQ_1 are the prefixes seen in
            // recorded commands. Only LC_1's Configured flag depends on the argument.
            TestUtil.Write(home + "/instr/default/InstrConfig.xml", "<InstrConfig><instrDevice><VoyModuleList>" +
                "<VoyModule><DevID>BinPump_1</DevID><DevName>BINPUMP</DevName><OrdinalNumber>1</OrdinalNumber><isRCDevice>true</isRCDevice></VoyModule>" +
                "<VoyModule><DevID>QQQ_1</DevID><DevName>MSQQQ</DevName><OrdinalNumber>1</OrdinalNumber><isRCDevice>false</isRCDevice></VoyModule>" +
                "</VoyModuleList></instrDevice><instrumentInfo><DevConfigs>" +
                "<VoyInstrDevice><DevID>LC_1</DevID><DevName>LC</DevName><TypeID>407</TypeID><Configured>" + (lcConfigured ? "true" : "false") + "</Configured><OrdinalNumber>1</OrdinalNumber></VoyInstrDevice>" +
                "<VoyInstrDevice><DevID>MS_1</DevID><DevName>MSQQQ</DevName><TypeID>1</TypeID><Configured>true</Configured><OrdinalNumber>1</OrdinalNumber></VoyInstrDevice>" +
                "</DevConfigs><isVirtual>true</isVirtual><InstrName>I1</InstrName></instrumentInfo><instrType>LC</instrType></InstrConfig>");
        }

        void WriteRunInfo(string script, string parameters)
        {
            // Script name and parameters are concatenated into the XML as they are, so tests pass
            // plain text; the sample is always named S1.
            TestUtil.Write(Path.Combine(folder, "SCP_RunInfo.xml"), "<RunInfo><ScriptInfo><ScriptToRun>" + script + "</ScriptToRun><Parameters>" + parameters +
                "</Parameters></ScriptInfo><SampleInfo><Name>S1</Name></SampleInfo></RunInfo>");
        }

        /// <summary>Runs the script through the runner's Main and returns "Status: ErrorMessage".</summary>
        string Run(string script, string parameters = "")
        {
            WriteRunInfo(script, parameters);
            // The runner runs in this process, so the engine it reaches is the one whose Commands
            // the tests read.
            TestUtil.RunMain(Main, folder);
            var doc = new XmlDocument();
            doc.Load(Path.Combine(folder, "SCP_Results.xml"));
            // A success with an empty error message comes back as "Success: ".
            return doc.SelectSingleNode("//Status").InnerText + ": " + doc.SelectSingleNode("//ErrorMessage").InnerText;
        }

        [Fact]
        public void DiverterValveScriptsSendTheValveCommandToTheTripleQuad()
        {
            Assert.Equal("Success: ", Run("SCP_MSDiverterValveToMS"));
            Assert.Equal("Success: ", Run("SCP_MSDiverterValveToWaste"));
            // Each entry reads "DevID: control XML", in the order sent: the MS position first,
            // then waste.
            Assert.Equal(new[] { "QQQ_1: <ControlXML><DiverterValveState_MS /></ControlXML>", "QQQ_1: <ControlXML><DiverterValveState_Waste /></ControlXML>" }, engine.Commands);
            // A step without arguments given some is refused before anything is sent, and the runner records the error.
            Assert.Equal("Error: Invalid arguments", Run("SCP_MSDiverterValveToMS", "x"));
            // The count is still 2, so the refused run added no command.
            Assert.Equal(2, engine.Commands.Count);
        }

        [Fact]
        public void CalibrantValveScriptsSwitchTheValve()
        {
            // Statuses are not checked here; only the two commands and their order matter.
            Run("SCP_MSCalibValveOn");
            Run("SCP_MSCalibValveOff");
            Assert.Equal(new[] { "QQQ_1: <ControlXML><MSCalibValveOn /></ControlXML>", "QQQ_1: <ControlXML><MSCalibValveOff /></ControlXML>" }, engine.Commands);
        }

        [Fact]
        public void PumpsOffPutsThePumpsInStandbyAndTheCalibrantValveOff()
        {
            // One script addresses two devices: the pump's standby is sent before the MS calibrant
            // valve command.
            Run("SCP_PumpsAllAndMSCalibValveOff");
            Assert.Equal(new[] { "BinPump_1: <ControlXML><Standby /></ControlXML>", "QQQ_1: <ControlXML><MSCalibValveOff /></ControlXML>" }, engine.Commands);
        }

        [Fact]
        public void LCConditioningRunsOneSampleWithTheMethodAndWaitsForItsEnd()
        {
            Assert.Equal("Success: ", Run("SCP_LCCondition", "Condition.m"));
            // Assert.Single fails on zero or several commands and returns the only one.
            string command = Assert.Single(engine.Commands);
            var doc = new XmlDocument();
            // Skips the "DevID: " prefix by starting at the first '<'.
            doc.LoadXml(command.Substring(command.IndexOf('<')));
            XmlNodeList parameters = doc.SelectNodes("/ControlXML/RunSingleSample/parameter");
            Assert.Equal(3, parameters.Count);
            var sample = new XmlDocument();
            // The first of the three parameters holds the sample's fields as an XML document in
            // text form.
            sample.LoadXml(parameters[0].InnerText);
            // Path.Combine does not normalise separators. With home "/t", the expected value is
            // "/t/methods\Condition.m".
            Assert.Equal(Path.Combine(home + "/", "methods\\Condition.m"), sample.SelectSingleNode("//Field[Name='Method']/Value").InnerText);
            Assert.Equal("No Injection", sample.SelectSingleNode("//Field[Name='Sample Position']/Value").InnerText);

            // Without a configured LC nothing is run.
            engine.Commands.Clear();
            // Rewrites the instrument file with the LC's Configured flag false, replacing the
            // earlier file.
            WriteInstrument(false);
            Run("SCP_LCCondition", "Condition.m");
            Assert.Empty(engine.Commands);
        }

        [Fact]
        public void WaitEndsWhenItsTimeIsUpAndTheRunnerGoesOn()
        {
            // The wait shows a dialog, so the runner is started as a process of its own, with the registry as set here.
            foreach (string key in new[] { BaseKey, AcqKey, QuantKey })
                using (RegistryKey k = Registry.LocalMachine.OpenSubKey(key, true)) k.Flush();
            // A wait parameter of "0", so the wait's time is up at once.
            WriteRunInfo("SCP_Opt_Wait", "0");
            // Both paths are quoted so spaces survive. UseShellExecute false starts mono directly.
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MH_Acq_Scripts.exe") + "\" \"" + folder + "\"") { UseShellExecute = false };
            using (Process p = Process.Start(info))
            {
                // At most 60 seconds. A runner still alive is killed so it does not outlive the
                // test, and the next assertion then fails.
                bool ended = p.WaitForExit(60000);
                if (!ended) p.Kill();
                Assert.True(ended);
                Assert.Equal(0, p.ExitCode);
            }
            // Checks the raw text, since the child process wrote the results file.
            Assert.Contains("<Status>Success</Status>", File.ReadAllText(Path.Combine(folder, "SCP_Results.xml")));
        }

        [Fact]
        public void QuantStartsTheQuantConsoleOnTheResultFolder()
        {
            // The quantitation home in the registry is home/quant; the console executable is
            // copied into its bin folder.
            string quantBin = Path.Combine(home, "quant", "bin");
            Directory.CreateDirectory(quantBin);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "QuantConsole.exe"), Path.Combine(quantBin, "QuantConsole.exe"));
            TestUtil.Write(home + "/Scripts/Acq/OptimizerQuant.script", "quant");
            string data = Path.Combine(home, "Opt1");
            // An old batch file; the last assertion shows the whole QuantResults folder is gone
            // after the run.
            TestUtil.Write(Path.Combine(data, "QuantResults", "Opt1.batch.bin"), "old");

            // The data folder is passed as the script's parameter.
            Assert.Equal("Success: ", Run("SCP_Opt_Quant", data));
            var status = new XmlDocument();
            status.Load(Path.Combine(data, "AutomationStatus", "Opt1.analyze.xml"));
            Assert.Equal("Success", status.SelectSingleNode("//Status").InnerText);
            Assert.Equal(data, status.SelectSingleNode("//Constant[@Name='DataPathName']").InnerText);
            // The status file records the data path and a CalibrationAt constant of "-1".
            Assert.Equal("-1", status.SelectSingleNode("//Constant[@Name='CalibrationAt']").InnerText);
            Assert.False(Directory.Exists(Path.Combine(data, "QuantResults")));
        }

        [Fact]
        public void DeviceImageParserReadsADeviceAndBuildsItsStatusAndCommands()
        {
            string file = Path.Combine(home, "DeviceImage.xml");
            File.WriteAllText(file, "<Config><DeviceList><Device><Name>Pump</Name><Model>G1312</Model><StatusXML>" +
                "<Item><Actual>Flow</Actual><LocationStrings><LocationString>P/Flow</LocationString><LocationString></LocationString></LocationStrings></Item>" +
                "<Item><Actual>Pressure</Actual><LocationStrings><LocationString>P/Press</LocationString></LocationStrings></Item></StatusXML>" +
                "<ControlXML><Standby><Cmd>STBY</Cmd></Standby></ControlXML></Device></DeviceList></Config>");
            // Parses the device image for the device named Pump.
            var parser = new DeviceImageConfigXMLParser(file, "Pump");
            Assert.Equal("G1312", parser.GetValue("Model"));
            // The actual is matched as "flow" against "Flow", and the blank location string is
            // left out of the returned array.
            Assert.Equal(new[] { "P/Flow" }, parser.GetActualsLocationStrings("flow"));
            // An unknown actual yields null, not an empty array.
            Assert.Null(parser.GetActualsLocationStrings("Temp"));
            parser.BuildActualNValuePair();
            // Only P/Press gets a value; the other location strings keep an empty Value.
            parser.SetValueForLocString("P/Press", "40");
            // The blank location string is kept here (sorted first), unlike in the actual's list above.
            Assert.Equal("<Actual><LocationString><Value></Value></LocationString><LocationString>P/Flow<Value></Value></LocationString><LocationString>P/Press<Value>40</Value></LocationString></Actual>", parser.BuildStatusXMLString());
            Assert.Equal("STBY", parser.GetControlActionString("Standby", "Cmd"));
            // An unknown device name throws exactly System.Exception, since Assert.Throws does not
            // accept subclasses.
            Assert.Throws<Exception>(() => new DeviceImageConfigXMLParser(file, "Oven"));
            // A parser made without a file throws InvalidOperationException on lookup.
            Assert.Throws<InvalidOperationException>(() => new DeviceImageConfigXMLParser().GetActualsLocationStrings("Flow"));
        }
    }
}
