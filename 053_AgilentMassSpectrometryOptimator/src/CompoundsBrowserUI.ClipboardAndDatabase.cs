using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

//Optimator class library
using Agilent.MassSpectrometry.Optimator.Optimizer;
using Agilent.MassSpectrometry.Optimator.Shared;
using Agilent.MassSpectrometry.Optimator.DataSourceManager;
using Agilent.MassSpectrometry.Optimator.DataAccessManager;
using Agilent.MassSpectrometry.Optimator.CompoundsBrowser.Properties;

namespace Agilent.MassSpectrometry.Optimator.CompoundsBrowser
{
    internal partial class CompoundsBrowserUI : Form
    {
        #region Misc Methods
        /// <summary>
        /// It copies the selected Rows on the Grid
        /// </summary>
        private void CopyCompoundTableRowsOrCells()
        {
            // Any exception is swallowed, so a failed copy leaves the clipboard and the
            // last-operation record as far as they got.
            try
            {
                // Rows win over cells: when both are selected, only the rows are cloned and
                // recorded.
                if (ultraGrid.Selected.Rows.Count > 0)
                {
                    //Clone the table with exactly same structure.
                    m_tableCopiedRows = ((DataRowView)ultraGrid.Selected.Rows[0].ListObject).DataView.Table.Clone();

                    //Keep track of last operation performed on the grid.
                    m_gridLastOperationDone.SetOperation(GRIDTABLE.COMPOUND_TABLE, GRIDOPERATION.COPYROWS, (BAND)ultraGrid.Selected.Rows[0].Band.Index);

                    // A row copy clears any pending cut rows, so a later paste treats the
                    // clipboard as a copy, not a move.
                    m_cutGridRows.Clear();
                    m_copiedDataRowViews.Clear();
                    // The count is read once before the loop, so the copy matches the selection at
                    // the start of the loop.
                    for (int i = 0, totalRows = ultraGrid.Selected.Rows.Count; i < totalRows; i++)
                    {
                        // Each row view is kept as well as imported, so the source rows can be
                        // found again after the paste.
                        DataRowView rowView = (DataRowView)ultraGrid.Selected.Rows[i].ListObject;
                        m_copiedDataRowViews.Add(rowView);
                        // ImportRow keeps the row's values and state in the cloned table, separate
                        // from the grid's table.
                        m_tableCopiedRows.ImportRow(rowView.Row);
                    }
                }
                else if (ultraGrid.Selected.Cells.Count > 0)
                {
                    //Keep track of last operation performed on the grid.
                    m_gridLastOperationDone.SetOperation(GRIDTABLE.COMPOUND_TABLE, GRIDOPERATION.COPYCELLS, (BAND)ultraGrid.Selected.Cells[0].Band.Index);
                }

                // Multi-cell operations are narrowed to Copy only for the clipboard action and
                // then set back to Copy plus Undo; this order must be kept or the grid keeps the
                // narrowed setting.
                ultraGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.Copy;
                ultraGrid.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.CopySelectionToClipboard);
                ultraGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.Copy | Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.Undo;
            }
            catch (Exception)
            { /* Consume Exception */ }
        }
        /// <summary>
        /// It copies the selected Rows on the Grid
        /// </summary>
        private void CopySummaryViewTableRowsOrCells()
        {
            try
            {
                if (ultraGridSummaryView.Selected.Cells.Count > 0)
                {
                    //Keep track of last operation performed on the grid.
                    m_gridLastOperationDone.SetOperation(GRIDTABLE.SUMMARY_TABLE, GRIDOPERATION.COPYCELLS, (BAND)ultraGridSummaryView.Selected.Cells[0].Band.Index);
                }

                // This runs after the cell check, so when both rows and cells are selected the
                // band of the first row is the one recorded. Rows are still recorded as a cell
                // copy.
                if (ultraGridSummaryView.Selected.Rows.Count > 0)
                {
                    //Keep track of last operation performed on the grid.
                    m_gridLastOperationDone.SetOperation(GRIDTABLE.SUMMARY_TABLE, GRIDOPERATION.COPYCELLS, (BAND)ultraGridSummaryView.Selected.Rows[0].Band.Index);
                }

                ultraGridSummaryView.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.CopySelectionToClipboard);
            }
            catch (Exception)
            { /* Consume Exception */ }
        }

        /// <summary>
        /// It copies the selected Rows on the Grid
        /// </summary>
        private void CopyImportListTableRowsOrCells()
        {
            try
            {
                if (ultraGridImportList.Selected.Cells.Count > 0)
                {
                    //Keep track of last operation performed on the grid.
                    m_gridLastOperationDone.SetOperation(GRIDTABLE.IMPORTLIST_TABLE, GRIDOPERATION.COPYCELLS, (BAND)ultraGridImportList.Selected.Cells[0].Band.Index);
                }

                // When rows and cells are both selected, the band of the first row overwrites the
                // one from the cells.
                if (ultraGridImportList.Selected.Rows.Count > 0)
                {
                    //Keep track of last operation performed on the grid.
                    m_gridLastOperationDone.SetOperation(GRIDTABLE.IMPORTLIST_TABLE, GRIDOPERATION.COPYCELLS, (BAND)ultraGridImportList.Selected.Rows[0].Band.Index);
                }

                ultraGridImportList.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.CopySelectionToClipboard);
            }
            catch (Exception)
            { /* Consume Exception */ }
        }

        /// <summary>
        /// It cuts the selected Rows/Cells on the Grid.
        /// </summary>
        private void CutCompoundTableRowsOrCells()
        {
            try
            {
                if (ultraGrid.Selected.Rows.Count > 0)
                {
                    //Clone the table with exactly same structure.
                    m_tableCopiedRows = ((DataRowView)ultraGrid.Selected.Rows[0].ListObject).DataView.Table.Clone();

                    //Keep track of last operation performed on the grid.
                    m_gridLastOperationDone.SetOperation(GRIDTABLE.COMPOUND_TABLE, GRIDOPERATION.CUTROWS, (BAND)ultraGrid.Selected.Rows[0].Band.Index);

                    m_cutGridRows.Clear();
                    m_copiedDataRowViews.Clear();
                    // The count is read on every pass here, unlike the copy loop.
                    for (int i = 0; i < ultraGrid.Selected.Rows.Count; i++)
                    {
                        DataRowView rowView = (DataRowView)ultraGrid.Selected.Rows[i].ListObject;
                        m_copiedDataRowViews.Add(rowView);
                        m_tableCopiedRows.ImportRow(rowView.Row);
                    }
                }
                else if (ultraGrid.Selected.Cells.Count > 0)
                {
                    //Keep track of last operation performed on the grid.
                    m_gridLastOperationDone.SetOperation(GRIDTABLE.COMPOUND_TABLE, GRIDOPERATION.CUTCELLS, (BAND)ultraGrid.Selected.Cells[0].Band.Index);

                    //Save the selected cells/Rows objects
                    m_copyGridCells.Clear();
                    foreach (Infragistics.Win.UltraWinGrid.UltraGridCell cell in ultraGrid.Selected.Cells)
                        m_copyGridCells.Add(cell);
                    
                    // Only the cell branch of a cut puts data on the clipboard; a row cut only
                    // fills the cloned table and the kept row views.
                    ultraGrid.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.CopySelectionToClipboard);
                }
            }
            catch (Exception)
            { /* Consume Exception */ }
        }
        /// <summary>
        /// It paste the selected Rows/Cells on the Grid from the previously copied data.
        /// </summary>
        private void PasteCompoundTableRowsOrCells()
        {
        }
        /// <summary>
        ///  It returns the RowID for the compound table on which any operation needs to be perform
        /// </summary>
        /// <param name="gridTable"></param>
        /// <returns></returns>
        private long GetNewRowID(GRIDTABLE gridTable)
        {
            // The ID is raised before it is returned, so after a reset to -1 the first ID is 0,
            // then 1, 2 and so on. Any other table gets -1 and its counter is left alone.
            if (gridTable == GRIDTABLE.COMPOUND_TABLE)
                return m_rowIDForCompoundTable = m_rowIDForCompoundTable + 1;
            else
                return -1;
        }
        /// <summary>
        /// This method resets the RowID on the compound table to its initial 
        /// </summary>
        /// <param name="gridTable"></param>
        private void ResetRowID(GRIDTABLE gridTable)
        {
            // Resetting to -1 makes the next GetNewRowID call return 0.
            if (gridTable == GRIDTABLE.COMPOUND_TABLE)
                m_rowIDForCompoundTable = -1;
        }

        #endregion //Misc Methods

        #region Database Operation

        /// <summary>
        /// Opens and validates the database, reloads the compounds and refreshes the
        /// default-database marker, the path label and the project mode. Returns false on an empty
        /// path, a failed validation or any exception.
        /// </summary>
        private bool OpenDatabase(string databasePath)
        {
            try
            {
                if (string.IsNullOrEmpty(databasePath))
                {
                    return false;
                }

                // Create a new Agilent.MassSpectrometry.Optimator.DataSourceManager.TallalorDataSourceManager object
                if (m_pDataSourceMgr != null)
                {
                    m_pDataSourceMgr = null;
                }
                m_pDataSourceMgr = new Agilent.MassSpectrometry.Optimator.DataSourceManager.TallalorDataSourceManager();

                // Validation runs before the path is set, so an invalid file leaves the stored
                // database path and read-only flag unchanged.
                if (!m_pDataSourceMgr.ValidateDatabase(databasePath))
                {
                    return false;
                }
                m_pDataSourceMgr.SetDatabasePath(databasePath);

                // Set the database path
                m_OptimizerDataBase.DatabasePath = m_pDataSourceMgr.GetDatabasePath();

                // Set ReadOnly
                m_OptimizerDataBase.ReadOnly = m_pDataSourceMgr.IsReadOnlyDatabase();

                // Reset all the Variables
                m_compoundInfo = null;
                // The compound info is rebuilt over the new data source manager, so any reference
                // to the old one no longer reflects the open database.
                m_compoundInfo = new CompoundInfo(ref m_voyagerAdaptor, ref m_pDataSourceMgr);

                // Update the summary view
                if (ultraGridSummaryView.DisplayLayout.Bands[0].Columns.Count <= 0)
                {
                    // The summary grid is bound only when it has no columns yet; on later opens
                    // only the compound info is rebuilt.
                    ITallalorFilterClause filter = new TallalorFilterClause();
                    filter.ClearFilter();
                    filter.AddFilter("ProjectName", OperatorType.NOT_EQUAL, "'?'", ClauseCombinationOperator.NONE);
                    m_compoundInfo.LoadCompounds(filter);

                    ultraGridSummaryView.DataSource = m_compoundInfo.SummaryView;
                    RefreshSummaryTable();
                }

                // Enable the relative buttons
                m_mapMainMenuItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].Enabled = true;
                // Both entries are enabled here first; the branches below may disable them again.
                m_mapToolbarItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].SharedProps.Enabled = true;

                // Set the SetAsCurrent
                if (String.Compare(m_OptimizerDataBase.DatabasePath, GetConfigDefaultSettingValue("DefaultDatabase"), true) == 0)
                {
                    m_mapMainMenuItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].Checked = true;
                    m_mapMainMenuItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].Enabled = false;

                    // Ignore the click event
                    m_bBlockEvent_ultraToolbarsManagerToolClick = true;
                    m_tooButtonSetDefaultDatabase.Tag = true;
                    m_mapToolbarItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].SharedProps.AppearancesSmall.Appearance.Image = Optimator.CompoundsBrowser.Properties.Resources.Check;
                    m_mapToolbarItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].SharedProps.Enabled = false;
                    m_bBlockEvent_ultraToolbarsManagerToolClick = false;
                }
                else
                {
                    m_mapMainMenuItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].Checked = false;

                    // Ignore the click event
                    m_bBlockEvent_ultraToolbarsManagerToolClick = true;
                    m_tooButtonSetDefaultDatabase.Tag = false;
                    m_mapToolbarItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].SharedProps.AppearancesSmall.Appearance.Image = Optimator.CompoundsBrowser.Properties.Resources.UnCheck;
                    m_bBlockEvent_ultraToolbarsManagerToolClick = false;
                }

                // Set the current values
                string strDatabasePath = string.Empty;
                // A read-only database can't be made the default, so both entries are disabled
                // even after the enabling above.
                if (m_OptimizerDataBase.ReadOnly)
                {
                    m_mapMainMenuItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].Enabled = false;
                    m_mapToolbarItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].SharedProps.Enabled = false;
                    strDatabasePath = m_OptimizerDataBase.DatabasePath + " (ReadOnly)";
                }
                else
                {
                    strDatabasePath = m_OptimizerDataBase.DatabasePath;
                }
                // The full path, with any read-only suffix, is kept in the Tag, while the label
                // shows it shortened with a path ellipsis.
                lblCurrentDatabasePath.Tag = new string(strDatabasePath.ToCharArray());
                lblCurrentDatabasePath.Text = SharedGlobals.EllipsisText(strDatabasePath, lblCurrentDatabasePath, TextFormatFlags.PathEllipsis);

                //If the user is opening database from Xcalibur then ProjectType is not updated. So prompt it.
                if (string.IsNullOrEmpty(GetConfigDefaultSettingValue("ProjectType")))
                {
                    // Yes stores Peptide mode and No stores None with Compound mode. Any other
                    // result changes nothing, so the question comes back on the next open.
                    DialogResult dialogResult = MessageBox.Show(Properties.Resource.MSG_OPEN_DB_IN_PEPTIDE_MODE_YN, Properties.Resource.MSG_TITLE_OPTIMATOR, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    switch (dialogResult)
                    {
                        case System.Windows.Forms.DialogResult.Yes:
                            SetConfigDefaultSettingValue("ProjectType", "Peptide");
                            m_OptimizerAppMode = OPTIMIZER_APPMODE.PEPTIDE;
                            break;
                        case System.Windows.Forms.DialogResult.No:
                            SetConfigDefaultSettingValue("ProjectType", "None");
                            m_OptimizerAppMode = OPTIMIZER_APPMODE.NONE;
                            break;
                    }

                }
                //Initialized the controls
                InitializedFilterControls();

                return true;
            } // End of try block
            catch (Exception)
            {
                return false;
            }// End of catch block
        }

        /// <summary>
        /// This function asks the user to save the deleted rows before closing the database.
        /// </summary>
        /// <returns></returns>
        private bool PromptForChangesAndSave()
        {
            try
            {
                // With no deleted rows there is nothing to save, so closing may go on without a
                // question.
                if (m_deletedRows.Count == 0)
                    return true;
                DialogResult dialogResult = MessageBox.Show(Properties.Resource.MSG_SAVE_CHANGES_YNC, Properties.Resource.MSG_TITLE_OPTIMATOR, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                // Only Cancel stops the close. No goes on closing without saving.
                if (dialogResult == DialogResult.Cancel)
                {
                    return false;
                }
                if (dialogResult == DialogResult.No)
                {
                    return true;
                }
        
                // A failed save returns false, so the caller stops and the changes are kept.
                return SaveCurrentDatabase();
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// It saves the deleted summary view of the table.
        /// </summary>
        private bool SaveCurrentDatabase()
        {
            try
            {
                if (m_deletedRows.Count > 0)
                {
                    // The first deleted row sets the table layout. The table is named
                    // "CompoundInfo" so that name is the element name in the XML.
                    DataTable tableCloned = m_deletedRows[0].Table.Clone();
                    tableCloned.TableName = "CompoundInfo";
                    for (int i = 0; i < m_deletedRows.Count; i++)
                        tableCloned.ImportRow(m_deletedRows[i]);

                    System.IO.StringWriter writer = new System.IO.StringWriter();
                    tableCloned.WriteXml(writer);
                    // The deleted rows are held as an XML string; with no deleted rows it is set
                    // to empty.
                    m_DeletedRecordsInXmlFormat = writer.ToString();
                }
                else
                    m_DeletedRecordsInXmlFormat = String.Empty;

                // The summary view is saved even when no rows were deleted, and the Save entries
                // are disabled only once it is saved.
                if (!m_compoundInfo.SaveSummaryView())
                    return false;
                m_mapMainMenuItems[CONTEXT_MENU_ITEMS.SAVE_DATABASE.ToString()].Enabled = false;
                m_mapToolbarItems[CONTEXT_MENU_ITEMS.SAVE_DATABASE.ToString()].SharedProps.Enabled = false;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion //Database Operation

    }
}
