/*
 * Handles the run, stop and edit events of the sample run pane. The run and stop toolbar clicks
 * each build a fresh m_commandInfo from the context's action info and pass it to the query or
 * execute handler delegates. StopSingleSampleRun resets the pane's execution state and asks the
 * worklist engine to abort. Grid, text box, check box and combo box events validate what the user
 * entered, report problems through m_agtVoyErrorProvider or message boxes, and push accepted
 * values into m_sampleInfoManager by column name. Enabled changes of the run and stop buttons are
 * copied into the pane menu and flagged through m_menuChanged, and two COM-backed queries report
 * whether the console worklist or a sample acquisition is running.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane
{
    #region Using directives
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;
    using System.Diagnostics.CodeAnalysis;

    using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
    using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
    using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
    using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
    using AgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;

    using System.Runtime.InteropServices;
    using System.IO;
    using System.Globalization;
    using IAgtVoyConsolePane = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePane;
    using IAgtVoyConsolePaneEvents = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePaneEvents;
    using IAgtVoyContext = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContext;
    using AgtVoyDisplayErrorMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.SyvaTiaDisplayErrorMessage;
    #endregion

    /// <summary>
    /// SampleRunControl gives a consolidated overview of 
    /// sample information through the articulation of the active worklist.
    /// </summary>
    public sealed partial class SampleRunControl : System.Windows.Forms.UserControl,
                                            IAgtVoyConsolePane,
                                            IAgtVoyConsolePaneEvents,
                                            IAgtVoyContext,
                                            IVoyCommand
    {
        /// <summary>
        /// Stop the currently running sample run
        /// </summary>
        private void StopSingleSampleRun()
        {
            // The two inner try blocks keep the steps apart. A failure while resetting the pane
            // state is only traced, and the abort is still attempted. A failed abort is reported
            // to the user rather than rethrown. Only exceptions raised while reporting reach the
            // outer catch, which traces and rethrows them.
            string _methodName = "SampleRunControl.StopSingleSampleRun";
            TraceMe.Entry(TraceLevel.Info, _methodName);
            try
            {
                CommandState cmdState = new CommandState();
                cmdState.ExecutionState = ExecutionState.NotExecuting;
                try
                {
                    // Tells listeners the command is no longer executing, with a null message, a
                    // 0.0 value and no exception, before the abort is requested.
                    OnExecutionStateChanged(m_commandInfo, ExecutionState.NotExecuting, null, 0.0, null);
                }
                // trying to restore the pane state, but this is not critical, 
                // so hide the exception, if it happens
                catch (System.Exception ex)
                {
                    TraceMe.TraceWarning(TraceLevel.Info, _methodName, "Suppressed exception: " + ex.ToString());
                }

                try
                {
                    // The stop button is disabled before the abort. It is turned back on only by
                    // the catch below, when the abort throws.
                    this.EnableStopRunButton(false);
                    
                    // Flags the menu as changed. The EnabledChanged handlers further down set the
                    // same flag.
                    this.m_menuChanged = true;

                    // Asks the worklist engine to abort the current execution, passing the
                    // compliance and security objects held in m_contextInfo.
                    this.m_pWklsEng.AbortExecutionEx2(this.m_contextInfo.ComplianceObject, this.m_contextInfo.SecurityObject);

                }
                catch (System.Exception ex)
                {
                    // On a failed abort the stop button is enabled again so the user can retry.
                    // The execution state is reported as Error together with the exception, and a
                    // modal message is shown.
                    this.EnableStopRunButton(true);

                    TraceMe.TraceWarning(TraceLevel.Info, _methodName, "Worklist engine call m_pWklsEng.AbortExecutionEx2 failed. Could not stop run. #Exception: " + ex.ToString());
                    OnExecutionStateChanged(m_commandInfo, ExecutionState.Error, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties.Resources.Unable_To_Stop_Sample_Run, 0.0, ex);
                    MessageBox.Show(this, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties.Resources.Unable_To_Stop_Sample_Run, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (System.Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Error, _methodName, ex);
                // Rethrows so the caller sees failures outside the handled steps; the finally
                // block still traces the exit.
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Error, _methodName);
            }
        }

        /// <summary>
        /// Stops the sample run when the user clicks on stop button from toolbar.
        /// </summary>
        /// <param name="sender">test</param>
        /// <param name="e">test</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void tsbSampleStop_Click(
             object sender,
             EventArgs e)
        {
            // A stop goes through the command framework rather than calling StopSingleSampleRun
            // directly. A new CommandInfo is built from the Console.Stop action info on every
            // click. Nothing is sent when m_contextInfo is null, when the action is not allowed,
            // or when it has no action info.
            string methodName = "SampleRunControl.tsbSampleStop_Click";
            TraceMe.Entry(TraceLevel.Info, methodName);
            try
            {

                    m_commandInfo = new CommandInfo();
                    if (m_contextInfo != null && m_contextInfo.IsAllowedAction("Console.Stop"))
                    {
                        IContextActionInfo contextInfo = m_contextInfo.GetActionInfo("Console.Stop");
                        if (contextInfo != null)
                        {
                            // The command ID comes from ActionID, and both owner and requester
                            // take the action's OwnerID.
                            m_commandInfo.CommandID = contextInfo.ActionID;
                            m_commandInfo.CommandOwner = contextInfo.OwnerID;
                            m_commandInfo.Requester = contextInfo.OwnerID;
                            // The stop goes through the m_executeCommandHandler delegate; when it is null the command
                            // info is filled in but nothing runs.
                            if (m_executeCommandHandler != null)
                            {
                                string errMsg = string.Empty;
                                try
                                {
                                    // A non-empty errMsg returned without an exception is treated
                                    // as a refusal reason. It is shown as a warning dialog and
                                    // traced at info level, not as an exception.
                                    this.m_executeCommandHandler(this.m_commandInfo, out errMsg);
                                    // Display the returned reason as warning without Traceback
                                    if (!string.IsNullOrEmpty(errMsg))
                                    {
                                        TraceMe.TraceInfo(TraceLevel.Info, methodName, errMsg);
                                        MessageBox.Show(errMsg, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                }
                                catch (System.Exception ex)
                                {
                                    TraceMe.TraceException(TraceLevel.Info, methodName, ex);
                                    // errMsg may still be empty here if m_executeCommandHandler threw before assigning
                                    // it, so this dialog can show no text.
                                    MessageBox.Show(errMsg, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                    }

            }
            catch (System.Exception ex)
            {
                // On an unexpected failure the half-built command is dropped by nulling
                // m_commandInfo before the failed-to-stop message is shown.
                m_commandInfo = null;

                TraceMe.TraceException(TraceLevel.Info, "SampleRunControl.tsbSampleStop_Click", ex);
                AgtVoyMessageBox.ShowMessage(
                    this,
                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties.Resources.IDS_STR_FAILEDTOSTOP,
                    MessageBoxIcon.Hand);

            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, "SampleRunControl.tsbSampleStop_Click");
            }
        }

        /// <summary>
        /// Initiates a single sample run when the run sample button is clicked.
        /// </summary>
        /// <param name="sender">test</param>
        /// <param name="e">test</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void tsbSampleRun_Click(
             object sender,
             EventArgs e)
        {
            // Running a single sample needs three checks in order. CheckRunIsAllowed must pass,
            // the SampleRunPane.RunSample action must be allowed and have action info, and
            // m_queryCanExecuteHandler must approve. Only then does RunSingleSample start.
            TraceMe.Entry(TraceLevel.Verbose, "SampleRunControl.tsbSampleRun_Click");
            try
            {
                // Check if run is allowed
                if (this.CheckRunIsAllowed())
                {
                    m_commandInfo = new CommandInfo();
                    if (m_contextInfo != null && m_contextInfo.IsAllowedAction("SampleRunPane.RunSample"))
                    {
                        IContextActionInfo contextInfo = m_contextInfo.GetActionInfo("SampleRunPane.RunSample");
                        if (contextInfo != null)
                        {
                            // The command is filled in the same way as on the stop click: ID from
                            // ActionID, owner and requester from OwnerID.
                            m_commandInfo.CommandID = contextInfo.ActionID;
                            m_commandInfo.CommandOwner = contextInfo.OwnerID;
                            m_commandInfo.Requester = contextInfo.OwnerID;
                            string errMsg = string.Empty;
                            // When the Table DrivenMethod is selected as Run Type, 
                            // then QueryCanExecute should be invoked with same Pane (i.e.IAgtVoyConsolePane) 
                            // The C#.Net will call only the base interface in this case.

                            bool queryReturn = m_queryCanExecuteHandler(this.m_commandInfo, out errMsg);

                            // RunSingleSample is only reached when the m_queryCanExecuteHandler query approves; a
                            // refusal with an empty reason does nothing, silently.
                            if (queryReturn)
                            {
                                RunSingleSample();
                            }
                            else if (!string.IsNullOrEmpty(errMsg))
                            {
                                // The refusal reason is shown in a plain message box with no title
                                // or icon.
                                MessageBox.Show(errMsg);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Verbose, "SampleRunControl.tsbSampleRun_Click", ex);
                // Any exception, including one from RunSingleSample, is traced and its message
                // shown; nothing is rethrown to the click event.
                AgtVoyMessageBox.ShowMessage(this, ex.Message, MessageBoxIcon.Hand);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, "SampleRunControl.tsbSampleRun_Click");
            }
        }

        /// <summary>
        /// Queries if the action (start or stop a run) can be executed.
        /// </summary>
        /// <param name="commnadInfo">Reference to IVoyCommandInfo</param>
        /// <param name="reason">String to get reason if cannot execute</param>
        /// <returns>True (To allow the user to click tsbSampleRun button even if any error in table driven program)
        ///</returns>
        private bool SampleRunControl_QueryCanExecute(IVoyCommandInfo commnadInfo, out string reason)
        {
            // Never refuses: the reason is always empty and the result always true, so this method
            // never blocks a run request.
            reason = string.Empty;
            return true;
        }

        /// <summary>
        /// Handles the EnabledChanged event of tsbSampleStop to record the state of menu.
        /// </summary>
        /// <param name="sender">test</param>
        /// <param name="e">test</param>
        private void tsbSampleStop_EnabledChanged(
             object sender,
             System.EventArgs e)
        {
            TraceMe.Entry(TraceLevel.Warning, "SampleRunControl.tsbSampleStop_EnabledChanged");
            try
            {
                // Every menu entry named SampleRunPane.Stop, compared ignoring case, takes the
                // button's Enabled value; the loop does not stop at the first match. The sender
                // must be a ToolStripItem, otherwise the cast throws and the catch only traces it.
                foreach (IMenuInfo menu in m_sampleRunPaneMenu)
                {
                    if (menu.Name.Equals("SampleRunPane.Stop", StringComparison.OrdinalIgnoreCase))
                    {
                        menu.Enabled = ((System.Windows.Forms.ToolStripItem)sender).Enabled;
                        m_menuChanged = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Info, "SampleRunControl.tsbSampleStop_EnabledChanged", ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Warning, "SampleRunControl.tsbSampleStop_EnabledChanged");
            }
        }

        /// <summary>
        /// Handles the EnabledChanged event of tsbSampleRun to record the state of menu.
        /// </summary>
        /// <param name="sender">test</param>
        /// <param name="e">test</param>
        private void tsbSampleRun_EnabledChanged(
             object sender,
             System.EventArgs e)
        {
            TraceMe.Entry(TraceLevel.Warning, "SampleRunControl.tsbSampleRun_EnabledChanged");
            try
            {
                // Copies the button state the same way as the stop handler above, for entries
                // named SampleRunPane.RunSample.
                foreach (IMenuInfo menu in m_sampleRunPaneMenu)
                {
                    if (menu.Name.Equals("SampleRunPane.RunSample", StringComparison.OrdinalIgnoreCase))
                    {
                        menu.Enabled = ((System.Windows.Forms.ToolStripItem)sender).Enabled;
                        m_menuChanged = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Info, "SampleRunControl.tsbSampleRun_EnabledChanged", ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Warning, "SampleRunControl.tsbSampleRun_EnabledChanged");
            }
        }

        /// <summary>
        /// Launches the Data Analyis app for the data file specified in
        /// textbox data file location sample info grid.
        /// </summary>
        /// <param name="sender">Evnet originator</param>
        /// <param name="e">Event args</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void btnViewData_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.Info, "SampleRunControl.btnViewData_Click");

            // Declared outside the try so the finally can drop the reference whether or not the
            // launch succeeds.
            AgtVoySampleDataMgr.IAgtVoySampleDataMgr sampleDataMgr = null;

            try
            {
                // Get the path of sample data file specified in info grid.
                string sampleDataFilePath = string.Empty;
                // Both text boxes are trimmed before joining, so " D:\Data " and "S1.d" give
                // "D:\Data\S1.d". Path.Combine returns the file name alone when the file name is
                // itself a rooted path.
                sampleDataFilePath = Path.Combine(this.txtSampleDataPath.Text.Trim(), this.txtSampleDataFileName.Text.Trim());

                // Instantiate the Sample Datamanager object
                sampleDataMgr = new AgtVoySampleDataMgr.AgtVoySampleDataMgr();
                if (sampleDataMgr == null)
                {
                    throw new System.ArgumentNullException(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties.Resources.IDS_ERR_SMPDATAMGR_FAILED);
                }
                // Launch the data analyis app specifying the data file specified.
                sampleDataMgr.LaunchDataAnalysis(sampleDataFilePath);

                TraceMe.TraceInfo(TraceLevel.Verbose, "SampleRunControl.btnViewData_Click", "Data analysis lauched.");
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Verbose, "SampleRunControl.btnViewData_Click", ex);
                // Errors, including a failed launch, are shown through the shared error display
                // and not rethrown.
                AgtVoyDisplayErrorMessage.Show(ex);
            }
            finally
            {
                sampleDataMgr = null;
                TraceMe.Exit(TraceLevel.Verbose, "SampleRunControl::btnViewData_Click");
            }
        }

        /// <summary>
        /// Reacts to an edited value in the Parameter Value column. A RunType row switches
        /// sample-position validation on or off. A tagged cell gets a numeric check, and other
        /// cells go through ValidateGridColumn before the result is written to m_sampleInfoManager
        /// under the row's Name. Exceptions, including a null cell value reaching ToString, are
        /// traced and swallowed.
        /// </summary>
        private void ultraGridSampleView_AfterCellUpdate(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            TraceMe.Entry(TraceLevel.Verbose, "SampleRunControl.ultraGridSampleView_AfterCellUpdate");
            try
            {
                if (String.Equals(Convert.ToString(e.Cell.Column.Key, CultureInfo.CurrentCulture), "Parameter Value", StringComparison.OrdinalIgnoreCase))
                {
                    // Validate RunType
                    if (String.Equals(e.Cell.Row.Cells["Name"].Text, "RunType", StringComparison.OrdinalIgnoreCase))
                    {
                        // LC Only Run and Standard Run turn sample-position validation back on.
                        // Removing the handler before adding it keeps a single
                        // cbSamplePosition_TextChanged subscription however often this runs,
                        // because removing a delegate that is not attached does nothing.
                        if (String.Equals(e.Cell.Text, "LC Only Run", StringComparison.OrdinalIgnoreCase) || String.Equals(e.Cell.Text, "Standard Run", StringComparison.OrdinalIgnoreCase))
                        {
                            //Register for TextChanged Event Handler in cbSampleposition object.
                            cbSamplePosition.TextChanged -= new EventHandler(cbSamplePosition_TextChanged);
                            cbSamplePosition.TextChanged += new EventHandler(cbSamplePosition_TextChanged);
                            m_doNotValidateSamplePosition = false;
                        }
                        else if (String.Equals(e.Cell.Text, "Manual Run", StringComparison.OrdinalIgnoreCase) || String.Equals(e.Cell.Text, "External Run"))
                        {
                            // Manual Run and External Run turn validation off, detach the
                            // TextChanged handler and clear any icon already on the position box.
                            // Other run types leave both as they are.
                            m_doNotValidateSamplePosition = true;
                            cbSamplePosition.TextChanged -= new EventHandler(cbSamplePosition_TextChanged);
                            m_agtVoyErrorProvider.ClearIcons(cbSamplePosition);
                        }
                    }
                    // The row's Name identifies the parameter and becomes the column key passed to
                    // m_sampleInfoManager. The entered value is read from the cell's Value, not
                    // its display text.
                    string paraColumnKeyValue = e.Cell.Row.Cells["Name"].Value.ToString();
                    string paraColumnValueTyped = e.Cell.Value.ToString();

                    // Get the sample info (container for var length params)
                    DataRowView drv = (DataRowView)e.Cell.Row.ListObject;

                    // A tagged cell is handled by its tag only. With any tag other than "5", this
                    // handler neither validates nor stores the value.
                    if (e.Cell.Tag != null)
                    {
                        string valueListKey = e.Cell.Tag.ToString();

                        if (String.Equals(valueListKey, "5", StringComparison.OrdinalIgnoreCase))
                        {
                            if (AgtVoyUtilities.CheckForNumericOnly(paraColumnValueTyped) == false)
                            {
                                // A non-numeric entry marks column 1 of the bound row with an
                                // error and is not sent to m_sampleInfoManager. A numeric entry
                                // first clears every error on the row and is then stored.
                                drv.Row.SetColumnError(1, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties.Resources.IDS_ERR_NUMERIC_ONLY);
                            }
                            else
                            {
                                //Clear Errors if set any previously.
                                drv.Row.ClearErrors();
                                
                                // Update method on the pane with the newly selected value
                                m_sampleInfoManager.UpdateColumnValue(paraColumnKeyValue, paraColumnValueTyped);
                            }
                        }
                    }
                    else
                    {
                        // For a configured device column, the stored extension value is looked up.
                        // When it equals the DefaultValue_AsMethod resource and differs, ignoring
                        // case, from what was typed, the cell is reset to that value.
                        if (m_sampleInfoManager.DeviceColumnMgr.IsConfiguredColumn(paraColumnKeyValue) == true)
                        {
                            // Set Injection volume in edit box if Method is selected in grid.
                            string sampleExtInjVolValue = m_sampleInfoManager.GetSampleExtensionsColumnValue(paraColumnKeyValue, paraColumnValueTyped);
                            if (String.Equals(sampleExtInjVolValue, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties.Resources.DefaultValue_AsMethod, StringComparison.OrdinalIgnoreCase) == true && !String.Equals(paraColumnValueTyped, sampleExtInjVolValue, StringComparison.OrdinalIgnoreCase))
                            {
                                e.Cell.Value = sampleExtInjVolValue;
                            }
                        }

                        // ValidateGridColumn decides what is actually stored: whatever it returns
                        // in validValue, which may differ from the typed text, is what
                        // m_sampleInfoManager receives.
                        string validValue = string.Empty;
                        ValidateGridColumn(paraColumnKeyValue, paraColumnValueTyped, drv, out validValue);                        
                        m_sampleInfoManager.UpdateColumnValue(paraColumnKeyValue, validValue);
                    }
                }
            }
            catch (System.Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Verbose, "SampleRunControl.ultraGridSampleView_AfterCellUpdate", ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, "SampleRunControl.ultraGridSampleView_AfterCellUpdate");
            }
        }

        /// <summary>
        /// Handles a pick from a cell's drop-down list. It applies the same RunType switch as
        /// AfterCellUpdate, then maps the chosen display text to its stored key and writes that key
        /// to m_sampleInfoManager. Exceptions are traced and swallowed.
        /// </summary>
        private void ultraGridSampleView_AfterCellListCloseUp(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            TraceMe.Entry(TraceLevel.Verbose, "SampleRunControl.ultraGridSampleView_AfterCellListCloseUp");
            try
            {
                if (String.Equals(Convert.ToString(e.Cell.Column.Key, CultureInfo.CurrentCulture), "Parameter Value", StringComparison.OrdinalIgnoreCase))
                {
                    // Validate RunType
                    if (String.Equals(e.Cell.Row.Cells["Name"].Text, "RunType", StringComparison.OrdinalIgnoreCase))
                    {
                        // Same run-type switch as in AfterCellUpdate, applied when the value comes
                        // from the drop-down list.
                        if (String.Equals(e.Cell.Text, "LC Only Run", StringComparison.OrdinalIgnoreCase) || String.Equals(e.Cell.Text, "Standard Run", StringComparison.OrdinalIgnoreCase))
                        {
                            //Register for TextChanged Event Handler in cbSampleposition object.
                            cbSamplePosition.TextChanged += new EventHandler(cbSamplePosition_TextChanged);
                            m_doNotValidateSamplePosition = false;
                        }
                        else if (String.Equals(e.Cell.Text, "Manual Run", StringComparison.OrdinalIgnoreCase) || String.Equals(e.Cell.Text, "External Run"))
                        {
                            m_doNotValidateSamplePosition = true;
                            cbSamplePosition.TextChanged -= new EventHandler(cbSamplePosition_TextChanged);
                            m_agtVoyErrorProvider.ClearIcons(cbSamplePosition);
                        }
                    }
                    string paraColumnKeyValue = e.Cell.Row.Cells["Name"].Value.ToString();
                    if (e.Cell.ValueList != null)
                    {
                        // Update the the map (recently selected method) in the sample info manager.
                        string selectedDisplayValue = e.Cell.ValueList.GetValue(e.Cell.ValueList.SelectedItemIndex).ToString();
                        // The lookup runs against the table behind
                        // m_dropdownForTableMethodRunType, matching the Key column to the display
                        // text. Single quotes are doubled for the filter syntax, so A'B becomes
                        // Key='A''B'.
                        DataRow[] filteredDataRows = (m_dropdownForTableMethodRunType.DataSource as DataView).Table.Select("Key='" + selectedDisplayValue.Replace("'", "''") + "'");
                        if (filteredDataRows != null && filteredDataRows.Length > 0)
                        {
                            // The second item of the first matching row is the value stored; with
                            // no matching row nothing is updated.
                            string selectedKeyValue = filteredDataRows[0].ItemArray[1].ToString();
                            m_sampleInfoManager.UpdateColumnValue(paraColumnKeyValue, selectedKeyValue);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Info, "SampleRunControl.ultraGridSampleView_AfterCellListCloseUp", ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, "SampleRunControl.ultraGridSampleView_AfterCellListCloseUp");
            }
        }

        /// <summary>
        /// Only the Enter character triggers the extra next-row action. e.Handled is not set, so
        /// the grid still receives every key.
        /// </summary>
        private void ultraGridSampleView_KeyPress(Object sender, KeyPressEventArgs e)
        {
            try
            {
                TraceMe.Entry(TraceLevel.Error, "SampleRunControl.ultraGridSampleView_KeyPress");
                if (e.KeyChar == '\r')
                {
                    //// EIR 2183 Bypass entering in the Infragistics text area of "Tab" Cell
                    //// Fix is to capture the Return key and do not perform any action 
                    //// that is allowed in the grid i.e. advance cursor 
                    //// prevents text from being entered in the Tab cell.
                    ultraGridSampleView.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.NextRow);
                }
            }
            catch (System.Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Error, "SampleRunControl.ultraGridSampleView_KeyPress", ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Error, "SampleRunControl.ultraGridSampleView_KeyPress");
            }
        }

        /// <summary>
        /// e.Cancel is never set, and any exception from AppendDataFileExtension is only traced, so
        /// this handler never stops focus from leaving the box.
        /// </summary>
        private void txtSampleDataFileName_Validating(object sender, CancelEventArgs e)
        {
            string _methodName = "SampleRunControl.txtSampleDataFileName_Validating";
            TraceMe.Entry(TraceLevel.Error, _methodName);
            try
            {
                this.AppendDataFileExtension();
            }
            catch (System.Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Error, _methodName, ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Error, _methodName);
            }
        }

        /// <summary>
        /// Appends the file extension, if DataFileName dos not have as ".D"
        /// </summary>
        private void AppendDataFileExtension()
        {
            string _methodName = "SampleRunControl.AppendDataFileExtension";
            TraceMe.Entry(TraceLevel.Info, _methodName);
            try
            {
                // Worked cases: "Sample1" becomes "Sample1.d", and "Sample1.D" is kept because the
                // comparison ignores case. "Sample1.txt" becomes "Sample1.txt.d", since only a .d
                // extension counts.
                string fileNameExt = Path.GetExtension(this.txtSampleDataFileName.Text.Trim());
                // If the Data file name does not have the .d extension, 
                // then we have to add the .d extension to the data file name.
                if (!fileNameExt.Equals(".d", StringComparison.OrdinalIgnoreCase))
                {
                    // Empty text, or a name starting with a dot, gets an information icon instead
                    // of an extension. These two checks use the untrimmed text, while the
                    // extension test above trims it.
                    if (!(String.IsNullOrEmpty(this.txtSampleDataFileName.Text) || this.txtSampleDataFileName.Text.StartsWith(".", StringComparison.Ordinal)))
                    {
                        this.txtSampleDataFileName.Text += ".d";
                    }
                    else
                    {
                        // if the selected file extension is invalid, keep validation message in error provider instead of OpenFileDialog.
                        this.m_agtVoyErrorProvider.SetErrorIcon(AgtVoySystemHelper.NotificationType.Information, this.txtSampleDataFileName, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties.Resources.IDS_STR_DATAFILE_NAMENOTVALID);
                    }
                }
            }
            catch (System.Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Info, _methodName, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, _methodName);
            }
        }

        private void txtSampleComments_TextChanged(object sender, System.EventArgs e)
        {
            // Every text change writes the whole comment text to the Comment column.
            m_sampleInfoManager.UpdateColumnValue("Comment", txtSampleComments.Text);
        }

        private void cbSampleAutoIncrement_CheckedChanged(object sender, System.EventArgs e)
        {
            // Stored through Boolean.ToString, so the value is "True" or "False".
            m_sampleInfoManager.UpdateColumnValue("AutoIncr", cbSampleAutoIncrement.Checked.ToString());
        }

        /// <summary>
        /// Rewrites a plain integer typed into the position box as a formatted position string;
        /// text that does not parse as Int32 is left as typed. The format depends on the module
        /// found in m_moduleTypes for m_samplerDeviceID.
        /// </summary>
        private void cbSamplePosition_Validating(object sender, CancelEventArgs e)
        {
            string _methodName = "SampleRunControl.cbSamplePosition_Validating";
            TraceMe.Entry(TraceLevel.Info, _methodName);
            try
            {
                int samplePosition;
                bool result = Int32.TryParse(this.cbSamplePosition.Text, out samplePosition);

                if (result)
                {
                    if (!string.IsNullOrEmpty(m_samplerDeviceID))
                    {
                        IVoyRCModuleType moduletype = null;
                        bool ret = m_moduleTypes.TryGetValue(m_samplerDeviceID, out moduletype);

                        // For a module whose AutoConfigID is "9", only a one-character entry is
                        // formatted with the CE_Sample_Position_Prefix resource, so "7" is
                        // reformatted while "12" is kept. A missing module or any other ID uses
                        // the IDS_VIAL_SAMPLE_POSITION format.
                        if (moduletype != null && string.Equals(moduletype.AutoConfigID, "9", StringComparison.OrdinalIgnoreCase))
                        {
                            
                            if (this.cbSamplePosition.Text.Length == 1)
                            {
                                this.cbSamplePosition.Text = string.Format(CultureInfo.InvariantCulture, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties.Resources.CE_Sample_Position_Prefix, samplePosition);
                            }

                        }
                        else
                        {
                            this.cbSamplePosition.Text = string.Format(CultureInfo.InvariantCulture, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties.Resources.IDS_VIAL_SAMPLE_POSITION, samplePosition);
                        }
                    }
                    else
                    {
                        // Without a sampler device ID the vial format is used as well.
                        this.cbSamplePosition.Text = string.Format(CultureInfo.InvariantCulture, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties.Resources.IDS_VIAL_SAMPLE_POSITION, samplePosition);
                    }
                }
            }
            catch (System.Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Info, _methodName, ex);
                // Unlike txtSampleDataFileName_Validating, this handler rethrows exceptions to the
                // caller after tracing them.
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Error, _methodName);
            }
        }

        #region Interpaper methods

        /// <summary>
        /// Releases the com object.
        /// </summary>
        /// <param name="comObject">The com object.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        private static void ReleaseComObject(object comObject)
        {
            // Null and non-COM objects are skipped, so callers may pass whatever they hold. A COM
            // object has its runtime callable wrapper reference count decremented once.
            if (comObject == null || !Marshal.IsComObject(comObject))
            {
                return;
            }

            Marshal.ReleaseComObject(comObject);
        }

        /// <summary>
        /// Determines whether [is console worklist running].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is console worklist running]; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private bool IsConsoleWorklistRunning()
        {
            TraceMe.Entry(TraceLevel.Warning, "SampleRunControl.IsConsoleWorklistRunning");
            
            // Declared outside the try so the finally can release the window factory COM object
            // even when a call throws.
            object windowFactory = null;

            try
            {
                windowFactory = this.GetWDM();

                if (windowFactory != null && m_pWklsEng != null)
                {
                    // The engine is asked about this console's worklist, identified by the window
                    // factory, only while it reports that it is running at all; otherwise the
                    // result is false.
                    if (m_pWklsEng.IsRunning())
                    {
                        this.m_isConsoleWorklistRunning = this.m_pWklsEng.IsThisWorklistRunning(windowFactory);
                    }
                    else
                    {
                        this.m_isConsoleWorklistRunning = false;
                    }
                }
                else
                {
                    this.m_isConsoleWorklistRunning = false;
                }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // A COMException leaves m_isConsoleWorklistRunning at its previous value, and that
                // cached value is returned. Other exceptions propagate after the finally runs.
                TraceMe.TraceException(TraceLevel.Info, "SampleRunControl.IsConsoleWorklistRunning", ex);
            }
            finally
            {
                ReleaseComObject(windowFactory);

                TraceMe.Exit(TraceLevel.Warning, "SampleRunControl.IsConsoleWorklistRunning");
            }

            return this.m_isConsoleWorklistRunning;
        }
        #endregion

        #region worklist sample run monitor
        /// <summary>
        /// Determines whether [is console sample running].        
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is console sample running]; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private bool IsConsoleSampleRunning()
        {
            TraceMe.Entry(TraceLevel.Warning, "SampleRunControl.IsConsoleSampleRunning");
            object windowFactory = null;
            try
            {
                // determine if sample is running
                if (this.m_wklsEng == null)
                {
                    return false;
                }

                object sampleIdentifier;                
                string sampleInfo;
                ((AgtVoyWklsEngLib.IAgtVoyWklsEng)this.m_wklsEng).GetCurrentAcquisitionSampleInfo2(out sampleIdentifier, out sampleInfo);

                // This code is scanning for null the value being returned an exit flag. This can happen 
                // when sample prep is being performed. To assist with situation where the console is opened
                // while that are not performing an acquisition, mssing sample info items are assumed to be
                // null by default.  If a sample info identifier is missing and the header data is not
                // an empty string, the acquisition is assumed to be running.
                if (sampleIdentifier == null)
                {
                    return !string.IsNullOrEmpty(sampleInfo);
                }

                // A non-null identifier counts as running only when its text parses as the integer
                // -1. "-1" gives true, while "3" or non-numeric text gives false.
                string sampleRunningStatus = sampleIdentifier.ToString();
                int result;

                if (int.TryParse(sampleRunningStatus, out result) && (result == -1))
                {
                    return true;
                }

                return false;
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // COM failures are traced and treated as not running.
                TraceMe.TraceException(TraceLevel.Info, "SampleRunControl.IsConsoleSampleRunning", ex);
                return false;
            }
            finally
            {
                ReleaseComObject(windowFactory);

                TraceMe.Exit(TraceLevel.Warning, "SampleRunControl.IsConsoleSampleRunning");
            }
        }
        #endregion

        /// <summary>
        /// Checks the data path when focus leaves the box. Empty and unrooted paths get information
        /// icons, a missing drive-letter path may be created once the user agrees, and an existing
        /// drive-letter path clears the icons. A rooted path without ":\", such as "\Data", matches
        /// no branch and leaves any icons as they are.
        /// </summary>
        private void txtSampleDataPath_Leave(object sender, EventArgs e)
        {
            string _methodName = "SampleRunControl.txtSampleDataPath_Leave";
            TraceMe.Entry(TraceLevel.Info, _methodName);
            try
            {
                string dataFilePath = this.txtSampleDataPath.Text.Trim();

                //Check for valid data file path
                if (String.IsNullOrEmpty(dataFilePath))
                {
                    this.m_agtVoyErrorProvider.SetErrorIcon(AgtVoySystemHelper.NotificationType.Information, this.txtSampleDataPath, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties.Resources.IDS_STR_EMPTY_DATA_FILE_PATH_NOT_ALLOWED);
                }
                else if (!Path.IsPathRooted(dataFilePath))
                {
                    this.m_agtVoyErrorProvider.SetErrorIcon(AgtVoySystemHelper.NotificationType.Information, this.txtSampleDataPath, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties.Resources.IDS_ERR_INVALID_DATA_PATH);
                }
                else if (!Directory.Exists(dataFilePath) && dataFilePath.Contains(":\\"))
                {
                    // Only OK creates the directory; Cancel leaves the path and its icons
                    // unchanged.
                    if (DialogResult.OK == AgtVoyMessageBox.ShowQuestion(this, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties.Resources.IDS_STR_DATA_FILE_PATH_DOES_NOT_EXISTS, MessageBoxButtons.OKCancel))
                    {
                        // Each failure formats the same error resource with a different hint.
                        // PathTooLongException is caught before IOException because it derives
                        // from it, and the final catch takes anything else.
                        try
                        {
                            Directory.CreateDirectory(dataFilePath);
                        }
                        catch (UnauthorizedAccessException)
                        {
                            AgtVoyMessageBox.ShowMessage(this, String.Format(CultureInfo.InvariantCulture, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties.Resources.IDS_STR_ERROR_WHILE_CREATING_DATAFILE_PATH, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties.Resources.IDS_STR_CHECK_IF_USER_HAS_ACCESS_RIGHTS), MessageBoxIcon.Error);
                        }
                        catch (PathTooLongException)
                        {
                            AgtVoyMessageBox.ShowMessage(this, String.Format(CultureInfo.InvariantCulture, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties.Resources.IDS_STR_ERROR_WHILE_CREATING_DATAFILE_PATH, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties.Resources.IDS_STR_PATH_TOO_LONG), MessageBoxIcon.Error);
                        }
                        catch (IOException)
                        {
                            AgtVoyMessageBox.ShowMessage(this, String.Format(CultureInfo.InvariantCulture, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties.Resources.IDS_STR_ERROR_WHILE_CREATING_DATAFILE_PATH, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties.Resources.IDS_STR_CHECK_IF_DRIVE_WRITABLE), MessageBoxIcon.Error);
                        }
                        catch (Exception)
                        {
                            AgtVoyMessageBox.ShowMessage(this, String.Format(CultureInfo.InvariantCulture, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties.Resources.IDS_STR_ERROR_WHILE_CREATING_DATAFILE_PATH, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties.Resources.IDS_STR_CHECK_IF_VALID_PATH), MessageBoxIcon.Error);
                        }

                        // Revalidate data file path
                        this.ValidateDataFilePath();
                    }
                }
                else if (dataFilePath.Contains(":\\"))
                {
                    this.m_agtVoyErrorProvider.ClearIcons(this.txtSampleDataPath);
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are traced and swallowed, so leaving the box never fails.
                TraceMe.TraceException(TraceLevel.Info, _methodName, ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Error, _methodName);
            }
        }
    }
}
