/*
 * Moves a sample's values between m_sampleInfoManager and the pane's text boxes, combo boxes and
 * parameter grid, switches the pane between editable and read-only, and checks and derives inputs
 * before a run. FillSampleRunValues and RefreshGrid read stored values into the UI. When a grid
 * drop-down has no stored value, RefreshGrid also writes the first drop-down entry back to the
 * manager as the default. UpdateSamplePosition and UpdateInjVol go the other way and turn display
 * placeholders back into stored values. ValidateInputsBeforeRun combines the field checks, the
 * grid check and an error-provider scan into one result and one comma-separated message.
 * AutoIncrementDataFileName derives the next data file name and keeps its zero padding.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using System.Globalization;
using Agilent.MassSpectrometry.CommonControls.AgtFolderSelectionDialog;
using Agilent.MassSpectrometry.LCMSAcquisition.ObdeVex;
using IAgtFileSelectionDialog = Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.IBrilaVia;
using AgtDialog = Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.TallalorDialog;
using DialogMode = Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.DialogMode;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using IAgtVoyConsolePane = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePane;
using IAgtVoyConsolePaneEvents = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePaneEvents;
using IAgtVoyContext = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContext;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane
{
    /// <summary>
    /// Control used for data entry of a sample run.  Creation and prepopulation of sample data is driven by SingleRunner or by WorkListRunner.
    /// </summary>
    public sealed partial class SampleRunControl : UserControl, IAgtVoyConsolePane, IAgtVoyConsolePaneEvents, IAgtVoyContext, IVoyCommand
    {
        #region private_methods

        /// <summary>
        /// Create DataTable for Balance Override
        /// </summary>
        /// <returns>DataTable for balance override.</returns>
        private static DataTable InitializeBalanceOverrideTable()
        {
            // Static builder for the balance-override drop-down source: one string column "Key"
            // with a single row. The invariant locale keeps the table's culture-sensitive
            // behaviour the same on every user machine.
            TraceMe.Entry(TraceVerbosity.Info, "SampleRunControl.InitializeBalanceOverrideTable");

            try
            {
                // Single entry table holding the "No Override" value for the drop down.
                DataTable dt = new DataTable { Locale = System.Globalization.CultureInfo.InvariantCulture };
                // Adding a column by name alone gives it the string type, so the row value below
                // is stored as text.
                dt.Columns.Add("Key");

                // AddNew on the view makes a pending row; EndEdit below adds it to the table.
                DataRowView newRow = dt.DefaultView.AddNew();
                newRow[0] = "No Override";
                newRow.EndEdit();
                return dt;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceVerbosity.Error, "SampleRunControl.InitializeBalanceOverrideTable", ex);
                // The failure is traced and then rethrown with its stack intact, so callers still
                // see the exception.
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceVerbosity.Info, "SampleRunControl.InitializeBalanceOverrideTable");
            }
        }

        /// <summary>
        /// Fills control with values from sample info.
        /// </summary>
        private void FillSampleRunValues()
        {
            try
            {
                // Entry tracing sits inside the try, and the catch below does not rethrow, so this
                // method never throws. A failure part way through leaves the earlier fields filled
                // and the later ones at their previous text.
                TraceMe.Entry(TraceVerbosity.Info, "SampleRunControl.FillSampleRunValues");

                txtSampleComments.Text = m_sampleInfoManager.GetColumnValue(InfoType.SampleInfo, "Comment");
                txtSampleName.Text = m_sampleInfoManager.GetColumnValue(InfoType.SampleInfo, "Sample Name");

                //Settingdisplaytext according to injectionvolume.
                if (m_sampleInfoManager.GetColumnValue(InfoType.SampleInfo, "Inj Vol (µl)") == "-1")
                {
                    cbInjectionVol.Text = Properties.Resources.IDS_STR_AS_METHOD;
                }
                else
                {
                    cbInjectionVol.Text = m_sampleInfoManager.GetColumnValue(InfoType.SampleInfo, "Inj Vol (µl)");
                }

                // Setting display text based on sample position string.
                if (string.IsNullOrEmpty(m_sampleInfoManager.GetColumnValue(InfoType.SampleInfo, "Sample Position")))
                {
                    if (m_noInjection)
                    {
                        cbSamplePosition.Text = Properties.Resources.IDS_STR_NO_INJ;
                    }
                }
                else
                {
                    cbSamplePosition.Text = m_sampleInfoManager.GetColumnValue(InfoType.SampleInfo, "Sample Position");
                }

                // "Data File" holds the full path and is split across two boxes; for example,
                // "D:\Data\run0001.d" gives the name "run0001.d" and the path "D:\Data".
                txtSampleDataFileName.Text = System.IO.Path.GetFileName(m_sampleInfoManager.GetColumnValue(InfoType.SampleInfo, "Data File"));
                txtSampleDataPath.Text = System.IO.Path.GetDirectoryName(m_sampleInfoManager.GetColumnValue(InfoType.SampleInfo, "Data File"));
            }
            catch (Exception ex)
            {
                // Logged at Info level and swallowed, so a bad stored value cannot stop the pane
                // from loading.
                TraceMe.TraceException(TraceVerbosity.Info, "SampleRunControl.FillSampleRunValues", ex);
            }
            finally
            {
                TraceMe.Exit(TraceVerbosity.Info, "SampleRunControl.FillSampleRunValues");
            }
        }

        /// <summary>
        /// Makes all controls read only.
        /// </summary>
        private void MakeControlsReadOlny()
        {
            const string methodName = "SampleRunControl.MakeControlsReadOlny";
            AgtVoyTrace.TraceMe.Entry(TraceVerbosity.Error, methodName);

            try
            {
                // When called off the UI thread, the same method is queued onto the UI thread with
                // Invoke and waited for. The re-entered call finds InvokeRequired false and runs
                // the else branch, so entry and exit are traced twice in that case.
                if (this.InvokeRequired)
                {
                    DisplayControlForWkl del = new DisplayControlForWkl(MakeControlsReadOlny);
                    this.Invoke(del);
                }
                else
                {
                    txtSampleComments.Enabled = false;
                    txtSampleDataFileName.Enabled = false;
                    txtSampleDataPath.Enabled = false;
                    txtSampleName.Enabled = false;
                    btnAddColumn.Enabled = false;
                    btnBrowse.Enabled = false;
                    btnBrowseVial.Enabled = false;
                    btnDeleteColumn.Enabled = false;
                    btnDown.Enabled = false;
                    btnUp.Enabled = false;
                    btnViewData.Enabled = false;
                    cbInjectionVol.Enabled = false;
                    cbSampleAutoIncrement.Enabled = false;
                    cbSamplePosition.Enabled = false;
                    // Only the value column of the first grid band is locked. NoEdit still lets
                    // cells be activated but not changed, so rows can be selected while their
                    // values stay fixed.
                    ultraGridSampleView.DisplayLayout.Bands[0].Columns[1].CellActivation = Activation.NoEdit;
                    // The read-only state and the acquisition status display are switched together
                    // here; MakeControlsReadWrite hides them again.
                    gbAcquisitionStatus.Visible = true;
                    lblAcqStatus.Visible = true;
                }
            }
            catch (Exception excp)
            {
                AgtVoyTrace.TraceMe.TraceException(TraceVerbosity.Error, methodName, excp.ToString());
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceVerbosity.Error, methodName);
            }
        }

        /// <summary>
        /// Makes all controls read-write.
        /// </summary>
        private void MakeControlsReadWrite()
        {
            // Unlike MakeControlsReadOlny, this has no InvokeRequired check, so it must be called
            // on the UI thread.
            const string methodName = "SampleRunControl.MakeControlsReadWrite";
            AgtVoyTrace.TraceMe.Entry(TraceVerbosity.Error, methodName);

            try
            {
                txtSampleComments.Enabled = true;
                txtSampleDataFileName.Enabled = true;
                txtSampleDataPath.Enabled = true;
                txtSampleName.Enabled = true;
                btnAddColumn.Enabled = true;
                btnBrowse.Enabled = true;
                btnBrowseVial.Enabled = true;
                btnDeleteColumn.Enabled = true;
                btnDown.Enabled = true;
                btnUp.Enabled = true;
                btnViewData.Enabled = true;
                cbInjectionVol.Enabled = true;
                cbSampleAutoIncrement.Enabled = true;
                cbSamplePosition.Enabled = true;
                ultraGridSampleView.DisplayLayout.Bands[0].Columns[1].CellActivation = Activation.AllowEdit;
                gbAcquisitionStatus.Visible = false;
                lblAcqStatus.Visible = false;
                // Runs after the blanket enabling above, so whatever LockSampleRunPaneUI applies
                // for m_readOnlyMode has the last word over those settings. Moving this call
                // earlier would let the enables overwrite it.
                LockSampleRunPaneUI(m_readOnlyMode);
            }
            catch (Exception excp)
            {
                AgtVoyTrace.TraceMe.TraceException(TraceVerbosity.Error, methodName, excp.ToString());
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceVerbosity.Error, methodName);
            }
        }

        /// <summary>
        /// Handles Acquisition status.
        /// </summary>
        /// <param name="isVisible">Sets visual element for acquisition.</param>
        private void ShowAcquistionStatus(bool isVisible)
        {
            const string methodName = "SampleRunControl.ShowAcquistionStatus";
            AgtVoyTrace.TraceMe.Entry(TraceVerbosity.Error, methodName);

            try
            {
                // Changes only the status group box and label; the editability of the input
                // controls is left as it is.
                gbAcquisitionStatus.Visible = isVisible;
                lblAcqStatus.Visible = isVisible;
            }
            catch (Exception excp)
            {
                AgtVoyTrace.TraceMe.TraceException(TraceVerbosity.Error, methodName, excp);
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceVerbosity.Error, methodName);
            }
        }

        /// <summary>
        /// Fills DropDown grid, updated when method directories are update
        /// </summary>
        private void RefreshGrid()
        {
            TraceMe.Entry(TraceVerbosity.Debug, "SampleRunControl.RefreshGrid");

            try
            {
                // Each row is matched by the text in its "Name" cell, and rows whose name matches
                // no case are left untouched. Every drop-down case sets the DropDownList style so
                // only list entries can be picked, hides the list header, and sizes the list's
                // first column to the cell width.
                for (int i = 0; i < ultraGridSampleView.Rows.Count; i++)
                {
                    string paramName = ultraGridSampleView.Rows[i].Cells["Name"].Value.ToString();
                    switch (paramName)
                    {
                        case "RunType":
                            ultraGridSampleView.Rows[i].Cells[1].Style = ColumnStyle.DropDownList;
                            m_dropdownForTableMethodRunType.DisplayLayout.Bands[0].ColHeadersVisible = false;
                            ultraGridSampleView.Rows[i].Cells[1].ValueList = m_dropdownForTableMethodRunType;
                            m_dropdownForTableMethodRunType.DisplayLayout.Bands[0].Columns[0].Width = ultraGridSampleView.Rows[i].Cells[1].Width;

                            // Getting run type string enum value.
                            string runType;
                            // This enum value will be taking as an key in the dropdown to display appropriate string based upon selection.
                            runType = m_sampleInfoManager.GetColumnValue(InfoType.RunExecInfo, "RunType");

                            string displayRuntype = GetRunTypeDisplayValue(runType);
                            if (!string.IsNullOrEmpty(displayRuntype))
                            {
                                // Setting display string against index in grid.
                                ultraGridSampleView.Rows[i].Cells[1].Value = displayRuntype;

                                // Storing enum value to sample info
                                if (displayRuntype.Equals("Standard Run", StringComparison.OrdinalIgnoreCase))
                                {
                                    m_sampleInfoManager.UpdateColumnValue("RunType", "0");
                                }

                                if (displayRuntype.Equals("Manual Run", StringComparison.OrdinalIgnoreCase))
                                {
                                    m_sampleInfoManager.UpdateColumnValue("RunType", "1");
                                }

                                if (displayRuntype.Equals("External Run", StringComparison.OrdinalIgnoreCase))
                                {
                                    m_sampleInfoManager.UpdateColumnValue("RunType", "2");
                                }

                                if (displayRuntype.Equals("LC Only Run", StringComparison.OrdinalIgnoreCase))
                                {
                                    m_sampleInfoManager.UpdateColumnValue("RunType", "3");
                                }
                            }
                            else
                            {
                                // An empty display value makes the run a Standard Run in both the
                                // grid and the manager, so an unknown or missing RunType always
                                // ends up as "0".
                                ultraGridSampleView.Rows[i].Cells[1].Value = "Standard Run";
                                m_sampleInfoManager.UpdateColumnValue("RunType", "0");
                            }

                            break;

                        case "Method Type":
                            ultraGridSampleView.Rows[i].Cells[1].Style = ColumnStyle.DropDownList;
                            m_dropdownForTableMethod.DisplayLayout.Bands[0].ColHeadersVisible = false;
                            ultraGridSampleView.Rows[i].Cells[1].ValueList = m_dropdownForTableMethod;
                            m_dropdownForTableMethod.DisplayLayout.Bands[0].Columns[0].Width = ultraGridSampleView.Rows[i].Cells[1].Width;
                            string dropDownValue = m_sampleInfoManager.GetColumnValue(InfoType.SampleInfo, "Method Type");
                            if (!string.IsNullOrEmpty(dropDownValue))
                            {
                                ultraGridSampleView.Rows[i].Cells["Parameter Value"].Value = dropDownValue;
                            }
                            else
                            {
                                // With nothing stored, the first drop-down entry becomes the value
                                // and is saved to the manager, so the grid and the stored sample
                                // agree. This needs the drop-down to hold at least one row;
                                // otherwise Rows[0] throws, and the catch below traces and
                                // rethrows it.
                                ultraGridSampleView.Rows[i].Cells["Parameter Value"].Value = m_dropdownForTableMethod.Rows[0].Cells[0].Value;
                                m_sampleInfoManager.UpdateColumnValue("Method Type", m_dropdownForTableMethod.Rows[0].Cells[0].Value.ToString());
                            }

                            break;

                        case "Override DA Method":
                            // Shown as a check box that cannot be changed from this grid.
                            ultraGridSampleView.Rows[i].Cells["Parameter Value"].Style = ColumnStyle.CheckBox;
                            ultraGridSampleView.Rows[i].Cells["Parameter Value"].Activation = Activation.NoEdit;
                            break;

                        case "OperatorName":

                            // Overwritten with the logged-in user on every refresh, whatever was
                            // stored. The value is not written to the manager here, and it can be
                            // edited only while compliance is off.
                            ultraGridSampleView.Rows[i].Cells["Parameter Value"].Value = m_loggedInUser;
                            if (m_systemHelper.IsComplianceOn())
                            {
                                ultraGridSampleView.Rows[i].Cells["Parameter Value"].Activation = Activation.NoEdit;
                            }
                            else
                            {
                                ultraGridSampleView.Rows[i].Cells["Parameter Value"].Activation = Activation.AllowEdit;
                            }

                            break;

                        case "Sample Type":

                            // Same default handling as Method Type: a stored "Sample Type" wins,
                            // otherwise the first list entry is shown and saved.
                            ultraGridSampleView.Rows[i].Cells["Parameter Value"].Style = ColumnStyle.DropDownList;
                            m_dropdownForTableSampleType.DisplayLayout.Bands[0].ColHeadersVisible = false;
                            ultraGridSampleView.Rows[i].Cells["Parameter Value"].ValueList = m_dropdownForTableSampleType;
                            m_dropdownForTableSampleType.DisplayLayout.Bands[0].Columns[0].Width = ultraGridSampleView.Rows[i].Cells[1].Width;
                            string dropDownValue3 = m_sampleInfoManager.GetColumnValue(InfoType.SampleInfo, "Sample Type");
                            if (!string.IsNullOrEmpty(dropDownValue3))
                            {
                                ultraGridSampleView.Rows[i].Cells["Parameter Value"].Value = dropDownValue3;
                            }
                            else
                            {
                                ultraGridSampleView.Rows[i].Cells["Parameter Value"].Value = m_dropdownForTableSampleType.Rows[0].Cells[0].Value;
                                m_sampleInfoManager.UpdateColumnValue("Sample Type", m_dropdownForTableSampleType.Rows[0].Cells[0].Value.ToString());
                            }

                            break;

                        case "Plate Code":
                            // Same pattern for "Plate Code", but the list width is taken from the
                            // "Parameter Value" cell by name rather than by index.
                            ultraGridSampleView.Rows[i].Cells["Parameter Value"].Style = ColumnStyle.DropDownList;
                            m_dropdownForTablePlateCode.DisplayLayout.Bands[0].ColHeadersVisible = false;
                            ultraGridSampleView.Rows[i].Cells["Parameter Value"].ValueList = m_dropdownForTablePlateCode;
                            m_dropdownForTablePlateCode.DisplayLayout.Bands[0].Columns[0].Width = ultraGridSampleView.Rows[i].Cells["Parameter Value"].Width;
                            string dropDownValue2 = m_sampleInfoManager.GetColumnValue(InfoType.SampleInfo, "Plate Code");
                            if (!string.IsNullOrEmpty(dropDownValue2))
                            {
                                ultraGridSampleView.Rows[i].Cells["Parameter Value"].Value = dropDownValue2;
                            }
                            else
                            {
                                ultraGridSampleView.Rows[i].Cells["Parameter Value"].Value = m_dropdownForTablePlateCode.Rows[0].Cells[0].Value;
                                m_sampleInfoManager.UpdateColumnValue("Plate Code", m_dropdownForTablePlateCode.Rows[0].Cells[0].Value.ToString());
                            }

                            break;

                        case "Balance Override":
                            // Same pattern for "Balance Override": a stored value wins, otherwise
                            // row 0 of its drop-down is shown and saved.
                            ultraGridSampleView.Rows[i].Cells["Parameter Value"].Style = ColumnStyle.DropDownList;
                            this.m_dropdownForTableBalanceOverride.DisplayLayout.Bands[0].ColHeadersVisible = false;
                            ultraGridSampleView.Rows[i].Cells["Parameter Value"].ValueList = m_dropdownForTableBalanceOverride;
                            m_dropdownForTableBalanceOverride.DisplayLayout.Bands[0].Columns[0].Width = ultraGridSampleView.Rows[i].Cells["Parameter Value"].Width;
                            string dropDownValue4 = m_sampleInfoManager.GetColumnValue(InfoType.SampleInfo, "Balance Override");
                            if (!string.IsNullOrEmpty(dropDownValue4))
                            {
                                ultraGridSampleView.Rows[i].Cells["Parameter Value"].Value = dropDownValue4;
                            }
                            else
                            {
                                ultraGridSampleView.Rows[i].Cells["Parameter Value"].Value = m_dropdownForTableBalanceOverride.Rows[0].Cells[0].Value;
                                m_sampleInfoManager.UpdateColumnValue("Balance Override", m_dropdownForTableBalanceOverride.Rows[0].Cells[0].Value.ToString());
                            }

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceVerbosity.Debug, "SampleRunControl.RefreshGrid", ex);
                // Unlike FillSampleRunValues, grid failures are rethrown, so the caller of
                // RefreshGrid must handle them.
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceVerbosity.Debug, "SampleRunControl.RefreshGrid");
            }
        }

        /// <summary>
        /// Auto-increment sample file name.
        /// </summary>
        /// <returns>true - If file name is autoincremented else false.</returns>
        private bool AutoIncrementDataFileName()
        {
            try
            {
                TraceMe.Entry(TraceVerbosity.Info, "SampleRunControl.AutoIncrementDataFileName");

                // Stays true unless the user cancels or the number outgrows its width. Answering
                // No to the suffix question keeps the name unchanged and still returns true.
                bool isIncremented = true;

                string dataFileName = txtSampleDataFileName.Text;

                if (Path.HasExtension(dataFileName))
                {
                    // Any extension is stripped, not only ".d", and the name built below always
                    // ends in ".d"; for example, "Sample0009.d" becomes "Sample0009".
                    dataFileName = Path.GetFileNameWithoutExtension(dataFileName);
                }

                // The returned text is treated as the digits to bump. It must occur in the name
                // and parse with Convert.ToInt32; a digit run too large for an int throws
                // OverflowException, which is traced and rethrown.
                string lastNumberInDataFileName = AgtVoyUtilities.ExtractLastNumberFromValue(dataFileName);

                if (string.IsNullOrEmpty(lastNumberInDataFileName))
                {
                    DialogResult result = AgtVoyMessageBox.ShowQuestion(Parent, Properties.Resources.IDS_STR_USE_DEFAULT_SUFFIX1 + Environment.NewLine + Properties.Resources.IDS_STR_USE_DEFAULT_SUFFIX2, MessageBoxButtons.YesNoCancel);
                    switch (result)
                    {
                        case DialogResult.Yes:
                            {
                                // Yes appends a four-digit suffix, so "Blank" becomes
                                // "Blank0001.d".
                                txtSampleDataFileName.Text = dataFileName + "0001.d";
                                break;
                            }

                        case DialogResult.Cancel:
                            {
                                isIncremented = false;
                                break;
                            }
                    }
                }
                else
                {
                    // Removes the last occurrence of the digits, so "Run0009" becomes "Run" before
                    // the new number is appended.
                    string dataFileNameOnly = dataFileName.Remove(dataFileName.LastIndexOf(lastNumberInDataFileName, StringComparison.OrdinalIgnoreCase), lastNumberInDataFileName.Length);
                    int numericalValue = Convert.ToInt32(lastNumberInDataFileName, System.Globalization.CultureInfo.InvariantCulture);
                    numericalValue++;

                    string incrementedNameValue = numericalValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    // The new number is left-padded with zeros to the old width: "0009" → 10 →
                    // "0010". If it needs more digits than before, the name is not changed and
                    // false is returned: "9999" → 10000 has five digits against four, and "9" → 10
                    // has two against one.
                    if (incrementedNameValue.Length <= lastNumberInDataFileName.Length)
                    {
                        for (int i = lastNumberInDataFileName.Length - incrementedNameValue.Length; i > 0; i--)
                        {
                            incrementedNameValue = "0" + incrementedNameValue;
                        }

                        txtSampleDataFileName.Text = dataFileNameOnly + incrementedNameValue + ".d";
                    }
                    else
                    {
                        AgtVoyMessageBox.ShowMessage(this, Properties.Resources.IDS_STR_FILE_SUFFIXLIMIT, MessageBoxIcon.Information);
                        isIncremented = false;
                    }
                }

                return isIncremented;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceVerbosity.Warning, "SampleRunControl.AutoIncrementDataFileName", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceVerbosity.Info, "SampleRunControl.AutoIncrementDataFileName");
            }
        }

        /// <summary>
        /// Checks if all the field contains valid values and fetches error message to show.
        /// </summary>
        /// <param name="error">Errors to show to the user. Returns error string.</param>
        /// <returns>True, if all fields with valid inputs; false otherwise</returns>
        private bool ValidateInputsBeforeRun(out string error)
        {
            TraceMe.Entry(TraceVerbosity.Info, "SampleRunControl.ValidateInputsBeforeRun");

            try
            {
                // The return value is set by ValidateColumnsInGrid and the error-provider scan
                // below; the four field checks only add field names to error.
                bool isValid = true;

                error = string.Empty;

                if (!ValidateInjectionVolume())
                {
                    // Failed fields are joined in a fixed order (injection volume, sample
                    // position, data file name, data file path, then grid text), with CommaSpace
                    // placed only between entries. For example, a bad position and a bad path give
                    // SamplePosition + CommaSpace + DataFilePath.
                    error = error + Properties.Resources.InjectionVolume;
                }

                if (!ValidateSamplePosition())
                {
                    if (!string.IsNullOrEmpty(error))
                    {
                        error = error + Properties.Resources.CommaSpace;
                    }

                    error = error + Properties.Resources.SamplePosition;
                }

                if (!ValidateDataFileName())
                {
                    if (!string.IsNullOrEmpty(error))
                    {
                        error = error + Properties.Resources.CommaSpace;
                    }

                    error = error + Properties.Resources.DataFileName;
                }

                if (!ValidateDataFilePath())
                {
                    if (!string.IsNullOrEmpty(error))
                    {
                        error = error + Properties.Resources.CommaSpace;
                    }

                    error = error + Properties.Resources.DataFilePath;
                }

                // Runs on every call, after the name and path checks and whether or not they
                // passed.
                AppendDataFileExtension();

                string error2;
                isValid = ValidateColumnsInGrid(out error2);
                if (!string.IsNullOrEmpty(error2))
                {
                    if (!string.IsNullOrEmpty(error))
                    {
                        error = error + Properties.Resources.CommaSpace;
                    }

                    error = error + error2;
                }

                // Validates whether there are any errors in the control.
                // The controls are read first: asking the error provider can add its icon windows to them.
                foreach (Control control in new System.Collections.ArrayList(Controls))
                {
                    const NotificationType type = NotificationType.Error;
                    // Only direct child controls are checked, and the loop stops at the first one
                    // with a non-empty Error notification.
                    if (m_agtVoyErrorProvider.GetError(type, control).Length > 0)
                    {
                        isValid = false;
                        break;
                    }
                }

                return isValid;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceVerbosity.Info, "SampleRunControl.ValidateInputsBeforeRun", ex);
                // Rethrown after tracing. On that path the out parameter may hold only part of the
                // message.
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceVerbosity.Info, "SampleRunControl.ValidateInputsBeforeRun");
            }
        }

        /// <summary>
        /// Fills SamplePosition with values from cbSamplePosition
        /// </summary>
        private void UpdateSamplePosition()
        {
            string position = cbSamplePosition.Text.Trim();
            // The no-injection display text is stored as an empty position, the reverse of
            // FillSampleRunValues; any other text is stored trimmed.
            if (cbSamplePosition.Text.Equals(Properties.Resources.IDS_STR_NO_INJ, StringComparison.OrdinalIgnoreCase))
            {
                position = string.Empty;
            }

            m_sampleInfoManager.UpdateColumnValue("Sample Position", position);
        }

        /// <summary>
        /// Fills InjectionVolume with values from cbInjectionVol
        /// </summary>
        private void UpdateInjVol()
        {
            string injectionVolume = cbInjectionVol.Text.Trim();
            if (injectionVolume.Equals(Properties.Resources.IDS_STR_AS_METHOD, StringComparison.OrdinalIgnoreCase))
            {
                // The "as method" text is stored as "-1". Any other text is stored trimmed as
                // typed, with no numeric check in this method.
                injectionVolume = "-1";
            }

            m_sampleInfoManager.UpdateColumnValue("Inj Vol (µl)", injectionVolume);
        }

        /// <summary>
        /// Splits a full data file path into the name and path boxes, using the last backslash and
        /// the last ".d" (matched case-insensitively). Example: "D:\Data\run1.d" has its slash at 7
        /// and ".d" at 12, giving the name "run1.d" and the path "D:\Data". For "D:\Data.d\sub" the
        /// slash (9) follows ".d" (7), so the whole string goes to the path and the name box keeps
        /// its old text.
        /// </summary>
        private void FillSeparatedDataFilePathAndName(string dataFileName)
        {
            try
            {
                TraceMe.Entry(TraceVerbosity.Debug, "SampleRunControl.FillSeparatedDataFilePathAndName");

                if (string.IsNullOrEmpty(dataFileName))
                {
                    // Null or empty input clears both boxes.
                    txtSampleDataFileName.Text = string.Empty;
                    txtSampleDataPath.Text = string.Empty;

                    return;
                }

                int lastSlashIndex = dataFileName.LastIndexOf("\\", StringComparison.OrdinalIgnoreCase);
                int lastDDotIndex = dataFileName.LastIndexOf(".d", StringComparison.OrdinalIgnoreCase);

                // If next "\" is after the ".D", then the section file name doesn't exist.
                if (lastSlashIndex > lastDDotIndex)
                {
                    txtSampleDataPath.Text = dataFileName;
                }
                else
                {
                    // The next "\" is the different at the section name only
                    txtSampleDataFileName.Text = dataFileName.Substring(dataFileName.LastIndexOf("\\", StringComparison.OrdinalIgnoreCase) + 1);
                    // With no backslash, LastIndexOf gives -1. The name then becomes the whole
                    // string, and Math.Max turns the length into 0 so the path is empty instead of
                    // Substring throwing.
                    txtSampleDataPath.Text = dataFileName.Substring(0, Math.Max(lastSlashIndex, 0));
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceVerbosity.Debug, "SampleRunControl.FillSeparatedDataFilePathAndName", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceVerbosity.Debug, "SampleRunControl.FillSeparatedDataFilePathAndName");
            }
        }

        /// <summary>
        /// Gets the selected method Directory path from file browse dialog
        /// </summary>
        /// <param name="initMethodDir">Method Directory path.</param>
        /// <returns>Method Directory path</returns>
        private string ShowOpenMethodDialog(string initMethodDir)
        {
            try
            {
                TraceMe.Entry(TraceVerbosity.Info, "SampleRunControl.ShowOpenMethodDialog");
                if (string.IsNullOrEmpty(initMethodDir))
                {
                    // With no starting directory, the dialog opens in the "methods" folder under
                    // the customer home directory.
                    initMethodDir = System.IO.Path.Combine(m_systemHelper.GetCustomerHome(), "methods\\");
                }
                // All dialog properties are set before Initialize, which gets the open mode.
                // Multi-select is off, so at most one path comes back.
                IAgtFileSelectionDialog fileDialog = new AgtDialog();
                DAMethodFilter methodFilter = new DAMethodFilter();
                string filePath = null;

                fileDialog.AppPlugIn = methodFilter;
                fileDialog.InitialDirectory = initMethodDir;
                fileDialog.ShowSampleInformation = false;
                fileDialog.DialogTitle = Properties.Resources.OpenDAMethodTitle;
                fileDialog.AllowMultiSelect = false;
                fileDialog.Initialize(DialogMode.Open);

                // Null is returned when the dialog is cancelled or returns no usable path, so
                // callers must handle a null method directory.
                if (fileDialog.ShowDialog())
                {
                    if (fileDialog.SelectedFilePaths != null && fileDialog.SelectedFilePaths.Length > 0 &&
                        !string.IsNullOrEmpty(fileDialog.SelectedFilePaths[0]))
                    {
                        // Only the first selected path is used.
                        filePath = fileDialog.SelectedFilePaths[0];
                    }
                    else
                    {
                        TraceMe.TraceError(TraceVerbosity.Error, "SampleRunControl.ShowOpenMethodDialog", "Failed to get files from file selection dialog");
                    }
                }

                return filePath;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceVerbosity.Error, "SampleRunControl.ShowOpenMethodDialog", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceVerbosity.Info, "SampleRunControl.ShowOpenMethodDialog");
            }
        }
        #endregion private_methods
    }
}
