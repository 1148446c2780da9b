/*
 * Handles user events on the compounds browser form, mostly on the summary grid. On that grid,
 * each row's ProdIonRowSelector check box and the merged MethodRowSelector check boxes drawn by
 * m_uiCreationFilterForSummaryView must stay in step. A click on a row box flows up to the merged
 * box and the header. A click on a merged box or on the header flows down to the row cells. The
 * creation filter's two dictionaries, keyed by cell, carry the shared check state. After each
 * change the Add To Import List and Import buttons are re-evaluated, while IsFilterChanged decides
 * whether filter toggles trigger a refresh.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Agilent.MassSpectrometry.Optimator.DataSourceManager;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Agilent.MassSpectrometry.Optimator.Shared;

namespace Agilent.MassSpectrometry.Optimator.CompoundsBrowser
{
    /// <summary>
    /// This is the main UI of Compounds Browser
    /// </summary>
    internal partial class CompoundsBrowserUI : Form
    {
        #region Event Handlers
        /// <summary>
        /// Recomputes the tri-state check shown on a merged MethodRowSelector cell from the
        /// ProdIonRowSelector values of every row in that merged group, and writes it into both
        /// creation-filter dictionaries. It is called after a row box changes, and any exception
        /// ends it silently.
        /// </summary>
        private void RefreshMergedPrecursorCellsCheckbox(UltraGridCell productIonSelectorCell)
        {
            try
            {
                // Only row-box cells are handled; a null cell or a cell of any other column
                // returns without touching the dictionaries.
                if (productIonSelectorCell == null || productIonSelectorCell.Column.Key != "ProdIonRowSelector")
                {
                    return;
                }

                //If cell is merged then refresh display for all precursor cells within merged cell
                UltraGridCell[] selectedCells = productIonSelectorCell.Row.Cells["MethodRowSelector"].GetMergedCells();
                // Both flags start true and each row clears one of them: a checked row clears
                // bAllUnchecked, an unchecked row clears bAllChecked. With rows checked,
                // unchecked, checked, the second row leaves both false and the loop stops early.
                bool bAllChecked = true;
                bool bAllUnchecked = true;
                CheckState state = CheckState.Unchecked;
                UltraGridCell productIonCell = null;
                UIElement checkBoxParentElement = null;

                // A null array means the cell is in no merge group, so the single-row branch below
                // sets the state from this row alone.
                if (selectedCells != null)
                {
                    foreach (UltraGridCell cell in selectedCells)
                    {
                        // The displayed text is compared with true.ToString(), which is "True", so
                        // any other text, including an empty cell, counts as unchecked.
                        if (cell.Row.Cells["ProdIonRowSelector"].Text == true.ToString())
                            bAllUnchecked = false;
                        else
                            bAllChecked = false;

                        if (!bAllChecked && !bAllUnchecked)
                            break;
                    }

                    // Mixed rows give Indeterminate. If both flags stay true, as with an empty
                    // array, Checked is set and then overwritten by the Unchecked test, because
                    // the last assignment wins.
                    if (!bAllChecked && !bAllUnchecked)
                        state = CheckState.Indeterminate;

                    if (bAllChecked)
                        state = CheckState.Checked;

                    if (bAllUnchecked)
                        state = CheckState.Unchecked;

                    // Every merged cell that already has a drawn check box gets the new state in
                    // both dictionaries; cells the filter never drew are skipped by ContainsKey.
                    foreach (UltraGridCell cell in selectedCells)
                    {
                        if (m_uiCreationFilterForSummaryView.m_mapForCheckBoxUIElement.ContainsKey(cell))
                        {
                            m_uiCreationFilterForSummaryView.m_mapForCheckBoxUIElement[cell].CheckState = state;
                            m_uiCreationFilterForSummaryView.m_mapForMergeCellCheckBox[cell] = state;

                            checkBoxParentElement = m_uiCreationFilterForSummaryView.m_mapForCheckBoxUIElement[cell].Parent;
                            // At the first check box whose parent is a merged-cell element, the
                            // filter's child-element pass is re-run on that parent and the loop
                            // ends.
                            if (checkBoxParentElement is MergedCellUIElement)
                            {
                                m_uiCreationFilterForSummaryView.AfterCreateChildElements(checkBoxParentElement);
                                break;
                            }
                        }
                    }
                    productIonCell = selectedCells[0];

                    //This code is to refresh the MethodRowSelector cell. We force the cell refresh by changing the column width.
                    productIonSelectorCell.Row.Cells["MethodRowSelector"].Column.Width += 1;
                    // The width returns to its former value, so the layout is unchanged and only
                    // the repaint of the merged cell remains.
                    productIonSelectorCell.Row.Cells["MethodRowSelector"].Column.Width -= 1;
                }
                else
                {
                    // For an unmerged row, the box is the row's own MethodRowSelector cell, and
                    // its state is plainly Checked or Unchecked.
                    productIonCell = productIonSelectorCell.Row.Cells["MethodRowSelector"];

                    if (productIonSelectorCell.Row.Cells["ProdIonRowSelector"].Text == true.ToString())
                        state = CheckState.Checked;
                    else
                        state = CheckState.Unchecked;

                    // Unlike the loop above, these lines index without ContainsKey, so the cell
                    // must already have an element in m_mapForCheckBoxUIElement. Otherwise the
                    // lookup throws after the state dictionary has been written, and the catch
                    // ends the method.
                    m_uiCreationFilterForSummaryView.m_mapForMergeCellCheckBox[productIonCell] = state;
                    m_uiCreationFilterForSummaryView.m_mapForCheckBoxUIElement[productIonCell].CheckState = state;

                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Reacts to edits in the summary grid, where only the ProdIonRowSelector column matters.
        /// The header is repainted first, then the two buttons are updated, then the merged box of
        /// the same group is recomputed.
        /// </summary>
        private void ultraGridSummaryView_CellChange(object sender, CellEventArgs e)
        {
            try
            {
                // A newly checked row is enough to enable Add To Import List. An unchecked row may
                // not be the last checked one, so that case asks EnableDisbleAddToImportListButton
                // to look at the whole summary table.
                if (e.Cell.Column.Key == "ProdIonRowSelector")
                {
                    //This code is to refresh the column header. We force the column header refresh by changing the column width.
                    e.Cell.Column.Width += 1;
                    e.Cell.Column.Width -= 1;

                    //If any row in the grid is selected then 'Add To Import List' button should be enabled
                    if (e.Cell.Text == true.ToString())
                        btnAddToImportList.Enabled = true;
                    else
                        EnableDisbleAddToImportListButton(GRIDTABLE.SUMMARY_TABLE);

                    //Enable or Disable the Import button based on the checked rows in the Summary table
                    EnableDisbleImportButton(GRIDTABLE.SUMMARY_TABLE);
                    // This runs after the edit shows in the cell text, because
                    // RefreshMergedPrecursorCellsCheckbox reads the Text of each row in the group
                    // and so counts the edited row with its new value.
                    RefreshMergedPrecursorCellsCheckbox(e.Cell);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Whenever the pointer enters a merged cell, the creation filter gets another
        /// child-element pass over that merged element.
        /// </summary>
        private void ultraGridSummaryView_MouseEnterElement(object sender, UIElementEventArgs e)
        {
            try
            {
                if (e.Element is MergedCellUIElement)
                {
                    m_uiCreationFilterForSummaryView.AfterCreateChildElements(e.Element);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// On a right button press, makes the grid selection match what lies under the pointer;
        /// other buttons are left to the grid.
        /// </summary>
        private void ultraGridSummaryView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                UIElement elementFromPoint = this.ultraGridSummaryView.DisplayLayout.UIElement.ElementFromPoint(new Point(e.X, e.Y));
                UltraGridCell ultraCell = elementFromPoint.GetContext(typeof(UltraGridCell)) as UltraGridCell;
                UltraGridRow ultraRow = elementFromPoint.GetContext(typeof(UltraGridRow)) as UltraGridRow;

                //if user is right clicking and no cells/ rows are present under the right clicking then clear all
                //the selection. This will not do anything if multi row is selected. If only single row is there under cursor
                //then it selects that row and clear the selection of others.
                if (e.Button == MouseButtons.Right)
                {
                    // A press on empty space, with no cell and no row, clears both the cell and
                    // the row selection.
                    if (ultraCell == null && ultraRow == null)
                    {
                        this.ultraGridSummaryView.Selected.Cells.Clear();
                        this.ultraGridSummaryView.Selected.Rows.Clear();
                    }
                    if (ultraCell != null)
                    {
                        // An existing selection is kept when the clicked cell or its row is
                        // already part of it, so right-clicking inside a multi-row selection does
                        // not shrink it.
                        if (!ultraCell.Selected && !ultraCell.Row.Selected)
                        {
                            this.ultraGridSummaryView.Selected.Cells.Clear();
                            this.ultraGridSummaryView.Selected.Rows.Clear();

                            ultraCell.Activated = true;
                            ultraCell.Selected = true;
                            // mark all the cells in the merged cell as well
                            UltraGridCell[] cells = ultraCell.GetMergedCells();
                            // Cells merged with the clicked one are selected too, so the whole
                            // merged block is selected as one.
                            foreach (UltraGridCell c in cells)
                            {
                                c.Selected = true;
                            }
                        }
                    }
                    // A hit on a row but not on a cell selects just that row, again only when the
                    // row is not already selected.
                    if (ultraRow != null && !ultraRow.Selected && ultraCell == null)
                    {
                        this.ultraGridSummaryView.Selected.Cells.Clear();
                        this.ultraGridSummaryView.Selected.Rows.Clear();
                        ultraRow.Activated = true;
                        ultraRow.Selected = true;
                    }
                    // Focus moves to the grid so that keyboard handlers such as
                    // ultraGridSummaryView_KeyDown act on the new selection.
                    if (this.ActiveControl != this.ultraGridSummaryView)
                    {
                        this.ultraGridSummaryView.Focus();
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Delete removes the selected rows through DeleteSummaryTableRows; selected cells alone,
        /// with no selected row, do not trigger it.
        /// </summary>
        private void ultraGridSummaryView_KeyDown(object sender, KeyEventArgs e)
        {
            // catch the delete button
            if (e.KeyCode == Keys.Delete && this.ultraGridSummaryView.Selected.Rows.Count > 0)
            {
                DeleteSummaryTableRows();
                // Suppressing the key press also marks the key handled, so the grid's own Delete
                // handling does not run on top of the row deletion.
                e.SuppressKeyPress = true;
            }
        }

        private void ultraGridSummaryView_BeforeColPosChanged(object sender, BeforeColPosChangedEventArgs e)
        {
        }

        /// <summary>
        /// Persists the summary grid's column order each time a column is moved.
        /// </summary>
        private void ultraGridSummaryView_AfterColPosChanged(object sender, AfterColPosChangedEventArgs e)
        {
            try
            {
                // Indicator to stop this function when we programmatically change the column sequence
                if (m_bBlockEvent_ultraGridSummaryViewAfterColPosChanged)
                {
                    // While m_bBlockEvent_ultraGridSummaryViewAfterColPosChanged is set, a move is
                    // neither saved nor cached.
                    return;
                }

                // The sequence is a comma-separated string, as the split below shows. It is saved
                // under the ColumnSequenceSummaryView setting and also kept as an array in
                // m_arrGridColumnSequenceSummaryView. A null or empty result leaves both
                // untouched.
                string strGridColumnSequence = SharedGlobals.GetGridColumnSequence(ref ultraGridSummaryView);
                if (!string.IsNullOrEmpty(strGridColumnSequence))
                {
                    SetConfigDefaultSettingValue("ColumnSequenceSummaryView", strGridColumnSequence);
                    m_arrGridColumnSequenceSummaryView = SharedGlobals.SplitString(strGridColumnSequence, ',');
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Handles the summary grid's header check box. A click on the ProdIonRowSelector header
        /// updates the buttons and pushes the header's new state into every merged box known to the
        /// creation filter.
        /// </summary>
        private void m_uiCreationFilterForSummaryView_HeaderCheckBoxClicked(object sender, HeaderCheckBoxEventArgs e)
        {
            //If check box clicked is in ProdIonRowSelector column then only check/uncheck actual check boxes
            if (e.Header == this.ultraGridSummaryView.DisplayLayout.Bands[0].Columns["ProdIonRowSelector"].Header)
            {
                // The buttons change only when the header covers at least one row. Add To Import
                // List is enabled for Checked and Indeterminate and disabled only for Unchecked.
                if (e.Rows != null && e.Rows.Count > 0)
                {
                    //If all rows are unchecked then Add To Import List button needs to be disable
                    if (e.CurrentCheckState == CheckState.Unchecked)
                        btnAddToImportList.Enabled = false;
                    else
                        btnAddToImportList.Enabled = true;

                    //Enable or Disable the Import button based on the checked rows in the Summary table
                    EnableDisbleImportButton(GRIDTABLE.SUMMARY_TABLE);
                }
                // Every entry gets the same state, including cells outside e.Rows. Only the check
                // box elements and the stored states are written here; the handler sets no row
                // cell values.
                foreach (KeyValuePair<UltraGridCell, Infragistics.Win.CheckBoxUIElement> keyValue in m_uiCreationFilterForSummaryView.m_mapForCheckBoxUIElement)
                {
                    m_uiCreationFilterForSummaryView.m_mapForCheckBoxUIElement[keyValue.Key].CheckState = e.CurrentCheckState;
                    m_uiCreationFilterForSummaryView.m_mapForMergeCellCheckBox[keyValue.Key] = e.CurrentCheckState;
                }
                //This code is to refresh the MethodRowSelector cell. We force the cell refresh by changing the column width.
                this.ultraGridSummaryView.DisplayLayout.Bands[0].Columns["MethodRowSelector"].Width += 1;
                this.ultraGridSummaryView.DisplayLayout.Bands[0].Columns["MethodRowSelector"].Width -= 1;

            }
        }

        /// <summary>
        /// Handles a click on a merged MethodRowSelector check box. It pushes the new state down to
        /// the ProdIonRowSelector cell of every row in the group, or of the single row when the
        /// cell is unmerged.
        /// </summary>
        private void m_uiCreationFilterForSummaryView_MergedCellCheckBoxClicked(object sender, CellCheckBoxEventArgs e)
        {
            try
            {
                if (e.Cell != null)
                {
                    UltraGridCell[] mergedCell = e.Cell.GetMergedCells();

                    if (mergedCell != null)
                    {
                        foreach (UltraGridCell cell in mergedCell)
                        {
                            // Each row receives the check state itself, so all rows in the group
                            // end up matching the merged box.
                            cell.Row.Cells["ProdIonRowSelector"].Value = e.CurrentCheckState;
                        }
                    }
                    else
                        e.Cell.Row.Cells["ProdIonRowSelector"].Value = e.CurrentCheckState;

                    //If this was the only row that was checked and other rows are unchecked then disable the 'Add To Import List' 
                    //button. Because if no row is seleccted then this button should be disable. And if end user clicks on a cell 
                    //which was not selected then in that case we want to enable the 'Add To Import List' button.
                    if (e.CurrentCheckState == CheckState.Checked)
                        btnAddToImportList.Enabled = true;
                    else
                        EnableDisbleAddToImportListButton(GRIDTABLE.SUMMARY_TABLE);

                    //Enable or Disable the Import button based on the checked rows in the Summary table
                    EnableDisbleImportButton(GRIDTABLE.SUMMARY_TABLE);

                    //This code is to refresh the column header. We force the column header refresh by changing the column width.
                    this.ultraGridSummaryView.DisplayLayout.Bands[0].Columns["ProdIonRowSelector"].Width += 1;
                    // The header is repainted last so that it reflects the row values just
                    // written.
                    this.ultraGridSummaryView.DisplayLayout.Bands[0].Columns["ProdIonRowSelector"].Width -= 1;
                }
            }
            catch (Exception) { }
        }

        private void ultraGridSearchColumns_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Space on the search-columns grid toggles the boolean RowSelector of the active row. The
        /// value is cast straight to bool, so the column is expected to hold only true or false.
        /// </summary>
        private void ultraGridSearchColumns_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                if (this.ultraGridSearchColumns.ActiveRow != null)
                {
                    bool bRowSelector = (bool)this.ultraGridSearchColumns.ActiveRow.Cells["RowSelector"].Value;
                    bRowSelector = !bRowSelector;
                    // Passing false to SetValue keeps the toggle out of the grid's undo history.
                    this.ultraGridSearchColumns.ActiveRow.Cells["RowSelector"].SetValue(bRowSelector, false);
                    //This code is to refresh the column header. We force the column header refresh by changing the column width.
                    this.ultraGridSearchColumns.ActiveRow.Cells["RowSelector"].Column.Width += 1;
                    this.ultraGridSearchColumns.ActiveRow.Cells["RowSelector"].Column.Width -= 1;

                    // Suppressing the key press stops the space from also reaching the grid as
                    // typed input, so the toggle happens only once.
                    e.SuppressKeyPress = true;
                }
            }
        }

        /// <summary>
        /// A click on a cell or row, but not on a column header, toggles RowSelector the same way
        /// Space does.
        /// </summary>
        private void ultraGridSearchColumns_MouseClick(object sender, MouseEventArgs e)
        {
            UIElement elementFromPoint = this.ultraGridSearchColumns.DisplayLayout.UIElement.ElementFromPoint(new Point(e.X, e.Y));
            UltraGridCell ultraCell = elementFromPoint.GetContext(typeof(UltraGridCell)) as UltraGridCell;
            UltraGridRow ultraRow = elementFromPoint.GetContext(typeof(UltraGridRow)) as UltraGridRow;
            Infragistics.Win.UltraWinGrid.ColumnHeader columnHeader = elementFromPoint.GetContext(typeof(Infragistics.Win.UltraWinGrid.ColumnHeader)) as Infragistics.Win.UltraWinGrid.ColumnHeader;

            if (this.ultraGridSearchColumns.ActiveRow != null)
            {
                //if user is not clicking on header then only we want to check/uncheck.
                if (columnHeader == null)
                {
                    // The toggle acts on ActiveRow, not on the ultraRow found under the pointer. A
                    // click on empty space finds neither a cell nor a row and changes nothing.
                    if (ultraCell != null || ultraRow != null)
                    {
                        bool bRowSelector = (bool)this.ultraGridSearchColumns.ActiveRow.Cells["RowSelector"].Value;
                        bRowSelector = !bRowSelector;
                        this.ultraGridSearchColumns.ActiveRow.Cells["RowSelector"].SetValue(bRowSelector, false);
                        //This code is to refresh the column header. We force the column header refresh by changing the column width.
                        this.ultraGridSearchColumns.ActiveRow.Cells["RowSelector"].Column.Width += 1;
                        this.ultraGridSearchColumns.ActiveRow.Cells["RowSelector"].Column.Width -= 1;
                    }
                }
            }
        }

        /// <summary>
        /// Enter runs the same refresh as the Refresh button, called with a null sender and null
        /// args. Any key, Enter included, then opens the list if it is closed.
        /// </summary>
        private void ultraComboMethod_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                btnRefresh_Click(null, null);
            }
            if (!this.ultraComboMethod.IsDroppedDown)
            {
                this.ultraComboMethod.PerformAction(UltraComboAction.Dropdown);
            }
        }

        /// <summary>
        /// Same key handling as ultraComboMethod_KeyDown, except that exceptions are written to the
        /// console.
        /// </summary>
        private void ultraComboGroupName_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    btnRefresh_Click(null, null);
                }
                if (!this.ultraComboGroupName.IsDroppedDown)
                {
                    this.ultraComboGroupName.PerformAction(UltraComboAction.Dropdown);
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Same key handling as ultraComboMethod_KeyDown, except that exceptions are written to the
        /// console.
        /// </summary>
        private void ultraComboModel_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    btnRefresh_Click(null, null);
                }
                if (!this.ultraComboModel.IsDroppedDown)
                {
                    this.ultraComboModel.PerformAction(UltraComboAction.Dropdown);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Same key handling as ultraComboMethod_KeyDown, with no try block.
        /// </summary>
        private void ultraComboProjectName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                btnRefresh_Click(null, null);
            }
            if (!this.ultraComboProjectName.IsDroppedDown)
            {
                this.ultraComboProjectName.PerformAction(UltraComboAction.Dropdown);
            }
        }

        /// <summary>
        /// The tooltip always carries the combo's current text, so a long entry can be read in full
        /// on hover. The other three TextChanged handlers do the same for their own combos.
        /// </summary>
        private void ultraComboGroupName_TextChanged(object sender, EventArgs e)
        {
            m_toolTip.SetToolTip(this.ultraComboGroupName, ultraComboGroupName.Text);
        }

        private void ultraComboModel_TextChanged(object sender, EventArgs e)
        {
            m_toolTip.SetToolTip(this.ultraComboModel, ultraComboModel.Text);
        }

        private void ultraComboProjectName_TextChanged(object sender, EventArgs e)
        {
            m_toolTip.SetToolTip(this.ultraComboProjectName, ultraComboProjectName.Text);
        }

        private void ultraComboMethod_TextChanged(object sender, EventArgs e)
        {
            m_toolTip.SetToolTip(this.ultraComboMethod, ultraComboMethod.Text);
        }

        #endregion

        #region General Form Related Events and functions

        /// <summary>
        /// Configuration is saved before CloseApp is called, so it is written even when the close
        /// is then cancelled. A false result from CloseApp keeps the form open.
        /// </summary>
        private void CompoundsBrowserUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveConfiguration();
            e.Cancel = !CloseApp();
        }
        #endregion

        #region Filter Control related

        private void ckPrecursorProductIons_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The date pickers can be used only while the date filter box is checked.
        /// </summary>
        private void ckDate_CheckedChanged(object sender, EventArgs e)
        {
            if (ckDate.Checked)
            {
                dtpFromDate.Enabled = true;
                dtpToDate.Enabled = true;
            }
            else
            {
                dtpFromDate.Enabled = false;
                dtpToDate.Enabled = false;
            }
        }

        /// <summary>
        /// Each picker bounds the other: a new From value becomes To's MinDate, and a new To value
        /// becomes From's MaxDate, so From can never be set later than To.
        /// </summary>
        private void dtpFromDate_ValueChanged(object sender, EventArgs e)
        {
            dtpToDate.MinDate = dtpFromDate.Value;
        }

        private void dtpToDate_ValueChanged(object sender, EventArgs e)
        {
            dtpFromDate.MaxDate = dtpToDate.Value;
        }

        /// <summary>
        /// The group-name combo is enabled only while its box is checked. The project, model and
        /// polarity handlers below follow the same pattern for their own controls.
        /// </summary>
        private void ckGroupName_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (ckGroupName.Checked)
                {
                    this.ultraComboGroupName.Enabled = true;
                }
                else
                {
                    this.ultraComboGroupName.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void ckProjectName_CheckedChanged(object sender, EventArgs e)
        {
            if (ckProjectName.Checked)
            {
                this.ultraComboProjectName.Enabled = true;
            }
            else
            {
                this.ultraComboProjectName.Enabled = false;
            }
        }

        private void ckModel_CheckedChanged(object sender, EventArgs e)
        {
            if (ckModel.Checked)
            {
                this.ultraComboModel.Enabled = true;
            }
            else
            {
                this.ultraComboModel.Enabled = false;
            }
        }

        private void ckPolarity_CheckedChanged(object sender, EventArgs e)
        {
            if (ckPolarity.Checked)
            {
                cmbPolarity.Enabled = true;
            }
            else
            {
                cmbPolarity.Enabled = false;
            }
        }
        /// <summary>
        /// Flag that determines if filters are to be used and enabled inside the application
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ckEnableFilters_CheckedChanged(object sender, EventArgs e)
        {
            // A refresh runs only when IsFilterChanged reports a difference, so no reload happens
            // when the resulting filter is the same.
            panelFilters.Enabled = ckEnableFilter.Checked;

            if (this.IsFilterChanged)
                btnRefresh_Click(null, null);
        }

        /// <summary>
        /// Checking Show All Records disables the filter and search groups and the Refresh button;
        /// unchecking it enables them again.
        /// </summary>
        private void SetVisibilityOnShowAllRecordsChange()
        {
            grpFilterCompounds.Enabled = !ckShowAllRecords.Checked;
            grpSearchCompounds.Enabled = !ckShowAllRecords.Checked;
            btnRefresh.Enabled = !ckShowAllRecords.Checked;
        }
        private void ckShowAllRecords_CheckedChanged(object sender, EventArgs e)
        {
            SetVisibilityOnShowAllRecordsChange();
            // Follows the same refresh rule as ckEnableFilters_CheckedChanged.
            if (this.IsFilterChanged)
                btnRefresh_Click(null, null);
        }

        #endregion

        #region SummaryView related
        /// <summary>
        /// True when the filter built by GetCurrentFilter differs from m_CurrentFilterClause.
        /// Filter strings are compared ignoring case, so strings that differ only in letter case
        /// count as equal. A null on either side always counts as changed.
        /// </summary>
        private bool IsFilterChanged
        {
            get
            {
                ITallalorFilterClause newFilterClause = GetCurrentFilter();
                if (null == m_CurrentFilterClause || null == newFilterClause)
                    return true;
                
                return !(0 == String.Compare(m_CurrentFilterClause.GetFilterString(), newFilterClause.GetFilterString(), true));
            }
        }
        /// <summary>
        /// Switches between the summary grid and the compound grid by bringing one to the front. If
        /// the filter has changed, both tables are reloaded first, the compound table before the
        /// summary table.
        /// </summary>
        private void ckSummaryView_CheckedChanged(object sender, EventArgs e)
        {
            if (IsFilterChanged)
            {
                RefreshCompoundTable();
                RefreshSummaryTable();
            }

            if (ckSummaryView.Checked)
            {
                ultraGridSummaryView.BringToFront();
            }
            else
            {
                ultraGrid.BringToFront();
            }

            // Add To Import List is evaluated against the compound table and Import against the
            // summary table, whichever grid is now in front.
            EnableDisbleAddToImportListButton(GRIDTABLE.COMPOUND_TABLE);
            //Enable or Disable the Import button based on the checked rows in the Summary table
            EnableDisbleImportButton(GRIDTABLE.SUMMARY_TABLE);
        }
        #endregion
    }
}
