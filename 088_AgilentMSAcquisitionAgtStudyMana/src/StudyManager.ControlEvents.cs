/*
 * Handles the Study Manager form's control events and the callbacks that keep its current-study
 * panel in step with the study engine. Engine-driven callbacks can arrive on any thread. They
 * re-post themselves with BeginInvoke and do their work on the UI thread. Status strings are
 * collected in m_StatusQ, which the Show All Statuses button can expand into the status box.
 * Queue-state changes enable or disable the lock, edit-worklist, locked-mode and standby-script
 * controls. The m_ChangeADLockModeSettings, m_UpdateStadByScriptSettings and m_bUpdateLock flags
 * separate user edits, which are saved, from changes made in code, which are not.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW;
using System.Security;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.Misc;
using System.IO;
using Microsoft.Win32;
using Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo;
using IAgtVoyScriptBrowser = Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo.IRalvoRo;
using AgtVoyScriptBrowser = Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo.RalvoRo;
using Infragistics.Win.UltraWinStatusBar;
using System.Security.Permissions;
using System.Globalization;
using AGTPICSYSSERVICESLib;

namespace Agilent.MSAcquisition.AgtStudyManager
{
    public partial class StudyManager : System.Windows.Forms.Form
    {
        #region "GUI Events"

        //
        // This event function handles the click event of Show All Statuses button
        ///
        private void btnShowAllStatuses_Click(object sender, EventArgs e)
        {
            // The handler toggles between a collapsed view, showing only the latest status, and an
            // expanded view, listing every status collected in m_StatusQ; m_LastStatusTextBoxState
            // records which view is showing (true means expanded).
            TraceMe.Entry(EventTraceLevel.Info, "frmStudyManager::btnShowAllStatuses_Click()");

            try
            {
                // The resource manager reads the expand and collapse button images that the
                // designer stored in the form's resources.
                ComponentResourceManager rm = new ComponentResourceManager(typeof(StudyManager));

                // Collapsing undoes the expansion in the else branch, so the two heights only
                // return to their designed sizes if every expand is paired with a collapse.
                if (m_LastStatusTextBoxState)
                {
                    // Set the Status textbox back to its original size
                    pnlCurrentStudy.Height -= 100;
                    // The panel and the text box change by the same 100 pixels, so the box keeps
                    // its position and margins inside the panel; changing only one of them would
                    // clip the box or leave a gap.
                    txtCurrentStudyStatus.Height -= 100;

                    // Reset the flag...
                    m_LastStatusTextBoxState = false;

                    // Reset the Button's background image...
                    btnShowAllStatuses.Image = (Image)rm.GetObject("btnShowAllStatuses.BackgroundImage");

                    // Restore the most recent status to the Status text far
                    UpdateStudyDisplay();
                }
                else
                {
                    // Increment the Status textbox size by the incremental size...
                    pnlCurrentStudy.Height += 100;
                    // Example: a status box 40 pixels high becomes 140 pixels on expand and
                    // returns to 40 on the next click.
                    txtCurrentStudyStatus.Height += 100;

                    // Set the flag...
                    m_LastStatusTextBoxState = true;

                    // Set the button's background image...
                    btnShowAllStatuses.Image = (Image)rm.GetObject("Collapse_large");

                    // First clear the current status contents on the Status textbox...
                    txtCurrentStudyStatus.Clear();

                    // Add all the accumulated status strings into the status textbox...
                    for (int Job = 0; Job < m_StatusQ.Count; Job++)
                    {
                        // Statuses are written oldest first, in the order
                        // OnCurrentStudyStatusChanged added them, each on its own line; an empty
                        // m_StatusQ leaves the box blank.
                        txtCurrentStudyStatus.AppendText(m_StatusQ[Job]);
                        txtCurrentStudyStatus.AppendText("\n");
                    }
                }
            }
            catch (Exception Ex)
            {
                TraceMe.TracePrint(EventTraceLevel.Info, "", "Exception: " + Ex.Message);
            }
            finally
            {
                TraceMe.Exit(EventTraceLevel.Info, "frmStudyManager::btnShowAllStatuses_Click()");
            }
        }

        ////
        //// This event function handles the click event of Edit current Study worklist menu item.
        ////
        private void mnuEditWklstFrmStudy_Click(object sender, EventArgs e)
        {
            // Opens the worklist editor for the study now shown in the current-study panel, after
            // checking that the study folder exists and that editing is allowed.
            TraceMe.Entry(EventTraceLevel.Info, "frmStudyManager::mnuEditWklstFrmStudy_Click()");
            string StudyPath;


            try
            {
                StudyPath = this.txtStudyPath.Text;
                // The study folder is the path field joined with the name field; for example, path
                // "D:\Studies" and name "S1" give "D:\Studies\S1".
                StudyPath = Path.Combine(StudyPath, this.txtStudyName.Text);

                // A missing folder is raised as an exception, so the user sees it inside the
                // "failed to launch worklist editor" message shown by the catch block.
                if (!Directory.Exists(StudyPath))
                {
                    throw new Exception(Utilities.FormatString(Properties.Resources.IDS_STR_STUDY_NOT_EXIST, StudyPath));
                }

                // Before proceeding check the Worklist editing option is valid or not
                if (CheckIfEditStudyAllowed(StudyPath) == false)
                {
                    // A refusal is shown as information, not as an error, and the editor is not
                    // opened.
                    Utilities.ShowInformation(this, Properties.Resources.IDS_ERR_EDIT_WKLST_NOT_ALLOWED);
                    return;
                }

                // StudyType.CurrentStudy tells the editor that the worklist belongs to the current
                // study and not to a pending or completed one.
                this.ShowWorklistEditor(StudyPath, StudyType.CurrentStudy);
            }
            catch (Exception Ex)
            {
                TraceMe.TracePrint(EventTraceLevel.Info, "", "Exception: " + Ex.Message);
                Utilities.ShowError(this, Utilities.FormatString(Properties.Resources.IDS_ERR_FAILED_TO_LAUNCH_WKLS_EDITOR, Ex.Message));
            }
            finally
            {
                TraceMe.Exit(EventTraceLevel.Info, "frmStudyManager::mnuEditWklstFrmStudy_Click()");
            }
        }

        /// <summary>
        /// Event handler for the acquire data in locked mode setting
        /// </summary>
        private void chkAcqDataInLockedMode_CheckedChanged(object sender, EventArgs e)
        {
            TraceMe.Entry(EventTraceLevel.Info, "frmStudyManager::chkAcqDataInLockedMode_CheckedChanged()");
            try
            {
                // When code sets the checkbox (m_ChangeADLockModeSettings is false), nothing is
                // saved; the finally block still writes the exit trace.
                if (!m_ChangeADLockModeSettings)
                    return;

                UpdateAcqDataInLockedModeSetting();
            }
            catch (Exception e1)
            {
                TraceMe.TracePrint(EventTraceLevel.Info, "chkAcqDataInLockedMode_CheckedChanged", "Exception: " + e1.Message);
                Utilities.ShowError(this, Properties.Resources.IDS_ERR_FAILED_TO_SET_ACQDATAINLOCKEDMODE_SETTINGS + "\n" + e1.Message);
            }
            finally
            {
                TraceMe.Exit(EventTraceLevel.Info, "frmStudyManager::chkAcqDataInLockedMode_CheckedChanged()");
            }
        }

        /// <summary>
        /// This event handler resizes the ribbon bar by collapsing and expanding it.
        /// </summary>
        private void SettingsCheckBoxes_Click(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(EventTraceLevel.Info, "frmStudyManager::SettingsCheckBoxes_Click");
                // The ribbon is only touched when it is minimized, and it ends minimized.
                // Switching it off and back on makes the toolbar manager lay it out again, which
                // collapses a tab that was dropped open when a settings checkbox was clicked.
                if (ultraToolbarsManager1.Ribbon.IsMinimized)
                {
                    ultraToolbarsManager1.Ribbon.IsMinimized = false;
                    ultraToolbarsManager1.Ribbon.IsMinimized = true;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(EventTraceLevel.Info, "frmStudyManager::SettingsCheckBoxes_Click", "Error: " + ex.Message);
                Utilities.ShowError(this, ex.Message);
            }
            finally
            {
                TraceMe.Exit(EventTraceLevel.Info, "frmStudyManager::SettingsCheckBoxes_Click");
            }
        }

        /// <summary>
        /// This event handler monitors for the user pressing the HELP(F1) key on the keyboard, and
        /// shows HELP based on the active control on Study Manager GUI or the default help.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            TraceMe.Entry(EventTraceLevel.Info, "frmStudyManager::ProcessCmdKey()");
            try
            {
                // Only F1 is handled here; every other key, and any F1 press that throws, reaches
                // base.ProcessCmdKey at the end.
                if (keyData == Keys.F1)
                {
                    string strHelpTopic = string.Empty;

                    TraceMe.TracePrint(EventTraceLevel.Info, "", "Help File: " + m_helpFilePath);

                    // A missing help file is reported, and F1 still counts as handled, so nothing
                    // else reacts to the key.
                    if (!File.Exists(m_helpFilePath))
                    {
                        Utilities.ShowError(this, Utilities.FormatString(Properties.Resources.IDS_HELP_FILE_NOT_INSTALLED, m_helpFilePath));
                        return true;
                    }

                    string activeControlName = "";
                    // The search starts at the control that received the key message and walks up
                    // its parents, so a key pressed inside a grid cell editor still finds the grid
                    // or its container.
                    Control c = Control.FromChildHandle(msg.HWnd);
                    TraceMe.TracePrint(EventTraceLevel.Info, "", "Active control name: " + c.Name);

                    bool bhelpKeyMatch = false;
                    // The first control name that matches decides the topic. For example, if
                    // pendingStudyUltraGrid sits inside ultraTabControl1, focus in that grid gives
                    // the pending-study topic before the tab control is reached.
                    while (c != null)
                    {
                        activeControlName = c.Name;
                        switch (activeControlName)
                        {
                            // On the ribbon the topic follows the selected tab: "Settings" gives
                            // the settings topic, and "Home" or any other tab key keeps the
                            // toolbar topic set first.
                            case "_frmStudyManager_Toolbars_Dock_Area_Top":
                                // If the focus is on the toolbar, show help for the selected ribbon tab...
                                strHelpTopic = ((int)StudyManagerHelpContent.ToolbarHelpTopic).ToString(CultureInfo.CurrentCulture);
                                if (this.ultraToolbarsManager1.Ribbon.SelectedTab.Key == "Home")
                                {
                                    strHelpTopic = ((int)StudyManagerHelpContent.ToolbarHelpTopic).ToString(CultureInfo.CurrentCulture);
                                }
                                if (this.ultraToolbarsManager1.Ribbon.SelectedTab.Key == "Settings")
                                {
                                    strHelpTopic = ((int)StudyManagerHelpContent.SettingsTabHelpTopic).ToString(CultureInfo.CurrentCulture);
                                }
                                bhelpKeyMatch = true;
                                break;

                            // On the tab strip, "CompletedStudies" gives the completed-study
                            // topic; "PendingStudies" and any other key give the pending-study
                            // topic.
                            case "ultraTabControl1":
                                // If the focus is on the study tabs, show help for the selected study tab...
                                strHelpTopic = ((int)StudyManagerHelpContent.PendingStudyTabHelpTopic).ToString(CultureInfo.CurrentCulture);

                                if (this.ultraTabControl1.SelectedTab.Key == "PendingStudies")
                                {
                                    strHelpTopic = ((int)StudyManagerHelpContent.PendingStudyTabHelpTopic).ToString(CultureInfo.CurrentCulture);
                                }
                                if (this.ultraTabControl1.SelectedTab.Key == "CompletedStudies")
                                {
                                    strHelpTopic = ((int)StudyManagerHelpContent.CompletedStudyTabHelpTopic).ToString(CultureInfo.CurrentCulture);
                                }
                                bhelpKeyMatch = true;
                                break;

                            // Help topic IDs are the integer values of StudyManagerHelpContent
                            // written as strings, which is the form Help.ShowHelp expects with
                            // HelpNavigator.TopicId.
                            case "pendingStudyUltraGrid":
                                strHelpTopic = ((int)StudyManagerHelpContent.PendingStudyTabHelpTopic).ToString(CultureInfo.CurrentCulture);
                                bhelpKeyMatch = true;
                                break;

                            case "completedStudyUltraGrid":
                                strHelpTopic = ((int)StudyManagerHelpContent.CompletedStudyTabHelpTopic).ToString(CultureInfo.CurrentCulture);
                                bhelpKeyMatch = true;
                                break;

                            case "CurrentStudyGrpBox":
                                strHelpTopic = ((int)StudyManagerHelpContent.CurrentStudyHelpTopic).ToString(CultureInfo.CurrentCulture);
                                bhelpKeyMatch = true;
                                break;
                        }
                        // Leaving the loop on the first match keeps an outer container, such as
                        // the tab control, from replacing a more specific topic already chosen.
                        if (bhelpKeyMatch)
                        {
                            break;
                        }
                        // When no ancestor matches, c ends as null, the loop stops and
                        // strHelpTopic stays empty.
                        c = c.Parent;
                    }

                    // An empty topic, meaning no known control held focus, opens the help table of
                    // contents instead of a topic page.
                    if (!string.IsNullOrEmpty(strHelpTopic))
                        Help.ShowHelp(this, m_helpFilePath, HelpNavigator.TopicId, strHelpTopic);
                    else
                        ShowHelpContents(HelpNavigator.TableOfContents);

                    // Returning true marks F1 as consumed, so the form's base key handling never
                    // sees it.
                    return true;
                }
            }
            catch (Exception Ex)
            {
                TraceMe.TracePrint(EventTraceLevel.Info, "", "Exception: " + Ex.Message);
            }
            finally
            {
                TraceMe.Exit(EventTraceLevel.Block, "frmStudyManager::ProcessCmdKey()");
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// view log menu item for pending studies is clicked
        /// opens a log viewer 
        /// </summary>
        private void viewLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(EventTraceLevel.Info, "frmStudyManager::viewLogToolStripMenuItem_Click");
                UltraGrid grid = null;

                // One handler serves the log menu items of both study grids, and the sender's name
                // tells them apart.
                ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
                // "viewLogToolStripMenuItem1", compared without regard to case, selects the
                // pending-study grid; any other item selects the completed-study grid.
                if (menuItem.Name.Equals("viewLogToolStripMenuItem1", StringComparison.OrdinalIgnoreCase))
                {
                    grid = pendingStudyUltraGrid;
                }
                else
                {
                    grid = completedStudyUltraGrid;
                }

                // The code expects at least one selected row and uses only the first; if more are
                // selected, the rest are ignored.
                UltraGridRow row = grid.Selected.Rows[0];
                UltraGridCell nameCell = row.Cells["Path"];
                UltraGridCell pathCell = row.Cells["Name"];

                // The log folder is the row's "Path" cell text joined with its "Name" cell text,
                // in that order, whatever the local variable names suggest.
                string studyPath = nameCell.Text;
                studyPath = Path.Combine(studyPath, pathCell.Text);

                // A missing study folder ends the handler with an error message and no log viewer
                // is opened.
                if (!Directory.Exists(studyPath))
                {
                    throw new Exception(Utilities.FormatString(Properties.Resources.IDS_STR_STUDY_NOT_EXIST, studyPath));
                }

                // A new viewer is created for each request, with this form passed as its owner.
                StudyLogViewer logViewer = new StudyLogViewer();
                logViewer.ShowLog(this, studyPath);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(EventTraceLevel.Info, "frmStudyManager::viewLogToolStripMenuItem_Click", "Error: " + ex.Message);
                Utilities.ShowError(this, ex.Message);
            }
            finally
            {
                TraceMe.Exit(EventTraceLevel.Info, "frmStudyManager::viewLogToolStripMenuItem_Click");
            }
        }

        /// <summary>
        /// Event handler for StudyName text field's Text Changed event.
        /// </summary>
        private void txtStudyName_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(EventTraceLevel.Info, "frmStudyManager::txtStudyName_TextChanged");

                // Both the name field and the path field call the same method, so the
                // edit-current-study option is re-evaluated after either half of the study
                // location changes.
                this.EnableDisableEditCurrentStudyOption();
            }
            catch (Exception Error)
            {
                TraceMe.TracePrint(EventTraceLevel.Info, "frmStudyManager::txtStudyName_TextChanged", "Error: " + Error.Message);
                Utilities.ShowError(this, Error.Message);
            }
            finally
            {
                TraceMe.Exit(EventTraceLevel.Info, "frmStudyManager::txtStudyName_TextChanged");
            }
        }

        /// <summary>
        /// Event handler for StudyPath text field's Text Changed event.
        /// </summary>
        private void txtStudyPath_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(EventTraceLevel.Info, "frmStudyManager::txtStudyPath_TextChanged");

                // Sharing the re-evaluation with txtStudyName_TextChanged means the order in which
                // code fills the two fields does not matter; the last change decides.
                this.EnableDisableEditCurrentStudyOption();
            }
            catch (Exception Error)
            {
                TraceMe.TracePrint(EventTraceLevel.Info, "frmStudyManager::txtStudyPath_TextChanged", "Error: " + Error.Message);
                Utilities.ShowError(this, Error.Message);
            }
            finally
            {
                TraceMe.Exit(EventTraceLevel.Info, "frmStudyManager::txtStudyPath_TextChanged");
            }
        }

        /// <summary>
        /// Event handler for Enable Standby Script checkbox's CheckChanged event.
        /// </summary>
        private void chkEnableStandbyScript_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(EventTraceLevel.Info, "frmStudyManager::chkEnableStandbyScript_CheckedChanged");

                // Save the standby script settings
                if (m_UpdateStadByScriptSettings)
                {
                    // Settings are saved only when m_UpdateStadByScriptSettings is set; when code
                    // changes the checkbox with the flag cleared, only the enabled state of the
                    // related controls changes.
                    this.UpdateStanbyScriptSettings(m_scriptInfo);
                }

                // The wait time, script field and browse button are usable only while the standby
                // script is enabled, and they follow every change of the checkbox, whether the
                // user or code made it.
                this.txtWaitFor.Enabled = this.chkEnableStandbyScript.Checked;
                this.txtScript.Enabled = this.chkEnableStandbyScript.Checked;
                this.btnBrowseScript.Enabled = this.chkEnableStandbyScript.Checked;
            }
            catch (Exception Error)
            {
                TraceMe.TracePrint(EventTraceLevel.Info, "frmStudyManager::chkEnableStandbyScript_CheckedChanged", "Error: " + Error.Message);
                Utilities.ShowError(this, Error.Message);
            }
            finally
            {
                TraceMe.Exit(EventTraceLevel.Info, "frmStudyManager::chkEnableStandbyScript_CheckedChanged");
            }
        }

        /// <summary>
        /// Event handler for Browse script button's Click event.
        /// </summary>
        private void btnBrowseScript_Click(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(EventTraceLevel.Info, "frmStudyManager::btnBrowseScript_Click");

                // A new script browser is created each time; it fills m_scriptInfo, which is
                // passed by reference, so the chosen script stays in the form's state after the
                // dialog closes.
                IAgtVoyScriptBrowser scriptBrowser = new AgtVoyScriptBrowser();

                scriptBrowser.GetScriptInfo(ref m_scriptInfo);

                // The field shows the script's display string; the full script details stay in
                // m_scriptInfo.
                this.txtScript.Text = m_scriptInfo.DisplayString;

                // Saving waits until m_scriptInfo holds the new selection, so the stored settings
                // match what the field now shows.
                if (m_UpdateStadByScriptSettings)
                {
                    this.UpdateStanbyScriptSettings(m_scriptInfo);
                }
            }
            catch (Exception Error)
            {
                TraceMe.TracePrint(EventTraceLevel.Info, "frmStudyManager::btnBrowseScript_Click", "Error: " + Error.Message);
                Utilities.ShowError(this, Error.Message);
            }
            finally
            {
                TraceMe.Exit(EventTraceLevel.Info, "frmStudyManager::btnBrowseScript_Click");
            }
        }

        /// <summary>
        /// Event handler for WaitFor duration text field's Text Changed event.
        /// </summary>
        private void txtWaitFor_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(EventTraceLevel.Info, "frmStudyManager::txtWaitFor_TextChanged");

                int WaitFor;

                // Check if the entered WaitFor value is valid or not...
                if (!int.TryParse(this.txtWaitFor.Text, out WaitFor))
                {
                    // Text that is not a whole number, including an empty field, only turns the
                    // box to the error colour and returns, so nothing is saved until the text
                    // parses again.
                    this.txtWaitFor.BackColor = Globals.ERROR_COLOR;
                    return;
                }
                else
                {
                    // Valid text puts back the normal window colour, clearing any earlier error
                    // highlight.
                    this.txtWaitFor.BackColor = System.Drawing.SystemColors.Window;
                }

                // As in the other standby-script handlers, edits made while
                // m_UpdateStadByScriptSettings is cleared are not saved.
                if (m_UpdateStadByScriptSettings)
                {
                    this.UpdateStanbyScriptSettings(m_scriptInfo);
                }
            }
            catch (Exception Error)
            {
                TraceMe.TracePrint(EventTraceLevel.Info, "frmStudyManager::txtWaitFor_TextChanged", "Error: " + Error.Message);
                Utilities.ShowError(this, Error.Message);
            }
            finally
            {
                TraceMe.Exit(EventTraceLevel.Info, "frmStudyManager::txtWaitFor_TextChanged");
            }
        }

        #endregion "GUI Events"


        #region "HELPER functions"

        /// <summary>
        /// This event handler will be called when the context menu on current study panel is opened, causing the 
        /// program to enable/disable menu items...
        /// </summary>
        private void contextMenuCurrentStudy_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                TraceMe.Entry(EventTraceLevel.Error, "frmStudyManager::contextMenuCurrentStudy_Opening");

                // The study engine's queue state decides whether Edit Study Worklist can be
                // offered when the context menu opens.
                TelriVio.EnumQueueStatus queueStatus = m_ifcStudyEngine.QueueStatus;

                // Enable Edit Study Worklist option only if study queue is in Start delay/Stopped state
                if ((queueStatus == TelriVio.EnumQueueStatus.QUEUE_STARTDELAY) ||
                        (queueStatus == TelriVio.EnumQueueStatus.QUEUE_STOPPED))
                {
                    // The worklist menu item is only changed when the user holds the edit-study
                    // privilege; without it, in these two states, the item keeps whatever state it
                    // had.
                    if (this.m_EditStudyPrivilege)
                    {
                        string studyPath = this.txtStudyPath.Text;
                        studyPath = Path.Combine(studyPath, this.txtStudyName.Text);

                        // Check whether the worklist file exists or not...
                        string fullWorkListName = GetWorklistNameFromSelectedStudy(studyPath);
                        // With the privilege, the item is enabled only when the worklist file of
                        // the study shown in the panel exists on disk.
                        if (!File.Exists(fullWorkListName))
                        {
                            this.mnuEditWklstFrmStudy.Enabled = false;
                        }
                        else
                        {
                            this.mnuEditWklstFrmStudy.Enabled = true;
                        }
                    }
                }
                else
                {
                    // In every other queue state the item is disabled, whatever the user's
                    // privileges.
                    this.mnuEditWklstFrmStudy.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
                TraceMe.TracePrint(EventTraceLevel.Error, "frmStudyManager::contextMenuCurrentStudy_Opening", "Error: " + Ex.Message);
            }
            finally
            {
                TraceMe.Exit(EventTraceLevel.Error, "frmStudyManager::contextMenuCurrentStudy_Opening");
            }
        }

        /// <summary>
        /// Call back function to display the remaining estimated time on the display...
        /// This function is always called on the main user interface thread...
        /// </summary>
        private void UpdateRemainingEstTimeDisplay()
        {
            // Each call on the UI thread advances the remaining-time display by one step: a
            // counting-down value while an estimate remains, or a cycling dot pattern once it is
            // zero.
            TraceMe.Entry(EventTraceLevel.DetailProgram, "frmStudyManager::UpdateRemainingEstTimeDisplay()");

            try
            {
                // When called from another thread, the method re-posts itself with BeginInvoke and
                // returns without waiting, so the label is only ever changed on the UI thread.
                if (this.InvokeRequired)
                {
                    UpdateRemainingEstTimeDisplay_CallBack d = new UpdateRemainingEstTimeDisplay_CallBack(this.UpdateRemainingEstTimeDisplay);
                    this.BeginInvoke(d);
                }
                else
                {
                    // A remaining time of zero shows dots instead of a number.
                    if (m_RemEstimatedRunTime == 0)
                    {
                        // The dots cycle through one, two and three. A count of 1 shows ".", 2
                        // shows ". .", and 3 shows ". . ." and resets the count to 0, which the
                        // increment below turns back into 1.
                        if (1 == m_NumberOfDots)
                        {
                            this.lblEstTimeRemaining.Text = ".";
                        }

                        if (2 == m_NumberOfDots)
                        {
                            this.lblEstTimeRemaining.Text = ". .";
                        }

                        if (3 == m_NumberOfDots)
                        {
                            this.lblEstTimeRemaining.Text = ". . .";
                            m_NumberOfDots = 0;
                        }

                        // The increment runs after the checks, so the value tested on the next
                        // call is the one set here.
                        m_NumberOfDots++;
                    }
                    else
                    {
                        // Every call takes 0.1 off the remaining time. Because it is a decimal, a
                        // value such as 0.3 reaches exactly zero after three calls, and the dot
                        // pattern takes over on the following call.
                        m_RemEstimatedRunTime -= 0.1m;
                        // The remaining time is formatted to one decimal place using the current
                        // culture; for example, 12.5 becomes 12.4 after the subtraction and is
                        // shown as "12.4".
                        this.lblEstTimeRemaining.Text = Utilities.FormatString("{0:F1}", m_RemEstimatedRunTime.ToString("F1", CultureInfo.CurrentCulture));
                    }
                }
            }
            catch (Exception Ex)
            {
                TraceMe.TracePrint(EventTraceLevel.DetailProgram, "", "Exception: " + Ex.Message);
            }
            finally
            {
                TraceMe.Exit(EventTraceLevel.DetailProgram, "frmStudyManager::UpdateRemainingEstTimeDisplay()");
            }
        }

        /// <summary>
        /// The function gets called when a new status message is required to be added to the status text field on Current Study...
        /// This function always called on the main GUI thread...
        /// </summary>
        private void OnCurrentStudyStatusChanged(string status)
        {
            // New current-study status messages are recorded and displayed on the UI thread.
            TraceMe.Entry(EventTraceLevel.Error, "frmStudyManager::OnCurrentStudyStatusChanged()");

            try
            {
                // A call from a worker thread is queued to the UI thread with its status argument,
                // so m_StatusQ is only ever changed on the UI thread.
                if (this.InvokeRequired)
                {
                    OnCurrentStudyStatusChanged_CallBack d = new OnCurrentStudyStatusChanged_CallBack(this.OnCurrentStudyStatusChanged);
                    this.BeginInvoke(d, new object[] {status });
                }
                else
                {
                    // Every status is kept in m_StatusQ, and btnShowAllStatuses_Click lists that
                    // history when the status box is expanded.
                    m_StatusQ.Add(status);

                    // The display is refreshed after the message has been added, so the newest
                    // status is available to UpdateStudyDisplay.
                    UpdateStudyDisplay();
                }
            }
            catch (Exception Ex)
            {
                TraceMe.TracePrint(EventTraceLevel.Error, "", "Exception: " + Ex.Message);
            }
            finally
            {
                TraceMe.Exit(EventTraceLevel.Error, "frmStudyManager::OnCurrentStudyStatusChanged()");
            }
        }

        /// <summary>
        /// Thsi function gets called when there is a change in the study queue status...
        /// This function always gets called on the main GUI thread...
        /// </summary>
        private void OnQueueStatusChanged(string changedStatus)
        {
            // Updates the form's controls to match the engine's queue state; calls from other
            // threads are re-posted to the UI thread with their argument.
            TraceMe.Entry(EventTraceLevel.Error, "frmStudyManager::OnQueueStatusChanged()");

            try
            {
                if (this.InvokeRequired)
                {
                    OnQueueStatusChanged_CallBack d = new OnQueueStatusChanged_CallBack(this.OnQueueStatusChanged);
                    this.BeginInvoke(d, new object[] { changedStatus });
                }
                else
                {
                    // The state is read from m_ifcStudyEngine.QueueStatus at the moment this runs
                    // on the UI thread. After the switch, the status indicator is refreshed, the
                    // start/stop buttons are set again and the standby-script controls are
                    // updated, even when the state is not recognised.
                    TelriVio.EnumQueueStatus status = m_ifcStudyEngine.QueueStatus;
                    // The start button's caption is changed below: Start for a fresh queue, or the
                    // start-stopped-study text when a study can be resumed.
                    ButtonTool startButtonTool = ultraToolbarsManager1.Tools["Start/Resume"] as ButtonTool;
                    string currentStudy = string.Empty;
                    // Controls tied to a privilege are only changed when the user holds that
                    // privilege; otherwise they keep their state. Without the lock privilege, for
                    // example, the Lock Console checkbox is not touched in any state except
                    // stopping.
                    switch (status)
                    {
                        // Idle means there is no current study, so the study fields are cleared
                        // and the lock, edit-worklist and locked-mode controls are disabled.
                        case TelriVio.EnumQueueStatus.QUEUE_IDLE:
                            TraceMe.TracePrint(EventTraceLevel.Error, "", "Queue Status: Idle");
                            lblQStatus.Text = "Idle";
                            lblQStatus.ForeColor = StudySystemConstants.QUEUESTATUS_IDLE_COLOR;
                            this.CurrentStudyGrpBox.Text = Properties.Resources.IDS_STR_CURRENT_STUDY;
                            startButtonTool.SharedProps.Caption = Properties.Resources.IDS_STR_START;
                            this.CurrentStudyGrpBox.Tag = "CurrentStudy";

                            // Clear the displayed current study info
                            this.ClearCurrentStudyFields();

                            // Lock Console is amongst study manager operations subject to privileges...
                            if (m_LockConsolePrivilege)
                            {
                                this.chkLockConsole.Enabled = false;
                            }

                            // Enable Edit Worklist for current study is amongst study manager operations subject to privileges...
                            if (m_EditStudyPrivilege)
                            {
                                this.mnuEditWklstFrmStudy.Enabled = false;
                            }

                            // disable chkAcqDataInLockedMode
                            this.chkAcqDataInLockedMode.Enabled = false;

                            break;

                        // While running, the same controls are disabled as when idle, but the
                        // current study's fields stay on display.
                        case TelriVio.EnumQueueStatus.QUEUE_RUNNING:
                            TraceMe.TracePrint(EventTraceLevel.Error, "", "Queue Status: Running");
                            lblQStatus.Text = "Running";
                            lblQStatus.ForeColor = StudySystemConstants.QUEUESTATUS_IDLE_COLOR;
                            this.CurrentStudyGrpBox.Text = Properties.Resources.IDS_STR_CURRENT_STUDY;
                            startButtonTool.SharedProps.Caption = Properties.Resources.IDS_STR_START;
                            this.CurrentStudyGrpBox.Tag = "CurrentStudy";

                            // Lock Console is amongst study manager operations subject to privileges...
                            if (this.m_LockConsolePrivilege)
                            {
                                this.chkLockConsole.Enabled = false;
                            }

                            // Enable Edit Worklist for current study is amongst study manager operations subject to privileges...
                            if (m_EditStudyPrivilege)
                            {
                                mnuEditWklstFrmStudy.Enabled = false;
                            }
                            // disable chkAcqDataInLockedMode
                            this.chkAcqDataInLockedMode.Enabled = false;
                            break;

                        // Stopped shows the interrupted study as resumable only when the engine
                        // still reports a current study; otherwise the panel is reset exactly as
                        // when idle.
                        case TelriVio.EnumQueueStatus.QUEUE_STOPPED:
                            TraceMe.TracePrint(EventTraceLevel.Error, "", "Queue Status: Stopped");
                            lblQStatus.Text = "Stopped";
                            lblQStatus.ForeColor = StudySystemConstants.QUEUESTATUS_STOPPED_COLOR;

                            currentStudy = m_ifcStudyEngine.GetCurrentStudy();
                            // Example: GetCurrentStudy returning a study name gives the
                            // stopped-study caption and the start-stopped-study button text; an
                            // empty result gives the plain current-study caption and clears the
                            // fields.
                            if (!string.IsNullOrEmpty(currentStudy))
                            {
                                this.CurrentStudyGrpBox.Text = Properties.Resources.IDS_STR_STOPPED_STUDY;
                                startButtonTool.SharedProps.Caption = Properties.Resources.IDS_STR_START_STOPPED_STUDY;
                                this.CurrentStudyGrpBox.Tag = "StopppedStudy";
                            }
                            else // No Current Study - Display the empty fields...
                            {
                                this.CurrentStudyGrpBox.Text = Properties.Resources.IDS_STR_CURRENT_STUDY;
                                startButtonTool.SharedProps.Caption = Properties.Resources.IDS_STR_START;
                                this.CurrentStudyGrpBox.Tag = "CurrentStudy";

                                // Clear the displayed current study info
                                this.ClearCurrentStudyFields();
                            }

                            // If clicked in the middle of last run, the lock may still be true.
                            // It should really only be checked (freeze gui) while running; never when stopped...
                            if (this.chkLockConsole.Checked && !m_ifcStudyEngine.Lock)
                            {
                                // The Lock tool is unchecked while m_bUpdateLock is false, so this
                                // change from code is kept apart from a user toggle; the flag is
                                // set back straight away.
                                StateButtonTool lockButtontool = ultraToolbarsManager1.Tools["Lock"] as StateButtonTool;
                                m_bUpdateLock = false;
                                lockButtontool.Checked = false;
                                m_bUpdateLock = true;
                            }

                            // Lock Console is amongst study manager operations subject to privileges...
                            if (m_LockConsolePrivilege)
                            {
                                // Stopped is one of the two states in which lock, worklist editing
                                // and locked-mode acquisition are enabled; the other is start
                                // delay.
                                this.chkLockConsole.Enabled = true;
                            }

                            // Enable Edit Worklist for current study is amongst study manager operations subject to privileges...
                            if (m_EditStudyPrivilege)
                            {
                                mnuEditWklstFrmStudy.Enabled = true;
                            }

                            // enable chkAcqDataInLockedMode
                            this.chkAcqDataInLockedMode.Enabled = true;

                            break;

                        // Stopping disables the lock and edit-worklist controls whatever the
                        // user's privileges, and it does not change the panel caption or the start
                        // button.
                        case TelriVio.EnumQueueStatus.QUEUE_STOPPING:
                            TraceMe.TracePrint(EventTraceLevel.Error, "", "Queue Status: Stopping");
                            lblQStatus.Text = "Stopping";
                            lblQStatus.ForeColor = StudySystemConstants.QUEUESTATUS_STOPPING_COLOR;
                            this.chkLockConsole.Enabled = false;
                            mnuEditWklstFrmStudy.Enabled = false;
                            // disable chkAcqDataInLockedMode
                            this.chkAcqDataInLockedMode.Enabled = false;
                            break;

                        // A pending stop is displayed as "Stopping", like a stop in progress, but
                        // privileged controls are only changed when the user holds the privilege.
                        case TelriVio.EnumQueueStatus.QUEUE_PENDING_STOP:
                            TraceMe.TracePrint(EventTraceLevel.Error, "", "Queue Status: Stopping");
                            lblQStatus.Text = "Stopping";
                            lblQStatus.ForeColor = StudySystemConstants.QUEUESTATUS_STOPPING_COLOR;

                            // Lock Console is amongst study manager operations subject to privileges...
                            if (m_LockConsolePrivilege)
                            {
                                this.chkLockConsole.Enabled = false;
                            }

                            // Enable Edit Worklist for current study is amongst study manager operations subject to privileges...
                            if (m_EditStudyPrivilege)
                            {
                                mnuEditWklstFrmStudy.Enabled = false;
                            }

                            // disable chkAcqDataInLockedMode
                            this.chkAcqDataInLockedMode.Enabled = false;
                            break;

                        // A start delay is displayed as "Stopped" and always treated as a
                        // resumable stopped study, without asking the engine for its current
                        // study.
                        case TelriVio.EnumQueueStatus.QUEUE_STARTDELAY:
                            TraceMe.TracePrint(EventTraceLevel.Error, "", "Queue Status: Stopped");
                            lblQStatus.Text = "Stopped";
                            lblQStatus.ForeColor = StudySystemConstants.QUEUESTATUS_STOPPED_COLOR;

                            this.CurrentStudyGrpBox.Text = Properties.Resources.IDS_STR_STOPPED_STUDY;
                            startButtonTool.SharedProps.Caption = Properties.Resources.IDS_STR_START_STOPPED_STUDY;
                            this.CurrentStudyGrpBox.Tag = "StopppedStudy";
                            
                            // If clicked in the middle of last run, the lock may still be true.
                            // It should really only be checked (freeze gui) while running; never when stopped...
                            if (this.chkLockConsole.Checked && !m_ifcStudyEngine.Lock)
                            {
                                StateButtonTool lockButtontool = ultraToolbarsManager1.Tools["Lock"] as StateButtonTool;
                                m_bUpdateLock = false;
                                lockButtontool.Checked = false;
                                m_bUpdateLock = true;
                            }

                            // Lock Console is amongst study manager operations subject to privileges...
                            if (m_LockConsolePrivilege)
                            {
                                this.chkLockConsole.Enabled = true;
                            }

                            // Enable Edit Worklist for current study is amongst study manager operations subject to privileges...
                            if (m_EditStudyPrivilege)
                            {
                                mnuEditWklstFrmStudy.Enabled = true;
                            }

                            // enable chkAcqDataInLockedMode
                            this.chkAcqDataInLockedMode.Enabled = true;
                            break;

                        default:
                            TraceMe.TracePrint(EventTraceLevel.Error, "", "Invalid Queue Status...");
                            // An unrecognised state changes no controls inside the switch and is
                            // only traced.
                            break;
                    }

                    // Refresh the Queue Status Indicator...
                    ultraToolbarsManager1.Tools["Queue Status"].Control.Refresh();

                    // Enable or disable start/stop buttons according to 
                    // study engine status after changes 
                    EnableDisableStartStopButtons();

                    // Enable/Disable Standby script controls
                    EnableDisableStandbyScriptControls(status);
                }
            }
            catch (Exception Ex)
            {
                TraceMe.TracePrint(EventTraceLevel.Error, "", "Exception: " + Ex.Message);
            }
            finally
            {
                TraceMe.Exit(EventTraceLevel.Error, "frmStudyManager::OnQueueStatusChanged()");
            }
        }

        #endregion "HELPER functions"
    }
}
