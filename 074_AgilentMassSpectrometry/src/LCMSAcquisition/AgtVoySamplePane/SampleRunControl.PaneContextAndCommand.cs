/*
 * Initializes, loads, closes and drives the sample run pane that the console hosts, and answers
 * the console's context and command calls. Init builds the engines and the stored sample info,
 * reads the first sampler device from the instrument configuration, and binds a three-column
 * parameter table and its dropdowns to the grid. PerformLoadingOperations refills that grid from
 * the store and re-attaches the pane to a run that is already under way. SetContext stores the
 * context, which SetCommandInfo and Execute read later, and sets the operator name and the allowed
 * run and stop actions. ApplyContext writes through m_sampleInfoManager when the context has a
 * compliance object, so Init must have run before such a context is set. Execute sends the command
 * IDs it knows to the run and stop routines or to flag setters.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using Infragistics.Win.UltraWinGrid;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.SamplePositionValidator;
using Agilent.MSAcquisition.Compliance;
using IAgtVoyConsolePane = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePane;
using IAgtVoyConsolePaneEvents = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePaneEvents;
using IAgtVoyContext = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContext;
using IAgtVoyContextInfo = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContextInfo;
using IAgtVoyInitOptions = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyInitOptions;
using AgtVoyException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
using AgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;
using IAgtCompliance = Agilent.MSAcquisition.Compliance.ITallalorCompliance;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane
{
    #region SampleRunControl

    public sealed partial class SampleRunControl : UserControl,
        IAgtVoyConsolePane,
        IAgtVoyConsolePaneEvents,
        IAgtVoyContext,
        IVoyCommand
    {
        #region IAgtVoyConsolePane implementation

        #region IAgtVoyConsolePane

        /// <summary>
        /// This method will be called by the Console to Initialize the 
        /// Sample Run Pane. This pane will update Sample information 
        /// such as Data file, Data path, sample type, Sample name,
        /// Plate code, Vial number and acqusition method to the worklist engine.
        /// The datetime format will be used as the audit property for 
        /// the data file name.
        /// </summary>
        /// <param name="initOptions">The init options.</param>
        void IAgtVoyConsolePane.Init(IAgtVoyInitOptions initOptions)
        {
            TraceMe.Entry(EvriTra.SampleRunEvent, "SampleRunControl.Init");
            // Any exception is traced and rethrown so the console sees the Init failure, and the
            // exit trace is still written by the finally block.
            try
            {
                // The options are kept in the field, but the online check further down reads the
                // parameter itself.
                m_initOptions = initOptions;

                // close the pane.
                (this as IAgtVoyConsolePane).ClosePane();

                //// Initialize the required engines
                InitEngines();

                // Get the Sample info, show hide info and run exec info from the data store in initialize method
                m_sampleInfoManager = new SampleInfoManager(m_systemHelper);
                m_sampleInfoManager.Initialize();

                // Run and stop stay disallowed until ApplyContext sets them from the context's
                // allowed actions, and m_runStarted is set again only when a sample run in
                // progress is detected.
                m_isRunAllowed = false;
                m_isStopAllowed = false;
                m_runStarted    = false;

                cbSamplePosition.Text = string.Empty;

                // The configuration reader is built only once: a reader left by an earlier Init is
                // reused, and a new one is created only when the default instrument configuration
                // file exists.
                string instConfigFilePath = ConfigHelper.GetDefaultInstrConfigXml();
                if (File.Exists(instConfigFilePath) && null == m_instConfigRW)
                {
                    m_instConfigRW = new FensaVanRW(instConfigFilePath);
                }

                // get sampler information.
                m_instConfigRW.GetSamplerDeviceIDs(out m_samplerInfo);
                // Only the first sampler ID is used, so IDs { "A", "B" } pick "A". A null or empty
                // array greys out the injection volume, the sample position and the browse button
                // instead.
                if (null != m_samplerInfo && m_samplerInfo.Length > 0)
                {
                    m_samplerDeviceID = m_samplerInfo[0];

                    // An empty first ID leaves the RC and no-injection flags false, so the code
                    // below takes the non-RC branch with that empty ID.
                    if (string.IsNullOrEmpty(m_samplerDeviceID) != true)
                    {
                        // The RC flag chooses below between the module type lookup and the
                        // chemical data access query, and m_noInjection decides whether the
                        // no-injection item is offered.
                        m_isRCDeviceSampler = m_instConfigRW.IsRCConfigDevice(m_samplerDeviceID);
                        m_isDeviceSamplerFound = true;
                        m_noInjection = m_instConfigRW.IsNoInjectionSupported(m_samplerDeviceID);
                    }
                }
                else
                {
                    // No valid sampler information found.
                    // show injection volume edit field as greyed. 
                    // display the injection volume as "As method".
                    cbInjectionVol.Enabled = false;
                    cbInjectionVol.Text = Resources.IDS_STR_AS_METHOD;

                    // show the sample position as greyed. 
                    // display the sample position as "No Injection"
                    cbSamplePosition.Enabled = false;
                    cbSamplePosition.Text = Resources.IDS_STR_NO_INJ;

                    // disable the browse vial button.
                    btnBrowseVial.Enabled = false;
                }

                // Initialize Sample position validator
                m_samplerManager = new SamplePosValidator();
                // The validator is told only whether the instrument runs in online mode.
                m_samplerManager.Initialize((initOptions.InstrumentMode == InstrumentMode.Online));

                // get sampler module type and create sampler object.
                if (true == m_isRCDeviceSampler)
                {
                    // For an RC sampler, the module type is read from the configuration and stored
                    // under the sampler's device ID.
                    IVoyRCModuleType moduleType = null;
                    m_instConfigRW.GetRCConfigModuleType(m_samplerDeviceID, out moduleType);
                    m_moduleTypes.Add(m_samplerDeviceID, moduleType);
                }
                else
                {
                    object oSci = m_acqEng.GetSCICDDIMO(m_samplerDeviceID);
                    // For a non-RC sampler, the engine's object is used only if it implements
                    // IChemDataAccess. If it does not, m_isDeviceSamplerFound keeps the value set
                    // above.
                    m_ifcCDA = oSci as HpChemIfc.IChemDataAccess;

                    if (null != m_ifcCDA)
                    {
                        // The found flag is reset and set again only when the "ObjType" value,
                        // converted with the invariant culture, equals the literal "446" ignoring
                        // case. Any other value leaves it false.
                        m_isDeviceSamplerFound = false;
                        object objDeviceType = m_ifcCDA.Get("ObjType", "VARIANT", 0);
                        string strDeviceObjType = Convert.ToString(objDeviceType ,CultureInfo.InvariantCulture);

                        if (string.Equals(strDeviceObjType, "446", StringComparison.OrdinalIgnoreCase) == true)
                        {
                            m_isDeviceSamplerFound = true;
                        }
                    }
                }

                // If the noinjection flag is set, then enable the "No Injections" entry in the sample position
                // combo box
                if (true == m_noInjection)
                {
                    // Adds the same resource text that the no-sampler branch shows, as a
                    // selectable position item.
                    this.cbSamplePosition.Items.Add(Resources.IDS_STR_NO_INJ);
                }

                string runType = m_sampleInfoManager.GetColumnValue(InfoType.RunExecInfo, "RunType");
                // A stored run type other than a standard (0) or LC only (3) run, such as a manual
                // or external run, detaches the position text handler and switches position
                // validation off, as choosing that run type in the grid does.
                if (string.IsNullOrEmpty(runType) == false)
                {
                    // The check compares strings, so "00" or " 3" count as other run types and
                    // switch validation off, while an empty or missing value keeps it on.
                    if (("0" != runType) && "3" != runType)
                    {
                        cbSamplePosition.TextChanged -= cbSamplePosition_TextChanged;
                        m_doNotValidateSamplePosition = true;
                    }
                }

                // update the table
                if (null != m_contextInfo && null != m_contextInfo.ComplianceObject)
                {
                    // The compliance user takes precedence over the stored operator name. The
                    // direct cast here throws if the object does not implement the compliance
                    // interface, whereas ApplyContext falls back to an empty name.
                    m_loggedInUser = ((IAgtCompliance)m_contextInfo.ComplianceObject).GetUserName();
                }
                else
                {
                    m_loggedInUser = m_sampleInfoManager.GetColumnValue(InfoType.RunExecInfo, "OperatorName");
                }

                // Columns are added on every Init; a repeated Init on the same table throws on the
                // duplicate column name.
                m_dtMainGrid.Columns.Add("Parameter Name");
                m_dtMainGrid.Columns.Add("Parameter Value");
                // The Name column is kept in the table but hidden in the grid further down, so
                // only the name and value pairs are shown.
                m_dtMainGrid.Columns.Add("Name");

                // bind the data table to the grid.
                this.ultraGridSampleView.DataSource = m_dtMainGrid;
                // A single click puts a cell into edit mode, and the next line keeps the parameter
                // name column read-only, so only values can be edited.
                this.ultraGridSampleView.DisplayLayout.Override.CellClickAction = CellClickAction.Edit;
                this.ultraGridSampleView.DisplayLayout.Bands[0].Columns["Parameter Name"].CellActivation = Activation.NoEdit;
                this.ultraGridSampleView.DisplayLayout.Bands[0].Columns["Parameter Name"].Width = 120;
                this.ultraGridSampleView.DisplayLayout.Bands[0].Columns["Parameter Value"].Width = 170;
                this.ultraGridSampleView.DisplayLayout.Bands[0].Columns["Parameter Name"].Header.Caption = Resources.IDS_STR_PARAMETER_NAME;
                this.ultraGridSampleView.DisplayLayout.Bands[0].Columns["Parameter Value"].Header.Caption = Resources.IDS_STR_PARAMETEE_VALUE;

                // This lets the grid show row and cell errors set on the bound DataTable, which
                // DataRowView passes on through IDataErrorInfo.
                this.ultraGridSampleView.DisplayLayout.Bands[0].Override.SupportDataErrorInfo = SupportDataErrorInfo.RowsAndCells;
                this.ultraGridSampleView.DisplayLayout.Bands[0].Columns["Name"].Hidden = true;

                // Initialize run type dropdown items and set datasource to dropdown items to ultragird.
                DataTable dtrunType = InitializeRunTypeTable();
                m_dropdownForTableMethodRunType = new UltraDropDown();
                m_dropdownForTableMethodRunType.DataSource = dtrunType.DefaultView;
                // Only the run type list hides its second column; the other dropdowns show every
                // column of their tables.
                m_dropdownForTableMethodRunType.DisplayLayout.Bands[0].Columns[1].Hidden = true;

                // Initialize run method type dropdown items and set datasource to dropdown items to ultragird.
                DataTable dtMethod = InitializeRunMethodTypeTable();
                m_dropdownForTableMethod = new UltraDropDown();
                // Each dropdown reads a DefaultView of its own table, and a new set of dropdowns
                // is built on each Init.
                m_dropdownForTableMethod.DataSource = dtMethod.DefaultView;

                // Initialize sample type dropdown items and set datasource to dropdown items to ultragird.
                DataTable dtSampleType = InitializeSampleTypeTable();
                m_dropdownForTableSampleType = new UltraDropDown();
                m_dropdownForTableSampleType.DataSource = dtSampleType.DefaultView;

                // Initialize plate code dropdown items and set datasource to dropdown items to ultragird.
                DataTable dtPlateCode = InitializePlateCodeTable();
                m_dropdownForTablePlateCode = new UltraDropDown();
                m_dropdownForTablePlateCode.DataSource = dtPlateCode.DefaultView;

                //// Initialize balance override dropdown items and set datasource to dropdown items to ultragird.
                DataTable dtBalOveride = InitializeBalanceOverrideTable();
                m_dropdownForTableBalanceOverride = new UltraDropDown();
                m_dropdownForTableBalanceOverride.DataSource = dtBalOveride.DefaultView;

                // Path.Combine with the trailing separator gives the methods folder under the
                // customer home, which is created if it does not exist yet.
                string strAuditFilePath = Path.Combine(m_systemHelper.GetCustomerHome(), "methods\\");
                AgtVoyUtilities.CreateDirectoryIfNotExist(strAuditFilePath);

                string strAutoIncr = m_sampleInfoManager.GetColumnValue(InfoType.RunExecInfo, "AutoIncr");
                bool result = false;
                // bool.TryParse accepts "True" or "false" in any letter case. A stored "1", an
                // empty value or a missing value fails, and the checkbox keeps its current state.
                bool isConverted = bool.TryParse(strAutoIncr, out result);
                if (true == isConverted)
                {
                    this.cbSampleAutoIncrement.Checked = result;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(EvriTra.SampleRunEvent, "SampleRunControl.Init", ex);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
            finally
            {
                TraceMe.Exit(EvriTra.SampleRunEvent, "SampleRunControl.Init");
            }
        }


        /// <summary>
        /// Performs the closing operations.
        /// </summary>
        /// <returns></returns>
        bool IAgtVoyConsolePane.PerformClosingOperations()
        {
            TraceMe.Entry(EvriTra.SampleRunEvent, "SampleRunControl::PerformClosingOperations");

            bool bReturnStatus = false;
            try
            {
                // The pane counts as valid unless the error provider holds a message for one of
                // the direct child controls. Controls nested inside panels are not visited by this
                // loop.
                bool validDataFound = true;
                // The controls are read first: asking the error provider can add its icon windows to them.
                foreach (Control ctrl in new System.Collections.ArrayList(Controls))
                {
                    // The first non-empty error message is enough to stop the scan.
                    if (m_agtVoyErrorProvider.GetError(NotificationType.SampleRun, ctrl).Length > 0)
                    {
                        validDataFound = false;
                        break;
                    }
                }

                if (true == validDataFound)
                {
                    // The three stores are saved only when no error was found, and the pane then
                    // closes without a prompt.
                    m_sampleInfoManager.SaveSampleInfo();                    
                    m_sampleInfoManager.SaveShowHideInfo();
                    m_sampleInfoManager.SaveRunExecInfo();

                    return true;
                }

                // With invalid data nothing is saved. OK lets the pane close anyway, and Cancel
                // keeps it open.
                DialogResult result = AgtVoyMessageBox.ShowMessageWithCancel(this, Resources.IDS_STR_ONCLOSE_DATANOTVALID, MessageBoxIcon.Information);

                // Any dialog result other than OK or Cancel leaves the return value false, so the
                // pane stays open.
                switch(result)
                {
                    case DialogResult.OK:
                        bReturnStatus = true;
                        break;

                    case DialogResult.Cancel:
                        bReturnStatus = false;
                        break;
                }

                return bReturnStatus;
               
            }
            catch (Exception exception)
            {
                TraceMe.TracePrint(EvriTra.SampleRunEvent,
                    "SampleRunControl::PerformClosingOperations",
                    "Exception:-" + exception.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(EvriTra.SampleRunEvent,
                    "SampleRunControl::PerformClosingOperations");
            }
        }

        /// <summary>
        /// Sets the readonly mode.
        /// </summary>
        /// <param name="readonlyMode">if set to <c>true</c> [readonly mode].</param>
        void IAgtVoyConsolePane.SetReadonlyMode(bool readonlyMode)
        {
            string msg1 = "SampleRunControl::SetReadonlyMode";
            TraceMe.Entry(EvriTra.SampleRunEvent, msg1);

            try
            {
                // All locking and unlocking of the controls is done by LockSampleRunPaneUI for
                // either value of the flag.
                LockSampleRunPaneUI(readonlyMode);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(EvriTra.Errors, msg1, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(EvriTra.Errors, msg1);
            }
        }

        public string PaneID
        {
            get
            {
                return m_paneID;
            }
            set
            {
                m_paneID = value;
            }
        }
        

        /// <summary>
        ///  This method is generally calls for all Config file related operation as Open File, 
        ///  Save to file, Save As, SampleSet Open, SampleSet Save to File,  SampleSet save as.
        /// </summary>
        /// <param name="loadOptions"></param>
        void IAgtVoyConsolePane.PerformLoadingOperations(ILoadOptions loadOptions)
        {
            TraceMe.Entry(EvriTra.SampleRunStart, "SampleRunControl.PerformLoadingOperations");
            object objWorklistID = null;
            AgtVoyWklsEngLib.EnumJobType jobType = default(AgtVoyWklsEngLib.EnumJobType);
            try
            {
                // The UI is refilled from the store and the grid refreshed before validation, so
                // validation checks the loaded values.
                FillValuesinUIFromDataStore();
                RefreshGrid();

                string reason = string.Empty;
                ValidateInputsBeforeRun(out reason);

                // Two branches re-attach the pane to work already running. A console worklist
                // replays the job start, and a console sample run reports the run command as in
                // progress. When neither is running, the buttons are left as they were.
                if (true == IsConsoleWorklistRunning())
                {
                    m_wklsEng.GetCurrentJobID(out objWorklistID, out jobType);
                    int index = m_wklsEng.GetCurrentJobIndex(ref objWorklistID);

                    // The worklist flag is set before the job-start handler is called below.
                    m_runStartedWorkList = true;

                    EnableSampleRunButton(false);
                    EnableStopRunButton(true);
                    // The engine's job-start handler is called directly with the current job's ID,
                    // index and type, as if the engine had raised that event.
                    m_WklsEng_OnJobRunStart(objWorklistID, index, jobType);
                }
                else if (true == IsConsoleSampleRunning())
                {
                    m_wklsEng.GetCurrentJobID(out objWorklistID, out jobType);
                    // A command info for the run action is built so that the console receives the
                    // in-progress state at 0.0 percent before the run-start handler runs.
                    IVoyCommandInfo W2CommandInfo = CreateCommandInfo("SampleRunPane.RunSample");
                    OnExecutionStateChanged(W2CommandInfo, ExecutionState.InProgress, null, 0.0, null);
                    m_runStarted = true;
                    m_WklsEng_OnRunStart(objWorklistID);
                    // The controls become read-only only in the sample run branch; the worklist
                    // branch changes only the run and stop buttons.
                    MakeControlsReadOlny();
                }

                // The acquisition status is shown whenever the engine runs, including work that
                // neither branch above matched.
                if (m_wklsEng.IsRunning() == true)
                {
                    ShowAcquistionStatus(true);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(EvriTra.SampleRunControl, "SampleRunControl.PerformLoadingOperations", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(EvriTra.SampleRunStart, "SampleRunControl.PerformLoadingOperations");
            }
        }
        #endregion IAgtVoyConsolePane

        #region IAgtVoyConsolePaneEvents

        /// <summary>
        /// The first add wraps the handler in a new delegate, and later adds and removes combine
        /// under a lock on the current delegate. For example, adding A and then B gives A+B.
        /// Removing both gives null again, so the next add goes through the creation branch.
        /// </summary>
        event PaneCommandEventHandler IAgtVoyConsolePaneEvents.CommandExecutionCompleted
        {
            add
            {
                if (null != m_commandEvent)
                {
                    lock (m_commandEvent)
                    {
                        m_commandEvent += value;
                    }
                }
                else
                {
                    m_commandEvent = new PaneCommandEventHandler(value);
                }
            }
            remove
            {
                if (null != m_commandEvent)
                {
                    lock (m_commandEvent)
                    {
                        m_commandEvent -= value;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same add and remove pattern as CommandExecutionCompleted, applied to the pane's
        /// data-changed notifications for the console.
        /// </summary>
        event PaneToConsoleEventHandler IAgtVoyConsolePaneEvents.NotifyPaneDataChanged
        {
            add
            {
                if (null != m_notifyConsoleEvent)
                {
                    lock (m_notifyConsoleEvent)
                    {
                        m_notifyConsoleEvent += value;
                    }
                }
                else
                {
                    m_notifyConsoleEvent = new PaneToConsoleEventHandler(value);
                }
            }
            remove
            {
                if (null != m_notifyConsoleEvent)
                {
                    lock (m_notifyConsoleEvent)
                    {
                        m_notifyConsoleEvent -= value;
                    }
                }
            }
        }

        #endregion IAgtVoyConsolePaneEvents

        #endregion IAgtVoyConsolePane implementation

        #region IAgtVoyContext

        /// <summary>
        /// Ready to switch the context.
        /// </summary>
        /// <param name="pNextContextInfo">The p next context info.</param>
        /// <param name="Ready">if set to <c>true</c> [ready].</param>
        /// <param name="Reason">The reason.</param>
        /// <returns></returns>
        public bool ReadyToSwitch(IAgtVoyContextInfo pNextContextInfo, out bool Ready, out string Reason)
        {
            // Every call answers Ready with an empty reason and returns true, so this pane never
            // holds up a context switch.
            TraceMe.Entry(EvriTra.SampleRunEvent, "SampleRunControl::ReadyToSwitch");
            Ready = true;
            Reason = string.Empty;

            TraceMe.Exit(EvriTra.SampleRunEvent, "SampleRunControl::ReadyToSwitch");
            return true;
        }

        /// <summary>
        /// Sets the context.
        /// </summary>
        /// <param name="ContextInfo">The context info.</param>
        public void SetContext(IAgtVoyContextInfo ContextInfo)
        {
            TraceMe.Entry(EvriTra.SampleRunStart, "SampleRunControl::SetContext");

            // The context is stored before it is applied. SetCommandInfo and Execute later read
            // actions from this field, and a later Init takes the user name from it.
            m_contextInfo = ContextInfo;

            ApplyContext(m_contextInfo);

            TraceMe.Exit(EvriTra.SampleRunStart, "SampleRunControl::SetContext");
        }

        /// <summary>
        /// Applies the context.
        /// </summary>
        /// <param name="context">The context.</param>
        private void ApplyContext(IAgtVoyContextInfo context)
        {
            string msg1 = "SampleRunControl.ApplyContext";
            TraceMe.Entry(EvriTra.WorklistDevInfo1, msg1);
            try
            {
                // A null context is raised as a user error with the CONTEXT_OBJ_FAILURE code,
                // which the catch block traces and rethrows.
                if (null == context)
                {
                    throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error, Resources.IDS_STR_CONTEXT_OBJECT_NULL), (int)ErrorConstant.CONTEXT_OBJ_FAILURE);
                }

                if (context != null && context.ComplianceObject != null)
                {
                    // Here the cast uses as, so an object without the compliance interface gives
                    // an empty user name and a warning instead of an exception.
                    IAgtCompliance audit = context.ComplianceObject as IAgtCompliance;
                    if (null != audit)
                    {
                        m_loggedInUser = audit.GetUserName();
                    }
                    else
                    {
                        TraceMe.TraceWarning(EvriTra.WorklistDevInfo1, msg1, "Invalid compliance object. Setting empty user name.");
                        m_loggedInUser = string.Empty;
                    }

                    // update the user name field.
                    m_sampleInfoManager.UpdateColumnValue("OperatorName", m_loggedInUser);
                    // The user name is written into the stored OperatorName column, which
                    // m_sampleInfoManager must already hold from Init, and the grid is then
                    // redrawn to show it.
                    RefreshGrid();
                }

                // The run button starts disabled. It is enabled again only when the pane is not
                // read-only, the action is allowed, m_pWklsEng exists and it is not running.
                EnableSampleRunButton(false);

                // In read-only mode both permission flags keep their previous values, which stay
                // false after Init.
                if (false == m_readOnlyMode)
                {
                    bool isallowed = context.IsAllowedAction("SampleRunPane.RunSample");
                    if (null != m_pWklsEng)
                    {
                        if(false == m_pWklsEng.IsRunning())
                        {
                            EnableSampleRunButton(isallowed);
                        }                        
                    }
                    
                    // The run permission is recorded even when m_pWklsEng is null and the button
                    // therefore stays disabled.
                    m_isRunAllowed = isallowed;
                }

                if (false == m_readOnlyMode)
                {
                    // Stop is allowed only when the context allows the stop action.
                    m_isStopAllowed = context.IsAllowedAction("SampleRunPane.Stop");
                }

                // handle the locked conditions when worklist is running.
                if (null != m_pWklsEng && m_pWklsEng.IsRunning() == true)
                {
                    // disable ui controls and grid object.
                    EnableSampleRunButton(false);
                    // While the engine runs, stop is enabled whatever the context's stop
                    // permission is, and the run button stays disabled.
                    EnableStopRunButton(true);

                    // update the status that the menu need to be update
                    m_menuChanged = true;

                    // Only when the running job is a sample run is the command info rebuilt from
                    // the context's run action, and the state handler told that the run is in
                    // progress at 0.0 percent.
                    if (true == CheckIfSampleRunIsInProgress())
                    {
                        m_runStarted = true;

                        // initalize the command info object
                        m_commandInfo = new CommandInfo();

                        if (null != context && context.IsAllowedAction("SampleRunPane.RunSample"))
                        {
                            IContextActionInfo actionInfo = context.GetActionInfo("SampleRunPane.RunSample");
                            if (null != actionInfo)                            
                            {
                                m_commandInfo.CommandID = actionInfo.ActionID;
                                m_commandInfo.CommandOwner = actionInfo.OwnerID;
                                // The action's owner is used as both owner and requester of the
                                // command.
                                m_commandInfo.Requester = actionInfo.OwnerID;

                                CommandState state = new CommandState();
                                state.ExecutionState = ExecutionState.InProgress;
                                state.PercentCompleted = 0.0;
                                m_executionStateHandler(m_commandInfo, state);
                            }
                        }
                    }
                  
                }
            }
            catch (Exception exception)
            {
                TraceMe.TraceException(EvriTra.WorklistDevInfo1, msg1, exception);
                throw;
            }
            finally
            {
                TraceMe.Exit(EvriTra.WorklistDevInfo1, msg1);
            }
        }

        #endregion IAgtVoyContext

        #region Help

        /// <summary>
        /// Handles the help requested event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.HelpEventArgs"/> instance containing the event data.</param>
        private void HelpRequestedEventHandler(object sender, System.Windows.Forms.HelpEventArgs e)
        {
            try
            {
                TraceMe.Entry(EvriTra.SampleRunStop, "SampleRunControl::HelpRequestedEventHandler");
                Control control = sender as Control;

                string topic;
                // Help opens only when the sender has a mapped, non-empty topic and the
                // acquisition help file exists. Otherwise the help-unavailable message is shown.
                if (m_helpIDMappings.TryGetValue(control, out topic) &&
                    string.IsNullOrEmpty(topic) == false &&
                    File.Exists(m_systemHelper.GetAcqHelpFile()))
                {
                    // The topic is opened by ID in the acquisition help file, with the control as
                    // the parent.
                    Help.ShowHelp(control, m_systemHelper.GetAcqHelpFile(), HelpNavigator.TopicId, topic);
                }
                else
                {
                    // show a nice help path unavaibale message.
                    AgtVoyMessageBox.ShowMessage(this, Resources.IDS_STR_HELP_UNAVAILABLE, MessageBoxIcon.Information);
                }

                // Marking the event handled in both branches stops WinForms from passing the help
                // request on to the parent controls.
                e.Handled = true;
            }
            catch (Exception exception)
            {
                TraceMe.TracePrint(EvriTra.SampleRunStop,
                    "SampleRunControl::HelpRequestedEventHandler",
                    "Exception:- " + exception.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(EvriTra.SampleRunStop,
                    "SampleRunControl::HelpRequestedEventHandler");
            }
        }

        /// <summary>
        /// Gets the XML element.
        /// </summary>
        /// <param name="HelpXMLPath">The help XML path.</param>
        /// <param name="xPath">The x path.</param>
        /// <returns></returns>
        static XmlElement GetXMLElement(string HelpXMLPath, string xPath)
        {
            XmlElement element = null;
            TraceMe.Entry(EvriTra.SampleRunStop, "SampleRunControl::GetXMLElement");
            try
            {
                // Load the ontext sensitive help mapping doc and get the help ID.
                XmlDocument document = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the document are not
                // fetched.
                document.XmlResolver = null;
                // LoadXml parses the string it receives as XML content.
                document.LoadXml(HelpXMLPath);
                
                if (null != document)
                {
                    // The first node matching the XPath is returned only if it is an element. No
                    // match, or an attribute or text node, gives null.
                    element = document.SelectSingleNode(xPath) as XmlElement;
                }
            }
            catch (Exception exception)
            {
                TraceMe.TracePrint(EvriTra.SampleRunStop,
                    "SampleRunControl::GetXMLElement",
                    "Exception:- " + exception.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(EvriTra.SampleRunStop,
                    "SampleRunControl::GetXMLElement");
            }

            return element;
        }

        #endregion Help

        #region IVoyCommand Members

        public bool CanExecute(IVoyCommandInfo commandInfo, out string reason)
        {
            TraceMe.Entry(EvriTra.SampleRunControl, "SampleRunControl.CanExecute");
            bool ret = true;
            reason = string.Empty;

            try
            {
                // A null command or a command with an empty ID is always allowed.
                if (null == commandInfo || true == string.IsNullOrEmpty(commandInfo.CommandID))
                {
                    return ret;
                }

                // Only these three IDs, compared ignoring case, are checked against a running
                // engine. Every other ID returns true.
                if ((string.Equals(commandInfo.CommandID, "Console.SampleRunPane", StringComparison.OrdinalIgnoreCase) == true) ||
                    (string.Equals(commandInfo.CommandID, "WorklistPane.RunWorklist", StringComparison.OrdinalIgnoreCase) == true) ||
                    (string.Equals(commandInfo.CommandID, "SampleRunPane.RunSample", StringComparison.OrdinalIgnoreCase) == true))
                {
                    // The command is refused when the engine runs work that was not started from
                    // the console. For example, another worklist running with
                    // m_isConsoleWorklistRunning false gives false and the other-worklist reason.
                    if ((false == m_isConsoleWorklistRunning) && (null != m_wklsEng) && (true == m_wklsEng.IsRunning()))
                    {
                        reason = Resources.Msg_Other_Worklist_Running;
                        ret = false;
                    }
                }
                 
                return ret;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(EvriTra.SampleRunControl, "SampleRunControl.CanExecute", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(EvriTra.SampleRunControl, "SampleRunControl.CanExecute");
            }
        }

        /// <summary>
        /// Sets the command info.
        /// </summary>
        /// <param name="actionID">The action ID.</param>
        private void SetCommandInfo(string actionID)
        {
            TraceMe.Entry(EvriTra.WorklistEvent, "SampleRunControl.SetCommandInfo");

            // An empty ID or an action that the context does not know leaves m_commandInfo
            // unchanged. m_contextInfo must already be set through SetContext.
            if (!string.IsNullOrEmpty(actionID))
            {
                IContextActionInfo actionInfo = m_contextInfo.GetActionInfo(actionID);
                if (null != actionInfo)
                {
                    // An existing command info object is reused and its three fields overwritten;
                    // a new one is created only when none exists.
                    if(null == m_commandInfo)
                    {
                        m_commandInfo = new CommandInfo();
                    }

                    m_commandInfo.CommandID = actionInfo.ActionID;
                    m_commandInfo.CommandOwner = actionInfo.OwnerID;
                    m_commandInfo.Requester = actionInfo.OwnerID;
                }
            }

            TraceMe.Exit(EvriTra.WorklistEvent, "SampleRunControl.SetCommandInfo");
        }

        public void Execute(IVoyCommandInfo commandInfo, bool executeAsynchronously, out string reason)
        {
            reason = string.Empty;
            try
            {
                string msg = "SampleRunControl.Execute";
                TraceMe.Entry(EvriTra.SampleRunControl, msg);
                // With no m_pWklsEng or no command, the call only traces and returns with an empty
                // reason, so nothing runs and the caller gets no failure.
                if (m_pWklsEng == null)
                {
                    TraceMe.TraceError(EvriTra.SampleRunControl, msg, "Worklist Engine is not initialized");
                    return;
                }

                if (null == commandInfo)
                {
                    TraceMe.TraceError(EvriTra.SampleRunControl, msg, "Command Information not specified");
                    return;
                }

                // The switch compares IDs case-sensitively, unlike CanExecute, so
                // "samplerunpane.runsample" matches no case and does nothing. The same holds for
                // any unknown ID.
                switch (commandInfo.CommandID)
                {
                    case "SampleRunPane.RunSample":
                        // The context decides whether the run is allowed. Its reason text is
                        // passed back through the out parameter and shown in a box when the run is
                        // refused.
                        if (true == m_contextInfo.CanExecuteAction("SampleRunPane.RunSample", out reason))
                        {
                            // The incoming command is stored before the run starts, so
                            // m_commandInfo refers to this command during RunSingleSample.
                            m_commandInfo = commandInfo;
                            RunSingleSample();
                        }
                        else
                        {
                            TraceMe.TraceInfo(EvriTra.SampleRunControl, msg,
                                    string.Format(CultureInfo.CurrentCulture, "Invalid Command : {0}", "SampleRunPane.RunSample"));

                            MessageBox.Show(this, reason, Resources.IDS_STR_TITLE,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        break;

                    case "Console.Stop":
                    // The console's stop and the pane's stop share one path and also replace the
                    // stored command info.
                    case "SampleRunPane.Stop":
                        m_commandInfo = commandInfo;
                        StopSingleSampleRun();
                        break;

                    case "Console.LockedMode":
                        {
                            // The first parameter is cast to bool and only stored.
                            if (((object[])commandInfo.Parameters).Length > 0)
                            {
                                //just get the lockedMode flag, but no any behavior
                                m_lockedModeFlag = (bool)((object[])commandInfo.Parameters)[0];
                            }
                        }
                        break;

                    case "NoEventMessages":
                        if (null != commandInfo.Parameters && ((object[])commandInfo.Parameters).Length > 0)
                        {
                            // The flag is set from the first parameter when parameters are given;
                            // an empty or null array leaves it as it was.
                            m_noEventMessages = (bool)((object[])commandInfo.Parameters)[0];
                        }
                        break;
                }
            }
            catch (Exception exception)
            {
                TraceMe.TraceException(EvriTra.SampleRunControl, "SampleRunControl.Execute",
                    exception.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(EvriTra.SampleRunControl, "SampleRunControl.Execute");
            }
        }
        #endregion IVoyCommand Members      

    }

    #endregion SampleRunControl
}
