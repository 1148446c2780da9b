/*
 * Implements a pane for editing the settings of one sample: name, position, injection volume, data
 * folder and file, and a two-column grid of extra parameters. Each edit is forwarded to
 * m_sampleInfoManager as a named column value, but only after the matching Validate method returns
 * true. Most of the text handlers do nothing while m_runStartedWorkList is set, so a running
 * worklist is not overwritten from the pane. Adding and deleting grid rows keeps the manager's
 * field set in step: the add dialog creates both the row and the field, and BeforeRowsDeleted
 * removes the field named in the row's "Name" cell. The constructor builds the form and its
 * helpers, and the Load handler then wires the grid and method drop-down events.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Xml;
    using System.ComponentModel;
    using System.Data;
    using System.IO;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinToolTip;
    using HpChemIfc;
    using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
    using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
    using AgtVoyAcgEngLib;
    using AgtVoyWklsEngLib;
    using FensaVan;
    using SamplePositionValidator;
    using AgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;
    using Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog;
    using Agilent.MassSpectrometry.LCMSAcquisition.ObdeVex;
    using System.Globalization;
    using agtpiccompliance;
    using System.Runtime.InteropServices;
    using IAgtVoyConsolePane = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePane;
    using IAgtVoyConsolePaneEvents = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePaneEvents;
    using IAgtVoyContext = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContext;
    using IAgtVoyContextInfo = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContextInfo;
    using IAgtVoyInitOptions = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyInitOptions;
    using IAgtVoyErrorProvider = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.ITallalorVoyErrorProvider;
    using AgtVoyErrorProvider = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.SyvaTiaErrorProvider;

    public sealed partial class SampleRunControl : UserControl, IAgtVoyConsolePane,
                                        IAgtVoyConsolePaneEvents, IAgtVoyContext, IVoyCommand
    {
        #region IAgtVoyConsolePane implementation

        /// <summary>
        /// Backing events for the console pane interface; they are private, so only this class can
        /// raise them.
        /// </summary>
        private event PaneCommandEventHandler m_commandEvent;
        private event PaneToConsoleEventHandler m_notifyConsoleEvent;

        #endregion

        private AgtVoyAcqEng m_acqEng;
        private AgtVoyWklsEng m_wklsEng;
        private IAgtVoyWklsEng m_pWklsEng;
        private bool m_lockedModeFlag;
        private bool m_runStarted;
        /// <summary>
        /// When true, the data path, data file name, injection volume and sample name handlers
        /// return without writing to m_sampleInfoManager; the sample position handler does not
        /// check it.
        /// </summary>
        private bool m_runStartedWorkList;
        private bool m_doNotValidateSamplePosition;
        private bool m_isRunAllowed;
        private bool m_isStopAllowed;
        private bool m_isRCDeviceSampler;
        private bool m_isDeviceSamplerFound;
        private bool m_noInjection;
        private bool m_readOnlyMode;
        private bool m_noEventMessages;
        private bool m_isConsoleWorklistRunning;
        private string[] m_samplerInfo;
        /// <summary>
        /// Manager for sampler details, separate from m_sampleInfoManager, which receives every
        /// column update made in this file.
        /// </summary>
        private ISamplerInfoManager m_samplerManager;
        /// <summary>
        /// Receives every field change from the pane, keyed by column names such as "Sample Name",
        /// "Data File" and "Method Type", plus columns added through the add-column dialog.
        /// </summary>
        private SampleInfoManager m_sampleInfoManager;
        private IAgtVoyContextInfo m_contextInfo;
        private IChemDataAccess m_ifcCDA;
        /// <summary>
        /// Created in the constructor; txtSampleName_TextChanged clears its icons on txtSampleName
        /// whenever the name is edited outside a worklist run, and it is passed to the add-column
        /// dialog.
        /// </summary>
        private IAgtVoyErrorProvider m_agtVoyErrorProvider;
        /// <summary>
        /// Created in the constructor before the menu and help mapping are set up; also supplies
        /// the starting folder for the data path browser.
        /// </summary>
        private AgtVoySystemHelper m_systemHelper;
        private FensaVanRW m_instConfigRW;
        private IVoyCommandInfo m_commandInfo;
        private IAgtVoyInitOptions m_initOptions;
        private UltraDropDown m_dropdownForTableMethodRunType;
        /// <summary>
        /// Its AfterCloseUp event is wired in the Load handler, so it must be assigned before the
        /// control loads or that wiring throws.
        /// </summary>
        private UltraDropDown m_dropdownForTableMethod;
        private UltraDropDown m_dropdownForTableSampleType;
        private UltraDropDown m_dropdownForTablePlateCode;
        private UltraDropDown m_dropdownForTableBalanceOverride;
        private string m_paneID;
        private ExecutionStateHandler m_executionStateHandler;
        /// <summary>
        /// The constructor subscribes SampleRunControl_QueryCanExecute to this handler.
        /// </summary>
        private CommandRequestHandler m_queryCanExecuteHandler;
        private CommandRequestHandler m_executeCommandHandler;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbSample;
        private System.Windows.Forms.Label lblSampleComments;
        private System.Windows.Forms.Label lblSamplePosition;
        private System.Windows.Forms.Label lblSampleName;
        private System.Windows.Forms.TextBox txtSampleComments;
        private System.Windows.Forms.TextBox txtSampleName;
        private System.Windows.Forms.GroupBox gbSampleDatafile;
        private System.Windows.Forms.TextBox txtSampleDataFileName;
        private System.Windows.Forms.Label lblPath;
        private System.Windows.Forms.Label lbldatafileName;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Button btnViewData;
        private System.Windows.Forms.CheckBox cbSampleAutoIncrement;
        private System.Windows.Forms.GroupBox gbAddColumn;
        private System.Windows.Forms.Button btnUp;
        /// <summary>
        /// Two-column parameter grid; each row has "Parameter Name", "Parameter Value" and a
        /// hidden-purpose "Name" cell holding the key that row deletion later passes to
        /// DeleteSampleInfoColumn.
        /// </summary>
        private UltraGrid ultraGridSampleView;
        private System.Windows.Forms.Button btnBrowseVial;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbSampleRun;
        private System.Windows.Forms.ToolStripButton tsbSampleStop;
        private System.Windows.Forms.Button btnDeleteColumn;
        private System.Windows.Forms.Button btnAddColumn;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Label lblSampleInj;
        private System.Windows.Forms.Label lblInjectionVolCaption;
        private System.Windows.Forms.Panel panelSampleRunPane;
        private System.Windows.Forms.ComboBox cbInjectionVol;
        private System.Windows.Forms.ComboBox cbSamplePosition;
        private System.Windows.Forms.GroupBox gbAcquisitionStatus;
        private System.Windows.Forms.Label lblAcqStatus;
        private System.Windows.Forms.TextBox txtSampleDataPath;
        private System.Windows.Forms.ToolTip toolTip1;

        private List<IMenuInfo> m_sampleRunPaneMenu = new List<IMenuInfo>();
        private bool m_menuChanged = true;
        /// <summary>
        /// When false, sample name text changes are not copied into the "Sample Name" column, so
        /// code can set txtSampleName without feeding the value back.
        /// </summary>
        private bool m_updateSampleName = true;
        private string m_loggedInUser = string.Empty;
        private string m_lastMethod = string.Empty;
        private string m_samplerDeviceID = string.Empty;
        private string m_globalCommand = "SameRunPaneCommand";
        /// <summary>
        /// Given the invariant culture in the constructor, so the table's string comparison and
        /// formatting do not depend on the user's regional settings.
        /// </summary>
        private DataTable m_dtMainGrid = new DataTable();
        private Dictionary<string, IVoyRCModuleType> m_moduleTypes = new Dictionary<string, IVoyRCModuleType>();

        public SampleRunControl()
        {
            try
            {
                // The trace section string and module name are set first so that entry, any
                // exception and exit of the constructor are logged under the same section.
                string TRACE_SECTION = "SampleRunControl::SampleRunControl";
                TraceMe.TR_SET_MODULE("SampleRunPane");
                TraceMe.Entry(TraceLevel.E_TRACE_INFO, TRACE_SECTION);

                //Initialize Form
                InitializeComponent();

                //Load With System Helper
                m_systemHelper = new AgtVoySystemHelper();

                // Called after m_systemHelper is created and before the tool tips and error
                // provider are set up.
                InitializeSamplePaneMenu();

                m_dtMainGrid.Locale = CultureInfo.InvariantCulture;

                // set the user tooltip information
                this.tsbSampleRun.ToolTipText = Properties.Resources.IDS_STR_START_SAMPLE_RUN;
                this.tsbSampleStop.ToolTipText = Properties.Resources.IDS_STR_STOP_SAMPLE_RUN;

                // Created before any event can fire, because the sample name handler and the
                // add-column dialog both use it.
                m_agtVoyErrorProvider = new AgtVoyErrorProvider();

                //Add First Dictionary Item as Default
                cbInjectionVol.Items.Add(Properties.Resources.IDS_STR_AS_METHOD);

                // This handler is not attached here; it is passed to AssignHelpIds together with
                // the help XML, which maps the control's help end points.
                System.Windows.Forms.HelpEventHandler handler = new System.Windows.Forms.HelpEventHandler(this.HelpRequestedEventHandler);
                XmlElement help = GetXMLElement(Properties.Resources.SamplePane, Properties.Resources.IDS_STR_CONTROL_NODE);

                // Subscribed in the constructor, so command queries reach this pane even before
                // the Load event runs.
                m_queryCanExecuteHandler += new CommandRequestHandler(SampleRunControl_QueryCanExecute);

                // If the help node is not found, no help mapping is assigned and m_helpIDMappings
                // keeps its default value.
                if (help != null)
                {
                    // assign all the help end points for the context map file                
                    m_helpIDMappings = m_systemHelper.AssignHelpIds(this, help, handler);                    
                }
                
            }
            catch (System.Exception ex)
            {
                TraceMe.TracePrint(
                   TraceLevel.E_TRACE_INFO,
                   "SampleRunControl::SampleRunControl",
                   "Exception:-" + ex.ToString());

                // The exception is rethrown after tracing, so the caller sees the construction
                // failure; the finally block still writes the exit trace.
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.E_TRACE_INFO, "SampleRunControl::SampleRunControl");
            }
        }

        /// <summary>
        /// UserControl1_Load - User Control Load Event By Default
        /// </summary>
        private void UserControl1_Load(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.E_TRACE_INFO, "SampleRunControl.UserControl1_Load");
            // Grid and drop-down events are wired here rather than in the constructor; if any
            // subscription throws, the earlier ones stay in place and the user is shown the error.
            try
            {
                //Subscribe UltraGridView_events
                ultraGridSampleView.AfterCellUpdate += new CellEventHandler(ultraGridSampleView_AfterCellUpdate);
                ultraGridSampleView.AfterCellListCloseUp += new CellEventHandler(ultraGridSampleView_AfterCellListCloseUp);
                // Throws if m_dropdownForTableMethod has not been assigned by this point; the
                // catch below then reports the load error in a message box.
                m_dropdownForTableMethod.AfterCloseUp += new DropDownEventHandler(m_dropdownForTableMethod_AfterCloseUp);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.E_TRACE_INFO, "SampleRunControl.UserControl1_Load", ex);
                MessageBox.Show(this, string.Format(Properties.Resources.ErrorLoadingSampleRunPane, ex.ToString()), this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.E_TRACE_INFO, "SampleRunControl.UserControl1_Load");
            }
        }

        /// <summary>
        /// To Handle the Method Type selected in the Method dropdown
        /// and update the Method Type column with it
        /// </summary>

        private void m_dropdownForTableMethod_AfterCloseUp(object sender, DropDownEventArgs e)
        {
            TraceMe.Entry(TraceLevel.E_TRACE_INFO, "SampleRunControl.m_dropdownForTableMethod_AfterCloseUp");
            try
            {
                // Copies the first cell of the row chosen in the method drop-down into the "Method
                // Type" column; if no row is selected, SelectedRow is null and the resulting
                // exception is only traced.
                m_sampleInfoManager.UpdateColumnValue("Method Type", ((object) m_dropdownForTableMethod.SelectedRow.Cells[0].Value).ToString());         

            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.E_TRACE_INFO, "SampleRunControl.m_dropdownForTableMethod_AfterCloseUp", ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.E_TRACE_INFO, "SampleRunControl.m_dropdownForTableMethod_AfterCloseUp");
            }
        }

        #region Control Events

        /// <summary>
        /// To Handle Data Path in Text Box
        /// and update the Data File column with the new path
        /// </summary>
        private void txtSampleDataPath_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(TraceLevel.E_TRACE_FLOW, "SampleRunControl.txtSampleDataPath_TextChanged");
                // While a worklist run is in progress, path edits stay in the text box and are not
                // pushed to the sample info.
                if (m_runStartedWorkList == true)
                    return;

                // The combined path is written only when validation passes, so an invalid folder
                // leaves the last valid "Data File" value in place.
                if (ValidateDataFilePath() == true)
                {
                    // Path.Combine joins folder and file name, for example "D:\Data" and "s1.d"
                    // give "D:\Data\s1.d"; if the file name is itself rooted, such as "C:\x.d",
                    // Combine returns just "C:\x.d".
                    string sValue = System.IO.Path.Combine(txtSampleDataPath.Text, txtSampleDataFileName.Text);
                    m_sampleInfoManager.UpdateColumnValue("Data File", sValue);
                }          
                
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.E_TRACE_FLOW, "SampleRunControl.txtSampleDataPath_TextChanged", ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.E_TRACE_FLOW, "SampleRunControl.txtSampleDataPath_TextChanged");
            }
        }

        private void txtSampleName_TextChanged(object sender, EventArgs e)
        {
            string TRACE_SECTION = "SampleRunControl.txtSampleName_TextChanged";
            TraceMe.Entry(TraceLevel.E_TRACE_FLOW, TRACE_SECTION);

            try
            {
                // Outside a worklist run, any error icon on the name box is cleared on every
                // keystroke, even when m_updateSampleName blocks the update below.
                if (m_runStartedWorkList == false)
                {
                    m_agtVoyErrorProvider.ClearIcons(txtSampleName);
                    // The name is written as typed, without a validation step, unlike the
                    // position, volume and data file fields.
                    if (m_updateSampleName == true)
                        m_sampleInfoManager.UpdateColumnValue("Sample Name", txtSampleName.Text);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.E_TRACE_FLOW, TRACE_SECTION, ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceLevel.E_TRACE_FLOW, "SampleRunControl::txtSampleName_TextChanged");
            }
        }

        /// <summary>
        /// To handle Sample Position changes and Updating to UltraGridView
        /// </summary>
        private void cbSamplePosition_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(TraceLevel.E_TRACE_FLOW, "SampleRunControl.cbSamplePosition_TextChanged");

                // Position changes are validated and applied even while a worklist run is in
                // progress, since this handler does not test m_runStartedWorkList.
                if (ValidateSamplePosition() == true)
                {
                    UpdateSamplePosition();
                }
                
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.E_TRACE_INFO, "SampleRunControl.cbSamplePosition_TextChanged", ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.E_TRACE_FLOW, "SampleRunControl.cbSamplePosition_TextChanged");
            }
        }

        /// <summary>
        /// To Handle Injection Volume changes and Updating to UltraGridView
        /// </summary>
        private void cbInjectionVol_TextChanged(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.E_TRACE_FLOW, "SampleRunControl.cbInjectionVol_TextChanged");
            try
            {
                // Volume edits are ignored during a worklist run; otherwise UpdateInjVol runs only
                // when ValidateInjectionVolume returns true.
                if (m_runStartedWorkList == true)
                    return;

                if (ValidateInjectionVolume() == true)
                {
                    UpdateInjVol();
                }      

            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.E_TRACE_INFO, "SampleRunControl.cbInjectionVol_TextChanged", ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.E_TRACE_FLOW, "SampleRunControl.cbInjectionVol_TextChanged");
            }
        }

        /// <summary>
        /// To Handle Data File Name to UltraGridView
        /// </summary>
        private void txtSampleDataFileName_TextChanged(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.E_TRACE_FLOW, "SampleRunControl.txtSampleDataFileName_TextChanged");
            try
            {
                if (m_runStartedWorkList == true)
                    return;

                // Mirrors the data path handler: both fields rebuild the same "Data File" value
                // from the current path and file name text, so editing either one refreshes the
                // full path.
                if (ValidateDataFileName() == true)
                {
                    string sValue = System.IO.Path.Combine(txtSampleDataPath.Text, txtSampleDataFileName.Text);
                    m_sampleInfoManager.UpdateColumnValue("Data File", sValue);
                }     
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.E_TRACE_INFO, "SampleRunControl.txtSampleDataFileName_TextChanged", ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.E_TRACE_FLOW, "SampleRunControl.txtSampleDataFileName_TextChanged");
            }
        }

        /// <summary>
        /// To Add Column in the UltraGridView
        /// </summary>

        private void btnAddColumn_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.E_TRACE_USER_ACTION, "SampleRunControl.btnAddColumn_Click");
            try
            {
                // The dialog receives the error provider and is initialised with the sample info
                // manager before it is shown.
                AddColumns addColumns = new AddColumns(m_agtVoyErrorProvider);
                addColumns.Init(m_sampleInfoManager);

                // Cancelling the dialog leaves the grid and the sample info unchanged.
                if (addColumns.ShowDialog() != DialogResult.OK)
                    return;

                // The five arrays are read in step by index, so each must have at least as many
                // entries as columnNames; a shorter array throws and is reported by the catch
                // below.
                string[] columnNames = addColumns.GetColumnNames();
                string[] columnValues = addColumns.GetColumnValues();
                string[] columnTypes = addColumns.GetColumnTypes();
                string[] columnFieldTypes = addColumns.GetColumnFieldTypes();
                string[] columnDataTypes = addColumns.GetColumnDataTypes();

                // Each name is handled on its own, so one duplicate shows a message but does not
                // stop the remaining columns from being added.
                for (int columnCount = 0; columnCount < columnNames.Length; columnCount++)
                {
                    //Check to avoid Empty column names
                    if (!string.IsNullOrEmpty(columnNames[columnCount]))
                    {
                        // CUSTOM and USER columns are new fields: a grid row is created and the
                        // field is added to the sample info, but only if the manager does not
                        // already hold a column with that name.
                        if (string.Equals(columnFieldTypes[columnCount], "CUSTOM", StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(columnFieldTypes[columnCount], "USER", StringComparison.OrdinalIgnoreCase))
                        {
                            bool bColumnPresent = m_sampleInfoManager.IsColumnAlreadyPresent(columnNames[columnCount].ToString());

                            if (!bColumnPresent)
                            {
                                //Add Clicked Values In UltraGridview

                                UltraGridRow row = ultraGridSampleView.DisplayLayout.Bands[0].AddNew();

                                row.Cells["Parameter Name"].Value = columnNames[columnCount];
                                row.Cells["Parameter Value"].Value = columnValues[columnCount];
                                row.Cells["Name"].Value = columnNames[columnCount];

                                // For USER columns, the chosen data type is stored in the value
                                // cell's Tag so it stays with the row.
                                if (string.Equals(columnFieldTypes[columnCount], "USER", StringComparison.OrdinalIgnoreCase))
                                {
                                    row.Cells["Parameter Value"].Tag = columnDataTypes[columnCount];
                                }

                                // Add or update the column in the sample info
                                m_sampleInfoManager.AddOrUpdateSampleInfoField(columnNames[columnCount], columnValues[columnCount],
                                    columnTypes[columnCount], columnDataTypes[columnCount], true);
                                // The grid is refreshed after each added column rather than once
                                // after the loop.
                                RefreshGrid();

                            }
                            else
                            {
                                AgtVoyMessageBox.ShowMessage(this, Properties.Resources.IDS_STR_COLUMN_PRESENT, MessageBoxIcon.Information);
                            }
                        }
                        else if (string.Equals(columnFieldTypes[columnCount], "SYSTEM", StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(columnFieldTypes[columnCount], "DeviceColumn", StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(columnFieldTypes[columnCount], "RUNEXEC", StringComparison.OrdinalIgnoreCase))
                        {
                            // "Method" and "OverWriteDataFile" are skipped silently in this
                            // branch: no row is added and no message is shown.
                            if (!string.Equals(columnNames[columnCount], "Method", StringComparison.OrdinalIgnoreCase) &&
                                !string.Equals(columnNames[columnCount], "OverWriteDataFile", StringComparison.OrdinalIgnoreCase))
                            {
                                string value;
                                ColumnInfo column = m_sampleInfoManager.GetColumn(columnNames[columnCount]);
                                // RunType is the one case that takes its value from the dialog,
                                // converted to a display value; other system columns show the
                                // value the manager already holds.
                                if (string.Equals(columnNames[columnCount], "RunType", StringComparison.OrdinalIgnoreCase))
                                {
                                    value = GetRunTypeDisplayValue(columnValues[columnCount]);
                                }
                                else
                                {
                                    value = column.Value;
                                }

                                //Add Clicked Values In UltraGridview
                                UltraGridRow row = ultraGridSampleView.DisplayLayout.Bands[0].AddNew();

                                row.Cells["Parameter Name"].Value = column.DisplayName;
                                // Columns tied to a worklist column show the manager's extension
                                // value for that worklist column name, so the value computed above
                                // is used only when WorklistColumn is null.
                                if (column.WorklistColumn != null)
                                {
                                    row.Cells["Parameter Value"].Value = m_sampleInfoManager.GetSampleExtensionsColumnValue(column.WorklistColumn.Name, column.Value);
                                }
                                else
                                {
                                    row.Cells["Parameter Value"].Value = value;
                                }
                                // The "Name" cell keeps the column key, not the display name,
                                // because row deletion passes this cell to DeleteSampleInfoColumn.
                                row.Cells["Name"].Value = column.Key;

                                RefreshGrid();

                            }
                        }
                        else
                        {
                            // Any other field type is treated as already present and only reported
                            // to the user.
                            AgtVoyMessageBox.ShowMessage(this, Properties.Resources.IDS_STR_COLUMN_PRESENT, MessageBoxIcon.Information);
                        }
                    }
                }

                addColumns.Dispose();

            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.E_TRACE_USER_ACTION, "SampleRunControl.btnAddColumn_Click", ex);
                AgtVoyMessageBox.ShowMessage(this, ex.Message, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.E_TRACE_USER_ACTION, "SampleRunControl.btnAddColumn_Click");
            }
        }

        /// <summary>
        /// To Delete User Added Columns in the UltraGridView
        /// </summary>

        private void btnDeleteColumn_Click(object sender, EventArgs e)
        {
            string TRACE_SECTION = "SampleRunControl::btnDeleteColumn_Click";
            TraceMe.Entry(TraceLevel.E_TRACE_USER_ACTION, TRACE_SECTION);
            try
            {
                // Whole-row selection wins; selected cells are used only when no rows are
                // selected.
                if (ultraGridSampleView.Selected.Rows.Count > 0)
                {
                    // Rows are deleted from the last selected index down, so deleting one entry
                    // does not shift the indexes of the entries still to be visited.
                    for (int i = ultraGridSampleView.Selected.Rows.Count - 1; i >= 0; i--)
                    {
                        ultraGridSampleView.Selected.Rows[i].Delete();
                    }
                }
                else if (ultraGridSampleView.Selected.Cells.Count > 0)
                {
                    // Deleting a cell's row removes the whole parameter, not just the cell, and
                    // each deletion raises BeforeRowsDeleted, which removes the matching sample
                    // info field.
                    for (int i = ultraGridSampleView.Selected.Cells.Count - 1; i >= 0; i--)
                    {
                        ultraGridSampleView.Selected.Cells[i].Row.Delete();
                    }
                }
                else
                {
                    // With nothing selected, the user is asked to select a row and nothing is
                    // deleted.
                    AgtVoyMessageBox.ShowMessage(this, Properties.Resources.IDR_STR_SELECT_ROW, MessageBoxIcon.Information);
                    return;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.E_TRACE_USER_ACTION, TRACE_SECTION, ex.ToString());
                AgtVoyMessageBox.ShowMessage(this, ex.Message, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.E_TRACE_USER_ACTION, TRACE_SECTION);
            }
        }

        /// <summary>
        /// Remove The Associated Sample Info Item(Value) When User Deletes Row
        /// </summary>
        private void ultraGridSampleView_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
        {
            TraceMe.Entry(TraceLevel.E_TRACE_FLOW, "SampleRunControl.ultraGridSampleView_BeforeRowsDeleted");
            try
            {
                // Turns off the grid's own delete confirmation, so buttons and keyboard deletes
                // remove rows without a prompt.
                e.DisplayPromptMsg = false;
                foreach (UltraGridRow row in e.Rows)
                {
                    // Each deleted row's "Name" key removes its field from the sample info; if a
                    // cell is null, the exception stops the loop and is only traced.
                    DeleteSampleInfoColumn(row.Cells["Name"].Value.ToString());
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.E_TRACE_INFO, "SampleRunControl.ultraGridSampleView_BeforeRowsDeleted", ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.E_TRACE_FLOW, "SampleRunControl.ultraGridSampleView_BeforeRowsDeleted");
            }
        }

        /// <summary>
        /// To Move value Upward On Ultra Grid View
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            string TRACE_SECTION = "SampleRunControl::btnUp_Click";
            TraceMe.Entry(TraceLevel.E_TRACE_USER_ACTION, TRACE_SECTION);
            try
            {
                // Moves only one active row, and only when it is not already first; for example,
                // an active row at index 3 moves to index 2, and two or more selected rows block
                // the move.
                if (ultraGridSampleView.ActiveRow != null && ultraGridSampleView.ActiveRow.Index != 0 && ultraGridSampleView.Selected.Rows.Count < 2)
                {
                    ultraGridSampleView.Rows.Move(ultraGridSampleView.ActiveRow, ultraGridSampleView.ActiveRow.Index - 1);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.E_TRACE_USER_ACTION, TRACE_SECTION, ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceLevel.E_TRACE_USER_ACTION, TRACE_SECTION);
            }
        }

        /// <summary>
        /// To Move value Downward On Ultra Grid View
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(TraceLevel.E_TRACE_USER_ACTION, "SampleRunControl.btnDown_Click");

                // The last row, at index Rows.Count - 1, cannot move down; as with the up button,
                // a multi-row selection blocks the move.
                if (ultraGridSampleView.ActiveRow != null && ultraGridSampleView.ActiveRow.Index < ultraGridSampleView.Rows.Count - 1 && ultraGridSampleView.Selected.Rows.Count < 2)
                {
                    ultraGridSampleView.Rows.Move(ultraGridSampleView.ActiveRow, ultraGridSampleView.ActiveRow.Index + 1);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.E_TRACE_USER_ACTION, "SampleRunControl.btnDown_Click", ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.E_TRACE_USER_ACTION, "SampleRunControl.btnDown_Click");
            }
        }

        /// <summary>
        /// To Show Method Dialog Box and Provide Method Values
        /// refresh UltraGridView with new Values loaded from Method
        /// </summary>
        private void ultraGridSampleView_ClickCellButton(object sender, CellEventArgs e)
        {
            TraceMe.Entry(TraceLevel.E_TRACE_USER_ACTION, "SampleRunControl.ultraGridSampleView_ClickCellButton");
            try
            {
                // An empty or cancelled method choice keeps the cell's current value, so the write
                // below leaves the cell unchanged.
                string sValue = ShowOpenMethodDialog(null);
                if (string.IsNullOrEmpty(sValue))
                {
                    // The value column is read by position (index 1) rather than by its "Parameter
                    // Value" key.
                    sValue = ultraGridSampleView.ActiveRow.Cells[1].Value.ToString();
                }
                ultraGridSampleView.ActiveRow.Cells[1].Value = sValue;
                // The cell is made editable after a method is chosen, so the user can still type
                // over the picked value.
                e.Cell.Activation = Activation.AllowEdit;
                string noValidMethod;
                // Checks the grid columns again after the method changes; the out message is not
                // used here.
                ValidateColumnsInGrid(out noValidMethod);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.E_TRACE_INFO, "SampleRunControl.ultraGridSampleView_ClickCellButton", ex);
                AgtVoyMessageBox.ShowMessage(this, ex.Message, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.E_TRACE_USER_ACTION, "SampleRunControl.ultraGridSampleView_ClickCellButton");
            }
        }

        /// <summary>
        /// To Show Folder Browser Dialog Box
        /// and set the selected folder as the data path
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.E_TRACE_FILE_IO, "SampleRunControl.btnBrowse_Click");
            try
            {
                FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
                // The dialog starts in the system helper's default acquisition data folder, not in
                // the path currently shown in the text box.
                folderBrowser.SelectedPath = m_systemHelper.GetDefaultAcqDataPath();
                if (folderBrowser.ShowDialog() == DialogResult.OK)
                {
                    // Assigning Text raises TextChanged when the value changes, so the data path
                    // handler also validates the folder and updates the "Data File" column; the
                    // validation below runs again, and its result is not used.
                    txtSampleDataPath.Text = folderBrowser.SelectedPath;
                    ValidateDataFilePath();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.E_TRACE_INFO, "SampleRunControl.btnBrowse_Click", ex);
                AgtVoyMessageBox.ShowMessage(this, ex.Message, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.E_TRACE_FILE_IO, "SampleRunControl.btnBrowse_Click");
            }
        }

        #endregion
    }
}
