/*
 * Handles the console's menu and toolbar commands. InvokeMenuAction runs console-owned menu IDs
 * (layouts, help, logbook, lock modes, the RTP report) directly, and passes any other ID to the
 * pane named by the menu item's Tag. InvokeMenuActionOnPane sends configured pane commands through
 * InvokeExecuteOnPane. Every pane command follows the same steps: look up the action in the
 * current context, ask every pane that implements IVoyCommand through CanExecute, stop at the
 * first refusal, and otherwise call Execute on the target pane. The pane manager's
 * PaneControlList, the context manager and the settings manager are shared by all of these paths.
 */
using Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Classes;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.Reporting;
using Agilent.MassSpectrometry.Reporting.XmlProviders;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.ObvoVio;
using AgtVoyException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
using AgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;
using IAgtVoyConsolePane = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePane;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition
{

    /// <summary>
    /// AppConsoleForm - Console Host window class.
    /// </summary>
    public partial class AppConsoleForm : Form
    {
        /// <summary>
        /// Disables the report menu when no report capable pane is loaded.
        /// </summary>
        private void LoadReportMenus()
        {
            // The RTP menu item is only ever disabled here. When one or both report panes are
            // loaded, the item is left in whatever state it already has.
            List<IAgtVoyConsolePane> rtpPanes = GetRtpConsolePanes();
            if (rtpPanes.Count < 1)
                m_appMenuMgr.EnableMenuItem("RTPReport", false);
        }

        /// <summary>
        /// Returns the loaded panes that take part in the RTP report.
        /// </summary>
        /// <returns>list of report capable panes</returns>
        private List<IAgtVoyConsolePane> GetRtpConsolePanes()
        {
            // The capacity is 2 because at most two panes are looked up. The chromatogram pane is
            // added before the spectrum pane, and GenerateRTPReport depends on that order when it
            // merges the first and second XML paths.
            var rtpPanes = new List<IAgtVoyConsolePane>(2);
            IAgtVoyConsolePane pane;
            // TryGetValue together with the null check skips both a missing key and a key that
            // maps to null, so the list only ever holds real panes.
            if (m_paneMgr.PaneControlList.TryGetValue("ChromatogramPane", out pane) && pane != null)
                rtpPanes.Add(pane);
            if (m_paneMgr.PaneControlList.TryGetValue("SpectrumPane", out pane) && pane != null)
                rtpPanes.Add(pane);
            return rtpPanes;
        }

        /// <summary>
        /// Generates the RTP report from the chromatogram and spectrum panes.
        /// </summary>
        private void GenerateRTPReport()
        {
            // The same name is used for the entry and exit trace records and for exception
            // tracing.
            const string MethodName = "AppConsoleForm::GenerateRTPReport";
            TraceMe.Entry(TraceLevel.Informational, MethodName);
            try
            {
                try
                {
                    var reportManager = new RdlReportManager();
                    IReportOptions options;
                    // If ShowOptions returns false (the options dialog was cancelled), nothing is
                    // generated. The outer finally still writes the exit trace.
                    if (!reportManager.ShowOptions("RTP", out options))
                        return;

                    var xmlPaths = new List<string>(2);
                    List<IAgtVoyConsolePane> rtpPanes = GetRtpConsolePanes();
                    object result;
                    string resultMessage;
                    foreach (IAgtVoyConsolePane pane in rtpPanes)
                    {
                        // The same report manager and options object are passed to each pane in
                        // turn. The command's result and message are not read, and the pane's XML
                        // path is taken from options.XmlSourceFilePath right after that pane's
                        // command.
                        pane.ExecuteCommand("GetReportXmlPath", new object[] { reportManager, options }, out result, out resultMessage);
                        // One entry is added per pane. With both panes loaded, xmlPaths[0] is the
                        // chromatogram path and xmlPaths[1] the spectrum path.
                        xmlPaths.Add(options.XmlSourceFilePath);
                    }

                    // With two paths, the provider is given both for merging. With exactly one
                    // path, options keep that single pane's path. With none, an error box is
                    // shown, but execution still goes on to GenerateReport.
                    if (xmlPaths.Count >= 2)
                        RtpXmlProvider.SetMergeXmlPath(options, xmlPaths[0], xmlPaths[1]);
                    else if (xmlPaths.Count == 0)
                        MessageBox.Show(Resources.IDS_STR_RTP_REPORT_GENERATION_ERROR, Text);

                    // The error handler is attached before GenerateReport so that errors raised
                    // during generation reach rm_Error. A new manager is built on each call, so
                    // the handler is attached once per manager.
                    reportManager.Error += rm_Error;
                    reportManager.GenerateReport(options, true);
                }
                catch (Exception ex)
                {
                    // Exceptions are traced and shown in an error box but not rethrown, so
                    // InvokeMenuAction's "RTPReport" case never sees a report failure.
                    TraceMe.TraceException(TraceLevel.Informational, MethodName, ex);
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Exception, MethodName);
            }
        }

        /// <summary>
        /// Loads and opens method in offline state.
        /// Method could be loaded when the layout is already loaded and method panes are in active state or
        /// do not have any observers created yet i.e. from AppExplore.
        /// </summary>
        internal void LoadOfflineMethod(string methodPath)
        {
            const string MethodName = "AppConsoleForm::LoadOfflineMethod";
            TraceMe.Entry(TraceLevel.Informational, MethodName);
            try
            {
                // The application check is case-insensitive and comes first, then the path check,
                // then the pane check. Each failure throws a warning-type user message, which the
                // catch below traces and rethrows to the caller.
                if (!string.Equals("OfflineMethodEditor", m_applicationId, StringComparison.OrdinalIgnoreCase))
                {
                    var mess = new AgtVoyUserMessage(UserMessageType.Warning, Resources.IDS_METHOD_LOAD_NOT_SUPPORTED);
                    var ex = new AgtVoyException(mess);
                    throw ex;
                }
                else if (string.IsNullOrEmpty(methodPath))
                {
                    var mess = new AgtVoyUserMessage(UserMessageType.Warning, Resources.IDS_NO_METHOD_PATH);
                    var ex = new AgtVoyException(mess);
                    throw ex;
                }
                // FirstOrDefault on the dictionary returns a default KeyValuePair whose Value is
                // null when no "MethodPane" key exists. The null check therefore covers both a
                // missing pane and a key mapped to null.
                KeyValuePair<string, IAgtVoyConsolePane> prevMethodPane = m_paneMgr.PaneControlList.FirstOrDefault(s => s.Key == "MethodPane");
                if (prevMethodPane.Value == null)
                {
                    var mess = new AgtVoyUserMessage(UserMessageType.Warning, Resources.IDS_METHOD_PANE_IS_NOT_CREATED);
                    var ex = new AgtVoyException(mess);
                    throw ex;
                }
                IAgtVoyConsolePane currMethodPane = prevMethodPane.Value;
                object result;
                string resultMessage;
                var command = "MethodPane.DisplayMethodOffline";
                // The method path is the only parameter. When ExecuteCommand returns false, the
                // pane's own message is used if it has one; otherwise the generic launch error
                // resource is used.
                if (!currMethodPane.ExecuteCommand(command, new object[] { methodPath }, out result, out resultMessage))
                {
                    resultMessage = !string.IsNullOrEmpty(resultMessage) ? resultMessage : Resources.IDS_ERROR_WHILE_LAUNCHING_OME;

                    var mess = new AgtVoyUserMessage(UserMessageType.Warning, resultMessage);
                    var ex = new AgtVoyException(mess);
                    throw ex;
                }

                // Method should be loaded fine here.
            }
            catch (Exception ex)
            {
                // All exceptions, including the ones thrown above, are traced with full detail and
                // rethrown unchanged, so the caller receives the user message and can show it.
                TraceMe.TraceException(TraceLevel.Informational, MethodName, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Informational, MethodName);
            }
        }

        /// <summary>
        /// Invokes menu action or command on specified Panes.
        /// </summary>
        /// <param name="menuId">The IFC action identifier to execute.</param>
        /// <param name="applicationId">The identifier of application where this command is supposed to run.</param>
        /// <param name="tool">The ToolStripItem having the menu definition.</param>
        public void InvokeMenuActionOnPane(string menuId, string applicationId, ToolStripItem tool)
        {
            const string MethodName = "AppConsoleForm.InvokeMenuActionOnPane";
            TraceMe.Entry(TraceLevel.Informational, MethodName);
            try
            {
                // The menu row comes from the tool item's Tag. If the Tag is not a
                // SupportedMenuRow, the method does nothing beyond its entry and exit traces.
                var setting = tool.Tag as DataSets.ApplicationConfig.SupportedMenuRow;

                IAgtVoyConsolePane executerPane = null;
                if (setting != null)
                {
                    // The row's PaneID selects which pane runs the command. If that ID is not in
                    // the pane list, a warning is traced and no message box is shown.
                    m_paneMgr.PaneControlList.TryGetValue(setting.PaneID, out executerPane);
                    if (executerPane == null)
                    {
                        TraceMe.TraceError(TraceLevel.Warning, MethodName, "Unable to find " + setting.PaneID + " in Panes list.");
                        return;
                    }

                    IVoyCommand ifcAcqPane = executerPane as IVoyCommand;
                    if (ifcAcqPane != null)
                    {
                        // Prepare command information
                        IVoyCommandInfo commandInfo = new CommandInfo();

                        // Prevent infinite recursion in "Execute()" if CommandID is null or empty.
                        IContextActionInfo actionInfo = null;
                        // The guard tests menuId, but the action looked up in the current context
                        // is the row's CommandID. If no action info is found, the command is
                        // silently dropped.
                        if (!string.IsNullOrEmpty(menuId))
                        {
                            actionInfo = m_contextManager.CurrentContext.GetActionInfo(setting.CommandID);
                            if (actionInfo != null)
                            {
                                commandInfo.CommandID = actionInfo.ActionID;
                                // The requester and the owner are both the target pane's ID.
                                // InvokeMenuAction instead uses "Console" as the requester.
                                commandInfo.Requester = setting.PaneID;
                                commandInfo.CommandOwner = setting.PaneID;
                                // The row's parameter string is wrapped as the single array
                                // element. The array is assigned only when the string is
                                // non-empty; otherwise Parameters keeps whatever value CommandInfo
                                // starts with.
                                object[] parameters = {setting.Parameters};
                                if (!string.IsNullOrEmpty(setting.Parameters))
                                    commandInfo.Parameters = parameters;

                                // The consent poll and the execution are handed off together.
                                // actionInfo is non-null here, which InvokeExecuteOnPane needs in
                                // order to read IsASynchronous.
                                InvokeExecuteOnPane(ifcAcqPane, commandInfo, actionInfo);
                            }
                        }
                    }
                    else
                    {
                        // executerPane is known to be non-null at this point, so its PaneID can be
                        // logged safely.
                        TraceMe.TraceError(TraceLevel.Warning, MethodName, "Unable to cast " + executerPane.PaneID + " to IVoyCommand");
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Warning, MethodName, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Informational, MethodName);
            }
        }

        /// <summary>
        /// Asks each IVoyCommand pane in PaneControlList, including the target pane itself, whether
        /// the command may run, then runs it on ifcAcqPane only if none refuse. contextActionInfo
        /// must be non-null because its IsASynchronous flag is read.
        /// </summary>
        private void InvokeExecuteOnPane(IVoyCommand ifcAcqPane, IVoyCommandInfo commandInfo, IContextActionInfo contextActionInfo)
        {
            const string MethodName = "AppConsoleForm.InvokeExecuteOnPane";
            TraceMe.Entry(TraceLevel.Verbose, MethodName);
            try
            {
                // Ask all panes if they want to participate into current interpane communication.
                bool allPanesAccept = true;
                // OfType keeps only panes that implement IVoyCommand. Panes are asked in the
                // dictionary's enumeration order.
                foreach (IVoyCommand voyPane in m_paneMgr.PaneControlList.Values.OfType<IVoyCommand>())
                {
                    if (voyPane != null)
                    {
                        string abortReason = string.Empty;
                        bool paneAccepts = true;
                        // If CanExecute throws, paneAccepts stays true, so a failing pane counts
                        // as accepting and does not block the command.
                        try
                        {
                            paneAccepts = voyPane.CanExecute(commandInfo, out abortReason);
                        }
                        catch (Exception ex)
                        {
                            TraceMe.TraceError(TraceLevel.Verbose, MethodName, "PaneID '" + ((IAgtVoyConsolePane)voyPane).PaneID +
                                                                      "' failed in IVoyCommand.CanExecute call for '" + commandInfo.CommandID + 
                                                                      "' to be executed by PaneID '" + ((IAgtVoyConsolePane)ifcAcqPane).PaneID + "'. It will not be excluded from current interpane communication. #Exception: " + ex.ToString());
                        }
                        if (!paneAccepts)
                        {
                            TraceMe.TraceInfo(TraceLevel.Verbose, MethodName, "Pane '" + ((IAgtVoyConsolePane)voyPane).PaneID + "' wants to abort command '" + commandInfo.CommandID +
                                                                     "' to be executed by pane '" + ((IAgtVoyConsolePane)ifcAcqPane).PaneID + "'. Reason: " + abortReason);
                        }

                        // Works like allPanesAccept && paneAccepts, so once false it stays false.
                        // For example, with panes A (accepts), B (refuses) and C, the flag turns
                        // false at B, the loop breaks, and C is never asked.
                        allPanesAccept = (allPanesAccept) ? paneAccepts : false;
                        if (!allPanesAccept)
                        {
                            TraceMe.TraceInfo(TraceLevel.Verbose, MethodName, "Command " + commandInfo.CommandID + " could not be executed on pane 'Pane '" + 
                                GetPaneName((IAgtVoyConsolePane)voyPane) + "'");
                            // A refusal with a reason shows that reason as a warning. Without a
                            // reason, the generic text is formatted with the target pane's display
                            // name, not the refusing pane's name.
                            if(!string.IsNullOrEmpty(abortReason))
                                MessageBox.Show(this, abortReason, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            else
                                MessageBox.Show(this, string.Format(Resources.CommandExecutionAborted_NoReasonByParticipantPanes, GetPaneName((IAgtVoyConsolePane)ifcAcqPane)), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // Only the first refusing pane is reported, and the command is not
                            // executed.
                            break; // SOP No force - Stop and give up on participating Pane if we have one
                        }
                    }
                }

                if (allPanesAccept)
                {
                    string UnableToExecuteCommandReason = string.Empty;
                    // The pane runs the command synchronously or asynchronously, as set by the
                    // context action. A non-empty reason returned from Execute is traced and shown
                    // to the user.
                    ifcAcqPane.Execute(commandInfo, contextActionInfo.IsASynchronous, out UnableToExecuteCommandReason);
                    if (!string.IsNullOrEmpty(UnableToExecuteCommandReason))
                    {
                        TraceMe.TraceInfo(TraceLevel.Verbose, MethodName, "Pane '" + ((IAgtVoyConsolePane)ifcAcqPane).PaneID + "' could not execute command '" + commandInfo.CommandID + "'. Reason: " + UnableToExecuteCommandReason);
                        MessageBox.Show(this, UnableToExecuteCommandReason, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrown after tracing, so InvokeMenuActionOnPane traces it again and also
                // rethrows.
                TraceMe.TraceException(TraceLevel.Verbose, MethodName, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, MethodName);
            }
        }

        /// <summary>
        /// Loads tool strip button images from file.
        /// </summary>
        private void LoadToolStripImages()
        {
            const string MethodName = "AppConsoleForm.LoadToolStripImages";
            TraceMe.Entry(TraceLevel.Informational, MethodName);
            try
            {
                Image saveLayoutImg = null;
                Image lockedModeImg = null;
                Image unlockedModeImg = null;
                Image showLogBookImg = null;

                // Each image loads in its own try block, so one missing or unreadable file does
                // not stop the others. A failed load is traced and leaves that image null.
                try
                {
                    saveLayoutImg = m_systemHelper.GetImage("ConsoleSaveLayout.bmp");
                }
                catch (Exception e)
                {
                    TraceMe.TraceException(TraceLevel.Informational, MethodName, e);
                }
                try
                {
                    lockedModeImg = m_systemHelper.GetImage("ConsoleLockedMode.bmp");
                }
                catch (Exception e)
                {
                    TraceMe.TraceException(TraceLevel.Informational, MethodName, e);
                }
                try
                {
                    unlockedModeImg = m_systemHelper.GetImage("ConsoleUnlockedMode.bmp");
                }
                catch (Exception e)
                {
                    TraceMe.TraceException(TraceLevel.Informational, MethodName, e);
                }
                try
                {
                    showLogBookImg = m_systemHelper.GetImage("ViewLogbook.bmp");
                }
                catch (Exception e)
                {
                    TraceMe.TraceException(TraceLevel.Informational, MethodName, e);
                }

                //Assign loaded images to tool strip only
                if (saveLayoutImg != null)
                    tsBtnSaveLayout.Image = saveLayoutImg;

                if(showLogBookImg != null)
                    tsbShowLogBook.Image = showLogBookImg;

                // The locked and unlocked images fall back to embedded resources, so the
                // "tsBtnLockedMode" case in InvokeMenuAction has an image to assign.
                if (lockedModeImg != null)
                    lockedLayoutImg = lockedModeImg;
                else
                    lockedLayoutImg = Resources.Locked;

                if (unlockedModeImg != null)
                    unlockedLayoutImg = unlockedModeImg;
                else
                    unlockedLayoutImg = Resources.UnLocked;                
            }
            catch (Exception ex)
            {
                // Failures here are traced and swallowed, so the console continues with default
                // images.
                TraceMe.TraceException(TraceLevel.Informational, MethodName, ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Informational, MethodName);
            }
        }

        /// <summary>
        /// Sets the text of the layout combo box.
        /// </summary>
        private void SetLayoutComboBoxText()
        {
            const string MethodName = "AppConsoleForm.SetLayoutComboBoxText";
            TraceMe.Entry(TraceLevel.Exception, MethodName);

            try
            {
                // The loaded layout name is recorded as current in the context manager and is
                // stored in the settings under the current context's name.
                m_contextManager.CurrentContextLayout = m_currentLoadedLayout;
                m_settingsManager.AddOrUpdateContextLayout(m_contextManager.CurrentContext.Name, m_currentLoadedLayout);
                // The selection handler is detached before Text is set, so this programmatic
                // change does not run comboLayout_SelectedIndexChanged.
                comboLayout.SelectedIndexChanged -=comboLayout_SelectedIndexChanged;
                comboLayout.Text = m_currentLoadedLayout;
             }
             finally
             {
                 TraceMe.Exit(TraceLevel.Exception, MethodName);
                 // The handler is reattached in finally, so it is restored even when one of the
                 // steps above throws.
                 comboLayout.SelectedIndexChanged += comboLayout_SelectedIndexChanged;
             }
        }

        /// <summary>
        /// Invokes menu action or command on this Console.
        /// </summary>
        /// <param name="menuId">The IFC action identifier to execute.</param>
        /// <param name="applicationId">The identifier of application where this command is supposed to run.</param>
        /// <param name="tool">The ToolStripItem having the menu definition.</param>
        public void InvokeMenuAction(string menuId, string applicationId, ToolStripItem tool)
        {
            const string MethodName = "AppConsoleForm.InvokeMenuAction";
            TraceMe.Entry(TraceLevel.Informational, MethodName);

            try
            {
                // Console-owned IDs are handled directly. Any other ID falls to the default branch
                // and is routed to the pane whose key is the tool item's Tag.
                switch (menuId)
                {
                    case "SaveLayout":
                        SaveLayout();
                        break;
                    case "SaveAsLayout":
                        SaveAsLayout();
                        break;
                    case "LoadLayout":
                        LoadLayout();
                        break;
                    case "RTPReport":
                        GenerateRTPReport();
                        break;
                    case "LockSession":
                        LockSession();
                        break;
                    case "Contents":
                        ShowHelpContents(HelpNavigator.TableOfContents);
                        break;
                    case "Index":
                        ShowHelpContents(HelpNavigator.Index);
                        break;
                    case "Search":
                        ShowHelpContents(HelpNavigator.Find);
                        break;
                    case "About":
                        m_splashScreenMgr.ShowAboutBox(applicationId);
                        break;
                    case "SystemLogbook":
                        LaunchLogbook();
                        break;
                    case "AuditTrail":
                        LaunchAuditTrail();
                        break;
                    case "LockPane":
                        {
                            // Toggle Lock/Unlock command state
                            var ratLock = (ToolStripMenuItem)tool;
                            // The checked state is flipped first, and the new state then drives
                            // every setting below. The cast assumes the tool item is a
                            // ToolStripMenuItem.
                            ratLock.Checked = !ratLock.Checked;

                            // Any unsaved Layout changes should be saved to current context
                            if (m_IsLayoutDirty) SaveLastUsedLayout(m_contextManager.CurrentContext.Name, m_contextManager.CurrentContextLayout);
                            m_layoutManager.LockPanes(ratLock.Checked);
                            m_appMenuMgr.LockPanes = ratLock.Checked;
                            m_IsLayoutDirty = false;
                            m_settingsManager.LockPanes = ratLock.Checked;

                            // Disable view menu items
                            m_appMenuMgr.DisableViewMenu(ratLock.Checked);
                        }
                        break;
                    case "StatusBar":
						{
							var statBar = (ToolStripMenuItem)tool;
							// Flips the checked state and shows or hides the status bar to match.
							statBar.Checked = !statBar.Checked;
							ShowHideStatusBar(statBar.Checked);
						}
                        break;
                    case "Exit":
                        Close(); // will close the form
                        break;
                    case "tsBtnLockedMode":
                        // The button's current Checked state is read rather than flipped here. The
                        // new value is then sent to the panes through NotifyChangedSetting, and
                        // the icon is switched to match.
                        m_settingsManager.LockedMode = tsBtnLockedMode.Checked;
                        NotifyChangedSetting("Console.LockedMode", m_settingsManager.LockedMode);
                       if(m_settingsManager.LockedMode)
                           tsBtnLockedMode.Image = lockedLayoutImg;
                        else
                           tsBtnLockedMode.Image = unlockedLayoutImg;
                        break;
                    case "NoEventMessages":
						{
							// toggle the ON/OFF State - Update Menu & alert Involved panes
							var barchButton = tool as ToolStripMenuItem;
							// If the tool item is not a menu item, the setting is left unchanged,
							// but the current value is still sent to the panes.
							if (barchButton != null)
							{
								barchButton.Checked = !barchButton.Checked;
								m_settingsManager.NoEventMessages = barchButton.Checked;
							}
							NotifyChangedSetting("NoEventMessages", m_settingsManager.NoEventMessages);
						}
                        break;
                    default:
                        object result;
                        string resultMessage;
                        IAgtVoyConsolePane executerPane;
                        // The Tag's string form is used as the pane key. If no pane matches, the
                        // command is dropped silently.
                        m_paneMgr.PaneControlList.TryGetValue(tool.Tag.ToString(), out executerPane);
                        if (executerPane == null)
                            return;

                        var actNteractionPane = executerPane as IVoyCommand;
                        if (actNteractionPane != null)
                        {
                            // Prepare command information
                            IVoyCommandInfo commandInfo = new CommandInfo();

                            // Prevent infinite recursion in "Execute()" if CommandID is null or empty.
                            IContextActionInfo actionInfo = null;
                            if (!string.IsNullOrEmpty(menuId))
                            {
                                // Here the context action is looked up by menuId itself, unlike
                                // InvokeMenuActionOnPane, which uses the menu row's CommandID.
                                actionInfo = m_contextManager.CurrentContext.GetActionInfo(menuId);
                                if (actionInfo != null)
                                {
                                    commandInfo.CommandID = actionInfo.ActionID;
                                    // The owner is the pane key taken from the Tag, so the
                                    // executing pane can tell that a console menu requested the
                                    // command.
                                    commandInfo.Requester = "Console"; // For Acquisition and Data Browser invoked by menu
                                    commandInfo.CommandOwner = tool.Tag.ToString();

                                    // Ask all panes if they want to participate into current interpane communication.
                                    bool allPanesAccept = true;
                                    // This is the same consent poll as InvokeExecuteOnPane, done
                                    // inline. Here abortReason starts as null, refusals use the
                                    // Information icon, and the generic message names the refusing
                                    // pane rather than the target pane.
                                    foreach (IVoyCommand voyPane in m_paneMgr.PaneControlList.Values.OfType<IVoyCommand>())
                                    {
                                        if (voyPane != null)
                                        {
                                                string abortReason = null;
                                                bool paneAccepts = true;
                                                try
                                                {
                                                    // If CanExecute throws, paneAccepts stays true, so
                                                    // the failure does not veto the command.
                                                    paneAccepts = voyPane.CanExecute(commandInfo, out abortReason);
                                                }
                                                catch (Exception ex)
                                                {
                                                    TraceMe.TraceError(TraceLevel.Verbose, MethodName, "PaneID '" + ((IAgtVoyConsolePane)voyPane).PaneID +
                                                                                              "' failed in IVoyCommand.CanExecute call for '" + commandInfo.CommandID +
                                                                                              "' to be executed by PaneID '" + executerPane.PaneID + "'. It will be excluded from current interpane communication. #Exception: " + ex.ToString());
                                                }
                                                if (!paneAccepts)
                                                {
                                                    TraceMe.TraceInfo(TraceLevel.Verbose, MethodName, "PaneID '" + ((IAgtVoyConsolePane)voyPane).PaneID + "' wants to abort command '" + commandInfo.CommandID +
                                                                                             "' to be executed by pane '" + executerPane.PaneID + "'. Reason: " + abortReason);
                                                }

                                            allPanesAccept = (allPanesAccept) ? paneAccepts : false;
                                            if (!allPanesAccept)
                                            {
                                                if (!string.IsNullOrEmpty(abortReason))
                                                    MessageBox.Show(this, abortReason, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                else
                                                    MessageBox.Show(this, string.Format(Resources.CommandExecutionAborted_NoReasonByParticipantPanes, GetPaneName((IAgtVoyConsolePane)voyPane)), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                break; // SOP No force - Stop and give up on participating Pane if we have one
                                            }
                                        }
                                    }

                                    if (allPanesAccept)
                                    {
                                        string UnableToExecuteCommandReason = string.Empty;
                                        // actionInfo is non-null in this branch. The async flag
                                        // comes from the context action definition.
                                        actNteractionPane.Execute(commandInfo, actionInfo.IsASynchronous, out UnableToExecuteCommandReason);
                                        if (!string.IsNullOrEmpty(UnableToExecuteCommandReason))
                                        {
                                            TraceMe.TraceInfo(TraceLevel.Verbose, MethodName, "Pane '" + executerPane.PaneID + "' could not execute command '" + commandInfo.CommandID + "'. Reason: " + UnableToExecuteCommandReason);
                                            MessageBox.Show(this, UnableToExecuteCommandReason, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        }
                                        // The tool's tag names are toggled after Execute whenever
                                        // every pane accepted, even if Execute returned a reason.
                                        ToggleTagNames(tool);
                                    }
                                }
                                else
                                {
                                    TraceMe.TraceWarning(TraceLevel.Informational, MethodName, "Pane '" + executerPane.PaneID + "' implements " +
                                                     "IVoyCommand however CommandID '" + menuId +
                                                     "' could not be called via IVoyCommand.Execute because its context action info is not defined. Executing command using IAgtVoyConsolePane.ExecuteCommand.");

                                    // This is the fallback for an IVoyCommand pane whose action is
                                    // not defined in the current context. The command runs through
                                    // ExecuteCommand with no parameters and without the consent
                                    // poll.
                                    if (!executerPane.ExecuteCommand(menuId, null, out result, out resultMessage))
                                    {
                                        if (!string.IsNullOrEmpty(resultMessage))
                                            MessageBox.Show(this, resultMessage, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        else
                                            MessageBox.Show(this, string.Format(Resources.CommandExecutionAborted_NoReasonByParticipantPanes, GetPaneName(executerPane)), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        // SOP No force execution - Stop and give up on participating Pane if we have one
                                    }
                                }
                            }
                        }
                        else if (!executerPane.ExecuteCommand(menuId, null, out result, out resultMessage))
                        {
                            // Reached for panes that do not implement IVoyCommand: the command was
                            // run directly with no consent poll. On failure, the pane's message is
                            // shown, or a generic one naming that pane.
                            if (!string.IsNullOrEmpty(resultMessage))
                                MessageBox.Show(this, resultMessage, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            else
                                MessageBox.Show(this, string.Format(Resources.CommandExecutionAborted_NoReasonByParticipantPanes, GetPaneName(executerPane)), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // SOP No force execution - Stop and give up on participating Pane if we have one
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                // Rethrown after tracing, so the caller handling the menu click sees the original
                // exception.
                TraceMe.TraceException(TraceLevel.Exception, MethodName, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Exception, MethodName);
            }
        }

        /// <summary>
        /// Returns the name of the pane
        /// </summary>
        /// <param name="pane">pane reference</param>
        /// <returns>name of the pane</returns>
        private string GetPaneName(IAgtVoyConsolePane pane)
        {
            var paneID = pane.PaneID;
            string strPaneName = paneID;
            PaneInfo info;
            // Falls back to the pane ID when there is no PaneInfo, the entry is null, or its
            // display name is empty. For example, a "MethodPane" with no entry is shown as
            // "MethodPane".
            if (!m_paneMgr.PaneList.TryGetValue(paneID, out info) || info == null || string.IsNullOrEmpty(info.DisplayName))
                strPaneName = paneID;
            else
                strPaneName = info.DisplayName;
            return strPaneName;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only when called from Dispose(), not from the
            // finalizer path. The base form is disposed in both cases.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
