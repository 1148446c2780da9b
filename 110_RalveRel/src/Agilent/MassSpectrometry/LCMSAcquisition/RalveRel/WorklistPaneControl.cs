using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.RalveRel;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using System.Drawing.Imaging;
using System.Drawing;
using Agilent.MassSpectrometry.Reporting;
using Agilent.MassSpectrometry.LCMSAcquisition.RalveRel.Properties;
using AGTPICDYNMENUBUTTONSTATUSBARLib;
using IAgtVoyConsolePane = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePane;
using IAgtVoyConsolePaneEvents = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePaneEvents;
using IAgtVoyContext = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContext;
using IAgtVoyContextInfo = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContextInfo;
using IAgtVoyInitOptions = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyInitOptions;
using IAgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex;
using AgtVoyException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
using AgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;

namespace Agilent.MassSpectrometry.LCMSAcquisition.RalveRel
{
    /// <summary>
    /// This class defines the main control of worklist pane.
    /// It implements IAgtVoyConsolePane and IAgtVoyConsolePaneEvents interfaces.
    /// </summary>
    public partial class WorklistPaneControl : UserControl, IDisposable, IAgtVoyConsolePane, IAgtVoyConsolePaneEvents,
                                       IAgtVoyContext, IReportDataProvider, IVoyCommand
    {
        /// <summary>
        /// Compared with COMException.ErrorCode after m_WklUI.New and m_WklUI.Open. On a match
        /// NewWorklist and OpenWorklist return quietly instead of rethrowing. The unchecked cast
        /// keeps the literal as a negative Int32, which is the form ErrorCode reports, so the
        /// equality test can hold.
        /// </summary>
        const int WorklistUICancelledOpenOperation = unchecked((int)0x80041389);


        /// <summary>
        /// The only report name this pane serves. GetReportData rejects every other name
        /// (case-insensitive), GetSupportedReportNames returns this one alone, and GenerateReport
        /// passes it to ShowOptions and uses it in its error texts.
        /// </summary>
        const string c_SupportedReportName = "Worklist";
        /// <summary>
        /// Static, so every pane instance shares one map. The constructor replaces the whole
        /// dictionary whenever a control node is found, and HelpRequestedEventHandler reads it to
        /// turn the control that raised F1 into a help topic id.
        /// </summary>
        static private Dictionary<Control, string> helpIDMappings = new Dictionary<Control, string>();

        /// <summary>
        /// Codes passed as the first argument of m_WklUI.NotifyEvents. The integer values are what
        /// the worklist UI receives, so renumbering a member changes the event it sees. The
        /// trailing comments name the payload that goes with each code.
        /// </summary>
        enum EventTypes
         {
            OnExecutionComplete = 1,  //long hResultVal, BSTR bstrErrorMessage
            OnJobRunStart = 2,        //LONG lWklBatchID, LONG lJobID, EnumJobType enumJobType
            OnRunStart = 3,           //LONG lWklBatchID
            OnDAJobRunStart = 4,      //DA job start
            OnDAJobRunEnd = 5         //DA job stop
         }

        /// <summary>
        /// Chooses the branch of UpdateWorklistMenuItems. Initialize inserts the worklist UI's
        /// dynamic entries into m_WorklistPaneMenu, while Update only refreshes Checked and Enabled
        /// on entries already in the list.
        /// </summary>
        enum WorklistMenuItemStates
        {
            Initialize,
            Update
        }

        /// <summary>
        /// Static description of one dynamic worklist command, filled in by InitWorklistMenuItems.
        /// Name is the command id used by Execute and ExecuteCommand, and DisplayName is the key
        /// matched against the entries the worklist UI reports. Because this is a struct, a lookup
        /// that finds nothing returns a default value whose fields are all null.
        /// </summary>
        struct WorklistMenuItem
        {
            /// <summary>
            /// Represents the name of the worklist menu item
            /// </summary>
            public string Name;

            /// <summary>
            /// Represents the display name of the worklist menu item
            /// </summary>
            public string DisplayName;

            /// <summary>
            /// Represents the tooltip of the worklist menu item
            /// </summary>
            public string ToolTip;
        }
        
        /// <summary>
        /// The pane commands event.  Fired when the worklist pane has
        /// completed it's operation
        /// </summary>
        private event PaneCommandEventHandler m_CommandEvent = null;

        /// <summary>
        /// The delegate for sending the worklist MRU list to the console
        /// </summary>
        private event PaneToConsoleEventHandler m_NotifyConsoleEvent = null;

        /// <summary>
        /// AgtPicWorklistData Manager
        /// </summary>
        private AGTPICWORKLISTLib.AgtPicWklDataManager m_WDM;

        /// <summary>
        /// AgtPic Worklist pane ctrl
        /// </summary>
        private AGTPICWORKLISTUILib.IAgtPicWorklistUI m_WklUI;

        /// <summary>
        /// AgtPic Context 
        /// </summary>
        private AGTPICAPPPLUGINIFCLib.IAgtPicContext m_Context;

        /// <summary>
        /// AgtPic Worklist override for the ActiveX control.
        /// </summary>
        private AxControl m_WorklistCtrl;

        /// <summary>
        /// AgtVoy context info
        /// </summary>
        private AGTPICAPPPLUGINIFCLib.IApplicationContextInfo m_pContextInso;

        /// <summary>
        /// AgtVoy layout
        /// </summary>
        private AgtPicLayout.IAgtPicLayout m_Layout;

        /// <summary>
        /// AgtVoy system helper object
        /// </summary>
        private IAgtVoySystemHelper m_SysHelper = null;

        /// <summary>
        /// Voyager command info
        /// </summary>
        private IVoyCommandInfo m_commandInfo = null;

        /// <summary>
        /// Customer home directory
        /// </summary>
        private string m_CustomerHome;

        /// <summary>
        /// Flag taken through the notifyevent to determine if worklist run is started or not
        /// </summary>
        private bool m_RunStarted = false;

        /// <summary>
        /// Voyager engine launcher
        /// </summary>
        private AgtVoyEngLauncherLib.IAgtVoyEngLauncher m_pLauncher = null;

        /// <summary>
        /// Voyager worklist engine
        /// </summary>
        private AgtVoyWklsEngLib.AgtVoyWklsEng m_WklsEng = null;

        /// <summary>
        /// Voyager acquisition engine
        /// </summary>
        private AgtVoyAcgEngLib.AgtVoyAcqEng m_AcqEng = null;

        /// <summary>
        /// Current worklist loaded in worklist control.
        /// </summary>
        private string m_CurrentWklst = null;
        
        /// <summary>
        /// Last used worklist, used only in console worklist pane mode for 
        /// load current worklist at start up use.
        /// </summary>
        private string m_LastUsedWorklist = null;

        /// <summary>
        /// Last worklist path, used only when open worklist file dialog is
        /// shown without file name.
        /// </summary>
        private string m_LastWorklistPath = null;

        /// <summary>
        /// Menu changed flag.
        /// </summary>
        private bool m_bMenuChanged = false;

        /// <summary>
        /// Worklist pane menu which is left empty when constructed.
        /// Menu will be initiated after worklist ctrl is loaded. 
        /// </summary>
        private List<IMenuInfo> m_WorklistPaneMenu = new List<IMenuInfo>();

        /// <summary>
        /// MRU worklist list
        /// </summary>
        private List<string> m_MRUWorklists = new List<string>();

        /// <summary>
        /// Command name passed along with the command completion event.
        /// </summary>
        private string globalCommand = "WorkListRunCommand";

        /// <summary>
        /// Current context name
        /// </summary>
        private string m_CurrentContextName;

        /// <summary>
        /// Set if a run is allowed.
        /// </summary>
        private bool m_IsRunAllowed = false;

        /// <summary>
        /// Set if the run can be stopped.
        /// </summary>
        private bool m_IsStopAllowed = false;

        /// <summary>
        /// Set if the run can be paused.
        /// </summary>
        private bool m_IsPauseAllowed = false;

        /// <summary>
        /// Report manager for the module.
        /// </summary>
        private RdlReportManager m_reportManager;

        /// <summary>
        /// System helper used for the help file lookups.
        /// </summary>
		private PelriBex.PelriBex m_SystemHelper = null;

        /// <summary>
        /// Application locking mode.
        /// 
        /// True:  When user interface elements modify the application state, this flag 
        ///        indicates if it is the responsibility of the UI component to lock the 
        ///        application. True means that the client should not lock the application
        /// 
        /// False: When user interface elements modify the application state, this flag
        ///        indicates that the application is to be locked during this modification
        ///        and unlacked upon completion of the state change.
        /// </summary>
        private bool m_LockedModeFlag = false;

        /// <summary>
        /// Variable to indicate whether to receive events in readonly mode or not 
        /// Set if read only mode is true
        /// </summary>
        private bool m_readOnlyMode = false;

        /// <summary>
        /// module variable to determine if the pane should show a message
        /// on a success (completion) or on a failure (error or abort)
        /// 
        /// Disables Pane Message Boxes
        /// </summary>
        private bool m_noEventMessages = false;

        /// <summary>
        /// Voyager context info.
        /// </summary>
        private IAgtVoyContextInfo m_contextInfo;

        /// <summary>
        /// Voyager init options.
        /// </summary>
        private IAgtVoyInitOptions m_initOptions;

        /// <summary>
        /// Pane identifier.
        /// </summary>
        private string m_paneID;

        /// <summary>
        /// Set if the pane is initilizing currently.
        /// </summary>
        private bool m_isInInit = false;

        /// <summary>
        /// Gets or sets the pane's ID.
        /// </summary>
        public string PaneID
        {
            // The host assigns this. CreateCommandInfo uses it as the Requester of every command
            // and as the owner when the context has no matching action, so while it is null those
            // commands carry a null requester.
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
        /// The source of the targets in the menu bar
        /// </summary>
        private List<WorklistMenuItem> m_WorklistMenuItems = null;

        /// <summary>
        /// Creates the worklist pane control.
        /// </summary>
        public WorklistPaneControl()
        {
            // The module is set before the first TraceMe.Entry call, so tracing carries the module
            // name from the start of construction.
            TraceMe.TR_SET_MODULE("WorklistPane");
            string sModule = "WorklistPaneControl.WorklistPaneControl";
            TraceMe.Entry(1, sModule);
            try
            {
                // InitializeComponent has to run first because the lines after it set text on tool
                // strip items that it creates.
                InitializeComponent();
                // Run, Stop and Pause get localized captions from resources, replacing the text
                // ApplyResources set in InitializeComponent. The buttons still show only images
                // because their DisplayStyle is Image.
                tsbRunWorklist.Text = Properties.Resources.IDS_STR_RUN;
                tsbStopWorklist.Text = Properties.Resources.IDS_STR_STOP;
                tsbPauseWorklist.Text = Properties.Resources.IDS_STR_PAUSE;
                tsbGenerateReport.ToolTipText = Properties.Resources.GenerateReportTooltip;
                tsMRUWorklistsCombo.ToolTipText = Properties.Resources.Worklist_MRU_ToolTip;
                tsbGenerateReport.ToolTipText = Properties.Resources.Worklist_Report_Tooltip;

                // m_SystemHelper is used only for help (AssignHelpIds here and GetAcqHelpFile in
                // HelpRequestedEventHandler). It is a separate object from m_SysHelper, which the
                // image loading, XML parsing and customer-home lookups use and which cleanUp
                // clears.
                m_SystemHelper = new PelriBex.PelriBex();
                HelpEventHandler helpHandler = new HelpEventHandler(HelpRequestedEventHandler);
                // GetXMLElement parses the embedded WorklistPane resource as XML text and returns
                // the element at the control-node XPath. It returns null when parsing or the
                // lookup fails, and then help id assignment below is skipped.
                XmlElement controlNode = GetXMLElement(Properties.Resources.WorklistPane, Properties.Resources.IDS_STR_CONTROL_NODE);
                // Registers a default QueryCanExecute handler. ToolStripButton_Click invokes the
                // event directly, and with only this handler attached every query answers true.
                QueryCanExecute += new CommandRequestHandler(WorklistPaneControl_QueryCanExecute);
                if (controlNode != null)
                {
                    // AssignHelpIds receives this control, the XML node and helpHandler, and the
                    // map it returns becomes the shared helpIDMappings that
                    // HelpRequestedEventHandler looks up.
                    helpIDMappings = m_SystemHelper.AssignHelpIds(this, controlNode, helpHandler);
                }
            }
            catch (Exception ex)
            {
                // Constructor failures are traced and not rethrown, so the pane is still created
                // even if help setup or resource text fails. In that case it may have no help ids.
                TraceMe.TraceException(1, sModule, ex.ToString());
            }
            finally
            {
                TraceMe.Exit(1, sModule);
            }
        }

        /// <summary>
        /// Default handler for the query can execute event.
        /// </summary>
        private bool WorklistPaneControl_QueryCanExecute(IVoyCommandInfo commnadInfo, out string reason)
        {
            // Accepts any command with an empty reason. This makes QueryCanExecute non-null from
            // construction onward.
            reason = string.Empty;
            return true;
        }

        /********************************** IAgtVoyConsolePane interface **************************************************/
        #region IAgtVoyConsolePane Interface
        /// <summary>
        /// Is called when worklist console is closed, do any cleanup here.
        /// </summary>
        void IAgtVoyConsolePane.ClosePane()
        {
            string sModule = "WorklistPaneControl.IAgtVoyConsolePane.ClosePane";
            TraceMe.Entry(1, sModule);
            try
            {
                // cleanUp shuts down the worklist UI, drops the COM and context references and
                // calls ShutEng. Any exception is traced and rethrown to the console.
                cleanUp();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, sModule, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, sModule);
            }
        }

        /// <summary>
        /// Execute commands on the pane.
        /// </summary>
        /// <param name="command"></param>
        /// <param name="parameters"></param>
        /// <param name="result"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        bool IAgtVoyConsolePane.ExecuteCommand(string command, object[] parameters, out object result, out string errMsg)
        {
            string sModule = "WorklistPaneControl.ExecuteCommand";
            TraceMe.Entry(1, sModule);
            // Stays true unless a case catches an exception or the command is unknown. The same
            // value is returned and passed to m_CommandEvent.
            bool bReturn = true;

            result = null;
            errMsg = null;

            try
            {
                // Set global command
                globalCommand = "WorkListPaneCommand";
                // This switch uses the console's short names (NewWorklist, OpenWorklist,
                // SaveWorklist and so on) for the main commands and the full
                // WorklistPane.OpenWorklistN names for MRU entries. Execute uses WorklistPane.*
                // ids for all of them.
                switch (command)
                {
                    case "NewWorklist":
                        try
                        {
                            NewWorklist();
                        }
                        catch (Exception ex)
                        {
                            errMsg = ex.Message;
                            bReturn = false;
                        }
                        break;

                    case "OpenWorklist":
                        string sWorklist = null;
                        try
                        {
                            // The first parameter, when present, is the path. A null array or an
                            // empty one leaves sWorklist null, and OpenWorklist then shows the
                            // file dialog.
                            if (parameters != null)
                            {
                                if (parameters.Length > 0)
                                {
                                    sWorklist = parameters[0].ToString();
                                }
                            }
                            else
                            {
                                sWorklist = null;
                            }
                            OpenWorklist(sWorklist);
                        }
                        catch (Exception ex)
                        {
                            errMsg = ex.Message;
                            bReturn = false;
                        }
                        break;

                    case "SaveWorklist":
                        {
                            // Check if SaveWorklist is allowed
                            string sReason = String.Empty;
                            // Permission is checked before the path is worked out. When it is
                            // refused the case does nothing, bReturn stays true and errMsg stays
                            // null.
                            if (m_contextInfo.CanExecuteAction("WorklistPane.SaveWorklist", out sReason))
                            {
                                string sSaveWklist = null;
                                try
                                {
                                    // Path choice: an explicit parameter wins; with no parameter
                                    // array the current file is reused; with neither, SaveWorklist
                                    // gets null and shows a Save As dialog. An empty parameter
                                    // array also leaves sSaveWklist null and leads to the dialog.
                                    if (parameters != null)
                                    {
                                        if (parameters.Length > 0)
                                        {
                                            sSaveWklist = parameters[0].ToString();
                                        }
                                    }
                                    else if (!String.IsNullOrEmpty(m_CurrentWklst))
                                    {
                                        sSaveWklist = m_CurrentWklst;
                                    }
                                    else
                                    {
                                        sSaveWklist = null;
                                    }
                                    SaveWorklist(sSaveWklist);
                                }
                                catch (Exception ex)
                                {
                                    errMsg = ex.Message;
                                    bReturn = false;
                                }
                            }
                            break;
                        }

                    case "SaveAsWorklist":
                        try
                        {
                            // Check if SaveAsWorklist is allowed
                            string sReason = String.Empty;
                            if(m_contextInfo.CanExecuteAction("WorklistPane.SaveAsWorklist", out sReason))
                            {
                                // Save As always passes null, so SaveWorklist shows the dialog
                                // even when a current file exists.
                                SaveWorklist(null);
                            }
                        }
                        catch (Exception ex)
                        {
                            errMsg = ex.Message;
                            bReturn = false;
                        }
                        break;

                    case "PauseWorklist":
                        try
                        {
                            PauseResumeWorklist();
                        }
                        catch (Exception ex)
                        {
                            errMsg = ex.Message;
                            bReturn = false;
                        }
                        break;

                    case "WorklistPane.OpenWorklist0":
                        // Load most recent worklist
                        if (!string.Equals(m_MRUWorklists[0], m_CurrentWklst)) // AIC2 C-6100
                        {
                            // Entry 0 is the loaded worklist after UpdateMRUWorklists, so it is
                            // reopened only when it differs under this exact, case-sensitive
                            // comparison. OpenWorklist also skips an unmodified reload of the same
                            // file, using a case-insensitive comparison.
                            OpenWorklist(m_MRUWorklists[0]);
                        }
                        break;

                    case "WorklistPane.OpenWorklist1":
                        // Load second most recent worklist
                        OpenWorklist(m_MRUWorklists[1]);
                        break;

                    case "WorklistPane.OpenWorklist2":
                        // Load third most recent worklist
                        OpenWorklist(m_MRUWorklists[2]);
                        break;

                    case "WorklistPane.OpenWorklist3":
                        // Load fourth most recent worklist
                        OpenWorklist(m_MRUWorklists[3]);
                        break;

                    case "WorklistPane.OpenWorklist4":
                        // Load fifth most recent worklist
                        OpenWorklist(m_MRUWorklists[4]);
                        break;

                    case "WorklistPane.OpenWorklist5":
                        // Load sixth most recent worklist
                        OpenWorklist(m_MRUWorklists[5]);
                        break;

                    case "GenerateReport":
                        // GenerateReport shows ReportException errors itself. Any other exception
                        // propagates out of ExecuteCommand before the completion event is raised.
                        this.GenerateReport();
                        break;
                        
                    case "Console.LockedMode":
                        if ((parameters != null) && (parameters.Length > 0))
                        {
                            // The flag is handed to RunWorklistEx2 on the next run. The cast
                            // throws InvalidCastException unless the parameter is a boxed bool.
                            this.m_LockedModeFlag = (bool)parameters[0];
                        }
                        break;

                    case "NoEventMessages":
                        if ((parameters != null) && (parameters.Length > 0))
                        {
                            // m_noEventMessages suppresses the informational and error message
                            // boxes in m_WklsEng_OnExecutionComplete. The console is still
                            // notified there whatever this flag holds.
                            this.m_noEventMessages = (bool)parameters[0];
                        }
                        break;

                    default:
                        // Not a defined command, try and execute it from the dynamic menu
                        if (IsWorklistMenu(command))
                        {
                            // Anything else is tried against the worklist UI's own dynamic menu.
                            // IsWorklistMenu checks the name against m_WorklistMenuItems, so
                            // InitWorklistMenuItems must already have filled that list. The entry
                            // is then selected by its display name alone, through
                            // SelectPaneDynMenu.
                            IDynamicMenu pIDynamicWklsMenu = m_WklUI as IDynamicMenu;
                            SPaneDynMenu SPaneDynMenu = new SPaneDynMenu();
                            SPaneDynMenu.m_dispName = GetWklMenuItembyName(command).DisplayName;
                            pIDynamicWklsMenu.SelectPaneDynMenu(ref SPaneDynMenu);
                        }
                        else
                        {
                            // An unknown command is answered with false and a formatted message
                            // rather than an exception.
                            errMsg = String.Format(Properties.Resources.CommandNotSupported, command);
                            bReturn = false;
                        }
                        break;
                }

                //
                // Fire event after execution completes.
                // 
                if (this.m_CommandEvent != null)
                {
                    // Raised for every command that reaches this point, successful or not,
                    // including unknown ones. An exception escaping a case skips it, because the
                    // outer catch rethrows.
                    this.m_CommandEvent(command, bReturn, result, errMsg);
                }
            }
            catch (Exception Ex)
            {
                TraceMe.TraceException(1, sModule, Ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, sModule);
            }
            return bReturn;
        }

        /// <summary>
        /// Exceute action asynchronously on the pane. Not supported by this pane.
        /// </summary>
        /// <param name="command"></param>
        /// <param name="parameters"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        bool IAgtVoyConsolePane.ExecuteCommandAsynchronously(string command, object[] parameters, out string errMsg)
        {
            // Only synchronous execution is offered, so callers get NotSupportedException.
            throw new NotSupportedException("The method or operation is not supported.");
        }

        /// <summary>
        /// Gets the current menu associated with the pane.
        /// The Menu provides hints about whether each of the possible menu items
        /// should, at this moment in time, be enabled, checked, etc.
        /// </summary>
        /// <param name="MenuItems"></param>
        void IAgtVoyConsolePane.GetCurrentMenu(out IMenuInfo[] MenuItems)
        {
            string sModule = "WorklistPaneControl.IAgtVoyConsolePane.GetCurrentMenu";
            TraceMe.Entry(1, sModule);
            MenuItems = null;

            try
            {
                // The dynamic entries are first refreshed from the worklist UI, then the list is
                // copied into a new array. The array holds the same menu item objects, so later
                // property changes show through it, but later inserts and removals do not.
                UpdateWorklistMenuItems(WorklistMenuItemStates.Update);
                MenuItems = m_WorklistPaneMenu.ToArray();
                // Clearing the flag records that the console has fetched the menu. Button, run and
                // MRU changes set it again.
                m_bMenuChanged = false;
            }
            catch (Exception ex)
            {
                // On failure the exception is traced, MenuItems stays null and the console gets no
                // menu.
                TraceMe.TraceException(1, sModule, ex);
            }
            finally
            {
                TraceMe.Exit(1, sModule);
            }
        }

        /// <summary>
        /// Gets the name of the worklist main menu.
        /// </summary>
        /// <param name="mainMenu"></param>
        void IAgtVoyConsolePane.GetDynamicMenuName(out string mainMenu)
        {
            string sModule = "WorklistPaneControl.IAgtVoyConsolePane.GetDynamicMenuName";
            TraceMe.Entry(1, sModule);
            mainMenu = null;

            try
            {
                mainMenu = Properties.Resources.IDS_WORKLIST_MAIN_MENU;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, sModule, ex);
            }
            finally
            {
                TraceMe.Exit(1, sModule);
            }
        }

        /// <summary>
        /// Save worklist settings in appstore and ask for save current worklist when pane switched.
        /// </summary>
        /// <returns></returns>
        bool IAgtVoyConsolePane.PerformClosingOperations()
        {
            string sModule = "WorklistPaneControl.IAgtVoyConsolePane.PerformClosingOperations";
            TraceMe.Entry(1, sModule);
            bool bRetval = false;

            try
            {
                // The MRU settings are written before the unsaved-changes prompt, so they are
                // stored even if the user then cancels the close.
                SaveWorklistSettings();
                // If worklist was not dirty perform closing operation.
                if (!m_WklUI.IsDirty())
                {
                    return true;
                }

                // Check if save is available
                bool bIsAllowed = false;
                if (String.IsNullOrEmpty(m_CurrentWklst))
                {
                    // Current worklist has not been saved, we must check if SaveWorklist is available
                    bIsAllowed = m_contextInfo.IsAllowedAction("WorklistPane.SaveWorklist");
                }
                else
                {
                    // We're editing a worklist, we must check if SaveAsWorklist is available
                    bIsAllowed = m_contextInfo.IsAllowedAction("WorklistPane.SaveAsWorklist");
                }

                if (!bIsAllowed)
                {
                    // Without the needed permission the pane reports it can close and does not
                    // ask, so unsaved edits are dropped.
                    return true;    // No save action
                }

                // The parent form is used as the dialog owner when one exists, otherwise this
                // control.
                IWin32Window parentControl = (this.ParentForm != null) ? (IWin32Window)this.ParentForm : this;
                DialogResult dr = DialogResult.No;
                if (m_initOptions.InstrumentMode == InstrumentMode.Online)
                {
                    // Online, no prompt is shown while the console worklist is running. dr then
                    // stays No, and the pane closes without saving.
                    if (!IsConsoleWorklistRunning())
                    {
                        dr = MessageBox.Show(parentControl,
                            Properties.Resources.SaveWorklist_OnlineConsoleClose,
                            Properties.Resources.SaveWorklistTitle,
                            MessageBoxButtons.YesNoCancel,
                            MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button3);
                    }
                }
                else
                {
                    dr = MessageBox.Show(parentControl,
                        Properties.Resources.SaveWorklist_OfflineConsoleClose,
                        Properties.Resources.SaveWorklistTitle,
                        MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button3);
                }

                // Yes saves to m_CurrentWklst, or through the Save As dialog when it is null; if
                // that dialog is cancelled the pane still closes. Cancel returns false, which
                // keeps the pane open. No and any other result let it close.
                switch (dr)
                {
                    case DialogResult.Yes:
                        SaveWorklist(m_CurrentWklst);
                        break;

                    case DialogResult.Cancel:
                        return false;

                    case DialogResult.No:
                    default:
                        break;
                }
                bRetval = true;
            }
            catch (Exception Ex)
            {
                TraceMe.TraceException(1, sModule, Ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, sModule);
            }

            return bRetval;
        }

        /// <summary>
        /// Sets the read only mode and updates the tool bar buttons.
        /// </summary>
        /// <param name="readonlyMode"></param>
        void IAgtVoyConsolePane.SetReadonlyMode(bool readonlyMode)
        {
            string sModule = "WorklistPaneControl::SetReadonlyMode";
            TraceMe.Entry(1, sModule);

            try
            {
                // The flag is set before the Enable* helpers run because each of them reads it. In
                // read-only mode they disable their buttons, and when it is cleared they
                // re-evaluate context and engine state. The report button is left as it is.
                m_readOnlyMode = readonlyMode;

                EnableNewWorklistButton(true, true);
                EnableOpenWorklistControls(true, true);
                EnableSaveWorklistButtons(true, true);
                EnableRunButton(true, true);
                EnablePauseButton(true, true);
                EnableStopButton(true, true);
            }
            catch (Exception Ex)
            {
                TraceMe.TraceException(7, sModule, Ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(7, sModule);
            }
        }

        /// <summary>
        /// Do any loading operations at startup.
        /// </summary>
        /// <param name="loadOptions"></param>
        void IAgtVoyConsolePane.PerformLoadingOperations(ILoadOptions loadOptions)
        {
            
        }
        #endregion

        #region IAgtVoyConsolePaneEvents Interface

        /// <summary>
        /// Fired when a command executed on the pane has completed.
        /// </summary>
        event PaneCommandEventHandler IAgtVoyConsolePaneEvents.CommandExecutionCompleted
        {
            // The first subscriber is wrapped in a new delegate. Later subscribers are combined
            // while holding a lock on the delegate instance current at that moment.
            add
            {
                if (m_CommandEvent != null)
                {
                    lock (m_CommandEvent)
                    {
                        m_CommandEvent += value;
                    }
                }
                else
                {
                    m_CommandEvent = new PaneCommandEventHandler(value);
                }
            }
            remove
            {
                // Removing the last handler leaves m_CommandEvent null, which ExecuteCommand
                // checks for before raising.
                if (m_CommandEvent != null)
                {
                    lock (m_CommandEvent)
                    {
                        m_CommandEvent -= value;
                    }
                }
            }
        }

        /// <summary>
        /// Fired when the pane sends data (e.g. the MRU worklists) to the console.
        /// </summary>
        event PaneToConsoleEventHandler IAgtVoyConsolePaneEvents.NotifyPaneDataChanged
        {
            add
            {
                // Same pattern as CommandExecutionCompleted. RaiseMRUWorklistUpdateEvent checks
                // for null before it raises this event.
                if (m_NotifyConsoleEvent != null)
                {
                    lock (m_NotifyConsoleEvent)
                    {
                        m_NotifyConsoleEvent += value;
                    }
                }
                else
                {
                    m_NotifyConsoleEvent = new PaneToConsoleEventHandler(value);
                }
            }
            remove
            {
                if (m_NotifyConsoleEvent != null)
                {
                    lock (m_NotifyConsoleEvent)
                    {
                        m_NotifyConsoleEvent -= value;
                    }
                }
            }
        }
        #endregion
        
        /// <summary>
        /// This method will get called by the console, when the console tells worklist
        /// pane to dispose of itself.
        /// </summary>
        void IDisposable.Dispose()
        {
            try
            {
                TraceMe.Entry(1, "WorklistPaneControl.IDisposable.Dispose");
                // Runs the same cleanUp as ClosePane. The Dispose(bool) override in the partial
                // class only disposes the components container.
                this.cleanUp();
            }
            finally
            {
                TraceMe.Exit(1, "WorklistPaneControl.IDisposable.Dispose");
            }
        }

        /// <summary>
        /// Clean up.
        /// </summary>
        private void cleanUp()
        {
            string sModule = "WorklistPaneControl.cleanUp";
            TraceMe.Entry(3, sModule);
            try
            {
                // Shutdown is called on the worklist UI before its hosting control is disposed.
                // The field is then nulled, so a second cleanUp skips the call.
                if (m_WklUI != null)
                {
                    m_WklUI.Shutdown();
                    m_WklUI = null;
                }

                m_WDM = null;
                m_Context = null;
                m_SysHelper = null;
                m_pContextInso = null;

                if (m_WorklistCtrl != null)
                {
                    // Clearing Parent removes the ActiveX host from this control's Controls
                    // collection before it is disposed.
                    m_WorklistCtrl.Parent = null;
                    m_WorklistCtrl.Dispose();
                    m_WorklistCtrl = null;
                }
                m_Context = null;
                m_SysHelper = null;
                m_pContextInso = null;
                m_WorklistCtrl = null;
                m_Layout = null;
                m_commandInfo = null;
                m_contextInfo = null;
                // ShutEng runs last, after every reference to the UI, the context and the helper
                // has been dropped.
                ShutEng();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(3, sModule, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, sModule);
            }
        }

#region Command Handlers

        /// <summary>
        /// Handle new worklist command.
        /// </summary>
        private void NewWorklist()
        {
            string sModule = "WorklistPaneControl.NewWorklist";
            TraceMe.Entry(3, sModule);
            try
            {
                // In read-only mode New does nothing, whichever path called it, and no message is
                // shown.
                if (m_readOnlyMode)
                {
                    return;
                }

                // Check if NewWorklist action is allowed.
                string sReason = String.Empty;
                // When the context refuses the action nothing happens, and sReason is not shown to
                // the user.
                if(m_contextInfo.CanExecuteAction("WorklistPane.NewWorklist", out sReason))
                {
                    try
                    {
                        // A COMException carrying WorklistUICancelledOpenOperation means the
                        // new-worklist request was cancelled. The method then returns with
                        // m_CurrentWklst and the MRU list unchanged. Any other COM error
                        // propagates.
                        m_WklUI.New();
                    }
                    catch (COMException ex)
                    {
                        if (ex.ErrorCode == WorklistUICancelledOpenOperation)
                        {
                            return;
                        }
                        throw;
                    }
                    // A new worklist has no file, so m_CurrentWklst is cleared.
                    // UpdateMRUWorklists(null) clears the combo selection and unchecks the first
                    // MRU menu entry without reordering the list, and the console is sent null
                    // instead of the list.
                    m_CurrentWklst = null;
                    UpdateMRUWorklists(null);
                    RaiseMRUWorklistUpdateEvent(null);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(3, sModule, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(3, sModule);
            }
        }

        /// <summary>
        /// Handle open worklist command. User can input a file name.
        /// If worklistFile is null a dialog opens for user to choose a 
        /// worklist file.
        /// </summary>
        /// <param name="worklistFile"></param>
        /// <returns>true if the worklist was loaded.</returns>
        private bool OpenWorklist(string worklistFile)
        {
            string sModule = "WorklistPaneControl.OpenWorklist";
            TraceMe.Entry(3, sModule);
            bool bHaveLoaded = false;
            string sWklstFile = null;

            try
            {
                // Refused in read-only mode and while m_isInInit is set. It returns false with no
                // message.
                if (m_readOnlyMode || m_isInInit) 
                { 
                    return false; 
                }
                // Skips reopening the same path (case-insensitive) when the worklist is
                // unmodified. Both paths must be non-null, because String.Equals treats null as
                // equal to null and would otherwise suppress the dialog. Example: current
                // C:\W\a.wkl, request c:\w\A.WKL, not dirty, so it returns false and touches no
                // MRU state.
                if (string.Equals(worklistFile, m_CurrentWklst, StringComparison.OrdinalIgnoreCase) &&
                    !m_WklUI.IsDirty() &&
                    !String.Equals(null, worklistFile, StringComparison.OrdinalIgnoreCase) &&
                    !String.Equals(null, m_CurrentWklst, StringComparison.OrdinalIgnoreCase))  // Try loading same file, nothing to do if not modified.
                {
                    return false; // Don't skip this AIC2 C-6100
                }

                bHaveLoaded = false;

                // Check if OpenWorklist action is allowed.
                string sReason = String.Empty;
                // If the context refuses, the method falls through and returns false without a
                // message.
                if (m_contextInfo.CanExecuteAction("WorklistPane.OpenWorklist", out sReason))
                {
                    // Parameter is null then pop up open worklist dialog.
                    if (worklistFile == null)
                    {
                        OpenFileDialog openWklst = null;
                        openWklst = new OpenFileDialog();
                        // DefaultExt and Filter limit the dialog to .wkl files.
                        openWklst.DefaultExt = "wkl";
                        openWklst.Filter = "Worklist Files (*.wkl) |*.wkl";

                        // The dialog starts in the worklists folder under the customer home, so
                        // m_CustomerHome must be set (Path.Combine throws on null).
                        // RestoreDirectory puts the working directory back after the dialog
                        // closes.
                        string sDefaultWorklistDir = Path.Combine(m_CustomerHome, "worklists");
                        if (sDefaultWorklistDir != null)
                        {
                            openWklst.InitialDirectory = sDefaultWorklistDir;
                        }
                        openWklst.RestoreDirectory = true;
                        openWklst.Multiselect = false;
                        openWklst.Title = Properties.Resources.WorklistOpenDialogTitle;
                        DialogResult dr = openWklst.ShowDialog();
                        if (DialogResult.OK == dr)
                        {
                            sWklstFile = openWklst.FileName;
                        }
                        // When the dialog is cancelled, the current worklist is moved back to the
                        // front of the MRU list and the list is republished before returning
                        // false. When nothing is loaded, UpdateMRUWorklists(null) only clears the
                        // combo selection, yet the list is still sent.
                        if (string.IsNullOrEmpty(sWklstFile))
                        {
                            UpdateMRUWorklists(m_CurrentWklst);
                            RaiseMRUWorklistUpdateEvent(m_MRUWorklists);
                            return false; // Don't skip handling this AIC2 C-6100, AIC2 C-5920
                        }
                    }
                    else
                    {
                        sWklstFile = worklistFile;
                    }
                    // Open the worklist passed as parameter
                    if (sWklstFile != null)
                    {
                        string sTempWklst = m_CurrentWklst;
                        // A missing file is reported and removed from the MRU list, and combo and
                        // menu are rebuilt before the current worklist is moved back to the front.
                        // Example: list [a, b, c] with a loaded; opening missing c leaves [a, b],
                        // with a still first.
                        if (!File.Exists(sWklstFile))
                        {
                            MessageBox.Show(String.Format(Properties.Resources.OpenWorklist_Failed, sWklstFile), Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // The match ignores case, so the entry is removed even if the
                            // requested path differs in casing.
                            int i = m_MRUWorklists.FindIndex(delegate(string s) { return String.Equals(s, sWklstFile, StringComparison.OrdinalIgnoreCase); });
                            if (i > -1)
                            {
                                m_MRUWorklists.RemoveAt(i);
                                UpdateMRUWorklistsCombobox();
                                UpdateMenu();
                                UpdateMRUWorklists(m_CurrentWklst);
                                RaiseMRUWorklistUpdateEvent(m_MRUWorklists);
                            }
                            return false;
                        }
                        else
                        {
                            try
                            {
                                // m_CurrentWklst changes only after Open succeeds, so a throwing
                                // Open leaves the previous file current.
                                m_WklUI.Open(sWklstFile);
                                m_CurrentWklst = sWklstFile;
                                bHaveLoaded = true;
                            }
                            catch (COMException cex)
                            {
                                // AIC2 C-5920
                                // If user cancels open worklist confirmation message box, 
                                // then AgtPicWorklistUI will throw an COMException with user 
                                // cancelled error code.  In this case, we just ignore it and 
                                // restore MRU combo box to its original state.
                                if (cex.ErrorCode == WorklistUICancelledOpenOperation)
                                {
                                    try
                                    {
                                        // The combo index is read before UpdateMRUWorklists resets
                                        // the selection to 0. A negative index means nothing was
                                        // selected, and the console is then sent null instead of
                                        // the list.
                                        int nOldSelectedIndex = this.tsMRUWorklistsCombo.SelectedIndex;
                                        string sOldWorklist = nOldSelectedIndex < 0 ? null : m_MRUWorklists[nOldSelectedIndex];
                                        UpdateMRUWorklists(m_CurrentWklst);

                                        if (String.IsNullOrEmpty(sOldWorklist))
                                        {
                                            RaiseMRUWorklistUpdateEvent(null);
                                        }
                                        else
                                        {
                                            RaiseMRUWorklistUpdateEvent(m_MRUWorklists);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        TraceMe.TraceException(1, sModule, ex);
                                    }
                                    return false;
                                }
                                else
                                {
                                    // Other COM errors are traced with their code and rethrown to
                                    // the outer catch, which resyncs the MRU state.
                                    TraceMe.TraceError(1, sModule, String.Format("WorklistUI failed to open worklist. ErrorCode: {0}", cex.ErrorCode));
                                    m_CurrentWklst = sTempWklst;
                                    throw;
                                }
                            }
                            // After a successful open the file moves to the front of the MRU list.
                            // The console is sent null rather than the list only when no worklist
                            // is current.
                            UpdateMRUWorklists(m_CurrentWklst);
                            if (m_CurrentWklst == null)
                            {
                                RaiseMRUWorklistUpdateEvent(null);
                            }
                            else
                            {
                                RaiseMRUWorklistUpdateEvent(m_MRUWorklists);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure still resyncs combo, menu and console with the current worklist
                // before rethrowing. Errors during that resync are only traced, so the original
                // exception is the one that escapes.
                TraceMe.TraceException(1, sModule, ex);
                try
                {
                    UpdateMRUWorklists(m_CurrentWklst);
                    if (m_CurrentWklst == null)
                    {
                        RaiseMRUWorklistUpdateEvent(null);
                    }
                    else
                    {
                        RaiseMRUWorklistUpdateEvent(m_MRUWorklists);
                    }
                }
                catch (Exception innerEx)
                {
                    TraceMe.TraceException(3, sModule, innerEx);
                }
                throw;
            }
            finally
            {
                TraceMe.Exit(3, sModule);
            }

            return bHaveLoaded; // Refined: AIC2 C-6100, AIC2 C-5920
        }

        /// <summary>
        /// Save Worklist.
        /// If worklistFile is not null worklist will be saved to a file with path worklistFile, 
        /// if worklistFile is null worklist will be saved to current worklist file and
        /// user will get a save as dialog if no current worklist file exists.
        /// </summary>
        /// <param name="worklistFile"></param>
        private void SaveWorklist(string worklistFile)
        {
            string sModule = "WorklistPaneControl.SaveWorklist";
            TraceMe.Entry(3, sModule);
            SaveFileDialog saveWorklistDlg = null;
            string sWklFile = null;

            try
            {
                // In read-only mode it returns without saving and without telling the caller.
                if (m_readOnlyMode)
                {
                    return;
                }

                // Check if worklist is in good condition.
                if (!m_WklUI.IsConsistent())
                {
                    // An inconsistent worklist is not saved, and the method returns normally.
                    return;
                }

                // Save as a worklist file
                if (string.IsNullOrEmpty(worklistFile))
                {
                    // A null or empty path means Save As, and the dialog picks the target file.
                    saveWorklistDlg = new SaveFileDialog();

                    saveWorklistDlg.DefaultExt = "wkl";
                    saveWorklistDlg.Filter = "Worklist Files (*.wkl) |*.wkl";
                    saveWorklistDlg.RestoreDirectory = true;

                    string dir = string.Empty;
                    // AIC2 C-6061
                    if (!string.IsNullOrEmpty(m_CurrentWklst))
                    {
                        try
                        {
                            // Initial folder: the current file's folder when it still exists,
                            // otherwise Worklists under the customer home. GetDirectoryName can
                            // throw on a malformed path, which the catch handles with the same
                            // fallback. Example: current D:\Old\x.wkl with D:\Old deleted gives
                            // <customer home>\Worklists\.
                            dir = Path.GetDirectoryName(m_CurrentWklst);
                            if ( !Directory.Exists( dir ) )
                                dir = Path.Combine(m_CustomerHome, "Worklists\\");
                        }
                        catch
                        {
                            dir = Path.Combine(m_CustomerHome, "Worklists\\");
                        }
                    }
                    else
                    {
                        dir = Path.Combine(m_CustomerHome, "Worklists\\");
                    }

                    if (Directory.Exists(dir))
                    {
                        // The chosen folder is used only if it exists; otherwise the dialog keeps
                        // its own default.
                        saveWorklistDlg.InitialDirectory = dir;
                    }
                    saveWorklistDlg.Title = Properties.Resources.SaveWorklistTitle;
                    DialogResult dr = saveWorklistDlg.ShowDialog();
                    if (DialogResult.OK == dr)
                    {
                        sWklFile = saveWorklistDlg.FileName;
                    }
                }
                else
                {
                    // Save current worklist
                    if (!m_WklUI.IsDirty())
                    {
                        // An explicit path is written only when the worklist is dirty, so an
                        // unmodified worklist is not copied to a different path through this
                        // route.
                        return;
                    }
                    sWklFile = worklistFile;
                }

                // Save worklist to wkl file
                if ( !string.IsNullOrEmpty( sWklFile ) )
                {
                    // The worklist UI writes the file. Only if the file then exists does it become
                    // current and move to the front of the MRU list, so a save that left no file
                    // changes no pane state.
                    m_WklUI.Save(sWklFile);
                    if (File.Exists(sWklFile))
                    {
                        // AIC2 C-6061
                        m_CurrentWklst = sWklFile;
                        UpdateMRUWorklists(m_CurrentWklst);
                        RaiseMRUWorklistUpdateEvent(m_MRUWorklists);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(3, sModule, ex);
                throw;
            }
            finally
            {
                saveWorklistDlg = null;
                TraceMe.Exit(3, "WorklistPaneControl::SaveWorklist()");
            }
        }

        /// <summary>
        /// Run worklist.
        /// </summary>
        private void RunWorklist()
        {
            TraceMe.Entry(3, "WorklistPaneControl.RunWorklist");
            try
            {
                if (m_readOnlyMode)
                {
                    return;
                }

                // Check if worklist is good and run is allowed.
                string sReason = string.Empty;
                // Both the context permission and PreRunValidate must pass. Because of the &&
                // order, validation is skipped when the context refuses.
                if (m_contextInfo.CanExecuteAction("WorklistPane.RunWorklist", out sReason) && 
                    m_WklUI.PreRunValidate())
                {
                    IVoyCommandInfo commandInfo = CreateCommandInfo("WorklistPane.RunWorklist");
                    // Started is sent to the console before the engine call. A start that fails
                    // therefore has to be answered with Completed, which the inner catch does.
                    this.OnExecutionStateChanged(commandInfo, ExecutionState.Started, null, 0, null);

                    // Marks the run as started by this pane. The engine handlers forward events to
                    // m_WklUI only while this is set, and m_WklsEng_OnExecutionComplete clears it.
                    m_RunStarted = true;

                    // Run is disabled without asking the engines, and the menu is flagged so the
                    // console refreshes it.
                    EnableRunButton(false, false);
                    m_bMenuChanged = true;

                    try
                    {
                        // The engine gets the data manager m_WDM, the locked-mode flag, and the
                        // context's compliance and security objects.
                        m_WklsEng.RunWorklistEx2(m_WDM, m_LockedModeFlag, m_contextInfo.ComplianceObject, m_contextInfo.SecurityObject);
                    }
                    catch (Exception ex)
                    {
                        TraceMe.TraceException(1, "WorklistPaneControl.RunWorklist", ex.ToString());
                        TraceMe.TraceError(1, "WorklistPaneControl.RunWorklist", "There was an exception during start of run (m_WklsEng.RunWorklistEx2) for command:" + m_commandInfo.CommandID);
                        // On a failed start, Run is re-enabled, Completed is sent with the
                        // exception text and object, and the user sees a fixed message. The
                        // exception is not rethrown.
                        EnableRunButton(true, false);
                        this.OnExecutionStateChanged(commandInfo, ExecutionState.Completed, ex.ToString(), 100, ex);

                        MessageBox.Show(Properties.Resources.RunWorklist_Failed, Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }
            }
            catch (Exception ex)
            {
                // Exceptions outside the engine call re-enable Run and disable Stop and Pause
                // before the original exception is rethrown.
                TraceMe.TraceException(1, "WorklistPaneControl.RunWorklist", ex);
                try 
                {
                    EnableRunButton(true, false);
                    EnableStopButton(false, false);
                    EnablePauseButton(false, false);
                }
                catch(Exception innerEx)
                {
                    TraceMe.TraceException(1, "WorklistPaneControl.RunWorklist", innerEx);
                }
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "WorklistPaneControl.RunWorklist");
            }
        }

        /// <summary>
        /// Stop running worklist.
        /// </summary>
        private void StopWorklist()
        {
            TraceMe.Entry(3, "WorklistPaneControl.StopWorklist");
            // Records a failed abort so the finally block leaves Stop and Pause as they are.
            bool bError = false;
            try
            {
                if (m_readOnlyMode)
                {
                    return;
                }

                // Check if stop is allowed.
                string sReason = string.Empty;
                // Stop uses the console-wide Console.Stop action id, which is also the Stop
                // button's Tag.
                if (m_contextInfo.CanExecuteAction("Console.Stop", out sReason))
                {
                    IVoyCommandInfo commandInfo = CreateCommandInfo("Console.Stop");
                    this.OnExecutionStateChanged(commandInfo, ExecutionState.Started, null, 0, null);

                    try
                    {
                        // Completed is sent as soon as the abort call returns. The end of the run
                        // itself is handled separately in m_WklsEng_OnExecutionComplete.
                        m_WklsEng.AbortExecutionEx2(m_contextInfo.ComplianceObject, m_contextInfo.SecurityObject);
                        this.OnExecutionStateChanged(commandInfo, ExecutionState.Completed, null, 100, null);
                    }
                    catch (Exception ex)
                    {
                        bError = true;
                        TraceMe.TraceException(1, "WorklistPaneControl.StopWorklist", ex.ToString());
                        TraceMe.TraceError(1, "WorklistPaneControl.StopWorklist", "There was an exception during start of run (m_WklsEng.AbortExecutionEx2) for command:" + m_commandInfo.CommandID + " (start of run).");
                        this.OnExecutionStateChanged(commandInfo, ExecutionState.Completed, Properties.Resources.Unable_To_stop_Worklsit, 100, ex);
                        MessageBox.Show(this, Properties.Resources.Unable_To_stop_Worklsit, Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception Ex)
            {
                TraceMe.TraceException(3, "WorklistPaneControl.StopWorklist", Ex);
                throw;
            }
            finally
            {
                try
                {
                    // Runs even after an early return in read-only mode or a refused action, so in
                    // those cases Stop and Pause are disabled too. Only a failed abort skips this.
                    if (!bError)
                    {
                        EnableStopButton(false, false);
                        EnablePauseButton(false, false);
                    }
                }
                catch (Exception ex2)
                {
                    TraceMe.TraceException(1, "WorklistPaneControl.StopWorklist", ex2);
                }
                TraceMe.Exit(3, "WorklistPaneControl.StopWorklist");
            }
        }

        /// <summary>
        /// Pause running worklist.
        /// </summary>
        private void PauseResumeWorklist()
        {
            string sModule = "WorklistPaneControl.PauseResumeWorklist";

            TraceMe.Entry(3, sModule);
            try
            {
                if (m_readOnlyMode)
                {
                    return;
                }

                // Check if PauseWorklist is allowed.
                string sReason = string.Empty;
                if (m_contextInfo.CanExecuteAction("WorklistPane.PauseWorklist", out sReason))
                {
                    IVoyCommandInfo commandInfo = CreateCommandInfo("WorklistPane.PauseWorklist");
                    this.OnExecutionStateChanged(commandInfo, ExecutionState.Started, null, 0, null);

                    try
                    {
                        // AIC2 C-4736.  Disable pause button.
                        EnablePauseButton(false, false);

                        // The menu is flagged before the engine call, so the console refreshes
                        // even if the call throws.
                        m_bMenuChanged = true;
                        m_WklsEng.PauseExecutionEx2(m_contextInfo.ComplianceObject, m_contextInfo.SecurityObject);
                        this.OnExecutionStateChanged(commandInfo, ExecutionState.Completed, null, 100, null);
                    }
                    catch (Exception ex)
                    {
                        // A failed pause re-enables the button and reports Completed with a fixed
                        // text and the exception. Nothing is rethrown.
                        EnablePauseButton(true, false);
                        this.OnExecutionStateChanged(commandInfo, ExecutionState.Completed, "Worklist engine call m_pWklsEng.PauseExecutionEx2 failed. Could not stop run.", 100, ex);
                    }
                    // Raised even when the pause call failed, with globalCommand as the command
                    // name and IDS_STR_TITLE in the message slot.
                    m_CommandEvent(globalCommand, true, null, Properties.Resources.IDS_STR_TITLE);
                }
            }
            catch (Exception Ex)
            {
                TraceMe.TraceException(3, sModule, Ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, sModule);
            }
        }

        /// <summary>
        /// Generate report.
        /// </summary>
        private void GenerateReport()
        {
            string sModule = "WorklistPaneControl.GenerateReport";
            TraceMe.Entry(4, sModule);


            try
            {

                // Check if Worklist report action is allowed.
                string sReason = String.Empty;
                // A refused action is only traced, and the user sees no message.
                if (m_contextInfo.CanExecuteAction("WorklistPane.GenerateReport", out sReason) == false)
                {
                    TraceMe.TraceError(4, sModule, sReason);
                    return;
                }

                //one instance per module
                m_reportManager = new RdlReportManager();
                m_reportManager.Error += new ErrorInfo(reportMgr_Error);
                m_reportManager.ReportGenerated += new ReportGenerationInfo(reportMgr_ReportGenerated);

                // get worklist options.
                IReportOptions worklistOption;
                // ShowOptions returns the options chosen for the named report. When it returns
                // false the method ends quietly, leaving m_reportManager alive and subscribed, and
                // GetReportData can then reuse it.
                bool generateReport = m_reportManager.ShowOptions(c_SupportedReportName, out worklistOption);
                if (generateReport == false)
                {
                    TraceMe.TraceInfo(4, sModule, "m_reportManager.ShowOptions(...) returns false");
                    return; // no error if user canceled. 
                }

                // The option control must be a WorklistOptionControl because the data manager is
                // set on it. A null or different control ends the method with an error box.
                IReportOptionsControl optionControl = worklistOption.AssociatedReport.GetReportOptionControl();
                if (optionControl == null)
                {
                    TraceMe.TraceError(4, sModule, "IReportOptionsControl is null");

                    string message = string.Format(Properties.Resources.WorklistReportErrorMessage, c_SupportedReportName, "IRdlReport.GetReportOptionControl() returned null instance of IReportOptionsControl.");
                    MessageBox.Show(this, message, Properties.Resources.WorklistPane_ReportErrorMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                WorklistOptionControl worklistOptionControl = optionControl as WorklistOptionControl;
                if (worklistOptionControl == null)
                {
                    TraceMe.TraceError(4, sModule, "Unable to typecaste IReportOptionsControl to WorklistOptionControl");

                    string message = string.Format(Properties.Resources.WorklistReportErrorMessage, c_SupportedReportName, "Unable to typecaste IReportOptionsControl to WorklistOptionControl");
                    MessageBox.Show(this, message, Properties.Resources.WorklistPane_ReportErrorMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Report data comes from the worklist UI (m_WklUI), not from the engine. A null
                // manager ends the method with only a trace line.
                object vWorklistDataMgr = m_WklUI.GetWorklistDataManager();
                if (vWorklistDataMgr == null)
                {
                    TraceMe.TraceError(4, sModule, "IAgtPicWorklistUI.GetWorklistDataManager returned null");
                    return;
                }
                // The as cast gives null for another COM type, and that null is stored as it is.
                // The XML provider is then pointed at the manager's temp folder before
                // GenerateReport runs.
                worklistOptionControl.WorklistDataMgr = vWorklistDataMgr as AGTPICWORKLISTLib.AgtPicWklDataManager;

                // Create the XML provider for the worklist report.
                WorklistXmlProvider worklistReport = new WorklistXmlProvider();

                // 
                // Set the Xml source to the Xml provider.
                //
                worklistReport.SetXmlSourceFilePath(worklistOption, m_reportManager.GetTempFolderPath(worklistOption.AssociatedReport)); // needs to happen before worklist options are generated

                // Generate report.
                m_reportManager.GenerateReport(worklistOption, true);
            }
            catch (ReportException ex)
            {
                // ReportException is shown to the user and swallowed. Any other exception is
                // rethrown to the caller.
                TraceMe.TraceException(1, sModule, ex);
                MessageBox.Show(this, ex.Message, Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, sModule, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(4, sModule);
            }
        }
      
        /// <summary>
        /// Called when report generation succeeded.
        /// </summary>
        /// <param name="reportOptions">Report Option object</param>
        private void reportMgr_ReportGenerated(IReportOptions reportOptions)
        {
            // Removing with new delegate instances works because delegate removal matches on
            // target and method. The manager is then disposed and cleared so the next
            // GenerateReport starts fresh.
            if (m_reportManager != null)
            {
                m_reportManager.Error -= new ErrorInfo(reportMgr_Error);
                m_reportManager.ReportGenerated -= new ReportGenerationInfo(reportMgr_ReportGenerated);
 
                m_reportManager.Dispose();
                m_reportManager = null;
            }
        }

        /// <summary>
        /// Called when report generation failed.
        /// </summary>
        /// <param name="reportOptions">Report Option object</param>
        /// <param name="error">Error</param>
        private void reportMgr_Error(IReportOptions reportOptions, Exception error)
        {
            if (m_reportManager != null)
            {
                m_reportManager.Error -= new ErrorInfo(reportMgr_Error);
                m_reportManager.ReportGenerated -= new ReportGenerationInfo(reportMgr_ReportGenerated);

                m_reportManager.Dispose();
                m_reportManager = null;
            }
            // Cleanup is the same as in reportMgr_ReportGenerated. The error box is shown
            // afterwards whether or not a manager was still held.
            MessageBox.Show(this, error.Message, Properties.Resources.WorklistPane_ReportErrorMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

#endregion

#region Configurations

        /// <summary>
        /// Initialize worklist pane menus
        /// </summary>
        private void InitializeWorklistPaneMenu()
        {
            string sModule = "WorklistPaneControl.InitializeWorklistPaneMenu";

            TraceMe.Entry(3, sModule);
            try
            {
                // Three groups of images: console images for the Run, Stop and Pause menu entries,
                // worklist images for the tool strip buttons, and the report image. Each load has
                // its own try, so one missing bitmap does not stop the others.
                Image runImage = null, pauseImage = null, stopImage = null, generateReportImage = null;

                //Icons used by console and worklist pane might be different.
                Image consoleRunImage = null, consolePauseImage = null, consoleStopImage = null;

                Image newWorklistImage = null, openWorklistImage = null, saveWorklistImage = null,
                    saveAsWorklistImage = null, runWorklistImage = null, stopWorklistImage = null, pauseWorklistImage = null;
                
                // Get the images for the worklist tool bar and worklist menu items
                try
                {
                    // GetImage loads a named bitmap through m_SysHelper. A failure is traced and
                    // leaves the variable null.
                    consoleRunImage = m_SysHelper.GetImage("ConsoleWorklistRun.bmp");
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(3, sModule, ex);
                }
                try
                {
                    consolePauseImage = m_SysHelper.GetImage("ConsolePauseRun.bmp");
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(3, sModule, ex);
                }
                try
                {
                    consoleStopImage = m_SysHelper.GetImage("ConsoleStopRun.bmp");
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(3, sModule, ex);
                }
                try
                {
                    generateReportImage = m_SysHelper.GetImage("GenerateReport.bmp");
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(3, sModule, ex);
                }

                // Icons used by worklist pane and worklist UI.
                try
                {
                    newWorklistImage = m_SysHelper.GetImage("WorklistNew.bmp");
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(3, sModule, ex);
                }
                try
                {
                    openWorklistImage = m_SysHelper.GetImage("WorklistOpen.bmp");
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(3, sModule, ex);
                }
                try
                {
                    saveWorklistImage = m_SysHelper.GetImage("WorklistSave.bmp");
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(3, sModule, ex);
                }
                try
                {
                    saveAsWorklistImage = m_SysHelper.GetImage("WorklistSaveAs.bmp");
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(3, sModule, ex);
                }
                try
                {
                    runWorklistImage = m_SysHelper.GetImage("WorklistRun.bmp");
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(3, sModule, ex);
                }
                try
                {
                    stopWorklistImage = m_SysHelper.GetImage("WorklistStop.bmp");
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(3, sModule, ex);
                }
                try
                {
                    pauseWorklistImage = m_SysHelper.GetImage("WorklistPause.bmp");
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(3, sModule, ex);
                }

                //
                // Use default images if fail to read images from customer home.
                //
                runImage = consoleRunImage;
                // The console menu images fall back to built-in resources, so runImage, pauseImage
                // and stopImage are non-null when they are saved to streams below.
                if (runImage == null)
                {
                    runImage = Resources.WorkListRun;
                }
                pauseImage = consolePauseImage;
                if (pauseImage == null)
                {
                    pauseImage = Resources.Pause;
                }
                stopImage = consoleStopImage;
                if (stopImage == null)
                {
                    stopImage = Resources.StopRun;
                }

                // Button images are replaced only when a bitmap loaded. Otherwise the images set
                // in InitializeComponent stay.
                if (newWorklistImage != null)
                {
                    tsbNewWorklist.Image = newWorklistImage;
                }
                if (openWorklistImage != null)
                {
                    tsbOpenWorklist.Image = openWorklistImage;
                }
                if (saveWorklistImage != null)
                {
                    tsbSaveWorklist.Image = saveWorklistImage;
                }
                if (saveAsWorklistImage != null)
                {
                    tsbSaveAsWorklist.Image = saveAsWorklistImage;
                }
                if (runWorklistImage != null)
                {
                    tsbRunWorklist.Image = runWorklistImage;
                }
                if (stopWorklistImage != null)
                {
                    tsbStopWorklist.Image = stopWorklistImage;
                }
                if (pauseWorklistImage != null)
                {
                    tsbPauseWorklist.Image = pauseWorklistImage;
                }
                if (generateReportImage != null)
                {
                    tsbGenerateReport.Image = generateReportImage;
                }

                // Images for the console menu items
                MemoryStream stream = new MemoryStream();
                // The three console images are written as BMP into memory streams, which are
                // attached as ImagePane to the Run, Stop and Pause entries.
                MemoryStream streamStop = new MemoryStream();
                MemoryStream streamPause = new MemoryStream();
                runImage.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
                stopImage.Save(streamStop, System.Drawing.Imaging.ImageFormat.Bmp);
                pauseImage.Save(streamPause, System.Drawing.Imaging.ImageFormat.Bmp);

                // Entries are appended in display order, so this must run once on an empty list; a
                // second call would add them again. Name is the command id the console sends back,
                // and separators use "-" as display text.
                IMenuInfo worklistMenuItem;

                // Initialize worklist menu.
                worklistMenuItem = new MenuInfo();
                worklistMenuItem.Name = "WorklistPane.NewWorklist";
                worklistMenuItem.ToolTip = Properties.Resources.NewWorklistTooltip;
                worklistMenuItem.DisplayName = Properties.Resources.IDS_NEW_MENU;
                worklistMenuItem.Checked = false;
                worklistMenuItem.Enabled = true;
                worklistMenuItem.Separator = false;
                worklistMenuItem.ImagePane = null;
                worklistMenuItem.SupportTool = false;
                m_WorklistPaneMenu.Add(worklistMenuItem);

                worklistMenuItem = new MenuInfo();
                worklistMenuItem.Name = "WorklistPane.Separator1";
                worklistMenuItem.DisplayName = "-";
                worklistMenuItem.Checked = false;
                worklistMenuItem.Enabled = true;
                worklistMenuItem.Separator = true;
                worklistMenuItem.ImagePane = null;
                worklistMenuItem.SupportTool = false;
                m_WorklistPaneMenu.Add(worklistMenuItem);

                worklistMenuItem = new MenuInfo();
                worklistMenuItem.Name = "WorklistPane.OpenWorklist";
                worklistMenuItem.ToolTip = Properties.Resources.OpenWorklistTooltip;
                worklistMenuItem.DisplayName = Properties.Resources.IDS_OPEN_MENU;
                worklistMenuItem.Checked = false;
                worklistMenuItem.Enabled = true;
                worklistMenuItem.Separator = false;
                worklistMenuItem.ImagePane = null;
                worklistMenuItem.SupportTool = false;
                worklistMenuItem.Shortcut = "Ctrl+W";
                m_WorklistPaneMenu.Add(worklistMenuItem);

                worklistMenuItem = new MenuInfo();
                worklistMenuItem.Name = "WorklistPane.SaveWorklist";
                worklistMenuItem.ToolTip = Properties.Resources.SaveWorklistTooltip;
                worklistMenuItem.DisplayName = Properties.Resources.IDS_SAVE_MENU;
                worklistMenuItem.Checked = false;
                worklistMenuItem.Enabled = true;
                worklistMenuItem.Separator = false;
                worklistMenuItem.ImagePane = null;
                worklistMenuItem.SupportTool = false;
                worklistMenuItem.Shortcut = "Ctrl+L";    // For backward compatibility!
                m_WorklistPaneMenu.Add(worklistMenuItem);

                worklistMenuItem = new MenuInfo();
                worklistMenuItem.Name = "WorklistPane.SaveAsWorklist";
                worklistMenuItem.ToolTip = Properties.Resources.SaveAsWorklistTooltip;
                worklistMenuItem.DisplayName = Properties.Resources.IDS_SAVEAS_MENU;
                worklistMenuItem.Checked = false;
                worklistMenuItem.Enabled = true;
                worklistMenuItem.Separator = false;
                worklistMenuItem.ImagePane = null;
                worklistMenuItem.SupportTool = false;
                m_WorklistPaneMenu.Add(worklistMenuItem);

                worklistMenuItem = new MenuInfo();
                worklistMenuItem.Name = "WorklistPane.Separator2";
                worklistMenuItem.DisplayName = "-";
                worklistMenuItem.Checked = false;
                worklistMenuItem.Enabled = true;
                worklistMenuItem.Separator = true;
                worklistMenuItem.ImagePane = null;
                worklistMenuItem.SupportTool = false;
                m_WorklistPaneMenu.Add(worklistMenuItem);

                worklistMenuItem = new MenuInfo();
                worklistMenuItem.Name = "WorklistPane.RunWorklist";
                worklistMenuItem.DisplayName = Properties.Resources.IDS_RUN_MENU;
                worklistMenuItem.ToolTip = Properties.Resources.RunWorklistTooltip;
                worklistMenuItem.Checked = false;
                worklistMenuItem.Enabled = true;
                worklistMenuItem.Separator = false;
                worklistMenuItem.ImagePane = stream;
                // SupportTool is true only for Run, Stop and Pause, the three entries that carry
                // images.
                worklistMenuItem.SupportTool = true;
                worklistMenuItem.Shortcut = "F4";
                m_WorklistPaneMenu.Add(worklistMenuItem);

                worklistMenuItem = new MenuInfo();
                worklistMenuItem.Name = "Console.Stop";
                worklistMenuItem.ToolTip = Properties.Resources.StopRunTooltip;
                worklistMenuItem.DisplayName = Properties.Resources.IDS_STOP_MENU;
                worklistMenuItem.Checked = false;
                // Stop and Pause start disabled. Tool_EnableChanged later copies the matching
                // button's Enabled state into them.
                worklistMenuItem.Enabled = false;
                worklistMenuItem.Separator = false;
                worklistMenuItem.ImagePane = streamStop;
                worklistMenuItem.SupportTool = true;
                worklistMenuItem.Shortcut = "Ctrl+F5";
                m_WorklistPaneMenu.Add(worklistMenuItem);

                worklistMenuItem = new MenuInfo();
                worklistMenuItem.Name = "WorklistPane.PauseWorklist";
                worklistMenuItem.ToolTip = Properties.Resources.PauseWorklistTooltip;
                worklistMenuItem.DisplayName = Properties.Resources.IDS_PAUSE_MENU;
                worklistMenuItem.Checked = false;
                worklistMenuItem.Enabled = false;
                worklistMenuItem.Separator = false;
                worklistMenuItem.ImagePane = streamPause;
                worklistMenuItem.SupportTool = true;
                worklistMenuItem.Shortcut = "Ctrl+F6";
                m_WorklistPaneMenu.Add(worklistMenuItem);

                // MRU entries follow an entry named WorklistPane.menuSeparator. UpdateMenu finds
                // the MRU block by that name, and UpdateWorklistMenuItems expects the block
                // (separator plus one entry per path) to come last.
                if (m_MRUWorklists.Count > 0)
                {
                    worklistMenuItem = new MenuInfo();
                    worklistMenuItem.Name = "WorklistPane.menuSeparator";
                    worklistMenuItem.DisplayName = "-";
                    worklistMenuItem.Checked = false;
                    worklistMenuItem.Enabled = true;
                    worklistMenuItem.Separator = true;
                    m_WorklistPaneMenu.Add(worklistMenuItem);
                    int i = 0;
                    foreach (string sworklist in m_MRUWorklists)
                    {
                        worklistMenuItem = new MenuInfo();
                        // Names end in the list index (WorklistPane.OpenWorklist0 and up), which
                        // ExecuteCommand and Execute map back to m_MRUWorklists[N]. Only entry 0,
                        // the current worklist, is checked.
                        worklistMenuItem.Name = "WorklistPane.OpenWorklist" + i;
                        string displayName = GetWorklistDisplayName(sworklist);
                        worklistMenuItem.DisplayName = displayName;
                        if (i == 0)
                        {
                            worklistMenuItem.Checked = true;
                        }
                        else
                        {
                            worklistMenuItem.Checked = false;
                        }
                        worklistMenuItem.Enabled = true;
                        worklistMenuItem.Separator = false;
                        m_WorklistPaneMenu.Add(worklistMenuItem);
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(3, sModule, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, sModule);
            }
        }

        /// <summary>
        /// Load the MRU worklist settings from the appstore.
        /// </summary>
        private void InitGlobalWorklistSettings()
        {
            string sModule = "WorklistPaneControl.InitGlobalWorklistSettings";
            TraceMe.Entry(3, sModule);
            try
            {
                string sCustomerHome = m_CustomerHome;
                // The settings live in <customer
                // home>\appstore\_default\Console\WorklistPaneSettings.xml, the same file
                // SaveWorklistSettings writes.
                string sSettingPath = System.IO.Path.Combine(sCustomerHome, "appstore\\_default\\Console\\");
                string sSettingFile = System.IO.Path.Combine(sSettingPath, "WorklistPaneSettings.xml");

                // Load application settings
                if (File.Exists(sSettingFile))
                {
                    // Read entire xml setting file content
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, external DTDs and entities referenced by the file are not
                    // fetched while it loads.
                    doc.XmlResolver = null;
                    doc.Load(sSettingFile);
                    XmlNode selectedNode=null;
                    // Select corresponding mode node to init
                    if (m_initOptions.InstrumentMode == InstrumentMode.Online)
                    {
                        // Online and offline instrument modes keep separate MRU lists under their
                        // own nodes.
                        selectedNode = doc.SelectSingleNode("//ApplicationSettings/OnlineSettings");
                    }
                    else
                    {
                        selectedNode = doc.SelectSingleNode("//ApplicationSettings/OfflineSettings");
                    }

                    // Load keys under key settings node
                    foreach (XmlNode node in selectedNode.ChildNodes)
                    {
                        // Only children with a Key attribute are examined. Within the MRUWorklists
                        // setting each child's text is one path, and empty ones are skipped. Paths
                        // are appended to whatever the list already holds, so a second call
                        // duplicates them.
                        XmlAttribute name = node.Attributes["Key"];
                        if (name != null)
                        {
                            // MRUWorklists setting
                            if (string.Equals("MRUWorklists", name.Value, StringComparison.Ordinal))
                            {
                                foreach (XmlNode child in node)
                                {
                                    if(!string.IsNullOrEmpty(child.InnerText))
                                        m_MRUWorklists.Add(child.InnerText);
                                }
                                // The first stored path becomes m_LastUsedWorklist, and the folder
                                // part of it becomes m_LastWorklistPath.
                                if (m_MRUWorklists.Count > 0)
                                {
                                    m_LastUsedWorklist = m_MRUWorklists[0];
                                    // This takes the folder part of the most recent path. Example:
                                    // "C:\\Data\\Worklists\\a.wkl" gives "C:\\Data\\Worklists". A
                                    // path with no folder separator makes Substring throw.
                                    m_LastWorklistPath = m_LastUsedWorklist.Substring(0, m_LastUsedWorklist.LastIndexOf(Path.DirectorySeparatorChar));
                                }
                            }
                        }
                    }
                    // The console is sent the list after loading, even when it is empty.
                    RaiseMRUWorklistUpdateEvent(m_MRUWorklists);
                }
                else
                {
                    // Without a settings file the list is cleared and m_LastUsedWorklist is reset.
                    // m_LastWorklistPath is left as it was.
                    m_LastUsedWorklist = null;
                    m_MRUWorklists.Clear();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(3, sModule, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, sModule);
            }
        }

        /// <summary>
        /// Save the MRU worklist settings to the appstore.
        /// </summary>
        private void SaveWorklistSettings()
        {
            string sModule = "WorklistPaneControl.SaveWorklistSettings";
            TraceMe.Entry(3, sModule);
            try
            {
                string sCustomerHome = m_CustomerHome;
                string sSettingPath = System.IO.Path.Combine(sCustomerHome, "appstore\\_default\\Console\\");
                string sSettingFile = System.IO.Path.Combine(sSettingPath, "WorklistPaneSettings.xml");

                // Create directory if not exist
                if (!Directory.Exists(sSettingPath))
                {
                    // CreateDirectory also creates missing parent folders, so the whole appstore
                    // path appears under a new customer home.
                    Directory.CreateDirectory(sSettingPath);
                }

                // Load exist file
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                if (!File.Exists(sSettingFile))
                {
                    // A missing file starts from a skeleton containing both mode nodes, so the
                    // SelectSingleNode below finds its target.
                    doc.LoadXml("<ApplicationSettings><Version>1.0</Version><OnlineSettings/><OfflineSettings/></ApplicationSettings>");
                }
                else
                {
                    doc.Load(sSettingFile);
                }

                // New a setting node
                XmlElement newSettingNode = doc.CreateElement("Setting");
                // A new Setting element with Key="MRUWorklists" is built with one Value child per
                // path, in MRU order. Example: [a, b] gives Setting Key=MRUWorklists with Value a
                // then Value b.
                XmlAttribute keyAttrNode = doc.CreateAttribute("Key");
                keyAttrNode.Value = "MRUWorklists";
                newSettingNode.Attributes.Append(keyAttrNode);
                foreach (string Worklist in m_MRUWorklists)
                {
                   XmlElement valueListNode = doc.CreateElement("Value");
                   XmlText valueNode = doc.CreateTextNode(Worklist);
                   valueListNode.AppendChild(valueNode);
                   newSettingNode.AppendChild(valueListNode);
                }

                XmlNode selectedNode = null;
                // Get selected mode node 
                if (m_initOptions.InstrumentMode == InstrumentMode.Online)
                {
                    selectedNode = doc.SelectSingleNode("//ApplicationSettings/OnlineSettings");
                }
                else
                {
                    selectedNode = doc.SelectSingleNode("//ApplicationSettings/OfflineSettings");
                }

                // Remove the existing setting node
                if (selectedNode.HasChildNodes)
                {
                    // Only the first MRUWorklists setting is removed. The break also ends the
                    // enumeration right after RemoveChild, because the child list being enumerated
                    // has just changed.
                    foreach (XmlNode node in selectedNode.ChildNodes)
                    {
                        XmlAttribute attribute = node.Attributes["Key"];
                        if (attribute.Value=="MRUWorklists")
                        {
                            selectedNode.RemoveChild(node);
                            break;
                        }
                    }
                }
                

                // The new setting is appended last in the mode node and the whole document is
                // saved, so settings with other keys are kept.
                selectedNode.AppendChild(newSettingNode);
                // Save result to file sSettingFile
                doc.Save(sSettingFile);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, sModule, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, sModule);
            }
        }

        /// <summary>
        /// Moves a path to the front of the MRU list and rebuilds the combo and menu. A null or
        /// empty path instead clears the combo selection and unchecks the first MRU menu entry,
        /// leaving the list unchanged.
        /// </summary>
        private void UpdateMRUWorklists(string worklist)
        {
            string sModule = "WorklistPaneControl.UpdateMRUWorklists.";
            TraceMe.Entry(5, sModule);
            try
            {
                if (!string.IsNullOrEmpty(worklist))
                {
                    // IndexOf is case-sensitive, so the same file in different casing becomes a
                    // separate entry. An existing entry is moved to the front; a new one first
                    // evicts index 5 when six or more are stored. Example: [a,b,c,d,e,f] plus g
                    // gives [g,a,b,c,d,e]; [a,b,c] plus c gives [c,a,b].
                    int i = m_MRUWorklists.IndexOf(worklist);
                    if (-1 != i)
                    {
                        m_MRUWorklists.RemoveAt(i);
                    }
                    else if (m_MRUWorklists.Count >= 6)
                    {
                        m_MRUWorklists.RemoveAt(5);
                    }
                    m_MRUWorklists.Insert(0, worklist);

                    UpdateMRUWorklistsCombobox();
                    if(tsMRUWorklistsCombo.Items.Count > 0)
                    {
                        // The handler is detached while index 0 is selected, so selecting the
                        // current worklist from code does not call OpenWorklist again.
                        tsMRUWorklistsCombo.SelectedIndexChanged -= tsMRUWorklistsCombo_SelectedIndexChanged;
                        tsMRUWorklistsCombo.SelectedIndex = 0;
                        tsMRUWorklistsCombo.SelectedIndexChanged += tsMRUWorklistsCombo_SelectedIndexChanged;
                    }
                    UpdateMenu();
                }
                else
                {
                    // Setting -1 here can raise SelectedIndexChanged, and the handler ignores
                    // index -1.
                    tsMRUWorklistsCombo.SelectedIndex = -1;
                    tsMRUWorklistsCombo.Text = "";

                    foreach (IMenuInfo menuItem in m_WorklistPaneMenu)
                    {
                        if (string.Equals(menuItem.Name, "WorklistPane.OpenWorklist0"))
                        {
                            menuItem.Checked = false;
                            m_bMenuChanged = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(5, sModule, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, sModule);
            }
        }

        /// <summary>
        /// Rebuilds the combo from m_MRUWorklists with the change handler detached. The finally
        /// block re-attaches it even when filling throws.
        /// </summary>
        private void UpdateMRUWorklistsCombobox()
        {
            string sModule = "WorklistPaneControl.UpdateMRUWorklistsCombobox";
            TraceMe.Entry(5, sModule);
            try
            {
                tsMRUWorklistsCombo.SelectedIndexChanged -= tsMRUWorklistsCombo_SelectedIndexChanged;
                try
                {
                    tsMRUWorklistsCombo.Items.Clear();
                    // tsMRUWorklistsCombo_SelectedIndexChanged indexes m_MRUWorklists with the
                    // combo's SelectedIndex, so the items passed here must keep the list order.
                    tsMRUWorklistsCombo.ShowOnlyFileName = true;
                    tsMRUWorklistsCombo.MRUList = m_MRUWorklists.ToArray();
                }
                finally
                {
                    tsMRUWorklistsCombo.SelectedIndexChanged += tsMRUWorklistsCombo_SelectedIndexChanged;
                }
            }
            catch (Exception Ex)
            {
                TraceMe.TraceException(5, sModule, Ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(5, sModule);
            }
        }

        private void UpdateMenu()
        {
            string sModule = "WorklistPaneControl.UpdateMenu";
            TraceMe.Entry(5, sModule);
            try
            {
                // When the separator is found, iLoc ends at its index. With an empty menu iLoc
                // stays -1 and the method returns.
                int iLoc = -1;
                bool bExists = false;
                foreach (IMenuInfo menuItem in m_WorklistPaneMenu)
                {
                    iLoc++;
                    if (string.Equals(menuItem.Name, "WorklistPane.menuSeparator"))
                    {
                        bExists = true;
                        break;
                    }
                }
                if (!(-1 < iLoc))
                {
                    return;
                }
                // When the separator was found and no paths are left, the separator and everything
                // after it are removed.
                if (m_MRUWorklists.Count <= 0)
                {
                    // No MRU worklists left, remove the MRU entries from the menu
                    while (iLoc < m_WorklistPaneMenu.Count)
                    {
                        m_WorklistPaneMenu.RemoveAt(iLoc);
                    }
                    m_bMenuChanged = true;
                    return;
                }
                // Otherwise every entry after the separator is dropped and re-created, so entry
                // names restart at WorklistPane.OpenWorklist0 and follow the list's current order.
                int i2 = iLoc + 1;
                while (i2 < m_WorklistPaneMenu.Count)
                {
                    m_WorklistPaneMenu.RemoveAt(i2);
                }
                int v = 0;
                IMenuInfo worklistMenuItem = null;

                // A missing separator is appended first, giving the same layout
                // InitializeWorklistPaneMenu builds.
                if (!bExists)
                {
                    worklistMenuItem = new MenuInfo();
                    worklistMenuItem.Name = "WorklistPane.menuSeparator";
                    worklistMenuItem.DisplayName = "-";
                    worklistMenuItem.Checked = false;
                    worklistMenuItem.Enabled = true;
                    worklistMenuItem.Separator = true;
                    m_WorklistPaneMenu.Add(worklistMenuItem);
                }
                foreach (string sworklist in m_MRUWorklists)
                {
                    worklistMenuItem = new MenuInfo();
                    worklistMenuItem.Name = "WorklistPane.OpenWorklist" + v;
                    string displayName = GetWorklistDisplayName(sworklist);
                    worklistMenuItem.DisplayName = displayName;
                    if (v == 0)
                    {
                        worklistMenuItem.Checked = true;
                    }
                    else
                    {
                        worklistMenuItem.Checked = false;
                    }
                    worklistMenuItem.Enabled = true;
                    worklistMenuItem.Separator = false;
                    m_WorklistPaneMenu.Add(worklistMenuItem);
                    v++;
                }
                m_bMenuChanged = true;
            }
            catch (Exception Ex)
            {
                TraceMe.TraceException(5, sModule, Ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, sModule);
            }
        }

        /// <summary>
        /// Extract worklist name from worklist path.
        /// </summary>
        /// <param name="worklist"></param>
        /// <returns></returns>
        private string GetWorklistDisplayName(string worklist)
        {
            string module = "WorklistPaneControl.GetWorklistDisplayName";
            TraceMe.Entry(5, module);
            try
            {
                string displayName = null;
                // The Worklists folder is taken from m_SysHelper.GetCustomerHome(), not from
                // m_CustomerHome.
                string wklsFolder = Path.Combine(m_SysHelper.GetCustomerHome(), "Worklists\\");
                bool bFound = false;
                // Paths under that folder are shown in full. Others are shortened to the first two
                // segments, an ellipsis and the file name. Example: D:\Data\Proj\Sub\x.wkl splits
                // into D:, Data, Proj, Sub, x.wkl and gives D:\Data\...\x.wkl.
                bFound = worklist.StartsWith(wklsFolder);
                if (!bFound)
                {
                    string[] searchStrings = null;
                    // A path without a backslash splits into one element, so index 1 throws and
                    // the catch returns an empty display name.
                    searchStrings = worklist.Split('\\');

                    displayName += searchStrings[0] + "\\" + searchStrings[1] + "\\...";
                    displayName += worklist.Substring(worklist.LastIndexOf("\\"));
                }
                else
                {
                    displayName = worklist;
                }

                return displayName;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(5, module, ex);
                return string.Empty;
            }
            finally
            {
                TraceMe.Exit(5, module);
            }
        }

#endregion

#region Private Methods

        /// <summary>
        /// Lowers the runtime callable wrapper's reference count only for real COM objects. Null
        /// and managed objects are ignored.
        /// </summary>
        private static void ReleaseComObject(object comObject)
        {
            // Release COM objects.
            if ((comObject != null) && System.Runtime.InteropServices.Marshal.IsComObject(comObject))
                System.Runtime.InteropServices.Marshal.ReleaseComObject(comObject); 
        }

        /// <summary>
        /// Check if worklist engine is running worklist now.
        /// Returns false when the check fails, so that a valid paused run is not stopped.
        /// </summary>
        /// <returns></returns>
        private bool IsConsoleWorklistRunning()
        {
            TraceMe.Entry(5, "WorklistPaneControl.IsConsoleWorklistRunning");
            object wdx = null;
            bool bIsConsoleWorklistRuning = false;

            try
            {
                // AIC2 C-6194
                if (m_WklsEng == null)
                {
                    return false;
                }

                // Get containing WDM.
                wdx = m_WklsEng.GetWorklistDataManager();
                // True only when the engine is running and reports that its own data manager is
                // the running worklist. Without a manager the answer is false.
                if (wdx != null && 
                    m_WklsEng != null)
                {
                    if (m_WklsEng.IsRunning())
                    {
                        bIsConsoleWorklistRuning = m_WklsEng.IsThisWorklistRunning(wdx);
                    }
                    else
                    {
                        bIsConsoleWorklistRuning = false;
                    }
                }
                else
                {
                    // AIC2 C-6194
                    bIsConsoleWorklistRuning = false;
                }
            }
            catch (COMException Ex)
            {
                // Only COMException is caught, and it leaves the result false. Other exceptions
                // propagate after the finally block.
                TraceMe.TraceException(1, "WorklistPaneControl.IsConsoleWorklistRunning", Ex);
            }
            finally
            {
                // The data manager fetched above is released here on every exit path, including
                // the early return for a null engine, where wdx is still null.
                ReleaseComObject(wdx);
                TraceMe.Exit(5, "WorklistPaneControl.IsConsoleWorklistRunning");
            }
            return bIsConsoleWorklistRuning;
        }

        private bool IsConsoleSampleRunning()
        {
            TraceMe.Entry(5, "WorklistPaneControl.IsConsoleSampleRunning");

            // Check sample pane's state.
            object sdx = null;
            try
            {
                // AIC2 C-6194
                if (m_WklsEng == null)
                {
                    return false;
                }

                // Get the current acquisition sample info
                object vTrayIndex; string vTrayName;
                // Decides from the engine's current acquisition sample. With no tray index, any
                // non-empty tray name counts as running; with an index, only a value that parses
                // to -1 counts. Example: index null with name Tray1 gives true; index 5 gives
                // false.
                m_WklsEng.GetCurrentAcquisitionSampleInfo2(out vTrayIndex, out vTrayName);

                // No tray index, check the tray name.
                if (vTrayIndex == null)
                {
                    return !string.IsNullOrEmpty(vTrayName);
                }

                // Current sample run is in Status Running, running but paused, or vial equilibrating.
                string sTrayIndex = vTrayIndex.ToString();
                int iTrayIndex;
                if (Int32.TryParse(sTrayIndex, out iTrayIndex) &&
                    iTrayIndex == -1)
                {
                    return true;
                }
            }
            catch (COMException Ex)
            {
                TraceMe.TraceException(1, "WorklistPaneControl.IsConsoleSampleRunning", Ex);
            }
            finally
            {
                ReleaseComObject(sdx);
                TraceMe.Exit(5, "SampleRunControl.IsConsoleSampleRunning");
            }

            // COM failures and every other outcome fall through to false.
            return false;
        }

        #region Console Event Handling
        /******************************** supporting methods for console developed for acquisition ***********************/

        /// <summary>
        /// Apply context to pane.
        /// </summary>
        /// <param name="context"></param>
        private void ApplyContext(IAgtVoyContextInfo context)
        {
            string sModule = "WorklistPaneControl.ApplyContext";
            TraceMe.Entry(3, sModule);
            try
            {
                // Throw exception if empty _context
                if (context == null)
                {
                    // A null context is rejected with a warning-type user message before any state
                    // changes, so m_CurrentContextName keeps its old value.
                    throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Warning, Properties.Resources.IDS_CONTEXT_OBJECT_NULL), unchecked((int)0x80040FA1));
                }

                m_CurrentContextName = context.Name;

                // Enable create new worklist button if context is online or offline.
                EnableNewWorklistButton(true, true);
                // Enable open worklist control if context is online or offline.
                EnableOpenWorklistControls(true, true);
                // Enable save worklist button if context is online or offline.
                EnableSaveWorklistButtons(true, true);
                // Enable run buton if context is online and no other worklist is running.
                EnableRunButton(true, true);
                // Enable stop & pause button if worklist is running.
                EnableStopButton(true, true);
                EnablePauseButton(true, true);
                // Enable generate report button.
                EnableGenerateReportButton(true);

                // Notify sample run pane current execution state.
                bool bWklstRunning = IsConsoleWorklistRunning();
                // If a console worklist is already running when the context is applied, the pane
                // adopts it. m_RunStarted is set so engine events reach the UI, and the menu is
                // flagged.
                if (bWklstRunning)
                {// If there is a worklist running.
                    m_bMenuChanged = true;
                    m_RunStarted = true;

                    m_commandInfo = new CommandInfo();
                    // Get Worklist pane run action descriptor.
                    IContextActionInfo actionInfoWorklist = context.GetActionInfo("WorklistPane.RunWorklist");
                    // We must notify the console about the state of the RunWorklist action.
                    if (actionInfoWorklist != null)
                    {
                        // Started is sent only if the context defines the RunWorklist action.
                        // CreateCommandInfo takes id and owner from that action's descriptor.
                        IVoyCommandInfo commandInfo = CreateCommandInfo("WorklistPane.RunWorklist");
                        this.OnExecutionStateChanged(commandInfo, ExecutionState.Started, null, 0, null);
                    }
                    else
                    {
                        TraceMe.TraceWarning(1, sModule, "Failed to get contextActionInfo for action: WorklistPane.RunWorklist");
                    }
                }
            }
            catch (Exception Ex)
            {
                TraceMe.TraceException(3, sModule, Ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, sModule);
            }
        }

        private void RaiseMRUWorklistUpdateEvent(object EventParams)
        {
            if (m_NotifyConsoleEvent != null)
            {
                // Sends the MRU payload to the console with source WorklistPane and key MRU.
                // Callers pass either m_MRUWorklists itself or null.
                m_NotifyConsoleEvent("WorklistPane", "MRU", EventParams);
            }
        }
        
        /// <summary>
        /// Enables or disables the new, open and save worklist controls.
        /// </summary>
        private void EnableDisableButtons(bool isEnable, bool checkRunStateOnEngines)
        {
            string sModule = "WorklistPaneControl.EnableDisableButtons";
            TraceMe.Entry(2, sModule);
            try
            {
                // Applies one enable request to Open, New and Save, in that order. Run, Stop,
                // Pause and Report are set separately by callers.
                EnableOpenWorklistControls(isEnable, checkRunStateOnEngines);
                EnableNewWorklistButton(isEnable, checkRunStateOnEngines);
                EnableSaveWorklistButtons(isEnable, checkRunStateOnEngines);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(2, sModule, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, sModule);
            }
        }

        private bool IsWorklistMenu(string command)
        {
            string sModule = "WorklistPaneControl.IsWorklistMenu";
            TraceMe.Entry(2, sModule);
            bool bIsWorklistMenu = false;
            try
            {
                // Exact, case-sensitive match on Name. If m_WorklistMenuItems is still null the
                // loop throws NullReferenceException, which is traced and rethrown.
                foreach (WorklistMenuItem menu in m_WorklistMenuItems)
                {
                    if (command == menu.Name)
                    {
                        bIsWorklistMenu = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(2, sModule, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, sModule);
            }

            return bIsWorklistMenu;
        }

        private void InitWorklistMenuItems()
        {
            string sModule = "WorklistPaneControl.InitWorklistMenuItems";
            TraceMe.Entry(2, sModule);

            // The list is replaced rather than appended to, so calling this again resets it.
            m_WorklistMenuItems = new List<WorklistMenuItem>();

            try
            {
                // A struct local must have every field assigned before it is passed to Add, so
                // each block sets all three. The ids match the WKLP.* cases in Execute one for
                // one.
                WorklistMenuItem addMultipleSamples;
                addMultipleSamples.Name = "WKLP.AddMultipleSamples";
                addMultipleSamples.DisplayName = WorklistMenuResources.IDS_STR_MNU_ADDMULTISAMPLES;
                addMultipleSamples.ToolTip = WorklistMenuResources.IDS_STR_MNU_TT_ADDMULTISAMPLES;
                m_WorklistMenuItems.Add(addMultipleSamples);

                WorklistMenuItem addSample;
                addSample.Name = "WKLP.AddSample";
                addSample.DisplayName = WorklistMenuResources.IDS_STR_MNU_ADDSAMPLE;
                addSample.ToolTip = WorklistMenuResources.IDS_STR_MNU_TT_ADDSAMPLE;
                m_WorklistMenuItems.Add(addSample);

                WorklistMenuItem insertSample;
                insertSample.Name = "WKLP.InsertSample";
                insertSample.DisplayName = WorklistMenuResources.IDS_STR_MNU_INSERTSAMPLE;
                insertSample.ToolTip = WorklistMenuResources.IDS_STR_MNU_TT_INSERTSAMPLE;
                m_WorklistMenuItems.Add(insertSample);

                WorklistMenuItem addScript;
                addScript.Name = "WKLP.AddScript";
                addScript.DisplayName = WorklistMenuResources.IDS_STR_MNU_ADDSCRIPT;
                addScript.ToolTip = WorklistMenuResources.IDS_STR_MNU_TT_ADDSCRIPT;
                m_WorklistMenuItems.Add(addScript);

                WorklistMenuItem insertScript;
                insertScript.Name = "WKLP.InsertScript";
                insertScript.DisplayName = WorklistMenuResources.IDS_STR_MNU_INSERTSCRIPT;
                insertScript.ToolTip = WorklistMenuResources.IDS_STR_MNU_TT_INSERTSCRIPT;
                m_WorklistMenuItems.Add(insertScript);

                WorklistMenuItem deleteRow;
                deleteRow.Name = "WKLP.DeleteRow";
                deleteRow.DisplayName = WorklistMenuResources.IDS_STR_MNU_DELETEROWS;
                deleteRow.ToolTip = WorklistMenuResources.IDS_STR_MNU_TT_DELETEROWS;
                m_WorklistMenuItems.Add(deleteRow);

                WorklistMenuItem addReplicateRow;
                addReplicateRow.Name = "WKLP.AddReplicateRow";
                addReplicateRow.DisplayName = WorklistMenuResources.IDS_STR_MNU_ADDREPLICATE;
                addReplicateRow.ToolTip = WorklistMenuResources.IDS_STR_MNU_TT_ADDREPLICATE;
                m_WorklistMenuItems.Add(addReplicateRow);

                WorklistMenuItem addColumn;
                addColumn.Name = "WKLP.AddColumn";
                addColumn.DisplayName = WorklistMenuResources.IDS_STR_MNU_ADDCOLUMNS;
                addColumn.ToolTip = WorklistMenuResources.IDS_STR_MNU_TT_ADDCOLUMNS;
                m_WorklistMenuItems.Add(addColumn);

                WorklistMenuItem insertColumn;
                insertColumn.Name = "WKLP.InsertColumn";
                insertColumn.DisplayName = WorklistMenuResources.IDS_STR_MNU_INSERTCOLUMNS;
                insertColumn.ToolTip = WorklistMenuResources.IDS_STR_MNU_TT_INSERTCOLUMNS;
                m_WorklistMenuItems.Add(insertColumn);

                WorklistMenuItem deleteColumn;
                deleteColumn.Name = "WKLP.DeleteColumn";
                deleteColumn.DisplayName = WorklistMenuResources.IDS_STR_MNU_DELETECOLUMNS;
                deleteColumn.ToolTip = WorklistMenuResources.IDS_STR_MNU_TT_DELETECOLUMNS;
                m_WorklistMenuItems.Add(deleteColumn);

                WorklistMenuItem modifyColumn;
                modifyColumn.Name = "WKLP.ModifyColumn";
                modifyColumn.DisplayName = WorklistMenuResources.IDS_STR_MNU_MODIFYCOLUMNS;
                modifyColumn.ToolTip = WorklistMenuResources.IDS_STR_MNU_TT_MODIFYCOLUMNS;
                m_WorklistMenuItems.Add(modifyColumn);

                WorklistMenuItem showHideColumn;
                showHideColumn.Name = "WKLP.ShowHideColumn";
                showHideColumn.DisplayName = WorklistMenuResources.IDS_STR_MNU_SHOWHIDECOLUMNS;
                showHideColumn.ToolTip = WorklistMenuResources.IDS_STR_MNU_TT_SHOWHIDECOLUMNS;
                m_WorklistMenuItems.Add(showHideColumn);

                WorklistMenuItem addWorklist;
                addWorklist.Name = "WKLP.AppendWorklist";
                addWorklist.DisplayName = WorklistMenuResources.IDS_STR_MNU_ADDWORKLIST;
                addWorklist.ToolTip = WorklistMenuResources.IDS_STR_MNU_TT_ADDWORKLIST;
                m_WorklistMenuItems.Add(addWorklist);

                WorklistMenuItem worklistRunParameters;
                worklistRunParameters.Name = "WKLP.WorklistParameters";
                worklistRunParameters.DisplayName = WorklistMenuResources.IDS_STR_MNU_WORKLISTRUNPARAMETERS;
                worklistRunParameters.ToolTip = WorklistMenuResources.IDS_STR_MNU_TT_WORKLISTRUNPARAMETERS;
                m_WorklistMenuItems.Add(worklistRunParameters);

                WorklistMenuItem generateWorklistReport;
                generateWorklistReport.Name = "WKLP.WorklistReport";
                generateWorklistReport.DisplayName = WorklistMenuResources.IDS_STR_MNU_WORKLISTREPORT;
                generateWorklistReport.ToolTip = WorklistMenuResources.IDS_STR_MNU_WORKLISTREPORT;
                m_WorklistMenuItems.Add(generateWorklistReport);

                WorklistMenuItem importWorklist;
                importWorklist.Name = "WKLP.Import";
                importWorklist.DisplayName = WorklistMenuResources.IDS_STR_MNU_IMPORTWORKLIST;
                importWorklist.ToolTip = WorklistMenuResources.IDS_STR_MNU_TT_IMPORTWORKLIST;
                m_WorklistMenuItems.Add(importWorklist);

                WorklistMenuItem trackExecution;
                trackExecution.Name = "WKLP.TrackExec";
                trackExecution.DisplayName = WorklistMenuResources.IDS_STR_MNU_TRACKWORKLISTRUN;
                trackExecution.ToolTip = WorklistMenuResources.IDS_STR_MNU_TT_TRACKWORKLISTRUN;
                m_WorklistMenuItems.Add(trackExecution);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(2, sModule, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, sModule);
            }
        }

        private void UpdateWorklistMenuItems(WorklistMenuItemStates menuState)
        {
            string sModule = "WorklistPaneControl.UpdateWorklistMenuItems";
            // The cast and the UpdatePaneDynMenu call sit before the try, so failures there skip
            // the trace-and-rethrow below and propagate directly.
            IDynamicMenu pIDynamicWklsMenu = m_WklUI as IDynamicMenu;
            TraceMe.Entry(2, sModule);

            // Returns the worklist UI's current dynamic entries, each with a display name and a
            // status, cast below to SPaneDynMenu[].
            Array pdynaMenuPaneArray = pIDynamicWklsMenu.UpdatePaneDynMenu(true);

            try
            {
                SPaneDynMenu[] paneDynMenuArray = (SPaneDynMenu[])(pdynaMenuPaneArray);
                int count = 0;

                //
                // Insert some extra entries for custom menu here which we will put at the end of 
                // the "original" menu items. We need a separator, though!
                //
                if (m_MRUWorklists.Count > 0)
                {
                    // count is the insertion point just before the MRU block, which is the
                    // separator plus one entry per path. Example: 9 fixed entries plus separator
                    // and 3 paths make 13; 13 - 3 - 1 = 9, the separator's index.
                    count = m_WorklistPaneMenu.Count - m_MRUWorklists.Count - 1;
                }
                else
                {
                    count = m_WorklistPaneMenu.Count;
                }

                //
                // Initialize worklist menu.
                //
                if (menuState == WorklistMenuItemStates.Initialize)
                {
                    // Initialize adds a Separator3 entry and then one entry per named dynamic
                    // item, each inserted at count so they stay in order ahead of the MRU block. A
                    // second Initialize would insert them again.
                    IMenuInfo worklistMenuItem = new MenuInfo();
                    worklistMenuItem.Name = "WorklistPane.Separator3";
                    worklistMenuItem.DisplayName = "-";
                    worklistMenuItem.Checked = false;
                    worklistMenuItem.Enabled = true;
                    worklistMenuItem.Separator = true;
                    worklistMenuItem.ImagePane = null;
                    worklistMenuItem.SupportTool = false;
                    // insert it at the end of the standard entries, e.g. somewhere near the end of the list
                    m_WorklistPaneMenu.Insert(count, worklistMenuItem);
                    count++;

                    foreach (SPaneDynMenu paneMenu in paneDynMenuArray)
                    {
                        worklistMenuItem = new MenuInfo();
                        // Entries with an empty display name are skipped. Name and tooltip are
                        // looked up by display name, so an unknown display name yields a null name
                        // and tooltip.
                        if (paneMenu.m_dispName != string.Empty)
                        {
                            WorklistMenuItem menu = GetWklMenuItembyDispName(paneMenu.m_dispName);
                            worklistMenuItem.DisplayName = paneMenu.m_dispName;
                            worklistMenuItem.Name = menu.Name;
                            worklistMenuItem.ToolTip = menu.ToolTip;

                            worklistMenuItem.Separator = false;
                            worklistMenuItem.ImagePane = null;
                            worklistMenuItem.SupportTool = false;
                            // Status mapping: unchecked gives enabled and unchecked; disabled
                            // gives unchecked and disabled; checked gives checked and enabled. Any
                            // other value leaves Checked and Enabled unset here.
                            EnumDynMenuStatus menuItemStatus = (EnumDynMenuStatus)paneMenu.m_status;
                            switch (menuItemStatus)
                            {
                                case EnumDynMenuStatus.dmenuUnchecked:
                                    worklistMenuItem.Checked = false;
                                    worklistMenuItem.Enabled = true;
                                    break;

                                case EnumDynMenuStatus.dmenuDisabled:
                                    worklistMenuItem.Checked = false;
                                    worklistMenuItem.Enabled = false;
                                    break;

                                case EnumDynMenuStatus.dmenuChecked:
                                    worklistMenuItem.Checked = true;
                                    worklistMenuItem.Enabled = true;
                                    break;
                            }
                            // put the new item in the MenuInfo again
                            m_WorklistPaneMenu.Insert(count, worklistMenuItem);
                            count++;
                            m_bMenuChanged = true;
                        }
                    }
                }

                //
                // Update from engine provided dynamic menu.
                //
                if (menuState == WorklistMenuItemStates.Update)
                {
                    // Update matches by exact display name across the whole menu and applies the
                    // same mapping. m_bMenuChanged is set even when nothing matched.
                    foreach (SPaneDynMenu paneMenu in paneDynMenuArray)
                    {
                        foreach (IMenuInfo menuItem in m_WorklistPaneMenu)
                        {
                            if (string.Equals(paneMenu.m_dispName, menuItem.DisplayName, StringComparison.Ordinal))
                            {
                                EnumDynMenuStatus menuItemStatus = (EnumDynMenuStatus)paneMenu.m_status;
                                switch (menuItemStatus)
                                {
                                    case EnumDynMenuStatus.dmenuUnchecked:
                                        menuItem.Checked = false;
                                        menuItem.Enabled = true;
                                        break;

                                    case EnumDynMenuStatus.dmenuDisabled:
                                        menuItem.Checked = false;
                                        menuItem.Enabled = false;
                                        break;

                                    case EnumDynMenuStatus.dmenuChecked:
                                        menuItem.Checked = true;
                                        menuItem.Enabled = true;
                                        break;
                                }
                            }
                        }
                    }
                    m_bMenuChanged = true;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(2, sModule, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, sModule);
            }
        }

        private WorklistMenuItem GetWklMenuItembyDispName(string displayname)
        {
            string sModule = "WorklistPaneControl.UpdateWorklistMenuItems";
            TraceMe.Entry(2, sModule);

            WorklistMenuItem wklMenuItem=new WorklistMenuItem();
            try
            {
                foreach (WorklistMenuItem menu in m_WorklistMenuItems)
                {
                    // Linear search on DisplayName. With no match, a default WorklistMenuItem with
                    // null fields is returned.
                    if (displayname == menu.DisplayName)
                    {
                        wklMenuItem = menu;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(2, sModule, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, sModule);
            }

            return wklMenuItem;
        }

        private WorklistMenuItem GetWklMenuItembyName(string name)
        {
            string sModule = "WorklistPaneControl.GetWklMenuItembyName";
            TraceMe.Entry(2, sModule);

            WorklistMenuItem wklMenuItem = new WorklistMenuItem();
            try
            {
                foreach (WorklistMenuItem menu in m_WorklistMenuItems)
                {
                    // Linear search on Name, exact and case-sensitive. With no match, a default
                    // item with a null DisplayName is returned.
                    if (name == menu.Name)
                    {
                        wklMenuItem = menu;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(2, sModule, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, sModule);
            }

            return wklMenuItem;
        }

        private bool GetMenuItemIndex(IMenuInfo menuItem)
        {
            bool bMenuItemExists = false;
            string sModule = "WorklistPaneControl.GetMenuItemIndex";
            TraceMe.Entry(2, sModule);
            try
            {
                foreach (IMenuInfo mItem in m_WorklistPaneMenu)
                {
                    // Returns true when m_WorklistPaneMenu already holds an entry with the same
                    // Name, compared exactly.
                    if (menuItem.Name == mItem.Name)
                    {
                        bMenuItemExists = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(2, sModule, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, sModule);
            }

            return bMenuItemExists;
        }

        private void LoadTemplate()
        {
            string sModule = "WorklistPaneControl.loadTemplate";
            TraceMe.Entry(1, sModule);
            // The template path is fixed at <customer home>\Worklist Templates\default.wkt. It is
            // built before the try, so a null m_CustomerHome throws without the trace below.
            string TemplateFile = Path.Combine(m_CustomerHome, "Worklist Templates\\default.wkt");
            try
            {
                m_WklUI.NewWorklistTemplate(TemplateFile);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(3, sModule, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, sModule);
            }
        }
#endregion
        /// <summary>
        /// Enable/disable the run button if enableButton is true/false. When enableButton 
        /// is false the run button is disabled regardless mode, else when mode is online 
        /// run button is only enabled when system is ready and not running when 
        /// checkRunStateOnEngines is true, also a run action must be available in current 
        /// context. When mode is offline the run button is hidden.
        /// </summary>
        /// <param name="enableButton"></param>
        /// <param name="checkRunStateOnEngines"></param>
        private void EnableRunButton(bool enableButton, bool checkRunStateOnEngines)
        {
            TraceMe.Entry(3, "WorklistPaneControl.EnableRunButton");
            try
            {
                // A false request skips every check and leaves Visible as it is.
                if (enableButton == false)
                {
                    tsbRunWorklist.Enabled = enableButton;
                    return;
                }

                // Run is only available online.
                if (m_initOptions == null || m_initOptions.InstrumentMode != InstrumentMode.Online)
                {
                    // Offline, or before init options exist, the button is hidden as well as
                    // disabled.
                    tsbRunWorklist.Visible = tsbRunWorklist.Enabled = false;
                    return;
                }

                // Check if Worklist is running.
                bool isNotRunning;
                if (checkRunStateOnEngines)
                {
                    // With engine checks on, a null engine counts as idle; otherwise neither a
                    // console worklist nor a console sample may be running. Example: online,
                    // allowed and a sample running gives a disabled button.
                    isNotRunning = m_WklsEng == null || (!IsConsoleWorklistRunning() && !IsConsoleSampleRunning());
                }
                else
                {
                    isNotRunning = true;
                }

                bool isAllowEnable = false;

                // A null context counts as allowing the action, so this method also works before
                // SetContext.
                if (m_contextInfo == null || m_contextInfo.IsAllowedAction("WorklistPane.RunWorklist"))
                {
                    // Check in current state, readonly mode.
                    if (!m_readOnlyMode)
                    {
                        if(isNotRunning)
                        {
                            isAllowEnable = true;
                        }
                    }
                }

                tsbRunWorklist.Enabled = isAllowEnable;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(3, "WorklistPaneControl.EnableRunButton", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "WorklistPaneControl.EnableRunButton");
            }
        }

        /// <summary>
        /// Enable/disable the stop button if enableButtons is true/false. When enableButtons 
        /// is false the stop button is disabled regardless mode, else when mode is online 
        /// stop button is only enabled when a run is in progress when 
        /// checkRunStateOnEngines is true, also a stop action must be available in current 
        /// context. When mode is offline the stop button is hidden.
        /// </summary>
        /// <param name="enableButtons"></param>
        /// <param name="checkRunStateOnEngines"></param>
        private void EnableStopButton(bool enableButtons, bool checkRunStateOnEngines)
        {
            TraceMe.Entry(3, "WorklistPaneControl.EnableStopButton");
            try
            {
                if (enableButtons == false)
                {
                    tsbStopWorklist.Enabled = enableButtons;
                    return;
                }

                if (m_initOptions == null || m_initOptions.InstrumentMode != InstrumentMode.Online)
                {
                    tsbStopWorklist.Visible = tsbStopWorklist.Enabled = false;
                    return;
                }

                bool isAllowEnable = false;
                if (m_contextInfo == null || m_contextInfo.IsAllowedAction("Console.Stop"))
                {
                    if (!m_readOnlyMode)
                    {
                        // Check if there's a Worklist running?
                        bool isRunning;
                        if (checkRunStateOnEngines)
                        {
                            // Stop counts as available when the engine exists and either a
                            // worklist or a sample is running, so it also serves sample runs. With
                            // engine checks off, an enable request is taken as meaning a run is in
                            // progress.
                            isRunning = m_WklsEng != null && (IsConsoleWorklistRunning() || IsConsoleSampleRunning());
                        }
                        else
                        {
                            isRunning = true;
                        }

                        isAllowEnable = isRunning;
                    }
                }
                tsbStopWorklist.Enabled = isAllowEnable;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(3, "WorklistPaneControl.EnableStopButton", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "WorklistPaneControl.EnableStopButton");
            }
        }

        /// <summary>
        /// Enable/disable the pause button if enableButton is true/false. When enableButton 
        /// is false the pause button is disabled regardless mode, else when mode is online 
        /// pause button is only enabled when a worklist is running when 
        /// checkRunStateOnEngines is true, also a pause action must be available in current 
        /// context. When mode is offline the pause button is hidden.
        /// </summary>
        /// <param name="enableButton"></param>
        /// <param name="checkRunStateOnEngines"></param>
        private void EnablePauseButton(bool enableButton, bool checkRunStateOnEngines)
        {
            TraceMe.Entry(3, "WorklistPaneControl.EnablePauseButton");
            try
            {
                if (enableButton == false)
                {
                    tsbPauseWorklist.Enabled = enableButton;
                    return;
                }

                if (m_initOptions == null || m_initOptions.InstrumentMode != InstrumentMode.Online)
                {
                    tsbPauseWorklist.Visible = tsbPauseWorklist.Enabled = false;
                    return;
                }

                bool isAllowed = false;
                // m_contextInfo is used here without a null check, so SetContext must have run
                // first.
                if (m_contextInfo.IsAllowedAction("WorklistPane.PauseWorklist") &&
                    !m_readOnlyMode)
                {
                    // Check if there's a Worklist running?
                    bool isRunning;
                    if (checkRunStateOnEngines)
                    {
                        // Pause depends on worklist runs only; a running sample alone leaves it
                        // disabled.
                        isRunning = m_WklsEng != null && IsConsoleWorklistRunning();
                    }
                    else
                    {
                        isRunning = true;
                    }

                    if (isRunning)
                    {
                        isAllowed = true;
                    }
                }

                tsbPauseWorklist.Enabled = isAllowed;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(3, "WorklistPaneControl.EnablePauseButton", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "WorklistPaneControl.EnablePauseButton");
            }
        }

        /// <summary>
        /// Enable/disable the save worklist and save as worklist buttons if enableButton is 
        /// true/false.
        /// When enableButton is false the buttons are disabled regardless mode, else when 
        /// mode is online, save button is only enabled when system is ready and not running 
        /// when checkRunStateOnEngines is true, also actions must be available in current 
        /// context. If all check passed when context is offline, save buttons are always 
        /// enabled.
        /// </summary>
        /// <param name="enableButton"></param>
        /// <param name="checkRunStateOnEngines"></param>
        private void EnableSaveWorklistButtons(bool enableButton, bool checkRunStateOnEngines)
        {
            TraceMe.Entry(3, "WorklistPaneControl.EnableSaveWorklistButtons");
            try
            {
                if (enableButton == false)
                {
                    tsbSaveWorklist.Enabled = enableButton;
                    tsbSaveAsWorklist.Enabled = enableButton;
                    return;
                }

                // Save and Save As are judged separately, each by its own action. Offline, only
                // read-only mode and permission decide.
                bool isSaveAllowed = m_contextInfo.IsAllowedAction("WorklistPane.SaveWorklist");
                bool isSaveAsAllowed = m_contextInfo.IsAllowedAction("WorklistPane.SaveAsWorklist");
                if (m_initOptions.InstrumentMode != InstrumentMode.Online)
                {
                    // We're dealing with an offline (local state) instrument, 
                    // save and save as are naturally supported in that case.
                    tsbSaveWorklist.Enabled = m_readOnlyMode ? false : isSaveAllowed;
                    tsbSaveAsWorklist.Enabled = m_readOnlyMode ? false : isSaveAsAllowed;
                    return;
                }

                // Online
                // If a worklist is running, then we can't save!
                bool isRunning = checkRunStateOnEngines ? IsConsoleWorklistRunning() : false;
                bool isAllowEnable = false;
                if (isSaveAllowed && !m_readOnlyMode && !isRunning)
                {
                    isAllowEnable = true;
                }
                tsbSaveWorklist.Enabled = isAllowEnable;
                isAllowEnable = false;
                if (isSaveAsAllowed && !m_readOnlyMode && !isRunning)
                {
                    isAllowEnable = true;
                }
                tsbSaveAsWorklist.Enabled = isAllowEnable;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(3, "WorklistPaneControl.EnableSaveWorklistButtons", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "WorklistPaneControl.EnableSaveWorklistButtons");
            }
        }

        /// <summary>
        /// Enable/disable open worklist combobox and open worklist button if enableControls
        /// is true/false.
        /// When enableControls is false the controls are disabled regardless mode, else when 
        /// mode is online, controls are only enabled when no worklist is running when 
        /// checkRunStateOnWklsEngine is true, also a open action must be available 
        /// in current context. If all check passed when context is offline, controls are 
        /// always enabled.
        /// </summary>
        /// <param name="enableControls"></param>
        /// <param name="checkRunStateOnWklsEngine"></param>
        private void EnableOpenWorklistControls(bool enableControls, bool checkRunStateOnWklsEngine)
        {
            TraceMe.Entry(3, "WorklistPaneControl.EnableOpenWorklistControls");
            try
            {
                if (enableControls == false)
                {
                    // The MRU combo is disabled along with the button, so no worklist can be
                    // picked from it meanwhile.
                    tsbOpenWorklist.Enabled = enableControls;
                    tsMRUWorklistsCombo.Enabled = enableControls;
                    return;
                }

                bool isAllowed = m_contextInfo.IsAllowedAction("WorklistPane.OpenWorklist");

                // Offline
                if (m_initOptions.InstrumentMode != InstrumentMode.Online)
                {
                    // We're dealing with an offline (local state) instrument case.
                    tsbOpenWorklist.Enabled = m_readOnlyMode ? false : isAllowed;
                    tsMRUWorklistsCombo.Enabled = m_readOnlyMode ? false : isAllowed;
                    return;
                }

                // Online
                bool isAllowEnable = false;
                if (isAllowed && !m_readOnlyMode)
                {
                    // With engine checks on, Open and the combo stay disabled while the console
                    // worklist runs.
                    isAllowEnable = checkRunStateOnWklsEngine ? !IsConsoleWorklistRunning() : true;
                }

                tsbOpenWorklist.Enabled = isAllowEnable;
                tsMRUWorklistsCombo.Enabled = isAllowEnable;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(3, "WorklistPaneControl.EnableOpenWorklistControls", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "WorklistPaneControl.EnableOpenWorklistControls");
            }
        }

        /// <summary>
        /// Enable/disable the new worklist button if enableButton is true/false.
        /// When enableButton is false the new worklist button is disabled regardless mode, 
        /// else when mode is online button is only enabled when system is ready and not running 
        /// when checkRunStateOnEngines is true 
        /// and the action must be available in current context.
        /// If all check passed when context is offline, button is always enabled.
        /// </summary>
        /// <param name="enableButton"></param>
        /// <param name="checkRunStateOnEngines"></param>
        private void EnableNewWorklistButton(bool enableButton, bool checkRunStateOnEngines)
        {
            TraceMe.Entry(3, "WorklistPaneControl.EnableNewWorklistButton");
            try
            {
                if (enableButton == false)
                {
                    tsbNewWorklist.Enabled = enableButton;
                    return;
                }

                // Permission is read first. Offline, read-only mode and that permission alone
                // decide the button state.
                bool isAllowed = m_contextInfo.IsAllowedAction("WorklistPane.NewWorklist");

                if (m_initOptions.InstrumentMode != InstrumentMode.Online)
                {
                    // We're dealing with an offline (local state) instrument case.
                    tsbNewWorklist.Enabled = m_readOnlyMode ? false : isAllowed;
                    return;
                }

                // Online
                // Check if there's a Worklist running?
                bool isAllowEnable = false;
                if (isAllowed && !m_readOnlyMode)
                {
                    bool isRunning;
                    if (checkRunStateOnEngines)
                    {
                        isRunning = m_WklsEng == null ? false : !IsConsoleWorklistRunning();
                    }
                    else
                    {
                        isRunning = true;
                    }

                    isAllowEnable = isRunning;
                }


                tsbNewWorklist.Enabled = isAllowEnable;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(3, "WorklistPaneControl.EnableNewWorklistButton", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "WorklistPaneControl.EnableNewWorklistButton");
            }
        }

        /// <summary>
        /// Enable/disable the report button if enableButton is true/false. When enableButton 
        /// is false the report button is disabled regardless mode. If context enables this 
        /// action button is enabled.
        /// </summary>
        /// <param name="enableButton"></param>
        private void EnableGenerateReportButton(bool enableButton)
        {
            TraceMe.Entry(3, "WorklistPaneControl.EnableGenerateReportButton");
            try
            {
                if (enableButton == false)
                {
                    tsbGenerateReport.Enabled = enableButton;
                    return;
                }

                bool isAllowed = false;
                // Report availability depends only on the context action, not on instrument mode,
                // run state or read-only mode.
                if (m_contextInfo.IsAllowedAction("WorklistPane.GenerateReport"))
                {
                    isAllowed = true;
                }

                tsbGenerateReport.Enabled = isAllowed;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(3, "WorklistPaneControl.EnableGenerateReportButton", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "WorklistPaneControl.EnableGenerateReportButton");
            }
        }
#endregion

#region IAgtVoyContext methods

        /// <summary>
        /// Fired when the execution state of a command changes.
        /// </summary>
        public event ExecutionStateHandler ExecutionStateChanged;

        /// <summary>
        /// Fired when the console would like to notify the pane that
        /// the state of one of the actions has changed
        /// </summary>
        /// <param name="commandInfo">Command related to the state change (start, stop).</param>
        /// <param name="commandState">Details about the state change.</param>
        public void NotifyExecutionState(IVoyCommandInfo commandInfo, IVoyCommandState commandState)
        {
            string sModule = "WorklistPaneControl.NotifyExecutionState";
            TraceMe.Entry(1, sModule);
            try
            {
                // Notifications with a missing command, command id or state are traced and
                // ignored.
                if (commandInfo == null || String.IsNullOrEmpty(commandInfo.CommandID) || commandState == null)
                {
                    TraceMe.TraceError(1, "WorklistPaneControl.NotifyExecutionState", "Invalid parameters passed to NotifyExecutionState.");
                    return;
                }

                // The latest notified command replaces m_commandInfo, which the error traces in
                // RunWorklist and StopWorklist read.
                m_commandInfo = commandInfo;

                // Run commands from either pane take over the buttons. Started disables Run and
                // enables Stop, and Pause only for worklist runs. Completed disables Stop and
                // Pause and re-enables Run, New, Open and Save without asking the engines.
                if (String.Equals(commandInfo.CommandID, "SampleRunPane.RunSample", StringComparison.OrdinalIgnoreCase) ||
                    String.Equals(commandInfo.CommandID, "WorklistPane.RunWorklist", StringComparison.OrdinalIgnoreCase) ||
                    String.Equals(commandInfo.CommandID, "Console.SampleRunPane", StringComparison.OrdinalIgnoreCase))   // AIC2 C-5185
                {
                    // Sample pane started run.
                    if (commandState.ExecutionState == ExecutionState.Started)
                    {
                        // Disable run button.
                        EnableRunButton(false, false);

                        // Enable stop button.
                        EnableStopButton(true, false);

                        // Enable pause button if the run is top-level run
                        if (String.Equals(commandInfo.CommandID, "WorklistPane.RunWorklist", StringComparison.OrdinalIgnoreCase))
                        {
                            EnablePauseButton(true, false);
                        }
                    }
                    // Sample run completes.
                    else if (commandState.ExecutionState == ExecutionState.Completed)
                    {
                        // Disable pause button
                        EnablePauseButton(false, false);
                        EnableRunButton(true, false);
                        EnableStopButton(false, false);
                        EnableNewWorklistButton(true, false);
                        EnableOpenWorklistControls(true, false);
                        EnableSaveWorklistButtons(true, false);
                    }

                    m_bMenuChanged = true;
                }
                // Commands to stop the acquisition on any pane.
                else if (String.Equals(commandInfo.CommandID, "SampleRunPane.Stop", StringComparison.OrdinalIgnoreCase) ||
                        String.Equals(commandInfo.CommandID, "Console.Stop", StringComparison.OrdinalIgnoreCase))
                {
                    // For stop commands, Started disables Stop and Pause at once. Completed with
                    // error text re-enables both and returns before m_bMenuChanged is set.
                    if (commandState.ExecutionState == ExecutionState.Started)
                    {
                        EnableStopButton(false, false);
                        EnablePauseButton(false, false);
                    }
                    else if (commandState.ExecutionState == ExecutionState.Completed)
                    {
                        if (!String.IsNullOrEmpty(commandState.ErrorInfo))
                        {
                            EnableStopButton(true, false);
                            EnablePauseButton(true, false);
                            return;
                        }
                        else
                        {
                            // A clean stop restores the idle layout, the same as a completed run.
                            EnableStopButton(false, false);
                            EnablePauseButton(false, false);
                            EnableRunButton(true, false);
                            EnableNewWorklistButton(true, false);
                            EnableOpenWorklistControls(true, false);
                            EnableSaveWorklistButtons(true, false);
                        }
                    }
                    m_bMenuChanged = true;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, sModule, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, sModule);
            }
        }

        /// <summary>
        /// Fired when the pane wants to know if any of the actions can be executed.
        /// Eg. when the pane wants to determine if the RunSequence command can be 
        /// executed, it will check if there is another run in progress.
        /// </summary>
        public event CommandRequestHandler QueryCanExecute;

        /// <summary>
        /// Fired when one of the other panes would like to execute a command 
        /// handled by the worklist pane
        /// </summary>
        public event CommandRequestHandler RequestExecution;
        #endregion

#region IVoyCommand methods

        /// <summary>
        /// Determines if the pane supports the specified command.
        /// </summary>
        /// <param name="commandInfo">Command specification.</param>
        /// <param name="reason">Returns a localized string describing the reason why
        /// this command cannot be executed.</param>
        public bool CanExecute(IVoyCommandInfo commandInfo, out string reason)
        {
            //Initialization
            bool bAllowed = true;
            reason = string.Empty;

            String sModule = "WorklistPaneControl.CanExecute";
            try
            {
                TraceMe.Entry(1, sModule);
                // m_initOptions must already be set. Offline, every command is allowed.
                if (m_initOptions.InstrumentMode == InstrumentMode.Online)
                {
                    // While the engine runs, new run requests from either pane
                    // (Console.SampleRunPane, WorklistPane.RunWorklist, SampleRunPane.RunSample)
                    // are refused with a localized reason. All other commands pass.
                    if (m_WklsEng != null && m_WklsEng.IsRunning())
                    {
                        // Disallow the execution of select commmands while the Worklist is running.
                        if (commandInfo.CommandID == "Console.SampleRunPane" ||
                            commandInfo.CommandID == "WorklistPane.RunWorklist" ||
                            commandInfo.CommandID == "SampleRunPane.RunSample")
                        {
                            reason = Agilent.MassSpectrometry.LCMSAcquisition.RalveRel.Properties.Resources.Msg_Other_Worklist_Running;
                            bAllowed = false;
                        }
                        else
                        {
                            reason = string.Empty;
                            bAllowed = true;
                        }
                    }
                    else
                    {
                        bAllowed = true;
                        reason = string.Empty;
                    }
                }
                else
                {
                    bAllowed = true;
                    reason = string.Empty;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, sModule, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, sModule);
            }
            return bAllowed;
        }

        private void OnExecutionStateChanged(IVoyCommandInfo commandInfo, ExecutionState executionState,
                                             string errorInfo, double percentCompleted, object result)
        {
            string sModule = "WorklistPaneControl.OnExecutionStateChanged";
            TraceMe.Entry(5, sModule);

            try
            {
                // The delegate is copied to a local before the null check, so a handler removed
                // between the check and the call cannot leave it null.
                ExecutionStateHandler executionStateChanged = ExecutionStateChanged;
                if (executionStateChanged == null)
                {
                    return;
                }

                // Each call builds a new CommandState. The call sites in this class pass 0 for
                // Started and 100 for Completed, and result is null, an exception or the string
                // Console.Stop.
                IVoyCommandState commandState = new CommandState();
                commandState.ErrorInfo = errorInfo;
                commandState.ExecutionState = executionState;
                commandState.PercentCompleted = percentCompleted;
                commandState.Result = result;

                executionStateChanged(commandInfo, commandState);
            }
            catch (Exception ex)
            {
                // Subscriber failures are traced and not rethrown, so the caller's command goes
                // on.
                TraceMe.TraceException(1, sModule, ex.ToString());
                TraceMe.TraceException(1, sModule, "ExecutionStateChanged event notification failed for command: " + commandInfo.CommandID + " for some of the panes.");
            }
            finally
            {
                TraceMe.Exit(5, sModule);
            }
        }

        /// <summary>
        /// Executes a command specified using the parameter.
        /// </summary>
        /// <param name="commandInfo">Command specification.</param>
        /// <param name="executeAsynchronously">Specifies, whether the command execution is synchronous or asynchronous.</param>
        /// <param name="reason">Returns a String, describing the reason why execution is not allowed.</param>
        /// <remarks>This method provides for a centralized execution routine on the worklist pane.</remarks>
        public void Execute(IVoyCommandInfo commandInfo, bool executeAsynchronously, out string reason)
        {
            reason = string.Empty;
            String sModule = "WorklistPaneControl.Execute";
            TraceMe.Entry(1, sModule);
            try
            {
                CommandState commandState = new CommandState();
                if (commandInfo != null)
                {
                    // The request is kept so the dynamic-menu case below and later traces see the
                    // same command info.
                    m_commandInfo = commandInfo;
                    switch (commandInfo.CommandID)
                    {
                        case "WorklistPane.NewWorklist":
                            try
                            {
                                NewWorklist();
                            }
                            catch (Exception ex)
                            {
                                TraceMe.TraceException(1, sModule, ex);
                            }
                            break;

                        case "WorklistPane.OpenWorklist":
                            string sWorklist = null;
                            try
                            {
                                // The first parameter, if present, is the path; otherwise
                                // OpenWorklist shows the file dialog.
                                if (commandInfo.Parameters != null)
                                {
                                    if (commandInfo.Parameters.Length > 0)
                                    {
                                        sWorklist = commandInfo.Parameters[0].ToString();
                                    }
                                }
                                else
                                {
                                    sWorklist = null;
                                }
                                OpenWorklist(sWorklist);
                            }
                            catch (Exception ex)
                            {
                                // Open failures are traced and shown in a message box; reason is
                                // not set.
                                TraceMe.TraceException(1, sModule, ex);
                                MessageBox.Show(this, ex.Message, Agilent.MassSpectrometry.LCMSAcquisition.RalveRel.Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            break;

                        case "WorklistPane.SaveWorklist":
                            {
                                // Check if SaveWorklist is allowed
                                string sReason = String.Empty;
                                // Unlike ExecuteCommand, a refused save reports SaveNotAllowed
                                // through reason, and exceptions set reason instead of
                                // propagating.
                                if (m_contextInfo.CanExecuteAction("WorklistPane.SaveWorklist", out sReason))
                                {
                                    string sSaveWklist = null;
                                    try
                                    {
                                        if (commandInfo.Parameters != null)
                                        {
                                            if (commandInfo.Parameters.Length > 0)
                                            {
                                                sSaveWklist = commandInfo.Parameters[0].ToString();
                                            }
                                        }
                                        else if (!String.IsNullOrEmpty(m_CurrentWklst))
                                        {
                                            sSaveWklist = m_CurrentWklst;
                                        }
                                        else
                                        {
                                            sSaveWklist = null;
                                        }
                                        SaveWorklist(sSaveWklist);
                                    }
                                    catch (Exception ex)
                                    {
                                        TraceMe.TraceException(1, sModule, ex);
                                        reason = ex.Message;
                                    }
                                }
                                else
                                {
                                    reason = Agilent.MassSpectrometry.LCMSAcquisition.RalveRel.Properties.Resources.SaveNotAllowed;
                                }
                            }
                            break;

                        case "WorklistPane.SaveAsWorklist":
                            try
                            {
                                // Check if SaveAsWorklist is allowed
                                string sReason = String.Empty;
                                if (m_contextInfo.CanExecuteAction("WorklistPane.SaveAsWorklist", out sReason))
                                {
                                    // Always null, so the Save As dialog appears. A refusal is
                                    // reported through reason as SaveAsNotAllowed.
                                    SaveWorklist(null);
                                }
                                else
                                {
                                    reason = Agilent.MassSpectrometry.LCMSAcquisition.RalveRel.Properties.Resources.SaveAsNotAllowed;
                                }
                            }
                            catch (Exception ex)
                            {
                                TraceMe.TraceException(1, sModule, ex);
                                reason = ex.Message;
                            }
                            break;

                        case "WorklistPane.PauseWorklist":
                            // Pause is not wrapped here, so its exceptions leave through the outer
                            // catch.
                            PauseResumeWorklist();
                            break;

                        // Same positional MRU mapping as in ExecuteCommand. An index past the list
                        // end throws out of Execute.
                        case "WorklistPane.OpenWorklist0":
                            // Load most recent worklist
                            if (!string.Equals(m_MRUWorklists[0], m_CurrentWklst)) // AIC2 C-6100
                            {
                                OpenWorklist(m_MRUWorklists[0]);
                            }
                            break;

                        case "WorklistPane.OpenWorklist1":
                            // Load second most recent worklist
                            OpenWorklist(m_MRUWorklists[1]);
                            break;

                        case "WorklistPane.OpenWorklist2":
                            // Load third most recent worklist
                            OpenWorklist(m_MRUWorklists[2]);
                            break;

                        case "WorklistPane.OpenWorklist3":
                            // Load fourth most recent worklist
                            OpenWorklist(m_MRUWorklists[3]);
                            break;

                        case "WorklistPane.OpenWorklist4":
                            // Load fifth most recent worklist
                            OpenWorklist(m_MRUWorklists[4]);
                            break;

                        case "WorklistPane.OpenWorklist5":
                            // Load sixth most recent worklist
                            OpenWorklist(m_MRUWorklists[5]);
                            break;

                        case "WorklistPane.RunWorklist":
                            // Display a user friendly message window if a worklist and sample run are in process
                            if (CheckRunIsAllowed() == false)
                            {
                                break;
                            }

                            RunWorklist();
                            break;

                        case "Console.Stop":
                            // Stop here skips the QueryCanExecute round trip that the Stop button
                            // makes.
                            StopWorklist();
                            break;

                        case "WorklistPane.GenerateReport":
                            // Generate report.
                            this.GenerateReport();
                            break;
                        case "Console.LockedMode":
                            if ((commandInfo.Parameters != null) && (commandInfo.Parameters.Length > 0))
                            {
                                this.m_LockedModeFlag = (bool)commandInfo.Parameters[0];
                            }
                            break;
                        case "NoEventMessages":
                            if ((commandInfo.Parameters != null) && (commandInfo.Parameters.Length > 0))
                            {
                                this.m_noEventMessages = (bool)commandInfo.Parameters[0];
                            }
                            break;
                        // All seventeen WKLP.* ids go to the worklist UI's dynamic menu by display
                        // name. ExecuteWorklistDynMenu traces and swallows its own errors.
                        case "WKLP.AddMultipleSamples":
                        case "WKLP.AddSample":
                        case "WKLP.InsertSample":
                        case "WKLP.AddScript":
                        case "WKLP.AppendWorklist":
                        case "WKLP.AddColumn":
                        case "WKLP.AddReplicateRow":
                        case "WKLP.DeleteColumn":
                        case "WKLP.DeleteRow":
                        case "WKLP.Import":
                        case "WKLP.InsertColumn":
                        case "WKLP.InsertScript":
                        case "WKLP.ModifyColumn":
                        case "WKLP.ShowHideColumn":
                        case "WKLP.TrackExec":
                        case "WKLP.WorklistReport":
                        case "WKLP.WorklistParameters":
                            ExecuteWorklistDynMenu(m_commandInfo.CommandID);
                            break;
                        default:
                            // Unknown ids report InvalidCommand through reason and do not throw.
                            reason = Agilent.MassSpectrometry.LCMSAcquisition.RalveRel.Properties.Resources.InvalidCommand;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, sModule, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, sModule);
            }
        }

        private bool CheckRunIsAllowed()
        {
            string sModule = "WorklistPaneControl.CheckRunIsAllowed";
            TraceMe.Entry(1, sModule);
            try
            {
                // Refuses only when the engine is running something that is neither the console
                // worklist nor a console sample; in every other case the run may go ahead. A null
                // m_WklsEng throws here, and the exception is traced and rethrown.
                if (m_WklsEng.IsRunning() && 
                    !IsConsoleSampleRunning() && 
                    !IsConsoleWorklistRunning() )
                {
                    // If the Worklist is running, and WE didn't start it, then just return ...
                    MessageBox.Show(this, Properties.Resources.Msg_Other_Worklist_Running, Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                return true;
            }
            catch (Exception Ex)
            {
                TraceMe.TraceException(1, sModule, Ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, sModule);
            }
        }

        /// <summary>
        /// Calls worklist engine GetWorklistDataManager
        /// </summary>
        /// <returns></returns>
        private object GetWDM()
        {
            string sModule = "WorklistPaneControl.GetWDM";
            TraceMe.Entry(1, sModule);
            try
            {
                // The returned COM object is not released here, unlike the one fetched in
                // IsConsoleWorklistRunning.
                return m_WklsEng.GetWorklistDataManager();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, sModule, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, sModule);
            }
        }

        private void ExecuteWorklistDynMenu(string commandID)
        {
            TraceMe.Entry(2, "WorklistPaneControl.ExecuteWorklistDynMenu");
            try
            {
                // Execute the worklist dynamic menu command
                IDynamicMenu pIDynamicWklsMenu = m_WklUI as IDynamicMenu;
                SPaneDynMenu SPaneDynMenu;
                SPaneDynMenu = new SPaneDynMenu();
                // Only the display name is filled in. An unknown id gives a null display name.
                SPaneDynMenu.m_dispName = GetWklMenuItembyName(commandID).DisplayName;
                pIDynamicWklsMenu.SelectPaneDynMenu(ref SPaneDynMenu);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(2, "WorklistPaneControl.ExecuteWorklistDynMenu", ex);
            }
            finally
            {
                TraceMe.Exit(2, "WorklistPaneControl.ExecuteWorklistDynMenu");
            }
        }
        #endregion

#region Event Handling

        // Toolbar/status bar 'Click' events handler
        private void ToolStripButton_Click(object sender, EventArgs e)
        {
            string sModule = "WorklistPaneControl.ToolStripButton_Click";
            TraceMe.Entry(1, sModule);
            try
            {
                // Create command information for later use:
                if (m_commandInfo == null)
                {
                    // Makes sure m_commandInfo exists, because SetCommandInfo updates its fields
                    // in place.
                    m_commandInfo = new CommandInfo();
                }

                // Tool bar buttons.
                if(sender is ToolStripButton)
                {
                    ToolStripButton buttonClicked = sender as ToolStripButton;
                    // Dispatch uses the Tag strings set in InitializeComponent; the Stop button's
                    // tag is Console.Stop. A Tag with no matching case throws
                    // InvalidDataException, which the catch shows as an error.
                    string sButton = buttonClicked.Tag.ToString();
                    switch (sButton)
                    {
                        case("WorklistPane.NewWorklist"):
                            NewWorklist();
                            break;

                        case "WorklistPane.OpenWorklist":
                            OpenWorklist(null);
                            break;

                        case ("WorklistPane.SaveWorklist"):
                            {
                                // Check if SaveWorklist is allowed
                                string sReason = String.Empty;
                                if (m_contextInfo.CanExecuteAction("WorklistPane.SaveWorklist", out sReason))
                                {
                                    // AIC2 C-6061
                                    if (m_CurrentWklst == null)
                                    {
                                        // A null current path opens Save As; otherwise
                                        // SaveWorklist writes to the current file, and only when
                                        // the worklist is dirty.
                                        SaveWorklist(null);
                                    }
                                    else
                                    {
                                        SaveWorklist(m_CurrentWklst);
                                    }
                                }
                                else
                                {
                                    // A refused action shows the context's reason only when one
                                    // was given.
                                    if (!String.IsNullOrEmpty(sReason))
                                    {
                                        // AIC2 C-5920
                                        MessageBox.Show(sReason, Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information); 
                                    }
                                }
                            }
                            break;

                        case ("WorklistPane.SaveAsWorklist"):
                            {
                                // Check if SaveAsWorklist is allowed
                                string sReason = String.Empty;
                                if (m_contextInfo.CanExecuteAction("WorklistPane.SaveAsWorklist", out sReason))
                                {
                                    SaveWorklist(null);
                                }
                                else
                                {
                                    if (!String.IsNullOrEmpty(sReason))
                                    {
                                        // AIC2 C-5920
                                        MessageBox.Show(sReason, Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information); 
                                    }
                                }
                            }
                            break;

                        case ("WorklistPane.RunWorklist"):
                            // Display a user friendly message window if a sample is in process
                            // Check if RunWorklist is allowed
                            if (CheckRunIsAllowed() == false || !m_contextInfo.IsAllowedAction("WorklistPane.RunWorklist"))
                            {
                                break;
                            }

                            // Fills m_commandInfo from the context's action descriptor so
                            // QueryCanExecute subscribers see the right id and owner. If the
                            // context has no descriptor, the previous values stay.
                            SetCommandInfo("WorklistPane.RunWorklist");
                            string sRunError = String.Empty;
                            // QueryCanExecute is invoked directly and the answer comes from the
                            // last subscriber called. With only the constructor's default handler
                            // it is true.
                            bool isAllowed = QueryCanExecute(m_commandInfo, out sRunError);
                            if(!isAllowed)
                            {
                                if (!String.IsNullOrEmpty(sRunError))
                                {
                                    MessageBox.Show(this, sRunError, Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                break;
                            }

                            RunWorklist();
                            break;

                        case ("Console.Stop"):

                            // Stop and Pause follow the same steps as Run: context permission,
                            // SetCommandInfo, QueryCanExecute, then the action. They skip
                            // CheckRunIsAllowed.
                            if (!m_contextInfo.IsAllowedAction("Console.Stop"))
                            {
                                break;
                            }

                            SetCommandInfo("Console.Stop");
                            string sErrorMsg = String.Empty;
                            bool bAllowedToStopRun = QueryCanExecute(m_commandInfo, out sErrorMsg);

                            if (!bAllowedToStopRun)
                            {
                                if (!String.IsNullOrEmpty(sErrorMsg))
                                {
                                    MessageBox.Show(sErrorMsg, Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                break;
                            }
                            StopWorklist();
                            break;

                        case ("WorklistPane.PauseWorklist"):
                            if (!m_contextInfo.IsAllowedAction("WorklistPane.PauseWorklist"))
                            {
                                break;
                            }

                            SetCommandInfo("WorklistPane.PauseWorklist");

                            string sPauseError = String.Empty;
                            bool bAllowedToPauseRun = QueryCanExecute(m_commandInfo, out sPauseError);

                            if (!bAllowedToPauseRun)
                            {
                                if (!String.IsNullOrEmpty(sPauseError))
                                {
                                    MessageBox.Show(sPauseError, Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                break;
                            }
                            PauseResumeWorklist();
                            break;

                        case "WorklistPane.GenerateReport":
                            // Generate report.
                            GenerateReport();
                            break;

                        default:
                            throw new InvalidDataException("Invalid Command");
                    }
                }
            }
            catch (Exception ex)
            {
                // Every click error is traced and shown in an error box, so no exception leaves
                // the event handler.
                TraceMe.TraceException(1, sModule, ex);
                MessageBox.Show(this, ex.Message, Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, sModule);
            }
        }

        private void SetCommandInfo(string actionID)
        {
            string sModule = "WorklistPaneControl.SetCommandInfo";
            TraceMe.Entry(2, sModule);
            try
            {
                // An empty id, or an action the context does not know, leaves m_commandInfo
                // unchanged. Requester is set to the action's owner here, whereas
                // CreateCommandInfo uses PaneID.
                if (!String.IsNullOrEmpty(actionID))
                {
                    IContextActionInfo actionInfo = m_contextInfo.GetActionInfo(actionID);
                    if (actionInfo != null)
                    { 
                        if (m_commandInfo == null)
                        {
                            m_commandInfo = new CommandInfo();
                        }
                        m_commandInfo.CommandID = actionInfo.ActionID;
                        m_commandInfo.CommandOwner = actionInfo.OwnerID;
                        m_commandInfo.Requester = actionInfo.OwnerID;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, sModule, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, sModule);
            }
        }

        private IVoyCommandInfo CreateCommandInfo(string actionID)
        {
            string sModule = "WorklistPaneControl.CreateCommandInfo";

            TraceMe.Entry(2, sModule);
            try
            {
                // A new command info is built on each call, with this pane as Requester. Id and
                // owner come from the context's action descriptor, or fall back to the raw id and
                // PaneID when the context does not define the action.
                IVoyCommandInfo commandInfo = new CommandInfo()
                {
                    Requester = PaneID
                };

                IContextActionInfo actionInfo = m_contextInfo.GetActionInfo(actionID);
                if (actionInfo != null)
                {
                    commandInfo.CommandID = actionInfo.ActionID;
                    commandInfo.CommandOwner = actionInfo.OwnerID;
                }
                else
                {
                    commandInfo.CommandID = actionID;
                    commandInfo.CommandOwner = PaneID;
                }

                return commandInfo;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, sModule, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, sModule);
            }
        }

        private void tsMRUWorklistsCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            string sModule = "WorklistPaneControl.tsMRUWorklistsCombo_SelectedIndexChanged";
            TraceMe.Entry(1, sModule);
            try 
            {
                ToolStripComboBox mruWorklistCmb = sender as ToolStripComboBox;
                int iSelected = mruWorklistCmb.SelectedIndex;
                // The combo index is used directly as an index into m_MRUWorklists, which
                // UpdateMRUWorklistsCombobox fills in the same order. Index -1 (no selection) does
                // nothing.
                if (-1 != iSelected)
                {
                    string worklist = m_MRUWorklists[iSelected];
                    OpenWorklist(worklist);
                }
            }
            catch (Exception Ex)
            {
                // Open errors are shown in a plain message box. By then OpenWorklist's outer catch
                // has already resynced the combo and the console.
                TraceMe.TraceException(1, sModule, Ex.ToString());
                MessageBox.Show(Ex.Message, Properties.Resources.IDS_STR_TITLE);
            }
            finally
            {
                TraceMe.Exit(1, sModule);
            }
        }

        #region Events from the Worklist and Sample Engines
        /// <summary>
        /// Event is raised when execution is completed.
        /// </summary>
        /// <param name="enumRunState"></param>
        /// <param name="hrResultVal"></param>
        /// <param name="bstrErrorMsg"></param>
        private void m_WklsEng_OnExecutionComplete(AgtVoyWklsEngLib.EnumWklRunResultState enumRunState, object hrResultVal, string bstrErrorMsg)
        {
            string sModule = "WorklistPaneControl.m_WklsEng_OnExecutionComplete";

            TraceMe.Entry(1, sModule);
            try
            {
                // If this code isn't running on the GUI thread,
                // InvokeRequired will be true
                if (InvokeRequired)
                {
                    // Re-enter the code in the proper thread.
                    BeginInvoke((Action<AgtVoyWklsEngLib.EnumWklRunResultState, object, string>)m_WklsEng_OnExecutionComplete, enumRunState, hrResultVal, bstrErrorMsg);
                    return;
                }

                // BeginInvoke above queues the call on the UI thread and returns at once, so the
                // body runs only there. Only runs started by this pane are forwarded to the
                // worklist UI and reported in detail, and the finally block clears m_RunStarted
                // whatever the result.
                if (m_RunStarted)
                {
                    try
                    {
                        // Notify Worklist pane UI that execution is finished.
                        Array pvarData = new object[] { enumRunState, hrResultVal, bstrErrorMsg };
                        // The run state, result value and message go to the worklist UI as one
                        // object array under the OnExecutionComplete code.
                        int iEvent = (int)(WorklistPaneControl.EventTypes.OnExecutionComplete);
                        m_WklUI.NotifyEvents(iEvent, ref pvarData);

                        if (m_commandInfo == null) { m_commandInfo = new CommandInfo(); }

                        // Update run button.
                        EnableDisableButtons(true, false);
                        // New, Open and Save come back first through EnableDisableButtons. The
                        // switch then sets Run, Stop and Pause according to the result.
                        m_bMenuChanged = true;

                        // Notify the other panes of the execution completion.
                        IVoyCommandInfo commandInfo;
                        string sMessage;

                        // Aborted, Paused, Stopped and SeqAcqError report Completed with the
                        // string Console.Stop as the result. Error passes the composed message as
                        // error text, NotStarted passes nothing extra, and the default case sends
                        // no completion.
                        switch (enumRunState)
                        {
                            case AgtVoyWklsEngLib.EnumWklRunResultState.wkrsAborted:
                                // Enable / disable buttons.
                                EnableStopButton(false, false);
                                EnablePauseButton(false, false);
                                EnableRunButton(true, false);

                                if (!m_noEventMessages)
                                {
                                    MessageBox.Show(this, Properties.Resources.IDS_RUN_ABORT, Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                
                                commandInfo = CreateCommandInfo("WorklistPane.RunWorklist");
                                this.OnExecutionStateChanged(commandInfo, ExecutionState.Completed, null, 100, "Console.Stop");
                                
                                break;
                            case AgtVoyWklsEngLib.EnumWklRunResultState.wkrsError:
                                // error message, AIC2 C-5240
                                sMessage = null;
                                // The engine's text is preferred, and when there is none the
                                // generic WorklistError is used. Both get the logbook hint on a
                                // new line.
                                if (!String.IsNullOrEmpty(bstrErrorMsg))
                                {
                                    sMessage = bstrErrorMsg + Environment.NewLine + Properties.Resources.IDS_CHECK_LOGBOOK;
                                }
                                else
                                {
                                    sMessage = Properties.Resources.WorklistError + Environment.NewLine + Properties.Resources.IDS_CHECK_LOGBOOK;
                                }

                                // Enable / disable buttons.
                                EnableStopButton(false, false);
                                EnablePauseButton(false, false);
                                EnableRunButton(true, false);

                                if (!m_noEventMessages)
                                {
                                    MessageBox.Show(this, sMessage, Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }

                                commandInfo = CreateCommandInfo("WorklistPane.RunWorklist");
                                this.OnExecutionStateChanged(commandInfo, ExecutionState.Completed, sMessage, 100, null);
                                break;
                            case AgtVoyWklsEngLib.EnumWklRunResultState.wkrsNotStarted:
                                // Enable / disable buttons.
                                EnableStopButton(false, false);
                                EnableRunButton(true, false);
                                EnablePauseButton(false, false);

                                // AIC2 C-6194
                                commandInfo = CreateCommandInfo("WorklistPane.RunWorklist");
                                // NotStarted reports Completed before its message box appears,
                                // unlike the other cases.
                                this.OnExecutionStateChanged(commandInfo, ExecutionState.Completed, null, 100, null);

                                if (!m_noEventMessages)
                                {
                                    MessageBox.Show(this, Properties.Resources.IDS_RUN_COMPLETE, Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                break;
                            case AgtVoyWklsEngLib.EnumWklRunResultState.wkrsSeqAcqError:
                                // SeqAcqError changes no buttons and shows no message here.
                                commandInfo = CreateCommandInfo("WorklistPane.RunWorklist");
                                this.OnExecutionStateChanged(commandInfo, ExecutionState.Completed, null, 100, "Console.Stop");
                               
                                break;
                            case AgtVoyWklsEngLib.EnumWklRunResultState.wkrsPaused:
                                // Enable / disable buttons.
                                EnableStopButton(false, false);
                                EnablePauseButton(false, false);
                                EnableRunButton(true, false);

                                if (!m_noEventMessages)
                                {
                                    MessageBox.Show(this, Properties.Resources.IDS_RUN_PAUSED, Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }

                                commandInfo = CreateCommandInfo("WorklistPane.RunWorklist");
                                this.OnExecutionStateChanged(commandInfo, ExecutionState.Completed, null, 100, "Console.Stop");

                                break;
                            case AgtVoyWklsEngLib.EnumWklRunResultState.wkrsStopped:
                                // Enable / disable buttons.
                                EnableStopButton(false, false);
                                EnablePauseButton(false, false);
                                EnableRunButton(true, false);

                                if (!m_noEventMessages)
                                {
                                    MessageBox.Show(this, Properties.Resources.IDS_RUN_STOP, Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                
                                commandInfo = CreateCommandInfo("WorklistPane.RunWorklist");
                                this.OnExecutionStateChanged(commandInfo, ExecutionState.Completed, null, 100, "Console.Stop");

                                break;
                            default:
                                // Enable / disable buttons.
                                EnableStopButton(false, false);
                                EnablePauseButton(false, false);
                                EnableRunButton(true, false);

                                if (!m_noEventMessages)
                                {
                                    MessageBox.Show(this, Properties.Resources.InvalidRunStateError, Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                break;
                        }
                    }
                    finally
                    {
                        m_RunStarted = false;
                    }
                }
                else
                {
                    // Worklist was launched from elsewhere:
                    // Enable / disable buttons.
                    EnableStopButton(false, false);
                    EnablePauseButton(false, false);
                    EnableRunButton(true, false);
                    m_bMenuChanged = true;
                    // For runs not started here, only the buttons and the command-completed event
                    // change; m_WklUI is not notified.
                    m_CommandEvent(globalCommand, true, null, Properties.Resources.IDS_STR_TITLE);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, sModule, ex);
                // InvokeRequired is false only on the UI thread, so the buttons and the message
                // box are touched only from there.
                if (!InvokeRequired)
                {
                    try
                    {
                        // Restores states in GUI.
                        EnableStopButton(false, false);
                        EnablePauseButton(false, false);
                        EnableRunButton(true, false);
                    }
                    catch (Exception innerEx)
                    {
                        TraceMe.TraceException(1, sModule, innerEx);
                    }

                    MessageBox.Show(ex.Message, Agilent.MassSpectrometry.LCMSAcquisition.RalveRel.Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                TraceMe.Exit(1, sModule);
            }
        }

        /// <summary>
        /// Event is raised when a worklist or sample run starts.
        /// </summary>
        /// <param name="lWklBatchID"></param>
        private void m_WklsEng_OnRunStart(object lWklBatchID)
        {
            string sModule = "WorklistPaneControl.m_WklsEng_OnRunStart";

            TraceMe.Entry(1, sModule);
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke((Action<object>)m_WklsEng_OnRunStart, lWklBatchID);
                    return;
                }

                // Acts only when the engine reports a console worklist or sample running;
                // otherwise the event is ignored.
                if (IsConsoleWorklistRunning() ||
                    IsConsoleSampleRunning())
                {
                    // For runs started here: notify the worklist UI, enable Pause and Stop, lock
                    // New, Open and Save, and announce Started.
                    if (m_RunStarted)
                    {
                        // Notify Worklist pane UI.
                        Array pvarData = new object[] { lWklBatchID };
                        int iEvent = (int)(WorklistPaneControl.EventTypes.OnRunStart);
                        m_WklUI.NotifyEvents(iEvent, ref pvarData);

                        // Enable Pause and Stop buttons.
                        EnablePauseButton(true, false);
                        EnableStopButton(true, false);
                        EnableDisableButtons(false, false);

                        CommandState commandState = new CommandState();
                        commandState.ExecutionState = ExecutionState.Started;
                        commandState.PercentCompleted = 0;
                        // A batch id of 0 is announced as a worklist run and any other value as a
                        // sample run. The cast throws InvalidCastException unless the value is a
                        // boxed int.
                        if ((int)lWklBatchID == 0)
                        {
                            // Is the Worklist run start, so inform the other panels about this fact.
                            SetCommandInfo("WorklistPane.RunWorklist");
                        }
                        else
                        {
                            SetCommandInfo("SampleRunPane.RunSample");
                        }
                        ExecutionStateChanged(m_commandInfo, commandState);
                    }
                    else
                    {
                        // For runs started elsewhere only Stop is enabled, and New, Open and Save
                        // stay usable.
                        EnablePauseButton(false, false);
                        EnableStopButton(true, false);
                        EnableDisableButtons(true, false);
                    }

                    // Disable run button.
                    EnableRunButton(false, false);
                    // Run stays disabled in both branches until a completion event or notification
                    // re-enables it.
                    m_bMenuChanged = true;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, sModule, ex);
                MessageBox.Show(ex.Message, Properties.Resources.IDS_STR_TITLE);
            }
            finally
            {
                TraceMe.Exit(1, sModule);
            }
        }

        /// <summary>
        /// On each job run start.
        /// </summary>
        /// <param name="lWklBatchID"></param>
        /// <param name="lJobID"></param>
        /// <param name="EnumJobType"></param>
        private void m_WklsEng_OnJobRunStart(object lWklBatchID, int lJobID, AgtVoyWklsEngLib.EnumJobType EnumJobType)
        {
            string module = "WorklistPaneControl::m_WklsEng_OnJobRunStart";
            TraceMe.Entry(1, module);
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke((Action<object, int, AgtVoyWklsEngLib.EnumJobType>)m_WklsEng_OnJobRunStart, lWklBatchID, lJobID, EnumJobType);
                    return;
                }

                // For runs started here, each job start is forwarded with batch id, job id and job
                // type. Run stays disabled, and the console is asked to refresh.
                if (m_RunStarted)
                {
                    // Notify Worklist pane UI.
                    Array pvarData = new object[] { lWklBatchID, lJobID, EnumJobType };
                    int iEvent = (int)(WorklistPaneControl.EventTypes.OnJobRunStart);
                    m_WklUI.NotifyEvents(iEvent, ref pvarData);

                    EnableRunButton(false, false);
                    
                    m_bMenuChanged = true;
                    m_CommandEvent(globalCommand, true, null, Properties.Resources.IDS_STR_TITLE);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, module, ex);
                if (!InvokeRequired)
                {
                    MessageBox.Show(this, ex.Message, Properties.Resources.IDS_STR_TITLE);
                }
            }
            finally
            {
                TraceMe.Exit(1, module);
            }
        }

        /// <summary>
        /// Handles change notifications sent by the worklist engine.
        /// </summary>
        /// <param name="bstrClientCookie"></param>
        /// <param name="bstrMsgXML"></param> 
        private void m_WklsEng_NotifyChange(string bstrClientCookie, string bstrMsgXML)
        {
            string module = "WorklistPaneControl::m_WklsEng_NotifyChange";
            TraceMe.Entry(1, module);
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke((Action<string, string>)m_WklsEng_NotifyChange, bstrClientCookie, bstrMsgXML);
                    return;
                }

                // The XML message is read field by field through m_SysHelper. EventType selects
                // the handling, and EventParam1 to EventParam3 carry the arguments.
                string sMessageTyp = string.Empty;
                m_SysHelper.GetValueFromXmlString(bstrMsgXML, "EventType", out sMessageTyp);
                string sEventMessage = string.Empty;
                m_SysHelper.GetValueFromXmlString(bstrMsgXML, "EventMessage", out sEventMessage);
                string sEventStr1 = string.Empty;
                m_SysHelper.GetValueFromXmlString(bstrMsgXML, "EventParam1", out sEventStr1);

                // OnLoadedWorklistChange with an empty first parameter clears the combo text and
                // selection and sets m_CurrentWklst to String.Empty, with the change handler
                // detached so no open is triggered. Any other value of this event is ignored.
                if (string.Equals(sMessageTyp, "OnLoadedWorklistChange", StringComparison.Ordinal))
                {
                    if (string.IsNullOrEmpty(sEventStr1))
                    {
                        tsMRUWorklistsCombo.DisplayText = String.Empty;
                        tsMRUWorklistsCombo.SelectedIndexChanged -= tsMRUWorklistsCombo_SelectedIndexChanged;
                        try
                        {
                            m_CurrentWklst = String.Empty;
                            tsMRUWorklistsCombo.SelectedIndex = -1;
                        }
                        finally
                        {
                            tsMRUWorklistsCombo.SelectedIndexChanged += tsMRUWorklistsCombo_SelectedIndexChanged;
                        }
                    }
                }
                else if (m_RunStarted)
                {
                    // DAJobRunStart and DAJobRunEnd reach the worklist UI only during runs started
                    // here, each with its three string parameters. Other event types are ignored.
                    string sEventStr2 = string.Empty;
                    m_SysHelper.GetValueFromXmlString(bstrMsgXML, "EventParam2", out sEventStr2);

                    string sEventStr3 = string.Empty;
                    m_SysHelper.GetValueFromXmlString(bstrMsgXML, "EventParam3", out sEventStr3);

                    object[] pvarParams = null;
                    Array pvarData = null;
                    int iEvent = -1;

                    switch (sMessageTyp)
                    {
                        case ("DAJobRunStart"):
                            pvarParams = new object[3];
                            pvarParams[0] = sEventStr1;
                            pvarParams[1] = sEventStr2;
                            pvarParams[2] = sEventStr3;

                            pvarData = pvarParams;
                            iEvent = (int)(WorklistPaneControl.EventTypes.OnDAJobRunStart);
                            m_WklUI.NotifyEvents(iEvent, ref pvarData);
                            break;

                        case "DAJobRunEnd":
                            pvarParams = new object[3];
                            pvarParams[0] = sEventStr1;
                            pvarParams[1] = sEventStr2;
                            pvarParams[2] = sEventStr3;

                            pvarData = pvarParams;
                            iEvent = (int)(WorklistPaneControl.EventTypes.OnDAJobRunEnd);
                            m_WklUI.NotifyEvents(iEvent, ref pvarData);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Notification errors are traced and dropped; no message is shown.
                TraceMe.TraceException(1, module, ex);
                return;
            }
            finally
            {
                TraceMe.Exit(1, module);
            }
        }

        /// <summary>
        /// Keeps the enabled state of the menu items in step with the tool bar buttons.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Tool_EnableChanged(object sender, EventArgs e)
        {
            string module = "WorklistPaneControl::Tool_EnableChanged";
            TraceMe.Entry(1, module);
            try
            {
                ToolStripItem toolItem = sender as ToolStripItem;
                if (toolItem != null)
                {
                    // The Tag is matched as a case-insensitive prefix of menu names, so the Open
                    // button also drives the MRU entries. WorklistPane.SaveWorklist does not match
                    // WorklistPane.SaveAsWorklist. Example: tag WorklistPane.OpenWorklist with
                    // three MRU paths updates four entries. A Tag of null throws, which is traced.
                    string sTag = toolItem.Tag.ToString();
                    foreach (IMenuInfo menuItem in m_WorklistPaneMenu)
                    {
                        if (menuItem.Name.StartsWith(sTag, StringComparison.CurrentCultureIgnoreCase))
                        {
                            menuItem.Enabled = toolItem.Enabled;
                            m_bMenuChanged = true;
                            // The console is notified once per matching entry, so in that example
                            // four events are raised.
                            m_CommandEvent(globalCommand, true, null, Properties.Resources.IDS_STR_TITLE);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, module, ex);
            }
            finally
            {
                TraceMe.Exit(1, module);
            }
        }
#endregion

#endregion

#region IAgtVoyContext Methods

        public bool ReadyToSwitch(IAgtVoyContextInfo pNextContextInfo, out bool Ready, out string Reason)
        {
            //Initialization
            TraceMe.Entry(1, "WorklistPaneControl.ReadyToSwitch");
            Ready = true;
            Reason = string.Empty;

            try
            {
                //
                // If the worklist is  running we should not allow
                // changing application mode, since that would require
                // restarting the acquisition engine.
                //
                if (m_WklsEng != null && m_WklsEng.IsRunning() == true)
                {
                    Ready = false;
                    Reason = Properties.Resources.ContextSwitchNotAllowedDuringRun;
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "WorklistPaneControl.ReadyToSwitch", ex);
                return false;
            }
            finally
            {
                TraceMe.Exit(1, "WorklistPaneControl.ReadyToSwitch");
            }
        }

        public void SetContext(IAgtVoyContextInfo ContextInfo)
        {
            TraceMe.Entry(1, "WorklistPaneControl.SetContext");
            try
            {
                //Set context of pane member
                m_contextInfo = ContextInfo;

                //Apply context
                ApplyContext(ContextInfo);

                // Set Worklist AppContext
                object workListControl = m_WorklistCtrl.GetOcx();
                // The OCX is used through its IAgtPicContext interface and receives a Context
                // wrapper built from the console context. The as cast yields null for an OCX
                // without that interface.
                m_Context = workListControl as AGTPICAPPPLUGINIFCLib.IAgtPicContext;
                Context appContextInfo = new Context();
                appContextInfo.SetContextInfo(m_contextInfo);
                m_pContextInso = appContextInfo;
                
                m_Context.SetContext(m_pContextInso);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "WorklistPaneControl.SetContext", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "WorklistPaneControl.SetContext");
            }
        }       
#endregion

#region IReportDataProvider Methods

        /// <summary>
        ///  returns the specified report's reportOption object. The parameter "destination" and 
        /// "reportSpecificOptions" should be available either as a function parameter or as a class variable.
        /// </summary>
        /// <param name="reportName"></param>
        /// <param name="reportOutputOption"></param>
        /// <param name="destination"></param>
        /// <param name="reportSpecificOptions"></param>
        /// <returns></returns>
        public IReportOptions GetReportData(String reportName, ReportOutput reportOutputOption, String destination,string reportSpecificOptions)
        {
            // Only the Worklist report is served, compared case-insensitively. Any other name
            // raises ReportException naming both reports.
            if (String.Equals(c_SupportedReportName, reportName, StringComparison.OrdinalIgnoreCase) == false)
            {
                string errorMessage = String.Format(Properties.Resources.WorklistPane_ReportNotSupported, reportName, c_SupportedReportName);
                throw new ReportException(errorMessage);
            }

            ReportOptionsProvider reportOptProvider = new ReportOptionsProvider();
            // The options are built from configuration for the requested output and destination.
            IReportOptions reportOption = reportOptProvider.CreateOptionsFromConfig(reportName, reportOutputOption, destination);


            // Report-specific settings, when given, are applied through the report's option
            // control, which must implement IReportOptionControlSetting or ReportException is
            // thrown.
            if (String.IsNullOrEmpty(reportSpecificOptions) == false)
            {
                IReportOptionControlSetting reportControlSettings = reportOption.AssociatedReport.GetReportOptionControl() as IReportOptionControlSetting;
                if (reportControlSettings != null)
                {
                    reportControlSettings.SetSettings(reportSpecificOptions);
                }
                else
                {
                    throw new ReportException(Properties.Resources.WorklistPane_ReportOptionsControl_NotFound);
                }
            }

            // Reuses m_reportManager when GenerateReport left one alive; otherwise a new manager
            // is created here just for its temp folder path.
            RdlReportManager reportManager;
            if (m_reportManager != null)
            {
                reportManager = m_reportManager;
            }
            else
            {
                reportManager = new RdlReportManager();
            }
            // The provider gets the RDLC file name and the report name and is pointed at the temp
            // folder before the options are returned.
            WorklistXmlProvider xmlProvider = new WorklistXmlProvider(new string[2] { "WorklistReport.rdlc", c_SupportedReportName });
            xmlProvider.SetXmlSourceFilePath(reportOption, reportManager.GetTempFolderPath(reportOption.AssociatedReport));

            return reportOption;
        }

        /// <summary>
        /// Returns the names of the reports supported by this pane.
        /// </summary>
        /// <returns></returns>
        public string[] GetSupportedReportNames()
        {
            // Returns a new one-element array on each call, so callers can modify it freely.
            return new string[] { c_SupportedReportName };
        }

        #region Helper Menu Ids
        private void HelpRequestedEventHandler(object sender, HelpEventArgs e)
        {
            string sModule = "WorklistPaneControl.HelpRequestedEventHandler";
            TraceMe.Entry(4, sModule);
            try
            {
                string mapID;
                // Help opens only for a control found in the shared helpIDMappings, with a
                // non-empty topic id, and only when the help file exists.
                if (helpIDMappings.TryGetValue(sender as Control, out mapID))
                {
                    if (!string.IsNullOrEmpty(mapID))
                    {
                        if (File.Exists(m_SystemHelper.GetAcqHelpFile()))
                        {
                            Help.ShowHelp(sender as Control, m_SystemHelper.GetAcqHelpFile(), HelpNavigator.TopicId, mapID);
                        }
                    }
                }
                // The event is marked handled even when no help was shown, so F1 does not pass on
                // to parent controls.
                e.Handled = true;
            }
            catch(Exception ex)
            {
                TraceMe.TraceException(1, sModule, ex);
            }
            finally
            {
                TraceMe.Exit(4, sModule);
            }
        }
        #endregion

        private XmlElement GetXMLElement(string HelpXMLPath, string xPath)
        {
            string sModule = "WorklistPaneControl.GetXMLElement";
            TraceMe.Entry(4, sModule);
            XmlElement xmlElement = null;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                // LoadXml parses the argument as XML text. A parse error, or a node that is
                // missing or not an element, makes the method return null.
                doc.LoadXml(HelpXMLPath);
                xmlElement = doc.SelectSingleNode(xPath) as XmlElement;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, sModule, ex);
            }
            finally
            {
                TraceMe.Exit(4, sModule);
            }
            return xmlElement;
        }
#endregion
    }
}
