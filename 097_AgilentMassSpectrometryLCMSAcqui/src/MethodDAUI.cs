/*
 * Builds a tabbed panel of data-analysis method editors that it finds at run time in configuration
 * folders under the acquisition install directory. Construction first resolves the install home.
 * It then reads culture-specific XML files from each subfolder of Configuration\DA_Operations and
 * records the enabled entries in m_DATabs. Finally it loads each recorded class from the install
 * bin folder and hosts it on its own tab. The interface members later pass method operations
 * (init, load, save, reset, dirty and consistency checks) on to the editor on each tab, in tab
 * order. If no entries are recorded, the panel hides itself, and context changes enable or disable
 * all hosted editors together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Globalization;
using Infragistics.Win.UltraWinTabControl;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorMethodDADefinitions;
using TallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;
using ITallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.VelmeVel
{
    /// <summary>
    /// Every forwarding member reads Controls[0] of each tab page, so that slot must hold the
    /// editor that DoConfiguration adds to the page.
    /// </summary>
    public class MethodDAUI : UserControl, ITallalorMethodDAUI, ITallalorVoyContext
    {
        #region Constructor

        /// <summary>
        /// The order matters. InitializeComponent must run first because DoConfiguration adds tabs
        /// to daMethodTab. Init must run before DoConfiguration because that step uses
        /// m_InstallHome and m_DATabs. Any exception is traced and rethrown, so construction fails
        /// as a whole.
        /// </summary>
        public MethodDAUI()
        {
            // Sets the trace module name before the first trace entry is written.
            TallalorVoyTrace.TraceMe.TR_SET_MODULE("MethodDAUI");

            string functionName = "MethodDAUI::MethodDAUI";

            TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TraceMe.TR_INFO, functionName);

            try
            {
                InitializeComponent();

                this.Init();

                this.DoConfiguration();
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint(TallalorVoyTrace.TraceMe.TR_INFO, functionName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TraceMe.TR_INFO, functionName);
            }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Gets the customer and install home directories from the system helper and creates the
        /// empty tab list that ReadConfigurationFile fills.
        /// </summary>
        private void Init()
        {
            string functionName = "MethodDAUI::Init";

            TallalorVoyTrace.TraceMe.Entry(2, functionName);

            ITallalorVoySystemHelper tallalorVoySystemHelper = null;

            try
            {
                tallalorVoySystemHelper = new TallalorVoySystemHelper();

                this.m_CustomerHome = tallalorVoySystemHelper.GetCustomerHome();

                this.m_InstallHome = tallalorVoySystemHelper.GetAcqHome();

                this.m_DATabs = new List<DATabInfo>();
            }
            catch (System.Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint(2, functionName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                tallalorVoySystemHelper = null;

                TallalorVoyTrace.TraceMe.Exit(2, functionName);
            }
        }

        #endregion

        #region Configuration

        /// <summary>
        /// Works in two phases. It first collects an entry from each installed operation folder,
        /// then creates one tab per collected entry in list order.
        /// </summary>
        private void DoConfiguration()
        {
            string functionName = "MethodDAUI::DoConfiguration";

            TallalorVoyTrace.TraceMe.Entry(3, functionName);

            try
            {
                string hardwareModule = @"Configuration\DA_Operations";

                // Gives <install>\Configuration\DA_Operations; every direct subfolder of it is
                // treated as one installed operation.
                string dataAnalysisConfigurationPath = Path.Combine(m_InstallHome, hardwareModule);

                // Is data analysis configuration exists
                if (Directory.Exists(dataAnalysisConfigurationPath))
                {
                    string[] DataAnalysisDirectories = Directory.GetDirectories(dataAnalysisConfigurationPath);

                    foreach (string configDirectory in DataAnalysisDirectories)
                    {
                        TallalorVoyTrace.TraceMe.TracePrint(3, functionName, "DAOperation Installed = " + configDirectory);
                        // When the search path is absolute, Directory.GetDirectories returns
                        // absolute entries. In that case Path.Combine returns configDirectory
                        // unchanged.
                        string configFilePath = Path.Combine(dataAnalysisConfigurationPath, configDirectory);
                        ReadConfigurationFile(configFilePath);
                    }
                }

                // With nothing enabled, no tabs exist. The forwarding members then loop over zero
                // tabs, so IsDirty returns false and IsConsistent returns true.
                if (m_DATabs.Count == 0)
                {
                    this.Visible = false;
                    return;
                }

                {
                    // The tab collection starts empty because the designer adds no tabs, so index
                    // always addresses the tab just appended by Tabs.Add.
                    int index = 0;

                    foreach (DATabInfo tabInfo in m_DATabs)
                    {
                        
                        TallalorVoyTrace.TraceMe.TracePrint(3, functionName, "Adding DATab = " + tabInfo.Name);
                        // Loads the assembly from the recorded file path and creates the named
                        // type with its default constructor. A load or creation failure propagates
                        // out and aborts the constructor.
                        object tabInstance = System.Activator.CreateInstanceFrom(tabInfo.AssemblyName, tabInfo.ClassName).Unwrap();

                        UserControl userControl = tabInstance as UserControl;

                        this.daMethodTab.Tabs.Add();
                        this.daMethodTab.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
                        this.daMethodTab.Tabs[index].Text = tabInfo.DisplayName;
                        this.daMethodTab.Tabs[index].ToolTipText = tabInfo.DisplayName;
                        // The editor becomes the only control on its page, which puts it at
                        // Controls[0], where every forwarding member looks for it.
                        this.daMethodTab.Tabs[index].TabPage.Controls.Add(userControl);
                        userControl.BackColor = System.Drawing.SystemColors.Control;
                        userControl.Dock = System.Windows.Forms.DockStyle.Fill;
                        index++;
                    }
                }
            }
            catch (System.Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint(3, functionName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(3, functionName);
            }
        }

        #region Localization

        /// <summary>
        /// Reads one operation folder. It looks only in the subfolder named after the current
        /// culture, and each file found there can add at most one entry to m_DATabs.
        /// </summary>
        private void ReadConfigurationFile(string configFilePath)
        {
            string functionName = "MethodDAUI::ReadConfigurationFile";

            TallalorVoyTrace.TraceMe.Entry(4, functionName);

            try
            {
                string languageDllDirectory = configFilePath;

                string languageDirectory = "en-US";

                // CultureInfo.ToString returns the culture name, for example "de-DE", so with that
                // culture the files are read from <operation>\de-DE.
                languageDirectory = CultureInfo.CurrentCulture.ToString();

                languageDllDirectory = Path.Combine(languageDllDirectory, languageDirectory);

                // There is no fallback to another language folder. An operation without a folder
                // for the current culture contributes no tab.
                if (!Directory.Exists(languageDllDirectory))
                {
                    return;
                }

                string[] configFiles = Directory.GetFiles(languageDllDirectory);

                foreach (string configFile in configFiles)
                {
                    // Each file has its own try block, so a malformed or incomplete file is traced
                    // and skipped while the rest of the folder is still read.
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        // With no resolver, Load does not fetch external DTDs or entities that the
                        // file references.
                        doc.XmlResolver = null;
                        doc.Load(configFile);

                        // The "//" query matches anywhere in the document and returns the first
                        // match. A file must contain DAOperation/MethodUI with an Enabled
                        // attribute, plus DAOperation/Name, MethodUI/DisplayName,
                        // MethodUI/AssemblyName and MethodUI/ClassName; a missing one throws and
                        // the file is skipped.
                        XmlNode enabled = doc.SelectSingleNode("//DAOperation/MethodUI");
                        if (enabled == null)
                        {
                            throw new System.Exception(Resource.IDS_ERR_INVALID_CONFIG_XML);
                        }

                        XmlAttribute attrEnabled = enabled.Attributes["Enabled"];
                        if (attrEnabled == null)
                        {
                            throw new System.Exception(Resource.IDS_ERR_INVALID_CONFIG_XML);
                        }

                        // The comparison ignores case, so "yes" and "YES" both enable the entry.
                        // Any other value, including an empty one, returns from the whole method,
                        // so later files in the same folder are not examined.
                        if (!attrEnabled.InnerText.Equals("Yes", StringComparison.OrdinalIgnoreCase))
                        {
                            // Not Enabled
                            return;
                        }

                        // Get Name for Internal Reference
                        XmlNode name = doc.SelectSingleNode("//DAOperation/Name");
                        if (name == null)
                        {
                            throw new System.Exception(Resource.IDS_ERR_INVALID_CONFIG_XML);
                        }

                        XmlNode displayName = doc.SelectSingleNode("//DAOperation/MethodUI/DisplayName");
                        if (displayName == null)
                        {
                            throw new System.Exception(Resource.IDS_ERR_INVALID_CONFIG_XML);
                        }

                        XmlNode assemblyName = doc.SelectSingleNode("//DAOperation/MethodUI/AssemblyName");
                        if (assemblyName == null)
                        {
                            throw new System.Exception(Resource.IDS_ERR_INVALID_CONFIG_XML);
                        }

                        XmlNode className = doc.SelectSingleNode("//DAOperation/MethodUI/ClassName");
                        if (className == null)
                        {
                            throw new System.Exception(Resource.IDS_ERR_INVALID_CONFIG_XML);
                        }

                        DATabInfo tabInfo = new DATabInfo();

                        tabInfo.Name = name.InnerText;
                        tabInfo.DisplayName = displayName.InnerText;
                        
                        // An AssemblyName of "Op.dll" becomes <install>\bin\Op.dll. If
                        // AssemblyName is itself a rooted path, Path.Combine returns it unchanged.
                        string assemblyFilePath = Path.Combine(m_InstallHome, @"bin");
                        assemblyFilePath = Path.Combine(assemblyFilePath, assemblyName.InnerText);

                        tabInfo.AssemblyName = assemblyFilePath;
                        tabInfo.ClassName = className.InnerText;

                        // Nothing removes duplicates, so two files naming the same operation
                        // produce two tabs. The list order follows the order in which the file
                        // system returns folders and files, and that order becomes the tab order.
                        this.m_DATabs.Add(tabInfo);

                    }
                    catch (System.Exception ex)
                    {
                        // The exception is only traced. The loop moves on to the next file, and
                        // nothing is added for this one.
                        TallalorVoyTrace.TraceMe.TracePrint(4, functionName, "Exception:- " + ex.ToString());
                        //continue to the next configuration file
                    }
                }
            }
            catch (System.Exception ex)
            {
                // This catches failures outside the per-file block, such as listing the folder. It
                // is rethrown and aborts the constructor.
                TallalorVoyTrace.TraceMe.TracePrint(4, functionName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(4, functionName);
            }
        }

        #endregion

        #endregion

        #region ITallalorMethodDAUI Functions

        // Activates the da method UI window
        void ITallalorMethodDAUI.Activate(bool bActivate)
        {
        }

        // Gets / Sets whether method is to be saved in this UI also
        bool ITallalorMethodDAUI.ApplyDirty
        {
            // Unlike SaveDirty, this flag is only stored on this panel and is not passed to the
            // hosted editors.
            get
            {
                return this.m_bApplyDirty;
            }
            set
            {
                this.m_bApplyDirty = value;
            }
        }

        // Gets the help topic id
        int ITallalorMethodDAUI.GetCurrentHelpTopicId()
        {
            // Returns 0 when no tab is active. Otherwise it returns the topic id reported by the
            // editor on the active tab.
            int helpTopicId = 0;

            string functionName = "MethodDAUI.GetCurrentHelpTopicId";

            TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TraceMe.TR_INFO, functionName);

            try
            {
                if (this.daMethodTab.ActiveTab != null)
                {
                    ITallalorMethodDAUI methodDAUI = this.daMethodTab.ActiveTab.TabPage.Controls[0] as ITallalorMethodDAUI;

                    helpTopicId = methodDAUI.GetCurrentHelpTopicId();
                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TraceMe.TR_INFO, functionName, ex);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TraceMe.TR_INFO, functionName);
            }

            return helpTopicId;
        }

        /// <summary>
        /// Method to return of method info in XML string format.
        /// </summary>
        /// <returns></returns>
        string ITallalorMethodDAUI.GetMethodInfo()
        {
            // Returns an empty string. The hosted editors' method info is not gathered here.
            string methodInfo = string.Empty;

            return methodInfo;
        }

        // Inits the method parameters display in the UI.
        void ITallalorMethodDAUI.Init()
        {
            // Calls Init on each editor in tab order. An exception from one editor stops the
            // remaining editors and is rethrown after tracing.
            string functionName = "MethodDAUI::ITallalorMethodDAUI.Init";

            TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TraceMe.TR_INFO, functionName);

            try
            {
                foreach (UltraTab tab in this.daMethodTab.Tabs)
                {
                    ITallalorMethodDAUI methodDAUI = tab.TabPage.Controls[0] as ITallalorMethodDAUI;

                    methodDAUI.Init();
                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint(TallalorVoyTrace.TraceMe.TR_INFO, functionName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TraceMe.TR_INFO, functionName);
            }
        }

        bool ITallalorMethodDAUI.IsDirty()
        {
            // The result is true as soon as any editor reports a change; the loop stops there. It
            // stays false when there are no tabs.
            bool isDirty = false;

            string functionName = "MethodDAUI::ITallalorMethodDAUI.IsDirty";

            TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TraceMe.TR_INFO, functionName);

            try
            {
                foreach (UltraTab tab in this.daMethodTab.Tabs)
                {
                    ITallalorMethodDAUI methodDAUI = tab.TabPage.Controls[0] as ITallalorMethodDAUI;

                    isDirty = methodDAUI.IsDirty();

                    if (isDirty)
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint(TallalorVoyTrace.TraceMe.TR_INFO, functionName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TraceMe.TR_INFO, functionName);
            }

            return isDirty;
        }

        // Resets the method data display.
        void ITallalorMethodDAUI.Reset()
        {
            string functionName = "MethodDAUI.ITallalorMethodDAUI.Reset";

            TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TraceMe.TR_INFO, functionName);

            try
            {
                // Each editor is reset in tab order. A failure stops the loop, so later tabs keep
                // their current display.
                foreach (UltraTab tab in this.daMethodTab.Tabs)
                {
                    ITallalorMethodDAUI methodDAUI = tab.TabPage.Controls[0] as ITallalorMethodDAUI;

                    methodDAUI.Reset();
                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TraceMe.TR_INFO, functionName, ex.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TraceMe.TR_INFO, functionName);
            }
        }

        void ITallalorMethodDAUI.LoadMethodInfo(string methodPath)
        {
            string functionName = "MethodDAUI::ITallalorMethodDAUI.LoadMethodInfo";

            TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TraceMe.TR_INFO, functionName);

            try
            {
                // The same methodPath is given to every editor in turn. A failure in one editor
                // leaves later tabs unloaded.
                foreach (UltraTab tab in this.daMethodTab.Tabs)
                {
                    ITallalorMethodDAUI methodDAUI = tab.TabPage.Controls[0] as ITallalorMethodDAUI;

                    methodDAUI.LoadMethodInfo(methodPath);
                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint(TallalorVoyTrace.TraceMe.TR_INFO, functionName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TraceMe.TR_INFO, functionName);
            }
        }

        void ITallalorMethodDAUI.NewMethodInfo()
        {
            string functionName = "MethodDAUI::ITallalorMethodDAUI.NewMethodInfo";

            TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TraceMe.TR_INFO, functionName);

            try
            {
                // Asks every editor, in tab order, to start fresh method info.
                foreach (UltraTab tab in this.daMethodTab.Tabs)
                {
                    ITallalorMethodDAUI methodDAUI = tab.TabPage.Controls[0] as ITallalorMethodDAUI;

                    methodDAUI.NewMethodInfo();
                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint(TallalorVoyTrace.TraceMe.TR_INFO, functionName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TraceMe.TR_INFO, functionName);
            }
        }

        /// <summary>
        /// There is no try block or tracing here, so an exception from an editor reaches the caller
        /// directly and skips the remaining tabs.
        /// </summary>
        void ITallalorMethodDAUI.NotifyRunState(bool runState)
        {
            foreach (UltraTab tab in this.daMethodTab.Tabs)
            {
                ITallalorMethodDAUI methodDAUI = tab.TabPage.Controls[0] as ITallalorMethodDAUI;

                methodDAUI.NotifyRunState(runState);
            }
        }

        // Save user setting to disk.
        bool ITallalorMethodDAUI.SaveDirty
        {
            get
            {
                // The getter returns true if any editor reports true and stops at the first one.
                // The setter sends the same value to every editor.
                bool saveDirty = false;

                foreach (UltraTab tab in this.daMethodTab.Tabs)
                {
                    ITallalorMethodDAUI methodDAUI = tab.TabPage.Controls[0] as ITallalorMethodDAUI;

                    saveDirty = methodDAUI.SaveDirty;

                    if (saveDirty)
                    {
                        break;
                    }
                }

                return saveDirty;
            }
            set
            {
                bool saveDirty = value;

                foreach (UltraTab tab in this.daMethodTab.Tabs)
                {
                    ITallalorMethodDAUI methodDAUI = tab.TabPage.Controls[0] as ITallalorMethodDAUI;

                    methodDAUI.SaveDirty = saveDirty;
                }
            }
        }

        void ITallalorMethodDAUI.SaveMethodInfo(string methodPath)
        {
            string functionName = "MethodDAUI::ITallalorMethodDAUI.SaveMethodInfo";

            TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TraceMe.TR_INFO, functionName);

            try
            {
                // Each editor saves to the same methodPath in tab order. If one throws, the
                // editors before it have already saved and those after it have not.
                foreach (UltraTab tab in this.daMethodTab.Tabs)
                {
                    ITallalorMethodDAUI methodDAUI = tab.TabPage.Controls[0] as ITallalorMethodDAUI;

                    methodDAUI.SaveMethodInfo(methodPath);
                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint(TallalorVoyTrace.TraceMe.TR_INFO, functionName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TraceMe.TR_INFO, functionName);
            }
        }

        /// <summary>
        /// Method to set method info in xml string format to the UI.
        /// </summary>
        /// <param name="methodInfo"></param>
        void ITallalorMethodDAUI.SetMethodInfo(string methodInfo)
        {
        }

        /// <summary>
        /// Nothing is sent to the hosted editors on shutdown.
        /// </summary>
        void ITallalorMethodDAUI.Shutdown()
        {
        }

        bool ITallalorMethodDAUI.IsConsistent()
        {
            // Starts as true, so a panel with no tabs counts as consistent. The loop stops at the
            // first editor that reports an inconsistency.
            bool consistent = true;

            // Check for consistency of the method
            foreach (UltraTab tab in this.daMethodTab.Tabs)
            {
                ITallalorMethodDAUI methodDAUI = tab.TabPage.Controls[0] as ITallalorMethodDAUI;

                consistent = methodDAUI.IsConsistent();

                if (!consistent)
                {
                    break;
                }
            }

            return consistent;
        }

        void ITallalorMethodDAUI.ShowInConsistentField()
        {
            // Finds the first inconsistent editor in tab order, asks it to show its offending
            // field, then selects its tab so that field is visible. Editors after it are not
            // checked.
            bool consistent = true;

            // Check for consistency of the method
            foreach (UltraTab tab in this.daMethodTab.Tabs)
            {
                ITallalorMethodDAUI methodDAUI = tab.TabPage.Controls[0] as ITallalorMethodDAUI;

                consistent = methodDAUI.IsConsistent();

                if (!consistent)
                {
                    methodDAUI.ShowInConsistentField();
                    this.daMethodTab.SelectedTab = tab;
                    break;
                }
            }
        }
        #endregion
        #region ITallalorVoyContext Functions

        /// <summary>
        /// Always reports ready with an empty reason and returns true. No hosted editor is
        /// consulted before a context switch.
        /// </summary>
        bool ITallalorVoyContext.ReadyToSwitch(ITallalorVoyContextInfo pNextContextInfo, out bool Ready, out string Reason)
        {
            int traceFlags = TraceMe.TR_INFO;
            Ready = true;
            Reason = string.Empty;

            string functionName = "MethodDAUI::ITallalorVoyContext.ReadyToSwitch";
            TraceMe.Entry(traceFlags, functionName);
            TraceMe.Exit(traceFlags, functionName);

            return true;
        }

        /// <summary>
        /// Delegates the work to ApplyContext, tracing and rethrowing any failure.
        /// </summary>
        void ITallalorVoyContext.SetContext(ITallalorVoyContextInfo ContextInfo)
        {
            int traceFlags = TallalorVoyTrace.TraceMe.TR_INFO;

            string functionName = "MethodDAUI::ITallalorVoyContext.SetContext";

            try
            {
                TallalorVoyTrace.TraceMe.Entry(traceFlags, functionName);

                ApplyContext(ContextInfo);
            }
            catch (System.Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(traceFlags, functionName, ex.Message);

                throw ex;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(traceFlags, functionName);
            }
        }

        /// <summary>
        /// This method applies the context info handed against the list of methods in supportedactionlist to enable or disable the objects in the control.
        /// </summary>
        /// <param name="ContextInfo">Context info to be applied</param>
        private void ApplyContext(ITallalorVoyContextInfo ContextInfo)
        {
            // All editors are disabled unless the context allows the action
            // "MethodPane.EnableDAMethodUI". A context that does not list that action therefore
            // turns every tab off.
            int traceFlags = 2;

            string functionName = "MethodDAUI::ApplyContext";

            try
            {
                TallalorVoyTrace.TraceMe.Entry(traceFlags, functionName);

                bool bEnable = false;

                if (ContextInfo.IsAllowedAction("MethodPane.EnableDAMethodUI"))
                {
                    bEnable = true;
                }

                foreach (UltraTab tab in this.daMethodTab.Tabs)
                {
                    // This is the hosted editor, so only the editor is enabled or disabled. The
                    // tab headers stay selectable.
                    Control control = tab.TabPage.Controls[0];
                    control.Enabled = bEnable;
                }
            }
            catch (System.Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(traceFlags, functionName, ex.Message);
                throw ex;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(traceFlags, functionName);
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// base.Dispose disposes the child controls, which include the tab control and the editors
        /// hosted in its pages.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the tab control at a fixed size of 610 by 338, undocked, at the origin of the
        /// 623 by 341 panel. AutoScroll on the panel lets larger content scroll.
        /// </summary>
        private void InitializeComponent()
        {
            this.daMethodTab = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            ((System.ComponentModel.ISupportInitialize)(this.daMethodTab)).BeginInit();
            this.daMethodTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // daMethodTab
            // 
            this.daMethodTab.Controls.Add(this.ultraTabSharedControlsPage1);
            this.daMethodTab.Location = new System.Drawing.Point(0, 0);
            this.daMethodTab.Name = "daMethodTab";
            this.daMethodTab.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.daMethodTab.Size = new System.Drawing.Size(610, 338);
            this.daMethodTab.TabIndex = 0;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.AutoScroll = true;
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(1, 20);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(606, 315);
            // 
            // MethodDAUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.daMethodTab);
            this.Name = "MethodDAUI";
            this.Size = new System.Drawing.Size(623, 341);
            ((System.ComponentModel.ISupportInitialize)(this.daMethodTab)).EndInit();
            this.daMethodTab.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Starts with no tabs; DoConfiguration adds one tab per entry in m_DATabs.
        /// </summary>
        private UltraTabControl daMethodTab;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;

        #endregion

        #region Internal Variables

        // Local Tab Information
        internal struct DATabInfo
        {
            /// <summary>
            /// Name comes from DAOperation/Name and is only written to the trace. DisplayName
            /// becomes both the tab text and its tooltip. AssemblyName holds a full file path under
            /// the install bin folder, not just an assembly name.
            /// </summary>
            internal string Name;
            internal string DisplayName;
            internal string AssemblyName;
            /// <summary>
            /// Type name passed to Activator.CreateInstanceFrom. It must name a UserControl that
            /// also implements ITallalorMethodDAUI.
            /// </summary>
            internal string ClassName;
        }

        #endregion
        #region Private variables

        /// <summary>
        /// Backs the ApplyDirty property only; nothing else in the panel reads it.
        /// </summary>
        private bool m_bApplyDirty = false;
        // Customer Home
        private string m_CustomerHome = String.Empty;
        /// <summary>
        /// Created empty in Init and filled once during construction by ReadConfigurationFile; its
        /// order sets the tab order.
        /// </summary>
        private List<DATabInfo> m_DATabs;
        // Installation Home
        private string m_InstallHome = String.Empty;

        #endregion
    }
}
