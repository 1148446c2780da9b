/*
 * Opens the folder selection dialog in a real modal run and drives it from inside. Run sets the
 * plug-in, initial folder and mode, then, once the form shows, posts the test's action to the UI
 * thread and closes the form if the action left it open. Actions reach the inner file control's
 * list, buttons and combos by private field name through TestUtil, and call private handlers
 * directly. Filter, Preselect and Options are plug-ins: a plain filter, one that supplies a start
 * folder and file, and an options panel that logs every call the dialog makes to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Agilent.MassSpectrometry.CommonControls.AgtFolderSelectionDialog;
using Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog;
using Xunit;

namespace Tests.P122
{
    public class Filter : IFileFilter
    {
        public string DefaultExtension { get { return ".m"; } }
        public string FilterString { get { return "Methods (*.m)"; } }
        /// <summary>
        /// GetFileSystemEntries returns folders as well as files, so the folder a.m is offered
        /// alongside b.m and c.m.
        /// </summary>
        public string[] GetFilteredFiles(string dir) { return Directory.GetFileSystemEntries(dir, "*.m"); }
    }

    public class Preselect : Filter, IDefaultBehaviour
    {
        public string Start;
        /// <summary>
        /// The folder returned through dir and the name b.M are what the dialog preselects.
        /// </summary>
        public string[] GetFilesForSelection(out string dir) { dir = Start; return new[] { "b.M" }; }
    }

    public class Options : UserControl, IDisplayOptions, IFileFilter
    {
        /// <summary>
        /// Each dialog callback is logged in order, so the options test can compare the whole
        /// sequence.
        /// </summary>
        public List<string> Calls = new List<string>();
        public bool Valid;
        public string Title { get { return "Run options"; } }
        public string OptionsFilePath { get { return null; } }
        /// <summary>
        /// new hides the inherited member of the same name, so only calls made through
        /// IDisplayOptions land here.
        /// </summary>
        public new void Load() { Calls.Add("Load"); }
        public void Initialize() { Calls.Add("Initialize"); }
        public void Save() { }
        public new bool Validate() { Calls.Add("Validate"); return Valid; }
        /// <summary>
        /// A null selection is logged as Files:none; otherwise the file names alone are joined with
        /// commas, for example Files:r1.d.
        /// </summary>
        public void LoadFileOptions(string[] paths) { Calls.Add("Files:" + (paths == null ? "none" : string.Join(",", paths.Select(Path.GetFileName)))); }
        public string DefaultExtension { get { return ".d"; } }
        public string FilterString { get { return "Data (*.d)"; } }
        /// <summary>
        /// Only folders named *.d are listed, since data here are folders.
        /// </summary>
        public string[] GetFilteredFiles(string dir) { return Directory.GetDirectories(dir, "*.d"); }
    }

    public class FolderSelectionDialogTests
    {
        /// <summary>A folder holding methods a.m (folder) and b.m (3000 bytes), a sub folder, a small file and a hidden one.</summary>
        static string Folder()
        {
            string dir = TestUtil.TempDir();
            Directory.CreateDirectory(Path.Combine(dir, "a.m"));
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllBytes(Path.Combine(dir, "b.m"), new byte[3000]);
            File.WriteAllText(Path.Combine(dir, "c.m"), "1");
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "x");
            // The listing test expects neither this file nor notes.txt among the names shown.
            File.WriteAllText(Path.Combine(dir, ".hidden.m"), "x");
            File.WriteAllText(Path.Combine(dir, "sub", "d.m"), "x");
            return dir;
        }

        /// <summary>Opens the dialog as a caller does and runs act on it once it shows (closing it if act did not);
        /// returns the chosen paths, or null when the dialog was not confirmed.</summary>
        static string[] Run(IFileFilter plugin, string dir, DialogMode mode, Action<Control> act, bool sampleInfo = false)
        {
            IBrilaVia dlg = new TallalorDialog();
            dlg.AppPlugIn = plugin;
            dlg.InitialDirectory = dir;
            dlg.ShowSampleInformation = sampleInfo;
            dlg.Initialize(mode);
            // The dialog object is also the Form, so its Shown event and DialogResult are reached
            // by casting.
            var form = (Form)dlg;
            Exception error = null;
            // BeginInvoke runs act after the Shown handler returns, inside the running modal loop.
            // Exceptions are caught and rethrown once ShowDialog returns, so a failed assert ends
            // the test instead of being lost in the message loop.
            form.Shown += (s, e) => form.BeginInvoke((Action)(() =>
            {
                try { act((Control)TestUtil.Get(form, "m_FileDlg")); }
                catch (Exception x) { error = x; }
                // An action that confirms nothing still ends the modal loop, so ShowDialog returns
                // false and Run gives null.
                if (form.DialogResult == DialogResult.None) form.Close();
            }));
            bool ok = dlg.ShowDialog();
            if (error != null) throw error;
            return ok ? dlg.SelectedFilePaths : null;
        }

        static T Get<T>(object o, string name) { return (T)TestUtil.Get(o, name); }

        /// <summary>
        /// Names are the item texts in the list's current display order.
        /// </summary>
        static string[] Names(Control uc)
        {
            return Get<ListView>(uc, "tallalorFileDirListViewUC1").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        static void Click(Control uc, string name)
        {
            // The selection is cleared so only the named item is chosen; First throws if no item
            // has that text. OnFileClick is then called on the list directly, since setting
            // Selected alone doesn't call it.
            var list = Get<ListView>(uc, "tallalorFileDirListViewUC1");
            list.SelectedItems.Clear();
            list.Items.Cast<ListViewItem>().First(i => i.Text == name).Selected = true;
            TestUtil.Call(list, "OnFileClick");
        }

        [Fact]
        public void OpenListsFoldersAndFilterAcceptedFilesAndReturnsTheChosenOne()
        {
            // A dialog initialized before AppPlugIn and InitialDirectory are set throws.
            Assert.Throws<FileSelectionDialogException>(() => new TallalorDialog().Initialize(DialogMode.Open));
            string dir = Folder();
            string[] names = null;
            string[] chosen = Run(new Filter(), dir, DialogMode.Open, uc =>
            {
                names = Names(uc);
                Click(uc, "b.m");
                Get<Button>(uc, "btnOpen").PerformClick();
            });
            // Folders come first, a.m and sub, then the matching files; notes.txt and .hidden.m
            // are left out, and sub shows though its name doesn't match.
            Assert.Equal(new[] { "a.m", "sub", "b.m", "c.m" }, names);
            Assert.Equal(new[] { Path.Combine(dir, "b.m") }, chosen);
        }

        [Fact]
        public void DefaultBehaviourPicksFolderAndFileAndSaveAddsTheDefaultExtension()
        {
            string dir = Folder();
            string typed = null;
            // The file name box starts with the name the plug-in preselected.
            Run(new Preselect { Start = dir }, "/nowhere", DialogMode.Open, uc => typed = Get<ComboBox>(uc, "cmbFileName").Text);
            Assert.Equal("b.m", typed);

            string[] saved = Run(new Filter(), dir, DialogMode.Save, uc =>
            {
                Get<ComboBox>(uc, "cmbFileName").Text = "run7";
                // Setting Text in code doesn't raise TextUpdate, so its handler is called by hand
                // as typing would.
                TestUtil.Call(uc, "cmbFileName_TextUpdate", null, EventArgs.Empty);
                Get<Button>(uc, "btnOpen").PerformClick();
            });
            // Save appends the filter's DefaultExtension, turning run7 into run7.m.
            Assert.Equal(new[] { Path.Combine(dir, "run7.m") }, saved);
        }

        [Fact]
        public void OptionsPanelHearsSelectionsAndItsValidationHoldsTheDialogOpen()
        {
            string dir = TestUtil.TempDir();
            Directory.CreateDirectory(Path.Combine(dir, "r1.d"));
            var options = new Options();
            string title = null;
            string[] chosen = Run(options, dir, DialogMode.Open, uc =>
            {
                title = Get<GroupBox>(uc, "grpboxPlugin").Text;
                Assert.Same(Get<Panel>(uc, "panelOption"), options.Parent);
                Click(uc, "r1.d");
                Get<Button>(uc, "btnOpen").PerformClick();
                // Validate returned false, so the dialog has no result and stays open.
                Assert.Equal(DialogResult.None, uc.FindForm().DialogResult);
                options.Valid = true;
                Get<Button>(uc, "btnOpen").PerformClick();
            });
            Assert.Equal(new[] { Path.Combine(dir, "r1.d") }, chosen);
            Assert.Equal("Run options", title);
            // Initialize, then Load, then Files:none for the empty start, one Files entry per
            // selection, and one Validate per Open click.
            Assert.Equal(new[] { "Initialize", "Load", "Files:none", "Files:r1.d", "Validate", "Validate" }, options.Calls);
        }

        [Fact]
        public void SampleInformationOfTheSelectedDataFileIsShown()
        {
            string dir = TestUtil.TempDir();
            string acq = Path.Combine(dir, "r1.d", "AcqData");
            Directory.CreateDirectory(acq);
            File.WriteAllText(Path.Combine(acq, "sample_info.xml"), "<SampleInfo>" +
                "<Field><Name>Sample Name</Name><Value>Blank 1</Value></Field><Field><Name>Sample Position</Name><Value>P1-A3</Value></Field>" +
                "<Field><Name>OperatorName</Name><Value>ann</Value></Field><Field><Name>Comment</Name><Value>rinse</Value></Field></SampleInfo>");
            string[] shown = null;
            Run(new Options { Valid = true }, dir, DialogMode.Open, uc =>
            {
                Click(uc, "r1.d");
                // The fields Sample Name, Sample Position, OperatorName and Comment are shown in
                // these four boxes, in this order.
                shown = new[] { "txt_SampleName", "txt_SamplePosition", "txt_UserName", "txt_Description" }.Select(n => Get<TextBox>(uc, n).Text).ToArray();
            }, true);
            Assert.Equal(new[] { "Blank 1", "P1-A3", "ann", "rinse" }, shown);
        }

        [Fact]
        public void ListSortsBySizeAndGoesUpAndBack()
        {
            string dir = Folder();
            string[] bySize = null, up = null, back = null;
            // The dialog starts in sub, so Parent moves to the temp folder and Back returns to
            // sub.
            Run(new Filter(), Path.Combine(dir, "sub"), DialogMode.Open, uc =>
            {
                var list = Get<ListView>(uc, "tallalorFileDirListViewUC1");
                Get<Button>(uc, "btnParent").PerformClick();
                up = Names(uc);
                // Column 1 is the size. The ascending sort puts the folder a.m, whose size is
                // blank, first, then 1 byte, then 3000 bytes shown as 3 KB.
                TestUtil.Call(list, "OnColumnClick", new ColumnClickEventArgs(1));
                bySize = list.Items.Cast<ListViewItem>().Where(i => i.Text.Contains(".m")).Select(i => i.Text + " " + i.SubItems[1].Text).ToArray();
                Get<Button>(uc, "btnBack").PerformClick();
                back = Names(uc);
            });
            Assert.Contains("sub", up);
            Assert.Equal(new[] { "a.m ", "c.m 1 Bytes", "b.m 3 KB" }, bySize);
            Assert.Equal(new[] { "d.m" }, back);
        }

        [Fact]
        public void NewFolderAsksTheNameAndCreatesIt()
        {
            string dir = Folder();
            string[] names = null;
            // The name box is modal and blocks inside PerformClick, so a Forms timer polling the
            // open forms answers it from the message loop.
            var timer = new Timer { Interval = 150 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "AgtInputBox");
                if (box == null) return;
                // The timer is disposed on the first find, so the box is answered only once.
                timer.Dispose();
                // The padded name comes out as a folder named runs, so the dialog trims it.
                Get<TextBox>(box, "txtFolderName").Text = " runs ";
                Get<Button>(box, "btnOk").PerformClick();
            };
            Run(new Filter(), dir, DialogMode.Open, uc =>
            {
                timer.Start();
                Get<Button>(uc, "btnNewFolder").PerformClick();
                names = Names(uc);
            });
            Assert.True(Directory.Exists(Path.Combine(dir, "runs")));
            Assert.Contains("runs", names);
        }

        [Fact]
        public void LookInTreeAndPlacesNavigateTheList()
        {
            string dir = Folder();
            string look = null, path = null;
            string[] places = null, computer = null, again = null;
            Run(new Filter(), dir, DialogMode.Open, uc =>
            {
                var combo = (Control)TestUtil.Get(uc, "cmbTreePath");
                look = combo.Text;
                // Nodes is read by reflection on the combo's runtime type, and the folder's name
                // must match exactly one node in the whole tree.
                var node = ((TreeNodeCollection)combo.GetType().GetProperty("Nodes").GetValue(combo)).Find(look, true).Single();
                path = node.FullPath;
                var buttons = Get<FlowLayoutPanel>(uc, "pnlSearchPlaces").Controls.Cast<Button>().ToArray();
                places = buttons.Select(b => b.Text).ToArray();
                buttons.First(b => b.Text == "Computer").PerformClick();
                computer = Names(uc);
                // PathSelectEventArgs is a non-public nested type built around the node, so the
                // path-selected handler can be called as the combo would call it.
                var args = Activator.CreateInstance(combo.GetType().GetNestedType("PathSelectEventArgs", System.Reflection.BindingFlags.NonPublic), node);
                TestUtil.Call(uc, "cmbTreePath_PathSelected", combo, args);
                again = Names(uc);
            });
            Assert.Equal(Path.GetFileName(dir), look);
            // The path runs Desktop, Computer, the root /, then the folder's segments, joined by
            // backslashes; /tmp/x gives Desktop\Computer\/\tmp\x.
            Assert.Equal("Desktop\\Computer\\/\\" + dir.Trim('/').Replace("/", "\\"), path);
            // The places are expected in this order, with the personal folder shown by its last
            // path segment.
            Assert.Equal(new[] { "Recent", Path.GetFileName(Environment.GetFolderPath(Environment.SpecialFolder.Personal)), "Desktop", "Computer", "Network" }, places);
            Assert.Contains("/", computer);
            Assert.Contains("a.m", again);
        }
    }
}
