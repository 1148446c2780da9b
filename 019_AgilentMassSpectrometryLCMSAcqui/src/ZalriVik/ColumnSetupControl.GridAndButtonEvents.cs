namespace Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik
{
	using System;
	using System.Data;
	using System.Windows.Forms;
	using System.Collections.Generic;
	using System.Linq;

    using AgtVoyEngLauncherLib;
	using AgtVoyAcgEngLib;
    using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
    using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
    using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
    using TormeZa;
    using TallalorVoyCoreDefinitions = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
	using Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties;

/// <summary>
/// Control to display the column setup on the UI.
/// </summary>
public partial class ColumnSetupControl : System.Windows.Forms.Form, IVoyMenuInfoProvider, IVoyMenuInvoker
{
    /// <summary>
    /// Column position or size is changed in Non-tagged grid and the width will be applied in Tagged grid
    /// </summary>
    /// <param name="sender">source of the event</param>
    /// <param name="e">The event data</param>
    private void ugNonTaggedColumns_AfterColPosChanged(object sender, Infragistics.Win.UltraWinGrid.AfterColPosChangedEventArgs e)
    {
        string methodName = "ColumnSetupControl.ugNonTaggedColumns_AfterColPosChanged";
        TraceMe.Entry(1, methodName);
        try
        {
            // Only the first moved header is mirrored, and a column without a key is skipped.
            if (e.ColumnHeaders[0] != null && e.ColumnHeaders[0].Column != null && !string.IsNullOrEmpty(e.ColumnHeaders[0].Column.Key))
            {
                string columnKey = e.ColumnHeaders[0].Column.Key;

                // update width only if there is any change
                if (ugTaggedColumns.DisplayLayout.Bands[0].Columns.Exists(columnKey))
                {
                    // The width is written only when it differs, so the two handlers that mirror
                    // each other do not keep setting the same value.
                    if (ugTaggedColumns.DisplayLayout.Bands[0].Columns[columnKey].Width != e.ColumnHeaders[0].Column.Width)
                    {
                        ugTaggedColumns.DisplayLayout.Bands[0].Columns[columnKey].Width = e.ColumnHeaders[0].Column.Width;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            TraceMe.TraceException(1, methodName, ex.ToString());
        }
        finally
        {
            TraceMe.Exit(1, methodName);
        }
    }

    /// <summary>
    /// Column position or size is changed in Tagged grid and the width will be applied in Non-tagged grid
    /// </summary>
    /// <param name="sender">source of the event</param>
    /// <param name="e">The event data</param>
    private void ugTaggedColumns_AfterColPosChanged(object sender, Infragistics.Win.UltraWinGrid.AfterColPosChangedEventArgs e)
    {
        string methodName = "ColumnSetupControl.ugTaggedColumns_AfterColPosChanged";
        TraceMe.Entry(1, methodName);
        try
        {
            if (e.ColumnHeaders[0] != null && e.ColumnHeaders[0].Column != null && !string.IsNullOrEmpty(e.ColumnHeaders[0].Column.Key))
            {
                string columnKey = e.ColumnHeaders[0].Column.Key;

                // update width only if there is any change
                if (ugTaggedColumns.DisplayLayout.Bands[0].Columns.Exists(columnKey))
                {
                    if (ugNonTaggedColumns.DisplayLayout.Bands[0].Columns[columnKey].Width != e.ColumnHeaders[0].Column.Width)
                    {
                        ugNonTaggedColumns.DisplayLayout.Bands[0].Columns[columnKey].Width = e.ColumnHeaders[0].Column.Width;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            TraceMe.TraceException(1, methodName, ex.ToString());
        }
        finally
        {
            TraceMe.Exit(1, methodName);
        }
    }

    /// <summary>
    /// Event for rows are deleted in non-tagged columns grid.
    /// </summary>
    /// <param name="sender">source of the event</param>
    /// <param name="e">The event data</param>
    private void ugNonTaggedColumns_AfterRowsDeleted(object sender, System.EventArgs e)
    {
        // Rows deleted straight from the grid, which is allowed there, count as changes just like
        // the Delete button.
        this.IsDirty = true;
    }

    /// <summary>
    /// This method gets called when the tagged columns grid is initialized. 
    /// </summary>
    /// <param name="sender">UI control that triggers the event</param>
    /// <param name="e">Event object that contains the data</param>
    private void ugTaggedColumns_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
    {
        string methodName = "ColumnSetupControl.ugTaggedColumns_InitializeRow";
        TraceMe.Entry(1, methodName);
        try
        {
            string deviceName = String.Empty;

            object deviceSerialNumber = e.Row.Cells["DeviceSerialNumber"].Value;
            // A serial number that is not in the current device list puts an error on DeviceName.
            // Assign checks for column errors, so this row blocks assignment until it is fixed. An
            // empty or DBNull serial matches neither branch and the row is left untouched.
            if ((deviceSerialNumber != DBNull.Value) && (!string.IsNullOrEmpty(deviceSerialNumber.ToString())) && (!m_tccDevicesList.Keys.Contains(deviceSerialNumber.ToString())))
            {
                DataRowView rowView = e.Row.ListObject as DataRowView;
                SetColumnError(rowView, "DeviceName", Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties.Resources.TCC_NotConfigured);
            }
            else if ((deviceSerialNumber != DBNull.Value) && (!string.IsNullOrEmpty(deviceSerialNumber.ToString())) && m_tccDevicesList.Keys.Contains(deviceSerialNumber.ToString()))
            {
                //device name is different from value in grid , such as user had change or update from previous one ,
                //need to display as it is known from dictionary
                deviceName = GetDeviceDisplayName(deviceSerialNumber.ToString());
                // The stored text is "name [serial]", the same format Assign writes; with name
                // "TCC1" and serial "S42" it is "TCC1 [S42]". The case-insensitive compare means a
                // value that differs only in case is left alone. A DBNull cell gives empty text,
                // so it gets rewritten.
                if (!e.Row.Cells["DeviceName"].Value.ToString().Equals(deviceName + " [" + deviceSerialNumber.ToString() + "]", StringComparison.OrdinalIgnoreCase))
                {
                    e.Row.Cells["DeviceName"].Value = deviceName + " [" + deviceSerialNumber.ToString() + "]";
                }
            }
        }
        catch (Exception ex)
        {
            TraceMe.TraceException(1, methodName, ex.ToString());
        }
        finally
        {
            TraceMe.Exit(1, methodName);
        }
    }

    /// <summary>
    /// Event for closing the form.
    /// </summary>
    /// <param name="sender">source of the event</param>
    /// <param name="e">The event data</param>
    private void ColumnSetupControl_FormClosing(object sender, FormClosingEventArgs e)
    {
        string methodName = "ColumnSetupControl.ColumnSetupControl_FormClosing";
        TraceMe.Entry(1, methodName);
        try
        {
            // A failure here is reported, but e.Cancel is never set, so the form still closes.
            SaveGridLayoutBeforeClose();
        }
        catch (Exception ex)
        {
            TraceMe.TraceException(1, methodName, ex);
            MessageBox.Show(this, ex.Message, Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties.Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        finally
        {
            TraceMe.Exit(1, methodName);
        }
    }

    /// <summary>
    /// Event for loading the ColumnSetup Form.
    /// </summary>
    /// <param name="sender">source of the event</param>
    /// <param name="e">The event data</param>
    private void ColumnSetupControl_Load(object sender, EventArgs e)
    {
        string methodName = "ColumnSetupControl.ColumnSetupControl_Load";
        TraceMe.Entry(1, methodName);

        try
        {
            Cursor.Current = Cursors.WaitCursor;

            // load grid layout
            LoadGridLayout();

            // fill grid with columns info
            FillColumnsGrid();

            // Hiding the hidden columns
            for (int index = 0; index < ugNonTaggedColumns.DisplayLayout.Bands[0].Columns.Count; index++)
            {
                // Hidden flags are matched by index, so both grids must have the same columns in
                // the same order. If the tagged grid has fewer columns, this throws, and the catch
                // closes the form.
                if (ugTaggedColumns.DisplayLayout.Bands[0].Columns[index].Hidden != ugNonTaggedColumns.DisplayLayout.Bands[0].Columns[index].Hidden)
                {
                    ugTaggedColumns.DisplayLayout.Bands[0].Columns[index].Hidden = ugNonTaggedColumns.DisplayLayout.Bands[0].Columns[index].Hidden;
                }
            }

            //Configure the grids to disable delete row functionality on Tagged Column grid and enable it on Non-tagged Column grid
            ugTaggedColumns.DisplayLayout.Bands[0].Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            ugNonTaggedColumns.DisplayLayout.Bands[0].Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
        }
        catch (Exception ex)
        {
            TraceMe.TraceException(1, methodName, ex.ToString());
            MessageBox.Show(this, string.Format(Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties.Resources.Coluld_Not_Load_ColumnSetup, System.Environment.NewLine, ex.Message), Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties.Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            // A load failure closes the form instead of leaving it half filled.
            this.Close();
        }
        finally
        {
            TraceMe.Exit(1, methodName);
        }
    }

    /// <summary>
    /// This event gets called when the user clicks the refresh button.
    /// </summary>
    /// <param name="sender">object that raised the event</param>
    /// <param name="e">event args that send with the event</param>
    private void btnRefresh_Click(object sender, System.EventArgs e)
    {
        string methodName = "ColumnSetupControl.btnRefresh_Click";
        TraceMe.Entry(1, methodName);
        try
        {
            // fill grid with columns info
            FillColumnsGrid();
        }
        catch (Exception ex)
        {
            TraceMe.TraceException(1, methodName, ex.ToString());
            MessageBox.Show(this, ex.Message, Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties.Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        finally
        {
            TraceMe.Exit(1, methodName);
        }
    }

    /// <summary>
    /// This event gets called when the user clicks the cancel button.
    /// </summary>
    /// <param name="sender">object that raised the event</param>
    /// <param name="e">event args that send with the event</param>
    private void btnCancel_Click(object sender, System.EventArgs e)
    {
        string methodName = "ColumnSetupControl.btnCancel_Click";
        TraceMe.Entry(1, methodName);
        try
        {
            // The dirty flag is cleared before closing, so pending edits are dropped and only the
            // layout is kept. Close also raises FormClosing, which saves the layout a second time.
            this.IsDirty = false;
            // save the grid layout before closing
            SaveGridLayoutBeforeClose();
            this.Close();
        }
        catch (Exception ex)
        {
            TraceMe.TraceException(1, methodName, ex.ToString());
            MessageBox.Show(this, ex.Message, Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties.Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        finally
        {
            TraceMe.Exit(1, methodName);
        }
    }

    /// <summary>
    /// Event for creating a new row.
    /// </summary>
    /// <param name="sender">source of the event</param>
    /// <param name="e">The event data</param>
    private void btnNew_Click(object sender, System.EventArgs e)
    {
        string methodName = "ColumnSetupControl.btnNew_Click";
        TraceMe.Entry(1, methodName);
        try
        {
            this.IsDirty = true;

            Infragistics.Win.UltraWinGrid.UltraGridRow row = ugNonTaggedColumns.DisplayLayout.Bands[0].AddNew();
            DataRowView rowView = row.ListObject as DataRowView;
            if ((rowView != null) && (rowView.Row != null))
            {
                // A new row starts with IncrementCounter set to "Always". Edit mode is entered
                // only when the row is backed by a DataRowView.
                rowView.Row["IncrementCounter"] = "Always";
                this.ugNonTaggedColumns.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.EnterEditMode);
            }
        }
        catch (Exception ex)
        {
            // A failure while adding a row is only traced; no message is shown.
            TraceMe.TraceException(1, methodName, ex.ToString());
        }
        finally
        {
            TraceMe.Exit(1, methodName);
        }
    }

    /// <summary>
    /// Event for removing a row.
    /// </summary>
    /// <param name="sender">source of the event</param>
    /// <param name="e">The event data</param>
    private void btnDelete_Click(object sender, System.EventArgs e)
    {
        string methodName = "ColumnSetupControl.btnDelete_Click";
        TraceMe.Entry(1, methodName);
        try
        {
            // The form is marked dirty even when no row is active and nothing is deleted.
            this.IsDirty = true;
            if (null != this.ugNonTaggedColumns.ActiveRow)
            {
                this.ugNonTaggedColumns.ActiveRow.Delete();
            }
        }
        catch (Exception ex)
        {
            TraceMe.TraceException(1, methodName, ex.ToString());
            MessageBox.Show(this, ex.Message, Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties.Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        finally
        {
            TraceMe.Exit(1, methodName);
        }
    }

    /// <summary>
    /// This event gets called when the user clicks the assign button.
    /// </summary>
    /// <param name="sender">object that raised the event</param>
    /// <param name="e">event args that send with the event</param>
    private void btnAssign_Click(object sender, System.EventArgs e)
    {
        string methodName = "ColumnSetupControl.btnAssign_Click";
        TraceMe.Entry(1, methodName);

        try
        {
            if (null != ugNonTaggedColumns.ActiveRow)
            {
                this.IsDirty = true;
                string serialNumber = String.Empty;

                DataRowView rowView = ugNonTaggedColumns.ActiveRow.ListObject as DataRowView;
                DataRow dataRow = rowView.Row;

                // check for Serial_Number is empty 
                foreach (Infragistics.Win.UltraWinGrid.UltraGridCell currentRowCell in ugNonTaggedColumns.ActiveRow.Cells)
                {
                    // An empty serial number is flagged both by a message and by a column error,
                    // so the cell stays marked after the dialog closes.
                    if (currentRowCell.Column.Key.Equals("SerialNumber", StringComparison.OrdinalIgnoreCase))
                    {
                        if (currentRowCell.Value == DBNull.Value || string.IsNullOrEmpty(currentRowCell.Value.ToString()))
                        {
                            MessageBox.Show(this, Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties.Resources.Serial_Number_Error, Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties.Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            SetColumnError(rowView, currentRowCell.Column.Key, Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties.Resources.Serial_Number_Error);
                            return;
                        }
                    }
                    // Any error already set on any cell of the row, including one set by
                    // InitializeRow, stops the assignment here.
                    if (!string.IsNullOrEmpty(rowView.Row.GetColumnError(currentRowCell.Column.Key)))
                    {
                        //some error in grid , throw and user should correct it
                        MessageBox.Show(this, string.Format(Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties.Resources.GridRowError,string.Empty, Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties.Resources.Available_Columns_Table), Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties.Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // check for TCC device exist or not
                if (m_tccDevicesList == null || (m_tccDevicesList != null && m_tccDevicesList.Count == 0))
                {
                    return;
                }

                //Lets display the warning if the row has an empty serial number
                if (!((DBNull.Value.Equals(rowView.Row["SerialNumber"]))) &&
                    (string.IsNullOrEmpty(((TallalorVoyCoreDefinitions.DSColumnInfo.ColumnInfoRow)(rowView.Row)).SerialNumber)))
                {
                    MessageBox.Show(this, Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties.Resources.Serial_Number_Error, Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties.Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                //Chech if it has valid serial number that needs to be displayed and user to choose one
                //on hceking it

                if (m_tccDevicesList != null && m_tccDevicesList.Count == 1)
                {
                    // With exactly one device present it is used without asking. The picker is
                    // shown only for two or more, because an empty list has already returned
                    // above.
                    serialNumber = m_tccDevicesList.Keys.ToList()[0];
                    m_deviceName = GetDeviceDisplayName(serialNumber);
                }
                else
                {
                    List<DeviceList> deviceList = new List<DeviceList>();
                    foreach (string key in m_tccDevicesList.Keys)
                    {
                        deviceList.Add(
                            new DeviceList() { Key = key, Value = m_tccDevicesList[key], DisplayText = GetDeviceDisplayName(key) + "[" + key + "]" }
                            );
                    }

                    DeviceSelectionUI deviceSelector = new DeviceSelectionUI(deviceList);
                    // If the dialog is cancelled, nothing is changed and the row stays unassigned.
                    DialogResult dialogResult = deviceSelector.ShowDialog();

                    if (dialogResult == DialogResult.OK)
                    {
                        serialNumber = deviceSelector.DeviceSerialNumber;
                        m_deviceName = GetDeviceDisplayName(serialNumber);
                    }
                    else
                    {
                        return;
                    }
                }

                // m_deviceName is a field reused by each assignment. An empty display name aborts
                // before the row is moved, so no row is ever tagged with a blank name.
                if (String.IsNullOrEmpty(m_deviceName))
                {
                    TraceMe.TraceInfo(1, methodName, "Unable to find the display name for the device serial number: " + serialNumber);
                    MessageBox.Show(this, Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties.Resources.Unable_To_Assign_Colum, Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties.Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // move the selected row to tagged column grid
                ((TallalorVoyCoreDefinitions.DSColumnInfo.ColumnInfoRow)dataRow).DeviceSerialNumber = serialNumber;
                ((TallalorVoyCoreDefinitions.DSColumnInfo.ColumnInfoRow)dataRow).DeviceName = m_deviceName + " [" + serialNumber + "]";

                // ImportRow copies values and row state into the tagged table, so this must run
                // while the row still belongs to the available table. Removing it first would
                // detach it before the copy. A row that is still new stays new in the tagged
                // table, which the save path depends on together with the dirty flag below.
                m_taggedColumns.ImportRow(dataRow);
                m_availableColumns.RemoveColumnInfoRow((TallalorVoyCoreDefinitions.DSColumnInfo.ColumnInfoRow)dataRow);
                this.IsDirty = true; //Importang : without his not able to save assigned row

                // When no available rows are left, Assign is disabled. Otherwise the first row is
                // made active and selected, so the next Assign has a row to act on.
                if (m_availableColumns.Count == 0)
                {
                    btnAssign.Enabled = false;
                }
                else
                {
                    ugNonTaggedColumns.ActiveRow = ugNonTaggedColumns.Rows[0];
                    this.ugNonTaggedColumns.Selected.Rows.Clear();
                    this.ugNonTaggedColumns.Selected.Rows.Add(this.ugNonTaggedColumns.Rows[0]);
                }
            }
        }
        catch (IndexOutOfRangeException ex)
        {                        
            TraceMe.TraceException(1, methodName, ex.ToString());
            MessageBox.Show(this, Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties.Resources.Serial_Number_Error, Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties.Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        catch (Exception ex)
        {
            TraceMe.TraceException(1, methodName, ex.ToString());
            MessageBox.Show(this, ex.Message, Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties.Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        finally
        {
            TraceMe.Exit(1, methodName);
        }
    }

    /// <summary>
    /// This event gets called when the user clicks the remove button.
    /// </summary>
    /// <param name="sender">object that raised the event</param>
    /// <param name="e">event args that send with the event</param>
    private void btnRemove_Click(object sender, System.EventArgs e)
    {
        string methodName = "ColumnSetupControl.btnRemove_Click";
        TraceMe.Entry(1, methodName);

        try
        {
            if (null != ugTaggedColumns.ActiveRow)
            {
                DataRowView rowView = ugTaggedColumns.ActiveRow.ListObject as DataRowView;

                // Rows flagged Tagged cannot be moved back. Only the device serial number, device
                // name and position are cleared for rows that may return.
                if (rowView.Row is TallalorVoyCoreDefinitions.DSColumnInfo.ColumnInfoRow &&
                    ((TallalorVoyCoreDefinitions.DSColumnInfo.ColumnInfoRow)rowView.Row).Tagged == true)
                {
                    MessageBox.Show(this, Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties.Resources.TaggedColumnCanNotBeRemoved, Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties.Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    //remove the RCDriver id tags if exists
                    ((TallalorVoyCoreDefinitions.DSColumnInfo.ColumnInfoRow)rowView.Row).DeviceSerialNumber = string.Empty;
                    ((TallalorVoyCoreDefinitions.DSColumnInfo.ColumnInfoRow)rowView.Row).DeviceName = string.Empty;
                    ((TallalorVoyCoreDefinitions.DSColumnInfo.ColumnInfoRow)rowView.Row).Position = string.Empty;

                    // The cleared row is copied back into the available table before it is removed
                    // from the tagged table, for the same reason as in Assign. After the import
                    // the non-tagged grid has at least one row, so Rows[0] below exists.
                    m_availableColumns.ImportRow((TallalorVoyCoreDefinitions.DSColumnInfo.ColumnInfoRow)rowView.Row);
                    ugNonTaggedColumns.ActiveRow = ugNonTaggedColumns.Rows[0];
                    this.ugNonTaggedColumns.Selected.Rows.Clear();
                    this.ugNonTaggedColumns.Selected.Rows.Add(this.ugNonTaggedColumns.Rows[0]);
                    m_taggedColumns.RemoveColumnInfoRow((TallalorVoyCoreDefinitions.DSColumnInfo.ColumnInfoRow)rowView.Row);
                    this.IsDirty = true;

                    // The same rule as in Assign applies: Remove is disabled when the tagged table
                    // is empty, otherwise the first tagged row becomes active and selected.
                    if (m_taggedColumns.Count == 0)
                    {
                        btnRemove.Enabled = false;
                    }
                    else
                    {
                        ugTaggedColumns.ActiveRow = ugTaggedColumns.Rows[0];
                        this.ugTaggedColumns.Selected.Rows.Clear();
                        this.ugTaggedColumns.Selected.Rows.Add(this.ugTaggedColumns.Rows[0]);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            TraceMe.TraceException(1, methodName, ex.ToString());
            MessageBox.Show(this, ex.Message, Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties.Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        finally
        {
            TraceMe.Exit(1, methodName);
        }
    }

    /// <summary>
    /// This event gets called when the user clicks the apply button.
    /// </summary>
    /// <param name="sender">object that raised the event</param>
    /// <param name="e">event args that send with the event</param>
    private void btnApply_Click(object sender, System.EventArgs e)
    {
        string methodName = "ColumnSetupControl.btnApply_Click";
        TraceMe.Entry(1, methodName);

        try
        {
            // Nothing is saved unless there are pending changes and validation passes. Untagged
            // rows are saved before tagged ones. If the tagged save throws, the untagged changes
            // are already stored, and the form stays dirty so Apply can be retried.
            if (this.IsDirty && ValidateDataBeforeSave())
            {

                //get untagged columns details
                TallalorVoyCoreDefinitions.DSColumnInfo.ColumnInfoDataTable unTaggedColumns = this.GetUntaggedColumnsDetails();
                //Save the untagged columns details in back end database
                this.m_provider.SaveColumnsDetails(unTaggedColumns);
                //Save the tagged columns details in back end database
                this.SaveTaggedColumnsDetails();
                // update the grids after saving

                this.FillColumnsGrid(); // to refresh the column updation speed and unassign the disconnectd tcc columns
                // The dirty flag and Apply button are reset only after both saves and the reload
                // have succeeded.
                this.IsDirty = false;
                this.btnApply.Enabled = false;
            }
        }
        catch (Exception ex)
        {
            TraceMe.TraceException(1, methodName, ex.ToString());
            MessageBox.Show(this, ex.Message, Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties.Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        finally
        {
            TraceMe.Exit(1, methodName);
        }
    }
	}
}
