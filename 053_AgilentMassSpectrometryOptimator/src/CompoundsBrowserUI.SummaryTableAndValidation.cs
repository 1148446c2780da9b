/*
 * Drives the compounds browser's summary grid and keeps the compound grid's duplicate-name
 * bookkeeping. RefreshSummaryTable rebuilds the summary view and binds it to ultraGridSummaryView,
 * then calls HighlightNotFoundSearchText, which filters that same DataView once per search line
 * and colors red each line that matches no row, clearing the filter afterwards. The refresh then
 * adds two checkbox selector columns, disables the other columns except the two MRM flag columns,
 * and applies visibility, order, captions and mode-specific headers. For the compound grid,
 * m_mapCompNameVsGridRowIndexes maps each lowercased compound name to the indices of the rows
 * holding it; it is rebuilt whole or updated per edit, and the duplicate check and per-name
 * validation read it, so it must be current before they run. Other helpers set up cell merging,
 * split delimited strings and copy edited compound cells into a data row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


//Infragistics
using Infragistics.Win.UltraWinGrid;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle; // System.Windows.Forms names a ColumnStyle too
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabControl;

//Agilent
using Agilent.MassSpectrometry.Optimator.DataSourceManager;
// using Agilent.MassSpectrometry.DataAccess.Utility; (no type of it is used here, and no part or registry holds it)
using Agilent.MassSpectrometry.Optimator.Shared;

namespace Agilent.MassSpectrometry.Optimator.CompoundsBrowser
{
	#region Compouds Browser UI

	internal partial class CompoundsBrowserUI : System.Windows.Forms.Form
	{
		#region Helper Methods

		private void HighlightNotFoundSearchText()
		{
			// dv is the same DataView that RefreshSummaryTable binds to the summary grid, so each
			// RowFilter set below also narrows the grid until it is cleared at the end.
			DataView dv = m_compoundInfo.SummaryView;
			try
			{
				string searchColKey	= string.Empty;
				string filtertext	= string.Empty;

				ITallalorFilterClause filter = new TallalorFilterClause();

				List<string> listSearchText = new List<string>();

				// Trailing newlines are dropped so Lines does not end with an empty entry; blank
				// lines inside the text are still skipped by the check below.
				txtSearchText.Text = txtSearchText.Text.TrimEnd('\n');

				if (grpSearchCompounds.Enabled) 
				{
					for (int cntBox = 0; cntBox < txtSearchText.Lines.Length; cntBox++)
					{
						// Each non-blank line becomes one search term, added only if
						// SharedGlobals.IsListContainsValue does not report it already in the
						// list, so a repeated line is searched once and all its occurrences are
						// colored together.
						if (!string.IsNullOrEmpty(txtSearchText.Lines[cntBox]) &&
							!string.IsNullOrEmpty(txtSearchText.Lines[cntBox].Trim()))
						{
							// Build searchText List Starts

							if (! Agilent.MassSpectrometry.Optimator.Shared.SharedGlobals.IsListContainsValue(ref listSearchText,
																			txtSearchText.Lines[cntBox],
																			true))
							{
								// Add if not already exist...
								listSearchText.Add(txtSearchText.Lines[cntBox]);
							}
						}
					}

					List<UltraGridRow> selectedRows = new List<UltraGridRow>();

					// A search column counts as chosen when its RowSelector cell text is anything
					// other than "False", the text of false.ToString().
					foreach (UltraGridRow rw in ultraGridSearchColumns.Rows)
					{
						if (rw.Cells["RowSelector"].Text != false.ToString())
						{
							selectedRows.Add(rw);
						}
					}

					// With no column chosen there is nothing to search, so the whole text is reset
					// to black and the caret returned to the start.
					if (selectedRows.Count <= 0)
					{
						txtSearchText.Select(0, txtSearchText.Text.Length);
						txtSearchText.SelectionColor = Color.Black;
						txtSearchText.Select(0, 0);
						return;
					}

					// Highlight not found text in Red..Starts

					for (int cntBox = 0; cntBox < listSearchText.Count; cntBox++)
					{
						if (!string.IsNullOrEmpty(listSearchText[cntBox]) &&
							!string.IsNullOrEmpty(listSearchText[cntBox].Trim()))
						{
							// The filter is rebuilt for each term; combineOperator starts at NONE
							// so the first clause has no joining operator, and later columns are
							// joined with OR, so a term counts as found if any chosen column
							// matches it.
							filter.ClearFilter();
							ClauseCombinationOperator combineOperator = ClauseCombinationOperator.NONE;

							foreach (UltraGridRow rw in selectedRows)
							{
								if (rw.Cells["RowSelector"].Text != false.ToString())
								{
									searchColKey = rw.Cells[SEARCHCOLUMNLIST_COLUMNKEY].Text;

									if (m_arrMultiValueColumns.Contains(searchColKey))
									{
										// Every value of a multi value search text has to be found in the column.
										string[] arrSearchValues = listSearchText[cntBox].Trim().Split(";".ToCharArray());
										// Each ';'-separated part of the term gets its own clause
										// group. Example: the term "A;B" makes one group for A and
										// one for B; the first joins with the operator carried
										// from earlier columns, the second with AND.
										int valueCount = 0;

										foreach (string searchValue in arrSearchValues)
										{
											if (!string.IsNullOrEmpty(searchValue) && !string.IsNullOrEmpty(searchValue.Trim()))
											{
												// Single quotes are doubled so the value stays
												// inside the quoted filter literal, e.g. O'Brien
												// becomes O''Brien.
												string escapedValue = searchValue.Replace("'", "''");
												ITallalorFilterClause valueFilter = new TallalorFilterClause();

												// Without exact matching the four patterns amount to
												// containment, since %value% covers the other three.
												if (!ckMatchExactWord.Checked)
												{
													valueFilter.AddFilter(searchColKey, OperatorType.LIKE, "'%" + escapedValue + "'", ClauseCombinationOperator.NONE);
													valueFilter.AddFilter(searchColKey, OperatorType.LIKE, "'" + escapedValue + "%'", ClauseCombinationOperator.OR);
													valueFilter.AddFilter(searchColKey, OperatorType.LIKE, "'" + escapedValue + "'", ClauseCombinationOperator.OR);
													valueFilter.AddFilter(searchColKey, OperatorType.LIKE, "'%" + escapedValue + "%'", ClauseCombinationOperator.OR);
												}
												else
												{
													// With exact matching the value must be a whole
													// ';'-separated item: at the end (%;v), at the start
													// (v;%), the entire cell (v), or between two
													// separators (%;v;%). Example: "B" matches "A;B;C"
													// through %;B;% but does not match "A;BC".
													valueFilter.AddFilter(searchColKey, OperatorType.LIKE, "'%;" + escapedValue + "'", ClauseCombinationOperator.NONE);
													valueFilter.AddFilter(searchColKey, OperatorType.LIKE, "'" + escapedValue + ";%'", ClauseCombinationOperator.OR);
													valueFilter.AddFilter(searchColKey, OperatorType.LIKE, "'" + escapedValue + "'", ClauseCombinationOperator.OR);
													valueFilter.AddFilter(searchColKey, OperatorType.LIKE, "'%;" + escapedValue + ";%'", ClauseCombinationOperator.OR);
												}

												if (valueCount == 0)
												{
													filter.AddFilter(valueFilter, combineOperator);
												}
												else
												{
													filter.AddFilter(valueFilter, ClauseCombinationOperator.AND);
												}
												valueCount++;
											}
										}

										// A later column is ORed, as after a single-value column.
										combineOperator = ClauseCombinationOperator.OR;
									}
									else
									{
										string columnDatatype = rw.Cells[SEARCHCOLUMNLIST_COLUMNDATATYPE].Text;
										string searchValue = listSearchText[cntBox].Trim();
										decimal numericValue;

										// Type names are compared as text such as System.String,
										// the form held in the search column list's datatype cell.
										if (columnDatatype == typeof(string).ToString() ||
											columnDatatype == typeof(bool).ToString() ||
											columnDatatype == typeof(DateTime).ToString())
										{
											// Exact matching compares the whole cell with EQUAL;
											// otherwise LIKE %term% finds the term anywhere in the
											// text.
											if (ckMatchExactWord.Checked)
											{
												filter.AddFilter(searchColKey, OperatorType.EQUAL, "'" + searchValue.Replace("'", "''") + "'", combineOperator);
											}
											else
											{
												// LIKE takes text only: a bool or date column is made text by adding ''.
												filter.AddFilter(columnDatatype == typeof(string).ToString() ? searchColKey : searchColKey + " + ''", OperatorType.LIKE, "'%" + searchValue.Replace("'", "''") + "%'", combineOperator);
											}
										}
										else if (decimal.TryParse(searchValue, out numericValue))
										{
											// Numeric columns match the whole unit that holds the search value, as the search filter does.
											decimal lowerBound = decimal.Floor(numericValue);
											// Example: 12.7 gives the range 12 <= value < 13; -1.5
											// floors to -2, giving -2 <= value < -1.
											decimal upperBound = lowerBound + 1;

											ITallalorFilterClause rangeFilter = new TallalorFilterClause();
											rangeFilter.AddFilter(searchColKey, OperatorType.LESSTHAN, upperBound.ToString(), ClauseCombinationOperator.NONE);
											rangeFilter.AddFilter(searchColKey, OperatorType.GREATERTHAN_EQUAL, lowerBound.ToString(), ClauseCombinationOperator.AND);
											filter.AddFilter(rangeFilter, combineOperator);
										}
										else
										{
											// Non-numeric text on a numeric column adds an
											// equality with int.MinValue's text, so the clause
											// stays in the OR chain and matches only a row holding
											// that value.
											filter.AddFilter(searchColKey, OperatorType.EQUAL, "'" + int.MinValue.ToString() + "'", combineOperator);
										}

										combineOperator = ClauseCombinationOperator.OR;
									}
								}
							}

							// The filter is applied to the shared view; dv.Count then tells
							// whether any summary row matches this term.
							filtertext = filter.GetFilterString();
							dv.RowFilter = filtertext;

							int startIndex	= 0;

							// Each whole-word occurrence of the term in the text box is selected
							// and colored, red when no row matched and black otherwise. Find
							// returns -1 when none is left, which ends the loop.
							do
							{
								startIndex = txtSearchText.Find(listSearchText[cntBox], 
																startIndex, 
																RichTextBoxFinds.WholeWord);

								if ((startIndex >= 0) && (startIndex + listSearchText[cntBox].Length <= txtSearchText.Text.Length))
								{
									txtSearchText.Select(0, 0);
									txtSearchText.Select(startIndex, listSearchText[cntBox].Length);

									// Moving past the found word plus one character avoids finding
									// it again; the loop condition stops once the start would pass
									// the end of the text.
									startIndex = startIndex + listSearchText[cntBox].Length + 1;

									if (dv.Count <= 0)
									{
										txtSearchText.SelectionColor = Color.Red;
									}
									else
									{
										txtSearchText.SelectionColor = Color.Black;
									}
								}
							}
							while ((startIndex >= 0 ) && (startIndex <= txtSearchText.Text.Length));
						}
					} 
					// Highligh not found text in Red ..Ends
				}
			}
			catch ( Exception expHighlightNotFoundSearchText)
			{
			}

			// This runs after the catch, so the shared view is unfiltered again even when building
			// or applying a filter threw.
			dv.RowFilter = string.Empty;
		}


		private void RefreshSummaryTable()
		{
			// The previous cursor is restored after the catch, so it comes back even if the
			// refresh fails.
			Cursor prevCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			try
			{
                m_compoundInfo.RefreshSummaryView();

				DataView dvSrc = m_compoundInfo.SummaryView;

				ultraGridSummaryView.DataSource = dvSrc;

				// Called after binding and before the selector columns are added; it filters and
				// then clears the bound view.
				HighlightNotFoundSearchText();

				ultraGridSummaryView.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Raised;

				// The flag is set only while the two columns are inserted, since both inserts
				// shift existing columns.
				m_bBlockEvent_ultraGridSummaryViewAfterColPosChanged = true;
				// Add Row Selector Column.
				ultraGridSummaryView.DisplayLayout.Bands[0].Columns.Insert(0, "ProdIonRowSelector");
				// ProdIonRowSelector is index 0 only until MethodRowSelector is inserted before it
				// below, so these Columns[0] settings must run first. The width is pinned to the
				// checkbox height plus 2, e.g. 19 pixels for a 17-pixel ckDate.
				ultraGridSummaryView.DisplayLayout.Bands[0].Columns[0].Style = ColumnStyle.CheckBox;
				ultraGridSummaryView.DisplayLayout.Bands[0].Columns[0].DataType = typeof(bool);
				ultraGridSummaryView.DisplayLayout.Bands[0].Columns[0].DefaultCellValue = "false";
				ultraGridSummaryView.DisplayLayout.Bands[0].Columns[0].Header.Caption = "";
				ultraGridSummaryView.DisplayLayout.Bands[0].Columns[0].Width = ckDate.Height + 2;
				ultraGridSummaryView.DisplayLayout.Bands[0].Columns[0].MinWidth = ckDate.Height + 2;
				ultraGridSummaryView.DisplayLayout.Bands[0].Columns[0].MaxWidth = ckDate.Height + 2;
				// Cells of the ProdIon selector and the two MRM flag columns enter edit mode on a
				// click.
				ultraGridSummaryView.DisplayLayout.Bands[0].Columns["ProdIonRowSelector"].CellClickAction = CellClickAction.Edit;
                ultraGridSummaryView.DisplayLayout.Bands[0].Columns[OPTCMPINFO_ISPRIMARYMRM].CellClickAction = CellClickAction.Edit;
                ultraGridSummaryView.DisplayLayout.Bands[0].Columns[OPTCMPINFO_ISTRIGGERMRM].CellClickAction = CellClickAction.Edit;
				// Add Row Selector Column.
				ultraGridSummaryView.DisplayLayout.Bands[0].Columns.Insert(0, "MethodRowSelector");
				// Columns[0] is now MethodRowSelector; ProdIonRowSelector has moved to index 1.
				ultraGridSummaryView.DisplayLayout.Bands[0].Columns[0].Header.Caption = "";
				ultraGridSummaryView.DisplayLayout.Bands[0].Columns[0].Width = ckDate.Height + 2;
				ultraGridSummaryView.DisplayLayout.Bands[0].Columns[0].MinWidth = ckDate.Height + 2;
				ultraGridSummaryView.DisplayLayout.Bands[0].Columns[0].MaxWidth = ckDate.Height + 2;
				m_bBlockEvent_ultraGridSummaryViewAfterColPosChanged = false;

				// Only these four columns stay editable; every other column of band 0 is disabled,
				// checked by key over all indices.
				List<string> specialColumns = new List<string>() { "MethodRowSelector", "ProdIonRowSelector", OPTCMPINFO_ISPRIMARYMRM, OPTCMPINFO_ISTRIGGERMRM};
				for(int icol = ultraGridSummaryView.DisplayLayout.Bands[0].Columns.Count - 1; icol >= 0; --icol)
				{
					if(! specialColumns.Contains(ultraGridSummaryView.DisplayLayout.Bands[0].Columns[icol].Key))
					{
						//Make all columns read only, because user can not edit any other Rows.
						ultraGridSummaryView.DisplayLayout.Bands[0].Columns[icol].CellActivation = Activation.Disabled;
					}
				}


				ultraGridSummaryView.DisplayLayout.Override.RowAppearance.BackColor = Globals.COLOR_ALTERNATEROW_COLOR1;
				ultraGridSummaryView.DisplayLayout.Override.RowAlternateAppearance.BackColor =  Globals.COLOR_ALTERNATEROW_COLOR2;

				SetGridColumnVisible(GRIDTABLE.SUMMARY_TABLE, m_arrGridColumnVisibleSammaryTable);

				SetGridColumnSequence(GRIDTABLE.SUMMARY_TABLE);

                ChangeHeaderNameOfGridcolumns(ref ultraGridSummaryView);

				SharedGlobals.SetDefaultGridAppearace(ref ultraGridSummaryView);

				// Existing header and merged-cell checkboxes are removed first; then the ProdIon
				// selector gets a header checkbox starting unchecked, and the Method selector's
				// merged cells get checkboxes.
				m_uiCreationFilterForSummaryView.RemoveAllCheckBoxesInHeader();
				m_uiCreationFilterForSummaryView.AddCheckBoxToHeader(ultraGridSummaryView.DisplayLayout.Bands[0].Columns["ProdIonRowSelector"].Header, CheckState.Unchecked);
				m_uiCreationFilterForSummaryView.RemoveAllMergedCellCheckBoxes();
				m_uiCreationFilterForSummaryView.AddColumnForMergingCheckboxCells(ultraGridSummaryView.DisplayLayout.Bands[0].Columns["MethodRowSelector"]);

				// Peptide mode relabels compound name and formula as sequence name and sequence;
				// any other mode hides the five peptide-only columns instead.
				if (m_OptimizerAppMode == OPTIMIZER_APPMODE.PEPTIDE)
				{
					ultraGridSummaryView.DisplayLayout.Bands[0].Columns[OPTCMPINFO_COMPOUND_NAME].Header.Caption = Properties.Resource.HDR_SEQUENCENAME;
					ultraGridSummaryView.DisplayLayout.Bands[0].Columns[OPTCMPINFO_FORMULA].Header.Caption = Properties.Resource.HDR_SEQUENCE;
				}
                if (m_OptimizerAppMode != OPTIMIZER_APPMODE.PEPTIDE)
                {
                    ultraGridSummaryView.DisplayLayout.Bands[0].Columns["PrecursorIonCharge"].Hidden = true;
                    ultraGridSummaryView.DisplayLayout.Bands[0].Columns["ProductIonName"].Hidden = true;
                    ultraGridSummaryView.DisplayLayout.Bands[0].Columns["ProductIonCharge"].Hidden = true;
                    ultraGridSummaryView.DisplayLayout.Bands[0].Columns["AACTerm"].Hidden = true;
                    ultraGridSummaryView.DisplayLayout.Bands[0].Columns["AANTerm"].Hidden = true;
                }

                PerformAction(CONTEXT_MENU_ITEMS.HIGH_RESOLUTION_IONS); 
			}
			catch (Exception expRefreshSummaryView)
			{
			}

			Cursor.Current = prevCursor;
		}	
		#endregion

		#region Helper Methods


		private void ApplyCellMerging(ref UltraGrid grid)
		{
			// Only band 0 is touched; each column whose key is in m_arrMergeCellsInColumns always
			// merges cells judged equal by m_customMergedCellEvaluator, with text centered
			// vertically in the merged block.
			if (grid == null) return;

			for (int icol = grid.DisplayLayout.Bands[0].Columns.Count - 1; icol >= 0; --icol)
			{
				if (m_arrMergeCellsInColumns.Contains(grid.DisplayLayout.Bands[0].Columns[icol].Key))
				{
					grid.DisplayLayout.Bands[0].Columns[icol].MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
					grid.DisplayLayout.Bands[0].Columns[icol].MergedCellEvaluator = m_customMergedCellEvaluator;
					grid.DisplayLayout.Bands[0].Columns[icol].MergedCellAppearance.TextVAlign = Infragistics.Win.VAlign.Middle;
				}
			}
		}




		private static List<string> ExtractList(string planeList, char delimiterChar)
		{
			List<string> retMultiValueList = new List<string>();
			try
			{
				// Null or blank input gives an empty list. Only the whole string is trimmed: parts
				// keep their own spaces and empty parts stay, so " a;;b " split on ';' gives "a",
				// "" and "b".
				if (planeList == null || string.IsNullOrEmpty(planeList.Trim())) return retMultiValueList;
				planeList = planeList.Trim();
				string[] arrMultiValueList = planeList.Split(delimiterChar);
				for(int icount = 0, cnt = arrMultiValueList.Length; icount < cnt; ++icount)
				{
					retMultiValueList.Add(arrMultiValueList[icount]);
				}
			}
			catch (Exception expExtractList)
			{
			}

			return retMultiValueList;
		}

		void ResetDictCompNameVsGridRowIndexes()
		{
			string oldCompoundName = "";
			// Rebuilds the map from scratch over ultraGrid's rows, keyed by lowercased compound
			// name so names differing only in case count as one compound. Rows are walked from
			// last to first, so each list holds indices in descending order; rows 0 and 2 both
			// named Caffeine give "caffeine" -> [2, 0].
			m_mapCompNameVsGridRowIndexes.Clear();
			try
			{
				for(int icount = ultraGrid.Rows.Count - 1; icount >= 0; --icount)
				{
					oldCompoundName = ultraGrid.Rows[icount].Cells[OPTCMPINFO_COMPOUND_NAME].Text.ToLower();
					if (! m_mapCompNameVsGridRowIndexes.ContainsKey(oldCompoundName))
					{
						List<int> rowIndices = new List<int>();
						rowIndices.Add(icount);
						m_mapCompNameVsGridRowIndexes.Add(oldCompoundName, rowIndices);
					}
					else if (! m_mapCompNameVsGridRowIndexes[oldCompoundName].Contains(icount) )
					{
						m_mapCompNameVsGridRowIndexes[oldCompoundName].Add(icount);
					}
				}
			}
			catch (System.Exception expResetDictCompNameVsGridRowIndexes)
			{
			}
		}

		void ResetDictCompNameVsGridRowIndexes_(string newCompName, string oldCompName, int gridRowIndex)
		{
			try
			{
				// Updates the map for one row whose name changed, without a full rebuild. A null
				// new name leaves the map unchanged; a null or empty old name is treated as "".
				if (newCompName == null) return;

				if (string.IsNullOrEmpty(oldCompName))
				{
					oldCompName = "";
				}

				newCompName = newCompName.ToLower();
				oldCompName = oldCompName.ToLower();

				// The index leaves the old name's list only when the lowercased names differ; the
				// old key stays even if its list becomes empty, and a Count of 0 is then skipped
				// by ValidateCompoundGridRow.
				if ((oldCompName != newCompName) && (m_mapCompNameVsGridRowIndexes.ContainsKey(oldCompName)  && 
						m_mapCompNameVsGridRowIndexes[oldCompName].Contains(gridRowIndex)))
				{
					m_mapCompNameVsGridRowIndexes[oldCompName].Remove(gridRowIndex);
				}
				if (! m_mapCompNameVsGridRowIndexes.ContainsKey(newCompName))
				{
					List<int> rowIndices = new List<int>();
					rowIndices.Add(gridRowIndex);
					m_mapCompNameVsGridRowIndexes.Add(newCompName, rowIndices);
				}
				else if (! m_mapCompNameVsGridRowIndexes[newCompName].Contains(gridRowIndex) )
				{
					m_mapCompNameVsGridRowIndexes[newCompName].Add(gridRowIndex);
				}
			}
			catch (System.Exception expResetDictCompNameVsGridRowIndexes_)
			{
			}
		}

		private bool IsValidCompoundTableRow_1(ref UltraGridRow gridRow, BAND gridBand)
		{
			return false;
		}

		private bool ValidateCompoundTableRow_1(ref UltraGridRow gridRow, BAND gridBand)
		{
			return false;
		}

		private bool IsDuplicateGridRow_1(ref UltraGridRow gridRow)
		{
			try
			{
				RowsCollection rws = gridRow.ParentCollection;
				int count = rws.Count;
				bool isDuplicate = false;
				// The row's band index is cast to BAND to choose which duplicate rule applies.
				BAND gridBand = (BAND)gridRow.Band.Index;

				switch (gridBand)
				{
					case BAND.BAND_0:
							// For CompoundTable - CompoundName should be Unique.
							string compoundName = gridRow.Cells[OPTCMPINFO_COMPOUND_NAME].Text.ToLower();
							// Band 0 rows are duplicates when more than one grid row shares the
							// lowercased compound name, read from m_mapCompNameVsGridRowIndexes,
							// so that map must be current.
							if (m_mapCompNameVsGridRowIndexes.ContainsKey(compoundName) &&
									m_mapCompNameVsGridRowIndexes[compoundName].Count > 1)
							{
								return true;
							}
							return false;
					default:
						// Other bands compare the row with every other row in the same parent
						// collection on the fields listed for that band; it is a duplicate if all
						// those fields have equal text in some other row. With an empty field
						// list, any other row counts as a match.
						for (int gridRowIndex = 0; gridRowIndex < count; gridRowIndex++)
						{
							if (! object.ReferenceEquals(gridRow, rws[gridRowIndex]))
							{
								isDuplicate = true;

								// Apply duplicate validations only on those grid rows that are not referencing the same object
								foreach (string str in m_mapDuplicateGridRowValidationFieldList[gridBand])
								{
									if (gridRow.Cells[str].Text != rws[gridRowIndex].Cells[str].Text)
									{
										//If any of the validation fields do not match then its not a duplicate row.
										isDuplicate = false;
										break;
									}
								}
								if (isDuplicate)
								{
									return true;
								}
							}
						}
						break;
				}
				return false;
			}
			catch (Exception expIsDuplicateGridRow_1)
			{
				// Unlike the other helpers, failures are passed on to the caller, e.g. a band
				// missing from m_mapDuplicateGridRowValidationFieldList.
				throw;
			}
		}


		private bool ValidateCompoundGridRow(ref UltraGridRow gridRow, long fieldsTobeValidate)
		{
			return false;
		}

		private void ValidateCompoundGridRow(string compoundName)
		{
			try
			{
				// A null name returns at once; otherwise the name is lowercased to match the map's
				// keys.
				if (compoundName == null) return;

				compoundName = compoundName.ToLower();

				UltraGridRow gridRow = null;

				// A name absent from the map changes nothing. With one row it is whitened and
				// passed on with 31L as fieldsTobeValidate; with several, each is colored
				// COLOR_ERROR and no further validation runs.
				if (m_mapCompNameVsGridRowIndexes.ContainsKey(compoundName))
				{
					if (m_mapCompNameVsGridRowIndexes[compoundName].Count == 1)
					{
						// valid case:: only one compound record.
						gridRow = ultraGrid.Rows[m_mapCompNameVsGridRowIndexes[compoundName][0]];
						ChangeGridRowColor(ref gridRow, Color.White);// whiten
						ValidateCompoundGridRow(ref gridRow, 31L);
					}
					else if (m_mapCompNameVsGridRowIndexes[compoundName].Count > 1)
					{
						// Error:: duplicate compound name.
						foreach (int gridRowIndex in m_mapCompNameVsGridRowIndexes[compoundName])
						{
							gridRow = ultraGrid.Rows[gridRowIndex];
							ChangeGridRowColor(ref gridRow, Globals.COLOR_ERROR);// redden
						}
					}
				}
			}
			catch (System.Exception expValidateCompoundGridRow)
			{
			}
		}


		private static void CopyCompoundInfoToOptCompoundRecord(ref DataRowView dataRow, ref UltraGridRow compoundGridRow, ref List<string> arrGridColumnImport)
		{
			try
			{
				// Only band-0 compound rows are copied; rows of other bands return without change.
				if (compoundGridRow.Band.Index != (int)BAND.BAND_0) return;

				// Populate only visible column to the datarow. Other fields, other than id,Compound Name, Formula can not be changed by user.
				if (arrGridColumnImport.Contains(OPTCMPINFO_COMPOUNDID) && ! string.IsNullOrEmpty(compoundGridRow.Cells[OPTCMPINFO_COMPOUNDID].Text))
				{
					// Each field is copied only when its key is in arrGridColumnImport and its
					// cell text is not empty, so a blank cell keeps the data row's existing value.
					// Values are assigned as text and converted by the row's column; if one
					// throws, fields already copied stay and the rest are skipped.
					dataRow[OPTCMPINFO_COMPOUNDID]	= compoundGridRow.Cells[OPTCMPINFO_COMPOUNDID].Text;
				}
				if (arrGridColumnImport.Contains(OPTCMPINFO_COMPOUND_NAME) && ! string.IsNullOrEmpty(compoundGridRow.Cells[OPTCMPINFO_COMPOUND_NAME].Text))
				{
					dataRow[OPTCMPINFO_COMPOUND_NAME]	= compoundGridRow.Cells[OPTCMPINFO_COMPOUND_NAME].Text;
				}
				if (arrGridColumnImport.Contains(OPTCMPINFO_FORMULA) && ! string.IsNullOrEmpty(compoundGridRow.Cells[OPTCMPINFO_FORMULA].Text))
				{
					dataRow[OPTCMPINFO_FORMULA]			= compoundGridRow.Cells[OPTCMPINFO_FORMULA].Text;
				}
				if (arrGridColumnImport.Contains("GroupName") && ! string.IsNullOrEmpty(compoundGridRow.Cells["GroupName"].Text))
				{
					dataRow["GroupName"]				= compoundGridRow.Cells["GroupName"].Text;
				}
				if (arrGridColumnImport.Contains(OPTCMPINFO_MASS) && ! string.IsNullOrEmpty(compoundGridRow.Cells[OPTCMPINFO_MASS].Text))
				{
					dataRow[OPTCMPINFO_MASS]			= compoundGridRow.Cells[OPTCMPINFO_MASS].Text;
				}
				if (arrGridColumnImport.Contains("ProjectName") && ! string.IsNullOrEmpty(compoundGridRow.Cells["ProjectName"].Text))
				{
					dataRow["ProjectName"]				= compoundGridRow.Cells["ProjectName"].Text;
				}

				if (arrGridColumnImport.Contains(OPTCMPINFO_VIALNUMBER) && ! string.IsNullOrEmpty(compoundGridRow.Cells[OPTCMPINFO_VIALNUMBER].Text))
				{
					dataRow[OPTCMPINFO_VIALNUMBER]		= compoundGridRow.Cells[OPTCMPINFO_VIALNUMBER].Text;
				}
			}
			catch (System.Exception expCopyCompoundInfoToOptCompoundRecord)
			{
			}
		}
		#endregion
    }

    #endregion Compouds Browser UI
    
}
