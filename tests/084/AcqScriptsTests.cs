/*
 * Runs the acquisition script runner's Main end to end on a script process folder inside a
 * temporary customer home. The constructor points two registry home values at that home, writes an
 * empty default instrument configuration, takes the acquisition engine from the launcher and
 * clears its recorded commands, and copies the shared script list next to the runner's assembly.
 * Each test writes SCP_RunInfo.xml, runs Main and reads Status and ErrorMessage from
 * SCP_Results.xml. The checks show which target got the script: a module command sent through the
 * engine, the shared scripts, or the plug-in named in core_config.xml.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MSAcquisition.SharedScripts;
using AGTPICAPPPLUGINIFCLib;
using AgtVoyAcgEngLib;
using AgtVoyEngLauncherLib;
using Microsoft.Win32;
using Xunit;

namespace Tests.P084
{
    /// <summary>Plug-in the tests name in the app configuration: records what the runner hands it.</summary>
    public class RecordingScript : IAgtScript
    {
        /// <summary>
        /// Static because the runner creates its own instance from the configured ProgID; the test
        /// reads what the latest call received.
        /// </summary>
        public static string Last;
        public void RunScript(string SelectedScript, ref Array Parameters, ref Array ArrSampleInfo)
        {
            // Joins the script name, each parameter and cell [0, 1] of the sample info; with the
            // test's run info that cell is the sample name S1.
            Last = SelectedScript + "|" + string.Join("|", (string[])Parameters) + "|" + ((string[,])ArrSampleInfo)[0, 1];
        }
    }

    /// <summary>Starts the script runner's Main on a script process folder made here; needs MONO_IOMAP=all as .ci/run sets.</summary>
    [Collection("Registry")]
    public class AcqScriptsTests : IDisposable
    {
        static string Const(string name) { return (string)typeof(CAgtSharedScripts).Assembly.GetType("Agilent.MSAcquisition.GlobalConstants").GetField(name).GetValue(null); }
        /// <summary>
        /// The constants are paths under the local machine hive; the prefix makes them full key
        /// names, as Registry.GetValue and SetValue require.
        /// </summary>
        static readonly string BaseKey = @"HKEY_LOCAL_MACHINE\" + Const("AGTPIC_AGILENT_MASSHUNTER"), AcqKey = @"HKEY_LOCAL_MACHINE\" + Const("AGTPIC_MASSHUNTER_WORKSTATION_ACQ");
        /// <summary>
        /// Read before the constructor overwrites them; when one is null, Dispose leaves the test's
        /// value in place.
        /// </summary>
        readonly object oldCustomer = Registry.GetValue(BaseKey, Const("AGTPIC_CUSTOMER_HOME"), null), oldHome = Registry.GetValue(AcqKey, Const("AGTPIC_HOME"), null);
        readonly string home = TestUtil.TempDir(), folder;
        readonly AgtVoyAcqEngClass engine;
        /// <summary>
        /// Assembly-qualified name, used with Type.GetType to find the runner's assembly and passed
        /// to TestUtil.RunMain.
        /// </summary>
        const string Main = "Agilent.MSAcquisition.AcqScripts.CMH_Acq_Scripts, MH_Acq_Scripts";

        public AcqScriptsTests()
        {
            folder = Path.Combine(home, "scp");
            Registry.SetValue(BaseKey, Const("AGTPIC_CUSTOMER_HOME"), home + "/");
            Registry.SetValue(AcqKey, Const("AGTPIC_HOME"), home);
            // The shared scripts object needs this file; the second test deletes it to get that
            // object's creation failure.
            TestUtil.Write(ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig />");
            object o = null;
            // Runs reach this same engine, so clearing its commands here lets each test see only
            // what its own runs sent.
            new AgtVoyEngLauncherClass().GetEngine("AcqEng", ref o);
            engine = (AgtVoyAcqEngClass)o;
            engine.Commands.Clear();
            // The runner reads the shipped shared list beside its exe, which the test host runs from a shadow copy.
            string list = Path.Combine("config", CultureInfo.InstalledUICulture.ThreeLetterWindowsLanguageName, "MH_Acq_Scripts", "shared.xml");
            string copy = Path.Combine(Path.GetDirectoryName(Type.GetType(Main).Assembly.Location), list);
            // Copied only when absent, so later tests reuse the copy.
            if (!File.Exists(copy)) TestUtil.Write(copy, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, list)));
        }

        public void Dispose()
        {
            if (oldCustomer != null) Registry.SetValue(BaseKey, Const("AGTPIC_CUSTOMER_HOME"), oldCustomer);
            if (oldHome != null) Registry.SetValue(AcqKey, Const("AGTPIC_HOME"), oldHome);
        }

        /// <summary>Writes the run information (when a script is given), runs Main on the folder and returns "Status: ErrorMessage".</summary>
        string Run(string script, string parameters)
        {
            // With a null script no run information is written, leaving the folder exactly as the
            // caller prepared it.
            if (script != null)
                TestUtil.Write(Path.Combine(folder, "SCP_RunInfo.xml"), "<RunInfo><ScriptInfo><ScriptToRun>" + script + "</ScriptToRun><Parameters>" + parameters +
                    "</Parameters></ScriptInfo><SampleInfo><Name>S1</Name><DataFileName>run1.d</DataFileName></SampleInfo></RunInfo>");
            TestUtil.RunMain(Main, folder);
            var doc = new XmlDocument();
            doc.Load(Path.Combine(folder, "SCP_Results.xml"));
            // Success and failure are read the same way; an empty ErrorMessage gives "Success: ".
            return doc.SelectSingleNode("//Status").InnerText + ": " + doc.SelectSingleNode("//ErrorMessage").InnerText;
        }

        [Fact]
        public void RunsTheNamedScriptWithItsCommaSeparatedParameters()
        {
            // The quoted text keeps its comma, so the two parameters are Pump_1, the target
            // module, and PUMP ON, NOW, the command parameter.
            Assert.Equal("Success: ", Run("SCP_SendModule", "Pump_1, \"PUMP ON, NOW\""));
            // Unmatched quotes stop the run before the script: Main reports its general failure.
            Assert.Equal("Error: Script execution failed.", Run("SCP_SendModule", "Pump_1, \"PUMP ON"));
            // Only the first run's command is recorded; the run that failed to parse sent nothing.
            Assert.Equal(new[] { "Pump_1: <ControlXML><SendModule><parameter>PUMP ON, NOW</parameter></SendModule></ControlXML>" }, engine.Commands);
        }

        [Fact]
        public void ScriptsOfTheSharedListGoToTheSharedScripts()
        {
            Assert.Equal("Success: ", Run("SCP_InstrumentStandby", ""));
            // The shared standby command is sent with an empty device name, hence the leading
            // colon.
            Assert.Equal(new[] { ": <ControlXML><Standby /></ControlXML>" }, engine.Commands);
            File.Delete(ConfigHelper.GetDefaultInstrConfigXml().Replace('\\', '/'));
            Assert.Equal("Error: Failed to create the shared scripts object.", Run("SCP_InstrumentStandby", ""));
        }

        [Fact]
        public void OtherScriptsGoToTheConfiguredPlugIn()
        {
            string config = Path.Combine(home, "Configuration", "system", "Default", "core_config.xml");
            // The entry names this assembly's RecordingScript by ProgID and assembly name; scripts
            // outside the shared list go to it.
            TestUtil.Write(config, "<Cfg><AppPlugIns><P><PlugInName>MSAcqScript</PlugInName><ProgID>Tests.P084.RecordingScript</ProgID><AssemblyName>Tests</AssemblyName></P></AppPlugIns></Cfg>");
            // "5,x" is split at the comma into the two parameters 5 and x.
            Assert.Equal("Success: ", Run("SCP_Opt_Wait", "5,x"));
            Assert.Equal("SCP_Opt_Wait|5|x|S1", RecordingScript.Last);

            // Renaming the assembly makes the plug-in impossible to load, and the runner reports
            // that in its results.
            TestUtil.Write(config, File.ReadAllText(config).Replace(">Tests<", ">NoSuchAssembly<"));
            Assert.Equal("Error: Failed to create the MS acquisition script plug-in.", Run("SCP_Opt_Wait", "5"));
        }

        [Fact]
        public void AFolderWithoutRunInformationOrMissingGetsTheErrorInItsResultAndNoFolderEndsQuietly()
        {
            // An existing folder with no SCP_RunInfo.xml gets the general failure; a deleted
            // folder gets its own message, and the runner still writes the results file at that
            // path.
            Directory.CreateDirectory(folder);
            Assert.Equal("Error: Script execution failed.", Run(null, null));
            Directory.Delete(folder, true);
            Assert.Equal("Error: Script process folder path does not exist.", Run(null, null));
            // Without a folder argument there is nowhere to write the result: the runner ends quietly.
            TestUtil.RunMain(Main);
        }
    }
}
