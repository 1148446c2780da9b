/*
 * Builds the database filter for the compound browser from its filter controls and search panel,
 * fills the picker of searchable columns, and runs the refresh, import-list, import, cancel and
 * close buttons. GetCurrentFilter reads the checkboxes, combos and search text into a
 * TallalorFilterClause tree, and btnRefresh_Click counts that tree's clauses before it reloads the
 * tables. RefreshSearchColumnsGrid binds the picker to GetSearchColumnsTable and adds a
 * RowSelector checkbox column; GetCurrentFilter later reads each row's key, data-type text and
 * RowSelector cell. AddRecordsToImportList merges XML records into m_ImportListTable, skipping
 * duplicates by means of m_keysImportList. The import and cancel buttons store
 * m_recordsInXmlFormat, set DialogResult and close, and CloseApp decides whether closing may go
 * ahead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Text;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

using Agilent.MassSpectrometry.Optimator;
using Agilent.MassSpectrometry.Optimator.Shared;
using Agilent.MassSpectrometry.Optimator.DataSourceManager;
using Agilent.MassSpectrometry.Optimator.Optimizer;

namespace Agilent.MassSpectrometry.Optimator.CompoundsBrowser
{
    internal partial class CompoundsBrowserUI : Form
    {
        #region "Filter Manipulations

        /// <summary>
        /// Returns one filter tree built from every enabled, checked filter control plus the search
        /// panel, or null if any step throws. Top-level clauses are chained through palceHolder: it
        /// starts as NONE, and each block sets it to AND once bIsAnyClauseAddded is true, so only
        /// the first clause has no joiner. Once set to AND it is never reset. Every value is passed
        /// as finished literal text, with its quotes added and any single quote inside it doubled.
        /// </summary>
        private ITallalorFilterClause GetCurrentFilter()
        {
            try
            {
                ClauseCombinationOperator palceHolder = ClauseCombinationOperator.NONE;
                bool bIsAnyClauseAddded = false;
                ITallalorFilterClause otherFilters = new TallalorFilterClause();
                otherFilters.ClearFilter();

                if (ckKnownPrecursorProductIons.Enabled && ckKnownPrecursorProductIons.Checked)
                {
                    if (bIsAnyClauseAddded == true)
                    {
                        palceHolder = ClauseCombinationOperator.AND;
                    }
                    // The right-hand side is the fixed literal "#1-1-1#", passed with its #
                    // delimiters as is. DateOptimized must be greater than it. This clause only
                    // depends on the checkbox, not on any value entered by the user.
                    otherFilters.AddFilter("DateOptimized", OperatorType.GREATERTHAN, "#1-1-1#", palceHolder);                    
                    bIsAnyClauseAddded = true;
                }

                if (ckDate.Enabled && ckDate.Checked)
                {
                    if (bIsAnyClauseAddded == true)
                    {
                        palceHolder = ClauseCombinationOperator.AND;
                    }
                    // Adding date ranges
                    string fromDate = "'" + dtpFromDate.Value.Year + "-" + dtpFromDate.Value.Month + "-" + dtpFromDate.Value.Day + " 0:0:0'";
                    // Month and day are not zero-padded, so month 3 and day 5 give '...-3-5
                    // 0:0:0'. The lower bound starts at the beginning of the from day and the
                    // upper bound is 23:59:59 of the to day, so both chosen days are included in
                    // full.
                    string toDate = "'" + dtpToDate.Value.Year + "-" + dtpToDate.Value.Month + "-" + dtpToDate.Value.Day + " 23:59:59'";
                    otherFilters.AddFilter("DateOptimized", OperatorType.GREATERTHAN_EQUAL, fromDate, palceHolder);
                    bIsAnyClauseAddded = true;

                    // The flag was set just above, so the upper bound is always joined to the
                    // lower bound with AND, which gives from <= DateOptimized <= to.
                    if (bIsAnyClauseAddded == true)
                    {
                        palceHolder = ClauseCombinationOperator.AND;
                    }
                    
                    otherFilters.AddFilter("DateOptimized", OperatorType.LESSTHAN_EQUAL, toDate, palceHolder);
                }

                // Prepare group name string
                if (ckGroupName.Enabled && ckGroupName.Checked && (!string.IsNullOrEmpty(ultraComboGroupName.Text.Trim())))
                {

                    // Group    :- G1
                    // Test in: :- G1
                    // Test in: :- G1;G2
                    // Test in: :- G1;G2;G3
                    // Test in: :- G1"%;" + "G1" + ";" + "%G1" or  '%;G1'  
                    // Test in: :- G1"%;" + "G1" + ";" + "G1%" or  '%;G1;%'
                    // Test in: :- G1" + ";" + "G1"+ ";" + "%G1" or  'G1;%;%G1'
                    // Test in: :- G1" + ";" + ,"G1"+ ";" + "G1%" or 'G1;%;G1;%'
                    //
                    // Group    :- G1;G2
                    // Test in: :- G1"%;" + "G1" + ";" + "%G1" or  '%;G1;G2'  
                    // Test in: :- G1"%;" + "G1" + ";" + "G1%" or  '%;G1;G2;%'
                    // Test in: :- G1" + ";" + "G1"+ ";" + "%G1" or  'G1;G2;%;%G1'
                    // Test in: :- G1" + ";" + "G1"+ ";" + "G1%" or 'G1;G2;G1;%'
                    //
                    ITallalorFilterClause clGroupName = new TallalorFilterClause();
                    // The four group-name patterns go into their own clause, clGroupName, and are
                    // ORed there. That nested clause then enters the main chain as a single AND
                    // term.
                    if (bIsAnyClauseAddded == true)
                    {
                        palceHolder = ClauseCombinationOperator.AND;
                    }

                    // Single quotes are doubled so that the name cannot close the literal early;
                    // for example, a'b becomes a''b.
                    string sGroupName = ultraComboGroupName.Text.Trim().Replace("'", "''");
                    // '%;G1' matches G1 as the last entry of a ';'-separated list, as in 'A;G1'.
                    string sGroupNameExt = "'%;" + sGroupName + "'";

                    // Add clauses
                    clGroupName.AddFilter("GroupName", OperatorType.LIKE, sGroupNameExt, ClauseCombinationOperator.NONE);

                    // 'G1;%' matches G1 as the first entry, as in 'G1;B'.
                    sGroupNameExt = "'" + sGroupName + ";%'";
                    clGroupName.AddFilter("GroupName", OperatorType.LIKE, sGroupNameExt, ClauseCombinationOperator.OR);

                    // With no wildcard, this matches a value that holds only G1.
                    sGroupNameExt = "'" + sGroupName + "'";
                    clGroupName.AddFilter("GroupName", OperatorType.LIKE, sGroupNameExt, ClauseCombinationOperator.OR);

                    // '%;G1;%' matches G1 as a middle entry, as in 'A;G1;B'. Taken together, the
                    // four patterns match G1 only as a whole entry, so a value of 'G10' or 'A;G10'
                    // does not match.
                    sGroupNameExt = "'%;" + sGroupName + ";%'";
                    clGroupName.AddFilter("GroupName", OperatorType.LIKE, sGroupNameExt, ClauseCombinationOperator.OR);


                    otherFilters.AddFilter(clGroupName, palceHolder);
                    bIsAnyClauseAddded = true;
                }

                if (ckModel.Enabled && ckModel.Checked && (!string.IsNullOrEmpty(ultraComboModel.Text.Trim())))
                {
                    if (bIsAnyClauseAddded == true)
                    {
                        palceHolder = ClauseCombinationOperator.AND;
                    }

                    string sModelName = ultraComboModel.Text.Trim();
                    // The combo's DataSource must be a List<string>; if the cast fails, the catch
                    // makes the whole method return null. List.Contains compares case-sensitively,
                    // so 'abc' is not found when the list holds 'ABC'. Text that is not in the
                    // list is replaced with the one-item list ('?'), so the filter stays in place
                    // but only an InstrumentModel of exactly ? can match.
                    if (!((List<string>)ultraComboModel.DataSource).Contains(sModelName))
                    {
                        sModelName = "('?')";
                    }
                    else
                    {
                        // A listed model becomes a one-item IN list, with its single quotes
                        // doubled.
                        sModelName = "('" + sModelName.Replace("'", "''") + "')";
                    }

                    otherFilters.AddFilter("InstrumentModel", OperatorType.IN, sModelName, palceHolder);

                    bIsAnyClauseAddded = true;
                }

                // Prepare project name string
                if (ckProjectName.Enabled && ckProjectName.Checked && (!string.IsNullOrEmpty(ultraComboProjectName.Text.Trim())))
                {

                    if (bIsAnyClauseAddded == true)
                    {
                        palceHolder = ClauseCombinationOperator.AND;
                    }

                    string sProjectName = ultraComboProjectName.Text.Trim();

                    // Same rule as for the model: free text that is not in the project list turns
                    // into ('?'), and a listed name turns into a one-item IN list.
                    if (!((List<string>)ultraComboProjectName.DataSource).Contains(sProjectName))
                    {
                        sProjectName = "('?')";
                    }
                    else
                    {
                        sProjectName = "('" + sProjectName.Replace("'", "''") + "')";
                    }
                    otherFilters.AddFilter("ProjectName", OperatorType.IN, sProjectName, palceHolder);
                    bIsAnyClauseAddded = true;
                }
                else
                {
                    // Restric focus to open projects
                    if (bIsAnyClauseAddded == true)
                    {
                        palceHolder = ClauseCombinationOperator.AND;
                    }
                    // When no project is chosen, the filter is limited to
                    // m_projectListCommaSeperated, placed as is inside parentheses. One branch or
                    // the other always adds a ProjectName clause, so bIsAnyClauseAddded is true
                    // from here on.
                    otherFilters.AddFilter("ProjectName", OperatorType.IN, "(" + m_projectListCommaSeperated + ")", palceHolder);
                    bIsAnyClauseAddded = true;
                }

                // Prepare method name string
                if (ckMethod.Enabled && ckMethod.Checked && (!string.IsNullOrEmpty(ultraComboMethod.Text.Trim())))
                {
                    if (bIsAnyClauseAddded == true)
                    {
                        palceHolder = ClauseCombinationOperator.AND;
                    }
                    // Only a leading wildcard is added, so this is an ends-with test: 'run1'
                    // matches 'old_run1' but not 'run1b'.
                    string sMethodName = "'%" + ultraComboMethod.Text.Trim().Replace("'", "''") + "'";
                    
                    otherFilters.AddFilter("MethodName", OperatorType.LIKE, sMethodName, palceHolder);
                    bIsAnyClauseAddded = true;
                }

                // Prepare polarity string
                if (ckPolarity.Enabled && ckPolarity.Checked && (!string.IsNullOrEmpty(cmbPolarity.Text.Trim())))
                {
                    if (bIsAnyClauseAddded == true)
                    {
                        palceHolder = ClauseCombinationOperator.AND;
                    }

                    // Polarity is compared with EQUAL, so the combo text must equal the stored
                    // value exactly.
                    string sPolarity = "'" + cmbPolarity.Text.Replace("'", "''") + "'";

                    otherFilters.AddFilter("Polarity", OperatorType.EQUAL, sPolarity, palceHolder);
                    bIsAnyClauseAddded = true;
                }

                // This part runs whenever the group box is enabled, with no checkbox of its own.
                // It builds searchClause from every search line for every checked column.
                // enumSelectedClauseBetweenClauses is NONE only for the very first term and
                // becomes OR after each line is handled. Because it is declared outside the column
                // loop, terms from different columns are also passed with OR. With lines a and b
                // and columns C1 and C2, the joiners are NONE, OR, OR, OR in the order C1/a, C1/b,
                // C2/a, C2/b.
                if (grpSearchCompounds.Enabled == true)
                {
                    ITallalorFilterClause searchClause = new TallalorFilterClause();
                    ClauseCombinationOperator enumSelectedClauseBetweenClauses = ClauseCombinationOperator.NONE;
                    List<string> arrListSerchText = new List<string>();
                    // Counts the word groups added for the current line of a multi-value column.
                    // Only the first group of a line uses the shared joiner; the groups after it
                    // are passed with AND.
                    int countForMultiValueColumns = 0;
                    // Collects the non-blank search lines, skipping any the helper reports as
                    // already in the list. The lines are stored untrimmed and are trimmed where
                    // they are used.
                    for (int j = 0; j < txtSearchText.Lines.Length; j++)
                    {
                        if (!string.IsNullOrEmpty(txtSearchText.Lines[j]) && !string.IsNullOrEmpty(txtSearchText.Lines[j].Trim()) &&
                            !SharedGlobals.IsListContainsValue(ref arrListSerchText, txtSearchText.Lines[j], true))
                        {
                            arrListSerchText.Add(txtSearchText.Lines[j]);
                        }
                    }

                    foreach (UltraGridRow coulumn in ultraGridSearchColumns.Rows)
                    {
                        // Skips columns whose RowSelector cell text equals "False". RowSelector is
                        // the checkbox column that RefreshSearchColumnsGrid inserts.
                        if (coulumn.Cells["RowSelector"].Text == false.ToString())
                            continue;

                        // Columns in m_arrMultiValueColumns are treated as lists of values
                        // separated by ';'. Each word gets its own nested group of four LIKE
                        // patterns, instead of a single comparison.
                        if (m_arrMultiValueColumns.Contains(coulumn.Cells[SEARCHCOLUMNLIST_COLUMNKEY].Text))
                        {
                            // Handling multi values schnario
                            for (int j = 0; j < arrListSerchText.Count; j++)
                            {
                                string searchText = arrListSerchText[j].Trim().Replace("'", "''");

                                // Each search line is split on ';' as well, so the line a;b adds a
                                // group for a and a group for b, joined with AND. Empty words, as
                                // from a;;b or a trailing ';', are skipped.
                                string[] arrWords = searchText.Split(";".ToCharArray());
                                countForMultiValueColumns = 0;
                                string clause = string.Empty;
                                // In this branch '%w%' already matches every value that the other
                                // three patterns match, so each word acts as a substring test on
                                // the column.
                                if (ckMatchExactWord.Checked == false)
                                {
                                    // Match Any word in the each column 

                                    foreach (string exactWords in arrWords)
                                    {
                                        if (!string.IsNullOrEmpty(exactWords) && !string.IsNullOrEmpty(exactWords.Trim()))
                                        {
                                            // multiple values seperated by ';' ex: hello, helloworld
                                            // if the seach string is 'hello' then it should match both records .. the below logic will do this job
                                            //           String in the column|  seach pattern   |  converted search pattern
                                            //                   hello      |      "hello      |    '%hello%'
                                            //                              |      hello"      |
                                            //                              |       hello      |
                                            //                   helloworld |      "hello      |    '%hello%'
                                            //                              |      hello"      |
                                            //                              |       hello      |

                                            clause = "'%" + exactWords + "'";
                                            // Hanlding when this is the first clause
                                            ITallalorFilterClause cols = new TallalorFilterClause();
                                            cols.AddFilter(coulumn.Cells[SEARCHCOLUMNLIST_COLUMNKEY].Text, OperatorType.LIKE, clause, ClauseCombinationOperator.NONE);

                                            clause = "'" + exactWords + "%'";
                                            cols.AddFilter(coulumn.Cells[SEARCHCOLUMNLIST_COLUMNKEY].Text, OperatorType.LIKE, clause, ClauseCombinationOperator.OR);

                                            clause = "'" + exactWords + "'";
                                            cols.AddFilter(coulumn.Cells[SEARCHCOLUMNLIST_COLUMNKEY].Text, OperatorType.LIKE, clause, ClauseCombinationOperator.OR);

                                            clause = "'%" + exactWords + "%'";
                                            cols.AddFilter(coulumn.Cells[SEARCHCOLUMNLIST_COLUMNKEY].Text, OperatorType.LIKE, clause, ClauseCombinationOperator.OR);

                                            // The first group of a line takes the shared joiner
                                            // (NONE for the first term overall, OR after that).
                                            // Any later word group of the same line is added with
                                            // AND.
                                            if (countForMultiValueColumns == 0)
                                            {
                                                searchClause.AddFilter(cols, enumSelectedClauseBetweenClauses);
                                            }
                                            else
                                            {
                                                searchClause.AddFilter(cols, ClauseCombinationOperator.AND);
                                            }

                                            ++countForMultiValueColumns;
                                        }
                                    } // end of search pattern loop

                                }
                                else
                                {
                                    // Match exact word in the each column 

                                    foreach (string exactWords in arrWords)
                                    {
                                        // These patterns match a word only as a whole
                                        // ';'-separated entry. For the word hello, the value
                                        // 'hello;helloworld' matches through 'hello;%', but the
                                        // value 'helloworld' matches none of the four patterns.
                                        if (!string.IsNullOrEmpty(exactWords) && !string.IsNullOrEmpty(exactWords.Trim()))
                                        {
                                            // multiple values seperated by ';' ex: hello, helloworld
                                            // if the seach string is 'hello' then it should match only hello but not helloworld .. the below logic will do this job
                                            //           String in the column|  seach pattern      |  converted search pattern
                                            //                   hello      |      "hello      |    '%;hello'
                                            //                              |      hello"      |    'hello;%'
                                            //                              |       hello      |    'hello'
                                            //                              |    hello;hello~' |    '%;hello;%'
                                            //                   helloworld |      "hello      |    '%;hello'
                                            //                              |      hello"      |    'hello;%'
                                            //                              |       hello      |    'hello'
                                            //                              |    hello;hello~' |    '%;hello;%'

                                            clause = "'%;" + exactWords + "'";
                                            // Hanlding when this is the first clause
                                            ITallalorFilterClause cols = new TallalorFilterClause();
                                            cols.AddFilter(coulumn.Cells[SEARCHCOLUMNLIST_COLUMNKEY].Text, OperatorType.LIKE, clause, ClauseCombinationOperator.NONE);

                                            clause = "'" + exactWords + ";%'";
                                            cols.AddFilter(coulumn.Cells[SEARCHCOLUMNLIST_COLUMNKEY].Text, OperatorType.LIKE, clause, ClauseCombinationOperator.OR);

                                            clause = "'" + exactWords + "'";
                                            cols.AddFilter(coulumn.Cells[SEARCHCOLUMNLIST_COLUMNKEY].Text, OperatorType.LIKE, clause, ClauseCombinationOperator.OR);

                                            clause = "'%;" + exactWords + ";%'";
                                            cols.AddFilter(coulumn.Cells[SEARCHCOLUMNLIST_COLUMNKEY].Text, OperatorType.LIKE, clause, ClauseCombinationOperator.OR);

                                            if (countForMultiValueColumns == 0)
                                            {
                                                searchClause.AddFilter(cols, enumSelectedClauseBetweenClauses);
                                            }
                                            else
                                            {
                                                searchClause.AddFilter(cols, ClauseCombinationOperator.AND);
                                            }
                                            ++countForMultiValueColumns;
                                        }
                                    } // end of search pattern loop

                                } // end of else '.. matches exact word

                                // Set after each line, so the first term of the next line, or of
                                // the next column, is passed with OR.
                                enumSelectedClauseBetweenClauses = ClauseCombinationOperator.OR;
                            } // end of each search text


                        } // end of multivalue columns handling
                        else
                        {
                            for (int j = 0; j < arrListSerchText.Count; j++)
                            {

                                // The data-type cell holds Type.ToString() text written by
                                // GetSearchColumnsTable, such as System.String, so it is compared
                                // with typeof(...).ToString().
                                if ((coulumn.Cells[SEARCHCOLUMNLIST_COLUMNDATATYPE].Text == typeof(string).ToString()) ||
                                    (coulumn.Cells[SEARCHCOLUMNLIST_COLUMNDATATYPE].Text == typeof(bool).ToString()) ||
                                    (coulumn.Cells[SEARCHCOLUMNLIST_COLUMNDATATYPE].Text == typeof(DateTime).ToString()))
                                {
                                    // For non-numeric datatypes only;
                                    // If Search 'Match Exact word check box' is checked .. then logic should look for the exact word in the coulmn (i.e Search cluase should be : Where Col = 'stingforsearch')
                                    // else it should use the LIKE operator and find any occurance of the string in coulmn (i.e Search cluase should be : Where Col LIKE 'stingforsearch')

                                    if (ckMatchExactWord.Checked == true)
                                    {
                                        // With exact match on, the whole trimmed line is compared
                                        // with EQUAL, and ';' is not treated specially for these
                                        // columns.
                                        searchClause.AddFilter(coulumn.Cells[SEARCHCOLUMNLIST_COLUMNKEY].Text, OperatorType.EQUAL, "'" + arrListSerchText[j].Trim().Replace("'", "''") + "'", enumSelectedClauseBetweenClauses);
                                    }
                                    else
                                    {
                                        // LIKE takes text only: a bool or date column is made text by adding ''.
                                        searchClause.AddFilter(coulumn.Cells[SEARCHCOLUMNLIST_COLUMNKEY].Text + (coulumn.Cells[SEARCHCOLUMNLIST_COLUMNDATATYPE].Text == typeof(string).ToString() ? "" : " + ''"), OperatorType.LIKE, "'%" + arrListSerchText[j].Trim().Replace("'", "''") + "%'", enumSelectedClauseBetweenClauses);
                                    }
                                }
                                else if (decimal.TryParse(arrListSerchText[j].Trim(), out decimal result))
                                {
                                    // For Numeric datatypes only
                                    // else it should use the '=' operator and looks for exact math searchString == columnValue
                                    // if the string is decimal .. the below logic will do this job
                                    //
                                    //                search string: 1.45
                                    //                  Coulmn Name           |                 Converted to 
                                    //            AvgPrecursorIntensity       |  TallalorFilterClause.AddFilter("AvgPrecursorIntensity", OperatorType.LESSTHAN, 2
                                    //                                        |                   , ClauseCombinationOperator.NONE);
                                    //                                        |  TallalorFilterClause.AddFilter("AvgPrecursorIntensity", OperatorType.GREATERTHAN_EQUAL, 1
                                    //                                        |                   , ClauseCombinationOperator.AND);
                                    //                                        |
                                    //                                        |
                                    //                search string: 0
                                    //                  Coulmn Name           |                 Converted to 
                                    //            AvgPrecursorIntensity       |  TallalorFilterClause.AddFilter("AvgPrecursorIntensity", OperatorType.LESSTHAN, 1
                                    //                                        |                   , ClauseCombinationOperator.NONE);
                                    //                                        |  TallalorFilterClause.AddFilter("AvgPrecursorIntensity", OperatorType.GREATERTHAN_EQUAL, 0
                                    //                                        |                   , ClauseCombinationOperator.AND);
                                    //                                        |
                                    //                                        |
                                    //                search string: 1
                                    //                  Coulmn Name           |                 Converted to 
                                    //            AvgPrecursorIntensity       |  TallalorFilterClause.AddFilter("AvgPrecursorIntensity", OperatorType.LESSTHAN, 2
                                    //                                        |                   , ClauseCombinationOperator.NONE);
                                    //                                        |  TallalorFilterClause.AddFilter("AvgPrecursorIntensity", OperatorType.GREATERTHAN_EQUAL, 1
                                    //                                        |                   , ClauseCombinationOperator.AND);


                                    decimal nearInt = decimal.Floor(result);
                                    // Round down to the integer below, then match the integer band
                                    // [nearInt, nearInt+1). For 1.45 that gives 1 <= col < 2; for
                                    // 1.7 it gives 1 <= col < 2; for -1.5 it gives -2 <= col < -1.
                                    // A fractional value is only matched to its band, never
                                    // exactly.
                                    decimal nearIntPlusOne = nearInt + 1;
                                    ITallalorFilterClause innerFilter = new TallalorFilterClause();
                                    // The bounds are passed as unquoted numeric text made by
                                    // string concatenation. Floor gives an integer, so for 1.45
                                    // the text is 2 and then 1.
                                    innerFilter.AddFilter(coulumn.Cells[SEARCHCOLUMNLIST_COLUMNKEY].Text, OperatorType.LESSTHAN, string.Empty + nearIntPlusOne, ClauseCombinationOperator.NONE);
                                    innerFilter.AddFilter(coulumn.Cells[SEARCHCOLUMNLIST_COLUMNKEY].Text, OperatorType.GREATERTHAN_EQUAL, string.Empty + nearInt, ClauseCombinationOperator.AND);
                                    // Both bounds go in as one nested clause, so the shared joiner
                                    // applies to the band as a whole.
                                    searchClause.AddFilter(innerFilter, enumSelectedClauseBetweenClauses);
                                }
                                else
                                {
                                    // match recrod for min int ~ never result as min int is a junk number
                                    searchClause.AddFilter(coulumn.Cells[SEARCHCOLUMNLIST_COLUMNKEY].Text, OperatorType.EQUAL, "'" + System.Int32.MinValue.ToString() + "'", enumSelectedClauseBetweenClauses);
                                }

                                // From the second line on, each term for this column is passed
                                // with OR.
                                enumSelectedClauseBetweenClauses = ClauseCombinationOperator.OR;
                            }// end of each search text
                        }// end of !m_arrMultiValueColumns.Contains()
                    }// end of each column

                    // The search clause is added only when it holds at least one term. It is
                    // always joined with AND, which is valid because the project block has already
                    // put a clause into otherFilters.
                    if (!searchClause.IsEmpty())
                    {
                        otherFilters.AddFilter(searchClause, ClauseCombinationOperator.AND);
                    }
                }


                return otherFilters;
            }
            catch (Exception)
            {
                // Any exception discards the partly built filter, so a caller never gets an
                // incomplete tree.
                return null;
            }
        }
        #endregion

        #region "Summary View manipulations

        /// <summary>
        /// Lists the summary-grid columns that may be searched, as rows of key, header caption and
        /// data-type text. It returns an empty table when none of the helper's columns are in
        /// m_arrGridSearchColumns.
        /// </summary>
        private System.Data.DataTable GetSearchColumnsTable()
        {

            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.Add(SEARCHCOLUMNLIST_COLUMNKEY);
            dt.Columns.Add(SEARCHCOLUMNLIST_COLUMNNAME);
            dt.Columns.Add(SEARCHCOLUMNLIST_COLUMNDATATYPE);

            // The helper collects columns from every band of ultraGridSummaryView. A column is
            // kept only if its key is in m_arrGridSearchColumns, so the same key found in more
            // than one band gives more than one row.
            List<UltraGridColumn> colls = SharedGlobals.GetAllCoulumnsInAllBand(ref this.ultraGridSummaryView, false);
            for (int i = 0; i < colls.Count; i++)
            {
                if (m_arrGridSearchColumns.Contains(colls[i].Key))
                {
                    System.Data.DataRow dr = dt.Rows.Add();
                    dr[SEARCHCOLUMNLIST_COLUMNNAME] = colls[i].Header.Caption;
                    dr[SEARCHCOLUMNLIST_COLUMNKEY] = colls[i].Header.Column.Key;
                    // DataType.ToString() gives the full type name, such as System.Decimal, which
                    // GetCurrentFilter uses to choose between text, numeric-band and fallback
                    // clauses.
                    dr[SEARCHCOLUMNLIST_COLUMNDATATYPE] = colls[i].DataType.ToString();
                }
            }

            return dt;
        }

        /// <summary>
        /// Rebinds the column picker from the summary grid's current columns, so any check marks
        /// made earlier are lost and replaced by the configured defaults. The summary grid must
        /// already have its columns, because GetSearchColumnsTable reads them.
        /// </summary>
        private void RefreshSearchColumnsGrid()
        {
            ultraGridSearchColumns.DataSource = GetSearchColumnsTable();
            ultraGridSearchColumns.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;

            // Hide certain columns
            ultraGridSearchColumns.DisplayLayout.Bands[0].Columns[SEARCHCOLUMNLIST_COLUMNKEY].Hidden = true;
            // Key and data-type cells stay in the bound table for GetCurrentFilter to read, but
            // only the caption column is shown.
            ultraGridSearchColumns.DisplayLayout.Bands[0].Columns[SEARCHCOLUMNLIST_COLUMNDATATYPE].Hidden = true;
            ultraGridSearchColumns.DisplayLayout.Bands[0].Columns[SEARCHCOLUMNLIST_COLUMNNAME].Header.Caption = SEARCHCOLUMNLIST_COLUMNNAME_HEADER;
            ultraGridSearchColumns.DisplayLayout.Bands[0].Columns[SEARCHCOLUMNLIST_COLUMNNAME].Width = this.ultraGridSearchColumns.Width;
            ultraGridSearchColumns.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;

            // Row selector to choose columns to search
            ultraGridSearchColumns.DisplayLayout.Bands[0].Columns.Insert(0, "RowSelector");
            // RowSelector is inserted at index 0 after binding, as an unbound bool column, so
            // Columns[0] in the lines that follow refers to it.
            ultraGridSearchColumns.DisplayLayout.Bands[0].Columns[0].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
            ultraGridSearchColumns.DisplayLayout.Bands[0].Columns[0].DataType = typeof(bool);
            ultraGridSearchColumns.DisplayLayout.Bands[0].Columns[0].DefaultCellValue = "false";
            ultraGridSearchColumns.DisplayLayout.Bands[0].Columns[0].Header.Caption = "";
            // The checkbox column is pinned to ckDate.Height + 2 pixels by equal Width, MinWidth
            // and MaxWidth; a 15-pixel checkbox gives 17.
            ultraGridSearchColumns.DisplayLayout.Bands[0].Columns[0].Width = ckDate.Height + 2;
            ultraGridSearchColumns.DisplayLayout.Bands[0].Columns[0].MinWidth = ckDate.Height + 2;
            ultraGridSearchColumns.DisplayLayout.Bands[0].Columns[0].MaxWidth = ckDate.Height + 2;

            //Set  default search column 
            string sDefaultSearchCols = string.Empty;
            // The setting is read as a comma-separated list of column keys. Rows whose key appears
            // in it start checked, and keys that match no row are ignored.
            sDefaultSearchCols = GetConfigDefaultSettingValue("SelectedSearchColumns");

            List<string> arrColumns = ExtractList(sDefaultSearchCols, ',');
            for (int i = ultraGridSearchColumns.Rows.Count - 1; i >= 0; i--)
            {
                if (arrColumns.Contains(ultraGridSearchColumns.Rows[i].Cells[SEARCHCOLUMNLIST_COLUMNKEY].Text))
                {
                    ultraGridSearchColumns.Rows[i].Cells["RowSelector"].Value = true;
                }
            }

            //Set checkbox in the header 
            m_checkBoxOnHeaderSearchColGrid.RemoveAllCheckBoxesInHeader();
            // Old header checkboxes are removed before one new header checkbox is added, and it is
            // added unchecked even when default rows were just checked.
            m_checkBoxOnHeaderSearchColGrid.AddCheckBoxToHeader(ultraGridSearchColumns.DisplayLayout.Bands[0].Columns["RowSelector"].Header, CheckState.Unchecked);

            // Set style
            ultraGridSearchColumns.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.None;
            ultraGridSearchColumns.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.None;
            ultraGridSearchColumns.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.None;
            ultraGridSearchColumns.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.None;
            ultraGridSearchColumns.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            ultraGridSearchColumns.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            // Clicking any cell selects its whole row, and only one row can be selected at a time.
            ultraGridSearchColumns.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            ultraGridSearchColumns.DisplayLayout.Override.SelectTypeRow = SelectType.Single;
        }

        #endregion

        #region "Load and Save compound  methods"

        /// <summary>
        /// Reloads the compound and summary tables only when the filter has changed or deleted rows
        /// are pending. The filter is built here only to count its clauses; above 888, a message is
        /// shown and nothing is reloaded. Exceptions are written to the console, and the cursor is
        /// then set back.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            Cursor preCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                if (IsFilterChanged || m_deletedRows.Count > 0)
                {
                    if (GetCurrentFilter().GetFilterCount() > 888)
                    {
                        MessageBox.Show(Agilent.MassSpectrometry.Optimator.CompoundsBrowser.Properties.Resource.MSG_SELECT_LESS_FILTERS
                                       , Agilent.MassSpectrometry.Optimator.CompoundsBrowser.Properties.Resource.MSG_TITILE_DATABASEDIALOG
                                       , MessageBoxButtons.OK
                                       , MessageBoxIcon.Asterisk);
                        return;
                    }
                    RefreshCompoundTable();
                    RefreshSummaryTable();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception in CompoundBrowserUI.btnRefresh_Click : " + ex.Message);
            }
            Cursor.Current = preCursor;
        }

        private void btbCloseTab1_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        /// <summary>
        /// Returns whether the form may close. It first runs PromptForChangesAndSave and stops on
        /// false. When m_bAskBeforeCloseAppn is set, it then asks for confirmation if there is
        /// pending import work, and it returns false when the answer is not Yes.
        /// </summary>
        private bool CloseApp()
        {
            if(!PromptForChangesAndSave())
            {
                return false;
            }

            bool bAskFlag = false;

            // btnImport_Click and btnImportFrImportListTable_Click clear this flag before Close,
            // so after those buttons only the save prompt runs.
            if(m_bAskBeforeCloseAppn == false)
            {
                return true;
            }

            // Pending work means a non-empty import list, or any summary row whose
            // ProdIonRowSelector cell text is "True". The loop stops at the first such row.
            if(ultraGridImportList.Rows.Count >0)
            {
                bAskFlag = true;
            }
            else
            {
                foreach(UltraGridRow selectedRow in ultraGridSummaryView.Rows)
                {
                    if(selectedRow.Cells["ProdIonRowSelector"].Text == true.ToString())
                    {
                        bAskFlag = true;
                        break;
                    }
                }
            }

            if(bAskFlag == true)
            {
                if(System.Windows.Forms.DialogResult.Yes != System.Windows.Forms.MessageBox.Show( Agilent.MassSpectrometry.Optimator.CompoundsBrowser.Properties.Resource.MSG_CLOSE_APP_YN
                               , Agilent.MassSpectrometry.Optimator.CompoundsBrowser.Properties.Resource.MSG_TITILE_DATABASEDIALOG, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                        return false;
                }
            }

            return true;
        }


        private void btnCloseTab2_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region "Import and save code blocks"
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Saving goes through the same PerformAction path as the SAVE_DATABASE context-menu
            // item.
            PerformAction(CONTEXT_MENU_ITEMS.SAVE_DATABASE);
        }

        private void btnSave_EnabledChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds XML from the summary view or from the compound selection, depending on
        /// ckSummaryView, and merges it into the import list. The number of added rows is not used
        /// here. Afterwards the import button state is updated for the summary table.
        /// </summary>
        private void btnAddToImportList_Click(object sender, EventArgs e)
        {
            Cursor preCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            string recordsInXmlFormat = string.Empty;
            if(ckSummaryView.CheckState == CheckState.Checked)
            {
                recordsInXmlFormat = GenerateXmlStringForSelectedCoumpoundsInSummaryView();
            }
            else
            {
                recordsInXmlFormat = GenerateXmlStringForSelectedCoumpounds();
            }
            AddRecordsToImportList(recordsInXmlFormat);

            EnableDisbleImportButton(GRIDTABLE.SUMMARY_TABLE);

            Cursor.Current = preCursor;
        }

        /// <summary>
        /// Parses the XML into a DataSet and appends its first table's rows to m_ImportListTable,
        /// skipping any row whose four-part key is already in m_keysImportList. Returns how many
        /// rows were added.
        /// </summary>
        private int AddRecordsToImportList(string recordsInXmlFormat)
        {
            int iRecordsAdded = 0;
            try
            {
                System.Data.DataSet ds = new DataSet();
                // The schema is inferred from the XML itself, so column names and the table order
                // come from the text. Input with no tables makes Tables[0] throw, and the catch
                // then returns 0.
                ds.ReadXml(new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(recordsInXmlFormat)), System.Data.XmlReadMode.InferSchema);
                DataTable dt = ds.Tables[0];
                string key = string.Empty;
                // The four key columns are added when missing, so the key lookups below cannot
                // fail. A missing column adds an empty part to the key, as in 5:2::.
                if(!dt.Columns.Contains(OPTCMPINFO_COMPOUNDID))
                {
                    dt.Columns.Add(OPTCMPINFO_COMPOUNDID);
                }
                if (!dt.Columns.Contains(OPTCMPINFO_METHODID))
                {
                    dt.Columns.Add(OPTCMPINFO_METHODID);
                }
                if(!dt.Columns.Contains(OPTCMPINFO_PRECURSORION))
                {
                    dt.Columns.Add(OPTCMPINFO_PRECURSORION);
                }
                if(!dt.Columns.Contains(OPTCMPINFO_PRODUCTION))
                {
                    dt.Columns.Add(OPTCMPINFO_PRODUCTION);
                }

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    key = string.Empty;
                    // The key is compound ID, method ID, precursor ion and product ion joined with
                    // ':', for example 5:2:301.1:155.0. Two rows with the same four values count
                    // as one import entry.
                    key = dr[OPTCMPINFO_COMPOUNDID].ToString() + ":" +
                          dr[OPTCMPINFO_METHODID].ToString() + ":" +
                          dr[OPTCMPINFO_PRECURSORION].ToString() + ":" +
                          dr[OPTCMPINFO_PRODUCTION].ToString();
                    if(!m_keysImportList.Contains(key))
                    {
                        m_keysImportList.Add(key);
                        DataRow newRow = m_ImportListTable.Rows.Add();
                        ++iRecordsAdded;
                        // Values are copied by Caption, which equals the column name unless it is
                        // set. XML columns that the import table lacks are dropped, and
                        // import-table columns that the XML lacks keep their default values.
                        foreach(DataColumn dc in ds.Tables[0].Columns)
                        {
                            if(m_ImportListTable.Columns.Contains(dc.Caption))
                            {
                                newRow[dc.Caption] = dr[dc.Caption];
                            }
                        }
                    }
                }
            }
            catch(Exception e)
            {
                // Rows added before a failure stay in the table, and their keys stay in
                // m_keysImportList. The returned count includes them.
                Console.WriteLine(e.Message);
            }
            return iRecordsAdded;
        }
        private void btnImport_Click(object sender, EventArgs e)
        {
            // Stores XML for the rows selected in the summary view and closes with OK. The close
            // confirmation is turned off first.
            m_recordsInXmlFormat = GenerateXmlStringForSelectedCoumpoundsInSummaryView();
            m_bAskBeforeCloseAppn = false;
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void btnImportFrImportListTable_Click(object sender, EventArgs e)
        {
            // Same as btnImport_Click, but the XML is built from the import list instead of the
            // summary view.
            m_recordsInXmlFormat = GenerateXmlStringForCoumpoundsInImportListView();
            m_bAskBeforeCloseAppn = false;
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Clears the XML and closes with Cancel. m_bAskBeforeCloseAppn is left as it is, so
            // CloseApp may still ask for confirmation.
            m_recordsInXmlFormat = "";
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }
        #endregion
    }
}
