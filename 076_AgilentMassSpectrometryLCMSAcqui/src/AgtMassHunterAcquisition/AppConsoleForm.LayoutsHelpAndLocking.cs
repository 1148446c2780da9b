using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Resources;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using AGTPICSYSSERVICESLib;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyContextInfo;
using Agilent.MSAcquisition.Compliance;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Infragistics.Win.UltraWinDock;
using Agilent.MassSpectrometry.Reporting;
using Agilent.MassSpectrometry.LCMSAcquisition.ObvoVio;
using AgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;
using AgtVoyDisplayErrorMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.SyvaTiaDisplayErrorMessage;
using IAgtVoyConsolePane = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePane;
using IAgtVoyContextInfo = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContextInfo;
using IAgtCompliance = Agilent.MSAcquisition.Compliance.ITallalorCompliance;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition
{
#if USE_OLD_REPORTING == false
    using Agilent.MassSpectrometry.GUI;
#endif

    /// <summary>
    /// Main class representing the MassHunterDataAcquisition Console.
    /// This form will bring's all other acquisition UI like Instrument Console 
    /// , Worklist UI etc, into one common place.    
    /// </summary>
    public partial class AppConsoleForm : System.Windows.Forms.Form
    {
        #region Methods

        /// <summary>
        /// Saves the layout with specified name for current context
        /// </summary>
        private void SaveAsLayout() 
        {
            string fxName = "AppConsoleForm.SaveAsLayout";
            TraceMe.Entry(TraceArea.MassHunterConsole, fxName);

            try
            {
                string contextName = "";
                string layoutname = "";

                contextName = m_contextManager.CurrentContext.Name;

                layoutname = m_contextManager.CurrentContextLayout;

                // Create Dialog
                Layout saveDlg = new Layout(contextName, layoutname, m_contextManager, m_settingsManager, LayoutDlgMode.Save, m_layoutManager);

                if (saveDlg != null)
                {
                    // Show dialog
                    if (saveDlg.ShowDialog() == DialogResult.OK)
                    {
                        m_IsLayoutDirty = false;

                        if (!m_bContextSwitching)
                        {
                            SetLayoutComboBox(m_contextManager.CurrentContext.Name, false, false);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceArea.MassHunterConsole, fxName, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceArea.MassHunterConsole, fxName);
            }
        }

        #endregion 

        #region Private Methods
        /// <summary>
        /// Overridden from Form base class. It closes all open reporting windows.
        /// Issue :-The reporting application consumes Agilent Instruments pane. With reporting 
        /// windows open, close analysis application may fail as there is process hanging.
        /// This approach would solve this issue.
        /// 
        /// Action taken is when close is requested by user and there exist a reporting window 
        /// then close it.
        /// </summary>
        /// <param name="e">Base class FormClosingEventArgs</param>
        /// <returns>returns true if application can be closed</returns>
        private bool CanCloseConsole(System.Windows.Forms.FormClosingEventArgs e)
        {
            string fxName = "AppConsoleForm.CanCloseConsole";
            TraceMe.Entry(TraceArea.MassHunterConsole, fxName);

            try
            {
                if (Application.OpenForms.Count > 1 && e.CloseReason == CloseReason.UserClosing)
                {
                    FormCollection formsToClose = Application.OpenForms;

                    // cache the list of open Report Windows
                    List<Form> frmToClose = new List<Form>();
                    foreach (Form frm in formsToClose)
                    {
                        if (!object.ReferenceEquals(this, frm))
                        {
                            if (frm.GetType().Assembly == typeof(Agilent.MassSpectrometry.Reporting.RdlReportManager).Assembly)
                            {
                                frmToClose.Add(frm);
                                continue;
                            }
                        }
                    }
                    if (frmToClose.Count < 1)
                    {
                        return true;
                    }

                    // If at least one window is visible, then show a dialog to ask the User for action.
                    if (frmToClose.Exists(frm => frm.Visible))
                    {
                        DialogResult res = MessageBox.Show(Resources.Console_AnotherWindowsOpen, this.Text,
                                                           MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                        if (res != DialogResult.Yes)
                        {
                            return false;
                        }
                    }

                    foreach (Form frm in frmToClose)
                    {
                        try
                        {
                            frm.Invoke((Action<object>)delegate(object o)
                            {
                                try
                                {
                                    frm.Close();
                                }
                                catch
                                {
                                }
                            }, new object[1]);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceArea.MassHunterConsole, fxName, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceArea.MassHunterConsole, fxName);
            }

            return true;
        }

        /// <summary>
        /// Checks for compliance on application launch
        /// </summary>
        /// <returns>returns false if the user fails to login otherwise true</returns>
        private bool CheckComplianceOnStartup()
        {
            string fxName = "AppConsoleForm.CheckComplianceOnStartup";
            TraceMe.Entry(TraceArea.MassHunterConsole, fxName);

            try
            {
                IAgtCompliance compliance = null;
                bool bRetVal = false;

                m_complianceHandler = new ComplianceHandler();

                if (m_complianceHandler.IsComplianceOn())
                {
                    m_shouldProceed = m_complianceHandler.Login("Acquisition", ref compliance);
                    if (!m_shouldProceed)
                    {
                        bRetVal = false;
                    }
                    else
                    {
                        m_complianceHandler.InitPrivilegeActionsInfo();
                        bRetVal = true;
                    }
                }
                else
                {
                    bRetVal = true;
                }

                return bRetVal;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceArea.MassHunterConsole, fxName, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceArea.MassHunterConsole, fxName);
            }
        }

        /// <summary>
        /// To Intialize Panes
        /// </summary>
        private void IntializeLayoutManager()
        {
            string fxName = "AppConsoleForm.IntializeLayoutManager";
            TraceMe.Entry(TraceArea.MassHunterConsole, fxName);

            try
            {
                m_layoutManager = new LayoutManager(this);
                m_layoutManager.Init();
                m_layoutManager.ShowCloseButton = true;

                // Register events for Dock Manager
                m_layoutManager.DockManager.PaneDisplayed += new PaneDisplayedEventHandler(DockManager_PaneDisplayed);
                m_layoutManager.DockManager.PaneHidden += new PaneHiddenEventHandler(DockManager_PaneHidden);

                // Once close button is clicked inside a window.
                m_layoutManager.DockManager.AfterPaneButtonClick += new PaneButtonEventHandler(DockManager_AfterPaneButtonClick);

                // Event to track the drag and drop events.
                m_layoutManager.DockManager.PropertyChanged += new Infragistics.Win.PropertyChangedEventHandler(DockManager_PropertyChanged);
                m_layoutManager.DockManager.AfterSplitterDrag += new PanesEventHandler(DockManager_AfterSplitterDrag);
                m_layoutManager.DockManager.AfterDockChange += new PaneEventHandler(DockManager_AfterDockChange);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceArea.MassHunterConsole, fxName, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceArea.MassHunterConsole, fxName);
            }
        }

        /// <summary>
        /// Dock Manager After Dock Change Order handler.
        /// This function handles Panes/Docks are dragged and dropped.
        /// This keeps user defined layout handling from run time changes.
        /// For use case refer MCR : AV-3319
        /// </summary>
        /// <param name="sender">Dock Manager.</param>
        /// <param name="e">PaneEventArgs</param>
        private void DockManager_AfterDockChange(object sender, PaneEventArgs e)
        {
            if (!m_isStartUp)
            {
                m_IsLayoutDirty = true;
            }
        }

        /// <summary>
        /// Dock Manager After Splitter Drag Order handler.
        /// This function handles  if Panes/Docks are grown/shrinked.
        /// This keeps user defined layout handling from run time changes.
        /// For use case refer MCR : AV-3319
        /// </summary>
        /// <param name="sender">Dock Manager.</param>
        /// <param name="e">PanesEventArgs</param>
        private void DockManager_AfterSplitterDrag(object sender, PanesEventArgs e)
        {
            if (!m_isStartUp)
            {
                m_IsLayoutDirty = true;
            }
        }

        /// <summary>
        /// Dock Manager Property changed Order handler.
        /// This function handles Panes/Docks are auto/continuous hide.
        /// This keeps user defined layout handling from run time changes.
        /// For use case refer MCR : AV-3319
        /// </summary>
        /// <param name="sender">Dock Manager.</param>
        /// <param name="e">PropertyChangedEventArgs</param>
        private void DockManager_PropertyChanged(object sender, Infragistics.Win.PropertyChangedEventArgs e)
        {
            if (!m_isStartUp)
            {
                m_IsLayoutDirty = true;
            }
        }

        /// <summary>
        /// Sets the console controls states
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        private void SetConsoleControlsStates()
        {
            string fxName = "AppConsoleForm.SetConsoleControlsStates";
            TraceMe.Entry(TraceArea.MassHunterConsole, fxName);

            try
            {
                if (m_bLockedModeAllowed)
                {
                    tsBtnLockedMode.Enabled = true;
                }
                else
                {
                    tsBtnLockedMode.Enabled = false;
                }

                tsBtnLockedMode.Checked = m_settingsManager.LockedMode;

                NotifyChangedSetting("Console.LockedMode", m_settingsManager.LockedMode); 

                // Changing the Image on the tool bar
                if (m_settingsManager.LockedMode)
                {
                    tsBtnLockedMode.Image = lockedLayoutImg;
                }
                else
                {
                    tsBtnLockedMode.Image = unlockedLayoutImg;
                }

                // Change status bar
                statusToolStrip.Visible = m_settingsManager.StatusBar;
                m_appMenuMgr.StatusBar = m_settingsManager.StatusBar;

                m_appMenuMgr.SetCheckedStatusForNoEventMessages(m_settingsManager.NoEventMessages);
                NotifyChangedSetting("NoEventMessages", m_settingsManager.NoEventMessages); 

                m_layoutManager.LockPanes(m_settingsManager.LockPanes);
                m_appMenuMgr.LockPanes = m_settingsManager.LockPanes;

                m_appMenuMgr.DisableViewMenu(m_settingsManager.LockPanes);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceArea.MassHunterConsole, fxName, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceArea.MassHunterConsole, fxName);
            }
        }

        /// <summary>
        /// Displays the error message.
        /// </summary>
        /// <param name="errorCode">Error code.</param>
        /// <param name="ex">Exception.</param>
        private void DisplayErrorMessage(int errorCode, Exception ex)
        {
            string fxName = "AppConsoleForm.DisplayErrorMessage";
            TraceMe.Entry(TraceArea.MassHunterConsole, fxName);

            try
            {
                switch (errorCode)
                {
                    // Acquisition is allowed without instrument being connected.
                    // so, this condition is necessary.
                    case -2147217501:
                        // Possibility that user may have turned off instrument or disconnected the USB cable.
                        System.Windows.Forms.MessageBox.Show(Resources.Error_InstrumentConnectionFailed + Environment.NewLine + Resources.Msg_CheckLogbook,
                                                            this.Text,
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Warning);
                        break;

                    case -2147217500:

                        System.Windows.Forms.MessageBox.Show(Resources.Error_InstrumentNotConfigured,
                                                            this.Text,
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Warning);
                        break;

                    default:
                        AgtVoyDisplayErrorMessage.Show(ex);
                        break;
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceArea.MassHunterConsole, fxName, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceArea.MassHunterConsole, fxName);
            }
        }        

        /// <summary>
        /// Shows or Hides Status bar information of instrument and shot in acquisition.
        /// </summary>
        /// <param name="bFlag">true to show false to hide.</param>
        private void ShowHideStatusBar(bool bFlag)
        {
            string fxName = "AppConsoleForm.ShowHideStatusBar";
            TraceMe.Entry(TraceArea.MassHunterConsole, fxName);

            try
            {
                this.statusToolStrip.Visible = bFlag;

                // Set Console settingsManager property.
                this.m_settingsManager.StatusBar = bFlag;

                // Set Menu Manager property.
                this.m_appMenuMgr.StatusBar = bFlag;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceArea.MassHunterConsole, fxName, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceArea.MassHunterConsole, fxName);
            }
        }

        /// <summary>
        /// Launches the AuditTrail.
        /// </summary>
        private void LaunchAuditTrail()
        {
            IAgtVoyConsolePane panel = null;
            m_paneMgr.PaneControlList.TryGetValue("MethodPane", out panel);

            IAgtVoyConsolePane methodPane = panel;
            IVoyCommand exec = methodPane as IVoyCommand;
            if (exec != null)
            {
                IContextActionInfo actionInfo = m_contextManager.CurrentContext.GetActionInfo("MethodPane.LaunchAuditTrail");
                if (actionInfo != null)
                {
                    IVoyCommandInfo auditCommand = new CommandInfo();
                    auditCommand.CommandID = actionInfo.ActionID;
                    auditCommand.CommandOwner = actionInfo.OwnerID;
                    auditCommand.Requester = actionInfo.OwnerID;
                    string strOutResult;
                    exec.Execute(auditCommand, false, out strOutResult);
                }
            }
        }

        /// <summary>
        /// Launches the logbook.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private void LaunchLogbook()
        {
            string fxName = "AppConsoleForm.LaunchLogbook";
            TraceMe.Entry(TraceArea.MassHunterConsoleVerbose, fxName);

            Cursor.Current = Cursors.WaitCursor;
            ProcessStartInfo processStartInfo = null;
            Process proc = null;

            try
            {
                string exePath = Path.GetDirectoryName((Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly() ?? Assembly.GetExecutingAssembly()).Location);
                processStartInfo = new ProcessStartInfo();
                processStartInfo.FileName = Path.Combine(exePath, "SystemLogbookViewer.exe");
                proc = new Process();
                proc.StartInfo = processStartInfo;
                proc.Start();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceArea.MassHunterConsole, fxName, ex);
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                processStartInfo = null;
                proc = null;
                TraceMe.Exit(TraceArea.MassHunterConsoleVerbose, fxName);
            }
        }

        /// <summary>
        /// Shows the help contents.
        /// </summary>
        /// <param name="helpVanOption">The help van option.</param>
        private void ShowHelpContents(HelpNavigator helpVanOption)
        {
            TraceMe.Entry(TraceArea.MassHunterConsole, "frmStudyManager.ShowHelpContents");
            try
            {
                if (!File.Exists(m_appConfigInfoProvider.HelpFile))
                {
                    AgtVoyDisplayErrorMessage.Show(new AgtVoyUserMessage(UserMessageType.Error,
                        string.Format(CultureInfo.InvariantCulture,
                                        Resources.IDS_HELP_FILE_NOT_INSTALLED,
                                        m_appConfigInfoProvider.HelpFile)));
                }

                TraceMe.TraceInfo(TraceArea.MassHunterConsole, "AppConsoleForm.ShowHelpContents", "Help file path: " + m_appConfigInfoProvider.HelpFile);

                switch (helpVanOption)
                {
                    case HelpNavigator.TableOfContents:
                        Help.ShowHelp(this, m_appConfigInfoProvider.HelpFile, helpVanOption);
                        break;

                    case HelpNavigator.Find:
                        Help.ShowHelp(this, m_appConfigInfoProvider.HelpFile, helpVanOption, string.Empty);
                        break;

                    case HelpNavigator.Index:
                        Help.ShowHelp(this, m_appConfigInfoProvider.HelpFile, helpVanOption);
                        break;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceArea.MassHunterConsole, "AppConsoleForm.ShowHelpContents", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceArea.MassHunterConsole, "AppConsoleForm.ShowHelpContents");
            }
        }

        /// <summary>
        /// Method to check whether MS is configured or not
        /// </summary>
        /// <returns>true if MS is configured for the selected method else false</returns>
        private bool IsMSConfigured()
        {
            TraceMe.Entry(TraceArea.MassHunterConsole, "AppConsoleForm :: IsMSConfigured()");
            try
            {
                string instrConfigFile = ConfigHelper.GetDefaultInstrConfigXml();
                FensaVanRW instrConfig = new FensaVanRW(instrConfigFile);

                string[] deviceIDs;
                instrConfig.GetOrderedConfigDeviceIDs(out deviceIDs);

                // check if configured list has MS device
                List<string> sListMS = new List<string>();
                sListMS.AddRange(new string[] {"MSQQQ",
                                "MSQTOF",
                                "MSTOF"});

                bool bMSConfigured = false;
                foreach (string sDeviceID in deviceIDs)
                {
                    string[] substr = sDeviceID.Split('_');

                    if (substr[0] != null)
                    {
                        if (sListMS.Contains(substr[0]))
                        {
                            bMSConfigured = true;
                            break;
                        }
                    }
                }

                return bMSConfigured;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceArea.MassHunterConsole, "IsMSConfigured", "Exception :- " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceArea.MassHunterConsole, "AppConsoleForm :: IsMSConfigured()");
            }

        }

        /// <summary>
        /// Saves the last used layout.
        /// </summary>
        /// <param name="contextName">Name of the context.</param>
        /// <param name="LayoutName">Name of the layout.</param>
        private void SaveLastUsedLayout(string contextName, string LayoutName)
        {
            string fxName = "AppConsoleForm::SaveLastUsedLayout";
            TraceMe.Entry(TraceArea.MassHunterConsoleVerbose, fxName);

            try
            {
                if (!string.IsNullOrEmpty(contextName))
                {
                    // Construct the path name
                    string contextPath = Path.Combine(m_systemHelper.GetCustomerHome(), Path.Combine("Contexts", contextName)).Trim();

                    if (m_IsLayoutDirty)
                    {
                        DialogResult nDlgRes = MessageBox.Show(Resources.IDS_ASK_SAVE_LAYOUT,
                                                           this.Text,
                                                           MessageBoxButtons.YesNo);

                        if(nDlgRes == DialogResult.Yes)
                        {
                            SaveLayout();
                        }
                        else
                        {
                            m_IsLayoutDirty = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceArea.MassHunterConsoleVerbose, fxName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceArea.MassHunterConsoleVerbose, fxName);
            }
        }

        /// <summary>
        /// Sets the context combo box and context manager
        /// </summary>
        /// <param name="contextName">context name</param>
        private void SetContextComboBox(string contextName)
        {
            string fxName = "AppConsoleForm::SetContextComboBox";
            TraceMe.Entry(TraceArea.MassHunterConsole, fxName);

            try
            {
                foreach (IAgtVoyContextInfo info in m_contextManager.ContextInfo)
                {
                    comboContext.Items.Add(info.Name);
                }

                comboContext.SelectedItem = contextName;
                m_doContextSwitch = true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceArea.MassHunterConsole, fxName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceArea.MassHunterConsole, fxName);
            }
        }

        /// <summary>
        /// Sets the layout combo box
        /// </summary>
        /// <param name="contextName">context name</param>
        /// <param name="bSavelayout">if set to <c>true</c> [b savelayout].</param>
        /// <param name="bLoadLayout">if set to <c>true</c> [b load layout].</param>
        private void SetLayoutComboBox(string contextName, bool bSavelayout, bool bLoadLayout)
        {
            string fxName = "AppConsoleForm::SetLayoutComboBox";
            TraceMe.Entry(TraceArea.MassHunterConsole, fxName);

            try
            {
                // if layout not supported don't proceed further
                if (!m_appConfigInfoProvider.LayoutSupported)
                {
                    return;
                }

                // Load the available layouts from context folder and shared contextfolder
                List<string> availableLayout = m_contextManager.GetLayoutFiles(contextName, true);

                // Get available layouts for a given context
                comboLayout.Items.Clear();
                foreach (string layoutName in availableLayout)
                {
                    comboLayout.Items.Add(layoutName);
                }

                m_bLoadLayout = (bLoadLayout) ? bLoadLayout : false;
                m_bSaveLayout = (bSavelayout) ? bSavelayout : false;

                {
                    if (comboLayout.Items.Count > 0)
                    {
                        bool bLayoutFound = false;
                        for (int i = 0; i < comboLayout.Items.Count; i++)
                        {
                            // Get the layout last used for the current context
                            string defaultLayout = m_contextManager.CurrentContextLayout;

                            // Check if the context has layout associated with it, otherwise set the first layout to combo.
                            if (string.Equals(comboLayout.Items[i].ToString(), defaultLayout, StringComparison.OrdinalIgnoreCase))
                            {
                                comboLayout.SelectedItem = defaultLayout;
                                bLayoutFound = true;
                                break;
                            }
                        }

                        if (!bLayoutFound)
                        {
                            // Did not found a layout so select first layout as default.
                            comboLayout.SelectedIndex = 0;
                            m_contextManager.CurrentContextLayout = comboLayout.Text;
                        }

                        // Update the selected context's layout to setting file.
                        m_settingsManager.AddOrUpdateContextLayout(contextName, m_contextManager.CurrentContextLayout);
                    }
                    else
                    {
                        // If no Layout found add default one.
                        comboLayout.Items.Insert(0, "Default.lyt");
                        comboLayout.SelectedIndex = 0;
                        
                        // set the Layout in context Manager
                        m_contextManager.CurrentContextLayout = comboLayout.Text;

                        // Update the selected context's layout to setting file.
                        m_settingsManager.AddOrUpdateContextLayout(contextName, m_contextManager.CurrentContextLayout);
                    }
                }

            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceArea.MassHunterConsole, fxName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceArea.MassHunterConsole, fxName);
            }
        }

    /// <summary>
    /// Get the Configured device details
    /// </summary>
    /// <returns>MSTECHNIQUE value</returns>
    private string GetConfiguredDevice() {
      TraceMe.Entry(TraceArea.MassHunterConsole, "AppConsoleForm :: GetConfiguredDevice()");

      AGTPICSYSSERVICESLib.UtilityClass ObjUtility = null;
      string szCode = "";

      try {
        ObjUtility = new AGTPICSYSSERVICESLib.UtilityClass();
        szCode = ObjUtility.GetMSTechnique().ToString();
        return szCode;
      }
      catch (Exception ex) {
        TraceMe.TracePrint(TraceArea.MassHunterConsole, "", "Exception :- " + ex.Message.ToString());
        return "";
      }
      finally {
        TraceMe.Exit(TraceArea.MassHunterConsole, "AppConsoleForm :: GetConfiguredDevice()");
      }
    }

        /// <summary>
        /// Event to handle the HelpRequested event raised by controls
        /// Rising the event in this method will cause to search specific topic in know place as
        /// specified in the Controls Private properties else will search topic from the Parent container.
        /// </summary>
        /// <param name="sender">Control which rises the event</param>
        /// <param name="e">HelpEventArgs</param>
        private void HelpRequestedEventHandler(object sender, HelpEventArgs e)
        {
            try
            {
                TraceMe.Exit(TraceArea.MassHunterConsole, "AppConsoleForm.HelpRequestedEventHandler");

                string xPath = String.Empty;

                // Case to handle if user is requesting help from Top window in this case check which tab is selected
                if (helpIDMappings.TryGetValue(sender as Control, out xPath) &&
                    !string.IsNullOrEmpty(xPath) && File.Exists(m_systemHelper.GetAcqHelpFile()))
                {
                    Help.ShowHelp(sender as Control, m_systemHelper.GetAcqHelpFile(), HelpNavigator.TopicId, (object)xPath);
                }
                else
                {
                    MessageBox.Show(this,
                                    Resources.IDS_STR_HELP_UNAVAILABLE,
                                    this.Text,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);
                }
                e.Handled = true;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceArea.MassHunterConsole, "Exception:AppConsoleForm.HelpRequestedEventHandler", ex);

                MessageBox.Show(this,
                                Resources.IDS_STR_HELP_UNAVAILABLE + Environment.NewLine +
                                Resources.ExceptionString + Environment.NewLine +
                                ex.Message,
                                this.Text,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
            }
            finally
            {
                TraceMe.Exit(TraceArea.MassHunterConsoleVerbose, "AppConsoleForm.HelpRequestedEventHandler");
            }
        }

        /// <summary>
        /// Gets the XML element.
        /// </summary>
        /// <param name="HelpXMLPath">XML Document path</param>
        /// <param name="xPath">XPath of element required.</param>
        /// <returns>Element object</returns>
        private XmlElement GetXMLElement(string HelpXMLPath, string xPath)
        {
            XmlElement xmlElem = null;
            XmlDocument objXMLDoc;
            try
            {
                TraceMe.Exit(TraceArea.MassHunterConsoleVerbose, "AppConsoleForm::GetXMLElement");

                // Lets load the help file 
                objXMLDoc = new XmlDocument();
                objXMLDoc.XmlResolver = null;
                objXMLDoc.LoadXml(HelpXMLPath);

                if (objXMLDoc != null)
                {
                    xmlElem = objXMLDoc.SelectSingleNode(xPath) as XmlElement;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceArea.MassHunterConsoleVerbose, "Exception:AppConsoleForm::GetXMLElement", ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceArea.MassHunterConsoleVerbose, "Exit:AppConsoleForm::GetXMLElement");
            }
            return xmlElem;
        }
#endregion 

#region Event handlers
        /// <summary>
        /// Fires when notification is received from StudyEng
        /// </summary>
        /// <param name="bstrStatusXML">event xml</param>
        private void studyEng_NotifyChanged(string bstrStatusXML)
        {
            string fxName = "AppConsoleForm::studyEng_NotifyChanged";
            TraceMe.Entry(TraceArea.MassHunterConsole, fxName);

            try
            {
                if (string.IsNullOrEmpty(bstrStatusXML))
                {
                    TraceMe.TracePrint(TraceArea.MassHunterConsole, fxName, "Event xml returned by study engine is null or empty.");
                    return;
                }

                //Read the event XML
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.LoadXml(bstrStatusXML);

                // Get first node.
                // This is of generic event xml structure which is enough
                // for this case.

                XmlNode soapNode = xmldoc.SelectSingleNode("//EventType");
                String bstrEventType = soapNode.InnerText.Trim();

                switch (bstrEventType)
                {
                    case "LockStatusChanged":

                        bool lockState = false;
                        XmlNode soapParamNode = xmldoc.SelectSingleNode("//Parameter");
                        string parameter = soapParamNode.InnerText.Trim();

                        if (string.Equals(parameter, "TRUE", StringComparison.OrdinalIgnoreCase))
                        {
                            lockState = true;
                        }

                        // Set the Readonly UI mode
                        SetReadonlyMode(lockState);
                        break;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceArea.MassHunterConsole, fxName, "Exception:- " + ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceArea.MassHunterConsole, fxName);
            }
        }
#endregion

#region Lock from StudyEng event handling.

        /// <summary>
        /// Sets the readonly mode.
        /// </summary>
        /// <param name="lockState">if set to <c>true</c> [lock state].</param>
        private void SetReadonlyMode(bool lockState)
        {
            string fxName = "AppConsoleForm::SetReadonlyMode";
            TraceMe.Entry(TraceArea.MassHunterConsole, fxName);

            try
            {
                // Ensure that the current thread is STA.
                if (this.InvokeRequired)
                {
                    // Set the delegate for this function
                    LockStatusChangedDelegate dlg = new LockStatusChangedDelegate(SetReadonlyMode);
                    this.Invoke(dlg, new object[] { lockState });
                }
                else
                {
                    // Enable disable the console controls.
                    EnableDisableConsoleControls(lockState);

                    // Enable/Disable the panes.
                    foreach (IAgtVoyConsolePane pane in m_paneMgr.PaneControlList.Values)
                    {
                        try
                        {
                            pane.SetReadonlyMode(lockState);
                        }
                        catch (Exception ex)
                        {
                            TraceMe.TraceException(TraceArea.MassHunterConsole, fxName, ex.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceArea.MassHunterConsole, fxName, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceArea.MassHunterConsole, fxName);
            }
        }

        /// <summary>
        /// Enables the disable console controls.
        /// </summary>
        /// <param name="lockState">if set to <c>true</c> [lock state].</param>
        private void EnableDisableConsoleControls(bool lockState)
        {
            string fxName = "AppConsoleForm.EnableDisableConsoleControls";
            TraceMe.Entry(TraceArea.MassHunterConsoleVerbose, fxName);

            try
            {
                // Console controls have to be enabled when acquisition is going on
                bool guiReadonlyMode = !lockState;
                bool bConsoleSampleRunning = IsConsoleSampleRunning();

                // Consider both user lock state and Wkls engg is processing or not.
                if ((m_WklsEng != null) && (m_WklsEng.IsRunning()))
                {
                    bool bConsoleWorklistIsRunning = IsConsoleWorklistRunning();

                    // if this is first sample of concole acquistion then we dont have to lock 
                    // console acquistion controls.
                    if (bConsoleWorklistIsRunning == false && (lockState == true))
                    {
                        guiReadonlyMode = false;
                    }
                    else
                    {
                        // check if current sample is acquired through console.
                        if (bConsoleWorklistIsRunning || bConsoleSampleRunning)
                        {
                            guiReadonlyMode = false;
                        }
                        else
                        {
                            guiReadonlyMode = true;
                        }
                    }
                }

                //Disable Context/Method/Worklist selection controls when neither Console Sample nor Console Worklist is running
                comboContext.Enabled = guiReadonlyMode;
                ddlMethod.Enabled = guiReadonlyMode;

                //Disable Worklist Selection if running instrument sample or not.
                ddlWorklist.Enabled = bConsoleSampleRunning ? true : guiReadonlyMode;

                if (m_bLockedModeAllowed)
                {
                    tsBtnLockedMode.Enabled = guiReadonlyMode;
                }
                else
                {
                    // In readonly client mode the locked mode will be allowed only when
                    // lock is set for local acq. So this check
                    tsBtnLockedMode.Enabled = false;
                }

                // Update the MRU method list to set if method file load/unload is allowed.
                if (ddlMethod.Enabled)
                {
                    UpdateMRUMethodsComboboxState(false, false, null);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceArea.MassHunterConsoleVerbose, fxName, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceArea.MassHunterConsoleVerbose, fxName);
            }
        }
#endregion
    }
}
