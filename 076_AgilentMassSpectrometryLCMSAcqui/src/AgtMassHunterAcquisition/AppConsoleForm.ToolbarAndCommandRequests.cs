/*****************************************************************************************
 * This is the main container form for the data acquisition window.
 *****************************************************************************************/

using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Windows.Forms;
using System.Collections.Generic;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Classes;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyContextInfo;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Infragistics.Win.UltraWinDock;
using System.Configuration;
using System.Windows.Interop;
using AgtVoyDisplayErrorMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.SyvaTiaDisplayErrorMessage;
using IAgtVoyConsolePane = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePane;
using IAgtVoyContext = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContext;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition
{
    public partial class AppConsoleForm : Form
    {
        #region AppConsoleForm Methods

        /// <summary>
        /// Handles the console's toolbar and menu events and routes commands between panes. The
        /// method and worklist dropdowns pass the chosen recent-file entry to a pane through
        /// ExecuteCommand. The layout combo loads a layout file for the current context and then
        /// hides panes that context does not support. The context combo first asks the outgoing
        /// context's panes whether they are ready to switch. If they are, it pushes the new context
        /// to every pane and to the menus, then refreshes the layout combo while
        /// m_bContextSwitching is set. Boolean fields such as m_doContextSwitch, m_bLoadLayout and
        /// m_IsLayoutDirty gate whether these handlers act when they are re-entered.
        /// </summary>
        void ddlMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            TraceMe.Entry( TraceLevel.Verbose, "AppConsoleForm.ddlMethod_SelectedIndexChanged" ) ;

            try
            {
                // The sender's Tag holds the key used to look up the target pane in
                // PaneControlList.
                ToolStripItem selectControl = sender as ToolStripItem;

                Object[] argumentMet = new Object[1];
                Object outputMet = null;
                string errorMsg = null;

                // When this flag is false, the selection change is ignored, so the dropdown can be
                // repopulated without loading a method.
                if (false == m_methodPerformSelectIndexChange)
                    return;

                // A SelectedIndex of -1 means nothing is selected, so there is no MRU entry to
                // load.
                if (m_paneMgr.PaneControlList.ContainsKey("MethodPane") && ddlMethod.SelectedIndex != -1)
                {
                  IAgtVoyConsolePane childPane = m_paneMgr.PaneControlList[selectControl.Tag.ToString()];
                  string selectedMethod = ddlMethod.SelectedItem.ToString();
                  // The placeholder entry shown for an empty recent-method list is not a method,
                  // so it is skipped.
                  if (selectedMethod.Contains(Properties.Resources.NoRecentMethod))
                      return;

                  // The argument comes from MRUList at the same index as the selection, not from
                  // the display text; selecting index 2 sends MRUList[2]. The command's output and
                  // error message are not used.
                  argumentMet[0] = ddlMethod.MRUList[ddlMethod.SelectedIndex];
                  childPane.ExecuteCommand("LoadAcquisitionMethod", argumentMet, out outputMet, out errorMsg);
                }
            }
            catch( Exception exception )
            {
                // Exceptions are traced and shown to the user instead of leaving the event
                // handler.
                TraceMe.TraceException(TraceLevel.Info, "AppConsoleForm.ddlMethod_SelectedIndexChanged", exception);
                AgtVoyDisplayErrorMessage.Show(this, Text, exception);
            }
            finally
            {
                TraceMe.Exit( TraceLevel.Verbose, "AppConsoleForm.ddlMethod_SelectedIndexChanged" ) ;
            }
        }

        /// <summary>
        /// Mirrors the method dropdown handler for the worklist dropdown, sending the selected MRU
        /// entry as an "OpenWorklist" command.
        /// </summary>
        void ddlWorklist_SelectedIndexChanged(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.Verbose, "AppConsoleForm.ddlWorklist_SelectedIndexChanged");
            try
            {
                ToolStripItem selectControl = sender as ToolStripItem;

                object[] argumentWklst = new object[1];
                object outputWklst = null;
                string errorMsgWklst = null;
                // While m_wklstPerformSelectIndexChange is false, selection changes are ignored so
                // the list can be refilled without opening a worklist.
                if (false == m_wklstPerformSelectIndexChange)
                    return;

                if (m_paneMgr.PaneControlList.ContainsKey("WorklistPane") && ddlWorklist.SelectedIndex != -1)
                {
                    IAgtVoyConsolePane childPane = m_paneMgr.PaneControlList[selectControl.Tag.ToString()];
                    string selectedWorklist = ddlWorklist.SelectedItem.ToString();
                    // The placeholder entry shown for an empty recent-worklist list is skipped.
                    if (selectedWorklist.Contains(Properties.Resources.NoRecentWorklist))
                        return;
                    // The MRU entry at the selected index, not the displayed text, is passed to
                    // the pane.
                    argumentWklst[0] = ddlWorklist.MRUList[ddlWorklist.SelectedIndex];
                    childPane.ExecuteCommand("OpenWorklist", argumentWklst, out outputWklst, out errorMsgWklst);
                }
            }
            catch (Exception exception)
            {
                TraceMe.TraceException(TraceLevel.Info, "AppConsoleForm.ddlWorklist_SelectedIndexChanged", exception);
                AgtVoyDisplayErrorMessage.Show(this, Text, exception);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, "AppConsoleForm.ddlWorklist_SelectedIndexChanged");
            }
        }

       /// <summary>
       /// Loads the layout file chosen in the layout combo for the current context, records it as
       /// that context's layout, then hides panes the context does not support.
       /// </summary>
       void comboLayout_SelectedIndexChanged(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.Debug, "AppConsoleForm.comboLayout_SelectedIndexChanged");

            try
            {
                // Captures the layout in use before this selection is applied.
                m_currentLoadedLayout = m_contextManager.CurrentContextLayout;
                this.Cursor = Cursors.WaitCursor;
                string selectedLayout = comboLayout.SelectedItem.ToString();

                // A reload happens when the layout is dirty, at start-up, when the selection
                // differs case-insensitively from the current layout, or when the context changed
                // since the previous one. Reselecting "A.lyt" while "a.lyt" is current, with
                // nothing else changed, skips the block.
                if (m_IsLayoutDirty || m_isStartUp || (string.Compare(m_contextManager.CurrentContextLayout, selectedLayout, true) != 0) || (string.Compare(m_contextManager.CurrentContext.Name, m_contextManager.PreviousContext.Name, true) != 0))
                {
                    // During a context switch the outgoing context's layout is saved by the
                    // context handler before the switch, so it is not saved again here.
                    if (false == m_bContextSwitching)
                        SaveLastUsedLayout(m_contextManager.CurrentContext.Name, m_contextManager.CurrentContextLayout);

                    if (!string.IsNullOrEmpty(selectedLayout))
                    {
                        // The selection becomes the current layout and is stored in settings as
                        // this context's layout.
                        m_contextManager.CurrentContextLayout = selectedLayout;
                        m_settingsManager.AddOrUpdateContextLayout(m_contextManager.CurrentContext.Name, selectedLayout);
                    }

                    // When m_bLoadLayout is false, no file is loaded. The finally block resets it
                    // to true, so suppression lasts for one call only.
                    if (m_bLoadLayout)
                    {
                        String LayoutPath = string.Empty;
                        // A "(sys)" marker means a layout from the install home, and the marker is
                        // stripped from the file name. "X(sys)" resolves to X under m_InstallHome;
                        // otherwise the file is taken from m_CustomerHome.
                        if (selectedLayout.Contains("(sys)"))
                        {
                            LayoutPath = m_InstallHome;
                            selectedLayout = selectedLayout.Replace("(sys)", "");
                        }
                        else
                        {
                            LayoutPath = m_CustomerHome;
                        }
                        LayoutPath = Path.Combine(LayoutPath, @"Contexts");
                        LayoutPath = Path.Combine(LayoutPath, m_contextManager.CurrentContext.Name);
                        // The resulting path is home\Contexts\<context name>\<layout file>.
                        string selectedLayoutPath = Path.Combine(LayoutPath, selectedLayout);

                        if (File.Exists(selectedLayoutPath))
                        {
                            if (m_layoutManager.LoadLayout(selectedLayoutPath, m_contextManager.CurrentContext))
                            {
                                // if comboLayout text has been modified, like remove "(sys)", update it accordingly
                                if (!String.Equals(selectedLayout, comboLayout.Text,
                                                   StringComparison.OrdinalIgnoreCase))
                                {
                                    // The handler is detached while Text is set so that the change
                                    // does not re-enter this method. The finally block reattaches
                                    // it even if the setter throws.
                                    comboLayout.SelectedIndexChanged -= comboLayout_SelectedIndexChanged;
                                    try
                                    {
                                        comboLayout.Text = selectedLayout;
                                    }
                                    finally
                                    {
                                        comboLayout.SelectedIndexChanged += comboLayout_SelectedIndexChanged;
                                    }
                                }
                                m_IsLayoutDirty = false;
                            }
                            else
                            {
                                // When loading fails, the user is told and SetLayoutComboBoxText
                                // is called to reset the combo text.
                                MessageBox.Show(this, string.Format(Properties.Resources.Error_LoadLayoutFailed, selectedLayout), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                SetLayoutComboBoxText();
                            }
                        }
                        else
                        {
                            if (File.Exists(selectedLayoutPath) == false)
                            {
                                TraceMe.TraceInfo(TraceLevel.Debug, "AppConsoleForm.comboLayout_SelectedIndexChanged", "Could not find the last used layout hence loading default for that context.");
                                // If the chosen file is missing, Default.lyt in the same context
                                // folder is tried next.
                                selectedLayoutPath = Path.Combine(LayoutPath, "Default.lyt");
                                if (File.Exists(selectedLayoutPath))
                                {
                                    if (m_layoutManager.LoadLayout(selectedLayoutPath, m_contextManager.CurrentContext))
                                    {
                                        m_IsLayoutDirty = false;
                                    }
                                    else
                                    {
                                        // The error message still names the originally selected
                                        // layout, not Default.lyt.
                                        MessageBox.Show(this, string.Format(Properties.Resources.Error_LoadLayoutFailed, selectedLayout), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        SetLayoutComboBoxText();
                                    }
                                }
                                else
                                {
                                    // If Default.lyt is also missing, the layout manager builds
                                    // the default layout from the context name.
                                    m_layoutManager.LoadDefaultLayout(m_contextManager.CurrentContext.Name,
                                                                      m_contextManager.CurrentContext);
                                    m_IsLayoutDirty = false;
                                }
                            }
                        }

                        //Now hide unsupported panes using layout manager.
                        foreach (string paneId in m_paneMgr.PaneControlList.Keys)
                        {
                            // A pane missing from the context's SupportedPanes is hidden. A
                            // supported pane is hidden only when the context does not allow it.
                            string[] paneIdList = m_contextManager.CurrentContext.SupportedPanes.Where(s => s == paneId).ToArray();

                            if (paneIdList != null && paneIdList.Length > 0)
                            {
                                if (!m_contextManager.CurrentContext.IsAllowedPane(paneId))
                                {
                                    m_layoutManager.UpdatePaneViewState(paneId, false);
                                }
                            }
                            else
                            {
                                m_layoutManager.UpdatePaneViewState(paneId, false);
                            }
                        }
                        // Pane menus are refreshed after visibility changes so they match the
                        // shown panes.
                        m_appMenuMgr.ShowHideMenusOfPanes();
                    }
                }
            }
            catch( Exception exception )
            {
                // Failures here are only traced; the user gets no message.
                TraceMe.TraceException(TraceLevel.Debug, "AppConsoleForm.comboLayout_SelectedIndexChanged", exception.Message.ToString());
            }
            finally
            {
                // This cleanup runs on every exit path. It reapplies the pane-lock setting, resets
                // the save and load flags to true and the dirty flag to false, and restores the
                // cursor.
                m_layoutManager.LockPanes(m_settingsManager.LockPanes);
                m_bSaveLayout = true;
                m_bLoadLayout = true;
                m_IsLayoutDirty = false;
                
                this.Cursor = Cursors.Default;
                TraceMe.Exit(TraceLevel.Debug, "AppConsoleForm.comboLayout_SelectedIndexChanged");
            }
        }

        /// <summary>
        /// Switches the application to the context chosen in the context combo. If any pane of the
        /// outgoing context refuses, the switch is undone; otherwise every pane, the menus and the
        /// layout combo are updated.
        /// </summary>
        void comboContext_SelectedIndexChanged(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.Debug, "AppConsoleForm :: comboContext_SelectedIndexChanged()");

            try
            {
                // m_doContextSwitch is cleared while the combo is being reverted below, so setting
                // its text does not start another switch.
                if (false == m_doContextSwitch)
                    return;

                Cursor.Current = Cursors.WaitCursor;

                string currentContext = comboContext.SelectedItem.ToString();
                
                if (string.IsNullOrEmpty(currentContext))
                {
                    TraceMe.TraceInfo(TraceLevel.Debug, "AppConsoleForm.comboContext_SelectedIndexChanged", "Selected context is null/empty. Context is not applied. Returning...");
                    return;
                }

                var prevContext = m_contextManager.CurrentContext;
                // The outgoing context is recorded first; the layout handler compares
                // PreviousContext with CurrentContext to decide whether to reload.
                m_contextManager.PreviousContext = prevContext;
                if (!string.Equals(m_contextManager.CurrentContext.Name, currentContext, StringComparison.OrdinalIgnoreCase))
                {
                    // The outgoing context's layout is saved before CurrentContext changes.
                    SaveLastUsedLayout(m_contextManager.CurrentContext.Name, m_contextManager.CurrentContextLayout);

                    // The new context is looked up by exact, case-sensitive name. Its last layout
                    // is then read from the settings dictionary keyed by context name.
                    m_contextManager.CurrentContext = m_contextManager.ContextInfo.FirstOrDefault(s => s.Name == currentContext);
                    m_contextManager.CurrentContextLayout = m_settingsManager.LastContextLayouts[m_contextManager.CurrentContext.Name];
                }
                else
                {
                    // When the name did not change, there is nothing to do outside start-up. At
                    // start-up the handler goes on so the context is applied the first time.
                    if (!m_isStartUp && string.Equals(prevContext.Name, currentContext, StringComparison.OrdinalIgnoreCase))
                    {
                        return;
                    }
                }

                var currentContextInfo = m_contextManager.CurrentContext;
                if (currentContextInfo == null)
                {
                    TraceMe.TraceInfo(TraceLevel.Debug, "AppConsoleForm.comboContext_SelectedIndexChanged", "Current context object is null. Context is not applied. Returning...");
                    return;
                }

                bool isReadyToSwitch = true;
                bool status = false;
                string reason = null;

                StringBuilder errMessage = new StringBuilder();

                // At start-up no readiness check is made. Otherwise each supported pane of the
                // outgoing context that exists and implements IAgtVoyContext is asked
                // ReadyToSwitch. The first refusal or exception stops the loop and blocks the
                // switch.
                if (!m_isStartUp)
                {
                    foreach (string paneId in prevContext.SupportedPanes)
                    {
                        if (!m_paneMgr.PaneControlList.ContainsKey(paneId))
                            continue;

                        var pane = m_paneMgr.PaneControlList[paneId] as IAgtVoyContext;
                        if (pane == null)
                            continue;

                        try
                        {
                            pane.ReadyToSwitch(currentContextInfo, out status, out reason);
                            if (!status)

                            {
                                isReadyToSwitch = false;
                                // Only the refusing pane's reason is collected, because the loop
                                // stops at the first refusal.
                                errMessage.Append(reason + Environment.NewLine);
                                break;
                            }
                        }
                        catch (Exception exception)
                        {
                            TraceMe.TraceException(TraceLevel.Debug, "AppConsoleForm.comboContext_SelectedIndexChanged",
                                                   exception);
                            isReadyToSwitch = false;
                            break;
                        }
                    }
                }
                if (!isReadyToSwitch)
                {
                    MessageBox.Show(this, errMessage.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    // To undo the switch, the guard is cleared, the combo text and current context
                    // are restored to the previous ones along with their saved layout, and the
                    // guard is set again.
                    m_doContextSwitch = false;
                    comboContext.Text = prevContext.Name;
                    m_contextManager.CurrentContext = m_contextManager.PreviousContext;
                    m_contextManager.CurrentContextLayout = m_settingsManager.LastContextLayouts[m_contextManager.CurrentContext.Name];
                    m_doContextSwitch = true;
                    return;
                }

                // The combo stays disabled during the switch. The finally block re-enables it only
                // when the context allows "Console.comboContext" and the worklist engine is not
                // running.
                comboContext.Enabled = false;

                // Every pane implementing IAgtVoyContext receives the new context. A failure is
                // traced per pane, so one failing pane does not stop the rest.
                foreach (string paneId in (m_paneMgr.PaneControlList.Keys))
                {
                    var pane = m_paneMgr.PaneControlList[paneId] as IAgtVoyContext;
                    if (pane == null)
                        continue;

                    try
                    {
                        pane.SetContext(currentContextInfo);
                    }
                    catch (Exception ex)
                    {
                        TraceMe.TraceError(TraceLevel.Debug, "AppConsoleForm.comboContext_SelectedIndexChanged", "Setting context on pane '" + paneId + "' is failed. Exception:" + ex.ToString());
                    }
                }

                try
                {
                    // Menu and tool update failures are traced and do not stop the layout refresh.
                    m_appMenuMgr.ApplyContextOnMenusAndTools(currentContextInfo);
                }
                catch (Exception exception)
                {
                    TraceMe.TraceException(TraceLevel.Debug, "AppConsoleForm.comboContext_SelectedIndexChanged", exception);
                }

                // While this flag is set, the layout handler does not save the last used layout.
                // The finally block clears it even if the refresh throws.
                m_bContextSwitching = true;
                try
                {
                    SetLayoutComboBox(currentContext, true, true);
                }
                finally
                {
                    m_bContextSwitching = false;
                }
            }
            catch (Exception exception)
            {
                TraceMe.TraceException(TraceLevel.Debug, "AppConsoleForm.comboContext_SelectedIndexChanged", exception);
            }
            finally
            {
                if( m_contextManager != null
                    && m_contextManager.CurrentContext != null
                    && m_contextManager.CurrentContext.IsAllowedAction("Console.comboContext")
                    && !m_appMenuMgr.IsWklsEngRunning
                    )
                {
                    comboContext.Enabled = true;
                }
                Cursor.Current = Cursors.Default;
                TraceMe.Exit( TraceLevel.Debug, "AppConsoleForm.comboContext_SelectedIndexChanged" ) ;
            }
        }

        /// <summary>
        /// Saves the current layout; on failure the user sees a warning with the exception message.
        /// </summary>
        void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string methodName = "AppConsoleForm.saveToolStripMenuItem_Click";

            TraceMe.Entry(TraceLevel.Verbose, methodName);
            try
            {
                SaveLayout();
            }
            catch (Exception exception)
            {
                TraceMe.TraceException(TraceLevel.Verbose, methodName, exception);
                MessageBox.Show(String.Format(Properties.Resources.LayoutSaveFailed, exception.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, methodName);
            }
        }

        /// <summary>
        /// Saves the layout under a new name, with the same failure warning as Save.
        /// </summary>
        void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string methodName = "AppConsoleForm.saveAsToolStripMenuItem_Click";

            TraceMe.Entry(TraceLevel.Verbose, methodName);
            try
            {
                SaveAsLayout();
            }
            catch (Exception exception)
            {
                TraceMe.TraceException(TraceLevel.Verbose, methodName, exception);
                MessageBox.Show(String.Format(Properties.Resources.LayoutSaveFailed, exception.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, methodName);
            }
        }

        /// <summary>
        /// Opens the logbook; failures are traced only.
        /// </summary>
        void tsbShowLogBook_Click(object sender, System.EventArgs e)
        {
            string methodName = "AppConsoleForm.tsbShowLogBook_Click";

            TraceMe.Entry(TraceLevel.Verbose, methodName);
            try
            {
                LaunchLogbook();
            }
            catch (Exception exception)
            {
                TraceMe.TraceException(TraceLevel.Verbose, methodName, exception);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, methodName);
            }
        }

        void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string methodName = "AppConsoleForm::exitToolStripMenuItem_Click";

            TraceMe.Entry(TraceLevel.Info, methodName);

            // Close starts the form's closing sequence, which leads to OnClosed below.
            Close();

            TraceMe.Exit(TraceLevel.Diagnostic,methodName); 
        }

        /// <summary>
        /// Logs out of the compliance handler, cleans up, and then raises Closed. When
        /// m_shouldProceed is false, it returns early and none of this happens, including
        /// base.OnClosed.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            //Logout from the Compliance System if logged in.
            TraceMe.Entry(TraceLevel.Info, "AppConsoleForm.OnClosed");
            try
            {
                if (!m_shouldProceed)
                    return;

                // A failed or throwing logout is only traced, so CleanUp still runs.
                try
                {
                    if( m_complianceHandler != null && m_complianceHandler.Logout() == false )
                    {
                        TraceMe.TraceWarning( TraceLevel.Info, "AppConsoleForm.OnClosed", "Logout failed." ) ;
                    }
                }
                catch( Exception ex )
                {
                    TraceMe.TraceException( TraceLevel.Info, "AppConsoleForm.OnClosed", ex ) ;
                }			
            
			    CleanUp();

                // base.OnClosed runs after CleanUp, so Closed event subscribers see the cleaned-up
                // form.
                base.OnClosed(e);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Info, "AppConsoleForm.OnClosed", ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, "AppConsoleForm.OnClosed");
            }
        }
        #endregion

        #region IAgtVoyConsoleSite :: RequestExecution

        /// <summary>
        /// Approves and runs a command requested by a pane. Every IVoyCommand pane is polled with
        /// CanExecute, and any refusal returns false with the combined reasons. Otherwise the
        /// command runs on the owner pane given by the current context's action info.
        /// </summary>
        private bool AppConsoleForm_RequestExecution(IVoyCommandInfo commnadInfo, out string reason)
        {
            const string methodName = "AppConsoleForm.AppConsoleForm_RequestExecution";
            TraceMe.Entry( TraceLevel.Info, methodName ) ;

            try
            {
                reason = string.Empty;
                // A null argument throws ArgumentNullException, which the outer catch traces and
                // rethrows.
                if (commnadInfo == null)
                {
                    throw new ArgumentNullException("commnadInfo", @"Passed IVoyCommandInfo object is null.");
                }

                var panes = new List<Exception>();
                // Only panes implementing IVoyCommand take part in polling and execution.
                IVoyCommand[] panelList = m_paneMgr.PaneControlList.Values.OfType<IVoyCommand>().ToArray();
                var reasons = new List<string>();
                // The owner pane ID comes from the current context's action info for this command
                // ID and is written back onto the command info.
                var actionInfo = m_contextManager.CurrentContext.GetActionInfo(commnadInfo.CommandID);
                commnadInfo.CommandOwner = actionInfo.OwnerID;
                string paneReason = null;

                foreach (var outerPane in panelList)
                {
                    var pane = outerPane as IAgtVoyConsolePane;
                    try
                    {
                        bool canExecute;

                        try
                        {
                            // If CanExecute throws, that pane is skipped and its objection is not
                            // counted.
                            canExecute = outerPane.CanExecute(commnadInfo, out paneReason);
                        }
                        catch (Exception exception)
                        {
                            TraceMe.TraceWarning(TraceLevel.Info, methodName, String.Format("Pane: {0}, IVoyCommand.CanExecute returned false. Exception: {1}", pane.PaneID, exception.ToString()));
                            continue;
                        }

                        if (!canExecute)
                        {
                            TraceMe.TraceInfo(TraceLevel.Info, methodName, String.Format("Pane: {0}, IVoyCommand.CanExecute returned false. Reason: {1}", pane.PaneID, paneReason));

                            // Reasons are joined with newlines. If panes A and B refuse with "r1"
                            // and "r2", reason becomes "r1" then "r1\nr2". Only the count of the
                            // reasons list is used.
                            if (string.IsNullOrEmpty(reason))
                            {
                                reason = paneReason;
                            }
                            else
                            {
                                reason = String.Concat(reason, Environment.NewLine, paneReason);
                            }

                            reasons.Add(reason);
                        }
                    }
                    catch (Exception exception)
                    {
                        TraceMe.TraceException(TraceLevel.Info, methodName, exception.ToString());
                        TraceMe.TraceError(TraceLevel.Info, methodName, String.Format("Unable to execute NotifyExecutionState method on Pane: {0}", pane.PaneID));
                        panes.Add(exception);
                    }
                }

                // A single refusal from any pane vetoes the command.
                if (reasons.Count > 0)
                {
                    return false;
                }

                // The owner pane is matched by case-insensitive PaneID.
                var command = panelList.FirstOrDefault(p => String.Equals(((IAgtVoyConsolePane)p).PaneID, commnadInfo.CommandOwner, StringComparison.OrdinalIgnoreCase));
                if (command == null)
                {
                    reason = "Unable to execute command '" + commnadInfo.CommandID + "' requested by pane '" + commnadInfo.Requester + "' because owner pane '" + commnadInfo.CommandOwner + "' not found";
                    TraceMe.TraceError(TraceLevel.Info, methodName, reason);
                    return false;
                }

                // Execute is told whether the action is asynchronous and overwrites reason. The
                // method returns true whatever that reason holds.
                command.Execute(commnadInfo, actionInfo.IsASynchronous, out reason);
                return true;
            }
            catch (Exception exception)
            {
                TraceMe.TraceException(TraceLevel.Diagnostic, methodName, exception.ToString());
                // The rethrow keeps the original stack trace for the caller.
                throw;
            }
            finally
            {
                TraceMe.Exit( TraceLevel.Diagnostic, methodName ) ;
            }
        }
        #endregion
    }
}
