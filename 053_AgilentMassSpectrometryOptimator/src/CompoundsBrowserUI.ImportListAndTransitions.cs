/*
 * Holds the compound browser's import-list and transition-selection logic. It exports either the
 * checked summary-grid rows or every import-list row as XML, shaped by the schema file at
 * m_compoundBrowserSchemaPath. It also fills a per-project cache of method views,
 * m_mapMethodsInProject, which feeds the method dropdown. Reads go through
 * GetDataViewFromMapMethodsInProject, which loads a missing project through
 * AddProjectnameToMapMethodsInProject before reading the cache. Summary rows are grouped by
 * compound, method and precursor, and top-N ranking by abundance or response factor inside each
 * group sets either the ProdIonRowSelector cell (which the XML export reads) or the primary and
 * trigger flags. Removing import-list rows keeps m_keysImportList in step with the grid, and
 * several handlers end by re-evaluating the add and import buttons.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using Infragistics.Win.UltraWinGrid;
using Agilent.MassSpectrometry.Optimator.Shared;
using Agilent.MassSpectrometry.Optimator.DataSourceManager;
using System.Drawing;
// using Agilent.MassHunter.Quantitative.Optimization.DataAccess; (no type of it is used here, and no part or registry holds it)

namespace Agilent.MassSpectrometry.Optimator.CompoundsBrowser
{
    partial class CompoundsBrowserUI : Form
    {
        /// <summary>
        /// Generates Xml string for Coumpounds in Summary View that are selecetd
        /// </summary>
        /// <returns></returns>
        private string GenerateXmlStringForSelectedCoumpoundsInSummaryView()
        {
            try
            {
                // The DataSet's first table takes its columns from the schema file, so only
                // columns named there can be exported. Any failure, such as an unreadable schema
                // or no table in it, lands in the catch and returns an empty string, the same
                // result as having nothing selected.
                DataSet xmlDataSet = new DataSet("CompoundInfo");
                xmlDataSet.ReadXmlSchema(m_compoundBrowserSchemaPath);

                List<string> columns = new List<string>();
                foreach (DataColumn dtRow in xmlDataSet.Tables[0].Columns) //Prepare List of Columns defined in Schema class
                {
                    columns.Add(dtRow.ColumnName);
                }

                DataView dataView = xmlDataSet.Tables[0].DefaultView;
                DataRowView row = null;
                for (int i = 0; i < ultraGridSummaryView.Rows.Count; i++)
                {
                    // A row counts as selected only when its selector cell's text equals
                    // true.ToString(), that is "True"; any other text, including empty, skips the
                    // row.
                    if (ultraGridSummaryView.Rows[i].Cells["ProdIonRowSelector"].Text == true.ToString())//Row Selected
                    {
                        row = dataView.AddNew();
                        foreach (UltraGridColumn gridColumn in ultraGridSummaryView.DisplayLayout.Bands[0].Columns)
                        {
                            // Values are copied only from bound grid columns whose key also names
                            // a schema column; unbound display columns and columns absent from the
                            // schema are left at the table's defaults.
                            if (gridColumn.IsBound && columns.Contains(gridColumn.Key))
                            {
                                row[gridColumn.Key] = ultraGridSummaryView.Rows[i].Cells[gridColumn.Key].Value;
                            }
                        }
                    }
                }

                dataView.EndInit();

                // When no row was selected nothing was added to the view, so an empty string is
                // returned instead of an XML document without records.
                if (dataView.Count <= 0)
                {
                    return "";
                }

                // The view is copied into a new table and written as XML into an in-memory string,
                // which is returned.
                StringWriter xml = new StringWriter();
                (dataView.ToTable()).WriteXml(xml);
                return xml.ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception in OptimatorUI.GenerateXmlStringForSelectedCoumpounds(): " + ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Same export as the summary-view method above, but every import-list row is written with
        /// no selector check. An empty grid, or any exception, returns an empty string.
        /// </summary>
        private string GenerateXmlStringForCoumpoundsInImportListView()
        {
            try
            {
                DataSet xmlDataSet = new DataSet("CompoundInfo");
                xmlDataSet.ReadXmlSchema(m_compoundBrowserSchemaPath);

                List<string> columns = new List<string>();
                foreach (DataColumn dtRow in xmlDataSet.Tables[0].Columns) //Prepare List of Columns defined in Schema class
                {
                    columns.Add(dtRow.ColumnName);
                }

                DataView dataView = xmlDataSet.Tables[0].DefaultView;
                DataRowView row = null;
                for (int i = 0; i < ultraGridImportList.Rows.Count; i++)
                {
                    // Each grid row becomes one view row, filled only from bound columns that the
                    // schema also defines.
                    row = dataView.AddNew();
                    foreach (UltraGridColumn gridColumn in ultraGridImportList.DisplayLayout.Bands[0].Columns)
                    {
                        if (gridColumn.IsBound && columns.Contains(gridColumn.Key))
                        {
                            row[gridColumn.Key] = ultraGridImportList.Rows[i].Cells[gridColumn.Key].Value;
                        }
                    }
                }

                dataView.EndInit();

                if (dataView.Count <= 0)
                {
                    return "";
                }

                StringWriter xml = new StringWriter();
                (dataView.ToTable()).WriteXml(xml);
                return xml.ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception in OptimatorUI.GenerateXmlStringForSelectedCoumpounds(): " + ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Helper function to read customerHome from registry
        /// </summary>
        /// <returns></returns>
        private static string GetCustomerHomeFromReg()
        {
            // Starts empty so that a caught exception returns an empty string.
            string CustomerHome = "";
            try
            {
                Microsoft.Win32.RegistryKey RegKey;
                // The local machine hive (Mono has no OpenRemoteBaseKey, which gave it for an empty
                // machine name). If the key or value is missing, the exception is caught and the
                // empty string is returned.
                Microsoft.Win32.RegistryKey hkCU = Microsoft.Win32.Registry.LocalMachine;
                RegKey = hkCU.OpenSubKey(@"SOFTWARE\Agilent\MassHunter");
                // GetValue returns null when the value name is absent, and the cast keeps that
                // null, so callers can receive null rather than an empty string. A missing subkey
                // makes OpenSubKey return null; this line then throws into the catch, and the
                // empty string is returned.
                CustomerHome = (string)RegKey.GetValue("CustomerHome");
            }
            catch (System.Security.SecurityException se)
            {
                Console.WriteLine("Error : " + se.Message);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception in OptimatorUI.GetCustomerHomeFromReg(): " + ex.Message);
            }
            return CustomerHome;
        }

        /// <summary>
        /// Method to refresh the drop down control grid to display all methods in selected project. 
        /// </summary>
        /// <param name="projectName">ProjectName for which method drop down needs to be refreshed</param>
        private void RefreshMethodDropDown(string projectName)
        {
            try
            {
                // Gets the project's cached method view, filling the cache on first use. It is
                // null for an empty project name or a failed load, and the dropdown is then bound
                // to no data; any exception in this method is swallowed, leaving the dropdown as
                // far as it got.
                DataView tempDataView = this.GetDataViewFromMapMethodsInProject(projectName);
                this.m_dropdownForTableMethod.SetDataBinding(tempDataView, null);
                // Every column is hidden first and only the four named below are revealed, so
                // extra columns in the method view stay out of the dropdown list.
                foreach (UltraGridColumn ugc in this.m_dropdownForTableMethod.DisplayLayout.Bands[0].Columns)
                {
                    ugc.Hidden = true;
                }
                this.m_dropdownForTableMethod.DisplayLayout.Bands[0].Columns["MethodName"].Hidden = false;
                this.m_dropdownForTableMethod.DisplayLayout.Bands[0].Columns["Polarity"].Hidden = false;
                this.m_dropdownForTableMethod.DisplayLayout.Bands[0].Columns["IonSource"].Hidden = false;
                this.m_dropdownForTableMethod.DisplayLayout.Bands[0].Columns["IonMode"].Hidden = false;

                this.m_dropdownForTableMethod.ValueMember = OPTCMPINFO_METHODID; //Internal Id of method for query and collecting method from drop down
                this.m_dropdownForTableMethod.DisplayMember = "MethodName";
                //// not editable
                this.m_dropdownForTableMethod.DisplayLayout.Bands[0].Columns["Polarity"].CellActivation = Activation.Disabled;

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Method to retreive DataView for project name from hash map
        /// </summary>
        /// <param name="projectName"></param>
        /// <returns></returns>
        private DataView GetDataViewFromMapMethodsInProject(string projectName)
        {
            try
            {
                // An empty or null project name never reaches the cache and yields null.
                if (string.IsNullOrEmpty(projectName))
                {
                    return null;
                }
                if (m_mapMethodsInProject.ContainsKey(projectName))
                {
                    return m_mapMethodsInProject[projectName];
                }
                else //Call function to add to hash map
                {
                    // On a cache miss the entry is loaded first. If loading fails and adds no
                    // entry, the indexer below throws KeyNotFoundException, which the catch turns
                    // into null.
                    AddProjectnameToMapMethodsInProject(projectName);
                    return m_mapMethodsInProject[projectName];
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Retrieve Methods that are mapped to Project View and create a filter to use in method dataview
        /// </summary>
        /// <param name="projectName"></param>
        private bool AddProjectnameToMapMethodsInProject(string projectName)
        {
            try
            {
                if (string.IsNullOrEmpty(projectName))
                {
                    return false;
                }
                // Already cached: no queries are run, and true is returned as for a fresh load.
                if (m_mapMethodsInProject.ContainsKey(projectName))
                {
                    // Do Nothing but Return
                    return true;
                }

                string methodsInProjectString = "";
                //Get project view to build method's DataView instance to be used for drop down list
                ITallalorDataSourceManager dataManager = new TallalorDataSourceManager();
                ITallalorFilterClause filter = new TallalorFilterClause();
                // Single quotes in the name are doubled so the value stays one quoted literal; for
                // example, Proj'1 becomes 'Proj''1'.
                filter.AddFilter("ProjectName", OperatorType.EQUAL, "'" + projectName.Replace("'", "''") + "'", ClauseCombinationOperator.AND);
                ITallalorDataViewerObject view = dataManager.GetProjectView(filter);
                DataView tempProjectView = view.GetDataView();
                if (tempProjectView != null)
                {
                    // The method list is read from the first project row as one comma-separated
                    // string. If the project view has no rows, this indexer throws and the method
                    // returns false without caching anything.
                    methodsInProjectString = tempProjectView[0]["MethodList"].ToString();
                }

                // Turns the split names into an IN list. For names A and B'2 the loop yields
                // 'A','B''2', with a trailing comma, which TrimEnd removes before wrapping gives
                // ('A','B''2').
                List<string> methodsInProject = ExtractList(methodsInProjectString, ',');
                string methodListString = "";
                if (methodsInProject.Count > 0)
                {
                    char[] afterTrimChar = { ',' };
                    foreach (string methodname in methodsInProject)
                    {
                        methodListString = methodListString + "'" + methodname.Replace("'", "''") + "',";
                    }

                    methodListString = methodListString.TrimEnd(afterTrimChar);
                    methodListString = "(" + methodListString + ")";
                }
                else
                {
                    // With no methods the list becomes ('') so the IN filter still has one operand
                    // instead of empty parentheses.
                    methodListString = "('')";
                }
                // The same filter object is reused for the method query, so the project-name
                // clause must be cleared first; otherwise both clauses would be combined with AND.
                filter.ClearFilter();
                filter.AddFilter(OPTCMPINFO_METHODID, OperatorType.IN, methodListString, ClauseCombinationOperator.AND);

                view = dataManager.GetMethodView(filter);
                DataView tempMethodView = null;
                tempMethodView = view.GetDataView();
                // The view is cached as returned, even if it is empty. Add cannot meet a duplicate
                // key here because the ContainsKey check above has already returned for cached
                // projects.
                this.m_mapMethodsInProject.Add(projectName, tempMethodView);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Opens a folder picker for a method directory, starting at the Methods folder under the
        /// customer home when that folder exists. The chosen path becomes the method combo's text;
        /// cancelling leaves the text unchanged.
        /// </summary>
        private void btnBrowseMethod_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
            folderDialog.Description = "Select Method";

            string initialPath = Path.Combine(m_voyagerAdaptor.GetMHCustomerHome(), "Methods");
            folderDialog.RootFolder = Environment.SpecialFolder.MyComputer;
            if (Directory.Exists(initialPath))
            {
                folderDialog.SelectedPath = initialPath;
            }
            folderDialog.ShowNewFolderButton = false;

            if (DialogResult.OK == folderDialog.ShowDialog())
            {
                this.ultraComboMethod.Text = folderDialog.SelectedPath;
            }
        }

        private void ckMethod_CheckedChanged(object sender, EventArgs e)
        {
            // The method combo and its browse button are usable only while the checkbox is
            // checked.
            this.ultraComboMethod.Enabled = this.ckMethod.Checked;
            this.btnBrowseMethod.Enabled = this.ckMethod.Checked;
        }

        private static void ResetAlternateRowColor(UltraGrid tempUltraGrid, UltraGridColumn gridColMatchingValue)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception in OptimatorUI.ExtraPeptideFromDAMethod(): " + ex.Message);
            }
        }

        private void CompoundsBrowserUI_SizeChanged(object sender, EventArgs e)
        {
            // The label's Tag holds the full path, while Text holds a shortened copy. The
            // shortening must be redone from Tag on each resize, because shortening the
            // already-shortened Text could never grow it back.
            if (lblCurrentDatabasePath.Tag != null)
            {
                lblCurrentDatabasePath.Text = SharedGlobals.EllipsisText(lblCurrentDatabasePath.Tag.ToString(), lblCurrentDatabasePath, TextFormatFlags.PathEllipsis);
            }
        }

        private void ultraDockManager1_BeforeDockChange(object sender, Infragistics.Win.UltraWinDock.BeforeDockChangeEventArgs e)
        {
        }

        private void groupBox2_Enter(object sender, EventArgs e)
        {
        }

        private void panelFilters_SizeChanged(object sender, EventArgs e)
        {
        }

        private void panelFilters_Resize(object sender, EventArgs e)
        {
        }
        private void ultraGridSearchColumns_CellChange(object sender, CellEventArgs e)
        {
            if (e.Cell.Column.Key == "RowSelector")
            {
                // The net column width is unchanged; the two assignments only put the grid through
                // a width change whenever a RowSelector cell changes.
                e.Cell.Column.Width += 1;
                e.Cell.Column.Width -= 1;
            }
        }

        private void btnRemoveRowsFromImportList_Click(object sender, EventArgs e)
        {
            DeleteImportListRows();
        }

        private void DeleteImportListRows()
        {
            // Nothing happens without a selected row or if the user answers No; after deleting,
            // the import button's state is re-evaluated.
            if (ultraGridImportList.Selected.Rows.Count > 0)
            {
                if (DialogResult.Yes == MessageBox.Show(Properties.Resource.MSG_REMOVE_IMPORTLISTRECORDS_YN, Properties.Resource.MSG_TITILE_DATABASEDIALOG, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                {
                    string key = String.Empty;
                    // Walks the selection backwards so that deleting a row, which can drop it from
                    // the selected collection, doesn't shift the indices still to visit.
                    for (int i = ultraGridImportList.Selected.Rows.Count - 1; i >= 0; i--)
                    {
                        key = string.Empty;
                        // The key has the form compound:method:precursor:product, the same form
                        // used for the entries of m_keysImportList, so removing it keeps that set
                        // matching the grid's rows.
                        key = ultraGridImportList.Selected.Rows[i].Cells[OPTCMPINFO_COMPOUNDID].Value + ":" + ultraGridImportList.Selected.Rows[i].Cells[OPTCMPINFO_METHODID].Value + ":" + ultraGridImportList.Selected.Rows[i].Cells[OPTCMPINFO_PRECURSORION].Value + ":" + ultraGridImportList.Selected.Rows[i].Cells[OPTCMPINFO_PRODUCTION].Value;
                        if (m_keysImportList.Contains(key))
                        {
                            m_keysImportList.Remove(key);
                        }
                        // Deleted without a second prompt, since the user was already asked above.
                        ultraGridImportList.Selected.Rows[i].Delete(false);
                    }
                    EnableDisbleImportButton(GRIDTABLE.SUMMARY_TABLE);
                }
            }
        }

        /// <summary>
        /// Removes from m_ImportListTable the first row whose compound, method, precursor and
        /// product values equal those of the given row; further matches stay, and errors are
        /// ignored.
        /// </summary>
        private void DeleteImportListRow(DataRow dataRow)
        {
            try
            {
                DataView cpDataView = m_ImportListTable.DefaultView;

                // Each value has its single quotes doubled so it stays one literal in the
                // RowFilter expression; the filter uses column names written out literally rather
                // than the constants used to read dataRow.
                string filter = "CompoundID='" + dataRow[OPTCMPINFO_COMPOUNDID].ToString().Replace("'", "''") + "' and ProjectMethodID='" + dataRow[OPTCMPINFO_METHODID].ToString().Replace("'", "''") + "' and PrecursorIon='" + dataRow[OPTCMPINFO_PRECURSORION].ToString().Replace("'", "''") + "' and ProductIon='" + dataRow[OPTCMPINFO_PRODUCTION].ToString().Replace("'", "''") + "'";
                cpDataView.RowFilter = filter;

                if (cpDataView.Count > 0)
                {
                    cpDataView[0].Delete();
                    EnableDisbleImportButton(GRIDTABLE.SUMMARY_TABLE);
                }
                // DefaultView is the table's one shared view, so the filter must be cleared or
                // anything bound to that view would keep showing only the matched rows.
                cpDataView.RowFilter = string.Empty;
                EnableDisbleImportButton(GRIDTABLE.SUMMARY_TABLE);
            }
            catch (Exception)
            {
            }
        }

        private void ultraGridImportList_KeyDown(object sender, KeyEventArgs e)
        {
            // With rows selected, Delete goes through the same confirmed removal as the button.
            // With only cells selected, the key is merely suppressed so the grid does not act on
            // it.
            if (e.KeyCode == Keys.Delete)
            {
                // Delete rows
                if (ultraGridImportList.Selected.Rows.Count > 0)
                {
                    btnRemoveRowsFromImportList_Click(null, null);
                    e.SuppressKeyPress = true;
                }
                if (ultraGridImportList.Selected.Cells.Count > 0)
                {
                    e.SuppressKeyPress = true;
                }
            }
        }

        /// <summary>
        /// After Column Position changed event handler
        /// </summary>
        /// <param name="sender">The object that fired the event</param>
        /// <param name="e">Event Arguments</param>
        private void ultraGridImportList_AfterColPosChanged(object sender, AfterColPosChangedEventArgs e)
        {
            try
            {
                // While this flag is set, column moves are not saved.
                if (m_bBlockEvent_ultraGridImportListAfterColPosChanged)
                {
                    return;
                }

                // The new column order is saved to the config under ColumnSequenceImportList and
                // also cached as an array, split on the comma character taken from the literal.
                string newColSequence = SharedGlobals.GetGridColumnSequence(ref ultraGridImportList);

                if (!string.IsNullOrEmpty(newColSequence))
                {
                    SetConfigDefaultSettingValue("ColumnSequenceImportList", newColSequence);
                    m_arrGridColumnSequenceImportList = SharedGlobals.SplitString(newColSequence, @","[0]);
                }
            }
            catch (Exception)
            {
            }
        }
        #region Shortcuts for Refresh and Import

        /// <summary>
        /// Event handler for polarity combo's KeyDown event
        /// </summary>
        /// <param name="sender">The object that fired the event</param>
        /// <param name="e">Key Event Arguments</param>
        private void cmbPolarity_KeyDown(object sender, KeyEventArgs e)
        {
            // Return in the polarity combo runs the same refresh as the Refresh button.
            if (e.KeyCode == Keys.Return)
            {
                //Refresh current grid
                btnRefresh_Click(null, null);
            }
        }

        /// <summary>
        /// Event handler for datetime picker's KeyDown event
        /// </summary>
        /// <param name="sender">The object that fired the event</param>
        /// <param name="e">Key Event Arguments</param>
        private void dtpDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                //Refresh current grid
                btnRefresh_Click(null, null);
            }
        }

        /// <summary>
        /// Event handler for txtsearchtext's KeyPress event
        /// </summary>
        /// <param name="sender">The object that fired the event</param>
        /// <param name="e">Key Event Arguments</param>
        private void txtSearchText_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Keys.ControlKey is 17 (0x11) and Keys.A is 65 (0x41); their bitwise AND is 1, the
            // character code a text box receives for Ctrl+A, so this chord selects all text.
            if (e.KeyChar == (int)(Keys.ControlKey & Keys.A))
            {
                txtSearchText.SelectAll();
            }
        }

        /// <summary>
        /// Event handler for txtsearchtext's KeyDown event
        /// </summary>
        /// <param name="sender">The object that fired the event</param>
        /// <param name="e">Key Event Arguments</param>
        private void txtSearchText_KeyDown(object sender, KeyEventArgs e)
        {
        }
        #endregion
        private void ultraGridImportList_AfterSortChange(object sender, BandEventArgs e)
        {
        }

        private void ultraGridSummaryView_AfterSortChange(object sender, BandEventArgs e)
        {
        }
        /// <summary>
        /// Marks the top N rows of each compound, method and precursor group as primary MRM and
        /// clears the flag on the rest. Only the highest-ranked row of each group becomes the
        /// trigger. Errors are only written to the console.
        /// </summary>
        private void setTopNAsPrimaryAndTrigger()
        {
            try
            {
                int topN = 0;
                // Nothing changes unless the text parses as a positive integer; empty or invalid
                // text, which the TextChanged handler only colours, is ignored.
                if (int.TryParse(this.txtSetTopNAsPrimary.Text, out topN) && (topN > 0))
                {
                    //// build dictionary
                    string rankingCriteria = this.GetRankingCriteria();
                    Dictionary<string, List<KeyValuePair<UltraGridRow, float>>> dict = new Dictionary<string, List<KeyValuePair<UltraGridRow, float>>>();
                    string key = string.Empty;
                    float rankingValue = 0;
                    for (int i = 0; i < this.ultraGridSummaryView.Rows.Count; i++)
                    {
                        // Rows that share compound, method and precursor text form one group,
                        // whatever their product ion; ranking happens only within a group.
                        key = this.ultraGridSummaryView.Rows[i].Cells[OPTCMPINFO_COMPOUNDID].Text + ":" +
                            this.ultraGridSummaryView.Rows[i].Cells[OPTCMPINFO_METHODID].Text + ":" +
                            this.ultraGridSummaryView.Rows[i].Cells[OPTCMPINFO_PRECURSORION].Text;
                        rankingValue = -1;
                        // Rows whose ranking cell doesn't parse as a number get -1, so they sort
                        // below every non-negative value.
                        if (!float.TryParse(this.ultraGridSummaryView.Rows[i].Cells[rankingCriteria].Text, out rankingValue))
                            rankingValue = -1;
                        KeyValuePair<UltraGridRow, float> rowInfo = new KeyValuePair<UltraGridRow, float>(this.ultraGridSummaryView.Rows[i], rankingValue);  
                        if (dict.ContainsKey(key))
                        {
                            dict[key].Add(rowInfo);
                        }
                        else
                        {
                            List<KeyValuePair<UltraGridRow, float>> listItem = new List<KeyValuePair<UltraGridRow, float>>();
                            listItem.Add(rowInfo);
                            dict.Add(key, listItem);
                        }
                    }
                    //// select/unselect according if it is in top N
                    foreach (KeyValuePair<string, List<KeyValuePair<UltraGridRow, float>>> item in dict)
                    {
                        // Sorts each group by ranking value in descending order. List.Sort is not
                        // stable, so the order among equal values is not fixed.
                        item.Value.Sort(delegate(KeyValuePair<UltraGridRow, float> first, KeyValuePair<UltraGridRow, float> second)
                        { return second.Value.CompareTo(first.Value); });
                        if (item.Value.Count > 0)
                        {
                            int rowIndex = 0;
                            int rankCount = 0;
                            float lowestValue = item.Value[0].Value;
                            // Keeps marking rows while fewer than N are counted, then continues
                            // only across rows whose value is exactly -1. With N = 2 and sorted
                            // values 5, 3, -1, -1, all four rows become primary. With N = 1 only
                            // the row with 5 does, because the loop stops at 3.
                            while ((rowIndex < item.Value.Count) && ((rankCount < topN) || ((item.Value[rowIndex].Value == -1f))))
                            {
                                if (rowIndex == 0)
                                {
                                    // Only the first row after sorting becomes the trigger; every
                                    // other row reached in this loop has the trigger flag cleared
                                    // while still being marked primary.
                                    item.Value[rowIndex].Key.Cells[OPTCMPINFO_ISTRIGGERMRM].SetValue(true, false);
                                }
                                else
                                {
                                    item.Value[rowIndex].Key.Cells[OPTCMPINFO_ISTRIGGERMRM].SetValue(false, false);
                                }
                                item.Value[rowIndex].Key.Cells[OPTCMPINFO_ISPRIMARYMRM].SetValue(true, false);
                                // For numbers in descending order this check holds on each visited
                                // row, so every row counts, including ties. Equal values therefore
                                // do not stretch the count beyond N.
                                if (lowestValue >= item.Value[rowIndex].Value)
                                {
                                    lowestValue = item.Value[rowIndex].Value;
                                    rankCount++;
                                }
                                rowIndex = rowIndex + 1;
                            }
                            
                            while (rowIndex < item.Value.Count)
                            {
                                // Rows past the stopping point lose both the primary and the
                                // trigger flag.
                                item.Value[rowIndex].Key.Cells[OPTCMPINFO_ISPRIMARYMRM].SetValue(false, false);
                                item.Value[rowIndex].Key.Cells[OPTCMPINFO_ISTRIGGERMRM].SetValue(false, false);
                                rowIndex = rowIndex + 1;
                            }

                            // Called once per group with the top row's selector cell, after every
                            // row in the group has its final values.
                            this.RefreshMergedPrecursorCellsCheckbox(item.Value[0].Key.Cells["ProdIonRowSelector"]);
                        }
                    }
                    // Button states are re-evaluated once after all groups are processed.
                    this.EnableDisbleAddToImportListButton(GRIDTABLE.SUMMARY_TABLE);
                    this.EnableDisbleImportButton(GRIDTABLE.SUMMARY_TABLE);
                }
            }
            catch (Exception exception)
            {
                Console.Write(exception.Message);
            }


        }

        private void btnSelectTransitions_Click(object sender, EventArgs e)
        {
            // Runs the selection mode of whichever radio button is checked; with none checked,
            // nothing happens.
            if (this.rdoSelectTopNTransitions.Checked)
            {
                this.selectTopNTransitions();
            }
            else if (this.rdoSelectPrimaryTransitions.Checked)
            {
                this.selectPrimaryTransitions();
            }
            else if (this.rdoSelectSecondaryTransitions.Checked)
            {
                this.selectSecondaryTransitions();
            }
        }

        private string GetRankingCriteria()
        {
            // Returns the column name used for ranking: the abundance column when that radio
            // button is checked, otherwise the ResponseFactor column.
            string rankingCriteria = string.Empty;
            //// responsefactor or abundance var
            if (this.rdoSelectTopNUseAbundance.Checked)
            {
                rankingCriteria = OPTCMPINFO_ABUNDANCE;
            }
            else
            {
                rankingCriteria = "ResponseFactor";
            }
            return rankingCriteria;
        }

        /// <summary>
        /// Sets each summary row's selector to its primary flag; a flag cell whose text isn't a
        /// boolean counts as false, so that row is deselected.
        /// </summary>
        private void selectPrimaryTransitions()
        {
            try
            {
                bool isSelected = false;
                for (int i = 0; i < this.ultraGridSummaryView.Rows.Count; i++)
                {
                    isSelected = false;
                    if (!bool.TryParse(this.ultraGridSummaryView.Rows[i].Cells[OPTCMPINFO_ISPRIMARYMRM].Text, out isSelected))
                    {
                        isSelected = false;
                    }
                    this.ultraGridSummaryView.Rows[i].Cells["ProdIonRowSelector"].SetValue(isSelected, false);
                }
                this.EnableDisbleAddToImportListButton(GRIDTABLE.SUMMARY_TABLE);
                this.EnableDisbleImportButton(GRIDTABLE.SUMMARY_TABLE);
            }
            catch (Exception exception)
            {
                Console.Write(exception.Message);
            }
        }

        private void selectSecondaryTransitions()
        {
            try
            {
                bool isSelected = false;
                for (int i = 0; i < this.ultraGridSummaryView.Rows.Count; i++)
                {
                    isSelected = false;
                    if (!bool.TryParse(this.ultraGridSummaryView.Rows[i].Cells[OPTCMPINFO_ISPRIMARYMRM].Text, out isSelected))
                    {
                        isSelected = false;
                    }
                    // The selector gets the negated primary flag, so rows whose flag text doesn't
                    // parse as a boolean count as not primary and are selected here.
                    this.ultraGridSummaryView.Rows[i].Cells["ProdIonRowSelector"].SetValue(!isSelected, false);
                }
                this.EnableDisbleAddToImportListButton(GRIDTABLE.SUMMARY_TABLE);
                this.EnableDisbleImportButton(GRIDTABLE.SUMMARY_TABLE);
            }
            catch (Exception exception)
            {
                Console.Write(exception.Message);
            }
        }

        /// <summary>
        /// Selects the top N rows of each compound, method and precursor group by the chosen
        /// ranking and deselects the rest, using the same grouping, sorting and -1 rule as the
        /// primary/trigger method above. Invalid or non-positive text leaves the selection
        /// untouched.
        /// </summary>
        private void selectTopNTransitions()
        {
            try
            {
                int topN = 0;
                if (int.TryParse(this.txtTopNTransitions.Text, out topN) && (topN > 0))
                {
                    //// build dictionary
                    string rankingCriteria = this.GetRankingCriteria();
                    Dictionary<string, List<KeyValuePair<UltraGridRow, float>>> dict = new Dictionary<string, List<KeyValuePair<UltraGridRow, float>>>();
                    string key = string.Empty;
                    float rankingValue = 0;
                    for (int i = 0; i < this.ultraGridSummaryView.Rows.Count; i++)
                    {
                        key = this.ultraGridSummaryView.Rows[i].Cells[OPTCMPINFO_COMPOUNDID].Text + ":" +
                            this.ultraGridSummaryView.Rows[i].Cells[OPTCMPINFO_METHODID].Text + ":" +
                            this.ultraGridSummaryView.Rows[i].Cells[OPTCMPINFO_PRECURSORION].Text;
                        rankingValue = -1;
                        if (!float.TryParse(this.ultraGridSummaryView.Rows[i].Cells[rankingCriteria].Text, out rankingValue))
                            rankingValue = -1;
                        KeyValuePair<UltraGridRow, float> rowInfo = new KeyValuePair<UltraGridRow, float>(this.ultraGridSummaryView.Rows[i], rankingValue);                        if (dict.ContainsKey(key))
                        {
                            dict[key].Add(rowInfo);
                        }
                        else
                        {
                            List<KeyValuePair<UltraGridRow, float>> listItem = new List<KeyValuePair<UltraGridRow, float>>();
                            listItem.Add(rowInfo);
                            dict.Add(key, listItem);
                        }
                    }
                    //// select/unselect according if it is in top N
                    foreach (KeyValuePair<string, List<KeyValuePair<UltraGridRow, float>>> item in dict)
                    {
                        item.Value.Sort(delegate(KeyValuePair<UltraGridRow, float> first, KeyValuePair<UltraGridRow, float> second)
                        { return second.Value.CompareTo(first.Value); });
                        if (item.Value.Count > 0)
                        {
                            int rowIndex = 0;
                            int rankCount = 0;
                            float lowestValue = item.Value[0].Value;
                            // Same stopping rule as above: with N = 2 and sorted values 5, 3, -1,
                            // -1, all four rows are selected; with N = 1 only the row with 5 is.
                            while ((rowIndex < item.Value.Count) && ((rankCount < topN) || ((item.Value[rowIndex].Value == -1f))))
                            {
                                item.Value[rowIndex].Key.Cells["ProdIonRowSelector"].SetValue(true, false);
                                if (lowestValue >= item.Value[rowIndex].Value)
                                {
                                    lowestValue = item.Value[rowIndex].Value;
                                    rankCount++;
                                }
                                rowIndex++;
                            }
                            
                            while (rowIndex < item.Value.Count)
                            {
                                // Every remaining row of the group is explicitly deselected, so
                                // earlier selections outside the top N are cleared.
                                item.Value[rowIndex].Key.Cells["ProdIonRowSelector"].SetValue(false, false);
                                rowIndex++;
                            }

                            this.RefreshMergedPrecursorCellsCheckbox(item.Value[0].Key.Cells["ProdIonRowSelector"]);
                        }
                    }
                    this.EnableDisbleAddToImportListButton(GRIDTABLE.SUMMARY_TABLE);
                    this.EnableDisbleImportButton(GRIDTABLE.SUMMARY_TABLE);
                }
            }
            catch (Exception exception)
            {
                Console.Write(exception.Message);
            }
        }

        /// <summary>
        /// Event handler for txtTopN's KeyPress event
        /// </summary>
        /// <param name="sender">The object that fired the event</param>
        /// <param name="e">Key Event Arguments</param>
        private void txtTopNTransitions_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Return (KeyChar 13) applies the selection only while the top-N mode is checked;
                // in other modes the key does nothing here.
                if ((e.KeyChar == (int)Keys.Return) && (this.rdoSelectTopNTransitions.Checked))
                {
                    this.btnSelectTransitions_Click(null, null);
                }
            }
            catch (Exception)
            {
            }
        }
        private void txtTopNTransitions_TextChanged(object sender, EventArgs e)
        {
            int topN;
            // Empty text or a positive integer shows white, and anything else shows the error
            // colour. The colour is only a hint: selection ignores empty text as well as invalid
            // text.
            if (string.IsNullOrEmpty(this.txtTopNTransitions.Text) || (int.TryParse(this.txtTopNTransitions.Text, out topN) && (topN > 0)))
            {
                this.txtTopNTransitions.BackColor = Color.White;
            }
            else
            {
                this.txtTopNTransitions.BackColor = Globals.COLOR_ERROR;
            }
        }
        private void txtSetTopNAsPrimary_TextChanged(object sender, EventArgs e)
        {
            int topN;
            // Same check as for the top-N box; setTopNAsPrimaryAndTrigger likewise ignores empty
            // or non-positive text.
            if (string.IsNullOrEmpty(this.txtSetTopNAsPrimary.Text) || (int.TryParse(this.txtSetTopNAsPrimary.Text, out topN) && (topN > 0)))
            {
                this.txtSetTopNAsPrimary.BackColor = Color.White;
            }
            else
            {
                this.txtSetTopNAsPrimary.BackColor = Globals.COLOR_ERROR;
            }
        }        
    }
}
