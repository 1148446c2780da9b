/*
 * Builds and edits the mapping tables behind the map-file editor form and writes them out as an
 * XML map file. The current study type picks from m_MapConfigRW the mappings that exist. Each
 * mapping becomes a DataTable in m_MapDS, named after the mapping and shown in a grid in
 * m_MappingGrids. Column mappings also get a worksheet selector in m_WorksheetSelection, and all
 * of these are looked up by the selected tab's key. Rows are added by hand or from the columns of
 * an example import file, get drop-down value lists attached once per cell, and can be deleted
 * from the grid selection. Saving commits grid edits, validates, turns each row of the
 * non-DataValueMapping tables into a column-map entry for the writer, and clears m_IsDirty, which
 * row additions set.
 */
namespace Agilent.MSAcquisition.MapFileGenerator
{
    using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
    using Infragistics.Win.UltraWinGrid;
    using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
    using Infragistics.Win.UltraWinToolbars;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinEditors;
    using Microsoft.Win32;
    using System.IO;
    using Properties;
    using System.Globalization;
    using System.Linq;
    using Infragistics.Win.UltraWinTabControl;

    /// <summary>
    /// MidaRel
    /// </summary>
    public partial class MidaRel : Form
    {
        #region Private Methods

        /// <summary>
        /// Creates one DataTable in m_MapDS for each mapping the current study type supports, named
        /// after the mapping, with one DataColumn per supported column. The column name is the
        /// internal name and the caption is the display name. Other methods index rows by fixed
        /// names such as "Worksheet", "InputColumn" and "MapCategory", so those must be among a
        /// mapping's SupportedColumns, or the row indexer throws.
        /// </summary>
        private void AddMappingColumnsToDS()
        {
            try
            {
                TraceMe.Entry(TraceFlags.MapGenerator, "MidaRel::AddMappingColumnsToDS");

                List<StudyType> studyTypes = m_MapConfigRW.StudyTypes;
                List<Mapping> availableMappings = m_MapConfigRW.AvailableMappings;
                // List.Find returns null when no study type has this name, so an unknown
                // m_CurrentStudyType fails at the next line and is traced and rethrown below.
                StudyType studyType = studyTypes.Find(sType => sType.Name == m_CurrentStudyType);
                List<SupportedMapping> supportedMappings = studyType.SupportedMappings;

                foreach (SupportedMapping supMap in supportedMappings)
                {
                    Mapping currMapping = availableMappings.Find(mapObj => mapObj.Name == supMap.MappingName);
                    // DataSet.Tables.Add throws on a name already in the collection, so running
                    // this twice for the same mappings without first removing the tables fails
                    // here.
                    m_MapDS.Tables.Add(currMapping.Name);
                    List<Column> columns = currMapping.SupportedColumns;
                    foreach (Column col in columns)
                    {
                        DataColumn dataColumn = new DataColumn(col.Name);
                        dataColumn.Caption = col.DisplayName;
                        m_MapDS.Tables[currMapping.Name].Columns.Add(dataColumn);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceFlags.MapGenerator, "MidaRel::AddMappingColumnsToDS",
                    "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceFlags.MapGenerator, "MidaRel::AddMappingColumnsToDS");
            }
        }

        /// <summary>
        /// Fills the study-type combo on the ribbon with one item per configured study type. Each
        /// item stores the internal Name as its data value and shows DisplayName, and the combo
        /// starts on the first item.
        /// </summary>
        private void FillStudyTypeCombo()
        {
            try
            {
                TraceMe.Entry(TraceFlags.MapGenerator, "MidaRel::FillStudyTypeCombo");

                List<StudyType> studyTypes = m_MapConfigRW.StudyTypes;

                ComboBoxTool studyType = ultraToolbarsManager1.Tools["StudyType"] as ComboBoxTool;
                ValueList valueList = new Infragistics.Win.ValueList();
                foreach (StudyType studyTypeObj in studyTypes)
                {
                    valueList.ValueListItems.Add(studyTypeObj.Name, studyTypeObj.DisplayName);
                }

                studyType.ValueList = valueList;
                // Indexing item 0 assumes the configuration yields at least one study type.
                studyType.Text = valueList.ValueListItems[0].DisplayText;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceFlags.MapGenerator, "MidaRel::FillStudyTypeCombo",
                    "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceFlags.MapGenerator, "MidaRel::FillStudyTypeCombo");
            }
        }

        /// <summary>
        /// Resets the editor to an unsaved, empty map file, but only after the user has had the
        /// chance to save pending changes. Any failure is wrapped in an ApplicationException
        /// carrying the resource message plus the original text.
        /// </summary>
        private void NewMapFile()
        {
            TraceMe.Entry(TraceFlags.MapGenerator, "MidaRel::NewMapFile()");

            try
            {
                // Edits still open in a grid cell are committed first, so the save prompt sees
                // them as changes.
                ExitEditModeForGrids();

                // When AskSaveCurrentChanges returns false, the method returns with tables,
                // settings and title untouched.
                if (!AskSaveCurrentChanges())
                    return;

                ClearMapTables();

                UpdateTitleBar("MapFile1.xml");

                //Clearing the input column selection
                m_InputColumns = null;
                // Dropping the data source and hiding the headers leaves the input-column
                // drop-down empty until another example file is read.
                m_InputColumnDropDown.DataSource = null;
                m_InputColumnDropDown.DisplayLayout.Bands[0].ColHeadersVisible = false;

                // Reset the comment characters to default
                TextBoxTool commentCharTextBox = ultraToolbarsManager1.Tools["Char_to_mark_as_comment"] as TextBoxTool;
                commentCharTextBox.Text = "//";

                //Reset skip count to default
                TextBoxTool firstlinesOfComments = ultraToolbarsManager1.Tools["First_lines_as_a_comments"] as TextBoxTool;
                firstlinesOfComments.Text = "0";

                // The dirty flag is cleared only after the tables and settings are reset, so the
                // blank file counts as unchanged. An empty m_MapFile makes SaveMapFile ask for a
                // path.
                m_IsDirty = false;
                m_MapFile = string.Empty;

                // Errors from resetting the example-file combo, such as selecting index 0 in an
                // empty list, are swallowed so they cannot stop the reset.
                try
                {
                    this.cboExImportFile.Text = string.Empty;
                    this.cboExImportFile.SelectedIndex = 0;
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceFlags.MapGenerator, "NewMapFile", ex.Message);
                throw new ApplicationException(Resources.IDS_NEW_FILE_CREATION_FAILED + Environment.NewLine + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceFlags.MapGenerator, "MidaRel::NewMapFile()");
            }
        }

        /// <summary>
        /// Delete selected rows in the mapping grid
        /// </summary>
        private void DeleteMappingRows()
        {
            TraceMe.Entry(TraceFlags.MapGenerator, "MidaRel::DeleteMappingRows()");
            try
            {
                // Retrieve the grid of the selected tab
                UltraGrid mappingGrid = null;
                // TryGetValue leaves mappingGrid null when the selected tab has no grid. The
                // resulting exception is then reported through the ApplicationException below.
                m_MappingGrids.TryGetValue(gridsTabControl.SelectedTab.Key, out mappingGrid);

                DeleteRowEnrtyFromGrid(mappingGrid);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceFlags.MapGenerator, "DeleteMappingRows", ex.Message);
                throw new ApplicationException(Resources.IDS_ERR_DEL_DATA_MAPPING_FAILED + Environment.NewLine + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceFlags.MapGenerator, "MidaRel::DeleteMappingRows()");
            }
        }

        /// <summary>
        /// Deletes every selected row of the given grid after one Yes/No confirmation that shows
        /// the count. With nothing selected it only shows an information message.
        /// </summary>
        private void DeleteRowEnrtyFromGrid(UltraGrid ultraGrid)
        {
            TraceMe.Entry(TraceFlags.MapGenerator, "MidaRel::DeleteRowEnrtyFromGrid()");
            try
            {
                int count = ultraGrid.Selected.Rows.Count;
                if (count <= 0)
                {
                    MessageDisplay.ShowMessage(this, MessageType.Information, Resources.IDS_SELECT_ROW_TO_DELETE);
                    return;
                }
                // The count is formatted with a fixed en-US culture, so the number appears the
                // same whatever the machine's locale.
                DialogResult result = MessageBox.Show(this, string.Format(new CultureInfo("en-US", false), Resources.IDS_STR_DEL_DATA_MAPPING_ROW_1, count) + Environment.NewLine +
                    Resources.IDS_STR_DEL_DATA_MAPPING_ROW_2, Resources.IDS_STR_DEL_DATA_MAPPING_ROW_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    // Walking the selection from the end keeps the indices still to visit valid if
                    // a deletion drops a row from Selected.Rows. With 3 selected rows the loop
                    // deletes indices 2, 1, then 0.
                    for (int index = count - 1; index >= 0; index--)
                    {
                        // Passing false suppresses the grid's own delete prompt, since the user
                        // already confirmed above.
                        ultraGrid.Selected.Rows[index].Delete(false); // Do not prompt the user 
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceFlags.MapGenerator, "DeleteRowEnrtyFromGrid", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceFlags.MapGenerator, "MidaRel::DeleteRowEnrtyFromGrid()");
            }
        }

        /// <summary>
        /// Adds rows to the mapping shown on the selected tab. A tab with a worksheet selector is a
        /// column mapping: it takes either one blank row or, when isFromInputFile is true, one row
        /// per new column of the example file. A tab without one gets a data-value row.
        /// </summary>
        private void AddNewMappingRow(bool isFromInputFile)
        {
            TraceMe.Entry(TraceFlags.MapGenerator, "MidaRel::AddNewMappingRow()");

            try
            {
                // A selected example import file is required for both kinds of tab, even when a
                // blank row is added.
                if (String.IsNullOrEmpty(this.cboExImportFile.Text))
                {
                    MessageDisplay.ShowMessage(this, MessageType.Error, Resources.IDS_SELECT_EXAMPLE_INPUT_FILE);
                    return;
                }
                List<StudyType> studyTypes = m_MapConfigRW.StudyTypes;
                StudyType studyType = studyTypes.Find(sType => sType.Name == m_CurrentStudyType);
                List<SupportedMapping> supportedMappings = studyType.SupportedMappings;
                // The supported mapping is matched on the tab key, which therefore has to equal a
                // MappingName. Its tables and grids are looked up by that same name.
                SupportedMapping supportedMapping = supportedMappings.Find(sMap =>
                    sMap.MappingName == gridsTabControl.SelectedTab.Key);
                UserControl userControl = null;
                m_WorksheetSelection.TryGetValue(gridsTabControl.SelectedTab.Key, out userControl);
                if (userControl != null)
                {
                    WorksheetSelection worksheetControl = userControl as WorksheetSelection;

                    // A worksheet must be chosen before any column-mapping row is added. This
                    // check also guards the worksheet value used further down.
                    if (string.IsNullOrEmpty(worksheetControl.cboWorksheet.Text))
                    {
                        MessageDisplay.ShowMessage(this, MessageType.Error, Resources.IDS_SELECT_WORKSHEET);
                        return;
                    }

                    UltraGrid currentGrid = null;
                    m_MappingGrids.TryGetValue(supportedMapping.MappingName, out currentGrid);
                    if (isFromInputFile)
                    {
                        AddRowsFromInputFile(gridsTabControl.SelectedTab.Key);
                    }
                    else
                    {

                        // The row is added to the table before the value lists are set, so the
                        // bound grid already shows it when SetColumnMapValueLists walks the grid
                        // rows.
                        DataRow dr = m_MapDS.Tables[supportedMapping.MappingName].NewRow();
                        m_MapDS.Tables[supportedMapping.MappingName].Rows.Add(dr);

                        // keepFieldType is false, so any row receiving its FieldType list now,
                        // including this new one, starts with the first FieldType entry.
                        SetColumnMapValueLists(supportedMapping.MappingName, currentGrid, false);

                        if (!string.IsNullOrEmpty(worksheetControl.cboWorksheet.Text))
                        {
                            dr["Worksheet"] = worksheetControl.cboWorksheet.Text;
                        }
                        else
                        {
                            CopyWorksheetFromLastRow(currentGrid);
                        }
                        // MapCategory is set to the tab key, which GetColumnMappings later reads
                        // to tell CompoundList rows apart.
                        dr["MapCategory"] = gridsTabControl.SelectedTab.Key;
                    }
                    // Runs for both the blank-row and the input-file paths once rows have changed.
                    ChangeGridLayoutForWorksheetColumn(currentGrid);
                }
                else
                {
                    // A tab with no worksheet selector gets a row with MapCategory "SampleList".
                    // SetDataValueMappingValueLists may then overwrite that value with the first
                    // MapCategory drop-down entry.
                    DataRow dr = m_MapDS.Tables[supportedMapping.MappingName].NewRow();
                    dr["MapCategory"] = "SampleList";
                    m_MapDS.Tables[supportedMapping.MappingName].Rows.Add(dr);

                    SetDataValueMappingValueLists(supportedMapping.MappingName);
                }

                // Reached after either path, including when AddRowsFromInputFile found no new
                // columns.
                m_IsDirty = true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceFlags.MapGenerator, "AddNewMappingRow", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceFlags.MapGenerator, "MidaRel::AddNewMappingRow()");
            }
        }

        /// <summary>
        /// Add rows to the selected mapping grid with the InputColumns to Map
        /// </summary>
        /// <param name="mapCategory"></param>
        private void AddRowsFromInputFile(string mapCategory)
        {
            TraceMe.Entry(TraceFlags.MapGenerator, "MidaRel::AddRowsFromInputFile()");
            try
            {
                // Both the folder and the file name are required, because the full path is
                // combined from them.
                if (string.IsNullOrEmpty(this.cboExImportFile.Text) ||
                    string.IsNullOrEmpty(this.txtExImportPath.Text))
                {
                    MessageDisplay.ShowMessage(this, MessageType.Error, Resources.IDS_SELECT_EXAMPLE_INPUT_FILE);
                    return;
                }

                string importFilePath = Path.Combine(this.txtExImportPath.Text, this.cboExImportFile.Text);

                // We need to enter edit mode to update the Worksheet UI appropriately.
                UserControl userControl = null;
                m_WorksheetSelection.TryGetValue(gridsTabControl.SelectedTab.Key, out userControl);
                WorksheetSelection worksheetControl = userControl as WorksheetSelection;

                // Now read the file
                ReadExampleImportFile(importFilePath, worksheetControl.cboWorksheet.Text);

                // A null column list after the read is treated as an unreadable file and aborts
                // with IDS_INVALID_INPUT_FILE.
                if (null == m_InputColumns)
                {
                    throw new Exception(Resources.IDS_INVALID_INPUT_FILE);
                }

                // Only columns not yet mapped in this table are added. If the file has columns A
                // and B and A already has a row, one row for B is added.
                foreach (string inputColumn in m_InputColumns)
                {
                    if (!IsInputColumnAlreadyPresent(inputColumn, m_MapDS.Tables[gridsTabControl.SelectedTab.Key]))
                    {
                        DataRow dr = m_MapDS.Tables[gridsTabControl.SelectedTab.Key].NewRow();
                        dr["Worksheet"] = worksheetControl.cboWorksheet.Text;
                        dr["InputColumn"] = inputColumn;
                        dr["MapCategory"] = gridsTabControl.SelectedTab.Key;

                        m_MapDS.Tables[gridsTabControl.SelectedTab.Key].Rows.Add(dr);
                        UltraGrid currentGrid = null;
                        m_MappingGrids.TryGetValue(gridsTabControl.SelectedTab.Key, out currentGrid);
                        // Each pass rescans all grid rows, but value lists are attached only to
                        // cells that lack one, so earlier rows keep their FieldType.
                        SetColumnMapValueLists(gridsTabControl.SelectedTab.Key, currentGrid, false);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceFlags.MapGenerator, "MidaRel::AddRowsFromInputFile", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceFlags.MapGenerator, "MidaRel::AddRowsFromInputFile()");
            }
        }

        /// <summary>
        /// Check to see if the input column passed already present in the data table specified.
        /// </summary>
        /// <param name="inputColumn">The Column whose existence needs to be verified in the specified
        /// data table</param>
        /// <param name="dataTable">Data table to be searched.</param>
        /// <returns>True if the inputColumn is found in the specified data table.</returns>
        private bool IsInputColumnAlreadyPresent(string inputColumn, DataTable dataTable)
        {
            string methodInfo = "MidaRel::IsInputColumnAlreadyPresent";
            TraceMe.Entry(TraceFlags.MapGenerator | TraceFlags.Low, methodInfo);
            try
            {
                bool isPresent = false;
                foreach (DataRow dr in dataTable.Rows)
                {
                    // object.Equals compares the cell value with the string using ordinal,
                    // case-sensitive equality. A DBNull cell never matches, so "Mass" and "mass"
                    // count as different columns.
                    if (object.Equals(dr["InputColumn"], inputColumn))
                    {
                        isPresent = true;
                        break;
                    }
                }
                return isPresent;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceFlags.MapGenerator | TraceFlags.Low, methodInfo, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceFlags.MapGenerator | TraceFlags.Low, methodInfo);
            }
        }

        /// <summary>
        /// Attach the ValueList to Columns which can have ValueLists.
        /// The Value lists will have to be updated later after reading the Example input File, which will have
        /// the list of Input columns.
        /// </summary>
        /// <param name="map"></param>
        private void SetColumnMapValueLists(string map, UltraGrid grid, bool keepFieldType)
        {
            TraceMe.Entry(TraceFlags.MapGenerator, "MidaRel::SetColumnMapValueLists()");
            try
            {
                if (null == grid)
                    return;

                foreach (UltraGridRow row in grid.Rows)
                {
                    if (map.Equals("SampleList", StringComparison.OrdinalIgnoreCase)
                        && null == row.Cells["FieldType"].ValueList)
                    {
                        row.Cells["FieldType"].Style = ColumnStyle.DropDownList;
                        row.Cells["FieldType"].ValueList = m_FieldTypeDropDown;
                        // With keepFieldType false, a new SampleList row starts with the first entry of
                        // m_FieldTypeDropDown, which therefore has to hold at least one row.
                        if (!keepFieldType)
                            row.Cells["FieldType"].Value = m_FieldTypeDropDown.Rows[0].Cells[0].Value;
                    }
                    if (null == row.Cells["Worksheet"].ValueList)
                    {
                        row.Cells["Worksheet"].Style = ColumnStyle.DropDownList;
                        row.Cells["Worksheet"].ValueList = m_WorksheetDropDown;
                    }
                    if (map.Equals("CompoundList", StringComparison.OrdinalIgnoreCase)
                        && null == row.Cells["MapColumn"].ValueList)
                    {
                        row.Cells["MapColumn"].Style = ColumnStyle.DropDownList;
                        row.Cells["MapColumn"].ValueList = m_MapValues;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceFlags.MapGenerator, "SetColumnMapValueLists", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceFlags.MapGenerator, "MidaRel::SetColumnMapValueLists()");
            }
        }

        /// <summary>
        /// When adding a new row copy the worksheet from the last row of the grid
        /// </summary>
        /// <param name="grid">The current gird where addition takes place</param>
        private void CopyWorksheetFromLastRow(UltraGrid grid)
        {
            TraceMe.Entry(TraceFlags.MapGenerator | TraceFlags.Low, "MidaRel::CopyWorksheetFromLastRow()");
            try
            {
                int rowCount = grid.Rows.Count;
                if (rowCount > 1)
                {
                    UltraGridCell cellInCurRow = grid.Rows[rowCount - 1].Cells["Worksheet"];
                    UltraGridCell cellInPrevRow = grid.Rows[rowCount - 2].Cells["Worksheet"];
                    if (null != cellInCurRow && null != cellInPrevRow)
                    {
                        cellInCurRow.Value = cellInPrevRow.Value;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceFlags.MapGenerator | TraceFlags.Low, "CopyWorksheetFromLastRow", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceFlags.MapGenerator | TraceFlags.Low, "MidaRel::CopyWorksheetFromLastRow()");
            }
        }

        /// <summary>
        /// Attach the ValueList to Columns which can have ValueLists for Data Value Mapping.
        /// The Value lists will have to be updated later after reading the Example input File, which will have
        /// the list of Input columns.
        /// </summary>
        /// <param name="currMap"></param>
        private void SetDataValueMappingValueLists(string currMap)
        {
            TraceMe.Entry(TraceFlags.MapGenerator, "MidaRel::SetDataValueMappingValueLists()");
            try
            {
                UltraGrid currentGrid = null;
                m_MappingGrids.TryGetValue(currMap, out currentGrid);

                if (null == currentGrid)
                    return;

                foreach (UltraGridRow row in currentGrid.Rows)
                {
                    // The column check guards mappings whose table has no MapCategory column.
                    if ((null != m_MapDS.Tables[currMap].Columns["MapCategory"]) && null == row.Cells["MapCategory"].ValueList)
                    {
                        row.Cells["MapCategory"].ValueList = m_MapCategoryDropDown;
                        row.Cells["MapCategory"].Value = m_MapCategoryDropDown.Rows[0].Cells[0].Value;
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the other methods here, the exception is only traced and not rethrown, so
                // the caller carries on as if the lists were set.
                TraceMe.TracePrint(TraceFlags.MapGenerator, "SetDataValueMappingValueLists", ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceFlags.MapGenerator, "MidaRel::SetDataValueMappingValueLists()");
            }
        }

        /// <summary>
        /// Writes all mappings to mapFile, or to a path the user chooses when mapFile is null or
        /// empty. Returns false when validation fails or no path is chosen, and true after a
        /// successful write. Writer exceptions are traced and rethrown, leaving m_IsDirty and
        /// m_MapFile unchanged.
        /// </summary>
        private bool SaveMapFile(string mapFile)
        {
            TraceMe.Entry(TraceFlags.MapGenerator, "MidaRel::SaveMapFile()");
            try
            {
                // Committing open cell edits first lets validation and the export read the values
                // the user typed.
                ExitEditModeForGrids();

                if (!ValidateMappings())
                    return false;

                string mapFilePath = mapFile;

                if (string.IsNullOrEmpty(mapFile))
                {
                    if (!GetMapFilePath(false, out mapFilePath))
                        return false;
                }

                ITallalorMapFileWriter mapFileWriter = new TallalorMapFileRW();

                // Get Comment Characters and update
                TextBoxTool commentCharTextBox = ultraToolbarsManager1.Tools["Char_to_mark_as_comment"] as TextBoxTool;
                // "//" is used whenever the comment-character box is empty.
                mapFileWriter.CommentCharacter = "//";
                if (!string.IsNullOrEmpty(commentCharTextBox.Text))
                {
                    mapFileWriter.CommentCharacter = commentCharTextBox.Text;
                }

                //Get Skip count and update
                TextBoxTool firstlinesCommentsTextBox = ultraToolbarsManager1.Tools["First_lines_as_a_comments"] as TextBoxTool;
                int commentLinesCount = 0;
                // TryParse yields 0 when the text is not an integer, so "abc" gives 0 and "3"
                // gives 3. Negative text such as "-2" parses and is passed on as is.
                Int32.TryParse(firstlinesCommentsTextBox.Text, out commentLinesCount);
                mapFileWriter.SkipNLines = commentLinesCount;

                mapFileWriter.FileFormat = FileFormat.XML;
                //Get Map Generator Application Info and update
                switch (this.m_CurrentStudyType)
                {

                    case "Worklist":
                        mapFileWriter.MapFileGenerator = MapApplication.Worklist;
                        break;

                    case "DDS":
                        mapFileWriter.MapFileGenerator = MapApplication.DDS;
                        break;
                    case "Optimizer Automation":
                        mapFileWriter.MapFileGenerator = MapApplication.OptimizerAutomation;
                        break;
                }

                //Get Column Mapping information
                ITallalorColumnMapEntry[] colMapObj = this.GetColumnMappings();

                // The data-value entries are gathered separately because GetColumnMappings skips
                // the DataValueMapping table.
                ITallalorDataValueMapEntry[] dateMapObj = this.GetDataValueMappings();

                //Save column mappings
                mapFileWriter.SaveColumnMappings(mapFilePath, colMapObj, dateMapObj);

                // Remembering the path makes a later save with m_MapFile write to the same file
                // without asking again.
                m_MapFile = mapFilePath;
                m_IsDirty = false;
                UpdateTitleBar(mapFilePath);
                return true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceFlags.MapGenerator, "SaveMapFile", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceFlags.MapGenerator, "MidaRel::SaveMapFile()");
            }
        }

        /// <summary>
        /// Shows the trimmed map-file path in both the ribbon caption and the window title, so the
        /// two always match.
        /// </summary>
        private void UpdateTitleBar(string mapFilePath)
        {
            TraceMe.Entry(TraceFlags.MapGenerator, "MidaRel::UpdateTitleBar()");
            try
            {
                string caption = string.Format(Resources.IDS_MAP_GENERATOR_TITLE, GetTrimmedPath(mapFilePath));
                this.ultraToolbarsManager1.Ribbon.Caption = caption;
                this.Text = caption;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceFlags.MapGenerator, "UpdateTitleBar", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceFlags.MapGenerator, "MidaRel::UpdateTitleBar()");
            }
        }

        /// <summary>
        /// Converts each row of every non-empty table for the current study type's mappings, except
        /// DataValueMapping, into one column-map entry, in supported-mapping order. A SampleList
        /// table with 2 rows and a CompoundList table with 3 give 5 entries. With no rows the
        /// result is an empty array.
        /// </summary>
        private ITallalorColumnMapEntry[] GetColumnMappings()
        {
            List<ITallalorColumnMapEntry> colMapObjList = new List<ITallalorColumnMapEntry>();
            TraceMe.Entry(TraceFlags.MapGenerator, "MidaRel::GetColumnMappings()");
            try
            {
                List<StudyType> studyTypes = m_MapConfigRW.StudyTypes;
                StudyType studyType = studyTypes.Find(sType => sType.Name == m_CurrentStudyType);
                List<SupportedMapping> supportedMappings = studyType.SupportedMappings;  // Get the SupportedMappings for the Study Type

                foreach (SupportedMapping currMap in supportedMappings)
                {
                    // Skip the DataValueMapping
                    if (!currMap.MappingName.Equals("DataValueMapping", StringComparison.OrdinalIgnoreCase))
                    {
                        // Throws when m_MapDS has no table for a supported mapping, so the tables
                        // must exist first.
                        DataRowCollection rows = m_MapDS.Tables[currMap.MappingName].Rows; // get the DataRowCollection associated with this Mapping

                        // Track the current mapping only if it has atleast one row Entry
                        if (rows.Count > 0)
                        {
                            // The entry is filled only from the columns listed in ColProcessInfo,
                            // in that list's order. Names without a case below are ignored.
                            List<ColumnProcessInfo> colProcInf = currMap.ColProcessInfo; //Get the processinfo collection to find out which are the columns 
                            // associated with this mapping that MapFileGenerator is interested in

                            foreach (DataRow dr in rows)
                            {
                                ITallalorColumnMapEntry colMap = new ColumnMapEntry();
                                foreach (ColumnProcessInfo info in colProcInf)
                                {
                                    switch (info.ColumnName)
                                    {
                                        case "Worksheet":
                                            colMap.Worksheet = dr[info.ColumnName].ToString();
                                            break;

                                        case "InputColumn":
                                            colMap.InputColumn = dr[info.ColumnName].ToString();
                                            break;

                                        case "MapCategory":
                                            colMap.MapCategory = dr[info.ColumnName].ToString();
                                            break;

                                        case "MapColumn":
                                            string mapColumn = dr[info.ColumnName].ToString();
                                            // This case reads colMap.MapCategory, so MapCategory
                                            // must come before MapColumn in ColProcessInfo for the
                                            // value to be set when it is tested.
                                            if ((colMap.MapCategory.Equals("CompoundList", StringComparison.OrdinalIgnoreCase)))
                                            {
                                                // For CompoundList rows the stored value is a key
                                                // into mapColMapping, and the entry gets the
                                                // looked-up name instead of the raw value.
                                                string displayName = string.Empty;
                                                // When mapColumn is not a key of mapColMapping,
                                                // TryGetValue sets displayName to null, so the entry
                                                // gets a null MapColumnName rather than an empty
                                                // one.
                                                this.mapColMapping.TryGetValue(mapColumn, out displayName);
                                                colMap.MapColumnName = displayName;
                                            }
                                            else
                                            {
                                                //
                                                // Begin workaround: This code was written for backward compatibility with
                                                // existing map files.  When we load them into this tool and subsequently 
                                                // write them back out, the convention for system columns is to name
                                                // the column using the display name rather than the internal name.  In
                                                // this case, we rename it.
                                                //
                                                if (string.Equals(dr["FieldType"].ToString(), "System",
                                                    StringComparison.OrdinalIgnoreCase))
                                                {
                                                    mapColumn = DataProvider.GetHeaderNameOfSystemColumn(mapColumn, true);
                                                }
                                                // 
                                                // End Workaround
                                                //

                                                colMap.MapColumnName = mapColumn;
                                            }
                                            break;

                                        case "DisplayName":
                                            colMap.MapColumnDisplayName = dr[info.ColumnName].ToString();
                                            break;

                                        case "DataType":
                                            // Whatever the row holds, the data type is written as
                                            // the fixed code "8".
                                            colMap.MapColumnDataType = "8"; // Hard coded to "Text Field"
                                            break;

                                        case "Units":
                                            colMap.MapColumnUnits = string.Empty; // Hard coded to empty string
                                            break;

                                        case "FieldType":
                                            // FieldType is copied as stored. It also decides, in
                                            // the MapColumn case, whether a system column is
                                            // renamed.
                                            colMap.MapColumnFieldType = dr[info.ColumnName].ToString();
                                            break;

                                        case "DefaultValue":
                                            colMap.MapColumnDefaultValue = dr[info.ColumnName].ToString();
                                            break;

                                        default:
                                            break;
                                    }
                                }
                                // Every row produces an entry, even one whose cells are empty,
                                // because nothing here filters rows by content.
                                colMapObjList.Add(colMap);
                            }
                        }
                    } // If Mapping is other than DataValueMapping
                } //foreach SupportedMapping

                return colMapObjList.ToArray();

            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceFlags.MapGenerator, "GetColumnMappings", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceFlags.MapGenerator, "MidaRel::GetColumnMappings()");
            }
        }

        #endregion Private Methods
    }
}
