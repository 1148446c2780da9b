/*
 * Part of the map-file editor form: it opens map files into the editing tables, pulls data-value
 * mappings back out, validates the tables before saving, and lists example import files. Opening a
 * file runs in a fixed order. The user first gets a chance to save unsaved work, then picks a path
 * in a file dialog, then a map-file reader loads the file, and finally the tables are cleared and
 * refilled. State is shared through m_MapDS (one table per mapping name), m_MappingGrids,
 * m_CurrentStudyType, m_MapFile and m_IsDirty, and the study type's supported mappings decide
 * which tables are touched. Every method traces entry and exit, logs any exception message and
 * rethrows it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Win32;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinGrid;
using Point = System.Drawing.Point;
using MappingDisplayText = System.Collections.Generic.Dictionary<string, string>;
using MappingMemberSource = System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>;
using Agilent.MassSpectrometry.LCMSAcquisition;
using TraceMe = Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe;

namespace Agilent.MSAcquisition.MapFileGenerator
{
    public partial class MidaRel : System.Windows.Forms.Form
    {
        #region Private Methods
        /// <summary>
        /// Read mappings.
        /// </summary>
        /// <returns></returns>
        private ITallalorDataValueMapEntry[] GetDataValueMappings()
        {
            // Trace level 5 is used for entry, error and exit so the three trace lines of this
            // method stay grouped together.
            TraceMe.Entry(5, "MidaRel::GetDataValueMappings()");
            try
            {
                // Stays empty if the study type has no DataValueMapping entry or its table has no
                // rows, so callers then get a zero-length array rather than null.
                List<ITallalorDataValueMapEntry> dataValueMappingEntries = new List<ITallalorDataValueMapEntry>();

                List<StudyType> studyTypes = m_MapConfigRW.StudyTypes;
                // Expects a study type whose Name exactly matches m_CurrentStudyType; if none
                // matches, Find returns null and reading SupportedMappings on the next use throws.
                StudyType studyType       = studyTypes.Find(
                                                        delegate(StudyType sType)
                                                        {
                                                            return sType.Name == m_CurrentStudyType; 
                                                        }
                                                  );
                List<SupportedMapping> supportedMappings = studyType.SupportedMappings;
                       
                foreach (SupportedMapping supportedMapping in supportedMappings)
                {
                    // Only the DataValueMapping entry is exported here; other supported mappings
                    // such as SampleList or CompoundList are passed over even if their tables have
                    // rows.
                    if (supportedMapping.MappingName.Equals("DataValueMapping", StringComparison.OrdinalIgnoreCase))
                    {
                        // The table is looked up by the mapping name from the configuration, so
                        // m_MapDS must hold a table with exactly that name.
                        DataRowCollection rows = m_MapDS.Tables[supportedMapping.MappingName].Rows;
                        if (rows.Count > 0)
                        {
                            // Only the columns listed in the configuration are copied. A column
                            // name other than the four handled below is ignored, and a handled
                            // field with no listed column keeps the default from
                            // DataValueMapEntry.
                            List<ColumnProcessInfo> colProcessInfo = supportedMapping.ColProcessInfo;
                            foreach (DataRow row in rows)
                            {
                                // A new entry is made for each row, so the array holds one entry
                                // per table row, in table order.
                                ITallalorDataValueMapEntry dvme = new DataValueMapEntry();
                                foreach (ColumnProcessInfo col in colProcessInfo)
                                {
                                    switch (col.ColumnName)
                                    {
                                        case "MapCategory":
                                            // ToString turns a DBNull cell into an empty string,
                                            // so blank cells come through as "" rather than null.
                                            dvme.MapCategory = row[col.ColumnName].ToString();
                                            break;
                                        case "InputColumn":
                                            dvme.InputColumn = row[col.ColumnName].ToString();
                                            break;
                                        case "ImportDataString":
                                            dvme.ImportDataString = row[col.ColumnName].ToString();
                                            break;
                                        case "MapTo":
                                            dvme.MapTo = row[col.ColumnName].ToString();
                                            break;
                                    }
                                }
                                dataValueMappingEntries.Add(dvme);
                            }
                        }
                    }
                }
                // Converted to an array to match the return type the reader and writer types use
                // for data-value maps.
                return dataValueMappingEntries.ToArray();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "GetDataValueMappings", ex.Message);
                // Rethrown after tracing, so the caller still decides how to report the failure.
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "MidaRel::GetDataValueMappings()");
            }
        }

        /// <summary>
        /// Open the Selected Map file
        /// </summary>
        /// <returns></returns>
        private bool OpenMapFile()
        {
            // Returns true only when a file was chosen and loaded. It returns false when the user
            // cancels the save prompt or the file dialog.
            TraceMe.Entry(3, "MidaRel::OpenMapFile()");
            try
            {
                //Ask the user to save the current changes made in the map file, if have any unsaved changes
                if (!AskSaveCurrentChanges())
                {
                    // Cancel on the save prompt, or a save that reports failure, leaves the
                    // current file and tables untouched.
                    return false;
                }

                string mapFile;
                // The flag true selects an open dialog, whose filter also offers CSV, rather than
                // a save dialog.
                bool retValue = MidaRel.GetMapFilePath(true, out mapFile);
                if (false == retValue)
                {
                    return false;
                }
                // Leaves grid edit mode before the tables behind the grids are cleared and
                // refilled by the load.
                ExitEditModeForGrids();

                TraceMe.TracePrint(3, "OpenMapFile", "Map file: " + mapFile);
                // Any exception from the load is traced below and rethrown, so a failed open does
                // not return false.
                this.OpenExistingMapFile(mapFile);
                return true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "OpenMapFile", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "MidaRel::OpenMapFile()");
            }

        }

        /// <summary>
        /// Get the map file path
        /// </summary>
        /// <param name="mapFilePath"></param>
        /// <returns></returns>
        private static bool GetMapFilePath(bool isOpen, out string mapFilePath)
        {
            // The out parameter is set to an empty string before anything else, so callers get ""
            // whenever the method returns false.
            TraceMe.Entry(5, "MidaRel::GetMapFilePath()");
            try
            {
                // Declared as the shared FileDialog base so the setup and ShowDialog below work
                // for both the open and the save branch.
                FileDialog dlg = null;
                mapFilePath = string.Empty;
                if (isOpen)
                {
                    dlg = new System.Windows.Forms.OpenFileDialog();
                    dlg.Title = Properties.Resources.IDS_STR_OPENMAPFILETITLE;
                    // Filter index 1 (XML) is the default. CSV is offered only when opening,
                    // because saving writes XML only.
                    dlg.Filter = "Map files (*.xml)|*.xml|Map files (*.csv)|*.csv|All files (*.*)|*.*";
                }
                else 
                {
                    dlg = new System.Windows.Forms.SaveFileDialog();
                    dlg.Title = Properties.Resources.IDS_STR_SAVEMAPFILETITLE;
                    dlg.Filter = "Map files (*.xml)|*.xml|All files (*.*)|*.*";
                }

                // RestoreDirectory puts the process's current directory back after the dialog
                // closes, so browsing does not change relative-path resolution elsewhere.
                dlg.RestoreDirectory = true;
                // AddExtension appends the selected filter's extension when the user types a bare
                // name, for example "run1" becomes "run1.xml" with the XML filter.
                dlg.AddExtension = true;
                            
                DialogResult res = dlg.ShowDialog();
                // Any result other than OK, such as Cancel or closing the dialog, counts as no
                // selection.
                if (DialogResult.OK == res)
                {
                    mapFilePath = dlg.FileName;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "GetMapFilePath", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "MidaRel::GetMapFilePath()");
            }
        }

        /// <summary>
        /// Open specified map file
        /// </summary>
        /// <param name="mapFile"></param>
        private void OpenExistingMapFile(string mapFile)
        {
            // Sets reader options from the toolbar and the current study type, loads the file,
            // then fills the UI. The file becomes the current, non-dirty map file even when the
            // reader reports a failed load.
            TraceMe.Entry(5, "MidaRel::OpenExistingMapFile()");
            try
            {
                // These stay null if the load fails, and LoadUIWithValues then skips both sections
                // and only clears the tables.
                ITallalorColumnMapEntry[] columnMap = null;
                ITallalorDataValueMapEntry[] dataValueMap = null;
                // A failed load passes 0 and "" to the UI, which resets the two toolbar boxes.
                int skipNLines = 0;
                string commentChar = string.Empty;

                ITallalorMapFileReader mrw = new TallalorMapFileRW();

                // Both toolbar tools must exist and be TextBoxTools; otherwise the as-casts yield
                // null and the Text reads below throw.
                TextBoxTool numLines = ultraToolbarsManager1.Tools["First_lines_as_a_comments"] as TextBoxTool;
                TextBoxTool comChar = ultraToolbarsManager1.Tools["Char_to_mark_as_comment"] as TextBoxTool;

                //Comment character
                mrw.CommentCharacter = "//";
                if (!string.IsNullOrEmpty(comChar.Text))
                {
                    // A non-empty toolbar value replaces the "//" default. An empty box keeps "//"
                    // as the comment marker the reader uses.
                    mrw.CommentCharacter = comChar.Text;
                }

                if (!string.IsNullOrEmpty(numLines.Text))
                {
                    // TryParse sets val to 0 when the text is not a whole number, so "abc" or
                    // "3.5" means skip no lines. When the box is empty, SkipNLines is not assigned
                    // and keeps the reader's own value.
                    int val = 0;
                    int.TryParse(numLines.Text, out val);
                    mrw.SkipNLines = val;
                }
                
				// The separator is always a comma, whatever the file extension is.
				mrw.Separator = ',';
                
                //get the current application name
                switch(this.m_CurrentStudyType)
                {
                    // The study-type string picks the reader's application format. These three
                    // names are the only ones accepted.
                    case "Worklist":
                        mrw.MapFileGeneratorFormat = MapApplication.Worklist;
                        break;
                    case "DDS":
                        mrw.MapFileGeneratorFormat = MapApplication.DDS;
                        break;
                    case "Optimizer Automation":
                        mrw.MapFileGeneratorFormat = MapApplication.OptimizerAutomation;
                        break;
                    default:
                        // Any other study type aborts the open before the file is read, and the
                        // exception reaches the caller through the catch below.
                        throw new InvalidDataException(Properties.Resources.IDS_ERR_CMD_PARAM_NOT_SUPPORTED);
                }

                //for now supporting XML and CSV files only                        
                mrw.FileFormat = FileFormat.XML;
                // FileInfo only parses the path here, so Extension can be read without the file
                // being opened.
                FileInfo fi    = new System.IO.FileInfo(mapFile);
                // The extension is upper-cased, so "Map.csv" and "MAP.CSV" both give ".CSV". Any
                // other extension, including none, keeps the XML format set above.
                switch (fi.Extension.ToUpper())
                {
                    case ".CSV":
                        mrw.FileFormat = FileFormat.CSV;
                        break;
                    case ".XML":
                        mrw.FileFormat = FileFormat.XML;
                        break;
                }

                // A false result is not treated as an error: the UI is still reset and the path
                // still recorded below.
                bool isMapFileLoadSuccess = mrw.LoadMapFile(mapFile);
                
                if (isMapFileLoadSuccess)
                {
                    mrw.GetColumnMappings(out columnMap);
                    mrw.GetDataValueMappings(out dataValueMap);

                    // The values are read back from the reader after loading because the reader
                    // may have taken them from the file itself, replacing what the toolbar
                    // supplied.
                    skipNLines = mrw.SkipNLines;
                    commentChar = mrw.CommentCharacter;
                }
                
                // Must run before m_IsDirty is cleared, because filling the tables here could mark
                // the form dirty.
                LoadUIWithValues(commentChar, skipNLines, columnMap, dataValueMap);
                m_MapFile = mapFile;
                // The freshly loaded content counts as unmodified, so AskSaveCurrentChanges will
                // not prompt until the user edits it.
                m_IsDirty = false;
                
                UpdateTitleBar(mapFile);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "OpenExistingMapFile", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "MidaRel::OpenExistingMapFile()");
            }
        }

        /// <summary>
        /// Load UI with the values fetched from map file
        /// </summary>
        /// <param name="commentChar"></param>
        /// <param name="skipNLines"></param>
        /// <param name="columnMap"></param>
        /// <param name="dataValueMap"></param>
        private void LoadUIWithValues(string commentChar,
                                      int skipNLines,
                                      ITallalorColumnMapEntry[] columnMap,
                                      ITallalorDataValueMapEntry[] dataValueMap)
        {
            // Replaces the toolbar settings and every supported mapping table with the given
            // values, then rebinds grid value lists and updates the layout of the SampleList grid.
            // A null array leaves its tables empty.
            TraceMe.Entry(7, "MidaRel::LoadUIWithValues()");
            try
            {
                // These are the same two toolbar tools OpenExistingMapFile reads its settings
                // from, so after an open the boxes show what the reader actually used.
                TextBoxTool skipLines        = ultraToolbarsManager1.Tools["First_lines_as_a_comments"] as TextBoxTool;
                TextBoxTool commentCharacter = ultraToolbarsManager1.Tools["Char_to_mark_as_comment"] as TextBoxTool;

                //Set settings
                skipLines.Text        = skipNLines.ToString();
                commentCharacter.Text = commentChar;

                // The tables are emptied before rows are added, so loaded rows replace old rows
                // rather than joining them.
                this.ClearMapTables();

                if (null != columnMap)
                {
                    foreach (ITallalorColumnMapEntry cme in columnMap)
                    {
                        // Entries whose MapCategory names no table in m_MapDS are dropped without
                        // notice.
                        if (m_MapDS.Tables[cme.MapCategory] != null)
                        {
                            DataRow dr = m_MapDS.Tables[cme.MapCategory].NewRow();
                            dr["Worksheet"] = cme.Worksheet;
                            dr["InputColumn"] = cme.InputColumn;
                            dr["MapCategory"] = cme.MapCategory;
                            // For CompoundList the stored column name is turned back into the key
                            // it is mapped from in mapColMapping, compared ignoring case. For
                            // example, if mapColMapping maps "A" to "B" and the file holds "b",
                            // the row shows "A". If nothing matches, the stored name is used as
                            // is.
                            if (cme.MapCategory.Equals("CompoundList", StringComparison.OrdinalIgnoreCase))
                            {
                                string compoundListMapColumn = cme.MapColumnName;
                                foreach (string key in this.mapColMapping.Keys)
                                {
                                    string value = this.mapColMapping[key];
                                    if(!string.IsNullOrEmpty(value) &&
                                       value.Equals(cme.MapColumnName, StringComparison.OrdinalIgnoreCase))
                                    {
                                        compoundListMapColumn = key;
                                        // The first matching key wins, so if several keys map to
                                        // the same value, the one earliest in enumeration order is
                                        // shown.
                                        break;
                                    }
                                }
                                dr["MapColumn"] = compoundListMapColumn;
                            }
                            else
                            {
                                // For System field types the stored internal name is turned into
                                // its header name through DataProvider before display.
                                if (string.Equals(cme.MapColumnFieldType, "System", StringComparison.OrdinalIgnoreCase))
                                {
                                    dr["MapColumn"] = DataProvider.GetHeaderNameOfSystemColumn(cme.MapColumnName, false);
                                }
                                else
                                {
                                    dr["MapColumn"] = cme.MapColumnName;
                                }
                            }
                            dr["DisplayName"] = cme.MapColumnDisplayName;
                            dr["DataType"] = cme.MapColumnDataType;
                            dr["Units"] = cme.MapColumnUnits;
                            dr["FieldType"] = cme.MapColumnFieldType;
                            dr["DefaultValue"] = cme.MapColumnDefaultValue;
                            m_MapDS.Tables[cme.MapCategory].Rows.Add(dr);
                        }
                    }

                    // Value lists are rebuilt for every mapping grid once rows are loaded. This
                    // happens only when a column map was supplied.
                    foreach (string key in m_MappingGrids.Keys)
                    {
                        SetColumnMapValueLists(key, m_MappingGrids[key], true);
                    }
                }

                if (null != dataValueMap)
                {
                    foreach (ITallalorDataValueMapEntry dvme in dataValueMap)
                    {
                        // Requires a table named DataValueMapping in m_MapDS; data-value entries
                        // are not filtered by their MapCategory the way column entries are.
                        DataRow dr = m_MapDS.Tables["DataValueMapping"].NewRow();
                        dr["MapCategory"] = dvme.MapCategory;
                        dr["InputColumn"] = dvme.InputColumn;
                        dr["ImportDataString"] = dvme.ImportDataString;
                        dr["MapTo"] = dvme.MapTo;
                        m_MapDS.Tables["DataValueMapping"].Rows.Add(dr);
                    }
                }

                UltraGrid sampleMappingGrid = null;
                // TryGetValue leaves the grid null when no SampleList grid is registered, so the
                // layout pass is skipped for study types without one.
                m_MappingGrids.TryGetValue("SampleList", out sampleMappingGrid);
                if (null != sampleMappingGrid)
                {
                    RowsCollection rows = sampleMappingGrid.Rows;
                    foreach (UltraGridRow row in rows)
                    {
                        // Each SampleList row's layout is set from its FieldType cell, so rows
                        // loaded from the file match how edited rows look.
                        this.ChangeGridLayoutForFieldType(row.Cells[m_MapDS.WklstColumnMap.FieldTypeColumn.ColumnName]);
                    }
                }
            }
            catch (Exception exLoad)
            {
                TraceMe.TracePrint(7, "LoadUIWithValues", exLoad.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(7, "MidaRel::LoadUIWithValues()");
            }
        }

        /// <summary>
        /// Ask to save changes while opening new map file or exiting the application or new command
        /// </summary>
        /// <returns></returns>
        private bool AskSaveCurrentChanges()
        {
            // Defaults to continue: the No answer falls through both checks below and returns
            // true, discarding the unsaved edits.
            bool bContinue = true;
            TraceMe.Entry(1, "MidaRel::AskSaveCurrentChanges()");
            try
            {
                // With no unsaved changes there is no prompt, and the caller may go on.
                if (false == m_IsDirty)
                {
                    return true;
                }

                // Yes is the default button, so pressing Enter saves.
                DialogResult res = System.Windows.Forms.MessageBox.Show(
                    this, 
                    Properties.Resources.IDS_STR_SAVE_CHANGES,
                    Properties.Resources.IDS_STR_MAPFILE_GENERATOR,
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1);
                // Cancel tells the caller to abandon the open, new or exit.
                if (System.Windows.Forms.DialogResult.Cancel == res)
                {
                    bContinue = false;
                }

                if (System.Windows.Forms.DialogResult.Yes == res)
                {
                    // Saves to the current file path. The caller goes on only if SaveMapFile
                    // returns true.
                    bContinue = this.SaveMapFile(m_MapFile);
                }

                return bContinue;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "AskSaveCurrentChanges", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "MidaRel::AskSaveCurrentChanges()");
            }
        }

        /// <summary>
        /// Validates the mappings, so that we won't save the invalid mappings.
        /// </summary>
        /// <returns></returns>
        private bool ValidateMappings()
        {
            // Checks every mapping table the current study type supports, in configuration order,
            // and stops at the first problem after showing its message. It returns true only if
            // every table passes.
            TraceMe.Entry(1, "MidaRel::ValidateMappings()");
            try
            {
                List<StudyType> studyTypes = m_MapConfigRW.StudyTypes;
                StudyType studyType = studyTypes.Find(
                                                        delegate(StudyType sType)
                                                        {
                                                            return sType.Name == m_CurrentStudyType;
                                                        }
                                                  );

                List<SupportedMapping> supportedMappings = studyType.SupportedMappings;

                foreach (SupportedMapping supportedMapping in supportedMappings)
                {
                    // An empty table fails validation for every mapping except DataValueMapping,
                    // which may be empty.
                    if (m_MapDS.Tables[supportedMapping.MappingName].Rows.Count == 0)
                    {
                        if (supportedMapping.MappingName.Equals("DataValueMapping", StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }

                        //We need to have SampleList mapping, stop user to do other mapping.
                        switch (supportedMapping.MappingName)
                        {
                            case "SampleList":
                                MessageDisplay.ShowMessage(this,
                                                           MessageType.Information,
                                                           Properties.Resources.IDS_EMPTY_SAMPLELIST_MAP_TABLE);
                                break;
                            case "CompoundList":
                                MessageDisplay.ShowMessage(this,
                                                           MessageType.Information,
                                                           Properties.Resources.IDS_EMPTY_COMPOUND_MAP_TABLE);
                                break;
                        }

                        return false;
                    }
                    //We need to make sure that a worksheet name, input column name and map column name
                    //were specified.

                    switch (supportedMapping.MappingName)
                    {
                        // SampleList rows need Worksheet, InputColumn, FieldType, MapColumn and
                        // DisplayName. The first blank field in the first bad row is the one
                        // reported.
                        case "SampleList":
                            foreach (DataRow dr in m_MapDS.Tables[supportedMapping.MappingName].Rows)
                            {
                                // DBNull.ToString() gives "", so an unset cell counts as empty
                                // just like an empty string.
                                if (string.IsNullOrEmpty(dr["Worksheet"].ToString()))
                                {
                                    MessageDisplay.ShowMessage(this,
                                                               MessageType.Error,
                                                               Properties.Resources.IDS_WORKSHEET_CANNOT_BE_EMPTY);
                                    return false;
                                }

                                if (string.IsNullOrEmpty(dr["InputColumn"].ToString()))
                                {
                                    MessageDisplay.ShowMessage(this,
                                                               MessageType.Error,
                                                               Properties.Resources.IDS_INPUT_COLUMN_CANNOT_BE_EMPTY);
                                    return false;
                                }

                                if (string.IsNullOrEmpty(dr["FieldType"].ToString()))
                                {
                                    MessageDisplay.ShowMessage(this,
                                                               MessageType.Error,
                                                               Properties.Resources.IDS_COLUMN_TYPE_CANNOT_BE_EMPTY);
                                    return false;
                                }

                                if (string.IsNullOrEmpty(dr["MapColumn"].ToString()))
                                {
                                    MessageDisplay.ShowMessage(this,
                                                               MessageType.Error,
                                                               Properties.Resources.IDS_MAP_COLUMN_CANNOT_BE_EMPTY);
                                    return false;
                                }

                                if (string.IsNullOrEmpty(dr["DisplayName"].ToString()))
                                {
                                    MessageDisplay.ShowMessage(this,
                                                               MessageType.Error,
                                                               Properties.Resources.IDS_DISPLAY_NAME_CANNOT_BE_EMPTY);
                                    return false;
                                }
                            }
                            break;
                        // CompoundList rows need only Worksheet, InputColumn and MapColumn;
                        // FieldType and DisplayName may be blank.
                        case "CompoundList":
                            foreach (DataRow dr in m_MapDS.Tables[supportedMapping.MappingName].Rows)
                            {
                                if (string.IsNullOrEmpty(dr["Worksheet"].ToString()))
                                {
                                    MessageDisplay.ShowMessage(this,
                                                               MessageType.Error,
                                                               Properties.Resources.IDS_WORKSHEET_CANNOT_BE_EMPTY);
                                    return false;
                                }

                                if (string.IsNullOrEmpty(dr["InputColumn"].ToString()))
                                {
                                    MessageDisplay.ShowMessage(this,
                                                               MessageType.Error,
                                                               Properties.Resources.IDS_INPUT_COLUMN_CANNOT_BE_EMPTY);
                                    return false;
                                }

                                if (string.IsNullOrEmpty(dr["MapColumn"].ToString()))
                                {
                                    MessageDisplay.ShowMessage(this,
                                                               MessageType.Error,
                                                               Properties.Resources.IDS_MAP_COLUMN_CANNOT_BE_EMPTY);
                                    return false;
                                }
                            }
                            break;
                        // DataValueMapping rows need ImportDataString and MapTo; MapCategory and
                        // InputColumn are not checked here.
                        case "DataValueMapping":
                            foreach (DataRow dr in m_MapDS.Tables[supportedMapping.MappingName].Rows)
                            {
                                if (string.IsNullOrEmpty(dr["ImportDataString"].ToString()))
                                {
                                    MessageDisplay.ShowMessage(this,
                                                               MessageType.Error,
                                                               Properties.Resources.IDS_IMPORT_DATA_STRING_CANNOT_BE_EMPTY);
                                    return false;
                                }

                                if (string.IsNullOrEmpty(dr["MapTo"].ToString()))
                                {
                                    MessageDisplay.ShowMessage(this,
                                                               MessageType.Error,
                                                               Properties.Resources.IDS_MAP_TO_CANNOT_BE_EMPTY);
                                    return false;
                                }
                            }
                            break;
                    }

                    // The grid-level input/map column check runs for every mapping except
                    // DataValueMapping, after its rows have passed.
                    if (!supportedMapping.MappingName.Equals("DataValueMapping", StringComparison.OrdinalIgnoreCase))
                    {
                        UltraGrid mappingGrid = null;
                        // If no grid is registered under the name, null is passed on to
                        // ValidateInputAndMapColumn.
                        m_MappingGrids.TryGetValue(supportedMapping.MappingName, out mappingGrid);
                        bool valid = ValidateInputAndMapColumn(mappingGrid, true);
                        if (!valid)
                        {
                            return false;
                        }
                    }
                }
                
                return true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "ValidateMappings", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "MidaRel::ValidateMappings()");
            }
        }

        /// <summary>
        /// Reports whether the edited cell of the grid's active row now duplicates the same column
        /// in another row, compared ignoring case. It returns true when the cell is unchanged or
        /// blank, and shows the message only when bShowMsg is set.
        /// </summary>
        private bool ValidateNewValue(UltraGrid grid, string columnName, string newValue, string message, bool bShowMsg)
        {
            TraceMe.Entry(3, "MidaRel::ValidateNewValue()");
            try
            {
                bool bValid = true;

                // Cells whose value has not changed are accepted without the scan, so duplicates
                // already present are not re-reported.
                if (!grid.ActiveRow.Cells[columnName].DataChanged)
                {
                    return bValid;
                }

                UltraGridCell activeCell = grid.ActiveRow.Cells[columnName];
                if (null == activeCell)
                {
                    return bValid;
                }

                string changedText = activeCell.Text;
                // Blank values are never counted as duplicates, so several rows may leave the
                // column empty.
                if (string.IsNullOrEmpty(changedText))
                {
                    return bValid;
                }

                // The scan includes the active row itself, so one match is expected and a second
                // means a duplicate. For example, with "Vial" in the active row and "vial" in
                // another row, findCount reaches 2 and the value fails.
                int findCount = 0;
                foreach (UltraGridRow row in grid.Rows)
                {
                    if (changedText.Equals(row.Cells[columnName].Text, StringComparison.OrdinalIgnoreCase))
                    {
                        findCount++;
                        if (findCount > 1)
                        {
                            if (bShowMsg)
                            {
                                MessageDisplay.ShowMessage(this,
                                                           MessageType.Error,
                                                           message);
                            }

                            bValid = false;
                            // The scan stops at the first duplicate because one is enough to
                            // reject the value.
                            break;
                        }
                    }
                }
                return bValid;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "ValidateNewValue", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "MidaRel::ValidateNewValue()");
            }
        }

        /// <summary>
        /// Clears with the records from the Mapping table
        /// </summary>
        private void ClearMapTables()
        {
            // Empties the table of every mapping the current study type supports and clears the
            // worksheet box on each one's worksheet selector. Tables of mappings the study type
            // does not list are left alone.
            TraceMe.Entry(1, "MidaRel::ClearMapTables()");
            try
            {
                TraceMe.Entry(1, "MidaRel::AddMappingColumnsToDS");
                //Get all the available study types
                List<StudyType> studyTypes = m_MapConfigRW.StudyTypes;
                //Get the mapping details from XML config file
                List<Mapping> availableMappings = m_MapConfigRW.AvailableMappings;

                StudyType studyType = studyTypes.Find(
                                                        delegate(StudyType sType)
                                                        {
                                                            return sType.Name == m_CurrentStudyType;
                                                        }
                                                     );

                List<SupportedMapping> supportedMappings = studyType.SupportedMappings;

                foreach (SupportedMapping supportedMapping in supportedMappings)
                {
                    // DataTable.Clear removes all rows but keeps the columns, so the grids bound
                    // to the table stay valid.
                    m_MapDS.Tables[supportedMapping.MappingName].Clear();

                    //Also clear the worksheet name text box for each mapping
                    UserControl sheetSelection = null;
                    // Not every mapping has a worksheet selector; those without one are skipped.
                    m_WorksheetSelection.TryGetValue(supportedMapping.MappingName, out sheetSelection);
                    if (null != sheetSelection)
                    {
                        // Assumes each registered selector is a WorksheetSelection; if it is
                        // another kind of control, the as-cast gives null and the next line
                        // throws.
                        WorksheetSelection tmpSelection = sheetSelection as WorksheetSelection;
                        tmpSelection.cboWorksheet.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "ClearMapTables", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "MidaRel::ClearMapTables()");
            }
        }

        /// <summary>
        /// Fill the combo box with example import files from the specified path
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="selectExampleFile"></param>
        private void FillExampleFileNameCombo(string filePath, bool selectExampleFile)
        {
            // Lists the example import files in a folder by name: .txt files first, then .csv,
            // then Excel files. It selects the first one only when asked and at least one was
            // found.
            TraceMe.Entry(3, "MidaRel::FillExampleFileNameCombo()");
            try
            {
                //Clear all the items from the Combo box
                cboExImportFile.Items.Clear();

                TraceMe.TracePrint(3, "FillExampleFileNameCombo", "Filling Example import files combo box from path " + filePath);

                // GetFiles throws if the folder does not exist; the exception is traced and
                // rethrown to the caller.
                DirectoryInfo rootDirectory = new DirectoryInfo(filePath);
                FileInfo[] txtFiles  = rootDirectory.GetFiles("*.txt");
                FileInfo[] csvFiles  = rootDirectory.GetFiles("*.csv");
                // The "*.xls*" pattern covers .xls, .xlsx, .xlsm and other extensions that start
                // with xls.
                FileInfo[] xlsxFiles = rootDirectory.GetFiles("*.xls*");

                TraceMe.TracePrint(3, "FillExampleFileNameCombo", "Text files count: " + txtFiles.GetLength(0));
                //Populate the Combo box with the text file names
                foreach (FileInfo fileInfo in txtFiles)
                {
                    // Only the bare file name is stored, so the folder path has to be joined back
                    // on when a name is used.
                    cboExImportFile.Items.Add(fileInfo.Name);
                    TraceMe.TracePrint(3, "FillExampleFileNameCombo", "Added Text file to combo box: " + fileInfo.FullName);
                }

                TraceMe.TracePrint(3, "FillExampleFileNameCombo", "CSV files count: " + csvFiles.GetLength(0));
                //Populate the Combo box with the CSV file names
                foreach (FileInfo fileInfo in csvFiles)
                {
                    cboExImportFile.Items.Add(fileInfo.Name);
                    TraceMe.TracePrint(3, "FillExampleFileNameCombo", "Added CSV file to combo box: " + fileInfo.FullName);
                }

                TraceMe.TracePrint(3, "FillExampleFileNameCombo", "Excel files(*.xls, *.xlsx, *.xlsm etc.) count: " + xlsxFiles.GetLength(0));
                //Populate the Combo box with the Excel file names
                foreach (FileInfo fileInfo in xlsxFiles)
                {
                    cboExImportFile.Items.Add(fileInfo.Name);
                    TraceMe.TracePrint(3, "FillExampleFileNameCombo", "Added excel file to combo box: " + fileInfo.FullName);
                }

                // With no files found, the combo stays empty and no text is set, whatever
                // selectExampleFile says.
                if (cboExImportFile.Items.Count > 0)
                {
                    if (selectExampleFile)
                    {
                        // Setting Text to the first item's display text selects the first listed
                        // file, which is a .txt file whenever the folder has any.
                        cboExImportFile.Text = cboExImportFile.Items[0].DisplayText;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "FillExampleFileNameCombo", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "MidaRel::FillExampleFileNameCombo()");
            }
        }
        #endregion
    }
}
