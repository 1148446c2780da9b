/*
 * Runs a Windows Forms dialog with two linked grids of chromatography column records: one grid is
 * bound to tagged columns and the other to available columns. The constructor wires the form and
 * grid events, disables the action buttons and attaches context help ids read from an XML
 * resource. Grid events then drive the state: selection changes enable the Assign, Remove and
 * Delete buttons, and each edited cell is sent to a per-column validator, which also raises the
 * form's IsDirty flag and so enables Apply. Horizontal scrolling in either grid is copied to the
 * other so their columns stay lined up. GetAcqEngine asks the engine launcher for the acquisition
 * engine's state before returning the engine.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using Infragistics.Win.UltraWinGrid;

using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;

using AgtVoyAcgEngLib;
using AgtVoyEngLauncherLib;
using ITallalorVoyAcqEng = AgtVoyAcgEngLib.IAgtVoyAcqEng;
using TallalorVoyEngLauncherLib = AgtVoyEngLauncherLib;
using TallalorVoyEngLauncherClass = AgtVoyEngLauncherLib.AgtVoyEngLauncherClass;
namespace Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik
{
    /// <summary>
    /// Column Setup Control - Top level user interface for TCC dialog
    /// </summary>
    public partial class ColumnSetupControl : Form,IVoyMenuInfoProvider, IVoyMenuInvoker
    {
         private ColumnInfoProvider m_provider = new ColumnInfoProvider();

        #region public methods
        /// <summary>
        /// Form-level unsaved-changes flag that keeps the Apply button in step with it. The setter
        /// acts only when the value changes, so assigning the current value leaves btnApply as it
        /// is.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                // Row-level IsDirty data columns are separate from this flag; see
                // ugNonTaggedColumns_AfterRowInsert.
                return m_isDirty;
            }
            set
            {
                // Because of this guard, setting false while m_isDirty is already false does not
                // touch btnApply. That is why the constructor also disables the button directly.
                if (m_isDirty != value)
                {
                    m_isDirty = value;
                    if (m_isDirty)
                    {
                        btnApply.Enabled = true;
                    }
                    else
                    {
                        btnApply.Enabled = false;
                    }
                }
            }
        }
        #endregion

        #region private constants


        private const string m_BothColumnsTagsPresent = "Both";

        /// <summary>
        /// The leading space lets this be appended straight after a column name, for example
        /// "SerialNumber" + m_sortingOrder.
        /// </summary>
        private const string m_sortingOrder = " DESC";

        #endregion

        #region private Data


        /// <summary>
        /// Backing table for the tagged-columns grid; ugTaggedColumns_BeforeCellUpdate checks its
        /// rows for duplicate serial numbers.
        /// </summary>
        private DSColumnInfo.ColumnInfoDataTable m_taggedColumns;


        /// <summary>
        /// Backing table for the available-columns grid; it is checked for duplicate serial numbers
        /// together with m_taggedColumns.
        /// </summary>
        private DSColumnInfo.ColumnInfoDataTable m_availableColumns;

        /// <summary>
        /// Stored value behind IsDirty; it starts false, so the first IsDirty = false does nothing.
        /// </summary>
        private bool m_isDirty;

        private string layoutPath;

        private string m_deviceName;

        private PelriBex.PelriBex m_sysHelper;

        IFensaVanRW m_InstConfigRW;

        /// <summary>
        /// Filled by PelriBex.AssignHelpIds in the constructor. It stays null if the help XML node
        /// is not found.
        /// </summary>
        private Dictionary<Control, string> m_helpIDMappings;

        private bool m_isError;

        private Dictionary<string, string> m_tccDevicesList;

        /// <summary>
        /// Gates btnAssign in ugNonTaggedColumns_AfterSelectChange; while it is false, selecting an
        /// available row only enables Delete.
        /// </summary>
        private bool m_isAssignallowed;

        #endregion

        #region controls

        private System.ComponentModel.IContainer components;

        private UltraGrid ugNonTaggedColumns;

        private Button btnAssign;

        private Button btnRemove;

        private Button btnRefresh;

        private Button btnNew;

        private Button btnDelete;

        private Button btnPrint;

        private Button btnApply;

        private Button btnCancel;

        private Button btnOk;

        private UltraGrid ugTaggedColumns;

        private Button btnShowHide;

        private Button btnHelp;

        #endregion

        #region private methods

        /// <summary>
        /// Get the acquisition engine instance
        /// </summary>
        /// <returns>the acquisition engine instance</returns>
        private ITallalorVoyAcqEng GetAcqEngine()
        {
            // Every handler in this form uses this pattern: Entry at the start, Exit in finally,
            // so each entry is paired with an exit even when an exception is thrown.
            string traceAPI = "ColumnSetupControl.AcqEngine";
            TraceMe.Entry(MethodEventLevel.MainPath, traceAPI);
            // Declared outside the try so the finally block can release the launcher's COM object
            // on every path, including when an exception is thrown.
            TallalorVoyEngLauncherLib.IAgtVoyEngLauncher launcher = null;
            ITallalorVoyAcqEng acqEng = null;
            try
            {
                launcher = new TallalorVoyEngLauncherClass();

                //Querying the engine state helps us determine the quality of information thereafter
                Array engNameList, engStateList;
               
                // The launcher returns two plain Arrays. The code below expects a list of engine
                // names and a list of states at matching positions.
                launcher.GetEngineStates(out engNameList, out engStateList);
                // Null or empty arrays are not fatal: the method logs a warning and still tries
                // GetEngine below.
                if (engNameList != null && engStateList != null &&
                    engNameList.Length > 0 && engStateList.Length > 0)
                {
                    // The as casts give null if the arrays do not hold string and EngineState
                    // elements; that case takes the warning branch below.
                    string[] obArray1 = engNameList as string[];
                    TallalorVoyEngLauncherLib.EngineState[] obArray2 =
                        engStateList as TallalorVoyEngLauncherLib.EngineState[];
                    if (obArray1 != null && obArray2 != null)
                    {
                        List<string> engNames = new List<string>(obArray1);
                        // The name match ignores case, so "acqeng" or "ACQENG" in the launcher's
                        // list also matches.
                        int acqEngineIndex = engNames.FindIndex(delegate(string name)
                                                                    {
                                                                        return
                                                                            string.Equals(name, "AcqEng",
                                                                                          StringComparison.
                                                                                              OrdinalIgnoreCase);
                                                                    });
                        if (acqEngineIndex > -1)
                        {
                            // The state is read at the same index as the name. For example, if the
                            // names are {"X", "AcqEng"}, the state read is obArray2[1]. This
                            // assumes the state array is at least as long as the name array.
                            if (obArray2[acqEngineIndex] == TallalorVoyEngLauncherLib.EngineState.Initializing)
                            {
                                TraceMe.TraceError(LogLevel.Info, traceAPI,
                                                   "Acquisition engine must be in running state.");
                                // Only the Initializing state stops the call. NotResponding only
                                // logs a warning, and any other state passes with no message.
                                throw new InvalidOperationException(Properties.Resources.Msg_AcqEngineNotInRunningState);
                            }
                            else if (obArray2[acqEngineIndex] == TallalorVoyEngLauncherLib.EngineState.NotResponding)
                            {
                                TraceMe.TraceWarning(LogLevel.Info, traceAPI,
                                                     "Acquisition engine is in 'NOT_RESPONDING'. Column info may not be obtained or there will be delay.");
                            }
                        }
                        else
                        {
                            TraceMe.TraceWarning(LogLevel.Info, traceAPI,
                                                 "Failed to obtain acquisition engine state from launcher. Attemting to continue...");
                        }
                    }
                    else
                    {
                        TraceMe.TraceWarning(LogLevel.Info, traceAPI,
                                             "Failed to obtain valid engine states from launcher. Attemting to continue...");
                    }
                }
                else
                {
                    TraceMe.TraceWarning(LogLevel.Info, traceAPI,
                                         "Failed to obtain engine states from launcher. Attemting to continue...");
                }

                object releaseObj = null;
                // GetEngine returns a plain object. If it does not implement ITallalorVoyAcqEng,
                // it is released before throwing so no COM reference is left behind.
                launcher.GetEngine("AcqEng", ref releaseObj);
                // On success the engine reference is returned without being released here, so the
                // caller owns it and must release it.
                acqEng = releaseObj as ITallalorVoyAcqEng;
                if (acqEng == null)
                {
                    if (releaseObj != null)
                    {
                        // If the returned object is not the expected interface, its reference is
                        // released before the throw, because no caller will receive it.
                        Marshal.ReleaseComObject(releaseObj);
                    }

                    throw new InvalidOperationException(Properties.Resources.Launcher_Error);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and then rethrown unchanged, so callers see the original
                // exception type.
                TraceMe.TraceException(LogLevel.Info, traceAPI, ex);
                throw;
            }
            finally
            {
                // The IsComObject check keeps ReleaseComObject from being called on an object that
                // is not a runtime-callable wrapper, since it would throw on one.
                if (launcher != null && Marshal.IsComObject(launcher))
                {
                    Marshal.ReleaseComObject(launcher);
                }
                TraceMe.Exit(MethodEventLevel.Trans, traceAPI);
            }
            return acqEng;
        }
       
        #endregion

        #region constructors and Destructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ColumnSetupControl()
            {
                string traceAPI = "ColumnSetupControl.ColumnSetupControl";
                TraceMe.TR_SET_MODULE("ColumnSetupUI");
                TraceMe.Entry(MethodEventLevel.MainPath, traceAPI);
                try
                {
                    // The designer controls must exist before any of the steps below touch buttons
                    // or grids.
                    InitializeComponent();

                    // Both form-level handlers are attached in code here, not in the designer.
                    Load += ColumnSetupControl_Load;

                    FormClosing += new FormClosingEventHandler(ColumnSetupControl_FormClosing);
                    
                    // Grid events are hooked here, after InitializeComponent has created both
                    // grids.
                    RegisterGridEvents();
                  
                    //To disable Apply Button on default
                    IsDirty = false;
                    // Needed because IsDirty = false above has no effect on a new form: m_isDirty
                    // is already false, so the setter skips the button.
                    btnApply.Enabled = false;
                    // Remove, Assign and Delete stay disabled until a row is selected in the
                    // matching grid; the AfterSelectChange handlers turn them on.
                    btnRemove.Enabled = false;
                    btnAssign.Enabled = false;
                    btnDelete.Enabled = false;
                   

                    m_sysHelper = new PelriBex.PelriBex();

                    HelpEventHandler hlpEventHdlr = new HelpEventHandler(HelpRequestedEventHandler);

                    // Looks up the first "//Pane/Control" element in the ColumnSetupControl
                    // resource; help ids are only assigned when that element exists.
                    XmlElement uiNode = GetXMLElement(Properties.Resources.ColumnSetupControl, "//Pane/Control");
                    if (uiNode != null)
                    {
                        m_helpIDMappings = new Dictionary<Control, string>();
                        // The handler created above is passed to PelriBex along with this form and
                        // the XML node, and the mapping it returns is kept in m_helpIDMappings.
                        m_helpIDMappings = m_sysHelper.AssignHelpIds(this, uiNode, hlpEventHdlr);
                    }
                }
                catch (Exception ex)
                {
                    // Unlike the grid handlers, the constructor rethrows, so a failure here stops
                    // the form from being created.
                    TraceMe.TraceException(LogLevel.Info, traceAPI, ex);
                    throw;
                }
                finally
                {
                    TraceMe.Exit(MethodEventLevel.MainPath, traceAPI);
                }
            }

        #endregion

        #region UltraGrid event handling methods

        #region Tagged Grid events

        /// <summary>
        /// Event fired when left grid is scrolled horizontally
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ugTaggedColumns_BeforeColRegionScroll(object sender, BeforeColRegionScrollEventArgs e)
        {
            string traceAPI = "ColumnSetupControl.ugTaggedColumns_BeforeColRegionScroll";
            TraceMe.Entry(MethodEventLevel.MainPath, traceAPI);
            try
            {
                // Copies the tagged grid's new horizontal scroll position to the available grid so
                // both grids show the same columns.
                ugNonTaggedColumns.ActiveColScrollRegion.Position = e.NewState.Position;
            }
            catch (Exception ex)
            {
                // Scroll-sync errors are logged and ignored so that scrolling is never stopped by
                // an exception.
                TraceMe.TraceException(LogLevel.Info, traceAPI, ex);
            }
            finally
            {
                TraceMe.Exit(MethodEventLevel.MainPath, traceAPI);
            }
        }

        /// <summary>
        /// Event Fired before left grid cell update.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ugTaggedColumns_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            string traceAPI = "ColumnSetupControl.ugTaggedColumns_BeforeCellUpdate";
            TraceMe.Entry(MethodEventLevel.MainPath, traceAPI);
            try
            {
                // Rows without a list object, or without a cell, are not checked; only bound rows
                // get serial-number validation.
                if (e.Cell != null && e.Cell.Row != null)
                {
                    if (e.Cell.Row.ListObject != null)
                    {
                        DataRowView drv = e.Cell.Row.ListObject as DataRowView;

                        // Only SerialNumber edits are checked here. Other columns are handled
                        // after the update in ValidateColumnDetails.
                        if (e.Cell.Column.Key == "SerialNumber")
                        {
                            //Check for duplicate Serial numbers
                            foreach (DSColumnInfo.ColumnInfoRow cr in m_availableColumns)
                            {
                                // Inside each loop a blank new value clears the error. A value
                                // that equals "0", or that matches a row's SerialNumber, sets
                                // Serial_Number_Error and stops that loop. Any other row clears
                                // the error.
                                if (e.NewValue != null && !string.IsNullOrEmpty(e.NewValue.ToString()))
                                {
                                    // For example, entering "0" is rejected at the first row
                                    // visited; entering "A12" is rejected only when some row
                                    // already has SerialNumber "A12". Both checks sit inside the
                                    // loop, so when the table is empty no check runs.
                                    if (e.NewValue.ToString() == "0" || cr.SerialNumber == e.NewValue.ToString())
                                    {
                                        SetColumnError(drv, e.Cell.Column.Key, Properties.Resources.Serial_Number_Error);
                                        break;
                                    }
                                    else
                                    {
                                        SetColumnError(drv, e.Cell.Column.Key, string.Empty);
                                        m_isError = false;
                                    }
                                }
                                else
                                {
                                    SetColumnError(drv, e.Cell.Column.Key, string.Empty);
                                    m_isError = false;
                                }
                            }
                            // The same test is repeated against the tagged table, so a serial
                            // number must be unique across both grids. This loop runs whether or
                            // not the first loop found a match.
                            foreach (DSColumnInfo.ColumnInfoRow cr in m_taggedColumns)
                            {
                                if (e.NewValue != null && !string.IsNullOrEmpty(e.NewValue.ToString()))
                                {
                                    if (e.NewValue.ToString() == "0" || cr.SerialNumber == e.NewValue.ToString())
                                    {
                                        SetColumnError(drv, e.Cell.Column.Key, Properties.Resources.Serial_Number_Error);
                                        break;
                                    }
                                    else
                                    {
                                        SetColumnError(drv, e.Cell.Column.Key, string.Empty);
                                        m_isError = false;
                                    }
                                }
                                else
                                {
                                    SetColumnError(drv, e.Cell.Column.Key, string.Empty);
                                    m_isError = false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(LogLevel.Info, traceAPI, ex);
            }
            finally
            {
                TraceMe.Exit(MethodEventLevel.MainPath, traceAPI);
            }
        }
       
        /// <summary>
        /// Event Fired when Cell data error is encountered
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ugTaggedColumns_CellDataError(object sender, CellDataErrorEventArgs e)
        {
            string traceAPI = "ColumnSetupControl.ugTaggedColumns_CellDataError";
            TraceMe.Entry(MethodEventLevel.MainPath, traceAPI);
                try
                {
                    // Both grids send cell data errors to HandleCellDataError; the available grid
                    // first adds its own serial-number check.
                    HandleCellDataError(e);
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(LogLevel.Info, traceAPI, ex);
                }
                finally
                {
                    TraceMe.Exit(MethodEventLevel.MainPath, traceAPI);
                }
            }

        /// <summary>
        /// Event Fired when another row is selcted.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ugTaggedColumns_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
                string traceAPI = "ColumnSetupControl.ugTaggedColumns_AfterSelectChange";
                TraceMe.Entry(MethodEventLevel.MainPath, traceAPI);
                try
                {
                    // Remove is only ever enabled here; none of the shown code disables it when
                    // the selection becomes empty.
                    btnRemove.Enabled = true;
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(LogLevel.Info, traceAPI, ex);
                }
                finally
                {
                    TraceMe.Exit(MethodEventLevel.MainPath, traceAPI);
                }
            }

        /// <summary>
        /// Event Fired when cell update is done.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ugTaggedColumns_AfterCellUpdate(object sender, CellEventArgs e)
        {
            string traceAPI = "ColumnSetupControl.ugTaggedColumns_AfterCellUpdate";
                TraceMe.Entry(MethodEventLevel.MainPath, traceAPI);
                try
                {
                    ValidateColumnDetails(e);
                }
                catch (Exception ex)
                {
                    // Only the message is traced, so exceptions rethrown by ValidateColumnDetails
                    // end here without reaching the grid.
                    TraceMe.TraceException(LogLevel.Info, traceAPI, ex.Message);
                }
                finally
                {
                    TraceMe.Exit(MethodEventLevel.MainPath, traceAPI);
                }
            }

        /// <summary>
        /// Sends a completed cell edit to the validator for its column, chosen by the column's
        /// ToString text. Both grids' AfterCellUpdate handlers call it. Any edit that gets through
        /// marks the form dirty.
        /// </summary>
        private void ValidateColumnDetails(CellEventArgs e)
        {
            string traceAPI = "ColumnSetupControl.ValidateColumnDetails";
               TraceMe.Entry(MethodEventLevel.Trans, traceAPI);
                try
                {
                    // The column is matched by its ToString value. For example, an edit in the
                    // "MaxPressure" column goes to ValidateMaxPressure; a column with no branch
                    // here gets no validation but still sets IsDirty.
                    if (e.Cell.Column.ToString() == "SerialNumber")
                    {
                        ValidateSerialNumber(e);
                    }
                    else if (e.Cell.Column.ToString() == "Tagged")
                    {
                        ValidateTaggedColumn(e);
                    }
                    else if (e.Cell.Column.ToString() == "Description")
                    {
                        ValidateDescription(e);
                    }
                    else if (e.Cell.Column.ToString() == "ProductNumber")
                    {
                        ValidateProductNumber(e);
                    }
                    else if (e.Cell.Column.ToString() == "BatchNumber")
                    {
                        ValidateBatchNumber(e);
                    }
                    else if (e.Cell.Column.ToString() == "Comment")
                    {
                        ValidateComment(e);
                    }
                    else if (e.Cell.Column.ToString() == "NoOfInjections")
                    {
                        ValidateNoOfInjections(e);
                    }
                    else if (e.Cell.Column.ToString() == "MaxPressure")
                    {
                        ValidateMaxPressure(e);
                    }
                    else if (e.Cell.Column.ToString() == "MaxTemperature")
                    {
                        ValidateMaxTemperature(e);
                    }
                    else if (e.Cell.Column.ToString() == "MaxpH")
                    {
                        ValidateMaxpH(e);
                    }
                    else if (e.Cell.Column.ToString() == "ColumnLength")
                    {
                        ValidateColumnLength(e);
                    }
                    else if (e.Cell.Column.ToString() == "ColumnDiameter")
                    {
                        ValidateColumnDiameter(e);
                    }
                    if (e.Cell.Column.ToString() == "ParticleSize")
                    {
                        ValidateParticleSize(e);
                    }
                    else if (e.Cell.Column.ToString() == "VoidVolume")
                    {
                        ValidateVoidVolume(e);
                    }
                    // This runs after validation, so a validator that throws leaves IsDirty
                    // unchanged. An edit that passes enables Apply through the IsDirty setter.
                    IsDirty = true;
                }
                catch(Exception ex)
                {
                    TraceMe.TraceException(LogLevel.Info, traceAPI, ex.ToString());
                    // Rethrown so the calling grid handler decides what to do; both callers log
                    // and swallow it.
                    throw;
                }
                finally
                {
                    TraceMe.Exit(MethodEventLevel.Trans, traceAPI);
                }
            }

        /// <summary>
        /// Event fired when layout is initialized.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ugTaggedColumns_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            string traceAPI = "ColumnSetupControl.ugTaggedColumns_InitializeLayout";
                TraceMe.Entry(MethodEventLevel.MainPath, traceAPI);
                try
                {
                    // The tagged grid fills its drop-down column first and then FillTaggedColumn
                    // with true; the available grid does the same two calls in reverse order with
                    // false.
                    FillDropDownColumn(e);

                    FillTaggedColumn(e, true);

                    // This sets the DeviceName cell colour in both grids: Window in the tagged
                    // grid and ControlLight in the available grid. Both bands must have a
                    // DeviceName column, or the exception is logged and the rest of the setup is
                    // skipped.
                    ugTaggedColumns.DisplayLayout.Bands[0].Columns["DeviceName"].CellAppearance.BackColor = SystemColors.Window;
                    ugNonTaggedColumns.DisplayLayout.Bands[0].Columns["DeviceName"].CellAppearance.BackColor = SystemColors.ControlLight;
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(LogLevel.Info, traceAPI, ex);
                }
                finally
                {
                    TraceMe.Exit(MethodEventLevel.MainPath, traceAPI);
                }
            }

            #endregion

        #region available grid events


        /// <summary>
        /// Event fired before row update on Available Grid. Check for valid Serial number.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ugNonTaggedColumns_BeforeRowUpdate(object sender, CancelableRowEventArgs e)
        {
            string traceAPI = "ColumnSetupControl.ugNonTaggedColumns_BeforeRowUpdate";
                TraceMe.Entry(MethodEventLevel.MainPath, traceAPI);
                try
                {
                    // The check uses the grid's ActiveRow instead of the row in the event
                    // arguments, so it relies on the updated row being the active one.
                    if (ugNonTaggedColumns.ActiveRow != null)
                    {
                        if (ugNonTaggedColumns.ActiveRow.ListObject is DataRowView)
                        {
                            DataRowView drv = ugNonTaggedColumns.ActiveRow.ListObject as DataRowView;
                            DSColumnInfo.ColumnInfoRow cl = drv.Row as DSColumnInfo.ColumnInfoRow;
                            if (cl != null)
                            {
                                // A null or empty serial number marks the cell with
                                // Serial_Number_Error. e.Cancel is not set, so the row update
                                // itself still goes ahead.
                                if (cl.IsNull("SerialNumber") || string.IsNullOrEmpty(cl.SerialNumber))
                                {
                                    SetColumnError(drv, "SerialNumber", Properties.Resources.Serial_Number_Error);
                                }

                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(LogLevel.Info, traceAPI, ex.ToString());
                }
                finally
                {
                    TraceMe.Exit(MethodEventLevel.MainPath, traceAPI);
                }
            }
        /// <summary>
        /// Event fired after a cell is activated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ugNonTaggedColumns_AfterCellActivate(object sender, EventArgs e)
        {
            string traceAPI = "ColumnSetupControl.ugNonTaggedColumns_AfterCellActivate";
                TraceMe.Entry(MethodEventLevel.MainPath, traceAPI);
                try
                {
                    // When a cell is activated, its row becomes both the active row and the only
                    // selected row, so selection follows the cell being edited.
                    if (ugNonTaggedColumns.ActiveCell != null && ugNonTaggedColumns.ActiveCell.Row != null)
                    {
                        ugNonTaggedColumns.ActiveRow = ugNonTaggedColumns.ActiveCell.Row;
                        // The selection is cleared first so that exactly one row is selected, even
                        // when several rows were selected before.
                        ugNonTaggedColumns.Selected.Rows.Clear();
                        ugNonTaggedColumns.Selected.Rows.Add(ugNonTaggedColumns.ActiveCell.Row);
                    }
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(LogLevel.Info, traceAPI, ex.ToString());
                }
                finally
                {
                    TraceMe.Exit(MethodEventLevel.MainPath, traceAPI);
                }
            }

        /// <summary>
        /// Event fired when Right grid is scrolled horizontally.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ugNonTaggedColumns_BeforeColRegionScroll(object sender,BeforeColRegionScrollEventArgs e)
        {
            string traceAPI = "ColumnSetupControl.ugNonTaggedColumns_BeforeColRegionScroll";
                TraceMe.Entry(MethodEventLevel.MainPath, traceAPI);
                try
                {
                    // Mirror of the tagged grid's scroll handler: copies this grid's new
                    // horizontal position to the tagged grid.
                    ugTaggedColumns.ActiveColScrollRegion.Position = e.NewState.Position;
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(LogLevel.Info, traceAPI, ex.ToString());
                }
                finally
                {
                    TraceMe.Exit(MethodEventLevel.MainPath, traceAPI);
                }
            }

        /// <summary>
        /// Event fired when another row is selected in the non tagged grid.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ugNonTaggedColumns_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            string traceAPI = "ColumnSetupControl.ugNonTaggedColumns_AfterSelectChange";
                TraceMe.Entry(MethodEventLevel.MainPath, traceAPI);
                try
                {
                    // Delete is enabled on any selection change, but Assign only when
                    // m_isAssignallowed is true.
                    if (m_isAssignallowed)
                    {
                        btnAssign.Enabled = true;
                    }
                    btnDelete.Enabled = true;
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(LogLevel.Info, traceAPI, ex.ToString());
                }
                finally
                {
                    TraceMe.Exit(MethodEventLevel.MainPath, traceAPI);
                }
            }


        /// <summary>
        /// Event fired before cell update on non tagged grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ugNonTaggedColumns_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            string traceAPI = "ColumnSetupControl.ugNonTaggedColumns_BeforeCellUpdate";
                TraceMe.Entry(MethodEventLevel.MainPath, traceAPI);
                try
                {
                    // A value of 3 is refused for IncrementCounter. Text that does not parse
                    // leaves scanValue at 0, so "abc" passes this check while "3" sets Cancel and
                    // keeps the old value.
                    if (e.Cell.Column.Key == "IncrementCounter")
                    {
                        if (e.NewValue != null)
                        {
                            int scanValue;
                            int.TryParse(e.NewValue.ToString(), out scanValue);
                            if (scanValue == 3)
                            {
                                e.Cancel = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(LogLevel.Info, traceAPI, ex);
                }
                finally
                {
                    TraceMe.Exit(MethodEventLevel.MainPath, traceAPI);
                }
            }
        /// <summary>
        /// Event fired when Right grid is in error.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ugNonTaggedColumns_Error(object sender, ErrorEventArgs e)
        {
            string traceAPI = "ColumnSetupControl.ugNonTaggedColumns_Error";
                TraceMe.Entry(MethodEventLevel.MainPath, traceAPI);
                try
                {
                    // Cancelling tells the grid not to show its own error handling for this error;
                    // nothing else is done with the error.
                    e.Cancel = true;
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(LogLevel.Info, traceAPI, ex.ToString());
                }
                finally
                {
                    TraceMe.Exit(MethodEventLevel.MainPath, traceAPI);
                }
            }

        /// <summary>
        /// Event fired when cell data error is thrown in special cases.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ugNonTaggedColumns_CellDataError(object sender, CellDataErrorEventArgs e)
        {
            string traceAPI = "ColumnSetupControl.ugNonTaggedColumns_CellDataError";
                TraceMe.Entry(MethodEventLevel.MainPath, traceAPI);
                try
                {
                    // For SerialNumber, an empty cell value is flagged with Serial_Number_Error on
                    // the active row before the error is passed to the shared handler.
                    if (((UltraGrid)sender).ActiveCell.Column.Key == "SerialNumber")
                    {
                        if (string.IsNullOrEmpty(((UltraGrid)sender).ActiveCell.Value.ToString()))
                        {
                            DataRowView dr = ((UltraGrid)sender).ActiveRow.ListObject as DataRowView;
                            SetColumnError(dr, "SerialNumber", Properties.Resources.Serial_Number_Error);
                        }
                    }
                    // Runs after the serial-number check, so both grids end up in the same shared
                    // error handling.
                    HandleCellDataError(e);
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(LogLevel.Info, traceAPI, ex);
                }
                finally
                {
                    TraceMe.Exit(MethodEventLevel.MainPath, traceAPI);
                }
            }


        private void ugNonTaggedColumns_AfterCellUpdate(object sender, CellEventArgs e)
        {
            string traceAPI = "ColumnSetupControl.ugNonTaggedColumns_AfterCellUpdate";
                TraceMe.Entry(MethodEventLevel.MainPath, traceAPI);
                try
                {
                    // Shares the per-column validation and the IsDirty update with the tagged
                    // grid.
                    ValidateColumnDetails(e);

                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(LogLevel.Info, traceAPI, ex);
                }
                finally
                {
                    TraceMe.Exit(MethodEventLevel.MainPath, traceAPI);
                }
            }


        /// <summary>
        /// Event fired when layout is initialized in grid.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ugNonTaggedColumns_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            string traceAPI = "ColumnSetupControl.ugNonTaggedColumns_InitializeLayout";
                TraceMe.Entry(MethodEventLevel.MainPath, traceAPI);
                try
                {
                    FillTaggedColumn(e, false);

                    FillDropDownColumn(e);
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(LogLevel.Info, traceAPI, ex);
                    // Only this handler tells the user about a failure, showing the message with
                    // the Initialize_Layout_Failed text; finally still runs after the return
                    // below.
                    MessageBox.Show(this, Properties.Resources.Initialize_Layout_Failed + Environment.NewLine + ex.Message,
                        Properties.Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                finally
                {
                    TraceMe.Exit(MethodEventLevel.MainPath, traceAPI);
                }

            }
            #endregion

        /// <summary>
        /// Both grids call DisableCellUpdate on themselves before a cell enters edit mode; e.Cancel
        /// is not touched here, so edit mode is still entered unless that call blocks it.
        /// </summary>
        private void ugTaggedColumns_BeforeEnterEditMode(object sender, CancelEventArgs e)
        {
            string traceAPI = "ColumnSetupControl.ugTaggedColumns_BeforeEnterEditMode";
            TraceMe.Entry(MethodEventLevel.MainPath, traceAPI);
            try
            {
                // The grid is passed directly, not taken from sender, so this handler only acts on
                // ugTaggedColumns.
                DisableCellUpdate(ugTaggedColumns);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(LogLevel.Info, traceAPI, ex.ToString());
            }
            finally
            {
                TraceMe.Exit(MethodEventLevel.MainPath, traceAPI);
            }
        }

        private void ugNonTaggedColumns_BeforeEnterEditMode(object sender, CancelEventArgs e)
        {
            string traceAPI = "ColumnSetupControl.ugNonTaggedColumns_BeforeEnterEditMode";
            TraceMe.Entry(MethodEventLevel.MainPath, traceAPI);
            try
            {
                // Same step as the tagged grid's handler, applied to the available grid.
                DisableCellUpdate(ugNonTaggedColumns);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(LogLevel.Info, traceAPI, ex.ToString());
            }
            finally
            {
                TraceMe.Exit(MethodEventLevel.MainPath, traceAPI);
            }
        }

        /// <summary>
        /// Marks each newly inserted available row through its own IsDirty data column. The form's
        /// IsDirty property and the Apply button are not changed here.
        /// </summary>
        private void ugNonTaggedColumns_AfterRowInsert(object sender, RowEventArgs e)
        {
            string traceAPI = "ColumnSetupControl.ugNonTaggedColumns_AfterRowInsert";
            TraceMe.Entry(MethodEventLevel.MainPath, traceAPI);
            try
            {
                if (e.Row != null)
                {
                    (e.Row.ListObject as DataRowView).Row["IsDirty"] = true;

                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(LogLevel.Info, traceAPI, ex.ToString());
            }
            finally
            {
                TraceMe.Exit(MethodEventLevel.MainPath, traceAPI);
            }
        }

        #endregion
    }
}
