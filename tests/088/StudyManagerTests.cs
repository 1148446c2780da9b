/*
 * Opens the study manager's window by reflection against the study engine the launcher hands out,
 * with compliance switched off in the registry. Submit writes a study.xml with the study info
 * writer and queues its folder; Open shows the window; Names pumps messages and reads a grid's
 * study names; Click presses a ribbon button or a drop-down menu item. A timer answers every
 * message box and keeps its text in shown, so most tests assert that none appeared. Because the
 * engine outlives each test, Dispose stops and unlocks it and deletes this home's studies from
 * both queues.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW;
using TelriVio;
using Tests.P106;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace Tests.P088
{
    /// <summary>
    /// The study manager's window as its Main opens it (compliance off), on the study engine the launcher hands out:
    /// the window shows the engine's queues and drives the engine through its ribbon, context menus and settings.
    /// </summary>
    [Collection("Registry")]
    public class StudyManagerTests : IDisposable
    {
        /// <summary>
        /// Looked up by name in the compliance assembly; only its AGTPIC_AGILENT_ACQ key path is
        /// used.
        /// </summary>
        static readonly Type Globals = typeof(Agilent.MSAcquisition.Compliance.CTallalorSecurity).Assembly.GetType("Agilent.MSAcquisition.Compliance.Globals");
        readonly string home;
        readonly List<string> shown = new List<string>();
        /// <summary>
        /// A WinForms timer, so its ticks run on this thread even while a message box's modal loop
        /// is running.
        /// </summary>
        readonly Timer closer = new Timer { Interval = 200 };
        Form window;

        public StudyManagerTests()
        {
            // Everything the tests write goes under this home, and Dispose deletes the whole tree.
            home = ComplianceTests.MakeHome("");
            // A fresh engine: an earlier test may have left the process's engine stopped.
            new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass().ShutdownEngines(1);
            // A value of 0 turns compliance off before any window is opened.
            TestUtil.SetRegistry((string)Globals.GetField("AGTPIC_AGILENT_ACQ").GetValue(null), "ComplianceOn", 0);
            // Message boxes are answered Yes (OK) and their texts kept.
            closer.Tick += (s, e) =>
            {
                // The newest visible message box is taken, and its text is read from a private
                // field by name.
                Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
                // A box with an accept button gets Yes and one without gets OK, so both Yes/No and
                // plain OK boxes close.
                if (box != null) { shown.Add((string)TestUtil.Get(box, "msgbox_text")); box.DialogResult = box.AcceptButton == null ? DialogResult.OK : DialogResult.Yes; }
            };
            closer.Start();
        }

        public void Dispose()
        {
            // The timer is disposed first, so no box is answered during the cleanup.
            closer.Dispose();
            Close();
            ITallalorStudyEng engine = Engine();
            // Stopped and unlocked before deleting, because tests leave the queue running or the
            // engine locked.
            engine.StopStudyQueue(EnumQueueStopType.QUEUESTOP_CURRENT_STUDY);
            engine.Lock = false;
            // Pending queue first, then completed; only entries whose StudyPath starts with this
            // home are deleted, so other entries stay.
            foreach (bool completed in new[] { false, true })
            {
                Array ids = null, studies = null;
                if (completed) engine.GetCompletedStudies(ref ids, ref studies); else engine.GetStudyQueue(ref ids, ref studies);
                for (int i = 0; i < ids.Length; i++)
                    if (studies.GetValue(i).ToString().Contains("<StudyPath>" + home))
                        if (completed) engine.DeleteCompletedStudy(ids.GetValue(i).ToString()); else engine.DeleteStudy(ids.GetValue(i).ToString());
            }
            Directory.Delete(home, true);
        }

        void Close()
        {
            if (window == null)
                return;
            // Clearing the private close-dialog flag keeps Dispose from stopping on a question.
            window.GetType().GetField("m_bShowCloseDialog", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(window, false);
            window.Dispose();
        }

        static ITallalorStudyEng Engine()
        {
            object engine = null;
            // Each call asks the launcher again; the tests rely on getting the same running engine
            // until ShutdownEngines.
            new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass().GetEngine("StudyEng", ref engine);
            return (ITallalorStudyEng)engine;
        }

        /// <summary>A study folder as a study creator leaves it, queued in the engine.</summary>
        string Submit(string name, string worklist = null)
        {
            string folder = Path.Combine(home, "studies", name);
            if (worklist != null)
                TestUtil.Write(Path.Combine(folder, "system", "worklist.wkl"), worklist);
            IAgtStudyInfoRW study = new AgtStudyInfoRW();
            study.CreateStudy();
            study.SetStudyInfoField("StudyName", name);
            // StudyPath is the parent studies folder, and the study's own folder is its name under
            // it; Dispose matches entries by this path.
            study.SetStudyInfoField("StudyPath", Path.GetDirectoryName(folder));
            study.SetStudyInfoField("Submitter", "tester");
            study.SetStudyInfoField("EstimatedRunTime", "10");
            study.SetStudyInfoField("SampleCount", "1");
            if (worklist != null)
                study.AddStudyOperation("ACQUISITION", Path.Combine(folder, "system", "worklist.wkl"), 10, 20);
            string xml;
            study.GetStudyXML(out xml);
            TestUtil.Write(Path.Combine(folder, "system", "study.xml"), xml);
            // The engine is given the study folder that holds system/study.xml.
            Engine().AddStudy(folder);
            return folder;
        }

        Form Open()
        {
            // The window type is found by its simple name, so its namespace need not be known;
            // Single throws if two types share that name.
            Type type = Assembly.Load("AgtStudyManager").GetTypes().Single(t => t.Name == "StudyManager");
            window = (Form)Activator.CreateInstance(type);
            window.Show();
            // Lets the window handle its pending messages before the tests read its controls.
            Application.DoEvents();
            return window;
        }

        T Field<T>(string name) { return (T)TestUtil.Get(window, name); }

        string[] Names(string grid)
        {
            // Messages are pumped first, so engine change notifications reach the grid before its
            // rows are read.
            Application.DoEvents();
            return Field<UltraGrid>(grid).Rows.Select(r => r.Cells["Name"].Value.ToString()).ToArray();
        }

        /// <summary>Clicks a ribbon tool as the user does: a button, or an item of a drop-down button's menu.</summary>
        void Click(string tool, string item = null)
        {
            // Takes the first ButtonBase with the tool's name anywhere in the window; a drop-down
            // button keeps its menu in Tag.
            Control view = window.Controls.Find(tool, true).First(c => c is ButtonBase);
            if (item == null)
                TestUtil.Call(view, "OnClick", EventArgs.Empty);
            else
                ((ContextMenuStrip)view.Tag).Items[item].PerformClick();
            Application.DoEvents();
        }

        [Fact]
        public void TheWindowShowsTheEngineQueuesAndFollowsTheirChanges()
        {
            Submit("S1");
            Open();
            Assert.Equal(new[] { "S1" }, Names("pendingStudyUltraGrid"));
            Submit("S2");
            // S2, queued after the window opened, shows up without reopening it.
            Assert.Equal(new[] { "S1", "S2" }, Names("pendingStudyUltraGrid"));
            Assert.Equal("Idle", Field<Label>("lblQStatus").Text);
            Assert.Empty(shown);
        }

        [Fact]
        public void StartRunsTheFirstStudyAndStopEndsTheQueue()
        {
            Submit("S1");
            Submit("S2");
            Open();
            // Start/Resume runs the first pending study, which moves to the current-study box and
            // leaves only S2 pending.
            Click("Start", "Start/Resume");
            Assert.Equal(EnumQueueStatus.QUEUESTATUS_RUNNING, Engine().QueueStatus);
            Assert.Equal("S1", Field<TextBox>("txtStudyName").Text);
            Assert.Equal(new[] { "S2" }, Names("pendingStudyUltraGrid"));
            // Stop after the current study stops the queue and puts S1 among the completed
            // studies.
            Click("Stop", "StopafterCurrentStudy");
            Assert.Equal(EnumQueueStatus.QUEUESTATUS_STOPPED, Engine().QueueStatus);
            Assert.Equal(new[] { "S1" }, Names("completedStudyUltraGrid"));
            Assert.Empty(shown);
        }

        [Fact]
        public void ContextMenusMoveAndDeletePendingStudies()
        {
            Submit("S1");
            Submit("S2");
            Submit("S3");
            Open();
            UltraGrid grid = Field<UltraGrid>("pendingStudyUltraGrid");
            grid.Rows[2].Selected = true;
            // Moving the last row of S1, S2, S3 up gives S1, S3, S2.
            Field<ToolStripMenuItem>("mnuMoveUp").PerformClick();
            Assert.Equal(new[] { "S1", "S3", "S2" }, Names("pendingStudyUltraGrid"));
            // Two studies moved down together both go one place down.
            grid.Selected.Rows.Clear();
            grid.Rows[0].Selected = true;
            grid.Rows[1].Selected = true;
            // From S1, S3, S2, the first two rows move down as a block, leaving S2, S1, S3.
            Field<ToolStripMenuItem>("mnuMoveDown").PerformClick();
            Assert.Equal(new[] { "S2", "S1", "S3" }, Names("pendingStudyUltraGrid"));
            grid.Selected.Rows.Clear();
            grid.Rows[0].Selected = true;
            // Deleting asks for confirmation, and that single box is the only text in shown.
            Field<ToolStripMenuItem>("mnuDeletePendingStudy").PerformClick();
            Assert.Equal(new[] { "S1", "S3" }, Names("pendingStudyUltraGrid"));
            Assert.Single(shown);
        }

        /// <summary>Two completed studies selected at once: Resubmit puts both back in the pending queue, which makes Start
        /// available again, and Delete removes both, with no error (the engine's change events reach the window after each call).</summary>
        [Fact]
        public void ResubmitAndDeleteTakeEveryCompletedStudySelected()
        {
            foreach (string name in new[] { "S1", "S2", "S3", "S4" })
                Submit(name);
            // Each start/stop round moves one pending study to the completed queue, so four rounds
            // complete all four; the grid lists them newest first.
            for (int i = 0; i < 4; i++)
            {
                Engine().StartStudyQueue(EnumQueueStartType.QUEUESTART_CURRSTUDY_BEG);
                Engine().StopStudyQueue(EnumQueueStopType.QUEUESTOP_CURRENT_STUDY);
            }
            Open();
            UltraGrid grid = Field<UltraGrid>("completedStudyUltraGrid");
            Assert.Equal(new[] { "S4", "S3", "S2", "S1" }, Names("completedStudyUltraGrid"));
            grid.Rows[0].Selected = grid.Rows[1].Selected = true;
            // BeginInvoke clicks Resume after the dialog's modal loop is running; the same answer
            // is passed for two dialogs.
            Func<Form, bool> resume = f =>
            {
                if (f.GetType().Name != "ResubmitConfirmBox") return false;
                f.BeginInvoke((Action)((Button)TestUtil.Get(f, "btnResume")).PerformClick);
                return true;
            };
            ComplianceTests.Answer(resume, resume);
            Field<ToolStripMenuItem>("mnuReSubmit").PerformClick();
            Assert.Empty(shown);
            // Pending order is not checked, only that S4 and S3 are back, while S2 and S1 stay
            // completed.
            Assert.Equal(new[] { "S3", "S4" }, Names("pendingStudyUltraGrid").OrderBy(n => n));
            Assert.Equal(new[] { "S2", "S1" }, Names("completedStudyUltraGrid"));
            // With studies pending again, Start becomes available.
            Assert.True(Field<UltraToolbarsManager>("ultraToolbarsManager1").Tools["Start"].SharedProps.Enabled);
            grid.Selected.Rows.Clear();
            grid.Rows[0].Selected = grid.Rows[1].Selected = true;
            Field<ToolStripMenuItem>("mnuDeleteCompletedStudy").PerformClick();
            Assert.Empty(Names("completedStudyUltraGrid"));
            Assert.Empty(shown);
        }

        [Fact]
        public void SettingsAreWrittenToTheEngineConfiguration()
        {
            Open();
            // Ticking the box writes the setting to the engine at once: checked is stored as -1
            // and unchecked as 0.
            Field<CheckBox>("chkStopQOnError").Checked = true;
            string settings;
            Engine().GetStudyEngSettings(out settings);
            Assert.Contains("<StopQueueOnStudyError>-1</StopQueueOnStudyError>", settings);
            Field<CheckBox>("chkStopQOnError").Checked = false;
            Engine().GetStudyEngSettings(out settings);
            Assert.Contains("<StopQueueOnStudyError>0</StopQueueOnStudyError>", settings);
        }

        /// <summary>The engine as the README starts it keeps its state in a file: two settings ticked come back after a restart.</summary>
        [Fact]
        public void SettingsComeBackAfterARestart()
        {
            // Set before the restart, so the new engine keeps its state in a file under this home;
            // finally clears it and restarts again, so later tests get an engine without the file.
            Environment.SetEnvironmentVariable("STUDYENG_QUEUE_FILE", Path.Combine(home, "StudyEngQueue.xml"));
            try
            {
                new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass().ShutdownEngines(1);
                Open();
                Field<CheckBox>("chkStopQOnError").Checked = Field<CheckBox>("chkLockConsole").Checked = true;
                // The window is closed before the restart; the ticked settings must come back from
                // the engine's file.
                Close();
                new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass().ShutdownEngines(1);
                Open();
                Assert.True(Field<CheckBox>("chkStopQOnError").Checked && Field<CheckBox>("chkLockConsole").Checked);
            }
            finally
            {
                Environment.SetEnvironmentVariable("STUDYENG_QUEUE_FILE", null);
                new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass().ShutdownEngines(1);
            }
        }

        [Fact]
        public void TheLockButtonLocksTheEngine()
        {
            Submit("S1");
            Open();
            Click("Lock");
            // The lock may take effect only after Click returns, so the test polls up to 50 times
            // at 100 ms while pumping messages.
            for (int i = 0; i < 50 && !Engine().Lock; i++) { Thread.Sleep(100); Application.DoEvents(); }
            Assert.True(Engine().Lock);
            Assert.Empty(shown);
        }

        /// <summary>Edit Worklist opens the study's worklist, here as the worklist data manager saves it (081's studies), and OK saves a cell edited in the editor.</summary>
        [Fact]
        public void EditWorklistSavesACellEditedInTheStudyWorklist()
        {
            const string worklist = "<Worklist><Sample><Sample_x0020_Name>Blank</Sample_x0020_Name><Acq_x0020_Method>m.m</Acq_x0020_Method><Data_x0020_File>d.d</Data_x0020_File></Sample></Worklist>";
            string folder = Submit("S1", worklist);
            TestUtil.WriteBoth(home + "/Worklist Templates\\default.wkt", worklist);
            Open();
            Field<UltraGrid>("pendingStudyUltraGrid").Rows[0].Selected = true;
            ComplianceTests.Answer(f =>
            {
                // Waits for the editor's grid to have rows, returning false for any other form and
                // until then.
                DataGridView grid = f.GetType().Name == "frmEditWorklist" ? (DataGridView)TestUtil.Get(TestUtil.Get(f, "agtPicWklUI"), "grid") : null;
                if (grid == null || grid.Rows.Count == 0) return false;
                // The "Sample Name" column is stored as Sample_x0020_Name, the XML name encoding
                // of the space.
                grid.Rows[0].Cells["Sample Name"].Value = "Edited";
                ((Button)TestUtil.Get(f, "btnOK")).PerformClick();
                // The editor stays open where OK refused the worklist.
                f.Close();
                return true;
            });
            Field<ToolStripMenuItem>("editWklstFrmPendingStudy").PerformClick();
            Assert.Empty(shown);
            Assert.Contains("<Sample_x0020_Name>Edited</Sample_x0020_Name>", File.ReadAllText(Path.Combine(folder, "system", "worklist.wkl")));
        }

        [Fact]
        public void ViewLogShowsTheStudyLog()
        {
            string folder = Submit("S1");
            TestUtil.WriteBoth(folder + "/system\\StudyLog.txt", "Sample 1 acquired");
            Open();
            Field<UltraGrid>("pendingStudyUltraGrid").Rows[0].Selected = true;
            string log = null;
            ComplianceTests.Answer(f =>
            {
                if (f.GetType().Name != "StudyLogViewer") return false;
                log = ((TextBox)TestUtil.Get(f, "txtLog")).Text;
                // Cancel ends the modal viewer once its text is kept.
                f.DialogResult = DialogResult.Cancel;
                return true;
            });
            Field<ToolStripMenuItem>("viewLogToolStripMenuItem1").PerformClick();
            Assert.Equal("Sample 1 acquired", log);
            Assert.Empty(shown);
        }

        [Fact]
        public void SubmitStartsTheStudySubmitterWhichQueuesAStudy()
        {
            // The creator configuration sits under a folder named with the installed UI culture's
            // three-letter language name.
            string config = Path.Combine(home, "Configuration\\study_creators\\", "A", System.Globalization.CultureInfo.InstalledUICulture.ThreeLetterWindowsLanguageName, "StudyCreator.xml");
            string study = Path.Combine(home, "studies", "Made");
            // The entry points at this assembly's TestCreator, with the study folder as its input;
            // study.xml there is the proof it ran.
            TestUtil.WriteBoth(config, "<StudyCreatorConfiguration><StudyCreators><StudyCreator><Name>A</Name><DisplayName>A</DisplayName><AssemblyName>Tests</AssemblyName><ProgID>" +
                typeof(P105.TestCreator).FullName + "</ProgID><InputParameter>" + study + "</InputParameter><HelpText /></StudyCreator></StudyCreators></StudyCreatorConfiguration>");
            Open();
            string cwd = Environment.CurrentDirectory;
            // The program is started by its name, found in the working folder (the program folder, as the README starts it).
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // The working folder is restored whatever Click does.
            try { Click("Submit"); }
            finally { Environment.CurrentDirectory = cwd; }
            string made = Path.Combine(study, "system", "study.xml");
            // Polls up to 600 times at 100 ms, one minute, for the started program to write the
            // study file.
            for (int i = 0; i < 600 && !File.Exists(made); i++) Thread.Sleep(100);
            Assert.True(File.Exists(made));
            Assert.Empty(shown);
        }
    }
}
