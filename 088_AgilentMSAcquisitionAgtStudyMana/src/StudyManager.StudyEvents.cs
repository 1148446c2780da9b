/*
 * Keeps the study manager form in step with the study engine: it reacts to study start and end, to
 * changes in the pending and completed queues, to queue start and stop and to lock-state changes,
 * and it provides helpers that test and empty study folders. Every engine callback first checks
 * InvokeRequired and, off the UI thread, re-posts itself with BeginInvoke, so all control updates
 * run on the UI thread. The handlers read study XML through AgtStudyInfoRW and copy its fields
 * into text boxes, the pending and completed data tables and their grids. They share form state:
 * m_StatusQ holds status lines, m_TimeClock runs from study start to study end, and
 * m_SelectedRowID and m_SelectedStudyID restore the selection after a reload.
 * m_CurrentStudyEstRunTime is saved at study start and reused to recompute pending start times
 * while the queue is running.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TelriVio;
using AGTPICSYSSERVICESLib;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Infragistics.Win.UltraWinStatusBar;
using Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator;
using Infragistics.Win.UltraWinToolbars;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW;
using Infragistics.Shared;
using System.Collections.Generic;
using System.Globalization;

namespace Agilent.MSAcquisition.AgtStudyManager
{
    public partial class StudyManager : Form
    {
        #region Private Members

        /// <summary>
        /// Clears the Current study fields
        /// </summary>
        private void ClearCurrentStudyFields()
        {
            // Resets the current-study panel to blank values and empties m_StatusQ. Unlike the
            // engine event handlers, it rethrows after tracing, so a failure here reaches the
            // caller.
            try
            {
                TraceMe.Entry(TraceMe.TRACE_DEFAULT, "frmStudyManager::ClearCurrentStudyFields()");

                txtStudyName.Text = string.Empty;
                txtStudyPath.Text = string.Empty;
                txtSubmitter.Text = string.Empty;
                txtPlateLocation.Text = string.Empty;
                txtCurrentStudyStatus.Text = string.Empty;
                // The remaining-time label gets "0.0" here, the same value OnStudyEnded sets,
                // while OnStudyStarted uses "." when no estimate exists.
                lblEstTimeRemaining.Text = "0.0";
                m_StatusQ.Clear();
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TRACE_DEFAULT, "ClearCurrentStudyFields", "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_DEFAULT, "frmStudyManager::ClearCurrentStudyFields()");
            }

        }

        /// <summary>
        /// Callback for running study
        /// </summary>
        /// <param name="studyPath"></param>
        private void OnStudyStarted(string studyPath)
        {
            TraceMe.Entry(TraceMe.TRACE_DEBUG, "frmStudyManager::OnStudyStarted()");
            try
            {
                // Engine callbacks can arrive on a worker thread. BeginInvoke queues this same
                // method on the UI thread and returns at once, so the caller does not wait for the
                // display to change.
                if (this.InvokeRequired)
                {
                    OnStudyStarted_CallBack CB = new OnStudyStarted_CallBack(this.OnStudyStarted);
                    BeginInvoke(CB, new object[] { studyPath });
                }
                else
                {
                    // A new reader is made for each event, so nothing loaded for an earlier study
                    // carries over.
                    IAgtStudyInfoRW studyInfoRW = new AgtStudyInfoRW();

                    // load study template
                    studyInfoRW.LoadStudyXML(studyPath);
                    FillControlsWithStudyValues(studyInfoRW);
                    string studyName = string.Empty;
                    string path = string.Empty;
                    string status = string.Empty;
                    string estimatedTimeRun = string.Empty;
                    // These out values are read after FillControlsWithStudyValues has run. Only
                    // the name, path and run time are used below; status is read but not used in
                    // this method.
                    studyInfoRW.GetStudyInfoField("StudyName", out studyName);
                    studyInfoRW.GetStudyInfoField("StudyPath", out path);
                    studyInfoRW.GetStudyInfoField("Status", out status);
                    studyInfoRW.GetStudyInfoField("EstimatedRunTime", out estimatedTimeRun);

                    // Fill the status textbox from the logfile
                    txtCurrentStudyStatus.Clear();
                    m_StatusQ.Clear();
                    // The log path is StudyPath/StudyName/system/StudyLog.txt. If that file is
                    // missing, the status box and m_StatusQ stay empty.
                    string filePath = Path.Combine(path, studyName);
                    filePath = Path.Combine(filePath, "system\\StudyLog.txt");
                    if (File.Exists(filePath))
                    {
                        string[] lines = File.ReadAllLines(filePath);
                        // The same lines are added to m_StatusQ and to the text box under the
                        // lock, so code that also locks m_StatusQ sees the queue and the box in
                        // step. Blank lines are dropped from both.
                        lock (m_StatusQ)
                        {
                            foreach (string line in lines)
                            {
                                if (!string.IsNullOrEmpty(line))
                                {
                                    m_StatusQ.Add(line);
                                    txtCurrentStudyStatus.AppendText(line);
                                    txtCurrentStudyStatus.AppendText("\n");
                                }
                            }
                        }
                    }

                    // Fill estimated run time
                    if (string.IsNullOrEmpty(estimatedTimeRun))
                    {
                        // The label is given "." instead of an empty string, as the inline comment
                        // requires, and the countdown value is zeroed.
                        lblEstTimeRemaining.Text = ".";  // Cannot be empty.
                        m_RemEstimatedRunTime = 0;
                    }
                    else
                    {
                        try
                        {
                            // The value is parsed with the current culture. Only
                            // InvalidCastException falls back to zero here; other parse failures
                            // go to the outer catch, which only traces, so the run-time and clock
                            // steps below are then skipped.
                            m_RemEstimatedRunTime =
                                Convert.ToDecimal(estimatedTimeRun, System.Globalization.CultureInfo.CurrentCulture);
                        }
                        catch (InvalidCastException)
                        {
                            m_RemEstimatedRunTime = 0;
                        }
                        // A zero or negative estimate is shown as "." in the same way as a missing
                        // one.
                        if (m_RemEstimatedRunTime <= 0)
                        {
                            lblEstTimeRemaining.Text = ".";	// Cannot be empty.
                        }
                        else
                        {
                            lblEstTimeRemaining.Text = Utilities.FormatString("{0:F1}", m_RemEstimatedRunTime.ToString());
                        }
                    }

                    // Save the run time for updating the estimated start time
                    m_CurrentStudyEstRunTime = estimatedTimeRun;
                    // The study's own run time is passed in, so the first pending row starts that
                    // many minutes from now. The clock starts only after the grid has been
                    // updated.
                    UpdateEstimatedStartTime(estimatedTimeRun);
                    m_TimeClock.Start();
                }
            }
            catch (Exception e)
            {
                // Exceptions are traced and swallowed, so a bad study file can leave the panel
                // partly filled without any message to the user.
                TraceMe.TracePrint(TraceMe.TRACE_DEBUG, "", "Exception: " + e.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_DEBUG, "frmStudyManager::OnStudyStarted()");
            }
        }

        /// <summary>
        /// Refresh pending study queue grid
        /// </summary>
        /// <param name="estRunTime"></param>
        private void UpdateEstimatedStartTime(string estRunTime)
        {
            // Walks the pending grid in display order and gives each row a cumulative start time.
            // Each row starts after the run time of the row before it, and the first row starts
            // after estRunTime.
            TraceMe.Entry(TraceMe.TRACE_METHOD, "frmStudyManager::UpdateEstimatedStartTime()");
            TraceMe.TracePrint(TraceMe.TRACE_INFO, "", "Estimated start time: " + estRunTime);

            IAgtStudyInfoRW studyInfoRW = new AgtStudyInfoRW();
            try
            {
                // The All array holds a snapshot of the grid's rows, so the loop works on the rows
                // as they were when the method began.
                object[] Studies = ((Infragistics.Shared.SubObjectsCollectionBase)pendingStudyUltraGrid.Rows).All;
                DateTime startTime = DateTime.Now;
                double estRunGap;

                // If estRunTime does not parse, TryParse leaves estRunGap at 0 and the first row
                // gets the current time.
                double.TryParse(estRunTime, out estRunGap);

                foreach (object rowObj in Studies)
                {

                    // The gap is added before the row is written. For example, at 10:00 with a
                    // current study of 30 minutes and pending rows of 20 and 10 minutes, the first
                    // row shows 10:30 and the second 10:50.
                    startTime = startTime.AddMinutes(estRunGap);
                    Infragistics.Win.UltraWinGrid.UltraGridRow row = rowObj as Infragistics.Win.UltraWinGrid.UltraGridRow;
                    Infragistics.Win.UltraWinGrid.UltraGridCell estStartTimecell =
                            (Infragistics.Win.UltraWinGrid.UltraGridCell)row.Cells["Est. Start Time"];

                    // The time is written with DateTime.ToString(), so its format follows the
                    // current culture.
                    estStartTimecell.Value = startTime.ToString();

                    Infragistics.Win.UltraWinGrid.UltraGridCell studyPathCell =
                                               (Infragistics.Win.UltraWinGrid.UltraGridCell)row.Cells["Path"];

                    Infragistics.Win.UltraWinGrid.UltraGridCell studyNameCell =
                                                (Infragistics.Win.UltraWinGrid.UltraGridCell)row.Cells["Name"];

                    string path = studyPathCell.Text;
                    // The study is loaded from the Path and Name cells joined together. This uses
                    // LoadStudy rather than the LoadStudyXML call the event handlers use.
                    path = Path.Combine(path, studyNameCell.Text);
                    string runtime = string.Empty;

                    // load study template
                    studyInfoRW.LoadStudy(path);
                    // This row's own run time becomes the gap for the next row, so the last row's
                    // run time is read but never added to anything.
                    studyInfoRW.GetStudyInfoField("EstimatedRunTime", out runtime);

                    if (string.IsNullOrEmpty(runtime))
                    {
                        // A row with no run time adds no minutes, so the next row shares its start
                        // time.
                        estRunGap = 0;
                    }
                    else
                    {
                        try
                        {
                            // Parsed with the current culture. Only InvalidCastException is mapped
                            // to zero; any other failure ends the loop and is rethrown below.
                            estRunGap =
                                Convert.ToDouble(runtime, System.Globalization.CultureInfo.CurrentCulture);
                        }
                        catch (InvalidCastException)
                        {
                            estRunGap = 0;
                        }
                    }


                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TRACE_METHOD, "", "Exception: " + e.Message);
                // Any failure is wrapped in a new exception carrying a resource message, with the
                // original as the inner exception, so callers must handle it. The rows already
                // written keep their new times.
                throw (new Exception(Properties.Resources.IDS_STR_FAILED_TO_UPDATE_EST_START_TIME, e));

            }
            finally
            {
                // Setting the local to null happens on every exit path. It does not close or
                // release anything beyond dropping the reference.
                studyInfoRW = null;
                TraceMe.Exit(TraceMe.TRACE_METHOD, "frmStudyManager::UpdateEstimatedStartTime()");
            }
        }

        /// <summary>
        /// Callback for study end
        /// </summary>
        /// <param name="studyPath"></param>
        private void OnStudyEnded(string studyPath)
        {
            // Runs on the UI thread in the same way as OnStudyStarted. It reloads the finished
            // study's values into the controls and then stops the countdown.
            TraceMe.Entry(TraceMe.TRACE_DEBUG, "frmStudyManager::OnStudyEnded()");
            try
            {
                if (this.InvokeRequired)
                {
                    OnStudyEnded_CallBack CB = new OnStudyEnded_CallBack(this.OnStudyEnded);
                    BeginInvoke(CB, new object[] { studyPath });
                }
                else
                {
                    IAgtStudyInfoRW studyInfoRW = new AgtStudyInfoRW();

                    // load study template
                    studyInfoRW.LoadStudyXML(studyPath);
                    FillControlsWithStudyValues(studyInfoRW);
                    // The clock stops before the remaining time is zeroed, and the label is reset
                    // to "0.0".
                    m_TimeClock.Stop();
                    m_RemEstimatedRunTime = 0;
                    lblEstTimeRemaining.Text = "0.0";
                }
            }
            catch (Exception e)
            {
                // As in the other event handlers, errors are only traced.
                TraceMe.TracePrint(TraceMe.TRACE_DEBUG, "", "Exception: " + e.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_DEBUG, "frmStudyManager::OnStudyEnded()");
            }
        }

        /// <summary>
        /// Clears Est. Start Time in the pending studies grid
        /// </summary>
        private void EmptyEstimatedStartTime()
        {
            // Blanks the Est. Start Time cell of every pending row. OnQueueEnded calls it, so no
            // stale estimates stay in the grid once the queue stops.
            TraceMe.Entry(TraceMe.TRACE_METHOD, "frmStudyManager::EmptyEstimatedStartTime()");
            try
            {
                object[] Studies = ((Infragistics.Shared.SubObjectsCollectionBase)pendingStudyUltraGrid.Rows).All;
                foreach (object rowObj in Studies)
                {
                    Infragistics.Win.UltraWinGrid.UltraGridRow row = rowObj as Infragistics.Win.UltraWinGrid.UltraGridRow;
                    Infragistics.Win.UltraWinGrid.UltraGridCell estStartTimecell =
                            (Infragistics.Win.UltraWinGrid.UltraGridCell)row.Cells["Est. Start Time"];

                    estStartTimecell.Value = string.Empty;
                }

            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TRACE_METHOD, "", "Exception: " + e.Message);
                // Failures are wrapped with a resource message and rethrown, in the same way as
                // UpdateEstimatedStartTime.
                throw (new Exception(Properties.Resources.IDS_STR_FAILED_TO_CLEAR_EST_START_TIME, e));

            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_METHOD, "frmStudyManager::EmptyEstimatedStartTime()");
            }
        }

        /// <summary>
        /// Shows only the newest entry in m_StatusQ. When m_LastStatusTextBoxState is false, the
        /// box is replaced by that single line. When it is true, the line is appended, so the box
        /// keeps a running log.
        /// </summary>
        private void UpdateStudyDisplay()
        {
            TraceMe.Entry(TraceMe.TRACE_DEBUG, "frmStudyManager::UpdateStudyDisplay()");
            try
            {
                // An empty queue leaves the box as it is.
                if (m_StatusQ.Count > 0)
                {
                    if (!m_LastStatusTextBoxState)
                    {
                        txtCurrentStudyStatus.Clear();
                        txtCurrentStudyStatus.Text = m_StatusQ[m_StatusQ.Count - 1];
                    }
                    else
                    {
                        txtCurrentStudyStatus.AppendText(m_StatusQ[m_StatusQ.Count - 1]);
                        txtCurrentStudyStatus.AppendText("\n");
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TRACE_DEBUG, "", "Exception: " + e.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_DEBUG, "frmStudyManager::UpdateStudyDisplay()");
            }
        }

        /// <summary>
        /// Rebuilds m_CompletedStudyTable from the engine's list. The table is cleared before the
        /// engine is asked for the list, so if that call fails the grid stays empty until the next
        /// update.
        /// </summary>
        private void OnCompletedStudiesUpdated()
        {
            TraceMe.Entry(TraceMe.TRACE_DEBUG, "frmStudyManager::OnCompletedStudiesUpdated()");
            try
            {
                if (this.InvokeRequired)
                {
                    OnCompletedStudiesUpdated_CallBack CB = new OnCompletedStudiesUpdated_CallBack(this.OnCompletedStudiesUpdated);
                    this.BeginInvoke(CB);
                }
                else
                {
                    Array completedStudies = null;
                    Array completedStudyPaths = null;
                    m_CompletedStudyTable.Clear();
                    // The engine fills two parallel arrays, study IDs and XML paths, which are
                    // read at the same index.
                    m_ifcStudyEngine.GetCompletedStudies(ref completedStudies, ref completedStudyPaths);

                    IAgtStudyInfoRW studyInfoRW = new AgtStudyInfoRW();
                    // The loop runs from the array's own lower bound to its upper bound, so it
                    // also works for arrays that do not start at zero.
                    for (int i = completedStudies.GetLowerBound(0); i <= completedStudies.GetUpperBound(0); i++)
                    {
                        string completedStudyName = completedStudies.GetValue(i).ToString();
                        string completedStudyPath = completedStudyPaths.GetValue(i).ToString();

                        TraceMe.TracePrint(TraceMe.TRACE_DEBUG, "",
                                           string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                                         "Study xml[{0}]: {1}", i, completedStudyPath));

                        // One reader is reused for all studies, and each LoadStudyXML replaces the
                        // data read for the previous study.
                        studyInfoRW.LoadStudyXML(completedStudyPath);

                        // load study template
                        string studyName = string.Empty;
                        string path = string.Empty;
                        string submitter = string.Empty;
                        string plateLocation = string.Empty;
                        string studyPassfail = string.Empty;
                        string status = string.Empty;
                        string started = string.Empty;
                        string completed = string.Empty;
                        studyInfoRW.GetStudyInfoField("StudyName", out studyName);
                        studyInfoRW.GetStudyInfoField("StudyPath", out path);
                        studyInfoRW.GetStudyInfoField("Submitter", out submitter);
                        studyInfoRW.GetStudyInfoField("PlateLocation", out plateLocation);
                        studyInfoRW.GetStudyInfoField("StudyPassFail", out studyPassfail);
                        // Only a pass/fail value equal to "Completed", in any letter case, counts
                        // as passed. Any other value, including an empty one, becomes "No".
                        if (string.Equals(studyPassfail, "Completed", StringComparison.OrdinalIgnoreCase))
                        {
                            studyPassfail = "Yes";
                        }
                        else
                        {
                            studyPassfail = "No";
                        }
                        studyInfoRW.GetStudyInfoField("Status", out status);
                        studyInfoRW.GetStudyInfoField("StudyStartedAt", out started);
                        studyInfoRW.GetStudyInfoField("StudyCompletedAt", out completed);
                        Image completedStatusImage = GetCompletedStatusImage(studyPassfail);
                        // The order of values here must match the column order of
                        // m_CompletedStudyTable, because Rows.Add fills columns by position.
                        object[] rowArray =
                                    new object[] { completedStudyName, studyName, path, submitter, plateLocation
                                                , completedStatusImage, status, started, completed};
                        m_CompletedStudyTable.Rows.Add(rowArray);
                    }

                    int rowCount = completedStudyUltraGrid.Rows.Count;
                    // m_SelectedRowID of -1 means no selection is waiting to be restored. An index
                    // past the end selects the last row, so with 3 rows a saved index of 5 selects
                    // row 2.
                    if (-1 < m_SelectedRowID && 0 < rowCount)
                    {
                        if (m_SelectedRowID >= rowCount)
                        {
                            completedStudyUltraGrid.Rows[rowCount - 1].Selected = true;
                            completedStudyUltraGrid.Rows[rowCount - 1].Activate();
                        }
                        else
                        {
                            completedStudyUltraGrid.Rows[m_SelectedRowID].Selected = true;
                            completedStudyUltraGrid.Rows[m_SelectedRowID].Activate();
                        }
                        // The saved index is used once and then cleared.
                        m_SelectedRowID = -1;
                    }
                    // The count assumes the array starts at zero: upper bound 4 gives 5 studies.
                    int numberOfPendingStudies = completedStudies.GetUpperBound(0) + 1;
                    TraceMe.TracePrint(TraceMe.TRACE_DEBUG, "",
                                       "Number of completed studies: " + numberOfPendingStudies);
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TRACE_DEBUG, "", "Exception: " + e.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_DEBUG, "frmStudyManager::OnCompletedStudiesUpdated()");
            }
        }

        /// <summary>
        /// Rebuilds m_PendingStudyTable from the engine queue, restores the selection, updates the
        /// status-bar count and, when the queue is running, recomputes start times.
        /// </summary>
        private void OnPendingStudyQueueUpdated()
        {
            TraceMe.Entry(TraceMe.TRACE_DEBUG, "frmStudyManager::OnPendingStudyQueueUpdated()");
            try
            {
                if (this.InvokeRequired)
                {
                    OnPendingStudyQueueUpdated_CallBack CB = new OnPendingStudyQueueUpdated_CallBack(this.OnPendingStudyQueueUpdated);
                    this.BeginInvoke(CB);
                }
                else
                {
                    Array pendingStudies = null;
                    Array pendingStudyPaths = null;
                    // Here the queue is read before the table is cleared, the reverse of the
                    // completed-studies handler.
                    m_ifcStudyEngine.GetStudyQueue(ref pendingStudies, ref pendingStudyPaths);
                    m_PendingStudyTable.Clear();
                    IAgtStudyInfoRW studyInfoRW = new AgtStudyInfoRW();
                    for (int i = pendingStudies.GetLowerBound(0); i <= pendingStudies.GetUpperBound(0); i++)
                    {
                        string pendingStudyName = pendingStudies.GetValue(i).ToString();
                        string pendingStudyPath = pendingStudyPaths.GetValue(i).ToString();

                        TraceMe.TracePrint(TraceMe.TRACE_DEBUG, "",
                                           string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                                         "Study xml[{0}]: {1}", i, pendingStudyPath));

                        studyInfoRW.LoadStudyXML(pendingStudyPath);

                        // load study template
                        string studyName = string.Empty;
                        string path = string.Empty;
                        string submitter = string.Empty;
                        string plateLocation = string.Empty;
                        string estimatedRunTime = string.Empty;
                        string sampleCount = string.Empty;
                        studyInfoRW.GetStudyInfoField("StudyName", out studyName);
                        studyInfoRW.GetStudyInfoField("StudyPath", out path);
                        studyInfoRW.GetStudyInfoField("Submitter", out submitter);
                        studyInfoRW.GetStudyInfoField("PlateLocation", out plateLocation);
                        studyInfoRW.GetStudyInfoField("EstimatedRunTime", out estimatedRunTime);
                        studyInfoRW.GetStudyInfoField("SampleCount", out sampleCount);
                        // The run time in minutes becomes an hh:mm.mm string. A value that cannot
                        // be parsed gives an empty cell.
                        string durationFmt = CovertMins2HrsMins(estimatedRunTime);
                        // The start time is left blank here and is filled only by
                        // UpdateEstimatedStartTime below, and only while the queue is started.
                        string estStartTime = string.Empty;

                        // The values must follow the column order of m_PendingStudyTable.
                        object[] rowArray =
                            new object[] { pendingStudyName, studyName, path, submitter, plateLocation, durationFmt,
                                           estStartTime, sampleCount};

                        m_PendingStudyTable.Rows.Add(rowArray);
                    }

                    int rowCount = pendingStudyUltraGrid.Rows.Count;
                    // Same one-time restore by index as in the completed grid. An index past the
                    // end selects the last row.
                    if (-1 < m_SelectedRowID && 0 < rowCount)
                    {
                        if (m_SelectedRowID >= rowCount)
                        {
                            pendingStudyUltraGrid.Rows[rowCount - 1].Selected = true;
                            pendingStudyUltraGrid.Rows[rowCount - 1].Activate();
                        }
                        else
                        {
                            pendingStudyUltraGrid.Rows[m_SelectedRowID].Selected = true;
                            pendingStudyUltraGrid.Rows[m_SelectedRowID].Activate();
                        }
                        m_SelectedRowID = -1;
                    }
                    // A saved study ID is matched against each row's Study ID text with an exact,
                    // case-sensitive comparison, and the first matching row is selected.
                    // m_SelectedStudyID is not cleared here, so it is applied again on every
                    // refresh.
                    if (!string.IsNullOrEmpty(m_SelectedStudyID))
                    {
                        foreach (object rowObj in pendingStudyUltraGrid.Rows)
                        {
                            Infragistics.Win.UltraWinGrid.UltraGridRow row = rowObj as Infragistics.Win.UltraWinGrid.UltraGridRow;
                            Infragistics.Win.UltraWinGrid.UltraGridCell studyidCell = (Infragistics.Win.UltraWinGrid.UltraGridCell)row.Cells["Study ID"];
                            string studyID = studyidCell.Text;
                            if (studyID.Equals(m_SelectedStudyID))
                            {
                                row.Selected = true;
                                row.Activate();
                                break;
                            }
                        }
                    }
                    int numberOfPendingStudies = pendingStudies.GetUpperBound(0) + 1;
                    TraceMe.TracePrint(TraceMe.TRACE_DEBUG, "",
                                       "Number of pending studies: " + numberOfPendingStudies);

                    // The pending count is formatted into a resource string for the status-bar
                    // panel. The count again assumes a zero-based array.
                    ultraStatusBar1.Panels["PendingStudiesCountPanel"].Text =
                        Utilities.FormatString(Properties.Resources.IDS_STR_PENDING_STUDY_COUNT, numberOfPendingStudies.ToString());

                    // While the queue is stopped, the start-time cells stay blank after a reload.
                    TelriVio.EnumQueueStatus estat = m_ifcStudyEngine.QueueStatus;
                    if (estat == TelriVio.EnumQueueStatus.queueStarted)
                    {
                        // Queue has already started so update the estimated start time
                        UpdateEstimatedStartTime(m_CurrentStudyEstRunTime);
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TRACE_DEBUG, "", "Exception: " + e.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_DEBUG, "frmStudyManager::OnPendingStudyQueueUpdated()");
            }
        }

        /// <summary>
        /// Sets the Lock toolbar button from a lock event. Text that Boolean.TryParse cannot read
        /// ("true"/"false", any case) is ignored. This handler has no try/catch, so errors reach
        /// the caller or the UI message loop.
        /// </summary>
        private void OnLockStatusChangedEvent(string status)
        {
            if (this.InvokeRequired)
            {
                OnLockStatusChangedEvent_CallBack CB = new OnLockStatusChangedEvent_CallBack(this.OnLockStatusChangedEvent);
                BeginInvoke(CB, new object[] { status });
            }
            else
            {
                bool lockStatus;
                if (Boolean.TryParse(status, out lockStatus))
                {
                    // Double check that query gives what we want
                    bool current = m_ifcStudyEngine.Lock;
                    if (lockStatus != current)
                    {
                        lockStatus = current;
                    }
                    Infragistics.Win.UltraWinToolbars.StateButtonTool btn =
                      ultraToolbarsManager1.Tools["Lock"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
                    // A missing or differently typed "Lock" tool makes the handler return without
                    // changing anything.
                    if (btn == null) return;
                    // m_bUpdateLock is false while Checked is set, which marks the change as
                    // programmatic (see UpdateLockConsoleStatus). It is set back to true straight
                    // after.
                    m_bUpdateLock = false;
                    btn.Checked = lockStatus;
                    m_bUpdateLock = true;
                }
            }
        }

        private static string CovertMins2HrsMins(string estRunDuration)
        {
            TraceMe.Entry(TraceMe.TRACE_INFO, "frmStudyManager::CovertMins2HrsMins()");
            try
            {
                double duration = Convert.ToDouble(estRunDuration, System.Globalization.CultureInfo.CurrentCulture);
                // The cast applies to duration before the division, so this is integer division
                // and drops the fraction.
                int estRunHrs = (int)duration / 60;
                double estRunMins = duration % 60;
                string estRunTime = null;

                // The minutes keep two decimals, so the result looks like hh:mm.mm, not hh:mm:ss.
                estRunTime = estRunHrs.ToString("00", System.Globalization.CultureInfo.CurrentCulture) + ":"
                   + estRunMins.ToString("00.00", System.Globalization.CultureInfo.CurrentCulture);

                return estRunTime;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TRACE_INFO, "", "Exception: " + e.Message);
                return string.Empty;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_INFO, "frmStudyManager::CovertMins2HrsMins()");
            }
        }

        /// <summary>
        /// When the queue stops, the start/stop buttons are refreshed and then every estimated
        /// start time is cleared.
        /// </summary>
        private void OnQueueEnded()
        {
            TraceMe.Entry(TraceMe.TRACE_DEBUG, "frmStudyManager::OnQueueEnded()");
            try
            {
                if (this.InvokeRequired)
                {
                    OnQueueEnded_CallBack CB = new OnQueueEnded_CallBack(this.OnQueueEnded);
                    this.BeginInvoke(CB);
                }
                else
                {
                    EnableDisableStartStopButtons();
                    EmptyEstimatedStartTime();
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TRACE_DEBUG, "", "Exception: " + e.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_DEBUG, "frmStudyManager::OnQueueEnded()");
            }
        }

        /// <summary>
        /// When the queue starts, only the button states are refreshed. Start times are filled in
        /// later by the study-start and queue-update handlers.
        /// </summary>
        private void OnQueueStarted()
        {
            TraceMe.Entry(TraceMe.TRACE_DEBUG, "frmStudyManager::OnQueueStarted()");
            try
            {
                if (this.InvokeRequired)
                {
                    OnQueueStarted_CallBack CB = new OnQueueStarted_CallBack(this.OnQueueStarted);
                    this.BeginInvoke(CB);
                }
                else
                {
                    EnableDisableStartStopButtons();
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TRACE_DEBUG, "", "Exception: " + e.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_DEBUG, "frmStudyManager::OnQueueStarted()");
            }
        }

        /// <summary>
        /// Check if study directory is empty
        /// </summary>
        /// <param name="studyPath"></param>
        /// <returns></returns>
        private static bool IsStudyClear(string studyPath)
        {
            // Returns true when the folder holds nothing except entries named exactly "system" or
            // "desktop.ini". An empty folder gives true.
            TraceMe.Entry(TraceMe.TRACE_DEBUG, "frmStudyManager::IsStudyClear()");
            try
            {
                bool empty = true;
                DirectoryInfo dirInfo = new System.IO.DirectoryInfo(studyPath);
                FileSystemInfo[] fileSystemObject = dirInfo.GetFileSystemInfos();
                if (fileSystemObject.Length > 0)
                {
                    foreach (FileSystemInfo fsObject in fileSystemObject)
                    {
                        // The comparison is exact and case-sensitive, so "System" counts as
                        // content.
                        if (fsObject.Name != "system" && fsObject.Name != "desktop.ini")
                        {
                            empty = false;
                            break;
                        }
                    }
                }
                return empty;
            }
            catch (DirectoryNotFoundException ex)
            {
                TraceMe.TracePrint(TraceMe.TRACE_DEBUG, "", "Exception: " + ex.ToString());
                // A missing folder counts as clear.
                return true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TRACE_DEBUG, "", "Exception: " + ex.ToString());
                // Any other error, such as denied access, counts as not clear.
                return false;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_DEBUG, "frmStudyManager::IsStudyClear()");
            }
        }

        /// <summary>
        /// Remove data contained in study directory
        /// </summary>
        /// <param name="fileSystemObject"></param>
        private void ClearStudyDirectory(System.IO.FileSystemInfo fileSystemObject)
        {
            // Deletes everything inside a study folder except the system folder and desktop.ini.
            // If the argument is not a DirectoryInfo, nothing is deleted.
            TraceMe.Entry(TraceMe.TRACE_DEBUG, "frmStudyManager::ClearStudyDirectory()");
            try
            {
                System.IO.DirectoryInfo dirInfo = fileSystemObject as System.IO.DirectoryInfo;
                if (dirInfo != null)
                {
                    System.IO.FileSystemInfo[] fileSystemArray = dirInfo.GetFileSystemInfos();
                    foreach (System.IO.FileSystemInfo fsObj in fileSystemArray)
                    {
                        // EndsWith is used instead of an exact match, so any entry whose name ends
                        // in "system" or "desktop.ini" is also kept.
                        if (!(fsObj.Name.EndsWith("system") || fsObj.Name.EndsWith("desktop.ini")))
                        {
                            DeleteDirectory(fsObj);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TRACE_DEBUG, "", "Exception: " + ex.Message);
                // The first failure is rethrown, so entries after it are not deleted and entries
                // before it stay deleted.
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_DEBUG, "frmStudyManager::ClearStudyDirectory()");
            }
        }

        /// <summary>
        /// Recursively remove data contained in study directory
        /// </summary>
        /// <param name="fileSystemObject"></param>
        private void DeleteDirectory(System.IO.FileSystemInfo fileSystemObject)
        {
            // Deletes a file, or a folder with all its contents, depth first: children go first,
            // because a non-recursive DirectoryInfo.Delete fails on a folder that is not empty.
            TraceMe.Entry(TraceMe.TRACE_METHOD, "frmStudyManager::DeleteDirectory()");
            try
            {
                // Files could be read only so need to reset their attributes
                fileSystemObject.Attributes = System.IO.FileAttributes.Normal;

                System.IO.DirectoryInfo dirInfo = fileSystemObject as System.IO.DirectoryInfo;
                if (dirInfo != null)
                {
                    foreach (System.IO.FileSystemInfo fsObj in dirInfo.GetFileSystemInfos())
                    {
                        DeleteDirectory(fsObj);
                    }
                }
                // By this point every child has been deleted, so the folder is empty.
                fileSystemObject.Delete();
                TraceMe.TracePrint(TraceMe.TRACE_METHOD, "", "Deleted: " + fileSystemObject.Name);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TRACE_METHOD, "", "Exception: " + ex.Message);
                // Rethrown so the caller's loop stops. Files deleted before the failure stay
                // deleted.
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_METHOD, "frmStudyManager::DeleteDirectory()");
            }
        }
        /// <summary>
        /// Updates the lock console status
        /// </summary>
        /// <param name="status"></param>
        /// <param name="execMessage"></param>
        private void OnLockConsoleChanged(bool status, string execMessage)
        {
            TraceMe.Entry(TraceMe.TRACE_METHOD, "frmStudyManager::OnLockConsoleChanged()");
            try
            {
                // Marshals onto the UI thread in the same way as the other callbacks. A call
                // already on the UI thread runs the update directly, so its exceptions are traced
                // here. A queued call runs later outside this try block.
                if (this.InvokeRequired)
                {
                    OnLockStatusChanged_CallBack CB = new OnLockStatusChanged_CallBack(this.OnLockConsoleChanged);
                    this.BeginInvoke(CB, new object[] { status, execMessage });
                }
                else
                {
                    UpdateLockConsoleStatus(status, execMessage);
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TRACE_METHOD, "", "Exception: " + e.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_METHOD, "frmStudyManager::OnLockConsoleChanged()");
            }
        }

        /// <summary>
        /// Update the lock console status, called by other thread
        /// </summary>
        /// <param name="status"></param>
        /// <param name="execMessage"></param>
        private void UpdateLockConsoleStatus(bool status, string execMessage)
        {
            // Sets the Lock button to the given state and may then show execMessage as an error
            // dialog.
            try
            {
                TraceMe.Entry(TraceMe.TRACE_METHOD, "frmStudyManager::UpdateLockConsoleStatus");
                // Indicate that we are changing the state
                // programmatically so the subroutines are bypassed.

                m_bUpdateLock = false;

                Infragistics.Win.UltraWinToolbars.StateButtonTool btn =
                  ultraToolbarsManager1.Tools["Lock"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;

                // There is no null check here, unlike OnLockStatusChangedEvent, so a missing Lock
                // tool throws. The exception is traced and rethrown.
                btn.Checked = status;

                m_bUpdateLock = true;

                // The dialog is shown unless m_SupressExecOnLockFail is set. The flag is then
                // cleared, so each suppression covers only one call.
                if (!m_SupressExecOnLockFail)
                {
                    Utilities.ShowError(this, execMessage);
                }
                m_SupressExecOnLockFail = false;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.TRACE_METHOD, "frmStudyManager::UpdateLockConsoleStatus", "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_METHOD, "frmStudyManager::UpdateLockConsoleStatus");
            }
        }

        # endregion
    }
}
