/*
 * Lets the user pick which instrument actuals appear in the actuals pane, order them, color them
 * and give value rows optional numeric limits. On load, a device tree is built from the instrument
 * configuration file and the tree actuals table, and the grid is bound to the caller's actuals
 * table. Add copies the chosen leaf rows from the tree table into the grid table and disables
 * those leaves; Remove and Clear delete grid rows and re-enable them. Grid selection changes drive
 * which buttons and group boxes are enabled. OK writes each row's display order, the expanded
 * state of device roots and the color dialog's custom colors back into the tables that the caller
 * reads through the properties.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.SelriTra
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
    using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
    using Agilent.MassSpectrometry.LCMSAcquisition.SyvaTiaTrace;
    using TallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;
    using TraceLevel = Agilent.MassSpectrometry.LCMSAcquisition.SyvaTiaTrace.TraceLevel;
    // This class provides the functionalities for users to customize the columns being displayed in Actuals Pane.
    #region This Class provides the Customization for Actuals Pane

    /// <summary>
    /// Summary description for Optimzing Actuals Pane.
    /// </summary>
    internal class ActualsSelectionDialog : System.Windows.Forms.Form
    {
        #region Class Private Member Variables

        ////Constant Strings
        private const string TraceKey = "ActualsPane";
        /// <summary>
        /// XPath used on the help-mapping XML resource; SelectSingleNode in GetXMLElement returns
        /// only the first Control element found under any Pane element.
        /// </summary>
        private const string ControlNodeXPath = "//Pane/Control";

        //// Variables to original actuals data set and Tree Actuals dataset
        private DSActuals.ActualsDataTable _dtActuals;
        /// <summary>
        /// Every actual that can be offered, keyed so that Rows.Find works on a tree leaf's key; it
        /// feeds the tree leaves and is the source that UpdateGrid copies rows from.
        /// </summary>
        private DSActuals.ActualsDataTable _treeActuals;
        /// <summary>
        /// Rows copied into the grid by the latest Add, used afterwards to find and select their
        /// grid rows.
        /// </summary>
        private List<DSActuals.ActualsRow> addedRows;

        ////Dataset which contains TreeNode Info and CustomColors Info
        private DSActuals.TreeInfoDataTable _dtTreeInfo;
        /// <summary>
        /// The color dialog's custom color palette, one ARGB int per row; it is loaded into _cd on
        /// Load and rewritten from _cd on OK.
        /// </summary>
        private DSActuals.CustomColorsDataTable _dtCustomColor;
        private TallalorVoySystemHelper _systemHelper;
        /// <summary>
        /// Starts empty so that HelpRequestedEventHandler can still look controls up when no help
        /// XML element is found.
        /// </summary>
        private Dictionary<Control, string> _helpIDMappings = new Dictionary<Control, string>();
        
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;

        private Infragistics.Win.UltraWinDataSource.UltraDataSource ultraDataSource1;
        private System.Windows.Forms.GroupBox gbParameters;
        private System.Windows.Forms.GroupBox gbSelectedParams;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.GroupBox gbColorFormating;
        private System.Windows.Forms.GroupBox grpConditionalFormatting;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtLowerLimit;
        private System.Windows.Forms.TextBox txtUpperLimit;
        private System.Windows.Forms.Button btnForeColor;
        private System.Windows.Forms.Button btnBackColor;
        private System.Windows.Forms.ErrorProvider errorLimits;
        private System.Windows.Forms.Button btnMoveTop;
        private Infragistics.Win.UltraWinTree.UltraTree treeDevice;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource ultraDataSource2;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource ultraDataSource3;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridActualPane;

        /// <summary>
        /// A single dialog shared by the fore and back color buttons, so custom colors picked in
        /// either one stay in its palette until OK saves them.
        /// </summary>
        private ColorDialog _cd;
        #endregion

        /// <summary>
        /// Initializes a new instance of the ActualsSelectionDialog class.
        /// </summary>
        public ActualsSelectionDialog()
        {
            TraceMe.TR_SET_MODULE(TraceKey);
            TraceMe.Entry(TraceLevel.Info, "ActualsSelectionDialog.ctor");

            try
            {
                // Runs before the help IDs are assigned, because AssignHelpIds works on the
                // controls that InitializeComponent creates.
                this.InitializeComponent();
                // This constructor starts with empty actuals tables and does not set the tree-info
                // or custom-color tables.
                this._dtActuals = new DSActuals.ActualsDataTable();
                this._treeActuals = new DSActuals.ActualsDataTable();
                this._cd = new ColorDialog();
                this._systemHelper = new TallalorVoySystemHelper();
                HelpEventHandler helpEventHandler = new HelpEventHandler(this.HelpRequestedEventHandler);
                // GetXMLElement rethrows parse errors, so malformed help XML makes construction
                // fail after the catch below logs it.
                XmlElement xmlHelp = this.GetXMLElement(Resources.ActualsSelectionDialog, ActualsSelectionDialog.ControlNodeXPath);
                if (xmlHelp != null)
                {
                    this._helpIDMappings = this._systemHelper.AssignHelpIds(this, xmlHelp, helpEventHandler);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Info, "ActualsSelectionDialog.ctor", "Exception:" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, "ActualsSelectionDialog.ctor");
            }
        }

        /// <summary>
        /// Initializes a new instance of the ActualsSelectionDialog class with required actuals data and tree actuals data.
        /// </summary>
        /// <param name="dtActuals">dataset which contains Actuals Data</param>
        /// <param name="treeActualsData">dataset that contains Actuals data to be badded to tree control</param>
        public ActualsSelectionDialog(DSActuals dtActuals, DSActuals.ActualsDataTable treeActualsData)
        {
            TraceMe.TR_SET_MODULE(TraceKey);
            TraceMe.Entry(TraceLevel.Info, "ActualsSelectionDialog.ctor");

            try
            {
                this.InitializeComponent();
                // The dialog keeps references to the caller's tables instead of copies, so adds,
                // removals, colors and limits are written straight into them as the user works.
                this._dtActuals = dtActuals.Actuals;
                this._dtTreeInfo = dtActuals.TreeInfo;
                this._treeActuals = treeActualsData;
                this._dtCustomColor = dtActuals.CustomColors;
                this._cd = new ColorDialog();
                this._systemHelper = new TallalorVoySystemHelper();
                HelpEventHandler helpEventHandler = new HelpEventHandler(this.HelpRequestedEventHandler);
                XmlElement xmlHelp = this.GetXMLElement(Resources.ActualsSelectionDialog, ActualsSelectionDialog.ControlNodeXPath);
                if (xmlHelp != null)
                {
                    this._helpIDMappings = this._systemHelper.AssignHelpIds(this, xmlHelp, helpEventHandler);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Info, "ActualsSelectionDialog.ctor", "Exception:" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, "ActualsSelectionDialog.ctor");
            }
        }

        #region Properties

        /// <summary>
        /// Table bound to the grid: the selected actuals with their colors, limits and the Sort
        /// order assigned on OK.
        /// </summary>
        public DSActuals.ActualsDataTable DtActuals
        {
            get
            {
                return this._dtActuals;
            }
        }

        /// <summary>
        /// On OK this points to a newly built table, so callers must read it after the dialog
        /// closes rather than keep the earlier reference.
        /// </summary>
        public DSActuals.TreeInfoDataTable DtTreeInfo
        {
            get
            {
                return this._dtTreeInfo;
            }
        }

        /// <summary>
        /// Refilled on OK with the color dialog's custom colors.
        /// </summary>
        public DSActuals.CustomColorsDataTable DtCustomColor
        {
            get
            {
                return this._dtCustomColor;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Order matters here: the grid is bound first, then its rows are colored, then the tree is
        /// built, and then tree leaves that already appear in the grid are disabled.
        /// </summary>
        private void ActualsSelectionDialog_Load(object sender, EventArgs e)
        {
            // Assigns actuals Dataset to the gridcontrol
            TraceMe.Entry(TraceLevel.Info, "ActualsSelectionDialog.ActualsSelectionDialog_Load");
            try
            {
                // Binding creates one grid row per actuals row, and the grid's Rows collection is
                // then read to restore each row's stored colors.
                this.gridActualPane.DataSource = this._dtActuals;
                this.gridActualPane.DataBind();

                // Clear any Row Active in the grid
                this.gridActualPane.ActiveRow = null;

                ////To Update the tree actuals datatable color
                foreach (Infragistics.Win.UltraWinGrid.UltraGridRow rowItem in this.gridActualPane.Rows)
                {
                    // Colors are stored as ARGB ints, and Color.FromArgb turns each one back into
                    // a Color for the row appearance.
                    var forecolor = Color.FromArgb(((DataRowView)rowItem.ListObject).Row.Field<int>("ForeColor"));
                    var backcolor = Color.FromArgb(((DataRowView)rowItem.ListObject).Row.Field<int>("BackColor"));
                    rowItem.Appearance.ForeColor = forecolor;
                    rowItem.Appearance.BackColor = backcolor;
                }
                //Set sthe buttons
                if (this.gridActualPane.Selected.Rows.Count < 1)
                {
                    // With no grid row selected, the limits and the move buttons cannot act on
                    // anything, so they start disabled.
                    this.txtLowerLimit.Enabled = false;
                    this.txtUpperLimit.Enabled = false;

                    this.btnUp.Enabled = false;
                    this.btnDown.Enabled = false;
                    this.btnMoveTop.Enabled = false;
                }
                else
                {
                    this.txtLowerLimit.Enabled = true;
                    this.txtUpperLimit.Enabled = true;
                    this.btnUp.Enabled = true;
                    this.btnDown.Enabled = true;
                    this.btnMoveTop.Enabled = true;
                }

                //To Build up Tree Control
                IVoyModule[] instrModules = null;
                string[] devIDs = null;

                // The instrument configuration file lists the configured modules and the order of
                // their device IDs; when the file is missing both stay null and loading stops at
                // the device ID check below.
                string xmlInstrFile = ConfigHelper.GetDefaultInstrConfigXml();

                if (File.Exists(xmlInstrFile))
                {
                    IFensaVanRW InstrConfigObj = new FensaVanRW(xmlInstrFile);
                    instrModules = InstrConfigObj.GetConfiguredModule();
                    InstrConfigObj.GetOrderedConfigDeviceIDs(out devIDs);

                    // No configured modules means there are no devices to build the tree from, so
                    // the rest of the load, including custom colors, is skipped.
                    if (instrModules == null || instrModules.Length < 1)
                    {
                        return;
                    }
                }

                // This return also skips the node disabling and custom color steps further down.
                if (devIDs == null || devIDs.Length <= 0)
                {
                    return;
                }

                // Each device ID becomes a root node keyed by that ID, in the order the
                // configuration file gives.
                foreach (var devId in devIDs)
                {
                    // Checking for duplicate Entry in the device list. 
                    if (object.Equals(this.treeDevice.Nodes.Contains(devId), devId))
                    {
                        return;
                    }

                    //Add the device to the tree control
                    var displayName = instrModules.Where(m => string.Equals(m.DevID, devId, StringComparison.Ordinal)).Select(m => m.DisplayName).FirstOrDefault();
                    // The root shows the module's display name when a module with exactly that
                    // DevID exists, and otherwise shows the raw device ID.
                    Infragistics.Win.UltraWinTree.UltraTreeNode devTreeRoot;
                    if (displayName != null)
                    {
                        devTreeRoot = this.treeDevice.Nodes.Add(devId, displayName.ToString());
                    }
                    else
                    {
                        devTreeRoot = this.treeDevice.Nodes.Add(devId, devId);
                    }

                    //Add all Actuals to this new device node
                    var rows = from r in _treeActuals where string.Equals(r.DeviceId, devId, StringComparison.Ordinal) select r;

                    // Leaves are keyed by UniqueId, which is the key Add later uses with
                    // Rows.Find; rows with a null or empty UniqueId get no leaf and so cannot be
                    // added.
                    foreach (DSActuals.ActualsRow drRow in rows)
                    {
                        // Add the nodes to the lowest branch 
                        if (!string.IsNullOrEmpty(drRow.UniqueId))
                        {
                            devTreeRoot.Nodes.Add(drRow.UniqueId, drRow.DisplayName);
                        }
                    }
                    
                    // Checking and restoring expanded property of the root node
                    if (_dtTreeInfo != null && _dtTreeInfo.Rows.Count > 0)
                    {
                        // The first saved TreeInfo row with a matching device ID restores whether
                        // that root is expanded; roots with no saved row keep the tree's default.
                        var treeInfoRow = _dtTreeInfo.Where(n => string.Equals(devId, n.DeviceID, StringComparison.Ordinal)).FirstOrDefault();

                        if (treeInfoRow != null)
                        {
                            devTreeRoot.Expanded = treeInfoRow.Expanded;
                        }
                    }
                }

                //Sorting the Device Root Node 
                foreach (Infragistics.Win.UltraWinTree.UltraTreeNode node in this.treeDevice.Nodes)
                {
                    // Only each device's child list is sorted, ascending by text; the order of the
                    // roots is left as the configuration file gave it.
                    node.Nodes.Override.Sort = Infragistics.Win.UltraWinTree.SortType.Ascending;
                }

                // Depth-first walk over every node that starts from the roots; each popped node
                // pushes its children, so leaves at any depth are visited.
                Stack<Infragistics.Win.UltraWinTree.UltraTreeNode> stStackNode = new Stack<Infragistics.Win.UltraWinTree.UltraTreeNode>(this.treeDevice.Nodes.OfType<Infragistics.Win.UltraWinTree.UltraTreeNode>());

                while (stStackNode.Count > 0)
                {
                    //Pop a node and Push its child.
                    Infragistics.Win.UltraWinTree.UltraTreeNode curNode = stStackNode.Pop();

                    // Check if Node has been selected in the grid
                    bool bFound = (_dtActuals.Where(dr => string.Equals(dr.UniqueId, curNode.Key, StringComparison.Ordinal)).FirstOrDefault() == null) ? false : true;

                    // Disable the node selected
                    if (bFound)
                    {
                        // A node whose key matches a UniqueId already in the grid table is
                        // disabled, which prevents the same actual from being added twice.
                        curNode.Enabled = false;
                    }

                    foreach (Infragistics.Win.UltraWinTree.UltraTreeNode childTreeNode in curNode.Nodes)
                    {
                        stStackNode.Push(childTreeNode);
                    }
                }

                //To set custom colors to color picker dialog
                if (this._dtCustomColor.Rows.Count > 0)
                {
                    // The saved palette is applied only when it has rows, so an empty table leaves
                    // the dialog's default custom colors in place.
                    var colorArray = from r in this._dtCustomColor select r.Color;
                    this._cd.CustomColors = colorArray.ToArray();
                }

            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Info, "ActualsSelectionDialog.ActualsSelectionDialog_Load", "Exception:" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, "ActualsSelectionDialog.ActualsSelectionDialog_Load");
            }
        }

        /// <summary>
        /// Writes the final grid order, tree state and palette into the shared tables, then closes;
        /// exceptions are logged and the finally block still closes the form.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.Info, "ActualsSelectionDialog.btnOk_Click");

            try
            { 
                // Counts up as grid rows are numbered, so the first grid row gets Sort 1.
                int sort = 0;

                // No Actuals is selected. 
                if (this.gridActualPane.Rows.Count < 1)
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                
                // Correct sorting of the rows in the grid.
                foreach (DSActuals.ActualsRow rowChanged in this._dtActuals)
                {
                    // Every row is first reset to 0, so any row that is not renumbered below keeps
                    // 0.
                    if (rowChanged.Sort != 0)
                    { 
                        rowChanged.Sort = 0;
                    }
                }

                foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in this.gridActualPane.Rows)
                {
                    // Each grid row is matched to its table row by UniqueId, so the table must
                    // have UniqueId as its primary key for Find to work.
                    DataRow currentRow = this._dtActuals.Rows.Find(((DataRowView)row.ListObject).Row.Field<string>("UniqueId"));

                    if (currentRow != null)
                    {
                        // Rows are numbered in on-screen order; for example, after moving row C
                        // above A and B, the rows end up as C=1, A=2, B=3.
                        sort++;
                        ((DataRowView)row.ListObject).Row.SetField("Sort", sort);
                    }
                }

                //Save the expanded state of the device node
                Stack<Infragistics.Win.UltraWinTree.UltraTreeNode> stStackNode = new Stack<Infragistics.Win.UltraWinTree.UltraTreeNode>(this.treeDevice.Nodes.OfType<Infragistics.Win.UltraWinTree.UltraTreeNode>());
                // A fresh table replaces the old one, so saved expanded states exist only for the
                // roots that have children now.
                this._dtTreeInfo = new DSActuals.TreeInfoDataTable();

                // Enumerating the stack without popping visits only the root nodes it was built
                // from, one per device.
                foreach (Infragistics.Win.UltraWinTree.UltraTreeNode curNode in stStackNode)
                {
                    // Checking whether root node has child nodes or not
                    if (curNode.HasNodes)
                    {
                        // Root Exists

                        DSActuals.TreeInfoRow tiRow = this._dtTreeInfo.NewTreeInfoRow();
                        tiRow.DevDisplayName = curNode.Text;
                        tiRow.DeviceID = curNode.Key;
                        tiRow.Expanded = curNode.Expanded;
                        this._dtTreeInfo.AddTreeInfoRow(tiRow);
                    }
                }

                //To Create Custom Colors dataset for the actuals pane cuztomization
                this._dtCustomColor.Rows.Clear();
                // The palette is cloned into a local array before the table is rebuilt from it.
                int[] customColors = (int[])this._cd.CustomColors.Clone();

                // One CustomColors row per palette entry, in palette order, which is the order
                // Load reads back into _cd.
                for (int i = 0; i < customColors.Length; i++)
                {
                    DSActuals.CustomColorsRow ccRow = this._dtCustomColor.NewCustomColorsRow();
                    ccRow.Color = customColors[i];
                    this._dtCustomColor.AddCustomColorsRow(ccRow);
                }

                // OK is set only when no exception occurs first; on an exception the form still
                // closes in finally.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Info, "ActualsSelectionDialog.btnOk_Click", "Exception:" + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, "ActualsSelectionDialog.btnOk_Click");

                //Close the form
                this.Close();
            }
        }

        /// <summary>
        /// Cancel only sets the result and closes; anything already edited in the shared tables is
        /// left as it is.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.Info, "ActualsSelectionDialog.btnCancel_Click");

            try
            {
                this.DialogResult = DialogResult.Cancel;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Info, "ActualsSelectionDialog.btnCancel_Click", "Exception:" + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, "ActualsSelectionDialog.btnCancel_Click");

                //Close the form.
                this.Close();
            }
        }

        /// <summary>
        /// Copies the selected tree leaves into the grid, selects the new grid rows and disables
        /// the added leaves; the finally block runs on every exit, including the early returns.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        { 
            TraceMe.Entry(TraceLevel.Info, "ActualsSelectionDialog.btnAdd_Click");

            try
            { 
                // Nothing is done without a tree selection, although the finally block still runs.
                if (this.treeDevice.SelectedNodes.Count < 1)
                {  
                    return;
                }

                //No Device node may be added. 
                foreach (Infragistics.Win.UltraWinTree.UltraTreeNode item in this.treeDevice.SelectedNodes)
                {
                    // If any selected node has children the whole add is refused, since device
                    // roots have no matching actuals row.
                    if (item.HasNodes)
                    { 
                        return;
                    }
                }

                // The previous grid selection and active row are cleared so that, after
                // UpdateGrid, only the newly added rows end up selected.
                addedRows = new List<DSActuals.ActualsRow>();
                // Clear all datarows are selected
                this.gridActualPane.Selected.Rows.Clear();

                //Clear active row
                this.gridActualPane.ActiveRow = null;

                //Update the grid 
                addedRows =  UpdateGrid();

                // New rows are added.
                if (addedRows.Count > 0 && this.gridActualPane.Rows.Count > 0)
                {
                    // All grid rows are scanned, and a row is selected when its underlying DataRow
                    // is one of the added rows and it is not already in the selection.
                    var selectedRows = this.gridActualPane.Rows.OfType<Infragistics.Win.UltraWinGrid.UltraGridRow>();
                    
                    foreach (Infragistics.Win.UltraWinGrid.UltraGridRow rowItem in selectedRows.Where(r => !this.gridActualPane.Selected.Rows.Contains(r) && addedRows.Find(dr => object.Equals(dr, ((DataRowView)r.ListObject).Row)) != null))
                    {
                        rowItem.Selected = true;
                        this.gridActualPane.Selected.Rows.Add(rowItem);
                    }
                }
              }
            catch (Exception ex)
            {
                // Even when the add fails, the selected leaves are disabled and the tree selection
                // is cleared, as in the finally block.
                foreach (Infragistics.Win.UltraWinTree.UltraTreeNode selectedNode in this.treeDevice.SelectedNodes)
                {
                    if (!selectedNode.HasNodes)
                    { 
                        selectedNode.Enabled = false;
                    }
                }
                
                this.treeDevice.SelectedNodes.Clear();
                TraceMe.TracePrint(TraceLevel.Info, "ActualsSelectionDialog.btnAdd_Click", "Exception:" + ex.Message);
            }
            finally
            {
                // Disabling the added leaves is what keeps them from being added again; clearing
                // the selection leaves the tree ready for the next pick.
                foreach (Infragistics.Win.UltraWinTree.UltraTreeNode selectedNode in this.treeDevice.SelectedNodes)
                {
                    if (!selectedNode.HasNodes)
                    { 
                        selectedNode.Enabled = false;
                    }
                }

                this.treeDevice.SelectedNodes.Clear();
                TraceMe.Exit(TraceLevel.Info, "ActualsSelectionDialog.btnAdd_Click");
            }
        }

        /// <summary>
        /// It removes the selected rows from the grid
        /// </summary>
        /// <param name="sender">object reference</param>
        /// <param name="e">Event Argument</param>
        private void btnRemove_Click(object sender, EventArgs e)
        { 
            // Removes the selected grid rows from the table, re-enables their tree leaves and
            // resets the selection-dependent controls.
            TraceMe.Entry(TraceLevel.Info, "ActualsSelectionDialog.btnRemove_Click");

            try
            { 
                // The selected rows are copied into an array first, because deleting them below
                // empties the grid's selection.
                DSActuals.ActualsRow[] selectedRows = (from row in this.gridActualPane.Selected.Rows.OfType<Infragistics.Win.UltraWinGrid.UltraGridRow>() select (DSActuals.ActualsRow)((DataRowView)row.ListObject).Row).ToArray();

                foreach (var row in selectedRows)
                {
                    // Clears each row's Selected data column before the row is deleted.
                    row.Selected = false;
                }

                //To Enable the tree nodes
                Stack<Infragistics.Win.UltraWinTree.UltraTreeNode> stStackNode = new Stack<Infragistics.Win.UltraWinTree.UltraTreeNode>(this.treeDevice.Nodes.OfType<Infragistics.Win.UltraWinTree.UltraTreeNode>());

                // Same depth-first walk as in Load, but it re-enables nodes instead of disabling
                // them.
                while (stStackNode.Count > 0)
                {
                    ////Pop a node and Push its child.
                    Infragistics.Win.UltraWinTree.UltraTreeNode curNode = stStackNode.Pop();

                    ////Check if Node has been selected in the grid
                    bool matchRes = (selectedRows.Where(dr => string.Equals(dr.UniqueId, curNode.Key, StringComparison.Ordinal)).FirstOrDefault() == null) ? false : true;

                    // Enable the node if it's selected
                    if (matchRes)
                    {
                        // A leaf whose key matches a removed row's UniqueId becomes available to
                        // add again.
                        curNode.Enabled = true;
                    }

                    foreach (Infragistics.Win.UltraWinTree.UltraTreeNode childTreeNode in curNode.Nodes)
                    {
                        stStackNode.Push(childTreeNode);
                    }
                }

                //To Update the DataSet 
                // To Delete the selected rows in the actuals grid.
                this.gridActualPane.DeleteSelectedRows(false);
                                
                //Resetting the grid layout as no rows are selected
                this.gridActualPane.DisplayLayout.Bands[0].Override.SelectedRowAppearance.Reset();
                // After deletion no row is selected, so the band-level colors that were copied
                // from the last selected row are cleared.
                this.gridActualPane.DisplayLayout.Bands[0].Override.ActiveRowAppearance.Reset();
                
                //Disabling
                this.gbColorFormating.Enabled = false;
                // Colors and limits need exactly one selected row, so these groups stay disabled
                // until AfterSelectChange enables them again.
                this.grpConditionalFormatting.Enabled = false;

                // The move buttons work only on a single selected row, so they are disabled once
                // nothing is selected.
                this.btnUp.Enabled = false;
                this.btnDown.Enabled = false;
                this.btnMoveTop.Enabled = false;
                
                this.txtLowerLimit.Enabled = false;
                this.txtUpperLimit.Enabled = false;
                
                // The limit boxes are emptied so that no value is left showing for a row that no
                // longer exists.
                this.txtLowerLimit.Text = string.Empty;
                this.txtUpperLimit.Text = string.Empty;

                // Commits the deletions so the removed rows are gone from the table rather than
                // kept as deleted rows.
                this._dtActuals.AcceptChanges();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Info, "ActualsSelectionDialog.btnRemove_Click", "Exception:" + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, "ActualsSelectionDialog.btnRemove_Click");
            }
        }

        /// <summary>
        /// Removes every selected actual after the user confirms, then re-enables every tree node.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.Info, "ActualsSelectionDialog.btnClear_Click");

            try
            {
                // An empty table returns at once without asking the user.
                if ((this._dtActuals.Rows.Count) < 1)
                { 
                    return;
                }

                // The table is cleared only when the user answers Yes; No leaves everything
                // unchanged.
                DialogResult res = MessageBox.Show(Resources.UnSelectParams, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (res == DialogResult.Yes)
                {
                    this.txtLowerLimit.Text = string.Empty;
                    this.txtUpperLimit.Text = string.Empty;

                    this.txtLowerLimit.Enabled = false;
                    this.txtUpperLimit.Enabled = false;

                    this.btnUp.Enabled = false;
                    this.btnDown.Enabled = false;

                    // Clearing the table empties the bound grid as well.
                    this._dtActuals.Clear();

                    //To Enable the tree nodes
                    Stack<Infragistics.Win.UltraWinTree.UltraTreeNode> stStackNode = new Stack<Infragistics.Win.UltraWinTree.UltraTreeNode>(this.treeDevice.Nodes.OfType<Infragistics.Win.UltraWinTree.UltraTreeNode>());

                    while (stStackNode.Count > 0)
                    {
                        //Pop a node and Push its child.
                        Infragistics.Win.UltraWinTree.UltraTreeNode curNode = stStackNode.Pop();
                        // Every node is enabled, roots included, since no actual remains in the
                        // grid.
                        curNode.Enabled = true;

                        foreach (Infragistics.Win.UltraWinTree.UltraTreeNode childNode in curNode.Nodes)
                        {
                            stStackNode.Push(childNode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Info, "ActualsSelectionDialog.btnClear_Click", "Exception:" + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, "ActualsSelectionDialog.btnClear_Click");
            }
        }

        /// <summary>
        /// A double-click in the tree runs the same path as the Add button, acting on the current
        /// tree selection.
        /// </summary>
        private void treeDevice_DoubleClick(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.Info, "ActualsSelectionDialog.treeDevice_DoubleClick");
            try
            {
                this.btnAdd_Click(sender, e);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Info, "ActualsSelectionDialog.treeDevice_DoubleClick", "Exception:" + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, "ActualsSelectionDialog.treeDevice_DoubleClick");
            }
        }

        /// <summary>
        /// Sets the selected rows back to the system window text and background colors, in both
        /// their appearance and their stored ARGB values.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        { 
            TraceMe.Entry(TraceLevel.Info, "ActualsSelectionDialog.btnReset_Click");

            try
            {
                if (this.gridActualPane.Selected.Rows.Count < 1)
                {
                    return;
                }

                // To avoid the color property changed event 
                this.gridActualPane.AfterSelectChange -= new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.gridActualPane_AfterSelectChange);

                // The color reset is applied only when at least one row is selected.
                if (this.gridActualPane.Selected.Rows.Count > 0)
                {
                    // The defaults are the system WindowText and Window colors, the same ones
                    // UpdateGrid gives newly added rows.
                    Color foreground = Color.FromKnownColor(KnownColor.WindowText);
                    Color background = Color.FromKnownColor(KnownColor.Window);

                    foreach (Infragistics.Win.UltraWinGrid.UltraGridRow rowChanged in this.gridActualPane.Selected.Rows)
                    {                                            
                        //To update the grid row appearance
                        rowChanged.Appearance.ForeColor = foreground;                           
                        rowChanged.Appearance.BackColor = background;  

                        //To Update the actual dataset
                        ((DataRowView)rowChanged.ListObject).Row.SetField("ForeColor", foreground.ToArgb());
                        ((DataRowView)rowChanged.ListObject).Row.SetField("BackColor", background.ToArgb());
                    }
                    
                    // Band-level selected and active colors are cleared so the selection highlight
                    // stops showing the old custom colors.
                    this.gridActualPane.DisplayLayout.Bands[0].Override.SelectedRowAppearance.Reset();
                    this.gridActualPane.DisplayLayout.Bands[0].Override.ActiveRowAppearance.Reset();                    
                }
                
                // Copies the reset colors into the first cell's selected appearance of each
                // selected row, so a selected row shows the new colors.
                this.UpdateSelectedCellAppearance(this.gridActualPane.Selected.Rows.OfType<Infragistics.Win.UltraWinGrid.UltraGridRow>());
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Info, "ActualsSelectionDialog.btnReset_Click", "Exception:" + ex.Message);
            }
            finally
            {   
                TraceMe.Exit(TraceLevel.Info, "ActualsSelectionDialog.btnReset_Click");
                this.gridActualPane.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.gridActualPane_AfterSelectChange);
            }
        }

        /// <summary>
        /// Moves the single selected row up by one position in the grid.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.Info, "ActualsSelectionDialog.btnUp_Click");
            try
            {
                // Only one selected row can move, and row 0 stays put; the new position becomes
                // the Sort value only when OK is pressed.
                if (this.gridActualPane.Selected.Rows.Count == 1 && this.gridActualPane.ActiveRow.Index != 0)
                {
                    this.gridActualPane.Rows.Move(this.gridActualPane.ActiveRow, this.gridActualPane.ActiveRow.Index - 1);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Info, "ActualsSelectionDialog.btnUp_Click", "Exception:" + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, "ActualsSelectionDialog.btnUp_Click");
            }
        }

        /// <summary>
        /// Moves the single selected row down by one position in the grid.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.Info, "ActualsSelectionDialog.btnDown_Click");
            try
            {
                // The last row, at index Rows.Count - 1, cannot move further down.
                if (this.gridActualPane.Selected.Rows.Count == 1 && this.gridActualPane.ActiveRow.Index < this.gridActualPane.Rows.Count - 1)
                {
                    this.gridActualPane.Rows.Move(this.gridActualPane.ActiveRow, this.gridActualPane.ActiveRow.Index + 1);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Info, "ActualsSelectionDialog.btnDown_Click", "Exception:" + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, "ActualsSelectionDialog.btnDown_Click");
            }
        }

        /// <summary>
        /// Moves the single selected row to the top by stepping it up one position at a time.
        /// </summary>
        private void btnMoveTop_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.Info, "ActualsSelectionDialog.btnMoveTop_Click");
            try
            {
                if (this.gridActualPane.Selected.Rows.Count == 1 && this.gridActualPane.ActiveRow.Index != 0)
                {
                    // The loop runs once per position above the row; for example, a row at index 3
                    // takes 3 single moves to reach index 0.
                    for (int i = this.gridActualPane.ActiveRow.Index; i > 0; i--)
                    {
                        this.gridActualPane.Rows.Move(this.gridActualPane.ActiveRow, this.gridActualPane.ActiveRow.Index - 1);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Info, "ActualsSelectionDialog.btnMoveTop_Click", "Exception:" + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, "ActualsSelectionDialog.btnMoveTop_Click");
            }
        }

        /// <summary>
        /// Enables or disables the editing controls based on how many rows are selected, and loads
        /// the limits and colors of a single selected row.
        /// </summary>
        private void gridActualPane_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
        {
            TraceMe.Entry(TraceLevel.Info, "ActualsSelectionDialog.gridActualPane_AfterSelectChange");
            // Start empty so that multiple or no selection, or a row without limits, leaves both
            // limit boxes blank.
            string strLowerLimit = "";
            string strUpperLimit = "";

            // Both groups start disabled, and only the single-row branch enables them again.
            this.grpConditionalFormatting.Enabled = false;
            this.gbColorFormating.Enabled = false;

            try
            {
                // With several rows selected, moving and limits are turned off; only Reset, Remove
                // and the color buttons can act on all of them.
                if (this.gridActualPane.Selected.Rows.Count > 1)
                {
                    this.btnUp.Enabled = false;
                    this.btnDown.Enabled = false;
                    this.btnMoveTop.Enabled = false;

                    this.txtLowerLimit.Enabled = false;
                    this.txtUpperLimit.Enabled = false;

                    // Clearing the active row keeps one row's colors from being used as the
                    // highlight for the whole selection.
                    this.gridActualPane.ActiveRow = null;

                    this.gridActualPane.DisplayLayout.Bands[0].Override.SelectedRowAppearance.Reset();
                    this.gridActualPane.DisplayLayout.Bands[0].Override.ActiveRowAppearance.Reset();
                }
                else if (this.gridActualPane.Selected.Rows.Count == 1)
                {
                    // With exactly one row selected, all editing controls apply to that row.
                    Infragistics.Win.UltraWinGrid.UltraGridRow row = this.gridActualPane.Selected.Rows[0];
                    
                    //Enabling buttons
                    this.btnUp.Enabled = true;
                    this.btnDown.Enabled = true;
                    this.btnMoveTop.Enabled = true;

                    this.txtLowerLimit.Enabled = true;
                    this.txtUpperLimit.Enabled = true;
                    
                    this.gbColorFormating.Enabled = true;

                    // The typed ActualsRow gives null checks for the nullable limit columns and
                    // access to AllowLimit.
                    DSActuals.ActualsRow dr = (DSActuals.ActualsRow)((DataRowView)row.ListObject).Row;
                    //Cleaning the limit text boxes 
                    strLowerLimit = strUpperLimit = string.Empty;
                    
                    //To Enable textbox if row is a value row
                    if (dr.AllowLimit)
                    {
                        // Only rows marked AllowLimit can take limits; other rows keep the limit
                        // group disabled and both boxes empty.
                        this.grpConditionalFormatting.Enabled = true;

                        if (!dr.IsLowerLimitNull())
                        {
                            // Decimal values are turned into text with the current culture, the
                            // same culture TryParse uses when the text is read back.
                            strLowerLimit = ((DataRowView)row.ListObject).Row.Field<decimal?>("LowerLimit").ToString();
                        }

                        if (!dr.IsUpperLimitNull())
                        {
                            strUpperLimit = ((DataRowView)row.ListObject).Row.Field<decimal?>("UpperLimit").ToString();
                        }
                    }
                    
                    //To Update the appearance of the selected row in the actual grid
                    Color fore = Color.FromArgb(dr.ForeColor);
                    // The row's own colors are copied into the band's selected and active
                    // appearances, so the highlight shows how the row will look.
                    Color backP = Color.FromArgb(dr.BackColor);

                    this.gridActualPane.DisplayLayout.Bands[0].Override.ActiveRowAppearance.BackColor = backP;
                    this.gridActualPane.DisplayLayout.Bands[0].Override.SelectedRowAppearance.BackColor = backP;

                    this.gridActualPane.DisplayLayout.Bands[0].Override.ActiveRowAppearance.ForeColor = fore;
                    this.gridActualPane.DisplayLayout.Bands[0].Override.SelectedRowAppearance.ForeColor = fore;
                }
                else if (this.gridActualPane.Selected.Rows.Count == 0)
                {
                    // With no selection, the band highlight colors are cleared.
                    this.gridActualPane.DisplayLayout.Bands[0].Override.SelectedRowAppearance.Reset();
                    this.gridActualPane.DisplayLayout.Bands[0].Override.ActiveRowAppearance.Reset();
                }

                //Setting the text boxes
                this.txtLowerLimit.Text = strLowerLimit;
                // Setting the text fires the TextChanged handlers, which check the selection count
                // and write the values back into the selected row.
                this.txtUpperLimit.Text = strUpperLimit;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Info, "ActualsSelectionDialog.gridActualPane_AfterSelectChange", "Exception:" + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, "ActualsSelectionDialog.gridActualPane_AfterSelectChange");
            }
        }

        /// <summary>
        /// A double-click on a grid row runs the Remove path for the current selection.
        /// </summary>
        private void gridActualPane_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
        {
            TraceMe.Entry(TraceLevel.Info, "ActualsSelectionDialog.gridActualPane_DoubleClickRow");
            try
            {
                // The double-clicked row is in the grid's selection by this point, so Remove
                // deletes it along with any other selected rows.
                this.btnRemove_Click(sender, e);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Info, "ActualsSelectionDialog.gridActualPane_DoubleClickRow", "Exception:" + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, "ActualsSelectionDialog.gridActualPane_DoubleClickRow");
            }
        }

        /// <summary>
        /// Applies one chosen text color to every selected row, in both the grid appearance and the
        /// stored ForeColor value.
        /// </summary>
        private void btnForeColor_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.Info, "ActualsSelectionDialog.btnForeColor_Click");
            try
            {
                if (this.gridActualPane.Selected.Rows.Count < 1)
                {
                    return;
                }

                // Using the first selected row to initialize the color in ColorDialog 
                Infragistics.Win.UltraWinGrid.UltraGridRow selectedRow = this.gridActualPane.Selected.Rows[0];

                // The dialog opens on the first selected row's current text color.
                _cd.Color = selectedRow.Appearance.ForeColor;
                _cd.AnyColor = true;

                // Cancelling the color dialog leaves all rows unchanged.
                if (_cd.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }

                foreach (Infragistics.Win.UltraWinGrid.UltraGridRow rowChanged in this.gridActualPane.Selected.Rows)
                {
                    // The stored value is read back from the appearance just set, so the table and
                    // the grid show the same color.
                    rowChanged.Appearance.ForeColor = _cd.Color;
                    //To Update the actual dataset
                    ((DataRowView)rowChanged.ListObject).Row.SetField("ForeColor", rowChanged.Appearance.ForeColor.ToArgb());
                }

                // The band highlight is updated as well, so the selected rows show the new color
                // at once.
                this.gridActualPane.DisplayLayout.Bands[0].Override.ActiveRowAppearance.ForeColor = _cd.Color;
                this.gridActualPane.DisplayLayout.Bands[0].Override.SelectedRowAppearance.ForeColor = _cd.Color;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Info, "ActualsSelectionDialog.btnForeColor_Click", "Exception:" + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, "ActualsSelectionDialog.btnForeColor_Click");
            }
        }

        /// <summary>
        /// Same flow as btnForeColor_Click, applied to the background color and the BackColor
        /// column.
        /// </summary>
        private void btnBackColor_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.Info, "ActualsSelectionDialog.btnBackColor_Click");
            try
            {
                if (this.gridActualPane.Selected.Rows.Count < 1)
                {
                    return;
                }

                // Using the first selected row to initialize the color in ColorDialog 
                Infragistics.Win.UltraWinGrid.UltraGridRow selectedRow = this.gridActualPane.Selected.Rows[0];

                // The dialog opens on the first selected row's current background color.
                _cd.Color = selectedRow.Appearance.BackColor;
                _cd.AnyColor = true;

                if (_cd.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }

                foreach (Infragistics.Win.UltraWinGrid.UltraGridRow rowChanged in this.gridActualPane.Selected.Rows)
                {
                    rowChanged.Appearance.BackColor = _cd.Color;
                    ((DataRowView)rowChanged.ListObject).Row.SetField("BackColor", _cd.Color.ToArgb());
                }

                // The band highlight background follows the new color so the selected rows show it
                // at once.
                this.gridActualPane.DisplayLayout.Bands[0].Override.ActiveRowAppearance.BackColor = _cd.Color;
                this.gridActualPane.DisplayLayout.Bands[0].Override.SelectedRowAppearance.BackColor = _cd.Color;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Info, "ActualsSelectionDialog.btnBackColor_Click", "Exception:" + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, "ActualsSelectionDialog.btnBackColor_Click");
            }
        }

        /// <summary>
        /// Validates both limit boxes and writes the lower limit into the single selected row as
        /// the user types.
        /// </summary>
        private void txtLowerLimit_TextChanged(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.Info, "ActualsSelectionDialog.txtLowerLimit_TextChanged");
            try
            {
                // If more than one row is selected then contition formatting applied only for the first Selected row 
                if (this.gridActualPane.Selected.Rows.Count < 1 || this.gridActualPane.Selected.Rows.Count > 1)
                {
                    // Limits are written only when exactly one row is selected.
                    return;
                }

                // Validation reads both boxes and drives the OK button, so any invalid text in
                // either box disables OK.
                Infragistics.Win.UltraWinGrid.UltraGridRow selectedRow = this.gridActualPane.Selected.Rows[0];
                // Update the actual grid changes
                if (ValidateSelectedRow(new Infragistics.Win.UltraWinGrid.UltraGridRow[] { selectedRow }))
                {
                    this.btnOk.Enabled = true;
                }
                else
                {
                    this.btnOk.Enabled = false;
                }
                //To avoid the nullable exception for the decimal? setfield
                if (string.IsNullOrEmpty(this.txtLowerLimit.Text))
                {
                    ((DSActuals.ActualsRow)((DataRowView)selectedRow.ListObject).Row).SetLowerLimitNull();
                }
                else
                {
                    decimal tmpLowerLimit;
                    // Text that does not parse leaves the row's previous lower limit as it was;
                    // empty text stores a null limit instead.
                    if (Decimal.TryParse(txtLowerLimit.Text, out tmpLowerLimit))
                    {
                        ((DataRowView)selectedRow.ListObject).Row.SetField("LowerLimit", tmpLowerLimit);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Info, "ActualsSelectionDialog.txtLowerLimit_TextChanged", "Exception:" + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, "ActualsSelectionDialog.txtLowerLimit_TextChanged");
            }
        }

        /// <summary>
        /// Same flow as txtLowerLimit_TextChanged, applied to the upper limit.
        /// </summary>
        private void txtUpperLimit_TextChanged(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.Info, "ActualsSelectionDialog.txtUpperLimit_TextChanged");
            try
            {
                // If more than one row is selected then contition formatting applied only for the first Selected row 
                if (this.gridActualPane.Selected.Rows.Count < 1 || this.gridActualPane.Selected.Rows.Count > 1)
                {
                    return;
                }

                decimal upperValue;
                Infragistics.Win.UltraWinGrid.UltraGridRow selectedRow = this.gridActualPane.Selected.Rows[0];
                // Update the actual grid changes

                if (ValidateSelectedRow(new Infragistics.Win.UltraWinGrid.UltraGridRow[] { selectedRow }))
                {
                    // OK is enabled again only when both boxes pass validation together.
                    this.btnOk.Enabled = true;
                }
                else
                {
                    this.btnOk.Enabled = false;
                }
                //To avoid the nullable exception for the decimal? setfield
                if (string.IsNullOrEmpty(this.txtUpperLimit.Text))
                {
                    ((DSActuals.ActualsRow)((DataRowView)selectedRow.ListObject).Row).SetUpperLimitNull();
                }
                else if (decimal.TryParse(txtUpperLimit.Text, out upperValue))
                {
                    ((DataRowView)selectedRow.ListObject).Row.SetField("UpperLimit", upperValue);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Info, "ActualsSelectionDialog.txtUpperLimit_TextChanged", "Exception:" + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, "ActualsSelectionDialog.txtUpperLimit_TextChanged");
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// To Update the grid with newly added rows
        /// </summary>
        private List<DSActuals.ActualsRow> UpdateGrid()
        {
            // Copies the actuals behind the selected tree leaves into the grid table and returns
            // the rows added; it returns null when nothing is selected or the first selected node
            // has children.
            TraceMe.Entry(TraceLevel.Info, "ActualsSelectionDialog.UpdateGrid");
            try
            {
                if (this.treeDevice.SelectedNodes.Count < 1)
                {
                    return null;
                }

                // If Current root node has child.
                if (this.treeDevice.SelectedNodes[0].HasNodes)
                {
                    // Only the first selected node is checked here; btnAdd_Click has already
                    // refused a selection that includes any node with children.
                    return null;
                }

                // The field is rebuilt on each call, so it only ever holds the rows from the
                // latest Add.
                this.addedRows = new List<DSActuals.ActualsRow>();

                // Adding the Actual info to Actuals dataset ( which updates the actuals pane).

                foreach (Infragistics.Win.UltraWinTree.UltraTreeNode selectedNode in this.treeDevice.SelectedNodes)
                {
                    //Assume this is the node which has Actual Info

                    //Find the Actual from ActualsDataSet
                    DSActuals.ActualsRow dr = (DSActuals.ActualsRow)(this._treeActuals.Rows.Find(selectedNode.Key) as DataRow);

                    //Check if Actual is found
                    if (dr != null)
                    {
                        //Setting the default colors to the new Rows
                        Color tempFore = Color.FromKnownColor(KnownColor.WindowText);
                        // New rows start with the system default colors for both the value and the
                        // row, written as ARGB ints.
                        Color tempBack = Color.FromKnownColor(KnownColor.Window);
                        // These colors are written into the row in the tree table before it is
                        // copied, so the tree table keeps the same defaults.
                        dr.ValueForeColor = tempFore.ToArgb();
                        dr.ValueBackColor = tempBack.ToArgb();
                        dr.ForeColor = tempFore.ToArgb();
                        dr.BackColor = tempBack.ToArgb();

                        // The tree-table row itself goes into the list; btnAdd_Click compares grid
                        // rows to these same row references when it selects the new rows.
                        this.addedRows.Add(dr);
                        // ImportRow copies the row into the grid table, and AcceptChanges then
                        // commits it so it counts as unchanged.
                        this._dtActuals.ImportRow(dr);
                        this._dtActuals.AcceptChanges();

                        // The imported row shows up as the grid's last row; with 4 rows after the
                        // import, row 3 is selected and activated.
                        int curRowCount = this.gridActualPane.Rows.Count;
                        this.gridActualPane.Rows[curRowCount - 1].Selected = true; //To Set the last row selected
                        this.gridActualPane.Rows[curRowCount - 1].Activated = true; //To set the cell of the last row as active
                    }
                }

                // To Display theactual info in the grid 
                this.gridActualPane.ActiveRowScrollRegion.Scroll(Infragistics.Win.UltraWinGrid.RowScrollAction.Bottom);

                // An empty list is returned when no selected key matched a row in the tree table.
                return this.addedRows;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Info, "ActualsSelectionDialog.UpdateGrid", "Exception:" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, "ActualsSelectionDialog.UpdateGrid");
            }
        }

        /// <summary>
        /// To Update the selected cell appearance
        /// </summary>
        /// <param name="gridRows"> selected rows enumerable</param>
        private void UpdateSelectedCellAppearance(IEnumerable<Infragistics.Win.UltraWinGrid.UltraGridRow> gridRows)
        {
            // Copies each given row's stored colors into its first cell's selected appearance,
            // with the active cell cleared first.
            TraceMe.Entry(TraceLevel.Info, "ActualsSelectionDialog.UpdateSelectedCellAppearance");
            try
            {
                // Clearing the active cell lets the selected colors show instead of the active
                // cell's highlight.
                this.gridActualPane.ActiveCell = null;

                foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in gridRows)
                { 
                    DSActuals.ActualsRow dtRow = (DSActuals.ActualsRow)((DataRowView)row.ListObject).Row;
                    // Only the first cell is updated, since that cell holds the column shown in
                    // the grid.
                    row.Cells[0].SelectedAppearance.BackColor = Color.FromArgb(dtRow.BackColor);
                    row.Cells[0].SelectedAppearance.ForeColor = Color.FromArgb(dtRow.ForeColor);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Info, "ActualsSelectionDialog.UpdateSelectedCellAppearance", "Exception:" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, "ActualsSelectionDialog.UpdateSelectedCellAppearance");
            }
        }
        
        /// <summary>
        /// To validate the user's input
        /// </summary>
        /// <param name="gridRows"> selected rows enumerable</param>
        /// <returns>to pass/fail user input validation</returns>
        private bool ValidateSelectedRow(IEnumerable<Infragistics.Win.UltraWinGrid.UltraGridRow> gridRows)
        {
            // Checks the two limit boxes and shows errors next to them; it returns false when any
            // rule fails and true otherwise.
            TraceMe.Entry(TraceLevel.Info, "ActualsSelectionDialog.ValidateSelectedRow");
            bool validateRes = true;

            try
            {
                // Errors from the previous check are cleared first, so only the current text's
                // problems are shown.
                errorLimits.Clear();
                foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in gridRows)
                {
                    //Validation pass
                    bool lowLimitNull = string.IsNullOrEmpty(txtLowerLimit.Text);
                    // The rules read the text boxes, not the rows, so each row gives the same
                    // result; an empty list returns true.
                    bool upLimitNull = string.IsNullOrEmpty(txtUpperLimit.Text);

                    // Both limits are not empty then only we need to have checking since they are optional fields.
                    if (!lowLimitNull || !upLimitNull)
                    {
                        decimal lowerLimit = 0;
                        // Empty text counts as valid; text that does not parse fails and leaves
                        // the value at 0, so for "abc" only the not-numeric error appears.
                        bool bRange1 = (lowLimitNull) || (decimal.TryParse(txtLowerLimit.Text, out lowerLimit)) ? true : false;

                        decimal upperLimit = 0;
                        bool bRange2 = (upLimitNull) || (decimal.TryParse(txtUpperLimit.Text, out upperLimit)) ? true : false;

                        if (!bRange1)
                        {
                            errorLimits.SetError(txtLowerLimit, Resources.LowLimitNotNumeric);
                            validateRes = false;
                        }

                        if (!bRange2)
                        {
                            errorLimits.SetError(txtUpperLimit, Resources.UpLimitNotNumeric);
                            validateRes = false;
                        }

                        // Negative values fail; for example, "-1" shows the cannot-be-negative
                        // error next to the lower box.
                        if ((!lowLimitNull) && lowerLimit < 0)
                        {
                            errorLimits.SetError(txtLowerLimit, Resources.LimitCanNotNegative);
                            validateRes = false;
                        }

                        if ((!upLimitNull) && upperLimit < 0)
                        {
                            errorLimits.SetError(txtUpperLimit, Resources.LimitCanNotNegative);
                            validateRes = false;
                        }
                        
                        // When both limits are filled, the lower one must not exceed the upper
                        // one; for example, 5 and 2 fail while 2 and 2 pass.
                        if (!lowLimitNull && !upLimitNull && (lowerLimit > upperLimit))
                        { 
                            errorLimits.SetError(txtLowerLimit, Resources.LowLimitLessThanUpLimit);
                            validateRes = false;
                        }
                    }
                }
                // All checks run even after one fails, so both boxes can show errors at the same
                // time.
                return validateRes;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Info, "ActualsSelectionDialog.ValidateSelectedRow", "Exception:" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, "ActualsSelectionDialog.ValidateSelectedRow");
            }
        }

        /// <summary>
        /// To handle the help requests from buttons and control
        /// </summary>
        /// <param name="sender">object triggers the event</param>
        /// <param name="e">Event Args</param>
        private void HelpRequestedEventHandler(object sender, HelpEventArgs e)
        {
            // Opens the help topic mapped to the control that asked for help, or shows a
            // help-unavailable message.
            TraceMe.Entry(TraceLevel.Warning, "ActualsPaneControl.HelpRequestedEventHandler");
            try
            {
                string helpId;
                
                // Help opens only when the control has a non-empty help ID and the help file
                // exists; any other case falls to the message.
                if (this._helpIDMappings.TryGetValue(sender as Control, out helpId) && !string.IsNullOrEmpty(helpId) && File.Exists(this._systemHelper.GetAcqHelpFile()))
                {
                    Help.ShowHelp(sender as Control, this._systemHelper.GetAcqHelpFile(), HelpNavigator.TopicId, helpId);
                }
                else
                {
                    MessageBox.Show(this, Resources.HelpUnavailable, Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // Marking the event handled stops the request from reaching parent controls.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Warning, "Exception:ActualsPaneControl.HelpRequestedEventHandler", ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Warning, "Exit:ActualsPaneControl.HelpRequestedEventHandler");
            }
        }

        /// <summary>
        /// Gets the xml element from the xml string for the given XPath
        /// </summary>
        /// <param name="HelpXMLPath">HelpXML String</param>
        /// <param name="xPath">xpath to the node</param>
        /// <returns>XmlElement</returns>
        private XmlElement GetXMLElement(string HelpXMLPath, string xPath)
        {
            // Parses the XML string passed in and returns the first node matching xPath as an
            // element, or null when nothing matches.
            TraceMe.Entry(TraceLevel.Warning, "ActualsPaneControl.GetXMLElement");
            XmlElement xmlHelp = null;
            try
            {
                XmlDocument xmlFile = new XmlDocument();
                // With no resolver set, external resources named in the XML, such as DTDs, are not
                // loaded.
                xmlFile.XmlResolver = null;
                // The parameter is loaded as XML content, so it must hold the document text
                // itself, not a file path.
                xmlFile.LoadXml(HelpXMLPath);
                // A match that is not an element also gives null here.
                xmlHelp = xmlFile.SelectSingleNode(xPath) as XmlElement;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Warning, "Exception:ActualsPaneControl.GetXMLElement", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Warning, "Exit:ActualsPaneControl.GetXMLElement");
            }
            return xmlHelp;
        }
        #endregion

        #region Windows Code(View Designer Components)

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container holds the components that were created with it, such as the
            // tooltip and error provider, and disposing it releases them.
            if (disposing && (this.components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActualsSelectionDialog));
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn1 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Parameter");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn2 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Value");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn3 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("ForeColor");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn4 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("BackColor");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn5 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("LowerLimit");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn6 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("UpperLimit");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn7 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("ValueForeColor");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn8 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("ValueBackColor");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn9 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Parameter");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn10 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Value");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn11 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Sort");
            Infragistics.Win.UltraWinTree.Override override1 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Parameter");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Sort", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ForeColor");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BackColor");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LowerLimit");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UpperLimit");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ValueForeColor");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ValueBackColor");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UniqueId", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ActualId", 1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DeviceId", 2);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Selected", 3);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DisplayName", 4);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Unit", 5);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ActualValue", 6);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AllowLimit", 7);
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.ultraDataSource2 = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this.btnClear = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.ultraDataSource1 = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this.gbParameters = new System.Windows.Forms.GroupBox();
            this.treeDevice = new Infragistics.Win.UltraWinTree.UltraTree();
            this.gbSelectedParams = new System.Windows.Forms.GroupBox();
            this.gridActualPane = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.txtUpperLimit = new System.Windows.Forms.TextBox();
            this.btnBackColor = new System.Windows.Forms.Button();
            this.btnForeColor = new System.Windows.Forms.Button();
            this.txtLowerLimit = new System.Windows.Forms.TextBox();
            this.gbColorFormating = new System.Windows.Forms.GroupBox();
            this.grpConditionalFormatting = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.errorLimits = new System.Windows.Forms.ErrorProvider(this.components);
            this.btnMoveTop = new System.Windows.Forms.Button();
            this.ultraDataSource3 = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ultraDataSource2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDataSource1)).BeginInit();
            this.gbParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeDevice)).BeginInit();
            this.gbSelectedParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridActualPane)).BeginInit();
            this.gbColorFormating.SuspendLayout();
            this.grpConditionalFormatting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorLimits)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDataSource3)).BeginInit();
            this.SuspendLayout();
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnReset
            // 
            resources.ApplyResources(this.btnReset, "btnReset");
            this.btnReset.Name = "btnReset";
            this.toolTip.SetToolTip(this.btnReset, resources.GetString("btnReset.ToolTip"));
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // ultraDataSource2
            //
            ultraDataSource2.Band.Columns.AddRange(new object[] { ultraDataColumn1, ultraDataColumn2, ultraDataColumn3, ultraDataColumn4, ultraDataColumn5, ultraDataColumn6, ultraDataColumn7, ultraDataColumn8 });
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Name = "btnClear";
            this.toolTip.SetToolTip(this.btnClear, resources.GetString("btnClear.ToolTip"));
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.toolTip.SetToolTip(this.btnCancel, resources.GetString("btnCancel.ToolTip"));
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.toolTip.SetToolTip(this.btnOk, resources.GetString("btnOk.ToolTip"));
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnUp
            // 
            resources.ApplyResources(this.btnUp, "btnUp");
            this.btnUp.Name = "btnUp";
            this.toolTip.SetToolTip(this.btnUp, resources.GetString("btnUp.ToolTip"));
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.Name = "btnDown";
            this.toolTip.SetToolTip(this.btnDown, resources.GetString("btnDown.ToolTip"));
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // ultraDataSource1
            //
            ultraDataSource1.Band.Columns.AddRange(new object[] { ultraDataColumn9, ultraDataColumn10, ultraDataColumn11 });
            // 
            // gbParameters
            // 
            this.gbParameters.Controls.Add(this.treeDevice);
            resources.ApplyResources(this.gbParameters, "gbParameters");
            this.gbParameters.Name = "gbParameters";
            this.gbParameters.TabStop = false;
            // 
            // treeDevice
            // 
            this.treeDevice.ColumnSettings.AllowSorting = Infragistics.Win.DefaultableBoolean.True;
            resources.ApplyResources(this.treeDevice, "treeDevice");
            this.treeDevice.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.treeDevice.Name = "treeDevice";
            this.treeDevice.NodeConnectorColor = System.Drawing.SystemColors.ControlDark;
            override1.CellClickAction = Infragistics.Win.UltraWinTree.CellClickAction.Editable;
            override1.SelectionType = Infragistics.Win.UltraWinTree.SelectType.Extended;
            this.treeDevice.Override = override1;
            this.treeDevice.DoubleClick += new System.EventHandler(this.treeDevice_DoubleClick);
            // 
            // gbSelectedParams
            // 
            this.gbSelectedParams.BackColor = System.Drawing.SystemColors.Control;
            this.gbSelectedParams.Controls.Add(this.gridActualPane);
            resources.ApplyResources(this.gbSelectedParams, "gbSelectedParams");
            this.gbSelectedParams.Name = "gbSelectedParams";
            this.gbSelectedParams.TabStop = false;
            // 
            // gridActualPane
            // 
            appearance14.BackColor = System.Drawing.SystemColors.Window;
            appearance14.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.gridActualPane.DisplayLayout.Appearance = appearance14;
            ultraGridColumn1.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            ultraGridColumn1.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            ultraGridColumn1.AutoEdit = false;
            ultraGridColumn1.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            ultraGridColumn1.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn1.Header.Caption = resources.GetString("resource.Caption");
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 353;
            ultraGridColumn2.AutoEdit = false;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Hidden = true;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Hidden = true;
            ultraGridColumn3.SortComparisonType = Infragistics.Win.UltraWinGrid.SortComparisonType.CaseInsensitive;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Hidden = true;
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn5.Hidden = true;
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridColumn6.Hidden = true;
            ultraGridColumn6.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
            ultraGridColumn7.Header.VisiblePosition = 6;
            ultraGridColumn7.Hidden = true;
            ultraGridColumn7.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
            ultraGridColumn8.Header.VisiblePosition = 7;
            ultraGridColumn8.Hidden = true;
            ultraGridColumn9.Header.VisiblePosition = 8;
            ultraGridColumn9.Hidden = true;
            ultraGridColumn10.Header.VisiblePosition = 9;
            ultraGridColumn10.Hidden = true;
            ultraGridColumn11.Header.VisiblePosition = 10;
            ultraGridColumn11.Hidden = true;
            ultraGridColumn12.Header.VisiblePosition = 11;
            ultraGridColumn12.Hidden = true;
            ultraGridColumn13.DataType = typeof(bool);
            ultraGridColumn13.Header.VisiblePosition = 12;
            ultraGridColumn13.Hidden = true;
            ultraGridColumn14.Header.Caption = resources.GetString("resource.Caption1");
            ultraGridColumn14.Header.VisiblePosition = 13;
            ultraGridColumn14.Hidden = true;
            ultraGridColumn14.Width = 350;
            ultraGridColumn15.Header.VisiblePosition = 14;
            ultraGridColumn15.Hidden = true;
            ultraGridColumn16.Header.VisiblePosition = 15;
            ultraGridColumn16.Hidden = true;
            ultraGridColumn17.Header.VisiblePosition = 16;
            ultraGridColumn17.Hidden = true;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9,
            ultraGridColumn10,
            ultraGridColumn11,
            ultraGridColumn12,
            ultraGridColumn13,
            ultraGridColumn14,
            ultraGridColumn15,
            ultraGridColumn16,
            ultraGridColumn17});
            ultraGridBand1.GroupHeadersVisible = false;
            ultraGridBand1.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.FloatingSolid;
            ultraGridBand1.Override.BorderStyleFilterCell = Infragistics.Win.UIElementBorderStyle.FloatingSolid;
            ultraGridBand1.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
            appearance9.BorderColor = System.Drawing.Color.Black;
            appearance9.BorderColor2 = System.Drawing.Color.Black;
            appearance9.BorderColor3DBase = System.Drawing.Color.Black;
            ultraGridBand1.Override.SelectedCellAppearance = appearance9;
            appearance1.BorderColor = System.Drawing.Color.Black;
            appearance1.BorderColor2 = System.Drawing.Color.Black;
            ultraGridBand1.Override.SelectedRowAppearance = appearance1;
            ultraGridBand1.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            ultraGridBand1.Override.SummaryFooterSpacingAfter = 0;
            ultraGridBand1.Override.SummaryFooterSpacingBefore = 0;
            this.gridActualPane.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.gridActualPane.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridActualPane.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance10.BorderColor = System.Drawing.SystemColors.Window;
            this.gridActualPane.DisplayLayout.GroupByBox.Appearance = appearance10;
            appearance2.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridActualPane.DisplayLayout.GroupByBox.BandLabelAppearance = appearance2;
            this.gridActualPane.DisplayLayout.GroupByBox.Hidden = true;
            appearance7.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance7.BackColor2 = System.Drawing.SystemColors.Control;
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance7.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridActualPane.DisplayLayout.GroupByBox.PromptAppearance = appearance7;
            this.gridActualPane.DisplayLayout.MaxColScrollRegions = 1;
            this.gridActualPane.DisplayLayout.MaxRowScrollRegions = 1;
            this.gridActualPane.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.FloatingSolid;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            this.gridActualPane.DisplayLayout.Override.CardAreaAppearance = appearance11;
            appearance8.BorderColor = System.Drawing.Color.Transparent;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridActualPane.DisplayLayout.Override.CellAppearance = appearance8;
            this.gridActualPane.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.gridActualPane.DisplayLayout.Override.CellPadding = 0;
            appearance3.BackColor = System.Drawing.SystemColors.Control;
            appearance3.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance3.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance3.BorderColor = System.Drawing.SystemColors.Window;
            this.gridActualPane.DisplayLayout.Override.GroupByRowAppearance = appearance3;
            resources.ApplyResources(appearance6, "appearance28");
            this.gridActualPane.DisplayLayout.Override.HeaderAppearance = appearance6;
            this.gridActualPane.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
            this.gridActualPane.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsVista;
            appearance12.BorderColor = System.Drawing.Color.Black;
            this.gridActualPane.DisplayLayout.Override.MergedCellAppearance = appearance12;
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            this.gridActualPane.DisplayLayout.Override.RowAppearance = appearance13;
            appearance4.BorderColor = System.Drawing.Color.DarkOrange;
            this.gridActualPane.DisplayLayout.Override.RowSelectorHeaderAppearance = appearance4;
            this.gridActualPane.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridActualPane.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.Standard;
            this.gridActualPane.DisplayLayout.Override.RowSpacingBefore = 1;
            appearance5.BackColor = System.Drawing.Color.White;
            appearance5.BorderColor = System.Drawing.Color.Black;
            appearance5.BorderColor2 = System.Drawing.Color.Black;
            appearance5.BorderColor3DBase = System.Drawing.Color.Black;
            appearance5.ForeColor = System.Drawing.Color.Black;
            this.gridActualPane.DisplayLayout.Override.SelectedCellAppearance = appearance5;
            appearance15.BorderColor = System.Drawing.Color.Black;
            appearance15.BorderColor2 = System.Drawing.Color.Black;
            appearance15.BorderColor3DBase = System.Drawing.Color.Black;
            this.gridActualPane.DisplayLayout.Override.SelectedRowAppearance = appearance15;
            this.gridActualPane.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridActualPane.DisplayLayout.Override.ShowInkButton = Infragistics.Win.ShowInkButton.WhenEditable;
            appearance16.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridActualPane.DisplayLayout.Override.TemplateAddRowAppearance = appearance16;
            this.gridActualPane.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridActualPane.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridActualPane.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            resources.ApplyResources(this.gridActualPane, "gridActualPane");
            this.gridActualPane.Name = "gridActualPane";
            this.gridActualPane.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.gridActualPane_AfterSelectChange);
            this.gridActualPane.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.gridActualPane_DoubleClickRow);
            // 
            // txtUpperLimit
            // 
            resources.ApplyResources(this.txtUpperLimit, "txtUpperLimit");
            this.txtUpperLimit.Name = "txtUpperLimit";
            this.toolTip.SetToolTip(this.txtUpperLimit, resources.GetString("txtUpperLimit.ToolTip"));
            this.txtUpperLimit.TextChanged += new System.EventHandler(this.txtUpperLimit_TextChanged);
            // 
            // btnBackColor
            // 
            resources.ApplyResources(this.btnBackColor, "btnBackColor");
            this.btnBackColor.Name = "btnBackColor";
            this.toolTip.SetToolTip(this.btnBackColor, resources.GetString("btnBackColor.ToolTip"));
            this.btnBackColor.UseVisualStyleBackColor = true;
            this.btnBackColor.Click += new System.EventHandler(this.btnBackColor_Click);
            // 
            // btnForeColor
            // 
            resources.ApplyResources(this.btnForeColor, "btnForeColor");
            this.btnForeColor.Name = "btnForeColor";
            this.toolTip.SetToolTip(this.btnForeColor, resources.GetString("btnForeColor.ToolTip"));
            this.btnForeColor.UseVisualStyleBackColor = true;
            this.btnForeColor.Click += new System.EventHandler(this.btnForeColor_Click);
            // 
            // txtLowerLimit
            // 
            resources.ApplyResources(this.txtLowerLimit, "txtLowerLimit");
            this.txtLowerLimit.Name = "txtLowerLimit";
            this.toolTip.SetToolTip(this.txtLowerLimit, resources.GetString("txtLowerLimit.ToolTip"));
            this.txtLowerLimit.TextChanged += new System.EventHandler(this.txtLowerLimit_TextChanged);
            // 
            // gbColorFormating
            // 
            this.gbColorFormating.Controls.Add(this.btnBackColor);
            this.gbColorFormating.Controls.Add(this.btnForeColor);
            this.gbColorFormating.Controls.Add(this.btnReset);
            resources.ApplyResources(this.gbColorFormating, "gbColorFormating");
            this.gbColorFormating.Name = "gbColorFormating";
            this.gbColorFormating.TabStop = false;
            // 
            // grpConditionalFormatting
            // 
            this.grpConditionalFormatting.Controls.Add(this.label1);
            this.grpConditionalFormatting.Controls.Add(this.label2);
            this.grpConditionalFormatting.Controls.Add(this.txtLowerLimit);
            this.grpConditionalFormatting.Controls.Add(this.txtUpperLimit);
            resources.ApplyResources(this.grpConditionalFormatting, "grpConditionalFormatting");
            this.grpConditionalFormatting.Name = "grpConditionalFormatting";
            this.grpConditionalFormatting.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // ErrorProvider
            // 
            this.errorLimits.ContainerControl = this;
            // 
            // btnMoveTop
            // 
            resources.ApplyResources(this.btnMoveTop, "btnMoveTop");
            this.btnMoveTop.Name = "btnMoveTop";
            this.btnMoveTop.UseVisualStyleBackColor = true;
            this.btnMoveTop.Click += new System.EventHandler(this.btnMoveTop_Click);
            // 
            // ActualsSelectionDialog
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnMoveTop);
            this.Controls.Add(this.grpConditionalFormatting);
            this.Controls.Add(this.gbColorFormating);
            this.Controls.Add(this.gbSelectedParams);
            this.Controls.Add(this.gbParameters);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAdd);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActualsSelectionDialog";
            this.Load += new System.EventHandler(this.ActualsSelectionDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraDataSource2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDataSource1)).EndInit();
            this.gbParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeDevice)).EndInit();
            this.gbSelectedParams.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridActualPane)).EndInit();
            this.gbColorFormating.ResumeLayout(false);
            this.grpConditionalFormatting.ResumeLayout(false);
            this.grpConditionalFormatting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorLimits)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDataSource3)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }

    #endregion
}
