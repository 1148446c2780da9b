/*
 * Builds and wires the two column grids of the column setup form: one for untagged columns and one
 * for tagged columns. FillColumnsGrid splits the provider's column table into those two grids by
 * device serial number. GetTaggedColumnsDetails then packs the tagged rows into fixed-size value
 * arrays for each temperature controller device. The grid layout is saved to, and restored from,
 * one XML file in the customer home "appstore" folder, with an embedded default used when that
 * file is absent. RegisterGridEvents attaches the handlers, including the drop-down hooks that
 * work with the IncrementCounter value list built in FillDropDownColumn.
 */
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik
{
    public partial class ColumnSetupControl : Form, IVoyMenuInfoProvider, IVoyMenuInvoker
    {
        /// <summary>
        /// Function to fetch the column details from the global variable Tagged Columns List
        /// to the specific Temperature Controllers Column List.
        /// Note: For both the columns tagged for a TCC, we will retrieve them in the order in which they are
        /// tagged and the way in which they are displayed in the Active Column Setup dialog.
        /// </summary>
        /// <returns>Mapping between the Tagged Columns</returns>
        Dictionary<string, Dictionary<string, Array>> GetTaggedColumnsDetails()
        {
            string strMethodName = "ColumnSetupControl.GetTaggedColumnsDetails";
            TraceMe.Entry(DebugLevel.TEMP, strMethodName);
            try
            {
                // The outer key is the device ID. The inner dictionary maps a column position, or
                // m_BothColumnsTagsPresent, to an array of 13 values for each column.
                // Dictionary.Add throws on a duplicate key, so the IDs in m_tccDevicesList must be
                // distinct.
                Dictionary<string, Dictionary<string, Array>> _tccTagColumnsInfo = new Dictionary<string, Dictionary<string, Array>>();
                foreach (string deviceID in m_tccDevicesList.Values)
                {
                    // A row with a null DeviceID is compared as an empty string, so it matches
                    // only a device whose ID is empty.
                    List<DSColumnInfo.ColumnInfoRow> tagColumnsInfo = m_taggedColumns.Where(
                        (t => deviceID.Equals(!t.IsDeviceIDNull() ? t.DeviceID : string.Empty))).ToList();
                    // Devices with no tagged column get no entry at all, so callers must not
                    // assume every device ID is a key.
                    if (tagColumnsInfo != null && tagColumnsInfo.Count > 0)
                    {
                        Array result = null;

                        // The array is sized for exactly one or two tagged rows: 13 slots per
                        // column, filled in the fixed field order below.
                        if (tagColumnsInfo.Count == 2)
                            result = new object[26];

                        if (tagColumnsInfo.Count == 1)
                            result = new object[13];

                        Dictionary<string, Array> columnsInfo = new Dictionary<string, Array>();
                        int count = 0;
                        int rowCount = 0;

                        // For two rows, count keeps running across iterations. The first column
                        // fills slots 0 to 12 and the second fills 13 to 25, both in the same
                        // array.
                        foreach (DSColumnInfo.ColumnInfoRow columnsinfo in tagColumnsInfo)
                        {
                            result.SetValue(columnsinfo.Description, count++);
                            result.SetValue(columnsinfo.ColumnLength, count++);
                            result.SetValue(columnsinfo.ColumnDiameter, count++);
                            result.SetValue(columnsinfo.ParticleSize, count++);
                            result.SetValue(columnsinfo.ProductNumber, count++);
                            result.SetValue(columnsinfo.SerialNumber, count++);
                            result.SetValue(columnsinfo.BatchNumber, count++);
                            result.SetValue(columnsinfo.VoidVolume, count++);
                            result.SetValue(columnsinfo.MaxPressure, count++);
                            result.SetValue(columnsinfo.MaxTemperature, count++);
                            result.SetValue(columnsinfo.MaxpH, count++);
                            result.SetValue(columnsinfo.NoOfInjections, count++);
                            result.SetValue(columnsinfo.Comment, count++);

                            // A single column is keyed by its own Position. With two columns, the
                            // shared array is stored once, only after the last row, under
                            // m_BothColumnsTagsPresent. Example: two rows give rowCount 1 on the
                            // second pass, and 1 + 1 == 2 adds it.
                            if (tagColumnsInfo.Count < 2)
                                columnsInfo.Add(columnsinfo.Position, result);
                            else
                            {
                                if (rowCount + 1 == tagColumnsInfo.Count)
                                    columnsInfo.Add(m_BothColumnsTagsPresent, result);
                            }

                            rowCount++;
                        }

                        _tccTagColumnsInfo.Add(deviceID, columnsInfo);
                    }
                }

                return _tccTagColumnsInfo;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(DebugLevel.TEMP, strMethodName, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(DebugLevel.TEMP, strMethodName);
            }
        }

        /// <summary>
        /// Saves grid layout.
        /// </summary>
        void SaveGridLayoutBeforeClose()
        {
            // Writes the tagged grid's layout to the file that LoadGridLayout later applies to
            // both grids. The folder is created first because SaveAsXml needs an existing
            // directory.
            string strMethodName = "ColumnSetupControl.SaveGridLayoutBeforeClose";

            TraceMe.Entry(DebugLevel.TEMP, strMethodName);
            try
            {
                //Get the folder where Column Setup Layout is saved and create if not existing
                string saveLayoutPath = System.IO.Path.Combine(m_sysHelper.GetCustomerHome(), "appstore");

                if (!Directory.Exists(saveLayoutPath))
                {
                    Directory.CreateDirectory(saveLayoutPath);
                }

                //Use the folder path to save the Column Setup Layout
                layoutPath = Path.Combine(saveLayoutPath, "ColumnSetupLayout.xml");
                ugTaggedColumns.DisplayLayout.SaveAsXml(layoutPath);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(DebugLevel.TEMP, strMethodName, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(DebugLevel.TEMP, strMethodName);
            }
        }

        /// <summary>
        /// Loads the grid with the saved layout or with the default layout.
        /// </summary>
        private void LoadGridLayout()
        {
            string strMethodName = "ColumnSetupControl.ManageGridLayout";

            TraceMe.Entry(DebugLevel.TEMP, strMethodName);
            try
            {
                //Gets the saved Column Setup Layout folder path
                string saveLayoutPath = System.IO.Path.Combine(m_sysHelper.GetCustomerHome(), "appstore");

                if (!Directory.Exists(saveLayoutPath))
                {
                    Directory.CreateDirectory(saveLayoutPath);
                }

                layoutPath = Path.Combine(saveLayoutPath, "ColumnSetupLayout.xml");
                // A saved file takes priority over the embedded default. If loading it fails, the
                // error is only traced and the grids keep their current layout; the default is not
                // tried.
                if (File.Exists(layoutPath))
                {
                    try
                    {
                        ugTaggedColumns.DisplayLayout.LoadFromXml(layoutPath);
                        ugNonTaggedColumns.DisplayLayout.LoadFromXml(layoutPath);
                    }
                    catch (Exception ex)
                    {
                        TraceMe.TraceException(DebugLevel.TEMP, strMethodName, ex.ToString());
                    }
                }
                else //Initial load from default Column Setup Layout
                {
                    // The default layout is an embedded resource string. It is written into a
                    // memory stream because LoadFromXml is called here with a stream rather than a
                    // path.
                    string columnSetupLayout = ZalriVik.Properties.Resources.ColumnSetupLayout;
                    using (MemoryStream mStream = new MemoryStream())
                    {
                        using (StreamWriter writer = new StreamWriter(mStream))
                        {
                            writer.Write(columnSetupLayout);
                            writer.Flush();
                            // The stream is rewound before each load so that both grids read the
                            // same XML from its start. Without the second reset, the second grid
                            // would start reading at the point where the first load stopped.
                            mStream.Position = 0;
                            ugTaggedColumns.DisplayLayout.LoadFromXml(mStream);
                            writer.Flush();
                            mStream.Position = 0;
                            ugNonTaggedColumns.DisplayLayout.LoadFromXml(mStream);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(DebugLevel.TEMP, strMethodName, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(DebugLevel.TEMP, strMethodName);
            }
        }

        /// <summary>
        /// Called for cell data errors. It suppresses the grid's error event, leaves edit mode and
        /// keeps the entered value instead of restoring the original. It always ends editing on the
        /// untagged grid, whichever grid raised the error.
        /// </summary>
        private void HandleCellDataError(CellDataErrorEventArgs e)
        {
            string strMethodName = "ColumnSetupControl.HandleCellDataError";

            TraceMe.Entry(DebugLevel.TEMP, strMethodName);
            try
            {
                e.RaiseErrorEvent = false;
                e.StayInEditMode = false;
                e.RestoreOriginalValue = false;

                //This issue is coming from Infragistics
                ugNonTaggedColumns.PerformAction(UltraGridAction.ExitEditMode);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(DebugLevel.TEMP, strMethodName, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(DebugLevel.TEMP, strMethodName);
            }
        }

        /// <summary>
        /// Replaces the IncrementCounter column's editor with an UltraDropDown of six choices. The
        /// order of the choices matters, because DisableAsFirmware hides the item at index 5, the
        /// AsFirmware entry added last here.
        /// </summary>
        private void FillDropDownColumn(InitializeLayoutEventArgs e)
        {
            string strMethodName = "ColumnSetupControl.FillDropDownColumn";

            TraceMe.Entry(DebugLevel.TEMP, strMethodName);
            try
            {
                var list = new ValueList();
                // DataValue types differ: the first item uses the integer 0 and the rest use
                // strings. A cell value must match one of these values to show its display text.
                var valueListItem1 = new ValueListItem { DataValue = 0, Tag = 0, DisplayText = Resources.Increment_Dont_Increment };
                list.ValueListItems.Add(valueListItem1);
                var valueListItem2 = new ValueListItem { DataValue = "Always", Tag = "Always", DisplayText = Resources.Increment_Always_increment};
                list.ValueListItems.Add(valueListItem2);
                var valueListItem3 = new ValueListItem { DataValue = "1", Tag = 1, DisplayText = Resources.Increment_When_Valve_Position_1 };
                list.ValueListItems.Add(valueListItem3);
                var valueListItem4 = new ValueListItem { DataValue = "2", Tag = 2, DisplayText = Resources.Increment_When_Valve_Position_2 };
                list.ValueListItems.Add(valueListItem4);
                var valueListItem5 = new ValueListItem { DataValue = "More", DisplayText = Resources.Increment_When_Valve_Position_Other };
                list.ValueListItems.Add(valueListItem5);
                var valueListItem6 = new ValueListItem { DataValue = "AsFirmware" };
                valueListItem4.Tag = "AsFirmware";
                valueListItem6.DisplayText = Resources.Increment_AsFirmware;
                list.ValueListItems.Add(valueListItem6);

                var dddlCounter = new UltraDropDown();
                // The drop-down binds directly to the ValueListItems collection. Its display and
                // value members are property names read from resources, and they must match the
                // names of ValueListItem's properties.
                dddlCounter.DataSource = list.ValueListItems;
                dddlCounter.DisplayMember = Resources.DisplayText;
                dddlCounter.Size = new System.Drawing.Size(200, 300);
                dddlCounter.ValueMember = Resources.DataValue;

                UltraGridColumn colCounter2 = e.Layout.Bands[0].Columns["IncrementCounter"];
                // The drop-down is made as wide as the grid column. Its extra columns, headers and
                // band header are hidden, so only the display text shows.
                dddlCounter.DisplayLayout.Bands[0].Columns[Resources.DisplayText].Width = colCounter2.Width;
                dddlCounter.DisplayLayout.Bands[0].Columns[Resources.Tag].Hidden = true;
                dddlCounter.DisplayLayout.Bands[0].Columns[Resources.DisplayText].Header.Caption = string.Empty;
                dddlCounter.DisplayLayout.Bands[0].Columns[1].Hidden = true;
                dddlCounter.DisplayLayout.Bands[0].Columns[2].Hidden = true;
                dddlCounter.DisplayLayout.Bands[0].Columns[3].Hidden = true;
                dddlCounter.DisplayLayout.Bands[0].HeaderVisible = false;
                dddlCounter.AfterCloseUp += ddlCounter_AfterCloseUp;
                dddlCounter.DisplayLayout.Bands[0].ColHeadersVisible = false;

                // The DropDownList style limits the cell to the listed values; free text is not
                // accepted.
                colCounter2.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
                colCounter2.ValueList = dddlCounter;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(DebugLevel.TEMP, strMethodName, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(DebugLevel.TEMP, strMethodName);
            }
        }

        /// <summary>
        /// Register the Grid related Events
        /// </summary>
        private void RegisterGridEvents()
        {
            // Each += adds another subscription, so calling this more than once makes every
            // handler run several times per event. Handlers receive only events raised after they
            // are attached, including InitializeLayout during binding.
            string strMethodName = "ColumnSetupControl.RegisterGridEvents";

            TraceMe.Entry(DebugLevel.TEMP, strMethodName);
            try
            {
                ugNonTaggedColumns.InitializeLayout += ugNonTaggedColumns_InitializeLayout;
                ugNonTaggedColumns.AfterCellUpdate += ugNonTaggedColumns_AfterCellUpdate;
                ugTaggedColumns.InitializeLayout += ugTaggedColumns_InitializeLayout;
                ugTaggedColumns.AfterCellUpdate += ugTaggedColumns_AfterCellUpdate;
                ugNonTaggedColumns.AfterSelectChange += ugNonTaggedColumns_AfterSelectChange;
                ugTaggedColumns.AfterSelectChange += ugTaggedColumns_AfterSelectChange;
                ugNonTaggedColumns.CellDataError += ugNonTaggedColumns_CellDataError;
                ugNonTaggedColumns.Error += ugNonTaggedColumns_Error;
                ugTaggedColumns.CellDataError += ugTaggedColumns_CellDataError;
                ugNonTaggedColumns.BeforeCellUpdate += ugNonTaggedColumns_BeforeCellUpdate;
                ugTaggedColumns.BeforeCellUpdate += ugTaggedColumns_BeforeCellUpdate;
                ugNonTaggedColumns.BeforeColRegionScroll += ugNonTaggedColumns_BeforeColRegionScroll;
                ugTaggedColumns.BeforeColRegionScroll += ugTaggedColumns_BeforeColRegionScroll;
                ugTaggedColumns.AfterColPosChanged += ugTaggedColumns_AfterColPosChanged;
                ugNonTaggedColumns.AfterColPosChanged += ugNonTaggedColumns_AfterColPosChanged;
                ugNonTaggedColumns.BeforeEnterEditMode += ugNonTaggedColumns_BeforeEnterEditMode;
                ugTaggedColumns.BeforeEnterEditMode += ugTaggedColumns_BeforeEnterEditMode;
                ugNonTaggedColumns.AfterRowInsert += ugNonTaggedColumns_AfterRowInsert;
                ugNonTaggedColumns.AfterCellActivate += ugNonTaggedColumns_AfterCellActivate;
                ugNonTaggedColumns.BeforeRowUpdate += ugNonTaggedColumns_BeforeRowUpdate;
                ugNonTaggedColumns.AfterRowsDeleted += ugNonTaggedColumns_AfterRowsDeleted;
                ugTaggedColumns.InitializeRow += ugTaggedColumns_InitializeRow;
                ugNonTaggedColumns.InitializeRow += ugNonTaggedColumns_InitializeRow;
                ugTaggedColumns.BeforeCellListDropDown += ugTaggedColumns_BeforeCellListDropDown;
                ugNonTaggedColumns.BeforeCellListDropDown += ugNonTaggedColumns_BeforeCellListDropDown;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(DebugLevel.TEMP, strMethodName, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(DebugLevel.TEMP, strMethodName);
            }
        }

        /// <summary>
        /// Occurs before a drop-down ValueList is displayed in a cell.
        /// </summary>
        private void ugNonTaggedColumns_BeforeCellListDropDown(object sender, CancelableCellEventArgs e)
        {
            string strMethodName = "ColumnSetupControl.ugNonTaggedColumns_BeforeCellListDropDown";
            TraceMe.Entry(DebugLevel.MAX, strMethodName);
            try
            {
                // Errors are traced and not rethrown, so a failure here does not stop the list
                // from opening.
                DisableAsFirmware(sender as UltraGrid);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(DebugLevel.MAX, strMethodName, ex);
            }
            finally
            {
                TraceMe.Exit(DebugLevel.MAX, strMethodName);
            }
        }
        
        /// <summary>
        /// Occurs before a drop-down ValueList is displayed in a cell.
        /// </summary>
        private void ugTaggedColumns_BeforeCellListDropDown(object sender, CancelableCellEventArgs e)
        {
            string strMethodName = "ColumnSetupControl.ugTaggedColumns_BeforeCellListDropDown";
            TraceMe.Entry(DebugLevel.MAX, strMethodName);
            try
            {
                DisableAsFirmware(sender as UltraGrid);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(DebugLevel.MAX, strMethodName, ex);
            }
            finally
            {
                TraceMe.Exit(DebugLevel.MAX, strMethodName);
            }
        }

        /// <summary>
        /// For a row whose Tagged cell is false, hides the sixth row (index 5) of the active
        /// column's drop-down, the AsFirmware choice in FillDropDownColumn's order. This relies on
        /// an active cell whose column's ValueList is an UltraDropDown. A null active cell or a
        /// missing Tagged value throws, and the exception is only traced.
        /// </summary>
        private void DisableAsFirmware(UltraGrid grid)
        {
            string strMethodName = "ColumnSetupControl.DisableAsFirmware";
            TraceMe.Entry(DebugLevel.MAX, strMethodName);
            try
            {
                if (!(bool) grid.ActiveCell.Row.Cells["Tagged"].Value)
                {
                    var objvLst = grid.ActiveCell.Column.ValueList as UltraDropDown;
                    objvLst.Rows[5].Hidden = true;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(DebugLevel.MAX, strMethodName, ex);
            }
            finally
            {
                TraceMe.Exit(DebugLevel.MAX, strMethodName);
            }
        }

        /// <summary>
        /// Clears the device name error of rows that are not dirty.
        /// </summary>
        private void ugNonTaggedColumns_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            string strMethodName = "ColumnSetupControl.ugNonTaggedColumns_InitializeRow";

            TraceMe.Entry(DebugLevel.MAX, strMethodName);
            try
            {
                // Rows not backed by a DataRowView are skipped, as are rows whose IsDirty flag is
                // true; edited rows keep their DeviceName error. IsDirty is cast to bool, so a
                // DBNull value throws and leads to the error message box.
                DataRowView currRow = e.Row.ListObject as DataRowView;

                if (currRow == null || currRow.Row == null || (bool)currRow.Row["IsDirty"])
                    return;

                // An empty error string clears any DeviceName error on a row the user has not
                // changed.
                SetColumnError(currRow, "DeviceName", string.Empty);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(DebugLevel.MAX, strMethodName, ex.ToString());
                MessageBox.Show(this, Resources.Initialized_Row_Failed, Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(DebugLevel.MAX, strMethodName);
            }
        }

        /// <summary>
        /// Function to fill the columns (Tagged/Untagged) grids based on the details fetched from Return Column List
        /// </summary>
        public void FillColumnsGrid()
        {
            string strMethodName = "ColumnSetupControl.FillColumnsGrid";
            TraceMe.Entry(DebugLevel.TEMP, strMethodName);

            try
            {
                // A null result from the provider becomes an empty table, so the binding below
                // always has a data source.
                m_availableColumns = m_provider.GetColumnDetails();

                if (m_availableColumns == null)
                    m_availableColumns = new DSColumnInfo.ColumnInfoDataTable();

                // Import all Identified Tagged columns into new Table
                string configKey = ZalriVik.Properties.Resources.Key_ResourceName;
                m_taggedColumns = new DSColumnInfo.ColumnInfoDataTable();
                // The engine's result replaces the empty table created on the line above, so
                // m_taggedColumns holds whatever the engine returns.
                m_taggedColumns = GetTaggedColumnDetailsFromEngine(configKey);
                // Any column with a non-empty DeviceSerialNumber is treated as tagged. ToList
                // copies the matches first, so removing rows from m_availableColumns inside the
                // loop does not change the sequence being iterated.
                var availableColumnsDevice = m_availableColumns.Where(t => !string.IsNullOrEmpty(t.DeviceSerialNumber)).ToList();

                foreach (var taggedColumnRow in availableColumnsDevice)
                {
                    // ImportRow copies the row into the tagged table before the original is
                    // removed, so each such row ends up in exactly one grid.
                    m_taggedColumns.ImportRow(taggedColumnRow);
                    m_availableColumns.RemoveColumnInfoRow(taggedColumnRow);
                }

                //Set Datasource for Untagged Grid
                ugNonTaggedColumns.DataSource = m_availableColumns;
                ugNonTaggedColumns.DataBind();

                // Clear sorted columns
                ugTaggedColumns.DisplayLayout.Bands[0].SortedColumns.Clear();

                //Sort Tagged Grid DataSource
                DataView dv = m_taggedColumns.DefaultView;
                // Descending order on the boolean Tagged column puts rows whose Tagged value is
                // true above those whose value is false.
                dv.Sort = "Tagged DESC";

                //Set Datasource for Tagged Grid
                ugTaggedColumns.DataSource = dv;
                ugTaggedColumns.DataBind();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(DebugLevel.TEMP, strMethodName, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(DebugLevel.TEMP, strMethodName);
            }
        }
    }
}
