/*
 * Handles the form's UI events: picking the example import folder and file, reacting to worksheet
 * and grid cell edits, switching cut, copy, paste and delete on or off, and saving the example
 * import path when the form closes. Each handler wraps its work in TraceMe entry and exit calls
 * and reports any exception through MessageDisplay instead of letting it reach the message loop.
 * Choosing a file runs ReadExampleImportFile, binds m_SelectedWorksheets to each
 * WorksheetSelection combo, and refreshes the value lists of the grid found in m_MappingGrids
 * under the selected tab's key. Grid edits, row deletions and changes to the comment toolbar boxes
 * set the shared m_IsDirty flag, and closing the form calls AskSaveCurrentChanges first.
 */
using System;
using System.Drawing;
using System.IO;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml;
using ExcelApp = Microsoft.Office.Interop.Excel;

using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;

using Microsoft.Win32;
using System.Diagnostics.CodeAnalysis;

namespace Agilent.MSAcquisition.MapFileGenerator
{
    public partial class MidaRel : Form
    {
        #region form functions
        /// <summary>
        /// Lets the user pick the folder that holds example import files. The dialog opens at the
        /// current folder only when the text box is non-empty and names a directory that exists, so
        /// a stale or half-typed path is never handed to the dialog. Cancelling returns before the
        /// text box is touched, which leaves the previous path as it was.
        /// </summary>
        private void browseExampleFile_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "MidaRel::browseExampleFile_Click()");
            try
            {
                FolderBrowserDialog folderDialog = new FolderBrowserDialog();
                folderDialog.ShowNewFolderButton = false;
                folderDialog.Description = Properties.Resources.IDS_SELECT_LOC_EXAMPLE_IMPORT_FILE;
                if (!String.IsNullOrEmpty(txtExImportPath.Text) && Directory.Exists(txtExImportPath.Text))
                {
                    folderDialog.SelectedPath = txtExImportPath.Text;
                }
                if (DialogResult.OK != folderDialog.ShowDialog())
                {
                    return;
                }
                txtExImportPath.Text = folderDialog.SelectedPath;
            }
            catch (Exception ex)
            {
                // Every handler here follows the same pattern: the exception message is traced at
                // level 1 and shown in an error box, and the finally block still records the exit
                // trace.
                TraceMe.TracePrint(1, "browseExampleFile_Click", ex.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "MidaRel::browseExampleFile_Click()");
            }
        }

        /// <summary>
        /// Reacts to a change in the example file name. Empty text clears each worksheet combo and
        /// stops there. Otherwise the name is joined to the folder: an existing file is read and
        /// its worksheets are bound, and a missing file only turns the combo background to the
        /// error color.
        /// </summary>
        private void cboExImportFile_TextChanged(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "MidaRel::cboExImportFile_TextChanged()");
            try
            {
                if (String.IsNullOrEmpty(cboExImportFile.Text))
                {
                    // The as-cast skips any entry in m_WorksheetSelection that is not a
                    // WorksheetSelection, so other controls stored there are left alone.
                    foreach (UserControl ctrl in m_WorksheetSelection.Values)
                    {
                        WorksheetSelection ws = ctrl as WorksheetSelection;
                        if (ws != null)
                        {
                            // DataSource is cleared before Text so the combo keeps neither the old
                            // worksheet list nor the old selection.
                            ws.cboWorksheet.DataSource = null;
                            ws.cboWorksheet.Text = String.Empty;
                        }
                    }
                    return;
                }

                // Path.Combine joins the folder text and the file text; if the file text is itself
                // a rooted path, Path.Combine returns it unchanged and the folder is ignored.
                string exImportFileName = Path.Combine(txtExImportPath.Text, cboExImportFile.Text);
                if (File.Exists(exImportFileName))
                {
                    // Puts back the normal background in case an earlier missing-file check had
                    // colored it as an error.
                    cboExImportFile.Appearance.BackColor = System.Drawing.SystemColors.Window;

                    // Read the file and collect worksheet info
                    ReadExampleImportFile(exImportFileName, null);

                    // bind worksheets to worksheet combo box
                    foreach (UserControl ctrl in m_WorksheetSelection.Values)
                    {
                        WorksheetSelection ws = ctrl as WorksheetSelection;
                        if (ws != null)
                        {
                            ws.cboWorksheet.DataSource = m_SelectedWorksheets;
                            // The first worksheet is preselected only when the list has at least
                            // one entry; with a null or empty list the combo text is left as it
                            // is.
                            if (m_SelectedWorksheets != null && m_SelectedWorksheets.Length > 0)
                            {
                                ws.cboWorksheet.Text = m_SelectedWorksheets[0];
                            }
                        }
                    }

                    // Only the grid on the selected tab gets its column-map and data-value lists
                    // refreshed here; the selected tab's key is used both to find the grid and to
                    // pass to the two refresh methods.
                    UltraGrid curGrid = null;
                    m_MappingGrids.TryGetValue(gridsTabControl.SelectedTab.Key, out curGrid);
                    SetColumnMapValueLists(gridsTabControl.SelectedTab.Key, curGrid, false);
                    SetDataValueMappingValueLists(gridsTabControl.SelectedTab.Key);
                }
                else
                {
                    cboExImportFile.Appearance.BackColor = Globals.ERROR_COLOR;
                }

                // Moves focus off the file combo to the browse button once the change has been
                // handled, including when the file is missing.
                browseExampleFile.Select();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "cboExImportFile_TextChanged", ex.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "MidaRel::cboExImportFile_TextChanged()");
            }
        }

        /// <summary>
        /// Runs once when the form loads. Both toolbar text boxes are validated first, their
        /// value-changed handlers are attached, and then the defaults "//" and "0" are assigned.
        /// The cut, copy and paste toolbar buttons start disabled; a mouse-up on an editable grid
        /// cell is what enables them.
        /// </summary>
        private void MidaRel_Load(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "MidaRel::MidaRel_Load()");
            try
            {
                // Validate the text box initial values.
                ValidateCommentCharTextBox();
                ValidateCommentLinesTextBox();

                // The tool is looked up by key and cast with as, so the key must name a
                // TextBoxTool for the handler hookup below to work.
                TextBoxTool txtCommentChar = ultraToolbarsManager1.Tools["Char_to_mark_as_comment"] as TextBoxTool;
                txtCommentChar.ToolValueChanged += new Infragistics.Win.UltraWinToolbars.ToolEventHandler(txtCommentChar_ToolValueChanged);
                txtCommentChar.Text = "//";

                TextBoxTool txtCommentLines = ultraToolbarsManager1.Tools["First_lines_as_a_comments"] as TextBoxTool;
                txtCommentLines.ToolValueChanged += new Infragistics.Win.UltraWinToolbars.ToolEventHandler(txtSkipNLines_ToolValueChanged);
                txtCommentLines.Text = "0";

                // Cut, copy and paste are looked up by key from the same toolbar manager that the
                // mouse-up handler later uses to enable them.
                ButtonTool btnCut = ultraToolbarsManager1.Tools["Cut"] as ButtonTool;
                ButtonTool btnCopy = ultraToolbarsManager1.Tools["Copy"] as ButtonTool;
                ButtonTool btnPaste = ultraToolbarsManager1.Tools["Paste"] as ButtonTool;

                btnCut.SharedProps.Enabled = false;
                btnCopy.SharedProps.Enabled = false;
                btnPaste.SharedProps.Enabled = false;                

            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "MidaRel_Load", ex.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "MidaRel::MidaRel_Load()");
            }
        }

        /// <summary>
        /// Decides which context menu items and toolbar buttons apply after a mouse-up on a mapping
        /// grid. All four menu items are hidden first, so a click outside any selectable element
        /// leaves them hidden. Selected rows take precedence and show only Delete. Otherwise a
        /// selected cell with a value list disables cut, copy and paste and hides the context menu,
        /// while a plain cell enables all three.
        /// </summary>
        private void ultraGridColumnMap_MouseUp(object sender, MouseEventArgs e)
        {
            TraceMe.Entry(1, "MidaRel::ultraGridColumnMap_MouseUp()");
            try
            {
                deleteToolStripMenuItem.Visible = false;
                cutToolStripMenuItem.Visible = false;
                copyToolStripMenuItem.Visible = false;
                pasteToolStripMenuItem.Visible = false;

                Point ClickPoint = new Point(e.X, e.Y);
                // Hit-tests the click point against the grid's UI element tree to find the element
                // under the mouse.
                UIElement UIElem = ((UltraGrid)sender).DisplayLayout.UIElement.ElementFromPoint(ClickPoint);
                if (UIElem == null)
                {
                    return;
                }

                // ignore if not on selectable object
                if (UIElem.SelectableItem == null ||
                    UIElem.SelectableItem.IsSelectable == false)
                {
                    return;
                }

                UltraGrid grid = null;
                // The grid is taken from m_MappingGrids by the selected tab's key, not from
                // sender, so the selection checked is that of the grid on the visible tab.
                m_MappingGrids.TryGetValue(gridsTabControl.SelectedTab.Key, out grid);

                if (grid.Selected.Rows.Count > 0)
                {
                    deleteToolStripMenuItem.Visible = true;
                }
                else if (grid.Selected.Cells.Count > 0)
                {
                    // Only the first selected cell decides whether editing commands apply, even
                    // when several cells are selected.
                    UltraGridCell cell = grid.Selected.Cells[0];
                    ButtonTool btnCut = ultraToolbarsManager1.Tools["Cut"] as ButtonTool;
                    ButtonTool btnCopy = ultraToolbarsManager1.Tools["Copy"] as ButtonTool;
                    ButtonTool btnPaste = ultraToolbarsManager1.Tools["Paste"] as ButtonTool;

                    // A cell with a ValueList is edited through its dropdown, so cut, copy and
                    // paste are turned off for it and the context menu is closed.
                    if (cell.ValueList != null)
                    {
                        cutToolStripMenuItem.Visible = false;
                        copyToolStripMenuItem.Visible = false;
                        pasteToolStripMenuItem.Visible = false;

                        btnCut.SharedProps.Enabled = false;
                        btnCopy.SharedProps.Enabled = false;
                        btnPaste.SharedProps.Enabled = false;

                        contextMenuStrip1.Visible = false;
                    }
                    else
                    {
                        cutToolStripMenuItem.Visible = true;
                        copyToolStripMenuItem.Visible = true;
                        pasteToolStripMenuItem.Visible = true;

                        btnCut.SharedProps.Enabled = true;
                        btnCopy.SharedProps.Enabled = true;
                        btnPaste.SharedProps.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "ultraGridColumnMap_MouseUp", ex.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "MidaRel::ultraGridColumnMap_MouseUp()");
            }
        }

        /// <summary>
        /// Sends grid error events to ShowErrorForGrid so the shared error display decides how the
        /// error is reported.
        /// </summary>
        private void ultraGridColumnMap_Error(object sender, Infragistics.Win.UltraWinGrid.ErrorEventArgs e)
        {
            TraceMe.Entry(1, "MidaRel::ultraGridColumnMap_Error()");
            try
            {
                ShowErrorForGrid(e);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "ultraGridColumnMap_Error", ex.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "MidaRel::ultraGridColumnMap_Error()");
            }
        }

        /// <summary>
        /// After an item is picked from a cell dropdown, the grid on the current tab is put back
        /// into edit mode so the user can keep editing without another click.
        /// </summary>
        private void ultraGridColumnMap_CellListSelect(object sender, CellEventArgs e)
        {
            TraceMe.Entry(1, "MidaRel::ultraGridColumnMap_CellListSelect()");
            try
            {
                UltraGrid gridSampleList = null;
                m_MappingGrids.TryGetValue(gridsTabControl.SelectedTab.Key, out gridSampleList);
                gridSampleList.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.EnterEditMode);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "ultraGridColumnMap_CellListSelect", ex.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "MidaRel::ultraGridColumnMap_CellListSelect()");
            }
        }

        /// <summary>
        /// Dispatches on the edited column's key. A FieldType change only rebuilds that row's
        /// layout. A MapColumn change rebuilds the layout and then validates the input and map
        /// columns of the whole grid. An InputColumn change only validates. Any other column falls
        /// through the switch but still marks the form dirty.
        /// </summary>
        private void ultraGridColumnMap_AfterCellUpdate(object sender, CellEventArgs e)
        {
            TraceMe.Entry(1, "MidaRel::ultraGridColumnMap_AfterCellUpdate()");
            try
            {
                switch (e.Cell.Column.Key)
                {
                    case "FieldType":                        
                        ChangeGridLayoutForFieldType(e.Cell);                        
                        break;

                    case "MapColumn":                        
                        ChangeGridLayoutForMapColumn(e.Cell);
                        UltraGrid grid = sender as UltraGrid;
                        // Validation runs after the layout change, so it checks the row as it is
                        // after ChangeGridLayoutForMapColumn has run; the false argument is passed
                        // the same way by the InputColumn case.
                        ValidateInputAndMapColumn(grid, false);
                        break;

                    case "InputColumn":                        
                        UltraGrid input = sender as UltraGrid;
                        ValidateInputAndMapColumn(input, false);
                        break;
                }

                m_IsDirty = true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "ultraGridColumnMap_AfterCellUpdate", ex.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "MidaRel::ultraGridColumnMap_AfterCellUpdate()");
            }
        }

        /// <summary>
        /// Revalidates the number-of-comment-lines box on each change and marks the mapping as
        /// modified; the same validation also runs once during load.
        /// </summary>
        private void txtSkipNLines_ToolValueChanged(object sender, ToolEventArgs e)
        {
            TraceMe.Entry(1, "MidaRel::txtSkipNLines_ToolValueChanged()");
            try
            {
                ValidateCommentLinesTextBox();
                m_IsDirty = true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "txtSkipNLines_ToolValueChanged", ex.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "MidaRel::txtSkipNLines_ToolValueChanged()");
            }
        }

        /// <summary>
        /// Revalidates the comment-marker box on each change and marks the mapping as modified, in
        /// the same way as the comment-lines handler.
        /// </summary>
        private void txtCommentChar_ToolValueChanged(object sender, ToolEventArgs e)
        {
            TraceMe.Entry(1, "MidaRel::txtCommentChar_ToolValueChanged()");
            try
            {
                ValidateCommentCharTextBox();
                m_IsDirty = true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "txtCommentChar_ToolValueChanged", ex.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "MidaRel::txtCommentChar_ToolValueChanged()");
            }
        }

        /// <summary>
        /// Row layout is set up for the grid first, and only then are the cut, copy and paste
        /// settings applied to the same layout event arguments.
        /// </summary>
        private void ultraGridColumnMap_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            TraceMe.Entry(1, "MidaRel::ultraGridColumnMap_InitializeLayout()");
            try
            {
                SetupRowLayoutForColumnMapping(sender as UltraGrid);
                InitializeGridsForCutCopyPaste(e);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "ultraGridColumnMap_InitializeLayout", ex.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "MidaRel::ultraGridColumnMap_InitializeLayout()");
            }
        }

        /// <summary>
        /// Deletion of the selected mapping rows is left to DeleteMappingRows; the mouse-up handler
        /// shows this item only when rows are selected.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "MidaRel::deleteToolStripMenuItem_Click()");
            try
            {
                DeleteMappingRows();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "deleteToolStripMenuItem_Click", ex.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "MidaRel::deleteToolStripMenuItem_Click()");
            }
        }

        /// <summary>
        /// The three menu handlers differ only in the command string passed to CutCopyPaste: "Cut",
        /// "Copy" or "Paste".
        /// </summary>
        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "MidaRel::cutToolStripMenuItem_Click()");
            try
            {
                CutCopyPaste("Cut");
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "cutToolStripMenuItem_Click", ex.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "MidaRel::cutToolStripMenuItem_Click()");
            }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "MidaRel::copyToolStripMenuItem_Click()");
            try
            {
                CutCopyPaste("Copy");
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "copyToolStripMenuItem_Click", ex.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "MidaRel::copyToolStripMenuItem_Click()");
            }
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "MidaRel::pasteToolStripMenuItem_Click()");
            try
            {
                CutCopyPaste("Paste");
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "pasteToolStripMenuItem_Click", ex.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "MidaRel::pasteToolStripMenuItem_Click()");
            }
        }

        private void ultraGridSampleListColumnMap_AfterExitEditMode(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "MidaRel::ultraGridSampleListColumnMap_AfterExitEditMode()");
            try
            {
            }
            finally
            {
                TraceMe.Exit(1, "MidaRel::ultraGridSampleListColumnMap_AfterExitEditMode()");
            }
        }

        /// <summary>
        /// Row deletion changes the mapping, so the dirty flag is set and a save can be offered
        /// later.
        /// </summary>
        private void ultraGridSampleListColumnMap_AfterRowsDeleted(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "MidaRel::ultraGridSampleListColumnMap_AfterRowsDeleted()");
            try
            {
                this.m_IsDirty = true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "ultraGridSampleListColumnMap_AfterRowsDeleted", ex.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "MidaRel::ultraGridSampleListColumnMap_AfterRowsDeleted()");
            }
        }

        /// <summary>
        /// When AskSaveCurrentChanges returns false, the close is cancelled. The example import
        /// path is then written to the settings file in both cases, so the next session can start
        /// from the last used folder.
        /// </summary>
        private void MidaRel_FormClosing(object sender, FormClosingEventArgs e)
        {
            TraceMe.Entry(1, "MidaRel::MidaRel_FormClosing()");
            try
            {
                // Ask for save if this is required
                if (!AskSaveCurrentChanges())
                {
                    e.Cancel = true;                    
                }

                //Save example import path for next time
                XmlDocument settingsDoc = new XmlDocument();
                // With no resolver, loading the document does not fetch external resources such as
                // DTDs referenced by the file.
                settingsDoc.XmlResolver = null;
                // The appstore folder under m_CustomerHome is created if it is missing so that the
                // Save call below has a directory to write into.
                string directory = Path.Combine(this.m_CustomerHome, "appstore");
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                string settingsFile = Path.Combine(this.m_CustomerHome, "appstore\\MapGenSettings.xml");
                // An existing settings file is loaded so its other content is kept; otherwise a
                // minimal document with an empty ExampleImportPath element is built in memory.
                if (File.Exists(settingsFile))
                {
                    settingsDoc.Load(settingsFile);
                }
                else
                {
                    settingsDoc.LoadXml(@"<?xml version=""1.0"" encoding=""utf-8""?>
                                        <MapGenSettings>
                                            <ExampleImportPath></ExampleImportPath>
                                        </MapGenSettings>");
                }
                // The path is relative to the document node, so it selects the ExampleImportPath
                // child of the MapGenSettings root, which both branches above provide.
                XmlNode node = settingsDoc.SelectSingleNode("MapGenSettings/ExampleImportPath");
                node.InnerText = txtExImportPath.Text;
                settingsDoc.Save(settingsFile);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "MidaRel_FormClosing", ex.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "MidaRel::MidaRel_FormClosing()");
            }
        }

        /// <summary>
        /// The LinkDemand requires the immediate caller to hold unmanaged-code permission. F1 opens
        /// help and returns true so the key is consumed; every other key, and F1 when ShowHelp
        /// throws, goes on to the base implementation.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            TraceMe.Entry(1, "MidaRel::ProcessCmdKey()");
            try
            {
                if (keyData == Keys.F1)
                {
                    ShowHelp();
                    return true;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "", ex.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "MidaRel::ProcessCmdKey()");
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Reacts to a worksheet being chosen in one of the worksheet combos. It rereads the
        /// example file limited to that worksheet and then rebuilds the current tab's grid layout
        /// for the worksheet's columns. Empty worksheet text, or an empty folder or file name,
        /// returns with nothing changed.
        /// </summary>
        private void cboWorksheet_TextChanged(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "MidaRel::cboSampleListWorksheet_TextChanged()");
            try
            {
                // Set the Grid
                UltraComboEditor cboWorksheet = sender as UltraComboEditor;
                if (String.IsNullOrEmpty(cboWorksheet.Text))
                {
                    return;
                }

                string exImportFileName;
                if (!String.IsNullOrEmpty(txtExImportPath.Text) && !String.IsNullOrEmpty(cboExImportFile.Text))
                {
                    exImportFileName = Path.Combine(txtExImportPath.Text, cboExImportFile.Text);
                    // Unlike the file-change handler, the worksheet name is passed here instead of
                    // null, so the read is limited to that sheet.
                    ReadExampleImportFile(exImportFileName, cboWorksheet.Text);
                }
                else
                {
                    return;
                }

                UltraGrid curGrid = null;
                m_MappingGrids.TryGetValue(gridsTabControl.SelectedTab.Key, out curGrid);
                ChangeGridLayoutForWorksheetColumn(curGrid);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "cboSampleListWorksheet_TextChanged", ex.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "MidaRel::cboSampleListWorksheet_TextChanged()");
            }
        }

        /// <summary>
        /// Passes true to AddNewMappingRow so that mapping rows are added for all columns in one
        /// step, not a single empty row.
        /// </summary>
        private void btnAddAllColsToGrid_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "MidaRel::btnAddAllColsToGrid_Click()");
            try
            {
                AddNewMappingRow(true);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "btnAddAllColsToGrid_Click", ex.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "MidaRel::btnAddAllColsToGrid_Click()");
            }
        }
        #endregion

        
    }    
}
