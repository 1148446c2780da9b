/*
 * Shared static helpers for the optimizer: text constants for polarity, parameters, exclusion
 * types, project types and schema paths, plus utilities for parsing and joining delimited text,
 * checking lists for duplicate values or rows, filling DataTable column defaults, walking and
 * styling the grid's bands, columns and rows, mapping project-type text to OPTIMIZER_APPMODE,
 * parsing shortcut keys, and computing a formula's monoisotopic mass through MSCalculator. The
 * class holds only one piece of mutable state, the private list of fast-scan m/z steps, which its
 * static constructor fills. The grid helpers build on each other: column listing feeds the
 * appearance, caption and column-order helpers, and row listing recurses through each row's
 * siblings and children. Most methods catch their own exceptions and return an empty or false
 * result instead of throwing.
 */
using System;
using System.Text;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Agilent.MassSpectrometry.Optimator.Shared;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.Optimator.Shared
{
    public static class SharedGlobals
    {
        #region Members

        public const string POLARITY_NEGATIVE = "Negative";
        public const string POLARITY_POSITIVE = "Positive";
        public const string POLARITY_BOTH     = "Both";

        public const string String_MassCutOff		   = "MassCutOff";
        public const string String_FragRange		   = "FragRange";
        public const string String_CeRange             = "CERange";
        public const string String_DwellTime		   = "DwellTime";
        public const String String_CellAccelV          = "CellAcceleratorVoltage";

        public const string EXCLUSIONTYPE_NEUTRALLOSSES		           = "NeutralLosses";
        public const string EXCLUSIONTYPE_PRECURSORION_MZ 	           = "PrecursorIonMz";
        public const string EXCLUSIONTYPE_PRODUCTION_MZ 			   = "ProductIonMz";
        public const string EXCLUSIONTYPE_PRECURSORION_ABUNDANCE 	   = "PrecursorIonAbd";
        public const string EXCLUSIONTYPE_PRODUCTION_ABUNDANCE 		   = "ProductIonAbd";

        public const string GRID_SUMMARUVIEW_METHODROW_SELECTOR 	   = "MethodRowSelector";
        public const string GRID_SUMMARUVIEW_PRODUCTIONROW_SELECTOR    = "ProdIonRowSelector";

        public const string PROJECTTYPE_PEPTIDE						   = "Peptide";
        public const string PROJECTTYPE_NONE                           = "None";
        public const string PROJECTTYPE_STUDY                          = "Study";

        public const string XMLINPUT_FROM_STUDY                        = "StudySystem";
        public const string XMLINPUT_FROM_OPTIMATORUI                  = "OptimatorUI";

        public const string OPTIMIZER_INPUT_SCHEMA                     = "Schemas\\QQQ\\Optimizer\\OptimizationInfo.xsd";
        public const string OPTIMIZER_SCHEMA_COMPOUNDLIST              = "Schemas\\QQQ\\Optimizer\\CompoundList.xsd";
        public const string OPTIMIZER_SCHEMA_METHODINFO                = "Schemas\\QQQ\\Optimizer\\MethodInfo.xsd";

        public const int MASS_DECIMALPRECISION                         = 2;

        /// <summary>
        /// Shared backing list for MzStepSizeForFastScanMethod; it is filled once in the static
        /// constructor and never handed out directly.
        /// </summary>
        private static readonly List<float> m_fastScanMethodMzSteps = new List<float>();

        #endregion

        #region Properties

        static SharedGlobals()
        {
            // Runs once, before the first use of any static member, so the property always sees
            // both steps, 0.15 and then 0.2.
            m_fastScanMethodMzSteps.Add(0.15f);
            m_fastScanMethodMzSteps.Add(0.2f);
        }

        static public List<float> MzStepSizeForFastScanMethod
        {
            get
            {
                // Returns a new copy on every call, so a caller that adds, removes or sorts
                // entries cannot change the steps other callers get.
                return new List<float>(m_fastScanMethodMzSteps);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// True only when the text of the value parses as an Int32 under the current culture, so
        /// "3.0" gives false, and so does "2147483648" because it overflows.
        /// </summary>
        static public bool IsInterger(object valueInput)
        {
            int numberIfInputIntger = 0;

            return int.TryParse(valueInput.ToString(), out numberIfInputIntger);
        }

        static public bool IsRealNumber(object valueInput)
        {
            decimal numberIfInputReal = 0;

            // Uses decimal.TryParse with its default number style, which accepts signs, a decimal
            // point and group separators but not exponents, so "1e5" gives false.
            return decimal.TryParse(valueInput.ToString(), out numberIfInputReal);
        }

        /// <summary>
        /// Gives each non-nullable column that has no default yet a default suited to its type, so
        /// rows added to the table later do not fail for missing values.
        /// </summary>
        static public void AssignDefaultValues(ref DataView dataView)
        {
            try
            {
                int columnCount = 0;

                if (null ==  dataView)
                {
                    return;
                }
                columnCount = dataView.Table.Columns.Count;

                for (int counter = 0; counter < columnCount; counter++)
                {
                    // A column without a default holds DBNull, whose text is empty; a column that
                    // already has a default, or that allows nulls, is left alone.
                    if (string.IsNullOrEmpty(dataView.Table.Columns[counter].DefaultValue.ToString()) 
                        && dataView.Table.Columns[counter].AllowDBNull == false)
                    {
                        switch(dataView.Table.Columns[counter].DataType.ToString())
                        {
                            case "System.String":
                                dataView.Table.Columns[counter].DefaultValue = "";
                                break;
                            case "System.Int16":
                            case "System.Int32":
                            case "System.Int64":
                            case "System.Decimal":
                                // The string "0" is converted by DataColumn to the column's own
                                // type, so an Int32 column gets 0 and a Decimal column gets 0m;
                                // other types, such as Double, fall through the switch unchanged.
                                dataView.Table.Columns[counter].DefaultValue = "0";
                                break;
                            case "System.Boolean":
                                dataView.Table.Columns[counter].DefaultValue = "false";
                                break;
                            case "System.DateTime":
                                dataView.Table.Columns[counter].DefaultValue = DateTime.MinValue;
                                break;
                        }
                    }
                }
            }
            catch(Exception eX)
            {
                // An exception stops the loop; columns handled before it keep their new defaults.
                Console.WriteLine("Exception in Globals.AssignDefaultValues(): " + eX.Message);
            } //End of Try-Catch block
        }
        
        static public bool IsObjectNullOrEmpty(object valueInput)
        {
            // Whitespace is not treated as empty: "  " gives false, while null, DBNull and "" give
            // true.
            if (null == valueInput || valueInput == System.DBNull.Value || string.IsNullOrEmpty(valueInput.ToString()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Collects columns band by band, in each band's column order; with bOnlyVisibleColumns
        /// set, hidden columns are left out.
        /// </summary>
        static public List<UltraGridColumn> GetAllCoulumnsInAllBand(ref UltraGrid grid, bool bOnlyVisibleColumns)
        {
            List<UltraGridColumn> ultraColumnList = new List<UltraGridColumn>();

            try
            {
                if (null == grid)
                {
                    return ultraColumnList;
                }
                ultraColumnList.Clear();

                for (int bandCount = grid.DisplayLayout.Bands.Count,bandIndex = 0; bandIndex < bandCount; bandIndex++)
                {
                    foreach (UltraGridColumn ultraColumn in grid.DisplayLayout.Bands[bandIndex].Columns)
                    {
                        if (bOnlyVisibleColumns)
                        {
                            if(!ultraColumn.Hidden)
                            {
                                ultraColumnList.Add(ultraColumn);
                            }
                        }
                        else
                        {
                            ultraColumnList.Add(ultraColumn);
                        }
                    }
                }
            }
            catch (Exception eX)
            {
                // An exception here returns whatever columns were collected before it.
                Console.WriteLine(eX.Message);
            }
            return ultraColumnList;
        }

        /// <summary>
        /// Splits trimmed text on one delimiter and drops empty tokens; the tokens themselves are
        /// not trimmed, so " a, b " with ',' gives "a" and " b".
        /// </summary>
        static public List<string> SplitString(string planeList, char delimiterChar)
        {
            List<string> elements = new List<string>();
            try
            {
                // Null, empty or all-whitespace input yields an empty list rather than one empty
                // token.
                if (string.IsNullOrEmpty(planeList) || string.IsNullOrEmpty(planeList.Trim()))
                {
                    return elements;
                }
                planeList = planeList.Trim();

                string[] tokens = planeList.Split(new char[] { delimiterChar }, StringSplitOptions.RemoveEmptyEntries);

                for (int length = tokens.Length, counter = 0; counter < length; counter++)
                {
                    if (string.IsNullOrEmpty(tokens[counter]))
                    {
                        continue;
                    }
                    elements.Add(tokens[counter]);
                }
            }
            catch (Exception)
            {
            }
            return elements;
        }

        /// <summary>
        /// Same split as the two-argument overload, but when bRemoveDuplicate is set a repeated
        /// token is kept only at its first place, so "a,b,a" gives "a" and "b"; matching is exact
        /// and case-sensitive.
        /// </summary>
        static public List<string> SplitString(string planeList, char delimiterChar, bool bRemoveDuplicate)
        {
            if (!bRemoveDuplicate)
            {
                return SplitString(planeList, delimiterChar);
            }

            List<string> elements = new List<string>();
            try
            {
                if (string.IsNullOrEmpty(planeList) || string.IsNullOrEmpty(planeList.Trim()))
                {
                    return elements;
                }
                planeList = planeList.Trim();

                string[] tokens = planeList.Split(new char[] { delimiterChar }, StringSplitOptions.RemoveEmptyEntries);

                for (int length = tokens.Length, counter = 0; counter < length; counter++)
                {
                    if (string.IsNullOrEmpty(tokens[counter]))
                    {
                        continue;
                    }

                    // A linear search over the tokens kept so far; the order of first appearance
                    // is preserved.
                    if (elements.Contains(tokens[counter]))
                    {
                        continue;
                    }
                    elements.Add(tokens[counter]);
                }
            }
            catch (Exception)
            {
            }
            return elements;
        }

        /// <summary>
        /// Gathers the distinct, trimmed tokens found in one column across every row of the table
        /// and returns them sorted.
        /// </summary>
        static public List<string> SplitValues(DataTable dtTable, string column, char delimiter, bool bIgnoreCase)
        {
            List<string> splittedItems = new List<string>();
            
            try
            {
                char[] chDelimiter = new char[] { delimiter };
                string splittedItem = string.Empty;

                // A null table, an empty column name or a column the table lacks gives an empty
                // list rather than an exception.
                if (null == dtTable || string.IsNullOrEmpty(column) || !dtTable.Columns.Contains(column))
                {
                    return splittedItems;
                }

                // Rows and tokens are read from last to first; with bIgnoreCase set, the spelling
                // kept for a value is the one met first in that order.
                for (int rowCount = dtTable.Rows.Count - 1; rowCount >= 0; rowCount--)
                {
                    string[] values = dtTable.Rows[rowCount][column].ToString().Split(chDelimiter, StringSplitOptions.RemoveEmptyEntries);

                    for (int valueCount = values.Length - 1; valueCount >= 0; valueCount--)
                    {
                        splittedItem = values[valueCount].Trim();
                        if (string.IsNullOrEmpty(splittedItem))
                        {
                            continue;
                        }

                        // Example with ';' and bIgnoreCase true: rows "a;B" and "b;c" give c, b,
                        // then a (B is skipped as a match of b), and sorting yields a, b, c.
                        if (IsListContainsValue(ref splittedItems, splittedItem, bIgnoreCase))
                        {
                            continue;
                        }
                        splittedItems.Add(splittedItem);
                    }
                }
                splittedItems.Sort();
            }
            catch (Exception)
            {
            }
            return splittedItems;
        }

        /// <summary>
        /// Searches a string list with string.Compare, case-insensitive when bIgnoreCase is set; a
        /// null list or a null or empty value gives false, even if the list holds "".
        /// </summary>
        static public bool IsListContainsValue(ref List<string> list, string value, bool bIgnoreCase)
        {
            if (null == list || string.IsNullOrEmpty(value))
            {
                return false;
            }
            
            return (null != list.Find(delegate(string str) { return 0 == string.Compare(str, value, bIgnoreCase);}));
        }

        /// <summary>
        /// True when some row in the list matches dataRow on every named column, each compared as
        /// its text with case-sensitive string.Compare.
        /// </summary>
        static public bool IsListContainsValue(ref List<DataRow> list, DataRow dataRow, List<string> columnsToCompare)
        {
            try
            {
                // An empty column list gives false rather than matching every row.
                if (null == list || null == dataRow
                    || null == columnsToCompare || columnsToCompare.Count <= 0)
                {
                    return false;
                }

                return (null != list.Find(delegate(DataRow dataRowInList)
                {
                    foreach (string columnName in columnsToCompare)
                    {
                        if (string.Compare(dataRowInList[columnName].ToString(), dataRow[columnName].ToString(), false) != 0)
                        {
                            return false;
                        }
                    }
                    return true;
                }));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Same match as the DataRow overload, for rows taken from a DataView.
        /// </summary>
        static public bool IsListContainsValue(ref List<DataRowView> list, DataRowView dataRow, List<string> columnsToCompare)
        {
            try
            {
                if (null == list || null == dataRow
                    || null == columnsToCompare || columnsToCompare.Count <= 0)
                {
                    return false;
                }

                return (null != list.Find(delegate(DataRowView dataRowInList)
                {
                    foreach (string columnName in columnsToCompare)
                    {
                        if (string.Compare(dataRowInList[columnName].ToString(), dataRow[columnName].ToString(), false) != 0)
                        {
                            return false;
                        }
                    }
                    return true;
                }));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Like the DataRow overload, but when valueDifferenceTobeIgnore is positive, Int32,
        /// Decimal and Double columns match if their values differ by less than that amount.
        /// </summary>
        static public bool IsListContainsValue(ref List<DataRow> list, DataRow dataRow, List<string> columnsToCompare, decimal valueDifferenceTobeIgnore)
        {
            try
            {
                if (null == list || null == dataRow || null == columnsToCompare || columnsToCompare.Count <= 0)
                {
                    return false;
                }

                return (null != list.Find(delegate(DataRow dataRowInList)
                {
                    decimal dt1 = 0;
                    decimal dt2 = 0;
                    foreach (string columnName in columnsToCompare)
                    {
                        // The column type is taken from dataRow's table, and other types, or a
                        // tolerance of zero or less, fall back to comparing text.
                        if (valueDifferenceTobeIgnore > 0
                            && (dataRow.Table.Columns[columnName].DataType == typeof(int)
                            || dataRow.Table.Columns[columnName].DataType == typeof(decimal)
                            || dataRow.Table.Columns[columnName].DataType == typeof(double)))
                        {
                            // Text that does not parse leaves the value at 0, so two unparsable
                            // cells compare as equal.
                            decimal.TryParse(dataRow[columnName].ToString(), out dt1);
                            decimal.TryParse(dataRowInList[columnName].ToString(), out dt2);
                            // Example with a tolerance of 0.01: 500.123 and 500.129 differ by
                            // 0.006 and match, while 500.12 and 500.13 differ by exactly 0.01 and
                            // do not.
                            if (Math.Abs(dt1 - dt2) < valueDifferenceTobeIgnore)
                            {
                                continue;
                            }
                            return false;
                        }
                        if (string.Compare(dataRowInList[columnName].ToString(), dataRow[columnName].ToString(), false) != 0)
                        {
                            return false;
                        }
                    }
                    return true;
                }));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Shortens text so it fits within the control's size using its font, and returns the
        /// possibly shortened text; a null control or empty text comes back unchanged.
        /// </summary>
        static public string EllipsisText(string text, Control control, TextFormatFlags textFormat)
        {
            if (string.IsNullOrEmpty(text) || null == control)
            {
                return text;
            }
            // TextFormatFlags.ModifyString makes MeasureText write the shortened result into the
            // string it is given, so it works on a new copy and leaves the caller's string as it
            // was.
            string ellipsisText = new string(text.ToCharArray());

            TextRenderer.MeasureText(ellipsisText, control.Font, new System.Drawing.Size(control.Width, control.Height),
                                                                        TextFormatFlags.ModifyString | textFormat);
            return ellipsisText;
        }

        /// <summary>
        /// Returns every row of the grid, from all bands, in depth-first order: each row comes
        /// right before its descendants.
        /// </summary>
        static public List<UltraGridRow> GetAllRowsFromAllBands(ref UltraGrid ultraGrid)
        {
            List<UltraGridRow> ultraRowList = new List<UltraGridRow>();

            try
            {
                if (null == ultraGrid)
                {
                    return ultraRowList;
                }
                // Starts from the first top-level row; GetParallelAndItsChildRows then covers that
                // row's whole sibling collection.
                GetParallelAndItsChildRows(ultraGrid.GetRow(ChildRow.First), ref ultraRowList);
            }
            catch (Exception)
            {
            }
            return ultraRowList;
        }

        /// <summary>
        /// Adds every row in the same collection as row, and after each one recurses into that
        /// row's child rows, so the whole subtree under those siblings ends up in rowList.
        /// </summary>
        static public void GetParallelAndItsChildRows(UltraGridRow row, ref List<UltraGridRow> rowList)
        {
            try
            {
                if (null == row)
                {
                    return;
                }
                // ParentCollection holds row and all its siblings, so the position of row within
                // that collection makes no difference.
                foreach (UltraGridRow gridRow in row.ParentCollection)
                {
                    //Row already exists in the list. So this method has added this row and its childs. 
                    if (rowList.Contains(gridRow)) 
                    {
                        continue;
                    }
                    else
                    {
                        rowList.Add(gridRow);
                    }
                    // The first child row stands for the child collection; a row with no children
                    // gives null, which the null check at the top ends.
                    GetParallelAndItsChildRows(gridRow.GetChild(ChildRow.First), ref rowList);
                }
            }
            catch (Exception eX)
            {
                Console.WriteLine("Exception in SharedGlobals.GetParallelAndItsChildRows(): " + eX.Message);
            }
        }

        /// <summary>
        /// Replaces rowList's contents with all descendants of row, leaving out row itself.
        /// </summary>
        static public void GetChildRows(UltraGridRow row, ref List<UltraGridRow> rowList)
        {
            try
            {
                rowList.Clear();
                // A null row makes GetChild throw, which is caught and leaves rowList empty after
                // the Clear above.
                GetParallelAndItsChildRows(row.GetChild(ChildRow.First), ref rowList);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Centres every column's cell text vertically, hidden columns included, and aligns text by
        /// data type.
        /// </summary>
        static public void SetDefaultGridAppearace(ref UltraGrid grid)
        {
            try
            {
                if (null == grid)
                {
                    return;
                }
                
                List<UltraGridColumn> ultraColumnList = GetAllCoulumnsInAllBand(ref grid, false);
                for (int colCount = ultraColumnList.Count - 1; colCount >= 0; colCount--)
                {
                    ultraColumnList[colCount].CellAppearance.TextVAlign = Infragistics.Win.VAlign.Middle;
                    // String, DateTime and Boolean columns are left-aligned; every other type,
                    // such as numbers, is right-aligned.
                    if (ultraColumnList[colCount].DataType == typeof(string) 
                        || ultraColumnList[colCount].DataType == typeof(DateTime)
                        || ultraColumnList[colCount].DataType == typeof(bool))
                    {
                        ultraColumnList[colCount].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Left;
                    }
                    else
                    {
                        ultraColumnList[colCount].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                    }
                }
                return;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets the header caption of each column whose key is in the map, matching keys exactly;
        /// columns without an entry keep their caption.
        /// </summary>
        static public void ChangeHeaderNameOfGridcolumns(ref UltraGrid ultraGrid, Dictionary<string, String> mapColKeyVsColCaption)
        {
            try
            {
                List<UltraGridColumn> ultraColumnList = GetAllCoulumnsInAllBand(ref ultraGrid, false);

                for (int colCount = ultraColumnList.Count - 1; colCount >= 0; colCount--)
                {
                    if (mapColKeyVsColCaption.ContainsKey(ultraColumnList[colCount].Key))
                    {
                        ultraColumnList[colCount].Header.Caption = mapColKeyVsColCaption[ultraColumnList[colCount].Key];
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Joins the trimmed, non-blank entries with the separator, and optionally sorts them
        /// first; null or empty input gives an empty string.
        /// </summary>
        static public string GetCharSeparatedString(List<string> list, char seperator, bool bSorted)
        {
            if (null == list || list.Count <= 0)
            {
                return string.Empty;
            }

            if (bSorted)
            {
                // Sorting a copy leaves the caller's list in its own order.
                List<string> sortedList = new List<string>();
                sortedList.AddRange(list);
                sortedList.Sort();

                list = sortedList;
            }

            StringBuilder newString = new StringBuilder();

            for (int index = list.Count, counter = 0; counter < index; counter++)
            {
                // Example with ',': " x", "" and "y" give "x,y"; the empty entry is skipped and
                // the trailing separator is trimmed off.
                if (string.IsNullOrEmpty(list[counter].Trim()))
                {
                    continue;
                }
                newString.Append(list[counter].Trim());
                newString.Append(seperator.ToString());
            }
            return newString.ToString().TrimEnd(new char[] { seperator });
        }

        static public OPTIMIZER_APPMODE GetProjectType(string projectType)
        {
            // Matching ignores case, so "peptide" gives PEPTIDE; every other text, including
            // PROJECTTYPE_STUDY, gives NONE.
            if (0 == string.Compare(projectType, PROJECTTYPE_PEPTIDE,true))
            {
                return OPTIMIZER_APPMODE.PEPTIDE;
            }
            return OPTIMIZER_APPMODE.NONE;
        }

        /// <summary>
        /// Reverse mapping: any mode other than PEPTIDE gives "None", so "Study" read through the
        /// other overload comes back as "None".
        /// </summary>
        static public string GetProjectType(OPTIMIZER_APPMODE projectType)
        {
            switch (projectType)
            {
                case OPTIMIZER_APPMODE.PEPTIDE:
                    return PROJECTTYPE_PEPTIDE;
                default:
                    return PROJECTTYPE_NONE;
            }
        }

        /// <summary>
        /// Builds a Keys value by OR-ing together the parts of a '+'-separated name such as
        /// "Shift+Control+A", which gives Keys.Shift | Keys.Control | Keys.A.
        /// </summary>
        static public Keys GetShortcutKey(string keysInString)
        {
            try
            {
                if (string.IsNullOrEmpty(keysInString))
                {
                    return Keys.None;
                }
                
                Keys shortcutKeys = Keys.None;

                string[] keyCombination = keysInString.Split("+".ToCharArray()); //Can be shift + control + A
                
                foreach (string key in keyCombination)
                {
                    try
                    {
                        // Parts are matched to Keys member names ignoring case; a part that is not
                        // a member name, including the empty part in "Control++", is skipped, so
                        // the other parts still count.
                        shortcutKeys = shortcutKeys | (Keys)Enum.Parse(typeof(Keys), key, true);
                    }
                    catch (Exception)
                    {
                    }
                }
                return shortcutKeys;
            }
            catch (Exception)
            {
            }
            return Keys.None;
        }

        /// <summary>
        /// Returns the keys of the visible columns as a comma-separated list, ordered by band and
        /// then by the header's visible position.
        /// </summary>
        static public string GetGridColumnSequence(ref UltraGrid grid)
        {
            if (null == grid)
            {
                return string.Empty;
            }

            try
            {
                SortedDictionary<int, string> sortedList = new SortedDictionary<int, string>();
                List<UltraGridColumn> ultraColumnList = GetAllCoulumnsInAllBand(ref grid, true);
                int keyForSorting = 0;
                foreach (UltraGridColumn ugc in ultraColumnList)
                {
                    if (ugc.Hidden)
                    {
                        continue;
                    }
                    // Example: band 0, position 3 gives 103, and band 1, position 0 gives 200, so
                    // every column of an earlier band comes first; two columns that produce the
                    // same key make Add throw, and the method then returns an empty string.
                    keyForSorting = (ugc.Band.Index + 1)*100 + ugc.Header.VisiblePosition;
                    sortedList.Add(keyForSorting,ugc.Key);
                }

                StringBuilder sb = new StringBuilder("");
                
                foreach (KeyValuePair<int, string> keyValue in sortedList)
                {
                    sb.Append(keyValue.Value + ",");
                }
                return sb.ToString().TrimEnd(",".ToCharArray());
            }
            catch (Exception eX)
            {
                Console.WriteLine(eX.Message);
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the formula's monoisotopic mass from MSCalculator, rounded to roundingPrecision
        /// digits, with a leading '-' giving a negative mass and a leading '+' ignored.
        /// </summary>
        public static double CalculateMass(string formula, int roundingPrecision)
        {
            try 
	        {
                formula = formula.Trim();
                char signChar = '\0';

                if (formula.Length > 0 && (formula[0] == '+' || formula[0] == '-'))
                {
                    signChar = formula[0];
                    // TrimStart removes every leading copy of the sign, so "--H2O" is read as
                    // "H2O" with a minus sign.
                    formula = formula.TrimStart(signChar);
                }

                // An empty formula after the sign, a formula MSCalculator rejects, or a negative
                // computed mass gives 0; a null formula throws on Trim and also gives 0 through
                // the catch.
                if (string.IsNullOrEmpty(formula) || !MSCalculator.FormulaIsValid(formula))
                {
                    return 0;
                }

                double mass = MSCalculator.CalculateMonoisotopicMass(formula);
                if (mass < 0)
                {
                    return 0;
                }
                if (signChar == '-')
                {
                    return System.Math.Round(-mass, roundingPrecision);
                }
                // Math.Round uses round-half-to-even by default; with precision 2, 123.456 gives
                // 123.46, and "-" in front gives -123.46.
                return System.Math.Round(mass, roundingPrecision);
            }
            catch (Exception)
            {
                return 0;
	        }
        }

        /// <summary>
        /// True only for non-blank text that MSCalculator accepts; unlike CalculateMass, it does
        /// not strip a leading sign or trim the text before the check.
        /// </summary>
        public static bool ValidateFormula(string formula)
        {
            try
            {
                if (string.IsNullOrEmpty(formula) || string.IsNullOrEmpty(formula.Trim()))
                {
                    return false;
                }
                return MSCalculator.FormulaIsValid(formula);
            }
            catch (Exception)
            {
            }
            return false;
        }


        #endregion
    }
}
