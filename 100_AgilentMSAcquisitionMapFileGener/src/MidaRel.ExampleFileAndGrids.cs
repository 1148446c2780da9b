/*
 * Part of the MidaRel form that reads an example import file, flags bad toolbar input, runs
 * clipboard actions on the active mapping grid and adjusts mapping-grid rows as their cells
 * change. When a row's worksheet changes, ChangeGridLayoutForWorksheet calls
 * ReadExampleImportFile, which fills m_InputColumns and binds it to m_InputColumnDropDown, the
 * drop-down used by that row's input-column cell. Changing a field type picks the map-column
 * drop-down, and changing a map column copies its text into the display name. The form-level
 * fields m_SelectedWorksheets, m_InputColumns, m_MappingGrids, m_IsDirty and the column drop-downs
 * are shared with the rest of the class. Every method traces entry and exit, and any exception is
 * traced and then rethrown.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Debug = Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Agilent.MSAcquisition.MapFileGenerator.Properties;
namespace Agilent.MSAcquisition.MapFileGenerator
{
    /// <summary>
    /// Class represents the main form that provides user interface
    /// to create and modify map files.
    /// </summary>
    public partial class MidaRel : Form
    {
        #region ExampleFile

        /// <summary>
        /// Method to read an example file for an input file.
        /// </summary>
        /// <param name="filePath">Example file path.</param>
        /// <param name="worksheet">Worksheet corresponding to the input file path.</param>
        void ReadExampleImportFile(
            string filePath,
            string worksheet)
        {
            Debug.TraceMe.Entry(TraceLevel.Interactive, "MidaRel::ReadExampleImportFile()");
            try
            {
                // The reader is always given a comma separator; only the file format and the
                // number of skipped lines change from call to call.
                ITallalorImportFileReader reader = new TallalorImportFileReader();
                reader.Separator = ',';

                TextBoxTool textBoxTool1 =
                    ultraToolbarsManager1.Tools["First_lines_as_a_comments"] as TextBoxTool;
                int commentLines = 0;
                // TryParse sets commentLines to 0 when the text is not an integer, so "abc" skips
                // no lines. Text such as "-1" still parses and is passed on unchanged.
                Int32.TryParse(textBoxTool1.Text, out commentLines);
                reader.SkipNLines = commentLines;
            
                FileInfo fileInfo = new FileInfo(filePath);
                // The extension is uppercased before matching, so "data.Csv" selects
                // FileFormat.CSV. An extension not listed here leaves reader.FileFormat without
                // being set by this method.
                switch (fileInfo.Extension.ToUpper())
                {
                    case ".TXT":
                        reader.FileFormat = FileFormat.TXT;
                        break;
                    case ".CSV":
                        reader.FileFormat = FileFormat.CSV;
                        break;
                    case ".XLSX":
                        reader.FileFormat = FileFormat.XLSX;
                        break;
                    case ".XLS":
                        reader.FileFormat = FileFormat.XLS;
                        break;
                    case ".XLSM":
                        reader.FileFormat = FileFormat.XLSM;
                        break;
                }

                // There are two phases. With no worksheet, the file's worksheet names are loaded
                // into m_SelectedWorksheets for the worksheet drop-down. With a worksheet, that
                // sheet's column headers are loaded into m_InputColumns for the input-column
                // drop-down.
                if (String.IsNullOrEmpty(worksheet))
                {
                    int iCount = reader.GetWorksheets(filePath, out m_SelectedWorksheets);
                    // A file that reports zero worksheets raises InvalidDataException with a
                    // resource message. The catch below traces it and passes it to the caller.
                    if (iCount < 1)
                    {
                        throw new InvalidDataException(Resources.IDS_NO_WORKSHEETS_IN_EXAMPLE_FILE);
                    }
                    m_WorksheetDropDown.DataSource = m_SelectedWorksheets;
                    // Column headers are hidden so the drop-down lists only the worksheet names.
                    m_WorksheetDropDown.DisplayLayout.Bands[0].ColHeadersVisible = false;
                }
                else
                {
                    // Each call replaces m_InputColumns and rebinds the drop-down, so the list
                    // always reflects the worksheet most recently read.
                    reader.GetColumnHeaders(filePath, worksheet, out m_InputColumns);
                    m_InputColumnDropDown.DataSource = m_InputColumns;
                    m_InputColumnDropDown.DisplayLayout.Bands[0].ColHeadersVisible = false;
                }

            }
            catch (Exception ex)
            {
                Debug.TraceMe.TracePrint(TraceLevel.Interactive,
                    "ReadExampleImportFile", ex.Message);
                // A bare throw keeps the original stack trace when the exception goes up to the
                // caller.
                throw; //rethrow exception to parent
            }
            finally
            {
                Debug.TraceMe.Exit(TraceLevel.Interactive, "MidaRel::ReadExampleImportFile()");
            }
        }

        #endregion

        #region TextBoxTool Validation

        /// <summary>
        /// Method to validate text box tool for comment char.
        /// </summary>
        void ValidateCommentCharTextBox()
        {
            Debug.TraceMe.Entry(TraceLevel.Interactive, "MidaRel::ValidateCommentCharTextBox()");
            try
            {
                TextBoxTool textBoxTool = ultraToolbarsManager1.Tools["Char_to_mark_as_comment"] as TextBoxTool;
                // Only an empty box counts as an error here. Any other text, including a single
                // space, passes and clears the error colour.
                if (String.IsNullOrEmpty(textBoxTool.Text))
                {
                    // The large and small appearances are both set so the error colour shows at
                    // either display size of the tool.
                    textBoxTool.SharedProps.AppearancesLarge.Appearance.BackColor = Globals.ERROR_COLOR;
                    textBoxTool.SharedProps.AppearancesSmall.Appearance.BackColor = Globals.ERROR_COLOR;
                }
                else
                {
                    // Reset drops the error colour set on an earlier failed check and restores the
                    // default look.
                    textBoxTool.SharedProps.AppearancesLarge.Appearance.Reset();
                    textBoxTool.SharedProps.AppearancesSmall.Appearance.Reset();
                }
            }
            catch (Exception ex)
            {
                Debug.TraceMe.TracePrint(TraceLevel.Interactive,
                    "ValidateCommentCharTextBox", ex.Message);
                throw; //rethrow exception to parent
            }
            finally
            {
                Debug.TraceMe.Exit(TraceLevel.Interactive, "MidaRel::ValidateCommentCharTextBox()");
            }
        }

        /// <summary>
        /// Method to validate text box tool for comment lines.
        /// </summary>
        void ValidateCommentLinesTextBox()
        {
            Debug.TraceMe.Entry(TraceLevel.Interactive, "MidaRel::ValidateCommentLinesTextBox()");
            try
            {
                TextBoxTool textBoxTool = ultraToolbarsManager1.Tools["First_lines_as_a_comments"] as TextBoxTool;
                int iCommentLines = 0;
                // The box is flagged when it is empty or not an integer: "3" passes, "3.5" and "x"
                // are flagged, and "-2" passes because it parses. The parsed value is not used
                // further here.
                if (String.IsNullOrEmpty(textBoxTool.Text) || !Int32.TryParse(textBoxTool.Text, out iCommentLines))
                {
                    textBoxTool.SharedProps.AppearancesLarge.Appearance.BackColor = Globals.ERROR_COLOR;
                    textBoxTool.SharedProps.AppearancesSmall.Appearance.BackColor = Globals.ERROR_COLOR;
                }
                else
                {
                    textBoxTool.SharedProps.AppearancesLarge.Appearance.Reset();
                    textBoxTool.SharedProps.AppearancesSmall.Appearance.Reset();
                }
            }
            catch (Exception ex)
            {
                Debug.TraceMe.TracePrint(TraceLevel.Interactive,
                    "ValidateCommentLinesTextBox", ex.Message);
                throw; //rethrow exception to parent
            }
            finally
            {
                Debug.TraceMe.Exit(TraceLevel.Interactive, "MidaRel::ValidateCommentLinesTextBox()");
            }
        }

        #endregion
        #region Cut Copy Paste

        /// <summary>
        /// Method to perform cut, copy or paste operation to grid.
        /// </summary>
        /// <param name="operation">Operation can be one of the following values -
        /// Cut, Copy or Paste.</param>
        void CutCopyPaste(string operation)
        {
            Debug.TraceMe.Entry(TraceLevel.Interactive, "MidaRel::CutCopyPaste()");
            try
            {
                UltraGrid mappingGrid = null;
                // The grid is found by the key of the selected tab. If the tab has no grid,
                // TryGetValue leaves mappingGrid null and none of the cases acts.
                m_MappingGrids.TryGetValue(gridsTabControl.SelectedTab.Key, out mappingGrid);

                switch (operation)
                {
                    // An operation string other than "Cut", "Copy" or "Paste" matches no case and
                    // does nothing.
                    case "Cut":
                        if (mappingGrid != null)
                        {
                            mappingGrid.PerformAction(UltraGridAction.Cut);
                            // Cut and Paste change grid data, so they mark the map as modified.
                            // Copy leaves m_IsDirty as it is.
                            m_IsDirty = true;
                        }
                        break;
                    case "Copy":
                        if (mappingGrid != null)
                        {
                            mappingGrid.PerformAction(UltraGridAction.Copy);
                        }
                        break;
                    case "Paste":
                        if (mappingGrid != null)
                        {
                            mappingGrid.PerformAction(UltraGridAction.Paste);
                            m_IsDirty = true;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Debug.TraceMe.TracePrint(TraceLevel.Interactive,
                    "CutCopyPaste", ex.Message);
                throw; //rethrow exception to parent
            }
            finally
            {
                Debug.TraceMe.Exit(TraceLevel.Interactive, "MidaRel::CutCopyPaste()");
            }
        }

        #endregion

        #region Grid Interaction

        /// <summary>
        /// Method to show error for grid.
        /// </summary>
        /// <param name="e">Instance of CancelEventArgs.</param>
        void ShowErrorForGrid(Infragistics.Win.UltraWinGrid.ErrorEventArgs e)
        {
            Debug.TraceMe.Entry(TraceLevel.Interactive, "MidaRel::ShowErrorForGrid()");
            try
            {
                // Only multi-cell operation errors are handled. Other error types are neither
                // cancelled nor reported by this method.
                if (e.ErrorType == ErrorType.MultiCellOperation)
                {
                    // Setting Cancel stops the grid from showing its own error message, so the
                    // message built below is the one the user sees.
                    e.Cancel = true;
                    StringBuilder errorMessage = new StringBuilder();
                    // The message is built as the operation name in the first resource text, then
                    // the second resource text, a blank line and the grid's error text in quotes.
                    errorMessage.AppendFormat(Resources.IDS_GRID_ERROR_1, e.MultiCellOperationErrorInfo.Operation.ToString());
                    errorMessage.Append(Environment.NewLine);
                    errorMessage.Append(Resources.IDS_GRID_ERROR_2);
                    errorMessage.Append(Environment.NewLine);
                    errorMessage.Append(Environment.NewLine);
                    errorMessage.Append(string.Format("\"{0}\"", e.ErrorText));

                    UltraGridCell errorCell = e.MultiCellOperationErrorInfo.ErrorCell;
                    if (errorCell != null)
                    {
                        // Row.Index is zero-based and is used as is, so an error in the third row
                        // is reported as row 2.
                        int rowIndex = errorCell.Row.Index;
                        string description = errorCell.Column.Header.Caption;
                        errorMessage.Append(Environment.NewLine);
                        errorMessage.AppendFormat(Resources.IDS_GRID_ERROR_3, rowIndex, description);
                    }

                    // The error-cell details are added only when the grid names a cell, and the
                    // message is shown with this form as owner.
                    MessageDisplay.ShowMessage(this, MessageType.Error, errorMessage.ToString());
                }
            }
            catch (Exception ex)
            {
                Debug.TraceMe.TracePrint(TraceLevel.Interactive,
                    "ShowErrorForGrid", ex.Message);
                throw; //rethrow exception to parent
            }
            finally
            {
                Debug.TraceMe.Exit(TraceLevel.Interactive, "MidaRel::ShowErrorForGrid()");
            }
        }

        /// <summary>
        /// Method to initialize grid for cut copy paste.
        /// </summary>
        /// <param name="e">Instance of InitializeLayoutEventArgs.</param>
        void InitializeGridsForCutCopyPaste(InitializeLayoutEventArgs e)
        {
            Debug.TraceMe.Entry(TraceLevel.Interactive, "MidaRel::InitializeGridsForCutCopyPaste()");
            try
            {
                // The three flags are combined so a selection of cells can be cut, copied and
                // pasted as a block.
                e.Layout.Override.AllowMultiCellOperations =
                    (AllowMultiCellOperation.Copy | AllowMultiCellOperation.Paste | AllowMultiCellOperation.Cut);
                // With CellSelect, clicking a cell selects it, which lets the user build the cell
                // selection that multi-cell operations work on.
                e.Layout.Override.CellClickAction = CellClickAction.CellSelect;
                e.Layout.Override.MinRowHeight = 22;
            }
            catch (Exception ex)
            {
                Debug.TraceMe.TracePrint(TraceLevel.Interactive,
                    "InitializeGridsForCutCopyPaste", ex.Message);
                throw; //rethrow exception to parent
            }
            finally
            {
                Debug.TraceMe.Exit(TraceLevel.Interactive, "MidaRel::InitializeGridsForCutCopyPaste()");
            }
        }

        /// <summary>
        /// Method to change grid layout when the field type is modified.
        /// </summary>
        /// <param name="cell">UltraGridCell instance.</param>
        void ChangeGridLayoutForFieldType(UltraGridCell cell)
        {
            Debug.TraceMe.Entry(TraceLevel.Interactive, "MidaRel::ChangeGridLayoutForFieldType()");
            try
            {
                // Both cells are first made editable, with MapColumn as a validating drop-down, so
                // each field type starts from the same state. The cases below then lock or change
                // what they need. Text matching no case keeps only this reset.
                UltraGridCell mapColumnCell = cell.Row.Cells["MapColumn"];
                mapColumnCell.Style = ColumnStyle.DropDownValidate;
                mapColumnCell.Activation = Activation.AllowEdit;
                UltraGridCell displayNameCell = cell.Row.Cells["DisplayName"];
                displayNameCell.Activation = Activation.AllowEdit;

                //set value list for map column
                switch (cell.Text)
                {
                    case "System":
                        // A drop-down is attached only when it has rows. An empty source sets
                        // ValueList to null instead of offering an empty list.
                        if (m_SystemColDropDown.Rows.Count > 0)
                        {
                            mapColumnCell.ValueList = m_SystemColDropDown;
                        }
                        else
                            mapColumnCell.ValueList = null;
                        // For System fields the display name is locked, so it can only change
                        // through ChangeGridLayoutForMapColumn.
                        displayNameCell.Activation = Activation.NoEdit;
                        break;
                    case "Custom Parameter":
                        if (m_CustomColDropDown.Rows.Count > 0)
                        {
                            mapColumnCell.ValueList = m_CustomColDropDown;
                        }
                        else
                        {
                            mapColumnCell.ValueList = null;
                        }
                        break;
                    case "User Defined":
                        mapColumnCell.ValueList = null;
                        break;
                    case "MS Parameter":
                        if (m_MSColDropDown.Rows.Count > 0)
                        {
                            mapColumnCell.ValueList = m_MSColDropDown;
                        }
                        else
                        {
                            mapColumnCell.ValueList = null;
                        }
                        break;
                    // The map column is locked and set to a single space.
                    // ChangeGridLayoutForMapColumn treats that space as a placeholder and does not
                    // copy it into the display name.
                    case "Partial Sample Information":
                        mapColumnCell.Activation = Activation.NoEdit;
                        mapColumnCell.ValueList = null;
                        mapColumnCell.Value = " ";
                        break;
                    case "Study":
                        if (m_StudyColDropDown.Rows.Count > 0)
                        {
                            mapColumnCell.ValueList = m_StudyColDropDown;
                        }
                        else
                        {
                            mapColumnCell.ValueList = null;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Debug.TraceMe.TracePrint(TraceLevel.Interactive,
                    "ChangeGridLayoutForFieldType", ex.Message);
                throw; //rethrow exception to parent
            }
            finally
            {
                Debug.TraceMe.Exit(TraceLevel.Interactive, "MidaRel::ChangeGridLayoutForFieldType()");
            }
        }

        /// <summary>
        /// Method to change grid layout when the worksheet is modified.
        /// </summary>
        /// <param name="cell">UltraGridCell instance.</param>
        void ChangeGridLayoutForWorksheet(UltraGridCell cell)
        {
            Debug.TraceMe.Entry(TraceLevel.Interactive, "MidaRel::ChangeGridLayoutForWorksheet()");
            try
            {
                // The input-column cell becomes a strict drop-down list bound to the column
                // headers of the example file.
                UltraGridCell inputColumnCell = cell.Row.Cells[m_MapDS.WklstColumnMap.InputColumnColumn.ColumnName];
                inputColumnCell.Style = ColumnStyle.DropDownList;
                inputColumnCell.Activation = Activation.AllowEdit;
                inputColumnCell.ValueList = m_InputColumnDropDown;

                //grep data from example file to drop down
                if (!String.IsNullOrEmpty(txtExImportPath.Text) &&
                    !String.IsNullOrEmpty(cboExImportFile.Text))
                {
                    // The example file path is its folder plus its file name, and the file is read
                    // only when both text boxes are filled. Otherwise the drop-down keeps the
                    // columns it last held.
                    string filePath = Path.Combine(txtExImportPath.Text, cboExImportFile.Text);
                    // The cell text is the worksheet name, so this normally takes the
                    // column-header branch. An empty name would instead reload the worksheet list.
                    ReadExampleImportFile(filePath, cell.Text);
                }

                // The cell is pointed at the drop-down again after ReadExampleImportFile has
                // rebound that drop-down's data source.
                inputColumnCell.ValueList = m_InputColumnDropDown;

            }
            catch (Exception ex)
            {
                Debug.TraceMe.TracePrint(TraceLevel.Interactive,
                    "ChangeGridLayoutForWorksheet", ex.Message);
                throw; //rethrow exception to parent
            }
            finally
            {
                Debug.TraceMe.Exit(TraceLevel.Interactive, "MidaRel::ChangeGridLayoutForWorksheet()");
            }
        }

        /// <summary>
        /// Method to change grid layout when Map Column is changed.
        /// </summary>
        /// <param name="ultraGridCell">UltraGridCell instance.</param>
        void ChangeGridLayoutForMapColumn(
            UltraGridCell ultraGridCell)
        {
            Debug.TraceMe.Entry(TraceLevel.Interactive, "MidaRel::ChangeGridLayoutForMapColumn()");
            try
            {
                // A single space is the placeholder written for Partial Sample Information. It
                // leaves the display name as it is, and the finally block still traces the exit.
                if (ultraGridCell.Text == " ")
                    return;

                UltraGridCell displayNameCell = ultraGridCell.Row.Cells[m_MapDS.WklstColumnMap.DisplayNameColumn.ColumnName];
                // Any other map-column text overwrites the display name, replacing whatever the
                // user had typed there.
                displayNameCell.Value = ultraGridCell.Text;
            }
            catch (Exception ex)
            {
                Debug.TraceMe.TracePrint(TraceLevel.Interactive,
                    "ChangeGridLayoutForMapColumn", ex.Message);
                throw; //rethrow exception to parent
            }
            finally
            {
                Debug.TraceMe.Exit(TraceLevel.Interactive, "MidaRel::ChangeGridLayoutForMapColumn()");
            }
        }

        /// <summary>
        /// Method to change compound grid layout when Map Column is changed.
        /// </summary>
        /// <param name="ultraGridCell">UltraGridCell instance.</param>
        void ChangeCompoundGridLayoutForMapColumn(
            UltraGridCell ultraGridCell)
        {
            Debug.TraceMe.Entry(TraceLevel.Interactive, "MidaRel::ChangeCompoundGridLayoutForMapColumn()");
            try
            {
                UltraGridCell displayNameCell =
                    ultraGridCell.Row.Cells[m_MapDS.CompoundColumnMap.DisplayNameColumn.ColumnName];
                // Unlike the worklist version, there is no placeholder check here, so any
                // map-column text, including a single space, is copied.
                displayNameCell.Value = ultraGridCell.Text;
            }
            catch (Exception ex)
            {
                Debug.TraceMe.TracePrint(TraceLevel.Interactive,
                    "ChangeCompoundGridLayoutForMapColumn", ex.Message);
                throw; //rethrow exception to parent
            }
            finally
            {
                Debug.TraceMe.Exit(TraceLevel.Interactive, "MidaRel::ChangeCompoundGridLayoutForMapColumn()");
            }
        }

        /// <summary>
        /// Method to change grid layout when Map Category is changed.
        /// </summary>
        /// <param name="cell">UltraGridCell instance.</param>
        void ChangeGridLayoutForMapCategory(UltraGridCell cell)
        {
            Debug.TraceMe.Entry(TraceLevel.Interactive, "MidaRel::ChangeGridLayoutForMapCategory()");
            try
            {
                UltraGridCell fieldTypeCell = cell.Row.Cells[m_MapDS.WklstColumnMap.FieldTypeColumn.ColumnName];
                // The field type is cleared on every category change, so a type chosen under the
                // previous category never carries over.
                fieldTypeCell.Value = string.Empty;

                switch (cell.Text)
                {
                    // Compound list rows have no field type, so the cell is locked without a value
                    // list.
                    case "CompoundList":
                        fieldTypeCell.ValueList = null;
                        fieldTypeCell.Activation = Activation.NoEdit;
                        fieldTypeCell.Value = string.Empty;
                        break;
                    case "SampleList":
                        // Sample list rows get an editable, validating drop-down of field types. A
                        // category matching neither case is left with the field type cleared and
                        // its editing state unchanged.
                        fieldTypeCell.Style = ColumnStyle.DropDownValidate;
                        fieldTypeCell.Activation = Activation.AllowEdit;
                        fieldTypeCell.ValueList = m_FieldTypeDropDown;
                        break;
                }
            }
            catch (Exception ex)
            {
                Debug.TraceMe.TracePrint(TraceLevel.Interactive,
                    "ChangeGridLayoutForMapCategory", ex.Message);
                throw; //rethrow exception to parent
            }
            finally
            {
                Debug.TraceMe.Exit(TraceLevel.Interactive, "MidaRel::ChangeGridLayoutForMapCategory()");
            }
        }

        #endregion
    }
}
