/*
 * Saves and reads the compound browser's filter and search settings as elements of an XML
 * configuration document, and keeps edits and the context menu of the Infragistics grids
 * consistent. GetConfigDefaultSettingValue and SetConfigDefaultSettingValue share the static
 * m_xmlDocConfigFile. Whichever of them runs first loads the document, and later calls on any
 * instance reuse that copy. SaveConfiguration turns the current filter controls into calls to the
 * setter. The remaining methods push key values down to child rows, refresh menu items from the
 * band, selection and clipboard under the cursor, and delete selected rows after a Yes/No
 * confirmation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;

// using TallalorOptDataAccessManager; (no type of it is used here, and no part or registry holds it)
// using TallalorOptDataSourceManager; (no type of it is used here, and no part or registry holds it)

using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Agilent.MassSpectrometry.Optimator.Shared;
using Agilent.MassSpectrometry.Optimator.Optimizer;
// using Agilent.MassSpectrometry.MassCalculator; (no type of it is used here, and no part or registry holds it)


namespace Agilent.MassSpectrometry.Optimator.CompoundsBrowser
{
    internal partial class CompoundsBrowserUI : System.Windows.Forms.Form
    {		
		#region Private Methods

	    /// <summary>
	    /// Writes every filter setting through SetConfigDefaultSettingValue, and each call saves
	    /// the whole document back to disk. A filter whose checkbox is off is stored as an empty
	    /// string rather than left at its old value, so reading it back gives "" for a disabled
	    /// filter. Any exception ends the run silently, leaving the settings before it saved and
	    /// the rest unchanged.
	    /// </summary>
	    private void SaveConfiguration()
		{
			try
			{
				SetConfigDefaultSettingValue( "CompsWithPrecProdIons", ckKnownPrecursorProductIons.Checked.ToString() );
				
				// SAVE START AND END DATE
				if( ckDate.Checked )
				{
					SetConfigDefaultSettingValue( "DateFrom", dtpFromDate.Text );
					SetConfigDefaultSettingValue( "DateTo", dtpToDate.Text );
				}
				else
				{
					SetConfigDefaultSettingValue( "DateFrom", "" );
					SetConfigDefaultSettingValue( "DateTo", ""  );
				}
				
				// SAVE GROUP NAME
				if( ckGroupName.Checked )
				{
					SetConfigDefaultSettingValue( "GroupName", ultraComboGroupName.Text );
				}
				else
				{
					SetConfigDefaultSettingValue( "GroupName", "" );
				}
				
				// SAVE PROJECT NAME
				if( ckProjectName.Checked )
				{
					SetConfigDefaultSettingValue( "ProjectName", ultraComboProjectName.Text );
				}
				else
				{
					SetConfigDefaultSettingValue( "ProjectName", "" );
				}
				
				// SAVE MODEL NAME
				if( ckModel.Checked )
				{
					SetConfigDefaultSettingValue( "InstrumentModel", ultraComboModel.Text );
				}
				else
				{
					SetConfigDefaultSettingValue( "InstrumentModel", "" );
				}
				
				// SAVE METHOD
				if( ckMethod.Checked )
				{
					SetConfigDefaultSettingValue( "MethodName", ultraComboMethod.Text );
				}
				else
				{
					SetConfigDefaultSettingValue( "MethodName", "" );
				}
				
				// SAVE POLARITY
				if( ckPolarity.Checked )
				{
					SetConfigDefaultSettingValue( "Polarity", cmbPolarity.Text );
				}
				else
				{
					SetConfigDefaultSettingValue( "Polarity", "" );
				}
				
				// SAVE FILTER ON/OFF STATUS
				SetConfigDefaultSettingValue( "FilterOff", (!ckEnableFilter.Checked).ToString() );
				
				// SAVE MATCH EXACT WORD
				SetConfigDefaultSettingValue( "MatchEntireWord", ckMatchExactWord.Checked.ToString() );
				
				// SAVE SEARCH TEXT
				SetConfigDefaultSettingValue( "SearchText", txtSearchText.Text.Trim() );
				
				// SAVE SEARCH COLUMNS
				System.Text.StringBuilder strTemp = new System.Text.StringBuilder();
				// Walks the rows from last to first, so names come out in reverse grid order. A
				// row counts as selected when its RowSelector cell text equals "True". For
				// example, with rows A, B and C where A and C are ticked, the builder holds
				// "C,A,".
				for( int i = ultraGridSearchColumns.Rows.Count - 1; i >= 0; i-- )
				{
					if( ultraGridSearchColumns.Rows[i].Cells["RowSelector"].Text == true.ToString() )
					{
						strTemp.Append( ultraGridSearchColumns.Rows[i].Cells[SEARCHCOLUMNLIST_COLUMNKEY].Text );
						strTemp.Append(",");
					}
				}
				// Trimming the trailing comma turns "C,A," into "C,A"; when no row is ticked the
				// stored value is an empty string.
				SetConfigDefaultSettingValue( "SelectedSearchColumns", strTemp.ToString().TrimEnd( ",".ToCharArray() ) );
				
				// SAVE 'SHOW ALL RECORDS' ON/OFF STATUS
				SetConfigDefaultSettingValue( "ShowAllRecords", ckShowAllRecords.Checked.ToString() );
				
				// SAVE RESULT VIEW
				SetConfigDefaultSettingValue( "ShowResult", ckSummaryView.Checked.ToString() );
			}
			catch( Exception )
			{
			}
	    }
	    
		/// <summary>
		/// Returns the text of the first element anywhere in the document whose name equals key, or
		/// "" when the key is empty, the element is missing, the file cannot be loaded or the key
		/// is not a valid XPath name. A missing element makes node null, so reading InnerText
		/// throws, and the inner catch turns that into "".
		/// </summary>
		public static string GetConfigDefaultSettingValue( string key )
		{
			try
			{
				if( String.IsNullOrEmpty( key ) )
				{
					return "";
				}
				
				string strValue = "";
				
				try
				{
					// The field is assigned before Load runs. If loading fails, an empty document
					// stays cached, and later calls skip loading and find no elements.
					if( m_xmlDocConfigFile == null )
					{
						string strConfigPath = Path.Combine( GetCustomerHomeFromReg(),
															 "Configuration\\Optimizer\\OptCompoundBrowserConfig.xml" );
						
						m_xmlDocConfigFile = new XmlDocument();
						// With no resolver, Load does not fetch external DTDs or entities
						// referenced by the file.
						m_xmlDocConfigFile.XmlResolver = null;
						m_xmlDocConfigFile.Load( strConfigPath );
					}
									
					XmlNode node = m_xmlDocConfigFile.SelectSingleNode( "//" + key );
					strValue = node.InnerText;
				}
				catch( Exception )
				{
				}				
				
				return strValue;
			}
			catch( Exception )
			{
				return "";
			}
		}
		
		/// <summary>
		/// Updates or creates the element named key and saves the file immediately, returning true
		/// only after the save succeeds. An empty keyValue is accepted and clears the setting,
		/// while a null keyValue or an empty key returns false without touching the document.
		/// </summary>
		public static bool SetConfigDefaultSettingValue( string key, string keyValue )
		{
			try 
			{
				if( String.IsNullOrEmpty( key ) || keyValue == null )
				{
					return false;
				}
				
				string strConfigPath = Path.Combine( GetCustomerHomeFromReg(), 
													 "Configuration\\Optimizer\\OptCompoundBrowserConfig.xml" );
				
				// Uses the same lazy load as the getter and stores into the shared static
				// document, so a value set here is visible to later reads without reloading.
				if( m_xmlDocConfigFile == null )
				{
					m_xmlDocConfigFile = new XmlDocument();
					m_xmlDocConfigFile.XmlResolver = null;
					m_xmlDocConfigFile.Load( strConfigPath );
				}
					
				XmlNode node = m_xmlDocConfigFile.SelectSingleNode( "//" + key ); 
			
				if( node != null )
				{
					node.InnerText = keyValue; 
				}
				else
				{
					// CreateElement throws for a key that is not a valid XML name. A new element
					// is appended under the root element named "configuration", and if the
					// document has no such root the append throws and the method returns false.
					node = m_xmlDocConfigFile.CreateElement( key );
					node.InnerText = keyValue;
					
					// Append new setting to existing configuration file
					m_xmlDocConfigFile.SelectSingleNode( "configuration" ).AppendChild( node ); 
				}

				// Saving rewrites the whole file at the path built from GetCustomerHomeFromReg,
				// including any other settings changed earlier in memory.
				m_xmlDocConfigFile.Save( strConfigPath );

				return true;
			}
			catch( Exception ex ) 
			{
				Console.WriteLine( "Exception in SetConfigDefaultSettingValue() : " + ex.Message );
			}

			return false;
		}
		
		/// <summary>
		/// Fills the mass cell from the formula text through Globals.CalculateMass. A result of
		/// zero or less is written as -1, so an unparsable or empty formula shows -1 rather than a
		/// mass. Null cells, or an exception from the calculation, leave the target cell unchanged.
		/// </summary>
		private static void AutoFillMassCell( UltraGridCell fromFormulaCell, UltraGridCell toMassCell )
		{
			try
			{
				if( fromFormulaCell == null || toMassCell == null )
				{
					return;
				}
				
				string strFormula = fromFormulaCell.Text;
				double mass = Globals.CalculateMass(strFormula);
				
				if( mass <= 0 )
				{
					toMassCell.SetValue( -1, false );
				}
				else
				{
					toMassCell.SetValue( mass.ToString(), false );
				}
			}
			catch( Exception )
			{

			}
		}
		
		/// <summary>
		/// Copies a new compound id into the OPTCMPINFO_COMPOUNDID cell of every row that
		/// GetChildRows gathers for a band 0 row. Calling Update on each row commits it, so the
		/// bound data matches the parent's new key. Rows from any other band are ignored.
		/// </summary>
		private void ChangeCompoundIdOfCompoundGridRow( ref UltraGridRow compGridRow, object newValue )
		{
			try
			{
				if( compGridRow == null || compGridRow.Band.Index != (int)BAND.BAND_0 )
				{
					return;
				}
				
				List<UltraGridRow> listChildRows = new List<UltraGridRow>();
				GetChildRows( compGridRow, ref listChildRows );
				
				for( int i = listChildRows.Count - 1; i >= 0; i-- )
				{
					listChildRows[i].Cells[OPTCMPINFO_COMPOUNDID].Value = newValue;
					listChildRows[i].Update();
				}
			}
			catch( Exception )
			{
			}
		}
		
		/// <summary>
		/// Works the same way as the compound id version, but applies only to band 1 rows and
		/// writes OPTCMPINFO_METHODID into the gathered rows.
		/// </summary>
		private void ChangeProjectMethodIdOfMethodGridRow( ref UltraGridRow methodGridRow, object newValue )
		{
			try
			{
				if( methodGridRow == null || methodGridRow.Band.Index != (int)BAND.BAND_1 )
				{
					return;
				}
				
				List<UltraGridRow> listChildRows = new List<UltraGridRow>();
				GetChildRows( methodGridRow, ref listChildRows );
				
				for( int i = listChildRows.Count - 1; i >= 0; i-- )
				{
					listChildRows[i].Cells[OPTCMPINFO_METHODID].Value = newValue;
					listChildRows[i].Update();
				}
			}
			catch( Exception )
			{
			}
		}
		
		/// <summary>
		/// Works the same way for band 2 rows, writing OPTCMPINFO_PRECURSORION into the gathered
		/// rows so they keep matching the edited precursor ion.
		/// </summary>
		private void ChangePrecursorIonOfPrecGridRow( ref UltraGridRow precGridRow, object newValue )
		{
			try
			{
				if( precGridRow == null || precGridRow.Band.Index != (int)BAND.BAND_2 )
				{
					return;
				}
				
				List<UltraGridRow> listChildRows = new List<UltraGridRow>();
				GetChildRows( precGridRow, ref listChildRows );
				
				for( int i = listChildRows.Count - 1; i >= 0; i-- )
				{
					listChildRows[i].Cells[OPTCMPINFO_PRECURSORION].Value = newValue;
					listChildRows[i].Update();
				}
			}
			catch( Exception )
			{
			}
		}
		
		/// <summary>
		/// Gets the last bond of grid.
		/// </summary>
		private BAND GetGridLastBand(GRIDTABLE gridTable)
		{
			try
			{
				UltraGrid activeGrid = null;
				
				// Only the compound table maps to a grid. Any other table value leaves activeGrid
				// null and returns BAND.NONE.
				if( gridTable == GRIDTABLE.COMPOUND_TABLE )
				{
					activeGrid = ultraGrid;
				}
				
				if( activeGrid == null )
				{
					return BAND.NONE;
				}
				
				int bondsCount = activeGrid.DisplayLayout.Bands.Count;
				
				if( bondsCount > 0 )
				{
					// The band count is cast straight to the enum. For example, 4 bands give
					// (BAND)3, the value this file elsewhere compares against band index 3.
					return (BAND)(bondsCount - 1);
				}
				
				return BAND.NONE;
			}
			catch( Exception )
			{
				return BAND.NONE;			
			}
		}
		
		/// <summary>
		/// Gets row index of specified compound id.
		/// </summary>
		private int[] GetGridRowIndexOfCompID(string compID)
		{
			try
			{
				if( String.IsNullOrEmpty(compID) )
				{
					return new int[0];
				}
				
				ArrayList rowsArray = new ArrayList();
				
				// Scans only the top-level rows of ultraGrid, matching the compound id cell text
				// exactly and case-sensitively. Going from last to first collects indices in
				// descending order, so matches at rows 1 and 3 of 5 give [3, 1].
				for( int i = ultraGrid.Rows.Count - 1; i >= 0; i-- )
				{
					if( ultraGrid.Rows[i].Cells[OPTCMPINFO_COMPOUNDID].Text == compID )
					{
						rowsArray.Add(i);
					}
				}		
				
				int[] retArray = new int[rowsArray.Count];
				
				// Copies position by position, so the returned array keeps the descending order,
				// here [3, 1]. An empty or null id returns an empty array rather than null.
				for( int i = rowsArray.Count - 1; i >= 0; i-- )
				{
					retArray[i] = (int)rowsArray[i];
				}
				
				return retArray;
			}
			catch( Exception )
			{
				return new int[0];
			}
		}
		
		/// <summary>
		/// Writes value into fieldName on every grid row that m_mapCompNameVsGridRowIndexes lists
		/// for the compound name. The stored indices address ultraGrid.Rows directly, so they must
		/// still match the current row order.
		/// </summary>
		private void AutoChangeAllCompoundField( string compName, string fieldName, object value )		
		{
			try
			{
				// Check compond name alias change is allowed.
				ArrayList arrTemp = m_compoundInfo.ColumnList;
				
				// A field not found in m_compoundInfo.ColumnList, or a null field, leaves the grid
				// unchanged.
				if( fieldName == null || !arrTemp.Contains( fieldName ) )
				{
					return;
				}
				
				// The lookup key is lowercased, so names that differ only in case reach the same
				// map entry. A null compName throws here and is swallowed, so nothing changes.
				compName = compName.ToLower();
				
				// The flag is cleared while cells are written so the grid's after-cell-update
				// handling can skip these programmatic changes. The finally block sets it back to
				// true, even if it was false before this call.
				m_bRaiseEvent_ultraGridAfterCellUpdate = false;
				try
				{

				if( m_mapCompNameVsGridRowIndexes.ContainsKey( compName ) )
				{
					foreach( int rowIndex in m_mapCompNameVsGridRowIndexes[compName] )
					{
			            ultraGrid.Rows[rowIndex].Cells[fieldName].SetValue( value, false );
			        }
				}
				
				}
				finally
				{
					m_bRaiseEvent_ultraGridAfterCellUpdate = true;
				}
			}
			catch( Exception ) 
			{
			}
		}
		
		private void RefreshGridContextMenu(GRIDTABLE gridTable)
		{
			try
			{
				// Every menu item is re-enabled first and then only switched off below, so an item
				// stays enabled unless some rule for the current table disables it.
				BAND currentBand = BAND.NONE;
				
				// Enable all items first		
				for( int i = m_contextmenuGrid.Items.Count - 1; i >= 0; i-- )
				{
					m_contextmenuGrid.Items[i].Enabled = true;
				}
				
				#region COMPOUND_TABLE
				
				if( gridTable == GRIDTABLE.COMPOUND_TABLE )				
				{
					// Hit-tests the cursor position to find the cell and row under it. When both
					// are found, the row values below overwrite the cell values, and when neither
					// is found the band stays NONE.
					Infragistics.Win.UIElement c = ultraGrid.DisplayLayout.UIElement.ElementFromPoint(ultraGrid.PointToClient(Cursor.Position));
					UltraGridCell gridCell = c.GetContext(typeof(UltraGridCell)) as UltraGridCell;
					UltraGridRow gridRow = c.GetContext(typeof(UltraGridRow)) as UltraGridRow;
					
					// Get the band level related to context menu.
					int sameLevelRows = 0;
					int childRows = 0;
					
					if( gridCell != null )
					{
						currentBand = (BAND)gridCell.Band.Index;
						// The sibling count includes the row itself, so it is at least 1 whenever
						// a cell or row is found. The child count covers only the first child
						// band.
						sameLevelRows = gridCell.Row.ParentCollection.Count;
						
						if( gridCell.Row.HasChild() )
						{
							childRows = gridCell.Row.ChildBands[0].Rows.Count;
						}
					}
					
					if( gridRow != null )
					{
						currentBand = (BAND)gridRow.Band.Index;
						sameLevelRows = gridRow.ParentCollection.Count;
						
						if( gridRow.HasChild() )
						{
							childRows = gridRow.ChildBands[0].Rows.Count;
						}
					}
					
					// Enable or disable menu item based on current band. 
					if( currentBand != BAND.NONE )
					{
						// Add New Method stays enabled on band 1 only when no rows are selected,
						// exactly one cell is selected, and the cursor is over a MethodName cell.
						if( currentBand == BAND.BAND_1 )
						{
							// If focus on 'MethodName' column of method band, do not disable "Add New Method".
							if( ultraGrid.Selected.Rows.Count > 0 || ultraGrid.Selected.Cells.Count != 1 ||
							    gridCell == null || gridCell.Column.Key != "MethodName" )
							{
								m_mapContextMenuItems[CONTEXT_MENU_ITEMS.ADD_NEW_METHOD.ToString()].Enabled = false;
							}
						}
						
						// Because the sibling count is never below 1 here, Add Row is always
						// disabled on band 2. Add Child Row on band 1 is disabled once the band 1
						// row has a child, which limits each band 1 row to one band 2 child.
						if( currentBand == BAND.BAND_2 && sameLevelRows >= 1 )
						{
							m_mapContextMenuItems[CONTEXT_MENU_ITEMS.ADD_ROW.ToString()].Enabled = false;
						}
						
						if( currentBand == BAND.BAND_1 && childRows >= 1 )
						{
							m_mapContextMenuItems[CONTEXT_MENU_ITEMS.ADD_CHILDROW.ToString()].Enabled = false;
						}
						
						// Band 3 rows are limited to four per parent. Add Row is disabled on band
						// 3 once four siblings exist, and Add Child Row is disabled on band 2 once
						// four children exist.
						if( currentBand == BAND.BAND_3 && sameLevelRows >= 4 )
						{
							m_mapContextMenuItems[CONTEXT_MENU_ITEMS.ADD_ROW.ToString()].Enabled = false;
						}
						
						if( currentBand == BAND.BAND_2 && childRows >= 4 )
						{
							m_mapContextMenuItems[CONTEXT_MENU_ITEMS.ADD_CHILDROW.ToString()].Enabled = false;
						}						
					}
					
					// && binds tighter than ||, so Clear Result is disabled when nothing is under
					// the cursor and the grid is empty, or when something is under the cursor but
					// no rows are selected.
					if( currentBand == BAND.NONE && ultraGrid.Rows.Count <= 0 ||
					    currentBand != BAND.NONE && ultraGrid.Selected.Rows.Count <= 0 )
					{
						m_mapContextMenuItems[CONTEXT_MENU_ITEMS.CLEAR_RESULT.ToString()].Enabled = false;
	    			}
					
					// Disable DELETE_ROW item if no rows are selected
	    			if( ultraGrid.Selected.Rows.Count <= 0 )
	    			{
					    m_mapContextMenuItems[CONTEXT_MENU_ITEMS.DELETE_ROW.ToString()].Enabled = false;
					}
					
					// Disable Copy/Cut items if no rows or cells are selected
					if( m_contextmenuGrid.SourceControl == ultraGrid &&
						ultraGrid.Selected.Rows.Count <= 0 && 
					    ultraGrid.Selected.Cells.Count <= 0 )
	    			{
					    m_mapContextMenuItems[CONTEXT_MENU_ITEMS.COPY.ToString()].Enabled = false;
	    				m_mapContextMenuItems[CONTEXT_MENU_ITEMS.CUT.ToString()].Enabled = false;
					}
					
					// Disable "Paste" item if no valid content in clipboard,
					// or last operation is not 'Copy Rows' from departmented table
					if( (m_gridLastOperationDone.GridOperationPerformed != GRIDOPERATION.COPYCELLS &&
				        m_gridLastOperationDone.GridOperationPerformed != GRIDOPERATION.CUTCELLS) ||
				        ultraGrid.Selected.Cells.Count <= 0 )
				    {
				        // 'Copy rows' operation from departmented table, disable 'Paste' item
						if( m_gridLastOperationDone.GridTable == GRIDTABLE.COMPOUND_TABLE &&
						    ( currentBand == m_gridLastOperationDone.GridBand || 
						      currentBand == BAND.NONE && m_gridLastOperationDone.GridBand == BAND.BAND_0 ) &&
						    (m_gridLastOperationDone.GridOperationPerformed == GRIDOPERATION.COPYROWS ||
						     m_gridLastOperationDone.GridOperationPerformed == GRIDOPERATION.CUTROWS ) )
						{
							// Pasting is blocked when the last operation copied or cut rows from
							// the compound table in the band under the cursor, or in band 0 when
							// the cursor is over no band.
							m_mapContextMenuItems[CONTEXT_MENU_ITEMS.PASTE.ToString()].Enabled = false;
						}
						else
						{
							// 'Copy rows' from summary table or external action like 'copy from excel', 
							// enable 'Paste' item and record current operation
							if( Clipboard.ContainsText(TextDataFormat.CommaSeparatedValue) )
				    		{
								// Refreshing the menu also changes state. CSV text on the
								// clipboard is recorded as a cell copy into the compound table,
								// which later refreshes read as a cell paste.
								m_gridLastOperationDone.SetOperation( GRIDTABLE.COMPOUND_TABLE, 
								                                      GRIDOPERATION.COPYCELLS, 
								                                      BAND.NONE );
				    		}
							else
							{
								m_mapContextMenuItems[CONTEXT_MENU_ITEMS.PASTE.ToString()].Enabled = false;
							}						
						}
	    			}

	    			// Disable TOGGLE_ROW_EXPANSION item if no rows in grid 
					if( ultraGrid.Rows.Count <= 0 )
					{
					    m_mapContextMenuItems[CONTEXT_MENU_ITEMS.TOGGLE_ROW_EXPANSION.ToString()].Enabled = false;
					}
					
					// Disable 'Fill', 'Fill Down', 'Fill Selection' items if at least
					// one select cell or one column is selected that's not in white list
				    if( ultraGrid.Selected.Cells.Count > 0 )
				    {
						// Fill, Fill Down and Fill Selection stay enabled only if every selected
						// cell's column key is in m_arrCompTableColumnForFillmenu and the column
						// is not read-only. For example, two cells in a listed column plus one in
						// a read-only column disable all three items.
						bool bFillColumn = true;
						
						string strKey = "";
						for( int i = ultraGrid.Selected.Cells.Count - 1; i >= 0; i-- )
						{
							strKey = ultraGrid.Selected.Cells[i].Column.Key;
					        if( !this.m_arrCompTableColumnForFillmenu.Contains( strKey ) ||
					            ultraGrid.Selected.Cells[i].Column.IsReadOnly )
					        {
					        	bFillColumn = false;
					        	break;
					        }
				        }
				        
				        m_mapContextMenuItems[CONTEXT_MENU_ITEMS.FILL.ToString()].Enabled = bFillColumn;
				        m_mapContextMenuItems[CONTEXT_MENU_ITEMS.FILLDOWN.ToString()].Enabled = bFillColumn;
				        m_mapContextMenuItems[CONTEXT_MENU_ITEMS.FILLCOLUMN.ToString()].Enabled = bFillColumn;
				    }
				    else
				    {
				        m_mapContextMenuItems[CONTEXT_MENU_ITEMS.FILL.ToString()].Enabled = false;
				        m_mapContextMenuItems[CONTEXT_MENU_ITEMS.FILLDOWN.ToString()].Enabled = false;
				        m_mapContextMenuItems[CONTEXT_MENU_ITEMS.FILLCOLUMN.ToString()].Enabled = false;
				    }
				}			
				
				#endregion
				
				#region SUMMARY_TABLE				
				
				// The summary table checks only the selection, the clipboard and the fill
				// whitelist. It has no band rules and ignores the cursor position.
				if( gridTable == GRIDTABLE.SUMMARY_TABLE )
				{
					// Disable Copy/Cut items if no rows or cells are selected
					if( ultraGridSummaryView.Selected.Rows.Count <= 0 && 
					    ultraGridSummaryView.Selected.Cells.Count <= 0 )
	    			{
					    m_mapContextMenuItems[CONTEXT_MENU_ITEMS.COPY.ToString()].Enabled = false;
	    			    m_mapContextMenuItems[CONTEXT_MENU_ITEMS.CUT.ToString()].Enabled = false;
					}
					
					// Disable DELETE_ROW item if no rows are selected
	    			if( ultraGridSummaryView.Selected.Rows.Count <= 0 )
	    			{
					    m_mapContextMenuItems[CONTEXT_MENU_ITEMS.DELETE_ROW.ToString()].Enabled = false;
					}
					
					// Disable "Paste" item if no valid content in clipboard,
					// or last operation is not '"Copy Rows" from departmented table'
					if( (m_gridLastOperationDone.GridOperationPerformed != GRIDOPERATION.COPYCELLS &&
				        m_gridLastOperationDone.GridOperationPerformed != GRIDOPERATION.CUTCELLS) ||
				        ultraGridSummaryView.Selected.Cells.Count <= 0 )
				    {
						if( Clipboard.ContainsText(TextDataFormat.CommaSeparatedValue) )
			    		{
							// As with the compound table, CSV text on the clipboard is recorded as
							// a cell copy, here tagged with the summary table and band 0, so Paste
							// stays enabled.
							m_gridLastOperationDone.SetOperation( GRIDTABLE.SUMMARY_TABLE, 
							                                      GRIDOPERATION.COPYCELLS, 
							                                      BAND.BAND_0 );
			    		}
						else
						{
							m_mapContextMenuItems[CONTEXT_MENU_ITEMS.PASTE.ToString()].Enabled = false;
						}
	    			}
					
					// Disable 'Fill', 'Fill Down', 'Fill Selection' items if at least
					// one select cell or one column is selected that's not in white list
				    if( ultraGridSummaryView.Selected.Cells.Count > 0 )
				    {
						bool bFillColumn = true;
						
						string strKey = "";
						for( int i = ultraGridSummaryView.Selected.Cells.Count - 1; i >= 0; i-- )
						{
							strKey = ultraGridSummaryView.Selected.Cells[i].Column.Key;
					        if( !this.m_arrSummaryTableColumnForFillmenu.Contains( strKey ) ||
					            ultraGridSummaryView.Selected.Cells[i].Column.IsReadOnly )
					        {
					        	bFillColumn = false;
					        	break;
					        }
				        }
				        
				        m_mapContextMenuItems[CONTEXT_MENU_ITEMS.FILL.ToString()].Enabled = bFillColumn;
				        m_mapContextMenuItems[CONTEXT_MENU_ITEMS.FILLDOWN.ToString()].Enabled = bFillColumn;
				        m_mapContextMenuItems[CONTEXT_MENU_ITEMS.FILLCOLUMN.ToString()].Enabled = bFillColumn;
				    }
				    else
				    {
				        m_mapContextMenuItems[CONTEXT_MENU_ITEMS.FILL.ToString()].Enabled = false;
				        m_mapContextMenuItems[CONTEXT_MENU_ITEMS.FILLDOWN.ToString()].Enabled = false;
				        m_mapContextMenuItems[CONTEXT_MENU_ITEMS.FILLCOLUMN.ToString()].Enabled = false;
				    }
				}
				
				#endregion
	
				#region IMPORTLIST_TABLE
				
				// The import list uses the same selection, clipboard and fill checks as the
				// summary table, and it never disables Delete Row.
				if( gridTable == GRIDTABLE.IMPORTLIST_TABLE )
				{
					// Disable Copy/Cut items if no rows or cells are selected
					if( ultraGridImportList.Selected.Rows.Count <= 0 &&
						ultraGridImportList.Selected.Cells.Count <= 0 )
					{
						m_mapContextMenuItems[ CONTEXT_MENU_ITEMS.COPY.ToString() ].Enabled = false;
						m_mapContextMenuItems[ CONTEXT_MENU_ITEMS.CUT.ToString() ].Enabled = false;
					}
					
					// Disable "Paste" item if no valid content in clipboard,
					// or last operation is not '"Copy Rows" from departmented table'
					if( ( m_gridLastOperationDone.GridOperationPerformed != GRIDOPERATION.COPYCELLS &&
						   m_gridLastOperationDone.GridOperationPerformed != GRIDOPERATION.CUTCELLS ) ||
					    ultraGridImportList.Selected.Cells.Count <= 0 )
					{
						if( Clipboard.ContainsText( TextDataFormat.CommaSeparatedValue ) )
						{
							m_gridLastOperationDone.SetOperation( GRIDTABLE.SUMMARY_TABLE,
																  GRIDOPERATION.COPYCELLS,
																  BAND.BAND_0 );
						}
						else
						{
							m_mapContextMenuItems[CONTEXT_MENU_ITEMS.PASTE.ToString()].Enabled = false;
						}
					}
										
					// Disable 'Fill', 'Fill Down', 'Fill Selection' items if at least
					// one select cell or one column is selected that's not in white list
					if( ultraGridImportList.Selected.Cells.Count > 0 )
					{
						bool bFillColumn = true;
						
						string strKey = "";
						for( int i = ultraGridImportList.Selected.Cells.Count - 1; i >= 0; i-- )
						{
							strKey = ultraGridImportList.Selected.Cells[i].Column.Key;
							if( !this.m_arrSummaryTableColumnForFillmenu.Contains( strKey ) ||
							    ultraGridImportList.Selected.Cells[i].Column.IsReadOnly )
							{
								bFillColumn = false;
								break;
							}
						}
						
						m_mapContextMenuItems[CONTEXT_MENU_ITEMS.FILL.ToString()].Enabled = bFillColumn;
						m_mapContextMenuItems[CONTEXT_MENU_ITEMS.FILLDOWN.ToString()].Enabled = bFillColumn;
						m_mapContextMenuItems[CONTEXT_MENU_ITEMS.FILLCOLUMN.ToString()].Enabled = bFillColumn;
					}
					else
					{
						m_mapContextMenuItems[CONTEXT_MENU_ITEMS.FILL.ToString()].Enabled = false;
						m_mapContextMenuItems[CONTEXT_MENU_ITEMS.FILLDOWN.ToString()].Enabled = false;
						m_mapContextMenuItems[CONTEXT_MENU_ITEMS.FILLCOLUMN.ToString()].Enabled = false;
					}
				}
				
				#endregion
			}
			catch( Exception )
			{
			}
		}

		private void AddNewRowToCompoundTable(Boolean bChildRow)
		{
		}

		private void DeleteCompoundTableRows()
		{
			try
			{
				if( DialogResult.Yes == MessageBox.Show( Properties.Resource.MSG_DEL_GRIDROW_YESNO,
				                                         Properties.Resource.MSG_TITLE_OPTIMATOR,
				                                         MessageBoxButtons.YesNo,
				                                         MessageBoxIcon.Warning ) )
				{
					SelectedRowsCollection selectedRows = ultraGrid.Selected.Rows;				
					// Goes through the selected rows from last to first and, under each one,
					// deletes rows four levels deep starting from the deepest. Each child loop
					// also counts down, so deleting a row never shifts an index that has not been
					// visited yet. Only the first child band is walked at each level.
					for( int i = selectedRows.Count - 1; i >= 0; i-- )
					{
						UltraGridRow projectRow = selectedRows[i];

						//	DELETE CHILD ROWS OF PROJECT METHOD BAND
						if( projectRow.HasChild() )
						{
							for( int j = projectRow.ChildBands[0].Rows.Count - 1; j >= 0; j-- )
							{
								UltraGridRow methodRow = projectRow.ChildBands[0].Rows[j];

								// DELETE CHILD ROWS OF METHOD BAND
								if( methodRow.HasChild() )
								{
									for( int k = methodRow.ChildBands[0].Rows.Count - 1; k >= 0; k-- )
									{
										UltraGridRow precursorionRow = methodRow.ChildBands[0].Rows[k];

										// DELETE CHILD ROWS OF PRECURSOR ION BAND
										if( precursorionRow.HasChild() )
										{
											for( int l = precursorionRow.ChildBands[0].Rows.Count - 1; l >= 0; l-- )
											{
												// With false passed to Delete, no further prompt is
												// raised by the grid for each row; the single
												// confirmation above covers the whole deletion.
												precursorionRow.ChildBands[0].Rows[l].Delete( false );
											}
										}

										// DELETE ROW OF PRECURSOR ION BAND
										precursorionRow.Delete( false );
									}
								}

								// DELETE ROW OF METHOD BAND
								methodRow.Delete( false );
							}
						}

						// DELETE ROW OF PROJECT METHOD BAND
						projectRow.Delete( false );
					}
				}
			}
			catch( Exception )
			{
			}
		}
					
		private void DeleteSummaryTableRows()
		{
			try
			{
				if( DialogResult.Yes == MessageBox.Show( Properties.Resource.MSG_DEL_GRIDROW_YESNO,
				                                         Properties.Resource.MSG_TITLE_OPTIMATOR,
				                                         MessageBoxButtons.YesNo,
				                                         MessageBoxIcon.Warning ) )
				{
					// The confirmation is shown before this check, so the user is asked even when
					// no rows are selected.
					if( ultraGridSummaryView.Selected.Rows.Count <= 0 )
					{
						return;
					}
									
		    		// Mark "ready to save" database
		    		SelectedRowsCollection selectedRows = ultraGridSummaryView.Selected.Rows;

		    		// Criteria: selected rows with same (CompoundID>>MethodID>>PrecursorIon>>ProductIon>>ProjectName) will be deleted.
		    		// So, if wanting to delete 1 row while the grid includes also other rows of the same CompoundID>>MethodID>>PrecursorIon>>ProductIon>>ProjectName
		    		// but different values in the other fields, select more than 1 row for deleting (using CTRL and SHIFT keys).
					List<string> listFields = new List<string>();
					listFields.Add(OPTCMPINFO_COMPOUNDID);
					listFields.Add(OPTCMPINFO_METHODID);
					listFields.Add(OPTCMPINFO_PRECURSORION);
					listFields.Add(OPTCMPINFO_PRODUCTION);
			        listFields.Add("ProjectName");

					for( int i = selectedRows.Count - 1; i >= 0; i-- )
					{
						// Copies the bound row into a one-row table with the same schema, so the
						// record survives after the grid row is deleted below. A row not bound to
						// a DataRowView throws here, which ends the loop and leaves the save items
						// disabled.
						DataRowView drv = selectedRows[i].ListObject as DataRowView;
                        DataTable dataTable = drv.Row.Table.Clone();
                        dataTable.ImportRow( drv.Row );
						
						// Only a record for which SharedGlobals.IsListContainsValue returns false,
						// comparing on listFields, is added to m_deletedRows and passed to
						// DeleteImportListRow. A second selected row with the same key values is
						// removed from the grid but not recorded again.
						if( !SharedGlobals.IsListContainsValue( ref m_deletedRows,
                   												dataTable.Rows[0],
                   												listFields ) )
						{
							m_deletedRows.Add( dataTable.Rows[0] );
							DeleteImportListRow( dataTable.Rows[0] );
						}
	    				
		    			// The grid row is deleted whether or not its record was recorded above.
		    			selectedRows[i].Delete( false );
					}
					
					
		    		// Enables Save Database in both the main menu and the toolbar, so the recorded
		    		// deletions can be written out. This step runs only if the whole loop finished
		    		// without an exception.
		    		m_mapMainMenuItems[CONTEXT_MENU_ITEMS.SAVE_DATABASE.ToString()].Enabled = true;      
		    		( m_mapToolbarItems[CONTEXT_MENU_ITEMS.SAVE_DATABASE.ToString()] as ToolBase ).SharedProps.Enabled = true;
				}
			}
			catch( Exception ) 
			{
				
			}
		}
		
		#endregion
    }
}
