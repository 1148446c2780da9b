/*
 * Runs the acquisition method pane in a real Windows Forms window and checks what it loads, shows,
 * applies and writes. The constructor points the registry at fresh install and customer folders
 * and fills them with a one-pump instrument, the data-analysis tab definitions and a default
 * method. Each test prepares method folders, then hands a static body and an input to a
 * host-program helper. Each body reads its input from the app domain's "in" slot, builds the pane
 * through Show, drives console commands and simulated user edits, answers dialogs through Answer,
 * and appends results to the "out" slot. The test compares that text and then inspects the files
 * on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.ProcessInterfaces;
using Agilent.RapidControl.UI.MethodInterfaces;
using Xunit;

namespace Tests.P120
{
    /// <summary>The console's init options for the method pane: online, Console mode.</summary>
    class InitOptions : ITallalorVoyInitOptions
    {
        /// <summary>
        /// Online mode and the "Console" application id. IsReadOnly stays false, so the pane's
        /// editors start out editable.
        /// </summary>
        public InstrumentMode InstrumentMode { get; set; } = InstrumentMode.Online;
        public string ApplicationId { get; set; } = "Console";
        public bool IsReadOnly { get; set; }
    }

    /// <summary>The console's context: every action allowed (no compliance, no security).</summary>
    class ContextInfo : ITallalorVoyContextInfo
    {
        public string Name { get { return "Default"; } }
        public string DisplayName { get { return Name; } }
        /// <summary>
        /// The list is empty, but IsAllowedAction accepts every id, so the empty list restricts
        /// nothing.
        /// </summary>
        public string[] AllowedAction { get { return new string[0]; } }
        public string[] SupportedPanes { get { return new[] { "MethodPane" }; } }
        /// <summary>
        /// Show sets this from its compliance argument. It stays null unless a test passes a
        /// Compliance user.
        /// </summary>
        public object ComplianceObject { get; set; }
        public object SecurityObject { get; set; }
        /// <summary>
        /// Every action may run, and no reason is ever given.
        /// </summary>
        public bool CanExecuteAction(string actionName, out string reason) { reason = null; return true; }
        /// <summary>
        /// No action carries extra information.
        /// </summary>
        public IContextActionInfo GetActionInfo(string actionID) { return null; }
        public bool IsAllowedAction(string actionId) { return true; }
        public bool IsAllowedPane(string paneId) { return true; }
    }

    /// <summary>A pump's injector program (pretreatment) editor: a control that keeps the program it is handed.</summary>
    public class FakePretreatUI : UserControl, Agilent.RapidControl.UI.PretreatInterfaces.IRCUIPretreatBase, Agilent.RapidControl.UI.PretreatInterfaces.IRCUIPretreatModifyState
    {
        /// <summary>
        /// Holds the program the pane last handed in, or the one a test typed through Edit. Tests
        /// read it directly.
        /// </summary>
        public string Settings;
        /// <summary>
        /// Each constructor call overwrites this, so it always names the most recently built
        /// editor. That is the one the pane created for the method it last set up.
        /// </summary>
        public static FakePretreatUI Last;
        /// <summary>
        /// Set by Edit and cleared by SetPretreatSettings, so only a simulated user edit leaves the
        /// editor dirty.
        /// </summary>
        bool dirty;
        public FakePretreatUI() { Last = this; }
        public event Agilent.RapidControl.Types.DirtyEventHandler DirtyEvent;
        public bool IsDirty() { return dirty; }
        public void SetReadOnlyMode(bool readOnly) { }
        /// <summary>
        /// Simulates a user edit: it stores the text, marks the editor dirty and raises DirtyEvent
        /// so the pane learns that the program changed.
        /// </summary>
        public void Edit(string settings) { Settings = settings; dirty = true; DirtyEvent?.Invoke(); }
        public void SetConfigSettings(string s) { }
        /// <summary>
        /// The pane hands in a program, which replaces Settings and counts as unchanged.
        /// </summary>
        public void SetPretreatSettings(string s) { Settings = s; dirty = false; }
        /// <summary>
        /// Returns whatever Settings last held, whether the pane handed it in or a test edited it.
        /// </summary>
        public void GetPretreatSettings(out string s) { s = Settings; }
        /// <summary>
        /// Validation always passes, so it never blocks a save.
        /// </summary>
        public bool ValidatePretreatSettings() { return true; }
        public void ShowHelp() { }
    }

    /// <summary>
    /// These tests write the same registry values. Putting them in one xUnit collection makes them
    /// run one after another rather than in parallel.
    /// </summary>
    [Collection("Registry")]
    public class MethodPaneTests
    {
        /// <summary>
        /// Looks up the Globals type in the PelriBex assembly by name. Its static fields supply the
        /// registry key paths.
        /// </summary>
        static readonly Type G = typeof(PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");
        /// <summary>
        /// Reads two static string fields. acqKey later receives Home and ComplianceOn, and baseKey
        /// receives CustomerHome.
        /// </summary>
        readonly string acqKey = (string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), baseKey = (string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null);
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own empty install and
        /// customer folders.
        /// </summary>
        readonly string install = TestUtil.TempDir(), customer = TestUtil.TempDir();

        public MethodPaneTests()
        {
            // The install folder, where the constructor writes the catalog and the data-analysis
            // definitions.
            TestUtil.SetRegistry(acqKey, "Home", install);
            // Compliance starts off. The compliance test switches it on after this constructor has
            // run.
            TestUtil.SetRegistry(acqKey, "ComplianceOn", 0);
            // The customer folder is registered under several keys so that every reader of
            // CustomerHome finds the same temporary folder.
            TestUtil.SetRegistry(baseKey, "CustomerHome", customer);
            TestUtil.SetRegistry(@"SOFTWARE\Agilent\MassHunter", "CustomerHome", customer);
            TestUtil.SetRegistry(@"Software\Agilent\MassHunter\", "CustomerHome", customer); // the spelling the system helper reads
            // An instrument with one pump, its driver the shipped catalog's (the stand-in beside the program).
            TestUtil.WriteBoth(Path.Combine(install, @"Configuration\System\AllRCDeviceModuleTypes.xml"), File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "../../062_AgilentMassSpectrometryLCMSAcqui/config/Configuration/System/AllRCDeviceModuleTypes.xml")));
            // A single module, Pump_1, with an empty ConfigXML. Pump_1 is also the name of the
            // method file, Pump_1.xml, that the tests read and write.
            TestUtil.WriteBoth(Path.Combine(customer, @"instr\default\InstrConfig.xml"), "<InstrConfig><instrDevice><VoyModuleList>" +
                "<VoyModule><DevID>Pump_1</DevID><DevName>Pump</DevName><ConfigXML /></VoyModule></VoyModuleList></instrDevice>" +
                "<instrumentInfo><DevConfigs /><InstrName>Instrument 1</InstrName><InstrID>LCMS</InstrID></instrumentInfo><instrType>LC</instrType></InstrConfig>");
            // The data-analysis tabs: qualitative (043) and quantitative (115) analysis.
            foreach (Type tab in new[] { typeof(Agilent.MassSpectrometry.LCMSAcquisition.RalveZo.MethodDAQualUI), typeof(Agilent.MassSpectrometry.LCMSAcquisition.JalvoTec.MethodDAQuantUI) })
                TestUtil.Write(Path.Combine(install, "Configuration", "DA_Operations", tab.Name, System.Globalization.CultureInfo.CurrentCulture.ToString(), tab.Name + ".xml"), "<DAOperation><Name>" + tab.Name +
                    "</Name><MethodUI Enabled=\"Yes\"><DisplayName>" + tab.Name + "</DisplayName><AssemblyName>" + new Uri(tab.Assembly.CodeBase).LocalPath + "</AssemblyName><ClassName>" + tab.FullName + "</ClassName></MethodUI></DAOperation>");
            // The default method a new method starts from (part 120 ships it; found above the test's bin).
            for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
                foreach (var part in d.GetDirectories("120_*"))
                    TestUtil.WriteBoth(Path.Combine(customer, @"methods\default.m", "info.xml"), File.ReadAllText(Path.Combine(part.FullName, "config/CustomerHome/methods/default.m/info.xml")));
        }

        /// <summary>The logged-in user of a compliant system.</summary>
        class Compliance : Agilent.MSAcquisition.Compliance.ITallalorCompliance
        {
            /// <summary>
            /// Leaves both arrays as passed in.
            /// </summary>
            public void HasPrivileges(ref string[] privileges, ref bool[] assigned) { }
            /// <summary>
            /// Grants every privilege asked for.
            /// </summary>
            public void HasPrivilege(string privilege, ref bool assigned) { assigned = true; }
            /// <summary>
            /// Re-authentication always succeeds, so a compliant save never stops to ask the user.
            /// </summary>
            public bool ReAuthenticate(string privilege, ref string reason) { return true; }
            /// <summary>
            /// This name is the one the compliance test expects to find in the method's audit
            /// trail, as "Current analyst".
            /// </summary>
            public string GetUserName() { return "analyst"; }
        }

        /// <summary>The method pane as the console's pane manager makes it (by assembly and class name), shown in the form and started.</summary>
        static ITallalorVoyConsolePane Show(Form form, object compliance = null)
        {
            // Builds the pane from TelmeNix.dll in the test's bin folder by its type name and
            // unwraps the handle to the object itself.
            var pane = (Control)Activator.CreateInstanceFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TelmeNix.dll"),
                "Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.AcqMethodPane").Unwrap();
            // The pane is placed in the form and the form is shown before Init and SetContext, so
            // the pane starts as a visible control in a window that already exists.
            form.Controls.Add(pane);
            form.Show();
            ((ITallalorVoyConsolePane)pane).Init(new InitOptions());
            ((ITallalorVoyContext)pane).SetContext(new ContextInfo { ComplianceObject = compliance });
            // Lets the messages queued during Init and SetContext run before the test starts
            // acting on the pane.
            Application.DoEvents();
            // The same object also serves as ITallalorVoyContext and IVoyCommand, which tests
            // reach by casting.
            return (ITallalorVoyConsolePane)pane;
        }

        /// <summary>A pump method (the driver's settings) setting the flow.</summary>
        static string PumpMethod(string flow)
        {
            // For example, PumpMethod("3") gives a Settings element with one Double key, Flow,
            // whose text is 3. Flow(string) reads that back as "3".
            return "<Settings><Key ID=\"Flow\" Type=\"Double\">" + flow + "</Key></Settings>";
        }

        /// <summary>The flow row of the pump's method editor (the driver's) on the pane's tab.</summary>
        static DataGridViewRow FlowRow(object pane)
        {
            // Declared null first so that the lambda on the next line can call itself.
            Func<Control, IEnumerable<Control>> all = null;
            // Yields the control itself, then every descendant, depth first.
            all = c => new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(all));
            // The pump's editor is matched by its full type name. First throws if the pane holds
            // no such editor.
            Control editor = all((Control)pane).First(c => c.GetType().FullName == "Agilent.LCDrivers.RapidControl.Pump.MethodUI");
            // The grid must be named "grid". Single throws unless exactly one row has "Flow" in
            // column 0. Column 1 holds the value.
            return ((DataGridView)editor.Controls["grid"]).Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "Flow");
        }

        /// <summary>The user types a flow into the pump's method editor.</summary>
        static void EditFlow(object pane, string flow)
        {
            // Sets the cell value directly, without opening an edit session.
            // AFlowTypedAndEndedByEnterIsSaved covers the keyboard path.
            FlowRow(pane).Cells[1].Value = flow;
        }

        /// <summary>The flow the pump's method editor shows.</summary>
        static string Flow(object pane)
        {
            // The cast assumes that the editor stores the value as a string.
            return (string)FlowRow(pane).Cells[1].Value;
        }

        /// <summary>The flow of a pump method.</summary>
        static string Flow(string method)
        {
            // Single throws if the XML has no Flow key or more than one.
            return System.Xml.Linq.XElement.Parse(method).Elements("Key").Single(k => (string)k.Attribute("ID") == "Flow").Value;
        }

        /// <summary>The customer's method iso.m: the default method's information and, unless null, the pump's flow.</summary>
        string IsoMethod(string flow)
        {
            // The method is always named iso.m under the customer's methods folder. Its info.xml
            // is copied from the default method that the constructor wrote.
            string method = Path.Combine(customer, "methods", "iso.m");
            TestUtil.Write(Path.Combine(method, "info.xml"), File.ReadAllText(Path.Combine(customer, "methods", "default.m", "info.xml")));
            // With a null flow no Pump_1.xml is written, which leaves the pump without a method
            // file.
            if (flow != null)
                TestUtil.Write(Path.Combine(method, "Pump_1.xml"), PumpMethod(flow));
            return method;
        }

        /// <summary>Answers the boxes and dialogs the job opens over the form, in turn, with the given acts.</summary>
        static Timer Answer(Form main, params Action<Form>[] acts)
        {
            // Counts the acts already used, so each new dialog gets the next act in order.
            int next = 0;
            // A Windows Forms timer ticks on the UI thread through the message loop, so it still
            // fires while a modal dialog runs its own loop inside a command.
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                // Picks a visible form other than the main one that has not been tagged yet. If
                // one dialog opens over another, whichever comes first in OpenForms is answered.
                Form d = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != main && f.Visible && !"answered".Equals(f.Tag));
                // Without a dialog, or once every act is used, the tick does nothing. Extra
                // dialogs are then left open.
                if (d == null || next >= acts.Length) return;
                // The tag keeps a dialog that is still closing from being answered twice on a
                // later tick.
                d.Tag = "answered";
                // Setting DialogResult on a modal form closes it with that result, so an act can
                // be as small as one assignment.
                acts[next++](d);
            };
            // The caller disposes the timer with using, which stops it once the command that
            // opened the dialogs has returned.
            timer.Start();
            return timer;
        }

        /// <summary>The command's answer (and its error) as the job leaves it.</summary>
        static void Run(ITallalorVoyConsolePane pane, string command, params object[] parameters)
        {
            object result;
            string error;
            // Appends the command's boolean result, then its error text, then ";". A successful
            // command with an empty or null error adds "True;", so two such commands give
            // "True;True;".
            AppDomain.CurrentDomain.SetData("out", AppDomain.CurrentDomain.GetData("out") + pane.ExecuteCommand(command, parameters, out result, out error).ToString() + error + ";");
        }

        [Fact]
        public void ANewMethodEditedAndSavedUnderANameHoldsItsInfoDeviceAndDataAnalysisMethods()
        {
            string method = Path.Combine(customer, "methods", "iso.m");
            // The two commands in NewEditSave produce "True;True;". The input is the folder that
            // the save writes to.
            Assert.Equal("True;True;", P037.RunTimeEstimatorTests.InHostProgram(NewEditSave, method));
            // The flow typed into the grid must reach the pump's method file.
            Assert.Equal("2", Flow(File.ReadAllText(Path.Combine(method, "Pump_1.xml"))));
            // Besides the pump's file, the save must write the method's info and one info.xml for
            // each of the two data-analysis tabs.
            Assert.All(new[] { "info.xml", "DaMethod/Qual/info.xml", "DaMethod/Quant/info.xml" }, f => Assert.True(File.Exists(Path.Combine(method, f)), f));
        }

        static void NewEditSave()
        {
            using (var form = new Form())
            {
                var pane = Show(form);
                // A single null argument to a params object[] parameter binds as the array itself,
                // so the command gets no parameter array.
                Run(pane, "NewAcquisitionMethod", null);
                EditFlow(pane, "2");
                // The target folder comes from the test through the "in" slot.
                Run(pane, "SaveAcquisitionMethod", AppDomain.CurrentDomain.GetData("in"));
            }
        }

        [Fact]
        public void AFlowTypedAndEndedByEnterIsSaved()
        {
            string method = Path.Combine(customer, "methods", "iso.m");
            P037.RunTimeEstimatorTests.InHostProgram(TypeEnterSave, method);
            Assert.Equal("2", Flow(File.ReadAllText(Path.Combine(method, "Pump_1.xml"))));
        }

        static void TypeEnterSave()
        {
            using (var form = new Form())
            {
                var pane = Show(form);
                Run(pane, "NewAcquisitionMethod", null);
                // The same Flow row as EditFlow, but this time the value goes through the grid's
                // own editing control.
                DataGridViewCell flow = FlowRow(pane).Cells[1];
                DataGridView grid = flow.DataGridView;
                // The user types a flow into its cell and presses Enter (the pane applies the method on Enter), then saves.
                grid.CurrentCell = flow;
                // Opens the editing control with its text selected, as a user's typing would.
                grid.BeginEdit(true);
                grid.EditingControl.Text = "2";
                // A key message for the Return key, addressed to the editing control's window
                // handle.
                var enter = Message.Create(grid.EditingControl.Handle, 0x100, (IntPtr)Keys.Return, IntPtr.Zero);
                // Runs the message through the control's preprocessing, the path that keyboard
                // input takes, so the grid ends the edit as it would on a real Enter.
                grid.EditingControl.PreProcessMessage(ref enter);
                Run(pane, "SaveAcquisitionMethod", AppDomain.CurrentDomain.GetData("in"));
            }
        }

        [Fact]
        public void TheConsolesLoadCommandHandsAMethodsDeviceFileToItsEditor()
        {
            // The method holds a pump flow of 3, so "True;3" means that the load succeeded and the
            // editor shows the file's value.
            string method = IsoMethod("3");
            Assert.Equal("True;3", P037.RunTimeEstimatorTests.InHostProgram(Load, method));
        }

        static void Load()
        {
            using (var form = new Form())
            {
                var pane = Show(form);
                Run(pane, "MethodPane.LoadMethod", AppDomain.CurrentDomain.GetData("in"));
                // Records the flow the editor shows after the load.
                AppDomain.CurrentDomain.SetData("out", AppDomain.CurrentDomain.GetData("out") + Flow(pane));
            }
        }

        [Fact]
        public void TheReportOfAnEditedMethodIsWrittenWhereTheUserChose()
        {
            // The report configuration copy is placed beside the test program, and the PDF goes to
            // a fresh temporary folder.
            string bin = AppDomain.CurrentDomain.BaseDirectory, config = Path.Combine(bin, "VelveZaReportConfig.xml"), pdf = Path.Combine(TestUtil.TempDir(), "method.pdf");
            // The console's report configuration, under the name of the program that the pane runs in here.
            File.Copy(Path.Combine(bin, "AgtMassHunterAcquisitionReportConfig.xml"), config, true);
            // The copied configuration is removed even when the assertion fails, so it cannot
            // affect other tests.
            try { Assert.Equal("True;", P037.RunTimeEstimatorTests.InHostProgram(Report, pdf)); }
            finally { File.Delete(config); }
            // Both checks read the PDF as text, so they need the title and the pump's flow row as
            // literal strings in the file.
            Assert.Contains("(Acquisition Method Report)", File.ReadAllText(pdf));
            Assert.Contains("Pump      Flow  2  mL/min", File.ReadAllText(pdf));
        }

        static void Report()
        {
            // The PDF path that the options dialog is given.
            string pdf = (string)AppDomain.CurrentDomain.GetData("in");
            using (var form = new Form())
            {
                var pane = Show(form);
                // No method is loaded, so the report covers the new pane's method with its flow
                // edited to 2.
                EditFlow(pane, "2");
                // The report options dialog, once shown: PDF output to the test's file, then OK.
                using (Answer(form, d =>
                {
                    ((RadioButton)TestUtil.Get(d, "rdoPdfFile")).Checked = true;
                    ((TextBox)TestUtil.Get(d, "txtPdfFile")).Text = pdf;
                    ((Button)TestUtil.Get(d, "btnOk")).PerformClick();
                }))
                    Run(pane, "GenerateReport");
                // The file may appear only after GenerateReport returns. This polls up to 300
                // times at 100 ms, about 30 seconds, and gives up silently, leaving the test to
                // fail on reading the file.
                for (int i = 0; i < 300 && !File.Exists(pdf); i++)
                    System.Threading.Thread.Sleep(100);
                // Gives the report writer half a second after the file first appears, before the
                // form and the pane are disposed.
                System.Threading.Thread.Sleep(500);
            }
        }

        [Fact]
        public void ApplySendsTheEditedSettingsToTheInstrument()
        {
            // There is no input. "True;7" is the apply command's result followed by the flow the
            // engine holds.
            Assert.Equal("True;7", P037.RunTimeEstimatorTests.InHostProgram(Apply, null));
        }

        static void Apply()
        {
            using (var form = new Form())
            {
                var pane = Show(form);
                EditFlow(pane, "7");
                // Unlike a save, the apply command writes no file, so the check reads the settings
                // back from the engine.
                Run(pane, "ApplyAsAcquisitionMethod");
                object engine = null;
                // Gets the acquisition engine object by the name "AcqEng" through the launcher.
                new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass().GetEngine("AcqEng", ref engine);
                Array settings;
                ((AgtVoyAcgEngLib.IAgtVoyAcqEng)engine).UploadMethodSettings(new[] { "Pump_1" }, new[] { Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.CommonEnum.MethodType.eMethod }, out settings);
                AppDomain.CurrentDomain.SetData("out", AppDomain.CurrentDomain.GetData("out") + Flow(settings.GetValue(0).ToString()));
            }
        }

        [Fact]
        public void WithComplianceOnSavingOverAMethodKeepsTheOldOneAsAVersionInItsAuditTrail()
        {
            // Switched on here, after the constructor has set it to 0, so only this test runs with
            // compliance.
            TestUtil.SetRegistry(acqKey, "ComplianceOn", 1);
            string method = IsoMethod("3");
            Assert.Equal("True;True;", P037.RunTimeEstimatorTests.InHostProgram(CompliantSave, method));
            // The flow of 3 that was on disk before the save is kept under Versions/1.
            Assert.Equal("3", Flow(File.ReadAllText(Path.Combine(method, "Versions", "1", "Pump_1.xml"))));
            Assert.Equal("2", Flow(File.ReadAllText(Path.Combine(method, "Pump_1.xml"))));
            var trail = System.Xml.Linq.XElement.Load(Path.Combine(method, "Versions", "AuditTrail.xml")).Elements("AuditTrail");
            // Each audit trail entry is read as its version and its user name joined by a space.
            // The current version carries the Compliance user's name, and version 1 has an empty
            // name.
            Assert.Equal(new[] { "Current analyst", "1 " }, trail.Select(e => e.Element("Version").Value + " " + e.Element("UserName").Value));
        }

        static void CompliantSave()
        {
            using (var form = new Form())
            {
                // The Compliance user goes into the context, where the pane finds it as
                // ComplianceObject.
                var pane = Show(form, new Compliance());
                Run(pane, "MethodPane.LoadMethod", AppDomain.CurrentDomain.GetData("in"));
                EditFlow(pane, "2");
                Run(pane, "SaveAcquisitionMethod", AppDomain.CurrentDomain.GetData("in"));
            }
        }

        [Fact]
        public void TheRecentMethodsListReopensAnEarlierMethod()
        {
            // Two methods that differ only in flow, 1.5 and 2.5, so the shown flow tells which one
            // was reopened.
            foreach (var m in new[] { "a.m", "b.m" })
            {
                TestUtil.Write(Path.Combine(customer, "methods", m, "info.xml"), File.ReadAllText(Path.Combine(customer, "methods", "default.m", "info.xml")));
                TestUtil.Write(Path.Combine(customer, "methods", m, "Pump_1.xml"), PumpMethod(m == "a.m" ? "1.5" : "2.5"));
            }
            // Two loads and the recent-list command each add "True;". A flow of 1.5 means that a.m
            // came back.
            Assert.Equal("True;True;True;1.5", P037.RunTimeEstimatorTests.InHostProgram(Recent, Path.Combine(customer, "methods")));
        }

        static void Recent()
        {
            using (var form = new Form())
            {
                var pane = Show(form);
                Run(pane, "MethodPane.LoadMethod", Path.Combine((string)AppDomain.CurrentDomain.GetData("in"), "a.m"));
                Run(pane, "MethodPane.LoadMethod", Path.Combine((string)AppDomain.CurrentDomain.GetData("in"), "b.m"));
                // Called after loading a.m and then b.m. The test expects this command to reopen
                // a.m, the method loaded before the current one.
                Run(pane, "LoadAcquisitionMethod1");
                AppDomain.CurrentDomain.SetData("out", AppDomain.CurrentDomain.GetData("out") + Flow(pane));
            }
        }
        [Fact]
        public void TheOpenRecentMethodsBoxShowsTheFullPathUnderTheMouseAndLoadsThePickedMethod()
        {
            string methods = Path.Combine(customer, "methods");
            foreach (var m in new[] { "a.m", "b.m" })
            {
                TestUtil.Write(Path.Combine(methods, m, "info.xml"), File.ReadAllText(Path.Combine(methods, "default.m", "info.xml")));
                TestUtil.Write(Path.Combine(methods, m, "Pump_1.xml"), PumpMethod(m == "a.m" ? "1.5" : "2.5"));
            }
            // The expected tooltip is the full path of a.m. It is followed by a.m's flow, which
            // shows that the picked entry was loaded too.
            Assert.Equal("True;True;" + Path.Combine(methods, "a.m") + ";1.5", P037.RunTimeEstimatorTests.InHostProgram(PickRecent, methods));
        }

        static void PickRecent()
        {
            using (var form = new Form())
            {
                var pane = Show(form);
                // The pane fills a console-sized window, so that its toolbar holds the box (not its overflow menu).
                form.Size = new System.Drawing.Size(1280, 800);
                ((Control)pane).Dock = DockStyle.Fill;
                string methods = (string)AppDomain.CurrentDomain.GetData("in");
                Run(pane, "MethodPane.LoadMethod", Path.Combine(methods, "a.m"));
                Run(pane, "MethodPane.LoadMethod", Path.Combine(methods, "b.m"));
                // The method pane's recent box, as the user opens it on the toolbar: the mouse over its second entry, then a click.
                string tip = P049.DAReprocessingTests.OpenPointAndPick((ToolStripComboBox)TestUtil.Get(pane, "mruMethodsTSComboBox"), 1);
                // The tooltip and the loaded flow are joined by ";".
                AppDomain.CurrentDomain.SetData("out", AppDomain.CurrentDomain.GetData("out") + tip + ";" + Flow(pane));
            }
        }

        [Fact]
        public void TheAuditTrailCommandStartsTheViewerOnTheLoadedMethod()
        {
            // Only the load adds to "out", because the audit trail command goes through
            // IVoyCommand.Execute, which Run does not record.
            Assert.Equal("True;", P037.RunTimeEstimatorTests.InHostProgram(AuditTrail, IsoMethod("3")));
            string viewer = null;
            // The viewer is a separate process, so this polls the process list up to 100 times at
            // 100 ms for a command line that names both the viewer and iso.m.
            for (int i = 0; i < 100 && viewer == null; i++, System.Threading.Thread.Sleep(100))
                viewer = Directory.GetDirectories("/proc").Where(d => File.Exists(d + "/cmdline")).FirstOrDefault(d =>
                {
                    // A process can exit between the directory listing and the read. Its cmdline
                    // then fails to read, and that process is skipped.
                    try { string line = File.ReadAllText(d + "/cmdline"); return line.Contains("AgtAuditTrailViewer.exe") && line.Contains("iso.m"); }
                    catch (IOException) { return false; }
                });
            Assert.NotNull(viewer);
            // The /proc directory name is the process id. The viewer is killed so that it does not
            // outlive the test.
            System.Diagnostics.Process.GetProcessById(int.Parse(Path.GetFileName(viewer))).Kill();
        }

        static void AuditTrail()
        {
            using (var form = new Form())
            {
                var pane = Show(form);
                Run(pane, "MethodPane.LoadMethod", AppDomain.CurrentDomain.GetData("in"));
                string reason;
                ((IVoyCommand)pane).Execute(new CommandInfo { CommandID = "MethodPane.LaunchAuditTrail" }, false, out reason); // the console's Tools > Audit Trail
            }
        }

        [Fact]
        public void AnEditWhoseSaveFailsStaysWhenTheUserOpensAnotherMethod()
        {
            // The flow stays at the unsaved 2, not iso.m's 3. The load's own result adds "True;".
            Assert.Equal("True;2", P037.RunTimeEstimatorTests.InHostProgram(EditOpenSaveFails, IsoMethod("3")));
        }

        static void EditOpenSaveFails()
        {
            using (var form = new Form())
            {
                var pane = Show(form);
                // The edit goes into the new pane's method, which has never been saved, so keeping
                // it would mean naming a new method.
                EditFlow(pane, "2");
                // Save the edits first? Yes; the new method's save dialog is then closed, so nothing is saved: the edit stays.
                using (Answer(form, box => box.DialogResult = DialogResult.Yes, box => box.DialogResult = DialogResult.Cancel))
                    Run(pane, "MethodPane.LoadMethod", AppDomain.CurrentDomain.GetData("in"));
                // Reads the flow after the load command has returned.
                AppDomain.CurrentDomain.SetData("out", AppDomain.CurrentDomain.GetData("out") + Flow(pane));
            }
        }

        [Fact]
        public void ResetPutsBackTheLoadedSettingsAfterAnUnsavedEdit()
        {
            string method = IsoMethod("3");
            // The load adds "True;". The flow returns from the edited 9 to the file's 3.
            Assert.Equal("True;3", P037.RunTimeEstimatorTests.InHostProgram(Reset, method));
        }

        static void Reset()
        {
            using (var form = new Form())
            {
                var pane = Show(form);
                Run(pane, "MethodPane.LoadMethod", AppDomain.CurrentDomain.GetData("in"));
                // An unsaved edit, which Reset is expected to undo.
                EditFlow(pane, "9");
                string reason;
                // The confirmation box, once shown: Yes.
                using (Answer(form, box => box.DialogResult = DialogResult.Yes))
                    ((IVoyCommand)pane).Execute(new CommandInfo { CommandID = "MethodPane.ResetMethod" }, false, out reason); // the console's Reset menu command
                // Reads the flow after the reset.
                AppDomain.CurrentDomain.SetData("out", AppDomain.CurrentDomain.GetData("out") + Flow(pane));
            }
        }

        [Fact]
        public void ResetAfterApplyPutsBackTheAppliedSettings()
        {
            // Two results, the load and the apply, then a flow of 7. The reset goes back to the
            // applied 7, not to the 3 on disk.
            Assert.Equal("True;True;7", P037.RunTimeEstimatorTests.InHostProgram(ApplyEditReset, IsoMethod("3")));
        }

        static void ApplyEditReset()
        {
            using (var form = new Form())
            {
                var pane = Show(form);
                Run(pane, "MethodPane.LoadMethod", AppDomain.CurrentDomain.GetData("in"));
                EditFlow(pane, "7");
                // Makes 7 the applied settings, which differ from the loaded file.
                Run(pane, "ApplyAsAcquisitionMethod");
                // A further edit after the apply, which the reset must discard.
                EditFlow(pane, "9");
                string reason;
                // The single Yes confirms the reset.
                using (Answer(form, box => box.DialogResult = DialogResult.Yes))
                    ((IVoyCommand)pane).Execute(new CommandInfo { CommandID = "MethodPane.ResetMethod" }, false, out reason);
                AppDomain.CurrentDomain.SetData("out", AppDomain.CurrentDomain.GetData("out") + Flow(pane));
            }
        }

        [Fact]
        public void SaveAsWritesTheEditedMethodToTheFolderNamedInItsDialog()
        {
            string methods = Path.Combine(customer, "methods"), method = Path.Combine(methods, "iso.m");
            TestUtil.Write(Path.Combine(method, "info.xml"), File.ReadAllText(Path.Combine(methods, "default.m", "info.xml")));
            TestUtil.Write(Path.Combine(method, "Pump_1.xml"), PumpMethod("3"));
            // The load and the save-as each add "True;". The method folder is passed to the body
            // as its input.
            Assert.Equal("True;True;", P037.RunTimeEstimatorTests.InHostProgram(SaveAs, method));
            // The edit goes to the new folder named in the dialog.
            Assert.Equal("4", Flow(File.ReadAllText(Path.Combine(methods, "copy.m", "Pump_1.xml"))));
            // The original method keeps its flow of 3.
            Assert.Equal("3", Flow(File.ReadAllText(Path.Combine(method, "Pump_1.xml"))));
        }

        static void SaveAs()
        {
            using (var form = new Form())
            {
                var pane = Show(form);
                Run(pane, "MethodPane.LoadMethod", AppDomain.CurrentDomain.GetData("in"));
                EditFlow(pane, "4");
                // The save dialog (part 122): the name "copy", then Save.
                using (Answer(form, d =>
                {
                    // The name box and the button sit inside this user control in the dialog, not
                    // on the dialog itself.
                    var uc = (Control)TestUtil.Get(d, "m_FileDlg");
                    ((ComboBox)TestUtil.Get(uc, "cmbFileName")).Text = "copy";
                    // Setting Text from code does not raise TextUpdate, so the handler is called
                    // directly, as the user's typing would call it.
                    TestUtil.Call(uc, "cmbFileName_TextUpdate", null, EventArgs.Empty);
                    ((Button)TestUtil.Get(uc, "btnOpen")).PerformClick();
                }))
                    Run(pane, "SaveAsAcquisitionMethod");
            }
        }

        [Fact]
        public void LoadingAMethodThatLacksADevicesFileGivesTheDeviceItsDriverDefaultsOnceTheUserAgrees()
        {
            // The method has its info but no Pump_1.xml, so the pump has no method file to load.
            string method = IsoMethod(null);
            // The 1 is the flow the pump's editor shows once the user accepts default settings for
            // the devices that lack a file.
            Assert.Equal("True;1", P037.RunTimeEstimatorTests.InHostProgram(LoadLacking, method));
        }

        static void LoadLacking()
        {
            using (var form = new Form())
            {
                var pane = Show(form);
                // The box naming the devices that take default settings: Yes.
                using (Answer(form, box => box.DialogResult = DialogResult.Yes))
                    Run(pane, "MethodPane.LoadMethod", AppDomain.CurrentDomain.GetData("in"));
                AppDomain.CurrentDomain.SetData("out", AppDomain.CurrentDomain.GetData("out") + Flow(pane));
            }
        }

        [Fact]
        public void LoadingAQQQMethodAsksNothingAboutTheQQQWhoseSettingsItHoldsIn192_1()
        {
            // The instrument's MS a QQQ, as 033 configures it (062's config/QQQ), of the shipped SCIC device types.
            TestUtil.WriteBoth(Path.Combine(install, @"Configuration\System\AllSCICDeviceTypes.xml"), File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "../../062_AgilentMassSpectrometryLCMSAcqui/config/Configuration/System/AllSCICDeviceTypes.xml")));
            // Two modules: the pump, marked as a rapid-control device, and the QQQ, which is not
            // one.
            TestUtil.WriteBoth(Path.Combine(customer, @"instr\default\InstrConfig.xml"), "<InstrConfig><instrDevice><VoyModuleList>" +
                "<VoyModule><DevID>Pump_1</DevID><DevName>Pump</DevName><ConfigXML /><isRCDevice>true</isRCDevice></VoyModule>" +
                "<VoyModule><DevID>MSQQQ_1</DevID><DevName>MSQQQ</DevName><DisplayName>QQQ MS</DisplayName><OrdinalNumber>1</OrdinalNumber><isRCDevice>false</isRCDevice></VoyModule>" +
                "</VoyModuleList></instrDevice><instrumentInfo><DevConfigs /><InstrName>Instrument 1</InstrName><InstrID>LCMS</InstrID></instrumentInfo><instrType>LC</instrType></InstrConfig>");
            // Records QQQ as the configured mass spectrometer.
            TestUtil.WriteBoth(Path.Combine(customer, @"instr\default\InstrumentInfo.xml"), "<Application_Keys><Key><Name>ConfiguredMSDevice</Name><Value>QQQ</Value></Key></Application_Keys>");
            string method = IsoMethod("3");
            // A minimal QQQ method with a single scan segment, stored in the method under 192_1.
            TestUtil.Write(Path.Combine(method, "192_1.xml"), "<Method><scanSegment><index>1</index></scanSegment></Method>");
            // No "asked;" in the result means the Answer act never ran, so the load opened no
            // dialog. The flow of 3 shows that the pump's file still loaded.
            Assert.Equal("True;3", P037.RunTimeEstimatorTests.InHostProgram(LoadAsked, method));
        }

        static void LoadAsked()
        {
            using (var form = new Form())
            {
                ITallalorVoyConsolePane pane;
                // The console keeps a pane whose Init fails (here making the QQQ's set-point editor, which needs COM by ProgID).
                try { pane = Show(form); }
                catch (NotImplementedException)
                {
                    // Show had already added the pane to the form before Init threw, so the pane
                    // is the form's first control.
                    pane = (ITallalorVoyConsolePane)form.Controls[0];
                    ((ITallalorVoyContext)pane).SetContext(new ContextInfo());
                }
                // The Answer act writes "asked;" here only if a dialog appears during the load.
                string asked = "";
                using (Answer(form, box => { asked = "asked;"; box.DialogResult = DialogResult.Yes; }))
                    Run(pane, "MethodPane.LoadMethod", AppDomain.CurrentDomain.GetData("in"));
                // An empty string here means no dialog was shown.
                AppDomain.CurrentDomain.SetData("out", AppDomain.CurrentDomain.GetData("out") + asked + Flow(pane));
            }
        }

        [Fact]
        public void LoadingAMethodOutOfStepWithTheInstrumentLetsTheUserResolveEachDevice()
        {
            // A flow of 99 lies outside the limits that the expected message states.
            string method = IsoMethod("99");
            // The expected text is the pump's inconsistency message and a space, then the engine's
            // flow and the editor's flow after taking defaults, which are both 1.
            Assert.Equal("True;The flow must lie between 0 and 5 mL/min. 1 1", P037.RunTimeEstimatorTests.InHostProgram(Resolve, method));
        }

        static void Resolve()
        {
            using (var form = new Form())
            {
                var pane = Show(form);
                // Filled by the Answer act with the inconsistency text it sees on the pump's tab.
                string shown = null;
                // The resolution dialog: the pump's tab shows what differs; its "set defaults", then Accept.
                using (Answer(form, d =>
                {
                    // Searches the whole dialog for the text box, including nested controls.
                    Control tab = d.Controls.Find("txtInconsistencies", true)[0];
                    shown = tab.Text + " ";
                    while (tab.GetType().Name != "MethodResolutionControl") tab = tab.Parent;
                    ((Button)TestUtil.Get(tab, "btnSetDefaults")).PerformClick();
                    ((Button)TestUtil.Get(d, "btnAcceptChanges")).PerformClick();
                }))
                    Run(pane, "MethodPane.LoadMethod", AppDomain.CurrentDomain.GetData("in"));
                object engine = null;
                // As in Apply, the engine is fetched by the name "AcqEng" to read back what the
                // pane applied.
                new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass().GetEngine("AcqEng", ref engine);
                Array settings;
                ((AgtVoyAcgEngLib.IAgtVoyAcqEng)engine).UploadMethodSettings(new[] { "Pump_1" }, new[] { Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.CommonEnum.MethodType.eMethod }, out settings);
                // Compares what the engine holds with what the editor shows, separated by a space.
                AppDomain.CurrentDomain.SetData("out", AppDomain.CurrentDomain.GetData("out") + shown + Flow(settings.GetValue(0).ToString()) + " " + Flow(pane));
            }
        }

        [Fact]
        public void InLockedModeARunMakesTheEditorsReadOnlyUntilItEnds()
        {
            // During the run the grid is read-only and New is disabled ("True False"). After
            // completion both return ("False True").
            Assert.Equal("True False;False True", P037.RunTimeEstimatorTests.InHostProgram(LockedRun, null));
        }

        static void LockedRun()
        {
            using (var form = new Form())
            {
                var pane = (IVoyCommand)Show(form);
                string reason;
                // Puts the pane in locked mode, the setting under which a running sample locks the
                // editors.
                pane.Execute(new CommandInfo { CommandID = "Console.LockedMode", Parameters = new object[] { true } }, false, out reason);
                // Notifications come for this sample-run command, whose start and end drive the
                // lock.
                var run = new CommandInfo { CommandID = "SampleRunPane.RunSample" };
                var newButton = (ToolStripButton)TestUtil.Get(pane, "newMethodTSButton");
                // Started first, then Completed, so the two records follow the run's order.
                foreach (var state in new[] { ExecutionState.Started, ExecutionState.Completed })
                {
                    pane.NotifyExecutionState(run, new CommandState { ExecutionState = state });
                    // ";" is added only before the Completed record. It separates the two states
                    // without a leading or trailing separator.
                    AppDomain.CurrentDomain.SetData("out", AppDomain.CurrentDomain.GetData("out") + (state == ExecutionState.Completed ? ";" : "") + FlowRow(pane).DataGridView.ReadOnly + " " + newButton.Enabled);
                }
            }
        }

        /// <summary>The instrument of the pump and a chip cube as discovery configures it (its configuration from 035's driver).</summary>
        void ChipCubeInstrument()
        {
            string chip;
            // The chip cube driver's configuration interface supplies the configuration XML for
            // the instrument file.
            new Agilent.LCDrivers.RapidControl.ChipCube.ConfigIF().GetConfigSettings(out chip);
            // The chip configuration is XML stored as the text of ConfigXML.
            // SecurityElement.Escape replaces its angle brackets, ampersands and quotes so that it
            // stays text.
            TestUtil.WriteBoth(Path.Combine(customer, @"instr\default\InstrConfig.xml"), "<InstrConfig><instrDevice><VoyModuleList>" +
                "<VoyModule><DevID>Pump_1</DevID><DevName>Pump</DevName><ConfigXML /></VoyModule><VoyModule><DevID>ChipCube_1</DevID><DevName>ChipCube</DevName><ConfigXML>" +
                System.Security.SecurityElement.Escape(chip) + "</ConfigXML><isRCDevice>true</isRCDevice></VoyModule></VoyModuleList></instrDevice>" +
                "<instrumentInfo><DevConfigs /><InstrName>Instrument 1</InstrName><InstrID>LCMS</InstrID></instrumentInfo><instrType>LC</instrType></InstrConfig>");
        }

        [Fact]
        public void AChipCubesMethodValueEditedOnItsTabIsSavedAndBackOnReopening()
        {
            ChipCubeInstrument();
            string method = Path.Combine(customer, "methods", "chip.m");
            // Four results: the new method, the save, the reopening load, and then the check box's
            // Checked value read after reopening.
            Assert.Equal("True;True;True;True", P037.RunTimeEstimatorTests.InHostProgram(ChipEditSaveReopen, method));
            // The driver stores the box's value in ChipCube_1.xml as the element
            // UseGradientDelayReduction.
            Assert.Contains("<UseGradientDelayReduction>true<", File.ReadAllText(Path.Combine(method, "ChipCube_1.xml")));
        }

        /// <summary>The gradient delay reduction box of the chip cube's method editor, its tab opened by the user.</summary>
        static Infragistics.Win.UltraWinEditors.UltraCheckEditor GradientDelayReduction(object pane)
        {
            // Opening the chip cube's tab first is part of the lookup, so the returned box is on
            // the visible tab.
            return (Infragistics.Win.UltraWinEditors.UltraCheckEditor)OnChipTab(pane, "ultraCheckEditorUseGradientDelayReduction");
        }

        static void ChipEditSaveReopen()
        {
            using (var form = new Form())
            {
                var pane = Show(form);
                // The value is set on a new method, so only the edit can make it true.
                Run(pane, "NewAcquisitionMethod", null);
                GradientDelayReduction(pane).Checked = true;
                Run(pane, "SaveAcquisitionMethod", AppDomain.CurrentDomain.GetData("in"));
            }
            // A second form and pane, so the value read back comes from the saved files and not
            // from the first pane's memory.
            using (var form = new Form())
            {
                var pane = Show(form);
                Run(pane, "MethodPane.LoadMethod", AppDomain.CurrentDomain.GetData("in"));
                AppDomain.CurrentDomain.SetData("out", AppDomain.CurrentDomain.GetData("out") + GradientDelayReduction(pane).Checked.ToString());
            }
        }

        /// <summary>The control of that name (within that named one) in the chip cube's method editor, its tab opened by the user.</summary>
        static Control OnChipTab(object pane, string name, string within = null)
        {
            // The same recursive walk as in FlowRow.
            Func<Control, IEnumerable<Control>> all = null;
            all = c => new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(all));
            // A within name first finds the named container, which may itself sit on a tab, and
            // then searches inside it. This separates the two "value" and "mode" boxes of the stop
            // and post time controls. Single throws on zero or several matches.
            Control box = all(within == null ? (Control)pane : OnChipTab(pane, within)).Single(c => c.Name == name), page = box;
            // The control must sit on a tab page. The walk climbs until it reaches one.
            while (!(page is TabPage))
                page = page.Parent;
            ((TabControl)page.Parent).SelectedTab = (TabPage)page;
            // Lets the handlers for the tab change run before the control is read or set.
            Application.DoEvents();
            return box;
        }

        [Fact]
        public void TheChipCubeTabViewedBeforeShowsTheStopAndPostTimeOfEachNewOrOpenedMethodAndSavesItsEdit()
        {
            ChipCubeInstrument();
            string method = Path.Combine(customer, "methods", "chip.m");
            // "Stop time (min);" is the caption before any method. The first pane then adds the
            // new and save results. In the second pane a new method shows "Set 10 Off", and the
            // saved method shows "Set 1 Set 2" after its load.
            Assert.Equal("Stop time (min);True;True;True;Set 10 Off;True;Set 1 Set 2;True;True;Set 10 Off;", P037.RunTimeEstimatorTests.InHostProgram(ChipTimesFollowTheMethod, method));
            // Stop time 1 comes from the first pane. Post time 3 is the edit made after reopening,
            // which overwrote the saved 2.
            Assert.Contains("<StopTimeValue>1</StopTimeValue>", File.ReadAllText(Path.Combine(method, "ChipCube_1.xml")));
            Assert.Contains("<PostTimeValue>3</PostTimeValue>", File.ReadAllText(Path.Combine(method, "ChipCube_1.xml")));
        }

        static void ChipTimesFollowTheMethod()
        {
            using (var form = new Form())
            {
                var pane = Show(form);
                // This SetData replaces "out" rather than appending, so the caption is the first
                // thing the test sees.
                AppDomain.CurrentDomain.SetData("out", OnChipTab(pane, "caption", "stopTimeUserCtrl").Text + ";");
                Run(pane, "NewAcquisitionMethod", null);
                // The stop time value box accepts 1 directly.
                OnChipTab(pane, "value", "stopTimeUserCtrl").Text = "1";
                ((ComboBox)OnChipTab(pane, "mode", "postTimeUserCtrl")).SelectedIndex = 1;
                // The post time becomes 2 with the mode that index 1 selects, which the later read
                // shows as "Set".
                OnChipTab(pane, "value", "postTimeUserCtrl").Text = "2";
                Run(pane, "SaveAcquisitionMethod", AppDomain.CurrentDomain.GetData("in"));
            }
            using (var form = new Form())
            {
                var pane = Show(form);
                // Each time: the stop and post time the tab shows (the minutes while the box can be edited).
                Func<string, string> shown = c => OnChipTab(pane, "mode", c).Text + (OnChipTab(pane, "value", c).Enabled ? " " + OnChipTab(pane, "value", c).Text : "");
                Action times = () => AppDomain.CurrentDomain.SetData("out", AppDomain.CurrentDomain.GetData("out") + shown("stopTimeUserCtrl") + " " + shown("postTimeUserCtrl") + ";");
                // A new method before any load must show the driver's defaults on the tab that was
                // viewed before.
                Run(pane, "NewAcquisitionMethod", null);
                times();
                Run(pane, "MethodPane.LoadMethod", AppDomain.CurrentDomain.GetData("in"));
                times();
                // The post time of the opened method goes from 2 to 3 before it is saved again.
                OnChipTab(pane, "value", "postTimeUserCtrl").Text = "3";
                Run(pane, "SaveAcquisitionMethod", AppDomain.CurrentDomain.GetData("in"));
                // A new method after a save must go back to the defaults, not keep the saved
                // times.
                Run(pane, "NewAcquisitionMethod", null);
                times();
            }
        }

        [Fact]
        public void AChipCubesFlushVolumePastItsLimitGetsItsDriversMessageAndIsNotSaved()
        {
            ChipCubeInstrument();
            string method = Path.Combine(customer, "methods", "chip.m");
            // Both commands report success. The driver's message then shows the rejected volume
            // and its limits.
            Assert.Equal("True;True;Sample flush volume: 999999 is outside the limits 0 to 100000 ", P037.RunTimeEstimatorTests.InHostProgram(ChipFlushVolume, method));
            // The chip cube's file is never written, so the out-of-limit value does not reach
            // disk.
            Assert.False(File.Exists(Path.Combine(method, "ChipCube_1.xml")));
        }

        static void ChipFlushVolume()
        {
            using (var form = new Form())
            {
                var pane = Show(form);
                Run(pane, "NewAcquisitionMethod", null);
                ((Infragistics.Win.UltraWinEditors.UltraNumericEditor)OnChipTab(pane, "tallalorNumericEditorSampleFlushVolume")).Value = 999999.0;
                // The driver's box: its text kept, then OK; the pane's box (the method is not consistent): OK.
                string shown = null;
                // The first dialog is the driver's: its text is read from the field msgbox_text
                // and it is answered OK. The second dialog is the pane's, also answered OK.
                using (Answer(form, box => { shown = (string)TestUtil.Get(box, "msgbox_text"); box.DialogResult = DialogResult.OK; }, box => box.DialogResult = DialogResult.OK))
                    Run(pane, "SaveAcquisitionMethod", AppDomain.CurrentDomain.GetData("in"));
                // The message text is appended after the two command results.
                AppDomain.CurrentDomain.SetData("out", AppDomain.CurrentDomain.GetData("out") + shown);
            }
        }

        /// <summary>The pump's module type names an injector program (pretreatment) editor too.</summary>
        void InjectorProgramEditor()
        {
            // The catalog that the constructor copied into the install folder.
            string catalog = Path.Combine(install, "Configuration", "System", "AllRCDeviceModuleTypes.xml");
            // Every closing MethodUIObj in the catalog gets the test assembly's path and
            // FakePretreatUI's type name after it. This gives every module type that names a
            // method editor an injector program editor too.
            TestUtil.WriteBoth(Path.Combine(install, @"Configuration\System\AllRCDeviceModuleTypes.xml"), File.ReadAllText(catalog).Replace("</MethodUIObj>", "</MethodUIObj><PretreatmentUIAsm>" +
                new Uri(typeof(FakePretreatUI).Assembly.CodeBase).LocalPath + "</PretreatmentUIAsm><PretreatmentUIObj>" + typeof(FakePretreatUI).FullName + "</PretreatmentUIObj>"));
        }

        [Fact]
        public void AMethodsInjectorProgramIsLoadedIntoItsEditorAndSavedAsEdited()
        {
            InjectorProgramEditor();
            string method = IsoMethod("3");
            // The injector program stored with the method, which the editor must receive on load.
            TestUtil.Write(Path.Combine(method, "Pump_1_Pretreatment.xml"), "<Pretreatment><Step>draw</Step></Pretreatment>");
            // Metadata that sets UseInjectorProgram to 1 for the pump.
            TestUtil.Write(Path.Combine(method, "Pump_1_MethodMetaData.xml"), "<MethodMetaData><PretreatmentSetting><Name>UseInjectorProgram</Name><Value>1</Value></PretreatmentSetting></MethodMetaData>");
            // The load's "True;", then the program as the editor received it, then the save's
            // "True;".
            Assert.Equal("True;<Pretreatment><Step>draw</Step></Pretreatment>True;", P037.RunTimeEstimatorTests.InHostProgram(Pretreat, method));
            // The program saved is the one the editor holds after Edit, which replaced the loaded
            // draw step.
            Assert.Contains("<Step>mix</Step>", File.ReadAllText(Path.Combine(method, "Pump_1_Pretreatment.xml")));
        }

        static void Pretreat()
        {
            using (var form = new Form())
            {
                var pane = Show(form);
                Run(pane, "MethodPane.LoadMethod", AppDomain.CurrentDomain.GetData("in"));
                // Settings of the most recently built editor, as the load left them.
                AppDomain.CurrentDomain.SetData("out", AppDomain.CurrentDomain.GetData("out") + FakePretreatUI.Last.Settings);
                // Simulates the user's edit, which marks the editor dirty and tells the pane.
                FakePretreatUI.Last.Edit("<Pretreatment><Step>mix</Step></Pretreatment>");
                Run(pane, "SaveAcquisitionMethod", AppDomain.CurrentDomain.GetData("in"));
            }
        }

        [Fact]
        public void AMethodWithoutAnInjectorProgramShowsNoneAfterOneWithIt()
        {
            InjectorProgramEditor();
            // plain.m copies iso.m's info and has a flow of 4, but no pretreatment file.
            string method = IsoMethod("3"), plain = Path.Combine(customer, "methods", "plain.m");
            TestUtil.Write(Path.Combine(method, "Pump_1_Pretreatment.xml"), "<Pretreatment><Step>draw</Step></Pretreatment>");
            TestUtil.Write(Path.Combine(plain, "info.xml"), File.ReadAllText(Path.Combine(method, "info.xml")));
            TestUtil.Write(Path.Combine(plain, "Pump_1.xml"), PumpMethod("4"));
            // The two method paths are joined with "|", and LoadLacking's sibling LoadTwo splits
            // them apart. "[]" means that after plain.m is loaded the editor's program is empty or
            // null.
            Assert.Equal("True;<Pretreatment><Step>draw</Step></Pretreatment>True;[]", P037.RunTimeEstimatorTests.InHostProgram(LoadTwo, method + "|" + plain));
        }

        static void LoadTwo()
        {
            using (var form = new Form())
            {
                var pane = Show(form);
                // The first part is the method with the injector program, the second the plain
                // one.
                string[] methods = ((string)AppDomain.CurrentDomain.GetData("in")).Split('|');
                Run(pane, "MethodPane.LoadMethod", methods[0]);
                AppDomain.CurrentDomain.SetData("out", AppDomain.CurrentDomain.GetData("out") + FakePretreatUI.Last.Settings);
                Run(pane, "MethodPane.LoadMethod", methods[1]);
                // The brackets keep an empty program visible in the result.
                AppDomain.CurrentDomain.SetData("out", AppDomain.CurrentDomain.GetData("out") + "[" + FakePretreatUI.Last.Settings + "]");
            }
        }

        [Fact]
        public void ClearingUseInjectorProgramIsSavedWhenAnotherSettingComesFirst()
        {
            InjectorProgramEditor();
            string method = IsoMethod("3");
            TestUtil.Write(Path.Combine(method, "Pump_1_Pretreatment.xml"), "<Pretreatment><Step>draw</Step></Pretreatment>");
            // Another setting comes before UseInjectorProgram, so the flag is not the first
            // PretreatmentSetting element.
            TestUtil.Write(Path.Combine(method, "Pump_1_MethodMetaData.xml"), "<MethodMetaData><PretreatmentSetting><Name>Other</Name><Value>1</Value></PretreatmentSetting>" +
                "<PretreatmentSetting><Name>UseInjectorProgram</Name><Value>1</Value></PretreatmentSetting></MethodMetaData>");
            // The load and the save each add "True;".
            Assert.Equal("True;True;", P037.RunTimeEstimatorTests.InHostProgram(ClearInjectorProgram, method));
            // Single requires exactly one UseInjectorProgram entry after the save, and its value
            // must now be 0.
            Assert.Equal("0", System.Xml.Linq.XElement.Load(Path.Combine(method, "Pump_1_MethodMetaData.xml")).Elements("PretreatmentSetting")
                .Single(e => e.Element("Name").Value == "UseInjectorProgram").Element("Value").Value);
        }

        static void ClearInjectorProgram()
        {
            using (var form = new Form())
            {
                var pane = Show(form);
                Run(pane, "MethodPane.LoadMethod", AppDomain.CurrentDomain.GetData("in"));
                ((CheckBox)((Control)pane).Controls.Find("chkUseInjProgram", true)[0]).Checked = false;
                Run(pane, "SaveAcquisitionMethod", AppDomain.CurrentDomain.GetData("in"));
            }
        }
    }
}
