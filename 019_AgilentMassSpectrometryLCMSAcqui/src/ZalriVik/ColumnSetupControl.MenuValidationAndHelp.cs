/*
 * Provides the menu entry and modal launch for a column setup form, and checks the values typed
 * into its two column grids (tagged and non-tagged). The console asks GetMenuInfo for an entry,
 * then calls InvokeMenuAction, which shows the form as a modal dialog. Each cell validator reads
 * one edited cell and passes a message to SetColumnError for the bound row, or an empty message
 * when the value fits. Each validator also sets the shared m_isError flag. Serial numbers are
 * first checked for length and for being zero or empty, then checked for duplicates across both
 * grids. FillTaggedColumn sets up the Yes/No drop-down for the Tagged column, and
 * HelpRequestedEventHandler opens a help topic chosen per control.
 */
using Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using static Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.DSColumnInfo;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik
{
    public partial class ColumnSetupControl : Form, IVoyMenuInfoProvider, IVoyMenuInvoker
    {
        #region override methods

        /// <summary>
        /// Standard form disposal: the designer's component container is disposed only on an
        /// explicit Dispose, not from the finalizer, and the base Form always runs its own cleanup
        /// afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Public interface

        /// <summary>
        /// Builds the menu entry only for the "ColumnSetup" menu in the "Console" application,
        /// matched without regard to case. For example, "columnsetup" with "CONSOLE" still matches.
        /// Any other pair makes the method throw.
        /// </summary>
        public IMenuInfo GetMenuInfo(string menuId, string applicationId)
        {
            string fName = "ColumnSetupControl.GetMenuInfo";
            TraceMe.Entry(TraceConstants.Level.FuncExit, fName);
            try
            {
                // Both ids must match. A matching menu id under another application still falls
                // through to the exception below.
                if (string.Equals(menuId, "ColumnSetup", StringComparison.OrdinalIgnoreCase) && string.Equals(applicationId, "Console", StringComparison.OrdinalIgnoreCase))
                {
                    // The entry is created enabled, with its title and tooltip taken from the
                    // resource strings, so the visible text follows the current UI culture.
                    IMenuInfo menuInfo = new MenuInfo("ColumnSetup", Resources.MenuTitle);
                    menuInfo.Enabled = true;
                    menuInfo.ToolTip = Resources.MenuToolTip;
                    return menuInfo;
                }
                else
                {
                    // A plain Exception signals an unsupported menu or application. The catch
                    // below traces it and rethrows it to the caller unchanged.
                    throw new System.Exception();
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceConstants.Level.FuncExit, fName, e.ToString());
                throw;
            }
            finally
            {
                /// Log exit
                TraceMe.Exit(TraceConstants.Level.FuncExit, fName);
            }
        }

        /// <summary>
        /// Invokes the workflow step for the corresponding workflow step ID
        /// </summary>
        /// <param name="menuId"></param>
        /// <param name="applicationId"></param>
        public void InvokeMenuAction(string menuId, string applicationId)
        {
            // The menu and application ids are not checked here. Any call opens the same dialog.
            string fName = "ColumnSetupControl.InvokeMenuAction";
            TraceMe.Entry(TraceConstants.Level.FuncExit, fName);
            try
            {
                // The cursor is reset before the dialog opens, so a wait cursor left by the caller
                // does not stay over the form.
                Cursor.Current = Cursors.Default;
                // ShowDialog is modal and blocks this call until the user closes the form.
                // Exceptions raised while the dialog is open are traced and rethrown.
                ShowDialog();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceConstants.Level.FuncExit, fName, ex.ToString());
                throw;
            }
            finally
            {  /// Log exit
                TraceMe.Exit(TraceConstants.Level.FuncExit, fName);
            }
        }

        #endregion

        #region Validation

        /// <summary>
        /// Validates the column length
        /// Check for negative,if -Ve then throws error 
        /// Check for more than 300, if more than 300 throws error
        /// </summary>
        /// <param name="e"></param>
        private void ValidateColumnLength(CellEventArgs e)
        {
            string fName = "ColumnSetupControl.ValidateColumnLength";
            TraceMe.Entry(TraceConstants.Level.Events, fName);
            try
            {
                // The grid row's ListObject is the DataRowView it is bound to, so the error is
                // written on the data row and shown by the grid for that cell's column key.
                DataRowView dataRow = e.Cell.Row.ListObject as DataRowView;
                Double CellValue = Convert.ToDouble(e.Cell.Value);

                // The bounds are inclusive. For example, 300.0 passes and 300.1 fails, and 0.0
                // passes while -0.1 gets the negative-value message.
                if (CellValue > 300.0)
                {
                    SetColumnError(dataRow, e.Cell.Column.Key, Resources.Column_Length_Value_Error);
                    m_isError = true;
                }
                else if (CellValue < 0.0)
                {
                    SetColumnError(dataRow, e.Cell.Column.Key, Resources.Negative_Error);
                    m_isError = true;
                }
                else
                {
                    // A valid value clears the flag, even if an earlier cell set it. The flag
                    // therefore shows only the most recent validation.
                    SetColumnError(dataRow, e.Cell.Column.Key, string.Empty);
                    m_isError = false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceConstants.Level.Events, fName, ex.ToString());
                // Conversion failures are reported on the same cell, with the exception text as
                // the error message, and they mark the form as in error.
                DataRowView dataRow = e.Cell.Row.ListObject as DataRowView;
                SetColumnError(dataRow, e.Cell.Column.Key, ex.Message);
                m_isError = true;
            }
            finally
            {
                TraceMe.Exit(TraceConstants.Level.Events, fName);
            }
        }

        /// <summary>
        /// Validates the maximum value of column pH
        /// Checks for negative, if so throws error
        /// Checks for more than 14, if more than 14 throws error
        /// </summary>
        /// <param name="e"></param>
        private void ValidateMaxpH(CellEventArgs e)
        {
            string fName = "ColumnSetupControl.ValidateMaxpH";
            TraceMe.Entry(TraceConstants.Level.Events, fName);
            try
            {
                DataRowView dataRow = e.Cell.Row.ListObject as DataRowView;
                Double CellValue = Convert.ToDouble(e.Cell.Value);
                

                // The pH range is 0 to 14, both ends included. For example, 14 passes and 14.5
                // gets the pH message.
                if (CellValue > 14.0)
                {
                    SetColumnError(dataRow, e.Cell.Column.Key, Resources.Max_PH_Value_Error);
                    m_isError = true;
                }
                else if (CellValue < 0.0)
                {
                    SetColumnError(dataRow, e.Cell.Column.Key, Resources.Negative_Error);
                    m_isError = true;
                }
                else
                {
                    SetColumnError(dataRow, e.Cell.Column.Key, string.Empty);
                    m_isError = false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceConstants.Level.Events, fName, ex.ToString());
                DataRowView dataRow = e.Cell.Row.ListObject as DataRowView;
                SetColumnError(dataRow, e.Cell.Column.Key, ex.Message);
                m_isError = true;
            }
            finally
            {
                /// Log exit
                TraceMe.Exit(TraceConstants.Level.Events, fName);
            }
        }

        /// <summary>
        /// Validates the Maximum value of column temperature
        /// Checks for negative value, if so throws error
        /// Checks for more than 100, if more than 100 throws error
        /// </summary>
        /// <param name="e"></param>
        private void ValidateMaxTemperature(CellEventArgs e)
        {
            string fName = "ColumnSetupControl.ValidateMaxTemperature";
            TraceMe.Entry(TraceConstants.Level.Events, fName);
            try
            {
                DataRowView dataRow = e.Cell.Row.ListObject as DataRowView;
                Double CellValue = Convert.ToDouble(e.Cell.Value);
                // The temperature range is 0 to 100, both ends included. For example, 100 passes
                // and 100.01 fails.
                if (CellValue > 100.0)
                {
                    SetColumnError(dataRow, e.Cell.Column.Key, Resources.Max_Temp_Value_Error);
                    m_isError = true;
                }
                else if (CellValue < 0.0)
                {
                    SetColumnError(dataRow, e.Cell.Column.Key, Resources.Negative_Error);
                    m_isError = true;
                }
                else
                {
                    SetColumnError(dataRow, e.Cell.Column.Key, string.Empty);
                    m_isError = false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceConstants.Level.Events, fName, ex.ToString());
                DataRowView dataRow = e.Cell.Row.ListObject as DataRowView;
                SetColumnError(dataRow, e.Cell.Column.Key, ex.Message);
                m_isError = true;
            }
            finally
            {
                /// Log exit
                TraceMe.Exit(TraceConstants.Level.Events, fName);
            }
        }

        /// <summary>
        /// Validates the maximum value of column pressure
        /// Checks for negative value, if so throws error
        /// Checks for more than 1200, if more than 1200 throws error
        /// </summary>
        /// <param name="e"></param>
        private void ValidateMaxPressure(CellEventArgs e)
        {
            string fName = "ColumnSetupControl.ValidateMaxPressure";
            TraceMe.Entry(TraceConstants.Level.Events, fName);
            try
            {
                DataRowView dataRow = e.Cell.Row.ListObject as DataRowView;
                Double CellValue = Convert.ToDouble(e.Cell.Value);
                // The pressure range is 0 to 1200, both ends included. For example, 1200 passes
                // and 1201 gets the pressure message.
                if (CellValue > 1200.0)
                {
                    SetColumnError(dataRow, e.Cell.Column.Key, Resources.Max_Press_Value_Error);
                    m_isError = true;
                }
                else if (CellValue < 0.0)
                {
                    SetColumnError(dataRow, e.Cell.Column.Key, Resources.Negative_Error);
                    m_isError = true;
                }
                else
                {
                    SetColumnError(dataRow, e.Cell.Column.Key, string.Empty);
                    m_isError = false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceConstants.Level.Events, fName, ex.ToString());
                DataRowView dataRow = e.Cell.Row.ListObject as DataRowView;
                SetColumnError(dataRow, e.Cell.Column.Key, ex.Message);
                m_isError = true;
            }
            finally
            {
                /// Log exit
                TraceMe.Exit(TraceConstants.Level.Events, fName);
            }
        }

        /// <summary>
        /// Validates the maximum value of injection count of column
        /// Checks for negative value, if so throws error
        /// Checks for more than 64000, if more than 64000 throws error
        /// </summary>
        /// <param name="e"></param>
        private void ValidateNoOfInjections(CellEventArgs e)
        {
            string fName = "ColumnSetupControl.ValidateMaxPressure";
            TraceMe.Entry(TraceConstants.Level.Events, fName);
            try
            {
                DataRowView dataRow = e.Cell.Row.ListObject as DataRowView;
                // The injection count is converted to double, so a fraction such as 12.5 passes
                // the range check. The range is 0 to 64000, both ends included.
                Double CellValue = Convert.ToDouble(e.Cell.Value);
                if (CellValue > 64000.0)
                {
                    SetColumnError(dataRow, e.Cell.Column.Key, Resources.Injection_Count_Value_Error);
                    m_isError = true;
                }
                else if (CellValue < 0.0)
                {
                    SetColumnError(dataRow, e.Cell.Column.Key, Resources.Negative_Error);
                    m_isError = true;
                }
                else
                {
                    SetColumnError(dataRow, e.Cell.Column.Key, string.Empty);
                    m_isError = false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceConstants.Level.Events, fName, ex.ToString());
                DataRowView dataRow = e.Cell.Row.ListObject as DataRowView;
                SetColumnError(dataRow, e.Cell.Column.Key, ex.Message);
                m_isError = true;
            }
            finally
            {
                /// Log exit
                TraceMe.Exit(TraceConstants.Level.Events, fName);
            }
        }

        /// <summary>
        /// Validates the comment of column
        /// Checks for comment length, if more than 16 characters throws error
        /// </summary>
        /// <param name="e"></param>
        private void ValidateComment(CellEventArgs e)
        {
            string fName = "ColumnSetupControl.ValidateComment";
            TraceMe.Entry(TraceConstants.Level.Events, fName);
            try
            {
                DataRowView dataRow = e.Cell.Row.ListObject as DataRowView;
                // The comment may have up to 16 characters. For example, a 16-character text
                // passes and a 17-character text fails. A null cell value makes ToString throw,
                // which the catch turns into a cell error.
                if (e.Cell.Value.ToString().Length > 16)
                {
                    SetColumnError(dataRow, e.Cell.Column.Key, Resources.Comment_Length_Error);
                    m_isError = true;
                }
                else
                {
                    SetColumnError(dataRow, e.Cell.Column.Key, string.Empty);
                    m_isError = false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceConstants.Level.Events, fName, ex.ToString());
                DataRowView dataRow = e.Cell.Row.ListObject as DataRowView;
                SetColumnError(dataRow, e.Cell.Column.Key, ex.Message);
                m_isError = true;
            }
            finally
            {
                /// Log exit
                TraceMe.Exit(TraceConstants.Level.Events, fName);
            }
        }

        /// <summary>
        /// Validates the BatchNumber of the column
        /// checks for BatchNumber length, if more than 8 characters, throws error
        /// </summary>
        /// <param name="e"></param>
        private void ValidateBatchNumber(CellEventArgs e)
        {
            string fName = "ColumnSetupControl.ValidateBatchNumber";
            TraceMe.Entry(TraceConstants.Level.Events, fName);
            try
            {
                DataRowView dataRow = e.Cell.Row.ListObject as DataRowView;
                // The batch number may have up to 8 characters. An empty value has length 0 and
                // passes.
                if (e.Cell.Value.ToString().Length > 8)
                {
                    SetColumnError(dataRow, e.Cell.Column.Key, Resources.Batch_Lenght_Error);
                    m_isError = true;
                }
                else
                {
                    SetColumnError(dataRow, e.Cell.Column.Key, string.Empty);
                    m_isError = false;
                }
            }
            catch (Exception ex)
            {
                // A failure is shown on the cell with the exception text. In this handler the
                // shared flag is set to false afterwards.
                TraceMe.TraceException(TraceConstants.Level.Events, fName, ex.ToString());
                DataRowView dataRow = e.Cell.Row.ListObject as DataRowView;
                SetColumnError(dataRow, e.Cell.Column.Key, ex.Message);
                m_isError = false;
            }
            finally
            {
                /// Log exit
                TraceMe.Exit(TraceConstants.Level.Events, fName);
            }
        }

        /// <summary>
        /// Validates the product number of the given column
        /// checks for Product Number, if more than 12 characters throws error
        /// </summary>
        /// <param name="e"></param>
        private void ValidateProductNumber(CellEventArgs e)
        {
            string fName = "ColumnSetupControl.ValidateProductNumber";
            TraceMe.Entry(TraceConstants.Level.Events, fName);
            try
            {
                DataRowView dataRow = e.Cell.Row.ListObject as DataRowView;
                // The product number may have up to 12 characters. For example, 12 characters pass
                // and 13 fail.
                if (e.Cell.Value.ToString().Length > 12)
                {
                    SetColumnError(dataRow, e.Cell.Column.Key, Resources.Product_Number_Length_Error);
                    m_isError = true;
                }
                else
                {
                    SetColumnError(dataRow, e.Cell.Column.Key, string.Empty);
                    m_isError = false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceConstants.Level.Events, fName, ex.ToString());
                DataRowView dataRow = e.Cell.Row.ListObject as DataRowView;
                SetColumnError(dataRow, e.Cell.Column.Key, ex.Message);
                m_isError = false;
            }
            finally
            {
                /// Log exit
                TraceMe.Exit(TraceConstants.Level.Events, fName);
            }
        }

        /// <summary>
        /// Validates the description of the column
        /// checks for description, if more than 16 characters, throws error
        /// </summary>
        /// <param name="e"></param>
        private void ValidateDescription(CellEventArgs e)
        {
            string fName = "ColumnSetupControl.ValidateDescription";
            TraceMe.Entry(TraceConstants.Level.Events, fName);
            try
            {
                DataRowView dataRow = e.Cell.Row.ListObject as DataRowView;
                // The description uses the same 16-character limit as the comment, with its own
                // resource message.
                if (e.Cell.Value.ToString().Length > 16)
                {
                    SetColumnError(dataRow, e.Cell.Column.Key, Resources.Description_Length_Error);
                    m_isError = true;
                }
                else
                {
                    SetColumnError(dataRow, e.Cell.Column.Key, string.Empty);
                    m_isError = false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceConstants.Level.Events, fName, ex.ToString());
                DataRowView dataRow = e.Cell.Row.ListObject as DataRowView;
                SetColumnError(dataRow, e.Cell.Column.Key, ex.Message);
                m_isError = false;
            }
            finally
            {
                TraceMe.Exit(TraceConstants.Level.Events, fName);
            }
        }

        /// <summary>
        /// Validates the tagged column
        /// turns the cell RED and flags an error when a column is marked as tagged by hand: only the
        /// RF tags the engine reports are tagged.
        /// </summary>
        /// <param name="e"></param>
        private void ValidateTaggedColumn(CellEventArgs e)
        {
            string fName = "ColumnSetupControl.ValidateTaggedColumn";
            TraceMe.Entry(TraceConstants.Level.Events, fName);
            try
            {
                // The cell value is cast straight to Boolean. A DBNull or null value throws here,
                // and the catch only traces it, so the colour and the flag keep their earlier
                // state.
                Boolean CellValue = (Boolean)e.Cell.Value;
                if (CellValue)
                {
                    // A tagged value is flagged by colouring the cell red, not through
                    // SetColumnError. So no error text appears on the row for this column.
                    e.Cell.Appearance.BackColor = Color.Red;
                    m_isError = true;
                }
                else
                {
                    // An ARGB value of all zeros is fully transparent, so the cell shows the
                    // grid's normal background again.
                    e.Cell.Appearance.BackColor = Color.FromArgb(0, 0, 0, 0);
                    m_isError = false;
                }

            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceConstants.Level.Events, fName, ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceConstants.Level.Events, fName);
            }
        }

        /// <summary>
        /// Validates the serial number of the given column...checks for the length of characters
        /// </summary>
        /// <param name="e"></param>
        private void ValidateSerialNumber(CellEventArgs e)
        {
            string fName = "ColumnSetupControl.ValidateSerialNumber";
            TraceMe.Entry(TraceConstants.Level.Events, fName);
            try
            {
                DataRowView dataRow = e.Cell.Row.ListObject as DataRowView;
                // The length check runs first. An empty string has length 0 and so goes on to the
                // zero-or-empty check below.
                if (e.Cell.Value.ToString().Length > 8)
                {
                    SetColumnError(dataRow, e.Cell.Column.Key, Resources.Serial_Number_Length_Error);
                    m_isError = true;
                    return;
                }
                else if (e.Cell.Value.ToString().Equals("0") || string.IsNullOrEmpty(e.Cell.Value.ToString()))
                {
                    SetColumnError(dataRow, e.Cell.Column.Key, Resources.Serial_Number_Error);
                    m_isError = true;
                    return;
                }
                else
                {
                    // Only a serial number that passes both checks is compared with the other
                    // rows. The returned flag is not used here, because ValidateAllRows sets the
                    // cell error and m_isError itself.
                    ValidateAllRows(e);
                }
            }
            catch (Exception ex)
            {
                // Exceptions here, including ones that ValidateAllRows rethrows, are only traced.
                // The cell error and the flag are left as they were.
                TraceMe.TraceException(TraceConstants.Level.Events, fName, ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceConstants.Level.Events, fName);
            }
        }

        /// <summary>
        /// Validates all rows comparing the serial number and throws error ,if present.
        /// </summary>
        /// <param name="e"></param>
        private bool ValidateAllRows(CellEventArgs e)
        {
            string fName = "ColumnsSetupControl.ValidateAllRows";
            TraceMe.Entry(TraceConstants.Level.FuncParms, fName);
            bool result = true;
            try
            {
                // The error is written on the edited row, while the loops below read each row of
                // both grids.
                DataRowView currentRow = e.Cell.Row.ListObject as DataRowView;

                bool IsBlank = true;
                // Scans the tagged grid first, then the non-tagged grid, and stops at the first
                // duplicate found.
                for (int taggedRowCount = 0; taggedRowCount < ugTaggedColumns.Rows.Count; taggedRowCount++)
                {
                    DataRowView compareRow = ugTaggedColumns.Rows[taggedRowCount].ListObject as DataRowView;
                    // The grid's active row index is read inside the loop, so an empty grid never
                    // touches ActiveRow. A null ActiveRow throws, and the exception is traced and
                    // rethrown.
                    int currntRowIdx = ugTaggedColumns.ActiveRow.Index;
                    ColumnInfoRow compareColumnRow = compareRow.Row as ColumnInfoRow;
                    // The row at the grid's active index is skipped so that the edited row is not
                    // matched against itself. The comparison is exact and case-sensitive. For
                    // example, "AB12" matches "AB12" but not "ab12".
                    if (currntRowIdx != taggedRowCount && (compareColumnRow.SerialNumber).Equals(e.Cell.Value.ToString()))
                    {
                        m_isError = true;
                        IsBlank = false;
                        SetColumnError(currentRow, e.Cell.Column.Key, Resources.Duplicate_Serial_Number_Error);
                        // On the first duplicate the error is set and false is returned at once,
                        // so later rows and the second grid are not scanned.
                        return false;
                    }
                }
                for (int nonTaggedRowCount = 0; nonTaggedRowCount < ugNonTaggedColumns.Rows.Count; nonTaggedRowCount++)
                {
                    DataRowView compareRow = ugNonTaggedColumns.Rows[nonTaggedRowCount].ListObject as DataRowView;
                    int currntRowIdx = ugNonTaggedColumns.ActiveRow.Index;
                    ColumnInfoRow compareColumnRow = compareRow.Row as ColumnInfoRow;
                    if (currntRowIdx != nonTaggedRowCount && (compareColumnRow.SerialNumber).Equals(e.Cell.Value.ToString()))
                    {
                        m_isError = true;
                        IsBlank = false;
                        SetColumnError(currentRow, e.Cell.Column.Key, Resources.Duplicate_Serial_Number_Error);
                        return false;
                    }
                }

                // Reaching this point means neither loop found a duplicate, so the serial number
                // cell's error is cleared and the flag reset.
                if (IsBlank)
                {
                    SetColumnError(currentRow, e.Cell.Column.Key, string.Empty);
                    m_isError = false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceConstants.Level.FuncParms, fName, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceConstants.Level.FuncParms, fName);
            }
            // The result stays true unless a duplicate caused the early return of false above.
            return result;
        }
        #endregion

        #region UI Handling

        /// <summary>
        /// Replaces the Tagged column's editor in the first band with a fixed drop-down. The column
        /// named "Tagged" must exist in band 0, or the lookup throws and the exception is rethrown.
        /// </summary>
        private void FillTaggedColumn(InitializeLayoutEventArgs e, bool isTagged)
        {
            string fName = "ColumnsSetupControl.FillTaggedColumn";

            TraceMe.Entry(TraceConstants.Level.Events, fName);
            try
            {
                // Each item shows localized Yes or No text but stores a Boolean, so the cell value
                // stays true or false. This is what ValidateTaggedColumn casts.
                ValueList combo = new ValueList();
                ValueListItem ValueNameList0 = new ValueListItem();
                ValueNameList0.DisplayText = Resources.Tag_Status_Yes;
                ValueNameList0.DataValue = true;
                ValueListItem ValueNameList1 = new ValueListItem();
                ValueNameList1.DisplayText = Resources.Tag_Status_No;
                ValueNameList1.DataValue = false;
                combo.ValueListItems.Add(ValueNameList0);
                combo.ValueListItems.Add(ValueNameList1);
                // The DropDownList style allows only choices from the list, so no free text can be
                // typed into the cell.
                e.Layout.Bands[0].Columns["Tagged"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
                e.Layout.Bands[0].Columns["Tagged"].ValueList = combo;
             
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceConstants.Level.Events, fName, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceConstants.Level.Events, fName);
            }
        }

        private void HelpRequestedEventHandler(object sender, System.Windows.Forms.HelpEventArgs e)
        {

            TraceMe.Entry(TraceConstants.Level.Events, "ColumnSetupControl.HelpRequestedEventHandler");
            try
            {
                string value;
                // Help opens only when the sender has a mapped, non-empty topic id and the help
                // file from m_sysHelper exists on disk. Any other case shows the not-installed
                // message, including a control with no mapping.
                if (m_helpIDMappings.TryGetValue(sender as Control, out value) && !string.IsNullOrEmpty(value) && File.Exists(m_sysHelper.GetAcqHelpFile()))
                {
                    // The topic is opened by its id inside the help file, with the requesting
                    // control as the parent window.
                    Help.ShowHelp(sender as Control, m_sysHelper.GetAcqHelpFile(), HelpNavigator.TopicId, value);
                }
                else
                {
                    MessageBox.Show(this, Resources.Help_File_Not_Installed, Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // Marking the event handled stops the help request from bubbling up to parent
                // controls. Otherwise a parent's handler could show help a second time.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                // Errors while showing help are traced and swallowed, so a help failure never
                // breaks the dialog.
                TraceMe.TraceException(TraceConstants.Level.Events, "ColumnSetupControl.HelpRequestedEventHandler", ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceConstants.Level.Events, "ColumnSetupControl.HelpRequestedEventHandler");
            }
        }
        /// <summary>
        /// Returns the first element that matches the XPath, or null when no node matches or the
        /// first match is not an element.
        /// </summary>
        private XmlElement GetXMLElement(string HelpXMLPath, string xPath)
        {
            XmlElement xmlElement = null;
            TraceMe.Entry(TraceConstants.Level.Events, "ColumnSetupControl.GetXMLElement");
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                // With no resolver, the parser does not fetch external DTDs or entities while
                // loading.
                xmlDocument.XmlResolver = null;
                // LoadXml parses the argument as XML text, not as a file path, so the string
                // passed in must hold the XML content itself. Malformed input throws XmlException,
                // which is traced and rethrown.
                xmlDocument.LoadXml(HelpXMLPath);
                xmlElement = (xmlDocument.SelectSingleNode(xPath) as XmlElement);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceConstants.Level.Events, "Exception:ColumnSetupControl.GetXMLElement", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceConstants.Level.Events, "ColumnSetupControl.GetXMLElement");
            }
            return xmlElement;
        }
        #endregion
    }
}
