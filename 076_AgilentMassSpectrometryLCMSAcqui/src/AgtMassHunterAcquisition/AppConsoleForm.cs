/*
 * Builds and runs the main console window: the constructor assembles the whole application in a
 * fixed order, and the handlers react to notifications from the acquisition and worklist engines.
 * Startup shows a splash screen and checks compliance. For the Console application it also starts
 * the engines on a worker thread, and then loads the per-application config and creates the menu,
 * pane and layout managers before creating panes in startup-priority order while the engines come
 * up. After waiting for the engines it initializes them and each pane, gathers all pane failures
 * into one warning, and loads contexts and settings on a worker thread while custom menus load.
 * Engine handlers re-post themselves to the UI thread, then update the status bar and the recent
 * method and worklist lists, while startup failures set the flags that ShouldProceed reports to
 * the caller.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Reflection;

using Infragistics.Win.UltraWinDock;

using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyContextInfo;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Classes;

using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Properties;

using AgtVoyEngLauncherLib;
using AgtVoyAcgEngLib;
using AgtVoyWklsEngLib;
using TelriVio;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using System.Threading;

using Agilent.MassSpectrometry.LCMSAcquisition.ObvoVio;
using AgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;
using AgtVoyException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
using AgtVoyDisplayErrorMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.SyvaTiaDisplayErrorMessage;
using AgtStudyEng = TelriVio.TallalorStudyEng;
using IAgtVoyConsolePaneEvents = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePaneEvents;
#endregion

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition
{
    public partial class AppConsoleForm : Form
    {
        #region Member Variables
        private Image lockedLayoutImg;
        private Image unlockedLayoutImg;
        private string m_currentWklst = String.Empty;
        private string m_currentMethod = String.Empty;
        private string m_currentLoadedLayout = String.Empty;
        /// <summary>
        /// Starts empty and is replaced by the mapping returned from AssignHelpIds in the
        /// constructor, but only when the Console resource contains the control node.
        /// </summary>
        private Dictionary<Control, string> helpIDMappings = new Dictionary<Control, string>();
        private object m_waitObject = "Wait";
        /// <summary>
        /// Both home paths are filled from the system helper in the constructor, so they stay empty
        /// if construction stops before that point.
        /// </summary>
        private string m_CustomerHome = String.Empty;
        private string m_InstallHome = String.Empty;

        private bool m_IsLayoutDirty = false;

        private AgtStudyEng m_studyEng = null;
        AgtVoyEngLauncherClass m_pLauncher = null;
        SplashScreenManager m_splashScreenMgr = null;
        ApplicationMenuManager m_appMenuMgr = null;
        AppConfigInfoProvider m_appConfigInfoProvider = null;
        PaneManager m_paneMgr = null;
        ConsoleSettingsManager m_settingsManager = null;
        ContextManager m_contextManager = null;
        AgtVoySystemHelper m_systemHelper = null;
        LayoutManager m_layoutManager = null;
        ComplianceHandler m_complianceHandler = null;
        StatusBarManager m_statusBarMgr = null;

        /// <summary>
        /// Exposed through LockedModeAllowed; nothing in this file reads it apart from that
        /// property.
        /// </summary>
        bool m_bLockedModeAllowed = false;
        bool m_bLoadLayout = false;
        bool m_bSaveLayout = false;
        bool m_bContextSwitching = false;
        bool m_doContextSwitch = true;
        /// <summary>
        /// Cleared only while the constructor selects a placeholder entry in ddlMethod, and
        /// restored in a finally block so an exception during the selection cannot leave it false.
        /// </summary>
        bool m_methodPerformSelectIndexChange = true;
        /// <summary>
        /// Same pattern as the method flag, guarding the programmatic selection of the placeholder
        /// entry in ddlWorklist.
        /// </summary>
        bool m_wklstPerformSelectIndexChange = true;
        bool m_performClosingOperations = true;
        /// <summary>
        /// Set to false when the compliance check fails or when a pane's initialization throws one
        /// of two specific error codes. ShouldProceed combines it with m_engineError.
        /// </summary>
        bool m_shouldProceed = true;
        string m_applicationId = null;
        bool m_isReadOnly = false;
        bool m_isStartUp = true;
        /// <summary>
        /// Readonly, so it can only be assigned in the constructor; it becomes true when waiting
        /// for the engine launcher rethrows an exception.
        /// </summary>
        readonly bool m_engineError;

        private bool m_mruRunStarted;

        /// <summary>
        /// Both engine references are handed to the StatusBarManager in the constructor. Their
        /// event handlers in this file use them through m_statusBarMgr and the IsRunning check.
        /// </summary>
        private AgtVoyAcqEng m_AcqEng;
        private AgtVoyWklsEng m_WklsEng;

        private System.ComponentModel.IContainer components;
        private MenuStrip msConsoleApplication;
        private ToolStrip ConsoleToolStrip;
        private ToolStripLabel lblContext;
        private ToolStripComboBox comboContext;
        private ToolStripLabel lblLayout;
        private ToolStripComboBox comboLayout;
        private ToolStrip statusToolStrip;
        private ToolStripLabel lblCAPS;
        private ToolStripLabel lblSCROLL;
        private ToolStripLabel lblNUM;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripLabel lblDiskInfo;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripLabel lblMethodInfo;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripLabel lblWorklistInfo;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripLabel lblForHelp;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSeparator toolSeparator;
        private ToolStripLabel lblMRUMethod;
        private CustomComboBox ddlMethod;
        private ToolStripLabel lblMRUWorkList;
        private CustomComboBox ddlWorklist;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton tsBtnLockedMode;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton tsbShowLogBook;
        private ToolStripSplitButton tsBtnSaveLayout;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem saveAsToolStripMenuItem;
        #endregion

        #region Properties
        /// <summary>
        /// This is used to determine should the control proceed to run so as to determine wether
        /// or not to instantiate the main window.
        /// This returns 'false', if Console is running i.e. only one instance of Console is allowed.
        /// </summary>
        public bool ShouldProceed
        {
            // Returns false in any of four cases: compliance failed at startup, the engine
            // launcher threw, a pane initialization hit one of the two fatal error codes, or the
            // instance check described above. The caller uses it to decide whether to show the
            // form.
            get { return m_shouldProceed && !m_engineError; }
        }

        /// <summary>
        /// Property to set and get Locked Mode allowed or not, while loading XML.
        /// </summary>
        public bool LockedModeAllowed
        {
            // Stores only the flag; nothing in this file reads it to change behavior.
            get { return m_bLockedModeAllowed; }
            set { m_bLockedModeAllowed = value; }
        }
        #endregion
        #region Functions

        #region Constructors
        /// <summary>
        /// This constructor represents the AgtVoy Console
        /// </summary>
        /// <param name="appId">Application Id</param>
        /// <param name="isReadOnly">Is Read Only</param>
        /// <param name="noEventMessges">No Messages</param>
        public AppConsoleForm(string appId, bool isReadOnly, bool noEventMessges)
        {
            // The trace module is set before the first Entry call, so every trace line from
            // startup is tagged with this module.
            TraceMe.TR_SET_MODULE(Resources.IDS_STR_TR_SET);
            const string MethodName = "AppConsoleForm.AppConsoleForm";
            TraceMe.Entry(1, MethodName);

            try
            {
                // The application id and read-only flag are stored before InitializeComponent. The
                // id is later compared against "Console" and used to build the config file name.
                m_applicationId = appId;
                m_isReadOnly = isReadOnly;
                m_isStartUp = true;

                InitializeComponent();

                // The system helper must exist before the home paths are read and before help ids
                // are assigned further down.
                m_systemHelper = new AgtVoySystemHelper();

                // Set image for the toolstrip button
                LoadToolStripImages();

                //Sets the Icon for the application form from the Resoure file
                Icon = Resources.ApplicationIcon;

                //Causes form to get keyboard events before they are passed to the control with focus
                KeyPreview = true;

                //Get the ACQ Home and Customer Home
                m_CustomerHome = m_systemHelper.GetCustomerHome();
                // Kept in fields for use elsewhere in the form; the constructor itself does not
                // read them again.
                m_InstallHome = m_systemHelper.GetAcqHome();

                // The splash screen stays up for the whole startup and is closed in the outer
                // finally block, including when an early return is taken.
                m_splashScreenMgr = new SplashScreenManager();
                m_splashScreenMgr.LoadSplashScreen(appId);

                // The compliance check runs after the splash screen is visible and before any
                // engine, config or pane work, so a failure stops startup before anything else is
                // created.
                bool isComplianceFine = CheckComplianceOnStartup();

                // if compliance messed up the application should not be started.
                if (isComplianceFine == false)
                {
                    // Returning here skips everything else but still runs the finally block, so
                    // the splash screen is closed. m_shouldProceed is set to false in this case.
                    m_shouldProceed = false;
                    return;
                }

                //Set the EngineLauncher object
                IAsyncResult oAsyncRes = null;
                Action<IAgtVoyEngLauncher> oInitLauncher = null;
                // Engines are launched only when the application id equals "Console", ignoring
                // case. For any other id oInitLauncher stays null, and both the wait and
                // InitializeEngines are skipped later.
                if (String.Equals(m_applicationId, "Console", StringComparison.OrdinalIgnoreCase))
                {
                    m_pLauncher = new AgtVoyEngLauncherClass();

                    //Start the Engine Launcher Using the Delegate
                    oInitLauncher = new Action<IAgtVoyEngLauncher>(this.StartEngines);
                    // BeginInvoke runs StartEngines on a thread-pool thread, so engine startup
                    // overlaps config loading and pane creation. EndInvoke further down waits for
                    // it and rethrows any exception it raised.
                    oAsyncRes = oInitLauncher.BeginInvoke(m_pLauncher, null, null);
                }
                // Get application config file path.
                string configFile = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), m_applicationId + ".appconfig");

                // The config file sits next to the entry assembly and is named after the
                // application id, for example an id of "Console" gives Console.appconfig in the
                // executable's folder.
                m_appConfigInfoProvider = new AppConfigInfoProvider();
                m_appConfigInfoProvider.Init(configFile, m_applicationId);
                // The window title, and therefore the caption of the pane failure warning, comes
                // from the AppName in the config.
                this.Text = m_appConfigInfoProvider.AppName;

                //Add supported Pane
                IntializeLayoutManager();
                // The menu manager receives the layout manager, so IntializeLayoutManager must run
                // before this line. It in turn must exist before the pane manager, which takes it
                // in Init.
                m_appMenuMgr = new ApplicationMenuManager(msConsoleApplication, ConsoleToolStrip, m_appConfigInfoProvider, m_layoutManager);
                m_appMenuMgr.Init(m_applicationId, this);
                m_appMenuMgr.InitializeAppMenu();

                //Pane Manager.
                m_paneMgr = new PaneManager();
                // PaneList, read by both pane loops below, is only available after Init has loaded
                // the pane definitions for this application and read-only mode.
                m_paneMgr.Init(m_applicationId, m_isReadOnly, m_appConfigInfoProvider, m_appMenuMgr);

                //Assign help ids to controls
                HelpEventHandler helpHandler = new HelpEventHandler(HelpRequestedEventHandler);
                // Help ids come from the embedded Console resource. When the control node is
                // missing, helpIDMappings keeps its empty dictionary and no help handler is
                // attached.
                XmlElement helpIDsElement = GetXMLElement(Resources.Console, Resources.IDS_STR_CONTROL_NODE);
                if (helpIDsElement != null)
                {
                    helpIDMappings = m_systemHelper.AssignHelpIds(this, helpIDsElement, helpHandler);
                }

                //Creating Dictionary of the Panes which could not be created or initialised due to some reason
                List<string> unSuccessPanes = new List<string>();

                // Panes without a startup priority get int.MaxValue, so they are created last.
                // OrderBy is stable, so equal priorities keep PaneList order; for example A with
                // 2, B with none and C with 1 are created as C, A, B.
                var paneCreateOrder = m_paneMgr.PaneList.Select(p => new { p, StartupPriority = (p.Value.Row.IsStartupPriorityNull()) ? int.MaxValue : p.Value.Row.StartupPriority })
                                          .OrderBy(c => c.StartupPriority)
                                          .Select(c => new { PaneInfo = c.p, StatupPriority = c.StartupPriority })
                                          .ToArray();

                // Each pane is created inside its own try block, so one failing pane only adds a
                // message to unSuccessPanes and the loop moves on to the next pane.
                foreach (var panepriority in paneCreateOrder)
                {
                    TraceMe.TraceInfo(3, MethodName, "Attempting to create and initialize Pane: paneId='{0}', StartupPriority={1}.",
                        panepriority.PaneInfo.Key, panepriority.StatupPriority);
                    try
                    {
                        // When the method pane is created and the recent-methods list is empty, a
                        // "no recent method" placeholder is inserted and selected so the drop-down
                        // never shows blank.
                        if (String.Equals(panepriority.PaneInfo.Key, "MethodPane", StringComparison.OrdinalIgnoreCase) && ddlMethod.Items.Count <= 0)
                        {
                            ddlMethod.Items.Insert(0, Resources.NoRecentMethod);
                            m_methodPerformSelectIndexChange = false;
                            try
                            {
                                ddlMethod.SelectedItem = ddlMethod.Items[0];
                            }
                            finally
                            {
                                m_methodPerformSelectIndexChange = true;
                            }
                        }
                        // Same placeholder handling for the worklist pane and the recent-worklists
                        // drop-down.
                        if (String.Equals(panepriority.PaneInfo.Key, "WorklistPane", StringComparison.OrdinalIgnoreCase) && ddlWorklist.Items.Count <= 0)
                        {
                            ddlWorklist.Items.Insert(0, Resources.NoRecentWorklist);
                            m_wklstPerformSelectIndexChange = false;
                            try
                            {
                                ddlWorklist.SelectedItem = ddlWorklist.Items[0];
                            }
                            finally
                            {
                                m_wklstPerformSelectIndexChange = true;
                            }
                        }
                        //Create the Pane
                        Control paneControl = m_paneMgr.CreatePane(panepriority.PaneInfo.Key);

                        // Register to pane events.
                        IAgtVoyConsolePaneEvents pevent = paneControl as IAgtVoyConsolePaneEvents;
                        // Panes that do not implement the pane events interface are created but
                        // get no event wiring. Command events are wired only when a pane
                        // implements both interfaces, because the IVoyCommand check is nested
                        // inside.
                        if (pevent != null)
                        {
                            pevent.CommandExecutionCompleted += new PaneCommandEventHandler(ifcAcqPaneEvent_CommandExecutionCompleted);
                            pevent.NotifyPaneDataChanged += new PaneToConsoleEventHandler(ifcAcqPaneEvent_NotifyPaneDataChanged);

                            IVoyCommand acqVoyCmd = paneControl as IVoyCommand;
                            if (acqVoyCmd != null)
                            {
                                acqVoyCmd.QueryCanExecute += new CommandRequestHandler(AppConsoleForm_QueryCanExecute);
                                acqVoyCmd.ExecutionStateChanged += new ExecutionStateHandler(AppConsoleForm_ExecutionStateChanged);
                                acqVoyCmd.RequestExecution += new CommandRequestHandler(AppConsoleForm_RequestExecution);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // The message written to the trace includes the full exception, while the
                        // one kept for the user uses the pane's display name and only e.Message.
                        TraceMe.TraceError(1, MethodName, "Pane creation failed for PaneID '" + panepriority.PaneInfo.Key + ". Exception: " + e.ToString());
                        //Console csould not create a pane for particular reason. Console has to continue until the Engines and other Panes are created.
                        //The Pane creation error will be collected into a list and shown to the user at last.
                        string unSuccessMessage = string.Format(Resources.Console_PaneCreationFailed, m_paneMgr.PaneList[panepriority.PaneInfo.Key].DisplayName, e.Message);
                        unSuccessPanes.Add(unSuccessMessage); ;
                    }
                }

                //WaitHandle the Engines. If already started then they take no effect. exceptions are handled here.
                if (oInitLauncher != null)
                {
                    try
                    {
                        // Blocks until StartEngines finishes; if it threw, EndInvoke rethrows that
                        // exception here.
                        oInitLauncher.EndInvoke(oAsyncRes);
                    }
                    catch (AgtVoyException agtVoyException)
                    {
                        TraceMe.TraceException(1, MethodName, agtVoyException.ToString());
                        DisplayErrorMessage(agtVoyException.ErrorCode, agtVoyException);
                        // Any engine start failure marks m_engineError and returns, which skips
                        // pane initialization entirely. The finally block still adds the end menu
                        // items and closes the splash screen.
                        m_engineError = true;
                        return;
                    }
                    catch (COMException comex)
                    {
                        TraceMe.TraceException(1, MethodName, comex.ToString());
                        DisplayErrorMessage(comex.ErrorCode, comex);
                        m_engineError = true;
                        return;
                    }
                    catch (Exception e)
                    {
                        AgtVoyDisplayErrorMessage.Show(e);
                        m_engineError = true;
                        return;
                    }
                }

                //Initialize the engines after the docking manager instantiates all panes.
                if (String.Equals(m_applicationId, "Console", StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        // A failure here is shown to the user but does not stop startup, so the
                        // status bar and panes are still set up afterwards.
                        InitializeEngines();
                    }
                    catch (Exception e)
                    {
                        AgtVoyDisplayErrorMessage.Show(e);
                    }
                }

                //Initialize status bar manager
                m_statusBarMgr = new StatusBarManager(statusToolStrip, m_AcqEng, m_WklsEng);

                //Initialize the panes.
                foreach (KeyValuePair<string, PaneInfo> panePair in m_paneMgr.PaneList)
                {
                    try
                    {
                        string initPaneError = null;
                        bool success;
                        try
                        {
                            // A false return adds the pane's own error text to unSuccessPanes. The
                            // pane is still registered with the layout and View menu below, since
                            // only an exception skips those steps.
                            success = m_paneMgr.InitializePane(panePair.Key, out initPaneError);
                            if (!success)
                            {
                                unSuccessPanes.Add(initPaneError);
                            }
                        }
                        catch (Exception exception)
                        {
                            COMException comException = exception as COMException;
                            if (comException != null)
                            {
                                // These two error codes, whether raised as a COMException or as
                                // the product's own exception type, abort the whole startup.
                                // m_shouldProceed is cleared, the error is shown, and the
                                // constructor returns.
                                if (comException.ErrorCode == -2147217501 || comException.ErrorCode == -2147217500)
                                {
                                    m_shouldProceed = false;
                                    DisplayErrorMessage(comException.ErrorCode, exception);
                                    return;
                                }
                            }

                            AgtVoyException agtVoyException = exception as AgtVoyException;
                            if (agtVoyException != null)
                            {
                                if (agtVoyException.ErrorCode == -2147217501 || agtVoyException.ErrorCode == -2147217500)
                                {
                                    m_shouldProceed = false;
                                    DisplayErrorMessage(agtVoyException.ErrorCode, exception);
                                    return;
                                }
                            }

                            // Any other exception is rethrown with its stack intact, then caught
                            // by the outer catch below, which records it as a pane failure.
                            throw;
                        }


                        // Only panes that initialized without throwing get a layout entry and a
                        // View menu item showing their caption and tooltip.
                        LayoutInfo paneLayoutInfo = m_paneMgr.GetPaneLayoutObject(panePair.Key);
                        m_layoutManager.AddPane(paneLayoutInfo);
                        m_appMenuMgr.AddPaneMenuItemInViewMenu(paneLayoutInfo.PaneID, paneLayoutInfo.PaneCaption, paneLayoutInfo.ToolTip);
                    }
                    catch (Exception e)
                    {
                        TraceMe.TraceError(1, MethodName, "Pane creation failed for PaneID '" + panePair.Value.PaneId + ". Exception: " + e.ToString());
                        //Console csould not create a pane for particular reason. Console has to continue until the Engines and other Panes are created.
                        //The Pane creation error will be collected into a list and shown to the user at last.
                        string unSuccessMessage = string.Format(Resources.Console_PaneCreationFailed, m_paneMgr.PaneList[panePair.Key].DisplayName, e.Message);
                        unSuccessPanes.Add(unSuccessMessage);
                    }
                }

                //Displays the list of occured errors while pane instantiation step.
                if (unSuccessPanes.Count > 0)
                {
                    // The capacity of 50 characters per message is only an initial size guess; the
                    // builder grows as needed.
                    StringBuilder str = new StringBuilder(unSuccessPanes.Count * 50);
                    for (int i = 0; i < unSuccessPanes.Count; i++)
                    {
                        str.Append(unSuccessPanes[i]).Append(Environment.NewLine);
                    }
                    // Remove last new line.
                    str.Length = str.Length - Environment.NewLine.Length;
                    MessageBox.Show(this, str.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                // When the config says layouts are not supported, the dock caption bars are
                // hidden.
                if (!m_appConfigInfoProvider.LayoutSupported)
                {
                    m_layoutManager.HideCaptionBar();
                }

                // Contexts and settings are loaded together in one delegate because the settings
                // manager needs the context manager passed to its Init.
                Action getContextAndSetting = delegate
                {
                    m_contextManager = new ContextManager();
                    m_contextManager.Init(m_applicationId, m_complianceHandler);
                    m_contextManager.LoadContextInformation();

                    m_settingsManager = new ConsoleSettingsManager();
                    m_settingsManager.Init(m_applicationId, m_contextManager);
                    // The command-line flag can only switch event messages off, never back on: if
                    // the stored setting is already true it stays, and a false argument leaves a
                    // false setting as it is.
                    if (!m_settingsManager.NoEventMessages)
                    {
                        if (noEventMessges)
                        {
                            m_settingsManager.NoEventMessages = noEventMessges;
                        }
                    }
                };

                // Runs the delegate on a thread-pool thread while the UI thread loads custom menus
                // and sets menu visibility for the panes.
                IAsyncResult contextAndSettingOp = getContextAndSetting.BeginInvoke(null, null);

                m_appMenuMgr.LoadCustomMenu();
                m_appMenuMgr.ShowHideMenusOfPanes();

                //Ensure the context and setting manager have been instantiated.
                getContextAndSetting.EndInvoke(contextAndSettingOp);

                //Set the default Context.
                if (m_appConfigInfoProvider.ContextSupported)
                {
                    // Only applications whose config supports contexts select a default context in
                    // the combo box.
                    SetContextComboBox(m_contextManager.DefaultContextId);
                }

                // Runs last, once every manager and pane this constructor sets up has been
                // created.
                SetConsoleControlsStates();
            }
            catch (Exception e)
            {
                // Any other startup exception is traced and shown, and leaves m_shouldProceed as
                // it was.
                TraceMe.TraceException(1, MethodName, e);
                AgtVoyDisplayErrorMessage.Show(e);
            }
            finally
            {
                // A separate try block is used so a failure while adding the end menu items or
                // closing the splash screen is only traced, and TraceMe.Exit still runs.
                try
                {
                    // The null checks matter because an early failure or return can leave either
                    // manager unset.
                    if (m_appMenuMgr != null)
                    {
                        m_appMenuMgr.AddEndToolStripMenuItems();
                    }
                    if (m_splashScreenMgr != null)
                    {
                        m_splashScreenMgr.CloseSplashScreen();
                    }
                }
                catch (Exception exSplashScreenClosing)
                {
                    TraceMe.TraceException(1, MethodName, exSplashScreenClosing);
                }

                TraceMe.Exit(1, MethodName);
            }
        }
        #endregion

        #region Acquisition Events
        //Event triggered when mass hunter acquisition notify that some event happened
        //We need to query the events occured. At the moment we support Method changes
        private void m_AcqEng_NotifyMsgChanges(string sSourceID, string sMsgXML)
        {
            const string MethodName = "AppConsoleForm.m_AcqEng_NotifyMsgChanges";
            TraceMe.Entry(7, MethodName);
            try
            {
                // Engine notifications can arrive on another thread. BeginInvoke re-posts this
                // same method with the same arguments to the UI thread without blocking the
                // caller, and the second call takes the else branch.
                if (this.InvokeRequired)
                {
                    OnAcqEngNotifyMsgChanges_Callback d = new OnAcqEngNotifyMsgChanges_Callback(m_AcqEng_NotifyMsgChanges);
                    this.BeginInvoke(d, sSourceID, sMsgXML);
                }
                else
                {
                    // Only notifications whose source is "Method", ignoring case, are handled; all
                    // others are ignored.
                    if (string.Equals(sSourceID, "Method", StringComparison.OrdinalIgnoreCase))
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(sMsgXML);
                        XmlNode eventTypeNode = doc.SelectSingleNode("//EventType");
                        XmlNode eventMessageNode = doc.SelectSingleNode("//EventMsg");
                        int nEventType = -1;
                        // A non-numeric EventType is traced as a warning and the notification is
                        // dropped.
                        bool result = Int32.TryParse(eventTypeNode.InnerText, out nEventType);

                        if (!result)
                        {
                            TraceMe.TraceWarning(7, MethodName, "Invalid event type in event xml");
                            return;
                        }

                        // The integer is cast straight to eventTypes, and only eMethodUpdated is
                        // acted on below.
                        eventTypes eventType = (eventTypes)nEventType;

                        //looking for method being changed
                        if (eventTypes.eMethodUpdated == eventType)
                        {
                            if (String.IsNullOrEmpty(eventMessageNode.InnerText))
                            {
                                TraceMe.TraceWarning(7, MethodName, "Event message is null or empty");
                                return;
                            }

                            // The status bar always shows the updated method name, whether or not
                            // the worklist engine is running.
                            m_statusBarMgr.UpdateMethodNameField(eventMessageNode.InnerText);

                            // The recent-methods drop-down is only touched while the worklist
                            // engine is running.
                            if (m_WklsEng != null && m_WklsEng.IsRunning())
                            {
                                // If no study is locked and neither a console worklist nor a
                                // single sample is running, the method drop-down is updated with
                                // the first flag false, the second true and no method name, and
                                // the method returns.
                                if (m_studyEng == null || (m_studyEng != null && !m_studyEng.Lock))
                                {
                                   
                                    // Collect sample is not running.
                                    if (!IsConsoleWorklistRunning() && !IsConsoleSampleRunning())
                                    {
                                        UpdateMRUMethodsComboboxState(false, true, null);
                                        return;
                                    }
                                }

                                if (!String.IsNullOrEmpty( eventMessageNode.InnerText))
                                {
                                    //get the current method from the event message
                                    string currentMethod =eventMessageNode.InnerText;
                                    // Otherwise, for example while a console worklist is running,
                                    // the drop-down is updated with the first flag true, the
                                    // second false and the method name from the event message.
                                    UpdateMRUMethodsComboboxState(true,false, currentMethod);
                                }
                            }
                        }

                    }


                }
            }
            catch (Exception ex)
            {
                // Exceptions, including those from malformed XML, are only traced and never shown
                // to the user.
                TraceMe.TraceException(7, MethodName, ex);
            }
            finally
            {
                TraceMe.Exit(7, MethodName);
            }
        }
        #endregion

        #region Worklist Events

        private void m_WklsEng_NotifyChange(string bstrClientCookie, string bstrMsgXML)
        {
            const string MethodName = "AppConsoleForm.m_WklsEng_NotifyChange";
            TraceMe.Entry(7, MethodName);
            try
            {
                // Uses the same UI-thread re-post pattern as the acquisition handler.
                if (this.InvokeRequired)
                {
                    OnWklsEngNotifyChange_Callback d = new OnWklsEngNotifyChange_Callback(m_WklsEng_NotifyChange);
                    this.BeginInvoke(d, bstrClientCookie, bstrMsgXML);
                }
                else
                {
                    string eventType = String.Empty;
                    string eventMessage = String.Empty;
                    string eventParameter = String.Empty;

                    m_systemHelper.GetValueFromXmlString(bstrMsgXML, "EventType", out eventType);
                    m_systemHelper.GetValueFromXmlString(bstrMsgXML, "EventMessage", out eventMessage);

                    // Only a loaded-worklist change whose EventMessage is empty is handled. In
                    // that case EventParam1 holds the new worklist name shown in the status bar.
                    if (eventType == "OnLoadedWorklistChange" && eventMessage == String.Empty)
                    {
                        m_systemHelper.GetValueFromXmlString(bstrMsgXML, "EventParam1", out eventParameter);

                        m_statusBarMgr.UpdateWorklistNameField(eventParameter);

                        // An empty name, meaning the worklist was unloaded, makes the
                        // recent-worklists drop-down show its blank entry.
                        if (String.IsNullOrEmpty(eventParameter))
                        {
                            ShowBlankWorklistInMRU();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, MethodName, ex);
            }
            finally
            {
                TraceMe.Exit(7, MethodName);
            }
        }

        private void m_WklsEng_OnAcquisitionSampleRunEnd(object lWklBatchID, int lSampleID)
        {
            const string MethodName = "AppConsoleForm.m_WklsEng_OnAcquisitionSampleRunEnd";
            TraceMe.Entry(7, MethodName);
            try
            {
                // The free disk space field is refreshed after each sample run ends; a failure is
                // only traced.
                m_statusBarMgr.UpdateFreeDiskSpace();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, MethodName, ex.ToString());
            }
            finally
            {
                TraceMe.Exit(7, MethodName);
            }
        }

        #endregion
        #endregion
    }
}
