namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Classes
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.DataSets;
    using Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Properties;
    using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyContextInfo;
    using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
    using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
    using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
    using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
    using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
    using Agilent.MassSpectrometry.LCMSAcquisition.ObvoVio;
    using AgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;
    using IAgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex;
    using AgtVoyException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
    using AgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;
    using IAgtVoyConsolePane = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePane;
    using IAgtVoyInitOptions = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyInitOptions;

    /// <summary>
    /// PaneManager class is responsible for creating and instantiating all UI pane controls in the system 
    /// that are relevant for running this application.
    /// </summary>
    internal class PaneManager
    {
        #region Member Variables

        /// <summary>
        /// This object gives access to the system helper methods and class.
        /// </summary>
        private IAgtVoySystemHelper m_sysHelper;

        /// <summary>
        /// This object provides access to the data set containing the information for all the UI panes that can be available
        /// in the system.
        /// </summary>
        private PaneList m_paneListDS;

        /// <summary>
        /// This is a dictionary collection object of all the pane UI controls implemeting the IAgtVoyConsolePane Interface.
        /// </summary>
        private Dictionary<string, IAgtVoyConsolePane> m_PaneControlList;

        /// <summary>
        /// This identifies the application in which context this instance of PaneManager object has been created.
        /// Console, Emai, Configap, Instrument and 
        /// Meth (The MassHunterAcquisition system is running is embedded mode within the Method panel of AcqMgr  )
        /// </summary>
        private string m_appId;

        /// <summary>
        /// This is a dictionary collection of PaneInfo objects representing all the panes that are available in the system,
        /// But their actual availability in the current run of the app depends upon the configuration,contextual necessity
        /// and the current ms tech.
        /// </summary>
        private Dictionary<string, PaneInfo> m_paneList;

        /// <summary>
        /// This boolean variable identifies if the system is running in read only mode.
        /// Consider this to be a pass through parameter to all the panes, that are created.
        /// </summary>
        private bool m_isReadOnly;

        /// <summary>
        /// Object holding the UI pane information certain to the running application.
        /// </summary>
        private AppConfigInfoProvider m_appConfigInfoProvider;

        /// <summary>
        /// // Application Menu Manager Object, responsible for adding the Pane control menu items to the main menu strip.
        /// </summary>
        private ApplicationMenuManager m_appMenuMgr;

        #endregion

        #region Public Methods

        #region Constructor

        /// <summary>
        /// Constructor performs basic initialization, and cannot throw any business exceptions,
        /// it can only throw runtime exceptions for invalid code conditions, and hence should be always presence
        /// of calling code.
        /// </summary>
        internal PaneManager()
        {
            string methodName = "PaneManager.PaneManager";

            // Trace all code calls for Diagnostic purpose.
            TraceMe.Entry(TraceLevel.Off, methodName);

            try 
            {
                m_sysHelper = new AgtVoySystemHelper();
                // PaneIds are matched case-insensitively everywhere, so "Tune" and "tune" name the
                // same pane and cannot both be keys.
                m_paneList = new Dictionary<string, PaneInfo>(StringComparer.OrdinalIgnoreCase);
                // Uses the same case-insensitive comparer as the pane list, so any PaneId accepted
                // there also finds its control here.
                m_PaneControlList = new Dictionary<string, IAgtVoyConsolePane>(StringComparer.OrdinalIgnoreCase);
            }
            catch (Exception e)
            {
                // Method Name for tracing purpose
                TraceMe.TraceException(TraceLevel.Verbose, methodName, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, methodName);
            }
        }

        #endregion

        #region Properties exposed

        /// <summary>
        /// Dictionary of available panes with their context, exposed to be able to modify the order of the 
        /// panes.
        /// </summary>
        internal Dictionary<string, IAgtVoyConsolePane> PaneControlList
        {
            // Returns the live dictionary. ChangePaneControlListOrder replaces it with a new
            // instance, so a reference taken before reordering keeps the old order.
            get { return m_PaneControlList; }
        }

        /// <summary>
        /// Dictionary of all available panes in the system exposed, who's configuration is relevant.
        /// </summary>
        /// <remarks>
        /// This property is to be used by the client code (Name validator) to validate the pane name against the 
        /// ones configured only. 
        /// Cannot use PaneControlList property for this, because it contains the panes for the current MS Tech only.
        /// </remarks>
        internal Dictionary<string,PaneInfo> PaneList
        {
            // Holds only panes that are both supported for this app id and defined in the merged
            // configuration.
            get { return m_paneList; }
        }


        #endregion

        /// <summary>
        /// This method lists all the pane objects from the configuration file, that are applicable for the current application context and the ms tech configured.
        /// </summary>
        /// <param name="appId">Id, identifies the context of the app launch, would be Console, Instrument, Meth (In MassHunter), Tune, Break, Email, ConfigAP (In AcqMgr).</param>
        /// <param name="isReadOnly">This boolean variable identifies if the system is running in read only mode. </param>
        /// <param name="appConfigInfoProvider">object holding the UI pane information certain to the running application. </param>
        /// <param name="appMenuMgr">The object responsible for adding the Pane control menu items to the main menu strip.</param>
        internal void Init(string appId, bool isReadOnly, AppConfigInfoProvider appConfigInfoProvider, ApplicationMenuManager appMenuMgr)
        {
            string methodName = "PaneManager.Init";
            TraceMe.Entry(TraceLevel.Off, methodName);

            try
            {
                m_appId = appId;
                m_isReadOnly = isReadOnly;
                m_appConfigInfoProvider = appConfigInfoProvider;
                m_appMenuMgr = appMenuMgr;

                // first read the pane configuration file for all the apps and ms tech.
                string mhacq_install_dir = Path.Combine(m_sysHelper.GetAcqHome(), "Configuration\\System");
                // The core list is always read. ReadXml throws if the file is missing, and Init
                // then fails.
                string paneDefinationCorePath = Path.Combine(mhacq_install_dir,
                    "Core\\Core_Panelist.xml");
                DataSet paneListCore = new DataSet();
                TraceMe.TraceInfo(TraceLevel.Info, methodName, "Attempting to read core specific pane config XML {0}", paneDefinationCorePath);
                paneListCore.ReadXml(paneDefinationCorePath);                
        
                // Create new object from the aggregated Data set that is available.
                m_paneListDS = new PaneList();
                // With MissingSchemaAction.Ignore, tables and columns not in the PaneList schema
                // are dropped, so unknown XML elements in the config are silently lost.
                m_paneListDS.Merge(paneListCore,false,MissingSchemaAction.Ignore);

                // An empty technique means no MS is configured, and then only core pane
                // definitions are available.
                string ms_technique = m_sysHelper.GetMSTechnique();

                // Load the technique specfic pane definations into a DataSet.
                if (!string.IsNullOrEmpty(ms_technique))
                {
                    // The technique name is used as a subfolder, for example
                    // Configuration\System\<technique>\App_Panelist.xml.
                    string paneDefinationPath = Path.Combine(Path.Combine(mhacq_install_dir, ms_technique), "App_Panelist.xml");
                    DataSet paneList = new DataSet();
                    TraceMe.TraceInfo(TraceLevel.Info, methodName, "Attempting to read MS specific pane config XML {0}", paneDefinationPath);
                    // This file must exist whenever a technique is configured; otherwise ReadXml
                    // throws.
                    paneList.ReadXml(paneDefinationPath);
                    // merge into the aggregated dataset
                    m_paneListDS.Merge(paneList, false, MissingSchemaAction.Ignore);
                }

                // Load the required pane list applicable for this app into the DS
                ApplicationConfig.SupportedPaneRow[] supportedPanesRows = m_appConfigInfoProvider.SupportedPanes;
                // The app id is compared without regard to case, so "console" selects the same
                // rows as "Console".
                var supportedPanes = from s in supportedPanesRows
                                         where String.Equals(s.ApplicationId, m_appId, StringComparison.OrdinalIgnoreCase)
                                         select s;                            

                // Now in the aggregated dataset identify the Panes in the context determined above and load them into
                // specific dataset required by this app
                foreach (ApplicationConfig.SupportedPaneRow item in supportedPanes.ToArray())
                {
                    // If a PaneId appears twice for this app, the first entry wins and later ones
                    // are only logged, not added.
                    if (m_paneList.ContainsKey(item.PaneId))
                    {
                        TraceMe.TraceWarning(TraceLevel.Off,
                            methodName,
                            "PaneID '" + item.PaneId +  "' already defined. PaneID's are case insensitive, please correct this error in respective config files. Core cofig: " + paneDefinationCorePath);
                    }
                    else
                    {
                        
                        var paneRows = m_paneListDS.Pane;
                        // Takes the first Pane row whose Id matches, ignoring case. Core rows are
                        // merged before technique rows.
                        PaneList.PaneRow obj = paneRows.FirstOrDefault(pane => string.Equals(pane.Id, item.PaneId, StringComparison.OrdinalIgnoreCase));
                        // A supported PaneId with no definition in either file is skipped without
                        // any trace.
                        if (obj != null)
                        {
                            var paneInfo = new PaneInfo(obj.Id, obj.DisplayName, obj.Assembly, obj.ClassName, obj.ToolTip) { Row = obj };
                            // The key uses the Id casing from the definition row, not from the
                            // supported-pane row. Lookups ignore case either way.
                            m_paneList.Add(obj.Id, paneInfo);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Method Name for tracing purpose
                TraceMe.TraceException(TraceLevel.Verbose, methodName, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, methodName);
            }
        }

        /// <summary>
        /// Creates a new instance of windows forms user control from the supplied paneId.
        /// </summary>
        /// <param name="paneId">Identifies the UI pane to be created and the member of the Pane List</param>
        /// <returns>Newly created instance of the Control object</returns>
        internal Control CreatePane(string paneId)
        {
            string methodName = "PaneManager.CreatePane";
            TraceMe.Entry(TraceLevel.Off, methodName);

            try
            {
                // Throws KeyNotFoundException for an id not accepted by Init, so Init must run
                // first.
                PaneInfo paneInfo = m_paneList[paneId];
                object paneInstance = Globals.CreateInstanceFrom(paneInfo.Assembly,
                paneInfo.ClassName);
                // The interface check comes first, so a class lacking both the interface and the
                // Control base reports only the interface error.
                IAgtVoyConsolePane agtVoyPaneInstance = paneInstance as IAgtVoyConsolePane;
                if (agtVoyPaneInstance == null)
                {
                    TraceMe.TraceError(TraceLevel.Off,
                        methodName,
                        "PaneID '" + paneId + "', Class '" + paneInfo.ClassName + 
                        "' from assembly '" + paneInfo.Assembly + " do not implement IAgtVoyConsolePane interface. This is not a valid Console pane.");

                    Exception ex = new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error,
                            string.Format(CultureInfo.CurrentCulture,
                            Resources.PaneMgr_PaneInterfaceInvalid,
                            paneId,
                            paneInfo.ClassName,
                            paneInfo.Assembly)));
                     // Raised as a critical user message. The outer catch traces it and rethrows.
                     throw ex;
                }
                Control controlPaneInstance = paneInstance as Control;
                if (controlPaneInstance == null)
                {
                    TraceMe.TraceError(TraceLevel.Off,
                        methodName,
                         "PaneID '" + paneId + "', Class '" + paneInfo.ClassName + "' from assembly '" + paneInfo.Assembly + " do not inherit from Control class. This is not a valid windows forms UI Control.");
                    Exception ex = new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error,
                                                                string.Format(CultureInfo.CurrentCulture,
                                                                Resources.PaneMgr_PaneControlBaseClassInvalid,
                                                                paneId,
                                                                paneInfo.ClassName,
                                                                paneInfo.Assembly)));
                                throw ex;
                }
                // The control's Name carries the PaneId, so the control can be matched back to its
                // pane entry.
                controlPaneInstance.Name = paneId;
                // Add throws ArgumentException if the same pane is created twice, even with
                // different casing. Each pane can be created only once per manager.
                this.PaneControlList.Add(paneId, agtVoyPaneInstance);
                return controlPaneInstance;
            }
            catch (Exception e)
            {                
                // Method Name for tracing purpose
                TraceMe.TraceException(TraceLevel.Verbose, methodName, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, methodName);
            }
        }

        /// <summary>
        /// Retrieves pane control from the dictionary collection.
        /// </summary>
        /// <param name="paneId">PaneId</param>
        /// <returns>IAgtVoyConsolePane object reference</returns>
        internal IAgtVoyConsolePane GetPaneControl(string paneId)
        {
            return m_PaneControlList[paneId];
        }

        /// <summary>
        /// This method would call the init method on the UI instance and pass to it the run time context accordingly.
        /// </summary>
        /// <param name="paneId">PaneId</param>
        /// <param name="errorMessage">ErrorMessage</param>
        /// <returns>bool: true if success else false.</returns>
        internal bool InitializePane(string paneId, out string errorMessage)
        {
            string methodName = "PaneManager.InitializePane";
            TraceMe.Entry(TraceLevel.Off, methodName);

            try
            {
                // This becomes false if Init, GetDynamicMenuName or GetCurrentMenu throws. The
                // remaining steps still run, so one failure does not skip menu creation.
                bool continueOnError = true;
                errorMessage = string.Empty;
                IAgtVoyInitOptions initOptions = new AgtVoyInitOptions();
                // Only the Console app id gets a connected instrument. Every other app id,
                // including an unknown one, initializes panes as disconnected.
                if (string.Equals("Console", this.m_appId, StringComparison.OrdinalIgnoreCase))
                {
                    initOptions.InstrumentMode = InstrumentMode.Online;
                }
                else
                {
                    initOptions.InstrumentMode = InstrumentMode.Offline;
                }
                initOptions.ApplicationId = m_appId;
                // The read-only flag from Init is passed through unchanged to every pane.
                initOptions.IsReadOnly = m_isReadOnly;

                IAgtVoyConsolePane paneInstance;

                // Initialize the Pane Instance
                if (PaneControlList.TryGetValue(paneId, out paneInstance))
                {
                    try
                    {
                        // A failing Init is normally downgraded to an error message so the
                        // remaining panes can still load.
                        paneInstance.Init(initOptions);
                    }
                    catch (Exception ex)
                    {
                        continueOnError = false;
                        TraceMe.TraceError(TraceLevel.Verbose,
                        methodName,
                        "Pane: '" + paneId + "' IAgtVoyConsolePane.Init method has thrown exception: " + ex.ToString());

                        COMException ce = ex as COMException;
                        if (ce != null)
                        {
                            // These two codes are not downgraded. They propagate out of
                            // InitializePane whether they arrive as a COMException or as an
                            // AgtVoyException.
                            if (ce.ErrorCode == -2147217501 || ce.ErrorCode == -2147217500)
                            {
                                throw;
                            }
                        }

                        AgtVoyException ae = ex as AgtVoyException;
                        if (ae != null)
                        {
                            if (ae.ErrorCode == -2147217501 || ae.ErrorCode == -2147217500)
                            {
                                throw;
                            }
                        }

                        TraceMe.TraceWarning(TraceLevel.Verbose,
                        methodName,
                        "Pane: '" + paneId + "' may not be initialized properly, attempting to continue.");

                        // The user message uses the configured display name, not the PaneId.
                        errorMessage = string.Format(CultureInfo.CurrentCulture,
                                        Resources.PaneMgr_PaneInitFailed,
                                        this.PaneList[paneId].DisplayName,
                                        ex.Message);
                        
                    }

                    // Update the Pane ID, since base interface does not support a setter/getter just attempt to set it once Init is returned.
                    paneInstance.PaneID = paneId;
                }
                
                // Attempt to create Menu for this Pane, and initialize the pane itself.
                string topLevelMenuName = null;
                try
                {
                    // A null or empty name returned here means the pane has no menu.
                    paneInstance.GetDynamicMenuName(out topLevelMenuName);
                }
                catch (Exception ex)
                {
                    continueOnError = false;
                    TraceMe.TraceError(TraceLevel.Verbose,
                        methodName,
                        "Pane: '" + paneId + "' IAgtVoyConsolePane.GetDynamicMenuName method has thrown exception: " + ex.ToString());
                   
                    TraceMe.TraceWarning(TraceLevel.Verbose,
                        methodName,
                        "Pane: '" + paneId + "': menu will not be displayed because of internal exception in this pane.");
                    // The first format argument is a newline only when an earlier failure already
                    // produced a message.
                    errorMessage = string.Format(CultureInfo.CurrentCulture,
                        Resources.PaneMgr_PaneMenuCreateFailed,
                        (!string.IsNullOrEmpty(errorMessage)) ? Environment.NewLine : string.Empty,
                        this.PaneList[paneId].DisplayName);
                }

                PaneInfo info = this.m_paneList[paneId];
                // Stored even when null, so the PaneInfo always reflects the latest menu query.
                info.DynamicMenuName = topLevelMenuName;
                // Top level menu defined for this pane create a top level menu in the menu strip for this pane.
                // Then insert the menu items into the menu dynamically
                if (!string.IsNullOrEmpty(topLevelMenuName))
                {
                    IMenuInfo[] menuInfo = null;
                    try
                    {
                        // menuInfo stays null if this throws, which sends execution to the branch
                        // that skips the menu.
                        paneInstance.GetCurrentMenu(out menuInfo);
                    }
                    catch(Exception ex)
                    {
                        continueOnError = false;
                        TraceMe.TraceError(TraceLevel.Verbose,
                        methodName,
                        "Pane: '" + paneId + "' IAgtVoyConsolePane.GetCurrentMenu method has thrown exception: " + ex.ToString());

                        TraceMe.TraceWarning(TraceLevel.Verbose,
                        methodName,
                        "Pane: '" + paneId + "': menu will not be displayed because of internal exception in this pane.");
                        errorMessage = string.Format(CultureInfo.CurrentCulture,
                        Resources.PaneMgr_PaneMenuCreateFailed,
                        (!string.IsNullOrEmpty(errorMessage)) ? Environment.NewLine : string.Empty,
                        this.PaneList[paneId].DisplayName);
                    }

                    // A top-level menu is added only when it has at least one item. An empty array
                    // is treated like null.
                    if (menuInfo != null && menuInfo.Length > 0)
                    {
                        ToolStripMenuItem newMenu = m_appMenuMgr.AddPaneMenu(paneId, topLevelMenuName, menuInfo);
                        // Dynamically update the menu every time the top level menu is opened with the sub menues
                        newMenu.DropDownOpening += new EventHandler(this.topMenu_DropDownOpening);
                    }
                    else
                    {
                        TraceMe.TraceWarning(TraceLevel.Verbose,
                        methodName,
                        "Pane: '" + paneId + "': Top level Menu defined for this pane, however there are no sub-menues defined, skipped adding top level menu.");
                    }
                }
                else
                {
                    TraceMe.TraceInfo(TraceLevel.Verbose,
                        methodName,
                        "Pane: '" + paneId + "': Menu not defined for this pane.");
                }

                // False means the pane exists but may be partly initialized or missing its menu.
                // errorMessage then holds the user text.
                return continueOnError;
            }                
            catch (Exception e)
            {                
                // Method Name for tracing purpose
                TraceMe.TraceException(TraceLevel.Verbose, methodName, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, methodName);
            }
        }

        /// <summary>
        /// This routine creates the layout information object for a specific Pane.
        /// </summary>
        /// <param name="paneId">PaneId</param>
        /// <returns>Layout Info Object</returns>
        internal LayoutInfo GetPaneLayoutObject(string paneId)
        {
            string methodName = "PaneManager::GetPaneLayoutObject";
            TraceMe.Entry(TraceLevel.Off, methodName);

            try
            {
                LayoutInfo paneJSONInfo = new LayoutInfo
                    { PaneID = paneId, 
                        PaneCaption = PaneList[paneId].DisplayName, 
                        PaneControl = PaneControlList[paneId] as UserControl,
                        PaneDockedLocation = Infragistics.Win.UltraWinDock.DockedLocation.DockedRight,
                        ToolTip = PaneList[paneId].ToolTip
                    };

                return paneJSONInfo;
            }
            catch (Exception exception)
            {
                // Method Name for tracing purpose
                TraceMe.TraceException(TraceLevel.Verbose, methodName, exception.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, methodName);
            }
        }

        /// <summary>
        /// Changes the pane control list order
        /// </summary>
        internal void ChangePaneControlListOrder()
        {
            string methodname = "PaneManager.ChangePaneControlListOrder";
            TraceMe.Entry(TraceLevel.Debug, methodname);
            try
            {
                // Get the MSTechnique
                string ms_technique = m_sysHelper.GetMSTechnique();

                // Without an MS technique the order is left as created.
                if (string.IsNullOrEmpty(ms_technique))
                {
                    // Only if MS is configured, we require the pane re-ordering.
                    TraceMe.TraceInfo(TraceLevel.Debug, methodname, "Re-ordering is not required if MS is not configured.");
                    return;
                }

                // Creating a new Dictionary
                Dictionary<string, IAgtVoyConsolePane> panes = new Dictionary<string, IAgtVoyConsolePane>(StringComparer.OrdinalIgnoreCase);

                // Reordering the PaneControlList
                var tuneProperties = PaneControlList.Where(p => p.Key == "Tune").FirstOrDefault();

                // Check if tune pane is present in the list
                if (tuneProperties.Equals(default(KeyValuePair<string, IAgtVoyConsolePane>)))
                {
                    // Tune Pane is not present in the configured Panes
                    TraceMe.TraceInfo(TraceLevel.Debug, methodname, "Tune pane is not present in the PaneControlList.");
                }
                else
                {
                    // Adding the Tune Properties Pane first
                    panes.Add(tuneProperties.Key, tuneProperties.Value);
                }

                // Add the remaining properties
                foreach (KeyValuePair<string, IAgtVoyConsolePane> item in PaneControlList)
                {
                    // Skips Tune, which was already added. The other panes keep the order in which
                    // the old dictionary enumerates them.
                    if (!panes.ContainsKey(item.Key))
                    {
                        panes.Add(item.Key, item.Value);
                    }
                }

                // Assigning Panes Info
                m_PaneControlList = panes;
            }
            catch (Exception e)
            {
                // Method Name for tracing purpose
                TraceMe.TraceException(TraceLevel.Debug, methodname, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Debug, methodname);
            }
        }

        #endregion

        /// <summary>
        /// This method is solely to handle the TopLevel menu strip opening event, only raised when user opens a drop down.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event args</param>
        private void topMenu_DropDownOpening(object sender, EventArgs e)
        {
            string methodName = "PaneManager.topMenu_DropDownOpening";
            TraceMe.Entry(TraceLevel.Verbose, methodName);
            try
            {
                ToolStripMenuItem topMenu = sender as ToolStripMenuItem;

                // Only ToolStripMenuItem senders carry a pane id. Any other sender is ignored.
                if (topMenu == null)
                {
                    return;
                }
                // The menu item's Name is used as the PaneId key. A name that matches no created
                // pane leaves the menu unchanged.
                string paneId = topMenu.Name;
                IAgtVoyConsolePane paneInstance;
                if (m_PaneControlList.TryGetValue(paneId, out paneInstance))
                {
                    // Update the menu for enable/disable/check state. Menu text cannot be updated at this point.
                    // That is the reason for not returning as a reference as OUT parameter.
                    IMenuInfo[] menu;
                    // Only enabled, disabled and checked states are refreshed here. Item text is
                    // not changed on opening.
                    paneInstance.GetCurrentMenu(out menu);
                    if (menu != null)
                    {
                        m_appMenuMgr.RefreshMenuItems(paneId, menu);
                    }
                }
            }
            catch (Exception ex)
            {                
                // Need not call exception handler here, since the top level opening event existis merely 
                // to update the menus.
                TraceMe.TraceException(TraceLevel.Verbose, methodName, ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, methodName);
            }
        }
    }

    /// <summary>
    /// Internal class implementing the IAgtVoyInitOptions interface.
    /// </summary>
    internal class AgtVoyInitOptions : IAgtVoyInitOptions
    {
        #region Private Data members

        /// <summary>
        /// InstrMode enum Connecte or Disconnected
        /// </summary>
        private InstrumentMode m_instrMode;

        /// <summary>
        /// Identifies the AppId, hosting the UI Pane.
        /// </summary>
        private string m_appId;

        /// <summary>
        /// Indicates whether the App is ReadOnly or readWrite.
        /// </summary>
        private bool m_isReadOnly;

        #endregion

        #region Properties.

        /// <summary>
        /// Instrument Mode Connected/Disconnected is instrumented against.
        /// </summary>
        public InstrumentMode InstrumentMode
        {
            get { return m_instrMode; }
            set { m_instrMode = value; }
        }

        /// <summary>
        /// AppId the UI panel is hosted in.
        /// </summary>       
        public string ApplicationId
        {
            get { return m_appId; }
            set { m_appId = value; }
        }

        /// <summary>
        /// Whether the application is in ReadOnly mode.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return m_isReadOnly;
            }
            set
            {
                m_isReadOnly = value;
            }
        }
        #endregion
    }
}
