/*
 * Reacts to worklist engine and acquisition engine callbacks for the sample run pane, starts a
 * single sample run, converts run type names to stored values, and builds the fixed drop-down
 * tables. RunSingleSample validates input, checks the data file, saves the sample info, calls
 * RunSampleEx2 on m_pWklsEng and then sets m_runStarted. The engine callbacks
 * m_WklsEng_OnRunStart, m_WklsEng_OnJobRunStart and m_WklsEng_OnExecutionComplete use that flag
 * and m_isConsoleWorklistRunning to tell this pane's own run from a console worklist run. They
 * lock or unlock controls, toggle the run and stop buttons and report progress through
 * OnExecutionStateChanged, m_executionStateHandler or m_commandEvent. Each callback first re-posts
 * itself to the control's thread with BeginInvoke, so the shared flags are read and written on the
 * UI thread.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Shared;
using AgtVoyWklsEngLib;
using IAgtVoyConsolePane = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePane;
using IAgtVoyConsolePaneEvents = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePaneEvents;
using IAgtVoyContext = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContext;

/// <summary>
/// Namespace for the AgtVoySamplePane Assembly.
/// </summary>
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane
{
    using AgtVoySampleDataMgr = Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.AgtVoySampleDataMgr;

    /// <summary>
    /// User control to display Sample Info, Run Info and Run Button to run a sample.
    /// </summary>
    public sealed partial class SampleRunControl : System.Windows.Forms.UserControl, IAgtVoyConsolePane, IAgtVoyConsolePaneEvents, IAgtVoyContext, IVoyCommand
    {
        #region colback from engine launcher

        /// <summary>
        /// Worklist engine's job run start event callback function.
        /// </summary>
        /// <param name="lWklBatchID">batch id to unique identify the run</param>
        /// <param name="lJobID">sample index in worklist</param>
        /// <param name="EnumJobType">type of the job</param>
        private void m_WklsEng_OnJobRunStart(object lWklBatchID, int lJobID, EnumJobType EnumJobType)
        {
            AgtVoyTrace.TraceMe.Entry(TraceRecipe.TE_UI_AGTVOYSAMPLEPANE, "SampleRunControl.m_WklsEng_OnJobRunStart");

            // Engine events can arrive on another thread. BeginInvoke queues the same call with
            // the same arguments on the control's thread and returns at once, so the body below
            // runs only on the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<object, int, EnumJobType>(m_WklsEng_OnJobRunStart), new object[] { lWklBatchID, lJobID, EnumJobType });
                return;
            }

            try
            {
                // The engine is queried when the queued call runs, not when the event was raised.
                // If the engine has already stopped by then, the controls are made read-write
                // instead of locked.
                if (m_wklsEng.IsRunning())
                {
                    try
                    {
                        // Lock UI during run
                        if (m_readOnlyMode || m_isConsoleWorklistRunning)
                        {
                            // Controls are locked only when the pane is read-only or a console
                            // worklist is running. For a run started from this pane with neither
                            // flag set, nothing changes here.
                            MakeControlsReadOlny();
                        }
                    }
                    catch (Exception ex)
                    {
                        // If locking fails partway, the worklist flag is cleared and the controls
                        // are put back to read-write, so the form is not left half-locked.
                        m_runStartedWorkList = false;
                        MakeControlsReadWrite();
                        AgtVoyTrace.TraceMe.TraceError(TraceRecipe.TE_UI_AGTVOYSAMPLEPANE, "SampleRunControl.m_WklsEng_OnJobRunStart", "Failed to enable/disable controls. Exception: " + ex.ToString());
                    }
                }
                else
                {
                    MakeControlsReadWrite();
                }
            }
            catch (Exception ex)
            {
                // Failures are traced and swallowed, so this callback never throws back to its
                // caller.
                AgtVoyTrace.TraceMe.TraceError(TraceRecipe.TE_UI_AGTVOYSAMPLEPANE, "SampleRunControl.m_WklsEng_OnJobRunStart", "Failed to enable/disable controls. Exception: " + ex);
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceRecipe.TE_UI_AGTVOYSAMPLEPANE, "SampleRunControl.m_WklsEng_OnJobRunStart");
            }
        }


        /// <summary>
        /// Worklist engine's run complete event callback function.
        /// </summary>
        /// <param name="enumRunState">run complete state</param>
        /// <param name="hrResultVal">run complete result value</param>
        /// <param name="bstrErrorMsg">error message.</param>
        private void m_WklsEng_OnExecutionComplete(EnumWklRunResultState enumRunState, object hrResultVal, string bstrErrorMsg)
        {
            AgtVoyTrace.TraceMe.Entry(TraceRecipe.TE_UI_AGTVOYSAMPLEPANE, "SampleRunControl.OnExecutionComplete");
            try
            {
                // The check sits inside the try, so an early return still runs the finally block.
                // There the InvokeRequired test keeps m_runStarted intact for the queued call.
                if (InvokeRequired)
                {
                    BeginInvoke(new Action<EnumWklRunResultState, object, string>(m_WklsEng_OnExecutionComplete), new object[] { enumRunState, hrResultVal, bstrErrorMsg });
                    return;
                }
                // The acquisition status is hidden for every outcome, before the code checks who
                // started the run.
                ShowAcquistionStatus(false);
                // Only runs from a console worklist or from this pane's RunSingleSample are
                // handled. For any other run, only the status display changes.
                if (m_isConsoleWorklistRunning || m_runStarted)
                {
                    m_isConsoleWorklistRunning = false;
                    m_menuChanged = true;
                    ((IAgtVoyConsolePane)this).SetReadonlyMode(false);
                    MakeControlsReadWrite();

                    // The run button comes back only when the pane is not read-only. The stop
                    // button is always disabled once the run ends.
                    if (!m_readOnlyMode)
                    {
                        EnableSampleRunButton(true);
                    }
                    EnableStopRunButton(false);              

                    // A true m_runStarted marks a single sample started from this pane. Its
                    // outcome is reported as EXECUTION_COMPLETED under the SampleRunPane.RunSample
                    // command, and the raw run state is passed as the last argument.
                    if (m_runStarted)
                    {
                        m_runStartedWorkList = false;

                        if (enumRunState == EnumWklRunResultState.ERS_COMPLETE_ABORT)
                        {
                            // Aborted state to be hanled from calling run by showing appropriate messages.
                            if (!m_noEventMessages)
                            {
                                // m_noEventMessages suppresses only the message box. The state
                                // change below is raised either way.
                                AgtVoyMessageBox.ShowMessage(this, Properties.Resources.IDS_STR_WKLEXEC_ABORTED, MessageBoxIcon.Information);
                            }
                            IVoyCommandInfo pCurInfo = CreateCommandInfo(@"SampleRunPane.RunSample");
                            OnExecutionStateChanged(pCurInfo, ExecutionState.EXECUTION_COMPLETED, Properties.Resources.IDS_STR_WKLEXEC_ABORTED, 0.0, enumRunState);
                        }
                        else if (enumRunState == EnumWklRunResultState.ERS_COMPLETE_ERROR)
                        {
                            // Error state to be hanled from calling run by showing appropriate messages.
                            if (!m_noEventMessages)
                            {
                                // The engine's own error text is preferred. The generic resource
                                // message is used only when the engine sends null or an empty
                                // string.
                                if (!string.IsNullOrEmpty(bstrErrorMsg))
                                {
                                    // dipslay given message error while completing the run. i.e when starting the run  
                                    AgtVoyMessageBox.ShowMessage(this, bstrErrorMsg, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    // dipslay standard message when there is no error for completing the run
                                    AgtVoyMessageBox.ShowMessage(this, Properties.Resources.IDS_STR_WKLEXEC_ERROR, MessageBoxIcon.Error);
                                }
                            }
                            IVoyCommandInfo pCurInfo = CreateCommandInfo(@"SampleRunPane.RunSample");
                            OnExecutionStateChanged(pCurInfo, ExecutionState.EXECUTION_COMPLETED, Properties.Resources.IDS_STR_WKLEXEC_ERROR, 0.0, enumRunState);
                        }
                        else if (enumRunState == EnumWklRunResultState.ERS_COMPLETE_NORMAL)
                        {
                            // Normal state to be hanled from calling run by showing appropriate messages.
                            if (!m_noEventMessages)
                            {
                                AgtVoyMessageBox.ShowMessage(this, Properties.Resources.IDS_STR_WKLEXEC_NORMAL, MessageBoxIcon.Information);
                            }
                            IVoyCommandInfo pCurInfo = CreateCommandInfo(@"SampleRunPane.RunSample");
                            // Normal completion is the only outcome reported at 100 percent with a
                            // null message. Abort, error and row cancel report 0 percent.
                            OnExecutionStateChanged(pCurInfo, ExecutionState.EXECUTION_COMPLETED, null, 100.0, enumRunState);
                        }
                        else if (enumRunState == EnumWklRunResultState.ERS_CANCEL_ACQUIRE)
                        {
                            // Cancelled acquisitions and batches go through m_commandEvent with the global
                            // command instead of raising EXECUTION_COMPLETED for RunSample.
                            m_commandEvent(m_globalCommand, true, null, Properties.Resources.IDS_STR_TITLE);
                        }
                        else if (enumRunState == EnumWklRunResultState.ERS_CANCEL_BATCH)
                        {
                            m_commandEvent(m_globalCommand, true, null, Properties.Resources.IDS_STR_TITLE);
                        }
                        else if (enumRunState == EnumWklRunResultState.ERS_CANCEL_ROW)
                        {
                            // CancelRow state to be hanled by showing appropriate messages.
                            if (!m_noEventMessages)
                            {
                                // A row cancel is treated like the other completions. It shows the
                                // stop-immediate text and reports EXECUTION_COMPLETED at 0
                                // percent.
                                AgtVoyMessageBox.ShowMessage(this, Properties.Resources.IDS_STR_WKLEXEC_STOP_IMMEDIATE, MessageBoxIcon.Information);
                            }
                            IVoyCommandInfo pCurInfo = CreateCommandInfo(@"SampleRunPane.RunSample");
                            OnExecutionStateChanged(pCurInfo, ExecutionState.EXECUTION_COMPLETED, Properties.Resources.IDS_STR_WKLEXEC_STOP_IMMEDIATE, 0.0, enumRunState);
                        }
                        else
                        {
                            // Any run state not matched above is reported with the generic error
                            // text at 0 percent.
                            IVoyCommandInfo pCurInfo = CreateCommandInfo(@"SampleRunPane.RunSample");
                            OnExecutionStateChanged(pCurInfo, ExecutionState.EXECUTION_COMPLETED, Properties.Resources.IDS_STR_WKLEXEC_ERROR, 0.0, enumRunState);
                        }
                    }
                    else
                    {
                        // This branch handles a console worklist run that this pane did not start.
                        m_isConsoleWorklistRunning = false;

                        EnableStopRunButton(false);
                        // Unlike the branch above, re-enabling the run button here also requires
                        // m_isRunAllowed.
                        if (m_isRunAllowed && !m_readOnlyMode)
                        {
                            EnableSampleRunButton(true);
                        }

                        // Every listed outcome makes the controls read-write and refills the run
                        // values. Only the acquire-cancel and batch-cancel cases leave
                        // m_runStartedWorkList unchanged.
                        if (enumRunState == EnumWklRunResultState.ERS_COMPLETE_ABORT)
                        {
                            // Reset the settings
                            MakeControlsReadWrite();
                            FillSampleRunValues();
                            m_runStartedWorkList = false;
                        }
                        else if (enumRunState == EnumWklRunResultState.ERS_COMPLETE_ERROR)
                        {
                            // Reset the settings
                            MakeControlsReadWrite();
                            FillSampleRunValues();
                            m_runStartedWorkList = false;
                        }
                        else if (enumRunState == EnumWklRunResultState.ERS_COMPLETE_NORMAL)
                        {
                            // Reset the settings
                            MakeControlsReadWrite();
                            FillSampleRunValues();
                            m_runStartedWorkList = false;
                        }
                        else if (enumRunState == EnumWklRunResultState.ERS_CANCEL_ACQUIRE)
                        {
                            // Reset the settings
                            MakeControlsReadWrite();
                            // The acquisition was cancelled, so the controls are reset, but
                            // m_runStartedWorkList keeps its current value.
                            FillSampleRunValues();
                        }
                        else if (enumRunState == EnumWklRunResultState.ERS_CANCEL_BATCH)
                        {
                            // Reset the settings
                            MakeControlsReadWrite();
                            // The batch was cancelled, which is handled the same way as an
                            // acquisition cancel: the controls are reset and the worklist flag is
                            // left as it is.
                            FillSampleRunValues();
                        }
                        else if (enumRunState == EnumWklRunResultState.ERS_CANCEL_ROW)
                        {
                            // Reset the settings
                            MakeControlsReadWrite();
                            FillSampleRunValues();
                            m_runStartedWorkList = false;
                        }

                        // m_commandEvent is called with the global command for every worklist outcome,
                        // including states not listed above.
                        m_commandEvent(m_globalCommand, true, null, Properties.Resources.IDS_STR_TITLE);
                    }
                }
            }
            catch (Exception ex)
            {
                // After any failure, the form is made editable and its values are refilled, so the
                // pane does not stay locked by a half-finished completion.
                AgtVoyTrace.TraceMe.TraceException(TraceRecipe.TE_UI_AGTVOYSAMPLEPANE, "SampleRunControl.OnExecutionComplete", ex);
                MakeControlsReadWrite();
                FillSampleRunValues();
            }
            finally
            {
                // When the call was re-posted with BeginInvoke, this finally block also runs on
                // the engine's thread. Skipping the reset there keeps m_runStarted true until the
                // queued UI-thread call has read it in the branches above.
                if (!InvokeRequired)
                {
                    m_runStarted = false;
                }
                AgtVoyTrace.TraceMe.Exit(TraceRecipe.TE_UI_AGTVOYSAMPLEPANE, "SampleRunControl.OnExecutionComplete");
            }
        }

        /// <summary>
        /// Worklist engine's run start events callback function.
        /// </summary>
        /// <param name="lWklBatchID">batch id to unique identify the run</param>
        private void m_WklsEng_OnRunStart(object lWklBatchID)
        {
            AgtVoyTrace.TraceMe.Entry(TraceRecipe.TE_UI_AGTVOYSAMPLEPANE, "SampleRunControl.WklsEng_OnRunStart");
            // A command state is built only for runs this pane started, and it is released in the
            // finally block.
            CommandState pCurState = null;

            try
            {
                // The call is re-posted to the UI thread in the same way as the other engine
                // callbacks.
                if (InvokeRequired)
                {
                    BeginInvoke(new Action<object>(m_WklsEng_OnRunStart), new object[] { lWklBatchID });
                    return;
                }

                // This check calls IsConsoleWorklistRunning() rather than reading the
                // m_isConsoleWorklistRunning field that the completion callback clears.
                if (IsConsoleWorklistRunning() || m_runStarted)
                {                                        
                    // Once a run has started, the stop button is enabled only in editable mode.
                    // The run button is disabled in every case.
                    if (!m_readOnlyMode)
                    {
                        EnableStopRunButton(true);
                    }
                    EnableSampleRunButton(false);  
                    // m_menuChanged is set in this file wherever the run and stop button states
                    // are changed.
                    m_menuChanged = true;

                    if (m_runStarted)
                    {
                        pCurState = new CommandState();
                        pCurState.ExecutionState = ExecutionState.EXECUTION_STARTING;
                        pCurState.PercentCompleted = 0;

                        // The batch id arrives boxed and is unboxed to int. A boxed value of any
                        // other type throws InvalidCastException, which is traced below, and the
                        // status is then not shown. A batch id of 0 selects
                        // WorklistPane.RunWorklist. Any other value, for example 7, selects
                        // SampleRunPane.RunSample.
                        if ((int)lWklBatchID == 0)
                        {
                            SetCommandInfo(@"WorklistPane.RunWorklist");
                        }
                        else
                        {
                            SetCommandInfo(@"SampleRunPane.RunSample");
                        }

                        // m_executionStateHandler receives EXECUTION_STARTING at 0 percent under whichever command was
                        // chosen above.
                        m_executionStateHandler(m_commandInfo, pCurState);
                    }

                    // The acquisition status is shown for both console worklist runs and runs from
                    // this pane, after the handler has been told the run is starting.
                    ShowAcquistionStatus(true);
                }
            }
            catch (Exception ex)
            {
                AgtVoyTrace.TraceMe.TraceException(TraceRecipe.TE_UI_AGTVOYSAMPLEPANE, "SampleRunControl.WklsEng_OnRunStart", ex);
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceRecipe.TE_UI_AGTVOYSAMPLEPANE, "SampleRunControl.WklsEng_OnRunStart");
                pCurState = null;
            }
        }

        /// <summary>
        /// Handles acquisition engine messages and reacts only to the method-updated event from the
        /// source "Method". It stores the new method name and writes it into the sample info. Any
        /// other source or event type is ignored.
        /// </summary>
        private void m_AcqEng_NotifyMsgChanges(string sSourceID, string sMsgXML)
        {
            AgtVoyTrace.TraceMe.Entry(TraceRecipe.TE_UI_AGTVOYSAMPLEPANE_METHODMSG, "SampleRunControl.m_AcqEng_NotifyMsgChanges");
            try
            {

                // The call is re-posted to the UI thread, so m_lastMethod and the sample info
                // manager are updated only there.
                if (InvokeRequired)
                {
                    BeginInvoke(new Action<string, string>(m_AcqEng_NotifyMsgChanges), new object[] { sSourceID, sMsgXML });
                    return;
                }

                // Update Last Downloaded Method Name for the first time
                // Update the method name whenever we have an notification that the method has changed
                // as part of the run.
                if (!string.IsNullOrEmpty(sSourceID) && sSourceID.Equals("Method"))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    // Malformed XML throws XmlException from LoadXml, which the outer catch
                    // traces.
                    xmlDoc.LoadXml(sMsgXML);

                    // The "//" path finds the first EventType element anywhere in the message. If
                    // it is missing, SelectSingleNode returns null and reading InnerText throws,
                    // which is traced by the outer catch.
                    XmlNode eventType = xmlDoc.SelectSingleNode("//EventType");
                    XmlNode eventMsg = xmlDoc.SelectSingleNode("//EventMsg");

                    int et = -1;
                    // A non-numeric event type is traced and ignored. The return still runs the
                    // finally block, which traces the exit.
                    if (false == int.TryParse(eventType.InnerText, out et))
                    {
                        TraceMe.TraceError(TraceRecipe.TE_INFO_SYSTEM, "SampleRunControl.m_AcqEng_NotifyMsgChanges()", "Invalid event type in event xml");
                        return;
                    }
                    // The cast accepts any integer, even one with no named eventTypes member. Such
                    // values fail the comparison below and are ignored.
                    eventTypes messageType = (eventTypes)et;

                    if (eventTypes.eMethodUpdated == messageType)
                    {
                        // when Method got updated during worklist run , updates the method value in sample info manager.
                        m_lastMethod = eventMsg.InnerText;
                        // m_lastMethod is kept so that RunSingleSample can write the same method
                        // name again just before the next run starts.
                        m_sampleInfoManager.AddOrUpdateSampleInfoField("Method", m_lastMethod, "SYSTEM", "8", false);
                    }
                }
            }
            catch (Exception ex)
            {
                AgtVoyTrace.TraceMe.TraceException(TraceRecipe.TE_UI_AGTVOYSAMPLEPANE_METHODMSG, "SampleRunControl.m_AcqEng_NotifyMsgChanges", ex);
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceRecipe.TE_UI_AGTVOYSAMPLEPANE_METHODMSG, "SampleRunControl.m_AcqEng_NotifyMsgChanges");
            }
        }

        #region Run Type Table Converter methods
        /// <summary>
        /// Searches m_dropdownForTableMethodRunType for the first row whose column 0 text matches
        /// displayName, ignoring case, and returns that row's column 1 text. With no match it
        /// returns an empty string. For example, a row ("Manual Run", "1") makes "manual run"
        /// return "1".
        /// </summary>
        private string GetRunTypeValue(string displayName)
        {
            AgtVoyTrace.TraceMe.Entry(TraceRecipe.TE_INFO_SYSTEM, "SampleRunControl.GetRunTypeValue");
            try
            {
                string result = string.Empty;
                for (int i = 0; i < m_dropdownForTableMethodRunType.Rows.Count; i++)
                {
                    if (string.Equals(m_dropdownForTableMethodRunType.Rows[i].Cells[0].Text, displayName, StringComparison.OrdinalIgnoreCase))
                    {
                        result = m_dropdownForTableMethodRunType.Rows[i].Cells[1].Text;
                        break;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                AgtVoyTrace.TraceMe.TraceException(TraceRecipe.TE_INFO_SYSTEM, "SampleRunControl.GetRunTypeValue", ex);
                // Errors are traced and then rethrown unchanged, so callers see the original
                // exception.
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceRecipe.TE_INFO_SYSTEM, "SampleRunControl.GetRunTypeValue");
            }
        }


        /// <summary>
        /// The reverse lookup of GetRunTypeValue. It matches runType against column 1, ignoring
        /// case, and returns the column 0 display text of the first match, or an empty string. For
        /// example, with the row ("Manual Run", "1"), passing "1" returns "Manual Run".
        /// </summary>
        private string GetRunTypeDisplayValue(string runType)
        {
            AgtVoyTrace.TraceMe.Entry(TraceRecipe.TE_INFO_SYSTEM, "SampleRunControl.GetRunTypeValue");
            try
            {
                string result = string.Empty;
                for (int i = 0; i < m_dropdownForTableMethodRunType.Rows.Count; i++)
                {
                    if (string.Equals(m_dropdownForTableMethodRunType.Rows[i].Cells[1].Text, runType, StringComparison.OrdinalIgnoreCase))
                    {
                        result = m_dropdownForTableMethodRunType.Rows[i].Cells[0].Text;
                        break;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                AgtVoyTrace.TraceMe.TraceException(TraceRecipe.TE_INFO_SYSTEM, "SampleRunControl.GetRunTypeValue", ex);
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceRecipe.TE_INFO_SYSTEM, "SampleRunControl.GetRunTypeValue");
            }
        }
        #endregion Run Type Table Converter methods

        #endregion

        #region Run Button and Run Method
        /// <summary>
        /// Checks whether the console worklist is running and raise message if have
        /// </summary>
        /// <returns>true if worklist is not running otherwise false</returns>
        private bool CheckRunIsAllowed()
        {
            // Shows the blocking message itself, so callers only have to act on the returned bool.
            string functionName = @"SampleRunControl.CheckRunIsAllowed";
            TraceMe.Entry(TraceRecipe.TE_UI_AGTVOYSAMPLEPANE, functionName);
            try
            {
                // This check uses m_pWklsEng, the same engine field that RunSingleSample calls.
                // Any run already in progress blocks a new one.
                if (m_pWklsEng.IsRunning())
                {
                    MessageBox.Show(this, Properties.Resources.Msg_Other_Worklist_Running, Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                // Only the exception message is traced here before the exception is rethrown to
                // the caller.
                TraceMe.TraceException(TraceRecipe.TE_UI_AGTVOYSAMPLEPANE, functionName, e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceRecipe.TE_UI_AGTVOYSAMPLEPANE, functionName);
            }
        }

        /// <summary>
        /// Run a sample. Call the engine's run sample method.
        /// </summary>
        private void RunSingleSample()
        {
            AgtVoyTrace.TraceMe.Entry(TraceRecipe.TE_INFO_SYSTEM, "SampleRunControl.RunSingleSample");
            try
            {
                string strErrorMessage = string.Empty;
                // The action must pass the context permission check. If m_contextInfo is null, the
                // else branch runs with an empty message and nothing is shown.
                if (m_contextInfo != null && m_contextInfo.CanExecuteAction(@"SampleRunPane.RunSample", out strErrorMessage))
                {
                    //Update sample info manager before running the sample.
                    if (!string.IsNullOrEmpty(m_lastMethod))
                    {
                        // Writes the method name from the last method-updated notification into
                        // the sample info before validation, so the run uses the current method.
                        m_sampleInfoManager.AddOrUpdateSampleInfoField("Method", m_lastMethod, "SYSTEM", "8", false);
                    }
                    string errMsg = string.Empty;
                    
                    // Validation reports failure in two ways. An empty errMsg produces the generic
                    // missing-value message. A non-empty errMsg is formatted into
                    // StartRunFailedDueTo.
                    bool isSampleInfoValid = ValidateInputsBeforeRun(out errMsg);
                    
                    if (!isSampleInfoValid)
                    {
                        if (string.IsNullOrEmpty(errMsg))
                        {
                            AgtVoyMessageBox.ShowMessage(this, Properties.Resources.IDS_STR_VALUEMISSING, MessageBoxIcon.Error);
                            TraceMe.TraceInfo(TraceRecipe.TE_INFO_SYSTEM, "RunSingleSample", "Sample Run did't started ,  please check for invalid data");
                        }
                        else
                        {
                            string messageToUser = string.Empty;
                            messageToUser = string.Format(Properties.Resources.StartRunFailedDueTo, errMsg);
                            AgtVoyMessageBox.ShowMessage(this, messageToUser, MessageBoxIcon.Error);
                            TraceMe.TraceInfo(TraceRecipe.TE_INFO_SYSTEM, "RunSingleSample", messageToUser);
                        }
                        // The buttons are restored and the method returns before anything is saved
                        // or the engine is called.
                        if (!m_readOnlyMode)
                        {
                            EnableSampleRunButton(true);
                        }
                        EnableStopRunButton(false);
                        m_menuChanged = true;
                        return;
                    }
                    
                    //User selected to auto increment the data file nemae. Update 
                    //the data file name before running the sample.
                    if (cbSampleAutoIncrement.Checked)
                    {
                        // If the auto-increment fails, the start is abandoned without a further
                        // message here.
                        if (!AutoIncrementDataFileName())
                        {
                            return;
                        }
                    }
                    
                    // if the file already exists then check for the runmode of the file
                    // if the runmode is locked then do not allow the file
                    // if the runmode is unlocked then give option to the user to overwrite the file
                    string acquireDataFileName = Path.Combine(txtSampleDataPath.Text.Trim(), txtSampleDataFileName.Text.Trim());
                    // The path and the name are trimmed before they are combined. For example,
                    // "D:\Data " and " s1.d" give "D:\Data\s1.d". The "Data File" column is
                    // updated before the existence check, so it keeps the new value even if the
                    // start is cancelled below.
                    m_sampleInfoManager.UpdateColumnValue("Data File", acquireDataFileName);
                    
                    // Only an existing directory at that path triggers the overwrite checks. A
                    // plain file with the same name does not.
                    if (Directory.Exists(acquireDataFileName))
                    {
                        // A method type of "DA Only", in any letter case, skips the lock and
                        // overwrite checks. Any other value, including an empty one, goes through
                        // them.
                        if (!string.Equals("DA Only", m_sampleInfoManager.GetColumnValue(InfoType.SampleInfo, "Method Type"), StringComparison.OrdinalIgnoreCase))
                        {
                            // Check for lock and unlock mode only for acquire or acquire + da option
                            IAgtVoySampleDataMgr d = new AgtVoySampleDataMgr();
                            bool isLocked = false;
                            // A locked data file stops the start with an information message. An
                            // unlocked one asks Yes/No, and No cancels. Both returns leave the
                            // buttons as they were.
                            d.GetRunModeForDataFile(acquireDataFileName, out isLocked);
                            if (isLocked)
                            {
                                string messageToUser = string.Format(CultureInfo.InvariantCulture, Properties.Resources.IDS_STR_LOCKED_MODE_FILE_OVERWRITE, acquireDataFileName);
                                AgtVoyMessageBox.ShowMessage(this, messageToUser, MessageBoxIcon.Information);
                                return;
                            }
                            else if (DialogResult.No == MessageBox.Show(this, Properties.Resources.IDS_STR_FILE_EXISTS, Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                            {
                                return;
                            }
                        }
                    }
                    
                    //Save sample info manager state to the engine
                    m_sampleInfoManager.SaveSampleInfo();
                    // All three parts of the sample info are saved before SampleInfoXml and
                    // RunExecInfo are read for the engine call below.
                    m_sampleInfoManager.SaveShowHideInfo();
                    m_sampleInfoManager.SaveRunExecInfo();
                    
                    // The run button is disabled before the engine call. The catch below enables
                    // it again if the call throws.
                    EnableSampleRunButton(false);

                    IVoyCommandInfo pCurInfo = CreateCommandInfo(@"SampleRunPane.RunSample");
                    // EXECUTION_STARTING is raised here before the engine is called.
                    // m_WklsEng_OnRunStart raises it again through m_executionStateHandler once
                    // the engine reports the start.
                    OnExecutionStateChanged(pCurInfo, ExecutionState.EXECUTION_STARTING, null, 0.0, null);

                    try
                    {
                        m_pWklsEng.RunSampleEx2(m_sampleInfoManager.SampleInfoXml, m_sampleInfoManager.RunExecInfo, m_lockedModeFlag, m_contextInfo.ComplianceObject, m_contextInfo.SecurityObject);
                        // m_runStarted is set only after RunSampleEx2 returns without throwing.
                        // The start and completion callbacks use it to tell this pane's run from a
                        // console worklist run.
                        m_runStarted = true;
                        ((IAgtVoyConsolePane)this).SetReadonlyMode(true);
                        EnableStopRunButton(true);
                        m_menuChanged = true;
                    }
                    catch (Exception ex)
                    {
                        // If the start call throws, the error is traced, the user is told, the
                        // buttons are restored and EXECUTION_COMPLETED is raised at 100 percent
                        // with the exception. m_runStarted stays false.
                        AgtVoyTrace.TraceMe.TraceException(TraceRecipe.TE_UI_AGTVOYSAMPLEPANE, "SampleRunControl.RunSingleSample", ex.ToString());
                        AgtVoyTrace.TraceMe.TraceError(TraceRecipe.TE_UI_AGTVOYSAMPLEPANE, "SampleRunControl.RunSingleSample", @"There was an exception during start of run for command:" + m_commandInfo.CommandID + @" (start of run).");
                        string errorMsg = string.Format(Properties.Resources.RunSample_EngineCallFailed + Environment.NewLine + @"{0}", ex.Message);
                        MessageBox.Show(this, Properties.Resources.RunSample_EngineCallFailed, Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        EnableSampleRunButton(true);
                        EnableStopRunButton(false);
                        OnExecutionStateChanged(pCurInfo, ExecutionState.EXECUTION_COMPLETED, errorMsg, 100.0, ex);
                    }
                }
                else
                {
                    // A denial from the permission check is shown only when it comes with a
                    // message.
                    if (!string.IsNullOrEmpty(strErrorMessage))
                    {
                        MessageBox.Show(strErrorMessage, Properties.Resources.IDS_STR_TITLE);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure restores the run and stop buttons before the exception is
                // rethrown to the caller.
                AgtVoyTrace.TraceMe.TraceException(TraceRecipe.TE_INFO_SYSTEM, "SampleRunControl.RunSingleSample", ex);
                if (!m_readOnlyMode)
                {
                    EnableSampleRunButton(true);
                }
                EnableStopRunButton(false);
                m_menuChanged = true;
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceRecipe.TE_INFO_SYSTEM, "SampleRunControl.RunSingleSample");
            }
        }
        #endregion

        #region Pre-Populate

        /// <summary>
        /// Pre-populate the labelwise data source for method type drop down in grid.
        /// </summary>
        /// <returns>returns the data table.</returns>
        private static DataTable InitializeRunMethodTypeTable()
        {
            AgtVoyTrace.TraceMe.Entry(TraceRecipe.TE_INFO_SYSTEM, "SampleRunControl.InitializeRunMethodTypeTable");
            try
            {
                // Creates a new single-column table on each call, with invariant culture. Its
                // three method type entries are added through the default view, in the order they
                // appear below.
                DataTable tempTable = new DataTable();
                tempTable.Locale = CultureInfo.InvariantCulture;
                tempTable.Columns.Add("RunMethodType");
                tempTable.DefaultView.AddNew()[0] = "Acquisition Only";
                tempTable.DefaultView.AddNew()[0] = "DA Only";
                tempTable.DefaultView.AddNew()[0] = "Both Acquisition and DA";
                return tempTable;
            }
            catch (Exception ex)
            {
                AgtVoyTrace.TraceMe.TraceException(TraceRecipe.TE_UI_AGTVOYSAMPLEPANE, "SampleRunControl.InitializeRunMethodTypeTable", ex);
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceRecipe.TE_INFO_SYSTEM, "SampleRunControl.InitializeRunMethodTypeTable");
            }
        }

        /// <summary>
        /// Pre-populate the labelwise data source for run type drop down in grid.
        /// </summary>
        /// <returns>returns the data table.</returns>
        private static DataTable InitializeRunTypeTable()
        {
            AgtVoyTrace.TraceMe.Entry(TraceRecipe.TE_INFO_SYSTEM, "SampleRunControl.InitializeRunTypeTable");
            try
            {
                // Creates a new two-column table on each call, with display text in column 0 and a
                // numeric string in column 1. This is the same column order that GetRunTypeValue
                // and GetRunTypeDisplayValue read from their grid rows.
                DataTable tempTable = new DataTable();
                tempTable.Locale = CultureInfo.InvariantCulture;
                tempTable.Columns.Add("Key");
                tempTable.Columns.Add("Value");

                DataRow row = tempTable.NewRow();
                row[0] = "Standard Run";
                row[1] = "0";
                tempTable.Rows.Add(row);
                
                row = tempTable.NewRow();
                row[0] = "Manual Run";
                row[1] = "1";
                tempTable.Rows.Add(row);

                row = tempTable.NewRow();
                row[0] = "External Run";
                row[1] = "2";
                tempTable.Rows.Add(row);

                // The fourth pair maps "LC Only Run" to "3". The values run from "0" to "3" in the
                // order the rows are added.
                row = tempTable.NewRow();
                row[0] = "LC Only Run";
                row[1] = "3";
                tempTable.Rows.Add(row);

                return tempTable;
            }
            catch (Exception ex)
            {
                AgtVoyTrace.TraceMe.TraceException(TraceRecipe.TE_UI_AGTVOYSAMPLEPANE, "SampleRunControl.InitializeRunTypeTable", ex);
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceRecipe.TE_INFO_SYSTEM, "SampleRunControl.InitializeRunTypeTable");
            }
        }

        /// <summary>
        /// Pre-populate the labelwise data source for sample type drop down in grid.
        /// </summary>
        /// <returns>returns the data table.</returns>
        private static DataTable InitializeSampleTypeTable()
        {
            AgtVoyTrace.TraceMe.Entry(TraceRecipe.TE_INFO_SYSTEM, "SampleRunControl.InitializeSampleTypeTable");
            try
            {
                // Creates a new single-column table on each call. The eleven sample type keys are
                // added through the default view in the order listed, from "Sample" to
                // "ResponseCheck".
                DataTable tempTable = new DataTable();
                tempTable.Locale = CultureInfo.InvariantCulture;
                tempTable.Columns.Add("Key");
                DataRowView newRow = tempTable.DefaultView.AddNew();
                newRow[0] = "Sample";
                newRow = tempTable.DefaultView.AddNew();
                newRow[0] = "Calibration";
                newRow = tempTable.DefaultView.AddNew();
                newRow[0] = "QC";
                newRow = tempTable.DefaultView.AddNew();
                newRow[0] = "Blank";
                newRow = tempTable.DefaultView.AddNew();
                newRow[0] = "DoubleBlank";
                newRow = tempTable.DefaultView.AddNew();
                newRow[0] = "Matrix";
                newRow = tempTable.DefaultView.AddNew();
                newRow[0] = "MatrixDup";
                newRow = tempTable.DefaultView.AddNew();
                newRow[0] = "MatrixBlank";
                newRow = tempTable.DefaultView.AddNew();
                newRow[0] = "ConCal";
                newRow = tempTable.DefaultView.AddNew();
                newRow[0] = "TuneCheck";
                newRow = tempTable.DefaultView.AddNew();
                newRow[0] = "ResponseCheck";
                return tempTable;
            }
            catch (Exception ex)
            {
                AgtVoyTrace.TraceMe.TraceException(TraceRecipe.TE_UI_AGTVOYSAMPLEPANE, "SampleRunControl.InitializeSampleTypeTable", ex);
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceRecipe.TE_INFO_SYSTEM, "SampleRunControl.InitializeSampleTypeTable");
            }
        }

        /// <summary>
        /// Pre-populate the labelwise data source for plate code drop down in grid.
        /// </summary>
        /// <returns>returns the data table.</returns>
        private static DataTable InitializePlateCodeTable()
        {
            AgtVoyTrace.TraceMe.Entry(TraceRecipe.TE_INFO_SYSTEM, "SampleRunControl.InitializePlateCodeTable");
            try
            {
                // Creates a new single-column table on each call, with two entries: "PlateOrVial"
                // first, then "None".
                DataTable tempTable = new DataTable();
                tempTable.Locale = CultureInfo.InvariantCulture;
                tempTable.Columns.Add("Key");
                DataRowView newRow = tempTable.DefaultView.AddNew();
                newRow[0] = "PlateOrVial";
                newRow = tempTable.DefaultView.AddNew();
                newRow[0] = "None";
                return tempTable;
            }
            catch (Exception ex)
            {
                // Like the other table builders, it traces the failure and rethrows it to the
                // caller.
                AgtVoyTrace.TraceMe.TraceException(TraceRecipe.TE_INFO_SYSTEM, "SampleRunControl.InitializePlateCodeTable", ex);
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceRecipe.TE_INFO_SYSTEM, "SampleRunControl.InitializePlateCodeTable");
            }
        }
        #endregion Pre-Populate
    }
}
