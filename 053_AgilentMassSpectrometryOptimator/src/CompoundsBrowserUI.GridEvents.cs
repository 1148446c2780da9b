/*
 * Handles mouse, keyboard and menu events for the three grids on the compounds browser form: the
 * compound table, the summary view and the import list. A right-click or the context-menu key
 * records the clicked spot. contextmenuGrid_Opening then hit-tests that spot to learn which grid
 * and band was clicked, and builds the menu from an XML mapping resource out of the shared
 * m_mapContextMenuItems items. menuItem_Click turns the clicked item's name into a
 * CONTEXT_MENU_ITEMS value and passes it to PerformAction. The compound grid's key handlers filter
 * typed characters by column type, turn Enter into Tab, and add a row when Tab leaves the last
 * cell.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Agilent.MassSpectrometry.DataAnalysis;
using Infragistics.Win.UltraWinGrid;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle; // System.Windows.Forms names a ColumnStyle too
using Infragistics.Win;
using System.IO;

using Agilent.MassSpectrometry.Optimator.Optimizer;
using System.Xml;
using System.Xml.XPath;
using Agilent.MassSpectrometry.Optimator.DataSourceManager;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabControl;
using Agilent.MassSpectrometry.Optimator.Shared;



namespace Agilent.MassSpectrometry.Optimator.CompoundsBrowser
{
    internal partial class CompoundsBrowserUI : Form
    {
        #region Event Handlers
        /// <summary>
        /// Rebuilds the grid context menu on every opening, so the items shown always match the
        /// grid and band under the click point.
        /// </summary>
        private void contextmenuGrid_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Items are reused objects from m_mapContextMenuItems, so clearing only detaches
                // them from this menu before they are added again below.
                m_contextmenuGrid.Items.Clear();
                e.Cancel = false;
                GRIDTABLE grid = GRIDTABLE.NONE;
                UltraGrid uGrid = null;
                if (m_contextmenuGrid.SourceControl == ultraGrid)
                {
                    uGrid = ultraGrid;
                    grid = GRIDTABLE.COMPOUND_TABLE;
                }
                else if (m_contextmenuGrid.SourceControl == ultraGridSummaryView)
                {
                    uGrid = ultraGridSummaryView;
                    grid = GRIDTABLE.SUMMARY_TABLE;
                }
                else if (m_contextmenuGrid.SourceControl == ultraGridImportList)
                {
                    uGrid = ultraGridImportList;
                    grid = GRIDTABLE.IMPORTLIST_TABLE;
                }
                else
                {
                    // The menu was opened over a control that has no mapping, so opening is
                    // cancelled.
                    e.Cancel = true;
                    return;
                }

                BAND band = BAND.NONE;
                UIElement uiClickElement = null;
                UltraGridCell cell = null;
                UltraGridRow row = null;

                try
                {
                    // The menu's own Left and Top are treated as the click point.
                    // ultraGrid_KeyDown moves them onto the selected cell when the context-menu
                    // key is used, so keyboard opening hits the same element.
                    uiClickElement = uGrid.DisplayLayout.UIElement.ElementFromPoint(uGrid.PointToClient(new System.Drawing.Point(m_contextmenuGrid.Left, m_contextmenuGrid.Top)));
                    cell = uiClickElement.GetContext(typeof(UltraGridCell)) as UltraGridCell;
                    row = uiClickElement.GetContext(typeof(UltraGridRow)) as UltraGridRow;
                }
                catch (Exception)
                { }

                if (cell != null)
                {
                    // The band index is cast straight to BAND, so band 0 becomes BAND_0, band 1
                    // becomes BAND_1, and so on.
                    band = (BAND)cell.Band.Index;
                }
                else if (row != null)
                {
                    band = (BAND)row.Band.Index;
                }
                
               string xmlString =  Properties.Resource.ContextMenuItems;
               XmlDocument xmlDoc = new XmlDocument();
               xmlDoc.LoadXml(xmlString);

               // The enum names become XML element names. A click on a compound row in the main
               // grid gives "//Mapping//COMPOUND_TABLE//BAND_0", and a click on empty space in the
               // summary grid gives "//Mapping//SUMMARY_TABLE//NONE".
               string xPath = "//Mapping//" + grid + "//" + band;
              
               string menuName = "";
               // If the path matches no node, SelectSingleNode returns null, ChildNodes throws,
               // and the outer catch ends the handler with the menu still empty.
               foreach (XmlNode  node in xmlDoc.SelectSingleNode(xPath).ChildNodes)
               {
                   // A child node with a missing or empty Name attribute becomes a separator, so
                   // the XML order also decides where separators fall.
                   if (node.Attributes["Name"] == null  || string.IsNullOrEmpty(node.Attributes["Name"].Value))
                   {
                       m_contextmenuGrid.Items.Add(new ToolStripSeparator());
                   }
                   else
                   {
                       menuName = node.Attributes["Name"].Value;
                       // Names that have no entry in m_mapContextMenuItems are skipped silently
                       // rather than shown.
                       if (m_mapContextMenuItems.ContainsKey(menuName))
                       {

                           // A non-empty Text attribute relabels the shared item. The new label
                           // stays on the item until another mapping changes it.
                           if (node.Attributes["Text"] != null && !string.IsNullOrEmpty(node.Attributes["Text"].Value))
                           {
                               m_mapContextMenuItems[menuName].Text = node.Attributes["Text"].Value;
                           }

                           m_contextmenuGrid.Items.Add(m_mapContextMenuItems[menuName]);

                           // Each top-level item and each of its direct sub-items is refreshed as
                           // it is added. Deeper levels are refreshed later by
                           // menuItem_DropDownOpening when a submenu opens.
                           RefreshMenuItem(menuName);

                           foreach (ToolStripItem childItem in m_mapContextMenuItems[menuName].DropDownItems)
                           {
                               RefreshMenuItem(childItem.Name);
                           }
                       }
                   }
               }

               if (m_contextmenuGrid.SourceControl == ultraGrid)
               {
                   // Leaving edit mode first makes the menu act on committed cell values rather
                   // than text still in the editor.
                   ultraGrid.PerformAction(UltraGridAction.ExitEditMode);
                   // The Tag on FILLDOWN and FILLCOLUMN records which grid opened the menu, so the
                   // fill actions know their target table. The import-list branch leaves these
                   // tags unchanged.
                   m_mapContextMenuItems[CONTEXT_MENU_ITEMS.FILLDOWN.ToString()].Tag = GRIDTABLE.COMPOUND_TABLE;
                   m_mapContextMenuItems[CONTEXT_MENU_ITEMS.FILLCOLUMN.ToString()].Tag = GRIDTABLE.COMPOUND_TABLE;
               }
               else if (m_contextmenuGrid.SourceControl == ultraGridSummaryView)
               {
                   ultraGridSummaryView.PerformAction(UltraGridAction.ExitEditMode);
                   m_mapContextMenuItems[CONTEXT_MENU_ITEMS.FILLDOWN.ToString()].Tag = GRIDTABLE.SUMMARY_TABLE;
                   m_mapContextMenuItems[CONTEXT_MENU_ITEMS.FILLCOLUMN.ToString()].Tag = GRIDTABLE.SUMMARY_TABLE;
               }
               else if (m_contextmenuGrid.SourceControl == ultraGridImportList)
               {
                   ultraGridImportList.PerformAction(UltraGridAction.ExitEditMode);
               }
               else
               {
                   e.Cancel = true;
               }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Shared click handler for main-menu and context-menu items. The item's Name must match a
        /// CONTEXT_MENU_ITEMS name, ignoring case.
        /// </summary>
        private void menuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem clickedItem = sender as ToolStripMenuItem;
            if (clickedItem == null)
            {
                return;
            }

            // A disabled item that carries a shortcut key does nothing here, so its shortcut
            // cannot run an action the UI currently disallows.
            if (clickedItem.ShortcutKeys != Keys.None &&  !clickedItem.Enabled )
            {
                return;
            }


            CONTEXT_MENU_ITEMS menu = CONTEXT_MENU_ITEMS.NONE ;
            try
            {
                // A name that is not a CONTEXT_MENU_ITEMS member makes Enum.Parse throw, and the
                // catch drops the click without running any action.
                menu = (CONTEXT_MENU_ITEMS)Enum.Parse(typeof(CONTEXT_MENU_ITEMS), clickedItem.Name, true);
                switch (menu)
                {
                    case CONTEXT_MENU_ITEMS.HIGH_RESOLUTION_IONS:
                        // The high-resolution-ions option exists as both a main-menu item and a
                        // context-menu item. Whichever one was clicked copies its Checked state to
                        // the other, so both show the same state before the action runs.
                        if (sender == m_mapMainMenuItems[CONTEXT_MENU_ITEMS.HIGH_RESOLUTION_IONS.ToString()])
                        {
                            m_mapContextMenuItems[CONTEXT_MENU_ITEMS.HIGH_RESOLUTION_IONS.ToString()].Checked = m_mapMainMenuItems[CONTEXT_MENU_ITEMS.HIGH_RESOLUTION_IONS.ToString()].Checked;
                        }
                        else if (sender == m_mapContextMenuItems[CONTEXT_MENU_ITEMS.HIGH_RESOLUTION_IONS.ToString()])
                        {
                            m_mapMainMenuItems[CONTEXT_MENU_ITEMS.HIGH_RESOLUTION_IONS.ToString()].Checked = m_mapContextMenuItems[CONTEXT_MENU_ITEMS.HIGH_RESOLUTION_IONS.ToString()].Checked;
                        }
                        break;
                      
                    default:
                        break;
                }
                             
                
                PerformAction(menu);

            }
            catch (Exception)
            { }
                     
            
        }

        /// <summary>
        /// Refreshes every direct child of a submenu just before it opens, walking from the last
        /// child to the first. Nested submenus get the same refresh when they open in turn.
        /// </summary>
        private void menuItem_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem clickedItem = sender as ToolStripMenuItem;
                if (clickedItem == null)
                {
                    return;
                }

                CONTEXT_MENU_ITEMS menu = CONTEXT_MENU_ITEMS.NONE;
                try
                {
                    // The parsed value is not used later in this method. An unknown name is
                    // swallowed and the refresh still runs.
                    menu = (CONTEXT_MENU_ITEMS)Enum.Parse(typeof(CONTEXT_MENU_ITEMS), clickedItem.Name, true);

                }
                catch (Exception)
                {
                }


                if (clickedItem.DropDownItems.Count > 0)
                {
                    for (int i = clickedItem.DropDownItems.Count - 1; i >= 0; i--)
                    {
                        RefreshMenuItem(clickedItem.DropDownItems[i].Name);
                    }
                }
            }
            catch (Exception ex)
            { Console.Write(ex.Message); }

        }

        /// <summary>
        /// Acts only when the item's Checked state is true after the click. Unchecking the item
        /// does nothing here.
        /// </summary>
        private void menuItem_SetDefaultDatabase_Click(object sender, EventArgs e)
        {
            if (m_mapMainMenuItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].Checked)
            {
                // On Yes, the current database path is saved as the configured default. The
                // main-menu item and the toolbar button are then disabled, and the toolbar shows a
                // check image, so the same database cannot be set again.
                if (DialogResult.Yes == MessageBox.Show(Properties.Resource.MSG_SET_DEFAULT_DB_YN, Properties.Resource.MSG_TITLE_OPTIMATOR, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    SetConfigDefaultSettingValue("DefaultDatabase", m_pDataSourceMgr.GetDatabasePath());
                    m_mapMainMenuItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].Enabled = false;
                    m_mapToolbarItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].SharedProps.Enabled = false;
                    m_mapToolbarItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].SharedProps.AppearancesSmall.Appearance.Image = Properties.Resources.Check;
                }
                else
                {
                    // On No, the tick the click just added is removed, so the menu does not claim
                    // a default that was never saved.
                    m_mapMainMenuItems[CONTEXT_MENU_ITEMS.SET_DEFAULT_DATABASE.ToString()].Checked = false;
                }
            }
        }

        /// <summary>
        /// Lets the user choose visible columns for the grid on the selected tab, saves the choice
        /// to configuration and applies it. With neither the search-filter tab nor the import-list
        /// tab selected, nothing happens.
        /// </summary>
        private void ShowHideColumns()
        {
            try
            {
                List<string> arrColumnNames;
                if (ultraTabControl1.Tabs[TAB_SEARCHFILTER_KEY].Selected)
                {
                    // A false return from the selection dialog leaves the stored list, the
                    // configuration and the grid unchanged.
                    if (SelectGridColumnsTobeShown(GRIDTABLE.SUMMARY_TABLE, out arrColumnNames))
                    {
                        m_arrGridColumnVisibleSammaryTable = arrColumnNames;
                        // The column keys are stored as one comma-separated string under a
                        // per-grid key, so the summary view and the import list keep separate
                        // lists.
                        SetConfigDefaultSettingValue("ShowGridColumnsSummaryView", SharedGlobals.GetCharSeparatedString(m_arrGridColumnVisibleSammaryTable, ',',false));
                        
                        SetGridColumnVisible(GRIDTABLE.SUMMARY_TABLE, m_arrGridColumnVisibleSammaryTable);
                    }
                }
                else if (ultraTabControl1.Tabs[TAB_IMPORTLIST_KEY].Selected)
                {
                    if (SelectGridColumnsTobeShown(GRIDTABLE.IMPORTLIST_TABLE, out arrColumnNames))
                    {
                        m_arrGridColumnVisibleImportList = arrColumnNames;
                        SetConfigDefaultSettingValue("ShowGridColumnsImportList", SharedGlobals.GetCharSeparatedString(m_arrGridColumnVisibleImportList, ',', false));
                       
                        SetGridColumnVisible(GRIDTABLE.IMPORTLIST_TABLE, m_arrGridColumnVisibleImportList);
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Key handling for the compound grid: Delete removes rows, the context-menu key places the
        /// menu, Escape ends editing, and Tab in the last cell adds a row.
        /// </summary>
        private void ultraGrid_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                //delete key :to  Delete selected row 
                if (e.KeyCode == Keys.Delete && ultraGrid.Selected.Rows.Count > 0)
                {

                    // Rows are deleted only if the most recently built context menu offered
                    // DELETE_ROW, so the key follows the same band and mode rules as the menu. The
                    // keypress is suppressed either way.
                    if (m_contextmenuGrid.Items.Contains(m_mapContextMenuItems[CONTEXT_MENU_ITEMS.DELETE_ROW.ToString()]))
                    {
                        DeleteCompoundTableRows();
                    }
                    e.SuppressKeyPress = true;
                }

                UltraGridCell cell = ultraGrid.ActiveCell;
                if (cell == null)
                {
                    return;
                }

                //Displaying context menu
                if (e.KeyValue == 93 && ultraGrid.Selected.Cells.Count > 0) // keycode for context menu key
                {

                    // The menu is placed at the top-left of the first selected cell in screen
                    // coordinates. contextmenuGrid_Opening converts that point back to hit-test
                    // the cell.
                    UltraGridCell selectedCell = ultraGrid.Selected.Cells[0];
                    CellUIElement cellUIElement = (CellUIElement)selectedCell.GetUIElement();
                    int xpos = cellUIElement.RectInsideBorders.X;
                    int ypos = cellUIElement.RectInsideBorders.Y;
                    System.Drawing.Point screenPos = ultraGrid.PointToScreen(new System.Drawing.Point(xpos, ypos));
                    m_contextmenuGrid.Left = screenPos.X;
                    m_contextmenuGrid.Top = screenPos.Y;


                }

                //Escape key pressed does not let the edited value to reflect if not pressed in terms of enum/boolean/list columns,so done in keydown event
                if (e.KeyCode == Keys.Escape && cell.Style != ColumnStyle.Edit)
                {
                    ultraGrid.PerformAction(UltraGridAction.ExitEditMode);
                    e.SuppressKeyPress = true;
                    return;
                }

                //tab on last column in row ; new row to be inserted
                else if (cell.IsInEditMode && e.KeyCode == Keys.Tab && e.Shift == false)
                {
                    try
                    {
                        int maxVisiblecolPosition = 0;
                        // Finds the highest VisiblePosition among non-hidden columns. For example,
                        // with visible positions 0, 1 and 3 and a hidden column at 4, the result
                        // is 3.
                        for (int i = cell.Band.Columns.Count - 1; i >= 0; i--)
                        {
                            if (!cell.Band.Columns[i].Hidden && cell.Band.Columns[i].Header.VisiblePosition > maxVisiblecolPosition)
                            {
                                maxVisiblecolPosition = cell.Band.Columns[i].Header.VisiblePosition;
                            }
                        }


                        // A new row is added only when the active cell is in the last row of its
                        // own collection and in the rightmost visible column. A Tab anywhere else
                        // moves between cells as usual.
                        if (cell.Row.Index == cell.Row.ParentCollection.Count - 1 && cell.Column.Header.VisiblePosition == maxVisiblecolPosition)
                        {
                            AddNewRowToCompoundTable(false);
                            e.SuppressKeyPress = true;

                        }
                    }
                    catch (Exception)
                    { }
                }

            }
            catch
            { }
        }

        /// <summary>
        /// Lets Up and Down move out of a plain text cell while it is being edited, instead of
        /// being used inside the editor. DateTime cells are left alone so the arrows still work
        /// there.
        /// </summary>
        private void ultraGrid_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {

                UltraGridCell cell = ultraGrid.ActiveCell;
                // If there is no active cell, the dereference here throws before the null checks
                // below, and the catch ignores the key.
                if (cell.Column.Style == ColumnStyle.Edit || cell.Column.Style == ColumnStyle.Default)
                {
                    if (e.KeyCode == Keys.Up && cell != null && cell.IsInEditMode && cell.Column.DataType != typeof(DateTime))
                    {
                        ultraGrid.PerformAction(UltraGridAction.AboveCell);
                    }
                }


                if (cell.Column.Style == ColumnStyle.Edit || cell.Column.Style == ColumnStyle.Default)
                {
                    if (e.KeyCode == Keys.Down && cell != null && cell.IsInEditMode && cell.Column.DataType != typeof(DateTime))
                    {
                        ultraGrid.PerformAction(UltraGridAction.BelowCell);
                    }
                }

            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Filters and redirects typed characters on the compound grid. Setting e.Handled rejects a
        /// character before it reaches the cell.
        /// </summary>
        private void ultraGrid_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == '\r')
                {
                    // Enter is resent as Tab, so it advances like Tab and reaches
                    // ultraGrid_KeyDown's last-cell check that adds a new row.
                    SendKeys.Send("{TAB}");
                    return;
                }

                UltraGridCell cell = ultraGrid.ActiveCell;
            
                if (e.KeyChar != 8 && cell != null)   // Backspace
                {
                    // Integer columns accept only digits and Backspace. A minus sign and control
                    // characters such as Ctrl+C are rejected too.
                    if (cell.Column.DataType == typeof(Int32) || cell.Column.DataType == typeof(Int64))
                    {
                        if (!char.IsDigit(e.KeyChar))
                        {
                            e.Handled = true;
                            return;
                        }
                    }
                }

                if (e.KeyChar != 8 && cell != null)   //Backspace
                {
                    if (cell.Column.DataType == typeof(Decimal) || cell.Column.DataType == typeof(double) || cell.Column.DataType == typeof(float))
                    {
                        // Floating and decimal columns accept digits and one '.'. A second '.' is
                        // refused when the cell text already holds one. A minus sign is not
                        // accepted.
                        if (cell.Text.Contains(".") && e.KeyChar == '.')
                        {
                            e.Handled = true;
                            return;
                        }
                        if (!char.IsDigit(e.KeyChar) && e.KeyChar != '.')
                        {
                            e.Handled = true;
                            return;
                        }
                    }
                }

                if (cell != null && cell.IsInEditMode && e.KeyChar != 8  )   
                {
                    // For the columns listed in m_columnsValueRounded, sub is the text from the
                    // last '.' onward, including the dot. The test therefore means the digits
                    // after the point already reach MASS_DECIMALPRECISION.
                    if (m_columnsValueRounded.Contains(cell.Column.Key))
                    {
                        string Val = cell.Text;
                        string sub = "";
                        if (Val.Contains("."))
                        {
                            sub = cell.Text.Substring(cell.Text.LastIndexOf('.'));
                        }
                       
                        // Worked example with a precision of 4: the text "1.2345" gives sub
                        // ".2345" of length 5, and 5 + 1 > 5, so typing is blocked unless the
                        // whole text is selected for replacement. The check uses the text before
                        // this key and applies wherever the caret is.
                        if (sub.Length +1 > Globals.MASS_DECIMALPRECISION+1 && string.Compare(cell.SelText, cell.Text) != 0)
                        {
                            e.Handled = true;
                            return;
                        }
                    }
                }

                //If the cell is editable but edit mode has not be intiated ; intialize edit mode
                if (cell != null && !cell.IsInEditMode && cell.CanEnterEditMode && !Char.IsControl(e.KeyChar))
                {
                    //Actvating the cell as soon as the user typesa character in the cell in the join table
                    ultraGrid.PerformAction(UltraGridAction.EnterEditMode);
                        // Typing into an editable cell that is not yet in edit mode enters edit
                        // mode, selects the whole text, and replaces it with the typed character.
                        if (ultraGrid.ActiveCell == cell && cell.IsInEditMode)
                        {
                            EmbeddableEditorBase ee = ultraGrid.ActiveCell.EditorResolved;
                            if (ee.SupportsSelectableText)
                            {
                                ee.SelectionStart = 0;
                                ee.SelectionLength = ee.TextLength;

                                // Masked editors are only cleared and the key is not handled, so
                                // the mask editor inserts the character itself. Other editors take
                                // the character directly, and marking the key handled stops it
                                // being inserted twice.
                                if (ee is EditorWithMask)
                                {
                                    ee.SelectedText = string.Empty;
                                }
                                else
                                {
                                    ee.SelectedText = new string(e.KeyChar, 1);
                                    e.Handled = true;
                                }
                            }
                        }
                }

            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// On a right-click, adjusts selection before the context menu opens so the menu acts on
        /// what was clicked.
        /// </summary>
        private void ultraGrid_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                UIElement mouseDown = ultraGrid.DisplayLayout.UIElement.ElementFromPoint(new System.Drawing.Point(e.X, e.Y));
                UltraGridCell cell = mouseDown.GetContext(typeof(UltraGridCell)) as UltraGridCell;
                UltraGridRow row = mouseDown.GetContext(typeof(UltraGridRow)) as UltraGridRow;


                if (e.Button == MouseButtons.Right)
                {

                    // A click on empty grid space clears selection and the active cell and row, so
                    // no earlier selection is acted on.
                    if (cell == null && row == null)
                    {
                        ultraGrid.Selected.Cells.Clear();
                        ultraGrid.Selected.Rows.Clear();
                        ultraGrid.ActiveCell = null;
                        ultraGrid.ActiveRow = null;
                    }

                    //If Mouse is right clicked on a single unselected cell.
                    if (cell != null && !cell.Selected && !cell.Row.Selected)
                    {
                        ultraGrid.Selected.Cells.Clear();
                        ultraGrid.Selected.Rows.Clear();
                        cell.Activated = true;
                        cell.Selected = true;
                    }

                    //If Mouse is right clicked on a single unselected row.
                    if (row != null && !row.Selected && cell == null)
                    {
                        ultraGrid.Selected.Cells.Clear();
                        ultraGrid.Selected.Rows.Clear();
                        row.Activated = true;
                        row.Selected = true;
                    }

                    // Focus goes to the grid so later key handling and edit actions apply to it.
                    if (ActiveControl != ultraGrid)
                    {
                        ultraGrid.Focus();
                    }
                }


            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Empty handler; data errors are handled in ultraGrid_Error.
        /// </summary>
        private void ultraGrid_CellDataError(object sender, CellDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Reacts to changes in the compound grid, mainly the RowSelector checkbox that feeds the
        /// import list.
        /// </summary>
        private void ultraGrid_CellChange(object sender, CellEventArgs e)
        {
            //On checkbox selection in Compound table ,enable AddToImportList button
            if (e.Cell.Column.Key == "RowSelector")
            {
                // The width ends where it started. Only the two assignments themselves have any
                // effect, through whatever the grid does when a column width changes.
                e.Cell.Column.Width += 1;
                e.Cell.Column.Width -= 1;

                // A newly ticked box is enough to enable the add button. A cleared box needs a
                // full recount, since other rows may still be ticked.
                if (e.Cell.Text == true.ToString())
                {
                    btnAddToImportList.Enabled = true;
                }
                else
                {
                    EnableDisbleAddToImportListButton(GRIDTABLE.COMPOUND_TABLE);
                }

                //Disbale / Enable Import button
                EnableDisbleImportButton(GRIDTABLE.SUMMARY_TABLE);
                return;
            }


            // Dropdown-list choices are committed to the row at once rather than waiting for the
            // row to be left.
            if (e.Cell.Column.Style == ColumnStyle.DropDownList)
            {
                e.Cell.Row.Update();
            }
        }


        private void ultraGrid_BeforeCellDeactivate(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                UltraGridCell cell = ultraGrid.ActiveCell;
                if (cell != null)
                {
                    // Invalidating the cell's element, children included, makes it repaint when
                    // focus leaves it.
                    cell.GetUIElement().Invalidate(true);
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Before the method dropdown opens on a child row, limits the list so it offers only
        /// methods that the sibling rows under the same project do not use yet, each listed once.
        /// </summary>
        private void ultraGrid_BeforeCellListDropDown(object sender, CancelableCellEventArgs e)
        {
            try
            {

                //The method name dropdown in the compound tbale should not have repeated entries
                if (e.Cell.Column.Key == "MethodName")
                {
                    string Name = e.Cell.Row.ParentRow.Cells["ProjectName"].Text;
                    // The dropdown is refilled for the parent row's project name before any rows
                    // are hidden.
                    RefreshMethodDropDown(Name);

                    RowsCollection rowSiblings = e.Cell.Row.ParentCollection; // get thr compound rows

                    List<string> listNames = new List<string>();

                    string s = "";

                    if (rowSiblings != null)
                    {
                        foreach (UltraGridRow row in rowSiblings)
                        {
                            if (row != e.Cell.Row)//compound whose method name is to be changed is not to be considered
                            {
                                //row may not have a child currently (when single delete is performed the method removed is hiden in wrong place resulting in blank selection situation)
                                if (e.Cell.Row.HasChild() || row.HasChild())
                                {
                                    s = row.Cells["MethodName"].Text;
                                    if (!listNames.Contains(s))
                                    {
                                        listNames.Add(s);
                                    }
                                }

                            }

                        }
                    }



                    // A method already used by a sibling is hidden. Every other row is shown
                    // again, which undoes hiding left from an earlier opening.
                    foreach (UltraGridRow row in m_dropdownForTableMethod.Rows)
                    {
                        s = row.Cells["MethodName"].Text;

                        if (listNames.Contains(s))
                        {
                            row.Hidden = true;
                        }

                        else
                        {
                            row.Hidden = false;
                        }
                    }


                    // Hides later rows that have the same method ID as an earlier row, whether or
                    // not that earlier row is hidden. With IDs A, B, A, for example, the third row
                    // is hidden and only the first A stays visible. Each pair is compared, so the
                    // cost grows with the square of the row count.
                    for (int i = m_dropdownForTableMethod.Rows.Count, j = 0; j < i; j++)
                    {
                        int k = j + 1;
                        while (k < i)
                        {
                            if (m_dropdownForTableMethod.Rows[k].Hidden == false)
                            {
                                if (m_dropdownForTableMethod.Rows[k].Cells[OPTCMPINFO_METHODID].Text == m_dropdownForTableMethod.Rows[j].Cells[OPTCMPINFO_METHODID].Text)
                               {
                                   m_dropdownForTableMethod.Rows[k].Hidden = true;
                               }
                            }
                            k++;
                        }
                    }
                }

            }
            catch (Exception ex)
            { Console.WriteLine(ex.Message); }


        }

        private void ultraGrid_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            //Name cannot be null ; used to store values before updation inorder to undo

            
            if (e.Cell.Column.Key == OPTCMPINFO_COMPOUND_NAME)
            {
                // The compound name's value before the edit is kept in the cell's Tag, so the
                // earlier name can be restored.
                e.Cell.Tag = e.Cell.Value;
            }
        }

        /// <summary>
        /// Keeps m_mapCompNameVsGridRowIndexes, which maps a lowercased compound name to the grid
        /// row indexes holding it, in step before top-band rows are deleted.
        /// </summary>
        private void ultraGrid_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
        {
            UltraGridRow row = null;

            for (int i = e.Rows.Length - 1; i >= 0; i--)
            {
                row = e.Rows[i];
                //Name cannot be null ; used to store values before updation inorder to undo
                if (row.Band.Index == (int)BAND.BAND_0)
                {
                    // Names are lowercased before lookup, so "Caffeine" and "caffeine" share one
                    // entry.
                    string compName = row.Cells[OPTCMPINFO_COMPOUND_NAME].Text.ToLower();
                    if(m_mapCompNameVsGridRowIndexes.ContainsKey(compName) && m_mapCompNameVsGridRowIndexes[compName].Contains(row.Index))
                    {
                        m_mapCompNameVsGridRowIndexes[compName].Remove(row.Index);//remove the row index for the row to be deleted
                    }
                }
            }

        }

        /// <summary>
        /// Empty handler; no work is done after a cell update.
        /// </summary>
        private void ultraGrid_AfterCellUpdate(object sender, CellEventArgs e)
        {
        }

        private void ultraGrid_AfterCellActivate(object sender, EventArgs e)
        {
            try
            {

                UltraGridCell cell = ultraGrid.ActiveCell;
                // A method-name cell in band 1 that is entered in edit mode gets F4 sent to it,
                // which opens its dropdown at once.
                if (cell != null && cell.Band.Index == (int)BAND.BAND_1 && cell.Column.Key == "MethodName" && cell.IsInEditMode)
                {
                    //To open the dropdown when a cell is activated in the combo
                     SendKeys.Send("{F4}");
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Handles grid errors. Data errors on numeric cells get an empty-value case and a prompt,
        /// and paste errors let a multi-cell paste continue.
        /// </summary>
        private void ultraGrid_Error(object sender, Infragistics.Win.UltraWinGrid.ErrorEventArgs e)
        {
            try
            {
                if (e.ErrorType == ErrorType.Data)
                {
                    UltraGridCell cell = e.DataErrorInfo.Cell;
                    // An emptied cell is stored as DBNull and the error is not cancelled, so
                    // clearing a numeric cell is accepted as no value.
                    if (string.IsNullOrEmpty(e.DataErrorInfo.Cell.Text))
                    {
                        e.DataErrorInfo.Cell.SetValue(DBNull.Value, false);
                        return;
                    }

                    //check to enter numeric value in the cell ; currently numeric type column cannot be accepted in embededabledittorbase
                    MessageBox.Show(Properties.Resource.MSG_REQ_NUMERICVALUE, Properties.Resource.DATA_ERROR);
                    // Any other data error shows a message and selects the cell's whole text.
                    // Cancelling then keeps the cell in edit mode for correction.
                    cell.SelStart = 0;
                    cell.SelLength = e.DataErrorInfo.Cell.Text.Length;
                    e.Cancel = true;

                }
                else
                {
                    e.Cancel = true;
                    // A failed cell during a multi-cell paste is skipped so the remaining cells
                    // still paste. Other non-data errors are cancelled.
                    if (e.MultiCellOperationErrorInfo != null && e.MultiCellOperationErrorInfo.Operation == MultiCellOperation.Paste)
                    {
                        e.MultiCellOperationErrorInfo.Action = MultiCellOperationErrorInfo.ErrorAction.Continue;
                        return;
                    }
                    e.Cancel = true;
                }
            }
            catch (Exception)
            { }
        }

        private void ultraGrid_DoubleClickCell(object sender, DoubleClickCellEventArgs e)
        {
            // Double-click editing needs a read-write browser and a writable database. The
            // RowSelector checkbox can always be toggled.
            if ((m_browserMode == COMPOUNDS_BROWSER_MODE.READWRITE && !m_OptimizerDataBase.ReadOnly) || e.Cell.Column.Key == "RowSelector")
            {
                ultraGrid.PerformAction(UltraGridAction.EnterEditMode);
            }

        }
        private void ultraGrid_AfterRowInsert(object sender, RowEventArgs e)
        {
            // A new row starts with its first cell set to false, so its selector checkbox begins
            // unticked.
            e.Row.Cells[0].SetValue(false, false);
        }

        private void ultraGrid_AfterSortChange(object sender, BandEventArgs e)
        {
            // Sorting changes row positions, so the name-to-row-index map is rebuilt. Indexes
            // stored before the sort would point at the wrong rows.
            ResetDictCompNameVsGridRowIndexes();
        }

        private void ultraGrid_BeforeRowUpdate(object sender, CancelableRowEventArgs e)
        {
        }

        /// <summary>
        /// The header checkbox can tick or clear many rows at once, so the add-to-import-list
        /// button state is recounted.
        /// </summary>
        private void m_checkBoxOnHeader_CheckBoxClicked(object sender, HeaderCheckBoxEventArgs e)
        {
            EnableDisbleAddToImportListButton(GRIDTABLE.COMPOUND_TABLE);
        }
        #endregion
    }
}
