/*
 * Hosts the acquisition-method editor, a tabbed control that creates, opens, saves, applies and
 * reports methods. Init starts the engines on a worker thread, builds the config helper and four
 * managers, and adds their tabs; SetContext must follow before any button enables. LoadMethod
 * reads a method folder through the acquisition engine when online or through m_voyMethodFile when
 * offline, then records LoadedMethod, LastMethodPath and the MRU list. SaveMethod checks
 * permission and consistency, applies online, writes each manager's part into the folder and,
 * under compliance, versions the folder and writes a hash and an audit trail.
 */
using TallalorVoyDisplayErrorMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.SyvaTiaDisplayErrorMessage;
using TallalorVoyErrorDialog = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.SyvaTiaErrorDialog;
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorMassHunterAcquisition;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Infragistics.Win.UltraWinTabControl;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.CybeVo;
using Agilent.MassSpectrometry.LCMSAcquisition.DravoVia;
using System.Runtime.InteropServices;
using AgtVoyWklsEngLib;
using ITallalorVoyWklsEng = AgtVoyWklsEngLib.IAgtVoyWklsEng;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Diagnostics;
using ITallalorPicDeviceSetpointUI = AgtPicDeviceSetpointUIControl.IAgtPicDeviceSetpointUI;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorMethodDADefinitions;
using ITallalorFileSelectionDialog = Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.IBrilaVia;
using IAgtMethodDAUI = Agilent.MassSpectrometry.LCMSAcquisition.TallalorMethodDADefinitions.ITallalorMethodDAUI;
using Agilent.MassSpectrometry.LCMSAcquisition.VelmeVel;
using Agilent.MassSpectrometry.LCMSAcquisition.QuareTra;
using Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog;
using System.Globalization;
using Agilent.MassSpectrometry.LCMSAcquisition.ObdeVex;
using Agilent.MSAcquisition.Compliance;
using System.Security.Permissions;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.Reporting;
using Agilent.MassSpectrometry.LCMSAcquisition.MethodReportPlugin;
using AgtVoyEngLauncherLib;
using TallalorVoyEngLauncher = AgtVoyEngLauncherLib.AgtVoyEngLauncher;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
    public sealed partial class AcqMethodPane : UserControl, IDisposable, ITallalorVoyConsolePane, ITallalorVoyConsolePaneEvents, ITallalorVoyContext, IReportDataProvider, IVoyCommand
    {
        #region --> Private Members

        /// <summary>
        /// Device Manager to manage RC Devices
        /// </summary>
        private RCDeviceManager m_RCDeviceMgr;

        /// <summary>
        /// Device Manager to manage SCIC Device
        /// </summary>
        private SCICDeviceManager m_SCICDeviceMgr;
        /// <summary>
        /// Object to manage Method information
        /// </summary>
        private MethodInfo m_MethodInfo;

        /// <summary>
        /// Object to manage Method DA information
        /// </summary>
        private MethodDAInfo m_MethodDAInfo;

        /// <summary>
        /// Object to manage the Created Method
        /// </summary>
        private MethodSettings m_MethodSettings;

        /// <summary>
        /// Method Pane Menu Manager
        /// </summary>
        private MethodMenuManager m_MenuMgr;

        /// <summary>
        /// Instrument Configuration Handling.
        /// </summary>
        private ConfigHelper m_ConfigHelper;

        /// <summary>
        /// Help Manager
        /// </summary>
        private static Dictionary<Control, string> helpIDMappings = new Dictionary<Control, string>();

        #endregion

        #region --> Private Data

        /// <summary>
        /// Indicates that a save-as operation is in progress
        /// </summary>
        private bool m_IsSaveAs = false;

        /// <summary>
        /// To indicate indicate the method pane loaded for first time. 
        /// </summary>
        private bool m_IsStartup;
        
        /// <summary>
        /// To indicate whether method pane is in read only mode.
        /// </summary>
        private bool m_readOnlyMode;

        /// <summary>
        /// To indicate whether method pane is in read only mode.
        /// </summary>
        private bool m_cmdReadOnlyMode;

        /// <summary>
        /// To indicate whether to enable/disable New Method Button
        /// </summary>
        private Boolean m_IsNewAllowd = false;

        /// <summary>
        /// To indicate whether to enable/disable Open Method Buttons
        /// </summary>
        private Boolean m_IsOpenAllowd = false;

        /// <summary>
        /// To indicate whether to enable/disable Save Method Buttons
        /// </summary>
        private Boolean m_IsSaveAllowed = false;

        /// <summary>
        /// To indicate whether to enable/disable Save As Method Buttons
        /// </summary>
        private Boolean m_IsSaveAsAllowd = false;

        /// <summary>
        /// To indicate whether to enable/disable Apply Method Button
        /// </summary>
        private Boolean m_IsApplyAllowd = false;


        /// <summary>
        /// Indicates to go ahead with method loading though the method was not consistent.
        /// </summary>
        private bool m_lockedModeFlag = false;

        /// <summary>
        /// Set to true when NotifyExecutionState sees a sample or worklist run start, and back to
        /// false when that run reports Completed.
        /// </summary>
        private bool m_RunStarted = false;

        /// <summary>
        /// True while the run that started is a worklist run. On completion it triggers the
        /// deferred MRU refresh, and the eAcqThreadStopped notification reads it to decide whether
        /// LoadedMethod should keep the running method's name.
        /// </summary>
        private bool m_isWorklistRun = false;

        /// <summary>
        /// System helper DLL instance
        /// </summary>
        private IPelriBex m_SysHelper;

        /// <summary>
        /// Filled by InitilizeEngines from the engine launcher on a worker thread and joined in
        /// Init before any manager is built. Online loads, applies, script info and device queries
        /// all go through it; PerformClosingOperations skips its save prompt while it is null.
        /// </summary>
        private AgtVoyAcgEngLib.AgtVoyAcqEng m_AcqEngine;

        /// <summary>
        /// Worklist engine obtained together with the acquisition engine. The run-state checks
        /// return false while it is null, and CleanUp releases its COM wrapper and clears it.
        /// </summary>
        private ITallalorVoyWklsEng m_wklstEng;

        /// <summary>
        /// Stays null from Init until the console calls SetContext. The Enable methods treat a null
        /// context as "not allowed", which keeps every permission-based button disabled until a
        /// context arrives.
        /// </summary>
        private ITallalorVoyContextInfo m_ContextInfo;

        /// <summary>
        /// To get Method Pane Operation Status, Name and parameters 
        /// </summary>
        private event PaneCommandEventHandler m_CommandEvent;

        /// <summary>
        /// To communicate to console whether something changed on the method pane that console needs to update
        /// </summary>
        private event PaneToConsoleEventHandler m_UpdateMRUEvent;

        /// <summary>
        /// SystemHelper variable to get the ini files that are required for the control being used
        /// </summary>
        private PelriBex.PelriBex m_SystemHelper;

        /// <summary>
        /// Variable to store command information
        /// </summary>
        private IVoyCommandInfo m_commandInfo = null;

        /// <summary>
        /// To Generate the Hash Signature for methods
        /// </summary>
        private Agilent.MSAcquisition.HashSignature.IHashComponent m_hashSign;

        /// <summary>
        /// Variable to store compliance flag
        /// </summary>
        private Boolean m_complianceOn;

        /// <summary>
        /// Indicates Initialization options of Method Pane.
        /// </summary>
        private ITallalorVoyInitOptions m_initOptions;

        /// <summary>
        /// Voyager method file
        /// </summary>
        private IVoyMethodFile m_voyMethodFile;

        /// <summary>
        /// Pane ID to send back
        /// </summary>
        private String m_paneID;

        /// <summary>
        /// The single report name GetReportData accepts (compared case-insensitively) and
        /// GetSupportedReportNames advertises; it is also handed to MethodXmlProvider as the
        /// report's data name.
        /// </summary>
        private string c_SupportedReportName = "AcquisitionMethod";

        #endregion

        /// <summary>
        /// Callback used to marshal engine notifications to the UI thread
        /// </summary>
        private delegate void OnNotifyMsgChanges_CallBack(string sourceID, string msgXml);


        /// <summary>
        /// Method Pane UI
        /// </summary>
        public AcqMethodPane()
        {
            const string methodName = "AcqMethodPane::AcqMethodPane()";

            // Any failure in construction is traced and swallowed, so the control is still created
            // when, for example, the help XML resource cannot be parsed; only the help-ID wiring
            // and the two tooltips would then be missing.
            try
            {
                // Sets the module name used by every later trace call, so it has to come before
                // the first Entry.
                TallalorVoyTrace.TraceMe.TR_SET_MODULE("MethodPane");

                TallalorVoyTrace.TraceMe.Entry(1, methodName);

                // Creates the toolbar, buttons and tab control; the tooltip assignments below and
                // the help-ID walk over this control need those child controls to exist already.
                InitializeComponent();

                // m_SystemHelper serves help-file and help-ID lookups; the separate m_SysHelper
                // used for images, method paths and the compliance check is only created later in
                // Init.
                m_SystemHelper = new PelriBex.PelriBex();

                HelpEventHandler handlerRef = new HelpEventHandler(this.HelpRequestedEventHandler);

                // Parses the MethodPane resource text and selects the control node; when the node
                // is missing the result is null rather than an exception, and help IDs are then
                // not assigned.
                System.Xml.XmlElement xmlSource = GetXMLElement(Resource1.MethodPane, Resource1.IDS_STR_CONTROL_NODE);

                //If the xml document is null differnt behaviour has to be done. Cannot assume help needed on this control alone
                if (xmlSource != null)
                {
                    // helpIDMappings is static, so every new pane replaces the map shared by all
                    // instances. HelpRequestedEventHandler consults it for any control other than
                    // the tab control.
                    helpIDMappings = m_SystemHelper.AssignHelpIds(this, xmlSource, handlerRef);
                }

                this.tsbGenerateReport.ToolTipText = Resource1.Method_Report_Tooltip;
                this.tsbReset.ToolTipText = Resource1.ResetMethodToolTip;
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, methodName);
            }
        }

        /// <summary>
        /// Clean up current controller interface
        /// </summary>
        private void CleanUp()
        {
            const string methodName = "AcqMethodPane::CleanUp()";
            // Reached from ClosePane, the explicit IDisposable.Dispose and the Dispose(bool)
            // override. Each step tests its field for null, so it copes with a pane whose Init
            // never got that far. The first exception stops the remaining steps, is shown to the
            // user and traced.
            try
            {
                TallalorVoyTrace.TraceMe.Entry(3, methodName);

                if (m_RCDeviceMgr != null)
                {
                    m_RCDeviceMgr.CleanUp();
                }

                if (this.m_MenuMgr != null)
                {
                    // The method menu is emptied before the manager reference is dropped, so the
                    // console stops receiving its entries.
                    this.m_MenuMgr.ClearMethodPaneMenu();
                    this.m_MenuMgr = null;
                }

                if (this.m_MethodSettings != null)
                {
                    this.m_MethodSettings = null;
                }

                if ((this.m_ConfigHelper != null))
                {
                    // ConfigHelper.CleanUp drops the instrument config and empties its device
                    // dictionary before the helper itself is released.
                    this.m_ConfigHelper.CleanUp();
                    this.m_ConfigHelper = null;
                }
                this.m_SysHelper = null;

                if (m_SCICDeviceMgr != null)
                {
                    m_SCICDeviceMgr.CleanUp();
                }

                if (m_MethodInfo != null)
                {
                    // The method-info object is disposed only when it implements IDisposable; the
                    // field keeps its reference afterwards.
                    IDisposable tempObj = m_MethodInfo as IDisposable;
                    if (tempObj != null)
                    {
                        tempObj.Dispose();
                    }
                }

                if (m_MethodDAInfo != null)
                {
                    // The DA info object is shut down before its reference is cleared.
                    m_MethodDAInfo.Shutdown();
                    m_MethodDAInfo = null;
                }

                if (m_wklstEng != null)
                {
                    // The COM wrapper is released only when the object really is one. Clearing the
                    // field afterwards makes IsConsoleWorklistRunning and IsConsoleSampleRunning
                    // report false from then on.
                    if (Marshal.IsComObject(m_wklstEng)) Marshal.ReleaseComObject(m_wklstEng);
                    m_wklstEng = null;
                }
            }
            catch (Exception ex)
            {
                TallalorVoyDisplayErrorMessage.Show(this, Resource1.IDS_STR_TITLE, ex);
                TallalorVoyTrace.TraceMe.TraceException(3, methodName, ex.ToString());
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(3, methodName);
            }
        }

        /// <summary>
        /// Loads Toolstrip images from executing asm
        /// </summary>
        private void LoadToolstripImages()
        {
            const string methodName = "AcqMethodPane.LoadToolstripImages";
            TallalorVoyTrace.TraceMe.Entry(1, methodName);

            // Called from Init after m_SysHelper exists. Every bitmap is loaded in its own try, so
            // one missing file is traced and only leaves that button with the image set up in
            // InitializeComponent; errors outside the inner blocks are rethrown.
            try
            {
                System.Drawing.Image newImage = null;
                System.Drawing.Image openImge = null;
                System.Drawing.Image saveImage = null;
                System.Drawing.Image saveAsImage = null;
                System.Drawing.Image applyImage = null;
                System.Drawing.Image resetImage = null;
                System.Drawing.Image reportImage = null;
                System.Drawing.Image logbookImge = null;

                //not going to show this message to the user. Just load the ones that are available.
                try
                {
                    newImage = this.m_SysHelper.GetImage("MethodNew.bmp");
                }
                catch (Exception ex)
                {
                    TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex);
                }

                try
                {
                    openImge = this.m_SysHelper.GetImage("MethodOpen.bmp");
                }
                catch (Exception ex)
                {
                    TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex);
                }

                try
                {
                    saveImage = this.m_SysHelper.GetImage("MethodSave.bmp");
                }
                catch (Exception ex)
                {
                    TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex);
                }

                try
                {
                    saveAsImage = this.m_SysHelper.GetImage("MethodSaveAs.bmp");
                }
                catch (Exception ex)
                {
                    TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex);
                }

                try
                {
                    applyImage = this.m_SysHelper.GetImage("MethodApply.bmp");
                }
                catch (Exception ex)
                {
                    TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex);
                }

                try
                {
                    resetImage = this.m_SysHelper.GetImage("MethodReset.bmp");
                }
                catch (Exception ex)
                {
                    TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex);
                }

                try
                {
                    reportImage = this.m_SysHelper.GetImage("GenerateReport.bmp");
                }
                catch (Exception ex)
                {
                    TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex);
                }

                try
                {
                    logbookImge = this.m_SysHelper.GetImage("ViewLogbook.bmp");
                }
                catch (Exception ex)
                {
                    TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex);
                }

                // Images are assigned only after every load was attempted, and a null result keeps
                // the image the button already has.
                if (newImage != null)
                {
                    this.newMethodTSButton.Image = newImage;
                }

                if (openImge != null)
                {
                    this.openMethodTSButton.Image = openImge;
                }

                if (saveImage != null)
                {
                    this.saveMethodTSButton.Image = saveImage;
                }

                if (saveAsImage != null)
                {
                    this.saveAsMethodTSButton.Image = saveAsImage;
                }

                if (applyImage != null)
                {
                    this.applyMethodTSButton.Image = applyImage;
                }

                if (resetImage != null)
                {
                    this.tsbReset.Image = resetImage;
                }

                if (reportImage != null)
                {
                    this.tsbGenerateReport.Image = reportImage;
                }

                if (logbookImge != null)
                {
                    this.tsbLogbookViewer.Image = logbookImge;
                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, methodName);
            }
        }

        /// <summary>
        /// Load the Default Method with Message box
        /// </summary>
        private void LoadDefaultMethodWithMessage()
        {
            const string methodName = "AcqMethodPane.LoadDefaultMethodWithMessage";
            TallalorVoyTrace.TraceMe.Entry(3, methodName);

            try
            {
                // Tells the user that LastUsedMethod could not be loaded, then loads the default
                // method with no dirty check, so any unsaved edits are dropped without a save
                // prompt.
                MessageBox.Show(this, (string.Format(Resource1.IDS_FAILED_TO_LOAD_LASTUSED_METHOD, this.m_MethodSettings.LastUsedMethod) + " " + Resource1.IDS_DEFAULT_METHOD_WILLLOAD), Resource1.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.LoadDefaultMethod(false);
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(3, methodName, ex);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(3, methodName);
            }
        }
        /// <summary>
        /// Method to check method consistency
        /// </summary>
        /// <returns></returns>
        private bool IsMethodConsistent()
        {
            const string methodName = "AcqMethodPane::IsMethodConsistent";
            TallalorVoyTrace.TraceMe.Entry(7, methodName);
            try
            {
                // Collects inconsistent device IDs from the RC and SCIC managers plus the DA tab's
                // name, turns them into display names and reports them in one dialog. SaveMethod
                // and ApplyMethod abort when the result is false; the dialog has already been
                // shown by then.
                List<string> inconsistentDevicesList = new List<string>();

                //check consistency for RC pane and pretreatment pane
                List<string> RCinconsistentDevicesList;
                bool isRCConsistent = m_RCDeviceMgr.IsRCMethodConsistent(out RCinconsistentDevicesList);

                List<string> SCICinconsistentDevicesList;
                bool isSCICConsistent = m_SCICDeviceMgr.IsSCICMethodConsistent(out SCICinconsistentDevicesList);

                // When DA is inconsistent its UI is told to highlight the offending field, and the
                // DA tab name joins the list as a plain string.
                if (!this.m_MethodDAInfo.IsConsistent())
                {
                    this.m_MethodDAInfo.ShowInConsistentField();
                    inconsistentDevicesList.Add(Resource1.DA_Tab_Name);
                }

                inconsistentDevicesList.AddRange(RCinconsistentDevicesList);
                inconsistentDevicesList.AddRange(SCICinconsistentDevicesList);

                // The result depends only on the three checks, not on the list contents.
                bool isMethodConsistent = isRCConsistent && isSCICConsistent && m_MethodDAInfo.IsConsistent();

                if (!isMethodConsistent)
                {
                    string results = string.Empty;

                    // Builds a comma-separated list: IDs "A" and "B" with display names "Pump" and
                    // "Oven" give "Pump, Oven". GetDeviceDisplayName returns its input unchanged
                    // when no device matches, which is how the DA tab name reaches the message.
                    foreach (string deviceID in inconsistentDevicesList)
                    {
                        string deviceDisplayName = m_ConfigHelper.GetDeviceDisplayName(deviceID);
                        if (String.IsNullOrEmpty(results))
                        {
                            results = deviceDisplayName;
                        }
                        else
                        {
                            results = results + ", " + deviceDisplayName;
                        }
                    }

                    // A single error message: the first prompt, the device list and the second
                    // prompt, separated by newlines.
                    TallalorVoyDisplayErrorMessage.Show(this, Resource1.IDS_STR_TITLE, new TallalorVoyUserMessage(UserMessageType.Error, Resource1.IDS_INCONSISTENT_PROMPT_1 + Environment.NewLine + results + Environment.NewLine + Resource1.IDS_INCONSISTENT_PROMPT_2));
                }

                return isMethodConsistent;
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(7, methodName, ex.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(7, methodName);
            }
        }

        /// <summary>
        /// Loads the Default Method
        /// </summary>
        private void LoadDefaultMethod(Boolean checkDirty)
        {
            const string methodName = "AcqMethodPane::LoadDefaultMethod()";
            TallalorVoyTrace.TraceMe.Entry(5, methodName);
            try
            {
                // An empty path means "default method" to LoadMethod: the existence check is
                // skipped, RC methods are resolved, and LastMethodPath is cleared. A null path
                // would instead open the open-method dialog.
                LoadMethod(string.Empty, checkDirty);
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(5, methodName, ex.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(5, methodName);
            }
        }

        /// <summary>
        /// Initialize Method UIs
        /// </summary>
        private void InitializeMethodUIs()
        {
            const string methodName = "AcqMethodPane::InitializeMethodUIs()";
            TallalorVoyTrace.TraceMe.Entry(3, methodName);

            // Tab order is fixed here: Properties at index 0, DA at index 1, then one tab per
            // configured module, each RC device optionally followed by its pretreatment tab.
            // SaveMethod selects Tabs[1] for DA, and help dispatch relies on the keys set below.
            try
            {
                //----- Method Properties ---------------
                IDravoViaUI methodInfoUI = new DravoViaUI();
                // The method-info manager keeps this UI; ClearDirtyFlags, ApplyMethod,
                // GenerateReport and help all reach the Properties tab through it.
                this.m_MethodInfo.MethodInfoUI = methodInfoUI;
                UserControl interfaceControl = methodInfoUI as UserControl;
                // Assumes the tab control starts empty, since the tab just added is then addressed
                // as Tabs[0].
                this.methodTabControl.Tabs.Add();
                this.methodTabControl.Appearance.ForeColor = SystemColors.ControlText;
                this.methodTabControl.Tabs[0].Text = Resource1.Properties_Tab_Name;
                // The key "Properties" is what HelpRequestedEventHandler matches to pick the
                // method-info help topic.
                this.methodTabControl.Tabs[0].Key = "Properties";
                this.methodTabControl.Tabs[0].ToolTipText = Resource1.Properties_Tab_Tooltip;
                this.methodTabControl.Tabs[0].TabPage.Controls.Add(interfaceControl);
                interfaceControl.BackColor = SystemColors.Control;
                interfaceControl.Dock = DockStyle.Fill;

                //----- Method DA Tab Control ---------------
                ITallalorMethodDAUI methodDAInfoUI = new MethodDAUI();
                // The DA UI is initialised and loaded with an empty method path before it is
                // handed to its manager and placed on its tab.
                methodDAInfoUI.Init();
                methodDAInfoUI.LoadMethodInfo(string.Empty);
                m_MethodDAInfo.MethodDAUI = methodDAInfoUI;
                UserControl methodDAUI = methodDAInfoUI as UserControl;
                this.methodTabControl.Tabs.Add();
                this.methodTabControl.Appearance.ForeColor = SystemColors.ControlText;
                this.methodTabControl.Tabs[1].Text = Resource1.DA_Tab_Name;
                // The key "DA" is what HelpRequestedEventHandler matches to pick the DA help
                // topic.
                this.methodTabControl.Tabs[1].Key = "DA";
                this.methodTabControl.Tabs[1].ToolTipText = Resource1.DA_Tab_Tooltip;
                this.methodTabControl.Tabs[1].TabPage.Controls.Add(methodDAUI);
                methodDAUI.BackColor = SystemColors.Control;
                methodDAUI.Dock = DockStyle.Fill;

                //----- Other Method UIs-----------
                // Get all configured devices from Instrument Config for which controls need to be loaded. 
                var devices = this.m_ConfigHelper.ConfigInstance.GetConfiguredModule();

                // Asked of the instrument config for every configured module, RC and SCIC alike;
                // ConfigHelper's own dictionary holds only the RC modules.
                UserControl deviceUI;
                string toolTipCaption;
                PretreatementControl pretreatmentUI;
                string toolTipPreTreat;
                foreach (IVoyModule module in devices)
                {
                    //Init Tab controls
                    UltraTab tab = this.methodTabControl.Tabs.Add();
                    tab.Appearance.ForeColor = SystemColors.ControlText;
                    // GetTabTitle prefers the display name, then the device ID; when both are
                    // empty the tab gets the error caption.
                    tab.Text = !String.IsNullOrEmpty((this.GetTabTitle(module))) ? this.GetTabTitle(module) : Resource1.IDS_STR_ERROR;
                    // The device ID as key lets help dispatch find the device behind a tab.
                    tab.Key = module.DevID;

                    // RC devices get their set point UI and an optional pretreatment UI from the
                    // RC manager; every other module is treated as a SCIC device.
                    if (module.isRCDevice)
                    {
                        //Init RC Device UIs
                        m_RCDeviceMgr.InitializeRCDeviceUIs(module.DevID, out deviceUI, out toolTipCaption, out pretreatmentUI, out toolTipPreTreat);

                        // A null device UI leaves the tab empty and without a tooltip.
                        if (deviceUI != null)
                        {
                            tab.ToolTipText = string.IsNullOrEmpty(toolTipCaption) ? tab.Text : toolTipCaption;
                            tab.TabPage.Controls.Add(deviceUI);
                            deviceUI.Dock = DockStyle.Fill;
                        }

                        if (pretreatmentUI != null)
                        {
                            //----- Pretreatment Tab Control ---------------
                            UltraTab pretreatmentTab = this.methodTabControl.Tabs.Add();
                            pretreatmentTab.Appearance.ForeColor = SystemColors.ControlText;
                            string tabTitle = string.Format("{0} {1}", this.GetTabTitle(module), Resource1.IDS_STR_PRETREATMENT);
                            pretreatmentTab.Text = tabTitle;
                            // The key "<devID>#Pretreatment" plus the Tag "Pretreatment" let
                            // HelpRequestedEventHandler recover the device: "LC1#Pretreatment"
                            // split on '#' gives "LC1".
                            pretreatmentTab.Key = module.DevID + "#Pretreatment";
                            pretreatmentTab.Tag = "Pretreatment";
                            pretreatmentTab.ToolTipText = toolTipPreTreat;
                            pretreatmentTab.TabPage.Controls.Add(pretreatmentUI);
                            pretreatmentUI.Dock = DockStyle.Fill;
                        }
                    }
                    else
                    {
                        //SCIC device
                        SCICSPUIControl interfaceDeviceUI;
                        string SCICDevToolTip;
                        // The SCIC manager returns the device's set point control and its tooltip;
                        // the tab falls back to its caption when the tooltip is empty.
                        m_SCICDeviceMgr.InitializeSCICUIs(module.DevID, out interfaceDeviceUI, out SCICDevToolTip);

                        tab.ToolTipText = string.IsNullOrEmpty(SCICDevToolTip) ? tab.Text : SCICDevToolTip;
                        // The SCIC UI is wrapped in a scrolling panel so its own set points are
                        // not docked to the tab. methodTabControl_ActiveTabChanged expects exactly
                        // this shape, a Panel first with the SCICSPUIControl inside, to activate
                        // and deactivate the UI.
                        Panel controlHandlePanel = new Panel();
                        controlHandlePanel.Dock = DockStyle.Fill;
                        controlHandlePanel.AutoScroll = true;
                        if (interfaceDeviceUI != null)
                        {
                            interfaceDeviceUI.Dock = DockStyle.Fill;
                            controlHandlePanel.Controls.Add(interfaceDeviceUI);
                        }

                        // to make sure individual setpoints don't get docked
                        tab.TabPage.Controls.Add(controlHandlePanel);
                    }
                }

                // The MRU combo box is filled only after all tabs exist.
                this.m_MenuMgr.UpdateMRUMethodsCombobox();

            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(3, methodName, ex.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(3, methodName);
            }
        }

        /// <summary>
        /// Function to get Tab title from config helper
        /// </summary>
        /// <param name="deviceInfo"></param>
        /// <returns></returns>
        private String GetTabTitle(IVoyModule deviceInfo)
        {
            const string methodName = "AcqMethodPane::GetTabTitle";
            TallalorVoyTrace.TraceMe.Entry(7, methodName);
            try
            {
                // Returns DisplayName when set, otherwise DevID, otherwise an empty string, which
                // InitializeMethodUIs replaces with its error caption.
                string instrumentDisplayName = String.Empty;

                //1) try the display name.. that will be the best.
                if (!String.IsNullOrEmpty(deviceInfo.DisplayName))
                {
                    instrumentDisplayName = deviceInfo.DisplayName;
                }
                //2) else try dev id
                else if (!String.IsNullOrEmpty(deviceInfo.DevID))
                {
                    instrumentDisplayName = deviceInfo.DevID;
                }
                //3) else return empty string;

                return instrumentDisplayName;
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(7, methodName, ex.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(7, methodName);
            }
        }

        /// <summary>
        /// Saves the current method if it is dirty
        /// </summary>
        /// <returns>Return true if successfully saved the method</returns>
        private Boolean SaveCurrentMethod()
        {
            const string methodName = "AcqMethodPane::SaveCurrentMethod()";
            TallalorVoyTrace.TraceMe.Entry(7, methodName);
            try
            {
                // SaveMethod raises m_IsSaveAs while its save-as dialog is in use, so a nested
                // call here proceeds without prompting again.
                if (m_IsSaveAs)
                {
                    return true;
                }

                bool ret = false;

                // The prompt appears only when something is dirty and the user holds save or
                // save-as rights; a clean method, or one the user may not save, yields true and
                // the caller simply goes on.
                Boolean isDirty = IsMethodDirty();

                // Check weather the User has rights to perform Save Method Operation 
                if (isDirty && (m_IsSaveAllowed || m_IsSaveAsAllowd))
                {
                    DialogResult myResult = MessageBox.Show(Resource1.IDS_SAVE_CURRENT_METHOD, Resource1.IDS_STR_TITLE, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    switch (myResult)
                    {
                        case DialogResult.Yes:
                            // A failed or refused save leaves ret false, so the caller stops.
                            try
                            {
                                // Saves to LoadedMethod; when nothing has been saved yet that is
                                // null or empty, and SaveMethod shows the save dialog instead.
                                ret = this.SaveMethod(this.m_MethodSettings.LoadedMethod);
                            }
                            catch (Exception ex)
                            {
                                TallalorVoyDisplayErrorMessage.Show(this, Resource1.IDS_STR_TITLE, ex);
                                TallalorVoyTrace.TraceMe.TraceException(7, methodName, ex.ToString());
                            }
                            break;
                        // No means the edits are given up: the caller goes ahead and the load that
                        // follows replaces them.
                        case DialogResult.No:
                            ret = true;
                            break;
                        // Cancel keeps ret false: LoadMethod then restores the MRU selection and
                        // stops, and PerformClosingOperations keeps the pane open.
                        case DialogResult.Cancel:
                            // just return and not let the caller know
                            break;
                    }
                }
                else
                {
                    //If the method is not dirty or the user may not save it, don't ask to save it -- just proceed.
                    ret = true;
                }

                if (ret)
                {
                    // Online, once the old method is saved or knowingly discarded, the RC panes'
                    // dirty flags are reset.
                    if (m_initOptions.InstrumentMode == InstrumentMode.Online)
                    {
                        this.m_RCDeviceMgr.ResetDirtyPanes();
                    }
                }

                // There is no catch around the prompt: exceptions from IsMethodDirty or the dialog
                // reach the caller; only save failures are shown and turned into false.
                return ret;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(7, methodName);
            }
        }

        /// <summary>
        /// Check whether the method is dirty
        /// </summary>
        /// <returns>Return true if the method is dirty</returns>
        private Boolean IsMethodDirty()
        {
            const string methodName = "AcqMethodPane::IsMethodDirty()";
            TallalorVoyTrace.TraceMe.Entry(9, methodName);
            try
            {
                // Checks the RC UIs, then SCIC UIs, then method info, then DA, and returns at the
                // first dirty part, so the later parts are not queried at all.
                Boolean isDirty = false;

                // Check if RC Method UIs are dirty
                isDirty = m_RCDeviceMgr.IsRCMethodUIsDirty();
                if (isDirty)
                {
                    return isDirty;
                }

                // Check if SCIC Method UIs are dirty
                isDirty = m_SCICDeviceMgr.IsSCICMethodUIsDirty();
                if (isDirty)
                {
                    return isDirty;
                }

                //Check weather Method Info has been Modified
                isDirty = m_MethodInfo.IsSaveDirty();
                if (isDirty)
                {
                    return isDirty;
                }

                isDirty = m_MethodDAInfo.IsSaveDirty();
                if (isDirty)
                {
                    return isDirty;
                }
                return false;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(9, methodName);
            }
        }

        /// <summary>
        /// Loads the method from the specified path.
        /// </summary>
        /// <param name="methodPath">Path from where to load the method.</param>
        /// <param name="checkDirty">If set, then check the method for modification. Code path will attempt to save the method prior to loading.</param>
        private void LoadMethod(string methodPath, bool checkDirty)
        {
            const string methodName = "AcqMethodPane::LoadMethod()";
            TallalorVoyTrace.TraceMe.Entry(5, methodName);
            // methodPath has three meanings: null opens the open dialog, an empty string loads the
            // default method, anything else is a method folder. Each early exit restores the MRU
            // list to LoadedMethod, which only changes once the whole load has succeeded.
            try
            {
                // With checkDirty, a cancelled or failed save of the current method aborts the
                // load before anything is read.
                if (checkDirty)
                {
                    if (!this.SaveCurrentMethod())
                    {
                        this.UpdateMRUMethodList(this.m_MethodSettings.LoadedMethod);
                        return;
                    }
                }

                if (methodPath == null)
                {
                    //if null is passed as the method path -> show the open method dialog box to let the user select a method.. otherwise -> leave it as is (the user supplied value)..
                    string methodDir = null;
                    // The dialog starts in the last method folder, or in "methods" under the
                    // customer home when none is recorded.
                    if (string.IsNullOrEmpty(this.m_MethodSettings.LastMethodPath))
                    {
                        methodDir = System.IO.Path.Combine(this.m_SysHelper.GetCustomerHome(), @"methods\");
                    }
                    else
                    {
                        methodDir = this.m_MethodSettings.LastMethodPath;
                    }
                    methodPath = this.ShowOpenMethodDialog(methodDir);
                }

                // Null here means the dialog was cancelled or failed, so the combo box is put back
                // on the loaded method.
                if (methodPath == null)
                {
                    this.UpdateMRUMethodList(this.m_MethodSettings.LoadedMethod);
                    return;
                }

                // The wait cursor is restored to the default in the finally block on every exit.
                Cursor.Current = Cursors.WaitCursor;
                DialogResult result;

                // Methods are folders, so existence is tested with Directory.Exists. Yes loads the
                // default method; No throws a warning exception, which the outer catch traces and
                // rethrows after restoring the MRU list.
                if (string.Empty != methodPath && !Directory.Exists(methodPath))
                {
                    result = MessageBox.Show(this, string.Format(CultureInfo.CurrentCulture, Resource1.IDS_METHOD_NOT_EXIST, methodPath), Resource1.IDS_STR_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (DialogResult.Yes == result)
                    {
                        this.LoadDefaultMethod(false);
                        return;
                    }
                    else
                    {
                        TallalorVoyUserMessage userMsg = new TallalorVoyUserMessage(UserMessageType.Warning, string.Format(CultureInfo.CurrentCulture, Resource1.IDS_LOAD_METHOD_FAILED, methodPath));
                        throw new TallalorVoyException(userMsg);
                    }
                }

                // Compared with methodPath below to decide on RC resolution and on how migration
                // is handled.
                String defaultMethod = m_SysHelper.GetDefaultMethodPath();
                Boolean isRCMethodMigrated = false;
                Boolean isPretreatMigrated = false;
                Boolean resolveRCMethods = false;
                IMethodSet[] methodSetFromFile = null;
                IDravoVia methodInfo = null; //used for offline mode
                List<IDeviceObj> deviceObjectList = new List<IDeviceObj>();
                try
                {
                    // RC methods are resolved when the default method is requested, either by its
                    // path (case-insensitive) or by an empty path.
                    if (String.Compare(methodPath, defaultMethod, true) == 0 || String.IsNullOrEmpty(methodPath))
                    {
                        resolveRCMethods = true;
                    }

                    if (m_initOptions.InstrumentMode == InstrumentMode.Online)
                    {

                        try
                        {
                            // The engine reports through the two ref flags whether RC or
                            // pretreatment parts had to be migrated.
                            m_AcqEngine.LoadMethod(methodPath, resolveRCMethods, ref isRCMethodMigrated, ref isPretreatMigrated);
                        }
                        catch (Exception acqException)
                        {
                            TallalorVoyTrace.TraceMe.TraceException(5, methodName, acqException);

                            // Outside startup the failure has already been shown, so the load ends
                            // quietly; during startup it is rethrown and reaches the
                            // TallalorVoyException, COMException or general handler just below.
                            if (this.HandleMethodLoadFailInAcqEng(methodPath, acqException))
                            {
                                this.UpdateMRUMethodList(this.m_MethodSettings.LoadedMethod);
                                return;
                            }
                            else
                            {
                                throw;
                            }
                        }
                    }
                    else
                    {
                        // RC device objects come first, then SCIC ones. GetMethodFromFile fills
                        // methodSetFromFile for this array, and the offline loop further down
                        // pairs the two lists purely by index.
                        deviceObjectList.AddRange(m_RCDeviceMgr.MethodDeviceObjList.Values);
                        deviceObjectList.AddRange(m_SCICDeviceMgr.MethodDeviceObjList.Values);

                        m_voyMethodFile.GetMethodFromFile(methodPath, deviceObjectList.ToArray(), resolveRCMethods, out isRCMethodMigrated, out isPretreatMigrated, out methodSetFromFile, out methodInfo);
                    }
                }
                catch (TallalorVoyException ex)
                {
                    // Resolution failures go to HandleMethodNotResolvableException, which for
                    // error code -2147217499 shows a message (and during startup loads the default
                    // method) and for any other code throws a wrapped exception.
                    this.UpdateMRUMethodList(this.m_MethodSettings.LoadedMethod);
                    HandleMethodNotResolvableException(methodPath, ex.ErrorCode, ex);
                    return;
                }
                catch (COMException ex)
                {
                    this.UpdateMRUMethodList(this.m_MethodSettings.LoadedMethod);
                    HandleMethodNotResolvableException(methodPath, ex.ErrorCode, ex);
                    return;
                }
                catch (Exception ex)
                {
                    // Any other exception is wrapped with the load-failed text; the outer catch
                    // traces it, restores the MRU list again and rethrows it to the caller.
                    this.UpdateMRUMethodList(this.m_MethodSettings.LoadedMethod);
                    TallalorVoyException exp = null;
                    exp = TallalorVoyDisplayErrorMessage.AppendMessage(ex, string.Format(CultureInfo.CurrentCulture, Resource1.IDS_LOAD_METHOD_FAILED, methodPath));
                    throw exp;
                }

                // Some RC part was migrated. A path equal to the default method simply reloads the
                // default; any other path may be offered for migration and is then checked for
                // devices that lack set points.
                if (isRCMethodMigrated)
                {
                    string MessageString = string.Empty;
                    string deviceId;
                    if (!methodPath.Equals(defaultMethod, StringComparison.CurrentCultureIgnoreCase))
                    {
                        Array arrayMethodDevices;
                        Array arrayMethodType;
                        string methodMigratePath = m_SysHelper.GetDefaultMethodPath();

                        // The default path compared once more, ordinally; a match reloads the
                        // default method instead.
                        if (methodPath.Equals(methodMigratePath, StringComparison.OrdinalIgnoreCase))
                        {
                            LoadDefaultMethod(false);
                            return;
                        }

                        // A method not recognised as this system's format can be migrated in
                        // place: Yes migrates and reloads with resolution, No ends the load with
                        // nothing changed, and any other answer carries on with the data already
                        // read.
                        if (!m_SysHelper.IsVoyagerMethod(methodPath))
                        {
                            DialogResult result1 = MessageBox.Show(Resource1.IDS_MIGRATE_OLDER_METHOD, Resource1.IDS_STR_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                            switch (result1)
                            {
                                case DialogResult.Yes:
                                    MigrateDeviceMethod(methodPath);
                                    if (m_initOptions.InstrumentMode == InstrumentMode.Online)
                                    {
                                        try
                                        {
                                            m_AcqEngine.LoadMethod(methodPath, true, ref isRCMethodMigrated, ref isPretreatMigrated);
                                        }
                                        catch (Exception ex)
                                        {
                                            TallalorVoyTrace.TraceMe.TraceException(5, methodName, ex);
                                            if (HandleMethodLoadFailInAcqEng(methodPath, ex))
                                            {
                                                this.UpdateMRUMethodList(this.m_MethodSettings.LoadedMethod);
                                                return;
                                            }
                                            else
                                            {
                                                // This rethrow lies outside the inner try, so it
                                                // goes straight to the outer catch, which restores
                                                // the MRU list.
                                                throw;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Offline, the method sets from the first read are
                                        // released with ReleaseIMO before the migrated file is
                                        // read again.
                                        if (methodSetFromFile != null)
                                        {
                                            m_voyMethodFile.ReleaseIMO(methodSetFromFile);
                                            methodSetFromFile = null;
                                        }
                                        if (methodInfo != null)
                                        {
                                            methodInfo = null;
                                        }

                                        m_voyMethodFile.GetMethodFromFile(methodPath, deviceObjectList.ToArray(), true, out isRCMethodMigrated, out isPretreatMigrated, out methodSetFromFile, out methodInfo);
                                    }


                                    break;
                                case DialogResult.No:
                                    return;
                                default:
                                    //just proceed and use the default values
                                    break;
                            }
                        }
                        // Lists devices whose method has no set points, with a parallel array of
                        // method types, taken from the engine online or from the file offline.
                        if (m_initOptions.InstrumentMode == InstrumentMode.Online)
                        {
                            m_AcqEngine.GetDevicesWithNoMethodSetPoint(methodPath, out arrayMethodDevices, out arrayMethodType);
                        }
                        else
                        {
                            String[] deviecIdArray = null;
                            int[] methodTypeArray = null;
                            m_voyMethodFile.GetDevicesWithNoMethod(methodPath, deviceObjectList.ToArray(), out deviecIdArray, out methodTypeArray);
                            arrayMethodDevices = deviecIdArray;
                            arrayMethodType = methodTypeArray;
                        }
                        // j walks arrayMethodType in step with arrayMethodDevices, so both arrays
                        // must have matching order and length.
                        int j = 0;
                        foreach (var o in arrayMethodDevices)
                        {
                            BralaLix.CommonEnum.MethodType methodType = (BralaLix.CommonEnum.MethodType)arrayMethodType.GetValue(j++);
                            deviceId = o.ToString();
                            // A null device ID aborts the load with InvalidDataException.
                            if (deviceId == null)
                            {
                                throw new InvalidDataException(Resource1.DeviceIDShouldNotBeNullOrEmpty);
                            }

                            // Builds a readable list: device A (normal) and device B
                            // (pretreatment) give "NameA, NameB Pretreatment"; metadata entries
                            // get " MethodMetaData" appended.
                            if (!String.IsNullOrEmpty(MessageString))
                            {
                                MessageString += ", ";
                            }
                            MessageString += this.m_ConfigHelper.GetDeviceDisplayName(deviceId);

                            if (methodType == BralaLix.CommonEnum.MethodType.ePretreatment)
                            {
                                MessageString += " Pretreatment";
                            }

                            if (methodType == BralaLix.CommonEnum.MethodType.eMethodMetaData)
                            {
                                MessageString += " MethodMetaData";
                            }
                        }
                    }
                    else
                    {
                        this.LoadDefaultMethod(false);
                        return;
                    }

                    // When any device lacks set points the user decides: No restores the MRU list,
                    // loads the default if nothing is loaded yet, and stops; Yes reloads the
                    // method with RC resolution so the missing parts are filled.
                    if (!string.IsNullOrEmpty(MessageString))
                    {
                        string messageString = Resource1.IDS_USEDEFAULTSP1 + Environment.NewLine + MessageString + Environment.NewLine + Resource1.IDS_USEDEFAULTSP2 + methodPath;

                        if (DialogResult.No == MessageBox.Show(messageString, Resource1.IDS_STR_TITLE, MessageBoxButtons.YesNo))
                        {
                            this.UpdateMRUMethodList(this.m_MethodSettings.LoadedMethod);
                            if (string.IsNullOrEmpty(this.m_MethodSettings.LoadedMethod))
                            {
                                this.LoadDefaultMethod(false);
                            }
                            return;
                        }
                        else
                        {
                            if (m_initOptions.InstrumentMode == InstrumentMode.Online)
                            {
                                try
                                {
                                    m_AcqEngine.LoadMethod(methodPath, true, ref isRCMethodMigrated, ref isPretreatMigrated);
                                }
                                catch (Exception ex)
                                {
                                    TallalorVoyTrace.TraceMe.TraceException(5, methodName, ex);

                                    if (this.HandleMethodLoadFailInAcqEng(methodPath, ex))
                                    {
                                        this.UpdateMRUMethodList(this.m_MethodSettings.LoadedMethod);
                                        return;
                                    }
                                    else
                                    {
                                        throw;
                                    }
                                }
                            }
                            else
                            {
                                // Same release-and-reread as in the migration branch, now with
                                // resolution switched on.
                                if (methodSetFromFile != null)
                                {
                                    m_voyMethodFile.ReleaseIMO(methodSetFromFile);
                                    methodSetFromFile = null;
                                }
                                if (methodInfo != null)
                                {
                                    methodInfo = null;
                                }

                                m_voyMethodFile.GetMethodFromFile(methodPath, deviceObjectList.ToArray(), true, out isRCMethodMigrated, out isPretreatMigrated, out methodSetFromFile, out methodInfo);
                            }
                        }
                    }
                }

                // A migrated pretreatment needs the RC manager to resolve it; if that fails the
                // previously loaded method is reloaded, or the default one when none was loaded,
                // in both cases without a dirty check.
                if (isPretreatMigrated)
                {
                    bool retVal = m_RCDeviceMgr.ResolveMethod(methodPath, this.m_IsStartup);

                    if (!retVal)
                    {
                        if (string.IsNullOrEmpty(this.m_MethodSettings.LoadedMethod))
                        {
                            this.LoadDefaultMethod(false);
                        }
                        else
                        {
                            LoadMethod(this.m_MethodSettings.LoadedMethod, false);
                        }

                        return;
                    }
                }
                if (m_initOptions.InstrumentMode == InstrumentMode.Online)
                {
                    // While m_IsStartup is set, the UIs are refreshed from what the engine now
                    // holds before the metadata is loaded.
                    if (this.m_IsStartup)
                    {
                        ResetMethodSettingsFromInstrument();
                    }

                    m_RCDeviceMgr.LoadMethodMetadata(); //after this point.. need to use the if online condition- since the below if is executed if online or offline
                }

                // Offline, the file's method sets are pushed into the managers device by device,
                // using iter as the shared index.
                if (m_initOptions.InstrumentMode == InstrumentMode.Offline)
                {
                    var iter = 0;
                    foreach (IDeviceObj deviceObj in deviceObjectList)
                    {
                        IDeviceObj devObj = deviceObj;

                        if (devObj == null)
                        {
                            TallalorVoyTrace.TraceMe.TraceWarning(5, methodName, "Device object is null. Attempting to continue...");
                        }

                        if (devObj.IsRCDevice)
                        {
                            // The RC manager keeps its method set; SCIC sets are released right
                            // after use, wrapped in a one-element array because ReleaseIMO takes
                            // an array.
                            m_RCDeviceMgr.UpdateMethodForOffline(devObj.sResourceName, methodSetFromFile[iter]);
                        }
                        else
                        {
                            m_SCICDeviceMgr.UpdateMethodForOffline(devObj.sResourceName, methodSetFromFile[iter]);
                            var tempMethodSet = new IMethodSet[1] { methodSetFromFile[iter] };
                            m_voyMethodFile.ReleaseIMO(tempMethodSet);

                        }
                        iter++;
                    }


                    // Offline, the Properties tab gets the method info read from the file rather
                    // than from an engine.
                    m_MethodInfo.LoadMethodInfoOffline(methodInfo);

                    //In Offline Mode IDravoVia method and the Method DA By default is set in the back-end, so the following has to be added in UI alone
                    this.m_MethodDAInfo.LoadMethodInfo(methodPath);

                    // Only has an effect when the console opened the pane read-only, which Init
                    // records in m_cmdReadOnlyMode.
                    OfflineReadOnly();
                }

                string settingsFileMethodDir = m_SysHelper.GetDefaultMethodPath();
                //don't estimate and initialize the time on the Properties tab when the default method is loaded or Applied to offline
                if (!string.IsNullOrEmpty(methodPath) &&
                    !string.Equals(methodPath, defaultMethod, StringComparison.OrdinalIgnoreCase) &&
                    !string.Equals(methodPath, settingsFileMethodDir, StringComparison.OrdinalIgnoreCase))
                {
                    m_MethodInfo.EstimateSampleRuntimeAndUpdatePropertiesTab();
                }

                // Only reached when every step above succeeded; all earlier exits leave
                // LoadedMethod on the previous method.
                this.m_MethodSettings.LoadedMethod = methodPath;

                if (string.Empty != methodPath)
                {
                    // Everything before the last folder separator. Example: "D:\m\A.m" gives "D:\m".
                    this.m_MethodSettings.LastMethodPath = methodPath.Substring(0, methodPath.LastIndexOf(Path.DirectorySeparatorChar));
                }
                else
                {
                    // The default method has no folder of its own, so the next dialog falls back
                    // to the customer methods folder.
                    this.m_MethodSettings.LastMethodPath = string.Empty;
                }

                this.UpdateMRUMethodList(methodPath);
                // The method just loaded counts as unmodified for both save and apply, so the next
                // IsMethodDirty reports clean.
                this.ClearDirtyFlags();
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(5, methodName, ex.ToString());
                // Restores the combo box to the method that is still loaded before the exception
                // reaches the caller.
                this.UpdateMRUMethodList(this.m_MethodSettings.LoadedMethod);
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                TallalorVoyTrace.TraceMe.Exit(5, methodName);
            }
        }

        /// <summary>
        /// Handle the errors during the method load failure in acqeng
        /// </summary>
        /// <param name="methodPath">Method path</param>
        /// <param name="ex">Exception details</param>
        /// <returns>True if not a startup else false</returns>
        private bool HandleMethodLoadFailInAcqEng(string methodPath, Exception ex)
        {
            const string methodName = "AcqMethodPane.HandleMethodLoadFailInAcqEng";
            TallalorVoyTrace.TraceMe.Entry(5, methodName);

            try
            {
                TallalorVoyException acqExcep = ex as TallalorVoyException;
                COMException comExcep = ex as COMException;
                if (acqExcep != null)
                {
                    var error = acqExcep.ErrorCode;
                }
                else if (comExcep != null)
                {
                    var error = comExcep.ErrorCode;
                }

                // m_IsStartup is true only inside Init; then no dialog is shown and false tells
                // the caller to rethrow. Otherwise the path and the engine's message are shown,
                // and true tells the caller to end the load quietly.
                if (!m_IsStartup)
                {
                    MessageBox.Show(this, string.Format(CultureInfo.CurrentCulture, Resource1.MethodLoadFailedOnAcqEng, new Object[] { methodPath, ex.Message, System.Environment.NewLine }), Resource1.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return true;
                }

                return false;
            }
            catch (Exception exp)
            {
                TallalorVoyTrace.TraceMe.TraceException(5, methodName, exp);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(5, methodName);
            }
        }

        /// <summary>
        /// Clear the dirty flags
        /// </summary>
        private void ClearDirtyFlags()
        {
            const string methodName = "AcqMethodPane.ClearDirtyFlags";
            TallalorVoyTrace.TraceMe.Entry(7, methodName);

            try
            {
                // Clears save and apply dirtiness on all four parts; called as the last step of a
                // successful load.
                this.m_RCDeviceMgr.ClearDirtyFlags();
                this.m_SCICDeviceMgr.ClearDirtyFlags();
                this.m_MethodInfo.MethodInfoUI.SaveDirty(false);
                this.m_MethodInfo.MethodInfoUI.ApplyDirty(false);
                this.m_MethodDAInfo.MethodDAUI.ApplyDirty = false;
                this.m_MethodDAInfo.MethodDAUI.SaveDirty = false;
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(7, methodName, ex);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(7, methodName);
            }
        }
          
        /// <summary>
        /// Update the list of method in MRU list
        /// </summary>
        /// <param name="methodPath"></param>
        private void UpdateMRUMethodList(string methodPath)
        {
            const string methodName = "AcqMethodPane.UpdateMRUMethodList";
            TallalorVoyTrace.TraceMe.Entry(7, methodName);

            try
            {
                // When the console opened the pane read-only, loads are not the user's own, so the
                // MRU list is left unchanged and only a trace line is written.
                if (!m_cmdReadOnlyMode)
                {
                    // Update MRU List with new method
                    m_MenuMgr.UpdateMRUMethods(methodPath);

                    // An empty path (the default method) raises the update with null instead of
                    // the MRU list.
                    if (string.IsNullOrEmpty(methodPath))
                    {
                        RaiseMRUUpdateEvent(null);
                    }
                    else
                    {
                        RaiseMRUUpdateEvent(m_MenuMgr.MRUMethods);
                    }
                }
                else
                {
                    TallalorVoyTrace.TraceMe.TraceInfo(7, methodName, "Method '" + methodPath + " is not added in MRU. This method is not loaded interactively by user.");
                }

            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(7, methodName, ex);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(7, methodName);
            }
        }

        /// <summary>
        /// Method to handle exceptions after a method resolve fails..
        /// </summary>
        /// <param name="ex"></param>
        private void HandleMethodNotResolvableException(String methodPath, int errorCode, Exception ex)
        {
            const string methodName = "AcqMethodPane::HandleMethodNotResolvableException";
            TallalorVoyTrace.TraceMe.Entry(1, methodName);
            try
            {
                // Only error code -2147217499 is handled here with a message; during startup the
                // default method is loaded after it, otherwise the current method stays loaded.
                if (errorCode == -2147217499)
                {
                    if (m_IsStartup)
                    {
                        string messageText = String.Format(CultureInfo.CurrentCulture, Resource1.IDS_METHOD_CANNOT_BE_RESOLVED_LOAD_FAILED, methodPath);

                        messageText += Resource1.IDS_DEFAULT_METHOD_WILLLOAD;
                        MessageBox.Show(this, messageText, Resource1.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.LoadDefaultMethod(false);
                    }
                    else
                    {
                        MessageBox.Show(this, String.Format(CultureInfo.CurrentCulture, Resource1.IDS_METHOD_CANNOT_BE_RESOLVED_LOAD_FAILED, methodPath), Resource1.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    // Any other code becomes an error exception carrying the engine-failure text,
                    // with the original kept as inner exception; the catch below traces it and
                    // rethrows it.
                    String message = String.Format(CultureInfo.CurrentCulture, Resource1.MethodLoadFailedOnAcqEng, new Object[] { methodPath, ex.Message, System.Environment.NewLine });
                    TallalorVoyUserMessage exMessage = new TallalorVoyUserMessage(UserMessageType.Error, message);
                    throw new TallalorVoyException(exMessage, ex);
                }
            }
            catch (Exception exp)
            {
                TallalorVoyTrace.TraceMe.TraceException(7, methodName, exp.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(7, methodName);
            }
        }

        private void RaiseMRUUpdateEvent(object EventParams)
        {
            // Raises NotifyPaneDataChanged with sender "MethodPane", key "MRU" and the payload;
            // nothing happens while the console has not subscribed.
            if (m_UpdateMRUEvent != null)
            {
                m_UpdateMRUEvent("MethodPane", "MRU", EventParams);
            }
        }


        /// <summary>
        /// Migrate the given method
        /// </summary>
        /// <param name="methodPath">The method to migrate</param>
        private void MigrateDeviceMethod(string methodPath)
        {
            const string methodName = "AcqMethodPane::MigrateDeviceMethod()";
            TallalorVoyTrace.TraceMe.Entry(5, methodName);

            try
            {
                CybeVoRW methodMigrationRW = new CybeVoRW();
                // The same path is passed as source and destination, so the method is rewritten in
                // place before LoadMethod reads it again.
                methodMigrationRW.MigrateMethod(methodPath, methodPath, true, "");
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(5, methodName, ex.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(5, methodName);
            }
        }

        /// <summary>
        /// Save the Method
        /// </summary>
        /// <param name="methodPath">Method path</param>
        /// <returns>Returns true on success</returns>
        private bool SaveMethod(string methodPath)
        {
            const string methodName = "AcqMethodPane::SaveMethod()";
            TallalorVoyTrace.TraceMe.Entry(5, methodName);

            // saveDone marks that the path came from the save dialog; online, such a save is
            // reloaded from the new folder further down.
            bool saveDone = false;
            try
            {
                //check whether operation is allowed
                string errMsg = string.Empty;
                // A refused action returns false silently. errMsg filled by this check is later
                // passed as the reason text for the version entry and the audit trail.
                if (!m_ContextInfo.CanExecuteAction("MethodPane.SaveMethod", out errMsg))
                {
                    return false;
                }

                //Check the method for inconsitencies before Saving the method
                if (!this.IsMethodConsistent())
                {
                    // IsMethodConsistent has already shown its own error listing the devices.
                    return false;
                }

                bool isDAConsistent = this.m_MethodDAInfo.IsConsistent();

                if (!isDAConsistent)
                {
                    this.m_MethodDAInfo.ShowInConsistentField();
                    // Tabs[1] is the DA tab because InitializeMethodUIs adds it second.
                    this.methodTabControl.SelectedTab = this.methodTabControl.Tabs[1];
                    return false;
                }

                // An empty path means save-as: the dialog starts in the last method folder or the
                // customer methods folder, and m_IsSaveAs stays true until the finally block
                // resets it.
                if (string.IsNullOrEmpty(methodPath))
                {
                    string initMethodDir = null;
                    if (string.IsNullOrEmpty(this.m_MethodSettings.LastMethodPath))
                    {
                        initMethodDir = System.IO.Path.Combine(this.m_SysHelper.GetCustomerHome(), @"methods\");
                    }
                    else
                    {
                        initMethodDir = this.m_MethodSettings.LastMethodPath;
                    }
                    methodPath = this.ShowSaveMethodDialog(initMethodDir);
                    saveDone = true;
                    m_IsSaveAs = true;
                }

                // A cancelled dialog refreshes the MRU list to the loaded method so the combo box
                // shows it again, and nothing is written.
                if (string.IsNullOrEmpty(methodPath))
                {
                    //Update MRU List
                    this.m_MenuMgr.UpdateMRUMethods(this.m_MethodSettings.LoadedMethod);
                    RaiseMRUUpdateEvent(this.m_MenuMgr.MRUMethods);
                    return false;
                }

                //Set the cursor to the waiting state
                Cursor.Current = Cursors.WaitCursor;

                // Creating the save directory
                if (!Directory.Exists(methodPath))
                {
                    // The method folder is created here, before the default-method and read-only
                    // checks below run against it.
                    Directory.CreateDirectory(methodPath);
                }

                String defaultMethodDir = this.m_SysHelper.GetDefaultMethodPath();
                bool versioned = false;

                //The factory default method cannot be overwritten
                if (String.Compare(defaultMethodDir, methodPath, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // The factory default method folder is never written; the comparison above is
                    // ordinal and case-insensitive.
                    MessageBox.Show(this, string.Format(CultureInfo.CurrentCulture, Resource1.IDS_FACTORY_METHODS_CANNOT_OVERWRITE, methodPath), Resource1.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.m_MenuMgr.UpdateMRUMethods(this.m_MethodSettings.LoadedMethod);
                    RaiseMRUUpdateEvent(this.m_MenuMgr.MRUMethods);
                    return false;
                }

                if (this.m_MethodInfo.IsMethodReadOnly(methodPath))
                {
                    // A method the method-info manager reports as read-only is refused with an
                    // error naming the path, and the MRU list is restored.
                    TallalorVoyDisplayErrorMessage.Show(this, Resource1.IDS_STR_TITLE, new TallalorVoyUserMessage(UserMessageType.Error, string.Format(CultureInfo.InvariantCulture, Resource1.IDS_READ_ONLY_METHOD, methodPath)));
                    this.m_MenuMgr.UpdateMRUMethods(this.m_MethodSettings.LoadedMethod);
                    RaiseMRUUpdateEvent(this.m_MenuMgr.MRUMethods);
                    return false;
                }
                
                // Under compliance, an ordinary save over an existing folder first copies it into
                // Versions\N and updates the audit trail; versioned then suppresses the fresh
                // audit file written after the save.
                if (this.m_SysHelper.IsComplianceOn())
                {
                    if (!string.IsNullOrEmpty(methodPath) && methodPath != defaultMethodDir && !m_IsSaveAs)
                    {
                        this.SaveMethodVersion(methodPath, errMsg);
                        versioned = true;
                    }
                }

                // Call Apply first so that the RC pane is set to the method parameter values
                if (m_initOptions.InstrumentMode == InstrumentMode.Online)
                {
                    this.ApplyMethod(true);
                }

                // Each part writes its own section into the method folder, in the order RC, SCIC,
                // method info, DA.
                this.m_RCDeviceMgr.SaveRCMethod(methodPath);

                this.m_SCICDeviceMgr.SaveSCICMethod(methodPath);

                this.m_MethodInfo.SaveMethodInfo(methodPath);

                this.m_MethodDAInfo.SaveMethodInfo(methodPath);

                if (saveDone && m_initOptions.InstrumentMode == InstrumentMode.Online)
                {
                    // Loads the newly chosen folder without a dirty check, so LoadedMethod, the
                    // MRU list and the dirty flags follow the new path.
                    this.LoadMethod(methodPath, false);
                }


                if (this.m_complianceOn)
                {
                    // The hash covers the folder after every part is written. A save-as or other
                    // unversioned save under compliance then starts a new audit trail with this
                    // save as its "Current" entry.
                    m_hashSign.GenerateHash(methodPath, string.Empty);
                    TallalorVoyTrace.TraceMe.TraceInfo(1, methodName, "Generated checksum for : " + methodPath);
                    if ((methodPath != defaultMethodDir) && !versioned)
                    {
                        this.CreateAuditTrailXML(methodPath, errMsg);
                    }
                }

                // Set again after any reload above; offline this is where the new path is recorded
                // at all.
                this.m_MethodSettings.LoadedMethod = methodPath;
                // The folder above the method; see the example in LoadMethod.
                this.m_MethodSettings.LastMethodPath = methodPath.Substring(0, methodPath.LastIndexOf(Path.DirectorySeparatorChar));
                this.m_MenuMgr.UpdateMRUMethods(this.m_MethodSettings.LoadedMethod);
                // Re-enables the MRU menu entries, still subject to read-only mode and a running
                // worklist or sample.
                this.EnableMRUMethodsMenu(true, true);
                RaiseMRUUpdateEvent(this.m_MenuMgr.MRUMethods);
                return true;
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(5, methodName, ex.ToString());
                throw;
            }
            finally
            {
                // Release the isSaveAs status
                this.m_IsSaveAs = false;
                Cursor.Current = Cursors.Default;
                TallalorVoyTrace.TraceMe.Exit(5, methodName);
            }
        }

        /// <summary>
        /// Shows the Save Method Dialog Box
        /// </summary>
        /// <param name="initMethodDir">Method Directory</param>
        /// <returns>Return the selected Method path</returns>
        private String ShowSaveMethodDialog(String initMethodDir)
        {
            const string methodName = "AcqMethodPane.ShowSaveMethodDialog";
            TallalorVoyTrace.TraceMe.Entry(7, methodName);
            try
            {
                // An empty start folder falls back to "methods" under the customer home.
                if (string.IsNullOrEmpty(initMethodDir))
                {
                    initMethodDir = System.IO.Path.Combine(this.m_SysHelper.GetCustomerHome(), @"methods\");
                }

                String selectedMethodPath = null;

                ITallalorFileSelectionDialog dlgBox = new TallalorDialog();
                dlgBox.AllowMultiSelect = false;
                dlgBox.HelpFile = m_SystemHelper.GetAcqHelpFile();
                // Both the open and the save dialog use this same help topic ID.
                string xmlNodeAccessed = "58021";
                dlgBox.HelpId = xmlNodeAccessed;
                // MethodSaveOptionUC is the dialog's plug-in; it gets the filter text, the start
                // folder and, when a method is loaded, the current method.
                MethodSaveOptionUC saveOption = new MethodSaveOptionUC();
                saveOption.Initialize(Resource1.IDS_STR_FILTERSTRING);
                saveOption.InitialDirectory = initMethodDir;
                if (!String.IsNullOrEmpty(m_MethodSettings.LoadedMethod))
                {
                    saveOption.CurrentMethod = m_MethodSettings.LoadedMethod;
                }
                dlgBox.AppPlugIn = saveOption;
                dlgBox.InitialDirectory = initMethodDir;
                dlgBox.ShowSampleInformation = true;
                dlgBox.DialogTitle = Resource1.IDS_DIALOG_TITLE_SAVE;
                dlgBox.AllowMultiSelect = false;
                dlgBox.Initialize(DialogMode.Save);

                // Only the first selected path is used, since multi-select is off. A cancelled
                // dialog returns null, which SaveMethod treats as "not saved".
                bool retVal = dlgBox.ShowDialog();
                if (retVal == true)
                {
                    selectedMethodPath = dlgBox.SelectedFilePaths[0];
                }
                else
                {
                    selectedMethodPath = null;
                }

                return selectedMethodPath;
            }
            catch (Exception ex)
            {
                // Exceptions are traced and rethrown to SaveMethod, which traces and rethrows
                // again.
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(7, methodName);
            }
        }

        /// <summary>
        /// Open the Method Selection Dialog Box
        /// </summary>
        /// <param name="initMethodDir">Method Directory</param>
        /// <returns>Method file path either it can be null</returns>
        private String ShowOpenMethodDialog(String initMethodDir)
        {
            const string methodName = "AcqMethodPane::ShowOpenMethodDialog()";
            try
            {
                TallalorVoyTrace.TraceMe.Entry(7, methodName);
                if (string.IsNullOrEmpty(initMethodDir))
                {
                    initMethodDir = System.IO.Path.Combine(this.m_SysHelper.GetCustomerHome(), @"methods\");
                }

                String selMethodPath = null;

                ITallalorFileSelectionDialog dlgBox = new TallalorDialog();
                dlgBox.AllowMultiSelect = false;
                dlgBox.HelpFile = m_SystemHelper.GetAcqHelpFile();
                string xmlNodeAccessed = "58021";
                dlgBox.HelpId = xmlNodeAccessed;

                // MethodInfoUC is attached as the dialog plug-in; unlike saving, sample
                // information is not shown when opening.
                MethodInfoUC methodInfo = new MethodInfoUC();

                dlgBox.AppPlugIn = methodInfo;

                dlgBox.InitialDirectory = initMethodDir;
                dlgBox.ShowSampleInformation = false;
                dlgBox.DialogTitle = Resource1.IDS_DIALOG_TITLE_OPEN;
                dlgBox.AllowMultiSelect = false;
                dlgBox.Initialize(DialogMode.Open);

                bool val = dlgBox.ShowDialog();
                if (val == true)
                {
                    // A null first path leaves the result null.
                    if (dlgBox.SelectedFilePaths[0] != null)
                    {
                        selMethodPath = dlgBox.SelectedFilePaths[0];
                    }
                }
                else
                {
                    selMethodPath = null;
                }

                return selMethodPath;
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(7, methodName, ex.ToString());
                // Any error becomes null, which LoadMethod treats exactly like a cancelled dialog.
                return null;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(7, methodName);
            }
        }

        /// <summary>
        /// Apply Method to the Instrument
        /// </summary>
        /// <returns>Returns True if Method Applied Successfully</returns>
        private Boolean ApplyMethod(Boolean useContextSettings)
        {
            const string methodName = "AcqMethodPane::ApplyMethod()";
            TallalorVoyTrace.TraceMe.Entry(5, methodName);
            try
            {
                //Don't do anything if Method is not applicable for this instance.
                if (m_initOptions.InstrumentMode != InstrumentMode.Online)
                {
                    return true;
                }
                //Check the method for inconsitencies before Applying the method
                if (!this.IsMethodConsistent())
                {
                    return false;
                }

                string errMsg = string.Empty;

                //check whether operation is allowed
                if (!useContextSettings || (m_ContextInfo != null && m_ContextInfo.CanExecuteAction("MethodPane.LoadMethod", out errMsg)))
                {
                    Cursor.Current = Cursors.WaitCursor;

                    // RC set points are applied first, then SCIC, then the method script info when
                    // the Properties UI supplies one.
                    m_RCDeviceMgr.ApplyRCMethod();

                    m_SCICDeviceMgr.ApplySCICMethod();

                    if (this.m_MethodInfo.MethodInfoUI.GetMethodInfoEx() != null)
                    {
                        m_AcqEngine.SetMethodScriptInfo(this.m_MethodInfo.MethodInfoUI.GetMethodInfoEx());
                    }

                    //Method applied successfully so recalculate sample runtime for the method
                    m_MethodInfo.EstimateSampleRuntimeAndUpdatePropertiesTab();
                }
                else
                {
                    // errMsg is whatever CanExecuteAction returned; with a null context it is
                    // still empty.
                    MessageBox.Show(this, errMsg, Resource1.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(5, methodName, ex.ToString());
                TallalorVoyDisplayErrorMessage.Show(this, Resource1.IDS_STR_TITLE, ex);
                // Every failure is shown and turned into false, so callers never receive an
                // exception from here.
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                TallalorVoyTrace.TraceMe.Exit(5, methodName);
            }

        }

        /// <summary>
        /// When New method bitten
        /// </summary>
        private void OnNewMethod()
        {
            const string methodName = "AcqMethodPane::OnNewMethod()";
            string errMsg = string.Empty;
            string cmdArgs = string.Empty;
            try
            {
                TallalorVoyTrace.TraceMe.Entry(3, methodName);

                // A refused action ends silently; otherwise the default method is loaded after
                // offering to save a dirty current method.
                if (m_ContextInfo.CanExecuteAction("MethodPane.NewMethod", out errMsg))
                {
                    LoadDefaultMethod(true);
                }
            }
            catch (Exception ex)
            {
                // Errors are shown with the default-load-failed text prepended and are not
                // rethrown.
                TallalorVoyException exp = TallalorVoyDisplayErrorMessage.AppendMessage(ex, Resource1.IDS_DEFAULT_METHOD_LOAD_FAILED);
                TallalorVoyDisplayErrorMessage.Show(this, Resource1.IDS_STR_TITLE, exp);
                TallalorVoyTrace.TraceMe.TraceException(3, methodName, ex.ToString());
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(3, methodName);
            }
        }

        /// <summary>
        /// When Open Method bitten
        /// </summary>
        /// <param name="methodPath">Method Path to be open</param>
        private void OnOpenMethod(String methodPath)
        {
            const string methodName = "AcqMethodPane::OnOpenMethod()";
            string errMsg = string.Empty;
            string cmdArgs = string.Empty;
            try
            {

                TallalorVoyTrace.TraceMe.Entry(3, methodName);
                if (m_ContextInfo.CanExecuteAction("MethodPane.LoadMethod", out errMsg))
                {
                    // Reopening the loaded method is skipped when the RC and SCIC UIs are clean
                    // (path compare ignores case; both paths must be non-null). Method-info and DA
                    // edits are not part of this test.
                    if ((string.Equals(m_MethodSettings.LoadedMethod, methodPath, StringComparison.OrdinalIgnoreCase)) &&
                        (!m_RCDeviceMgr.IsRCMethodUIsDirty()) &&
                        (!m_SCICDeviceMgr.IsSCICMethodUIsDirty()) &&
                        !string.Equals(null, methodPath, StringComparison.OrdinalIgnoreCase) &&
                        !string.Equals(null, m_MethodSettings.LoadedMethod, StringComparison.OrdinalIgnoreCase))
                    {
                        return;
                    }

                    // A null path makes LoadMethod show the open dialog; checkDirty true offers to
                    // save the current method first.
                    LoadMethod(methodPath, true);
                }
            }
            catch (Exception ex)
            {
                // Load errors end here as a message, so command callers see no exception.
                TallalorVoyDisplayErrorMessage.Show(this, Resource1.IDS_STR_TITLE, ex);
                TallalorVoyTrace.TraceMe.TraceException(3, methodName, ex.ToString());
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(3, methodName);
            }
        }

        /// <summary>
        /// Save Method 
        /// </summary>
        /// <param name="methodPath">Method Path</param>
        /// <param name="isSaveAs">Flag to identity SaveAs Mode</param>
        private void OnSaveMethod(String methodPath, Boolean isSaveAs)
        {
            const string methodName = "AcqMethodPane::OnSaveMethod()";
            try
            {
                TallalorVoyTrace.TraceMe.Entry(3, methodName);

                //check whether operation is allowed
                if (!isSaveAs)
                {
                    // A plain save may be skipped when nothing changed; save-as always reaches
                    // SaveMethod.
                    bool PerformsaveMethod = true;

                    //Get the current method name for check
                    String currentMethodPath = methodPath;
                    // An empty request falls back to the loaded method for the checks below.
                    if (string.IsNullOrEmpty(methodPath))
                    {
                        currentMethodPath = this.m_MethodSettings.LoadedMethod;
                    }

                    if (!string.IsNullOrEmpty(currentMethodPath))
                    {
                        Array arrayMethodDevices;
                        Array arrayMethodType;

                        if (m_initOptions.InstrumentMode == InstrumentMode.Online)
                        {
                            m_AcqEngine.GetDevicesWithNoMethodSetPoint(currentMethodPath, out arrayMethodDevices, out arrayMethodType);
                        }
                        else
                        {
                            var deviceOjectList = new List<IDeviceObj>();
                            deviceOjectList.AddRange(m_RCDeviceMgr.MethodDeviceObjList.Values);
                            deviceOjectList.AddRange(m_SCICDeviceMgr.MethodDeviceObjList.Values);
                            string[] deviecIdArray = null;
                            int[] methodTypeArray = null;
                            m_voyMethodFile.GetDevicesWithNoMethod(currentMethodPath, deviceOjectList.ToArray(), out deviecIdArray, out methodTypeArray);
                            arrayMethodDevices = deviecIdArray;
                            arrayMethodType = methodTypeArray;

                        }

                        // If any device has no set point in the stored method, the save goes ahead
                        // even without edits, so the folder is written again with the current
                        // values.
                        if ((arrayMethodDevices != null) && (arrayMethodDevices.GetLength(0) > 0))
                        {
                            PerformsaveMethod = false;
                        }
                    }

                    // check whether the method is dirty
                    if (PerformsaveMethod && (!IsMethodDirty()) && !string.IsNullOrEmpty(currentMethodPath))
                    {
                        // Skipped only when nothing is dirty, a path exists and no device lacks
                        // set points.
                        TallalorVoyTrace.TraceMe.TraceInfo(3, methodName, "Method is not dirty so not saved.");
                        return;
                    }
                }

                // With an empty methodPath SaveMethod opens the save dialog, which is how both
                // save-as and the first save of a new method work.
                SaveMethod(methodPath);
            }
            catch (Exception ex)
            {
                TallalorVoyDisplayErrorMessage.Show(this, Resource1.IDS_STR_TITLE, ex);
                TallalorVoyTrace.TraceMe.TraceException(3, methodName, ex.ToString());
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(3, methodName);
            }
        }

        /// <summary>
        /// Create version folder of the selected method
        /// </summary>
        /// <param name="methodPath">Method Path</param>
        /// <param name="reason">Reason for the change</param>
        private void SaveMethodVersion(String methodPath, String reason)
        {
            const string methodName = "AcqMethodPane::SaveMethodVersion()";
            try
            {
                TallalorVoyTrace.TraceMe.Entry(3, methodName);

                String sourceMethodPath = methodPath;
                // Versions live in a "Versions" subfolder of the method folder itself.
                String versionDir = System.IO.Path.Combine(methodPath, "Versions");
                int NextVersionNumber;
                if (!System.IO.Directory.Exists(versionDir))
                {
                    System.IO.Directory.CreateDirectory(versionDir);
                    NextVersionNumber = 1;
                }
                else
                {
                    // The next number is the count of existing version folders plus one: folders
                    // "1" and "2" give 3. Files such as AuditTrail.xml are not counted.
                    int ExistingVersions = System.IO.Directory.GetDirectories(versionDir).Length;
                    NextVersionNumber = ++ExistingVersions;
                }
                String DestMethodPath = System.IO.Path.Combine(versionDir, NextVersionNumber.ToString());
                // Copies the folder as it is before the new save overwrites it, so Versions\N
                // holds the previous state.
                this.CopyFolder(sourceMethodPath, DestMethodPath);
                // reason is the text SaveMethod received from its permission check.
                this.UpdateAuditTrailXML(methodPath, versionDir, NextVersionNumber.ToString(), reason);

            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(3, methodName, ex.Message);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(3, methodName);
            }
        }

        /// <summary>
        /// Copy the source folder content to destination folder
        /// </summary> 
        private void CopyFolder(string sourceFolder, string destFolder)
        {
            const string methodName = "AcqMethodPane::CopyFolder()";
            try
            {
                TallalorVoyTrace.TraceMe.Entry(3, methodName);

                // The destination is created first so the file copies below have a folder to land
                // in.
                if (!System.IO.Directory.Exists(destFolder))
                {
                    System.IO.Directory.CreateDirectory(destFolder);
                }
                string[] files = System.IO.Directory.GetFiles(sourceFolder);
                foreach (string file in files)
                {
                    string name = System.IO.Path.GetFileName(file);
                    string dest = System.IO.Path.Combine(destFolder, name);
                    // File.Copy without overwrite throws when a target file already exists, which
                    // aborts the snapshot and the save that requested it.
                    System.IO.File.Copy(file, dest);
                }
                string[] folders = System.IO.Directory.GetDirectories(sourceFolder);
                foreach (string folder in folders)
                {
                    string name = System.IO.Path.GetFileName(folder);
                    // Versions folders are skipped at every level; the destination lies inside the
                    // source's own Versions folder, so copying it would copy the snapshot into
                    // itself.
                    if (name != "Versions")
                    {
                        string dest = System.IO.Path.Combine(destFolder, name);
                        CopyFolder(folder, dest);
                    }
                }

            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(3, methodName, ex.Message);
                throw;
            }

            finally
            {
                TallalorVoyTrace.TraceMe.Exit(3, methodName);
            }
        }

        /// <summary>
        /// Update the audit trail xml in each version folder of  the selected method
        /// </summary>
        /// <param name="methodPath">Method Path</param>
        private void UpdateAuditTrailXML(string methodPath, string versionDir, string versionNumber, String reason)
        {
            const string methodName = "AcqMethodPane::UpdateAuditTrailXML()";
            try
            {
                TallalorVoyTrace.TraceMe.Entry(3, methodName);

                if (!System.IO.Directory.Exists(versionDir))
                {
                    System.IO.Directory.CreateDirectory(versionDir);
                }

                const string AuditTrailFileName = "AuditTrail.xml";
                const string FileRootEntry = "MethodAuditTrail";
                const string VersionEntry = "AuditTrail";
                const string VersionNumEntry = "Version";
                const string UserNameEntry = "UserName";
                const string DateTimeEntry = "DateTime";
                const string ReasonEntry = "Reason";
                // The user name comes from the compliance object in the current context.
                string UserName = (m_ContextInfo.ComplianceObject as ITallalorCompliance).GetUserName();

                string xmlFilePath = System.IO.Path.Combine(versionDir, AuditTrailFileName);
                if (System.IO.File.Exists(xmlFilePath))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    // Clearing the resolver keeps the loader from fetching external resources
                    // named in the file.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.Load(xmlFilePath);
                    XmlNode OldFileRootEntry = xmlDoc.SelectSingleNode(FileRootEntry);
                    XmlNodeList VersionList = OldFileRootEntry.SelectNodes(VersionEntry);
                    // The entry labelled "Current" describes the folder just copied, so it is
                    // relabelled with that version number: with versionNumber "3", Current becomes
                    // 3. The Version element is the first child because entries are written in
                    // that order.
                    for (int j = 0; j < VersionList.Count; j++)
                    {
                        if (VersionList[j].ChildNodes[0].InnerText == "Current")
                        {
                            VersionList[j].ChildNodes[0].InnerText = versionNumber;
                        }
                    }

                    // A new "Current" entry records the user, the UTC save time and the reason for
                    // the save about to happen.
                    XmlNode newVersionNode = xmlDoc.CreateElement(VersionEntry);
                    XmlNode newVersionNumNode = xmlDoc.CreateElement(VersionNumEntry);
                    newVersionNumNode.InnerText = "Current";
                    newVersionNode.AppendChild(newVersionNumNode);
                    XmlNode newUserNameNode = xmlDoc.CreateElement(UserNameEntry);
                    newUserNameNode.InnerText = UserName;
                    newVersionNode.AppendChild(newUserNameNode);
                    XmlNode newDateTimeNode = xmlDoc.CreateElement(DateTimeEntry);
                    // UTC time in a sortable form with a literal 'T' separator and 'Z' suffix.
                    newDateTimeNode.InnerText = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
                    newVersionNode.AppendChild(newDateTimeNode);
                    XmlNode newReasonNode = xmlDoc.CreateElement(ReasonEntry);
                    newReasonNode.InnerText = reason;
                    newVersionNode.AppendChild(newReasonNode);
                    OldFileRootEntry.AppendChild(newVersionNode);

                    System.Xml.XPath.XPathNavigator xpn = newVersionNode.CreateNavigator();

                    xpn.MoveToFirst();
                    xmlDoc.Save(xmlFilePath);
                }
                else
                {
                    // No audit trail yet: a fresh file gets a "Current" entry for this save, then
                    // an entry labelled "1" for the original method, dated from its info.xml's
                    // last write time with empty user and reason.
                    CreateAuditTrailXML(methodPath, reason);
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.XmlResolver = null;
                    xmlDoc.Load(xmlFilePath);
                    XmlNode OldFileRootEntry = xmlDoc.SelectSingleNode(FileRootEntry);

                    string infoXmlFilePath = System.IO.Path.Combine(methodPath, "info.xml");
                    if (System.IO.File.Exists(infoXmlFilePath))
                    {
                        FileInfo infoXmlFileInfo = new FileInfo(infoXmlFilePath);
                        String FileDateTime = infoXmlFileInfo.LastWriteTimeUtc.ToString("yyyy-MM-ddTHH:mm:ssZ");
                        XmlNode newVersionNode = xmlDoc.CreateElement(VersionEntry);
                        XmlNode newVersionNumNode = xmlDoc.CreateElement(VersionNumEntry);
                        newVersionNumNode.InnerText = "1";
                        newVersionNode.AppendChild(newVersionNumNode);
                        XmlNode newUserNameNode = xmlDoc.CreateElement(UserNameEntry);
                        newUserNameNode.InnerText = string.Empty; // Dont know user name
                        newVersionNode.AppendChild(newUserNameNode);
                        XmlNode newDateTimeNode = xmlDoc.CreateElement(DateTimeEntry);
                        newDateTimeNode.InnerText = FileDateTime;
                        newVersionNode.AppendChild(newDateTimeNode);
                        XmlNode newReasonNode = xmlDoc.CreateElement(ReasonEntry);
                        newReasonNode.InnerText = string.Empty;
                        newVersionNode.AppendChild(newReasonNode);
                        OldFileRootEntry.AppendChild(newVersionNode);
                        xmlDoc.Save(xmlFilePath);
                    }
                    else
                    {
                        // Without info.xml the new file keeps only the Current entry.
                        TallalorVoyTrace.TraceMe.TraceInfo(3, methodName, "Version 1's info.xml not exists");
                    }

                }

            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(3, methodName, ex.Message);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(3, methodName);
            }
        }

        /// <summary>
        /// Create Audit Trail XML when Save As called
        /// </summary>
        /// <param name="methodPath">Method Path</param>
        private void CreateAuditTrailXML(string methodPath, string reason)
        {
            const string methodName = "AcqMethodPane::CreateAuditTrailXML()";
            try
            {
                TallalorVoyTrace.TraceMe.Entry(3, methodName);

                const string AuditTrailFileName = "AuditTrail.xml";
                const string FileRootEntry = "MethodAuditTrail";
                const string VersionEntry = "AuditTrail";
                const string VersionNumEntry = "Version";
                const string UserNameEntry = "UserName";
                const string DateTimeEntry = "DateTime";
                const string ReasonEntry = "Reason";
                // Overwrites any existing AuditTrail.xml with a single "Current" entry. SaveMethod
                // uses it for unversioned saves under compliance, and UpdateAuditTrailXML calls it
                // when no file exists yet.
                string versionDir = System.IO.Path.Combine(methodPath, "Versions");
                if (!System.IO.Directory.Exists(versionDir))
                {
                    System.IO.Directory.CreateDirectory(versionDir);
                }

                string xmlFilePath = System.IO.Path.Combine(versionDir, AuditTrailFileName);
                string UserName = (m_ContextInfo.ComplianceObject as ITallalorCompliance).GetUserName();
                XmlDocument xmlDoc = new XmlDocument();
                // The declaration names UTF-8 as the encoding.
                XmlNode declarationNode = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                xmlDoc.AppendChild(declarationNode);

                XmlNode rootNode = xmlDoc.CreateElement(FileRootEntry);
                xmlDoc.AppendChild(rootNode);
                XmlNode newVersionNode = xmlDoc.CreateElement(VersionEntry);

                XmlNode newVersionNumNode = xmlDoc.CreateElement(VersionNumEntry);
                newVersionNumNode.InnerText = "Current";
                newVersionNode.AppendChild(newVersionNumNode);

                XmlNode newUserNameNode = xmlDoc.CreateElement(UserNameEntry);
                newUserNameNode.InnerText = UserName;
                newVersionNode.AppendChild(newUserNameNode);
                XmlNode newDateTimeNode = xmlDoc.CreateElement(DateTimeEntry);

                newDateTimeNode.InnerText = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
                newVersionNode.AppendChild(newDateTimeNode);

                XmlNode newReasonNode = xmlDoc.CreateElement(ReasonEntry);
                newReasonNode.InnerText = reason;
                newVersionNode.AppendChild(newReasonNode);

                rootNode.AppendChild(newVersionNode);
                xmlDoc.Save(xmlFilePath);

            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(3, methodName, ex.Message);
                throw;
            }

            finally
            {
                TallalorVoyTrace.TraceMe.Exit(3, methodName);
            }
        }

        /// <summary>
        /// Launches the audit trail viewer
        /// </summary>
        public void LaunchAuditTrail()
        {
            const string methodName = "AcqMethodPane::LaunchAduitTrail";
            const int traceLevel = 7;
            TallalorVoyTrace.TraceMe.Entry(traceLevel, methodName);
            Cursor.Current = Cursors.WaitCursor;
            ProcessStartInfo startInfo = null;
            Process myProcess = null;

            try
            {
                // An unsaved method has no folder to inspect, so the user is told it has not been
                // saved.
                if (!String.IsNullOrEmpty(this.m_MethodSettings.LoadedMethod))
                {
                    if (this.m_MethodSettings.LoadedMethod != null)
                    {
                        startInfo = new ProcessStartInfo();
                    }

                    // create a process to run the Audit Trail Viewer if it exists
                    string assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    // The viewer executable is expected next to the executing assembly; a missing
                    // file is traced and reported with its full path.
                    assemblyPath = Path.Combine(assemblyPath, Globals.AUDITTRAIL_VIEWER_EXE);
                    if (File.Exists(assemblyPath))
                    {
                        startInfo.FileName = assemblyPath;
                        // Quoting keeps a folder path with spaces together as one argument.
                        string methodPath = "\"" + this.m_MethodSettings.LoadedMethod + "\"";
                        TallalorVoyTrace.TraceMe.TraceInfo(traceLevel, methodName, string.Format("Audit trail Program parameters are: {0}", methodPath));
                        startInfo.Arguments = methodPath;
                        myProcess = new Process();
                        myProcess.StartInfo = startInfo;
                        // The viewer is started and not waited for.
                        myProcess.Start();
                    }
                    else
                    {
                        TallalorVoyTrace.TraceMe.TraceError(traceLevel, methodName, string.Format("Audit trail exe file {0} not found", assemblyPath));
                        MessageBox.Show(string.Format(Resource1.AuditTrailViewer_FileNotFound, assemblyPath), Resource1.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show(Resource1.IDS_METHOD_NOT_SAVED, Resource1.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                startInfo = null;
                myProcess = null;
                TallalorVoyTrace.TraceMe.Exit(traceLevel, methodName);
            }
        }

        /// <summary>
        /// Apply Current UIs state to UI Elements
        /// </summary>
        private void ApplyContext()
        {
            const string methodName = "AcqMethodPane.ApplyContext";
            try
            {
                TallalorVoyTrace.TraceMe.Entry(3, methodName);

                if (m_ContextInfo == null)
                {
                    // A null context is an error with code -2147217503, which SetContext wraps
                    // into its own exception.
                    TallalorVoyException aex = new TallalorVoyException(new TallalorVoyUserMessage(UserMessageType.Error, Resource1.ContextShouldNotBeNull), -2147217503);
                    throw aex;
                }


                // Each manager applies the context to its own UI before the toolbar is recomputed.
                m_RCDeviceMgr.ApplyContext(m_ContextInfo);
                m_SCICDeviceMgr.ApplyContext(m_ContextInfo);
                m_MethodInfo.ApplyContext(m_ContextInfo);
                m_MethodDAInfo.ApplyContext(m_ContextInfo);

                // Permission flags are cleared first; the Enable calls below recompute them from
                // the context, so they follow the latest context.
                this.m_IsNewAllowd = false;
                this.m_IsOpenAllowd = false;
                this.m_IsSaveAsAllowd = false;
                this.m_IsSaveAllowed = false;
                this.m_IsApplyAllowd = false;

                // Passing true means "recompute from permission and state", not "force on".
                EnableNewMethodButton(true, true);
                EnableOpenMethodControls(true, true);
                EnableApplyMethodButton(true);
                EnableSaveMethodButtons(true);
                EnableGenerateReportButton(true);
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(3, methodName, ex);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(3, methodName);
            }
        }

        /// <summary>
        /// Update New Method Button State
        /// </summary>
        /// <param name="enableButton">Flag to Enable or Disable NEW Method Button</param>
        private void EnableNewMethodButton(Boolean enableButton, Boolean checkRunStateOnEngines)
        {
            const string methodName = "AcqMethodPane.EnableNewMethodButton";
            TallalorVoyTrace.TraceMe.Entry(3, methodName);
            try
            {
                // false disables unconditionally; true recomputes from permission, read-only state
                // and, online, run state.
                if (!enableButton)
                {
                    this.newMethodTSButton.Enabled = enableButton;
                }
                else
                {
                    this.m_IsNewAllowd = m_ContextInfo != null ? m_ContextInfo.IsAllowedAction("MethodPane.NewMethod") : false;
                    // Not online, or before Init has set the options: permission and a writable
                    // pane decide.
                    if ((m_initOptions == null) || (m_initOptions.InstrumentMode != InstrumentMode.Online))
                    {
                        this.newMethodTSButton.Enabled = (!m_readOnlyMode) && m_IsNewAllowd;
                    }
                    else
                    {
                        bool enableControl = false;
                        if (m_IsNewAllowd && !m_readOnlyMode)
                        {
                            // Online with checkRunStateOnEngines, a running console worklist or
                            // sample keeps it disabled: allowed and writable but a worklist
                            // running gives false.
                            enableControl = checkRunStateOnEngines ? (!IsConsoleWorklistRunning() && !IsConsoleSampleRunning()) : true;
                        }
                        this.newMethodTSButton.Enabled = enableControl;
                    }
                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(3, methodName, ex);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(3, methodName);
            }
        }

        /// <summary>
        /// Update Open Method Buttons 
        /// </summary>
        /// <param name="enableControls">Flag to Enable or Disable Open Method Buttons</param>
        private void EnableOpenMethodControls(Boolean enableControls, Boolean checkRunStateOnWklsEngine)
        {
            const string methodName = "AcqMethodPane.EnableOpenMethodControls";
            TallalorVoyTrace.TraceMe.Entry(3, methodName);
            try
            {
                if (!enableControls)
                {
                    // The open button and the MRU combo box always end up in the same state.
                    this.openMethodTSButton.Enabled = enableControls;
                    this.mruMethodsTSComboBox.Enabled = enableControls;
                }
                else
                {
                    this.m_IsOpenAllowd = m_ContextInfo != null ? m_ContextInfo.IsAllowedAction("MethodPane.LoadMethod") : false;
                    if ((m_initOptions == null) || (m_initOptions.InstrumentMode != InstrumentMode.Online))
                    {
                        // Offline only the permission decides; m_readOnlyMode is not consulted in
                        // this branch.
                        this.openMethodTSButton.Enabled = m_IsOpenAllowd;
                        this.mruMethodsTSComboBox.Enabled = m_IsOpenAllowd;

                    }
                    else
                    {
                        bool enableControl = false;
                        if (m_IsOpenAllowd && !m_readOnlyMode)
                        {
                            // Online the same rule as for New: permission, a writable pane, and no
                            // running worklist or sample when asked to check.
                            enableControl = checkRunStateOnWklsEngine ? (!IsConsoleWorklistRunning() && !IsConsoleSampleRunning()) : true;
                        }
                        this.openMethodTSButton.Enabled = enableControl;
                        this.mruMethodsTSComboBox.Enabled = enableControl;
                    }
                }

            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(3, methodName, ex);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(3, methodName);
            }
        }
        /// <summary>
        /// Update Reset Method Buttons 
        /// </summary>
        /// <param name="enableButton">Flag to Enable or Disable Reset Method Buttons</param>
        private void EnableResetMethodButton(Boolean enableButton, Boolean checkRunStateOnEngines)
        {
            const string methodName = "AcqMethodPane.EnableResetMethodButton";
            TallalorVoyTrace.TraceMe.Entry(3, methodName);

            try
            {

                if (!enableButton)
                {
                    this.tsbReset.Enabled = enableButton;
                }
                else
                {
                    // No permission is checked for Reset: offline it is enabled unless read-only;
                    // online also only when no worklist or sample runs, if asked to check.
                    if ((m_initOptions == null) || (m_initOptions.InstrumentMode != InstrumentMode.Online))
                    {
                        this.tsbReset.Enabled = m_readOnlyMode ? false : enableButton;
                    }
                    else
                    {
                        bool enableControl = false;
                        if (!m_readOnlyMode)
                        {
                            enableControl = checkRunStateOnEngines ? (!IsConsoleWorklistRunning() && !IsConsoleSampleRunning()) : true;
                        }
                        this.tsbReset.Enabled = enableControl;
                    }
                }

            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(3, methodName, ex);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(3, methodName);
            }
        }

        /// <summary>
        /// Updtate Save Method Buttons
        /// </summary>
        /// <param name="enableButton">Flag to Enable or Disable Save Buttons</param>
        private void EnableSaveMethodButtons(Boolean enableButton)
        {
            const string methodName = "AcqMethodPane.EnableSaveMethodButtons";
            TallalorVoyTrace.TraceMe.Entry(3, methodName);
            try
            {
                if (!enableButton)
                {
                    this.saveMethodTSButton.Enabled = enableButton;
                    this.saveAsMethodTSButton.Enabled = enableButton;
                }
                else
                {
                    // Save and Save As have separate rights, and both buttons also need a writable
                    // pane. Run state is not consulted, so saving stays possible during a run
                    // unless read-only mode was set.
                    this.m_IsSaveAllowed = m_ContextInfo != null ? m_ContextInfo.IsAllowedAction("MethodPane.SaveMethod") : false;

                    this.m_IsSaveAsAllowd = m_ContextInfo != null ? m_ContextInfo.IsAllowedAction("MethodPane.SaveAsMethod") : false;
                    if ((m_initOptions == null) || (m_initOptions.InstrumentMode != InstrumentMode.Online))
                    {
                        this.saveMethodTSButton.Enabled = (!m_readOnlyMode) && m_IsSaveAllowed;
                        this.saveAsMethodTSButton.Enabled = (!m_readOnlyMode) && m_IsSaveAsAllowd;
                    }
                    else
                    {
                        bool enableControl = false;
                        if (m_IsSaveAllowed && !m_readOnlyMode)
                        {
                            enableControl = true;
                        }
                        this.saveMethodTSButton.Enabled = enableControl;

                        enableControl = false;
                        if (m_IsSaveAsAllowd && !m_readOnlyMode)
                        {
                            enableControl = true;
                        }
                        this.saveAsMethodTSButton.Enabled = enableControl;
                    }
                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(3, methodName, ex);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(3, methodName);
            }
        }

        /// <summary>
        /// Enable/Disable Apply Method Button
        /// </summary>
        /// <param name="enableButton">Flag to Enable or Disable Apply Button</param>
        private void EnableApplyMethodButton(Boolean enableButton)
        {
            const string methodName = "AcqMethodPane.EnableApplyMethodButton";
            TallalorVoyTrace.TraceMe.Entry(3, methodName);
            try
            {
                if (!enableButton)
                {
                    this.applyMethodTSButton.Enabled = enableButton;
                }
                else
                {
                    if ((m_initOptions == null) || (m_initOptions.InstrumentMode != InstrumentMode.Online))
                    {
                        // Offline Apply is hidden as well as disabled, and the method returns.
                        this.applyMethodTSButton.Visible = this.applyMethodTSButton.Enabled = false;
                        return;
                    }
                    if (this.applyMethodTSButton.Visible == false)
                    {
                        this.applyMethodTSButton.Visible = true;
                    }
                    // Apply needs an engine and a context allowing the "MethodPane.ApplyMethod"
                    // action.
                    this.m_IsApplyAllowd = (m_AcqEngine != null) && (m_ContextInfo != null) ? m_ContextInfo.IsAllowedAction("MethodPane.ApplyMethod") : false;
                    bool enableControl = false;
                    if (m_IsApplyAllowd && !m_readOnlyMode)
                    {
                        enableControl = true;
                    }
                    this.applyMethodTSButton.Enabled = enableControl;
                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(3, methodName, ex);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(3, methodName);
            }
        }

        /// <summary>
        /// Enables/Disables the Generate report button
        /// </summary>
        /// <param name="enableButton"></param>
        private void EnableGenerateReportButton(bool enableButton)
        {
            const string methodName = "AcqMethodPane.EnableGenerateReportButton";

            TallalorVoyTrace.TraceMe.Entry(3, methodName);
            try
            {
                if (!enableButton)
                {
                    this.tsbGenerateReport.Enabled = enableButton;
                }
                else
                {
                    bool enableControl = false;

                    // The same rule in both modes: the "MethodPane.GenerateReport" permission and
                    // a writable pane.
                    if ((m_ContextInfo != null
                        && m_ContextInfo.IsAllowedAction("MethodPane.GenerateReport"))
                        && !m_readOnlyMode)
                    {
                        enableControl = true;
                    }
                    this.tsbGenerateReport.Enabled = enableControl;
                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(3,
                    methodName,
                    ex);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(3, methodName);
            }
        }

        /// <summary>
        /// Update MRU Methods Menu
        /// </summary>
        /// <param name="enableButton">Flag to Enable or Disable MRU Methods Menu</param>
        private void EnableMRUMethodsMenu(Boolean enableButton, Boolean checkRunStateOnEngines)
        {
            const string methodName = "AcqMethodPane.EnableMRUMethodsMenu";
            TallalorVoyTrace.TraceMe.Entry(3, methodName);
            try
            {

                if (!enableButton)
                {
                    // Only menu items whose names start with "LoadAcquisitionMethod" are touched,
                    // which are the load and MRU entries.
                    foreach (IMenuInfo item in this.m_MenuMgr.MethodPaneMenu)
                    {
                        if (item.Name.StartsWith("LoadAcquisitionMethod", StringComparison.OrdinalIgnoreCase))
                        {
                            item.Enabled = enableButton;
                        }
                    }
                }
                else
                {
                    // Offline the entries simply follow enableButton.
                    if ((m_initOptions == null) || (m_initOptions.InstrumentMode != InstrumentMode.Online))
                    {
                        foreach (IMenuInfo item in this.m_MenuMgr.MethodPaneMenu)
                        {
                            if (item.Name.StartsWith("LoadAcquisitionMethod", StringComparison.OrdinalIgnoreCase))
                            {
                                item.Enabled = enableButton;
                            }
                        }
                        return;
                    }

                    bool enableControl = false;
                    if (!m_readOnlyMode)
                    {
                        if (checkRunStateOnEngines)
                        {
                            // Without a worklist engine there is no run to wait for, so the
                            // entries are enabled.
                            enableControl = (m_wklstEng != null) ? (!IsConsoleWorklistRunning() && !IsConsoleSampleRunning()) : true;
                        }
                        else
                        {
                            enableControl = true;
                        }
                    }

                    foreach (IMenuInfo item in this.m_MenuMgr.MethodPaneMenu)
                    {
                        if (item.Name.StartsWith("LoadAcquisitionMethod", StringComparison.OrdinalIgnoreCase))
                        {
                            item.Enabled = enableControl;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(3, methodName, ex.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(3, methodName);
            }
        }


        /// <summary>
        /// Initilize Engines and Get Objects Instances
        /// </summary>
        private void InitilizeEngines()
        {
            // Runs on a thread-pool thread started by Init; its exceptions surface when Init calls
            // EndInvoke.
            const string methodName = "AcqMethodPane.InitilizeEngines";
            TallalorVoyTrace.TraceMe.Entry(2, methodName);

            TallalorVoyEngLauncher engLauncher = new TallalorVoyEngLauncher();

            try
            {
                engLauncher.StartupEngines();
                object objAcqEng = null;
                engLauncher.GetEngine("AcqEng", ref objAcqEng);
                m_AcqEngine = objAcqEng as AgtVoyAcgEngLib.AgtVoyAcqEng;
                if (m_AcqEngine == null)
                {

                    TallalorVoyException exception = new TallalorVoyException(new TallalorVoyUserMessage(UserMessageType.Error, Resource1.IDS_CREATE_ACQENG_FAILED));
                    TallalorVoyTrace.TraceMe.TraceError(2, methodName, "Failed to get acquisition engine instance from launcher.");
                    throw exception;
                }
                // The handler reposts itself to the UI thread, so the engine may raise it from any
                // thread.
                m_AcqEngine.NotifyMsgChanges += m_AcqEngine_NotifyMsgChanges;

                object objWkls = null;
                engLauncher.GetEngine("WklsEng", ref objWkls);
                // A missing worklist engine fails Init just like a missing acquisition engine.
                if (objWkls == null)
                {
                    TallalorVoyTrace.TraceMe.TraceError(2, methodName, "Failed to get Worklist engine instance from launcher.");
                    TallalorVoyException userException = new TallalorVoyException(new TallalorVoyUserMessage(UserMessageType.Error, Resource1.WorklistEngineInstanaceNull));
                    throw userException;
                }
                m_wklstEng = objWkls as ITallalorVoyWklsEng;
                // Completion events are subscribed only when the object exposes the event
                // interface.
                var worklistEvents = objWkls as AgtVoyWklsEngLib.IAgtVoyWklsEngEvents_Event;
                if (worklistEvents != null)
                    worklistEvents.OnExecutionComplete += wklsEng_OnExecutionComplete;
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex);
                throw;
            }
            finally
            {
                if (engLauncher != null)
                {
                    // Only the launcher's wrapper is released; the engines obtained from it stay
                    // in the fields.
                    if (Marshal.IsComObject(engLauncher)) Marshal.ReleaseComObject(engLauncher);
                }
            }
        }

        /// <summary>
        /// Enable/disable new and open button on init completion
        /// </summary>
        private void EnableDisableButtons(Boolean isEnable)
        {
            const string methodName = "AcqMethodPane.EnableDisableButtons";
            TallalorVoyTrace.TraceMe.Entry(2, methodName);
            try
            {
                // Run state is not rechecked because this is called as a run starts, with isEnable
                // false. Setting IsMenuChanged makes the next GetCurrentMenu send the menu again.
                EnableNewMethodButton(isEnable, false);
                EnableOpenMethodControls(isEnable, false);
                EnableResetMethodButton(isEnable, false);
                EnableMRUMethodsMenu(isEnable, false);
                m_MenuMgr.IsMenuChanged = true;
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(2, methodName, ex);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(2, methodName);
            }
        }

        /// <summary>
        /// Check if wklst engine is running
        /// </summary>
        /// <returns>Indicates whether isRunning.</returns>
        private bool CheckIfWklstEngRunning()
        {
            const string methodName = "AcqMethodPane.CheckIfWklstEngRunning";

            TallalorVoyTrace.TraceMe.Entry(5, methodName);
            try
            {
                // Unlike IsConsoleWorklistRunning, a missing engine is an error here, and it asks
                // whether the engine runs anything rather than this console's worklist.
                if (m_wklstEng != null)
                {
                    return m_wklstEng.IsRunning();
                }
                else
                {
                    throw new TallalorVoyException(new TallalorVoyUserMessage(UserMessageType.Error, Resource1.WorklistEngineCannotBeNull));
                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Method to reset the Method settings from instrument
        /// </summary>
        private void ResetMethodSettingsFromInstrument()
        {
            const string methodName = "AcqMethodPane.ResetMethodSettingsFromInstrument";
            TallalorVoyTrace.TraceMe.Entry(1, methodName);

            try
            {
                // Reloads every part from the engine's current method, discarding UI edits; used
                // on online startup, by LoadMethod while m_IsStartup is set, and when a worklist
                // run goes ahead without saving.
                m_RCDeviceMgr.LoadRCMethod();

                m_SCICDeviceMgr.LoadSCICMethod();

                m_MethodDAInfo.LoadMethodFromAcqEng();

                m_MethodInfo.LoadMethodInfo();
            }

            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(7, methodName, ex.ToString());
                throw;
            }

            finally
            {
                TallalorVoyTrace.TraceMe.Exit(7, methodName);
            }
        }

        /// <summary>
        /// Handle the Reset method action
        /// </summary>
        private void ResetMethod()
        {
            const string methodName = "TelmeNix.ResetMethod()";
            TallalorVoyTrace.TraceMe.Entry(1, methodName);
            try
            {
                // No is the default button, and the parts are reset only after an explicit Yes.
                var result = MessageBox.Show(this, Resource1.ResetConfirmMessage, Resource1.IDS_STR_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                if (result == DialogResult.Yes)
                {
                    // All four parts return to their last applied state, SCIC first, then RC,
                    // method info and DA.
                    m_SCICDeviceMgr.Reset();
                    m_RCDeviceMgr.Reset();
                    m_MethodInfo.Reset();
                    m_MethodDAInfo.Reset();
                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, methodName);
            }
        }

        /// <summary>
        /// Offline readonly
        /// </summary>
        private void OfflineReadOnly()
        {
            const string methodName = "AcqMethodPane.OfflineReadOnly";
            TallalorVoyTrace.TraceMe.Entry(1, methodName);
            try
            {
                // Copies the console's read-only request into m_readOnlyMode, which the Enable
                // methods read, then locks the UIs.
                if (m_cmdReadOnlyMode)
                {
                    m_readOnlyMode = m_cmdReadOnlyMode;
                    SetReadOnlyMode(true);
                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, methodName);
            }
        }

        /// <summary>
        /// Sets the current method pane to read/write mode
        /// </summary>
        /// <param name="readonlyMode"></param>
        private void SetReadOnlyMode(bool readonlyMode)
        {
            const string methodName = "AcqMethodPane.SetReadOnlyMode";
            TallalorVoyTrace.TraceMe.Entry(1, methodName);
            try
            {
                // The managers lock or unlock their UIs first; the Enable calls then disable
                // everything for read-only or recompute each control when leaving it.
                m_RCDeviceMgr.SetReadOnlyMode(readonlyMode);
                m_SCICDeviceMgr.SetReadonlyMode(readonlyMode);
                this.m_MethodInfo.ReadOnlyMode = readonlyMode;
                m_MethodDAInfo.ReadOnlyMode = readonlyMode;

                EnableNewMethodButton(!readonlyMode, true);
                EnableOpenMethodControls(!readonlyMode, true);
                EnableSaveMethodButtons(!readonlyMode);
                EnableApplyMethodButton(!readonlyMode);
                EnableResetMethodButton(!readonlyMode, true);
                EnableMRUMethodsMenu(!readonlyMode, true);

                // Still enabled only when leaving read-only with open rights; the combo box state
                // is reset and the MRU list reselected to the loaded method.
                if (mruMethodsTSComboBox.Enabled)
                {
                    this.m_MenuMgr.UpdateMRUMethodsComboboxState(false, false, null);
                    this.m_MenuMgr.UpdateMRUMethods(this.m_MethodSettings.LoadedMethod);
                    RaiseMRUUpdateEvent(this.m_MenuMgr.MRUMethods);
                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, methodName);
            }
        }

        /// <summary>
        /// Release the COM instance
        /// </summary>
        /// <param name="comObject">COM instance to be released</param>
        private static void ReleaseComObject(object comObject)
        {
            // Null and non-COM objects are ignored, so callers may pass whatever they hold.
            if (comObject == null || !Marshal.IsComObject(comObject))
                return;

            Marshal.ReleaseComObject(comObject);
        }

        /// <summary>
        /// Determines whether console worklist is running
        /// </summary>
        private bool IsConsoleWorklistRunning()
        {
            TallalorVoyTrace.TraceMe.Entry(5, "AcqMethodPane.IsConsoleWorklistRunning");
            object currentWorklistDataManager = null;
            bool isRunning = false;

            try
            {
                if (m_wklstEng == null)
                    return false;

                // The worklist engine's current data manager identifies the worklist that belongs
                // to this console.
                currentWorklistDataManager = m_wklstEng.GetWorklistDataManager();

                if (currentWorklistDataManager != null && m_wklstEng != null)
                {
                    // True only when the engine runs and is running this particular worklist.
                    if (m_wklstEng.IsRunning())
                    {
                        isRunning = m_wklstEng.IsThisWorklistRunning(currentWorklistDataManager);
                    }
                    else
                    {
                        isRunning = false;
                    }
                }
                else
                {
                    isRunning = false;
                }
            }

            catch (COMException comEx)
            {
                // A COM failure is traced and leaves isRunning false; other exceptions propagate.
                TallalorVoyTrace.TraceMe.TraceException(1, "AcqMethodPane.IsConsoleWorklistRunning", comEx);
            }

            finally
            {
                // The data manager's COM wrapper is released on every path.
                ReleaseComObject(currentWorklistDataManager);
                TallalorVoyTrace.TraceMe.Exit(5, "AcqMethodPane.IsConsoleWorklistRunning");
            }

            return isRunning;
        }

        /// <summary>
        /// Determines whether console sample is running
        /// </summary>
        private bool IsConsoleSampleRunning()
        {
            TallalorVoyTrace.TraceMe.Entry(5, "AcqMethodPane.IsConsoleSampleRunning");
            object currentSampleDataManager = null;

            try
            {
                if (m_wklstEng == null)
                    return false;

                object currentSampleNumber;
                string currentSampleName;
                m_wklstEng.GetCurrentAcquisitionSampleInfo2(out currentSampleNumber, out currentSampleName);

                // Without a sample number, a non-empty sample name means a sample is running.
                if (currentSampleNumber == null)
                {
                    //sample number is undefined; use sample name to determine whether sample is running
                    return !string.IsNullOrEmpty(currentSampleName);
                }
                else
                {
                    string sampleNumber = currentSampleNumber.ToString();
                    int number;
                    // A number that parses to -1 counts as running; any other number, or text that
                    // does not parse, counts as not running: "-1" gives true, "5" gives false.
                    if (int.TryParse(sampleNumber, out number))
                    {
                        if (number == -1)
                            return true;
                    }
                }
                return false;
            }

            catch (COMException comEx)
            {
                TallalorVoyTrace.TraceMe.TraceException(1, "AcqMethodPane.IsConsoleSampleRunning", comEx);
                // COM failures are treated as "not running".
                return false;
            }

            finally
            {
                ReleaseComObject(currentSampleDataManager);
                TallalorVoyTrace.TraceMe.Exit(5, "AcqMethodPane.IsConsoleSampleRunning");
            }
        }

        /// <summary>
        /// Handles the Exceptions and Displays the appropriate message box to the user.
        /// </summary>
        /// <param name="errorCode">The error Code</param>
        /// <param name="ex">The exception</param> 
        private void DisplayErrorMessage(int errorCode, Exception ex)
        {
            const string methodName = "AcqMethodPane.DisplayErrorMessage";
            TallalorVoyTrace.TraceMe.Entry(3, methodName);

            try
            {
                // Two codes get specific warnings; -2147217500 is also the code ConfigHelper
                // attaches when no devices are configured. Every other code shows the exception
                // itself.
                switch (errorCode)
                {
                    case -2147217501:
                        MessageBox.Show(Resource1.Error_InstrumentConnectionFailed + Environment.NewLine + Resource1.Msg_CheckLogbook, Resource1.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    case -2147217500:
                        MessageBox.Show(Resource1.Error_InstrumentNotConfigured, Resource1.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    default:
                        TallalorVoyDisplayErrorMessage.Show(ex);
                        break;
                }
            }
            catch (Exception exp)
            {
                TallalorVoyTrace.TraceMe.TraceException(3, methodName, exp);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(3, methodName);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Dispose the instance
        /// </summary>
        void IDisposable.Dispose()
        {
            const string methodName = "AcqMethodPane::IDisposable.Dispose()";
            try
            {
                TallalorVoyTrace.TraceMe.Entry(1, methodName);
                // Because the class lists IDisposable again and implements it explicitly, calls
                // through IDisposable land here rather than in the Dispose(bool) override; this
                // path runs CleanUp only, without ShutEng, and only traces failures.
                CleanUp();
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, methodName);
            }
        }
        #endregion

        #region ITallalorVoyConsolePane Members

        /// <summary>
        /// Console call-back interface to execute commands
        /// </summary>
        /// <param name="command"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public bool ExecuteCommand(string command, object[] parameters, out object result, out string errMsg)
        {
            const string methodName = "AcqMethodPane::ExecuteCommand()";
            Boolean ret = true;
            // result is always null; errMsg is set only when a command fails or is unknown.
            result = null;
            errMsg = null;
            try
            {
                TallalorVoyTrace.TraceMe.Entry(1, methodName);

                // Older string command names from the console; Execute handles the newer command
                // IDs.
                switch (command)
                {
                    //---- New Acquisition Method ----
                    case "NewAcquisitionMethod":
                        this.OnNewMethod();
                        break;

                    //---- Load Acquisition Method ----
                    case "MethodPane.LoadMethod":
                    // Parameter 0, if present, is the method folder; no parameter gives null,
                    // which opens the dialog.
                    case "LoadAcquisitionMethod":
                        String methodFile = null;
                        try
                        {
                            if (parameters != null)
                            {
                                if (parameters.Length > 0)
                                {
                                    methodFile = parameters[0].ToString();
                                }
                            }
                            else
                            {
                                methodFile = null;
                            }
                            this.OnOpenMethod(methodFile);
                        }
                        catch (Exception ex)
                        {
                            errMsg = ex.Message;
                            ret = false;
                        }
                        break;

                    //---- Display Method Offline ----
                    case "MethodPane.DisplayMethodOffline":
                        // Loads directly, with no permission check, no dirty check and no
                        // same-method shortcut.
                        String openMethodFile = null;
                        try
                        {

                            if (parameters != null)
                            {
                                if (parameters.Length > 0)
                                {
                                    openMethodFile = parameters[0].ToString();
                                }
                            }
                            else
                            {
                                openMethodFile = null;
                            }
                            this.LoadMethod(openMethodFile, false);
                        }
                        catch (Exception ex)
                        {
                            errMsg = ex.Message;
                            ret = false;
                        }
                        break;

                    //---- Save Acquisition Method ----
                    case "SaveAcquisitionMethod":
                        String saveMethodFile = null;
                        try
                        {
                            if (parameters != null)
                            {
                                if (parameters.Length > 0)
                                {
                                    saveMethodFile = parameters[0].ToString();
                                }
                            }
                            else
                            {
                                saveMethodFile = null;
                            }
                            // No path means save to the loaded method; OnSaveMethod may still skip
                            // the save when nothing changed.
                            if (string.IsNullOrEmpty(saveMethodFile))
                            {
                                saveMethodFile = this.m_MethodSettings.LoadedMethod;
                            }

                            this.OnSaveMethod(saveMethodFile, false);
                        }
                        catch (Exception ex)
                        {
                            errMsg = ex.Message;
                            ret = false;
                        }
                        break;

                    //---- Save As Acquisition Method ----
                    case "SaveAsAcquisitionMethod":
                        this.OnSaveMethod(null, true);
                        break;

                    //---- Apply Acquisition Method ----
                    case "ApplyAsAcquisitionMethod":
                        this.ApplyMethod(true);
                        break;

                    //---- Load Acquisition Method MRU 0 ----
                    case "LoadAcquisitionMethod0":
                        // Selecting the first MRU entry while it equals the loaded method does
                        // nothing; the comparison is exact and case-sensitive.
                        if (String.Equals(m_MenuMgr.MRUMethods[0], this.m_MethodSettings.LoadedMethod))
                        {
                            break;
                        }
                        this.OnOpenMethod(m_MenuMgr.MRUMethods[0]);
                        break;

                    //---- Load Acquisition Method MRU 1 ----
                    case "LoadAcquisitionMethod1":
                        // Entries 1 to 5 are opened by index; OnOpenMethod still skips reloading
                        // the loaded, unmodified method.
                        this.OnOpenMethod(m_MenuMgr.MRUMethods[1]);
                        break;

                    //---- Load Acquisition Method MRU 2 ----
                    case "LoadAcquisitionMethod2":
                        this.OnOpenMethod(m_MenuMgr.MRUMethods[2]);
                        break;

                    //---- Load d Acquisition Method MRU 3 ----
                    case "LoadAcquisitionMethod3":
                        this.OnOpenMethod(m_MenuMgr.MRUMethods[3]);
                        break;

                    //---- Load Acquisition Method MRU 4 ----
                    case "LoadAcquisitionMethod4":
                        this.OnOpenMethod(m_MenuMgr.MRUMethods[4]);
                        break;

                    //---- Load Acquisition Method MRU 5 ----
                    case "LoadAcquisitionMethod5":
                        this.OnOpenMethod(m_MenuMgr.MRUMethods[5]);
                        break;

                    //---- Method Report Generation ----
                    case "GenerateReport":
                        GenerateReport();
                        break;

                    //---- Invalid Command ----
                    default:
                        errMsg = Resource1.IDS_INVALID_COMMAND;
                        ret = false;
                        break;
                }

                // Subscribers learn the command name, success flag, result and error text;
                // exceptions caught by the outer handler skip this notification.
                if (m_CommandEvent != null)
                {
                    m_CommandEvent(command, ret, result, errMsg);
                }

                return ret;
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
                // Failures caught here return false without raising the completion event.
                return false;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, methodName);
            }
        }

        /// <summary>
        /// Execute commands asynchronously from console as per queued requests
        /// </summary>
        /// <param name="command"></param>
        /// <param name="parameters"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public bool ExecuteCommandAsynchronously(string command, object[] parameters, out string errMsg)
        {
            // Always throws: the pane runs commands only synchronously.
            throw new TallalorVoyException(new TallalorVoyUserMessage(UserMessageType.Error, Resource1.IDS_METHOD_NOT_IMPLEMENTED));
        }

        /// <summary>
        /// Allows the Console and other UIs to query current menu delivered by this pane.
        /// </summary>
        /// <param name="MenuItems"></param>
        void ITallalorVoyConsolePane.GetCurrentMenu(out IMenuInfo[] MenuItems)
        {
            const string methodName = "AcqMethodPane::GetCurrentMenu()";
            MenuItems = null;
            try
            {
                TallalorVoyTrace.TraceMe.Entry(1, methodName);
                // The menu is returned only when it changed since the last query, and the flag is
                // then cleared, so repeated calls get null until Init, EnableDisableButtons or
                // Tool_EnabledChanged mark it changed. A read-only console pane offers no menu.
                if (!m_cmdReadOnlyMode)
                {
                    if (this.m_MenuMgr.IsMenuChanged)
                    {
                        MenuItems = this.m_MenuMgr.MethodPaneMenu.ToArray();
                        this.m_MenuMgr.IsMenuChanged = false;
                    }
                }
                else
                {
                    MenuItems = null;
                }

            }
            catch (Exception ex)
            {
                TallalorVoyDisplayErrorMessage.Show(this, Resource1.IDS_STR_TITLE, ex);
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, methodName);
            }
        }

        /// <summary>
        /// Called or queried when the console needs a name for the top level menu
        /// </summary>
        /// <param name="mainMenu"></param>
        void ITallalorVoyConsolePane.GetDynamicMenuName(out string mainMenu)
        {
            const string methodName = "AcqMethodPane::GetDynamicMenuName()";
            mainMenu = null;
            try
            {
                TallalorVoyTrace.TraceMe.Entry(1, methodName);
                // A read-only console pane gets no top-level menu name.
                if (!m_cmdReadOnlyMode)
                {
                    mainMenu = Resource1.IDS_METHOD_MENU;
                }
                else
                {
                    mainMenu = null;
                }
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, methodName);
            }
        }

        /// <summary>
        /// Called by console when closing this Pane so it can cancel runs, cleanup resources.
        /// </summary>
        void ITallalorVoyConsolePane.ClosePane()
        {
            const string methodName = "AcqMethodPane::ClosePane()";
            try
            {
                TallalorVoyTrace.TraceMe.Entry(1, methodName);
                // Managers and COM objects are cleaned up before ShutEng; exceptions here
                // propagate to the console.
                CleanUp();
                ShutEng();
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, methodName);
            }
        }

        /// <summary>
        /// Console will call this function when it queries if the pane can be closed
        /// </summary>
        /// <returns></returns>
        bool ITallalorVoyConsolePane.PerformClosingOperations()
        {
            const string methodName = "AcqMethodPane.PerformClosingOperations";

            TallalorVoyTrace.TraceMe.Entry(1, methodName);
            try
            {
                // When either engine is missing no save prompt is shown and closing is allowed.
                if ((m_AcqEngine == null) || (m_wklstEng == null))
                {
                    return true;
                }

                // The save prompt can veto closing through Cancel or a failed save; method
                // settings are saved only when closing proceeds.
                bool retVal = SaveCurrentMethod();

                if (retVal)
                {
                    m_MethodSettings.SaveMethodSettings();
                }

                return retVal;
            }
            catch (Exception ex)
            {
                TallalorVoyDisplayErrorMessage.Show(this, Resource1.IDS_STR_TITLE, ex);
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
                // An exception is shown and closing is allowed anyway.
                return true;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, methodName);
            }
        }

        /// <summary>
        /// Console calls this function to initialize this Pane
        /// </summary>
        /// <param name="initOptions"></param>
        void ITallalorVoyConsolePane.Init(ITallalorVoyInitOptions initOptions)
        {
            const string methodName = "AcqMethodPane.Init";

            TallalorVoyTrace.TraceMe.Entry(1, methodName);

            IAsyncResult wklstEngInitResult = null;
            Action InitilizeEnginesCallback = null;

            try
            {
                // Added for the Offline Speed
                InitilizeEnginesCallback = new Action(this.InitilizeEngines);
                // Engines start on a thread-pool thread while the UI-only setup below runs;
                // EndInvoke later joins it and rethrows any engine failure.
                wklstEngInitResult = InitilizeEnginesCallback.BeginInvoke(null, null);

                // Load failures while this is set fall back without dialogs; the finally block
                // clears it on every exit.
                m_IsStartup = true;
                m_initOptions = initOptions;

                // Needed by LoadToolstripImages and by every method-path and compliance lookup.
                this.m_SysHelper = new PelriBex.PelriBex();

                this.m_MenuMgr = new MethodMenuManager(initOptions.InstrumentMode);
                // The menu manager fills this combo box and reads its selection.
                this.m_MenuMgr.MruMethodsTSComboBox = this.mruMethodsTSComboBox;
                this.m_MenuMgr.IsMenuChanged = true;

                if (initOptions.InstrumentMode == InstrumentMode.Online)
                {
                    tsbLogbookViewer.Visible = false;
                    tsLogbookSeparator.Visible = false;
                    tsbResetSeparator.Visible = true;
                    // Unless SetContext ran earlier, m_ContextInfo is null here, so Apply is shown
                    // but stays disabled.
                    EnableApplyMethodButton(true);
                }
                else
                {
                    tsbLogbookViewer.Visible = true;
                    tsLogbookSeparator.Visible = true;

                    this.applyMethodTSButton.Visible = false;
                    tsbResetSeparator.Visible = false;
                    EnableResetMethodButton(true, false);
                    // Offline only: a read-only request from the console hides the menu, keeps
                    // loads out of the MRU list and, via OfflineReadOnly, locks the UIs.
                    m_cmdReadOnlyMode = initOptions.IsReadOnly;
                }

                m_ContextInfo = null; //for now, this will be null.. until the first context is set by the console..

                this.LoadToolstripImages();

                this.m_MenuMgr.InitializeMethodPaneMenu();

                // Settings start empty; InitGlobalMethodSettings then fills the global values.
                this.m_MethodSettings = new MethodSettings(this.m_MenuMgr, initOptions.ApplicationId);

                this.m_MethodSettings.LoadedMethod = null;
                this.m_MethodSettings.LastUsedMethod = null;
                this.m_MethodSettings.LastMethodPath = null;
                this.m_MethodSettings.InitGlobalMethodSettings();

                // Offline loads read method files through this object; the RC manager receives it
                // as well.
                m_voyMethodFile = new VoyMethodFile();
                m_voyMethodFile.Init();

                // Wait for wklsEngine to finish loading
                try
                {
                    // Join point with InitilizeEngines: engine failures disable the whole pane and
                    // end Init; DisplayErrorMessage picks a warning by error code.
                    InitilizeEnginesCallback.EndInvoke(wklstEngInitResult); // wait for wklsEng  to finish loading
                }
                catch (TallalorVoyException tallalorVoyEx)
                {
                    TallalorVoyTrace.TraceMe.TraceException(1, "AppConsoleForm.AppConsoleForm", tallalorVoyEx);
                    DisplayErrorMessage(tallalorVoyEx.ErrorCode, tallalorVoyEx);
                    this.Enabled = false;
                    return;
                }
                catch (COMException comEx)
                {
                    TallalorVoyTrace.TraceMe.TraceException(1, "AppConsoleForm.AppConsoleForm", comEx);
                    DisplayErrorMessage(comEx.ErrorCode, comEx);
                    this.Enabled = false;
                    return;
                }
                catch (Exception genEx)
                {
                    TallalorVoyDisplayErrorMessage.Show(genEx);
                    this.Enabled = false;
                    return;
                }

                //Instantiate the Various Method Managers
                this.m_ConfigHelper = new ConfigHelper();
                // Throws when no configuration path or no configured device exists, and that
                // propagates out of Init.
                this.m_ConfigHelper.InitializeInstrumentConfig();

                // Managers are created only after the join, since each one receives m_AcqEngine.
                this.m_MethodInfo = new MethodInfo();
                this.m_MethodInfo.Init(m_AcqEngine, initOptions.InstrumentMode);

                this.m_MethodDAInfo = new MethodDAInfo();
                m_MethodDAInfo.SetAcqEngDetails(m_AcqEngine, initOptions.InstrumentMode);


                this.m_SCICDeviceMgr = new SCICDeviceManager(this.m_ConfigHelper);
                this.m_SCICDeviceMgr.Init(m_AcqEngine, initOptions.InstrumentMode);

                this.m_RCDeviceMgr = new RCDeviceManager(this.m_ConfigHelper, this.m_MethodSettings);
                this.m_RCDeviceMgr.Init(m_AcqEngine, initOptions.InstrumentMode, m_voyMethodFile);

                // Needs the config helper, all four managers and the menu manager created above.
                this.InitializeMethodUIs();

                // Load the method settings from the instrument as the Initial Method
                if (m_initOptions.InstrumentMode == InstrumentMode.Online)
                {
                    // Online, the initial method is whatever the instrument holds, not a file.
                    ResetMethodSettingsFromInstrument();
                    RaiseMRUUpdateEvent(m_MenuMgr.MRUMethods);
                }

                // Everything stays disabled until SetContext calls ApplyContext.
                EnableNewMethodButton(false, true);
                EnableOpenMethodControls(false, true);
                EnableSaveMethodButtons(false);
                EnableApplyMethodButton(false);
                EnableGenerateReportButton(false);

                this.newMethodTSButton.ToolTipText = Resource1.NewMethodTooltip;
                this.openMethodTSButton.ToolTipText = Resource1.OpenMethodTooltip;
                this.saveMethodTSButton.ToolTipText = Resource1.SaveMethodTooltip;
                this.saveAsMethodTSButton.ToolTipText = Resource1.SaveAsMethodTooltip;
                this.applyMethodTSButton.ToolTipText = Resource1.ApplyMethodTooltip;
                this.tsbLogbookViewer.ToolTipText = Resource1.IDS_STR_SYSTEM_LOGBOOK;

                // m_hashSign exists only with compliance on, and SaveMethod uses it only when
                // m_complianceOn is set.
                if (this.m_SysHelper.IsComplianceOn())
                {
                    m_complianceOn = true;
                    TallalorVoyTrace.TraceMe.TraceInfo(1, methodName, "Compliance is ON");
                    this.m_hashSign = new Agilent.MSAcquisition.HashSignature.CHashComponent();
                }
                else
                {
                    m_complianceOn = false;
                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
                throw;
            }
            finally
            {
                m_IsStartup = false; // startup ends with Init: later loads are the user's
                TallalorVoyTrace.TraceMe.Exit(1, methodName);
            }
        }

        /// <summary>
        /// Called by console to set the readonly mode
        /// </summary>
        /// <param name="readonlyMode"></param>
        void ITallalorVoyConsolePane.SetReadonlyMode(bool readonlyMode)
        {
            const string methodName = "AcqMethodPane::SetReadonlyMode";
            TallalorVoyTrace.TraceMe.Entry(1, methodName);
            try
            {
                // Stored first because the Enable methods read m_readOnlyMode while
                // SetReadOnlyMode runs.
                m_readOnlyMode = readonlyMode;
                SetReadOnlyMode(readonlyMode);
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, methodName);
            }
        }
        /// <summary>
        /// Gives the Pane ID
        /// </summary>
        public string PaneID
        {
            get { return m_paneID; }
            set { this.m_paneID = value; }
        }

        /// <summary>
        /// Called by console whenever a console can be registered for events
        /// </summary>
        event PaneCommandEventHandler ITallalorVoyConsolePaneEvents.CommandExecutionCompleted
        {
            add
            {
                // The first subscriber is wrapped in a new delegate and later ones are combined
                // into it; ExecuteCommand raises m_CommandEvent after each handled command.
                if (m_CommandEvent != null)
                {
                    lock (m_CommandEvent)
                    {
                        m_CommandEvent += value;
                    }
                }
                else
                {
                    m_CommandEvent = new PaneCommandEventHandler(value.Invoke);
                }
            }

            remove
            {
                if (m_CommandEvent != null)
                {
                    lock (m_CommandEvent)
                    {
                        m_CommandEvent -= value;
                    }
                }
            }
        }

        event PaneToConsoleEventHandler ITallalorVoyConsolePaneEvents.NotifyPaneDataChanged
        {
            add
            {
                // Backing store for m_UpdateMRUEvent, which RaiseMRUUpdateEvent raises with the
                // MRU list.
                if (m_UpdateMRUEvent != null)
                {
                    lock (m_UpdateMRUEvent)
                    {
                        m_UpdateMRUEvent += value;
                    }
                }
                else
                {
                    m_UpdateMRUEvent = new PaneToConsoleEventHandler(value.Invoke);
                }
            }

            remove
            {
                if (m_UpdateMRUEvent != null)
                {
                    lock (m_UpdateMRUEvent)
                    {
                        m_UpdateMRUEvent -= value;
                    }
                }
            }

        }
        #endregion

        #region Worklist Engine Event Handlers

        /// <summary>
        /// Offline worklist run started event handler
        /// </summary>
        /// <param name="lWklBatchID">Worklist batch id</param>
        private void wklsEng_OnRunStart(object lWklBatchID)
        {
            const string methodName = "AcqMethodPane.wklsEng_OnRunStart";
            TallalorVoyTrace.TraceMe.Entry(1, methodName);
            try
            {
                // Calls from another thread are reposted to the UI thread with BeginInvoke and
                // return at once.
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new Action<object>(wklsEng_OnRunStart), lWklBatchID);
                    return;
                }

                TallalorVoyTrace.TraceMe.TraceInfo(1, methodName, "Worklist batch ID: {0}", lWklBatchID ?? string.Empty);
                // Tells the SCIC manager a run is in progress; failures are only traced.
                m_SCICDeviceMgr.NotifyRunState(true);
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, methodName);
            }
        }

        /// <summary>
        /// Offline worklist run completed event handler
        /// </summary>
        /// <param name="enumRunState">Worklist run state</param>
        /// <param name="hrResultVal">Result value</param>
        /// <param name="bstrErrorMsg">Error message</param>
        private void wklsEng_OnExecutionComplete(EnumWklRunResultState enumRunState, object hrResultVal, string bstrErrorMsg)
        {
            const string methodName = "AcqMethodPane.wklsEng_OnExecutionComplete";
            TallalorVoyTrace.TraceMe.Entry(1, methodName);
            try
            {
                // Calls from another thread are reposted to the UI thread with BeginInvoke and
                // return at once.
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new Action<EnumWklRunResultState, object, string>(wklsEng_OnExecutionComplete), enumRunState, hrResultVal, bstrErrorMsg);
                    return;
                }

                TallalorVoyTrace.TraceMe.TraceInfo(5, methodName, "Result state: {0}, HR Result value: {1}, Error message: {2}", enumRunState, hrResultVal ?? string.Empty, bstrErrorMsg ?? string.Empty);
                // Tells the SCIC manager the run has finished; failures are only traced.
                m_SCICDeviceMgr.NotifyRunState(false);
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, methodName);
            }
        }

        #endregion

        /// <summary>
        /// The AcqEng uses this to notify events and method state.
        /// </summary>
        /// <param name="sSourceID"></param>
        /// <param name="sMsgXML"></param>
        private void m_AcqEngine_NotifyMsgChanges(string sSourceID, string sMsgXML)
        {
            const string methodName = "AcqMethodPane::m_AcqEngine_NotifyMsgChanges()";
            TallalorVoyTrace.TraceMe.Entry(7, methodName);

            // Starts true so that, if reading InvokeRequired fails, the finally block leaves the
            // cursor alone.
            bool isInvokeRequired = true;

            try
            {
                isInvokeRequired = this.InvokeRequired;

                if (isInvokeRequired)
                {
                    OnNotifyMsgChanges_CallBack d = new OnNotifyMsgChanges_CallBack(m_AcqEngine_NotifyMsgChanges);
                    // Reposted with BeginInvoke, so the engine's thread does not wait for the
                    // handling.
                    this.BeginInvoke(d, new object[] { sSourceID, sMsgXML });
                }
                else
                {
                    // This control's own cursor, reset in the finally block only on the UI-thread
                    // pass.
                    this.Cursor = Cursors.WaitCursor;

                    // Only Method, Pretreatment and Config notifications are handled; all others
                    // are ignored.
                    if (String.Equals(sSourceID, "Method") || String.Equals(sSourceID, "Pretreatment") || String.Equals(sSourceID, "Config"))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.XmlResolver = null;
                        xmlDoc.LoadXml(sMsgXML);

                        // The three nodes are searched anywhere in the document; a missing one
                        // leads to an exception that the catch below traces.
                        XmlNode eventTypeNode = xmlDoc.SelectSingleNode("//EventType");
                        XmlNode eventMsgNode = xmlDoc.SelectSingleNode("//EventMsg");
                        XmlNode devIdNode = xmlDoc.SelectSingleNode("//EventSourceID");

                        // An unparsable type leaves -1, which matches no case.
                        int eventType = -1;
                        bool validEventType = Int32.TryParse(eventTypeNode.InnerText, out eventType);
                        if (!validEventType)
                        {
                            TallalorVoyTrace.TraceMe.TraceWarning(7, methodName, "Invalid event type in event xml");
                        }

                        String eventMsg = eventMsgNode.InnerText;
                        if (String.IsNullOrEmpty(eventMsg))
                        {
                            TallalorVoyTrace.TraceMe.TraceWarning(7, methodName, "Event message is null or empty");
                        }

                        switch ((eventTypes)eventType)
                        {
                            //----- SETOffline notify---------
                            case eventTypes.eAcqThreadStopped:
                                if (m_wklstEng != null)
                                {
                                    // Only while the worklist engine runs. If the pane is
                                    // read-only, a worklist run is active or a console sample
                                    // runs, the combo box shows the method named in the message
                                    // and it becomes LoadedMethod; otherwise the combo box is
                                    // cleared and LoadedMethod emptied. LastUsedMethod keeps the
                                    // previous one either way.
                                    if (m_wklstEng.IsRunning())   //It returns false for EXTM or no WL running
                                    {
                                        if (m_readOnlyMode || m_isWorklistRun || IsConsoleSampleRunning())
                                        {
                                            if (!string.IsNullOrEmpty(eventMsg))
                                            {
                                                m_MenuMgr.UpdateMRUMethodsComboboxState(true, false, eventMsg);
                                                this.m_MethodSettings.LastUsedMethod = m_MethodSettings.LoadedMethod;
                                                m_MethodSettings.LoadedMethod = eventMsg;
                                            }
                                            else
                                            {
                                                this.m_MethodSettings.LastUsedMethod = m_MethodSettings.LoadedMethod;
                                                m_MethodSettings.LoadedMethod = string.Empty;
                                            }
                                        }
                                        else
                                        {
                                            m_MenuMgr.UpdateMRUMethodsComboboxState(false, true, null);
                                            this.m_MethodSettings.LastUsedMethod = m_MethodSettings.LoadedMethod;
                                            m_MethodSettings.LoadedMethod = string.Empty;
                                        }
                                    }
                                }
                                break;
                            //----- Method Info update ---------
                            case eventTypes.eMethodInfoUpdated:
                                TallalorVoyTrace.TraceMe.TraceInfo(7, methodName, "eMethodInfoUpdated event received");
                                // Both the Properties and the DA tab reload from the engine.
                                this.m_MethodInfo.LoadMethodInfo();
                                this.m_MethodDAInfo.LoadMethodFromAcqEng();
                                break;

                            //----- Device Method update ---------
                            case eventTypes.eDeviceMethodUpdated:

                                String deviceId = devIdNode.InnerText.Trim();
                                TallalorVoyTrace.TraceMe.TraceInfo(7, methodName, "eDeviceMethodUpdated event received for device Id: " + deviceId);

                                // IsRCConfigDevice reloads the instrument config once when the ID
                                // is not among the RC devices.
                                if (m_ConfigHelper.IsRCConfigDevice(deviceId))
                                {
                                    TallalorVoyTrace.TraceMe.TraceInfo(7, methodName, deviceId + " is a RC device");
                                    TallalorVoyTrace.TraceMe.TraceInfo(7, methodName, "Method settings received from AcqEng = " + eventMsg);
                                    // For RC devices the message body itself carries the new
                                    // method settings.
                                    var methodSettings = new Setting(deviceId, eventMsg, SettingType.Method);
                                    m_RCDeviceMgr.UpdateMethodSettings(methodSettings);

                                }
                                else  //SCIC device
                                {
                                    TallalorVoyTrace.TraceMe.TraceInfo(7, methodName, deviceId + " is a SCIC device");
                                    // SCIC devices reload their method from the engine by ID.
                                    this.m_SCICDeviceMgr.LoadDeviceMethod(deviceId);
                                }
                                break;

                            //----- Pretreatment update ---------
                            case eventTypes.eDevicePretreatmentUpdated:

                                String preTreatDevId = devIdNode.InnerText.Trim();
                                TallalorVoyTrace.TraceMe.TraceInfo(7, methodName, "eDevicePretreatmentUpdated event received for device Id: " + preTreatDevId);
                                TallalorVoyTrace.TraceMe.TraceInfo(7, methodName, "Pretreatment settings received from AcqEng = " + eventMsg);
                                var preTreatSettings = new Setting(preTreatDevId, eventMsg, SettingType.Pretreatement);
                                // Pretreatment updates, like config updates below, go to the RC
                                // manager.
                                m_RCDeviceMgr.UpdatePretreatmentSettings(preTreatSettings);
                                break;

                            //----- Device config update ---------
                            case eventTypes.eDeviceConfigUpdated:

                                String configUpdatedDeviceId = devIdNode.InnerText.Trim();
                                var configSettings = new Setting(configUpdatedDeviceId, eventMsg, SettingType.DeviceConfig);

                                TallalorVoyTrace.TraceMe.TraceInfo(7, methodName, "eDeviceConfigUpdated event received for device Id: " + configUpdatedDeviceId);
                                m_RCDeviceMgr.UpdateConfigurationSettings(configSettings);
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors, including malformed XML, are only traced.
                TallalorVoyTrace.TraceMe.TraceException(7, methodName, ex.ToString());
            }
            finally
            {
                if (!isInvokeRequired)
                {
                    this.Cursor = Cursors.Default;
                }

                TallalorVoyTrace.TraceMe.Exit(7, methodName);
            }
        }

        #region Event Handlers

        /// <summary>
        /// Opens the dialog: null passed on to LoadMethod means "let the user choose".
        /// </summary>
        private void openMethodTSButton_Click(object sender, EventArgs e)
        {
            const string methodName = "AcqMethodPane::openMethodTSButton_Click()";
            try
            {
                TallalorVoyTrace.TraceMe.Entry(1, methodName);
                this.OnOpenMethod(null);
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, methodName);
            }
        }

        /// <summary>
        /// Saves to the loaded method; an empty LoadedMethod makes SaveMethod show the save dialog.
        /// </summary>
        private void saveMethodTSButton_Click(object sender, EventArgs e)
        {
            const string methodName = "AcqMethodPane::saveMethodTSButton_Click()";
            try
            {
                TallalorVoyTrace.TraceMe.Entry(1, methodName);
                this.OnSaveMethod(this.m_MethodSettings.LoadedMethod, false);
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, methodName);
            }
        }

        /// <summary>
        /// ApplyMethod shows its own errors and returns false.
        /// </summary>
        private void applyMethodTSButton_Click(object sender, EventArgs e)
        {
            const string methodName = "AcqMethodPane::applyMethodTSButton_Click()";
            try
            {
                TallalorVoyTrace.TraceMe.Entry(1, methodName);
                ApplyMethod(true);
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, methodName);
            }
        }

        /// <summary>
        /// null with isSaveAs true, so the save dialog always opens.
        /// </summary>
        private void saveAsMethodTSButton_Click(object sender, EventArgs e)
        {
            const string methodName = "AcqMethodPane::saveAsMethodTSButton_Click()";
            try
            {
                TallalorVoyTrace.TraceMe.Entry(1, methodName);
                this.OnSaveMethod(null, true);
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
                TallalorVoyDisplayErrorMessage.Show(this, Resource1.IDS_STR_TITLE, ex);
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, methodName);
            }
        }

        /// <summary>
        /// OnNewMethod checks permission and offers to save a dirty method.
        /// </summary>
        private void newMethodTSButton_Click(object sender, EventArgs e)
        {
            const string methodName = "AcqMethodPane::newMethodTSButton_Click()";
            try
            {
                TallalorVoyTrace.TraceMe.Entry(1, methodName);
                this.OnNewMethod();
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, methodName);
            }
        }

        private void mruMethodsTSComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            const string methodName = "AcqMethodPane.mruMethodsTSComboBox_SelectedIndexChanged";

            TallalorVoyTrace.TraceMe.Entry(1, methodName);

            try
            {
                // When the menu manager reports MruPerformSelectIndexChange false the change is
                // ignored, so only selections it allows open a method.
                if (!this.m_MenuMgr.MruPerformSelectIndexChange)
                {
                    return;
                }

                ToolStripComboBox mruCombocomboBox = sender as ToolStripComboBox;

                int currentSelection = mruCombocomboBox.SelectedIndex;

                if (-1 != currentSelection)
                {
                    // The combo box index matches the MRU list index.
                    string methodName1 = this.m_MenuMgr.MRUMethods[currentSelection];
                    this.OnOpenMethod(methodName1);
                }
            }
            catch (Exception ex)
            {
                TallalorVoyDisplayErrorMessage.Show(this, Resource1.IDS_STR_TITLE, ex);
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, methodName);
            }
        }

        /// <summary>
        /// Keeps the console menu in step with the toolbar.
        /// </summary>
        private void Tool_EnabledChanged(object sender, EventArgs e)
        {
            try
            {
                TallalorVoyTrace.TraceMe.Entry(1, "AcqMethodPane::Tool_EnabledChanged()");

                ToolStripItem item = sender as ToolStripItem;
                if (item != null)
                {
                    // Each wired button's Tag holds its command name, for example
                    // "MethodPane.SaveMethod"; menu items whose names start with it copy the
                    // button's Enabled state, and the menu is marked changed so the console
                    // fetches it again.
                    string methodName = item.Tag.ToString();
                    foreach (IMenuInfo menuItem in this.m_MenuMgr.MethodPaneMenu)
                    {
                        if (menuItem.Name.StartsWith(methodName, StringComparison.CurrentCultureIgnoreCase))
                        {
                            menuItem.Enabled = item.Enabled;
                            m_MenuMgr.IsMenuChanged = true;
                        }
                    }
                }
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, "AcqMethodPane::Tool_EnabledChanged()");
            }
        }

        private void tsbLogbookViewer_Click(object sender, EventArgs e)
        {
            const string methodName = "AcqMethodPane::logbookViewerTSButton_Click";
            TallalorVoyTrace.TraceMe.Entry(1, methodName);
            Cursor.Current = Cursors.WaitCursor;

            ProcessStartInfo startInfo = null;
            Process myProcess = null;

            try
            {
                startInfo = new ProcessStartInfo();
                // Started by file name only, with no folder.
                startInfo.FileName = "SystemLogbookViewer.exe";
                myProcess = new Process();
                myProcess.StartInfo = startInfo;
                myProcess.Start();
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(7, methodName, ex.ToString());
                // Rethrown out of the click handler after tracing.
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                startInfo = null;
                myProcess = null;
                TallalorVoyTrace.TraceMe.Exit(7, methodName);
            }
        }
        #endregion

        /// <summary>
        /// ProcessCmdKey
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            const string methodName = "AcqMethodPane::ProcessCmdKey";
            TallalorVoyTrace.TraceMe.Entry(1, methodName);
            try
            {
                // Enter anywhere in the pane applies the method and is consumed; offline
                // ApplyMethod does nothing and still reports success.
                if (keyData == Keys.Return)
                {
                    ApplyMethod(true);
                    return true;
                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(7, methodName, ex.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(7, methodName);
            }


            // Every other key goes to the base handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// ResetMethod asks for confirmation; failures are shown as a message.
        /// </summary>
        private void tsbReset_Click(object sender, EventArgs e)
        {
            const string methodName = "TelmeNix.tsbReset_Click";
            TallalorVoyTrace.TraceMe.Entry(1, methodName);

            try
            {
                ResetMethod();
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
                MessageBox.Show(this, ex.Message, Resource1.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, methodName);
            }
        }

        #region ITallalorVoyContext Members

        bool ITallalorVoyContext.ReadyToSwitch(ITallalorVoyContextInfo pNextContextInfo, out bool ready, out string reason)
        {
            // The pane never blocks a context switch.
            ready = true;
            reason = string.Empty;
            TallalorVoyTrace.TraceMe.Entry(1, "AcqMethodPane::ReadyToSwitch()");
            TallalorVoyTrace.TraceMe.Exit(1, "AcqMethodPane::ReadyToSwitch()");
            return true;
        }

        /// <summary>
        /// To Receive Context from UI Shell
        /// </summary>
        /// <param name="contextInfo"></param>
        /// <returns></returns>
        void ITallalorVoyContext.SetContext(ITallalorVoyContextInfo contextInfo)
        {
            const string methodName = "AcqMethodPane::SetContext()";
            try
            {
                TallalorVoyTrace.TraceMe.Entry(1, methodName);

                // Stored before ApplyContext, which reads it; failures are rethrown wrapped with
                // the set-context error text.
                this.m_ContextInfo = contextInfo;

                this.ApplyContext();
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
                throw new TallalorVoyException(new TallalorVoyUserMessage(UserMessageType.Error, Resource1.IDS_ERR_SETCONTEXT_FAILED), ex);
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, methodName);
            }
        }

        #endregion

        /// <summary>
        /// Event that is fired when the Generate Report button is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbGenerateReport_Click(object sender, EventArgs e)
        {
            const string functionName = "AcqMethodPane.tsbGenerateReport_Click";

            TallalorVoyTrace.TraceMe.Entry(3, functionName);

            try
            {
                GenerateReport();
            }
            catch (Exception tsbGenerateReport_Click)
            {
                TallalorVoyTrace.TraceMe.TraceException(3, functionName, tsbGenerateReport_Click.ToString());

                // The failure text includes the exception's message.
                MessageBox.Show(
                    string.Format(Resource1.MethodPane_ReportGeneration_Failed,
                    tsbGenerateReport_Click.Message),
                    Resource1.IDS_STR_TITLE,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, functionName);
            }

        }

        /// <summary>
        /// Method to Generate Reports
        /// </summary>
        private void GenerateReport()
        {
            const string functionName = "AcqMethodPane.GenerateReport";

            TallalorVoyTrace.TraceMe.Entry(3, functionName);

            try
            {
                // A writable pane first applies the method, and a refused or failed apply produces
                // no report; in read-only mode the report is made without applying.
                if ((!m_readOnlyMode) && (!ApplyMethod(true)))
                {
                    return;
                }

                //Initialize method info
                IDravoVia methodInfo = null;

                //Get method info
                if (m_MethodInfo != null && m_MethodInfo.MethodInfoUI != null)
                {
                    // methodInfo stays null when the Properties UI is missing.
                    methodInfo = this.m_MethodInfo.MethodInfoUI.GetMethodInfoEx();
                }

                MethodReports methodReports = new MethodReports();
                // The report reads the device managers and the method info directly.
                methodReports.GenerateReport(this.m_RCDeviceMgr,
                    this.m_SCICDeviceMgr,
                    methodInfo);
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(1, functionName, ex.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(3, functionName);
            }

            return;
        }

        /// <summary>
        /// Event handler called when the help request is called.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HelpRequestedEventHandler(Object sender, System.Windows.Forms.HelpEventArgs e)
        {
            const string methodName = "AcqMethodPane::HelpRequestedEventHandler";
            TallalorVoyTrace.TraceMe.Entry(3, methodName);

            try
            {
                string xmlNodeAccessed;
                Control helpSource = sender as Control;

                // For the tab control, help follows the active tab: pretreatment, Properties, DA,
                // or a device tab by key.
                if (helpSource is UltraTabControl)
                {
                    UltraTab ActiveTab = (helpSource as UltraTabControl).ActiveTab;

                    if ((ActiveTab.Tag != null) && (String.Equals(ActiveTab.Tag.ToString(), "Pretreatment", StringComparison.Ordinal)))
                    {
                        // The key "<devID>#Pretreatment" yields the device ID before '#', and the
                        // RC manager shows pretreatment help for it.
                        String deviceId = ActiveTab.Key.Split('#')[0];
                        this.m_RCDeviceMgr.ShowHelp(deviceId, true);
                    }
                    else if (String.Equals(ActiveTab.Key, "Properties", StringComparison.Ordinal))
                    {
                        //Invoke help for Method Info UI
                        IDravoViaUI methodInfoUI = this.m_MethodInfo.MethodInfoUI;
                        xmlNodeAccessed = methodInfoUI.GetCurrentHelpTopicId().ToString();
                        Help.ShowHelp(this, this.m_SystemHelper.GetAcqHelpFile(), HelpNavigator.TopicId, xmlNodeAccessed);
                    }
                    else if (String.Equals(ActiveTab.Key, "DA", StringComparison.Ordinal))
                    {
                        //Invoke help for Method DA UI
                        ITallalorMethodDAUI methodDAUI = this.m_MethodDAInfo.MethodDAUI;
                        xmlNodeAccessed = methodDAUI.GetCurrentHelpTopicId().ToString();
                        Help.ShowHelp(this, this.m_SystemHelper.GetAcqHelpFile(), HelpNavigator.TopicId, xmlNodeAccessed);
                    }
                    else
                    {
                        //Triggerred from devices
                        String deviceId = ActiveTab.Key;

                        // RC devices show help through their manager; SCIC devices supply a topic
                        // ID from their set point UI.
                        if (m_ConfigHelper.IsRCConfigDevice(deviceId))
                        {
                            m_RCDeviceMgr.ShowHelp(deviceId, false);
                        }
                        else  //SCIC device
                        {
                            ITallalorPicDeviceSetpointUI setPointUI = this.m_SCICDeviceMgr.GetSetpointUI(deviceId);
                            xmlNodeAccessed = setPointUI.GetCurrentHelpTopicId().ToString();
                            Help.ShowHelp(this, this.m_SystemHelper.GetAcqHelpFile(), HelpNavigator.TopicId, xmlNodeAccessed);
                        }
                    }
                }
                else
                {
                    // Other controls use the IDs mapped in the constructor; help opens only when
                    // an ID exists and the help file is present.
                    if (helpIDMappings.TryGetValue(helpSource, out xmlNodeAccessed) && !string.IsNullOrEmpty(xmlNodeAccessed) && File.Exists(m_SystemHelper.GetAcqHelpFile()))
                    {
                        Help.ShowHelp(helpSource, m_SystemHelper.GetAcqHelpFile(), HelpNavigator.TopicId, xmlNodeAccessed);
                    }
                    else
                    {
                        MessageBox.Show(this, Resource1.IDS_STR_HELP_UNAVAILABLE, Resource1.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

                // Marks the request handled so the default help processing does not run.
                e.Handled = true;

            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(3, methodName, ex.ToString());
                // Errors become a message box with the exception text.
                MessageBox.Show(ex.Message, Resource1.IDS_STR_TITLE);
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(3, "AcqMethodPane::HelpRequestedEventHandler");
            }
        }

        /// <summary>
        /// Method to Extract XML data
        /// </summary>
        /// <param name="HelpXMLPath"></param>
        /// <returns></returns>
        private static System.Xml.XmlElement GetXMLElement(String HelpXMLPath, string xPath)
        {
            const string methodName = "AcqMethodPane::GetXMLElement";
            TallalorVoyTrace.TraceMe.Entry(5, methodName);
            System.Xml.XmlElement nodeToReturn = null;
            try
            {
                System.Xml.XmlDocument helpListDocument = new System.Xml.XmlDocument();
                // The first argument is parsed as XML text by LoadXml, not opened as a file.
                helpListDocument.LoadXml(HelpXMLPath);
                // Null when the XPath matches nothing or matches a non-element node.
                nodeToReturn = helpListDocument.SelectSingleNode(xPath) as System.Xml.XmlElement;
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(5, methodName, ex.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(5, methodName);
            }

            return nodeToReturn;
        }

        /// <summary>
        /// Returns the Report Data  for the given report name and options.
        /// </summary>
        /// <param name="reportName"></param>
        /// <param name="reportOutputOption"></param>
        /// <param name="destination"></param>
        /// <param name="reportSpecificOptions"></param>
        /// <returns></returns>
        public IReportOptions GetReportData(
            String reportName,
            ReportOutput reportOutputOption,
            String destination,
            String reportSpecificOptions)
        {
            if (String.IsNullOrEmpty(reportName))
            {
                throw new ArgumentException(Resource1.MethodPane_ReportNameNullOrEmpty, "reportName");
            }

            // Any name other than c_SupportedReportName is refused with a ReportException naming
            // both.
            if (!String.Equals(c_SupportedReportName, reportName, StringComparison.OrdinalIgnoreCase))
            {
                String errorMessage = string.Format(Resource1.MethodPane_ReportNotSupported,
                    reportName,
                    c_SupportedReportName);

                throw new ReportException(errorMessage);
            }

            //Create the report options
            ReportOptionsProvider reportOptionProvider = new ReportOptionsProvider();

            // Base options come from the report configuration for that name, output option and
            // destination.
            IReportOptions reportOptions = reportOptionProvider.CreateOptionsFromConfig(reportName,
                reportOutputOption, destination);

            //set the report options for specific reports
            if (!String.IsNullOrEmpty(reportSpecificOptions))
            {
                //check if report options control has been specified  
                IReportOptionControlSetting reportOptionSettings
                    = reportOptions.AssociatedReport.GetReportOptionControl() as IReportOptionControlSetting;

                // Report-specific option text is applied only through the report's option control;
                // without one it is an error.
                if (reportOptionSettings != null)
                {
                    reportOptionSettings.SetSettings(reportSpecificOptions);  
                }
                else
                {
                    throw new ReportException(Resource1.MethodPane_ReportOptionsControl_NotFound);
                }
            }

            // The XML provider is given the report definition file name and the report name.
            MethodXmlProvider xmlProvider = new MethodXmlProvider(
                new string[] { "AcqMethodReport.rdlc", c_SupportedReportName});

            // The XML source is placed in the report manager's temp folder for this report.
            xmlProvider.SetXmlSourceFilePath(reportOptions,
                new RdlReportManager().GetTempFolderPath(reportOptions.AssociatedReport));

            return reportOptions;
        }

        /// <summary>
        /// Returns the supported report names.
        /// </summary>
        /// <returns></returns>
        public string[] GetSupportedReportNames()
        {
            return new String[] { c_SupportedReportName };
        }

        #region new console commands
        /// <summary>
        /// Called right before a command is to be sent to pane with new xml definition for commands.
        /// Pane gets opportunity to return an error if the command is not allowed in the current pane context
        /// </summary>
        /// <param name="commandInfo"></param>
        /// <param name="reason"></param>
        public bool CanExecute(IVoyCommandInfo commandInfo, out string reason)
        {
            const string methodName = "TelmeNix.CanExecute";
            TallalorVoyTrace.TraceMe.Entry(1, methodName);
            bool retVal = true;
            reason = string.Empty;
            try
            {

                // A null command always passes.
                if (commandInfo != null)
                {
                    //apply any changes to method before sample run or worklist run
                    if (string.Equals(commandInfo.CommandID, "SampleRunPane.RunSample", StringComparison.OrdinalIgnoreCase)
                        && (string.Equals(commandInfo.CommandOwner, "Console", StringComparison.OrdinalIgnoreCase)
                            || string.Equals(commandInfo.CommandOwner, "SampleRunPane", StringComparison.OrdinalIgnoreCase)))
                    {
                        // A sample run from the console or sample-run pane first applies the
                        // method; a failed apply vetoes the run.
                        retVal = this.ApplyMethod(true);
                    }
                    else if (string.Equals(commandInfo.CommandID, "WorklistPane.RunWorklist", StringComparison.OrdinalIgnoreCase))
                    {
                        // Before a worklist run a dirty method is offered for saving: Cancel
                        // vetoes with a reason, Yes saves to the loaded method and passes on its
                        // result, No reloads the UIs from the instrument.
                        if (IsMethodDirty() && ((m_IsSaveAllowed) || (m_IsSaveAsAllowd)))
                        {
                            DialogResult myResult = MessageBox.Show(this, Resource1.IDS_SAVE_CURRENT_METHOD, Resource1.IDS_STR_TITLE, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                            if (DialogResult.Cancel == myResult)
                            {
                                reason = string.Format(Resource1.Cancel_Save_Operation, Resource1.IDS_STR_TITLE);
                                retVal = false;
                            }
                            else if (DialogResult.Yes == myResult)
                            {
                                retVal = this.SaveMethod(this.m_MethodSettings.LoadedMethod);
                            }
                            else if (DialogResult.No == myResult)
                            {
                                //User asked not to save -- load the method back in..
                                ResetMethodSettingsFromInstrument();
                            }
                        }
                        else if (IsMethodDirty()) //throw away added settings and reset the method uis
                        {
                            // Without save rights, edits are discarded by reloading from the
                            // instrument.
                            ResetMethodSettingsFromInstrument();
                        }
                    }
                }
                else
                {
                    return true;
                }

            }
            catch (Exception ex)
            {
                // Any exception vetoes the command.
                retVal = false;
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, methodName);
            }
            return retVal;
        }

        /// <summary>
        /// Called only after the console gets a true from CanExecute and needs the pane to execute the command 
        /// </summary>
        /// <param name="commandInfo"></param>
        /// <param name="executeAsynchronously"></param>
        /// <param name="reason"></param>
        public void Execute(IVoyCommandInfo commandInfo, bool executeAsynchronously, out string reason)
        {
            const string methodName = "TelmeNix.Execute";
            TallalorVoyTrace.TraceMe.Entry(1, methodName);
            reason = string.Empty;
            try
            {
                if (commandInfo != null)
                {
                    // Stored in m_commandInfo; NotifyExecutionState overwrites it with each
                    // notification.
                    m_commandInfo = commandInfo;
                    switch (m_commandInfo.CommandID)
                    {
                        //---- New Acquisition Method ----
                        case "MethodPane.NewMethod":
                            this.OnNewMethod();
                            break;

                        //---- Load Acquisition Method ----
                        case "MethodPane.LoadMethod":
                            // Same path rules as ExecuteCommand: no parameter opens the dialog.
                            String methodFile = null;
                            try
                            {
                                if (commandInfo.Parameters != null)
                                {
                                    if (commandInfo.Parameters.Length > 0)
                                    {
                                        methodFile = commandInfo.Parameters[0].ToString();
                                    }
                                }
                                else
                                {
                                    methodFile = null;
                                }
                                this.OnOpenMethod(methodFile);
                            }
                            catch (Exception ex)
                            {
                                // Load failures are only traced here; OnOpenMethod already showed
                                // them.
                                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
                            }
                            break;
                        //---- Save Acquisition Method ----
                        case "MethodPane.SaveMethod":
                            String saveMethodFile = null;
                            try
                            {
                                if (commandInfo.Parameters != null)
                                {
                                    if (commandInfo.Parameters.Length > 0)
                                    {
                                        saveMethodFile = commandInfo.Parameters[0].ToString();
                                    }
                                }
                                else
                                {
                                    saveMethodFile = null;
                                }
                                if (string.IsNullOrEmpty(saveMethodFile))
                                {
                                    saveMethodFile = this.m_MethodSettings.LoadedMethod;
                                }

                                this.OnSaveMethod(saveMethodFile, false);
                            }
                            catch (Exception ex)
                            {
                                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
                            }
                            break;

                        //---- Save As Acquisition Method ----
                        case "MethodPane.SaveAsMethod":
                            this.OnSaveMethod(null, true);
                            break;

                        //---- Apply Acquisition Method ----
                        case "MethodPane.ApplyMethod":
                            this.ApplyMethod(true);
                            break;

                        //----- Reset Method Pane to Last Applied Changes ----
                        case "MethodPane.ResetMethod":
                            // Asks for confirmation before resetting.
                            this.ResetMethod();
                            break;
                        //---- Load Acquisition Method MRU 0 ----
                        case "MethodPane.LoadMethod0":
                            if (String.Equals(m_MenuMgr.MRUMethods[0], this.m_MethodSettings.LoadedMethod))
                            {
                                break;
                            }
                            this.OnOpenMethod(m_MenuMgr.MRUMethods[0]);
                            break;

                        //---- Load Acquisition Method MRU 1 ----
                        case "MethodPane.LoadMethod1":
                            this.OnOpenMethod(m_MenuMgr.MRUMethods[1]);
                            break;

                        //---- Load Acquisition Method MRU 2 ----
                        case "MethodPane.LoadMethod2":
                            this.OnOpenMethod(m_MenuMgr.MRUMethods[2]);
                            break;

                        //---- Load d Acquisition Method MRU 3 ----
                        case "MethodPane.LoadMethod3":
                            this.OnOpenMethod(m_MenuMgr.MRUMethods[3]);
                            break;

                        //---- Load Acquisition Method MRU 4 ----
                        case "MethodPane.LoadMethod4":
                            this.OnOpenMethod(m_MenuMgr.MRUMethods[4]);
                            break;

                        //---- Load Acquisition Method MRU 5 ----
                        case "MethodPane.LoadMethod5":
                            this.OnOpenMethod(m_MenuMgr.MRUMethods[5]);
                            break;

                        //---- Method Report Generation ----
                        case "MethodPane.GenerateReport":
                            GenerateReport();
                            break;

                        //Console.LockedMode
                        case "Console.LockedMode":
                            if (commandInfo.Parameters.Length > 0)
                            {
                                // At the next run start this flag makes the pane fully read-only
                                // instead of only disabling buttons.
                                m_lockedModeFlag = (bool)commandInfo.Parameters[0];
                            }
                            break;

                        case "MethodPane.LaunchAuditTrail":
                            LaunchAuditTrail();
                            break;

                        //---- Invalid Command ----
                        default:
                            // Unknown IDs set a reason but raise nothing.
                            reason = Resource1.IDS_INVALID_COMMAND;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
                // Exceptions escape to the console after tracing.
                throw;
            }

            TallalorVoyTrace.TraceMe.Exit(1, methodName);
        }

        /// <summary>
        /// IVoyCommandExecutionStateNotifier
        /// </summary>
        /// <param name="commandInfo"></param>
        /// <param name="commandState"></param>
        public void NotifyExecutionState(IVoyCommandInfo commandInfo, IVoyCommandState commandState)
        {
            const string methodName = "TelmeNix.NotifyExecutionState";

            try
            {
                TallalorVoyTrace.TraceMe.Entry(1, methodName);
                m_commandInfo = commandInfo;

                //check input
                if (commandState == null || commandInfo == null || string.IsNullOrEmpty(commandInfo.CommandID))
                {
                    return;
                }

                if (string.Equals(commandInfo.CommandID, "Console.Stop", StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                // Only sample and worklist runs change the pane; everything else is traced and
                // ignored.
                if (string.Equals(commandInfo.CommandID, "SampleRunPane.RunSample", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(commandInfo.CommandID, "WorklistPane.RunWorklist", StringComparison.OrdinalIgnoreCase))
                {
                    if (commandState.ExecutionState == ExecutionState.Started)
                    {
                        m_RunStarted = true;
                        // In locked or read-only mode the whole pane becomes read-only for the
                        // run; otherwise only New, Open, Reset and MRU loading are disabled and
                        // the fields stay editable.
                        if (m_lockedModeFlag || m_readOnlyMode)
                        {
                            ((ITallalorVoyConsolePane)this).SetReadonlyMode(true);
                        }
                        else
                        {
                            EnableDisableButtons(false);
                        }

                        if (!string.Equals(commandInfo.CommandID, "Console.Stop", StringComparison.OrdinalIgnoreCase))
                        {
                            this.m_MethodInfo.NotifyRunState(true);
                        }

                        if (string.Equals(commandInfo.CommandID, "SampleRunPane.RunSample", StringComparison.OrdinalIgnoreCase))
                        {
                            m_isWorklistRun = false;
                        }

                        if (string.Equals(commandInfo.CommandID, "WorklistPane.RunWorklist", StringComparison.OrdinalIgnoreCase))
                        {
                            m_isWorklistRun = true;
                        }
                    }
                    else if (commandState.ExecutionState == ExecutionState.Completed)
                    {
                        m_RunStarted = false;
                        // After a worklist, the combo box state is reset to the loaded method and
                        // the MRU refresh is deferred by 100 ms.
                        if (m_isWorklistRun)
                        {
                            m_MenuMgr.UpdateMRUMethodsComboboxState(false, true, m_MethodSettings.LoadedMethod);
                            this.m_MethodSettings.LastUsedMethod = m_MethodSettings.LoadedMethod;

                            var updateMruTimer = new Timer();
                            updateMruTimer.Interval = 100;
                            updateMruTimer.Tick += (sender, e) =>
                            {
                                ((Timer)sender).Stop();
                                // The timer stops itself on the first tick, so the refresh runs
                                // once.
                                m_MenuMgr.UpdateMRUMethods(m_MethodSettings.LoadedMethod);
                                m_MenuMgr.UpdateMRUMethodsCombobox();
                                //MRU combo selection must be updated asynchronously due to WorklistPane.BeingDisposed event needing time to cleanup
                                if ((this.mruMethodsTSComboBox.Items.Count > 0) && (this.mruMethodsTSComboBox.SelectedIndex < 0))
                                {
                                    // Selects the first MRU entry when the list has entries but
                                    // nothing is selected.
                                    this.mruMethodsTSComboBox.SelectedIndex = 0;
                                }
                                RaiseMRUUpdateEvent(this.m_MenuMgr.MRUMethods);
                            };
                            updateMruTimer.Start();
                        }
                        // Completion always leaves read-only mode, whichever path the run start
                        // took.
                        m_isWorklistRun = false;
                        ((ITallalorVoyConsolePane)this).SetReadonlyMode(false);
                        this.m_MethodInfo.NotifyRunState(false);
                    }
                }
                else
                {
                    TallalorVoyTrace.TraceMe.TraceInfo(1, methodName, "Command: '" + commandInfo.CommandID + "' is ignored from method pane.");
                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, methodName);
            }
        }

        public event CommandRequestHandler QueryCanExecute;

        public event CommandRequestHandler RequestExecution;

        public event ExecutionStateHandler ExecutionStateChanged;
        #endregion

        private void methodTabControl_ActiveTabChanged(object sender, ActiveTabChangedEventArgs e)
        {
            const string methodName = "TelmeNix.methodTabControl_ActiveTabChanged";
            TallalorVoyTrace.TraceMe.Entry(5, methodName);
            try
            {
                // The newly active tab's SCIC set point UI is activated and the previous tab's is
                // deactivated.
                UltraTabPageControl tab = e.Tab.TabPage;

                if (tab.Controls.Count > 0)
                {
                    // Only the Panel-wrapped SCICSPUIControl layout built by InitializeMethodUIs
                    // is recognised; other tabs are left alone.
                    Panel panel = tab.Controls[0] as Panel;
                    if (panel != null && panel.Controls.Count > 0)
                    {
                        SCICSPUIControl scicsSPUIControl = panel.Controls[0] as SCICSPUIControl;
                        if (scicsSPUIControl != null)
                        {
                            ITallalorPicDeviceSetpointUI iScicsSPUIControl = scicsSPUIControl;
                            iScicsSPUIControl.Activate(true);
                        }
                    }
                }

                //deactivate
                if (e.PreviousActiveTab != null)
                {
                    tab = e.PreviousActiveTab.TabPage;
                    if (tab.Controls.Count > 0)
                    {
                        Panel panel = tab.Controls[0] as Panel;
                        if (panel != null && panel.Controls.Count > 0)
                        {
                            SCICSPUIControl scicsSPUIControl = panel.Controls[0] as SCICSPUIControl;
                            if (scicsSPUIControl != null)
                            {
                                ITallalorPicDeviceSetpointUI iScicsSPUIControl = scicsSPUIControl;
                                iScicsSPUIControl.Activate(false);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(1, methodName, ex);
                // Errors are shown in the error dialog rather than rethrown.
                TallalorVoyErrorDialog errorDialog = new TallalorVoyErrorDialog();
                errorDialog.ShowException(ex);

            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(5, methodName);
            }
        }
    }
}
