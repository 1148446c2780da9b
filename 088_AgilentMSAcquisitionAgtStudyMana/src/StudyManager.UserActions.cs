/*
 * Decides which toolbar tools, context-menu items and check boxes of the study manager form can be
 * used, based on compliance privileges and on the study engine's queue status. ApplyCompliance
 * sets the m_*Privilege flags, either all at once when compliance is off or one by one through
 * EnabledPrivilegeActions, and EnableDisableUserActionsOnUI then copies those flags onto the
 * controls. EnableDisableStartStopButtons later narrows the start, restart, stop and lock tools by
 * queue status and reads two of the same flags. The remaining helpers count or reset job run
 * status in a worklist, decide whether a study may be edited, write the locked-mode acquisition
 * setting back into the engine's XML settings, and enable the log menu item only when a study log
 * file exists.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using AGTPICWORKLISTLib;
using AGTPICWORKLISTUILib;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using System.Xml.Serialization;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MSAcquisition.AgtStudyManager.Properties;
using System.Globalization;
using Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo;
using AgtStudyInfoRW = Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW;


namespace Agilent.MSAcquisition.AgtStudyManager
{
    public partial class StudyManager : System.Windows.Forms.Form
    {
        #region Methods

        /// <summary>
        /// Recomputes the start, restart, stop and lock tools from m_ifcStudyEngine each time it is
        /// called. Any failure is traced and rethrown as a new exception whose message is formatted
        /// from a resource string, with the original kept as the inner exception.
        /// </summary>
        private void EnableDisableStartStopButtons()
        {
            TraceMe.Entry(TraceLevel.Verbose, "frmStudyManager::EnableDisableStartStopButtons()");
            try
            {
                // When CanBeStarted is true but the user lacks the start-queue privilege, none of
                // Start, Restart or StartNextStudy is touched here, so they keep the state set by
                // earlier code.
                bool canBeStarted = m_ifcStudyEngine.CanBeStarted();
                if (canBeStarted)
                {
                    if (m_StartStudyQueuePrivilege == true)
                    {
                        this.ultraToolbarsManager1.Tools["Start"].SharedProps.Enabled = true;

                        TelriVio.EnumQueueStatus status = m_ifcStudyEngine.QueueStatus;

                        // Restart and StartNextStudy are offered only when the current-study group
                        // box is tagged "StopppedStudy" and the queue is Aborted or Stopped. Every
                        // other combination disables both.
                        if (string.Equals(CurrentStudyGrpBox.Tag.ToString(), "StopppedStudy"))
                        {
                            if ((status == TelriVio.EnumQueueStatus.eQMS_Aborted) ||
                            (status == TelriVio.EnumQueueStatus.eQMS_Stopped))
                            {
                                // Defaults to true so that a study whose folder cannot be found
                                // stays restartable. Only an existing study folder is opened and
                                // checked for locked mode.
                                bool restartAllowed = true;
                                string strStudyPath = this.txtStudyPath.Text;
                                // Example: a path of "D:\Studies" and a name of "S1" combine to
                                // "D:\Studies\S1".
                                strStudyPath = Path.Combine(strStudyPath, this.txtStudyName.Text);

                                if (Directory.Exists(strStudyPath) == true)
                                {
                                    AgtStudyInfoRW.IAgtStudyInfoRW studyInfo = new AgtStudyInfoRW.AgtStudyInfoRW();
                                    studyInfo.LoadStudy(strStudyPath);
                                    string sLockedMode;
                                    studyInfo.GetStudyInfoField("AcqDataLockedMode", out sLockedMode);
                                    bool isLockedMode;
                                    // bool.TryParse accepts only "True" or "False" (in any letter
                                    // case, with surrounding spaces). A missing, empty or other
                                    // value, such as "1", counts as not locked and leaves Restart
                                    // enabled.
                                    if (bool.TryParse(sLockedMode, out isLockedMode) == false)
                                    {
                                        isLockedMode = false;
                                    }
                                    restartAllowed = (!isLockedMode);
                                }

                                this.ultraToolbarsManager1.Tools["Restart"].SharedProps.Enabled = restartAllowed;
                                // StartNextStudy does not depend on locked mode. Only Restart is
                                // held back for a locked-mode study.
                                this.ultraToolbarsManager1.Tools["StartNextStudy"].SharedProps.Enabled = true;
                            }
                            else
                            {

                                this.ultraToolbarsManager1.Tools["Restart"].SharedProps.Enabled = false;
                                this.ultraToolbarsManager1.Tools["StartNextStudy"].SharedProps.Enabled = false;
                            }
                        }
                        else
                        {
                            this.ultraToolbarsManager1.Tools["Restart"].SharedProps.Enabled = false;
                            this.ultraToolbarsManager1.Tools["StartNextStudy"].SharedProps.Enabled = false;
                        }


                    }

                }
                else
                {
                    this.ultraToolbarsManager1.Tools["Start"].SharedProps.Enabled = false;
                }

                // Only the Stop family of tools is set here. Stopped and Aborted disable Stop
                // alone and leave StopImmediately, StopafterCurrentRun and StopafterCurrentStudy
                // as they were. A status not listed changes nothing.
                switch (m_ifcStudyEngine.QueueStatus)
                {
                    case TelriVio.EnumQueueStatus.eQMS_Stopped:
                        this.ultraToolbarsManager1.Tools["Stop"].SharedProps.Enabled = false;
                        break;
                    case TelriVio.EnumQueueStatus.eQMS_Aborted:
                        this.ultraToolbarsManager1.Tools["Stop"].SharedProps.Enabled = false;
                        break;
                    case TelriVio.EnumQueueStatus.eQMS_Executing:
                        this.ultraToolbarsManager1.Tools["Stop"].SharedProps.Enabled = true;
                        this.ultraToolbarsManager1.Tools["StopImmediately"].SharedProps.Enabled = true;
                        this.ultraToolbarsManager1.Tools["StopafterCurrentRun"].SharedProps.Enabled = false;
                        this.ultraToolbarsManager1.Tools["StopafterCurrentStudy"].SharedProps.Enabled = false;
                        break;
                    case TelriVio.EnumQueueStatus.eQMS_Running:
                        this.ultraToolbarsManager1.Tools["Stop"].SharedProps.Enabled = true;
                        this.ultraToolbarsManager1.Tools["StopImmediately"].SharedProps.Enabled = true;
                        this.ultraToolbarsManager1.Tools["StopafterCurrentRun"].SharedProps.Enabled = true;
                        this.ultraToolbarsManager1.Tools["StopafterCurrentStudy"].SharedProps.Enabled = true;
                        break;
                    case TelriVio.EnumQueueStatus.eQMS_WaitingForSample:
                        this.ultraToolbarsManager1.Tools["Stop"].SharedProps.Enabled = true;
                        this.ultraToolbarsManager1.Tools["StopImmediately"].SharedProps.Enabled = true;
                        this.ultraToolbarsManager1.Tools["StopafterCurrentRun"].SharedProps.Enabled = false;
                        this.ultraToolbarsManager1.Tools["StopafterCurrentStudy"].SharedProps.Enabled = false;
                        break;
                    case TelriVio.EnumQueueStatus.eQMS_WaitingForEquilibration:
                        this.ultraToolbarsManager1.Tools["Stop"].SharedProps.Enabled = true;
                        this.ultraToolbarsManager1.Tools["StopImmediately"].SharedProps.Enabled = true;
                        this.ultraToolbarsManager1.Tools["StopafterCurrentRun"].SharedProps.Enabled = true;
                        this.ultraToolbarsManager1.Tools["StopafterCurrentStudy"].SharedProps.Enabled = false;
                        break;
                }

                // Lock is enabled only while the queue is Stopped or Aborted and the lock
                // privilege is held. Without the privilege in those states the tool keeps its
                // previous state. In every other state it is disabled whatever the privilege.
                if (m_ifcStudyEngine.QueueStatus == TelriVio.EnumQueueStatus.eQMS_Stopped || m_ifcStudyEngine.QueueStatus == TelriVio.EnumQueueStatus.eQMS_Aborted)
                {
                    if (m_LockConsolePrivilege == true)
                    {
                        this.ultraToolbarsManager1.Tools["Lock"].SharedProps.Enabled = true;
                    }
                }
                else
                {
                    this.ultraToolbarsManager1.Tools["Lock"].SharedProps.Enabled = false;
                }

            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Error, "", "Exception: " + ex.Message);
                string message = Utilities.FormatString(Resources.IDS_ENABLE_DISABLE_START_STOP_FAILED, ex.Message);
                throw new Exception(message, ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, "frmStudyManager::EnableDisableStartStopButtons()");
            }
        }

        /// <summary>
        /// Asks the engine launcher for the "StudyEng" engine and sets its Lock property to bLock.
        /// On success nothing else happens, and the PitLock value read from the button is not used.
        /// On failure the engine's actual Lock value is read back and passed to
        /// OnLockConsoleChanged together with the error text. This lets the UI show the real lock
        /// state instead of the requested one.
        /// </summary>
        private void LockManager(Boolean bLock)
        {
            TraceMe.Entry(TraceLevel.Verbose, "frmStudyManager::LockManager()");
            AgtVoyEngLauncherLib.IAgtVoyEngLauncher AgtVoyEngLauncher = null;
            object objStudyEng = null;
            TelriVio.ITallalorStudyEng ifcStudyEng = null;

            TraceMe.TracePrint(TraceLevel.Verbose, "", "Lock to set:" + ((bLock) ? "True" : "False"));

            StateButtonTool lockButton = (this.ultraToolbarsManager1.Tools["Lock"] as StateButtonTool);
            bool PitLock = lockButton.Checked;
            try
            {


                //************************* Lock Logic ***************//
                AgtVoyEngLauncher = new AgtVoyEngLauncherLib.AgtVoyEngLauncher();
                AgtVoyEngLauncher.GetEngine("StudyEng", ref objStudyEng);
                ifcStudyEng = objStudyEng as TelriVio.ITallalorStudyEng;
                ifcStudyEng.Lock = bLock;

            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Verbose, "", "Exception: " + ex.Message);
                //********** override the checkbox state in case of "not allowed" exception  ***********//

                if (ifcStudyEng == null)
                {
                    if (AgtVoyEngLauncher == null)
                    {
                        AgtVoyEngLauncher = new AgtVoyEngLauncherLib.AgtVoyEngLauncher();
                    }
                    AgtVoyEngLauncher.GetEngine("StudyEng", ref objStudyEng);
                    ifcStudyEng = objStudyEng as TelriVio.ITallalorStudyEng;
                }
                PitLock = ifcStudyEng.Lock;

                this.OnLockConsoleChanged(PitLock, ex.Message);
            }
            finally
            {
                // Only the local references are cleared. Unlike GetSampleCountFromWorklist, no
                // ReleaseComObject call is made on the engine objects.
                AgtVoyEngLauncher = null;
                objStudyEng = null;
                ifcStudyEng = null;
                TraceMe.Exit(TraceLevel.Verbose, "frmStudyManager::LockManager()");
            }
        }

        /// <summary>
        /// Maps the exact strings "Yes" and "No" to their resource images. A null string falls to
        /// the default case, as does any other text, and yields null. An exception is traced and
        /// also yields null.
        /// </summary>
        private static Image GetCompletedStatusImage(string completedStatus)
        {
            TraceMe.Entry(TraceLevel.Warning, "frmStudyManager::GetCompletedStatusImage()");
            try
            {
                Image imgStatus = null;
                switch (completedStatus)
                {
                    case "Yes":
                        imgStatus = Resources.Yes;
                        break;
                    case "No":
                        imgStatus = Resources.No;
                        break;
                    default:
                        imgStatus = null;
                        break;
                }
                return imgStatus;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Warning, "", "Exception: " + ex.Message);
                return null;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Warning, "frmStudyManager::GetCompletedStatusImage()");
            }
        }

        /// <summary>
        /// Returns the name of the culture installed with the operating system, such as "en-US",
        /// rather than the current thread's UI culture. If reading it fails, the empty string set
        /// before the try is returned.
        /// </summary>
        private static string GetLocaleDirectoryName()
        {
            TraceMe.Entry(TraceLevel.Verbose, "frmStudyManager::GetLocaleDirectoryName()");
            string retValStr = String.Empty;

            try
            {
                retValStr = System.Globalization.CultureInfo.InstalledUICulture.Name;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Verbose, "", "Exception: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, "frmStudyManager::GetLocaleDirectoryName()");
            }
            return retValStr;
        }

        /// <summary>
        /// Loads the named worklist and adds up CountSamplesAndChangeJobsStatus over every batch.
        /// In counting mode only jobs already marked as run are counted. In restart mode every job
        /// is marked as run, counted, and the worklist is saved. Exceptions are traced and
        /// rethrown, and the finally block shuts the data manager down and releases the COM object
        /// on both paths.
        /// </summary>
        private static int GetSampleCountFromWorklist(string worklistName, bool isReStart)
        {
            TraceMe.Entry(TraceLevel.Verbose, "frmStudyManager::GetSampleCountFromWorklist()");
            AGTPICWORKLISTLib.IAgtPicWklDataManager wdm = null;
            try
            {
                int SampleCount = 0;
                wdm = new AGTPICWORKLISTLib.AgtPicWklDataManager();
                wdm.Initialize();
                AGTPICWORKLISTLib.SWkl_WorklistExecutionInfo worklistExecutionInfo;
                wdm.LoadWorklist(worklistName, out worklistExecutionInfo);

                System.Array vBatchIDs;
                wdm.GetAllBatchIDs(out vBatchIDs);
                // A null batch list is handled as one batch with ID 0. A non-null but empty array
                // skips the loop and gives a count of 0.
                if (vBatchIDs == null)
                {

                    SampleCount += CountSamplesAndChangeJobsStatus(0, wdm, isReStart);
                }
                else
                {
                    foreach (int batchID in vBatchIDs)
                    {
                        SampleCount += CountSamplesAndChangeJobsStatus(batchID, wdm, isReStart);
                    }
                }
                // Only restart mode changes job statuses, so only it writes the worklist back.
                // Counting mode leaves the file untouched.
                if (isReStart)
                {
                    wdm.SaveWorklist(worklistName);
                }
                return SampleCount;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Verbose, "", "Exception: " + ex.Message);

                throw;
            }
            finally
            {
                if (wdm != null)
                {
                    wdm.Shutdown();
                    if (System.Runtime.InteropServices.Marshal.IsComObject(wdm)) System.Runtime.InteropServices.Marshal.ReleaseComObject(wdm);
                }
                wdm = null;
                TraceMe.Exit(TraceLevel.Verbose, "frmStudyManager::GetSampleCountFromWorklist()");
            }
        }

        /// <summary>
        /// Job IDs run from 1 to jobCount inclusive. Example: three jobs with run status true,
        /// false, true give 2 in counting mode. Restart mode marks all three and returns 3. Any
        /// exception returns 0 for the whole batch and drops the partial count. In restart mode,
        /// jobs marked before the failure stay marked and are still saved by the caller.
        /// </summary>
        private static int CountSamplesAndChangeJobsStatus(int batchID, AGTPICWORKLISTLib.IAgtPicWklDataManager wdm, bool isReStart)
        {
            TraceMe.Entry(TraceLevel.Warning, "frmStudyManager::CountSamples()");
            try
            {
                int sampleCount = 0;
                int jobCount = wdm.GetJobCount(batchID);
                for (int jobId = 1; jobId <= jobCount; jobId++)
                {
                    if (!isReStart)
                    {
                        bool isRan = wdm.get_JobRunStatus(batchID, jobId);
                        if (isRan)
                        {
                            sampleCount++;
                        }
                    }
                    else
                    {
                        wdm.set_JobRunStatus(batchID, jobId, true);
                        sampleCount++;
                    }
                }
                return sampleCount;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Warning, "", "Exception: " + ex.Message);
                return 0;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Warning, "frmStudyManager::CountSamples()");
            }
        }

        /// <summary>
        /// Returns the result of EnableDisableUserActionsOnUI, which is false when the start
        /// privilege is missing, or false on any exception. With compliance on, a new AgtPrivilege
        /// is initialised from m_AgtCompliance and its privilege list is walked. Each assigned name
        /// sets its flag. Flags are only ever set to true on this path, so privileges that are not
        /// assigned keep whatever value the fields already hold.
        /// </summary>
        private bool ApplyCompliance()
        {
            TraceMe.Entry(TraceLevel.Verbose, "frmStudyManager::ApplyCompliance()");
            try
            {
                //********** Compliance is turned off - Enable all the UI controls and return ***********//
                if (!m_AgtCompliance.IsComplianceOn())
                {
                    m_StartStudyManagerPrivilege = true;
                    m_CloseStudyManagerPrivilege = true;
                    m_SubmitStudyPrivilege = true;
                    m_StartStudyQueuePrivilege = true;
                    m_StopStudyQueuePrivilege = true;
                    m_LockConsolePrivilege = true;
                    m_ChangeStudyOrderPrivilege = true;
                    m_DeleteStudyPrivilege = true;
                    m_ResubmitStudyPrivilege = true;
                    m_ChangeSettingsPrivilege = true;
                    m_EditStudyPrivilege = true;
                    m_EditStudyBySubmitterPrivilege = true;
                    // LockSession is disabled whenever compliance is off, even though every other
                    // privilege flag is granted.
                    this.ultraToolbarsManager1.Tools["LockSession"].SharedProps.Enabled = false;
                    return true;
                }

                //********** Get User privileges ***********//
                if (m_AgtPrivilege != null)
                {
                    m_AgtPrivilege = null;
                }

                m_AgtPrivilege = new AgtPrivilege();
                m_AgtPrivilege.Init(m_AgtCompliance);

                string[] PrivilegesList = null;
                m_AgtPrivilege.GetPrivilegeList(ref PrivilegesList);
                // GetLength(0) of this one-dimensional array is its element count.
                int nCount = PrivilegesList.GetLength(0);

                for (int i = 0; i < nCount; i++)
                {
                    bool IsAssigned = m_AgtPrivilege.IsAssignedPrivilege(PrivilegesList[i]);
                    if (true == IsAssigned)
                    {
                        this.EnabledPrivilegeActions(PrivilegesList[i]);
                    }
                }

                return this.EnableDisableUserActionsOnUI();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Error, "", "Exception: " + ex.Message);
                return false;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Error, "frmStudyManager::ApplyCompliance()");
            }
        }

        /// <summary>
        /// Without the start privilege, shows an error and returns false, leaving every control as
        /// it was. Otherwise each privilege flag is copied directly onto the Enabled state of its
        /// tools and menu items, and true is returned. Exceptions are traced and give false.
        /// </summary>
        private bool EnableDisableUserActionsOnUI()
        {
            TraceMe.Entry(TraceLevel.Warning, "frmStudyManager::EnableDisableUserActionsOnUI()");
            try
            {
                if (true != m_StartStudyManagerPrivilege)
                {
                    TraceMe.TracePrint(TraceLevel.Warning, "", Resources.IDS_ERR_START_STUDY_MGR_NOT_ALLOWED);
                    Utilities.ShowError(this, Resources.IDS_ERR_START_STUDY_MGR_NOT_ALLOWED);
                    return false;
                }
                else
                {
                    //********** Enable buttons in Menus ***********//
                    if (false == m_CloseStudyManagerPrivilege)
                    {
                        // Hiding the control box removes the title-bar buttons, including close.
                        // Disabling ExitStudyManager as well means neither route can close the
                        // form.
                        this.ControlBox = false;
                        this.ultraToolbarsManager1.Tools["ExitStudyManager"].SharedProps.Enabled = false;
                    }
                    else
                    {
                        this.ControlBox = true;
                        this.ultraToolbarsManager1.Tools["ExitStudyManager"].SharedProps.Enabled = true;
                    }
                    if (false == m_SubmitStudyPrivilege)
                    {
                        this.ultraToolbarsManager1.Tools["Submit"].SharedProps.Enabled = false;
                    }
                    else
                    {
                        this.ultraToolbarsManager1.Tools["Submit"].SharedProps.Enabled = true;
                    }
                    if (false == m_StartStudyQueuePrivilege)
                    {
                        // Start and Stop here reflect privileges only.
                        // EnableDisableStartStopButtons later adjusts them by queue status.
                        this.ultraToolbarsManager1.Tools["Start"].SharedProps.Enabled = false;
                    }
                    else
                    {
                        this.ultraToolbarsManager1.Tools["Start"].SharedProps.Enabled = true;
                    }
                    if (false == m_StopStudyQueuePrivilege)
                    {
                        this.ultraToolbarsManager1.Tools["Stop"].SharedProps.Enabled = false;
                    }
                    else
                    {
                        this.ultraToolbarsManager1.Tools["Stop"].SharedProps.Enabled = true;
                    }
                    // The Lock tool and chkLockConsole are always set together, so the toolbar and
                    // the check box agree on whether locking is available.
                    if (false == m_LockConsolePrivilege)
                    {
                        this.ultraToolbarsManager1.Tools["Lock"].SharedProps.Enabled = false;
                        this.chkLockConsole.Enabled = false;
                    }
                    else
                    {
                        this.ultraToolbarsManager1.Tools["Lock"].SharedProps.Enabled = true;
                        this.chkLockConsole.Enabled = true;
                    }


                    //********** Enable Context Menu ***********//
                    if (false == m_ResubmitStudyPrivilege)
                    {
                        this.mnuReSubmit.Enabled = false;
                    }
                    else
                    {
                        this.mnuReSubmit.Enabled = true;
                    }

                    // All three reorder items share the one change-order privilege.
                    if (false == m_ChangeStudyOrderPrivilege)
                    {
                        this.mnuMoveUp.Enabled = false;
                        this.mnuMoveDown.Enabled = false;
                        this.moveTopToolStripMenuItem.Enabled = false;
                    }
                    else
                    {
                        this.mnuMoveUp.Enabled = true;
                        this.mnuMoveDown.Enabled = true;
                        this.moveTopToolStripMenuItem.Enabled = true;
                    }
                    // The same delete privilege governs both pending and completed studies.
                    if (false == m_DeleteStudyPrivilege)
                    {
                        this.mnuDeletePendingStudy.Enabled = false;
                        this.mnuDeleteCompletedStudy.Enabled = false;
                    }
                    else
                    {
                        this.mnuDeletePendingStudy.Enabled = true;
                        this.mnuDeleteCompletedStudy.Enabled = true;
                    }

                    //********** Enable Current Study group box ***********//
                    if (false == m_ChangeSettingsPrivilege)
                    {
                        this.checkBoxPabel.Enabled = false;
                    }
                    else
                    {
                        this.checkBoxPabel.Enabled = true;
                    }

                    //********** Enable Edit Study Contextmenus "Edit" & "Open Worklist" ***********//
                    if (false == m_EditStudyPrivilege)
                    {
                        this.editWklstFrmPendingStudy.Enabled = false;
                        this.editWklstFrmCompletedStudy.Enabled = false;
                        this.mnuEditWklstFrmStudy.Enabled = false;
                    }
                    else
                    {
                        this.editWklstFrmPendingStudy.Enabled = true;
                        this.editWklstFrmCompletedStudy.Enabled = true;
                        this.mnuEditWklstFrmStudy.Enabled = true;
                    }
                    // This block runs after the EditStudy block and sets the same three items. In
                    // the end those items are enabled when either EditStudy or EditStudyBySubmitter
                    // is held, and disabled only when neither is.
                    if (false == m_EditStudyBySubmitterPrivilege && false == m_EditStudyPrivilege)
                    {
                        this.editWklstFrmPendingStudy.Enabled = false;
                        this.editWklstFrmCompletedStudy.Enabled = false;
                        this.mnuEditWklstFrmStudy.Enabled = false;
                    }
                    else
                    {
                        this.editWklstFrmPendingStudy.Enabled = true;
                        this.editWklstFrmCompletedStudy.Enabled = true;
                        this.mnuEditWklstFrmStudy.Enabled = true;
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Warning, "", "Exception: " + ex.Message);
                return false;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Warning, "frmStudyManager::EnableDisableUserActionsOnUI()");
            }
        }

        /// <summary>
        /// Sets the flag whose privilege name matches exactly, with a case-sensitive comparison.
        /// UNLOCK_AND_CLOSE_APPLICATION is only traced and sets no flag. Unknown names are traced
        /// as not found. A name is never used to clear a flag.
        /// </summary>
        private void EnabledPrivilegeActions(string privilegeName)
        {
            TraceMe.Entry(TraceLevel.Warning, "frmStudyManager::EnabledPrivilegeActions()");
            try
            {

                switch (privilegeName)
                {
                    case "START_STUDYMANAGER":
                        m_StartStudyManagerPrivilege = true;
                        TraceMe.TracePrint(TraceLevel.Warning, "", "Enabled privilege: " + privilegeName);
                        break;
                    case "CLOSE_STUDYMANAGER":
                        m_CloseStudyManagerPrivilege = true;
                        TraceMe.TracePrint(TraceLevel.Warning, "", "Enabled privilege: " + privilegeName);
                        break;
                    case "SUBMIT_STUDY":
                        m_SubmitStudyPrivilege = true;
                        TraceMe.TracePrint(TraceLevel.Warning, "", "Enabled privilege: " + privilegeName);
                        break;
                    case "START_STUDY_QUEUE":
                        m_StartStudyQueuePrivilege = true;
                        TraceMe.TracePrint(TraceLevel.Warning, "", "Enabled privilege: " + privilegeName);
                        break;
                    case "STOP_STUDY_QUEUE":
                        m_StopStudyQueuePrivilege = true;
                        TraceMe.TracePrint(TraceLevel.Warning, "", "Enabled privilege: " + privilegeName);
                        break;
                    case "LOCK_ACQ_CONSOLE":
                        m_LockConsolePrivilege = true;
                        TraceMe.TracePrint(TraceLevel.Warning, "", "Enabled privilege: " + privilegeName);
                        break;
                    case "CHANGE_STUDY_ORDER":
                        m_ChangeStudyOrderPrivilege = true;
                        TraceMe.TracePrint(TraceLevel.Warning, "", "Enabled privilege: " + privilegeName);
                        break;
                    case "DELETE_STUDY":
                        m_DeleteStudyPrivilege = true;
                        TraceMe.TracePrint(TraceLevel.Warning, "", "Enabled privilege: " + privilegeName);
                        break;
                    case "RESUBMIT_STUDY":
                        m_ResubmitStudyPrivilege = true;
                        TraceMe.TracePrint(TraceLevel.Warning, "", "Enabled privilege: " + privilegeName);
                        break;
                    case "CHANGE_SETTINGS":
                        m_ChangeSettingsPrivilege = true;
                        TraceMe.TracePrint(TraceLevel.Warning, "", "Enabled privilege: " + privilegeName);
                        break;
                    case "UNLOCK_AND_CLOSE_APPLICATION":
                        TraceMe.TracePrint(TraceLevel.Warning, "", "Enabled privilege: " + privilegeName);
                        break;
                    case "EDIT_STUDY":
                        m_EditStudyPrivilege = true;
                        TraceMe.TracePrint(TraceLevel.Warning, "", "Enabled privilege: " + privilegeName);
                        break;
                    case "EDIT_STUDY_BY_SUBMITTER":
                        m_EditStudyBySubmitterPrivilege = true;
                        TraceMe.TracePrint(TraceLevel.Warning, "", "Enabled privilege: " + privilegeName);
                        break;
                    default:
                        TraceMe.TracePrint(TraceLevel.Warning, "", Utilities.FormatString("Privilege '{0}' not found.", privilegeName));
                        break;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Warning, "", "Exception: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Warning, "frmStudyManager::EnabledPrivilegeActions()");
            }
        }

        /// <summary>
        /// Returns true when compliance is off. When it is on, returns true only if Login succeeds
        /// and either the logged-in user name equals the study's Submitter field (an ordinal,
        /// case-sensitive comparison) or EDIT_STUDY is assigned. A failed login or any exception
        /// gives false. Because the method is static, it creates its own AgtCompliance instead of
        /// using m_AgtCompliance.
        /// </summary>
        private static bool CheckIfEditStudyAllowed(string studyPath)
        {
            bool retVal = false;
            TraceMe.Entry(TraceLevel.Warning, "frmStudyManager::CheckIfEditStudyAllowed()");
            try
            {
                AgtStudyInfoRW.IAgtStudyInfoRW studyInfo = new AgtStudyInfoRW.AgtStudyInfoRW();
                studyInfo.LoadStudy(studyPath);
                string submitter;
                studyInfo.GetStudyInfoField("Submitter", out submitter);
                AgtCompliance compliance = new AgtCompliance();
                compliance.Init();

                if (compliance.IsComplianceOn())
                {
                    if (compliance.Login())
                    {
                        string[] privilegeList = null;
                        bool[] isAssigned = null;
                        compliance.GetPrivilegesForUser(ref privilegeList, ref isAssigned);
                        bool hasPriv = false;
                        int i = 0;
                        // privilegeList and isAssigned are parallel arrays matched by the index i.
                        // Example: ["SUBMIT_STUDY", "EDIT_STUDY"] with [true, false] leaves
                        // hasPriv false.
                        foreach (string privilege in privilegeList)
                        {
                            if (privilege.Equals("EDIT_STUDY"))
                            {
                                if (isAssigned[i] == true)
                                {
                                    hasPriv = true;
                                }
                            }
                            i++;
                        }
                        // If user is the submitter or has edit privilege only that user is allowed to edit
                        string loggedInUser = compliance.GetLoggedInUserName();

                        // A null logged-in user name would throw here, and the catch block turns
                        // that into false.
                        if ((loggedInUser.Equals(submitter)) || (hasPriv))
                        {
                            retVal = true;
                        }
                    }
                }
                else
                {
                    retVal = true;
                }

                return retVal;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Warning, "", "Exception: " + ex.Message);
                return false;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Warning, "frmStudyManager::CheckIfEditStudyAllowed()");
            }
        }

        /// <summary>
        /// Reads the study engine's settings XML, sets the AcquireDataInLockedMode element from
        /// chkAcqDataInLockedMode, and writes the whole document back through SetStudyEngSettings.
        /// A null or empty settings string raises InvalidDataException. All exceptions are traced
        /// and rethrown to the caller.
        /// </summary>
        private void UpdateAcqDataInLockedModeSetting()
        {
            TraceMe.Entry(TraceLevel.Verbose, "frmStudyManager::UpdateAcqDataInLockedModeSetting()");
            try
            {
                string settings;
                m_ifcStudyEngine.GetStudyEngSettings(out settings);
                TraceMe.TracePrint(TraceLevel.Verbose, "", "Study engine config xml: " + settings);
                if (string.IsNullOrEmpty(settings))
                {
                    throw new InvalidDataException(Resources.IDS_ERR_NULL_SETTINGS_STRING);
                }
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(settings);

                // The XPath matches the first AcquireDataInLockedMode child of a
                // StudyEngineConfiguration element at any depth.
                XmlNode node = xmlDoc.SelectSingleNode("//StudyEngineConfiguration/AcquireDataInLockedMode");

                // If the element is missing, the XML is still written back unchanged apart from
                // reserialisation, so the checkbox has no effect.
                if (node != null)
                {
                    TraceMe.TracePrint(TraceLevel.Verbose, "", "Acquire data in locked mode: " + (chkAcqDataInLockedMode.Checked ? "True" : "False"));
                    if (chkAcqDataInLockedMode.Checked)
                    {
                        // A checked box writes "-1" and an unchecked box writes "0". These are the
                        // only two values this method ever stores.
                        node.InnerText = "-1" ;
                    }
                    else
                    {
                        node.InnerText = "0" ;
                    }
                }
                settings = xmlDoc.InnerXml;


                //Commit the changes made
                m_ifcStudyEngine.SetStudyEngSettings(settings);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Verbose, "UpdateAcqDataInLockedModeSetting", "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, "frmStudyManager::UpdateAcqDataInLockedModeSetting()");
            }
        }

        /// <summary>
        /// Builds &lt;Path&gt;\&lt;Name&gt;\system\StudyLog.txt from the first selected row of
        /// grid. It disables the sender menu item when that file is missing and enables it when the
        /// file exists. It expects at least one selected row with "Path" and "Name" cells. Errors
        /// are traced and rethrown.
        /// </summary>
        private static void EnableDisableViewLog(object sender, UltraGrid grid)
        {
            try
            {
                TraceMe.Entry(TraceLevel.Verbose, "frmStudyManager::EnableDisableViewLog");

                // as yields null when sender is not a ToolStripMenuItem.
                ToolStripMenuItem contextMenu = sender as ToolStripMenuItem;

                UltraGridRow selectedRow = grid.Selected.Rows[0];

                UltraGridCell pathIdCell = selectedRow.Cells["Path"];
                UltraGridCell nameIdCell = selectedRow.Cells["Name"];

                string studyPath = pathIdCell.Text;
                studyPath = Path.Combine(studyPath, nameIdCell.Text);

                // Example: Path "D:\Studies" and Name "S1" give
                // "D:\Studies\S1\system\StudyLog.txt".
                string logFilePath = Path.Combine(studyPath, @"system\StudyLog.txt");
                if (File.Exists(logFilePath) == false)
                {
                    if (contextMenu != null)
                    {
                        contextMenu.Enabled = false;
                    }
                }
                else
                {
                    contextMenu.Enabled = true;

                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Verbose, "frmStudyManager::EnableDisableViewLog", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, "frmStudyManager::EnableDisableViewLog");
            }
        }

        #endregion
    }
}
