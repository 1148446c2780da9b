// Stand-in for the worklist editor ActiveX control (registered under the ProgID agtpicworklistui.WorklistUIControl):
// a grid of the worklist's samples, one row a sample and one column a child element of its Sample element in the
// worklist file (an XML document, as the worklist data manager reads it). It opens templates and worklists, saves,
// tells whether the worklist changed, is complete (consistent: else it says which row and column are not filled in) and
// ready to run (holds a sample: the worklist engine's data manager then takes it), offers the editing actions its context
// allows, and follows a run through the events its host forwards. New and Open ask before they drop unsaved changes.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AGTPICAPPPLUGINIFCLib;
using AGTPICDYNMENUBUTTONSTATUSBARLib;
using AGTPICWORKLISTUILib;

namespace AgtPicWorklistUIOcx
{
    [Guid("7BA0128D-4AA0-485C-A774-1FEF265952FF"), ProgId("agtpicworklistui.WorklistUIControl")]
    public partial class WorklistUIControl : UserControl, IAgtPicWorklistUI, IAgtPicContext, AgtPicLayout.IAgtPicLayout
    {
        /// <summary>The host's event types (NotifyEvents): execution complete, job start, run start, data-analysis job start and end.</summary>
        const int OnExecutionComplete = 1, OnRunStart = 3, OnDAJobRunStart = 4, OnDAJobRunEnd = 5;
        const string DataFileColumn = "Data File";

        // Samples are added through the Add Sample entries (addable: the host's menu or the grid's right click), not by the grid's
        // new row: Mono's grid, bound to the table, adds blank samples of its own from that row and fails on it.
        readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
        readonly Label status = new Label { Dock = DockStyle.Bottom, Height = 20 };
        DataSet worklist;
        bool dirty, editable, running, addable;

        public WorklistUIControl()
        {
            Controls.Add(grid);
            Controls.Add(status);
            grid.CellValueChanged += (s, e) => dirty = true;
            grid.UserDeletedRow += (s, e) => dirty = true;
            // A right click offers the editing entries of the host's menu (a host without such a menu, 049, adds samples here).
            var menu = new ContextMenuStrip();
            menu.Opening += (s, e) =>
            {
                menu.Items.Clear();
                foreach (SPaneDynMenu entry in UpdatePaneDynMenu(true))
                {
                    SPaneDynMenu chosen = entry;
                    menu.Items.Add(entry.m_dispName, null, (o, a) => SelectPaneDynMenu(ref chosen)).Enabled = entry.m_status != (int)EnumDynMenuStatus.dmenuDisabled;
                }
            };
            grid.ContextMenuStrip = menu;
        }

        /// <summary>The samples shown, one row a sample (none before a worklist or template is opened).</summary>
        public DataTable Samples { get { return worklist == null ? null : worklist.Tables["Sample"]; } }

        /// <summary>What the control shows of the run: the last event its host forwarded.</summary>
        public string RunStatus { get { return status.Text; } }

        /// <summary>The acquisition engine the control was started offline with (edits a worklist without running it).</summary>
        public object AcquisitionEngine { get; private set; }

        public void OfflineInit(object pAcqEngine) { AcquisitionEngine = pAcqEngine; running = false; }

        /// <summary>An inactive control takes no input.</summary>
        public void Activate(bool bActivate) { Enabled = bActivate; }

        /// <summary>Valid when consistent and no two samples write the same data file; the message tells what is wrong.</summary>
        public bool ValidateWDM(bool bShowMessage, ref string bstrMessage)
        {
            bstrMessage = Unfilled() ?? string.Empty;
            if (bstrMessage.Length == 0)
            {
                string repeated = Samples.Rows.Cast<DataRow>().GroupBy(r => ((string)r[DataFileColumn]).Trim(), StringComparer.OrdinalIgnoreCase)
                    .Where(g => g.Count() > 1).Select(g => g.Key).FirstOrDefault();
                if (repeated != null)
                    bstrMessage = "More than one sample writes the data file " + repeated + ".";
            }
            if (bstrMessage.Length > 0 && bShowMessage)
                MessageBox.Show(bstrMessage, "Worklist", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return bstrMessage.Length == 0;
        }

        /// <summary>The default layout (an empty name) shows every column of the worklist in file order.</summary>
        public void LoadLayout(string bstrLayoutName)
        {
            if (!string.IsNullOrEmpty(bstrLayoutName))
                throw new COMException("No layout is saved under the name " + bstrLayoutName + ".", unchecked((int)0x80004005));
            foreach (DataGridViewColumn column in grid.Columns)
            {
                column.Visible = true;
                column.DisplayIndex = column.Index;
            }
        }

        public void NewWorklistTemplate(string bstrTemplateFile) { LoadFile(bstrTemplateFile); template = bstrTemplateFile; file = null; }

        public void Open(string bstrWorklistFile) { KeepOrDropChanges(); LoadFile(bstrWorklistFile); file = bstrWorklistFile; }

        /// <summary>Asks before unsaved changes are dropped; a No throws the user-cancelled code its host (110) looks for.</summary>
        void KeepOrDropChanges()
        {
            grid.EndEdit();
            if (dirty && MessageBox.Show("The worklist has changes that are not saved. Drop them?", "Worklist", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                throw new COMException("The unsaved worklist was kept.", unchecked((int)0x80041389));
        }

        void LoadFile(string file)
        {
            if (!File.Exists(file))
                throw new COMException("The worklist file was not found: " + file, unchecked((int)0x80070002));
            DataSet read = new DataSet("Worklist");
            using (Stream stream = File.OpenRead(file))
                read.ReadXml(stream);
            if (read.Tables["Sample"] == null && read.DataSetName != "Worklist")
                throw new COMException("The file holds no worklist: " + file, unchecked((int)0x80004005));
            // A worklist without samples yet shows the standard columns.
            if (read.Tables["Sample"] == null)
                foreach (string column in new[] { "SampleName", "SamplePosition", "Method", DataFileColumn, "InjectionVolume" })
                    (read.Tables["Sample"] ?? read.Tables.Add("Sample")).Columns.Add(column);
            worklist = read;
            grid.DataSource = Samples;
            grid.ReadOnly = !editable || running;
            dirty = false;
        }

        public void Save(string bstrWorklistFile)
        {
            if (worklist == null)
                throw new COMException("No worklist is open.", unchecked((int)0x80004005));
            grid.EndEdit();
            Write(bstrWorklistFile);
            dirty = false;
            file = bstrWorklistFile;
        }

        /// <summary>Writes the worklist with each column of each sample: an empty cell as an empty element (a null one would be left out, its column lost when no sample has a value).</summary>
        void Write(string path)
        {
            foreach (DataRow row in Samples.Rows)
                foreach (DataColumn column in Samples.Columns)
                    if (row.RowState != DataRowState.Deleted && row.IsNull(column))
                        row[column] = string.Empty;
            using (Stream stream = File.Create(path))
                worklist.WriteXml(stream);
        }

        public bool IsDirty() { return dirty; }

        /// <summary>Consistent when a worklist is open and each of its samples names its data file; else the user is told what is not filled in.</summary>
        public bool IsConsistent()
        {
            string unfilled = Unfilled();
            if (unfilled != null)
                MessageBox.Show(unfilled, "Worklist", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return unfilled == null;
        }

        /// <summary>The first row and column not filled in (no worklist, or a sample naming no data file); null when none.</summary>
        string Unfilled()
        {
            grid.EndEdit();
            if (Samples == null)
                return "No worklist is open.";
            if (!Samples.Columns.Contains(DataFileColumn))
                return "The worklist has no " + DataFileColumn + " column to fill in.";
            int row = Samples.Rows.Cast<DataRow>().ToList().FindIndex(r => string.IsNullOrWhiteSpace(r[DataFileColumn] as string));
            return row < 0 ? null : "Row " + (row + 1) + ": the column " + DataFileColumn + " is not filled in.";
        }

        /// <summary>Ready to run when valid (the message shown where not) and holding a sample (the run makes the data files); the
        /// worklist engine's data manager, the console's worklist that it runs, then takes the worklist as it stands.</summary>
        public bool PreRunValidate()
        {
            string message = null;
            if (!ValidateWDM(true, ref message) || Samples.Rows.Count == 0)
                return false;
            object engine = null;
            new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass().GetEngine("WklsEng", ref engine);
            Load((AGTPICWORKLISTLib.AgtPicWklDataManagerClass)((AgtVoyWklsEngLib.IAgtVoyWklsEng)engine).GetWorklistDataManager());
            return true;
        }

        /// <summary>While a run goes on the worklist can't be edited; the status tells the last event and its parameters.</summary>
        public void NotifyEvents(int lEventType, ref Array pParams)
        {
            string values = pParams == null ? "" : string.Join(", ", pParams.Cast<object>());
            switch (lEventType)
            {
                case OnRunStart:
                    running = true;
                    status.Text = "Running";
                    break;
                case OnDAJobRunStart:
                    status.Text = "Processing " + values;
                    break;
                case OnDAJobRunEnd:
                    status.Text = "Processed " + values;
                    break;
                case OnExecutionComplete:
                    running = false;
                    status.Text = "Run ended: " + values;
                    break;
                default:
                    status.Text = "Event " + lEventType + ": " + values;
                    break;
            }
            grid.ReadOnly = !editable || running;
        }

        public void Close()
        {
            grid.DataSource = null;
            worklist = null;
            dirty = false;
        }

        /// <summary>The context's allowed actions decide whether samples may be added, deleted and cells edited.</summary>
        public void SetContext(IApplicationContextInfo pContextInfo)
        {
            string[] actions = pContextInfo == null || pContextInfo.AllowedActions == null ? new string[0] : pContextInfo.AllowedActions.Cast<string>().ToArray();
            addable = actions.Contains("WKLP.AddSample");
            grid.AllowUserToDeleteRows = actions.Contains("WKLP.DeleteRow");
            editable = actions.Contains("WKLP.CellReadWrite");
            grid.ReadOnly = !editable || running;
        }
    }
}
