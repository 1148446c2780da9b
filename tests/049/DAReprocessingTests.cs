/*
 * Tests the reprocessing utility's main window on Mono. Utility sets the registry values for the
 * install and customer homes, remembering the old ones, and registers the worklist editor's GUID
 * under its ProgID. It links the folders the utility names with backslashes and writes the default
 * template and any recent-worklist settings. It then creates and shows the form by reflection,
 * failing if a message box appears. Tests call private handlers by name through Click and
 * TestUtil, answer message boxes with a UI timer in Answer, and check the editor's rows, the
 * grid's state, the toolbar and the files saved. Dispose restores the registry and removes the
 * homes and the worklist folders.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Tests.P049
{
    /// <summary>
    /// The reprocessing utility's window as its Main creates it, on install and customer homes made in temp folders
    /// (registry values put back at the end), with the worklist editor stand-in registered under its ProgID.
    /// </summary>
    [Collection("Registry")]
    public class DAReprocessingTests
    {
        /// <summary>
        /// Each test creates one Utility in a using statement. Everything the form reads at start
        /// is written before it is created.
        /// </summary>
        sealed class Utility : IDisposable
        {
            /// <summary>
            /// The key names are read from a Globals type found by reflection in the utility's
            /// assembly.
            /// </summary>
            static readonly Type G = typeof(Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");
            const string ProgIdKey = @"SOFTWARE\Classes\agtpicworklistui.WorklistUIControl\CLSID";
            /// <summary>
            /// Each entry holds the key, the value name and the value SetRegistry returned as the
            /// previous one. A null previous value makes Dispose delete the value instead of
            /// restoring it.
            /// </summary>
            readonly List<Tuple<string, string, object>> saved = new List<Tuple<string, string, object>>();
            public readonly string Home = TestUtil.TempDir(), Install = TestUtil.TempDir();
            public readonly Form Form;
            /// <summary>
            /// The folders of these worklists are removed in Dispose.
            /// </summary>
            readonly string[] worklists;

            /// <summary>Starts the utility with these recent worklists (their folders are removed at the end).</summary>
            public Utility(params string[] mruWorklists)
            {
                worklists = mruWorklists;
                string acq = (string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null);
                Set(acq, "Home", Install);
                // The customer home is read under two spellings of one key (Mono keeps each spelling's values apart in a process).
                Set((string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null), "CustomerHome", Home);
                // The key is cut before its second-to-last backslash. For example, "a\b\c\d"
                // becomes "a\b": the inner LastIndexOf finds the last backslash, and the outer one
                // searches back from just before it.
                Set(acq.Substring(0, acq.LastIndexOf('\\', acq.LastIndexOf('\\') - 1)), "CustomerHome", Home);
                // The empty name sets the key's default value. The "B" format writes the GUID in
                // braces.
                Set(ProgIdKey, "", typeof(AgtPicWorklistUIOcx.WorklistUIControl).GUID.ToString("B"));
                // The utility names these folders with backslashes, which Mono takes literally in some calls only.
                Link("Worklist Templates\\DAReprocessing");
                Link("appstore\\_default\\DAReprocessor\\");
                // Worklist("") gives one sample with an empty name and data file, so a new or
                // default worklist shows one blank row.
                File.WriteAllText(Path.Combine(Home, "Worklist Templates/DAReprocessing/DAReprocessing_default.wkt"), Worklist(""));
                // The settings file is only written when recent worklists are given, so the recent
                // box starts empty otherwise.
                if (mruWorklists.Length > 0)
                    File.WriteAllText(Settings, "<ApplicationSettings><Version>1.0</Version><Setting Key=\"MRUWorklists\">"
                        + string.Concat(mruWorklists.Select(w => "<Value>" + w + "</Value>")) + "</Setting></ApplicationSettings>");
                // The true argument makes Type.GetType throw, rather than return null, when the
                // type cannot be loaded.
                Form = (Form)Activator.CreateInstance(Type.GetType("Agilent.MSAcquisition.DAReprocessing.frmReprocessingUtility, DAReprocessing", true));
                // Any message box shown while the form opens means start-up failed. Dispose is
                // called here because the using statement never gets the object when the
                // constructor throws.
                string box = Answer(Form.Show);
                if (box != null)
                {
                    Dispose();
                    throw new InvalidOperationException(box);
                }
            }

            public string Settings { get { return Path.Combine(Home, "appstore/_default/DAReprocessor/WorklistPaneSettings.xml"); } }

            /// <summary>
            /// The previous value is saved before anything else changes, so Dispose can put every
            /// value back in reverse of nothing more than this list.
            /// </summary>
            void Set(string key, string name, object value) { saved.Add(Tuple.Create(key, name, TestUtil.SetRegistry(key, name, value))); }

            void Link(string backslashed)
            {
                // The target is the real folder, with forward slashes and no trailing slash. For
                // example, "appstore\_default\DAReprocessor\" becomes
                // Home/appstore/_default/DAReprocessor.
                string target = Path.Combine(Home, backslashed.Replace('\\', '/').TrimEnd('/'));
                Directory.CreateDirectory(target);
                // A trailing backslash is doubled so that it does not quote the closing quote.
                string link = Path.Combine(Home, backslashed) + (backslashed.EndsWith("\\") ? "\\" : "");
                // ln is run directly, and the wait makes sure the link exists before the form
                // starts.
                using (var p = Process.Start(new ProcessStartInfo("ln", "-s \"" + target + "\" \"" + link + "\"") { UseShellExecute = false }))
                    p.WaitForExit();
            }

            /// <summary>A worklist file of one sample per data file given.</summary>
            public static string Worklist(params string[] dataFiles)
            {
                // Samples are named S0, S1 and so on by index, and a sample whose data file is
                // empty gets an empty name. "Data_x0020_File" is the XML-encoded form of "Data
                // File", the column name the editor shows.
                return "<Worklist>" + string.Concat(dataFiles.Select((d, i) => "<Sample><SampleName>" + (d == "" ? "" : "S" + i) + "</SampleName><Data_x0020_File>" + d + "</Data_x0020_File><DAMethod /></Sample>")) + "</Worklist>";
            }

            /// <summary>A worklist file in a temp folder of its own, with its sample's data folder.</summary>
            public static string MakeWorklist()
            {
                // Each worklist gets its own temp folder holding Reprocess.wkl and an empty
                // Sample1.d data folder, so its single sample is S0.
                string dir = TestUtil.TempDir(), data = Path.Combine(dir, "Sample1.d");
                Directory.CreateDirectory(data);
                File.WriteAllText(Path.Combine(dir, "Reprocess.wkl"), Worklist(data));
                return Path.Combine(dir, "Reprocess.wkl");
            }

            public AgtPicWorklistUIOcx.WorklistUIControl Editor { get { return (AgtPicWorklistUIOcx.WorklistUIControl)TestUtil.Get(Form, "_agtPicWklUI"); } }

            public DataGridView Grid { get { return (DataGridView)TestUtil.Get(Editor, "grid"); } }

            public ToolStripComboBox Recent { get { return (ToolStripComboBox)TestUtil.Get(Form, "tsMRUWorklistsCombo"); } }

            public ToolStripItem Button(string name) { return (ToolStripItem)TestUtil.Get(Form, name); }

            /// <summary>
            /// The handler is called with the form as sender and empty event arguments.
            /// </summary>
            public void Click(string handler) { TestUtil.Call(Form, handler, Form, EventArgs.Empty); }

            /// <summary>Runs the action and answers OK (or the reply given) to each message box it shows; returns the last box's text (null for none).</summary>
            public string Answer(Action action, DialogResult reply = DialogResult.OK)
            {
                // The Windows Forms timer ticks on the UI thread, including inside a message box's
                // modal loop. Each box found overwrites text, so the last box's text is returned.
                string text = null;
                using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    timer.Tick += (s, e) =>
                    {
                        // Only visible boxes are answered, so a box already being closed is not
                        // picked again.
                        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
                        if (box == null)
                            return;
                        text = (string)TestUtil.Get(box, "msgbox_text");
                        box.DialogResult = reply;
                    };
                    timer.Start();
                    action();
                }
                return text;
            }

            public void Dispose()
            {
                // The form is disposed first, before its registry values and folders are removed.
                Form.Dispose();
                foreach (var v in saved)
                    using (RegistryKey k = Registry.LocalMachine.CreateSubKey(v.Item1))
                        if (v.Item3 == null) k.DeleteValue(v.Item2, false); else k.SetValue(v.Item2, v.Item3);
                // One rm command removes both homes and the folder of each recent worklist,
                // including the links inside them.
                using (var p = Process.Start(new ProcessStartInfo("rm", "-rf \"" + string.Join("\" \"", new[] { Home, Install }.Concat(worklists.Select(Path.GetDirectoryName))) + "\"") { UseShellExecute = false }))
                    p.WaitForExit();
            }
        }

        [Fact]
        public void StartOpensTheDefaultTemplateInTheEditorWithTheUtilitysEditingActions()
        {
            using (var u = new Utility())
            {
                // The middle column shows the decoded name of Data_x0020_File.
                Assert.Equal(new[] { "SampleName", "Data File", "DAMethod" }, u.Editor.Samples.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(1, u.Editor.Samples.Rows.Count);
                // Every dynamic menu item must not be disabled, and the grid must allow editing
                // and row deletion.
                Assert.True(u.Editor.UpdatePaneDynMenu(true).Cast<AGTPICDYNMENUBUTTONSTATUSBARLib.SPaneDynMenu>().All(m => m.m_status != (int)AGTPICDYNMENUBUTTONSTATUSBARLib.EnumDynMenuStatus.dmenuDisabled)
                    && u.Grid.AllowUserToDeleteRows && !u.Grid.ReadOnly);
                Assert.False(u.Editor.IsDirty());
                Assert.False(u.Button("toolStripButtonStop").Enabled);
            }
        }

        [Fact]
        public void ARecentWorklistOpensInTheEditor()
        {
            string worklist = Utility.MakeWorklist();
            using (var u = new Utility(worklist))
            {
                // The settings written before start give exactly one recent item.
                Assert.Equal(1, u.Recent.Items.Count);
                // Selecting the item opens the worklist, which the checks below confirm through
                // the file name, the first sample's name and the save folder.
                u.Recent.SelectedIndex = 0;
                Assert.Equal(worklist, TestUtil.Get(u.Form, "_worklistName"));
                Assert.Equal("S0", u.Editor.Samples.Rows[0]["SampleName"]);
                Assert.Equal(Path.GetDirectoryName(worklist), TestUtil.Get(u.Form, "_defaultSavePath"));
            }
        }

        /// <summary>
        /// Opens the recent box's list as a click on its arrow does, puts the mouse over the item, and clicks it; returns the
        /// tooltip shown while the mouse was over it (null for none).
        /// </summary>
        internal static string OpenPointAndPick(ToolStripComboBox recent, int item)
        {
            const System.Reflection.BindingFlags Inner = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            ComboBox box = recent.ComboBox;
            // Opening the list makes Mono create its list window, which is only available while
            // the list is dropped down.
            box.DroppedDown = true;
            // Mono's drop-down list, a window of its own while it is open.
            var list = (Control)typeof(ComboBox).GetField("listbox_ctrl", Inner).GetValue(box);
            // The point is the middle of the item's row. For example, item 1 with rows 15 pixels
            // high gives y = 15 + 7 = 22.
            var at = new System.Drawing.Point(list.ClientSize.Width / 2, box.ItemHeight * item + box.ItemHeight / 2);
            Cursor.Position = list.PointToScreen(at);
            // The tooltip window is taken from the recent box's private ToolTip.
            var tip = (Control)typeof(ToolTip).GetField("tooltip_window", Inner).GetValue(TestUtil.Get(recent, "m_toolTip"));
            // Messages are pumped for up to 100 × 20 ms, about 2 s, until the tooltip appears.
            for (int i = 0; i < 100 && !tip.Visible; i++, Thread.Sleep(20))
                Application.DoEvents();
            string shown = tip.Visible ? tip.Text : null;
            // Calling OnMouseUp directly on the list plays the release of a click on that point.
            typeof(Control).GetMethod("OnMouseUp", Inner).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0) });
            return shown;
        }

        [Fact]
        public void TheOpenRecentBoxShowsTheFullPathUnderTheMouseAndOpensThePickedWorklist()
        {
            string first = Utility.MakeWorklist(), second = Utility.MakeWorklist();
            using (var u = new Utility(first, second))
            {
                // Item 1 is the second worklist. Its tooltip must show its full path.
                Assert.Equal(second, OpenPointAndPick(u.Recent, 1));
                Assert.Equal(second, TestUtil.Get(u.Form, "_worklistName"));
                Assert.Equal("S0", u.Editor.Samples.Rows[0]["SampleName"]);
                // Picking an item closes the list.
                Assert.False(u.Recent.ComboBox.DroppedDown);
            }
        }

        [Fact]
        public void NewOpensTheDefaultTemplateAgain()
        {
            string worklist = Utility.MakeWorklist();
            using (var u = new Utility(worklist))
            {
                u.Recent.SelectedIndex = 0;
                u.Click("toolStripButtonNew_Click");
                Assert.Equal("", u.Editor.Samples.Rows[0]["SampleName"]);
                // New clears the worklist name and deselects the recent box.
                Assert.Equal("", TestUtil.Get(u.Form, "_worklistName"));
                Assert.Equal(-1, u.Recent.SelectedIndex);
            }
        }

        [Fact]
        public void SaveWritesTheEditedWorklistToItsFile()
        {
            string worklist = Utility.MakeWorklist();
            using (var u = new Utility(worklist))
            {
                u.Recent.SelectedIndex = 0;
                u.Grid.Rows[0].Cells["SampleName"].Value = "Edited";
                // The edit in the grid marks the editor dirty until the save below.
                Assert.True(u.Editor.IsDirty());
                u.Click("saveWorklistToolStripMenuItem_Click");
                Assert.False(u.Editor.IsDirty());
                Assert.Contains("<SampleName>Edited</SampleName>", File.ReadAllText(worklist));

                // A new worklist's edit that its save (Yes on New) cannot write, its sample naming no data file, is kept.
                u.Click("toolStripButtonNew_Click");
                u.Grid.Rows[0].Cells["SampleName"].Value = "Unsaved";
                // The second New asks whether to save the edit and gets Yes. The save fails
                // because the sample names no data file, so the edit stays in the grid.
                u.Answer(() => u.Click("toolStripButtonNew_Click"), DialogResult.Yes);
                Assert.Equal("Unsaved", u.Editor.Samples.Rows[0]["SampleName"]);
            }
        }

        [Fact]
        public void RunStartsTheEngineAndPauseAndStopEndIt()
        {
            string worklist = Utility.MakeWorklist();
            using (var u = new Utility(worklist))
            {
                u.Recent.SelectedIndex = 0;
                // A run makes the grid read-only and swaps the Run and Stop buttons.
                u.Click("toolStripButtonRun_Click");
                Assert.Equal("Running", u.Editor.RunStatus);
                Assert.True(u.Grid.ReadOnly);
                Assert.True(u.Button("toolStripButtonStop").Enabled && !u.Button("toolStripButtonRun").Enabled);

                // The engine's data-analysis job notifications reach the editor with their three parameters.
                TestUtil.Call(u.Form, "agtVoyWklsEng_NotifyChange", "", "<Msg>" + string.Concat(new[] { "EventType", "DAJobRunStart", "EventParam1", "1", "EventParam2", "2", "EventParam3", "3" }
                    .Select((v, i) => i % 2 == 0 ? "<Item><Name>" + v + "</Name>" : "<Value>" + v + "</Value></Item>")) + "</Msg>");
                Assert.Equal("Processing 1, 2, 3", u.Editor.RunStatus);

                // Pausing shows a message box whose text is checked here.
                Assert.Equal("Active Paused", u.Answer(() => u.Click("toolStripButtonPause_Click")));
                Assert.True(u.Button("toolStripButtonRun").Enabled && !u.Button("toolStripButtonPause").Enabled);

                u.Click("toolStripButtonRun_Click");
                // Stopping asks to abort, and the run then ends.
                Assert.Equal("Abort", u.Answer(() => u.Click("toolStripButtonStop_Click")));
                Assert.StartsWith("Run ended: ", u.Editor.RunStatus);
                Assert.False(u.Grid.ReadOnly);
                Assert.True(u.Button("toolStripButtonRun").Enabled && !u.Button("toolStripButtonStop").Enabled);

                // A run's start told from the engine's own thread changes the toolbar on the window's thread only.
                var changedOn = new List<int>();
                u.Button("toolStripButtonRun").EnabledChanged += (s, e) => changedOn.Add(Thread.CurrentThread.ManagedThreadId);
                // The handler is called from another thread, as the engine's own thread would call
                // it.
                var engine = new Thread(() => TestUtil.Call(u.Form, "agtVoyWklsEng_OnRunStart", 1));
                engine.Start();
                engine.Join();
                // Messages are pumped for up to 50 × 10 ms so that a change posted back to the
                // window's thread can run.
                for (int i = 0; i < 50 && changedOn.Count == 0; i++, Thread.Sleep(10))
                    Application.DoEvents();
                // Exactly one change must have happened, and it must have happened on the test's
                // own thread, which owns the window.
                Assert.Equal(new[] { Thread.CurrentThread.ManagedThreadId }, changedOn);
            }
        }

        [Fact]
        public void CloseKeepsTheRecentWorklistsInTheSettings()
        {
            // The second worklist's file is never created.
            string worklist = Utility.MakeWorklist(), gone = Path.Combine(TestUtil.TempDir(), "Gone.wkl");
            using (var u = new Utility(worklist, gone))
            {
                // A recent worklist that no longer exists is said so and dropped from the list.
                Assert.Equal("Open worklist failed: " + gone + " was not found.", u.Answer(() => u.Recent.SelectedIndex = 1));
                u.Form.Close();
                // Closing the form saves only the remaining recent worklist.
                Assert.Equal(new[] { worklist }, System.Xml.Linq.XDocument.Load(u.Settings).Descendants("Value").Select(v => v.Value));
            }
        }

        [Fact]
        public void LogbookStartsTheLogbookViewer()
        {
            // The viewer is started from the utility's own folder: where the test host runs a copy of the utility,
            // the viewer (with what it loads) is put beside that copy for the test.
            string folder = Path.GetDirectoryName(Type.GetType("Agilent.MSAcquisition.DAReprocessing.Program, DAReprocessing", true).Assembly.Location);
            // Only files missing beside the utility are copied, and only those copies are deleted
            // afterwards.
            string[] copies = new[] { "SystemLogbookViewer.exe", "AGTPICSYSSERVICESLib.dll" }.Where(f => !File.Exists(Path.Combine(folder, f))).ToArray();
            foreach (string f in copies)
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f), Path.Combine(folder, f));
            try
            {
                using (var u = new Utility())
                {
                    // No message box may appear when the viewer is started.
                    Assert.Null(u.Answer(() => u.Click("toolStripButtonLogBook_Click")));
                    string viewer = null;
                    // /proc is polled for up to 100 × 100 ms, about 10 s, for a process whose
                    // command line names the viewer. An IOException means the process ended while
                    // being read, and it is skipped.
                    for (int i = 0; i < 100 && viewer == null; i++, Thread.Sleep(100))
                        viewer = Directory.GetDirectories("/proc").Where(d => File.Exists(d + "/cmdline")).FirstOrDefault(d => { try { return File.ReadAllText(d + "/cmdline").Contains("SystemLogbookViewer.exe"); } catch (IOException) { return false; } });
                    Assert.NotNull(viewer);
                    // The folder name under /proc is the process id, so the viewer is killed by
                    // that id.
                    Process.GetProcessById(int.Parse(Path.GetFileName(viewer))).Kill();
                }
            }
            finally
            {
                foreach (string f in copies)
                    File.Delete(Path.Combine(folder, f));
            }
        }
    }
}
