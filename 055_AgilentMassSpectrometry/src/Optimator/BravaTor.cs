/*
 * Drives small-molecule compound optimization for COM clients. Initialize creates an Optimizer,
 * subscribes to its status events and reads an optional settings file. StartOptimization reads an
 * input XML of parameters, methods and compounds, checks the optimizer database for transitions
 * already stored for each compound and method, and hands the remaining compound/method pairs to
 * the Optimizer on a new thread. Results arrive through Optimizer_OptimatorStatusEvent, which
 * saves each batch through UpdateOptimizerResult and SaveProject and, when the run is done, builds
 * acquisition methods per study group and updates a worklist. The instance fields carry one run's
 * state between these steps, and Initialize must run first because the other members dereference
 * the Optimizer or its adapter.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Data;
using Agilent.MassSpectrometry.Optimator.Shared;
using Agilent.MassSpectrometry.Optimator.DataAccessManager;
using Agilent.MassSpectrometry.Optimator.DataSourceManager;
using Agilent.MassSpectrometry.Optimator.Optimizer;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using System.Threading;

namespace Agilent.MassSpectrometry.Optimator
{
    /// <summary>
    /// the main class exposing the functionality of the optimizer for Executor clients
    /// </summary>
    [ComVisible(true)]
    [ComSourceInterfaces(typeof(ITallalorExecutorEvents))]
    [System.Runtime.InteropServices.Guid("CBA093CA-A864-4575-BE95-ACDFED2B3D81")]
    public class BravaTor : IBravaTor
    {

        /// <summary>
        /// Handler signature for NotifyChanged; the single string argument is the whole
        /// event-message XML document as RaiseEvent leaves it after filling in the event type and
        /// parameters.
        /// </summary>
        public delegate void NotifyChangedEventHandler(string eventMsg);
        /// <summary>
        /// Raised only from RaiseEvent. Because RaiseEvent is called from the caller's thread, from
        /// the worker thread started in StartOptimization and from the optimizer status handler,
        /// subscribers can be invoked on any of those threads.
        /// </summary>
        public event NotifyChangedEventHandler NotifyChanged;
        private delegate void DelegateOptimizerEvent(Object obj, Optimizer.Optimizer.OptimatorStatusEventArgs agrs);

        /// <summary>
        /// Trace level passed to TraceMe by ReadDataFromXml for its entry, exit, warning and
        /// exception records.
        /// </summary>
        private const int TR_LEVEL_READ = 2;

        /// <summary>
        /// Created in Initialize and disposed and set to null in Shutdown. Most members dereference
        /// it without a null check, so they need a prior successful Initialize and no Shutdown in
        /// between.
        /// </summary>
        private Optimizer.Optimizer m_optimizer;
        /// <summary>
        /// Adapter obtained from the optimizer in Initialize. It supplies the customer and install
        /// home folders used to locate the settings file and the XSD schemas, the RunInProgress
        /// flag, the default data home and the worklist update.
        /// </summary>
        private IOptVoyagerAdapter m_voyagerAdaptor;
        /// <summary>
        /// Guards against a second Initialize and tells the status handler whether to act on
        /// events; it is set only at the end of a successful Initialize and cleared in Shutdown.
        /// </summary>
        private bool m_bInitialized;
        /// <summary>
        /// Cleared and then set from OptimizerDatabasePath by every ReadDataFromXml call, so it
        /// never carries a value from a previous input file.
        /// </summary>
        private string m_databasePath = string.Empty;
        /// <summary>
        /// Folder of the template acquisition method from the AcqMethod input field;
        /// StartMethodCreation creates methods only when this names an existing directory.
        /// </summary>
        private string m_templateAcqMethod = string.Empty;
        /// <summary>
        /// Worklist path from the WorkListPath input field, handed to the adapter together with the
        /// group-to-method-path map once methods are created.
        /// </summary>
        private string m_workListPath = string.Empty;
        /// <summary>
        /// Dwell time for created methods; -1 means none was given, and CreateMethods adds and
        /// fills a dwell-time column only when the value is zero or more.
        /// </summary>
        private int m_analyticalDwellTime = -1;
        /// <summary>
        /// Cache used by GetDataTableColumns, keyed by DataTable.TableName only, so two different
        /// tables with the same name share one cached column list.
        /// </summary>
        private Dictionary<string, List<string>> m_mapTableNameVsColList = new Dictionary<string, List<string>>();
        /// <summary>
        /// Template loaded once from the EventMsg resource; RaiseEvent rewrites its EventType and
        /// Parameter nodes in place for every event, so its content always reflects the most recent
        /// call.
        /// </summary>
        XmlDocument m_xmlDocEventMsg = new XmlDocument();
        /// <summary>
        /// Maps each ProjectMethodID GUID generated by ReadDataFromXml to the row index of that
        /// method in the project's Methods table. It is cleared and rebuilt on every read and used
        /// to turn method IDs from results and status events back into method names and polarities.
        /// </summary>
        private Dictionary<string, int> m_mapMethodIdVsMethodRowIndex = new Dictionary<string, int>();
        /// <summary>
        /// Compound name to compound ID cache filled from the Compound data access and from
        /// database transition lookups. It is never cleared, so IDs learned in one run are reused
        /// in later runs, and the first ID stored for a name wins.
        /// </summary>
        private Dictionary<string, string> m_mapCompNameVsCompID = new Dictionary<string, string>();
        /// <summary>
        /// Re-optimization age in days from ReOptimizeDays. In re-optimize mode a value of zero or
        /// less discards every stored transition, while a positive value keeps transitions newer
        /// than now minus this many days.
        /// </summary>
        int m_days = 0;

        /// <summary>
        /// Column names of the compounds table handed to SaveProject. This and the four lists below
        /// are filled on the first SaveProject call and then reused for every later save by this
        /// instance, so they assume the table layouts do not change.
        /// </summary>
        private List<string> m_inputCompCols = null;
        private List<string> m_dbCompCols = null;
        private List<string> m_dbCompMethodCols = null;
        /// <summary>
        /// Precursor table columns minus the CompoundID, ProjectMethodID, PrecursorIon and
        /// Abundance key columns, which SaveProject sets explicitly rather than through the generic
        /// copy loop.
        /// </summary>
        private List<string> m_dbPrecursorCols = null;
        /// <summary>
        /// Product-ion table columns minus the CompoundID, ProjectMethodID, PrecursorIon and
        /// ProductIon columns, which SaveProject sets explicitly.
        /// </summary>
        private List<string> m_dbProductCols = null;
        /// <summary>
        /// Transitions that need no new optimization in this run, plus the best result rows merged
        /// in when the run is done. Its schema is a clone of the input Compounds table, and
        /// CreateMethods builds the acquisition methods from it.
        /// </summary>
        private DataTable m_dtTransitionsFound = null;
        /// <summary>
        /// Stored transitions to remove because they are flagged, incomplete or older than the
        /// re-optimization window, each tagged with its project's type. It is created on the first
        /// lookup and rows are appended by every later StartOptimization call; SaveProject consumes
        /// it when results are saved.
        /// </summary>
        private DataTable m_dtTransNeetToDelete = null;

        /// <summary>
        /// Project info read by the last StartOptimization; the status handler,
        /// UpdateOptimizerResult and method creation all read and modify its Compounds and Methods
        /// tables.
        /// </summary>
        private IOptimizerProjectInfo m_currentProjectInfo = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        public BravaTor()
        {
            // Names the trace module so that all trace records written by this component are
            // grouped under OptExecutor.
            TraceMe.TR_SET_MODULE("OptExecutor");
        }

        #region IBravaTor Members

        /// <summary>
        /// Sets up the optimizer in offline or online small-molecule mode, subscribes to its status
        /// events, takes its adapter and reads the optional transitions-to-store setting. Problems
        /// with the settings file are traced or swallowed and never fail the call. Any other
        /// failure sets error and is rethrown as OptExecutorException, leaving m_bInitialized false
        /// so a later call starts over with a new Optimizer.
        /// </summary>
        bool IBravaTor.Initialize(bool bOnlineMode, out string error)
        {
            TraceMe.Entry(TraceMe.TR_LEVEL_FUNCTION, "BravaTor.Initialize");
            error = string.Empty;
            try
            {
                error = string.Empty;

                //check and avoid multiple initialization call.  
                if (m_bInitialized)
                {
                    // A repeated call returns true at once, so a different bOnlineMode on a later
                    // call has no effect until Shutdown clears the flag.
                    return true;
                }

                //Create Instance of Optimizer
                this.m_xmlDocEventMsg.LoadXml(Properties.Resource.EventMsg);
                // The event-message template is loaded before the optimizer is created, so
                // RaiseEvent has its template even if a later step fails.
                this.m_optimizer = new Optimizer.Optimizer();
                //Initialize the Optimizer
                if (!bOnlineMode)
                {
                    // Offline mode uses InitOffline; online mode uses Init. Both use the
                    // SMALL_MOLECULE application mode.
                    this.m_optimizer.InitOffline(OPTIMIZER_APPMODE.SMALL_MOLECULE);
                }
                else
                {
                    this.m_optimizer.Init(OPTIMIZER_APPMODE.SMALL_MOLECULE);
                }
                
                //Attach event
                this.m_optimizer.OptimatorStatusEvent += new Optimizer.Optimizer.OptimatorStatusEventHandler(Optimizer_OptimatorStatusEvent);

                //Get acquisition runner object
                m_voyagerAdaptor = m_optimizer.GetVoyagerAdapter();

                // This inner block isolates the optional settings file: a missing file is only
                // traced, malformed XML is traced, and any other exception is dropped, so
                // Initialize still succeeds and Globals.TRANS_TOBE_STORED_DEFAULT keeps its
                // current value.
                try
                {
                    XmlDocument xmldocConfig = new XmlDocument();
                    // The settings path is relative to the adapter's customer home folder, so the
                    // file is looked up in a different place on each installation.
                    if (File.Exists(Path.Combine(m_voyagerAdaptor.GetMHCustomerHome(), @"Configuration\Optimizer\OptSettings.xml")))
                    {
                        xmldocConfig.Load(Path.Combine(m_voyagerAdaptor.GetMHCustomerHome(), @"Configuration\Optimizer\OptSettings.xml"));
                        // The XPath matches the first DefaultTransitionsTobeStored element
                        // anywhere in the document, at any depth.
                        XmlNode xnodeDefaultTransToStore = xmldocConfig.SelectSingleNode("//DefaultTransitionsTobeStored");
                        int altTransTobeStored = 0;
                        // The global changes only when the node exists and its text parses as an
                        // integer; for example an element holding 5 sets the default to 5, which
                        // ReadDataFromXml later copies into TransitionsTobeStored for every run.
                        if (xnodeDefaultTransToStore != null && int.TryParse(xnodeDefaultTransToStore.InnerText, out altTransTobeStored))
                        {
                            // This is a static global, so the value is shared by every BravaTor
                            // instance in the process.
                            Globals.TRANS_TOBE_STORED_DEFAULT = altTransTobeStored;
                        }
                    }
                    else
                    {
                        // The traced message contains only the relative path, not the resolved
                        // customer-home location.
                        TraceMe.TraceError(TraceMe.TR_LEVEL_FUNCTION, "BravaTor.Initialize", string.Format("Optimizer configuration settings file could not be found at location ‘{0}’", @"Configuration\Optimizer\OptSettings.xml"));
                    }
                }
                catch (XmlException cfgFileXmlException)
                {
                    TraceMe.TraceException(TraceMe.TR_LEVEL_FUNCTION, "BravaTor.Initialize", "Exception occured while reading xml file." + Environment.NewLine + "Exception : " + cfgFileXmlException.Message);
                }
                catch (Exception)
                {
                    //Eat up all other exception.
                }


                //Set the variable to inform the instance has been initialized.
                m_bInitialized = true;

                // Reached only after the optimizer is created and subscribed; the settings step
                // cannot prevent this.
                return true;
            }
            catch (Exception excp)
            {
                // The error text is set for COM callers, but the exception is still thrown, so
                // callers see both the out parameter and a failure.
                TraceMe.TraceException(TraceMe.TR_LEVEL_FUNCTION, "BravaTor.Initialize", excp);
                error = excp.Message;
                throw new OptExecutorException("Initialization of OptimizerExecutor fails.", excp);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_FUNCTION, "BravaTor.Initialize");
            }
        }

        /// <summary>
        /// Stops a running optimization, disposes the optimizer and clears the initialized flag. It
        /// needs a prior Initialize because IsOptimizationRunning dereferences m_optimizer; any
        /// exception is traced and rethrown unchanged.
        /// </summary>
        bool IBravaTor.Shutdown(out string error)
        {
            TraceMe.Entry(TraceMe.TR_LEVEL_FUNCTION, "BravaTor.Shutdown");

            try
            {
                error = string.Empty;

                //Stop any optimization that is running.
                if (this.IsOptimizationRunning())
                {
                    // The private StopOptimization only asks the optimizer to stop and does not
                    // wait for it, so Dispose follows right after the request.
                    this.StopOptimization();
                }

                // The event subscription is not removed here; because m_bInitialized is cleared
                // below, any status event that still reaches the handler is ignored.
                this.m_optimizer.Dispose();
                this.m_optimizer = null;

                //Set the flag that Optimizer has been uninitialized.
                m_bInitialized = false;

                return true;
            }
            catch (Exception excp)
            {
                TraceMe.TraceException(TraceMe.TR_LEVEL_FUNCTION, "BravaTor.Shutdown", excp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_FUNCTION, "BravaTor.Shutdown");
            }
        }

        /// <summary>
        /// Validates the request and the input file, decides which compound/method pairs need
        /// optimizing, and either starts the optimizer on a new thread or, when nothing needs
        /// optimizing, creates methods right away. Every outcome raises StudyOperationStarted first
        /// and then ends with a StudyOperationEnded event, either here or later from the status
        /// handler. Exceptions are reported through error and the return value instead of being
        /// thrown.
        /// </summary>
        bool IBravaTor.StartOptimization(string inputFilePath, out string error)
        {
            TraceMe.Entry(TraceMe.TR_LEVEL_FUNCTION, "BravaTor.StartOptimization");
            error = string.Empty;

            try
            {
                // Raised before any check, so clients see a start event even for calls that are
                // refused immediately after.
                RaiseEvent("StudyOperationStarted", "Optimization", null);
                // A run is refused while the optimizer is busy or the adapter reports an
                // acquisition run, with an Error end event carrying the resource message.
                if (this.IsOptimizationRunning() || this.IsAcqRunInProgress())
                {
                    RaiseEvent("StudyOperationEnded", "Error", Properties.Resource.MSG_RUN_IN_PROGRESS);
                    return false;
                }

                //read input xml
                List<string> invalidFields = new List<string>();
                // ReadDataFromXml returns null only when the project or study name is missing, and
                // in that case invalidFields is not empty, so the early return below runs before
                // the null result is used.
                m_currentProjectInfo = this.ReadDataFromXml(inputFilePath, out invalidFields);
                if (invalidFields.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    for (int index = 0; index < invalidFields.Count; index++)
                    {
                        sb.Append(invalidFields[index]);
                        sb.Append(",");
                    }
                    // Field names are joined with commas and the trailing comma removed; for
                    // invalid fields ChargeState and CERange the text ends in ":
                    // ChargeState,CERange".
                    error = Properties.Resource.MSG_INVALID_FIELDS_IN_STUDY + " : " + sb.ToString().TrimEnd(",".ToCharArray());
                    RaiseEvent("StudyOperationEnded", "Error", error);
                    return false;
                }

                m_dtTransitionsFound = null;
                // Clone copies only the schema, so m_dtTransitionsFound starts empty with exactly
                // the input compound columns; any previous run's contents are dropped here.
                m_dtTransitionsFound = m_currentProjectInfo.Compounds.Clone();

                // For each compound row index, lists the method row indexes that have no usable
                // stored transition and must therefore be optimized.
                Dictionary<int, List<int>> mapExistingRowIndexVsMethods = new Dictionary<int,List<int>>();
                string compName = string.Empty;
                string methodName = string.Empty;
                string projMethodID = string.Empty;
                string projName = string.Empty;
                DataTable dtTransitionsFromDb = null;
                // Work list of compound rows to optimize, one row per compound and method pair,
                // with the same columns as the input Compounds table.
                DataTable dtCompounds = m_currentProjectInfo.Compounds.Clone();

                ITallalorFilterClause filterClause = new TallalorFilterClause();
                filterClause.ClearFilter();
                // Restricts the project view to Study projects; stored transitions are queued for
                // deletion only when their project is found in this view.
                filterClause.AddFilter("ProjectType", OperatorType.EQUAL, "'Study'", ClauseCombinationOperator.AND);

                ITallalorDataSourceManager dataSourceManager = new TallalorDataSourceManager();
                // Points this data source manager at the database named in the input before the
                // project view is read.
                dataSourceManager.SetDatabasePath(m_currentProjectInfo.DatabaseName);
                ITallalorDataViewerObject projectStudyResultView = dataSourceManager.GetProjectView(filterClause);
                // DataView of all Study projects, refiltered by project name for each transition
                // that is dropped.
                DataView dvProjectStudyResultView = projectStudyResultView.GetDataView();

                // Primes the compound name to ID cache from the Compound data access; any failure
                // is ignored, leaving the cache as it was.
                try
                {
                    DataTable dtComps = TallalorDataAccessManager.Instance().GetDataAccess("Compound").GetDataSet().Tables[0];
                    // Names are trimmed and the rows are walked from last to first, so among
                    // duplicate names the ID from the highest row index is the one kept.
                    for (int i = dtComps.Rows.Count - 1; i >= 0; i--)
                    {
                        compName = dtComps.Rows[i][DataBaseVariables.COMPOUND_NAME].ToString().Trim();
                        if (!m_mapCompNameVsCompID.ContainsKey(compName))
                        {
                            m_mapCompNameVsCompID.Add(compName, dtComps.Rows[i][DataBaseVariables.COMPOUND_ID].ToString());
                        }
                    }
                }
                catch (Exception)
                {//eat up
                }

                // Default mode: stored valid transitions are reused, and only pairs without any
                // are optimized.
                if (!m_currentProjectInfo.ReOptimizeCompounds)
                {//Skip already present combinations
                    for (int compIndex = 0; compIndex < m_currentProjectInfo.Compounds.Rows.Count; compIndex++)
                    {
                        compName = m_currentProjectInfo.Compounds.Rows[compIndex][Shared.Variables.COL_COMPOUND_NAME].ToString();
                        compName = compName.Trim();

                        // Every compound gets an entry, even one whose methods all have stored
                        // transitions, so the expansion step below sees an empty list for it.
                        List<int> methods = new List<int>();
                        mapExistingRowIndexVsMethods.Add(compIndex, methods);

                        for (int methodIndex = 0; methodIndex < m_currentProjectInfo.Methods.Rows.Count; methodIndex++)
                        {
                            methodName = m_currentProjectInfo.Methods.Rows[methodIndex][Shared.Variables.COL_METHOD_NAME].ToString();
                            projMethodID = m_currentProjectInfo.Methods.Rows[methodIndex][Shared.Variables.COL_PROJECT_METHOD_ID].ToString();

                            // One database query per compound and method; the query may switch the
                            // database path and restores the previous one afterwards.
                            dtTransitionsFromDb = this.GetTransitionsFromDatabase(compName, methodName, m_currentProjectInfo.DatabaseName);

                            // The deletion table is created once, from the first lookup's schema,
                            // with an added ProjectType column for the owning project's type.
                            if (m_dtTransNeetToDelete == null)
                            {
                                m_dtTransNeetToDelete = dtTransitionsFromDb.Clone();
                                m_dtTransNeetToDelete.Columns.Add("ProjectType");
                            }

                            // Walks from the last row so that deleting a row cannot disturb the
                            // indexes still to be visited.
                            for (int index = dtTransitionsFromDb.Rows.Count - 1; index >= 0; index--)
                            {
                                // A stored transition is dropped if its Flagged text equals "True"
                                // in any letter case or if any of its five numeric fields fails to
                                // parse.
                                if (string.Compare(bool.TrueString, dtTransitionsFromDb.Rows[index]["Flagged"].ToString(), true) == 0 || !this.IsValidTransition(dtTransitionsFromDb.Rows[index]))
                                {
                                    projName = dtTransitionsFromDb.Rows[index]["ProjectName"].ToString();
                                    // Only transitions whose project is a Study project are copied
                                    // into the deletion table; every dropped transition is removed
                                    // from the local result either way.
                                    dvProjectStudyResultView.RowFilter = "ProjectName='" + projName + "'";
                                    if (dvProjectStudyResultView.Count > 0)
                                    {
                                        DataRow drInvalidTransToDelete = m_dtTransNeetToDelete.NewRow();
                                        string colName = string.Empty;
                                        // Copies each column that also exists in the deletion
                                        // table; since that table is a clone of this result plus
                                        // ProjectType, every column is copied.
                                        for (int dtColIndex = dtTransitionsFromDb.Columns.Count - 1; dtColIndex >= 0; dtColIndex--)
                                        {
                                            colName = dtTransitionsFromDb.Columns[dtColIndex].ColumnName;
                                            if (m_dtTransNeetToDelete.Columns.Contains(colName))
                                            {
                                                drInvalidTransToDelete[colName] = dtTransitionsFromDb.Rows[index][colName];
                                            }
                                        }
                                        drInvalidTransToDelete["ProjectType"] = dvProjectStudyResultView[0]["ProjectType"];
                                        m_dtTransNeetToDelete.Rows.Add(drInvalidTransToDelete);
                                    }
                                    // The filter is cleared so the next project-name lookup starts
                                    // from the full view.
                                    dvProjectStudyResultView.RowFilter = string.Empty;
                                    dtTransitionsFromDb.Rows[index].Delete();
                                }
                            }

                            // A method with no valid stored transition for this compound is queued
                            // for optimization.
                            if (dtTransitionsFromDb == null || dtTransitionsFromDb.Rows.Count <= 0)
                            {
                                mapExistingRowIndexVsMethods[compIndex].Add(methodIndex);
                            }
                            else
                            {
                                // Otherwise every remaining valid stored transition becomes a
                                // found transition, so the pair is skipped by the optimizer but
                                // still used for method creation.
                                for (int index = dtTransitionsFromDb.Rows.Count - 1; index >= 0; index--)
                                {
                                    DataRow drFoundTransitions = m_dtTransitionsFound.NewRow();

                                    for (int currenCompColIndex = m_currentProjectInfo.Compounds.Columns.Count - 1; currenCompColIndex >= 0; currenCompColIndex--)
                                    {
                                        if (dtTransitionsFromDb.Columns.Contains(m_currentProjectInfo.Compounds.Columns[currenCompColIndex].ColumnName))
                                        {
                                            drFoundTransitions[m_currentProjectInfo.Compounds.Columns[currenCompColIndex].ColumnName] = dtTransitionsFromDb.Rows[index][m_currentProjectInfo.Compounds.Columns[currenCompColIndex].ColumnName];
                                        }
                                    }

                                    // The row gets this run's ProjectMethodID GUID and the input
                                    // compound's study groups and ISTD flag, so later grouping and
                                    // method creation treat it like a fresh result.
                                    drFoundTransitions[DataBaseVariables.PROJECT_METHOD_ID] = projMethodID;
                                    drFoundTransitions[Shared.Variables.COL_STUDY_GROUPS] = m_currentProjectInfo.Compounds.Rows[compIndex][Shared.Variables.COL_STUDY_GROUPS];
                                    drFoundTransitions[Shared.Variables.COL_ISTD_FLAG] = m_currentProjectInfo.Compounds.Rows[compIndex][Shared.Variables.COL_ISTD_FLAG];
                                    m_dtTransitionsFound.Rows.Add(drFoundTransitions);
                                }
                            }
                        }
                    }

                    // Expands the map into work rows. For example, with two compounds and three
                    // methods where compound 0 already has transitions for method 1, five rows are
                    // produced.
                    foreach (KeyValuePair<int, List<int>> pair in mapExistingRowIndexVsMethods)
                    {
                        for (int i = 0; i < pair.Value.Count; i++)
                        {
                            DataRow newRow = dtCompounds.NewRow();
                            // The whole input row is copied and then only the method ID is
                            // replaced, so all compound attributes travel with each pair.
                            newRow.ItemArray = m_currentProjectInfo.Compounds.Rows[pair.Key].ItemArray;
                            newRow[Shared.Variables.COL_PROJECT_METHOD_ID] = m_currentProjectInfo.Methods.Rows[pair.Value[i]][Shared.Variables.COL_PROJECT_METHOD_ID].ToString(); ;
                            dtCompounds.Rows.Add(newRow);
                        }
                    }

                }//Skip already present combinations
                else
                    if (m_currentProjectInfo.ReOptimizeCompounds)
                    {
                        // Re-optimize mode: every compound and method pair is queued first and
                        // then pruned below according to the age of its stored transitions.
                        for (int compIndex = 0; compIndex < m_currentProjectInfo.Compounds.Rows.Count; compIndex++)
                        {
                            for (int methodIndex = 0; methodIndex < m_currentProjectInfo.Methods.Rows.Count; methodIndex++)
                            {
                                DataRow newRow = dtCompounds.NewRow();
                                newRow.ItemArray = m_currentProjectInfo.Compounds.Rows[compIndex].ItemArray;
                                newRow[Shared.Variables.COL_PROJECT_METHOD_ID] = m_currentProjectInfo.Methods.Rows[methodIndex][Shared.Variables.COL_PROJECT_METHOD_ID].ToString();
                                dtCompounds.Rows.Add(newRow);
                            }
                        }

                        // The cutoff is m_days whole days before now; for example m_days = 7 keeps
                        // transitions optimized after midnight of the date seven days ago.
                        DateTime now = DateTime.Now;
                        TimeSpan diff = new TimeSpan(m_days, 0, 0, 0);
                        DateTime dtLastOptimizedDate = now.Subtract(diff);

                        // Walks backwards because a work row may be deleted at the end of an
                        // iteration once a recent transition is reused.
                        for (int index = dtCompounds.Rows.Count - 1; index >= 0; index--)
                        {
                            compName = dtCompounds.Rows[index][Shared.Variables.COL_COMPOUND_NAME].ToString();
                            projMethodID = dtCompounds.Rows[index][Shared.Variables.COL_PROJECT_METHOD_ID].ToString();

                            // Only pairs whose method ID belongs to this run's methods are
                            // checked; the ID comes from the map built by ReadDataFromXml.
                            if (m_mapMethodIdVsMethodRowIndex.ContainsKey(projMethodID))
                            {
                                // The method name is read through the stored row index of the
                                // Methods table.
                                methodName = m_currentProjectInfo.Methods.Rows[m_mapMethodIdVsMethodRowIndex[projMethodID]][DataBaseVariables.METHOD_NAME].ToString();
                                dtTransitionsFromDb = this.GetTransitionsFromDatabase(compName, methodName, m_currentProjectInfo.DatabaseName);

                                if (dtTransitionsFromDb != null && dtTransitionsFromDb.Rows.Count > 0)
                                {
                                    if (m_dtTransNeetToDelete == null)
                                    {
                                        m_dtTransNeetToDelete = dtTransitionsFromDb.Clone();
                                        m_dtTransNeetToDelete.Columns.Add("ProjectType");
                                    }

                                    DataView dvOutput = dtTransitionsFromDb.DefaultView;

                                    // With no positive age limit, every stored transition for the
                                    // pair is dropped and the pair stays queued, so it is
                                    // optimized again.
                                    if (m_days <= 0)
                                    {
                                        for (int rowIndex = dtTransitionsFromDb.Rows.Count - 1; rowIndex >= 0; rowIndex--)
                                        {
                                            projName = dtTransitionsFromDb.Rows[rowIndex]["ProjectName"].ToString();
                                            dvProjectStudyResultView.RowFilter = "ProjectName='" + projName + "'";
                                            if (dvProjectStudyResultView.Count > 0)
                                            {
                                                DataRow drInvalidTransToDelete = m_dtTransNeetToDelete.NewRow();
                                                string colName = string.Empty;
                                                for (int dtColIndex = dtTransitionsFromDb.Columns.Count - 1; dtColIndex >= 0; dtColIndex--)
                                                {
                                                    colName = dtTransitionsFromDb.Columns[dtColIndex].ColumnName;
                                                    if (m_dtTransNeetToDelete.Columns.Contains(colName))
                                                    {
                                                        drInvalidTransToDelete[colName] = dtTransitionsFromDb.Rows[rowIndex][colName];
                                                    }
                                                }
                                                drInvalidTransToDelete["ProjectType"] = dvProjectStudyResultView[0]["ProjectType"];
                                                m_dtTransNeetToDelete.Rows.Add(drInvalidTransToDelete);
                                            }
                                            // In this branch each stored row is deleted locally,
                                            // valid or not, after being queued for deletion when
                                            // its project is a Study.
                                            dtTransitionsFromDb.Rows[rowIndex].Delete();
                                        }
                                    }
                                    else
                                    {
                                        // With a positive age limit, invalid stored transitions
                                        // are dropped first; valid ones are then judged by date.
                                        for (int rowIndex = dtTransitionsFromDb.Rows.Count - 1; rowIndex >= 0; rowIndex--)
                                        {
                                            // The row is checked through the table's default view,
                                            // which at this point has no filter.
                                            if (!this.IsValidTransition(dvOutput[rowIndex]))
                                            {
                                                projName = dtTransitionsFromDb.Rows[rowIndex]["ProjectName"].ToString();
                                                dvProjectStudyResultView.RowFilter = "ProjectName='" + projName + "'";
                                                if (dvProjectStudyResultView.Count > 0)
                                                {
                                                    DataRow drInvalidTransToDelete = m_dtTransNeetToDelete.NewRow();
                                                    string colName = string.Empty;
                                                    for (int dtColIndex = dtTransitionsFromDb.Columns.Count - 1; dtColIndex >= 0; dtColIndex--)
                                                    {
                                                        colName = dtTransitionsFromDb.Columns[dtColIndex].ColumnName;
                                                        if (m_dtTransNeetToDelete.Columns.Contains(colName))
                                                        {
                                                            drInvalidTransToDelete[colName] = dtTransitionsFromDb.Rows[rowIndex][colName];
                                                        }
                                                    }
                                                    drInvalidTransToDelete["ProjectType"] = dvProjectStudyResultView[0]["ProjectType"];
                                                    m_dtTransNeetToDelete.Rows.Add(drInvalidTransToDelete);
                                                }
                                                // Only invalid rows are deleted in this branch;
                                                // valid rows remain for the date filter that
                                                // follows.
                                                dtTransitionsFromDb.Rows[rowIndex].Delete();
                                            }
                                        }

                                        // The cutoff becomes a quoted year-month-day literal at
                                        // midnight without zero padding, as the filter expression
                                        // compares DateOptimized against it.
                                        string strFlit = "'" + dtLastOptimizedDate.Year + "-" + dtLastOptimizedDate.Month + "-" + dtLastOptimizedDate.Day + " 0:0:0'";
                                        // Keeps rows optimized after the cutoff whose Flagged text
                                        // is not 'true'.
                                        dvOutput.RowFilter = "DateOptimized > " + strFlit + " AND Flagged <> 'true'";

                                        // When a recent, unflagged transition exists, one of them
                                        // is reused and the pair is removed from the work list.
                                        if (dvOutput.Count > 0)
                                        {
                                            //sorting result in decending order on dateOptimized and ascending order on Abundance
                                            SortedDictionary<DateTime, DataRowView> dictOutputByDate = new SortedDictionary<DateTime, DataRowView>(new ReverseComparer<DateTime>());
                                            // dtLastOptimizedDate is reused as the parse target
                                            // from here on; the cutoff text was already built, so
                                            // overwriting it does not change the filter.
                                            for (int rowIndex = dvOutput.Count - 1; rowIndex >= 0; rowIndex--)
                                            {
                                                // Rows whose DateOptimized text cannot be parsed are
                                                // left out of the selection.
                                                if (DateTime.TryParse(dvOutput[rowIndex]["DateOptimized"].ToString(), out dtLastOptimizedDate))
                                                {
                                                    // Rows are keyed by their exact timestamp; for two
                                                    // rows with the same timestamp, the one with the
                                                    // larger Abundance replaces the other.
                                                    if (dictOutputByDate.ContainsKey(dtLastOptimizedDate))
                                                    {
                                                        float abd1 = 0;
                                                        float abd2 = 0;

                                                        // An Abundance that fails to parse counts as 0, so
                                                        // for abundances 1200 and 950 at the same time the
                                                        // 1200 row is kept.
                                                        float.TryParse(dictOutputByDate[dtLastOptimizedDate]["Abundance"].ToString(), out abd1);
                                                        float.TryParse(dvOutput[rowIndex]["Abundance"].ToString(), out abd2);

                                                        if (abd2 > abd1)
                                                        {
                                                            dictOutputByDate[dtLastOptimizedDate] = dvOutput[rowIndex];
                                                        }
                                                    }
                                                    else
                                                    {
                                                        dictOutputByDate.Add(dtLastOptimizedDate, dvOutput[rowIndex]);
                                                    }
                                                }
                                            }

                                            // Copies only the first entry in the dictionary's
                                            // order and then breaks, so exactly one stored
                                            // transition is reused for the pair.
                                            if (dictOutputByDate.Count > 0)
                                            {
                                                foreach (KeyValuePair<DateTime, DataRowView> pair in dictOutputByDate)
                                                {
                                                    DataRow drFoundTransition = m_dtTransitionsFound.NewRow();
                                                    string colName = string.Empty;
                                                    for (int dtColIndex = dtTransitionsFromDb.Columns.Count - 1; dtColIndex >= 0; dtColIndex--)
                                                    {
                                                        colName = dtTransitionsFromDb.Columns[dtColIndex].ColumnName;
                                                        if (m_dtTransitionsFound.Columns.Contains(colName))
                                                        {
                                                            drFoundTransition[colName] = pair.Value[colName];
                                                        }
                                                    }

                                                    drFoundTransition[DataBaseVariables.PROJECT_METHOD_ID] = projMethodID;
                                                    drFoundTransition[Shared.Variables.COL_STUDY_GROUPS] = dtCompounds.Rows[index][Shared.Variables.COL_STUDY_GROUPS];
                                                    m_dtTransitionsFound.Rows.Add(drFoundTransition);
                                                    // The break ends the loop after the first entry,
                                                    // before the work row is deleted below.
                                                    break;
                                                }
                                                // The pair's work row is deleted so the optimizer
                                                // does not redo it; the backward loop keeps lower
                                                // indexes valid.
                                                dtCompounds.Rows[index].Delete();
                                            }
                                        }
                                        else
                                        {
                                            // No recent transition: old or flagged rows are queued
                                            // for deletion if their project is a Study, and the
                                            // pair stays queued for optimization.
                                            dvOutput.RowFilter = string.Empty;
                                            // The filter is the complement of the
                                            // recent-and-unflagged filter used above.
                                            dvOutput.RowFilter = " ( DateOptimized <= " + strFlit + " OR Flagged = 'true' )";

                                            if (dvOutput.Count > 0)
                                            {
                                                // Rows are read through the filtered view, so the
                                                // values copied come from the view's rows.
                                                for (int outIndex = dvOutput.Count - 1; outIndex >= 0; outIndex--)
                                                {
                                                    projName = dvOutput[outIndex]["ProjectName"].ToString();
                                                    dvProjectStudyResultView.RowFilter = "ProjectName='" + projName + "'";
                                                    if (dvProjectStudyResultView.Count > 0)
                                                    {
                                                        DataRow drInvalidTransToDelete = m_dtTransNeetToDelete.NewRow();
                                                        string colName = string.Empty;
                                                        for (int dtColIndex = dtTransitionsFromDb.Columns.Count - 1; dtColIndex >= 0; dtColIndex--)
                                                        {
                                                            colName = dtTransitionsFromDb.Columns[dtColIndex].ColumnName;
                                                            if (m_dtTransNeetToDelete.Columns.Contains(colName))
                                                            {
                                                                drInvalidTransToDelete[colName] = dvOutput[outIndex][colName];
                                                            }
                                                        }
                                                        drInvalidTransToDelete["ProjectType"] = dvProjectStudyResultView[0]["ProjectType"];
                                                        m_dtTransNeetToDelete.Rows.Add(drInvalidTransToDelete);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                // Reports each distinct compound and method pair that is being reused instead of
                // optimized, once per pair, as a StatusChanged event.
                if (m_dtTransitionsFound != null && m_dtTransitionsFound.Rows.Count > 0)
                {
                    string log = string.Empty;
                    string strCompMethodComb = string.Empty;
                    // Keys have the form "compound:method"; a pair with several reused transitions
                    // is logged only once.
                    List<string> lstUnique = new List<string>();
                    int rows = m_dtTransitionsFound.Rows.Count;
                    for (int index = 0; index < rows; index++)
                    {
                        projMethodID = m_dtTransitionsFound.Rows[index][DataBaseVariables.PROJECT_METHOD_ID].ToString();
                        if (m_mapMethodIdVsMethodRowIndex.ContainsKey(projMethodID))
                        {
                            methodName = m_currentProjectInfo.Methods.Rows[m_mapMethodIdVsMethodRowIndex[projMethodID]][DataBaseVariables.METHOD_NAME].ToString().Trim();
                            strCompMethodComb = m_dtTransitionsFound.Rows[index]["CompoundName"].ToString().Trim() + ":" + methodName;

                            if (!lstUnique.Contains(strCompMethodComb))
                            {
                                lstUnique.Add(strCompMethodComb);
                                log = string.Format(Properties.Resource.LOG_COMP_ALREADY_OPTIMIZED, m_dtTransitionsFound.Rows[index]["CompoundName"].ToString().Trim(), m_currentProjectInfo.ProjectName, methodName);
                                RaiseEvent("StatusChanged", log, null);
                            }
                        }
                    }
                }

                // Work remains: compound IDs are aligned, the data is passed to the optimizer and
                // the run starts on a new thread.
                if (dtCompounds != null && dtCompounds.Rows.Count > 0)
                {
                    // The default view of the found transitions is used to look up compound IDs by
                    // name.
                    DataView dv = m_dtTransitionsFound.DefaultView;

                    for (int index = dtCompounds.Rows.Count - 1; index >= 0; index--)
                    {
                        compName = dtCompounds.Rows[index]["CompoundName"].ToString();
                        // The name is escaped so that a name containing an apostrophe does not end
                        // the filter literal.
                        dv.RowFilter = "CompoundName= '" + EscapeFilterValue(compName) + "'";
                        if (dv.Count > 0)
                        {
                            // A compound already reused under this name gets that same CompoundID,
                            // so its new results attach to the same compound record.
                            dtCompounds.Rows[index][Shared.Variables.COL_COMPOUND_ID] = dv[0][Shared.Variables.COL_COMPOUND_ID].ToString();
                        }
                    }
                    // The filter is cleared so later users of the default view see all rows.
                    dv.RowFilter = string.Empty;

                    // The pruned work list replaces the input compounds; the status handler and
                    // UpdateOptimizerResult read and modify this table during the run.
                    m_currentProjectInfo.Compounds = dtCompounds;

                    //Pass the data to the Optimizer.
                    this.FillOptRunData(m_currentProjectInfo);

                    //start optimization
                    System.Threading.ThreadStart threadStart = new System.Threading.ThreadStart(delegate()
                    {
                        // Runs on the new thread; an exception from the optimizer becomes an Error
                        // end event, while normal completion is reported later by the status
                        // handler.
                        try
                        {
                            this.StartOptimiztion(inputFilePath);
                        }
                        catch (Exception threadExcp)
                        {
                            RaiseEvent("StudyOperationEnded", "Error", threadExcp.Message);
                        }
                    });

                    // The thread is created with default settings, which makes it a foreground
                    // thread that keeps the process alive until Optimize returns.
                    System.Threading.Thread thread = new System.Threading.Thread(threadStart);
                    // StartOptimization returns true as soon as the thread starts, before any
                    // result exists.
                    thread.Start();
                }
                else
                {
                    //create method
                    this.StartMethodCreation();
                    // Nothing to optimize: methods are built from the reused transitions at once
                    // and Completed is raised on the caller's thread.
                    RaiseEvent("StudyOperationEnded", "Completed", null);
                }

                return true;
            }
            catch (Exception excp)
            {
                // Failures are reported as an Error end event, an error text and a false return
                // rather than as a thrown exception.
                RaiseEvent("StudyOperationEnded", "Error", excp.Message);
                error = excp.Message;
                TraceMe.TraceException(TraceMe.TR_LEVEL_FUNCTION, "BravaTor.StartOptimization", excp);
                return false;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_FUNCTION, "BravaTor.StartOptimization");
            }
        }

        /// <summary>
        /// COM entry for stopping; failures from the private StopOptimization are traced and
        /// rethrown wrapped in OptExecutorException.
        /// </summary>
        bool IBravaTor.StopOptimization(out string error)
        {
            TraceMe.Entry(TraceMe.TR_LEVEL_FUNCTION, "BravaTor.StopOptimization");

            error = string.Empty;
            try
            {
                return this.StopOptimization();
            }
            catch (Exception excp)
            {
                TraceMe.TraceException(TraceMe.TR_LEVEL_FUNCTION, "BravaTor.StopOptimization", excp);
                throw new OptExecutorException("Failure occure during stoping optimization.", excp);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_FUNCTION, "BravaTor.StopOptimization");
            }
        }

        /// <summary>
        /// Returns the adapter taken during Initialize; it is null before the first Initialize and
        /// is not cleared by Shutdown.
        /// </summary>
        IOptVoyagerAdapter IBravaTor.GetVoyagerAdapter()
        {
            TraceMe.Entry(TraceMe.TR_LEVEL_FUNCTION, "BravaTor.GetVoyagerAdapter");

            try
            {
                return this.m_voyagerAdaptor;
            }
            catch (Exception excp)
            {
                TraceMe.TraceException(TraceMe.TR_LEVEL_FUNCTION, "BravaTor.GetVoyagerAdapter", excp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_FUNCTION, "BravaTor.GetVoyagerAdapter");
            }
        }

        #endregion

        /// <summary>
        /// Doubles each single quote so a value can sit inside a single-quoted filter literal; for
        /// example O'Neil becomes O''Neil. A null value stays null.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Fills the shared event template and passes its XML to NotifyChanged subscribers. Nothing
        /// is raised when the event type or the first parameter is null or empty. Exceptions are
        /// traced and rethrown, so a failure here also fails the caller.
        /// </summary>
        private void RaiseEvent(string eventType, string eventParameter1, string eventParameter2)
        {
            TraceMe.Entry(TraceMe.TR_LEVEL_INFO, "BravaTor.RaiseEvent");

            try
            {
                if (string.IsNullOrEmpty(eventType) || string.IsNullOrEmpty(eventParameter1))
                    return;

                //update the event type
                XmlNode xnEventType = m_xmlDocEventMsg.SelectSingleNode("//EventType");
                // Only the first EventType node is updated; if the template has none, the event
                // type is not written.
                if (xnEventType != null)
                {
                    xnEventType.InnerText = eventType;
                }

                //update the event parameter               
                XmlNode xnParam = m_xmlDocEventMsg.SelectSingleNode("//Parameter");
                // The Parameter node is rebuilt each time so parameters from a previous event do
                // not remain.
                if (xnParam != null)
                {
                    XmlNode xnParamParent = xnParam;
                    // The first child of Parameter serves as the pattern for each parameter
                    // element; if Parameter has no child, the call throws and the exception is
                    // rethrown.
                    XmlNode xnFirstParam = xnParam.ChildNodes[0].Clone();
                    // RemoveAll clears both the child nodes and the attributes of the Parameter
                    // element.
                    xnParamParent.RemoveAll();
                    xnFirstParam.InnerText = eventParameter1;
                    xnParamParent.AppendChild(xnFirstParam);

                    // A second parameter is added only when it is not empty; StopOptimization
                    // passes an empty string, so its Stopped event carries one parameter.
                    if (!string.IsNullOrEmpty(eventParameter2))
                    {
                        xnFirstParam = xnFirstParam.Clone();
                        xnFirstParam.InnerText = eventParameter2;
                        xnParamParent.AppendChild(xnFirstParam);
                    }
                }

                // The delegate is copied to a local so a handler removed between the null check
                // and the call cannot cause a null invocation.
                NotifyChangedEventHandler handler = this.NotifyChanged;
                if (handler != null)
                {
                    handler(m_xmlDocEventMsg.InnerXml);
                }
            }
            catch (Exception excp)
            {
                TraceMe.TraceException(TraceMe.TR_LEVEL_INFO, "BravaTor.RaiseEvent", excp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_INFO, "BravaTor.RaiseEvent");
            }
        }

        /// <summary>
        /// Returns the column names of a table as a new list, caching them by table name on first
        /// use. A null table gives an empty list, and each call returns a fresh copy so callers can
        /// change it without touching the cache.
        /// </summary>
        private List<string> GetDataTableColumns(ref DataTable dtTable)
        {
            TraceMe.Entry(TraceMe.TR_LEVEL_INFO, "BravaTor.GetDataTableColumns");

            try
            {
                if (dtTable == null)
                {
                    return new List<string>();
                }
                else
                {
                    if (!m_mapTableNameVsColList.ContainsKey(dtTable.TableName))
                    {
                        List<string> newLst = new List<string>();
                        for (int idx = 0; idx < dtTable.Columns.Count; idx++)
                        {
                            newLst.Add(dtTable.Columns[idx].ColumnName);
                        }
                        m_mapTableNameVsColList.Add(dtTable.TableName, newLst);
                    }
                    // A new list is built from the cached array so that changes by the caller
                    // never reach the cache.
                    return new List<String>(m_mapTableNameVsColList[dtTable.TableName].ToArray());
                }
            }
            catch (Exception excp)
            {
                TraceMe.TraceException(TraceMe.TR_LEVEL_INFO, "BravaTor.GetDataTableColumns", excp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_INFO, "BravaTor.GetDataTableColumns");
            }
        }

        /// <summary>
        /// Reads the optimizer's running flag; requires an initialized optimizer.
        /// </summary>
        private bool IsOptimizationRunning()
        {
            return this.m_optimizer.IsOptimizationRunning;
        }

        /// <summary>
        /// Reads the adapter's acquisition-run flag; requires an adapter from Initialize.
        /// </summary>
        private bool IsAcqRunInProgress()
        {
            return this.m_voyagerAdaptor.RunInProgress;
        }

        /// <summary>
        /// Runs the optimizer synchronously on the calling thread, which is the worker thread
        /// started by StartOptimization; failures are traced and rethrown to that thread's handler.
        /// </summary>
        private bool StartOptimiztion(string xmlData)
        {
            string sMethodName = "OptExecutor.StartOptimiztion";
            TraceMe.Entry(TraceMe.TR_LEVEL_FUNCTION, sMethodName);

            try
            {
                //start optimization
                this.m_optimizer.Optimize();

                return true;
            }
            catch (Exception excp)
            {
                TraceMe.TraceException(TraceMe.TR_LEVEL_FUNCTION, sMethodName, excp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_FUNCTION, sMethodName);
            }
        }

        /// <summary>
        /// Asks the optimizer to stop when it or an acquisition is running, in which case the end
        /// event comes later from the STOPPED status. When nothing is running it raises a Stopped
        /// end event itself, so the client still gets an end message.
        /// </summary>
        private bool StopOptimization()
        {
            string sMethodName = "OptExecutor.StopOptimization";
            TraceMe.Entry(TraceMe.TR_LEVEL_FUNCTION, sMethodName);

            try
            {
                if (this.IsOptimizationRunning() || this.IsAcqRunInProgress())
                {
                    this.m_optimizer.Stop();
                }
                else
                {
                    RaiseEvent("StudyOperationEnded", "Stopped", string.Empty);
                }
                return true;
            }
            catch (Exception excp)
            {
                TraceMe.TraceException(TraceMe.TR_LEVEL_FUNCTION, sMethodName, excp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_FUNCTION, sMethodName);
            }
        }

        /// <summary>
        /// Copies the project info into the optimizer's run data object: paths, adduct and charge
        /// lists, exclusions, abundance thresholds, neutral losses, low-mass cutoff, fragmentor and
        /// collision energy ranges, CE formula, cell accelerator voltage, run options and the
        /// compound and method XML. It must run before Optimize, since the optimizer reads these
        /// settings.
        /// </summary>
        private bool FillOptRunData(IOptimizerProjectInfo pProjectInfo)
        {
            TraceMe.Entry(TraceMe.TR_LEVEL_FUNCTION, "OptExecutor.FillOptRunData");

            try
            {
                //---- General Info begins ---
                // Get IOptRunData object
                IOptRunData opt = this.m_optimizer.GetOptimatorRunDataObject();
                // Without a run data object nothing can be passed, so the call fails with
                // OptExecutorException.
                if (opt == null)
                    throw new OptExecutorException("Fail to pass data to the Optimizer.");

                //Initialize OptimatorDataPath 
                opt.OptimatorDataPath = pProjectInfo.OptimizerDataOutputPath;
                // The data output path and project name set above decide where and under which
                // name the optimizer stores its data.
                opt.ProjectName = pProjectInfo.ProjectName;
                //------------------------

                // Adduct ions
                float flTemp = 0;
                // Each positive adduct is used directly when its text is a number; otherwise its
                // mass is computed from the text by SharedGlobals.CalculateMass at
                // MASS_DECIMALPRECISION.
                float[] rfPositiveAdductIons = new float[pProjectInfo.PositiveAdducts.Count];
                for (int index = 0; index < rfPositiveAdductIons.Length; index++)
                {
                    if (float.TryParse(pProjectInfo.PositiveAdducts[index], out flTemp))
                    {
                        rfPositiveAdductIons[index] = flTemp;
                    }
                    else
                    {
                        // The computed mass is a double narrowed to float for the optimizer
                        // arrays.
                        rfPositiveAdductIons[index] = (float)SharedGlobals.CalculateMass(pProjectInfo.PositiveAdducts[index], Globals.MASS_DECIMALPRECISION);
                    }
                }

                float[] rfNegativeAdductIons = new float[pProjectInfo.NegativeAdducts.Count];
                for (int index = 0; index < rfNegativeAdductIons.Length; index++)
                {
                    if (float.TryParse(pProjectInfo.NegativeAdducts[index], out flTemp))
                    {
                        rfNegativeAdductIons[index] = flTemp;
                    }
                    else
                    {
                        rfNegativeAdductIons[index] = (float)SharedGlobals.CalculateMass(pProjectInfo.NegativeAdducts[index], Globals.MASS_DECIMALPRECISION);
                    }
                }

                // Both polarity arrays are passed together; either may be empty.
                opt.SetAdductIons(rfPositiveAdductIons, rfNegativeAdductIons);
                // Charge states are passed in input order.
                float[] rfChargeStates = pProjectInfo.ChargeStates.ToArray();
                opt.SetChargeStates(rfChargeStates);
                //-----------------------------

                opt.UseMostAbundantPrecursorIon = pProjectInfo.UseMostAbundantPrecursorIon;

                // Define Mass Exclusions
                long prectMinIonAbundance = 0;
                long productMinIonAbundance = 0;
                List<float> precursorExcludedMasses = new List<float>();
                List<Range> precurorExcludedRange = new List<Range>();
                // Precursor exclusions come back as single masses and as ranges.
                pProjectInfo.GetExcludePrecursorMasses(out precursorExcludedMasses, out precurorExcludedRange);

                float[] rfPrecursorExcludedMasses = precursorExcludedMasses.ToArray();
                float[] arrPrecExclRngFrom = null;
                float[] arrPrecExclRngTo = null;

                // Range.ToArray splits the ranges into two parallel arrays of start and end values
                // for the optimizer.
                Range.ToArray(precurorExcludedRange, out arrPrecExclRngFrom, out arrPrecExclRngTo);
                precursorExcludedMasses.Clear();
                precurorExcludedRange.Clear();

                List<float> productIonExcludedMasses = new List<float>();
                List<Range> productIonExcludedRanges = new List<Range>();
                pProjectInfo.GetExcludeProductMasses(out productIonExcludedMasses, out productIonExcludedRanges);
                // Product-ion exclusions are split the same way as precursor exclusions.
                float[] rfProductIonExcludedMasses = productIonExcludedMasses.ToArray();

                float[] arrProdExclRngFrom = null;
                float[] arrProdExclRngTo = null;
                Range.ToArray(productIonExcludedRanges, out arrProdExclRngFrom, out arrProdExclRngTo);

                // Abundance thresholds are copied as read; a value of zero or less means no
                // threshold in the flags below.
                prectMinIonAbundance = pProjectInfo.PrecursorMinIonAbundance;
                productMinIonAbundance = pProjectInfo.ProductMinIonAbundance;

                // Neutral losses follow the adduct rule: numeric text is used as the mass, other
                // text is converted with CalculateMass. The loop runs backwards, but each value
                // lands at its own index, so order is kept.
                float[] rfNeutralLosses = new float[pProjectInfo.NeutralLosses.Count];
                for (int index = rfNeutralLosses.Length - 1; index >= 0; index--)
                {
                    if (float.TryParse(pProjectInfo.NeutralLosses[index], out flTemp))
                    {
                        rfNeutralLosses[index] = flTemp;
                    }
                    else
                    {
                        rfNeutralLosses[index] = (float)SharedGlobals.CalculateMass(pProjectInfo.NeutralLosses[index], Globals.MASS_DECIMALPRECISION);
                    }
                }

                // Each flag records whether one kind of exclusion is present, so the optimizer can
                // skip the checks that have no data.
                bool bPrecExcludedMassPresent = rfPrecursorExcludedMasses.Length > 0;
                bool bPrecExcludedIonAbdPresent = prectMinIonAbundance > 0;
                bool bProdExcludedMassPresent = rfProductIonExcludedMasses.Length > 0;
                bool bProdExcludedIonAbdPresent = productMinIonAbundance > 0;
                bool bNeutLossesPresent = rfNeutralLosses.Length > 0;

                // True when precursor masses exist or a positive precursor abundance threshold is
                // set.
                bool bExclMassPresent = bPrecExcludedMassPresent ? true : bPrecExcludedIonAbdPresent;
                // True when any product mass, a positive product threshold or any neutral loss
                // exists; for example no masses, no threshold and one neutral loss gives true.
                bool bProdExclPresent = bProdExcludedMassPresent || bProdExcludedIonAbdPresent ? true : bNeutLossesPresent;

                // The detailed flags are passed separately from the combined flags and the mass
                // arrays below.
                opt.SetPrecExclusionDetails(bPrecExcludedMassPresent, bPrecExcludedIonAbdPresent);
                opt.SetProdExclusionDetails(bProdExcludedMassPresent, bProdExcludedIonAbdPresent, bNeutLossesPresent);
                opt.SetExclusionMasses(bExclMassPresent, rfPrecursorExcludedMasses, bProdExclPresent, rfProductIonExcludedMasses);
                opt.SetExclusionRanges(arrPrecExclRngFrom, arrPrecExclRngTo, arrProdExclRngFrom, arrProdExclRngTo);

                // A threshold that is not positive is sent as 0.
                if (bPrecExcludedIonAbdPresent)
                {
                    opt.MinimumPrecursorAbundance = prectMinIonAbundance;
                }
                else
                {
                    opt.MinimumPrecursorAbundance = 0;
                }

                if (bProdExcludedIonAbdPresent)
                {
                    opt.MinimumProductAbundance = productMinIonAbundance;
                }
                else
                {
                    opt.MinimumProductAbundance = 0;
                }

                opt.SetNeutralLosses(rfNeutralLosses);

                //Define Low Mass
                opt.MinimumScanMassAbsolute = pProjectInfo.MinimumScanMassAbsolute;
                opt.MinimumScanMassPercent = pProjectInfo.MinimumScanMassPercent;
                //------------------------

                // Fragmentor & Collision Energy
                float flFragmentFrom = pProjectInfo.FragmentorRange.From;
                float flFragmentTo = pProjectInfo.FragmentorRange.To;
                float flFineFragmentStep = 0f;
                float flFixedFragmentor = 0f;
                bool bFineFragmentor = false;
                bool bFixedFragmentor = false;

                //get fine fragmentor settings
                pProjectInfo.GetFineFragmentor(out flFineFragmentStep, out bFineFragmentor);

                // The step count comes from the optimizer; the step size divides the range into
                // that many points.
                int maxFragSteps = m_optimizer.MaxFragmentorSteps;
                // For example, a range from 80 to 200 with 7 steps gives (200 - 80) / 6 = 20,
                // which is passed truncated to an integer.
                float fragmentorStepSize = (float)(flFragmentTo - flFragmentFrom) / (float)(maxFragSteps - 1);

                // When both ends are zero or negative, a dummy range of 0 to 1 is sent with the
                // enable flag false; this is the fixed-fragmentor case allowed by ReadDataFromXml.
                if (flFragmentFrom <= 0 && flFragmentTo <= 0)
                {
                    opt.SetFragmentorRange(0, 1, (int)fragmentorStepSize, 0, 1, flFineFragmentStep, false);
                }
                else
                {
                    // Otherwise the real range is sent with the enable flag true and the fine step
                    // from the project info.
                    opt.SetFragmentorRange(flFragmentFrom, flFragmentTo, (int)fragmentorStepSize, 0, 0, flFineFragmentStep, true);
                }

                // The fixed fragmentor value and its flag are passed as read, zero and false when
                // none was given.
                pProjectInfo.GetFixedFragmentor(out flFixedFragmentor, out bFixedFragmentor);
                opt.SetFixedFragmentor(flFixedFragmentor, bFixedFragmentor);

                // Fine fragmentor optimization is enabled when the input gave a positive fine
                // step.
                opt.EnableFineFragOptimization = bFineFragmentor;

                float flCEStart = pProjectInfo.CERange.From;
                float flCEStop = pProjectInfo.CERange.To;
                float flCEFineStep = 0;
                bool bFineCEStepPresent = false;

                // Unlike the fragmentor, the collision energy range is passed the maximum step
                // count itself rather than a computed step size.
                int maxCESteps = (int)m_optimizer.MaxCESteps;

                pProjectInfo.GetFineCE(out flCEFineStep, out bFineCEStepPresent);
                opt.EnableFineCEOptimization = bFineCEStepPresent;

                // Both ends zero or negative sends a dummy 0 to 1 range with the enable flag
                // false; otherwise the real range and fine step are sent with the flag true.
                if (flCEStart <= 0 && flCEStop <= 0)
                    opt.SetCollisionEnergyRange(0, 1, maxCESteps, 0, 0, 1, false);
                else
                    opt.SetCollisionEnergyRange(flCEStart, flCEStop, maxCESteps, 0, 0, flCEFineStep, true);

                float flCESlope = 0f;
                float flCEIntercept = 0f;
                bool bCEFormula = false;
                bool bIsFixedCAV = false;
                // The CE formula's slope and intercept are passed together with the flag that says
                // whether the input supplied both.
                pProjectInfo.GetCEFormula(out flCESlope, out flCEIntercept, out bCEFormula);
                opt.SetCEFormula(flCESlope, flCEIntercept, bCEFormula);

                float fCAV;
                // The voltage is 0 when the input had no parsable CellAccelVoltage value, and that
                // value is still sent.
                pProjectInfo.GetFixedCellAccelVoltage(out fCAV, out bIsFixedCAV);
                opt.SetFixedCellAccelV(fCAV);

                // Parsing ignores letter case; ReadDataFromXml has already required one of the
                // three known method names, so a bad value never reaches this point.
                opt.SampleIntroductionMethod = (SampleIntroductionMethod)Enum.Parse(typeof(SampleIntroductionMethod), pProjectInfo.SampleIntroductionMethod, true);
                // These run options are always set to false here, regardless of the values read
                // from the input.
                opt.PerformMultiCompoundMRMRun = false;
                opt.PerformMultiChargedOptimization = false;
                opt.GoIntoStandbyModeAfterOptimization = false;
                opt.EnableFineCEOptimization = true;
                // The optimization dwell time is passed as held by the project info; it is
                // replaced only when the input gave a positive value.
                opt.DwellTimeConstant = pProjectInfo.OptimizationDwellTime;

                //Additional attributes.
                string inpCompsFinal = this.GetXmlStringForCompounds(pProjectInfo.Compounds);
                string inpMethods = this.GetXmlStringForMethods(pProjectInfo.Methods);
                opt.SetCompoundsInfo(inpCompsFinal, inpMethods);
                return true;
            }
            catch (Exception excp)
            {
                TraceMe.TraceException(TraceMe.TR_LEVEL_FUNCTION, "OptExecutor.FillOptRunData", excp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_FUNCTION, "OptExecutor.FillOptRunData");
            }
        }

        /// <summary>
        /// Parses a comma-separated list into floats, skipping empty entries and entries that do
        /// not parse; for example "1, 2,x,,3" gives 1, 2 and 3. A null or empty string gives an
        /// empty list.
        /// </summary>
        private List<float> GetFloatValues(string commaSeperatedValues)
        {
            TraceMe.Entry(TraceMe.TR_LEVEL_VERBOSE, "OptExecutor.GetFloatValues");

            try
            {
                List<float> lstFloatValues = new List<float>();
                if (string.IsNullOrEmpty(commaSeperatedValues))
                {
                    return lstFloatValues;
                }
                // Empty entries from doubled or trailing commas are removed before parsing.
                string[] arrValues = commaSeperatedValues.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                float flTemp = 0f;
                for (int index = 0; index < arrValues.Length; index++)
                {
                    // float.TryParse allows leading and trailing spaces, so " 2" parses as 2.
                    if (float.TryParse(arrValues[index], out flTemp))
                    {
                        lstFloatValues.Add(flTemp);
                    }
                }
                return lstFloatValues;
            }
            catch (Exception excp)
            {
                TraceMe.TraceException(TraceMe.TR_LEVEL_VERBOSE, "OptExecutor.GetFloatValues", excp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_VERBOSE, "OptExecutor.GetFloatValues");
            }
        }

        /// <summary>
        /// Splits an exclusion text into single masses and ranges; a token containing a hyphen is
        /// read as "from-to", and any other token as one mass. For example "100,150-160,abc" gives
        /// the mass 100 and the range 150 to 160, and drops "abc".
        /// </summary>
        private void GetExclusions(string exclusions, out List<float> excludeMasses, out List<Range> excludeRange)
        {
            TraceMe.Entry(TraceMe.TR_LEVEL_INFO, "OptExecutor.GetExclusions");

            try
            {
                excludeMasses = new List<float>();
                excludeRange = new List<Range>();

                // An empty text yields no tokens, and both output lists stay empty.
                string[] arrMasses = exclusions.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (arrMasses.Length <= 0)
                {
                    return;
                }

                float flTemp;
                for (int index = 0; index < arrMasses.Length; index++)
                {
                    if (arrMasses[index].Contains("-"))
                    {
                        float flfrom;
                        float flTo;
                        string[] range = arrMasses[index].Split("-".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // A range is kept only when both of its ends parse as numbers.
                        if (float.TryParse(range[0], out flfrom) && float.TryParse(range[1], out flTo))
                        {
                            excludeRange.Add(new Range(flfrom, flTo));
                        }
                    }
                    else if (float.TryParse(arrMasses[index], out flTemp))
                    {
                        // Tokens that are neither a parsable mass nor a range are skipped without
                        // error.
                        excludeMasses.Add(flTemp);
                    }
                }
            }
            catch (Exception excp)
            {
                TraceMe.TraceException(TraceMe.TR_LEVEL_INFO, "OptExecutor.GetExclusions", excp);
                throw;
            }                
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_INFO, "OptExecutor.GetExclusions");
            }
        }

        /// <summary>
        /// Serializes the methods table into the XML layout defined by the installed MethodInfo
        /// schema. Each schema column that also exists in the input is copied as text, other schema
        /// columns stay empty, and the first schema table is written out.
        /// </summary>
        private string GetXmlStringForMethods(DataTable dtMethod)
        {
            TraceMe.Entry(TraceMe.TR_LEVEL_INFO, "OptExecutor.GetXmlStringForMethods");

            try
            {
                DataSet dsm = new DataSet();
                // The schema file sits under the install home folder; a missing or invalid schema
                // makes the call throw and the exception is rethrown.
                dsm.ReadXmlSchema(Path.Combine(this.m_voyagerAdaptor.GetMHInstallHome(), @"Schemas\QQQ\Optimizer\MethodInfo.xsd"));
                string colname = string.Empty;
                for (int row = 0; row < dtMethod.Rows.Count; row++)
                {
                    DataRow drTemp = dsm.Tables[0].NewRow();
                    // Columns are matched by name, so input columns unknown to the schema are
                    // dropped.
                    for (int col = dsm.Tables[0].Columns.Count - 1; col >= 0; col--)
                    {
                        colname = dsm.Tables[0].Columns[col].ColumnName;
                        if (dtMethod.Columns.Contains(colname))
                        {
                            drTemp[colname] = dtMethod.Rows[row][colname].ToString();
                        }
                    }
                    dsm.Tables[0].Rows.Add(drTemp);
                }
                // AcceptChanges marks the rows unchanged before they are written.
                dsm.Tables[0].AcceptChanges();
                StringWriter sw = new StringWriter();
                dsm.Tables[0].WriteXml(sw);
                string returnValue = sw.ToString();
                return returnValue;
            }
            catch (Exception excp)
            {
                TraceMe.TraceException(TraceMe.TR_LEVEL_INFO, "OptExecutor.GetXmlStringForMethods", excp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_INFO, "OptExecutor.GetXmlStringForMethods");
            }
        }

        /// <summary>
        /// Serializes compounds into the CompoundList schema layout, the same way methods are
        /// serialized, and returns an empty string for a null table.
        /// </summary>
        private string GetXmlStringForCompounds(DataTable dtInputComps)
        {
            TraceMe.Entry(TraceMe.TR_LEVEL_INFO, "OptExecutor.GetXmlStringForCompounds");

            try
            {
                if (dtInputComps == null)
                {
                    return string.Empty;
                }
                DataSet dsc = new DataSet();
                dsc.ReadXmlSchema(Path.Combine(this.m_voyagerAdaptor.GetMHInstallHome(), @"Schemas\QQQ\Optimizer\CompoundList.xsd"));
                string colname = string.Empty;
                for (int row = 0; row < dtInputComps.Rows.Count; row++)
                {
                    DataRow drTemp = dsc.Tables[0].NewRow();
                    for (int col = dsc.Tables[0].Columns.Count - 1; col >= 0; col--)
                    {
                        colname = dsc.Tables[0].Columns[col].ColumnName;
                        if (dtInputComps.Columns.Contains(colname))
                        {
                            drTemp[colname] = dtInputComps.Rows[row][colname].ToString();
                        }
                    }

                    // A row whose CompoundID is empty after copying gets a new GUID, so each
                    // compound sent to the optimizer has an ID.
                    if (string.IsNullOrEmpty(drTemp[DataBaseVariables.COMPOUND_ID].ToString()))
                    {
                        drTemp[DataBaseVariables.COMPOUND_ID] = Guid.NewGuid().ToString();
                    }
                    //Add to table
                    dsc.Tables[0].Rows.Add(drTemp);
                }
                dsc.Tables[0].AcceptChanges();
                StringWriter sw = new StringWriter();
                dsc.Tables[0].WriteXml(sw);
                string returnValue = sw.ToString();
                return returnValue;
            }
            catch (Exception excp)
            {
                TraceMe.TraceException(TraceMe.TR_LEVEL_INFO, "OptExecutor.GetXmlStringForCompounds", excp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_INFO, "OptExecutor.GetXmlStringForCompounds");
            }
        }

        /// <summary>
        /// Loads the input XML through the OptimizationInfo schema, builds the project info from
        /// the first OptParams row and collects the name of every missing or invalid field instead
        /// of stopping at the first. It returns null only when the project or study name is
        /// missing. As side effects it resets and fills several fields, sets the optimizer's
        /// project type and gives every method a new ProjectMethodID.
        /// </summary>
        private IOptimizerProjectInfo ReadDataFromXml(string xmlFilePath, out List<string> invalidFields)
        {
            TraceMe.Entry(TR_LEVEL_READ, "OptExecutor.ReadDataFromXml");

            try
            {
                // Stays null unless the required project or study name is present.
                IOptimizerProjectInfo returnValue = null;
                invalidFields = new List<string>();

                string sProjectName = string.Empty;
                string sOptimatorDbPath = string.Empty;
                string sInputFrom = string.Empty;
                string sStudyName = string.Empty;

                // XmlDataDocument keeps its XML and its DataSet in sync, so loading the XML fills
                // the tables defined by the schema.
                XmlDataDocument xdoc = new XmlDataDocument();
                // With no XmlResolver, external references in the input are not resolved.
                xdoc.XmlResolver = null;
                DataSet dataSet = xdoc.DataSet;

                string sSchemaFile = Path.Combine(m_voyagerAdaptor.GetMHInstallHome(), @"Schemas\QQQ\Optimizer\OptimizationInfo.xsd");
                // The schema must exist under the install home; otherwise the read fails before
                // the input file is touched.
                if (!File.Exists(sSchemaFile))
                {
                    throw new OptExecutorException(string.Format(Properties.Resource.Exception_SchemaFileNotPresent, sSchemaFile));
                }

                try
                {
                    // A schema that is not well-formed XML is reported with the same
                    // schema-missing message.
                    dataSet.ReadXmlSchema(sSchemaFile);
                }
                catch (XmlException)
                {
                    throw new OptExecutorException(string.Format(Properties.Resource.Exception_SchemaFileNotPresent, sSchemaFile));
                }
                //Check the authenticity of the input xml to load the xml data.    

                string sXmlFromFile = File.ReadAllText(xmlFilePath);
                try
                {
                    // Input that is not well-formed XML is reported as invalid input.
                    xdoc.Load(new MemoryStream(UTF8Encoding.UTF8.GetBytes(sXmlFromFile)));
                }
                catch (XmlException)
                {
                    throw new OptExecutorException(Properties.Resource.Exception_InvalidInputXml);
                }

                // The input must produce an OptParams table with at least one row; only row 0 is
                // used from here on.
                if (dataSet.Tables.Count <= 0 || !dataSet.Tables.Contains("OptParams") || dataSet.Tables["OptParams"].Rows.Count <= 0)
                {
                    throw new OptExecutorException(Properties.Resource.Exception_InvalidInputXml);
                }

                // oTemp is a scratch holder for the raw values read below.
                object oTemp = null;

                //Need to clear this out so we don't accumulate attributes from previous runs.
                //VERY important in Ongoing study mode.
                m_databasePath = string.Empty;

                //get Optimizer Database Path

                sOptimatorDbPath = dataSet.Tables["OptParams"].Rows[0]["OptimizerDatabasePath"].ToString();
                if (string.IsNullOrEmpty(sOptimatorDbPath))
                {
                    invalidFields.Add("OptimizerDatabasePath");
                }
                else
                {
                    m_databasePath = sOptimatorDbPath;
                }

                // These three values decide which name becomes the project name.
                sInputFrom = dataSet.Tables["OptParams"].Rows[0]["InputFrom"].ToString();
                sStudyName = dataSet.Tables["OptParams"].Rows[0]["StudyName"].ToString();
                sProjectName = dataSet.Tables["OptParams"].Rows[0]["ProjectName"].ToString();

                // InputFrom equal to StudySystem, in any letter case, takes the name from
                // StudyName; any other value takes it from ProjectName.
                if (!string.IsNullOrEmpty(sInputFrom) && string.Compare("StudySystem", sInputFrom, true) == 0)
                {
                    if (!string.IsNullOrEmpty(sStudyName))
                    {
                        returnValue = new OptimizerProjectInfo(sStudyName, sOptimatorDbPath);
                    }
                    else
                    {
                        invalidFields.Add("StudyName");
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(sProjectName))
                    {
                        returnValue = new OptimizerProjectInfo(sProjectName, sOptimatorDbPath);
                    }
                    else
                    {
                        invalidFields.Add("ProjectName");
                    }
                }

                // Without a name nothing more is read; invalidFields already holds StudyName or
                // ProjectName, so the caller stops.
                if (returnValue == null)
                {
                    return null;
                }

                // ProjectType is compared case-sensitively; anything other than Study or Peptide
                // becomes NORMAL.
                string pType = dataSet.Tables["OptParams"].Rows[0]["ProjectType"].ToString();
                // The same type is also set on the optimizer's run data object, not only on the
                // returned project info.
                IOptRunData runDataObj = this.m_optimizer.GetOptimatorRunDataObject();
                if (string.Compare(pType, "Study") == 0)
                {
                    returnValue.ProjectType = OPTIMIZER_PROJECT_TYPE.STUDY;
                    runDataObj.ProjectType = OPTIMIZER_PROJECT_TYPE.STUDY;
                }
                else if (string.Compare(pType, "Peptide") == 0)
                {
                    returnValue.ProjectType = OPTIMIZER_PROJECT_TYPE.PEPTIDE;
                    runDataObj.ProjectType = OPTIMIZER_PROJECT_TYPE.PEPTIDE;
                }
                else
                {
                    returnValue.ProjectType = OPTIMIZER_PROJECT_TYPE.NORMAL;
                    runDataObj.ProjectType = OPTIMIZER_PROJECT_TYPE.NORMAL;
                }

                // An empty output path falls back to the adapter's data home; a non-empty path
                // gets the study name appended when one was given, and is not assigned here
                // otherwise.
                oTemp = dataSet.Tables["OptParams"].Rows[0]["OptimizerDataOutputPath"];
                if (string.IsNullOrEmpty(oTemp.ToString()))
                {
                    returnValue.OptimizerDataOutputPath = this.m_voyagerAdaptor.OptimatorDataHome;
                }
                else
                {
                    if (!string.IsNullOrEmpty(sStudyName))
                    {
                        returnValue.OptimizerDataOutputPath = Path.Combine(oTemp.ToString(), sStudyName);
                    }
                }

                // The template acquisition method folder is kept in a field for
                // StartMethodCreation.
                oTemp = dataSet.Tables["OptParams"].Rows[0]["AcqMethod"];
                if (string.IsNullOrEmpty(oTemp.ToString()))
                {
                    m_templateAcqMethod = string.Empty;
                }
                else
                {
                    m_templateAcqMethod = oTemp.ToString();
                }

                // The worklist path is kept in a field for the worklist update after method
                // creation.
                oTemp = dataSet.Tables["OptParams"].Rows[0]["WorkListPath"];
                if (string.IsNullOrEmpty(oTemp.ToString()))
                {
                    m_workListPath = string.Empty;
                }
                else
                {
                    m_workListPath = oTemp.ToString();
                }

                //Optimizer Section
                returnValue.PositiveAdducts = SharedGlobals.SplitString(dataSet.Tables["OptParams"].Rows[0]["PositiveAdducts"].ToString(), ',');
                if (returnValue.PositiveAdducts.Count <= 0)
                {
                    invalidFields.Add("PositiveAdducts");
                }

                // At least one negative adduct is also required.
                returnValue.NegativeAdducts = SharedGlobals.SplitString(dataSet.Tables["OptParams"].Rows[0]["NegativeAdducts"].ToString(), ',');
                if (returnValue.NegativeAdducts.Count <= 0)
                {
                    invalidFields.Add("NegativeAdducts");
                }

                // At least one parsable charge state is required; entries that do not parse are
                // dropped by GetFloatValues.
                returnValue.ChargeStates = GetFloatValues(dataSet.Tables["OptParams"].Rows[0]["ChargeState"].ToString());
                if (returnValue.ChargeStates.Count <= 0)
                {
                    invalidFields.Add("ChargeState");
                }

                // Only "True" in any letter case turns this option on; any other text, including
                // an empty value, turns it off.
                if (string.Compare(bool.TrueString, dataSet.Tables["OptParams"].Rows[0]["UseMostAbundantPrecursorIon"].ToString(), true) == 0)
                {
                    returnValue.UseMostAbundantPrecursorIon = true;
                }
                else
                {
                    returnValue.UseMostAbundantPrecursorIon = false;
                }

                //Exclusion List
                List<float> lstPrecExcludedMasses;
                List<Range> lstPrecExclMassRange;
                // Exclusion texts are split into masses and ranges by GetExclusions and stored on
                // the project info.
                GetExclusions(dataSet.Tables["OptParams"].Rows[0]["ExcludePrecursorIons"].ToString(), out lstPrecExcludedMasses, out lstPrecExclMassRange);
                returnValue.SetExcludePrecursorMasses(lstPrecExcludedMasses, lstPrecExclMassRange);
                List<float> lstProdExcludedMasses;
                List<Range> lstProdExclMassRange;
                GetExclusions(dataSet.Tables["OptParams"].Rows[0]["ExcludeProductIons"].ToString(), out lstProdExcludedMasses, out lstProdExclMassRange);
                returnValue.SetExcludeProductMasses(lstProdExcludedMasses, lstProdExclMassRange);

                long lTemp = 0;
                // Thresholds are set only when the text parses as a long; otherwise the project
                // info keeps its existing value.
                if (long.TryParse(dataSet.Tables["OptParams"].Rows[0]["MinimumPrecursorAbundance"].ToString(), out lTemp))
                {
                    returnValue.PrecursorMinIonAbundance = lTemp;
                }
                if (long.TryParse(dataSet.Tables["OptParams"].Rows[0]["MinimumProductAbundance"].ToString(), out lTemp))
                {
                    returnValue.ProductMinIonAbundance = lTemp;
                }

                returnValue.NeutralLosses = SharedGlobals.SplitString(dataSet.Tables["OptParams"].Rows[0]["NeutralLosses"].ToString(), ',', true);

                float flTemp = 0f;
                int iTemp = 0;
                // The low-mass cutoff prefers a positive absolute value (flag 0) and otherwise
                // takes a positive percentage (flag 1). For example an absolute value of 0 and a
                // percentage of 10 give 10 percent with flag 1; neither positive is invalid.
                if (float.TryParse(dataSet.Tables["OptParams"].Rows[0]["MinimumScanMassAbsolute"].ToString(), out flTemp) && flTemp > 0)
                {
                    returnValue.MinimumScanMassAbsolute = flTemp;
                    returnValue.LowMassCutOffChecked = 0;
                }
                else if (int.TryParse(dataSet.Tables["OptParams"].Rows[0]["MinimumScanMassPercent"].ToString(), out iTemp) && iTemp > 0)
                {
                    // LowMassCutOffChecked records which of the two cutoffs is in use; SaveProject
                    // stores it with the project.
                    returnValue.MinimumScanMassPercent = iTemp;
                    returnValue.LowMassCutOffChecked = 1;
                }
                else
                {
                    // The cutoff is reported under the field name MassCutOff.
                    invalidFields.Add("MassCutOff");
                }

                // Fragmentor & Collision Energy
                float flFragmentFrom = 0f;
                float flFragmentTo = 0f;
                float flFineFragmentStep = 0f;
                float flFixedFragmentor = 0f;
                int maxFragSteps = m_optimizer.MaxFragmentorSteps;
                // A positive fixed fragmentor enables fixed mode; anything else disables it with
                // the value 0.
                if (float.TryParse(dataSet.Tables["OptParams"].Rows[0]["FixedFragmentor"].ToString(), out flFixedFragmentor) && flFixedFragmentor > 0)
                {
                    returnValue.SetFixedFragmentor(flFixedFragmentor, true);
                }
                else
                {
                    returnValue.SetFixedFragmentor(0, false);
                }

                // The range is set only when both ends parse. If the first end fails, the second
                // is not parsed and stays 0.
                if (float.TryParse(dataSet.Tables["OptParams"].Rows[0]["FragmentorFrom"].ToString(), out flFragmentFrom) && float.TryParse(dataSet.Tables["OptParams"].Rows[0]["FragmentorTo"].ToString(), out flFragmentTo))
                {
                    returnValue.FragmentorRange = new Range(flFragmentFrom, flFragmentTo);
                }

                // A positive fine step enables fine fragmentor optimization; otherwise the project
                // info keeps its default.
                if (float.TryParse(dataSet.Tables["OptParams"].Rows[0]["FragmentorFineStep"].ToString(), out flFineFragmentStep) && flFineFragmentStep > 0f)
                {
                    returnValue.SetFineFragmentor(flFineFragmentStep, true);
                }

                // The fragmentor is invalid only when no fixed value was given and both range ends
                // are zero or negative; for example a fixed value of 135 is accepted even with no
                // range.
                if (flFixedFragmentor == 0 && flFragmentFrom <= 0 && flFragmentTo <= 0)
                {
                    invalidFields.Add("FragRange");
                }

                float flCEStart = 0f;
                float flCEStop = 0f;
                float flCEFineStep = 0f;
                int maxCESteps = m_optimizer.MaxCESteps;

                // Collision energy has no fixed alternative, so both ends zero or negative is
                // always invalid.
                if (float.TryParse(dataSet.Tables["OptParams"].Rows[0]["CEFrom"].ToString(), out flCEStart) && float.TryParse(dataSet.Tables["OptParams"].Rows[0]["CETo"].ToString(), out flCEStop))
                {
                    returnValue.CERange = new Range(flCEStart, flCEStop);
                }

                // A positive CE fine step enables fine CE optimization.
                if (float.TryParse(dataSet.Tables["OptParams"].Rows[0]["CEFineStep"].ToString(), out flCEFineStep) && flCEFineStep > 0)
                {
                    returnValue.SetFineCE(flCEFineStep, true);
                }

                float flCESlope = 0f;
                float flCEIntercept = 0f;
                // The formula is enabled only when both slope and intercept parse; otherwise both
                // are stored as 0 and disabled.
                if (float.TryParse(dataSet.Tables["OptParams"].Rows[0]["CESlope"].ToString(), out flCESlope)
                    && float.TryParse(dataSet.Tables["OptParams"].Rows[0]["CEIntercept"].ToString(), out flCEIntercept))
                {
                    returnValue.SetCEFormula(flCESlope, flCEIntercept, true);
                }
                else
                {
                    returnValue.SetCEFormula(0f, 0f, false);
                }

                // This also catches the case where CEFrom or CETo failed to parse, since both then
                // stay 0.
                if (flCEStart <= 0 && flCEStop <= 0)
                {
                    invalidFields.Add("CERange");
                }

                float fCAV;
                // A parsable cell accelerator voltage is required; without one, a warning is
                // traced and the field is reported invalid.
                if (float.TryParse(dataSet.Tables["OptParams"].Rows[0]["CellAccelVoltage"].ToString(), out fCAV))
                {
                    returnValue.SetFixedCellAccelVoltage(fCAV, true);
                }
                else
                {
                    returnValue.SetFixedCellAccelVoltage(0f, false);
                    TraceMe.TraceWarning(TR_LEVEL_READ, "OptExecutor.ReadDataFromXml", "Failed to obtain cell accelerator voltage value");
                    invalidFields.Add("CellAcceleratorVoltage");
                }

                // The method must exactly match, case-sensitively, one of the three
                // SampleIntroductionMethod names; FillOptRunData relies on this when it parses the
                // enum.
                returnValue.SampleIntroductionMethod = dataSet.Tables["OptParams"].Rows[0]["SampleIntroductionMethod"].ToString();
                if (string.IsNullOrEmpty(returnValue.SampleIntroductionMethod)
                    || (string.Compare(returnValue.SampleIntroductionMethod, SampleIntroductionMethod.ChromatographicInjection.ToString()) != 0
                        && string.Compare(returnValue.SampleIntroductionMethod, SampleIntroductionMethod.LoopInjection.ToString()) != 0
                        && string.Compare(returnValue.SampleIntroductionMethod, SampleIntroductionMethod.ManualInfusion.ToString()) != 0))
                {
                    invalidFields.Add("SampleIntroductionMethod");
                }

                bool bTemp = false;
                // Missing or unparsable booleans read as false, because each flag is reset before
                // each parse.
                bool.TryParse(dataSet.Tables["OptParams"].Rows[0]["PerformMultiCompoundRun"].ToString(), out bTemp);
                returnValue.PerformMultiCompoundMRMRun = bTemp;
                bTemp = false;
                bool.TryParse(dataSet.Tables["OptParams"].Rows[0]["PerformMultiChargedOptimization"].ToString(), out bTemp);
                returnValue.PerformMultiChargedOptimization = bTemp;
                bTemp = false;
                bool.TryParse(dataSet.Tables["OptParams"].Rows[0]["InstrumentStandByMode"].ToString(), out bTemp);
                returnValue.InstrumentStandByMode = bTemp;
                bTemp = false;
                // ReOptimizeCompounds chooses between reusing stored transitions and re-optimizing
                // by age in StartOptimization.
                bool.TryParse(dataSet.Tables["OptParams"].Rows[0]["ReOptimizeCompounds"].ToString(), out bTemp);
                returnValue.ReOptimizeCompounds = bTemp;

                // The number of transitions stored per key comes from the global default, which
                // the settings file may have changed during Initialize.
                returnValue.TransitionsTobeStored = Globals.TRANS_TOBE_STORED_DEFAULT;

                int altTransitionsForMethodCreation = 0;
                // The transitions used for method creation are capped at the number stored: with 3
                // stored, a request of 5 gives 3 and a request of 2 gives 2. Text that does not
                // parse gives 1.
                if (int.TryParse(dataSet.Tables["OptParams"].Rows[0]["TransitionsForMethodCreation"].ToString(), out altTransitionsForMethodCreation))
                {
                    if (returnValue.TransitionsTobeStored < altTransitionsForMethodCreation)
                    {
                        returnValue.TransitionsForMethodCreation = returnValue.TransitionsTobeStored;
                    }
                    else
                    {
                        returnValue.TransitionsForMethodCreation = altTransitionsForMethodCreation;
                    }
                }
                else
                {
                    // Text that does not parse falls back to one transition per compound for
                    // method creation.
                    returnValue.TransitionsForMethodCreation = 1;
                }

                // Added for incremental optimization
                int.TryParse(dataSet.Tables["OptParams"].Rows[0]["ReOptimizeDays"].ToString(), out m_days);

                // Added dwelltime for optimization
                int altOptimizationDwellTime = 0;
                // The ReOptimizeDays parse just above sets m_days to 0 when its text does not
                // parse, since TryParse writes 0 on failure. The optimization dwell time replaces
                // the default only when positive.
                if (int.TryParse(dataSet.Tables["OptParams"].Rows[0]["OptimizationDwellTime"].ToString(), out altOptimizationDwellTime) && altOptimizationDwellTime > 0)
                {
                    returnValue.OptimizationDwellTime = altOptimizationDwellTime;
                }

                // Added dwelltime for method templates
                m_analyticalDwellTime = -1;
                // Any integer, including 0, becomes the analytical dwell time; a value that does
                // not parse leaves it at -1.
                if (int.TryParse(dataSet.Tables["OptParams"].Rows[0]["AnalyticalMethodsDwellTime"].ToString(), out altOptimizationDwellTime))
                {
                    m_analyticalDwellTime = altOptimizationDwellTime;
                }
                // Methods Section 
                m_mapMethodIdVsMethodRowIndex.Clear();
                // The Method table becomes the project's methods; every row gets a new
                // ProjectMethodID GUID, overwriting any ID in the input.
                returnValue.Methods = dataSet.Tables["Method"];
                if (returnValue.Methods.Rows.Count > 0)
                {
                    string projMethodID = string.Empty;
                    for (int index = returnValue.Methods.Rows.Count - 1; index >= 0; index--)
                    {
                        projMethodID = Guid.NewGuid().ToString();
                        //Insert ProjectMethodID in methods table.
                        returnValue.Methods.Rows[index][DataBaseVariables.PROJECT_METHOD_ID] = projMethodID;
                        // The map records each new GUID's row index for lookups during the run.
                        m_mapMethodIdVsMethodRowIndex.Add(projMethodID, index);
                    }
                }
                else
                {
                    invalidFields.Add(Properties.Resource.METHOD_LIST);
                }

                // Compounds Section
                returnValue.Compounds = dataSet.Tables["Compound"];
                // At least one compound is required; compounds keep their input IDs, and blank IDs
                // get new GUIDs.
                if (returnValue.Compounds.Rows.Count > 0)
                {
                    string compID = string.Empty;
                    for (int index = returnValue.Compounds.Rows.Count - 1; index >= 0; index--)
                    {
                        compID = returnValue.Compounds.Rows[index][DataBaseVariables.COMPOUND_ID].ToString();
                        //Insert compound id in compound table.
                        if (string.IsNullOrEmpty(compID))
                        {
                            returnValue.Compounds.Rows[index][DataBaseVariables.COMPOUND_ID] = Guid.NewGuid().ToString();
                        }
                    }
                }
                else
                {
                    invalidFields.Add(Properties.Resource.COMPOUND_LIST);
                }

                // The result is returned even when fields were reported invalid; the caller checks
                // invalidFields before using it.
                return returnValue;
            }
            catch (Exception excp)
            {
                TraceMe.TraceException(TR_LEVEL_READ, "OptExecutor.ReadDataFromXml", excp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEVEL_READ, "OptExecutor.ReadDataFromXml");
            }
        }

        /// <summary>
        /// For each project name in the map, deletes from the Study project view that project's
        /// first row, its compound row for the same project, and every precursor and product-ion
        /// row under that compound and method. Only the map's keys are used. When a project has no
        /// compound row, the method returns at once and leaves the remaining projects unprocessed.
        /// </summary>
        private void DeleteTransitions(Dictionary<string, DataTable> mapProjectVsTransitions)
        {
            TraceMe.Entry(TraceMe.TR_LEVEL_INFO, "OptExecutor.DeleteTransitions");

            try
            {
                ITallalorDataViewerObject dataViewerObjProjResults = null;
                ITallalorFilterClause clause = new TallalorFilterClause();
                ITallalorDataSourceManager dataSrcMgr = new TallalorDataSourceManager();
                DataView dvProjResults = null;
                DataView dvCompResults = null;
                DataView dvPrecursors = null;
                DataView dvProductIons = null;

                string compID = string.Empty;
                string projMethodID = string.Empty;
                string projName = string.Empty;
                string filterClause = string.Empty;
                // The project names are copied to an array so they can be built into an IN list.
                string[] arrProjNames = new string[mapProjectVsTransitions.Count];
                mapProjectVsTransitions.Keys.CopyTo(arrProjNames, 0);
                StringBuilder sb = new StringBuilder();
                // Each name is escaped and quoted, in reverse order; names A and B give ('B','A')
                // after the trailing comma is trimmed.
                for (int i = arrProjNames.Length - 1; i >= 0; i--)
                {
                    sb.Append(string.Format("'{0}',", EscapeFilterValue(arrProjNames[i])));
                }

                clause.ClearFilter();
                clause.AddFilter(Shared.Variables.COL_PROJECT_TYPE, OperatorType.EQUAL, "'Study'", ClauseCombinationOperator.AND);
                clause.AddFilter(Shared.Variables.COL_PROJECT_NAME, OperatorType.IN, "(" + sb.ToString().TrimEnd(",".ToCharArray()) + ")", ClauseCombinationOperator.AND);
                dataViewerObjProjResults = dataSrcMgr.GetProjectView(clause);
                dataViewerObjProjResults.GetDataView();

                dvProjResults = dataViewerObjProjResults.GetDataView();

                // The views follow the first child relation at each level: project results, then
                // compounds, then precursors, then product ions.
                dvCompResults = dvProjResults.Table.ChildRelations[0].ChildTable.DefaultView;
                dvPrecursors = dvCompResults.Table.ChildRelations[0].ChildTable.DefaultView;
                dvProductIons = dvPrecursors.Table.ChildRelations[0].ChildTable.DefaultView;

                foreach (KeyValuePair<string, DataTable> pair in mapProjectVsTransitions)
                {
                    projName = pair.Key;
                    filterClause = "ProjectName='" + projName + "'";

                    dvProjResults.RowFilter = filterClause;
                    // The compound ID is taken from the first matching project row before that row
                    // is deleted.
                    compID = dvProjResults[0][DataBaseVariables.COMPOUND_ID].ToString();
                    dvProjResults[0].Delete();

                    // The compound row is matched by both compound ID and project name.
                    dvCompResults.RowFilter = "CompoundID = '" + compID + "' AND ProjectName = '" + projName + "'";
                    if (dvCompResults.Count <= 0) { return; }

                    projMethodID = dvCompResults[0][DataBaseVariables.PROJECT_METHOD_ID].ToString();
                    dvCompResults[0].Delete();

                    // Precursors are matched by compound and method; each one's product ions are
                    // removed before the precursor itself.
                    dvPrecursors.RowFilter = "CompoundID = '" + compID + "' AND ProjectMethodID = '" + projMethodID + "'";
                    string dumpPrecurIon = string.Empty;
                    for (int index = dvPrecursors.Count - 1; index >= 0; index--)
                    {
                        dumpPrecurIon = dvPrecursors[index][DataBaseVariables.PRECUR_ION].ToString();

                        // The product-ion filter is the precursor filter extended with this
                        // precursor's ion value.
                        dvProductIons.RowFilter = dvPrecursors.RowFilter + " AND " + DataBaseVariables.PRECUR_ION + " = '" + dumpPrecurIon + "'";
                        for (int prodindex = dvProductIons.Count - 1; prodindex >= 0; prodindex--)
                        {
                            dvProductIons[prodindex].Delete();
                        }
                        dvPrecursors[index].Delete();
                        dvProductIons.RowFilter = string.Empty;
                    }

                    // EndInit is called on both child views after each project is processed.
                    dvPrecursors.EndInit();
                    dvProductIons.EndInit();
                }
            }
            catch (Exception excp)
            {
                TraceMe.TraceException(TraceMe.TR_LEVEL_INFO, "OptExecutor.DeleteTransitions", excp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_INFO, "OptExecutor.DeleteTransitions");
            }
        }

        /// <summary>
        /// Checks the row behind a DataRowView.
        /// </summary>
        private bool IsValidTransition(DataRowView dataRowView)
        {
            return this.IsValidTransition(dataRowView.Row);
        }

        /// <summary>
        /// A transition is valid only when PrecursorIon, Fragmentor, ProductIon, CollisionEnergy
        /// and Abundance all parse as floats. For example an empty Abundance gives false, and a
        /// missing column throws inside the try and also gives false.
        /// </summary>
        private bool IsValidTransition(DataRow drRow)
        {
            string sMethod = "OptExecutor.IsValidTransition";
            TraceMe.Entry(TraceMe.TR_LEVEL_INFO, sMethod);

            try
            {
                float temp = 0f;
                if (float.TryParse(drRow[DataBaseVariables.PRECUR_ION].ToString(), out temp) &&
                    float.TryParse(drRow[DataBaseVariables.FRAGM].ToString(), out temp) &&
                    float.TryParse(drRow[DataBaseVariables.PROD_ION].ToString(), out temp) &&
                    float.TryParse(drRow[DataBaseVariables.COLL_ENERGY].ToString(), out temp) &&
                    float.TryParse(drRow[DataBaseVariables.ABD].ToString(), out temp))
                {
                    return true;
                }
                return false;
            }
            catch (Exception excp)
            {
                TraceMe.TraceException(TraceMe.TR_LEVEL_INFO, sMethod, excp);
                return false;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_INFO, sMethod);
            }
        }

        /// <summary>
        /// Writes the project and its results to the optimizer database: the project row, adducts,
        /// charge states, exclusion links, ranges, methods and the compound, compound-method,
        /// precursor and product-ion hierarchy. Before that it removes stored transitions queued
        /// for deletion that a new valid result replaces. It returns false when the project exists
        /// and updating is not allowed. Database validation runs before the try block, and the
        /// finally block restores the manager's previous database path when one was set.
        /// </summary>
        private bool SaveProject(IOptimizerProjectInfo pProjectInfo, bool bUpdateProjectIfExist)
        {
            string sMethod = "OptExecutor.SaveProject";
            TraceMe.Entry(TraceMe.TR_LEVEL_INFO, sMethod);
            ITallalorFilterClause filter = new TallalorFilterClause();
            ITallalorDataSourceManager db = new TallalorDataSourceManager();
            // The current path is remembered so the finally block can restore it.
            string currDatabase = db.GetDatabasePath();

            //Verify database 
            if (!db.ValidateDatabase(pProjectInfo.DatabaseName))
            {
                // An invalid database fails with OptExecutorException before any reading or
                // writing.
                TraceMe.TraceError(TraceMe.TR_LEVEL_INFO, sMethod, String.Format("Database '{0}' is either correpted or invalid optimizer database", pProjectInfo.DatabaseName));
                throw new OptExecutorException(String.Format("Database '{0}' is either correpted or invalid optimizer database", pProjectInfo.DatabaseName));
            }

            try
            {
                // The data provider is used only to list existing project names of this project's
                // type.
                IDataProvider dp = new DataProvider();
                //Declare the Dataview
                DataView dvProjResults = null;
                DataView dvAdductsResults = null;
                DataView dvCompResults = null;
                DataView dvCompMethods = null;
                DataView dvPrecursors = null;
                DataView dvProductIons = null;
                DataView dvMethodResults = null;
                DataView dvExclResults = null;

                ITallalorDataViewerObject dataViewerObjProjResults = null;
                ITallalorDataViewerObject dataViewerObjMethodResults = null;
                ITallalorDataViewerObject dataViewerObjCompResults = null;
                ITallalorDataViewerObject dataViewerObjAdductsResults = null;
                ITallalorDataViewerObject dataViewerObjExclResults = null;

                string strFilter = string.Empty;
                string projName = string.Empty;
                // Validate the parameters.
                List<string> lstProjNames = dp.GetProjectList(pProjectInfo.ProjectType, pProjectInfo.DatabaseName);
                string sProjType = string.Empty;

                // The enum is mapped to the text stored in the ProjectType column; anything other
                // than STUDY or PEPTIDE is stored as None.
                if (pProjectInfo.ProjectType == Shared.OPTIMIZER_PROJECT_TYPE.STUDY)
                {
                    sProjType = "Study";
                }
                else if (pProjectInfo.ProjectType == Shared.OPTIMIZER_PROJECT_TYPE.PEPTIDE)
                {
                    sProjType = "Peptide";
                }
                else
                {
                    sProjType = "None";
                }

                // The name is looked up with the third argument set to true; a match without
                // permission to update stops the save with false.
                if (SharedGlobals.IsListContainsValue(ref lstProjNames, pProjectInfo.ProjectName, true) && !bUpdateProjectIfExist)
                {
                    return false;
                }

                StringBuilder strListOfProjectsToLookForUpdate = new StringBuilder();

                // The list is then reused to collect the project names whose rows this save reads
                // or changes.
                lstProjNames.Clear();

                // Projects owning transitions queued for deletion are included, so their rows are
                // loaded and can be removed below.
                if (m_dtTransNeetToDelete != null)
                {
                    for (int index = m_dtTransNeetToDelete.Rows.Count - 1; index >= 0; index--)
                    {
                        projName = m_dtTransNeetToDelete.Rows[index]["ProjectName"].ToString();
                        if (!lstProjNames.Contains(projName))
                        {
                            lstProjNames.Add(projName);
                        }
                    }
                }

                // The current project is always part of the set.
                if (!lstProjNames.Contains(pProjectInfo.ProjectName))
                {
                    lstProjNames.Add(pProjectInfo.ProjectName);
                }

                for (int index = lstProjNames.Count - 1; index >= 0; index--)
                {
                    strListOfProjectsToLookForUpdate.AppendFormat("'{0}',", EscapeFilterValue(lstProjNames[index]));
                }

                // The trailing comma is removed so the text can be wrapped in parentheses for the
                // IN filter.
                strListOfProjectsToLookForUpdate = new StringBuilder(strListOfProjectsToLookForUpdate.ToString().TrimEnd(",".ToCharArray()));

                filter.ClearFilter();
                // This one filter loads every listed project, so later views and filters work
                // across all of them.
                filter.AddFilter(Shared.Variables.COL_PROJECT_NAME, OperatorType.IN, "(" + strListOfProjectsToLookForUpdate.ToString() + ")", ClauseCombinationOperator.AND);
                dataViewerObjProjResults = db.GetProjectView(filter);
                dvProjResults = dataViewerObjProjResults.GetDataView();

                DataRowView drProject = null;

                // An existing project row among the listed projects stops the save when updating
                // is not allowed.
                if (dvProjResults.Count > 0 && !bUpdateProjectIfExist)
                {
                    return false;
                }
                else
                    if (dvProjResults.Count > 0 && bUpdateProjectIfExist == true)
                    {
                        // When updating, the row with this name and type is reused; if none
                        // matches, because only other listed projects were found, a new row is
                        // added.
                        dvProjResults.RowFilter = Shared.Variables.COL_PROJECT_NAME + " = '" + pProjectInfo.ProjectName + "' AND "
                            + Shared.Variables.COL_PROJECT_TYPE + " = '" + sProjType + "'";
                        if (dvProjResults.Count <= 0)
                        {
                            drProject = dvProjResults.AddNew();
                        }
                        else
                        {
                            drProject = dvProjResults[0];
                        }
                        // The filter is cleared so the view again shows all listed projects.
                        dvProjResults.RowFilter = string.Empty;
                    }
                    else
                    {
                        // No listed project exists yet, so a new project row is created.
                        drProject = dvProjResults.AddNew();
                    }

                //Set the project level attributes.
                drProject[Shared.Variables.COL_PROJECT_NAME] = pProjectInfo.ProjectName;
                // Project-level attributes are overwritten on every save, whether the row is new
                // or reused.
                drProject[Shared.Variables.COL_PROJECT_TYPE] = sProjType;
                drProject["DatafilePath"] = pProjectInfo.OptimizerDataOutputPath;
                drProject[DataBaseVariables.MULTICOMPOUND_MRM_CHECKED] = pProjectInfo.PerformMultiCompoundMRMRun;
                drProject["DatafilePath"] = pProjectInfo.OptimizerDataOutputPath;
                drProject[DataBaseVariables.SAMPLE_INTRO_METHOD] = pProjectInfo.SampleIntroductionMethod;
                drProject[DataBaseVariables.INSTRUMENT_STANDBY_CHECKED] = pProjectInfo.InstrumentStandByMode;
                drProject[DataBaseVariables.TRANSITIONS_FOR_METHOD_CREATION] = pProjectInfo.TransitionsForMethodCreation;
                // EndEdit commits the project row, and BeginEdit reopens it for the list columns
                // set further down.
                drProject.EndEdit();
                drProject.BeginEdit();

                // Adduct names from both polarities are escaped and quoted into one IN list.
                StringBuilder projAdducts = new StringBuilder();
                for (int index = pProjectInfo.PositiveAdducts.Count - 1; index >= 0; index--)
                {
                    projAdducts.Append(string.Format("'{0}',", EscapeFilterValue(pProjectInfo.PositiveAdducts[index])));
                }

                for (int index = pProjectInfo.NegativeAdducts.Count - 1; index >= 0; index--)
                {
                    projAdducts.Append(string.Format("'{0}',", EscapeFilterValue(pProjectInfo.NegativeAdducts[index])));
                }

                projAdducts = new StringBuilder(projAdducts.ToString().TrimEnd(",".ToCharArray()));

                // Add/Select Adducts
                if (!string.IsNullOrEmpty(projAdducts.ToString().Trim()))
                {
                    //Get only those adducts which match user adducts
                    filter.ClearFilter();
                    // Only stored adducts whose names match the user's adducts are loaded.
                    filter.AddFilter(Shared.Variables.COL_ADDUCTNAME, OperatorType.IN, "(" + projAdducts.ToString() + ")", ClauseCombinationOperator.AND);
                    dataViewerObjAdductsResults = db.GetAdductsView(filter);

                    dvAdductsResults = dataViewerObjAdductsResults.GetDataView();

                    //Filter out adducts which user adducts and don't have adducts
                    List<string> lstInsertPositiveAdducts = new List<string>(pProjectInfo.PositiveAdducts);
                    // These lists start with all user adducts; names already stored are removed,
                    // leaving only the adducts to insert.
                    List<string> lstInsertNegativeAdducts = new List<string>(pProjectInfo.NegativeAdducts);

                    //Placeholders for add idsnew pairs
                    Dictionary<string, string> mapNewPositiveAdductVsID = new Dictionary<string, string>();
                    // The maps hold adduct ID to name for every adduct the project will reference,
                    // stored ones and new ones.
                    Dictionary<string, string> mapNewNegativeAdductVsID = new Dictionary<string, string>();

                    string adductName = string.Empty;
                    for (int index = dvAdductsResults.Count - 1; index >= 0; index--)
                    {
                        // A stored adduct counts as positive only when its polarity equals
                        // POLARITY_POSITIVE; any other polarity is treated as negative.
                        adductName = dvAdductsResults[index][DataBaseVariables.ADDUCT_NAME].ToString();
                        //separate positive and negative adducts
                        if (string.Compare(DataBaseVariables.POLARITY_POSITIVE, dvAdductsResults[index][DataBaseVariables.POLARITY].ToString()) == 0)
                        {
                            mapNewPositiveAdductVsID.Add(dvAdductsResults[index][DataBaseVariables.ADDUCT_ID].ToString(), adductName);
                            if (lstInsertPositiveAdducts.Contains(adductName))
                            {
                                // All occurrences of the name are removed, so a name given twice
                                // is inserted at most once.
                                lstInsertPositiveAdducts.RemoveAll(a => a == adductName);
                            }
                        }
                        else
                        {
                            mapNewNegativeAdductVsID.Add(dvAdductsResults[index][DataBaseVariables.ADDUCT_ID].ToString(), adductName);
                            if (lstInsertNegativeAdducts.Contains(adductName))
                            {
                                lstInsertNegativeAdducts.RemoveAll(a => a == adductName);
                            }
                        }
                    }

                    //positive adducts
                    for (int index = lstInsertPositiveAdducts.Count - 1; index >= 0; index--)
                    {
                        // Each new adduct gets a fresh GUID, its polarity and a mass computed from
                        // its name.
                        DataRowView drAddnewPosAdduct = dvAdductsResults.AddNew();
                        drAddnewPosAdduct[DataBaseVariables.ADDUCT_ID] = Guid.NewGuid().ToString();
                        drAddnewPosAdduct[DataBaseVariables.ADDUCT_NAME] = (string)lstInsertPositiveAdducts[index];
                        drAddnewPosAdduct[DataBaseVariables.POLARITY] = DataBaseVariables.POLARITY_POSITIVE;
                        drAddnewPosAdduct[DataBaseVariables.ADDUCT_MASS] = SharedGlobals.CalculateMass(lstInsertPositiveAdducts[index], Globals.MASS_DECIMALPRECISION);

                        mapNewPositiveAdductVsID.Add(drAddnewPosAdduct[DataBaseVariables.ADDUCT_ID].ToString(), lstInsertPositiveAdducts[index]);
                    }

                    //negative adducts
                    for (int index = lstInsertNegativeAdducts.Count - 1; index >= 0; index--)
                    {
                        // New negative adducts follow the same steps with the negative polarity.
                        DataRowView drAddnewNegAdduct = dvAdductsResults.AddNew();
                        drAddnewNegAdduct[DataBaseVariables.ADDUCT_ID] = Guid.NewGuid().ToString();
                        drAddnewNegAdduct[DataBaseVariables.ADDUCT_NAME] = (string)lstInsertNegativeAdducts[index];
                        drAddnewNegAdduct[DataBaseVariables.POLARITY] = DataBaseVariables.POLARITY_NEGATIVE;
                        drAddnewNegAdduct[DataBaseVariables.ADDUCT_MASS] = SharedGlobals.CalculateMass(lstInsertNegativeAdducts[index], Globals.MASS_DECIMALPRECISION);

                        mapNewNegativeAdductVsID.Add(drAddnewNegAdduct[DataBaseVariables.ADDUCT_ID].ToString(), lstInsertNegativeAdducts[index]);
                    }

                    //Cleaning up
                    DataRowView drTemp = dvAdductsResults.AddNew();
                    drTemp.Delete();

                    // The AdductList column gets the comma-separated IDs of the positive adducts
                    // followed by the negative ones.
                    projAdducts = new StringBuilder();
                    foreach (KeyValuePair<string, string> pair in mapNewPositiveAdductVsID)
                    {
                        projAdducts.Append(string.Format("{0},", pair.Key));
                    }

                    foreach (KeyValuePair<string, string> pair in mapNewNegativeAdductVsID)
                    {
                        projAdducts.Append(string.Format("{0},", pair.Key));
                    }

                    projAdducts = new StringBuilder(projAdducts.ToString().TrimEnd(",".ToCharArray()));

                    // The adduct list is written only when the user gave at least one adduct.
                    drProject[DataBaseVariables.ADDUCT_LIST] = projAdducts.ToString();

                }

                //Add/select charge states
                string strChargeState = string.Empty;
                // All charge states but the last get a trailing comma, then the last is appended;
                // for example 1 and 2 give "1,2". No charge states give an empty string.
                int chargeIndex = 0;
                for (; chargeIndex < pProjectInfo.ChargeStates.Count - 1; chargeIndex++)
                {
                    strChargeState += pProjectInfo.ChargeStates[chargeIndex] + ",";
                }

                for (; chargeIndex < pProjectInfo.ChargeStates.Count; chargeIndex++)
                {
                    strChargeState += pProjectInfo.ChargeStates[chargeIndex];
                }

                // The same text is stored as both the available and the selected charge states.
                drProject[DataBaseVariables.CHARGE_STATE] = strChargeState;

                drProject[DataBaseVariables.SELECTED_CHARGE_STATE] = strChargeState;

                //Add/select exclusions                
                StringBuilder sbExclusions = new StringBuilder("");

                //Clear the filter expression
                filter.ClearFilter();

                // The filter was cleared, so this view holds every exclusion row in the database.
                dataViewerObjExclResults = db.GetExclusionView(filter);
                dvExclResults = dataViewerObjExclResults.GetDataView();

                List<float> lstPrecursorExcludedMasses = new List<float>();
                List<Range> lstPrecursorExcludedRanges = new List<Range>();

                // Precursor exclusions are rebuilt into the stored text form, masses first and
                // then ranges written as "from-to".
                pProjectInfo.GetExcludePrecursorMasses(out lstPrecursorExcludedMasses, out lstPrecursorExcludedRanges);

                string strFilt = string.Empty;
                StringBuilder sbTemp = new StringBuilder();
                // Nothing is written for precursor masses when the input had none.
                if (lstPrecursorExcludedMasses.Count > 0 || lstPrecursorExcludedRanges.Count > 0)
                {
                    StringBuilder sbPrecExclMasses = new StringBuilder();

                    for (int index = 0; index < lstPrecursorExcludedMasses.Count; index++)
                    {
                        sbPrecExclMasses.Append(lstPrecursorExcludedMasses[index].ToString());
                        sbPrecExclMasses.Append(",");
                    }

                    for (int index = 0; index < lstPrecursorExcludedRanges.Count; index++)
                    {
                        sbPrecExclMasses.Append(string.Format("{0}-{1}", lstPrecursorExcludedRanges[index].From, lstPrecursorExcludedRanges[index].To));
                        sbPrecExclMasses.Append(",");
                    }

                    // Only an existing PrecursorIonMz exclusion row is used: its mass text is
                    // overwritten and its ID linked; no new row is created.
                    strFilt = "EType = 'PrecursorIonMz'";
                    dvExclResults.RowFilter = strFilt;
                    if (dvExclResults.Count > 0)
                    {
                        sbExclusions.Append(dvExclResults[0][DataBaseVariables.EXCLUSION_ID].ToString());
                        sbExclusions.Append(",");
                        dvExclResults[0][DataBaseVariables.EXCLUSION_MASS] = sbPrecExclMasses.ToString().TrimEnd(",".ToCharArray());
                    }
                }

                // Precursor Abundance
                if (pProjectInfo.PrecursorMinIonAbundance > 0)
                {
                    // A precursor abundance threshold is linked only when a stored exclusion row
                    // has exactly this threshold and the precursor-abundance type.
                    strFilt = DataBaseVariables.EXCLUSION_THRESHOLD_ABUNDANCE + " = '" + pProjectInfo.PrecursorMinIonAbundance + "'"
                                                + "  AND " + DataBaseVariables.ETYPE + " = '" + DataBaseVariables.ETYPE_PRECURSOR_IONABD + "'";
                    dvExclResults.RowFilter = strFilt;
                    if (dvExclResults.Count > 0)
                    {
                        sbExclusions.Append(dvExclResults[0][DataBaseVariables.EXCLUSION_ID].ToString());
                        sbExclusions.Append(",");
                    }
                }

                // Product ions/Ion range exclusions
                List<float> lstProductIonExcludedMasses = new List<float>();
                List<Range> lstProductIonExcludedRange = new List<Range>();
                // Product-ion exclusions are handled the same way as precursor exclusions, under
                // the ProductIonMz type.
                pProjectInfo.GetExcludeProductMasses(out lstProductIonExcludedMasses, out lstProductIonExcludedRange);

                if (lstProductIonExcludedMasses.Count > 0 || lstProductIonExcludedRange.Count > 0)
                {
                    StringBuilder sbprodExclMasses = new StringBuilder();

                    for (int index = 0; index < lstProductIonExcludedMasses.Count; index++)
                    {
                        sbprodExclMasses.Append(lstProductIonExcludedMasses[index].ToString());
                        sbprodExclMasses.Append(",");
                    }

                    for (int index = 0; index < lstProductIonExcludedRange.Count; index++)
                    {
                        sbprodExclMasses.Append(string.Format("{0}-{1}", lstProductIonExcludedRange[index].From, lstProductIonExcludedRange[index].To));
                        sbprodExclMasses.Append(",");
                    }

                    strFilt = "EType = 'ProductIonMz'";
                    dvExclResults.RowFilter = strFilt;
                    if (dvExclResults.Count > 0)
                    {
                        sbExclusions.Append(dvExclResults[0][DataBaseVariables.EXCLUSION_ID].ToString());
                        sbExclusions.Append(",");
                        // As for precursors, the first ProductIonMz row's mass text is replaced
                        // with this project's masses and ranges.
                        dvExclResults[0][DataBaseVariables.EXCLUSION_MASS] = sbprodExclMasses.ToString().TrimEnd(",".ToCharArray());
                    }
                }

                // Product Abundance
                if (pProjectInfo.ProductMinIonAbundance > 0)
                {
                    // A product threshold is linked only when a stored row matches both the value
                    // and the product-abundance type.
                    strFilt = DataBaseVariables.EXCLUSION_THRESHOLD_ABUNDANCE + " = '" + pProjectInfo.ProductMinIonAbundance + "'"
                                            + "  AND " + DataBaseVariables.ETYPE + " = '" + DataBaseVariables.ETYPE_PRODUCT_IONABD + "'";
                    dvExclResults.RowFilter = strFilt;
                    if (dvExclResults.Count > 0)
                    {
                        sbExclusions.Append(dvExclResults[0][DataBaseVariables.EXCLUSION_ID].ToString());
                        sbExclusions.Append(",");
                    }
                }

                // Neutral Losses                 
                List<string> lstNeutLossMasses = pProjectInfo.NeutralLosses;
                // Neutral losses are linked by name: every stored NeutralLosses row whose name is
                // in the input list is added.
                if (lstNeutLossMasses.Count > 0)
                {
                    StringBuilder sbNeutLossMasses = new StringBuilder();
                    for (int index = 0; index < lstNeutLossMasses.Count; index++)
                    {
                        // Names are quoted but not escaped when building this IN list.
                        sbNeutLossMasses.Append(string.Format("'{0}'", lstNeutLossMasses[index]));
                        sbNeutLossMasses.Append(",");
                    }

                    strFilt = DataBaseVariables.ETYPE + " = 'NeutralLosses'"
                                + " AND " + DataBaseVariables.EXCLUSION_NAME + " in ( " + sbNeutLossMasses.ToString().TrimEnd(",".ToCharArray()) + " ) ";
                    dvExclResults.RowFilter = strFilt;
                    if (dvExclResults.Count > 0)
                    {
                        for (int index = 0; index < dvExclResults.Count; index++)
                        {
                            sbExclusions.Append(dvExclResults[index][DataBaseVariables.EXCLUSION_ID].ToString());
                            sbExclusions.Append(",");
                        }
                    }
                }

                // When the project already lists exclusions, the stored list and the new IDs are
                // combined, re-split by SharedGlobals.SplitString and joined again.
                string projectsExists = drProject["Exclusionlist"].ToString();
                if (!string.IsNullOrEmpty(projectsExists))
                {
                    List<string> projAndExcl = SharedGlobals.SplitString(projectsExists + "," + sbExclusions.ToString(), ',', true);
                    sbExclusions = new StringBuilder();
                    foreach (string excl in projAndExcl)
                    {
                        sbExclusions.Append(string.Format("{0},", excl));
                    }
                }

                // The trailing comma is removed before the list is stored.
                drProject["Exclusionlist"] = sbExclusions.ToString().TrimEnd(",".ToCharArray());

                //Update the Low Mass Cut off.
                if (pProjectInfo.MinimumScanMassAbsolute > 0)
                {
                    // Each cutoff column is written only when its value is positive, so a stored
                    // value remains when the input used the other cutoff.
                    drProject[DataBaseVariables.MIN_LOW_MASS] = pProjectInfo.MinimumScanMassAbsolute;
                }

                if (pProjectInfo.MinimumScanMassPercent > 0)
                {
                    drProject[DataBaseVariables.MIN_LOW_MASS_IN_PERCENTAGE] = pProjectInfo.MinimumScanMassPercent;
                }

                // The flag saying which cutoff is active is always written.
                drProject[DataBaseVariables.MIN_LOW_MASS_CUT_OFF_CHECKED] = pProjectInfo.LowMassCutOffChecked;

                //Update Fragmentor Range.
                drProject[DataBaseVariables.FRAGMENTOR_FROM] = pProjectInfo.FragmentorRange.From;
                // The range ends are stored as held by the project info, zero when none was given.
                drProject[DataBaseVariables.FRAGMENTOR_TO] = pProjectInfo.FragmentorRange.To;

                float flTemp = 0f;
                bool bTemp = false;
                // The fine fragmentor step and flag are stored as a pair.
                pProjectInfo.GetFineFragmentor(out flTemp, out bTemp);
                drProject[DataBaseVariables.FRAGMENTOR_FINE_STEP] = flTemp;
                drProject["FragmentorFineStepChecked"] = bTemp;

                float flCEFixedFragmentor = 0f;
                bool bCEFixedFragmentor = false;
                // The fixed fragmentor value and flag are stored as read from the input.
                pProjectInfo.GetFixedFragmentor(out flCEFixedFragmentor, out bCEFixedFragmentor);
                drProject[DataBaseVariables.FIXED_FRAGMENTOR] = flCEFixedFragmentor;
                drProject[DataBaseVariables.FIXED_FRAGMENTOR_CHECKED] = bCEFixedFragmentor;

                //Update CE Range.
                drProject[DataBaseVariables.CE_FROM] = pProjectInfo.CERange.From;
                drProject[DataBaseVariables.CE_TO] = pProjectInfo.CERange.To;

                int maxCESteps = m_optimizer.MaxCESteps;
                bTemp = false;
                float flCESlope = 0f;
                float flCEIntercept = 0f;
                // The CE formula's slope, intercept and flag are stored even when the formula is
                // disabled, in which case all are zero or false.
                pProjectInfo.GetCEFormula(out flCESlope, out flCEIntercept, out bTemp);
                drProject[DataBaseVariables.CE_SLOPE] = flCESlope;
                drProject[DataBaseVariables.CE_INTERCEPT] = flCEIntercept;
                drProject[DataBaseVariables.CE_FORMULA_CHECKED] = bTemp;


                float cellAcceleratorVoltage;
                bool isUserInputCAV;

                // The fixed voltage column is written only when the input supplied a voltage.
                pProjectInfo.GetFixedCellAccelVoltage(out cellAcceleratorVoltage, out isUserInputCAV);
                if (isUserInputCAV)
                {
                    drProject["FixedCellAcceleratorVoltage"] = cellAcceleratorVoltage;
                }

                //compounds, methods, kvm mapping
                StringBuilder sbMethods = new StringBuilder();

                // Copies are edited below, so rewriting method IDs does not alter the project
                // info's own tables.
                DataTable dtProjectInfoMethods = pProjectInfo.Methods.Copy();
                DataTable dtProjectInfoComps = pProjectInfo.Compounds.Copy();

                List<string> lstMethodCols = new List<string>();
                List<string> lstDBMethodCols = new List<string>();
                // Maps each method name to the method ID used in the database for this project.
                Dictionary<string, string> mapDBMethodIdVsLocalMethodId = new Dictionary<string, string>();
                // Methods are processed only when the project has at least one.
                if (dtProjectInfoMethods.Rows.Count > 0)
                {
                    //Get all the methods columns
                    for (int col = dtProjectInfoMethods.Columns.Count - 1; col >= 0; col--)
                    {
                        lstMethodCols.Add(dtProjectInfoMethods.Columns[col].ColumnName);
                    }

                    // Method names are escaped and quoted into an IN list.
                    for (int row = dtProjectInfoMethods.Rows.Count - 1; row >= 0; row--)
                    {
                        sbMethods.Append(string.Format("'{0}',", EscapeFilterValue(dtProjectInfoMethods.Rows[row][DataBaseVariables.METHOD_NAME].ToString())));
                    }

                    sbMethods = new StringBuilder(sbMethods.ToString().TrimEnd(",".ToCharArray()));
                    filter.ClearFilter();
                    // Loads stored methods with these names across all listed projects.
                    filter.AddFilter(Shared.Variables.COL_PROJECT_NAME, OperatorType.IN, "(" + strListOfProjectsToLookForUpdate.ToString() + ")", ClauseCombinationOperator.AND);
                    filter.AddFilter(DataBaseVariables.METHOD_NAME, OperatorType.IN, "(" + sbMethods.ToString() + ")", ClauseCombinationOperator.AND);
                    dataViewerObjMethodResults = db.GetMethodView(filter);
                    dvMethodResults = dataViewerObjMethodResults.GetDataView();

                    List<string> lstDBMethodColumns = new List<string>();
                    // Get all the method columns of the database
                    for (int col = dvMethodResults.Table.Columns.Count - 1; col >= 0; col--)
                    {
                        lstDBMethodColumns.Add(dvMethodResults.Table.Columns[col].ColumnName);
                    }

                    // Each input method either reuses the stored method of the same name in this
                    // project or is inserted as a new method.
                    for (int index = dtProjectInfoMethods.Rows.Count - 1; index >= 0; index--)
                    {
                        string methodName = dtProjectInfoMethods.Rows[index][DataBaseVariables.METHOD_NAME].ToString();

                        string projMethodId = dtProjectInfoMethods.Rows[index][DataBaseVariables.PROJECT_METHOD_ID].ToString();

                        string dvMethodsFilter = string.Empty;

                        // Methods with an empty name are skipped entirely.
                        if (!string.IsNullOrEmpty(methodName))
                        {
                            // The stored method must belong to this project; a same-named method
                            // in another listed project is not reused.
                            dvMethodsFilter = string.Format("ProjectName ='{0}' and MethodName ='{1}' ", pProjectInfo.ProjectName, methodName);
                            dvMethodResults.RowFilter = dvMethodsFilter;

                            if (dvMethodResults.Count > 0)
                            {
                                // The stored ID replaces this run's GUID in every compound row
                                // carrying that GUID, compared without letter case, so results
                                // attach to the existing method.
                                string strNewMethodID = dvMethodResults[0][Shared.Variables.COL_PROJECT_METHOD_ID].ToString();

                                //store local and database method id pair
                                mapDBMethodIdVsLocalMethodId.Add(methodName, dvMethodResults[0][Shared.Variables.COL_PROJECT_METHOD_ID].ToString());
                                // update the methodid
                                for (int rowIndex = dtProjectInfoComps.Rows.Count - 1; rowIndex >= 0; rowIndex--)
                                {
                                    // Rows whose method ID matches this run's GUID, in any letter
                                    // case, are switched to the stored ID.
                                    if (string.Compare(projMethodId, dtProjectInfoComps.Rows[rowIndex][Shared.Variables.COL_PROJECT_METHOD_ID].ToString(), true) == 0)
                                    {
                                        dtProjectInfoComps.Rows[rowIndex][DataBaseVariables.PROJECT_METHOD_ID] = strNewMethodID;
                                    }
                                }
                                // The local variable takes the stored ID for the rest of this
                                // iteration.
                                projMethodId = strNewMethodID;
                            }
                            else
                            {
                                // The filter is cleared before adding so the new row is not hidden
                                // by it.
                                dvMethodResults.RowFilter = string.Empty;
                                // A new method keeps this run's GUID as its ID, or gets a fresh
                                // GUID when the row has none.
                                DataRowView drMethod = dvMethodResults.AddNew();

                                List<string> newColsMethod = new List<string>(lstMethodCols.ToArray());

                                if (!string.IsNullOrEmpty(projMethodId))
                                {
                                    drMethod[DataBaseVariables.PROJECT_METHOD_ID] = projMethodId;
                                }
                                else
                                {
                                    drMethod[DataBaseVariables.PROJECT_METHOD_ID] = Guid.NewGuid().ToString();
                                }

                                // The method name and, just below, its ID are set explicitly and
                                // so are left out of the generic copy.
                                drMethod[DataBaseVariables.METHOD_NAME] = methodName;

                                //store local and database compid pair
                                mapDBMethodIdVsLocalMethodId.Add(methodName, drMethod[DataBaseVariables.PROJECT_METHOD_ID].ToString());

                                // The ID and name columns are removed from the copy list so the
                                // generic loop cannot overwrite them.
                                newColsMethod.Remove(Shared.Variables.COL_PROJECT_METHOD_ID);
                                newColsMethod.Remove(Shared.Variables.COL_METHOD_NAME);
                                // Other method columns are copied only when the database table
                                // also has them.
                                for (int colIndex = newColsMethod.Count - 1; colIndex >= 0; colIndex--)
                                {
                                    if (lstDBMethodColumns.Contains(newColsMethod[colIndex]))
                                    {
                                        drMethod[newColsMethod[colIndex]] = dtProjectInfoMethods.Rows[index][newColsMethod[colIndex]];
                                    }
                                }

                                // The new method is tied to the current project before it is
                                // committed.
                                drMethod[DataBaseVariables.PROJECT_NAME] = pProjectInfo.ProjectName;
                                drMethod.EndEdit();
                            }
                        }
                    }

                    // Methods List String
                    sbMethods = new StringBuilder();
                    sbTemp = new StringBuilder();
                    // MethodList gets the database method IDs; the key list built alongside it is
                    // not used afterwards.
                    foreach (KeyValuePair<string, string> pair in mapDBMethodIdVsLocalMethodId)
                    {
                        sbMethods.Append(string.Format("{0},", pair.Value));
                        sbTemp.Append(string.Format("'{0}',", pair.Key));
                    }
                    sbTemp = new StringBuilder(sbTemp.ToString().TrimEnd(",".ToCharArray()));

                    // Existing method IDs on the project row are combined with the new ones,
                    // re-split and joined again.
                    string projectsExistsMethod = drProject[DataBaseVariables.METHOD_LIST].ToString();
                    if (!string.IsNullOrEmpty(projectsExistsMethod))
                    {
                        List<string> projAndExclm = SharedGlobals.SplitString(projectsExistsMethod + "," + sbMethods.ToString(), ',', true);
                        sbMethods = new StringBuilder();
                        foreach (string excl in projAndExclm)
                        {
                            sbMethods.Append(string.Format("{0},", excl));
                        }
                    }
                    // The combined list, without its trailing comma, is stored on the project row.
                    drProject[DataBaseVariables.METHOD_LIST] = sbMethods.ToString().TrimEnd(",".ToCharArray()); ;
                }

                // Compounds Details
                filter.ClearFilter();
                // Compounds are loaded for all listed projects, and their child views follow the
                // first child relation at each level: compound-methods, precursors, product ions.
                filter.AddFilter(Shared.Variables.COL_PROJECT_NAME, OperatorType.IN, "(" + strListOfProjectsToLookForUpdate.ToString() + ")", ClauseCombinationOperator.AND);
                dataViewerObjCompResults = db.GetCompoundsView(filter);
                dvCompResults = dataViewerObjCompResults.GetDataView();
                dvCompMethods = dvCompResults.Table.ChildRelations[0].ChildTable.DefaultView;
                dvPrecursors = dvCompMethods.Table.ChildRelations[0].ChildTable.DefaultView;
                dvProductIons = dvPrecursors.Table.ChildRelations[0].ChildTable.DefaultView;

                // Column lists are captured only on the first save by this instance and reused
                // afterwards.
                if (m_inputCompCols == null)
                {
                    m_inputCompCols = new List<string>(dtProjectInfoComps.Columns.Count);
                    for (int compColIndex = 0; compColIndex < dtProjectInfoComps.Columns.Count; compColIndex++)
                    {
                        m_inputCompCols.Add(dtProjectInfoComps.Columns[compColIndex].ColumnName);
                    }
                }

                if (m_dbCompCols == null)
                {
                    m_dbCompCols = new List<string>(dvCompResults.Table.Columns.Count);
                    for (int compColIndex = 0; compColIndex < dvCompResults.Table.Columns.Count; compColIndex++)
                    {
                        m_dbCompCols.Add(dvCompResults.Table.Columns[compColIndex].ColumnName);
                    }
                }

                // CompoundID and ProjectMethodID are removed because they are set explicitly when
                // a compound-method row is created.
                if (m_dbCompMethodCols == null)
                {
                    m_dbCompMethodCols = new List<string>(dvCompMethods.Table.Columns.Count);
                    for (int compColIndex = 0; compColIndex < dvCompMethods.Table.Columns.Count; compColIndex++)
                    {
                        m_dbCompMethodCols.Add(dvCompMethods.Table.Columns[compColIndex].ColumnName);
                    }
                    if (m_dbCompMethodCols.Contains(DataBaseVariables.COMPOUND_ID))
                    {
                        m_dbCompMethodCols.Remove(DataBaseVariables.COMPOUND_ID);
                    }
                    if (m_dbCompMethodCols.Contains(DataBaseVariables.PROJECT_METHOD_ID))
                    {
                        m_dbCompMethodCols.Remove(DataBaseVariables.PROJECT_METHOD_ID);
                    }
                }

                // Precursor key columns and Abundance are removed so the generic copy does not
                // write them.
                if (m_dbPrecursorCols == null)
                {
                    m_dbPrecursorCols = new List<string>();
                    for (int compColIndex = 0; compColIndex < dvPrecursors.Table.Columns.Count; compColIndex++)
                    {
                        m_dbPrecursorCols.Add(dvPrecursors.Table.Columns[compColIndex].ColumnName);
                    }
                    if (m_dbPrecursorCols.Contains(DataBaseVariables.COMPOUND_ID))
                    {
                        m_dbPrecursorCols.Remove(DataBaseVariables.COMPOUND_ID);
                    }
                    if (m_dbPrecursorCols.Contains(DataBaseVariables.PROJECT_METHOD_ID))
                    {
                        m_dbPrecursorCols.Remove(DataBaseVariables.PROJECT_METHOD_ID);
                    }
                    if (m_dbPrecursorCols.Contains(DataBaseVariables.PRECUR_ION))
                    {
                        m_dbPrecursorCols.Remove(DataBaseVariables.PRECUR_ION);
                    }
                    if (m_dbPrecursorCols.Contains(DataBaseVariables.ABD))
                    {
                        m_dbPrecursorCols.Remove(DataBaseVariables.ABD);
                    }
                }

                // Product-ion key columns are removed for the same reason; Abundance stays and is
                // copied.
                if (m_dbProductCols == null)
                {
                    m_dbProductCols = new List<string>();
                    for (int compColIndex = 0; compColIndex < dvProductIons.Table.Columns.Count; compColIndex++)
                    {
                        m_dbProductCols.Add(dvProductIons.Table.Columns[compColIndex].ColumnName);
                    }

                    if (m_dbProductCols.Contains(DataBaseVariables.COMPOUND_ID))
                    {
                        m_dbProductCols.Remove(DataBaseVariables.COMPOUND_ID);
                    }
                    if (m_dbProductCols.Contains(DataBaseVariables.PROJECT_METHOD_ID))
                    {
                        m_dbProductCols.Remove(DataBaseVariables.PROJECT_METHOD_ID);
                    }
                    if (m_dbProductCols.Contains(DataBaseVariables.PRECUR_ION))
                    {
                        m_dbProductCols.Remove(DataBaseVariables.PRECUR_ION);
                    }
                    if (m_dbProductCols.Contains(DataBaseVariables.PROD_ION))
                    {
                        m_dbProductCols.Remove(DataBaseVariables.PROD_ION);
                    }
                }

                // Replaces stored transitions queued for deletion, but only where the current run
                // has a valid new result for the same compound and method.
                StringBuilder sbCompounds = new StringBuilder();
                if (m_dtTransNeetToDelete != null)
                {
                    // As named here, dvMethod views the Compounds table and dvComp views the
                    // Methods table.
                    DataView dvMethod = pProjectInfo.Compounds.DefaultView;
                    DataView dvComp = pProjectInfo.Methods.DefaultView;

                    // Each queued transition is checked against this run's methods and compounds.
                    for (int inValidIndex = m_dtTransNeetToDelete.Rows.Count - 1; inValidIndex >= 0; inValidIndex--)
                    {
                        string invalidCompName = m_dtTransNeetToDelete.Rows[inValidIndex]["CompoundName"].ToString();
                        string invalidCompId = m_dtTransNeetToDelete.Rows[inValidIndex]["CompoundID"].ToString();
                        string invalidProjMethodID = m_dtTransNeetToDelete.Rows[inValidIndex]["ProjectMethodID"].ToString();
                        string invalidMethodName = m_dtTransNeetToDelete.Rows[inValidIndex]["MethodName"].ToString();
                        float fracurIon = 0;
                        // The queued transition's method name must be one of this run's methods.
                        dvComp.RowFilter = "MethodName = '" + invalidMethodName + "'";
                        if (dvComp.Count > 0)
                        {
                            // The compound must have a row for that method in the current
                            // compounds.
                            dvMethod.RowFilter = "CompoundName = '" + EscapeFilterValue(invalidCompName) + "' AND "
                                               + "ProjectMethodID = '" + dvComp[0]["ProjectMethodID"].ToString() + "'";
                            // Only a valid transition in that row allows the stored one to be
                            // removed; otherwise the stored transition stays.
                            if (dvMethod.Count > 0 && IsValidTransition(dvMethod[0]))
                            {
                                // The precursor value from the queued row selects the precursor to
                                // remove; text that does not parse leaves it 0.
                                float.TryParse(m_dtTransNeetToDelete.Rows[inValidIndex]["PrecursorIon"].ToString(), out fracurIon);

                                projName = m_dtTransNeetToDelete.Rows[inValidIndex]["ProjectName"].ToString();
                                strFilter = string.Empty;
                                // The stored compound must belong to the queued transition's
                                // project and match both its name and ID.
                                strFilter = "ProjectName='" + projName + "'"
                                            + " AND CompoundName='" + EscapeFilterValue(invalidCompName) + "'"
                                            + " AND CompoundID='" + invalidCompId + "' ";
                                dvCompResults.RowFilter = strFilter;
                                if (dvCompResults.Count > 0)
                                {
                                    strFilter = "ProjectName='" + projName + "'"
                                               + " AND CompoundID='" + invalidCompId + "'"
                                               + " AND ProjectMethodID='" + invalidProjMethodID + "' ";
                                    // The compound-method row is matched by project, compound ID
                                    // and the stored method ID.
                                    dvCompMethods.RowFilter = strFilter;

                                    if (dvCompMethods.Count > 0)
                                    {
                                        // The precursor value appears as a number in the filter,
                                        // not as a quoted literal.
                                        strFilter = "PrecursorIon= " + fracurIon + ""
                                                   + " AND CompoundID='" + invalidCompId + "'"
                                                   + " AND ProjectMethodID='" + invalidProjMethodID + "' ";
                                        dvPrecursors.RowFilter = strFilter;

                                        if (dvPrecursors.Count > 0)
                                        {
                                            // Product ions use the same filter as their precursor,
                                            // so every product ion under it is deleted.
                                            dvProductIons.RowFilter = strFilter;
                                            if (dvProductIons.Count > 0)
                                            {
                                                for (int prodIndex = dvProductIons.Count - 1; prodIndex >= 0; prodIndex--)
                                                {
                                                    dvProductIons[prodIndex].Delete();
                                                }
                                            }
                                            // The precursor, then the compound-method link and
                                            // then the compound row are deleted, each only after
                                            // the level below it.
                                            dvPrecursors[0].Delete();
                                        }
                                        dvCompMethods[0].Delete();
                                    }
                                    dvCompResults[0].Delete();
                                }

                                //delete the method if it does not have compounds
                                strFilter = "ProjectMethodID='" + invalidProjMethodID + "' ";
                                // A method with no remaining compound-method rows is deleted from
                                // the method view.
                                dvCompMethods.RowFilter = strFilter;
                                if (dvCompMethods.Count <= 0)
                                {
                                    dvMethodResults.RowFilter = strFilter;
                                    if (dvMethodResults.Count > 0)
                                        dvMethodResults[0].Delete();
                                }

                                //delete the project if does not have methods or compounds
                                strFilter = "ProjectName='" + projName + "' ";
                                // A project with no methods and no compounds left is deleted.
                                dvMethodResults.RowFilter = strFilter;
                                dvCompResults.RowFilter = strFilter;

                                if (dvMethodResults.Count <= 0 && dvCompResults.Count <= 0)
                                {
                                    dvProjResults.RowFilter = strFilter;

                                    if (dvProjResults.Count > 0)
                                    {
                                        dvProjResults[0].Delete();
                                    }
                                }
                            }
                        }
                    }
                }

                // Writes every valid transition from the compounds copy into the stored hierarchy,
                // creating the compound, compound-method, precursor and product-ion rows that do
                // not exist yet.
                for (int index = 0; index < dtProjectInfoComps.Rows.Count; index++)
                {
                    string compName = dtProjectInfoComps.Rows[index][DataBaseVariables.COMPOUND_NAME].ToString();
                    string compID = dtProjectInfoComps.Rows[index][DataBaseVariables.COMPOUND_ID].ToString();
                    string projMethodID = string.Empty;
                    string filterComp = string.Empty;
                    float precursorIon = 0f;
                    float productIon = 0f;

                    // Rows without a complete numeric transition, such as input compounds not yet
                    // optimized, are skipped.
                    if (IsValidTransition(dtProjectInfoComps.Rows[index]))
                    {
                        // The compound is matched by name only, across all listed projects, so a
                        // compound stored under any of them is reused instead of duplicated.
                        filterComp = "CompoundName ='" + EscapeFilterValue(compName) + "'";
                        dvCompResults.RowFilter = filterComp;
                        if (dvCompResults.Count <= 0)
                        {
                            // A new compound row gets the current project name and every compound
                            // column that the input also has.
                            DataRowView drComp = dvCompResults.AddNew();
                            drComp[DataBaseVariables.PROJECT_NAME] = pProjectInfo.ProjectName;

                            for (int dbColIndex = m_dbCompCols.Count - 1; dbColIndex >= 0; dbColIndex--)
                            {
                                if (m_inputCompCols.Contains(m_dbCompCols[dbColIndex]))
                                {
                                    drComp[m_dbCompCols[dbColIndex]] = dtProjectInfoComps.Rows[index][m_dbCompCols[dbColIndex]].ToString();
                                }
                            }

                            //Add and select the compound ID from database
                            if (m_mapCompNameVsCompID.ContainsKey(compName))
                            {
                                // The ID comes from the cached name map first, then from the row's
                                // own ID, and otherwise from a new GUID.
                                compID = m_mapCompNameVsCompID[compName];
                            }
                            else if (string.IsNullOrEmpty(compID))
                            {
                                compID = Guid.NewGuid().ToString();
                            }

                            drComp[DataBaseVariables.COMPOUND_ID] = compID;

                            // EndEdit commits the new compound row before its child rows are
                            // added.
                            drComp.EndEdit();
                        }
                        else
                        {
                            // A reused compound keeps its stored ID, which is then used for all
                            // its child rows.
                            compID = dvCompResults[0][DataBaseVariables.COMPOUND_ID].ToString();
                        }

                        // Each written transition appends its compound ID to the project's list,
                        // so one compound can appear more than once before the merge below.
                        sbCompounds.Append(string.Format("{0},", compID));

                        // A compound-method row is created only when the precursor parses and the
                        // row has a method ID.
                        if (float.TryParse(dtProjectInfoComps.Rows[index][DataBaseVariables.PRECUR_ION].ToString(), out precursorIon))
                        {
                            projMethodID = dtProjectInfoComps.Rows[index][DataBaseVariables.PROJECT_METHOD_ID].ToString();
                            if (!string.IsNullOrEmpty(projMethodID))
                            {
                                // The filter is cleared before it is set, so the new filter
                                // replaces rather than combines with the previous one.
                                filterComp = "CompoundID = '" + compID + "' AND ProjectMethodID = '" + projMethodID + "'";
                                dvCompMethods.RowFilter = string.Empty;
                                dvCompMethods.RowFilter = filterComp;
                                if (dvCompMethods.Count <= 0)
                                {
                                    // A new link row gets the compound and method IDs plus every
                                    // remaining column that has a non-empty input value.
                                    DataRowView drMethods = dvCompMethods.AddNew();
                                    //assuming collumns are not case sensitive
                                    drMethods[DataBaseVariables.COMPOUND_ID] = compID;
                                    drMethods[DataBaseVariables.PROJECT_METHOD_ID] = projMethodID;

                                    for (int dbColIndex = m_dbCompMethodCols.Count - 1; dbColIndex >= 0; dbColIndex--)
                                    {
                                        if (m_inputCompCols.Contains(m_dbCompMethodCols[dbColIndex])
                                            && !string.IsNullOrEmpty(dtProjectInfoComps.Rows[index][m_dbCompMethodCols[dbColIndex]].ToString()))
                                        {
                                            drMethods[m_dbCompMethodCols[dbColIndex]] = dtProjectInfoComps.Rows[index][m_dbCompMethodCols[dbColIndex]].ToString();
                                        }
                                    }
                                    drMethods.EndEdit();
                                }
                                else
                                {
                                    // An existing link supplies its method ID for the precursor
                                    // and product rows.
                                    projMethodID = dvCompMethods[0][DataBaseVariables.PROJECT_METHOD_ID].ToString();
                                }

                                if (float.TryParse(dtProjectInfoComps.Rows[index][DataBaseVariables.PRECUR_ION].ToString(), out precursorIon))
                                {
                                    // The precursor value is compared as a quoted literal, written
                                    // with the float's default text form.
                                    filterComp = "CompoundID = '" + compID + "' AND ProjectMethodID = '" + projMethodID + "' AND " + DataBaseVariables.PRECUR_ION + " = '" + precursorIon + "'";
                                    dvPrecursors.RowFilter = string.Empty;
                                    dvPrecursors.RowFilter = filterComp;
                                    // A missing precursor is added with its keys and copied
                                    // columns.
                                    if (dvPrecursors.Count <= 0)
                                    {
                                        DataRowView drPrecursor = dvPrecursors.AddNew();
                                        //assuming collumns are not case sensitive
                                        drPrecursor[DataBaseVariables.COMPOUND_ID] = compID;
                                        drPrecursor[DataBaseVariables.PROJECT_METHOD_ID] = projMethodID;
                                        drPrecursor[DataBaseVariables.PRECUR_ION] = precursorIon;

                                        for (int dbColIndex = m_dbPrecursorCols.Count - 1; dbColIndex >= 0; dbColIndex--)
                                        {
                                            if (m_inputCompCols.Contains(m_dbPrecursorCols[dbColIndex]))
                                            {
                                                drPrecursor[m_dbPrecursorCols[dbColIndex]] = dtProjectInfoComps.Rows[index][m_dbPrecursorCols[dbColIndex]].ToString();
                                            }
                                        }
                                        drPrecursor.EndEdit();
                                    }
                                    else
                                        if (bUpdateProjectIfExist)
                                        {
                                            // An existing precursor is overwritten only when
                                            // updating is allowed; UpdateOptimizerResult always
                                            // allows it.
                                            DataRowView drPrecursor = dvPrecursors[0];
                                            drPrecursor.BeginEdit();
                                            drPrecursor[DataBaseVariables.COMPOUND_ID] = compID;
                                            drPrecursor[DataBaseVariables.PROJECT_METHOD_ID] = projMethodID;
                                            drPrecursor[DataBaseVariables.PRECUR_ION] = precursorIon;

                                            for (int dbColIndex = m_dbPrecursorCols.Count - 1; dbColIndex >= 0; dbColIndex--)
                                            {
                                                if (m_inputCompCols.Contains(m_dbPrecursorCols[dbColIndex]))
                                                {
                                                    drPrecursor[m_dbPrecursorCols[dbColIndex]] = dtProjectInfoComps.Rows[index][m_dbPrecursorCols[dbColIndex]].ToString();
                                                }
                                            }
                                            drPrecursor.EndEdit();
                                        }

                                    // Product ions are handled only when the product value parses,
                                    // matching on compound, method, precursor and product.
                                    if (float.TryParse(dtProjectInfoComps.Rows[index][DataBaseVariables.PROD_ION].ToString(), out productIon))
                                    {
                                        // The product filter adds the product ion, also as a
                                        // quoted literal.
                                        filterComp = "CompoundID = '" + compID
                                                    + "' AND ProjectMethodID = '" + projMethodID + "'"
                                                    + " AND " + DataBaseVariables.PRECUR_ION + " = '" + precursorIon + "'"
                                                    + " AND " + DataBaseVariables.PROD_ION + " = '" + productIon + "'";

                                        dvProductIons.RowFilter = string.Empty;
                                        dvProductIons.RowFilter = filterComp;
                                        // A missing product ion is added with its keys and every
                                        // non-empty matching column.
                                        if (dvProductIons.Count <= 0)
                                        {
                                            DataRowView drProductIon = dvProductIons.AddNew();
                                            //assuming collumns are not case sensitive
                                            drProductIon[DataBaseVariables.COMPOUND_ID] = compID;
                                            drProductIon[DataBaseVariables.PROJECT_METHOD_ID] = projMethodID;
                                            drProductIon[DataBaseVariables.PRECUR_ION] = precursorIon;
                                            drProductIon[DataBaseVariables.PROD_ION] = productIon;

                                            for (int dbColIndex = m_dbProductCols.Count - 1; dbColIndex >= 0; dbColIndex--)
                                            {
                                                if (m_inputCompCols.Contains(m_dbProductCols[dbColIndex]) && !string.IsNullOrEmpty(dtProjectInfoComps.Rows[index][m_dbProductCols[dbColIndex]].ToString()))
                                                {
                                                    drProductIon[m_dbProductCols[dbColIndex]] = dtProjectInfoComps.Rows[index][m_dbProductCols[dbColIndex]].ToString();
                                                }
                                            }
                                            drProductIon.EndEdit();
                                        }
                                        else
                                            if (bUpdateProjectIfExist)
                                            {
                                                // An existing product ion is overwritten with the
                                                // new values only when updating is allowed.
                                                DataRowView drProductIon = dvProductIons[0];
                                                drProductIon.BeginEdit();
                                                drProductIon[DataBaseVariables.COMPOUND_ID] = compID;
                                                drProductIon[DataBaseVariables.PROJECT_METHOD_ID] = projMethodID;
                                                drProductIon[DataBaseVariables.PRECUR_ION] = precursorIon;
                                                drProductIon[DataBaseVariables.PROD_ION] = productIon;

                                                for (int dbColIndex = m_dbProductCols.Count - 1; dbColIndex >= 0; dbColIndex--)
                                                {
                                                    if (m_inputCompCols.Contains(m_dbProductCols[dbColIndex]) && !string.IsNullOrEmpty(dtProjectInfoComps.Rows[index][m_dbProductCols[dbColIndex]].ToString()))
                                                    {
                                                        drProductIon[m_dbProductCols[dbColIndex]] = dtProjectInfoComps.Rows[index][m_dbProductCols[dbColIndex]].ToString();
                                                    }
                                                }
                                                drProductIon.EndEdit();
                                            }
                                    }
                                }
                            }
                        }
                    }
                } //For Loop

                // Existing compound IDs on the project row are combined with this save's IDs,
                // re-split and joined again.
                string projectsExistsComp = drProject[DataBaseVariables.COMPOUND_LIST].ToString();
                if (!string.IsNullOrEmpty(projectsExistsComp))
                {
                    List<string> projAndExclc = SharedGlobals.SplitString(projectsExistsComp + "," + sbCompounds.ToString(), ',', true);
                    sbCompounds = new StringBuilder();
                    for (int index = 0; index < projAndExclc.Count; index++)
                    {
                        sbCompounds.Append(string.Format("{0},", projAndExclc[index]));
                    }
                }

                // The compound list, without its trailing comma, is stored on the project row.
                drProject[DataBaseVariables.COMPOUND_LIST] = sbCompounds.ToString().TrimEnd(",".ToCharArray()); ;

                // The adducts view is saved with its filter cleared so that every row is visible.
                dvAdductsResults.RowFilter = string.Empty;
                if (dataViewerObjAdductsResults != null && dvAdductsResults != null)
                {
                    dataViewerObjAdductsResults.Save();
                }

                dvExclResults.RowFilter = string.Empty;
                if (dataViewerObjExclResults != null && dvExclResults != null)
                {
                    // Each remaining view is saved after an AddNew and Delete pair, which commits
                    // the view's last pending new row before saving.
                    DataRowView drExcl = dvExclResults.AddNew();
                    drExcl.Delete();
                    dataViewerObjExclResults.Save();
                }

                dvMethodResults.RowFilter = string.Empty;
                if (dataViewerObjMethodResults != null && dvMethodResults != null)
                {
                    // Methods are saved before compounds and their children, and the project row
                    // is saved last.
                    DataRowView drMethod = dvMethodResults.AddNew();
                    drMethod.Delete();
                    dataViewerObjMethodResults.Save();
                }

                if (dataViewerObjCompResults != null)
                {
                    DataRowView drTempComp = null;
                    dvCompResults.RowFilter = string.Empty;
                    // The same commit step is repeated on each of the four linked views before the
                    // compound data source is saved.
                    drTempComp = dvCompResults.AddNew();
                    drTempComp.Delete();
                    dvCompMethods.RowFilter = string.Empty;
                    drTempComp = dvCompMethods.AddNew();
                    drTempComp.Delete();
                    dvPrecursors.RowFilter = string.Empty;
                    drTempComp = dvPrecursors.AddNew();
                    drTempComp.Delete();
                    dvProductIons.RowFilter = string.Empty;
                    drTempComp = dvProductIons.AddNew();
                    drTempComp.Delete();
                    dataViewerObjCompResults.Save();
                }

                if (dataViewerObjProjResults != null)
                {
                    // The project row's open edit is ended before the project view is saved.
                    drProject.EndEdit();
                    DataRowView drProj = dvProjResults.AddNew();
                    drProj.Delete();
                    dataViewerObjProjResults.Save();
                }

                return true;
            }
            catch (Exception excp)
            {
                TraceMe.TraceException(TraceMe.TR_LEVEL_INFO, sMethod, excp);
                throw;
            }
            finally
            {
                // Restores the path read at the start when it was not empty; this runs on success
                // and on failure.
                if (!string.IsNullOrEmpty(currDatabase))
                {
                    db.SetDatabasePath(currDatabase);
                }
                TraceMe.Exit(TraceMe.TR_LEVEL_INFO, sMethod);
            }
        }

        /// <summary>
        /// Loads the stored summary rows for one compound name and one method name from the given
        /// database and returns them as an independent table. The first row's compound ID is also
        /// cached by name. The previous database path is restored afterwards when one was set.
        /// </summary>
        private DataTable GetTransitionsFromDatabase(string compoundName, string methodName, string databasePath)
        {
            string sMethodName = "OptExecutor.GetTransitionsFromDatabase";
            TraceMe.Entry(TraceMe.TR_LEVEL_INFO, sMethodName);

            ITallalorFilterClause filter = new TallalorFilterClause();
            ITallalorDataSourceManager db = new TallalorDataSourceManager();
            ITallalorDataViewerObject dataViewerObjCompSummResults = null;

            string currDatabase = db.GetDatabasePath();
            try
            {
                // The path is switched only when it differs, ignoring letter case.
                if (string.Compare(currDatabase, databasePath, true) != 0)
                {
                    db.SetDatabasePath(databasePath);
                }

                // Both names are escaped and matched exactly, combined with AND.
                filter.AddFilter(Shared.DataBaseVariables.COMPOUND_NAME, OperatorType.EQUAL, "'" + EscapeFilterValue(compoundName) + "'", ClauseCombinationOperator.AND);
                filter.AddFilter(Shared.DataBaseVariables.METHOD_NAME, OperatorType.EQUAL, "'" + EscapeFilterValue(methodName) + "'", ClauseCombinationOperator.AND);
                dataViewerObjCompSummResults = db.GetCompoundsSummaryResultsView(filter);

                DataView dvOutput = dataViewerObjCompSummResults.GetDataView();

                // Only a name not cached yet gets an ID, taken from the first returned row.
                if (dvOutput.Count > 0 && !m_mapCompNameVsCompID.ContainsKey(compoundName))
                {
                    m_mapCompNameVsCompID.Add(compoundName, dvOutput[0][DataBaseVariables.COMPOUND_ID].ToString());
                }

                // ToTable gives a separate table, so callers can delete its rows without changing
                // the view.
                return dvOutput.ToTable();
            }
            catch (Exception excp)
            {
                TraceMe.TraceException(TraceMe.TR_LEVEL_INFO, sMethodName, excp);
                throw;
            }
            finally
            {
                if (!string.IsNullOrEmpty(currDatabase))
                {
                    db.SetDatabasePath(currDatabase);
                }
                TraceMe.Exit(TraceMe.TR_LEVEL_INFO, sMethodName);
            }
        }

        /// <summary>
        /// Keeps the best rows of each group, where a group is rows with equal values in the key
        /// columns that exist in the table. Within a group, rows are sorted by Abundance, highest
        /// first, and the first topN are kept; rows whose Abundance does not parse rank as -1. An
        /// empty or null table, no usable key columns or a topN of zero or less returns the input
        /// table itself.
        /// </summary>
        private DataTable SelectBestTransitions(DataTable dtTableIn, List<string> keyColumns, int topN)
        {
            string sMethodName = "OptExecutor.SelectBestTransitions";
            TraceMe.Entry(TraceMe.TR_LEVEL_INFO, sMethodName);
            
            try
            {
                if (dtTableIn == null
                    || dtTableIn.Rows.Count <= 0
                    || keyColumns == null
                    || keyColumns.Count <= 0
                    || topN <= 0)
                {
                    return dtTableIn;
                }

                // Key columns missing from the table are ignored; if none remain, the input is
                // returned unchanged.
                List<string> lstKeyColumns = new List<string>();
                for (int i = 0; i < keyColumns.Count; i++)
                {
                    if (dtTableIn.Columns.Contains(keyColumns[i]))
                    {
                        lstKeyColumns.Add(keyColumns[i]);
                    }
                }

                if (lstKeyColumns.Count <= 0)
                {
                    return dtTableIn;
                }

                // The output table has the input's schema but no rows.
                DataTable dtTableOut = dtTableIn.Clone();

                string strAttributeToBeMaximized = string.Empty;
                strAttributeToBeMaximized = DataBaseVariables.ABD;

                // Each generated key maps to the rows in its group together with each row's
                // abundance.
                Dictionary<string, List<KeyValuePair<DataRow, float>>> mapGeneratedKeyVsRows = new Dictionary<string, List<KeyValuePair<DataRow, float>>>();
                string strGeneratedKey = string.Empty;
                float flAbundance = 0f;
                for (int idx = 0; idx < dtTableIn.Rows.Count; idx++)
                {
                    //Generate the key for better performance.
                    strGeneratedKey = string.Empty;
                    // The key joins the key values with ':' after each, so compound C1, method M1
                    // and precursor 250.1 give "C1:M1:250.1:".
                    for (int j = 0; j < lstKeyColumns.Count; j++)
                    {
                        strGeneratedKey = strGeneratedKey + dtTableIn.Rows[idx][lstKeyColumns[j]].ToString() + ":";
                    }

                    // An Abundance that cannot be parsed ranks as -1, below any parsed
                    // non-negative value.
                    flAbundance = -1;
                    if (!float.TryParse(dtTableIn.Rows[idx][strAttributeToBeMaximized].ToString(), out flAbundance))
                    {
                        flAbundance = -1;
                    }
                    KeyValuePair<DataRow, float> pair = new KeyValuePair<DataRow, float>(dtTableIn.Rows[idx], flAbundance);
                    if (mapGeneratedKeyVsRows.ContainsKey(strGeneratedKey))
                    {
                        mapGeneratedKeyVsRows[strGeneratedKey].Add(pair);
                    }
                    else
                    {
                        List<KeyValuePair<DataRow, float>> lstLikeRows = new List<KeyValuePair<DataRow, float>>();
                        lstLikeRows.Add(pair);
                        mapGeneratedKeyVsRows.Add(strGeneratedKey, lstLikeRows);
                    }
                }

                List<DataRow> lstOutput = new List<DataRow>();
                foreach (KeyValuePair<string, List<KeyValuePair<DataRow, float>>> pair in mapGeneratedKeyVsRows)
                {
                    // Sorting puts the highest abundance first; for equal values the order is not
                    // fixed.
                    pair.Value.Sort(delegate(KeyValuePair<DataRow, float> first, KeyValuePair<DataRow, float> second) { return second.Value.CompareTo(first.Value); });
                    if (pair.Value.Count > 0)
                    {
                        int indx = 0;
                        int count = 0;
                        // Values are non-increasing after the sort, so the comparison below holds
                        // on every pass and each kept row counts toward topN.
                        float prevItemValue = pair.Value[0].Value;
                        // Rows are taken until topN are kept, and after that only while the next
                        // row's value is -1. For example, abundances 900, 700 and 400 with topN 2
                        // keep 900 and 700; 500 followed by an unparsable row with topN 1 keeps
                        // both.
                        while (indx < pair.Value.Count && (count < topN || pair.Value[indx].Value == -1))
                        {
                            // A row is added only once, even if it could be reached again.
                            if (!lstOutput.Contains(pair.Value[indx].Key))
                            {
                                lstOutput.Add(pair.Value[indx].Key);
                            }
                            if (prevItemValue >= pair.Value[indx].Value)
                            {
                                prevItemValue = pair.Value[indx].Value;
                                count++;
                            }
                            indx++;
                        }
                    }

                }

                // Rows are imported from the end of the list, so the output holds them in reverse
                // of the order collected.
                for (int idx = lstOutput.Count - 1; idx >= 0; idx--)
                {
                    dtTableOut.ImportRow(lstOutput[idx]);
                }
                return dtTableOut;
            }
            catch (OptExecutorException excp)
            {
                TraceMe.TraceException(TraceMe.TR_LEVEL_INFO, sMethodName, excp);
                throw;
            }
            catch (Exception excp)
            {
                TraceMe.TraceException(TraceMe.TR_LEVEL_INFO, sMethodName, excp);
                throw;

            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_INFO, sMethodName);
            }
        }

        /// <summary>
        /// Handles one RESULTS_READY status: fetches the optimizer's result XML for a compound and
        /// method, keeps the best transitions per compound, method and precursor, replaces the
        /// compound's input row with them and saves the project. Empty results, results for a
        /// compound not in the current work list, or results that are all flagged with non-positive
        /// ions return without saving.
        /// </summary>
        private void UpdateOptimizerResult(string methodID, string compID, float precursorIon)
        {
            string sMethodName = "OptExecutor.UpdateOptimizerResult";
            TraceMe.Entry(TraceMe.TR_LEVEL_INFO, sMethodName);
            try
            {
                string xmlResultsString = string.Empty;
                float[,] flPrecursorIonInfo = null;
                float[,] flProductIonInfo = null;
                // Results are read from the run data object, which holds the results of the
                // current run.
                IOptRunData opt = this.m_optimizer.GetOptimatorRunDataObject();
                string passcompid;
                // A precursor of -1 asks for the compound's results without a precursor; otherwise
                // the compound ID is joined to the precursor value with DataBaseVariables.PIPE.
                if (precursorIon != (-1))
                {
                    passcompid = compID + DataBaseVariables.PIPE + precursorIon;
                    opt.GetResults(methodID, passcompid, out xmlResultsString, out flPrecursorIonInfo, out flProductIonInfo);
                }
                else
                {
                    opt.GetResults(methodID, compID, out xmlResultsString, out flPrecursorIonInfo, out flProductIonInfo);
                }

                // Verify if the results are empty implies optimization failed.
                if (xmlResultsString == null || string.IsNullOrEmpty(xmlResultsString.Trim()))
                {
                    // Empty result text means the optimization gave nothing for this compound, and
                    // the call returns quietly.
                    return;
                }

                // The CompoundList schema defines the known columns, and InferSchema adds any
                // other columns found in the result XML.
                DataSet dsRes = new DataSet();
                dsRes.ReadXmlSchema(Path.Combine(m_voyagerAdaptor.GetMHInstallHome(), @"Schemas\QQQ\Optimizer\CompoundList.xsd"));
                // Only the first table of the result is used.
                dsRes.ReadXml(new MemoryStream(UTF8Encoding.UTF8.GetBytes(xmlResultsString)), XmlReadMode.InferSchema);
                DataTable dtRes = dsRes.Tables[0];

                // Verify if the results are empty implies optimization failed.
                if (dtRes.Rows.Count <= 0)
                {
                    return;
                }

                // The current compounds are filtered to this compound and method; if none match,
                // the result is ignored.
                DataView dvComps = m_currentProjectInfo.Compounds.DefaultView;

                // The filter compares the raw compound and method IDs as single-quoted literals.
                string filter = "CompoundID ='" + compID + "' AND "
                                + "ProjectMethodID ='" + methodID + "' ";
                dvComps.RowFilter = filter;

                dvComps.RowFilter = filter;
                if (dvComps.Count <= 0)
                    return;

                // Results are trimmed to TransitionsTobeStored per compound, method and precursor
                // before being stored.
                List<string> keyCols = new List<string>();
                keyCols.Add(DataBaseVariables.COMPOUND_ID);
                keyCols.Add(DataBaseVariables.PROJECT_METHOD_ID);
                keyCols.Add(DataBaseVariables.PRECUR_ION);

                dtRes = this.SelectBestTransitions(dtRes, keyCols, m_currentProjectInfo.TransitionsTobeStored);

                // The compounds table's columns define what is copied from the results into new
                // compound rows.
                DataColumnCollection dbCols = dvComps.Table.Columns;
                // All matching rows except the last one in view order are deleted, leaving one row
                // as the source of input attributes.
                for (int index = dvComps.Count - 2; index >= 0; index--)
                {
                    dvComps[index].Delete();
                }

                // Exactly one input row remains: its values fill any result column that is empty,
                // adding columns missing from the result, and then the input row is deleted so the
                // result rows replace it.
                if (dvComps.Count == 1)
                {
                    string colName = string.Empty;
                    for (int index = dtRes.Rows.Count - 1; index >= 0; index--)
                    {
                        for (int dbColIndex = dbCols.Count - 1; dbColIndex >= 0; dbColIndex--)
                        {
                            colName = dbCols[dbColIndex].ColumnName;
                            // Columns absent from the result are added untyped, so every compound
                            // column can be copied below.
                            if (!dtRes.Columns.Contains(colName))
                            {
                                dtRes.Columns.Add(colName);
                            }

                            // Only empty result values are filled; values from the optimizer are
                            // never overwritten.
                            if (string.IsNullOrEmpty(dtRes.Rows[index][colName].ToString()) && !string.IsNullOrEmpty(dvComps[0][colName].ToString()))
                            {
                                dtRes.Rows[index][colName] = dvComps[0][colName];
                            }
                        }
                    }
                    // AcceptChanges marks the filled result rows unchanged.
                    dtRes.AcceptChanges();
                    dvComps[0].Delete();
                }

                // Counts flagged results; if every result row is flagged, the compound is reported
                // as having no result.
                int invalidRowsCount = 0;
                for (int rowIndex = dtRes.Rows.Count - 1; rowIndex >= 0; rowIndex--)
                {
                    if (string.Compare(bool.TrueString, dtRes.Rows[rowIndex][Shared.Variables.COL_FLAGGED].ToString(), true) == 0)
                    {
                        invalidRowsCount++;
                    }
                }
                //Report when no valid result was found.
                if (invalidRowsCount > 0 && invalidRowsCount == dtRes.Rows.Count)
                {
                    string strMethod = string.Empty;
                    // The method name is added to the log message only when the method ID belongs
                    // to this run.
                    if (m_mapMethodIdVsMethodRowIndex.ContainsKey(methodID))
                    {
                        strMethod = m_currentProjectInfo.Methods.Rows[m_mapMethodIdVsMethodRowIndex[methodID]][Shared.Variables.COL_METHOD_NAME].ToString();
                    }

                    // The message uses the first result row's compound name and the current
                    // project name.
                    string log = string.Format(Properties.Resource.LOG_NO_RESULT_FOUND, dtRes.Rows[0]["CompoundName"].ToString(), m_currentProjectInfo.ProjectName, strMethod);
                    RaiseEvent("StatusChanged", log, null);

                    // A row is also added to the found transitions, with the compound's attributes
                    // from the first result and the fixed values 999, 0, 998, 0, 0 and 0 in the
                    // six numeric columns.
                    if (m_dtTransitionsFound != null)
                    {
                        DataRow drNoResultFound = m_dtTransitionsFound.NewRow();
                        string colName = string.Empty;
                        for (int dbColIndex = dbCols.Count - 1; dbColIndex >= 0; dbColIndex--)
                        {
                            colName = dbCols[dbColIndex].ColumnName;
                            if (m_dtTransitionsFound.Columns.Contains(colName))
                            {
                                drNoResultFound[colName] = dtRes.Rows[0][colName];
                            }
                        }

                        // These values all parse as numbers, so the row passes IsValidTransition
                        // and is kept by later selection and method creation.
                        drNoResultFound["PrecursorIon"] = 999;
                        drNoResultFound["Fragmentor"] = 0;
                        drNoResultFound["ProductIon"] = 998;
                        drNoResultFound["CollisionEnergy"] = 0;
                        drNoResultFound["Abundance"] = 0;
                        drNoResultFound["CellAcceleratorVoltage"] = 0;
                        m_dtTransitionsFound.Rows.Add(drNoResultFound);
                    }
                }

                // Adds each result row to the current compounds, except flagged rows whose
                // precursor or product ion is zero or negative.
                bool flagged = false;
                int invalidRowsCount1 = 0;
                float flTemp = 0;
                // Rows are added from the last result to the first.
                for (int rowIndex = dtRes.Rows.Count - 1; rowIndex >= 0; rowIndex--)
                {
                    //Check if the results are valid.
                    if (bool.TryParse(dtRes.Rows[rowIndex][Shared.Variables.COL_FLAGGED].ToString(), out flagged))
                    {
                        if (flagged)
                        {
                            // Such rows are only counted and are not added to the compounds.
                            if ((float.TryParse(dtRes.Rows[rowIndex][DataBaseVariables.PRECUR_ION].ToString(), out flTemp) && flTemp <= 0)
                                || (float.TryParse(dtRes.Rows[rowIndex][DataBaseVariables.PROD_ION].ToString(), out flTemp) && flTemp <= 0))
                            {
                                invalidRowsCount1++;
                                continue;
                            }
                        }
                    }


                    //Add transitions to compounds.
                    DataRowView drNew = dvComps.AddNew();
                    // Only non-empty result values for known compound columns are copied into the
                    // new row.
                    for (int dbColIndex = dbCols.Count - 1; dbColIndex >= 0; dbColIndex--)
                    {
                        if (dtRes.Columns.Contains(dbCols[dbColIndex].ColumnName)
                            && !string.IsNullOrEmpty(dtRes.Rows[rowIndex][dbCols[dbColIndex].ColumnName].ToString()))
                        {
                            drNew[dbCols[dbColIndex].ColumnName] = dtRes.Rows[rowIndex][dbCols[dbColIndex].ColumnName];
                        }
                    }

                }

                // When every result row was skipped, nothing is saved.
                if (dtRes.Rows.Count <= invalidRowsCount1)
                {
                    return;
                }

                // Adding and deleting a blank row commits the last added result row.
                DataRowView dr = dvComps.AddNew();
                dr.Delete();
                // The project is saved with updating allowed, so existing precursors and product
                // ions are overwritten by the new values.
                if (m_currentProjectInfo.Compounds.Rows.Count > 0)
                {
                    this.SaveProject(m_currentProjectInfo, true);
                }
            }
            catch (Exception excp)
            {
                TraceMe.TraceException(TraceMe.TR_LEVEL_INFO, sMethodName, excp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_INFO, sMethodName);
            }
        }

        /// <summary>
        /// Returns an empty string for every status.
        /// </summary>
        private string GetEventString(Optimizer.OPTIMATOR_STATUS_TYPE optStatus)
        {
            return string.Empty;
        }

        /// <summary>
        /// Builds acquisition methods from the found transitions into an OptMethods folder under
        /// the project's output path and updates the worklist with the method paths. When the
        /// template folder does not exist, only an error is traced and no exception is thrown, so
        /// callers still report completion.
        /// </summary>
        private void StartMethodCreation()
        {
            string sCurrentMethod = "OptExecutor.StartMethodCreation";
            TraceMe.Entry(TraceMe.TR_LEVEL_FUNCTION, sCurrentMethod);

            try
            {
                if (Directory.Exists(m_templateAcqMethod))
                {
                    // The OptMethods folder is created when missing.
                    string methodsOutputLocation = Path.Combine(this.m_currentProjectInfo.OptimizerDataOutputPath, "OptMethods");
                    if (!Directory.Exists(methodsOutputLocation))
                    {
                        Directory.CreateDirectory(methodsOutputLocation);
                    }

                    // Creates one method per study group and returns a map from group name to
                    // method path.
                    Dictionary<string, string> mapGroupVsMethodPath = this.CreateMethods(m_dtTransitionsFound, m_templateAcqMethod, methodsOutputLocation);
                    // The worklist at the input's path is updated with the group-to-method map.
                    m_voyagerAdaptor.UpdateWorklist(this.m_workListPath, mapGroupVsMethodPath);
                }
                else
                {
                    // Only traced; callers raise their Completed event regardless.
                    TraceMe.TraceError(TraceMe.TR_LEVEL_FUNCTION, sCurrentMethod, "Template acquisition method directory does not exist.");
                }

            }
            catch (Exception excp)
            {
                TraceMe.TraceException(TraceMe.TR_LEVEL_FUNCTION, sCurrentMethod, excp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_FUNCTION, sCurrentMethod);
            }
        }

        /// <summary>
        /// Prepares the transitions table, selects the best transitions per compound and writes one
        /// MRM method per study group from the template. It adds Polarity and, when a dwell time
        /// was given, DwellTime columns to the passed table itself. It returns a map from each
        /// group name to its created method path.
        /// </summary>
        private Dictionary<string, string> CreateMethods(DataTable dtTrasitions, string tempAcqMethod, string methodsOutputLocation)
        {
            string sCurrentMethod = "OptExecutor.CreateMethods";
            TraceMe.Entry(TraceMe.TR_LEVEL_FUNCTION, sCurrentMethod);

            try
            {
                string strMethod = string.Empty;
                string projMId = string.Empty;

                // Polarity is added and filled for every row so each method knows its ion
                // polarity.
                if (!dtTrasitions.Columns.Contains(DataBaseVariables.POLARITY))
                {
                    dtTrasitions.Columns.Add(DataBaseVariables.POLARITY);
                }

                // The dwell-time column is added only when a non-negative dwell time was read.
                if (m_analyticalDwellTime >= 0 && !dtTrasitions.Columns.Contains(DataBaseVariables.DWELL_TIME))
                {
                    dtTrasitions.Columns.Add(DataBaseVariables.DWELL_TIME);
                }

                // Polarity comes from the row's method in this run; a method ID not in the map
                // leaves the default "Positive".
                for (int idx = dtTrasitions.Rows.Count - 1; idx >= 0; idx--)
                {
                    strMethod = "Positive";
                    projMId = dtTrasitions.Rows[idx][DataBaseVariables.PROJECT_METHOD_ID].ToString();

                    if (m_mapMethodIdVsMethodRowIndex.ContainsKey(projMId))
                    {
                        strMethod = m_currentProjectInfo.Methods.Rows[m_mapMethodIdVsMethodRowIndex[projMId]][DataBaseVariables.POLARITY].ToString();
                    }

                    dtTrasitions.Rows[idx][DataBaseVariables.POLARITY] = strMethod;

                    if (m_analyticalDwellTime >= 0)
                    {
                        // Every row gets the same analytical dwell time.
                        dtTrasitions.Rows[idx][DataBaseVariables.DWELL_TIME] = m_analyticalDwellTime;
                    }
                }

                // Selection here is per compound only, keeping TransitionsForMethodCreation
                // transitions across all its methods and precursors.
                List<string> keyCols = new List<string>();
                keyCols.Add(DataBaseVariables.COMPOUND_ID);
                dtTrasitions = this.SelectBestTransitions(dtTrasitions, keyCols, m_currentProjectInfo.TransitionsForMethodCreation);

                Dictionary<string, string> mapGroupVsMethodPath = new Dictionary<string, string>();

                // Row indexes refer to the selected table, which is the table the rows are
                // imported from below.
                Dictionary<string, List<int>> groupAndMethods = GroupingCompoundsOnSampleGroup(ref dtTrasitions);
                string outputPath = string.Empty;
                DataTable dtTemp = null;
                // Each group gets its own copy of the selected schema, holding only that group's
                // rows.
                foreach (KeyValuePair<string, List<int>> tranPair in groupAndMethods)
                {
                    dtTemp = dtTrasitions.Clone();
                    //insert records in table
                    for (int idx = 0; idx < tranPair.Value.Count; idx++)
                    {
                        dtTemp.ImportRow(dtTrasitions.Rows[tranPair.Value[idx]]);
                    }

                    // A compound listed under more than one group gets " - <group>" appended to
                    // its name in this group's method.
                    for (int idx = dtTemp.Rows.Count - 1; idx >= 0; idx--)
                    {
                        // The groups are split here with SharedGlobals.SplitString, so the count
                        // may differ from the split used for grouping.
                        List<string> sampleGroups = SharedGlobals.SplitString(dtTemp.Rows[idx][Shared.Variables.COL_STUDY_GROUPS].ToString(), ',');
                        if (sampleGroups.Count > 1)
                        {
                            dtTemp.Rows[idx][DataBaseVariables.COMPOUND_NAME] = dtTemp.Rows[idx][DataBaseVariables.COMPOUND_NAME].ToString() + " - " + tranPair.Key;
                        }
                    }

                    string strActualProjectName = string.Empty;
                    // A project name ending in ".s", in any letter case, loses its trailing "s"
                    // characters and then its trailing dots; for example "Panel.s" becomes
                    // "Panel".
                    if (m_currentProjectInfo.ProjectName.EndsWith(".s", true, System.Globalization.CultureInfo.CurrentCulture))
                    {
                        strActualProjectName = m_currentProjectInfo.ProjectName.TrimEnd("s".ToCharArray());
                        strActualProjectName = strActualProjectName.TrimEnd(".".ToCharArray());
                    }
                    else
                    {
                        strActualProjectName = m_currentProjectInfo.ProjectName;
                    }

                    // The method file is named "<project> - <group>.m" inside the output folder.
                    outputPath = Path.Combine(methodsOutputLocation, strActualProjectName + " - " + tranPair.Key + ".m");
                    // The method is created from the template folder with this group's transitions
                    // as MRM rows.
                    QQQMethod method = QQQMethodFactory.CreateQQQMethod(QQQMethodType.MRM, tempAcqMethod, outputPath, dtTemp);
                    // Each group appears once in the grouping map, so each key is added once.
                    mapGroupVsMethodPath.Add(tranPair.Key, method.QQQMethodPath);
                }
                return mapGroupVsMethodPath;

            }
            catch (Exception excp)
            {
                TraceMe.TraceException(TraceMe.TR_LEVEL_FUNCTION, sCurrentMethod, excp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_FUNCTION, sCurrentMethod);
            }
        }

        /// <summary>
        /// Maps each trimmed study group name to the indexes of the rows that list it in their
        /// comma-separated study groups. For example rows "A, B" and "B" give A: [0] and B: [0, 1].
        /// A null or empty table, or one without the study groups column, gives an empty map, so no
        /// methods are created.
        /// </summary>
        private Dictionary<string, List<int>> GroupingCompoundsOnSampleGroup(ref DataTable dtTransitions)
        {
            string sCurrentMethod = "OptExecutor.GroupingCompoundsOnSampleGroup";
            TraceMe.Entry(TraceMe.TR_LEVEL_FUNCTION, sCurrentMethod);

            try
            {
                Dictionary<string, List<int>> returnValue = new Dictionary<string, List<int>>();

                // An empty map makes CreateMethods return an empty map and create no files.
                if (dtTransitions == null
                    || dtTransitions.Rows.Count <= 0
                    || !dtTransitions.Columns.Contains(Shared.Variables.COL_STUDY_GROUPS))
                {
                    return returnValue;
                }

                int iSize = dtTransitions.Rows.Count;
                string sStudyGroups = string.Empty;
                string sStudyGroup = string.Empty;
                for (int row = 0; row < iSize; row++)
                {
                    sStudyGroups = dtTransitions.Rows[row][Shared.Variables.COL_STUDY_GROUPS].ToString();
                    // Empty entries are dropped, so a row with blank study groups appears in no
                    // group and gets no method.
                    string[] StudyGroupList = sStudyGroups.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    foreach (string m in StudyGroupList)
                    {
                        // Group names are trimmed, so "A" and " A" fall into the same group.
                        sStudyGroup = m.Trim();
                        // A row is listed once per group even if its text names the group twice.
                        if (returnValue.ContainsKey(sStudyGroup))
                        {
                            if (!returnValue[sStudyGroup].Contains(row))
                            {
                                returnValue[sStudyGroup].Add(row);
                            }
                        }
                        else
                        {
                            List<int> rowIndexes = new List<int>();
                            rowIndexes.Add(row);
                            returnValue.Add(sStudyGroup, rowIndexes);
                        }
                    }
                }
                return returnValue;
            }
            catch (Exception excp)
            {
                TraceMe.TraceException(TraceMe.TR_LEVEL_FUNCTION, sCurrentMethod, excp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_FUNCTION, sCurrentMethod);
            }
        }

        /// <summary>
        /// Turns optimizer status events into result saving, method creation and client events.
        /// Events are ignored after Shutdown or before Initialize completes. Exceptions are traced
        /// and rethrown to the optimizer that raised the event.
        /// </summary>
        private void Optimizer_OptimatorStatusEvent(object sender, Optimizer.Optimizer.OptimatorStatusEventArgs args)
        {
            string sCurrentMethod = "OptExecutor.Optimizer_OptimatorStatusEvent";
            TraceMe.Entry(TraceMe.TR_LEVEL_FUNCTION, sCurrentMethod);

            try
            {
                // After Shutdown clears the flag, events that still arrive are ignored.
                if (!m_bInitialized)
                {
                    return;
                }

                // Status types not listed below are ignored.
                switch (args.pStatus.StatusType)
                {
                    // Each finished compound's results are saved as soon as they are ready.
                    case Optimizer.OPTIMATOR_STATUS_TYPE.RESULTS_READY:
                        string methodID = args.pStatus.ActiveMethodID;
                        string compID = args.pStatus.ActiveCompoundID;
                        UpdateOptimizerResult(methodID, compID, args.pStatus.PrecursorIon);
                        break;

                    case Optimizer.OPTIMATOR_STATUS_TYPE.DONE:
                        //Delete invalid compound transitions
                        for (int i = m_currentProjectInfo.Compounds.Rows.Count - 1; i >= 0; i--)
                        {
                            // When the run is done, compound rows flagged "True", in any letter
                            // case, are deleted from the current compounds.
                            if (string.Compare(bool.TrueString, m_currentProjectInfo.Compounds.Rows[i][Shared.Variables.COL_FLAGGED].ToString(), true) == 0)
                            {
                                m_currentProjectInfo.Compounds.Rows[i].Delete();
                            }
                        }

                        // The remaining results are merged into the found transitions, which
                        // already hold the reused transitions and any rows added for compounds
                        // without results.
                        if (m_dtTransitionsFound != null)
                        {
                            m_dtTransitionsFound.Merge(m_currentProjectInfo.Compounds);
                        }

                        // The merged transitions are trimmed again to TransitionsTobeStored per
                        // compound, method and precursor.
                        List<string> keyCols = new List<string>();
                        keyCols.Add(DataBaseVariables.COMPOUND_ID);
                        keyCols.Add(DataBaseVariables.PROJECT_METHOD_ID);
                        keyCols.Add(DataBaseVariables.PRECUR_ION);
                        m_dtTransitionsFound = this.SelectBestTransitions(m_dtTransitionsFound, keyCols, m_currentProjectInfo.TransitionsTobeStored);

                        // Methods are built and Completed is raised from within the status event.
                        this.StartMethodCreation();
                        RaiseEvent("StudyOperationEnded", "Completed", null);
                        break;

                    // Optimizer errors and stops become end events carrying the optimizer's error
                    // text.
                    case Optimizer.OPTIMATOR_STATUS_TYPE.ERROR:
                        RaiseEvent("StudyOperationEnded", "Error", args.pStatus.ErrorText);
                        break;

                    case Optimizer.OPTIMATOR_STATUS_TYPE.STOPPED:
                        RaiseEvent("StudyOperationEnded", "Stopped", args.pStatus.ErrorText);
                        break;

                    // The start message names the method only when its ID belongs to this run.
                    case Optimizer.OPTIMATOR_STATUS_TYPE.NEW_COMPOUND_BEGIN:
                        {
                            string strMessage = string.Empty;
                            // The method name is read through the stored row index of the Methods
                            // table.
                            if (this.m_mapMethodIdVsMethodRowIndex.ContainsKey(args.pStatus.ActiveMethodID))
                            {
                                strMessage = string.Format(Properties.Resource.MSG_COMP_OPTZN_STARTED_USING_METHOD,
                                                        args.pStatus.ActiveCompoundName.Trim(),
                                                        m_currentProjectInfo.ProjectName,
                                                        m_currentProjectInfo.Methods.Rows[m_mapMethodIdVsMethodRowIndex[args.pStatus.ActiveMethodID]][Shared.Variables.COL_METHOD_NAME].ToString());
                            }
                            else
                            {
                                strMessage = string.Format(Properties.Resource.MSG_COMP_OPTZN_STARTED,
                                                        args.pStatus.ActiveCompoundName.Trim(),
                                                        m_currentProjectInfo.ProjectName);
                            }
                            RaiseEvent("StatusChanged", strMessage, null);
                            break;
                        }
                    // Progress messages give the compound's completion percent and, when known,
                    // the method name.
                    case Optimizer.OPTIMATOR_STATUS_TYPE.PROGRESS_UPDATE:
                        {
                            string strMessage = string.Empty;

                            if (this.m_mapMethodIdVsMethodRowIndex.ContainsKey(args.pStatus.ActiveMethodID))
                            {
                                strMessage = string.Format(Properties.Resource.MSG_COMP_OPTZN_COMPLETED_PERCENT_USING_METHOD,
                                                        args.pStatus.CompoundProgressPercent,
                                                        m_currentProjectInfo.Methods.Rows[m_mapMethodIdVsMethodRowIndex[args.pStatus.ActiveMethodID]][Shared.Variables.COL_METHOD_NAME].ToString());
                            }
                            else
                            {
                                strMessage = string.Format(Properties.Resource.MSG_COMP_OPTZN_COMPLETED_PERCENT,
                                                        args.pStatus.CompoundProgressPercent);
                            }
                            RaiseEvent("StatusChanged", strMessage, null);
                            break;
                        }
                }
            }
            catch (Exception excp)
            {
                TraceMe.TraceException(TraceMe.TR_LEVEL_FUNCTION, sCurrentMethod, excp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_INFO, sCurrentMethod);
            }
        }

        /// <summary>
        /// Copies a directory tree: creates the target when missing, copies every file with
        /// overwrite, and recurses into each subdirectory. Failures are traced and rethrown.
        /// </summary>
        public static void CopyDirectory(DirectoryInfo source, DirectoryInfo target)
        {
            string sCurrentMethod = "OptExecutor.CopyDirectory";
            TraceMe.Entry(TraceMe.TR_LEVEL_FUNCTION, sCurrentMethod);

            try
            {
                if (!Directory.Exists(target.FullName))
                {
                    Directory.CreateDirectory(target.FullName);
                }

                foreach (FileInfo fi in source.GetFiles())
                {
                    // Existing files of the same name in the target are overwritten.
                    fi.CopyTo(Path.Combine(target.ToString(), fi.Name), true);
                }

                DirectoryInfo nextTargetSubDir;
                foreach (DirectoryInfo diSourceDir in source.GetDirectories())
                {
                    // CreateSubdirectory returns the existing folder when it is already present,
                    // so repeated copies merge into the same tree.
                    nextTargetSubDir = target.CreateSubdirectory(diSourceDir.Name);
                    CopyDirectory(diSourceDir, nextTargetSubDir);
                }
            }
            catch (Exception excp)
            {
                TraceMe.TraceException(TraceMe.TR_LEVEL_FUNCTION, sCurrentMethod, excp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LEVEL_FUNCTION, sCurrentMethod);
            }
        }
    }
}
