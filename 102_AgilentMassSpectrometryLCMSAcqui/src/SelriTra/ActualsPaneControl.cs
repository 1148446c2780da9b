/*
 * Shows a grid of selected instrument actuals and refreshes it every two seconds from a
 * thread-pool timer. Init binds the grid to a dataset and reloads a saved selection from an XML
 * file in the customer "appstore" folder. It drops rows for devices or actuals that are no longer
 * configured, then starts the timer. PerformClosingOperations writes column widths and the
 * selection back to the same file with live values blanked. Each tick hands the bound Actuals
 * table to an ActualsDataProvider on the grid's thread and then recolors the rows. One lock object
 * orders the poll against Init, grid visibility changes and the setup dialog, which replaces the
 * selection tables from an edited copy.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Agilent.MassSpectrometry.LCMSAcquisition.Actual;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.SyvaTiaTrace;
using TallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;
using Infragistics.Win.UltraWinGrid;
using Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo;
using Timer = System.Threading.Timer;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SelriTra
{
    /// <summary>
    /// Acts as a console pane, a pane-event source, a context participant and a command target.
    /// Interface members the pane has no use for return success, null or empty values.
    /// </summary>
    public class ActualsPaneControl : UserControl,
        ITallalorVoyConsolePane,
        ITallalorVoyConsolePaneEvents,
        ITallalorVoyContext,
        IVoyCommand
    {
        /// <summary>
        /// Module name given to TraceMe.TR_SET_MODULE in the constructor, so this pane's trace
        /// output carries it.
        /// </summary>
        internal const string TraceKey = "ActualsPane";

        /// <summary>
        /// Init reads this file and SaveDSActuals writes it, both inside the customer "appstore"
        /// folder. Renaming it leaves files saved under the old name unread.
        /// </summary>
        private const string ActualsDataFileName = @"ActualPaneData.xml";
        /// <summary>
        /// Selects the element of the ActualsPane resource XML that the constructor passes to
        /// AssignHelpIds.
        /// </summary>
        private const string ControlNodeXPath = "//Pane/Control";

        /// <summary>
        /// Entry/exit tracing and errors share level 1. Per-poll tracing in PollActuals and
        /// UpdateActuals uses the detail level, so the two-second polling only appears at high
        /// trace levels.
        /// </summary>
        private const int TraceLevelEntryExit = 1;
        private const int TraceLevelError = 1;
        private const int TraceLevelInternalMethod = 2;
        private const int TraceLevelMidBlock = 5;
        private const int TraceLevelDetail = 9;

        /// <summary>
        /// Drives PollActuals on a thread-pool thread. It is null before Init and after ClosePane,
        /// and every user checks for null. A due time and period of -1 ms equal Timeout.Infinite,
        /// which stops the timer without disposing it.
        /// </summary>
        private Timer _tmrValueUpdater;

        /// <summary>
        /// Lists the actuals that can be chosen and fills values into Actuals tables. Init and
        /// InitializeControl recreate it, and ClosePane disposes it and sets it to null.
        /// </summary>
        private ActualsDataProvider _actualProvider;
        /// <summary>
        /// Live dataset: its Actuals rows feed the grid through selectedView, and its GridInfo,
        /// VersionInfo, TreeInfo and CustomColors tables are saved with it to the XML file.
        /// InitializeControl replaces it, and so does a failed file load in Init.
        /// </summary>
        private DSActuals _dtActuals;

        /// <summary>
        /// View over _dtActuals.Actuals with no row filter, sorted by the Sort column and holding
        /// current rows only. It is the grid's DataSource, so every replacement of _dtActuals must
        /// build a new view and rebind the grid, as InitializeControl and Init's catch do.
        /// </summary>
        private DataView selectedView;
        private event PaneCommandEventHandler _commandEvent;
        public event PaneToConsoleEventHandler _notifyConsoleEvent;

        /// <summary>
        /// Control-to-help-topic map filled by AssignHelpIds in the constructor and read by
        /// HelpRequestedEventHandler. It starts empty, so a resource without the control node still
        /// gives working lookups that end in the "help unavailable" message.
        /// </summary>
        private Dictionary<Control, string> _helpIDMappings = new Dictionary<Control, string>();
        /// <summary>
        /// Set by SetContext; no other member here reads it.
        /// </summary>
        private ITallalorVoyContextInfo _context;

        private TallalorVoySystemHelper _systemHelper;
        /// <summary>
        /// Lock shared by the UI thread (Init, gridActuals_VisibleChanged, ShowActualsSetup) and
        /// the timer thread (PollActuals). UI-thread waiters loop over short TryEnter calls with
        /// Application.DoEvents. That lets a pending Invoke from PollActuals, which holds the lock,
        /// run on the UI thread; a plain blocking wait would deadlock both threads.
        /// </summary>
        private readonly object _syncObject;

        /// <summary>
        /// Options passed to the most recent Init call.
        /// </summary>
        private ITallalorVoyInitOptions m_initOptions;
        private string m_paneID;

        public event ExecutionStateHandler ExecutionStateChanged;
        public event CommandRequestHandler QueryCanExecute;
        public event CommandRequestHandler RequestExecution;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridActuals;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem actualsSettingsToolStripMenuItem;

        public ActualsPaneControl()
        {
            // Sets the trace module first, so the Entry trace below is already recorded under
            // TraceKey.
            TraceMe.TR_SET_MODULE(TraceKey);
            TraceMe.Entry(TraceLevelEntryExit, "ActualsPaneControl.ctor");
            try
            {
                // This call is required by the Windows.Forms Designer.
                InitializeComponent();

                _syncObject = new object();
                _systemHelper = new TallalorVoySystemHelper();

                HelpEventHandler evHndlr = HelpRequestedEventHandler;
                // Resources.ActualsPane is parsed as XML text. If nothing matches
                // ControlNodeXPath, the help map stays empty.
                XmlElement controlNodeElement = GetXMLElement(Resources.ActualsPane, ControlNodeXPath);
                if (controlNodeElement != null)
                {
                    // The returned map replaces the empty default, and HelpRequestedEventHandler
                    // is handed over with it.
                    _helpIDMappings = _systemHelper.AssignHelpIds(this, controlNodeElement, evHndlr);
                }

                actualsSettingsToolStripMenuItem.Text = Resources.MenuSetup;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelError, "ActualsPaneControl.ctor", string.Format("Exception:{0}", ex.Message));
                // Construction failures are traced and rethrown, so a bad help resource stops the
                // control from being created.
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelEntryExit, "ActualsPaneControl.ctor");
            }
        }

        #region ITallalorVoyConsolePane Members

        public string PaneID
        {
            get { return m_paneID; }
            set { m_paneID = value; }
        }

        /// <summary>
        /// Stops and disposes the timer, disposes the provider and leaves both null. After that,
        /// PollActuals and gridActuals_VisibleChanged see a null timer and do nothing. Init calls
        /// it before rebuilding, and Dispose calls it with errors ignored.
        /// </summary>
        public void ClosePane()
        {
            TraceMe.Entry(TraceLevelEntryExit, "ActualsPaneControl.ClosePane");
            try
            {
                if (_actualProvider != null)
                {
                    _actualProvider.Dispose();
                }

                if (_tmrValueUpdater != null)
                {
                    // Stopping the timer before Dispose keeps further ticks from being scheduled
                    // while it is torn down.
                    _tmrValueUpdater.Change(TimeSpan.FromMilliseconds(-1), TimeSpan.FromMilliseconds(-1));
                    _tmrValueUpdater.Dispose();
                    _tmrValueUpdater = null;
                }
                // Dispose the ActualsDataProvider
                if (_actualProvider != null)
                {
                    _actualProvider.Dispose();
                    _actualProvider = null;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelError, "ActualsPaneControl.ClosePane", string.Format("Exception:{0}", ex.Message));
                throw;
            }
            finally
            {
                try
                {
                    // Releases the lock only when the calling thread holds it. Init calls this
                    // method before taking the lock, so in that case Monitor.Exit throws
                    // SynchronizationLockException, and the catch ignores it.
                    Monitor.Exit(_syncObject);
                }
                catch (SynchronizationLockException)
                {
                    //do nothing
                }
                TraceMe.Exit(TraceLevelEntryExit, "ActualsPaneControl.ClosePane");
            }
        }

        /// <summary>
        /// Handles no command on this path: every call reports success with a null result and a
        /// null error message.
        /// </summary>
        public bool ExecuteCommand(string command, object[] parameters, out object result, out string errMsg)
        {
            result = null;
            errMsg = null;
            return true;
        }

        public bool ExecuteCommandAsynchronously(string command, object[] parameters, out string errMsg)
        {
            // Asynchronous command execution always throws NotSupportedException.
            throw new NotSupportedException("The method or operation is not implemented.");
        }

        public void GetCurrentMenu(out IMenuInfo[] MenuItems)
        {
            // The pane supplies no menu items and no dynamic menu name.
            MenuItems = null;
        }

        public void GetDynamicMenuName(out string mainMenu)
        {
            mainMenu = null;
        }

        /// <summary>
        /// Stores the current column widths into GridInfo before SaveDSActuals writes the dataset.
        /// In the other order, the file would hold the widths from the previous save. Any failure
        /// is traced and rethrown to the console.
        /// </summary>
        public bool PerformClosingOperations()
        {
            TraceMe.Entry(TraceLevelEntryExit, "ActualsPaneControl.PerformClosingOperations");
            try
            {
                SaveGridLayout();
                SaveDSActuals();
                return true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelError, "ActualsPaneControl.PerformClosingOperations", "Exception:" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelEntryExit, "ActualsPaneControl.PerformClosingOperations");
            }
        }

        public void Init(ITallalorVoyInitOptions initOptions)
        {
            TraceMe.Entry(TraceLevelEntryExit, "ActualsPaneControl.Init");
            try
            {
                // Kept for reference; nothing else in this class reads the options.
                m_initOptions = initOptions;

                //Ok. Can't use set visible because the iexplorerbar. So initialize the control object in the pane.
                InitializeControl();
                // Tears down any timer and provider left from an earlier Init. The dataset and
                // grid binding just made by InitializeControl are kept.
                ClosePane();

                // Waits for the lock in 50 ms steps and pumps messages between tries. A
                // PollActuals call that holds the lock may be blocked in Invoke on this thread,
                // and pumping lets that call finish.
                while (!Monitor.TryEnter(_syncObject, TimeSpan.FromMilliseconds(50)))
                {
                    Application.DoEvents();
                }

                // Create the SettingsManager to ensure it starts up before the caller 
                // asks for it which might break some timing of the initial code path
                new Actual.SettingsManager();

                // Local dataset used only by the branch for a grid that is already showing; the
                // grid stays bound to _dtActuals through selectedView.
                var dt = new DSActuals();

                // Recreate the ActualsDataProvider.
                _actualProvider = new ActualsDataProvider();

                // If the grid already has a handle and is visible, Init fills a fresh table from
                // the provider and applies it to the grid. The saved file is not read in this
                // branch.
                if (gridActuals.IsHandleCreated && gridActuals.Visible)
                {
                    DSActuals.ActualsDataTable data = dt.Actuals;

                    _actualProvider.UpdateActualValues(data);

                    dt.Merge(data, false, MissingSchemaAction.Ignore);

                    // Control.Invoke runs the call on the grid's thread; when Init is already on
                    // that thread, the delegate runs directly.
                    gridActuals.Invoke(new Action<DSActuals.ActualsDataTable>(UpdateActuals), dt.Actuals);

                    gridActuals.Invoke(new Action<DSActuals>(SetGridLayout), dt);

                    // First poll after 2 s, then every 2 s; PollActuals reschedules itself after
                    // each run.
                    _tmrValueUpdater = new Timer(PollActuals, null, TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(2));
                }
                else
                {
                    // Load the Instrument configuration from the default instrument configuration file.
                    var instrConfigXML = ConfigHelper.GetDefaultInstrConfigXml();
                    // Without the default instrument configuration file, Init returns without
                    // creating a timer. The finally block still releases the lock, and nothing
                    // polls until a later Init.
                    if (!File.Exists(instrConfigXML))
                    {
                        return;
                    }
                    var instrConfig = new FensaVanRW(instrConfigXML);

                    // Get the modules that make up the instrument configuration and setup as necessary
                    var instrumentConfigurationModule = instrConfig.GetConfiguredModule();
                    // An empty or missing module list ends Init the same way, with the grid bound
                    // to an empty table and no timer.
                    if (instrumentConfigurationModule == null || instrumentConfigurationModule.Length < 1)
                    {
                        return;
                    }

                    TallalorVoySystemHelper helper = new TallalorVoySystemHelper();
                    string appStorePath = helper.GetCustomerHome();
                    // The folder path is plain string concatenation. GetCustomerHome's result must
                    // end with a directory separator for "appstore" to become a subfolder rather
                    // than part of the last folder name.
                    string customersAppStorePath = appStorePath + @"appstore";
                    if (!Directory.Exists(customersAppStorePath))
                    {
                        return;
                    }

                    //load from the appstore customer dir
                    string path = Path.Combine(customersAppStorePath, ActualsDataFileName);
                    // With no saved selection the grid stays bound to the empty table. The timer
                    // runs if the grid is visible; otherwise it waits until
                    // gridActuals_VisibleChanged starts it.
                    if (!File.Exists(path))
                    {
                        // preload the initial poll to show the current state of the instrument
                        if (gridActuals.Visible)
                        {
                            _tmrValueUpdater = new Timer(PollActuals, null, TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(2));
                        }
                        else
                        {
                            _tmrValueUpdater = new Timer(PollActuals, null, Timeout.Infinite, Timeout.Infinite);
                        }
                        return;
                    }

                    try
                    {
                        // DTD processing is prohibited and no resolver is set, so reading the file
                        // never fetches external entities.
                        using (XmlReader reader = XmlReader.Create(path, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                        {
                            // Reads into the table that selectedView wraps, so the loaded rows
                            // appear in the grid without rebinding.
                            _dtActuals.ReadXml(reader);
                        }

                        // remove rows in the selection that are now obsolete, 
                        // due to the module not longer existing.
                        var definedDevices = (from mod in instrumentConfigurationModule
                                              from row in _dtActuals.Actuals
                                              where string.Equals(row.DeviceId, mod.DevID, StringComparison.Ordinal)
                                              select new
                                              {
                                                  mod,
                                                  row
                                              } into d
                                              select d.mod.DevID).Distinct(StringComparer.Ordinal).ToArray();

                        // definedDevices holds each DevID found both among the configured modules
                        // and in the saved rows. Except returns each other saved DeviceId once,
                        // and every row with that ID is removed. Example: saved rows for devices
                        // A, B and C with modules A, C and D give definedDevices {A, C}, so all B
                        // rows go; D adds nothing because saved rows are only kept or dropped.
                        foreach (var devId in _dtActuals.Actuals.Select(m => m.DeviceId).Except(definedDevices).ToArray())
                        {
                            // ToArray takes a snapshot before Rows.Remove, because the table
                            // cannot change while it is being enumerated.
                            foreach (var obsoleteRow in _dtActuals.Actuals.OfType<DSActuals.ActualsRow>().Where(r => string.Equals(r.DeviceId, devId, StringComparison.Ordinal)).ToArray())
                            {
                                _dtActuals.Actuals.Rows.Remove(obsoleteRow);
                            }
                        }

                        // Every actual the provider currently offers, with its unit. It is used
                        // below to drop saved rows and to fill in units.
                        DSActuals.ActualsDataTable treeData = _actualProvider.GetActualItems();
                        // NOTE: simply check if the pair exists.  the new rows for actuals should already be in the dataset
                        var removeRows = _dtActuals.Actuals.Select(row => new
                        {
                            row,
                            treeData
                        })
                                                           .SelectMany(d => d.treeData,
                                                            (d, param) => new
                                                            {
                                                                d.row,
                                                                param,
                                                            })
                                                           .Where(d => string.Equals(d.row.ActualId, d.param.ActualId, StringComparison.Ordinal) && string.Equals(d.row.DeviceId, d.param.DeviceId, StringComparison.Ordinal))
                                                           .Select(d => d.row)
                                                           .ToArray();
                        // Every saved row that is not in the kept set causes removal of the rows
                        // that share its ActualId and DeviceId. Rows for the same actual on other
                        // devices stay.
                        foreach (var roww in _dtActuals.Actuals.Select(m => m).Except(removeRows).ToArray())
                        {
                            // Matching is ordinal and case-sensitive on both IDs. Example: with
                            // saved rows (P, A) and (P, B) and a provider that offers only (P, A),
                            // the row (P, B) is removed, and so is a row saved as (p, A).
                            foreach (var obsoleteRow in _dtActuals.Actuals.OfType<DSActuals.ActualsRow>().Where(r => string.Equals(r.ActualId, roww.ActualId, StringComparison.Ordinal) && string.Equals(r.DeviceId, roww.DeviceId, StringComparison.Ordinal)).ToArray())
                            {
                                _dtActuals.Actuals.Rows.Remove(obsoleteRow);
                            }
                        }

                        // Runs directly rather than through Invoke, because this branch is only
                        // reached on the control's own thread.
                        SetGridLayout(_dtActuals);
                        foreach (UltraGridRow row in gridActuals.Rows)
                        {
                            // Each grid row's ListObject is a DataRowView from selectedView; its
                            // Row is the typed Actuals row behind it.
                            var drActual = (DSActuals.ActualsRow)(row.ListObject as DataRowView).Row;

                            // Colors are stored in the rows as ARGB integers and converted back
                            // here.
                            var foreColor = Color.FromArgb(drActual.ForeColor);
                            var backColor = Color.FromArgb(drActual.BackColor);

                            //Set back color, fore color and update the Value
                            row.Cells["Parameter"].Appearance.ForeColor = foreColor;
                            row.Cells["Parameter"].Appearance.BackColor = backColor;

                            // Every row left after the device filter has a DeviceId that ordinally
                            // equals some module's DevID, so this always finds a display name.
                            string moddisp = instrumentConfigurationModule
                                             .Where(mod => string.Equals(mod.DevID, drActual.DeviceId, StringComparison.Ordinal))
                                             .Select(mod => mod.DisplayName)
                                             .FirstOrDefault();

                            // The Parameter column text combines the module's display name and the
                            // row's DisplayName through a resource format string.
                            drActual.Parameter = string.Format(Resources.ActualsValueDisplayFormat, moddisp, drActual.DisplayName);

                            // Each remaining row matched treeData on both DeviceId and ActualId
                            // during the removal above, so a unit entry is always found.
                            var unit = treeData.Where(td => string.Equals(td.DeviceId, drActual.DeviceId, StringComparison.Ordinal))
                                     .Where(td => string.Equals(td.ActualId, drActual.ActualId, StringComparison.Ordinal))
                                     .Select(td => td.Unit)
                                     .FirstOrDefault();
                            drActual.Unit = unit;
                        }
                    }
                    catch (Exception ex)
                    {
                        TraceMe.TracePrint(TraceLevelError, "ActualsPaneControl.Init", "Exception:" + ex.Message);

                        // The file existed, but we were not able to load it.
                        // This could be caused by the data within the actuals 
                        // data file becoming stalled and no longer match the 
                        // actuals pane's schema.

                        _dtActuals = new DSActuals();

                        // The grid is bound to the new empty table and loading continues, so the
                        // timer below is still created when the file fails to load.
                        selectedView = new DataView(_dtActuals.Actuals, "", "Sort", DataViewRowState.CurrentRows);
                        // Rebinding is required because the grid still points at the view over the
                        // discarded table.
                        gridActuals.DataSource = selectedView;
                        gridActuals.DataBind();
                    }

                    // preload the initial poll to show the current state of the instrument
                    if (gridActuals.Visible)
                    {
                        // Runs after both a good load and a caught failure, so polling starts
                        // either way.
                        _tmrValueUpdater = new Timer(PollActuals, null, TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(2));
                    }
                    else
                    {
                        _tmrValueUpdater = new Timer(PollActuals, null, Timeout.Infinite, Timeout.Infinite);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelError, "ActualsPaneControl.Init", "Exception:" + ex.Message);
                TraceMe.TracePrint(TraceLevelError, "ActualsPaneControl.Init", Resources.FailedInitialize);
                // Errors outside the file-loading block are traced and rethrown to the caller of
                // Init.
                throw;
            }
            finally
            {
                try
                {
                    // Releases the lock taken before the branches; each early return above also
                    // passes through here.
                    Monitor.Exit(_syncObject);
                }
                catch (SynchronizationLockException)
                {
                    //do nothing
                }
                TraceMe.Exit(TraceLevelEntryExit, "ActualsPaneControl.Init");
            }
        }

        /// <summary>
        /// Read-only mode changes nothing in this pane.
        /// </summary>
        public void SetReadonlyMode(bool readonlyMode)
        {
            //nothing to do.
        }

        void ITallalorVoyConsolePane.PerformLoadingOperations(ILoadOptions loadOptions)
        {
            // Intentionally does nothing.
        }

        /// <summary>
        /// Creates the provider and an empty dataset, then binds the grid to a sorted view of its
        /// Actuals table. Failures are traced and rethrown.
        /// </summary>
        private void InitializeControl()
        {
            try
            {
                //Now create the dataprovider
                _actualProvider = new ActualsDataProvider();
                _dtActuals = new DSActuals();

                //The data binding object
                selectedView = new DataView(_dtActuals.Actuals, "", "Sort", DataViewRowState.CurrentRows);
                gridActuals.DataSource = selectedView;
                gridActuals.DataBind();

                //Hack: Since we can't seem to get the parameter size working correctly with iexplorerbar we can just update here ...
                gridActuals.Rows.Band.Columns["Parameter"].Width = 216;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelError, "ActualsPaneControl.InitializeControl", "Exception:" + ex.Message);
                throw;
            }
        }

        #endregion

        #region GridLayout/Value update

        /// <summary>
        /// Writes the whole dataset to the appstore file. Live readings are not saved: each row's
        /// Value is blanked and its value colors reset first.
        /// </summary>
        private void SaveDSActuals()
        {
            TraceMe.Entry(TraceLevelEntryExit, "ActualsPaneControl.SaveDSActuals");
            try
            {
                // Clear the data we will store in the file.
                foreach (DSActuals.ActualsRow actualsRow in _dtActuals.Actuals.Rows)
                {
                    // This edits the live rows, not a copy, so the grid shows blank values until
                    // they are filled again.
                    actualsRow.Value = string.Empty;

                    actualsRow.ValueBackColor = Color.White.ToArgb();
                    actualsRow.ValueForeColor = Color.Black.ToArgb();
                }
        
                // Replaces any version rows with one new row holding column defaults, so the file
                // always holds exactly one VersionInfo row.
                if (_dtActuals.VersionInfo != null && _dtActuals.VersionInfo.Rows.Count > 0)
                    _dtActuals.VersionInfo.Rows.Clear();

                DSActuals.VersionInfoRow versionInfo = _dtActuals.VersionInfo.NewVersionInfoRow();
                _dtActuals.VersionInfo.AddVersionInfoRow(versionInfo);
                
                // Make sure the DataSource is written to the appstore/account dir
                TallalorVoySystemHelper helper = new TallalorVoySystemHelper();
                // Same folder that Init reads from, built by the same concatenation.
                string appStorePath = helper.GetCustomerHome();
                string customersAppStorePath = appStorePath + @"appstore";
                if (!Directory.Exists(customersAppStorePath))
                {
                    // Creates the folder when it is missing, so the write that follows has
                    // somewhere to go.
                    Directory.CreateDirectory(customersAppStorePath);
                }

                // save to the appstore dir
                _dtActuals.WriteXml(Path.Combine(customersAppStorePath, ActualsDataFileName));
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelError, "ActualsPaneControl.SaveDSActuals", "Exception:" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelEntryExit, "ActualsPaneControl.SaveDSActuals");
            }
        }

        /// <summary>
        /// Sets the Grid Column Layout to One saved in the XML.
        /// </summary>
        /// <param name="data"></param>
        private void SetGridLayout(DSActuals data)
        {
            TraceMe.Entry(TraceLevelEntryExit, "ActualsPaneControl.SetGridLayout");
            try
            {
                // With no stored layout, the grid keeps the column widths set in
                // InitializeComponent.
                var dtGridInfo = data.GridInfo;
                if (dtGridInfo == null || dtGridInfo.Rows.Count < 1)
                    return;

                //Set Column layout.
                var recordedColumns = from row in dtGridInfo.Rows.OfType<DSActuals.GridInfoRow>()
                                      from dgCol in gridActuals.Rows.Band.Columns.OfType<UltraGridColumn>()
                                      select new
                                      {
                                          row,
                                          dgCol
                                      } into d
                                      where string.Equals(d.row.ColumnName, d.dgCol.Header.Caption, StringComparison.OrdinalIgnoreCase)
                                      select new
                                      {
                                          Row = d.row,
                                          UIGridColumn = d.dgCol,
                                      };

                // Set the column width if it was stored.
                foreach (var obj in recordedColumns.Where(obj => !obj.Row.IsColumWidthNull()))
                {
                    // Stored names come from column keys in SaveGridLayout, and they are compared
                    // here to header captions, ignoring case. A stored width is applied only where
                    // a column's caption equals its key. Rows with a null width are skipped.
                    obj.UIGridColumn.Width = obj.Row.ColumWidth;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevelError, "ActualsPaneControl.SetGridLayout", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelEntryExit, "ActualsPaneControl.SetGridLayout");
            }
        }

        /// <summary>
        /// Raises the click event for Select Actuals tool strip button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsBtnSelectActuals_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevelEntryExit, "ActualsPaneControl.tsBtnSelectActuals_Click");
            try
            {
                // Failures are traced and shown to the user in a message box instead of being
                // rethrown.
                LoadSetupDialog();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevelError, "ActualsPaneControl.tsBtnSelectActuals_Click", ex);
                MessageBox.Show(this, string.Format(Resources.SelectionOfActualsFailedBecauseOfException, ex.Message), Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                TraceMe.Exit(TraceLevelEntryExit, "ActualsPaneControl.tsBtnSelectActuals_Click");
            }
        }

        private void LoadSetupDialog()
        {
            TraceMe.Entry(TraceLevelEntryExit, "ActualsPaneControl.LoadSetupDialog");
            try
            {
                // ShowActualsSetup returns false only when the provider offers no actuals; Cancel
                // and a completed edit both return true.
                if (!ShowActualsSetup())
                {
                    MessageBox.Show(this, Resources.DeviceNotConfigured,
                                    Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevelError, "ActualsPaneControl.LoadSetupDialog", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelEntryExit, "ActualsPaneControl.LoadSetupDialog");
            }
        }

        /// <summary>
        /// Saves the GridLayout
        /// </summary>
        private void SaveGridLayout()
        {
            TraceMe.Entry(TraceLevelEntryExit, "ActualsPaneControl.SaveGridLayout");
            try
            {
                // Save the Column Layout

                if (_dtActuals.GridInfo == null)
                    return;

                // The table is rebuilt from scratch on every save. Only visible columns are
                // recorded, so hidden columns keep their default widths when the layout is
                // restored. With the designer layout, that means two rows: Parameter and Value.
                _dtActuals.GridInfo.Rows.Clear();

                // always recompute which columns to display instead of counting on what was recorded before
                // as the name and order of columns may have changed

                foreach (var dgCol in gridActuals.Rows.Band.Columns)
                {
                    if (!dgCol.Hidden)
                    {
                        var gridInfo = _dtActuals.GridInfo
                                                 .NewGridInfoRow();

                        // Records the column key, which SetGridLayout later compares against the
                        // header caption.
                        gridInfo.ColumnName = dgCol.Key;
                        gridInfo.ColumWidth = dgCol.Width;

                        _dtActuals.GridInfo.AddGridInfoRow(gridInfo);
                    }
                }
                _dtActuals.GridInfo.AcceptChanges();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevelError, "ActualsPaneControl.SaveGridLayout", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelEntryExit, "ActualsPaneControl.SaveGridLayout");
            }
        }

        /// <summary>
        /// Updates the Actuals.
        /// </summary>
        /// <param name="data"></param>
        private void UpdateActuals(DSActuals.ActualsDataTable data)
        {
            // Sets cell appearances, so it must run on the grid's thread; Init and PollActuals
            // both reach it through Invoke. A null table does nothing.
            TraceMe.Entry(TraceLevelDetail, "ActualsPaneControl.UpdateActuals");
            try
            {
                if (data != null)
                {
                    // The provider refreshes the bound table first; the loop then reads colors
                    // from the updated rows.
                    _actualProvider.UpdateActualValues(data);

                    for (int i = 0; i < gridActuals.Rows.Count; i++)
                    {
                        var row = gridActuals.Rows[i];

                        var drActual = (DSActuals.ActualsRow)(row.ListObject as DataRowView).Row;

                        var foreColor = Color.FromArgb(drActual.ForeColor);
                        var backColor = Color.FromArgb(drActual.BackColor);

                        //Set back color, fore color and update the Value
                        row.Cells["Parameter"].Appearance.ForeColor = foreColor;
                        row.Cells["Parameter"].Appearance.BackColor = backColor;
                        // Only the Value cell's background is set here; Parameter takes both
                        // colors from the row.
                        row.Cells["Value"].Appearance.BackColor = Color.FromArgb(drActual.ValueBackColor);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevelDetail, "ActualsPaneControl.UpdateActuals", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "ActualsPaneControl.UpdateActuals");
            }
        }

        /// <summary>
        /// Polls and Gets the Actual Values every 2 seconds. 
        /// This is a timer callback scheduled on non-main thread pool thread. 
        /// Won't be a reentrant call.
        /// </summary>
        /// <param name="data">Null always</param>
        private void PollActuals(object data)
        {
            // Timer callback. It stops the timer while it works and reschedules it afterwards, so
            // two polls never overlap and the next one starts 2 s after this one ends.
            TraceMe.Entry(TraceLevelDetail, "ActualsPaneControl.PollActuals");
            try
            {
                // Exceptions from the poll are traced and swallowed, so none escapes a thread-pool
                // callback, where it would end the process.
                try
                {
                    // Records whether the lock was taken, so the finally block only releases a
                    // lock this thread holds.
                    bool lockTaken = false;
                    try
                    {
                        //try to take the lock here for 50 ms 

                        lockTaken = Monitor.TryEnter(_syncObject, TimeSpan.FromMilliseconds(50));
                        // If the lock is busy, this tick is skipped; the finally block still
                        // reschedules the timer while the grid is visible.
                        if (!lockTaken)
                        {
                            return;
                        }

                        if (_tmrValueUpdater == null)
                        {
                            return;
                        }

                        //Stop the timer from reentrant attempts while polling.
                        _tmrValueUpdater.Change(TimeSpan.FromMilliseconds(-1), TimeSpan.FromMilliseconds(-1));

                        // Do not spend CPU resources and loop through the list of
                        // actuals when actuals pane is not visible.
                        if (!this.gridActuals.Visible)
                        {
                            // A hidden grid ends the poll, and the finally block does not restart
                            // the timer. It stays stopped until gridActuals_VisibleChanged starts
                            // it again.
                            return;
                        }

                        if (_tmrValueUpdater == null || gridActuals.Visible == false)
                        {
                            return;
                        }

                        // Invoke blocks this thread, with the lock held, until the UI thread has
                        // run UpdateActuals; that is why UI-thread waiters pump messages.
                        if (gridActuals.IsHandleCreated && gridActuals.Visible)
                        {
                            // UpdateActuals touches grid cells, so it runs on the grid's thread
                            // through Invoke.
                            gridActuals.Invoke(new Action<DSActuals.ActualsDataTable>(UpdateActuals), _dtActuals.Actuals);
                        }
                    }
                    finally
                    {
                        //always start the timer again
                        if (!gridActuals.IsDisposed && gridActuals.Visible && _tmrValueUpdater != null)
                        {
                            // Restarts the timer only if the grid still exists, is visible and has
                            // not been closed.
                            _tmrValueUpdater.Change(TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(2));
                        }

                        if (lockTaken)
                        {
                            try
                            {
                                Monitor.Exit(_syncObject);
                            }
                            catch (SynchronizationLockException)
                            {
                                //do nothing ....
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    //there was an exception in update
                    TraceMe.TraceException(TraceLevelError, "ActualsPaneControl.PollActuals", ex);
                }
            }
            finally
            {
                TraceMe.Exit(TraceLevelDetail, "ActualsPaneControl.PollActuals");
            }
        }

        /// <summary>
        /// Shows the UI for letting the user to select the desired Actuals.
        /// </summary>
        public bool ShowActualsSetup()
        {
            // Opens the selection dialog and copies its tables back into the live dataset under
            // the lock.
            TraceMe.Entry(TraceLevelEntryExit, "ActualsPaneControl.ShowActualsSetup");

            try
            {
                var dt = _actualProvider.GetActualItems();

                // No available actuals gives false, and LoadSetupDialog then reports the device as
                // not configured.
                if (dt == null || dt.Count < 1)
                {
                    return false;
                }

                // The dialog edits a copy, so Cancel leaves the live tables and the grid
                // untouched.
                var dlg = new ActualsSelectionDialog(_dtActuals.Copy() as DSActuals, dt);

                if (dlg.ShowDialog() == DialogResult.Cancel)
                {
                    return true;
                }

                var time = TimeSpan.Zero;
                var interval = TimeSpan.FromMilliseconds(50);
                var timeOut = TimeSpan.FromSeconds(10);
                // The counter adds 50 ms per failed TryEnter and ignores time spent in DoEvents.
                // It first exceeds 10 s on the 201st failure (201 × 50 = 10050 ms), when the
                // threading message is shown and the selection is dropped.
                while (!Monitor.TryEnter(_syncObject, interval))
                {
                    Application.DoEvents();
                    time = time.Add(TimeSpan.FromMilliseconds(50));
                    if (time > timeOut)
                    {
                        MessageBox.Show(this, Resources.SelectionOfActualsFailedBecauseOfThreadingIssues, Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return true;
                    }
                }

                try
                {
                    // Each table is cleared and refilled from the dialog; columns the live schema
                    // lacks are ignored. The grid sees the new rows through selectedView, and
                    // their colors and values are applied on the next poll.
                    _dtActuals.Actuals.Clear();
                    _dtActuals.Actuals.Merge(dlg.DtActuals, false, MissingSchemaAction.Ignore);
                    _dtActuals.TreeInfo.Clear();
                    _dtActuals.TreeInfo.Merge(dlg.DtTreeInfo, false, MissingSchemaAction.Ignore);
                    _dtActuals.CustomColors.Clear();
                    _dtActuals.CustomColors.Merge(dlg.DtCustomColor, false, MissingSchemaAction.Ignore);
                }
                finally
                {
                    try
                    {
                        Monitor.Exit(_syncObject);
                    }
                    catch (SynchronizationLockException)
                    {
                        //do nothing ....
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevelError, "ActualsPaneControl.ShowActualsSetup", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelEntryExit, "ActualsPaneControl.ShowActualsSetup");
            }
        }

        /// <summary>
        /// Starts polling when the grid becomes visible and stops it when the grid is hidden, under
        /// the shared lock.
        /// </summary>
        private void gridActuals_VisibleChanged(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevelMidBlock, "ActualsPaneControl.gridActuals_VisibleChanged");
            try
            {
                // Gives up without changing anything if the timer is gone. The Exit call in
                // finally then throws SynchronizationLockException, which is ignored.
                while (!Monitor.TryEnter(_syncObject, TimeSpan.FromMilliseconds(50)))
                {
                    if (_tmrValueUpdater == null)
                    {
                        return;
                    }

                    Application.DoEvents();
                }

                if (_tmrValueUpdater == null)
                {
                    return;
                }

                if (gridActuals.Visible)
                {
                    // Shown: first poll after 1 s, then every 2 s.
                    _tmrValueUpdater.Change(TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(2));
                }
                else
                {
                    // Hidden: the timer is stopped but kept, so a later show can restart it.
                    _tmrValueUpdater.Change(TimeSpan.FromMilliseconds(-1), TimeSpan.FromMilliseconds(-1));
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevelMidBlock, "ActualsPaneControl.gridActuals_VisibleChanged", ex);
            }
            finally
            {
                try
                {
                    Monitor.Exit(_syncObject);
                }
                catch (SynchronizationLockException)
                {
                    //do nothing ....
                }
                TraceMe.Exit(TraceLevelMidBlock, "ActualsPaneControl.gridActuals_VisibleChanged");
            }
        }

        private void gridActuals_AfterRowActivate(object sender, EventArgs e)
        {
            // Clears the active row as soon as one is activated, so no row stays active.
            gridActuals.ActiveRow = null;
        }

        #endregion GridLayout/Value update

        #region ITallalorVoyConsolePaneEvents Members

        /// <summary>
        /// The first subscriber creates the delegate; later adds and removes change it while locked
        /// on the current delegate instance. Removing the last handler leaves the field null, and
        /// the next add creates it again.
        /// </summary>
        event PaneCommandEventHandler ITallalorVoyConsolePaneEvents.CommandExecutionCompleted
        {
            add
            {
                if (_commandEvent != null)
                {
                    lock (_commandEvent)
                    {
                        _commandEvent += value;
                    }
                }
                else
                {
                    _commandEvent = new PaneCommandEventHandler(value);
                }
            }
            remove
            {
                if (_commandEvent != null)
                {
                    lock (_commandEvent)
                    {
                        _commandEvent -= value;
                    }
                }
            }
        }

        event PaneToConsoleEventHandler ITallalorVoyConsolePaneEvents.NotifyPaneDataChanged
        {
            add
            {
                if (_notifyConsoleEvent != null)
                {
                    lock (_notifyConsoleEvent)
                    {
                        _notifyConsoleEvent += value;
                    }
                }
                else
                {
                    _notifyConsoleEvent = new PaneToConsoleEventHandler(value);
                }
            }
            remove
            {
                if (_notifyConsoleEvent != null)
                {
                    lock (_notifyConsoleEvent)
                    {
                        _notifyConsoleEvent -= value;
                    }
                }
            }
        }

        #endregion ITallalorVoyConsolePaneEvents Members

        #region ITallalorVoyContext Members

        public bool ReadyToSwitch(ITallalorVoyContextInfo pNextContextInfo, out bool Ready, out string Reason)
        {
            // The pane never blocks a context switch.
            Ready = true;
            Reason = string.Empty;
            return true;
        }

        public void SetContext(ITallalorVoyContextInfo ContextInfo)
        {
            _context = ContextInfo;
        }

        #endregion ITallalorVoyContext Members

        #region Help IDs for context sensitive help

        private void HelpRequestedEventHandler(object sender, HelpEventArgs e)
        {
            TraceMe.Entry(TraceLevelInternalMethod, "ActualsPaneControl.HelpRequestedEventHandler");
            try
            {
                string helpid;

                // See if we need to invoke the context sensitive help manually based on configuration
                if (_helpIDMappings.TryGetValue(sender as Control, out helpid) && !string.IsNullOrEmpty(helpid) && File.Exists(_systemHelper.GetAcqHelpFile()))
                {
                    // Opens the mapped topic ID in the acquisition help file. If the control has
                    // no mapping, its ID is empty or the file is missing, a "help unavailable"
                    // message is shown instead. A sender that is not a Control makes the lookup
                    // throw, and the catch only traces it.
                    Help.ShowHelp(sender as Control, _systemHelper.GetAcqHelpFile(), HelpNavigator.TopicId, helpid);
                }
                else
                {
                    MessageBox.Show(this, Resources.HelpUnavailable, Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // Marks the request handled, so default help processing does not also run.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelInternalMethod, "Exception:ActualsPaneControl.HelpRequestedEventHandler", ex.Message);
            }

            finally
            {
                TraceMe.Exit(TraceLevelInternalMethod, "Exit:ActualsPaneControl.HelpRequestedEventHandler");
            }
        }

        /// <summary>
        /// The first argument is XML text parsed with LoadXml, not a file path. Returns the first
        /// node matching xPath if that node is an element, otherwise null. Parse errors are
        /// rethrown.
        /// </summary>
        private XmlElement GetXMLElement(string HelpXMLPath, string xPath)
        {
            TraceMe.Entry(TraceLevelInternalMethod, "ActualsPaneControl.GetXMLElement");
            XmlDocument doc;
            XmlElement retVal = null;

            try
            {
                doc = new XmlDocument();
                doc.LoadXml(HelpXMLPath);

                retVal = doc.SelectSingleNode(xPath) as XmlElement;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelInternalMethod, "Exception:ActualsPaneControl.GetXMLElement", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevelInternalMethod, "Exit:ActualsPaneControl.GetXMLElement");
            }

            return retVal;
        }

        #endregion Help IDs for context sensitive help

        /// <summary>
        /// Opens the setup dialog from the context menu. Failures are only traced; unlike
        /// tsBtnSelectActuals_Click, no message is shown.
        /// </summary>
        private void actualsSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevelEntryExit, "ActualsPaneControl.actualsSettingsToolStripMenuItem_Click");
            try
            {
                LoadSetupDialog();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevelEntryExit, "Exception:ActualsPaneControl.actualsSettingsToolStripMenuItem_Click", ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevelEntryExit, "Exit:ActualsPaneControl.actualsSettingsToolStripMenuItem_Click");
            }
        }

        #region IVoyCommand Members

        public bool CanExecute(IVoyCommandInfo commandInfo, out string reason)
        {
            // Reports every command as executable.
            reason = string.Empty;

            return true;
        }

        public void Execute(IVoyCommandInfo commandInfo, bool executeAsynchronously, out string reason)
        {
            reason = string.Empty;

            // Only the exact, case-sensitive command ID "ActualsPane.Setup" opens the setup
            // dialog; other IDs are ignored and still return an empty reason.
            if (commandInfo != null && !string.IsNullOrEmpty(commandInfo.CommandID) && commandInfo.CommandID.Equals("ActualsPane.Setup"))
            {
                LoadSetupDialog();
            }
        }

        public void NotifyExecutionState(IVoyCommandInfo commandInfo, IVoyCommandState commandState)
        {
        }

        #endregion IVoyCommand Members

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            // ClosePane errors are ignored so the components and the base control are always
            // disposed.
            try
            {
                ClosePane();
            }
            catch
            {
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Of the band's columns, only Parameter and Value are visible. Init and
        /// UpdateActuals address cells by the keys "Parameter" and "Value", and the saved layout is
        /// keyed by column key, so renaming a key breaks both. The grid's VisibleChanged and
        /// AfterRowActivate handlers and the context-menu item are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActualsPaneControl));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Parameter");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ForeColor");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BackColor");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Sort");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LowerLimit");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UpperLimit");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ValueForeColor");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ValueBackColor");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UniqueId", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ActualId", 1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DeviceId", 2);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Unit", 3);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DisplayName", 4);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Selected", 5);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ActualValue", 6);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AllowLimit", 7);
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gridActuals = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.actualsSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridActuals)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gridActuals);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // gridActuals
            // 
            resources.ApplyResources(this.gridActuals, "gridActuals");
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridActuals.DisplayLayout.Appearance = appearance1;
            ultraGridColumn1.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            ultraGridColumn1.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            ultraGridColumn1.AutoEdit = false;
            ultraGridColumn1.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            ultraGridColumn1.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn1.Header.VisiblePosition = 1;
            ultraGridColumn1.Width = 201;
            ultraGridColumn2.Header.VisiblePosition = 3;
            ultraGridColumn2.Width = 175;
            ultraGridColumn3.AutoEdit = false;
            ultraGridColumn3.Header.VisiblePosition = 4;
            ultraGridColumn3.Hidden = true;
            ultraGridColumn4.AutoEdit = false;
            ultraGridColumn4.Header.VisiblePosition = 5;
            ultraGridColumn4.Hidden = true;
            ultraGridColumn5.Header.VisiblePosition = 6;
            ultraGridColumn5.Hidden = true;
            ultraGridColumn6.Header.VisiblePosition = 7;
            ultraGridColumn6.Hidden = true;
            ultraGridColumn7.Header.VisiblePosition = 8;
            ultraGridColumn7.Hidden = true;
            ultraGridColumn8.Header.VisiblePosition = 9;
            ultraGridColumn8.Hidden = true;
            ultraGridColumn9.Header.VisiblePosition = 10;
            ultraGridColumn9.Hidden = true;
            ultraGridColumn10.DataType = typeof(int);
            ultraGridColumn10.Header.VisiblePosition = 11;
            ultraGridColumn10.Hidden = true;
            ultraGridColumn11.DataType = typeof(int);
            ultraGridColumn11.Header.VisiblePosition = 12;
            ultraGridColumn11.Hidden = true;
            ultraGridColumn12.DataType = typeof(int);
            ultraGridColumn12.Header.Caption = resources.GetString("resource.Caption");
            ultraGridColumn12.Header.VisiblePosition = 0;
            ultraGridColumn12.Hidden = true;
            ultraGridColumn13.Header.VisiblePosition = 13;
            ultraGridColumn13.Hidden = true;
            ultraGridColumn14.Header.VisiblePosition = 2;
            ultraGridColumn14.Hidden = true;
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
            appearance2.BorderColor = System.Drawing.Color.Transparent;
            appearance2.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            ultraGridBand1.Override.ActiveRowAppearance = appearance2;
            ultraGridBand1.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
            ultraGridBand1.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            ultraGridBand1.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridActuals.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.gridActuals.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridActuals.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance3.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance3.BorderColor = System.Drawing.SystemColors.Window;
            this.gridActuals.DisplayLayout.GroupByBox.Appearance = appearance3;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridActuals.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
            this.gridActuals.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridActuals.DisplayLayout.GroupByBox.Hidden = true;
            appearance5.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance5.BackColor2 = System.Drawing.SystemColors.Control;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridActuals.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
            this.gridActuals.DisplayLayout.MaxColScrollRegions = 1;
            this.gridActuals.DisplayLayout.MaxRowScrollRegions = 1;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            appearance6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridActuals.DisplayLayout.Override.ActiveCellAppearance = appearance6;
            appearance7.BackColor = System.Drawing.SystemColors.Highlight;
            appearance7.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridActuals.DisplayLayout.Override.ActiveRowAppearance = appearance7;
            this.gridActuals.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridActuals.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridActuals.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            this.gridActuals.DisplayLayout.Override.CardAreaAppearance = appearance8;
            appearance9.BorderColor = System.Drawing.Color.Silver;
            appearance9.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridActuals.DisplayLayout.Override.CellAppearance = appearance9;
            this.gridActuals.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.gridActuals.DisplayLayout.Override.CellPadding = 0;
            appearance10.BackColor = System.Drawing.SystemColors.Control;
            appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance10.BorderColor = System.Drawing.SystemColors.Window;
            this.gridActuals.DisplayLayout.Override.GroupByRowAppearance = appearance10;
            resources.ApplyResources(appearance11, "appearance24");
            this.gridActuals.DisplayLayout.Override.HeaderAppearance = appearance11;
            this.gridActuals.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
            this.gridActuals.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.BorderColor = System.Drawing.Color.Silver;
            this.gridActuals.DisplayLayout.Override.RowAppearance = appearance12;
            this.gridActuals.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridActuals.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridActuals.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridActuals.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            this.gridActuals.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridActuals.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridActuals.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridActuals.Name = "gridActuals";
            this.gridActuals.VisibleChanged += new System.EventHandler(this.gridActuals_VisibleChanged);
            this.gridActuals.AfterRowActivate += new System.EventHandler(this.gridActuals_AfterRowActivate);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.actualsSettingsToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // actualsSettingsToolStripMenuItem
            // 
            this.actualsSettingsToolStripMenuItem.Name = "actualsSettingsToolStripMenuItem";
            resources.ApplyResources(this.actualsSettingsToolStripMenuItem, "actualsSettingsToolStripMenuItem");
            this.actualsSettingsToolStripMenuItem.Click += new System.EventHandler(this.actualsSettingsToolStripMenuItem_Click);
            // 
            // ActualsPaneControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Name = "ActualsPaneControl";
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridActuals)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
