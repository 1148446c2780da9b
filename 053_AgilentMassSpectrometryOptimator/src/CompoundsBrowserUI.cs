/*
 * Drives a Windows Forms window for browsing compound records in an optimizer database, using
 * hierarchical grids for compounds, a summary view, an import list and a search-column picker. The
 * constructor sets up fields, grid display settings, creation filters, menus, the toolbar and one
 * context menu shared by the grids. The form starts hidden. On load it reads the configuration,
 * opens the configured default database and refreshes each grid from it. Key handling maps F1 to a
 * help topic found through the focused control or the active tab, and maps F5 to the refresh
 * button handler. Selected and deleted records are handed back as XML strings.
 */
namespace Agilent.MassSpectrometry.Optimator.CompoundsBrowser
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.IO;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Collections;
  using System.Diagnostics;
  using System.Drawing.Printing;
  using Infragistics.Win.UltraWinGrid;
  using Infragistics.Win.UltraWinToolbars;
  using Infragistics.Win.UltraWinTabControl;
  using System.Drawing;
  using Infragistics.Win;
  using Agilent.MassSpectrometry.Optimator.Optimizer;

  using Agilent.MassSpectrometry.Optimator.Shared;
  using Agilent.MassSpectrometry.Optimator.DataSourceManager;


  /// <summary>
  /// This form will provide services to add compound name and method names to the list.
  /// </summary>
  internal partial class CompoundsBrowserUI : Form
  {
    #region Private Data
    /// <summary>
    /// Grid band levels in hierarchy order: compounds at band 0, methods under them, then precursor
    /// ions, then product ions at band 3.
    /// </summary>
    private const BAND BAND_COMPOUND = BAND.BAND_0;
    private const BAND BAND_METHOD = BAND.BAND_1;
    private const BAND BAND_PRECURSORION = BAND.BAND_2;
    private const BAND BAND_PRODUCTION = BAND.BAND_3;

    /// <summary>
    /// Data column keys for compound information. Grid and table code looks columns up by these
    /// exact strings.
    /// </summary>
    private const string OPTCMPINFO_ROWID = "RowID";
    private const string OPTCMPINFO_COMPOUND_NAME = "CompoundName";
    private const string OPTCMPINFO_FORMULA = "Formula";
    private const string OPTCMPINFO_MASS = "NominalMass";
    private const string OPTCMPINFO_PRECURSORION = "PrecursorIon";
    private const string OPTCMPINFO_FRAGMENTOR = "Fragmentor";
    private const string OPTCMPINFO_PRODUCTION = "ProductIon";
    private const string OPTCMPINFO_CE = "CollisionEnergy";
    private const string OPTCMPINFO_CELLACCELV = "CellAcceleratorVoltage";
    private const string OPTCMPINFO_ISPRIMARYMRM = "IsPrimaryMRM";
    private const string OPTCMPINFO_ISTRIGGERMRM = "IsTriggerMRM";
    private const string OPTCMPINFO_TRIGGERENTRANCEDELAYTIME = "TriggerEntranceDelayTime";
    private const string OPTCMPINFO_TRIGGERDELAYTIME = "TriggerDelayTime";
    private const string OPTCMPINFO_TRIGGERWINDOW = "TriggerWindow";
    private const string OPTCMPINFO_TRIGGERMRMTHRESHOLD = "TriggerMRMThreshold";
    private const string OPTCMPINFO_RETENSIONTIME = "RetentionTime";
    private const string OPTCMPINFO_RTWINDOW = "RTWindow";
    private const string OPTCMPINFO_VIALNUMBER = "VialNumber";
    private const string OPTCMPINFO_ABUNDANCE = "Abundance";
    private const string OPTCMPINFO_COMPOUNDID = "CompoundID";
    private const string OPTCMPINFO_SELECTED = "Selected";
    private const string OPTCMPINFO_METHODID = "ProjectMethodID";

    //TAB Name
    private const string TAB_IMPORTLIST_KEY = "ImportList";
    /// <summary>
    /// Tab keys. ProcessCmdKey compares them ordinally, so case matters, against the active tab's
    /// Key to pick a help topic.
    /// </summary>
    private const string TAB_SEARCHFILTER_KEY = "SearchFilter";

    //Fiels in Tableview
    private const string TABLEROWID_ROWIDKEY = "RowID";
    private const string TABLEROWID_DISPLAYTEXTKEY = "DisplayVlaue";

    //Context menu names
    private const string CONTEXTMENU_ADDROW_COMPOUND = "Add Compound";
    /// <summary>
    /// Captions for the context-menu add-row commands at each band level, with a default caption
    /// for any other level.
    /// </summary>
    private const string CONTEXTMENU_ADDROW_METHOD = "Add Method";
    private const string CONTEXTMENU_ADDROW_PRECURSOR = "Add Precursor Ion";
    private const string CONTEXTMENU_ADDROW_PRODUCT = "Add Product Ion";
    private const string CONTEXTMENU_ADDROW_DEFAULT = "Add Row";

    //search column list
    private const string SEARCHCOLUMNLIST_COLUMNKEY = "ColumnKey";
    /// <summary>
    /// Column keys and header text for the list of searchable columns shown in the search-column
    /// grid.
    /// </summary>
    private const string SEARCHCOLUMNLIST_COLUMNNAME = "ColumnName";
    private const string SEARCHCOLUMNLIST_COLUMNDATATYPE = "ColumnDatatype";
    private const string SEARCHCOLUMNLIST_COLUMNNAME_HEADER = "Select Columns";

    private const string DLG_TITLE_SHOWHIDE_COLS = "Show/Hide Columns";

    /// <summary>
    /// Column-key lists that track order and visibility separately for the compound grid, the
    /// summary view and the import list, so each grid keeps its own layout.
    /// </summary>
    private List<string> m_arrGridColumns = new List<string>(); // Contains the grid column keys
    private List<string> m_arrGridColumnSequence = new List<string>(); //Contains the sequence of the columns as displayed in the grid.
    private List<string> m_arrGridColumnSequenceSummaryView = new List<string>(); // Contains the sequence in summary view for grid columns
    private List<string> m_arrGridColumnSequenceImportList = new List<string>(); // Contains the sequence in importlist for grid columns
    private List<string> m_arrGridColumnVisible = new List<string>(); // Contains the column is hidden or not in compound tab.
    private List<string> m_arrGridSearchColumns = new List<string>();
    private List<string> m_arrMergeCellsInColumns = new List<string>();
    private List<string> m_arrGridColumnVisibleSammaryTable = new List<string>(); // Contatins the column is hidden or not in summary view.
    private List<string> m_arrGridColumnVisibleImportList = new List<string>(); // Contatins the column is hidden or not in import list.
    private List<string> m_arrCompTableColumnForFillmenu = new List<string>(); // Lets store the compound table columns for supporting cut paste copy operation.
    private List<string> m_arrSummaryTableColumnForFillmenu = new List<string>(); // Lets store the compound table columns for supporting cut paste copy operation.
    private List<string> m_arrMultiValueColumns = new List<string>(); // Lets store the multi value colums. 
    private bool m_bBlockEvent_ultraToolbarsManagerToolClick;
    private bool m_bBlockEvent_ultraGridSummaryViewAfterColPosChanged;
    private bool m_bBlockEvent_ultraGridImportListAfterColPosChanged;
    private string m_recordsInXmlFormat;
    private string m_DeletedRecordsInXmlFormat;
    private string m_configurationFilePath;
    private string m_compoundBrowserSchemaPath;
    private string m_helpFilePath;
    private string m_lastRefreshFilter;
    private long m_helpID;
    private List<DataRowView> m_copiedDataRowViews;
    private Dictionary<string, List<string>> m_mapColKeyVsColCaption = new Dictionary<string, List<string>>();
    private DataTable m_tableCopiedRows;
    private DataTable m_ImportListTable;
    private ArrayList m_cutGridRows;
    private ArrayList m_copyGridCells;
    /// <summary>
    /// Created at field initialization, so the database object exists before the constructor body
    /// runs.
    /// </summary>
    private OptimizerDataBase m_OptimizerDataBase = new OptimizerDataBase();
    /// <summary>
    /// Starts at -1 in the constructor, which matches the -1/"" entry added to the RowID value list
    /// there.
    /// </summary>
    private long m_rowIDForCompoundTable;
    private List<string> m_columnsValueRounded = new List<string>();
    /// <summary>
    /// Starts true here, and the constructor sets it to true again before any grid exists.
    /// </summary>
    private bool m_bRaiseEvent_ultraGridAfterCellUpdate = true;
    private DataTable m_tableRowID;
    private string m_projectListCommaSeperated;
    private List<string> m_projectList = new List<string>();
    private CompoundInfo m_compoundInfo;
    private GRIDLASTOPERATION m_gridLastOperationDone;
    private UltraDropDown m_dropdownForTableMethod;
    private UltraCombo m_comboForTableRowID;
    private COMPOUNDS_BROWSER_MODE m_browserMode;
    private OPTIMATOR_MODE m_optimatorMode;
    private CheckBoxOnHeader m_checkBoxOnHeader;
    /// <summary>
    /// The search-column grid's header-checkbox filter is created here. The compound grid's filter
    /// is created in the constructor, before it is assigned as that grid's CreationFilter.
    /// </summary>
    private CheckBoxOnHeader m_checkBoxOnHeaderSearchColGrid = new CheckBoxOnHeader();
    private UICreationFilter m_uiCreationFilterForSummaryView = new UICreationFilter();
    private List<string> m_keysImportList = new List<string>();
    private List<string> m_gridColumnNameList;
    private Dictionary<string, DataView> m_mapMethodsInProject;
    private ITallalorDataSourceManager m_pDataSourceMgr;
    /// <summary>
    /// Load dereferences this adapter when no DefaultDatabase setting exists, so it must be
    /// assigned before the form loads. Otherwise Load's catch ends loading without a message.
    /// </summary>
    private IOptVoyagerAdapter m_voyagerAdaptor;
    private Dictionary<BAND, List<string>> m_mapDuplicateGridRowValidationFieldList = new Dictionary<BAND, List<string>>();
    private Dictionary<string, List<int>> m_mapCompNameVsGridRowIndexes = new Dictionary<string, List<int>>();
    private List<UltraGridRow> m_cachelistAllcompoundGridRows = new List<UltraGridRow>();
    private ContextMenuStrip m_contextmenuGrid = new ContextMenuStrip();
    private Dictionary<string, ToolStripMenuItem> m_mapContextMenuItems = new Dictionary<string, ToolStripMenuItem>();
    private Dictionary<string, ToolStripMenuItem> m_mapMainMenuItems = new Dictionary<string, ToolStripMenuItem>();
    /// <summary>
    /// Filled by CreateToolBarItems. The constructor then indexes it with the SET_DEFAULT_DATABASE
    /// key, so that key must be present after creation or the constructor throws
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<string, ButtonTool> m_mapToolbarItems = new Dictionary<string, ButtonTool>();
    // Lets create a filter clause here
    private ITallalorFilterClause m_filterClause = new TallalorFilterClause();
    /// <summary>
    /// Two separate filter-clause objects, one held in m_filterClause and one in
    /// m_CurrentFilterClause, each created at field initialization.
    /// </summary>
    private ITallalorFilterClause m_CurrentFilterClause = new TallalorFilterClause();
    private CustomMergedCellEvaluator m_customMergedCellEvaluator = new CustomMergedCellEvaluator();
    private List<DataRow> m_deletedRows = new List<DataRow>();
    private ToolTip m_toolTip = new ToolTip();
    private MenuStrip m_mainMenu = new MenuStrip();
    private bool m_bAskBeforeCloseAppn = true;
    private OPTIMIZER_APPMODE m_OptimizerAppMode;

    /// <summary>
    /// Cached reference to the set-default-database toolbar button, taken from m_mapToolbarItems at
    /// the end of the constructor.
    /// </summary>
    private ButtonTool m_tooButtonSetDefaultDatabase;
    #endregion

    #region Controls
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox grpFilterCompounds;
    private System.Windows.Forms.Label lblFromDate;
    private System.Windows.Forms.CheckBox ckGroupName;
    private System.Windows.Forms.CheckBox ckKnownPrecursorProductIons;
    private System.Windows.Forms.CheckBox ckDate;
    private System.Windows.Forms.GroupBox grpSearchCompounds;
    private System.Windows.Forms.DateTimePicker dtpToDate;
    private System.Windows.Forms.Label lblToDate;
    private System.Windows.Forms.DateTimePicker dtpFromDate;
    private System.Windows.Forms.CheckBox ckPolarity;
    private System.Windows.Forms.CheckBox ckProjectName;
    private System.Windows.Forms.ComboBox cmbPolarity;
    private System.Windows.Forms.GroupBox grpCompoundInformation;
    private System.Windows.Forms.Button btnImportFrImportListTable;
    private System.Windows.Forms.Button btnRefresh;
    private System.Windows.Forms.ContextMenuStrip contextmenuGrid;
    private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid;
    private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridSummaryView;
    private System.Windows.Forms.CheckBox ckSummaryView;
    private System.Windows.Forms.Button btnBrowseMethod;
    private System.Windows.Forms.CheckBox ckMethod;
    private System.Windows.Forms.Label lblCurrentDatabasePath;
    private System.Windows.Forms.TextBox txtTopNTransitions;
    private System.Windows.Forms.GroupBox grpRefreshRecords;
    private System.Windows.Forms.Label lblIn;
    private System.Windows.Forms.CheckedListBox chlstSearchColumns;
    private System.Windows.Forms.CheckBox ckMatchExactWord;
    private System.Windows.Forms.GroupBox grpImportList;
    private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridImportList;
    private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
    private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
    private System.Windows.Forms.SplitContainer splitContainer1;
    private System.Windows.Forms.Label lblSearch;
    private System.Windows.Forms.Label lblColumns;
    private System.Windows.Forms.Button btnRemoveRowsFromImportList;
    private System.Windows.Forms.CheckBox ckEnableFilter;
    private System.Windows.Forms.Label lblAnd;
    private System.Windows.Forms.RichTextBox txtSearchText;
    private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridSearchColumns;
    private System.Windows.Forms.Button btnAddToImportList;
    private Infragistics.Win.UltraWinGrid.UltraCombo ultraComboMethod;
    private Infragistics.Win.UltraWinGrid.UltraCombo ultraComboGroupName;
    private Infragistics.Win.UltraWinGrid.UltraCombo ultraComboProjectName;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Button btnSelectNTransitions;
    private System.Windows.Forms.Button btnImport;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager;
    private System.Windows.Forms.Panel CompoundsBrowserUI_Fill_Panel;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CompoundsBrowserUI_Toolbars_Dock_Area_Left;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CompoundsBrowserUI_Toolbars_Dock_Area_Right;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CompoundsBrowserUI_Toolbars_Dock_Area_Top;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CompoundsBrowserUI_Toolbars_Dock_Area_Bottom;
    private System.Windows.Forms.Button btbCloseTab1;
    private System.Windows.Forms.Button btnCloseTab2;
    private System.Windows.Forms.RadioButton rdoSelectTopNUseAbundance;
    private System.Windows.Forms.RadioButton rdoSelectTopNUseResponseFactor;
    private System.Windows.Forms.Button btnSave;
    private System.Windows.Forms.Panel panelFilters;
    private System.Windows.Forms.CheckBox ckModel;
    private Infragistics.Win.UltraWinGrid.UltraCombo ultraComboModel;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.TextBox txtSetTopNAsPrimary;
    private System.Windows.Forms.Button btnSetPrimariesAndTrigger;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.RadioButton rdoSelectTopNTransitions;
    private System.Windows.Forms.RadioButton rdoSelectPrimaryTransitions;
    private System.Windows.Forms.RadioButton rdoSelectSecondaryTransitions;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.CheckBox ckShowAllRecords;
    private System.Windows.Forms.GroupBox groupBox3;
    #endregion

    #region Ctor
    /// <summary>
    /// Constructor
    /// </summary>
    public CompoundsBrowserUI(COMPOUNDS_BROWSER_MODE browserMode, OPTIMATOR_MODE optimatorMode)
    {
      // Any failure during construction is written to the console and rethrown with a bare throw,
      // which keeps the original stack trace for the caller.
      try
      {
        this.m_bRaiseEvent_ultraGridAfterCellUpdate = true;
        this.m_browserMode = browserMode;
        this.m_optimatorMode = optimatorMode;

        // Starts as an empty string, so GetSelectedRecord returns "" rather than null until
        // records are stored.
        this.m_recordsInXmlFormat = "";

        this.m_compoundBrowserSchemaPath = "";

        // Must run before any designer control such as ultraGrid is touched below. Those fields
        // are null until it runs.
        InitializeComponent();

        InitilizeVariableValues();
        // The form stays hidden here. Load makes it visible only when the configuration file
        // exists.
        Visible = false;

        // reset RowID Refresh combo
        ResetValueListRowID();

        // After the reset, the RowID list gets a -1 entry with blank text, matching the -1
        // starting value of m_rowIDForCompoundTable.
        AddValueToValueListRowID(-1, "");

        InitializeDuplicateRowFieldList();

        m_rowIDForCompoundTable = -1;

        // first we have to initialize the Grid as it represents the query based on which the entire data is displayed
        m_gridLastOperationDone = new GRIDLASTOPERATION();

        // Resets the record of the last grid operation before any grid operation can run.
        m_gridLastOperationDone.ResetToDefault();

        // add columns which need data rounding

        m_columnsValueRounded.Add(OPTCMPINFO_MASS);
        // Nominal mass, precursor ion and product ion are the three columns listed for value
        // rounding.
        m_columnsValueRounded.Add(OPTCMPINFO_PRECURSORION);
        m_columnsValueRounded.Add(OPTCMPINFO_PRODUCTION);

        m_cutGridRows = new ArrayList();

        m_copyGridCells = new ArrayList();

        m_copiedDataRowViews = new List<DataRowView>();

        m_mapMethodsInProject = new Dictionary<string, DataView>();

        // Initialize the checbox on Header.
        m_checkBoxOnHeader = new CheckBoxOnHeader();

        // Ultra drop down for  the browse method.
        m_dropdownForTableMethod = new UltraDropDown();

        // Store the caption of table columns.

        m_gridColumnNameList = new List<string>();

        // Grid related activities.
        //Execute some steps while loading the Table wit the data. The purpose is to increase the performance.
        this.ultraGrid.UseFlatMode = DefaultableBoolean.True;

        //The settings is to allow the row update to happen. Right now it only supports cell update
        this.ultraGrid.UpdateMode = UpdateMode.OnRowChange;

        //This property is used to show the error icon and the error message in the rows and the cells having an error.
        this.ultraGrid.DisplayLayout.Override.SupportDataErrorInfo = SupportDataErrorInfo.RowsAndCells;

        // For Allowing resizing of columns to independent widths
        this.ultraGrid.DisplayLayout.Override.AllowColSizing = AllowColSizing.Free;

        // Assigned after m_checkBoxOnHeader is instantiated above. Each grid gets its own creation
        // filter, and the summary view's filter raises checkbox-click events that are subscribed
        // next.
        this.ultraGrid.CreationFilter = m_checkBoxOnHeader;

        this.ultraGridSearchColumns.CreationFilter = this.m_checkBoxOnHeaderSearchColGrid as IUIElementCreationFilter;

        this.ultraGridSummaryView.CreationFilter = this.m_uiCreationFilterForSummaryView;

        // Clicks on checkboxes drawn in merged cells and in headers of the summary view reach
        // these handlers through the creation filter.
        this.m_uiCreationFilterForSummaryView.MergedCellsCheckBoxClicked += new EventHandler<CellCheckBoxEventArgs>(m_uiCreationFilterForSummaryView_MergedCellCheckBoxClicked);
        this.m_uiCreationFilterForSummaryView.HeaderCheckBoxClicked += new EventHandler<HeaderCheckBoxEventArgs>(m_uiCreationFilterForSummaryView_HeaderCheckBoxClicked);

        // Make AllowDelete false for SummaryView and the Import List Tabel.
        this.ultraGridSummaryView.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
        // Row deletion is turned off for the summary view and the import list. The main grid keeps
        // its designer setting.
        this.ultraGridImportList.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
        this.ultraGridSummaryView.UseFlatMode = DefaultableBoolean.True;

        // The summary view is moved onto the main grid's top-left corner, so both grids occupy the
        // same spot. Load ends by calling ckSummaryView_CheckedChanged to apply the checkbox
        // state.
        this.ultraGridSummaryView.Left = this.ultraGrid.Left;
        this.ultraGridSummaryView.Top = this.ultraGrid.Top;

        // CreateToolBarItems must run before the m_mapToolbarItems lookup at the end of the
        // constructor.
        CreateMainMenuItems();
        CreateToolBarItems();
        CreateContextMenuItems();

        // The handler is attached to the field-created m_contextmenuGrid, not to the designer's
        // contextmenuGrid. That one menu instance is then shared by three grids.
        this.m_contextmenuGrid.Opening += new System.ComponentModel.CancelEventHandler(contextmenuGrid_Opening);

        // Set the context menu for the grids.
        this.ultraGrid.ContextMenuStrip = this.m_contextmenuGrid;
        this.ultraGridSummaryView.ContextMenuStrip = this.m_contextmenuGrid;
        this.ultraGridImportList.ContextMenuStrip = this.m_contextmenuGrid;

        // Throws if the toolbar map lacks this key, and the outer catch rethrows it.
        this.m_tooButtonSetDefaultDatabase = this.m_mapToolbarItems[CompoundsBrowserUI.CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()];
      }
      catch (Exception ex)
      {
        // Message is logged to the console before rethrowing.
        Console.WriteLine(ex.Message);
        throw;
      }
    }
    #endregion

    #region Public Property
    /// <summary>
    /// HelpFile
    /// </summary>
    public string HelpFile
    {
      get
      {
        return this.m_helpFilePath;
      }

      set
      {
        this.m_helpFilePath = value;
      }
    }

    /// <summary>
    /// Help ID
    /// </summary>
    public long HelpId
    {
      get
      {
        return this.m_helpID;
      }

      set
      {
        this.m_helpID = value;
      }
    }
    /// <summary>
    /// GetSelectedRecord
    /// </summary>
    /// <returns></returns>
    public string GetSelectedRecord()
    {
      // Returns whatever XML string was last stored. It is "" from construction until then.
      return this.m_recordsInXmlFormat;
    }

    public string GetDeletedRecords()
    {
      // Unlike m_recordsInXmlFormat, the constructor does not initialize this field, so until it
      // is assigned it holds the string default, null.
      return this.m_DeletedRecordsInXmlFormat;
    }

    /// <summary>
    /// Indicates whether the optimizer project is saved
    /// </summary>
    public static bool IsOptimizerProjectSaved
    {
      // Static, so one value is shared by every instance of this form.
      get
      {
        return m_IsOptimizerProjectSaved;
      }

      set
      {
        m_IsOptimizerProjectSaved = value;
      }
    }

    /// <summary>
    /// Optimizer application mode
    /// </summary>
    private OPTIMIZER_APPMODE OptimizerApplicationMode
    {
      // Private accessor over m_OptimizerAppMode with no extra logic.
      get
      {
        return this.m_OptimizerAppMode;
      }

      set
      {
        this.m_OptimizerAppMode = value;
      }
    }
    #endregion

    #region Private Method
    /// <summary>
    /// CompoundsBrowserUI_Load
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CompoundsBrowserUI_Load(object sender, EventArgs e)
    {
      // Any exception stops the remaining load steps. The catch only calls ToString and discards
      // the result, so the user sees no message.
      try
      {
        // Close does not return from this method, so when the configuration file is missing, the
        // steps below still run after the message and Close.
        if (!File.Exists(this.m_configurationFilePath))
        {
          MessageBox.Show(Properties.Resource.ERR_CONFIGFILE_CREATE);

          this.Visible = false;

          this.Close();
        }
        else
        {
          this.Visible = true;
        }

        // Setting false and then true forces a CheckedChanged event even when the box is already
        // checked, because the event fires only when the value changes.
        this.ckKnownPrecursorProductIons.Checked = false;
        this.ckKnownPrecursorProductIons.Checked = true;

        // These filter checkboxes are cleared before the configuration is read.
        this.ckDate.Checked = false;
        this.ckGroupName.Checked = false;
        this.ckProjectName.Checked = false;
        this.ckPolarity.Checked = false;
        this.ckModel.Checked = false;

        // Must come before GetConfigDefaultSettingValue, which reads settings loaded here.
        ReadConfiguration();

        // With no saved DefaultDatabase, the path becomes the Databases\Optimizer folder under the
        // adapter's customer home. For example, home C:\Home gives C:\Home\Databases\Optimizer.
        // That path is written back as the setting so later loads find it.
        string database = GetConfigDefaultSettingValue("DefaultDatabase");
        if (String.IsNullOrEmpty(database))
        {
          database = Path.Combine(m_voyagerAdaptor.GetMHCustomerHome(), "Databases\\Optimizer");
          SetConfigDefaultSettingValue("DefaultDatabase", database);
        }

        // The grids are refreshed only after the database opens, in this order: search columns,
        // import list, compounds, summary view. A failed open shows an error and leaves the grids
        // unfilled.
        if (OpenDatabase(database))
        {
          RefreshSearchColumnsGrid();
          RefreshImportListTable();
          RefreshCompoundTable();
          RefreshSummaryTable();
        }
        else
        {
          MessageBox.Show(Properties.Resource.ERR_LAOD_DATABASE, Properties.Resource.MSG_TITLE_OPTIMATOR, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        // The size the form has at load becomes its minimum, so the user cannot shrink it below
        // that.
        Size size = new Size(this.Width, this.Height);
        this.MinimumSize = size;


        // The summary view and the import list allow copying of multi-cell selections only.
        this.ultraGridSummaryView.DisplayLayout.Override.AllowMultiCellOperations = AllowMultiCellOperation.Copy;
        this.ultraGridImportList.DisplayLayout.Override.AllowMultiCellOperations = AllowMultiCellOperation.Copy;

        // One scroll region per direction in every grid, so the user cannot split a grid into
        // panes.
        this.ultraGrid.DisplayLayout.MaxColScrollRegions = 1;
        this.ultraGrid.DisplayLayout.MaxRowScrollRegions = 1;

        this.ultraGridSummaryView.DisplayLayout.MaxRowScrollRegions = 1;
        this.ultraGridSummaryView.DisplayLayout.MaxColScrollRegions = 1;

        this.ultraGridSearchColumns.DisplayLayout.MaxRowScrollRegions = 1;
        this.ultraGridSearchColumns.DisplayLayout.MaxColScrollRegions = 1;

        this.ultraGridImportList.DisplayLayout.MaxRowScrollRegions = 1;
        this.ultraGridImportList.DisplayLayout.MaxColScrollRegions = 1;

        // Called directly with null sender and args to apply the summary-view checkbox state once
        // loading is done.
        this.ckSummaryView_CheckedChanged(null, null);
      }
      catch (Exception ec)
      {
        // Exceptions in Load end up here and are discarded.
        ec.ToString();
      }
    }

    /// <summary>
    /// CompoundsBrowserUI_KeyDown
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CompoundsBrowserUI_KeyDown(object sender, KeyEventArgs e)
    {
    }


    /// <summary>
    /// Processes Key Board Shortcuts
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="keyData"></param>
    /// <returns></returns>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      // Exceptions raised while handling F1 or F5 are discarded. The key is still passed to the
      // base class afterwards.
      try
      {
        // Process only F1 key. If F1 focus is on tab control then get help related to active tab

        if (keyData == Keys.F1)
        {
          // Holds the name of the control currently being tried as a help topic.
          string helpTopic = "";
          // Resolves the window handle of the message to its control, or to the control that
          // contains it.
          Control windowHandle = Control.FromChildHandle(msg.HWnd);
          // When a tab control has focus, the topic comes from the active tab. The search/filter
          // tab maps to "ultraTabPageControl1" and the import-list tab to "ultraTabPageControl2".
          // If that help is not found, the parent walk below still runs.
          if (windowHandle is UltraTabControl)
          {
            UltraTab activeTab = (windowHandle as UltraTabControl).ActiveTab;
            if (string.Equals(activeTab.Key, TAB_SEARCHFILTER_KEY, StringComparison.Ordinal))
            {
              if (DisplayHelp("ultraTabPageControl1"))
                return true;
            }
            else if (string.Equals(activeTab.Key, TAB_IMPORTLIST_KEY, StringComparison.Ordinal))
            {
              if (DisplayHelp("ultraTabPageControl2"))
                return true;
            }
          }

          // Walks up the parent chain, trying each control's Name as a topic until DisplayHelp
          // succeeds. For example, focus in txtSearchText tries "txtSearchText", then its
          // container's name, and so on up to the form.
          while (windowHandle != null)
          {
            helpTopic = windowHandle.Name;
            if (DisplayHelp(helpTopic))
            {
              return true;
            }
            windowHandle = windowHandle.Parent;
          }
          // When no control on the chain has a topic, DisplayHelp is called with an empty topic as
          // the fallback.
          DisplayHelp("");
        }

        // Process F5 key and refresh the data in the grid
        if (keyData == Keys.F5)
        {
          // The refresh handler is invoked with null sender and args. The key is not marked
          // handled, so it still reaches the base class.
          this.btnRefresh_Click(null, null);
        }
      }
      catch (Exception exc)
      {
        // Any exception from help lookup or refresh is discarded here.
        exc.ToString();
      }
      // The base class result is returned for every key except an F1 that DisplayHelp handled
      // successfully.
      return base.ProcessCmdKey(ref msg, keyData);
    }
    #endregion

  }
}
