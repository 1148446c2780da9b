/*
 * Handles the Column Setup form's increment-counter drop-down, its OK, Help, Show/Hide and Print
 * buttons, and the checks and data gathering that saving relies on. Event handlers catch every
 * exception, trace it and show it in a message box, while the helpers trace and rethrow so the
 * calling handler reports the failure. Saving runs in a fixed order: ValidateDataBeforeSave gates
 * it, untagged rows go to m_provider, tagged details go per device to the acquisition engine, the
 * grid layout is saved, and the form closes. The handlers share the form's IsDirty flag, the two
 * grids ugTaggedColumns and ugNonTaggedColumns, and the m_availableColumns and m_taggedColumns row
 * collections.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Printing;
using Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties;
using AgtVoyAcgEngLib;
using AgtVoyEngLauncherLib;


namespace Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik
{
    /// <summary>
    /// this class is used to setup the flow of the Column Setup UI
    /// </summary>
    public partial class ColumnSetupControl : Form, IVoyMenuInfoProvider, IVoyMenuInvoker
    {
        #region "eventhandlers"
        /// <summary>
        /// This event handles invokes when the drop down used AfterCloseUP
        /// event is invoked. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlCounter_AfterCloseUp(object sender, DropDownEventArgs e)
        {
            // The name is passed to every trace call so that entry, exception and exit records for
            // this handler can be matched up.
            const string METHOD_NAME = "ColumnSetupControl.ddlCounter_AfterCloseUp";
            TraceMe.Entry(TraceMe.TraceLevel.TRACE_LVL_1, METHOD_NAME);
            try
            {
                UltraDropDown ddl = sender as UltraDropDown;
                UltraGrid grd = e.Owner as UltraGrid;
                // Each link of the chain is checked before it is used, so a closed drop-down with
                // no selection, a non-grid owner or a null data value ends the handler silently
                // without marking the form dirty.
                if (grd != null && ddl != null && ddl.SelectedRow != null && ddl.SelectedRow.ListObject != null && ddl.SelectedRow.ListObject is ValueListItem && (ddl.SelectedRow.ListObject as ValueListItem).DataValue != null)
                {
                    object o = (ddl.SelectedRow.ListObject as ValueListItem).DataValue;
                    ddl.SelectedRow.Cells[Resources.Tag].Value = (grd.ActiveRow.ListObject as DataRowView).Row["IncrementCounter"];
                    // A DBNull selection skips both the tag update and the IsDirty/ExitEditMode
                    // step, so choosing the empty entry changes nothing.
                    if (o != DBNull.Value)
                    {
                        string s = (ddl.SelectedRow.ListObject as ValueListItem).DataValue.ToString();
                        
                        // "More" is the only entry that opens the position dialog; every other
                        // entry stores its own data value as the item's Tag in the else branch.
                        if (s == "More")
                        {                   
                            // PositionUI is given the row's current counter through its Tag and,
                            // after the modal ShowDialog returns, hands the chosen value back
                            // through the same Tag.
                            PositionUI pos = new PositionUI();         
                            pos.Tag = (grd.ActiveRow.ListObject as DataRowView).Row["IncrementCounter"];

                            // An "Always" counter is turned into an empty string before the dialog
                            // opens, so the dialog does not start from the word "Always".
                            if (pos.Tag.ToString().Equals("Always", StringComparison.OrdinalIgnoreCase))
                                pos.Tag = string.Empty;
                           
                            // ShowDialog blocks until the position dialog is closed, so the lines
                            // after it always read the final Tag.
                            pos.ShowDialog();
                            (ddl.SelectedRow.ListObject as ValueListItem).Tag = pos.Tag;
                            (grd.ActiveRow.ListObject as DataRowView).Row["IncrementCounter"] = ddl.SelectedRow.Cells[Resources.Tag].Value;
                            // The chosen position becomes the cell's displayed value. For example,
                            // a dialog result of "2" puts "2" in the active cell.
                            grd.ActiveCell.Value = pos.Tag;
                            // Calling ToString here and comparing strings lets a numeric or string
                            // Tag match "0", "1" or "2" in the same way.
                            string strSelPos = pos.Tag.ToString();

                            // An empty result or "0" selects drop-down row 0. Any value other than
                            // "", "0", "1" or "2" leaves the current selection as it is.
                            if (string.IsNullOrEmpty(strSelPos) || string.Equals(strSelPos, "0"))
                            {
                                // Rows are picked by fixed index, so this mapping depends on the
                                // order in which the drop-down's value list is filled.
                                ddl.SelectedRow = (sender as UltraDropDown).Rows[0];
                                ddl.Rows[0].Activate();
                            }
                            else if (string.Equals(strSelPos, "1"))
                            {
                                // A result of "1" maps to drop-down row index 2, not index 1.
                                ddl.SelectedRow = (sender as UltraDropDown).Rows[2];
                                ddl.Rows[0].Activate();
                            }
                            else if (string.Equals(strSelPos, "2"))
                            {
                                // A result of "2" maps to drop-down row index 3.
                                ddl.SelectedRow = (sender as UltraDropDown).Rows[3];
                                ddl.Rows[0].Activate();
                            }
                        }
                        else
                        {
                            (ddl.SelectedRow.ListObject as ValueListItem).Tag = o;
                        }
                        // Set for both branches, so any non-null selection marks the form as
                        // changed and btnOk_Click will save instead of just closing.
                        IsDirty = true;
                        // Leaving edit mode commits the cell's new value to the bound row before
                        // the user moves on.
                        grd.PerformAction(UltraGridAction.ExitEditMode);
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text goes to the trace, while the user sees only the message.
                TraceMe.TraceException(TraceMe.TraceLevel.TRACE_LVL_1, METHOD_NAME, ex.ToString());
                MessageBox.Show(this, ex.Message, Resources.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceLevel.TRACE_LVL_1, METHOD_NAME);
            }
        }

        /// <summary>
        /// This method invokes when the ok button is clicked.
        /// This saves the modified data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Traced at level 1, like the other button handlers.
            const string METHOD_NAME = "ColumnSetupControl.btnOk_Click";
            TraceMe.Entry(TraceMe.TraceLevel.TRACE_LVL_1, METHOD_NAME);
            try
            {
                // When nothing changed, the form closes without validating or saving anything.
                if (IsDirty)
                {
                    // ValidateDataBeforeSave shows its own message on failure. In that case the
                    // form stays open and nothing is saved.
                    if (ValidateDataBeforeSave())
                    {
                        // Gathers the available rows plus tagged-grid rows that are no longer
                        // tagged, so a column untagged in the grid is saved with the available
                        // columns.
                        DSColumnInfo.ColumnInfoDataTable untaggedcolumns = GetUntaggedColumnsDetails();
                        // The untagged set is saved before the tagged details. If a later step
                        // throws, this save is not undone here, and the form stays open with an
                        // error message.
                        m_provider.SaveColumnsDetails(untaggedcolumns);
                        // Sends the per-device tag properties to the acquisition engine. It
                        // rethrows on failure, so Close is skipped.
                        SaveTaggedColumnsDetails();
                        // The layout is saved only after both data saves succeed, and just before
                        // Close.
                        SaveGridLayoutBeforeClose();

                        Close();
                    }

                }
                else
                {
                    Close();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TraceLevel.TRACE_LVL_1, METHOD_NAME, ex.ToString());
                MessageBox.Show(this, ex.Message, Resources.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceLevel.TRACE_LVL_1, METHOD_NAME);
            }
        }

        /// <summary>
        /// Writes the tagged column details of each device to the acquisition engine.
        /// </summary>
        private void SaveTaggedColumnsDetails()
        {
            // Exit is traced twice: at level 3 by the inner finally and at level 1 by the outer
            // one.
            const string METHOD_NAME = "ColumnSetupControl.SaveTaggedColumnsDetails";
            TraceMe.Entry(TraceMe.TraceLevel.TRACE_LVL_1, METHOD_NAME);
            try
            {
               
                // Declared outside the inner try so the finally block can release the COM object
                // even if a later step throws.
                IAgtVoyAcqEng m_AgtVoyAcqEng = null;
                try
                {

                    // get AgtVoy engine interface
                    m_AgtVoyAcqEng = GetAcqEngine();

                    // get tagged data from grid
                    Dictionary<string, Dictionary<string, Array>> deviceTaggedColumnsdetails = GetTaggedColumnsDetails();

                    // These 13 property names for the first tag are paired by position with the
                    // value array sent for a "Left" entry, so their order must match the order in
                    // which GetTaggedColumnsDetails fills that array.
                    Array columnPropertyNameArray = new string[]
                                                        {
                                                            "Tag_Content_Description",
                                                            "Tag_Content_Length",
                                                            "Tag_Content_Diameter",
                                                            "Tag_Content_ParticleSize",
                                                            "Tag_Content_ProductNumber",
                                                            "Tag_Content_SerialNumber",
                                                            "Tag_Content_BatchNumber",
                                                            "Tag_Content_VoidVolume",
                                                            "Tag_Content_MaxPressure",
                                                            "Tag_Content_MaxTemperature",
                                                            "Tag_Content_MaxPH",
                                                            "Tag_Content_Injections",
                                                            "Tag_Content_Comment"
                                                        };
                    // The same 13 properties with the Tag2 prefix, used for "Right" entries and
                    // kept in the same order as the first-tag list.
                    Array columnTag2PropertyNameArray = new string[]
                                                            {
                                                            "Tag2_Content_Description",
                                                            "Tag2_Content_Length",
                                                            "Tag2_Content_Diameter",
                                                            "Tag2_Content_ParticleSize",
                                                            "Tag2_Content_ProductNumber",
                                                            "Tag2_Content_SerialNumber",
                                                            "Tag2_Content_BatchNumber",
                                                            "Tag2_Content_VoidVolume",
                                                            "Tag2_Content_MaxPressure",
                                                            "Tag2_Content_MaxTemperature",
                                                            "Tag2_Content_MaxPH",
                                                            "Tag2_Content_Injections",
                                                            "Tag2_Content_Comment"
                                                        };
                    // The 26 names for a device holding both tags: the first-tag names followed by
                    // the Tag2 names, so the matching value array must hold the first tag's 13
                    // values before the second tag's 13.
                    Array columnTagBothPropertyNameArray = new string[]
                                                            {
                                                                "Tag_Content_Description",
                                                                "Tag_Content_Length",
                                                                "Tag_Content_Diameter",
                                                                "Tag_Content_ParticleSize",
                                                                "Tag_Content_ProductNumber",
                                                                "Tag_Content_SerialNumber",
                                                                "Tag_Content_BatchNumber",
                                                                "Tag_Content_VoidVolume",
                                                                "Tag_Content_MaxPressure",
                                                                "Tag_Content_MaxTemperature",
                                                                "Tag_Content_MaxPH",
                                                                "Tag_Content_Injections",
                                                                "Tag_Content_Comment",
                                                                "Tag2_Content_Description",
                                                                "Tag2_Content_Length",
                                                                "Tag2_Content_Diameter",
                                                                "Tag2_Content_ParticleSize",
                                                                "Tag2_Content_ProductNumber",
                                                                "Tag2_Content_SerialNumber",
                                                                "Tag2_Content_BatchNumber",
                                                                "Tag2_Content_VoidVolume",
                                                                "Tag2_Content_MaxPressure",
                                                                "Tag2_Content_MaxTemperature",
                                                                "Tag2_Content_MaxPH",
                                                                "Tag2_Content_Injections",
                                                                "Tag2_Content_Comment",
                                                            };
                    // Reused on every loop pass, and filled through TryGetValue.
                    Dictionary<string, Array> columnTaggedDetailsDict;
                    Array propertyValueArray;

                    // for each device
                    foreach (string deviceName in deviceTaggedColumnsdetails.Keys)
                    {

                        // The key comes from the dictionary's own key list, so this lookup always
                        // finds a value.
                        deviceTaggedColumnsdetails.TryGetValue(deviceName, out columnTaggedDetailsDict);

                        foreach (string columnTagDetail in columnTaggedDetailsDict.Keys)
                        {
                            // Reset on each pass so a value from an earlier key can never be
                            // passed on by mistake.
                            propertyValueArray = null;
                            columnTaggedDetailsDict.TryGetValue(columnTagDetail, out propertyValueArray);
                            // Keys are compared without regard to case. A key that is not "Left",
                            // "Right" or m_BothColumnsTagsPresent is skipped and nothing is sent
                            // for it.
                            if (columnTagDetail.Equals("Left",StringComparison.OrdinalIgnoreCase))
                            {
                                // Writes the first-tag properties of the device's resource, which
                                // is named by Resources.Key_ResourceName. Both arrays are passed
                                // by ref because the engine interface declares them that way.
                                m_AgtVoyAcqEng.SetDeviceResourceProperty(deviceName, Resources.Key_ResourceName, ref columnPropertyNameArray, ref propertyValueArray);
                            }
                            else if(columnTagDetail.Equals("Right", StringComparison.OrdinalIgnoreCase))
                            {
                                // The value array for a "Right" entry is paired with the Tag2
                                // names.
                                m_AgtVoyAcqEng.SetDeviceResourceProperty(deviceName, Resources.Key_ResourceName, ref columnTag2PropertyNameArray, ref propertyValueArray);
                            }
                            else if (columnTagDetail.Equals(m_BothColumnsTagsPresent, StringComparison.OrdinalIgnoreCase))
                            {
                                // A device with both tags gets all 26 properties in one call.
                                m_AgtVoyAcqEng.SetDeviceResourceProperty(deviceName, Resources.Key_ResourceName, ref columnTagBothPropertyNameArray, ref propertyValueArray);
                            }

                        }

                    }

                }

                catch (Exception e)
                {
                    // Traced here and rethrown, so the outer catch traces the same exception a
                    // second time before passing it to btnOk_Click.
                    TraceMe.TraceException(TraceMe.TraceLevel.TRACE_LVL_1, METHOD_NAME, e);
                    throw;
                }
                finally
                {
                    // Releases the COM reference only when the engine object really is a COM
                    // object. This runs whether the writes succeed or fail.
                    if (m_AgtVoyAcqEng != null && Marshal.IsComObject(m_AgtVoyAcqEng))
                        Marshal.ReleaseComObject(m_AgtVoyAcqEng);

                    TraceMe.Exit(TraceMe.TraceLevel.TRACE_LVL_3, METHOD_NAME);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TraceLevel.TRACE_LVL_1, METHOD_NAME, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceLevel.TRACE_LVL_1, METHOD_NAME);
            }
        }

        /// <summary>
        /// This method invokes when the help button is clicked. 
        /// It shows the help associated with this UI.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            const string METHOD_NAME = "ColumnSetupControl.btnHelp_Click";
            TraceMe.Entry(TraceMe.TraceLevel.TRACE_LVL_1, METHOD_NAME);
            try
            {
                // Raises the form's help handler with the form's location as the point of the
                // request.
                HelpRequestedEventHandler(this, new HelpEventArgs(Location));
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TraceLevel.TRACE_LVL_1, METHOD_NAME, ex.ToString());
                // On failure the user sees the fixed help message from Resources, not the
                // exception text.
                MessageBox.Show(this, Resources.HelpMsg, Resources.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceLevel.TRACE_LVL_1, METHOD_NAME);
            }
        }

        /// <summary>
        /// This method invokes when the Show/Hide button is clicked. 
        /// It shows and hides the columns.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnShowHide_Click(object sender, EventArgs e)
        {
            const string METHOD_NAME = "ColumnSetupControl.btnShowHide_Click";
            TraceMe.Entry(TraceMe.TraceLevel.TRACE_LVL_1, METHOD_NAME);
            try
            {
                // The button is disabled while the chooser is built and shown, so it cannot be
                // pressed again. It is enabled again only after the dialog returns.
                btnShowHide.Enabled = false;
                string key;
                List<ColumnsDetails> columns = new List<ColumnsDetails>();
                // The list of choices comes from the available-columns grid only. Its column keys
                // are also used to update the tagged grid below.
                foreach (UltraGridColumn column in ugNonTaggedColumns.DisplayLayout.Bands[0].Columns)
                {
                    key = column.Key;                   
                    // Identity and bookkeeping columns are left out, so the user cannot hide them
                    // through the chooser.
                    if (!string.Equals(key,"Position",StringComparison.OrdinalIgnoreCase) 
                        && !string.Equals(key, "DeviceSerialNumber", StringComparison.OrdinalIgnoreCase)
                        && !string.Equals(key, "IsDirty", StringComparison.OrdinalIgnoreCase)
                        && !string.Equals(key, "DeviceName", StringComparison.OrdinalIgnoreCase)
                        && !string.Equals(key, "SerialNumber", StringComparison.OrdinalIgnoreCase)
                        && !string.Equals(key, "DeviceID", StringComparison.OrdinalIgnoreCase))
                    {
                        // Each entry carries the header caption shown to the user, the key used to
                        // find the column again, and whether the column is currently shown.
                        columns.Add(new ColumnsDetails(){Name = column.Header.Caption,ID = key, IsVisible = (!column.Hidden)});
                    }
                }
                btnShowHide.Enabled = false;


                ColumnChooserUI choose = new ColumnChooserUI(columns);
                {
                    // Column visibility changes only when the dialog ends with OK. Cancel leaves
                    // both grids as they were.
                    DialogResult b = choose.ShowDialog();
                    if (b == System.Windows.Forms.DialogResult.OK)
                    {
                        foreach (ColumnsDetails column in choose.ShowHideColumnsList)
                        {
                            // The same visibility is applied to both grids by key, so any key
                            // offered in the list must also exist in ugTaggedColumns, or the
                            // indexer throws and the error is shown by the catch below.
                            ugNonTaggedColumns.DisplayLayout.Bands[0].Columns[column.ID].Hidden = (false == column.IsVisible);
                            ugTaggedColumns.DisplayLayout.Bands[0].Columns[column.ID].Hidden = (false == column.IsVisible);                           
                        }
                    }
                    btnShowHide.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TraceLevel.TRACE_LVL_1, METHOD_NAME, ex.ToString());
                MessageBox.Show(this, ex.Message, Resources.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceLevel.TRACE_LVL_1, METHOD_NAME);
            }
        }

        /// <summary>
        /// Prints the available-columns grid and the instrument-assigned grid in landscape, after
        /// the same checks used before saving.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            const string METHOD_NAME = "ColumnSetupControl.btnPrint_Click";
            TraceMe.Entry(TraceMe.TraceLevel.TRACE_LVL_1, METHOD_NAME);
            try
            {
                // Printing is refused, with the validation message already shown, while either
                // grid holds a row error or an available column has no serial number.
                if (ValidateDataBeforeSave())
                {
                    // One print document is shared by both grids. Only its centred header text
                    // changes between the two Print calls.
                    UltraPrintDocument ultraPrintDocument1 = new UltraPrintDocument();
                    ultraPrintDocument1.DefaultPageSettings.Landscape = true;
                    // The margins are in hundredths of an inch, as for PrintDocument page
                    // settings, so 5 gives a narrow left and top margin.
                    ultraPrintDocument1.DefaultPageSettings.Margins.Left = 5;
                    ultraPrintDocument1.DefaultPageSettings.Margins.Top = 5;
                    // An empty grid is not printed. If both grids are empty, nothing is printed at
                    // all.
                    if (ugNonTaggedColumns.Rows.Count > 0)
                    {
                        ultraPrintDocument1.Header.TextCenter = "Available Columns";
                        ugNonTaggedColumns.Print(ugNonTaggedColumns.DisplayLayout, ultraPrintDocument1);
                    }
                    if (ugTaggedColumns.Rows.Count > 0)
                    {
                        ultraPrintDocument1.Header.TextCenter = "Instrument Assigned Columns";
                        ugTaggedColumns.Print(ugTaggedColumns.DisplayLayout, ultraPrintDocument1);
                    }                  
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TraceLevel.TRACE_LVL_1, METHOD_NAME, ex.ToString());
                MessageBox.Show(this, ex.Message, Resources.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceLevel.TRACE_LVL_1, METHOD_NAME);
            }
        }
        #endregion

        #region "helper methods"

        /// <summary>
        /// This method deciddes to enable or disable the activation for the selected celll
        /// </summary>
        /// <param name="grid"></param>
        private void DisableCellUpdate(UltraGrid grid)
        {
            // Traced at level 2, like the other helpers.
            const string METHOD_NAME = "ColumnSetupControl.DisableCellUpdate";
            TraceMe.Entry(TraceMe.TraceLevel.TRACE_LVL_2, METHOD_NAME);
            try
            {
                // With no active cell or row there is nothing to change, so activation stays as it
                // was.
                if (grid.ActiveCell != null && grid.ActiveRow != null)
                {
                    // Only the Tagged and IncrementCounter columns are checked. Every other active
                    // cell is made editable.
                    if (grid.ActiveCell.Column.Key == "Tagged" || grid.ActiveCell.Column.Key == "IncrementCounter")
                    {
                        DataRowView view = grid.ActiveRow.ListObject as DataRowView;
                        if (view != null)
                        {
                            // If the bound row is not a ColumnInfoRow, the cell's activation is
                            // left unchanged.
                            DSColumnInfo.ColumnInfoRow row = view.Row as DSColumnInfo.ColumnInfoRow;
                            if (row != null)
                            {
                                // The counter of a tagged row can be selected but not edited,
                                // while an untagged row's counter and the Tagged checkbox itself
                                // stay editable.
                                if (grid.ActiveCell.Column.Key == "IncrementCounter" && row.Tagged)
                                {
                                    grid.ActiveCell.Activation = Activation.ActivateOnly;
                                }
                                else
                                {
                                    grid.ActiveCell.Activation = Activation.AllowEdit;
                                }
                            }
                        }
                        else 
                        {
                            // A row with no DataRowView behind it is treated as editable.
                            grid.ActiveCell.Activation = Activation.AllowEdit;
                        }
                    }
                    else
                    {
                        grid.ActiveCell.Activation = Activation.AllowEdit;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TraceLevel.TRACE_LVL_2, METHOD_NAME, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceLevel.TRACE_LVL_2, METHOD_NAME);
            }
        }

        /// <summary>
        /// this method checks the data and displays if any errors are there
        /// in case of error it returns false
        /// in case of sucessfull operation returns true
        /// </summary>
        /// <returns>true or false</returns>
        private bool ValidateDataBeforeSave()
        {
            const string METHOD_NAME = "ColumnSetupControl.ValidateDataBeforeSave";
            TraceMe.Entry(TraceMe.TraceLevel.TRACE_LVL_2, METHOD_NAME);
            try
            {
                // A 1-based row counter, so the message names the row as the user counts it. For
                // example, an error in the third tagged row reports row 3.
                int i = 0;
                // The instrument-assigned grid is checked first, so its errors are reported before
                // any in the available-columns grid.
                foreach (UltraGridRow row in ugTaggedColumns.Rows)
                {
                    i++;
                    DataRowView view = row.ListObject as DataRowView;
                    foreach (UltraGridCell cell in row.Cells)
                    {

                        // Error text set on any column of the bound data row stops validation at
                        // the first error found and names the grid row.
                        if (view != null && !string.IsNullOrEmpty((view.Row.GetColumnError(cell.Column.Key))))
                        {
                            // The shared error flag is only set here, never cleared.
                            m_isError = true;
                            MessageBox.Show(this, string.Format(Resources.GridRowError,
                                                                i, Resources.Instrument_Table), Resources.Title,
                                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return false;
                        }
                    }
                }

                // The count starts again for the second grid, so its row numbers are independent
                // of the first grid's.
                i = 0;
                foreach (UltraGridRow row in ugNonTaggedColumns.Rows)
                {
                    i++;
                    DataRowView view = row.ListObject as DataRowView;
                    foreach (UltraGridCell cell in row.Cells)
                    {
                        
                        if (view != null && !string.IsNullOrEmpty((view.Row.GetColumnError(cell.Column.Key))))
                        {
                            m_isError = true;
                            MessageBox.Show(this, string.Format(Resources.GridRowError,
                                                                i, Resources.Available_Columns_Table), Resources.Title,
                                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return false;
                        }
                        // Only available columns must have a serial number. A DBNull or empty
                        // value fails validation with its own message.
                        if(cell.Column.Key.Equals("SerialNumber",StringComparison.OrdinalIgnoreCase))
                        {
                            if (cell.Value == DBNull.Value || string.IsNullOrEmpty(cell.Value.ToString()))
                            {
                                m_isError = true;
                                MessageBox.Show(this, Resources.Serial_Number_Error, Resources.Title,
                                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return false;
                            }
                        }
                    }
                }
                // Reached only when both grids have no row errors and every available column has a
                // serial number.
                return true;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TraceLevel.TRACE_LVL_2, METHOD_NAME, ex.ToString());
                throw;

            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceLevel.TRACE_LVL_2, METHOD_NAME);
            }
        }

        /// <summary>
        /// this methods returns the available columns data to be saved.
        /// </summary>
        /// <returns>available columns data</returns>
        private DSColumnInfo.ColumnInfoDataTable GetUntaggedColumnsDetails()
        {
            const string METHOD_NAME = "ColumnSetupControl.GetUntaggedColumnsDetails";
            TraceMe.Entry(TraceMe.TraceLevel.TRACE_LVL_2, METHOD_NAME);
            try
            {
                // A new table, so the rows returned are copies and changes to it do not touch the
                // grid's bound rows.
                DSColumnInfo.ColumnInfoDataTable dataTable = new DSColumnInfo.ColumnInfoDataTable();

                // Every available-column row is included, whatever its Tagged value.
                foreach (DSColumnInfo.ColumnInfoRow row in m_availableColumns)
                {
                    // ImportRow copies the row's values and row state into the new table.
                    dataTable.ImportRow(row);
                }
                foreach (DSColumnInfo.ColumnInfoRow row in m_taggedColumns)
                {
                    // Tagged-grid rows whose Tagged flag has been cleared are returned with the
                    // available columns. Rows still tagged are left to SaveTaggedColumnsDetails.
                    if (row.Tagged == false)
                    {
                        dataTable.ImportRow(row);
                    }
                }
                // The returned table can be empty when there are no available columns and no
                // untagged rows.
                return dataTable;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TraceLevel.TRACE_LVL_2, METHOD_NAME, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceLevel.TRACE_LVL_2, METHOD_NAME);
            }
        }

        
        #endregion
    }
}
