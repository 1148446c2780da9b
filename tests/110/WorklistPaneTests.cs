/*
 * Drives the worklist pane the way the console does and checks what reaches its editor, its
 * worklist engine and the files a run writes. WorklistPane sets up a customer home in a temporary
 * folder and points registry values at it, keeping the old values in saved so that Dispose can
 * restore them. It writes a default template, an instrument configuration and a contents template,
 * and then Start creates the class named in the pane catalog, calls Init, sets the pane id and
 * hands over the recording Context. Tests act through Command, which throws when ExecuteCommand
 * fails, through Execute, and through editor and engine fields read by reflection. Dialogs are
 * answered by a Timer that polls Application.OpenForms while the command call waits for them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Xunit;

namespace Tests.P110
{
    /// <summary>The console's context as the pane sees it: the editing actions it allows, whether actions may run; records what it is asked.</summary>
    public class Context : ITallalorVoyContextInfo
    {
        /// <summary>
        /// Setting this to false makes every CanExecuteAction deny with the reason denied.
        /// </summary>
        public bool CanExecute = true;
        /// <summary>
        /// These are the editing actions the context grants; emptying the array and setting the
        /// context again makes the editor read-only.
        /// </summary>
        public string[] Allowed = { "WKLP.AddSample", "WKLP.CellReadWrite" };
        /// <summary>
        /// Records each action id the pane asks about, so tests can see which commands it checked
        /// first.
        /// </summary>
        public List<string> Asked = new List<string>();
        public string Name => "Acquisition";
        public string DisplayName => Name;
        public string[] AllowedAction => Allowed;
        public string[] SupportedPanes => new[] { "WorklistPane" };
        public object ComplianceObject { get; set; }
        public object SecurityObject { get; set; }
        public bool CanExecuteAction(string action, out string reason) { Asked.Add(action); reason = CanExecute ? "" : "denied"; return CanExecute; }
        public IContextActionInfo GetActionInfo(string id) => null;
        /// <summary>
        /// IsAllowedAction allows every id, so only the AllowedAction list limits what the editor
        /// may do.
        /// </summary>
        public bool IsAllowedAction(string id) => true;
        public bool IsAllowedPane(string id) => true;
    }

    public class InitOptions : ITallalorVoyInitOptions
    {
        public InstrumentMode InstrumentMode { get; set; }
        public string ApplicationId { get; set; }
        public bool IsReadOnly { get; set; }
    }

    /// <summary>
    /// The worklist pane as the console loads it (the class its shipped pane catalog names, then Init, its id and the context),
    /// on a customer home made in a temp folder, with the worklist editor stand-in registered under its ProgID (registry
    /// values put back at the end).
    /// </summary>
    public sealed class WorklistPane : IDisposable
    {
        /// <summary>
        /// Globals is reached by reflection on the PelriBex assembly; its static fields hold the
        /// registry key names the constructor sets.
        /// </summary>
        static readonly Type G = typeof(PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");
        /// <summary>
        /// Each entry holds the key, the value name and the previous value returned by SetRegistry,
        /// so Dispose can write it back or delete it when it was null.
        /// </summary>
        readonly List<Tuple<string, string, object>> saved = new List<Tuple<string, string, object>>();
        public readonly string Home = TestUtil.TempDir();
        public readonly Context Context = new Context();
        /// <summary>
        /// Holds command id and state strings from ExecutionStateChanged, in order of arrival, for
        /// run tests and RunToItsEnd to look for.
        /// </summary>
        public readonly List<string> States = new List<string>();
        public Control Control;

        public WorklistPane(params string[] recentWorklists)
        {
            string acq = (string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null);
            Set(acq, "Home", Home);
            Set((string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null), "CustomerHome", Home + "/");
            // The key as part 062 spells it, whose instrument configuration the engine reads (Mono keeps one value cache per spelling of a key in a process).
            Set(@"SOFTWARE\Agilent\MassHunter", "CustomerHome", Home + "/");
            // Maps the editor's ProgID to the GUID of the WorklistUIControl type, so the class the
            // pane gets through that ProgID is the one Editor reads.
            Set(@"SOFTWARE\Classes\agtpicworklistui.WorklistUIControl\CLSID", "", typeof(AgtPicWorklistUIOcx.WorklistUIControl).GUID.ToString("B"));
            // The template holds one sample with an empty name and data file, which is why a
            // started pane shows exactly one row.
            TestUtil.WriteBoth(Home + "/Worklist Templates\\default.wkt", Worklist(""));
            // An instrument whose MS acquires the samples.
            TestUtil.WriteBoth(Agilent.MassSpectrometry.LCMSAcquisition.FensaVan.ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList>" +
                "<VoyModule><DevID>QTOF_MS_1</DevID><DevName>QTOF</DevName><isRCDevice>false</isRCDevice></VoyModule></VoyModuleList></instrDevice></InstrConfig>");
            Link("appstore\\_default\\Console\\");
            // The contents template the sample data manager (067) copies into each data file the run makes.
            TestUtil.WriteBoth(Path.Combine(new PelriBex().GetSchemasCoreFolder(), "Contents_Example.xml"), File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schemas/core/Contents_Example.xml")));
            // The settings file is written only when recent worklists are given, listing them
            // under MRUWorklists; otherwise no settings file exists at start.
            if (recentWorklists.Length > 0)
                File.WriteAllText(Settings, "<ApplicationSettings><Version>1.0</Version><OnlineSettings><Setting Key=\"MRUWorklists\">"
                    + string.Concat(recentWorklists.Select(w => "<Value>" + w + "</Value>")) + "</Setting></OnlineSettings><OfflineSettings/></ApplicationSettings>");
            // The pane is started last, once everything it reads at start is in place.
            Start();
        }

        /// <summary>Creates and starts the pane as the console does: the catalog's class, Init (online), its pane id, its context.</summary>
        public void Start()
        {
            // The catalog is found two folders above the test's base directory, and it must hold
            // exactly one pane with the id WorklistPane.
            XElement row = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../076_AgilentMassSpectrometryLCMSAcqui/config/Configuration/System/Core/Core_Panelist.xml"))
                .Root.Elements("Pane").Single(p => (string)p.Element("Id") == "WorklistPane");
            // GetType is called with throwOnError true, so a catalog that names a missing class
            // fails here; the assembly name is the catalog's file name without its extension.
            Control = (Control)Activator.CreateInstance(Type.GetType((string)row.Element("ClassName") + ", " + Path.GetFileNameWithoutExtension((string)row.Element("Assembly")), true));
            // Init comes before PaneID and SetContext, the same order the console uses.
            Pane.Init(new InitOptions { InstrumentMode = InstrumentMode.Online, ApplicationId = "Console" });
            Pane.PaneID = "WorklistPane";
            ((ITallalorVoyConsolePaneEvents)Control).CommandExecutionCompleted += (c, ok, r, e) => { };
            ((IVoyCommand)Control).ExecutionStateChanged += (i, s) => States.Add(i.CommandID + " " + s.ExecutionState);
            ((ITallalorVoyContext)Control).SetContext(Context);
        }

        public ITallalorVoyConsolePane Pane => (ITallalorVoyConsolePane)Control;

        public string Settings => Path.Combine(Home, "appstore/_default/Console/WorklistPaneSettings.xml");

        public AgtPicWorklistUIOcx.WorklistUIControl Editor => (AgtPicWorklistUIOcx.WorklistUIControl)TestUtil.Get(Control, "m_WklUI");

        public AgtVoyWklsEngLib.IAgtVoyWklsEng Engine => (AgtVoyWklsEngLib.IAgtVoyWklsEng)TestUtil.Get(Control, "m_WklsEng");

        public ToolStripItem Button(string name) => (ToolStripItem)TestUtil.Get(Control, name);

        /// <summary>
        /// A false result from ExecuteCommand becomes an InvalidOperationException carrying the
        /// pane's error text, so a failed command fails the test at once.
        /// </summary>
        public object Command(string command, params object[] parameters)
        {
            object result;
            string error;
            if (!Pane.ExecuteCommand(command, parameters, out result, out error))
                throw new InvalidOperationException(error);
            return result;
        }

        /// <summary>
        /// The refusal reason is dropped here; callers see the outcome through States and the
        /// editor.
        /// </summary>
        public void Execute(string command)
        {
            string reason;
            ((IVoyCommand)Control).Execute(new CommandInfo { CommandID = command }, false, out reason);
        }

        /// <summary>A worklist file of one sample per data file given.</summary>
        public static string Worklist(params string[] dataFiles)
        {
            // Each sample is named S with its index unless its data file is empty; Data_x0020_File
            // is the XML name encoding of the column name Data File. For example, Worklist("a.d",
            // "b.d") gives samples S0 and S1.
            return "<Worklist>" + string.Concat(dataFiles.Select((d, i) => "<Sample><SampleName>" + (d == "" ? "" : "S" + i) + "</SampleName><SamplePosition /><Method /><Data_x0020_File>" + d + "</Data_x0020_File></Sample>")) + "</Worklist>";
        }

        /// <summary>A worklist file in the customer home, with its sample's data folder.</summary>
        public string MakeWorklist(string name)
        {
            // The data folder is created so that the sample's data file exists when the worklist
            // is opened or run.
            string data = Path.Combine(Home, name + ".d");
            Directory.CreateDirectory(data);
            File.WriteAllText(Path.Combine(Home, name + ".wkl"), Worklist(data));
            return Path.Combine(Home, name + ".wkl");
        }

        /// <summary>The new worklist's sample and one added in the editor, each given its data file (returned).</summary>
        public string[] TwoSamples()
        {
            // AddSample from the editor's menu adds a row after the template's one, and the loop
            // then gives the two rows a.d and b.d.
            var add = new AGTPICDYNMENUBUTTONSTATUSBARLib.SPaneDynMenu { m_dispName = "WKLP.AddSample" };
            Editor.SelectPaneDynMenu(ref add);
            string[] dataFiles = { Path.Combine(Home, "a.d"), Path.Combine(Home, "b.d") };
            for (int i = 0; i < dataFiles.Length; i++)
                Editor.Samples.Rows[i]["Data File"] = dataFiles[i];
            return dataFiles;
        }

        /// <summary>Runs the worklist in the editor (no event messages) and waits for its end.</summary>
        public void RunToItsEnd()
        {
            // Event messages are turned off before running.
            Command("NoEventMessages", true);
            Execute("WorklistPane.RunWorklist");
            Assert.Equal("Running", Editor.RunStatus);
            // Polls up to 150 times at 100 ms, about fifteen seconds, pumping messages so the
            // engine's notifications reach the pane, and stops as soon as the run's Completed
            // state is recorded.
            for (int i = 0; i < 150 && !States.Contains("WorklistPane.RunWorklist " + ExecutionState.Completed); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
            Assert.False(Engine.IsRunning());
            Assert.Contains("WorklistPane.RunWorklist " + ExecutionState.Completed, States);
        }

        /// <summary>
        /// SetRegistry returns the value it replaced, and that value is kept for Dispose.
        /// </summary>
        void Set(string key, string name, object value) { saved.Add(Tuple.Create(key, name, TestUtil.SetRegistry(key, name, value))); }

        void Link(string backslashed)
        {
            // The real folder uses forward slashes, with no trailing slash.
            string target = Path.Combine(Home, backslashed.Replace('\\', '/').TrimEnd('/'));
            Directory.CreateDirectory(target);
            // On Unix a backslash is an ordinary file name character, so the link is named with
            // the backslashed path plus a trailing backslash inside Home. Code that builds this
            // path with backslashes therefore lands in the real folder.
            using (var p = Process.Start(new ProcessStartInfo("ln", "-s \"" + target + "\" \"" + Path.Combine(Home, backslashed) + "\\\"") { UseShellExecute = false }))
                p.WaitForExit();
        }

        /// <summary>
        /// Close can run twice: with no control it returns at once, and it aborts a running engine
        /// before ClosePane so no run outlives the pane.
        /// </summary>
        public void Close()
        {
            if (Control == null)
                return;
            if (Engine != null && Engine.IsRunning())
                Engine.AbortExecution();
            Pane.ClosePane();
            Control.Dispose();
            Control = null;
        }

        public void Dispose()
        {
            // The pane is closed before the registry values are restored and the home folder is
            // removed.
            Close();
            foreach (var v in saved)
                using (var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(v.Item1))
                    if (v.Item3 == null) k.DeleteValue(v.Item2, false); else k.SetValue(v.Item2, v.Item3);
            using (var p = Process.Start(new ProcessStartInfo("rm", "-rf \"" + Home + "\"") { UseShellExecute = false }))
                p.WaitForExit();
        }
    }

    /// <summary>
    /// Tests in the Registry collection run one at a time, since they all rewrite the same registry
    /// values.
    /// </summary>
    [Collection("Registry")]
    public class WorklistPaneTests
    {
        [Fact]
        public void StartOpensTheDefaultTemplateAndNewWorklistStartsOverFromItOnceTheUnsavedRowsMayGo()
        {
            using (var p = new WorklistPane())
            using (var timer = new Timer { Interval = 100 })
            {
                Assert.Equal(1, p.Editor.Samples.Rows.Count);
                var add = new AGTPICDYNMENUBUTTONSTATUSBARLib.SPaneDynMenu { m_dispName = "WKLP.AddSample" };
                p.Editor.SelectPaneDynMenu(ref add);
                // The editor asks before it drops the unsaved row: No the first time (the row stays), Yes the next.
                int asked = 0;
                timer.Tick += (s, e) =>
                {
                    // Only a visible MessageBoxForm is answered, and setting its DialogResult
                    // closes it.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                    if (box != null)
                        box.DialogResult = asked++ == 0 ? DialogResult.No : DialogResult.Yes;
                };
                timer.Start();
                // The first NewWorklist is answered No and keeps both rows; the second is answered
                // Yes and starts over from the template's single row.
                p.Command("NewWorklist");
                Assert.Equal(2, p.Editor.Samples.Rows.Count);
                p.Command("NewWorklist");
                Assert.Equal(1, p.Editor.Samples.Rows.Count);
                Assert.Equal(2, asked);
                // The pane asked the context before carrying out NewWorklist.
                Assert.Contains("WorklistPane.NewWorklist", p.Context.Asked);
            }
        }

        [Fact]
        public void AnOpenedWorklistIsKeptAsRecentAndOfferedAgainAtTheNextStart()
        {
            using (var p = new WorklistPane())
            {
                string worklist = p.MakeWorklist("first");
                p.Command("OpenWorklist", worklist);
                Assert.Equal("S0", p.Editor.Samples.Rows[0]["SampleName"]);
                // Closing and starting again shows that the recent list survives a restart: the
                // next Start reads back the opened worklist.
                Assert.True(p.Pane.PerformClosingOperations());
                p.Close();
                p.Start();
                Assert.Equal(new[] { worklist }, TestUtil.Get(p.Control, "m_MRUWorklists"));
                IMenuInfo[] menu;
                p.Pane.GetCurrentMenu(out menu);
                // Recent worklists appear in the menu as OpenWorklist followed by their index, and
                // entry 0 opens the first of them.
                Assert.Contains(menu, m => m.Name == "WorklistPane.OpenWorklist0");
                p.Command("WorklistPane.OpenWorklist0");
                Assert.Equal(worklist, TestUtil.Get(p.Control, "m_CurrentWklst"));
            }
        }

        [Fact]
        public void SaveWritesTheEditedWorklistAndMakesItTheCurrentOne()
        {
            using (var p = new WorklistPane())
            {
                string file = Path.Combine(p.Home, "saved.wkl");
                p.Command("OpenWorklist", p.MakeWorklist("edited"));
                ((DataGridView)TestUtil.Get(p.Editor, "grid")).Rows[0].Cells["SampleName"].Value = "Blank 1";
                // The grid edit reaches the saved file, and the saved path becomes the current
                // worklist.
                p.Command("SaveWorklist", file);
                Assert.Equal("Blank 1", (string)XDocument.Load(file).Root.Element("Sample").Element("SampleName"));
                Assert.Equal(file, TestUtil.Get(p.Control, "m_CurrentWklst"));

                // A save that fails tells the requester why.
                ((DataGridView)TestUtil.Get(p.Editor, "grid")).Rows[0].Cells["SampleName"].Value = "Blank 2";
                string reason;
                ((IVoyCommand)p.Control).Execute(new CommandInfo { CommandID = "WorklistPane.SaveWorklist", Parameters = new object[] { Path.Combine(p.Home, "missing", "saved.wkl") } }, false, out reason);
                // The folder named missing does not exist, so the save fails and the reason
                // returned to the requester is not empty.
                Assert.NotEmpty(reason);
            }
        }

        [Fact]
        public void AColumnEmptyInEverySampleIsKeptWhenTheWorklistIsSavedAndOpenedAgain()
        {
            using (var p = new WorklistPane())
            {
                // The new worklist's sample replaced by one added in the editor, given its data file but no position.
                var add = new AGTPICDYNMENUBUTTONSTATUSBARLib.SPaneDynMenu { m_dispName = "WKLP.AddSample" };
                p.Editor.SelectPaneDynMenu(ref add);
                // Removing row 0 drops the template's empty row and leaves only the added sample,
                // whose SamplePosition is never filled; that column must still come back after
                // saving and reopening.
                p.Editor.Samples.Rows.RemoveAt(0);
                p.Editor.Samples.Rows[0]["Data File"] = Path.Combine(p.Home, "a.d");
                string file = Path.Combine(p.Home, "positions.wkl");
                p.Command("SaveWorklist", file);
                p.Command("NewWorklist");
                p.Command("OpenWorklist", file);
                Assert.Equal(Path.Combine(p.Home, "a.d"), p.Editor.Samples.Rows[0]["Data File"]);
                Assert.True(p.Editor.Samples.Columns.Contains("SamplePosition"));
            }
        }

        [Fact]
        public void RunPauseAndStopGoToTheWorklistEngineAndBackToTheEditor()
        {
            using (var p = new WorklistPane())
            {
                p.Command("NoEventMessages", true);
                p.Command("OpenWorklist", p.MakeWorklist("run"));
                p.Execute("WorklistPane.RunWorklist");
                // While a run is going, Stop is enabled and Run is disabled; Console.Stop and
                // PauseWorklist both end the run, and the editor's status then starts with Run
                // ended.
                Assert.True(p.Engine.IsRunning());
                Assert.Equal("Running", p.Editor.RunStatus);
                Assert.True(p.Button("tsbStopWorklist").Enabled);
                Assert.False(p.Button("tsbRunWorklist").Enabled);
                p.Execute("Console.Stop");
                Assert.False(p.Engine.IsRunning());
                Assert.StartsWith("Run ended", p.Editor.RunStatus);
                Assert.True(p.Button("tsbRunWorklist").Enabled);
                p.Execute("WorklistPane.RunWorklist");
                Assert.Equal("Running", p.Editor.RunStatus);
                p.Execute("WorklistPane.PauseWorklist");
                Assert.False(p.Engine.IsRunning());
                Assert.StartsWith("Run ended", p.Editor.RunStatus);
                // The first state recorded is the run's Started, before the stop's own Started.
                Assert.Equal("WorklistPane.RunWorklist " + ExecutionState.Started, p.States.First());
                Assert.Contains("Console.Stop " + ExecutionState.Started, p.States);
                Assert.Contains("WorklistPane.RunWorklist " + ExecutionState.Completed, p.States);
            }
        }

        [Fact]
        public void ANewWorklistTypedInTheEditorRunsToItsEndIntoTheDataFilesTheRunMakes()
        {
            using (var p = new WorklistPane())
            {
                string[] dataFiles = p.TwoSamples();
                // The second sample names its method, which its data file takes.
                string method = Path.Combine(p.Home, "M2.m");
                // The method folder needs only an info.xml, which the run copies into the second
                // data file's AcqData under the method's folder name.
                TestUtil.Write(Path.Combine(method, "info.xml"), "<Properties />");
                p.Editor.Samples.Rows[1]["Method"] = method;
                p.RunToItsEnd();
                Assert.All(dataFiles, d => Assert.True(Directory.Exists(Path.Combine(d, "AcqData")), d));
                Assert.True(File.Exists(Path.Combine(dataFiles[1], "AcqData", "M2.m", "info.xml")));
            }
        }

        [Fact]
        public void TheSamplesPositionsReachTheirDataFilesSampleInformationAndWorklist()
        {
            using (var p = new WorklistPane())
            {
                string[] dataFiles = p.TwoSamples(), positions = { "P1-C5", "P2-D7" };
                for (int i = 0; i < 2; i++)
                    p.Editor.Samples.Rows[i]["SamplePosition"] = positions[i];
                p.RunToItsEnd();
                for (int i = 0; i < 2; i++)
                    foreach (string file in new[] { "sample_info.xml", "Worklist.xml" })
                        Assert.Contains(">" + positions[i] + "<", File.ReadAllText(Path.Combine(dataFiles[i], "AcqData", file)));
            }
        }

        [Fact]
        public void EachSamplesMethodIsLoadedBeforeItRunsAndReportedInItsDataFile()
        {
            using (var p = new WorklistPane())
            {
                string[] dataFiles = p.TwoSamples(), methods = { "PumpA.m", "PumpB.m" };
                for (int i = 0; i < 2; i++)
                {
                    Directory.CreateDirectory(Path.Combine(p.Home, methods[i]));
                    // Both methods reuse the default method's info.xml from a neighbouring
                    // project's output, so the MethodName in AcqMethod.xml can only come from each
                    // method's folder name.
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../120_AgilentMassSpectrometryLCMSAcqui/config/CustomerHome/methods/default.m/info.xml"),
                        Path.Combine(p.Home, methods[i], "info.xml"));
                    p.Editor.Samples.Rows[i]["Method"] = Path.Combine(p.Home, methods[i]);
                }
                p.RunToItsEnd();
                for (int i = 0; i < 2; i++)
                    Assert.Equal(methods[i], (string)XDocument.Load(Path.Combine(dataFiles[i], "AcqData", "AcqMethod.xml")).Descendants("MethodName").Single());
            }
        }

        [Fact]
        public void SaveAsOfASampleWithoutItsDataFileSaysWhichRowAndColumnAreNotFilledIn()
        {
            using (var p = new WorklistPane())
            using (var timer = new Timer { Interval = 100 })
            {
                p.TwoSamples();
                // The second row loses its data file; rows in the message count from 1, so row
                // index 1 is reported as Row 2.
                p.Editor.Samples.Rows[1]["Data File"] = "";
                string message = null;
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                    {
                        // Only the first text seen is kept, and every visible form is closed
                        // through BeginInvoke so it closes after the tick handler returns.
                        message = message ?? (f.GetType().Name == "MessageBoxForm" ? (string)TestUtil.Get(f, "msgbox_text") : f.Text);
                        f.BeginInvoke(new Action(f.Close));
                    }
                };
                timer.Start();
                p.Command("SaveAsWorklist");
                Assert.Contains("Row 2: the column Data File is not filled in.", message);
            }
        }

        [Fact]
        public void TheConsoleGetsTheWorklistMenuAndTheRunStateOfOtherPanes()
        {
            using (var p = new WorklistPane())
            {
                string menuName;
                p.Pane.GetDynamicMenuName(out menuName);
                Assert.Equal("Worklist", menuName);
                IMenuInfo[] menu;
                p.Pane.GetCurrentMenu(out menu);
                // The console's Worklist menu includes Add Multiple Samples, shown enabled.
                Assert.Contains(menu, m => m.Name == "WKLP.AddMultipleSamples" && m.DisplayName == "Add Multiple Samples..." && m.Enabled);
                object result;
                string error;
                // An unknown command returns false, with an error that names it.
                Assert.False(p.Pane.ExecuteCommand("Nonsense", null, out result, out error));
                Assert.Contains("Nonsense", error);
                ((IVoyCommand)p.Control).NotifyExecutionState(new CommandInfo { CommandID = "SampleRunPane.RunSample" }, new CommandState { ExecutionState = ExecutionState.Started });
                // Another pane's run starting is enough to disable Run and enable Stop here.
                Assert.False(p.Button("tsbRunWorklist").Enabled);
                Assert.True(p.Button("tsbStopWorklist").Enabled);
                p.Command("OpenWorklist", p.MakeWorklist("busy"));
                p.Command("NoEventMessages", true);
                p.Execute("WorklistPane.RunWorklist");
                string reason;
                // While this pane's worklist runs, another pane's RunSample is refused with a
                // reason, and switching context is refused as well.
                Assert.False(((IVoyCommand)p.Control).CanExecute(new CommandInfo { CommandID = "SampleRunPane.RunSample" }, out reason));
                Assert.NotEmpty(reason);
                bool ready;
                Assert.False(((ITallalorVoyContext)p.Control).ReadyToSwitch(p.Context, out ready, out reason));
            }
        }

        [Fact]
        public void TheWorklistReportIsMadeFromTheWorklistInTheEditor()
        {
            // The report manager reads <entry assembly>ReportConfig.xml: the console's, which names the Worklist report this part
            // ships in Reports/Worklist, is put where the manager looks in the test host (beside its own assembly, no entry assembly).
            Assembly entry = Assembly.GetEntryAssembly() ?? typeof(Agilent.MassSpectrometry.Reporting.RdlReportManager).Assembly;
            // The report configuration is named after the entry assembly; it must not exist
            // beforehand, because the finally block deletes it.
            string config = Path.Combine(Path.GetDirectoryName(entry.Location), Path.GetFileNameWithoutExtension(entry.Location) + "ReportConfig.xml");
            Assert.False(File.Exists(config));
            // The report manager keeps the options chosen in the user's isolated storage (Mono: <ApplicationData>/.isolated-storage).
            string store = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".isolated-storage");
            // Existing settings files are noted so that cleanup removes only the ones this test
            // makes, or the whole store when none existed before.
            string[] kept = Directory.Exists(store) ? Directory.GetFiles(store, "Worklist_*.setting", SearchOption.AllDirectories) : null;
            using (var p = new WorklistPane())
            using (var timer = new Timer { Interval = 100 })
            try
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AgtMassHunterAcquisitionReportConfig.xml"), config);
                string pdf = Path.Combine(p.Home, "worklist.pdf"), worklist = p.MakeWorklist("reported");
                p.Command("OpenWorklist", worklist);
                // A row added and not saved: the report still names the worklist's own file.
                var add = new AGTPICDYNMENUBUTTONSTATUSBARLib.SPaneDynMenu { m_dispName = "WKLP.AddSample" };
                p.Editor.SelectPaneDynMenu(ref add);
                p.Editor.Samples.Rows[1]["SampleName"] = "S1";
                string message = null;
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                        if (f.GetType().Name == "ReportOptionsUI")
                        {
                            ((RadioButton)TestUtil.Get(f, "rdoPdfFile")).Checked = true;
                            ((TextBox)TestUtil.Get(f, "txtPdfFile")).Text = pdf;
                            ((Button)TestUtil.Get(f, "btnOk")).PerformClick();
                        }
                        else if (f.GetType().Name == "MessageBoxForm")
                        {
                            // An error shown by the pane ends the test instead of waiting for a click.
                            message = string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)) + f.Text;
                            f.BeginInvoke(new Action(f.Close));
                        }
                };
                timer.Start();
                p.Command("GenerateReport");
                // Waits up to 300 times 100 ms, stopping on an error message, or once the report
                // manager field is null and the PDF exists.
                for (int i = 0; i < 300 && message == null && (TestUtil.Get(p.Control, "m_reportManager") != null || !File.Exists(pdf)); i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }
                Assert.Null(message);
                string text = File.ReadAllText(pdf);
                // These are PDF text operators: the report title is followed by the worklist's
                // file path, and the rows include both the saved S0 and the unsaved S1.
                Assert.Contains("(Worklist Report) Tj T* (" + worklist + ") Tj", text);
                Assert.Contains("(GroupId  Column  Value) Tj T* (1  SampleName  S0) Tj", text);
                Assert.Contains("SampleName  S1) Tj", text);
            }
            finally
            {
                // Cleanup runs even when an assert fails, so no configuration or settings file is
                // left for other tests.
                File.Delete(config);
                if (kept == null && Directory.Exists(store))
                    Directory.Delete(store, true);
                else if (kept != null)
                    foreach (string file in Directory.GetFiles(store, "Worklist_*.setting", SearchOption.AllDirectories).Except(kept))
                        File.Delete(file);
            }
        }

        [Fact]
        public void TheContextsEditingActionsReachTheWorklistEditor()
        {
            using (var p = new WorklistPane())
            {
                var grid = (DataGridView)TestUtil.Get(p.Editor, "grid");
                // The editing menu counts as usable only when none of its entries is disabled.
                Func<bool> addable = () => p.Editor.UpdatePaneDynMenu(true).Cast<AGTPICDYNMENUBUTTONSTATUSBARLib.SPaneDynMenu>().All(m => m.m_status != (int)AGTPICDYNMENUBUTTONSTATUSBARLib.EnumDynMenuStatus.dmenuDisabled);
                Assert.True(addable() && !grid.ReadOnly);
                // The emptied action list takes effect only once SetContext is called again, which
                // makes the grid read-only and disables the menu.
                p.Context.Allowed = new string[0];
                ((ITallalorVoyContext)p.Control).SetContext(p.Context);
                Assert.False(addable());
                Assert.True(grid.ReadOnly);
            }
        }
    }
}
