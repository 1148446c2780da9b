/*
 * Loads study data from the study engine and from study XML into the Study Manager window, and
 * keeps a few queue options in step with the engine's configuration XML. LoadCurrentStudy parses
 * one study's XML, fills the text boxes through FillControlsWithStudyValues, and rebuilds the
 * shared status list m_StatusQ from the study's log file before refreshing the display.
 * InitializeStudyTables turns the engine's pending and completed queues into two DataTables bound
 * to grids, and returns the first completed study's XML. UpdateStudyManagerSettings copies engine
 * settings into the checkboxes. UpdatePauseQueueOnError and UpdateLockConsoleOnQStart go the other
 * way: each reads the whole engine configuration, changes one node and writes the document back.
 * Every method brackets its work with TraceMe entry and exit calls, and the engine calls need
 * m_ifcStudyEngine to be set first.
 */
#region

using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using AGTPICAPPPLUGINIFCLib;
using AGTPICSYSSERVICESLib;
using AGTPICWORKLISTLib;
using AGTPICWORKLISTUILib;
using TelriVio;
using AgtVoyAcgEngLib;
using AgtVoyEngLauncherLib;

#endregion
namespace Agilent.MSAcquisition.AgtStudyManager
{
    public partial class StudyManager : Form
    {
        /// <summary>
        /// An empty or null argument resets the current-study panel and disables editing the
        /// worklist from the study. Any other value is parsed as study XML, not as a file path.
        /// Errors inside the inner block are traced and swallowed, so a bad XML string can leave
        /// fields partly filled with the previous study's status list cleared. Only failures
        /// outside that block, such as the toolbar lookup, reach the outer catch and are rethrown.
        /// </summary>
        private void LoadCurrentStudy(string currentStudy)
        {
            try
            {
                TraceMe.Entry(1, "frmStudyManager::LoadCurrentStudy");
                var btn =
                    ultraToolbarsManager1.Tools["Start/Resume"] as
                    Infragistics.Win.UltraWinToolbars.ButtonTool;
                // The Start/Resume caption goes back to the plain start text only on this reset
                // path; the loaded-study path leaves the caption unchanged.
                if (string.IsNullOrEmpty(currentStudy))
                {
                    CurrentStudyGrpBox.Text = Properties.Resources.IDS_STR_CURRENT_STUDY;
                    btn.SharedProps.Caption = Properties.Resources.IDS_STR_START;
                    CurrentStudyGrpBox.Tag = "CurrentStudy";
                    ClearCurrentStudyFields();
                    mnuEditWklstFrmStudy.Enabled = false;
                }
                else
                {
                    IAgtStudyInfoRW ifcStudyInfo = new AgtStudyInfoRW();
                    try
                    {
                        ifcStudyInfo.LoadStudyXML(currentStudy);
                        FillControlsWithStudyValues(ifcStudyInfo);

                        // Name and path are read again even though FillControlsWithStudyValues
                        // already read them, because they are needed here to locate the log file.
                        // The estimated run time is stored in the field m_CurrentStudyEstRunTime
                        // rather than in a local.
                        string studyName, studyPath, studyStatus;
                        ifcStudyInfo.GetStudyInfoField("StudyName", out studyName);
                        ifcStudyInfo.GetStudyInfoField("StudyPath", out studyPath);
                        ifcStudyInfo.GetStudyInfoField("Status", out studyStatus);
                        ifcStudyInfo.GetStudyInfoField("EstimatedRunTime", out m_CurrentStudyEstRunTime);

                        // The status list is rebuilt from scratch on every load, so entries from a
                        // previously shown study do not carry over.
                        m_StatusQ.Clear();
                        // The log path is built as path, then name, then the fixed system
                        // subfolder. For example, path D:\Studies and name S1 give
                        // D:\Studies\S1\system\StudyLog.txt.
                        var logFile = Path.Combine(studyPath, studyName);
                        logFile = Path.Combine(logFile, @"system\StudyLog.txt");
                        if (File.Exists(logFile))
                        {
                            var statuses = File.ReadAllLines(logFile);
                            // The list is filled under a lock on itself. Each non-empty line of
                            // the log becomes one status entry in file order, and blank lines are
                            // dropped.
                            lock (m_StatusQ)
                            {
                                foreach (var status in statuses)
                                {
                                    if (!String.IsNullOrEmpty(status))
                                        m_StatusQ.Add(status);
                                }
                            }
                        }
                        else
                        {
                            // When there is no log file, the single Status field from the XML is
                            // the only entry.
                            m_StatusQ.Add(studyStatus);
                        }
                        // The display is refreshed only after the status list has been fully
                        // rebuilt.
                        UpdateStudyDisplay();
                    }
                    catch (Exception ex)
                    {
                        TraceMe.TracePrint(1, "frmStudyManager::LoadCurrentStudy",
                                           "Failed to udpate current study status panel. Exception: " + ex.Message);
                    }
                    finally
                    {
                        // Setting the variable to null only drops this method's reference to the
                        // reader.
                        ifcStudyInfo = null;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "frmStudyManager::LoadCurrentStudy",
                                   "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "frmStudyManager::LoadCurrentStudy");
            }
        }

        /// <summary>
        /// Expects a reader on which LoadStudyXML has already succeeded. It copies four fields into
        /// the matching text boxes, and any reader error is traced with its full details and
        /// rethrown to the caller.
        /// </summary>
        private void FillControlsWithStudyValues(IAgtStudyInfoRW ifcStudyInfo)
        {
            TraceMe.Entry(5, "frmStudyManager::FillControlsWithStudyValues");
            try
            {
                var studyName = string.Empty;
                var studyPath = string.Empty;
                var submitter = string.Empty;
                var plateLoc = string.Empty;

                ifcStudyInfo.GetStudyInfoField("StudyName", out studyName);
                ifcStudyInfo.GetStudyInfoField("StudyPath", out studyPath);
                ifcStudyInfo.GetStudyInfoField("Submitter", out submitter);
                ifcStudyInfo.GetStudyInfoField("PlateLocation", out plateLoc);

                txtStudyName.Text = studyName;
                txtStudyPath.Text = studyPath;
                txtPlateLocation.Text = plateLoc;
                txtSubmitter.Text = submitter;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "frmStudyManager::FillControlsWithStudyValues", ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "frmStudyManager::FillControlsWithStudyValues");
            }
        }

        /// <summary>
        /// The missing-file check only reports an error and does not return. The switch below still
        /// runs with the same path.
        /// </summary>
        private void ShowHelpContents(HelpNavigator helpVanOption)
        {
            try
            {
                TraceMe.Entry(5, "frmStudyManager::ShowHelpContents");

                if (!File.Exists(m_helpFilePath))
                {
                    Utilities.ShowError(this, Utilities.FormatString(Properties.Resources.IDS_HELP_FILE_NOT_INSTALLED, m_helpFilePath));
                }
                TraceMe.TracePrint(5, "", "Study manager help file path: " + m_helpFilePath);

                // Only the table of contents, find and index navigators open help; any other
                // HelpNavigator value does nothing. Find passes an empty search parameter.
                switch (helpVanOption)
                {
                    case HelpNavigator.TableOfContents:
                        Help.ShowHelp(this, m_helpFilePath, helpVanOption);
                        break;
                    case HelpNavigator.Find:
                        Help.ShowHelp(this, m_helpFilePath, helpVanOption, string.Empty);
                        break;
                    case HelpNavigator.Index:
                        Help.ShowHelp(this, m_helpFilePath, helpVanOption);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "frmStudyManager::ShowHelpContents",
                                   "Error: " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "frmStudyManager::ShowHelpContents");
            }
        }

        /// <summary>
        /// The console lock counts as on when either the toolbar Lock state button or the
        /// lock-console checkbox is checked. Lock on shows the standby-script controls and hides
        /// the warning label; lock off does the reverse. Only visibility changes here, not enabled
        /// state.
        /// </summary>
        private void EnableDisableStandbyScript()
        {
            try
            {
                TraceMe.Entry(3, "frmStudyManager::EnableDisableStandbyScript");
                var lockState = false;
                // This cast yields null if the Lock tool is not a StateButtonTool. The resulting
                // exception would be traced and rethrown.
                var ultrabtn = ultraToolbarsManager1.Tools["Lock"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
                if (ultrabtn.Checked || chkLockConsole.Checked)
                {
                    lockState = true;
                }
                warningLabel.Visible = !lockState;
                txtScript.Visible = lockState;
                txtWaitFor.Visible = lockState;
                waitForLabel.Visible = lockState;
                standbyScriptLabel.Visible = lockState;
                minLabel.Visible = lockState;
                btnBrowseScript.Visible = lockState;
                chkEnableStandbyScript.Visible = lockState;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "frmStudyManager::EnableDisableStandbyScript",
                                   "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "frmStudyManager::EnableDisableStandbyScript");
            }
        }

        /// <summary>
        /// Works as a truth table. While the queue is running, all four controls are disabled. In
        /// any other queue state the enable checkbox is enabled, and the script box, wait box and
        /// browse button are enabled only when that checkbox is checked.
        /// </summary>
        private void EnableDisableStandbyScriptControls(EnumQueueStatus queueStatus)
        {
            try
            {
                TraceMe.Entry(3, "frmStudyManager::EnableDisableStandbyScriptControls");
                bool enable = false;
                if (queueStatus != EnumQueueStatus.STUDY_ENG_STATUS_RUNNING)
                {
                    enable = true;
                }
                txtScript.Enabled = enable && chkEnableStandbyScript.Checked;
                txtWaitFor.Enabled = enable && chkEnableStandbyScript.Checked;
                btnBrowseScript.Enabled = enable && chkEnableStandbyScript.Checked;
                chkEnableStandbyScript.Enabled = enable;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "frmStudyManager::EnableDisableStandbyScriptControls",
                                   "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "frmStudyManager::EnableDisableStandbyScriptControls");
            }
        }

        /// <summary>
        /// Asks a new engine launcher for the engine named StudyEng and treats any non-null object
        /// as running. Any exception from creating the launcher or from the call counts as not
        /// running, so callers never see an error from this check.
        /// </summary>
        private static bool AreEnginesRunning()
        {
            var boolRetVal = false;
            TraceMe.Entry(5, "frmStudyManager::AreEnginesRunning()");
            object voyEngineObj = null;
            IAgtVoyEngLauncher agtVoyEngLauncher = null;
            try
            {
                agtVoyEngLauncher = new AgtVoyEngLauncherClass();
                agtVoyEngLauncher.GetEngine("StudyEng", ref voyEngineObj);
                if (voyEngineObj != null)
                    boolRetVal = true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "", "Exception: " + ex.Message);
                boolRetVal = false;
            }
            finally
            {
                voyEngineObj = null;
                agtVoyEngLauncher = null;
                TraceMe.Exit(5, "frmStudyManager::AreEnginesRunning()");
            }
            return boolRetVal;
        }

        /// <summary>
        /// Rebuilds both study tables and rebinds the grids to new tables. It returns the XML of
        /// the first completed study, or an empty string when there are none or filling stops
        /// before the first completed row.
        /// </summary>
        private string InitializeStudyTables()
        {
            TraceMe.Entry(3, "frmStudyManager::InitializeStudyTables()");
            string firstCompSt = string.Empty;
            try
            {
                //Pending studies
                m_PendingStudyTable = new DataTable();
                // Columns added without a type hold strings. The order of Add calls must match the
                // order of the values in the row arrays built below.
                m_PendingStudyTable.Locale = CultureInfo.CurrentCulture;
                m_PendingStudyTable.Columns.Add("Study ID");
                m_PendingStudyTable.Columns.Add("Name");
                m_PendingStudyTable.Columns.Add("Path");
                m_PendingStudyTable.Columns.Add("Submitter");
                m_PendingStudyTable.Columns.Add("Plate Assignment");
                m_PendingStudyTable.Columns.Add("Est. Study Duration");
                m_PendingStudyTable.Columns.Add("Est. Start Time");
                m_PendingStudyTable.Columns.Add("Sample Count");

                pendingStudyUltraGrid.DataSource = m_PendingStudyTable.DefaultView;
                // The study ID stays in the table but is hidden from the grid.
                pendingStudyUltraGrid.DisplayLayout.Bands[0].Columns["Study ID"].Hidden = true;
                pendingStudyUltraGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                pendingStudyUltraGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
                pendingStudyUltraGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.Single;
                pendingStudyUltraGrid.DisplayLayout.Override.RowSelectorNumberStyle = Infragistics.Win.UltraWinGrid.RowSelectorNumberStyle.RowIndex;

                Array arrStudyIds = null;
                Array arrStudyXmlStrings = null;
                // The engine returns two parallel arrays, where index i of the IDs matches index i
                // of the XML strings.
                m_ifcStudyEngine.GetStudyQueue(ref arrStudyIds, ref arrStudyXmlStrings);
                m_PendingStudyTable.Clear();
                // One reader is reused for every study. Each LoadStudyXML call replaces the
                // previous study's content before its fields are read.
                IAgtStudyInfoRW ifcStudyInfo = new AgtStudyInfoRW();
                try
                {
                    // The loop runs from the array's own lower bound instead of from 0. If the
                    // engine returned a null array, the exception lands in the catch below and the
                    // pending count panel is not updated.
                    for (int i = arrStudyIds.GetLowerBound(0); i <= arrStudyIds.GetUpperBound(0); i++)
                    {
                        var studyId = arrStudyIds.GetValue(i).ToString();
                        var strSt = arrStudyXmlStrings.GetValue(i).ToString();

                        TraceMe.TracePrint(3, "",
                                           string.Format(CultureInfo.CurrentCulture,
                                             "Study[{0}]: {1}", i, strSt));

                        ifcStudyInfo.LoadStudyXML(strSt);
                        var studyName = string.Empty;
                        var studyPath = string.Empty;
                        var submitter = string.Empty;
                        var studyPltLoc = string.Empty;
                        var studyEstRunTime = string.Empty;
                        var sampleCount = string.Empty;

                        ifcStudyInfo.GetStudyInfoField("StudyName", out studyName);
                        ifcStudyInfo.GetStudyInfoField("StudyPath", out studyPath);
                        ifcStudyInfo.GetStudyInfoField("Submitter", out submitter);
                        ifcStudyInfo.GetStudyInfoField("PlateLocation", out studyPltLoc);
                        ifcStudyInfo.GetStudyInfoField("EstimatedRunTime", out studyEstRunTime);
                        ifcStudyInfo.GetStudyInfoField("SampleCount", out sampleCount);

                        // The converted run time, held in studyEstStartTime, fills the "Est. Study
                        // Duration" column. The empty studyEstStartTimeString fills "Est. Start
                        // Time", so that column stays blank.
                        var studyEstStartTime = CovertMins2HrsMins(studyEstRunTime);
                        var studyEstStartTimeString = string.Empty;

                        object[] studyRowValues ={
                                           studyId,
                                           studyName,
                                           studyPath,
                                           submitter,
                                           studyPltLoc,
                                           studyEstStartTime,
                                           studyEstStartTimeString,
                                           sampleCount
                                       };
                        m_PendingStudyTable.Rows.Add(studyRowValues);
                    }
                    // The count is upper bound plus one. For example, bounds 0 to 4 give 5, which
                    // is shown in the status bar panel.
                    var arrCount = arrStudyIds.GetUpperBound(0) + 1;
                    TraceMe.TracePrint(3, "", "Number of pending studies: " + arrCount.ToString(CultureInfo.CurrentCulture));

                    ultraStatusBar1.Panels["PendingStudiesCountPanel"].Text = Utilities.FormatString(Properties.Resources.IDS_STR_PENDING_STUDY_COUNT, arrCount.ToString(CultureInfo.CurrentCulture));
                }
                catch (Exception ex)
                {
                    // A failure partway through keeps the rows already added and skips the count
                    // update. Building the completed table below goes ahead regardless.
                    TraceMe.TracePrint(3, "", "Exception: " + ex.Message);
                }
                finally
                {
                    ifcStudyInfo = null;
                }


                //Completed studies
                m_CompletedStudyTable = new DataTable();
                m_CompletedStudyTable.Locale = CultureInfo.CurrentCulture;
                m_CompletedStudyTable.Columns.Add("Study ID");
                m_CompletedStudyTable.Columns.Add("Name");
                m_CompletedStudyTable.Columns.Add("Path");
                m_CompletedStudyTable.Columns.Add("Submitter");
                m_CompletedStudyTable.Columns.Add("Plate Assignment");
                // The Completion column is typed as Bitmap so the grid draws the status image,
                // centred by the appearance settings below.
                m_CompletedStudyTable.Columns.Add("Completion", typeof(Bitmap));
                m_CompletedStudyTable.Columns.Add("Status");
                m_CompletedStudyTable.Columns.Add("Start Time");
                m_CompletedStudyTable.Columns.Add("End Time");

                completedStudyUltraGrid.DataSource = m_CompletedStudyTable.DefaultView;
                completedStudyUltraGrid.DisplayLayout.Bands[0].Columns["Study ID"].Hidden = true;
                completedStudyUltraGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                completedStudyUltraGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
                completedStudyUltraGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.Single;
                completedStudyUltraGrid.DisplayLayout.Bands[0].Columns["Completion"].CellAppearance.ImageHAlign = Infragistics.Win.HAlign.Center;
                completedStudyUltraGrid.DisplayLayout.Bands[0].Columns["Completion"].CellAppearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
                completedStudyUltraGrid.DisplayLayout.Override.RowSelectorNumberStyle = Infragistics.Win.UltraWinGrid.RowSelectorNumberStyle.RowIndex;

                Array arrCompletedStIDs = null;
                Array arrCompletedStXMLs = null;
                // Same parallel-array contract as the pending queue: IDs and XML strings share
                // indexes.
                m_ifcStudyEngine.GetCompletedStudies(ref arrCompletedStIDs, ref arrCompletedStXMLs);
                m_CompletedStudyTable.Clear();
                IAgtStudyInfoRW ifcComStudyInfo = new AgtStudyInfoRW();

                try
                {
                    for (int i = arrCompletedStIDs.GetLowerBound(0); i <= arrCompletedStIDs.GetUpperBound(0); i++)
                    {
                        var studyId = arrCompletedStIDs.GetValue(i).ToString();
                        var strCompleteXML = arrCompletedStXMLs.GetValue(i).ToString();
                        ifcComStudyInfo.LoadStudyXML(strCompleteXML);
                        TraceMe.TracePrint(3, "",
                                           string.Format(CultureInfo.CurrentCulture,
                                             "Study[{0}]: {1}", i, strCompleteXML));

                        // The completed count is recomputed and traced on every pass rather than
                        // once after the loop.
                        var arrCompletedSt = arrCompletedStIDs.GetUpperBound(0) + 1;
                        TraceMe.TracePrint(3, "", "Number of completed studies: " + arrCompletedSt.ToString(CultureInfo.CurrentCulture));

                        // Only the first row's XML is kept, and it becomes the method's return
                        // value.
                        if (i == arrCompletedStIDs.GetLowerBound(0))
                            firstCompSt = strCompleteXML;

                        var completedStudyName = string.Empty;
                        var completedStudyPath = string.Empty;
                        var completedSubmitter = string.Empty;
                        var completedStudyPltLoc = string.Empty;
                        var completedStudyPassFail = string.Empty;
                        var completedStudyStatus = string.Empty;
                        var startTime = string.Empty;
                        var endTime = string.Empty;

                        ifcComStudyInfo.GetStudyInfoField("StudyName", out completedStudyName);
                        ifcComStudyInfo.GetStudyInfoField("StudyPath", out completedStudyPath);
                        ifcComStudyInfo.GetStudyInfoField("Submitter", out completedSubmitter);
                        ifcComStudyInfo.GetStudyInfoField("PlateLocation", out completedStudyPltLoc);
                        ifcComStudyInfo.GetStudyInfoField("StudyPassFail", out completedStudyPassFail);
                        // A pass/fail value of Completed, in any letter case, becomes Yes. Every
                        // other value, including an empty one, becomes No, and that Yes or No
                        // selects the status image.
                        if (string.Equals(completedStudyPassFail, "Completed", StringComparison.OrdinalIgnoreCase))
                        {
                            completedStudyPassFail = "Yes";
                        }
                        else
                        {
                            completedStudyPassFail = "No";
                        }

                        ifcComStudyInfo.GetStudyInfoField("Status", out completedStudyStatus);
                        ifcComStudyInfo.GetStudyInfoField("StudyStartedAt", out startTime);
                        ifcComStudyInfo.GetStudyInfoField("StudyCompletedAt", out endTime);

                        var statusImage = GetCompletedStatusImage(completedStudyPassFail);

                        object[] completedStudyRowValues ={
                                           studyId,
                                           completedStudyName,
                                           completedStudyPath,
                                           completedSubmitter,
                                           completedStudyPltLoc,
                                           statusImage,
                                           completedStudyStatus,
                                           startTime,
                                           endTime
                                       };
                        m_CompletedStudyTable.Rows.Add(completedStudyRowValues);
                    }

                }
                catch (Exception ex)
                {
                    TraceMe.TracePrint(3, "", "Exception: " + ex.Message);
                }
                finally
                {
                    ifcComStudyInfo = null;
                }
                // The return sits inside the try, so the finally block still traces the exit.
                return firstCompSt;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "", "Exception: " + ex.Message);
                // Errors raised outside the two inner loops, such as the engine queue calls or
                // grid layout, are wrapped in a localized initialization error that keeps the
                // original as the inner exception.
                throw new Exception(Properties.Resources.IDS_ERR_STUDY_TABLES_INIT_FAILED, ex);
            }
            finally
            {
                TraceMe.Exit(3, "frmStudyManager::InitializeStudyTables()");
            }

        }

        /// <summary>
        /// Starts the submitter executable by its bare file name and does not wait for it to exit.
        /// Arguments are attached only when non-empty. Any start failure is rethrown as a localized
        /// error that carries the original message.
        /// </summary>
        private static void CallStudySubmitter(string commandlnArgs)
        {
            TraceMe.Entry(3, "frmStudyManager::CallStudySubmitter()");
            TraceMe.TracePrint(3, "", "Command line arguments: " + commandlnArgs);
            ProcessStartInfo info = null;
            try
            {
                info = new ProcessStartInfo();
                info.FileName = "AgtStudySubmitter.exe";
                if (!string.IsNullOrEmpty(commandlnArgs))
                {
                    info.Arguments = commandlnArgs;
                }

                Process.Start(info);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "", "Exception: " + ex.Message);
                throw new Exception(Utilities.FormatString(Properties.Resources.IDS_ERR_STUDY_SUBMITTER_FAILED, ex.Message), ex);
            }
            finally
            {
                info = null;
                TraceMe.Exit(3, "frmStudyManager::CallStudySubmitter()");
            }
        }

        /// <summary>
        /// Reads the current engine configuration and sets StopQueueOnStudyError to -1 when the
        /// checkbox is checked or 0 when not, then writes the whole configuration back. If the node
        /// is absent, the document is written back unchanged. If the configuration is empty,
        /// nothing is sent to the engine.
        /// </summary>
        private void UpdatePauseQueueOnError()
        {
            TraceMe.Entry(3, "frmStudyManager::UpdatePauseQueueOnError()");
            string strStEngConfigXml;
            m_ifcStudyEngine.GetStudyEngSettings(out strStEngConfigXml);
            var xmlDoc = new XmlDocument();
            // A null resolver stops LoadXml from fetching any external resources that the
            // configuration XML refers to.
            xmlDoc.XmlResolver = null;
            try
            {
                if (!string.IsNullOrEmpty(strStEngConfigXml))
                {
                    xmlDoc.LoadXml(strStEngConfigXml);
                    var stopQOnErrorNode = xmlDoc.SelectSingleNode("//StudyEngineConfiguration/StopQueueOnStudyError");
                    if (stopQOnErrorNode != null)
                    {
                        TraceMe.TracePrint(3, "", "StopQOnError: " + chkStopQOnError.Checked);
                        if (chkStopQOnError.Checked)
                        {
                            //Stop queue on error
                            stopQOnErrorNode.InnerText = "-1";
                        }
                        else
                        {
                            stopQOnErrorNode.InnerText = "0";
                        }
                    }
                    // InnerXml serializes the entire document, so every other setting in the
                    // configuration returns to the engine as it was read.
                    strStEngConfigXml = xmlDoc.InnerXml;

                    //Update the settings
                    m_ifcStudyEngine.SetStudyEngSettings(strStEngConfigXml);
                }
                else
                {
                    TraceMe.TracePrint(3, "", "Study engine config xml is NULL.");
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "", "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                xmlDoc = null;
                TraceMe.Exit(3, "frmStudyManager::UpdatePauseQueueOnError()");
            }
        }

        /// <summary>
        /// Follows the same read, change one node, write back pattern as UpdatePauseQueueOnError,
        /// but for LockConsoleOnQueueStart driven by the lock-console checkbox. It then refreshes
        /// the standby-script controls, and that refresh runs even when the configuration is empty.
        /// </summary>
        private void UpdateLockConsoleOnQStart()
        {
            TraceMe.Entry(3, "frmStudyManager::UpdateLockConsoleOnQStart()");
            string strStEngConfigXml;
            m_ifcStudyEngine.GetStudyEngSettings(out strStEngConfigXml);
            TraceMe.TracePrint(3, "", "Study engine config xml: " + strStEngConfigXml);
            var xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            try
            {
                if (!string.IsNullOrEmpty(strStEngConfigXml))
                {
                    xmlDoc.LoadXml(strStEngConfigXml);
                    var lockConsoleOnQStart = xmlDoc.SelectSingleNode("//StudyEngineConfiguration/LockConsoleOnQueueStart");
                    if (lockConsoleOnQStart != null)
                    {
                        // The checkbox state decides the node value: -1 when checked, 0 when not.
                        TraceMe.TracePrint(3, "", "Lock Console: " + (chkLockConsole.Checked ? "True" : "False"));
                        if (chkLockConsole.Checked)
                        {
                            //Lock Console when queue is started
                            lockConsoleOnQStart.InnerText = "-1";
                        }
                        else
                        {
                            lockConsoleOnQStart.InnerText = "0";
                        }
                    }
                    strStEngConfigXml = xmlDoc.InnerXml;
                    //Update the settings
                    m_ifcStudyEngine.SetStudyEngSettings(strStEngConfigXml);
                }

                EnableDisableStandbyScript();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "", "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                xmlDoc = null;
                TraceMe.Exit(3, "frmStudyManager::UpdateLockConsoleOnQStart()");
            }
        }

        /// <summary>
        /// Moves engine settings into the UI, reversing the two update methods. For each node, -1
        /// checks its checkbox, any other non-empty text unchecks it, and a missing or empty node
        /// leaves the checkbox as it is. The lock-console checkbox is touched only when
        /// m_LockConsolePrivilege is true.
        /// </summary>
        private void UpdateStudyManagerSettings(string studyEngineConfigXML)
        {
            TraceMe.Entry(3, "frmStudyManager::UpdateStudyManagerSettings()");
            var xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            try
            {
                if (!string.IsNullOrEmpty(studyEngineConfigXML))
                {
                    xmlDoc.LoadXml(studyEngineConfigXML);
                    var stopQOnErrorNode = xmlDoc.SelectSingleNode("//StudyEngineConfiguration/StopQueueOnStudyError");
                    // Setting Checked raises the checkbox's CheckedChanged event when the value
                    // actually changes.
                    if (stopQOnErrorNode != null && !string.IsNullOrEmpty(stopQOnErrorNode.InnerText))
                    {
                        if (stopQOnErrorNode.InnerText == "-1")
                        {
                            chkStopQOnError.Checked = true;
                            TraceMe.TracePrint(3, "", "StopQOnError = True");
                        }
                        else
                        {
                            chkStopQOnError.Checked = false;
                            TraceMe.TracePrint(3, "", "StopQOnError = False");
                        }
                    }
                    var lockConsoleOnQStart = xmlDoc.SelectSingleNode("//StudyEngineConfiguration/LockConsoleOnQueueStart");
                    if (lockConsoleOnQStart != null && !string.IsNullOrEmpty(lockConsoleOnQStart.InnerText) &&
                        m_LockConsolePrivilege)
                    {
                        if (lockConsoleOnQStart.InnerText == "-1")
                        {
                            chkLockConsole.Checked = true;
                        }
                        else
                        {
                            chkLockConsole.Checked = false;
                        }
                    }

                    // m_ChangeADLockModeSettings is lowered while the acquire-in-locked-mode
                    // checkbox is set from code and raised again afterwards. Code that reads the
                    // flag can then tell this load apart from a user change.
                    var acqDataInLockedMode = xmlDoc.SelectSingleNode("//StudyEngineConfiguration/AcquireDataInLockedMode");
                    if (acqDataInLockedMode != null && !string.IsNullOrEmpty(acqDataInLockedMode.InnerText))
                    {
                        m_ChangeADLockModeSettings = false;
                        if (acqDataInLockedMode.InnerText == "-1")
                        {
                            chkAcqDataInLockedMode.Checked = true;
                        }
                        else
                        {
                            chkAcqDataInLockedMode.Checked = false;
                        }
                        m_ChangeADLockModeSettings = true;

                    }
                }
                else
                {
                    TraceMe.TracePrint(3, "", "Study engine config xml is NULL.");
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "", "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                // Raising the flag again in finally ensures an exception thrown while loading
                // cannot leave it false.
                m_ChangeADLockModeSettings = true;
                xmlDoc = null;
                TraceMe.Exit(3, "frmStudyManager::UpdateStudyManagerSettings()");
            }
        }

    }
}
