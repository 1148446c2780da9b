/*
 * Supports a compound-browser form by choosing help topics, building row lookups and walking
 * grids, enabling edit menu items, and showing a show/hide-columns dialog. The grid walkers
 * flatten a row's siblings and up to three levels of first-band children into one list. For the
 * main compound grid, the first non-empty walk is kept in m_cachelistAllcompoundGridRows and
 * handed back on later calls. The column dialog translates between column keys and the captions
 * read by GetHeaderMapping, through the shared m_mapColKeyVsColCaption dictionary. A single
 * DataTable backs a hidden combo whose value is a row id and whose display member is text;
 * ResetValueListRowID must run before rows are added to it.
 */
using System;
using System.Data;

using Infragistics.Win;

using Infragistics.Win.UltraWinGrid;


using System.Collections.Generic;
using Agilent.MassSpectrometry.Optimator.CompoundsBrowser;
using Agilent.MassSpectrometry.Optimator.Optimizer;
using System.Windows.Forms;


using Agilent.MassSpectrometry.Optimator.Shared;



namespace Agilent.MassSpectrometry.Optimator.CompoundsBrowser
{
    partial class CompoundsBrowserUI : Form
    {
        /// <summary>
        /// Returns true only when a help topic was opened. Control names are matched by substring
        /// for the two tab pages and exactly for the form itself; any other name gives false.
        /// </summary>
        private bool DisplayHelp(string controlName)
        {
            try
            {
                if (!System.IO.File.Exists(m_helpFilePath))
                {
                    System.Windows.Forms.MessageBox.Show(Properties.Resource.ERR_HELP_FAIL, Properties.Resource.MSG_TITLE_OPTIMATOR, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                if (string.IsNullOrEmpty(controlName)) return false;
                long id = -1;
                // The tab-page checks use Contains, so any control whose name includes one of
                // these strings gets that tab's topic id.
                if (controlName.Contains("ultraTabPageControl1")) id = 56920;
                else if (controlName.Contains("ultraTabPageControl2")) id = 56921;
                else if (controlName.Equals("CompoundsBrowserUI")) id = 56912;

                string strTopicId;
                if (id > 0)
                {
                    strTopicId = id.ToString();
                    System.Windows.Forms.Help.ShowHelp(this, m_helpFilePath, HelpNavigator.TopicId, strTopicId);
                    return true;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return false;
        }

        /// <summary>
        /// Maps each grid band to the field names used to check its rows for duplicates: method
        /// name for band 1, precursor ion for band 2 and product ion for band 3. A second call
        /// throws on the first Add, because the band key is already present; the catch swallows
        /// this, so the map keeps its first lists.
        /// </summary>
        private void InitializeDuplicateRowFieldList()
        {
            try
            {
                List<string> methodNameFields = new List<string>();
                methodNameFields.Add("MethodName");
                m_mapDuplicateGridRowValidationFieldList.Add(BAND.BAND_1, methodNameFields);

                List<string> precursorIonFields = new List<string>();
                precursorIonFields.Add(OPTCMPINFO_PRECURSORION);
                m_mapDuplicateGridRowValidationFieldList.Add(BAND.BAND_2, precursorIonFields);

                List<string> productIonFields = new List<string>();
                productIonFields.Add(OPTCMPINFO_PRODUCTION);
                m_mapDuplicateGridRowValidationFieldList.Add(BAND.BAND_3, productIonFields);
            }
            catch (System.Exception)
            {
            }
        }


        /// <summary>
        /// Creates the row-id table and its combo once, then on later calls only empties the table.
        /// The combo stays bound to the same table, so clearing rows also empties the combo's list.
        /// </summary>
        private void ResetValueListRowID()
        {
            //Initialize the m_comboForTableRowID
            try
            {
                if (null == m_tableRowID )
                {
                    // RowID is the primary key, and AddValueToValueListRowID relies on it for
                    // Rows.Find.
                    m_tableRowID = new DataTable();
                    DataColumn idColumn = m_tableRowID.Columns.Add("RowID", System.Type.GetType("System.Int64"));
                    m_tableRowID.Columns.Add(TABLEROWID_DISPLAYTEXTKEY, System.Type.GetType("System.String"));
                    m_tableRowID.PrimaryKey = new DataColumn[] { idColumn };
                }
                else
                {
                    m_tableRowID.Rows.Clear();
                }
                if (null == m_comboForTableRowID )
                {
                    // Both columns and the headers are hidden, so the combo works as a lookup from
                    // RowID (ValueMember) to display text (DisplayMember) rather than as a visible
                    // list.
                    m_comboForTableRowID = new UltraCombo();
                    m_comboForTableRowID.SetDataBinding(m_tableRowID, null);

                    m_comboForTableRowID.DisplayLayout.Bands[0].ColHeadersVisible = false;
                    m_comboForTableRowID.DisplayLayout.Bands[0].Columns["RowID"].Hidden = true;
                    m_comboForTableRowID.DisplayLayout.Bands[0].Columns[TABLEROWID_DISPLAYTEXTKEY].Hidden = true;

                    m_comboForTableRowID.ValueMember = "RowID";
                    m_comboForTableRowID.DisplayMember = TABLEROWID_DISPLAYTEXTKEY;
                }

            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Inserts or updates a row by id. For example, calling it with (5, "A") and then (5, "B")
        /// leaves one row, id 5, with text "B". If ResetValueListRowID has not run, the table is
        /// null and the resulting exception is shown in a message box.
        /// </summary>
        private void AddValueToValueListRowID(long value, string displayText)
        {
            try
            {
                DataRow row = m_tableRowID.Rows.Find(value);
                if (null == row)
                {
                    m_tableRowID.Rows.Add(value, displayText);
                    // AcceptChanges commits the edit, so rows never stay in the Added or Modified
                    // state.
                    m_tableRowID.AcceptChanges();
                }
                else
                {
                    row[TABLEROWID_DISPLAYTEXTKEY] = displayText;
                    m_tableRowID.AcceptChanges();
                }
            }
            catch (Exception except)
            {
                MessageBox.Show(except.Message);
            }
        }

        //This is called when context MenuItem is about to opened
        private void RefreshMenuItem(string menuItemName)
        {
            CONTEXT_MENU_ITEMS menuItem = CONTEXT_MENU_ITEMS.NONE;
            try
            {
                // The parse ignores case, so "copy" and "COPY" select the same item. A name that
                // is not an enum member throws, and the catch leaves every menu item as it was.
                menuItem = (CONTEXT_MENU_ITEMS)Enum.Parse(typeof(CONTEXT_MENU_ITEMS), menuItemName, true);
                RefreshMenuItem(menuItem);
            }
            catch (System.Exception)
            {

            }
           
        }

        //This is called when context MenuItem is about to opened
        private void RefreshMenuItem(CONTEXT_MENU_ITEMS menuItem)
        {
            //To decide whether to diasble sth, we should firstly get focused GridView
            
            UltraGrid grid = null;
            TextBoxBase txtControl = null;

            // When focus sits inside the split container, the form's ActiveControl is the
            // container itself, so the focused grid or text box is taken from the container's own
            // ActiveControl.
            if (ActiveControl == splitContainer1)
            {
                grid = splitContainer1.ActiveControl as UltraGrid;
                txtControl = splitContainer1.ActiveControl as TextBoxBase;
            }
            else
            {
                grid = ActiveControl as UltraGrid;
                txtControl = ActiveControl as TextBoxBase;
            }

            if (null != grid)
            {
                if (null != grid.ActiveCell)
                {
                    int bandIndex = grid.ActiveCell.Band.Index;
                }
                if (null != grid.ActiveRow)
                {
                    int band = grid.ActiveRow.Band.Index;
                }
            }

            bool bToBeEnabled = false;
            // Each case writes the same Enabled value to the main-menu entry and the context-menu
            // entry. Both maps must hold an entry under the enum's name, or the indexer throws.
            switch (menuItem)
            {
                //enable the item after selecting a block of cells or rows;
                case CONTEXT_MENU_ITEMS.COPY:
                    if (null != grid)
                    {
                        if (grid.Selected.Rows.Count > 0 || grid.Selected.Cells.Count > 0)
                        {
                            bToBeEnabled = true;
                        }
                    }
                    else if (null != txtControl && !string.IsNullOrEmpty(txtControl.SelectedText))
                    {
                        bToBeEnabled = true;
                    }
                    else if (ActiveControl == ultraTabControl1)
                    {
                        // With the tab control focused, the grid is picked from the selected tab:
                        // the summary grid for the search/filter tab, the import list for the
                        // import tab.
                        if (ultraTabControl1.Tabs[TAB_SEARCHFILTER_KEY].Selected)
                        {
                            grid = ultraGridSummaryView;
                        }
                        else if (ultraTabControl1.Tabs[TAB_IMPORTLIST_KEY].Selected)
                        {
                            grid = ultraGridImportList;
                        }
                        if (grid.Selected.Rows.Count > 0 || grid.Selected.Cells.Count > 0)
                        {
                            bToBeEnabled = true;
                        }
                    }
                    m_mapMainMenuItems[CONTEXT_MENU_ITEMS.COPY.ToString()].Enabled = bToBeEnabled;
                    m_mapContextMenuItems[CONTEXT_MENU_ITEMS.COPY.ToString()].Enabled = bToBeEnabled;
                    break;

                case CONTEXT_MENU_ITEMS.CUT:

                    bToBeEnabled = false;
                    // Cut is enabled only for a text box with a non-empty selection; grids never
                    // enable it.
                    if (null != txtControl && !string.IsNullOrEmpty(txtControl.SelectedText))
                    {
                        bToBeEnabled = true;
                    }

                    m_mapContextMenuItems[CONTEXT_MENU_ITEMS.CUT.ToString()].Enabled = bToBeEnabled;
                    m_mapMainMenuItems[CONTEXT_MENU_ITEMS.CUT.ToString()].Enabled = bToBeEnabled;
                    break;

                case CONTEXT_MENU_ITEMS.PASTE:
                    // Paste needs both plain text on the clipboard and a focused text box.
                    if (System.Windows.Forms.Clipboard.ContainsText(System.Windows.Forms.TextDataFormat.Text))
                    {
                        if (null != txtControl)
                        {
                            bToBeEnabled = true;
                        }
                    }
                    m_mapContextMenuItems[CONTEXT_MENU_ITEMS.PASTE.ToString()].Enabled = bToBeEnabled;
                    m_mapMainMenuItems[CONTEXT_MENU_ITEMS.PASTE.ToString()].Enabled = bToBeEnabled;
                    break;

                case CONTEXT_MENU_ITEMS.DELETE:
                    bToBeEnabled = false;
                    // The checks run in a fixed order: a focused text box is tested first, then
                    // the tab control, then a focused grid. For grids, only selected rows count;
                    // selected cells do not.
                    if (null != txtControl)
                    {
                        if (!string.IsNullOrEmpty(txtControl.SelectedText))
                        {
                            bToBeEnabled = true;
                        }
                    }
                    else if (ActiveControl == ultraTabControl1)
                    {
                        if (ultraTabControl1.Tabs[TAB_SEARCHFILTER_KEY].Selected)
                        {
                            grid = ultraGridSummaryView;
                        }
                        else if (ultraTabControl1.Tabs[TAB_IMPORTLIST_KEY].Selected)
                        {
                            grid = ultraGridImportList;
                        }
                        if (grid.Selected.Rows.Count > 0)
                        {
                            bToBeEnabled = true;
                        }
                    }
                    else if (null != grid)
                    {
                        if (grid.Selected.Rows.Count > 0)
                        {
                            bToBeEnabled = true;
                        }
                    }

                    // The main-menu caption is reset to DELETE every time and switched to REMOVE
                    // only when the target grid is the import list. Only the main-menu text
                    // changes here; the context-menu text is left alone.
                    m_mapMainMenuItems[CONTEXT_MENU_ITEMS.DELETE.ToString()].Text = Properties.Resource.DELETE;
                    if (grid == ultraGridImportList)
                    {
                        m_mapMainMenuItems[CONTEXT_MENU_ITEMS.DELETE.ToString()].Text = Properties.Resource.REMOVE;
                    }

                    m_mapContextMenuItems[CONTEXT_MENU_ITEMS.DELETE.ToString()].Enabled = bToBeEnabled;
                    m_mapMainMenuItems[CONTEXT_MENU_ITEMS.DELETE.ToString()].Enabled = bToBeEnabled;
                    break;

                //enable the item when the selected focused content is not empty;
                case CONTEXT_MENU_ITEMS.SELECT_ALL:
                    bToBeEnabled = false;
                    // Select All is enabled for a grid with at least one row, or a text box with
                    // any text, whether or not something is already selected.
                    if (null != grid)
                    {
                        if (grid.Rows.Count > 0)
                        {
                            bToBeEnabled = true;
                        }
                    }
                    else if (null != txtControl )
                    {
                        if (!string.IsNullOrEmpty(txtControl.Text))
                        {
                            bToBeEnabled = true;
                        }
                    }

                    m_mapContextMenuItems[CONTEXT_MENU_ITEMS.SELECT_ALL.ToString()].Enabled = bToBeEnabled;
                    m_mapMainMenuItems[CONTEXT_MENU_ITEMS.SELECT_ALL.ToString()].Enabled = bToBeEnabled;
                    break;

                //The below only appears in context menu, not main menu item
                case CONTEXT_MENU_ITEMS.DELETE_ROW:
                // These items appear only in the context menu, and this method leaves their state
                // unchanged.
                case CONTEXT_MENU_ITEMS.CLEAR_RESULT:
                case CONTEXT_MENU_ITEMS.ADD_NEW_METHOD:
                    break;

                default:
                    break;
            }
        }



        /// <summary>
        /// Scans only the top-level rows of the compound grid and returns the first row whose cell
        /// in columnName matches value. It returns null when nothing matches, or when a lookup
        /// throws, for example on an unknown column key.
        /// </summary>
        private UltraGridRow GetCompoundGridRow(string columnName, string value, bool bOnlySelectedCompoundRow)
        {
            try
            {
                for (int j = 0, len = ultraGrid.Rows.Count; j < len; j++)
                {

                    //Only the checked compounds will be imported
                    if (bOnlySelectedCompoundRow)
                    {
                        // A row counts as selected when the text of its RowSelector cell equals
                        // bool.TrueString, which is "True".
                        if (ultraGrid.Rows[j].Cells["RowSelector"].Text != bool.TrueString)
                        {
                            continue;
                        }
                    }

                    //Find the first - match the value in the column
                    if (0 == string.Compare(columnName , OPTCMPINFO_COMPOUND_NAME))
                    {
                        // The compound-name column is compared without regard to case, so
                        // "Caffeine" matches "caffeine".
                        if (0 == string.Compare(ultraGrid.Rows[j].Cells[columnName].Text, value, true))
                        {
                            return ultraGrid.Rows[j];
                        }
                    }
                    else
                    {
                        // Every other column needs an exact, case-sensitive match of the cell
                        // text.
                        if (ultraGrid.Rows[j].Cells[columnName].Text == value)
                        {
                            return ultraGrid.Rows[j];
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns every row reachable from the grid's first row: its siblings and up to three
        /// levels of first-band children. For the compound grid, the returned list is the cached
        /// list itself, so callers share one instance.
        /// </summary>
        private List<UltraGridRow> GetAllRowsFromAllBands(ref UltraGrid grid)
        {

            //cache the list of the compound grid
            List<UltraGridRow> listAllRowsTobeReturn = new List<UltraGridRow>();

            // The cache is filled once and is not rebuilt here. Rows added to the compound grid
            // later are missing from what this returns, for as long as the cache stays non-empty.
            if (grid == ultraGrid && m_cachelistAllcompoundGridRows.Count > 0)
            {
                return m_cachelistAllcompoundGridRows;
            }

            try
            {
                // An exception, for example from a grid without rows, leaves the list empty; the
                // walk is then simply skipped.
                GetParallelAndItsChildRows(grid.GetRow(0), ref listAllRowsTobeReturn);
            }
            catch (Exception except)
            {

            }

            // An empty result is not cached, so the next call walks the grid again.
            if (grid == ultraGrid && m_cachelistAllcompoundGridRows.Count <= 0)
            {
                m_cachelistAllcompoundGridRows = listAllRowsTobeReturn;
            }

            return listAllRowsTobeReturn;
        }


        /// <summary>
        /// Replaces rowList's contents with the rows under the given row, starting from its first
        /// child and covering that child's siblings and their descendants. A row with no child
        /// leaves the list empty.
        /// </summary>
        private void GetChildRows(UltraGridRow row, ref List<UltraGridRow> rowList)
        {
            try
            {
                rowList.Clear();
                GetParallelAndItsChildRows(row.GetChild(0), ref rowList);
            }
            catch (Exception except)
            {
            }
        }

        /// <summary>
        /// A recursive variant: it adds each sibling of the given row that is not yet in the list,
        /// then hands that sibling's first child to GetParallelAndItsChildRows. It is therefore not
        /// limited to the fixed depth used there.
        /// </summary>
        private void GetParallelAndItsChildRows_1(UltraGridRow row, ref List<UltraGridRow> rowList)
        {
            try
            {
                if (null == row) return;
                foreach (UltraGridRow row2 in row.ParentCollection)
                {
                    if (!(rowList.Contains(row2)))
                    {
                        rowList.Add(row2);
                        GetParallelAndItsChildRows(row2.GetChild(0), ref rowList);
                    }
                }
            }
            catch (Exception exc) { }
        }

        /// <summary>
        /// Walks the given row's sibling collection in pre-order, adding each row and then its
        /// descendants up to three levels down. Only ChildBands[0] is followed at each level, so
        /// rows in other child bands, or deeper than four levels in total, are not collected.
        /// </summary>
        private void GetParallelAndItsChildRows(UltraGridRow row, ref List<UltraGridRow> rowList)
        {
            try
            {
                if (null == row || null == rowList) return;
                // Contains is a linear search, so the dedup check makes the walk quadratic in the
                // number of rows. It is what keeps a row from appearing twice when the list
                // already holds rows.
                foreach (UltraGridRow row1 in row.ParentCollection)
                {
                    if (rowList.Count > 10113)
                        Console.WriteLine("");
                    if (!rowList.Contains(row1))
                    {
                        rowList.Add(row1);
                    }

                    // Example: sibling S with child C, C with child D, and D with child E gives
                    // the order S, C, D, E.
                    if (row1.HasChild())
                    {
                        foreach (UltraGridRow child1Row in row1.ChildBands[0].Rows)
                        {
                            if (!rowList.Contains(child1Row))
                            {
                                rowList.Add(child1Row);
                            }

                            if (child1Row.HasChild())
                            {
                                foreach (UltraGridRow child2Row in child1Row.ChildBands[0].Rows)
                                {
                                    if (!rowList.Contains(child2Row))
                                    {
                                        rowList.Add(child2Row);
                                    }
                                    if (child2Row.HasChild())
                                    {
                                        foreach (UltraGridRow child3Row in child2Row.ChildBands[0].Rows)
                                        {
                                            if (!rowList.Contains(child3Row))
                                            {
                                                rowList.Add(child3Row);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

              
            }
            catch (Exception exc)
            { }
        }



        /// <summary>
        /// Reorders columns by walking the stored key sequence from last to first and moving each
        /// matching column to position 0. For the sequence A, B, C: C moves to the front, then B in
        /// front of it, then A, which ends as A, B, C.
        /// </summary>
        private void SetGridColumnSequence(GRIDTABLE gridTable)
        {
            try
            {
                
                switch (gridTable)
                {
                    case GRIDTABLE.COMPOUND_TABLE:
                        List<UltraGridColumn> allCols = SharedGlobals.GetAllCoulumnsInAllBand(ref ultraGrid, true);
                        // For the compound grid, columns from all bands are searched, and the
                        // inner loop does not stop at the first match. Every band's column with
                        // that key is moved to the front.
                        for (int index = m_arrGridColumnSequence.Count - 1; index >= 0; index--)
                        {
                            foreach (UltraGridColumn col in allCols)
                            {
                                if (col.Key == m_arrGridColumnSequence[index].ToString())
                                {
                                    col.Header.VisiblePosition = 0;
                                }
                            }
                        }

                        break;

                    case GRIDTABLE.SUMMARY_TABLE:
                        // The flag is held true while columns are moved and cleared afterwards, so
                        // code that tests it can tell these moves apart from ones the user makes.
                        // An exception inside the loop skips the reset.
                        m_bBlockEvent_ultraGridSummaryViewAfterColPosChanged = true;

                        for (int index = m_arrGridColumnSequenceSummaryView.Count - 1; index >= 0; index--)
                        {
                            foreach (UltraGridColumn col in ultraGridSummaryView.DisplayLayout.Bands[0].Columns)
                            {
                                if (col.Key == m_arrGridColumnSequenceSummaryView[index].ToString())
                                {
                                    col.Header.VisiblePosition = 0;
                                    break;
                                }
                            }
                        }
                        m_bBlockEvent_ultraGridSummaryViewAfterColPosChanged = false;
                        break;

                    case GRIDTABLE.IMPORTLIST_TABLE:
                        m_bBlockEvent_ultraGridImportListAfterColPosChanged = true;

                        for (int index = m_arrGridColumnSequenceImportList.Count - 1; index >= 0; index--)
                        {
                            foreach (UltraGridColumn col in ultraGridImportList.DisplayLayout.Bands[0].Columns)
                            {
                                if (col.Key == m_arrGridColumnSequenceImportList[index].ToString())
                                {
                                    col.Header.VisiblePosition = 0;
                                    break;
                                }
                            }
                        }
                        m_bBlockEvent_ultraGridImportListAfterColPosChanged = false;
                        break;
                }
            }
            catch (Exception got)
            {
               Console.WriteLine(got.Message);
            }
        }

        /// <summary>
        /// Shows the show/hide dialog for the chosen grid and returns, in listVisibleCols, the
        /// column keys left checked. It returns false for an unknown grid or when the dialog is not
        /// closed with OK.
        /// </summary>
        private bool SelectGridColumnsTobeShown(GRIDTABLE gridTable, out List<string> listVisibleCols)
        {
            listVisibleCols = new List<string>();
            try
            {
                // Only the set of keys is taken from the grid; which keys can be offered comes
                // from m_arrGridColumns.
                List<UltraGridColumn> listAllcols = new List<UltraGridColumn>();
                switch (gridTable)
                {
                    case GRIDTABLE.COMPOUND_TABLE:
                        listAllcols = SharedGlobals.GetAllCoulumnsInAllBand(ref ultraGrid, true);
                        break;
                    case GRIDTABLE.SUMMARY_TABLE:
                        listAllcols = SharedGlobals.GetAllCoulumnsInAllBand(ref ultraGridSummaryView, true);
                        break;
                    case GRIDTABLE.IMPORTLIST_TABLE:
                        listAllcols = SharedGlobals.GetAllCoulumnsInAllBand(ref ultraGridImportList, true);
                        break;
                    default:
                        return false;
                }
                


                //Create the dictionary to add this column's key and its visibility status
                Dictionary<string, CheckState> mapColKeyToVisibleStatus = new Dictionary<string, CheckState>(StringComparer.OrdinalIgnoreCase);
                // Key lookups ignore case, so "Formula" and "FORMULA" share one entry.
                for (int index = listAllcols.Count - 1; index >= 0; index--)
                {
                    //if a column is currently visible, and its key in our list of key in the list of column key that need to be shown
                    if (!mapColKeyToVisibleStatus.ContainsKey(listAllcols[index].Key) &&
                        m_arrGridColumns.Contains(listAllcols[index].Key))
                    {
                        mapColKeyToVisibleStatus.Add(listAllcols[index].Key, CheckState.Checked);
                    }
                }
                //Add those columns which are not visible now
                for (int index = m_arrGridColumns.Count - 1; index >= 0; index--)
                {
                    if (!mapColKeyToVisibleStatus.ContainsKey(m_arrGridColumns[index]))
                    {
                        mapColKeyToVisibleStatus.Add(m_arrGridColumns[index], CheckState.Unchecked);
                    }
                }

                //For CompoundsBrowser, Charge
                if (OptimizerApplicationMode != OPTIMIZER_APPMODE.PEPTIDE)
                {
                    // Outside peptide mode, the charge, product-ion-name and amino-acid terminus
                    // columns are dropped from the dialog entirely.
                    if (mapColKeyToVisibleStatus.ContainsKey("PrecursorIonCharge"))
                    {
                        mapColKeyToVisibleStatus.Remove("PrecursorIonCharge");
                    }
                    if (mapColKeyToVisibleStatus.ContainsKey("ProductIonName"))
                    {
                        mapColKeyToVisibleStatus.Remove("ProductIonName");
                    }
                    if (mapColKeyToVisibleStatus.ContainsKey("ProductIonCharge"))
                    {
                        mapColKeyToVisibleStatus.Remove("ProductIonCharge");
                    }
                    if (mapColKeyToVisibleStatus.ContainsKey("AACTerm"))
                    {
                        mapColKeyToVisibleStatus.Remove("AACTerm");
                    }
                    if (mapColKeyToVisibleStatus.ContainsKey("AANTerm"))
                    {
                        mapColKeyToVisibleStatus.Remove("AANTerm");
                    }
                }
                //Forget about sequence file, we're cross checking keys
                //since different sequence files may have different headers
                //even though they have the same column key name
                //For Sequence, rename the column caption
                Dictionary<string, List<string>> mapColKeyToColumnCaption = m_mapColKeyVsColCaption;
                // The local variable is the same dictionary object as m_mapColKeyVsColCaption, so
                // in peptide mode the caption renames below change the shared lists for every
                // later user.
                if (OptimizerApplicationMode == OPTIMIZER_APPMODE.PEPTIDE)
                {
                    for (int index = mapColKeyToColumnCaption[OPTCMPINFO_COMPOUND_NAME].Count - 1; index >= 0; index--)
                    {
                        mapColKeyToColumnCaption[OPTCMPINFO_COMPOUND_NAME][index] = Properties.Resource.HDR_SEQUENCENAME;
                    }
                    for (int index = mapColKeyToColumnCaption[OPTCMPINFO_FORMULA].Count - 1; index >= 0; index--)
                    {
                        mapColKeyToColumnCaption[OPTCMPINFO_FORMULA][index] = Properties.Resource.HDR_SEQUENCE;
                    }
                }


                //Convert MASTER table dictionary into Sequence table dictionary to compare
                Dictionary<string, CheckState> mapColHdrTxtToCheckedState = new Dictionary<string, CheckState>();
                string key = string.Empty;
                // Each key is shown by the last caption in its list. For example, captions
                // ["Name", "Compound"] make the key appear as "Compound". A key with no caption
                // entry is shown as the key itself.
                foreach (KeyValuePair<string, CheckState> kvp in mapColKeyToVisibleStatus)
                {
                    if (mapColKeyToColumnCaption.ContainsKey(kvp.Key) &&
                        mapColKeyToColumnCaption[kvp.Key].Count > 0)
                    {
                        key = mapColKeyToColumnCaption[kvp.Key][mapColKeyToColumnCaption[kvp.Key].Count - 1];
                        mapColHdrTxtToCheckedState.Add(key, kvp.Value);

                    }
                    else
                    {
                        mapColHdrTxtToCheckedState.Add(kvp.Key, kvp.Value);
                    }
                }
                //the below list is newly made for sequence dlg
                List<string> cols2Dsiplay = new List<string>();
                // The compound-name column's caption (or its key, when it has no caption) is
                // passed to the dialog as a separate list, next to the full map.
                if (mapColKeyToColumnCaption.ContainsKey(OPTCMPINFO_COMPOUND_NAME) &&
                    mapColKeyToColumnCaption[OPTCMPINFO_COMPOUND_NAME].Count > 0)
                {
                    cols2Dsiplay.Add(mapColKeyToColumnCaption[OPTCMPINFO_COMPOUND_NAME][mapColKeyToColumnCaption[OPTCMPINFO_COMPOUND_NAME].Count - 1]);
                }
                else
                {
                    cols2Dsiplay.Add(OPTCMPINFO_COMPOUND_NAME);
                }



                //We only want "Show/Hide columns" option to avail for the active grid only. Hence show that grids columns in the Show/Hide window
                //We are passing same dictionary for showing columns on SummaryView and sequence
                //The only thing changes is that we are sending different grids to be set visible or hidden, so that respective grids will be affected
                Agilent.MassSpectrometry.Optimator.Shared.ValueSelectorListDlg valueSelectorListDlg = new Agilent.MassSpectrometry.Optimator.Shared.ValueSelectorListDlg(mapColHdrTxtToCheckedState, false, cols2Dsiplay);

                valueSelectorListDlg.StartPosition = FormStartPosition.CenterParent;
                valueSelectorListDlg.Text = DLG_TITLE_SHOWHIDE_COLS;



                listVisibleCols.Clear();
                // listVisibleCols stays empty on cancel, because it was cleared just before the
                // dialog opened.
                if (DialogResult.OK != valueSelectorListDlg.ShowDialog())
                {
                    return false;
                }
                //Get the columns selected
                mapColHdrTxtToCheckedState = valueSelectorListDlg.GetSelectionMade();

                //Convert Sequence table dictionary into master table dictionary
                List<string> keys = new List<string>();
                // Checked captions are mapped back to keys by their position in headers. Headers
                // holds null for keys that have no caption, and dictionary order is used for
                // both lists. A caption that is not found is returned as it is.
                keys.AddRange(mapColKeyToColumnCaption.Keys);

                List<string> headers = new List<string>();
                // Example: keys [A, B] with captions ["Alpha"] and [] give headers ["Alpha",
                // null]. A checked "Alpha" maps back to A, while a checked "B" is not found in
                // headers and is added as "B".
                foreach (KeyValuePair<string, List<string>> kvp in mapColKeyToColumnCaption)
                {
                    if (kvp.Value.Count > 0)
                    {
                        headers.Add(kvp.Value[kvp.Value.Count - 1]);
                    }
                    else
                    {
                        headers.Add(null);
                    }
                }

                foreach (KeyValuePair<string, CheckState> kvp in mapColHdrTxtToCheckedState)
                {
                    if (kvp.Value == CheckState.Checked)
                    {
                        // IndexOf returns the first match, so if two keys share a last caption,
                        // the earlier key in dictionary order is returned.
                        int indx = headers.IndexOf(kvp.Key);

                        if (indx < keys.Count && indx >= 0)
                            listVisibleCols.Add(keys[indx]);
                        else
                            listVisibleCols.Add(kvp.Key);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return true;
            }
        }

        /// <summary>
        /// Reads a comma-separated mapping file in which the first field is a column key and the
        /// remaining fields are its captions. It returns whatever was read before any error.
        /// </summary>
        private Dictionary<string, List<string>> GetHeaderMapping()
        {
            Dictionary<string, List<string>> mapColKeyToColumnCaption = new Dictionary<string, List<string>>();
            System.IO.StreamReader readerHeaderMappingFile = null;
            try
            {
                // The path is built by appending the relative path directly to the value from
                // GetCustomerHomeFromReg.
                readerHeaderMappingFile = new System.IO.StreamReader(GetCustomerHomeFromReg() + @"Configuration\Optimizer\OptMapping.csv");
                string line = readerHeaderMappingFile.ReadLine();
                while (line != null)
                {
                    if (!string.IsNullOrEmpty(line))
                    {
                        // Fields are split on every comma, so a caption cannot contain a comma. A
                        // line with no comma fails at arrStr[1]; the catch then closes the reader
                        // and returns the keys read so far.
                        string[] arrStr = line.Split(',');
                        arrStr[0] = arrStr[0].Trim();
                        arrStr[1] = arrStr[1].Trim();

                        if (string.IsNullOrEmpty(arrStr[0]))
                        {
                            line = readerHeaderMappingFile.ReadLine();
                            continue;
                        }
                        List<string> listColumns = new List<string>();
                        // An empty caption field in the middle is replaced by the key, while a
                        // trailing empty field is skipped. For example, "Mass, Caption1, ,
                        // Caption3," gives Mass -> [Caption1, Mass, Caption3].
                        for (int i = 1; i < arrStr.Length; i++)
                        {
                            if (string.IsNullOrEmpty(arrStr[i]) || string.IsNullOrEmpty(arrStr[i].Trim()))
                            {
                                if (i < arrStr.Length - 1)
                                {
                                    listColumns.Add(arrStr[0].Trim());
                                }
                            }
                            else
                            {
                                listColumns.Add(arrStr[i].Trim());
                            }
                        }
                        // Add throws on a repeated key, which ends the read early, in the same way
                        // as a malformed line.
                        mapColKeyToColumnCaption.Add(arrStr[0], listColumns);
                    }
                    line = readerHeaderMappingFile.ReadLine();
                }
                // The reader is closed here on success and in the catch on failure.
                readerHeaderMappingFile.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception in OptimatorUI.GetHeaderMapping(): " + ex.Message);
                if (readerHeaderMappingFile != null)
                {
                    readerHeaderMappingFile.Close();
                }
            }
            return mapColKeyToColumnCaption;
        }

	}//Class CompoundsBrowserUI

}
