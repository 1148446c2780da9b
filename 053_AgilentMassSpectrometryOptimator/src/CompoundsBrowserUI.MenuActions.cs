/*
 * Handles the compounds browser's menu and toolbar commands: PerformAction takes a command key and
 * runs the matching action. The actions are opening, copying and saving a database, marking the
 * default database, clipboard and delete work on the focused grid or text box, row expansion,
 * column visibility and ion number format. Save As copies the current database and opens the copy.
 * It then removes compounds pending deletion from the copy's summary view and project compound
 * lists, using the two list helpers. RefreshCompoundTable reloads the grid and drops pending
 * deletions, so it must run after anything that reads m_deletedRows.
 */
using Agilent.MassSpectrometry.Optimator.DataSourceManager;
using Agilent.MassSpectrometry.Optimator.Optimizer;
using Agilent.MassSpectrometry.Optimator.Shared;
// using qqqUtil; (no type of it is used here, and no part or registry holds it)
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Agilent.MassSpectrometry.Optimator.CompoundsBrowser.Properties;
using System.Diagnostics;
// using UtilityCSharp; (no type of it is used here, and no part or registry holds it)
using Infragistics.Win.UltraWinTabControl;
// using Core; (no type of it is used here, and no part or registry holds it)


namespace Agilent.MassSpectrometry.Optimator.CompoundsBrowser
{
    internal partial class CompoundsBrowserUI : Form
    {

        /// <summary>
        /// Performs required action for selected menu item
        /// </summary>
        /// <param name="menuKey"></param>
        private void PerformAction(CONTEXT_MENU_ITEMS menuKey)
        {
            // The wait cursor stays up for the whole command. The finally block restores the old
            // cursor, even after the early returns inside the switch. The catch below swallows any
            // exception, so a failed command leaves the form running.
            Cursor oldcurr = Cursor.Current; Cursor.Current = Cursors.WaitCursor;

            try
            {
                switch (menuKey)
                {
                    // The user is asked to save pending changes first, and the open is dropped if
                    // PromptForChangesAndSave returns false.
                    case CONTEXT_MENU_ITEMS.OPEN_DATABASE:
                        //---------------------------------->
                        if (!this.PromptForChangesAndSave())
                            return;

                        //if this optimator project is not saved then dont allow to open any database beside the current active one
                        //Give message to the user
                        if (string.Compare(System.Diagnostics.Process.GetCurrentProcess().ProcessName, "OptimatorUI") == 0)
                        {
                            // This warning appears only under a process named exactly OptimatorUI
                            // with an unsaved optimizer project. It does not stop the flow, and
                            // the folder dialog still follows.
                            if (!IsOptimizerProjectSaved)
                            {
                                MessageBox.Show(Resource.MSG_PROJ_IS_NOTSAVED_OPEN_DB, Resource.MSG_TITLE_OPTIMATOR, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                        }


                        //Prompt to user select optimizer database
                        FolderBrowserDialog dlgBrw = new FolderBrowserDialog();
                        dlgBrw.Description = Resource.MSG_SELECT_DATABASE;
                        // The folder dialog starts at Databases\Optimizer under the customer home
                        // reported by m_voyagerAdaptor, and its new-folder button is hidden.
                        dlgBrw.SelectedPath = Path.Combine(m_voyagerAdaptor.GetMHCustomerHome(), "Databases\\Optimizer");
                        dlgBrw.ShowNewFolderButton = false;
                        if (dlgBrw.ShowDialog() == DialogResult.OK)
                        {
                            //this is to defend on repeated open same database which will
                            //reset all modifications made to that db after that user 
                            //opened it last time
                            if (string.Compare(this.m_OptimizerDataBase.DatabasePath, dlgBrw.SelectedPath) == 0)
                            {
                                // Picking the path that is already open returns here, before
                                // OpenDatabase runs, so the open database is not reloaded over its
                                // unsaved edits.
                                MessageBox.Show(Resource.MSG_DB_ALREADY_OPENED, Resource.MSG_TITILE_DATABASEDIALOG, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }

                            bool opened = this.OpenDatabase(dlgBrw.SelectedPath);

                            if (!opened)
                            {
                                MessageBox.Show(Resource.ERR_LAOD_DATABASE, Resource.MSG_TITLE_OPTIMATOR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                //change m_tooButtonSetDefaultDatabase icons based on database
                                if (!this.m_OptimizerDataBase.ReadOnly)
                                {
                                    // The offer to make this the default database appears only for
                                    // a writable database, and only while the set-default button's
                                    // Tag is null or false.
                                    if (m_tooButtonSetDefaultDatabase.Tag == null ||
                                        !(bool)m_tooButtonSetDefaultDatabase.Tag)
                                    {
                                        if (DialogResult.Yes == MessageBox.Show(Resource.MSG_SET_DEFAULT_DB_YN, 
                                                                                Resource.MSG_TITLE_OPTIMATOR, 
                                                                                MessageBoxButtons.YesNo, 
                                                                                MessageBoxIcon.Question))
                                        {
                                            // On Yes, the path stored is the one m_pDataSourceMgr
                                            // reports after the open. The menu item and toolbar
                                            // tool are then both disabled and shown as checked, so
                                            // the default cannot be set again from either.
                                            SetConfigDefaultSettingValue("DefaultDatabase", m_pDataSourceMgr.GetDatabasePath());

                                            this.m_mapMainMenuItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].Enabled = false;
                                            this.m_mapMainMenuItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].Checked = true;

                                            // The flag is raised only while the toolbar tool's
                                            // image and enabled state are changed in code, and is
                                            // lowered right after.
                                            this.m_bBlockEvent_ultraToolbarsManagerToolClick = true;
                                            this.m_tooButtonSetDefaultDatabase.Tag = true;
                                            this.m_mapToolbarItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].SharedProps.AppearancesSmall.Appearance.Image = Resources.Check;
                                            this.m_mapToolbarItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].SharedProps.Enabled = false;
                                            this.m_bBlockEvent_ultraToolbarsManagerToolClick = false;
                                        }
                                    }
                                }

                                // Both grids are reloaded only after a successful open. A failed
                                // open keeps the current grids and shows the load error.
                                this.RefreshCompoundTable();
                                this.RefreshSummaryTable();
                            }
                        }
                        break;
                    //......................................................
                    case CONTEXT_MENU_ITEMS.SAVEAS_DATABASE:
                        // Save As copies the whole current database to the file chosen here. It
                        // then opens the copy and applies the pending compound deletions to it.
                        SaveFileDialog dlgBrowser = new SaveFileDialog();

                        if (dlgBrowser.InitialDirectory == "")
                        {
                            // When the dialog has no start folder, it opens in the Databases
                            // folder under the customer home.
                            dlgBrowser.InitialDirectory = Path.Combine(m_voyagerAdaptor.GetMHCustomerHome(), "Databases");
                        }
                        dlgBrowser.ShowDialog();

                        // The dialog result is not checked. FileName is handed to CopyDatabase as
                        // is, and nothing more happens unless that copy returns true.
                        string saveDBPath = dlgBrowser.FileName;
                        if (m_pDataSourceMgr.CopyDatabase(m_OptimizerDataBase.DatabasePath, saveDBPath))
                        {
                            // Everything below works on the copy, because OpenDatabase has
                            // switched to saveDBPath before the deletions are applied.
                            if (OpenDatabase(saveDBPath))
                            {
                                //change m_tooButtonSetDefaultDatabase icons based on database
                                if (!this.m_OptimizerDataBase.ReadOnly)
                                {
                                    if (m_tooButtonSetDefaultDatabase.Tag == null ||
                                        !(bool)m_tooButtonSetDefaultDatabase.Tag)
                                    {
                                        if (DialogResult.Yes == MessageBox.Show(Resource.MSG_SET_DEFAULT_DB_YN, Resource.MSG_TITLE_OPTIMATOR, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                                        {
                                            SetConfigDefaultSettingValue("DefaultDatabase", m_pDataSourceMgr.GetDatabasePath());

                                            this.m_mapMainMenuItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].Enabled = false;
                                            this.m_mapMainMenuItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].Checked = true;

                                            this.m_bBlockEvent_ultraToolbarsManagerToolClick = true;
                                            this.m_tooButtonSetDefaultDatabase.Tag = true;
                                            this.m_mapToolbarItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].SharedProps.AppearancesSmall.Appearance.Image = Resources.Check;
                                            this.m_mapToolbarItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].SharedProps.Enabled = false;
                                            this.m_bBlockEvent_ultraToolbarsManagerToolClick = false;
                                        }
                                    }
                                }


                                // m_deletedRows still holds the pending deletions here, because
                                // RefreshCompoundTable, which clears it, runs only at the end of
                                // this branch.
                                DataTable tempDeletedRows = null;


                                //fix BUG: #DE-BUG-95
                                //In Optimator, there is a View SummaryView and method_project table to store project info
                                //method_project's CompoundList and SelectedCompoundList column contains few CompoundIDs
                                //if user opens "SaveAs" a database containing some project info
                                //then user deletes a compound with ID which is used into others project (method_project)
                                //if user closes this db and open some older unmodified database all project info related to 
                                //deleted compound will show wrong info
                                //To fix this
                                //On SaveAs a db, first take info of compounds that is to be deleted, 
                                //then while saving, delete those compounds from tables

                                if (m_deletedRows.Count > 0)
                                {
                                    // Clone takes the schema only, and ImportRow then copies each
                                    // pending deleted row into this standalone table named
                                    // CompoundInfo. The rows therefore stay held here after
                                    // m_deletedRows is cleared. With no pending deletions,
                                    // tempDeletedRows stays null and the next block is skipped.
                                    tempDeletedRows = m_deletedRows[0].Table.Clone();

                                    tempDeletedRows.TableName = "CompoundInfo";

                                    for (int i = 0; i < m_deletedRows.Count; i++)
                                    {
                                        tempDeletedRows.ImportRow(m_deletedRows[i]);
                                    }
                                }


                                if (null != tempDeletedRows && tempDeletedRows.Rows.Count > 0)
                                {
                                    ITallalorFilterClause cl = new TallalorFilterClause();
                                    cl.ClearFilter();
                                    // The cleared filter clause loads every compound. The summary
                                    // view then holds all rows, not only those the current search
                                    // matched, so every deleted compound can be looked up in it.
                                    m_compoundInfo.LoadCompounds(cl);

                                    DataTable tableSummaryView = null;
                                    tableSummaryView = m_compoundInfo.SummaryView.Table;

                                    //Delete Rows From SummaryView
                                    List<int> rowsToDelete = new List<int>();

                                    foreach (DataRow temp in tempDeletedRows.Rows)
                                    {
                                        for (int k = 0; k < tableSummaryView.Rows.Count; k++)
                                        {
                                            // A summary row matches when its trimmed compound ID
                                            // and its trimmed project name both equal those of the
                                            // deleted row. The break marks at most one summary row
                                            // per deleted row, and Contains stops an index from
                                            // being taken twice. So two deleted rows with the same
                                            // ID and project mark two different summary rows.
                                            if (   (tableSummaryView.Rows[k][OPTCMPINFO_COMPOUNDID].ToString().Trim() == temp[OPTCMPINFO_COMPOUNDID].ToString().Trim())
                                                && (tableSummaryView.Rows[k]["ProjectName"].ToString().Trim() == temp["ProjectName"].ToString().Trim())
                                                && (!rowsToDelete.Contains(k)))
                                            {
                                                rowsToDelete.Add(k);
                                                break;
                                            }
                                        }
                                    }

                                    // The indices are sorted ascending, and each one is reduced by
                                    // the number of rows already deleted, because each Delete
                                    // moves the later rows up by one. For example, indices 2, 5
                                    // and 9 are deleted as positions 2, 4 and 7.
                                    rowsToDelete.Sort();
                                    int rowsDelCount = 0;
                                    foreach (int r in rowsToDelete)
                                    {
                                        m_compoundInfo.SummaryView.Delete(r - rowsDelCount);
                                        rowsDelCount += 1;
                                    }

                                    //update table contents
                                    m_compoundInfo.SaveSummaryView();


                                    //Edit project related tables too
                                    ITallalorDataViewerObject prj = m_pDataSourceMgr.GetProjectView(cl);
                                    // The project view is loaded with the same cleared filter. Its
                                    // table is walked row by row and edited in place through
                                    // svProj.Table.
                                    DataView svProj = prj.GetDataView();
                                    tableSummaryView = svProj.Table;

                                    // projectRowIndex follows the foreach position, so it indexes the same row
                                    // in svProj.Table, which is the table being enumerated.
                                    int projectRowIndex = 0;
                                    foreach (DataRow r in tableSummaryView.Rows)
                                    {
                                        foreach (DataRow rr in tempDeletedRows.Rows)
                                        {
                                            // Each project row is checked against each deleted
                                            // compound. ListContainsCompoundId matches whole
                                            // trimmed entries only, so removing 7 leaves 17 and 27
                                            // untouched.
                                            if (ListContainsCompoundId(r["CompoundList"].ToString(), rr[OPTCMPINFO_COMPOUNDID].ToString().Trim()))
                                            {
                                                string deletedCompound = rr[OPTCMPINFO_COMPOUNDID].ToString().Trim();

                                                // A non-empty CompoundList is rewritten in place.
                                                // Because r is that same row, later deleted
                                                // compounds in the inner loop test against the
                                                // already shortened list.
                                                if (r["CompoundList"].ToString().Length > 0)
                                                {
                                                    // The first entry equal to the ID is removed and
                                                    // empty entries are dropped. Removing "7" from
                                                    // "3,7,9" gives "3,9". Removing "3" gives "7,9".
                                                    string comStr = RemoveCompoundIdFromList(r["CompoundList"].ToString(), deletedCompound);
                                                    svProj.Table.Rows[projectRowIndex]["CompoundList"] = comStr;
                                                }

                                                // SelectedCompoundList is edited only inside the
                                                // branch where CompoundList held the ID. An ID
                                                // present only in SelectedCompoundList is left as it
                                                // is.
                                                if (ListContainsCompoundId(r["SelectedCompoundList"].ToString(), deletedCompound))
                                                {
                                                    string selcomStr = RemoveCompoundIdFromList(r["SelectedCompoundList"].ToString(), deletedCompound);
                                                    svProj.Table.Rows[projectRowIndex]["SelectedCompoundList"] = selcomStr;
                                                }
                                            }
                                        }
                                        projectRowIndex += 1;
                                    }

                                    //save project changes
                                    //Because Project table does not have Primary key so DataView of it will not allow modifying its rows

                                    DataRowView newRow = svProj.AddNew();
                                    // Deleting a row view just created by AddNew cancels that
                                    // pending new row. The table therefore gains no extra row
                                    // before prj.Save() writes the edited lists.
                                    newRow.Delete();

                                    // The save result is only written to the console. The user
                                    // sees no message, and the grids are refreshed either way.
                                    if (prj.Save())
                                        Console.WriteLine("Project table updated successfully");
                                    else
                                        Console.WriteLine("Project table updatation was unsuccessfull");
                                }


                                // Refreshing the compound table here clears m_deletedRows and
                                // disables Save, so the deletions just applied to the copy are not
                                // kept pending.
                                this.RefreshCompoundTable();
                                this.RefreshSummaryTable();
                            }
                        }
                        break;
                    //.............................
                    case CONTEXT_MENU_ITEMS.SAVE_DATABASE:

                        // Saving needs an explicit Yes. Any other answer returns before
                        // SaveCurrentDatabase is called, and finally still restores the cursor.
                        if (DialogResult.Yes != MessageBox.Show(Resource.MSG_SAVE_DB_YS, Resource.MSG_TITLE_OPTIMATOR, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                            return;

                        this.SaveCurrentDatabase();
                        break;
                    //.............................
                    case CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE:

                        // The flag is raised before the try and lowered after the catch. Because
                        // the catch swallows any exception, the flag is lowered even when a step
                        // inside fails.
                        this.m_bBlockEvent_ultraToolbarsManagerToolClick = true;
                        try
                        {
                            if (m_tooButtonSetDefaultDatabase != null)
                            {
                                // A null or false Tag means this database is not yet the default,
                                // and Yes marks it in the config, the toolbar and the main menu.
                                // Once Tag is true the choice cannot be taken back, and the user
                                // only gets an information message.
                                if (m_tooButtonSetDefaultDatabase.Tag == null ||
                                        !(bool)m_tooButtonSetDefaultDatabase.Tag)
                                {
                                    if (DialogResult.Yes == MessageBox.Show(Resource.MSG_SET_DEFAULT_DB_YN, Resource.MSG_TITLE_OPTIMATOR, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                                    {
                                        SetConfigDefaultSettingValue("DefaultDatabase", m_pDataSourceMgr.GetDatabasePath());

                                        m_tooButtonSetDefaultDatabase.Tag = true;
                                        m_mapToolbarItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].SharedProps.Enabled = false;
                                        m_mapToolbarItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].SharedProps.AppearancesSmall.Appearance.Image = Resources.Check;

                                        this.m_mapMainMenuItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].Enabled = false;
                                        this.m_mapMainMenuItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].Checked = true;
                                    }
                                }
                                else
                                {
                                    MessageBox.Show(Resource.MSG_CANT_REVERT_DEFAULTDB, Resource.MSG_TITILE_DATABASEDIALOG, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                        }
                        this.m_bBlockEvent_ultraToolbarsManagerToolClick = false;
                        break;
                    case CONTEXT_MENU_ITEMS.COPY:
                        {
                            UltraGrid focusedGrid = null;
                            TextBoxBase txtBase = null;

                            // When focus sits inside splitContainer1, the form's ActiveControl is
                            // the container itself. The focused grid or text box is then read from
                            // the container's own ActiveControl.
                            if (this.ActiveControl == splitContainer1)
                            {
                                focusedGrid = splitContainer1.ActiveControl as UltraGrid;
                                txtBase = splitContainer1.ActiveControl as TextBoxBase;
                            }
                            else
                            {
                                focusedGrid = this.ActiveControl as UltraGrid;
                                txtBase = this.ActiveControl as TextBoxBase;
                            }


                            #region if acative control is tab control

                            // When the tab control itself has focus, the grid is chosen by the
                            // selected tab. The search-filter tab stands for the summary view
                            // grid, and the import-list tab stands for the import list grid.
                            if (txtBase == null && focusedGrid == null && this.ActiveControl == ultraTabControl1)
                            {
                                if (ultraTabControl1.Tabs[TAB_SEARCHFILTER_KEY].Selected)
                                {
                                    focusedGrid = ultraGridSummaryView;
                                }
                                else if (ultraTabControl1.Tabs[TAB_IMPORTLIST_KEY].Selected)
                                {
                                    focusedGrid = ultraGridImportList;
                                }
                            }

                            #endregion


                            // Grid copies go through the table-specific copy methods. Only
                            // ultraGrid and ultraGridSummaryView have a branch here.
                            if (focusedGrid == ultraGrid)
                            {
                                this.CopyCompoundTableRowsOrCells();
                            }
                            else if (focusedGrid == ultraGridSummaryView)
                            {
                                this.CopySummaryViewTableRowsOrCells();
                            }
                            else if (txtBase != null)
                            {
                                // Passing true keeps the text on the clipboard after the program
                                // exits. A text copy then empties the copied-row table and the cut
                                // and copied row lists, and resets the last grid operation to
                                // NONE.
                                Clipboard.SetDataObject(txtBase.SelectedText, true);
                                //
                                //if copied rows from summaryview grid from grid checked were there then
                                //clear these as now user is copying some value by selecting text
                                if (m_tableCopiedRows != null && m_tableCopiedRows.Rows.Count > 0)
                                    this.m_tableCopiedRows.Rows.Clear();
                                m_gridLastOperationDone.SetOperation(GRIDTABLE.NONE, GRIDOPERATION.NONE, BAND.NONE);
                                this.m_cutGridRows.Clear();
                                this.m_copiedDataRowViews.Clear();
                            }

                            break;
                        }
                    case CONTEXT_MENU_ITEMS.CUT:
                        {
                            TextBoxBase txtBase = null;

                            if (this.ActiveControl == splitContainer1)
                                txtBase = splitContainer1.ActiveControl as TextBoxBase;
                            else
                                txtBase = this.ActiveControl as TextBoxBase;

                            // Cut works on text boxes only. The selection goes to the clipboard
                            // and is then removed by setting SelectedText to empty, and the grid
                            // buffers are reset as for a text copy.
                            if (txtBase != null)
                            {
                                Clipboard.SetDataObject(txtBase.SelectedText, true);
                                txtBase.SelectedText = string.Empty;

                                //
                                //if copied rows from summaryview grid from grid checked were there then
                                //clear these as now user is copying some value by selecting text
                                if (m_tableCopiedRows != null && m_tableCopiedRows.Rows.Count > 0)
                                    this.m_tableCopiedRows.Rows.Clear();
                                m_gridLastOperationDone.SetOperation(GRIDTABLE.NONE, GRIDOPERATION.NONE, BAND.NONE);
                                {
                                    this.m_cutGridRows.Clear();
                                    this.m_copiedDataRowViews.Clear();
                                }
                            }
                            break;
                        }
                    case CONTEXT_MENU_ITEMS.PASTE:
                        {

                            TextBoxBase txtBase = null;

                            if (this.ActiveControl == splitContainer1)
                            {
                                txtBase = splitContainer1.ActiveControl as TextBoxBase;
                            }
                            else
                            {
                                txtBase = this.ActiveControl as TextBoxBase;
                            }

                            // Paste works on text boxes only, and only when the clipboard holds
                            // text. The text replaces the current selection, or is inserted at the
                            // caret when nothing is selected.
                            if (txtBase != null)
                            {
                                System.Windows.Forms.IDataObject iData = Clipboard.GetDataObject();

                                // Determines whether the data is in a format you can use.
                                if (iData.GetDataPresent(DataFormats.Text))
                                {
                                    txtBase.SelectedText = (string)iData.GetData(DataFormats.Text);

                                }
                            }
                            break;
                        }
                    // Both delete keys share this branch, and focus is found as for Copy,
                    // including the tab-control case. A grid needs at least one selected row, and
                    // each grid has its own delete path. The import list goes through its remove
                    // button's click handler with null arguments, and in a text box only the
                    // selected text is cleared.
                    case CONTEXT_MENU_ITEMS.DELETE:
                    case CONTEXT_MENU_ITEMS.DELETE_ROW:
                        {
                            UltraGrid focusedGrid = null;
                            TextBoxBase txtBase = null;

                            if (this.ActiveControl == splitContainer1)
                            {
                                focusedGrid = splitContainer1.ActiveControl as UltraGrid;
                                txtBase = splitContainer1.ActiveControl as TextBoxBase;
                            }
                            else
                            {
                                focusedGrid = this.ActiveControl as UltraGrid;
                                txtBase = this.ActiveControl as TextBoxBase;
                            }

                            if (txtBase == null && focusedGrid == null && this.ActiveControl == ultraTabControl1)
                            {
                                if (ultraTabControl1.Tabs[TAB_SEARCHFILTER_KEY].Selected)
                                {
                                    focusedGrid = ultraGridSummaryView;
                                }
                                else if (ultraTabControl1.Tabs[TAB_IMPORTLIST_KEY].Selected)
                                {
                                    focusedGrid = ultraGridImportList;
                                }
                            }

                            if (focusedGrid != null)
                            {
                                if (focusedGrid.Selected.Rows.Count > 0)
                                {
                                    if (focusedGrid == ultraGrid)
                                    {
                                        this.DeleteCompoundTableRows();
                                    }
                                    else if (focusedGrid == ultraGridSummaryView)
                                    {
                                        this.DeleteSummaryTableRows();
                                    }
                                    else if (focusedGrid == ultraGridImportList)
                                    {
                                        btnRemoveRowsFromImportList_Click(null, null); 
                                    }
                                }
                            }
                            else if (txtBase != null)
                            {
                                txtBase.SelectedText = string.Empty;
                            }
                            break;
                        }
                    case CONTEXT_MENU_ITEMS.SELECT_ALL:
                        {
                            UltraGrid focusedGrid = null;
                            TextBoxBase txtBase = null;

                            if (this.ActiveControl == splitContainer1)
                            {
                                focusedGrid = splitContainer1.ActiveControl as UltraGrid;
                                txtBase = splitContainer1.ActiveControl as TextBoxBase;
                            }
                            else
                            {
                                focusedGrid = this.ActiveControl as UltraGrid;
                                txtBase = this.ActiveControl as TextBoxBase;
                            }


                            // Select All does not check the tab control. In a grid, each row of
                            // its Rows collection is marked selected one at a time; in a text box,
                            // all text is selected.
                            if (focusedGrid != null)
                            {
                                int len = focusedGrid.Rows.Count;
                                for (int i = 0; i < len; i++)
                                {
                                    focusedGrid.Rows[i].Selected = true;
                                }
                            }
                            else if (txtBase != null)
                            {
                                txtBase.SelectAll();
                            }

                            break;
                        }
                    case CONTEXT_MENU_ITEMS.TOGGLE_ROW_EXPANSION:
                        // The toggle applies to ultraGrid when it has focus or when the summary
                        // view check box is off. Selected rows are used if there are any. With
                        // only cells selected, the break ends the switch case; with nothing
                        // selected, every row is used.
                        if (this.ActiveControl == ultraGrid || !ckSummaryView.Checked)
                        {
                            UltraGridRow[] selRows = null;

                            if (ultraGrid.Selected.Rows.Count > 0)
                            {
                                selRows = ultraGrid.Selected.Rows.All;
                            }
                            else
                            {
                                if (ultraGrid.Selected.Cells.Count > 0)
                                {
                                    break;
                                }
                                else
                                {
                                    selRows = ultraGrid.Rows.All;
                                }
                            }

                            long countExpanded = 0;
                            long countNotExpanded = 0;

                            long total = selRows.Length;

                            foreach (UltraGridRow row in selRows)
                            {
                                // Subtracting minus one adds one. Counting stops as soon as either
                                // count passes half the total, since that side already holds the
                                // majority.
                                if (row.IsExpanded)
                                    countExpanded -= -1;
                                else
                                    countNotExpanded -= -1;

                                if (countExpanded > total / 2 || countNotExpanded > total / 2)
                                    break;
                            }


                            foreach (UltraGridRow row in selRows)
                            {
                                // A tie or a not-expanded majority expands every row with its
                                // children; otherwise all rows collapse. With 5 rows of which 3
                                // are expanded, counting stops at 3 expanded and the rows
                                // collapse. With 2 of 4 expanded, the counts tie at 2 and the rows
                                // expand.
                                if (countNotExpanded >= countExpanded)
                                    row.ExpandAll();
                                else
                                    row.CollapseAll();
                            }
                        }
                        break;
                    case CONTEXT_MENU_ITEMS.SHOW_HIDE_COLS:
                        this.ShowHideColumns();
                        break;
                    case CONTEXT_MENU_ITEMS.HIGH_RESOLUTION_IONS:
                        int decPrecSummaryView = 0;
                        string formatStr = string.Empty;

                        // High-resolution display is on when either the main menu item or the
                        // context menu item is checked. The number of decimal places then comes
                        // from Globals.
                        if (this.m_mapMainMenuItems[CONTEXT_MENU_ITEMS.HIGH_RESOLUTION_IONS.ToString()].Checked
                            || this.m_mapContextMenuItems[CONTEXT_MENU_ITEMS.HIGH_RESOLUTION_IONS.ToString()].Checked)
                        {
                            decPrecSummaryView = Globals.ION_DECIMALPRECISION_ON;
                        }
                        else
                        {
                            decPrecSummaryView = Globals.ION_DECIMALPRECISION_OFF;
                        }

                        formatStr = string.Empty;
                        int j;
                        // One # is added per decimal place, after a leading 0. and a point.
                        // Precision 4 gives 0.####, which shows 123.45678 as 123.4568 and 123.5 as
                        // 123.5. Precision 0 gives #, which rounds to a whole number.
                        for (j = 0; j < decPrecSummaryView; j++)
                        {
                            formatStr += "#";
                        }

                        if (j > 0)
                            formatStr = "0." + formatStr;
                        else
                            formatStr = "#";

                        // The same format goes on the precursor and product ion columns of the
                        // first band, in both the summary view grid and the import list grid.
                        ultraGridSummaryView.DisplayLayout.Bands[0].Columns[OPTCMPINFO_PRECURSORION].Format = formatStr;
                        ultraGridSummaryView.DisplayLayout.Bands[0].Columns[OPTCMPINFO_PRODUCTION].Format = formatStr;
                        ultraGridImportList.DisplayLayout.Bands[0].Columns[OPTCMPINFO_PRECURSORION].Format = formatStr;
                        ultraGridImportList.DisplayLayout.Bands[0].Columns[OPTCMPINFO_PRODUCTION].Format = formatStr;

                        // The stored setting is the main menu item's checked state, written as the
                        // text True or False.
                        SetConfigDefaultSettingValue("IsHighResolutionIonOn", this.m_mapMainMenuItems[CONTEXT_MENU_ITEMS.HIGH_RESOLUTION_IONS.ToString()].Checked.ToString());

                        break;
                }
            }

            catch (Exception ex) { }
            finally
            {
                Cursor.Current = oldcurr;
            }

        }

        /// <summary>
        /// Updates Compound Database system by clearing previous record and loading fresh new ones
        /// </summary>
        private void RefreshCompoundTable()
        {
            // The cursor is restored after the catch. Since the catch only logs the message to the
            // console, the cursor comes back even when loading fails.
            Cursor oldCur = Cursor.Current; Cursor.Current = Cursors.WaitCursor;
            try
            {
                string newFilter = "";

                // Compounds are reloaded with the filter the form currently shows, and that clause
                // is kept in m_CurrentFilterClause.
                m_CurrentFilterClause = this.GetCurrentFilter();
                m_compoundInfo.LoadCompounds(m_CurrentFilterClause);

                //disable Save option when there is no modification

                m_mapMainMenuItems[CONTEXT_MENU_ITEMS.SAVE_DATABASE.ToString()].Enabled = false;
                // A reload counts as unmodified, so Save is disabled in both the main menu and the
                // toolbar.
                m_mapToolbarItems[CONTEXT_MENU_ITEMS.SAVE_DATABASE.ToString()].SharedProps.Enabled = false;

                // Pending deleted rows and their XML text are dropped here. Any step that must
                // read them has to run before this refresh.
                this.m_deletedRows.Clear();
                this.m_DeletedRecordsInXmlFormat = string.Empty;
                m_lastRefreshFilter = newFilter;
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); }
            Cursor.Current = oldCur;
        }

        private void ChangeHeaderNameOfGridcolumns(ref UltraGrid ultraGrid)
        {
            try
            {
                // Each column of every band gets the last caption in its m_mapColKeyVsColCaption
                // list; a key listed with First then Second gets Second. A column whose key is
                // absent, or whose list is empty, keeps its caption. An exception is swallowed and
                // leaves the captions changed so far.
                List<UltraGridColumn> list = SharedGlobals.GetAllCoulumnsInAllBand(ref ultraGrid, false);

                string headerCaption = string.Empty;
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    if (this.m_mapColKeyVsColCaption.ContainsKey(list[i].Key) && this.m_mapColKeyVsColCaption[list[i].Key].Count > 0)
                    {
                        headerCaption = this.m_mapColKeyVsColCaption[list[i].Key][this.m_mapColKeyVsColCaption[list[i].Key].Count - 1];
                        list[i].Header.Caption = headerCaption;
                    }
                }
            }
            catch (Exception exc) { }
        }



        private void ValidatatingData_()
        {
        }

        private static bool ListContainsCompoundId(string list, string id)
        {
            // The list is split on commas, and each trimmed entry is compared exactly with id,
            // which callers pass already trimmed. "3, 7,9" holds 7, while "17,27" does not.
            return list.Split(',').Any(s => s.Trim() == id);
        }

        private static string RemoveCompoundIdFromList(string list, string id)
        {
            // The whole list is trimmed and split on commas, and only the first entry whose
            // trimmed value equals id is removed. The rest are joined back with empty entries
            // dropped. "7,3,7" without 7 gives "3,7", and "3,,9" without 5 gives "3,9".
            List<string> items = list.Trim().Split(',').ToList();
            int idx = items.FindIndex(s => s.Trim() == id);
            if (idx >= 0)
                items.RemoveAt(idx);
            return string.Join(",", items.Where(s => s.Trim().Length > 0).ToArray());
        }
        private void RefreshImportListTable()
        {
            // The import list table is built once, on the first call, as an empty copy of the
            // summary view table's columns. Binding its DefaultView gives the import grid the same
            // columns as the summary grid; later calls do nothing.
            if (m_ImportListTable == null)
            {
                this.m_ImportListTable = this.m_compoundInfo.SummaryView.Table.Clone();
                this.ultraGridImportList.DataSource = this.m_ImportListTable.DefaultView;

                this.SetGridColumnVisible(GRIDTABLE.IMPORTLIST_TABLE, this.m_arrGridColumnVisibleImportList);
                this.SetGridColumnSequence(GRIDTABLE.IMPORTLIST_TABLE);
                this.ChangeHeaderNameOfGridcolumns(ref this.ultraGridImportList);
                this.ApplyCellMerging(ref this.ultraGridImportList);
                
                // The column format is applied last because it needs the columns that binding just
                // created. Reusing PerformAction also stores the high-resolution setting in the
                // config again.
                this.PerformAction(CONTEXT_MENU_ITEMS.HIGH_RESOLUTION_IONS);
            }
        }

    }
}
