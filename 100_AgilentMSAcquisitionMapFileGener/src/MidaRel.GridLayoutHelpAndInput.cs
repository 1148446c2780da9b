/*
 * Configures the Infragistics mapping grids on the MidaRel form and handles the form's help, menu
 * and keyboard input. A grid's row layout comes from the map configuration in m_MapConfigRW and
 * the current study type: each column's visibility and editability follow that study type's
 * per-column process info, and maps that support sections get an Input header group and a Map
 * header group split by a silver separator column. Keystrokes on the grid of the selected tab
 * start cell editing, and duplicate input or map column names are checked either over all rows or
 * for the active cell only. Toolbar clicks go by tool key to file, row-editing and help actions.
 * Event handlers show exceptions in a message box, while the setup and validation helpers trace
 * them and rethrow.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using System.Collections.Generic;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MSAcquisition.MapFileGenerator.Properties;
using TallalorVoyTrace = Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;


namespace Agilent.MSAcquisition.MapFileGenerator
{
    public partial class MidaRel : Form
    {

        /// <summary>
        /// Lays out one mapping grid from configuration. The grid's Name must equal both a Mapping
        /// name and a SupportedMapping name under the current study type, because all three lookups
        /// use it as the key. Maps without sections only get per-column hide or disable rules. Maps
        /// with sections switch the band to row layout and place required input columns, a
        /// separator, then required map columns left to right. Unbound "InputInfo" and "MapInfo"
        /// columns are added, and their headers serve as captions over those two groups.
        /// </summary>
        private void SetupRowLayoutForColumnMapping(UltraGrid grid)
        {  

            List<Mapping> mapCollection = null;
            List<StudyType> studyTypes = null;
            StudyType currentStudyType = null;
            List<SupportedMapping> supportedMappings = null;
            SupportedMapping currentMap = null;
            List<ColumnProcessInfo> colProcessInfo = null;
            List<Column> supportedColumns = null;
            ColumnProcessInfo currentColumn = null;

            TallalorVoyTrace.TraceMe.Entry(3, "MidaRel::SetupRowLayoutForColumnMapping()");
            try
            {
                // The Mapping holds the column definitions for the grid. The study type's
                // SupportedMapping holds the Required and ReadOnly flags, which can differ between
                // study types.
                mapCollection = m_MapConfigRW.AvailableMappings;
                Mapping map = mapCollection.Find(mapObj => mapObj.Name == grid.Name);
                studyTypes = m_MapConfigRW.StudyTypes;

                //pick-up current study type
                currentStudyType = studyTypes.Find(sType => (sType.Name == m_CurrentStudyType));
                supportedMappings = currentStudyType.SupportedMappings;

                // colProcessInfo is matched to columns by name further down, so each supported
                // column is expected to have an entry with the same name.
                currentMap = supportedMappings.Find(mapObj => (mapObj.MappingName == grid.Name));
                colProcessInfo = currentMap.ColProcessInfo;
                //we need to treat Inpu/Map Columns differently.
                supportedColumns = map.SupportedColumns;

                //Sample Map has no sections, do the simple thing and return.
                if (map.SupportSections == false)
                {
                    // Map without sections: no row layout is set. A column that is not required is
                    // hidden. A required read-only column is disabled. A required editable column
                    // is left as the grid created it.
                    foreach (Column supCol in supportedColumns)
                    {
                        currentColumn = colProcessInfo.Find(colObj => colObj.ColumnName == supCol.Name);
                        if (currentColumn.Required == false)
                        {
                            grid.DisplayLayout.Bands[0].Columns[supCol.Name].Hidden = true;
                        }
                        else
                        {
                            if (currentColumn.ReadOnly)
                            {
                                grid.DisplayLayout.Bands[0].Columns[supCol.Name].CellActivation = Activation.Disabled;
                            }
                        }
                    }
                    return;
                }

                //we only need the following things for WklstColumnMap, the sample columns are disabled and no groups.


                //Get input & map columns in first place - need for hidding
                List<Column> inputCols = new List<Column>();
                List<Column> mapCols = new List<Column>();
                // Columns with a null or empty ColumnType are skipped. So is any type other than
                // "InputInfo" or "MapInfo". These columns are never placed by the row-layout code
                // below.
                foreach (Column col in supportedColumns)
                {
                    if (String.IsNullOrEmpty(col.ColumnType))
                    {
                        continue;
                    }
                    if (col.ColumnType.Equals("InputInfo")) inputCols.Add(col);
                    if (col.ColumnType.Equals("MapInfo")) mapCols.Add(col);
                }

                UltraGridBand band = grid.DisplayLayout.Bands[0];
                // With row layout on, each column sits where its RowLayoutColumnInfo origin and
                // span say, rather than in the band's plain column order.
                band.UseRowLayout = true;

                // Every column, including those hidden later, gets a centred header and
                // word-ellipsis trimming in its cells.
                foreach (UltraGridColumn hideCol in band.Columns)
                {
                    hideCol.Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
                    hideCol.CellAppearance.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
                }

                UltraGridColumn inputGroup = null;
                RowLayoutColumnInfo rowLayout = null;
                // Layout grid units: each data column spans 2 by 2 cells. Data columns begin at
                // row 2, which leaves rows 0 and 1 free for the two group headers. originX is the
                // running left edge and moves right only for visible columns.
                int spanX = 2;
                int spanY = 2;
                int originX = 0;
                int originY = 2;
                int dispColCount = 0;

                foreach (Column inputCol in inputCols)
                {
                    // The band column key comes from the DataSet table named after the map, so a
                    // column missing from that table throws here.
                    inputGroup = band.Columns[(m_MapDS.Tables[map.Name].Columns[inputCol.Name].ColumnName)];

                    // The Worksheet input column is disabled whatever its ReadOnly flag says.
                    if (inputCol.Name.Equals("Worksheet", StringComparison.OrdinalIgnoreCase))
                    {
                        inputGroup.CellActivation = Activation.Disabled;
                    }
                    rowLayout = inputGroup.RowLayoutColumnInfo;

                    band.Columns[m_MapDS.Tables[map.Name].Columns[inputCol.Name].ColumnName].CellAppearance.TextVAlign = Infragistics.Win.VAlign.Middle;

                    rowLayout.SpanX = spanX;
                    rowLayout.SpanY = spanY;
                    rowLayout.OriginX = originX;
                    rowLayout.OriginY = originY;
                    rowLayout.PreferredCellSize = new System.Drawing.Size(110, 22);

                    currentColumn = colProcessInfo.Find(colObj => colObj.ColumnName == m_MapDS.Tables[map.Name].Columns[inputCol.Name].ColumnName);
                    // Only required columns move originX and raise the visible count. A hidden
                    // column keeps the origin it was given, and the next column reuses that
                    // origin. Example: input columns A (required), B (not required), C (required)
                    // get OriginX 0, 2 and 2. B is hidden, so originX ends at 4 and dispColCount
                    // is 2.
                    if (currentColumn.Required)
                    {
                        originX = originX + spanX;
                        dispColCount++;

                        if (currentColumn.ReadOnly)
                        {
                            band.Columns[m_MapDS.Tables[map.Name].Columns[inputCol.Name].ColumnName].CellActivation = Activation.Disabled;
                        }
                    }
                    else
                    {
                        band.Columns[m_MapDS.Tables[map.Name].Columns[inputCol.Name].ColumnName].Hidden = true;
                    }
                }

                // Width in grid units of the visible input columns, 2 × 2 = 4 in the example,
                // which becomes the input header's span.
                int groupWidthInput = dispColCount * spanX;

                int originXTemp = 0;
                int originYTemp = 0;

                //Order of rendering grid sections = 1. Input Section 2. Separator 3. Map Section

                inputGroup = band.Columns.Add("InputInfo", Properties.Resources.IDS_INPUT_INFORMATION);
                // The unbound InputInfo column shows only its header. Its cells are disabled, and
                // sorting from its header is turned off.
                inputGroup.SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Disabled;
                inputGroup.CellActivation = Activation.Disabled;
                inputGroup.Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
                inputGroup.Header.Appearance.BackColor = System.Drawing.SystemColors.ControlLight;
                inputGroup.Header.Appearance.BackColor2 = System.Drawing.SystemColors.ControlLight;
                inputGroup.Header.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
                inputGroup.Header.Appearance.BorderAlpha = Alpha.Transparent;
                rowLayout = inputGroup.RowLayoutColumnInfo;
                // A locked 1×1 cell size keeps this column's data cells from taking real space, so
                // in practice only the header caption shows.
                rowLayout.PreferredCellSize = new System.Drawing.Size(1, 1);
                rowLayout.MinimumCellSize = new System.Drawing.Size(1, 1);
                rowLayout.AllowCellSizing = RowLayoutSizing.None;
                // Placed at (0,0) and 2 units tall, the caption sits over the visible input
                // columns below it, spanning units 0–3 in the example.
                rowLayout.SpanX = groupWidthInput;
                rowLayout.SpanY = spanY;
                rowLayout.OriginX = originXTemp;
                rowLayout.OriginY = originYTemp;

                // The separator goes at the current originX, just past the last visible input
                // column (unit 4 in the example). Its header and cells are silver so it reads as a
                // divider.
                UltraGridColumn groupSeparator = band.Columns.Add("Separator", "");
                groupSeparator.CellActivation = Activation.Disabled;
                groupSeparator.SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Disabled;
                groupSeparator.Header.Appearance.BackColor = Color.Silver;
                groupSeparator.Header.Appearance.BackColor2 = Color.Silver;
                groupSeparator.Header.Appearance.BorderAlpha = Alpha.Transparent;
                groupSeparator.CellAppearance.BackColor = Color.Silver;
                groupSeparator.CellAppearance.BackColor2 = Color.Silver;
                groupSeparator.CellAppearance.BorderColor = Color.Silver;
                groupSeparator.CellAppearance.BorderColor2 = Color.Silver;
                groupSeparator.CellAppearance.TextVAlign = Infragistics.Win.VAlign.Middle;
                rowLayout = groupSeparator.RowLayoutColumnInfo;
                rowLayout.SpanX = spanX;
                rowLayout.SpanY = spanY;
                rowLayout.OriginX = originX;
                rowLayout.OriginY = originY;
                rowLayout.PreferredCellSize = new System.Drawing.Size(originX, 0);
                rowLayout.MinimumCellSize = new System.Drawing.Size(originX, 0);
                // Cell sizing is locked so the user cannot drag the separator wider or narrower.
                rowLayout.AllowCellSizing = RowLayoutSizing.None;
                groupSeparator.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
                // Move past the separator so the first map column starts after it, at unit 6 in
                // the example.
                originX = originX + spanX;

                int dispColMapCount = 0;
                // Map columns follow the same rule as input columns: each required one takes 2
                // units and moves originX, and the rest are hidden in place.
                foreach (Column mapCol in mapCols)
                {
                    rowLayout = band.Columns[(m_MapDS.Tables[map.Name].Columns[mapCol.Name].ColumnName)].RowLayoutColumnInfo;

                    band.Columns[m_MapDS.Tables[map.Name].Columns[mapCol.Name].ColumnName].CellAppearance.TextVAlign = Infragistics.Win.VAlign.Middle;

                    rowLayout.SpanX = spanX;
                    rowLayout.SpanY = spanY;
                    rowLayout.OriginX = originX;
                    rowLayout.OriginY = originY;
                    rowLayout.PreferredCellSize = new System.Drawing.Size(110, 22);

                    currentColumn = colProcessInfo.Find(colObj => colObj.ColumnName == m_MapDS.Tables[map.Name].Columns[mapCol.Name].ColumnName);
                    if (currentColumn.Required)
                    {
                        originX = originX + spanX;
                        dispColMapCount++;

                        if (currentColumn.ReadOnly)
                        {
                            band.Columns[m_MapDS.Tables[map.Name].Columns[mapCol.Name].ColumnName].CellActivation = Activation.Disabled;
                        }
                    }
                    else
                    {
                        band.Columns[m_MapDS.Tables[map.Name].Columns[mapCol.Name].ColumnName].Hidden = true;
                    }
                }

                // Width of the visible map columns. Two visible map columns give 4.
                int groupWidthMap = dispColMapCount * spanX;

                //set MapInfo Column to merge MapInfo Columns

                UltraGridColumn mapGroup = band.Columns.Add("MapInfo", Properties.Resources.IDS_MAP_INFORMATION);
                // The MapInfo caption column is built like InputInfo but with a different header
                // colour. It is positioned from the input count, not from the running originX.
                mapGroup.SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Disabled;
                mapGroup.CellActivation = Activation.Disabled;
                mapGroup.Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
                mapGroup.Header.Appearance.BackColor = System.Drawing.SystemColors.MenuBar;
                mapGroup.Header.Appearance.BackColor2 = System.Drawing.SystemColors.MenuBar;
                mapGroup.Header.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
                mapGroup.Header.Appearance.BorderAlpha  = Alpha.Transparent;
                rowLayout = mapGroup.RowLayoutColumnInfo;
                rowLayout.PreferredCellSize = new System.Drawing.Size(1, 1);
                rowLayout.MinimumCellSize = new System.Drawing.Size(1, 1);
                rowLayout.AllowCellSizing = RowLayoutSizing.None;
                // The span adds spanX so the Map caption covers both the separator and the map
                // columns. Example: OriginX = 0 + 2 × 2 = 4 and SpanX = 4 + 2 = 6, covering units
                // 4–9.
                rowLayout.SpanX = ((groupWidthMap) + spanX);
                rowLayout.SpanY = spanY;
                rowLayout.OriginX = (originXTemp + (dispColCount * spanX));
                rowLayout.OriginY = originYTemp;
            }
            catch (Exception exc)
            {
                // The failure is traced and then rethrown, so the caller still sees the exception.
                TraceMe.TracePrint(3, "SetupRowLayoutForColumnMapping", exc.Message);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(3, "MidaRel::SetupRowLayoutForColumnMapping()");
            }
        }

        /// <summary>
        /// Shortens a long path for display. It keeps the root and first folder, then "...", then
        /// the last backslash and file name. Paths of 50 characters or fewer come back unchanged.
        /// </summary>
        private string GetTrimmedPath(string completePath)
        {
            StringBuilder sb = new StringBuilder(55);
            string secondRunLevelDeep = String.Empty;
            try
            {
                TallalorVoyTrace.TraceMe.Entry(5, "MidaRel::GetTrimmedPath()");

                if (completePath.Length > 50)
                {

                    sb.Append(completePath);
                    //locate last slash.
                    int slLast = completePath.LastIndexOf("\\");
                    // slFirst is the first backslash. slfirstInener, computed below, is the second
                    // backslash, found by searching the text after the first one and adding the
                    // offset back.
                    int slFirst = completePath.IndexOf("\\");

                    secondRunLevelDeep = completePath.Substring(slFirst + 1);
                    int slfirstInener = secondRunLevelDeep.IndexOf("\\");
                    slfirstInener = slfirstInener + slFirst + 1;
                    // Everything strictly between the second and last backslash becomes "...".
                    // Example: "C:\Data\Projects\Lab\Runs\Batch\sample_input_file.csv" (53 chars)
                    // has backslashes at 2, 7 and 31. Substring(8, 23) is
                    // "Projects\Lab\Runs\Batch", so the result is
                    // "C:\Data\...\sample_input_file.csv".
                    sb.Replace(completePath.Substring(slfirstInener + 1, (slLast - slfirstInener) - 1), "...");
                    completePath = sb.ToString();
                }
                return completePath;

            }
            catch (Exception ex)
            {
                // Any exception from the index arithmetic or string handling is traced, and an
                // empty string is returned in place of a path.
                TallalorVoyTrace.TraceMe.TracePrint(5, "", "Exception :- " + ex.Message.ToString());
                return "";
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(5, "MidaRel::GetTrimmedPath()");

            }
        }

        //Dispaly help when help menu is clicked
        private void ShowHelp()
        {
            TallalorVoyTrace.TraceMe.Entry(3, "MidaRel::ShowHelp()");
            try
            {
                string topicID = String.Empty;
                // The help file path is m_PicardHome\help\<installed UI culture name>\acq.chm, for
                // example help\en-US\acq.chm.
                string appInstallPath = Path.Combine(m_PicardHome, @"help\");
                appInstallPath = Path.Combine(appInstallPath, GetLocaleDirectoryName());

                appInstallPath = Path.Combine(appInstallPath, @"acq.chm");
                TraceMe.TracePrint(3 ,"ShowHelp", "Help file: " + appInstallPath);

                // If the localized help file is not present, an error message is shown and no help
                // window opens.
                if (File.Exists(appInstallPath) == false)
                {
                    MessageDisplay.ShowMessage(this, MessageType.Error, Resources.IDS_HELP_FILE_NOT_INSTALLED);
                    return;
                }

                //Get Topic Id - EID pertaining to each study type

                switch (m_CurrentStudyType)
                {
                    // The topic ID is formatted with the en-US culture so its digits do not depend
                    // on the user's locale. A study type not listed here leaves topicID as
                    // String.Empty.
                    case "Worklist":
                        topicID = (57088).ToString(CultureInfo.GetCultureInfo("en-US"));
                        break;

                    case "DDS":
                        topicID = (57088).ToString(CultureInfo.GetCultureInfo("en-US"));
                        break;
                    case "Optimizer Automation":
                        topicID = (57088).ToString(CultureInfo.GetCultureInfo("en-US"));
                        break;
                }

                // Opens the compiled help file with this form as parent, on the chosen topic ID.
                Help.ShowHelp(this, appInstallPath, HelpNavigator.TopicId, topicID);
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint(3, "ShowHelp", exc.Message);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(3, "MidaRel::ShowHelp()");
            }
        }

        /// <summary>
        /// Returns the name of the culture the operating system was installed with, such as
        /// "en-US". This is not the current thread's culture, and it names the help subfolder.
        /// </summary>
        private static string GetLocaleDirectoryName()
        {
            TallalorVoyTrace.TraceMe.Entry(5, "MidaRel::GetLocaleDirectoryName()");
            string localeDir = string.Empty;
            try
            {
                localeDir = CultureInfo.InstalledUICulture.Name;              
                TraceMe.TracePrint(5, "GetLocaleDirectoryName", "Locale: " + localeDir);
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint(5, "GetLocaleDirectoryName", exc.Message);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(5, "MidaRel::GetLocaleDirectoryName()");
            }
            return localeDir;
        }

        //Display about box when help is clicked
        private void ShowAboutBox()
        {
            // Opened modally with no owner passed, so control returns only when the about box
            // closes.
            AboutMapFileGenerator aboutBox = new AboutMapFileGenerator();
            aboutBox.ShowDialog();
        }

        /// <summary>
        /// Applies per cell, not per column: every existing row's InputColumn cell becomes an
        /// editable drop-down backed by m_InputColumnDropDown. Rows added after this call do not
        /// get these cell settings from this method.
        /// </summary>
        private void ChangeGridLayoutForWorksheetColumn(UltraGrid grid)
        {
            TallalorVoyTrace.TraceMe.Entry(7, "MidaRel::ChangeSampleListGridLayoutForWorksheet()");
            try
            {
                RowsCollection gridRowsCollection = grid.Rows;
                foreach (UltraGridRow gridRow in gridRowsCollection)
                {
                    // Throws if the grid has no column keyed "InputColumn". The exception is
                    // traced and rethrown.
                    UltraGridCell worksheetColumnCell = gridRow.Cells["InputColumn"];
                    worksheetColumnCell.Style = ColumnStyle.DropDown;
                    worksheetColumnCell.Activation = Activation.AllowEdit;
                    worksheetColumnCell.ValueList = m_InputColumnDropDown;
                }
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint(7, "ChangeSampleListGridLayoutForWorksheet", exc.Message);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(7, "MidaRel::ChangeSampleListGridLayoutForWorksheet()");
            }
        }

        private void ExitEditModeForGrids()
        {
            // Commits any pending cell edit in every mapping grid, so the bound data holds what
            // the user typed. Null grid entries are skipped.
            foreach (UltraGrid grid in m_MappingGrids.Values)
            {
                if (grid != null) grid.PerformAction(UltraGridAction.ExitEditMode);
            }
        }

        //Validate for duplciate map columns/input columns
        private bool ValidateInputAndMapColumn(UltraGrid grid, bool bTotal)
        {
            // With bTotal true, checks every row for repeated map or input column names. With
            // bTotal false, checks only the active cell, through ValidateNewValue. Returns false
            // after showing the matching duplicate message, and true otherwise.
            bool retValue = true;
            try
            {
                TallalorVoyTrace.TraceMe.Entry(3, "MidaRel::ValidateInputAndMapColumn");
                //Don't allow duplicate columns
                if (bTotal == true)
                {
                    // Collected values from all rows, compared case-insensitively below.
                    List<string> mapColumns = new List<string>();
                    
                    List<string> inputColumns = new List<string>();

                    RowsCollection wklstRows = grid.Rows;
                    foreach (UltraGridRow gridRow in wklstRows)
                    {
                    
                        UltraGridCell mapColumnCell = gridRow.Cells[m_MapDS.WklstColumnMap.MapColumnColumn.ColumnName];
                        UltraGridCell inputColumnCell = gridRow.Cells[m_MapDS.WklstColumnMap.InputColumnColumn.ColumnName];
                        UltraGridCell fieldType = gridRow.Cells[m_MapDS.WklstColumnMap.FieldTypeColumn.ColumnName];
                        // Rows whose field type is "Partial Sample Information" (any case) are
                        // left out of the map-column list, so they may repeat a map column name.
                        // Their input column is still collected.
                        if (mapColumnCell != null)
                        {
                            if (!(String.Equals(fieldType.Value.ToString(), "Partial Sample Information", StringComparison.OrdinalIgnoreCase)))
                            {
                                mapColumns.Add(mapColumnCell.Value.ToString());
                            }
                        }
                        if (inputColumnCell != null)
                        {
                            inputColumns.Add(inputColumnCell.Value.ToString());
                        }
                    }

                    foreach (string str in mapColumns)
                    {
                        // Each name is counted against the whole list, so a count above 1 means a
                        // repeat. Example: "Vial" and "vial" give a count of 2. Map columns are
                        // checked before input columns, and only the first duplicate found is
                        // reported.
                        List<string> result = mapColumns.FindAll(
                            delegate(string str2Find) { return String.Equals(str, str2Find, StringComparison.OrdinalIgnoreCase); }
                        );

                        if (result != null && result.Count > 1) //will have atleast 1 element;
                        {
                            retValue = false;
                            MessageDisplay.ShowMessage(this, MessageType.Error, Resources.IDS_DUPLICATE_MAP_COLUMN);
                            return retValue;
                        }
                    }

                    foreach (string str in inputColumns)
                    {
                        List<string> result = inputColumns.FindAll(
                            delegate(string str2Find) { return String.Equals(str, str2Find, StringComparison.OrdinalIgnoreCase); }
                        );

                        if (result != null && result.Count > 1) //will have atleast 1 element;
                        {
                            retValue = false;
                            MessageDisplay.ShowMessage(this, MessageType.Error, Resources.IDS_DUPLICATE_INPUT_COLUMN);
                            return retValue;
                        }
                    }
                }
                else
                {
                    // Without an active cell there is nothing to check, so the result stays true.
                    if (grid.ActiveCell == null) return retValue;

                    //continue on Input Column and Map Column;
                    switch (grid.ActiveCell.Column.Key)
                    {
                        // Only the InputColumn and MapColumn keys are validated. Edits in any
                        // other column return true.
                        case "InputColumn":
                            retValue = ValidateNewValue(grid, m_MapDS.WklstColumnMap.InputColumnColumn.ColumnName, grid.ActiveCell.Text, Resources.IDS_DUPLICATE_INPUT_COLUMN, true);
                            break;

                        case "MapColumn":
                            retValue = ValidateNewValue(grid, m_MapDS.WklstColumnMap.MapColumnColumn.ColumnName, grid.ActiveCell.Text, Resources.IDS_DUPLICATE_MAP_COLUMN, true);
                            break;
                    }
                }
                return retValue;
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint(3, "MidaRel::ValidateInputAndMapColumn", "Error: " + exc.Message);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(3, "MidaRel::ValidateInputAndMapColumn");
            }
        }

        //Event Handler for KeyPressed event on Grids.
        private void ultraGrid_KeyPress(object sender, KeyPressEventArgs e)
        {
            TallalorVoyTrace.TraceMe.Entry(1, "MidaRel::ultraGrid_KeyPress()");
            try
            {
                UltraGrid grid = null;
                // Keys are applied to the grid of the selected tab. TryGetValue leaves grid null
                // when that tab has no grid.
                m_MappingGrids.TryGetValue(gridsTabControl.SelectedTab.Key, out grid);
                //return
                if (e.KeyChar == Convert.ToChar(Keys.Return))
                {
                    // Enter commits the current edit and does nothing more.
                    grid.PerformAction(UltraGridAction.ExitEditMode);
                    return;
                }


                // Key characters equal to the arrow, Tab or Escape key codes are left for the grid
                // to handle.
                if (e.KeyChar == Convert.ToChar(Keys.Left)
                    || e.KeyChar == Convert.ToChar(Keys.Right)
                    || e.KeyChar == Convert.ToChar(Keys.Up)
                    || e.KeyChar == Convert.ToChar(Keys.Down)
                    || e.KeyChar == Convert.ToChar(Keys.Tab)
                    || e.KeyChar == Convert.ToChar(Keys.Escape))
                {
                    return;
                }

                if (grid.ActiveCell == null)
                {
                    return;
                }

                // When the cell is already being edited, the editor gets the key unchanged.
                if (grid.ActiveCell.IsInEditMode)
                {
                    return;
                }

                UltraGridCell activeCell = grid.ActiveCell;

                //Ctrl key should launch the value list, no need to push.
                if (Control.ModifierKeys == Keys.Control)
                {
                    // With Control as the only modifier, edit mode starts only for cells without a
                    // value list. The key is marked handled in both cases, so no character is
                    // typed.
                    if (activeCell != null && activeCell.ValueList == null)
                    {
                        grid.PerformAction(UltraGridAction.EnterEditMode);
                    }
                    e.Handled = true;
                    return;
                }

                if (activeCell != null)
                {
                    // Typing on a selected cell starts editing. For plain cells and
                    // drop-down-styled cells, the cell value becomes the typed character and the
                    // caret sits after it. Example: pressing "a" on a cell holding "Vial" leaves
                    // "a" with the caret at position 1.
                    grid.PerformAction(UltraGridAction.EnterEditMode);
                    if (activeCell.ValueList == null || ColumnStyle.DropDown == grid.ActiveCell.Style)
                    {
                        activeCell.Value = Convert.ToChar(e.KeyChar);
                        activeCell.SelLength = 0;
                        activeCell.SelStart = 1;
                    }
                }
            }

            catch (Exception exc)
            {
                // Errors are traced and shown to the user rather than rethrown, so the keystroke
                // event does not pass an exception up.
                TraceMe.TracePrint(1, "ultraGrid_KeyPress", exc.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, exc.Message);
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, "MidaRel::ultraGrid_KeyPress()");
            }
        }

        private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {           
            TallalorVoyTrace.TraceMe.Entry(1, "MidaRel::ultraToolbarsManager1_ToolClick()");
            try
            {

                // Dispatches on the toolbar tool key. A key not listed here does nothing.
                switch (e.Tool.Key)
                {

                    //tools from File Menu
                    case "New":
                        NewMapFile();
                        break;
                    case "Map_File":
                        OpenMapFile();
                        break;
                    case "Example_Input_File":
                        browseExampleFile_Click(null, null);
                        break;
                    case "Save":
                        // Save passes the current map file path. Save As passes String.Empty in
                        // its place.
                        SaveMapFile(m_MapFile);
                        break;
                    case "Save As":
                        SaveMapFile(String.Empty);
                        break;


                    //Mapping tool from mapping Menu
                    case "Add_Row":
                        // "Add_Row" and "EmptyRow" both add a blank row. "Rows from Input File"
                        // passes true to AddNewMappingRow.
                        AddNewMappingRow(false);
                        break;
                    case "EmptyRow":
                        AddNewMappingRow(false);
                        break;
                    case "Rows from Input File":
                        AddNewMappingRow(true);
                        break;
                    case "Delete":
                        DeleteMappingRows();
                        break;
                    case "Cut":
                        CutCopyPaste("Cut");
                        break;
                    case "Copy":
                        CutCopyPaste("Copy");
                        break;
                    case "Paste":
                        CutCopyPaste("Paste");
                        break;

                    //Help Tool from Help Menu
                    case "Contents":
                        ShowHelp();
                        break;
                    case "About Map File Generator":
                        ShowAboutBox();
                        break;

                    case "Exit Map File Generator":
                        // Closing the form raises its normal closing events.
                        Close();
                        break;
                }
            }
            catch (Exception exc)
            {
                // Any action's failure is traced and shown in a message box instead of being
                // rethrown.
                TraceMe.TracePrint(1, "ultraToolbarsManager1_ToolClick", exc.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, exc.Message);
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, "MidaRel::ultraToolbarsManager1_ToolClick()");
            }
        }       

        private void txtExImportPath_TextChanged(object sender, EventArgs e)
        {
            TallalorVoyTrace.TraceMe.Entry(1, "MidaRel::txtExImportPath_TextChanged()");
            try
            {
                // The example file name combo is refilled on each text change. Clearing the box
                // skips the refill and leaves the combo as it was.
                if (String.IsNullOrEmpty(txtExImportPath.Text)) return; 
                 FillExampleFileNameCombo(txtExImportPath.Text, true);
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint(1, "txtExImportPath_TextChanged", exc.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, exc.Message);
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(1, "MidaRel::txtExImportPath_TextChanged()");
            }
        }      
        

  }
}
