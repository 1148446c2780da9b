/*
 * Handles the Study Manager form's study engine notifications, its timer and its context-menu and
 * checkbox actions for the pending and completed study grids. Engine notifications arrive as XML
 * and are routed by their EventType text to the form's On* handlers. Menu actions read the
 * selected grid rows' "Study ID", "Path" and "Name" cells and pass them to m_ifcStudyEngine for
 * reordering, deletion and resubmission. Each handler traces its entry and exit, and catches
 * exceptions so that none leaves the event handler; some also show an error box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using AGTPICWORKLISTUILib;
using AGTPICAPPPLUGINIFCLib;
using AGTPICWORKLISTLib;
using Agilent.MSAcquisition.AgtStudyManager.Properties;

namespace Agilent.MSAcquisition.AgtStudyManager
{
    /// <summary>
    /// This class represents Study manager UI window
    /// 
    /// </summary>
    public partial class StudyManager : Form
    {
        #region Private Methods

        /// <summary>
        /// This method receives the notification from StudyEngine and processes them accordingly
        /// </summary>
        /// <param name="bstrStatusXML">Status Xml</param>
        private void StudyEng_NotifyChanged(string bstrStatusXML)
        {
            TraceMe.Entry(1, "frmStudyManager::StudyEng_NotifyChanged()");
            TraceMe.TracePrint(1, "", "Event Xml: " + bstrStatusXML);

            // Declared outside the try so the finally block can release it on every exit path,
            // including the early returns below.
            System.Xml.XmlDocument xmlDoc = null;            
            try
            {
                xmlDoc = new System.Xml.XmlDocument();
                // Malformed XML throws here; the catch block only traces the message, so the
                // notification is silently dropped.
                xmlDoc.LoadXml(bstrStatusXML);

                // The "//" XPath finds the first EventType element at any depth, so the handler
                // does not depend on the exact nesting of the status XML.
                System.Xml.XmlNode eventType = xmlDoc.SelectSingleNode("//EventType");
                // A notification with no EventType is ignored; the finally block still traces the
                // exit.
                if (eventType == null)
                {
                    return;
                }
                string strEventType = eventType.InnerText;

                // The comparison is exact and case-sensitive. An event name with different casing
                // falls to the default branch and is only traced.
                switch (strEventType)
                {
                    //Study started
                    case "StudyStarted":
                        {
                            // Only the first Parameters/Parameter element is read. Its inner text
                            // is handed on unparsed as the study status.
                            System.Xml.XmlNode studyStatusNode = xmlDoc.SelectSingleNode("//Parameters/Parameter");
                            if (studyStatusNode == null)
                            {
                                return;
                            }
                            OnStudyStarted(studyStatusNode.InnerText);
                        }
                        break;
                    //Study ended
                    case "StudyEnded":
                        {
                            System.Xml.XmlNode studyStatusNode = xmlDoc.SelectSingleNode("//Parameters/Parameter");
                            if (studyStatusNode == null)
                            {
                                return;
                            }
                            OnStudyEnded(studyStatusNode.InnerText);
                        }
                        break;
                    //Queue status changed
                    case "QueueStatusChanged":
                        {
                            // This event carries no parameter for the handler, so an empty string
                            // is passed.
                            OnQueueStatusChanged(string.Empty);
                        }
                        break;
                    case "CurrentStudyStatusChanged":
                        {
                            // Unlike the other events, this XPath matches a Parameter element
                            // anywhere in the document, not only one under Parameters.
                            System.Xml.XmlNode statusNode = xmlDoc.SelectSingleNode("//Parameter");
                            if (statusNode == null)
                            {
                                return;
                            }
                            OnCurrentStudyStatusChanged(statusNode.InnerText);
                        }
                        break;
                    case "QueueStarted":
                        {
                            OnQueueStarted();
                        }
                        break;
                    //QueueEnded
                    case "QueueEnded":
                        {
                            OnQueueEnded();
                        }
                        break;
                    //Pending queue updated
                    case "PendingStudyQueueUpdated":
                        {
                            OnPendingStudyQueueUpdated();
                        }
                        break;
                    //Completed study queue updated
                    case "CompletedStudyQueueUpdated":
                        {
                            OnCompletedStudiesUpdated();
                        }
                        break;
                    //Lock changed
                    case "LockStatusChanged":
                        {
                            // The lock state arrives as text and is passed on unparsed. A missing
                            // parameter ends the handler without calling OnLockStatusChangedEvent.
                            System.Xml.XmlNode statusNode = xmlDoc.SelectSingleNode("//Parameters/Parameter");
                            if (statusNode == null)
                            {
                                return;
                            }
                            OnLockStatusChangedEvent(statusNode.InnerText);
                        }
                        break;
                    //Read only status is changed
                    case "ReadOnlyStatusChanged":
                        {
                            //No need to add UI code to handle this.
                        }
                        break;
                    // Any event name not listed above lands here, including new event types the
                    // engine may send. It is traced and otherwise ignored.
                    default:
                        TraceMe.TracePrint(1, "", "Invalid Event...");
                        break;

                }

            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "", "Exception: " + ex.Message);
            }
            finally
            {
                xmlDoc = null;
                TraceMe.Exit(1, "frmStudyManager::StudyEng_NotifyChanged()");
            }
        }

        /// <summary>
        /// Timer Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TimeClock_Tick(object sender, EventArgs e)
        {
            // Runs on each tick of the form's timer. The catch keeps a failure in the
            // remaining-time display from escaping the timer event.
            TraceMe.Entry(9, "frmStudyManager::TimeClock_Tick()");
            try
            {
                UpdateRemainingEstTimeDisplay();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(9, "", "Exception: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(9, "frmStudyManager::TimeClock_Tick()");
            }
        }

        private void mnuMoveUp_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(7, "frmStudyManager::mnuMoveUp_Click()");
            try
            {
                // With no selection the menu action does nothing and the grid is not refreshed.
                if (pendingStudyUltraGrid.Selected.Rows.Count > 0)
                {
                    UltraGridRow studyRow = pendingStudyUltraGrid.Selected.Rows[0];
                    UltraGridCell studyCell = studyRow.Cells["Study ID"];
                    // The first selected row's ID is stored in the form field m_SelectedStudyID.
                    // Only that first row is recorded, even when several rows are selected.
                    m_SelectedStudyID = studyCell.Text;

                    // Each selected study is moved up one position through the engine, in the
                    // order the grid lists its selected rows. The grid itself is not reordered
                    // here.
                    foreach (object selectedRow in pendingStudyUltraGrid.Selected.Rows)
                    {
                        UltraGridRow row = selectedRow as UltraGridRow;
                        UltraGridCell studyCellObj = row.Cells["Study ID"];
                        string studyId = studyCellObj.Text;
                        m_ifcStudyEngine.MoveStudyUp(studyId);
                    }

                    // Refresh only repaints the grid. The order shown comes from whatever the
                    // engine reports.
                    pendingStudyUltraGrid.Refresh();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(7, "", "Exception: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(7, "frmStudyManager::mnuMoveUp_Click()");
            }
        }

        private void mnuMoveDown_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(7, "frmStudyManager::mnuMoveDown_Click()");
            try
            {
                if (pendingStudyUltraGrid.Selected.Rows.Count > 0)
                {
                    UltraGridRow studyRow = pendingStudyUltraGrid.Selected.Rows[0];
                    UltraGridCell studyCell = studyRow.Cells["Study ID"];
                    m_SelectedStudyID = studyCell.Text;

                    // The rows are sorted by descending Index before moving. With rows 2 and 3
                    // selected, row 3 moves first to 4, then row 2 moves to 3, so the selected
                    // block keeps its internal order instead of row 2 swapping into row 3's place.
                    foreach (object selectedRow in pendingStudyUltraGrid.Selected.Rows.Cast<UltraGridRow>().OrderByDescending(r => r.Index).ToList())
                    {
                        UltraGridRow row = selectedRow as UltraGridRow;
                        UltraGridCell studyCellObj = row.Cells["Study ID"];
                        string studyId = studyCellObj.Text;
                        // Each selected study moves down one position, starting from the lowest row.
                        m_ifcStudyEngine.MoveStudyDown(studyId);
                    }

                    pendingStudyUltraGrid.Refresh();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(7, "", "Exception: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(7, "frmStudyManager::mnuMoveDown_Click()");
            }
        }
        #region Context Menu Control Event Handler

        private void mnuDeletePendingStudy_Click(object sender, EventArgs e)
        {
            // Asks for confirmation before deleting. Any answer other than Yes leaves the pending
            // queue unchanged.
            TraceMe.Entry(7, "frmStudyManager::mnuDeletePendingStudy_Click()");
            try
            {
                //Display Yes No Message Box
                DialogResult result = Utilities.ShowQuestion(this, Resources.IDS_CONFIRM_DELETE_STUDY);

                if (result == DialogResult.Yes)
                {
                    int selectedcount = pendingStudyUltraGrid.Selected.Rows.Count;
                    if (selectedcount > 0)
                    {
                        // The last selected row's index is stored in m_SelectedRowID before
                        // deleting. With three rows selected, that is Selected.Rows[2].
                        UltraGridRow row = pendingStudyUltraGrid.Selected.Rows[selectedcount - 1];
                        m_SelectedRowID = row.Index;

                        // Each selected study is deleted through the engine by its "Study ID"
                        // text. An exception on one row skips the rest, because the loop sits
                        // inside the single try.
                        foreach (object selectedRow in pendingStudyUltraGrid.Selected.Rows)
                        {
                            UltraGridRow studyRow = selectedRow as UltraGridRow;
                            UltraGridCell studyCell = studyRow.Cells["Study ID"];
                            string studyId = studyCell.Text;
                            m_ifcStudyEngine.DeleteStudy(studyId);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(7, "", "Exception: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(7, "frmStudyManager::mnuDeletePendingStudy_Click()");
            }
        }

        private void munDeleteCompletedStudy_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(7, "frmStudyManager::munDeleteCompletedStudy_Click()");
            try
            {
                // Unlike the pending grid, completed studies are deleted without a confirmation
                // prompt.
                int selectedcount = completedStudyUltraGrid.Selected.Rows.Count;
                if (selectedcount > 0)
                {
                    UltraGridRow row = completedStudyUltraGrid.Selected.Rows[selectedcount - 1];
                    m_SelectedRowID = row.Index;

                    foreach (object selectedRow in completedStudyUltraGrid.Selected.Rows)
                    {
                        UltraGridRow studyRow = selectedRow as UltraGridRow;
                        UltraGridCell studyCell = studyRow.Cells["Study ID"];
                        string studyId = studyCell.Text;
                        // Deletes go through the engine by study ID. The grid rows are not removed
                        // here, and the BeforeRowsDeleted handler cancels the grid's own
                        // deletions.
                        m_ifcStudyEngine.DeleteCompletedStudy(studyId);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(7, "", "Exception: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(7, "frmStudyManager::munDeleteCompletedStudy_Click()");
            }
        }

        private void mnuReSubmit_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "frmStudyManager::mnuReSubmit_Click()");
            try
            {
                // Each selected completed study is handled in turn. Its folder is the "Path" cell
                // joined with the "Name" cell.
                if (completedStudyUltraGrid.Selected.Rows.Count > 0)
                {
                    foreach (object selectedRow in completedStudyUltraGrid.Selected.Rows)
                    {

                        UltraGridRow studyRow = selectedRow as UltraGridRow;
                        UltraGridCell studyCell = studyRow.Cells["Study ID"];
                        string studyId = studyCell.Text;
                        TraceMe.TracePrint(1, "", "Study ID: " + studyId);

                        UltraGridCell pathCell = studyRow.Cells["Path"];
                        string studyPath = pathCell.Text;
                        TraceMe.TracePrint(1, "", "Study Path: " + studyPath);

                        UltraGridCell nameCell = studyRow.Cells["Name"];
                        string studyName = nameCell.Text;
                        TraceMe.TracePrint(1, "", "Study Name: " + studyName);
                        // Path.Combine joins the two cell texts. For example, a Path of D:\Studies
                        // and a Name of S1 give D:\Studies\S1, which the pending-queue check and
                        // the study file reads use.
                        studyPath = Path.Combine(studyPath, studyName);

                        //Check if selected study exists in pending queue.
                        bool exists = m_ifcStudyEngine.IsStudyInPendingQueue(studyPath);

                        //Selected study exists in pending queue, so we cannot resubmit a study from pending queue.
                        if (exists)
                        {
                            // A study already in the pending queue is reported and skipped, and
                            // the loop goes on with the next selected row.
                            TraceMe.TracePrint(1, "", Resources.IDS_STR_ALREADY_IN_PENDING_QUEUE);
                            Utilities.ShowInformation(this, Resources.IDS_STR_ALREADY_IN_PENDING_QUEUE);
                            continue;//continue with next selected study
                        }

                        //The study is not already present in pending queue, so we can add this study to the
                        //pending queue based on user choice. User can either select resume or start the study again or cancel it resume/start.

                        Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW.IAgtStudyInfoRW objStudyInfoRW = new Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW.AgtStudyInfoRW();
                        // The study information is loaded from the study folder so that its
                        // AcqDataLockedMode field can be read.
                        objStudyInfoRW.LoadStudy(studyPath);

                        string strAcqDataLocked;
                        // The field is read as text. Only the exact, case-sensitive string "True"
                        // counts as locked.
                        objStudyInfoRW.GetStudyInfoField("AcqDataLockedMode", out strAcqDataLocked);

                        bool completed = false;
                        UltraGridCell statusCell = studyRow.Cells["Status"];
                        string strStatus = statusCell.Text;
                        // The row's displayed Status text decides whether the study ran to
                        // completion; any text other than exactly "Completed" counts as not
                        // completed.
                        if (strStatus == "Completed")
                        {
                            completed = true;
                        }

                        //To decide to allow Resume option
                        TelriVio.EnumStudyStartType StudystartType;
                        // With locked acquisition data a resume is not offered, so the start type
                        // is set to a new start. If the study was also completed, the user is told
                        // it cannot be resumed or restarted. The return then ends the whole
                        // handler, so selected rows after this one are not processed.
                        if (strAcqDataLocked.Equals("True"))
                        {
                            //Data locked, send the study to pending queue always as new start
                            StudystartType = TelriVio.EnumStudyStartType.ENUM_NEW_START;
                            if (completed)
                            {
                                Utilities.ShowInformation(this, Resources.IDS_STUDY_CANNOT_BE_RESUMED_OR_RESTARTED);
                                return;
                            }
                        }
                        else
                        {
                            // Unlocked data lets the confirmation box offer a resume.
                            StudystartType = TelriVio.EnumStudyStartType.ENUM_RESUME;
                        }

                        // The box receives the suggested start type and the completed flag. Its
                        // result picks the action below; OK and Yes both resume, No restarts from
                        // the beginning, and any other result leaves the study where it is.
                        DialogResult dlgResult = ResubmitConfirmBox.ShowResumeConfirmBox(StudystartType, completed);
                        switch (dlgResult)
                        {
                            // OK is treated the same as Yes and resubmits the study as a resume.
                            case DialogResult.OK:
                                m_ifcStudyEngine.ResubmitCompletedStudy(studyId, TelriVio.EnumStudyStartType.ENUM_RESUME);
                                break;
                            case DialogResult.Yes:
                                //Resume the study
                                m_ifcStudyEngine.ResubmitCompletedStudy(studyId, TelriVio.EnumStudyStartType.ENUM_RESUME);
                                break;
                            // No means a fresh start. The study folder is emptied first (unless
                            // IsStudyClear reports it already is), then the stored run time and
                            // sample count are recomputed before the engine gets the study.
                            case DialogResult.No:
                                //Start afresh
                                //To start from beginning the study, clear the study contents - so that we do not have any backup worklists.
                                //clear the study directory, so that old contents will be cleared.
                                if (!IsStudyClear(studyPath))
                                {
                                    // ClearStudyDirectory receives the study folder itself, so its
                                    // old contents are removed before the run starts over.
                                    ClearStudyDirectory(new DirectoryInfo(studyPath));
                                }
                               
                                // Adjust estimated run time to remove any preview time.
                                Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW.IAgtStudyInfoRW agtStudyInfoRW = new Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW.AgtStudyInfoRW();
                                // The study file is loaded again after the folder has been
                                // cleared, so the values written below are based on what remains.
                                agtStudyInfoRW.LoadStudy(studyPath);
                                string typeOfStudy;
                                agtStudyInfoRW.GetStudyInfoField("StudyType", out typeOfStudy);
                                // Studies whose StudyType is "OptimizerOnly", in any casing, skip
                                // the worklist recalculation and are resubmitted with their stored
                                // values.
                                if (!string.Equals(typeOfStudy, "OptimizerOnly", StringComparison.OrdinalIgnoreCase))
                                {
                                    // The worklist is expected at system\worklist.wkl inside the
                                    // study folder.
                                    string strWorklist = Path.Combine(studyPath, "system\\worklist.wkl");
                                    TraceMe.TracePrint(1, "", "Worklist Name: " + strWorklist);

                                    //Compute Worklist Run Time
                                    int countSample = 0;
                                    // The sample count is taken from the worklist file with the
                                    // flag set to true. It is written back to the study as
                                    // SampleCount below.
                                    countSample = GetSampleCountFromWorklist(strWorklist, true);
                                    var timeEstimator = new Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator.WorklistRunTimeEstimator();
                                    double estimatedTime = 0;
                                    var previewRequired = false;
                                    // An estimator failure is swallowed, so estimatedTime stays 0
                                    // and 0 is saved as the EstimatedRunTime. The previewRequired
                                    // output is not used afterwards.
                                    try
                                    {
                                        estimatedTime = timeEstimator.GetWorklistEstimatedTime(strWorklist, out previewRequired);
                                    }
                                    catch
                                    {
                                    }


                                    // Both values are traced before being saved, so the log shows
                                    // what was written to the study.
                                    TraceMe.TracePrint(1, "", "Worklist estimated time: " + estimatedTime);
                                    TraceMe.TracePrint(1, "", "Worklist sample count: " + countSample);

                                    // Update the run time and save the new value to the study.
                                    agtStudyInfoRW.UpdateStudyOperation(
                                                            "ACQUISITION",
                                                            "EstimatedRunTime",
                                                            estimatedTime.ToString(CultureInfo.CurrentCulture));

                                    // Set the sample count
                                    agtStudyInfoRW.SetStudyInfoField(
                                                        "SampleCount",
                                                        countSample.ToString(CultureInfo.CurrentCulture));

                                    // Save the updates to the study file
                                    agtStudyInfoRW.SaveStudy(studyPath);
                                }

                                // Runs for every fresh start, after the study file has been saved
                                // when the recalculation was done. The engine gets the study ID
                                // with the new-start type.
                                m_ifcStudyEngine.ResubmitCompletedStudy(studyId, TelriVio.EnumStudyStartType.ENUM_NEW_START);
                                break;
                            default:
                                break;
                        }
                    }//foreach loop
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "", "Exception: " + ex.Message);
                // Any exception, from the file reads to the engine calls, aborts the remaining
                // selected rows and shows the message in an error box.
                Utilities.ShowError(this, Utilities.FormatString(Resources.IDS_ERR_COULD_NOT_RESUBMIT_STUDY, ex.Message));

            }
            finally
            {
                TraceMe.Exit(1, "frmStudyManager::mnuReSubmit_Click()");
            }
        }

        private void chkStopQOnError_CheckedChanged(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "frmStudyManager::chkStopQOnError_CheckedChanged()");
            try
            {
                // The checkbox change is applied straight away through UpdatePauseQueueOnError. A
                // failure is shown to the user with the exception text on a new line.
                UpdatePauseQueueOnError();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "", "Exception: " + ex.Message);
                Utilities.ShowError(this, Resources.IDS_ERR_FAILED_TO_SET_STOPQ_SETTING + "\n" + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "frmStudyManager::chkStopQOnError_CheckedChanged()");
            }
        }

        private void chkLockConsole_CheckedChanged(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "frmStudyManager::chkLockConsole_CheckedChanged()");
            try
            {
                // The console-lock setting is applied through UpdateLockConsoleOnQStart on every
                // checked change, and failures are reported the same way as the pause-on-error
                // setting.
                UpdateLockConsoleOnQStart();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "", "Exception: " + ex.Message);
                Utilities.ShowError(this, Resources.IDS_ERR_FAILED_TO_SET_LOCKCONSOLE_SETTING + "\n" + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "frmStudyManager::chkLockConsole_CheckedChanged()");
            }
        }

        #endregion

        private void pendingStudyUltraGrid_MouseUp(object sender, MouseEventArgs e)
        {
            TraceMe.Entry(5, "frmStudyManager::pendingStudyUltraGrid_MouseUp()");
            // The three move items are made visible again on every mouse-up, before the button
            // check. Items hidden for an earlier first or last row therefore do not stay hidden.
            try
            {
                //Show Context menu at runtime
                mnuMoveUp.Visible = true;
                mnuMoveDown.Visible = true;
                moveTopToolStripMenuItem.Visible = true;

                // Only a right-click opens the menu. Other buttons end here, with the move items
                // just made visible.
                if (e.Button == MouseButtons.Right)
                {
                    Point p = new Point(e.X, e.Y);
                    UltraGrid objGrid = sender as UltraGrid;
                    // The hit test uses the client coordinates from the mouse event. Clicking a
                    // header, scrollbar or empty area yields no selectable item and returns
                    // without a menu.
                    UIElement elementUnderMouse = objGrid.DisplayLayout.UIElement.ElementFromPoint(p);

                    if (elementUnderMouse.SelectableItem == null ||
                        !elementUnderMouse.SelectableItem.IsSelectable)
                    {
                        return;
                    }

                    // GetContext walks up from the clicked element to find the row it belongs to;
                    // a click outside any row gives null and no menu.
                    UltraGridRow activerow = (UltraGridRow)elementUnderMouse.GetContext(typeof(UltraGridRow));
                    if (activerow != null)
                    {
                        // Index 0 is the top of the queue, so both Move Up and Move To Top are
                        // hidden.
                        if (activerow.Index == 0)
                        {
                            //This is the first row. So we do not need to show MoveUp
                            mnuMoveUp.Visible = false;
                            moveTopToolStripMenuItem.Visible = false;
                        }
                        // With 5 rows, Rows.Count - 1 is 4, so a right-click on row 4 hides Move
                        // Down. In a single-row grid, both checks hit and all three move items are
                        // hidden.
                        if (activerow.Index >= pendingStudyUltraGrid.Rows.Count - 1)
                        {
                            //This is the last row. So we do not need to show MoveDown
                            mnuMoveDown.Visible = false;
                        }
                        // The menu is shown first; then the clicked row is selected and activated,
                        // so the menu actions work on the right-clicked row.
                        contextMenuPendingTable.Show(pendingStudyUltraGrid, p);
                        activerow.Selected = true;
                        activerow.Activate();

                        // The View Log and Edit Worklist items are enabled or disabled from the
                        // grid's current selection, after the clicked row has been selected.
                        EnableDisableViewLog(viewLogToolStripMenuItem1, pendingStudyUltraGrid);
                        EnableDisableEditWorklistFromStudy(editWklstFrmPendingStudy, pendingStudyUltraGrid);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "", "Exception: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(5, "frmStudyManager::pendingStudyUltraGrid_MouseUp()");
            }
        }

        private void completedStudyUltraGrid_MouseUp(object sender, MouseEventArgs e)
        {
            TraceMe.Entry(5, "frmStudyManager::completedStudyUltraGrid_MouseUp()");
            try
            {
                // Same hit test as the pending grid, but no move items exist here, so no
                // visibility is adjusted.
                if (e.Button == MouseButtons.Right)
                {
                    Point p = new Point(e.X, e.Y);
                    UltraGrid objGrid = sender as UltraGrid;
                    UIElement elementUnderMouse = objGrid.DisplayLayout.UIElement.ElementFromPoint(p);

                    if (elementUnderMouse.SelectableItem == null ||
                        !elementUnderMouse.SelectableItem.IsSelectable)
                    {
                        return;
                    }

                    UltraGridRow activerow = (UltraGridRow)elementUnderMouse.GetContext(typeof(UltraGridRow));
                    if (activerow != null)
                    {
                        // The completed-study menu is shown at the click point, and then the
                        // clicked row becomes the selected and active row.
                        contextMenuCompletedTable.Show(completedStudyUltraGrid, p);
                        activerow.Selected = true;
                        activerow.Activate();

                        // Uses the completed grid's own View Log and Edit Worklist items, which
                        // are separate menu items from those of the pending grid.
                        EnableDisableViewLog(viewLogToolStripMenuItem, completedStudyUltraGrid);
                        EnableDisableEditWorklistFromStudy(editWklstFrmCompletedStudy, completedStudyUltraGrid);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "", "Exception: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(5, "frmStudyManager::completedStudyUltraGrid_MouseUp()");
            }
        }

        private void moveTopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(7, "frmStudyManager::moveTopToolStripMenuItem_Click()");
            try
            {
                if (pendingStudyUltraGrid.Selected.Rows.Count > 0)
                {
                    // Only the first selected row is moved. VisibleIndex is its position among the
                    // rows as displayed.
                    UltraGridRow studyRow = pendingStudyUltraGrid.Selected.Rows[0];
                    int currentVisibleIndex = studyRow.VisibleIndex;
                    UltraGridCell studyCell = studyRow.Cells["Study ID"];
                    m_SelectedStudyID = studyCell.Text;

                    // A row already at VisibleIndex 0 is not moved; the grid is still refreshed.
                    if ( currentVisibleIndex > 0 )
                    {
                        // The study is moved up one step per position above it. A row at
                        // VisibleIndex 3 triggers three MoveStudyUp calls and ends at the top.
                        for (; currentVisibleIndex > 0; currentVisibleIndex--)
                        {
                            m_ifcStudyEngine.MoveStudyUp(m_SelectedStudyID);
                        }
                    }

                    pendingStudyUltraGrid.Refresh();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(7, "moveTopToolStripMenuItem_Click", "Exception: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(7, "frmStudyManager::moveTopToolStripMenuItem_Click()");
            }                                                                                                        
        }

        private void editWklstFrmCompletedStudy_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "frmStudyManager::editWklstFrmCompletedStudy_Click()");
            try
            {
                // With no selection the editor is not opened and no message is shown.
                if (completedStudyUltraGrid.Selected.Rows.Count <= 0)
                {
                    return;
                }

                // Only the first selected row is opened, even when several are selected.
                UltraGridRow studyRow = completedStudyUltraGrid.Selected.Rows[0];

                UltraGridCell pathCell = studyRow.Cells["Path"];
                UltraGridCell nameCell = studyRow.Cells["Name"];

                string studyPath = pathCell.Text;
                studyPath = Path.Combine(studyPath, nameCell.Text);

                // A missing folder throws. The catch below turns that into a "failed to launch
                // editor" error box with the not-found message.
                if (!Directory.Exists(studyPath))
                {
                    //Directory not exists, should never reach here.
                    throw new Exception(Utilities.FormatString(Resources.IDS_STR_STUDY_NOT_EXIST, studyPath));
                }

                // CheckIfEditStudyAllowed decides from the study folder whether editing is
                // allowed. A refusal is shown as information, not as an error.
                if (!CheckIfEditStudyAllowed(studyPath))
                {
                    Utilities.ShowInformation(this, Resources.IDS_ERR_EDIT_WKLST_NOT_ALLOWED);
                    return;
                }

                // The editor is told this is a completed study.
                ShowWorklistEditor(studyPath, StudyType.CompletedStudy);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "", "Exception: " + ex.Message);
                Utilities.ShowError(this, Utilities.FormatString(Resources.IDS_ERR_FAILED_TO_LAUNCH_WKLS_EDITOR, ex.Message));
            }
            finally
            {
                TraceMe.Exit(1, "frmStudyManager::editWklstFrmCompletedStudy_Click()");
            }
        }

        private void editWklstFrmPendingStudy_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "frmStudyManager::editWklstFrmPendingStudy_Click()");
            try
            {
                // Mirrors the completed-study handler, but reads the pending grid.
                if (pendingStudyUltraGrid.Selected.Rows.Count <= 0)
                {
                    return;
                }

                UltraGridRow studyRow = pendingStudyUltraGrid.Selected.Rows[0];
                UltraGridCell pathCell = studyRow.Cells["Path"];
                UltraGridCell nameCell = studyRow.Cells["Name"];

                string studyPath = pathCell.Text;
                studyPath = Path.Combine(studyPath, nameCell.Text);

                // Same folder check as for completed studies; a missing folder ends up in the
                // catch and its error box.
                if (!Directory.Exists(studyPath))
                {
                    //Directory not exists, should never reach here.
                    throw new Exception(Utilities.FormatString(Resources.IDS_STR_STUDY_NOT_EXIST, studyPath));
                }

                if (!CheckIfEditStudyAllowed(studyPath))
                {
                    Utilities.ShowInformation(this, Resources.IDS_ERR_EDIT_WKLST_NOT_ALLOWED);
                    return;
                }

                // The editor is told this is a pending study.
                ShowWorklistEditor(studyPath, StudyType.PendingStudy);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "", "Exception: " + ex.Message);
                Utilities.ShowError(this, Utilities.FormatString(Resources.IDS_ERR_FAILED_TO_LAUNCH_WKLS_EDITOR, ex.Message));
            }
            finally
            {
                TraceMe.Exit(1, "frmStudyManager::editWklstFrmPendingStudy_Click()");
            }
        }

        private void completedStudyUltraGrid_BeforeRowsDeleted(object sender, Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventArgs e)
        {
            //Cancel any internal attempts to delete rows.
            TraceMe.Entry(1, "frmStudyManager::completedStudyUltraGrid_BeforeRowsDeleted()");
            try
            {
                // Both the grid's own prompt and the deletion are suppressed. Completed rows are
                // removed only through the engine, for example from the context-menu delete.
                e.DisplayPromptMsg = false;
                e.Cancel = true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "", "Exception: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "frmStudyManager::completedStudyUltraGrid_BeforeRowsDeleted()");
            }
        }

        private void pendingStudyUltraGrid_BeforeRowsDeleted(object sender, Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventArgs e)
        {
            //Cancel any internal attempts to delete rows.
            TraceMe.Entry(1, "frmStudyManager::pendingStudyUltraGrid_BeforeRowsDeleted()");
            try
            {
                // The grid's prompt is replaced by the confirmation in
                // mnuDeletePendingStudy_Click, which is called with null arguments because it uses
                // neither of them.
                e.DisplayPromptMsg = false;
                mnuDeletePendingStudy_Click(null, null);
                // Cancel is set after the engine delete, so the grid never removes rows itself.
                // The rows it shows come from the engine's pending queue.
                e.Cancel = true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "", "Exception: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "frmStudyManager::pendingStudyUltraGrid_BeforeRowsDeleted()");
            }
        }

        #endregion //Private Methods
    }
}
