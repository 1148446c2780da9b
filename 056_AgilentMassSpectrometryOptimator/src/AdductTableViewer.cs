/*
 * Gives a filtered, editable copy of the shared "Adduct" table and writes the copy's edits back to
 * it. ReInitialize must run before Save or Refresh, since only it sets the data access object. It
 * clones the shared table's schema, imports the rows that match the filter string and marks them
 * unchanged, so later GetChanges calls see only the user's edits. Save takes a save lock, pushes
 * deletions, edits and additions into the shared table by AdductId, then calls the access object's
 * Save. Refresh reloads the copy from the shared table with the same filter.
 */
using System;
using System.Data;

using Agilent.MassSpectrometry.Optimator.DataAccessManager;
using TallalorSeriesName = Agilent.MassSpectrometry.Optimator.DataAccessManager.TABLE_DATA_OBJECT;

namespace Agilent.MassSpectrometry.Optimator.DataSourceManager
{
	internal sealed class AdductTableViewer : TallalorBaseViewManager, ITallalorDataViewerObject 
	{
		public AdductTableViewer(ITallalorFilterClause FilterClause) : base(FilterClause)
		{
		}



		
		/// <summary>
		/// Returns the view set by ReInitialize or Refresh; before either has run, it is the empty
		/// view made by the base constructor.
		/// </summary>
		public override DataView GetDataView()
		{
			return m_TableDataView;
		}
		public override bool Save()
		{
			bool locked = false;
			try
			{
				// When the lock is not granted, nothing is pushed, Save returns false and the
				// local edits stay pending.
				locked = m_DataAccessObject.LockForSave();
				if (locked)
				{
					// Get the changes
					DeleteAdductTableRows();
					UpdateAdductRows();
					AddAdductTableRows();
					// save it
					m_DataAccessObject.Save();
					// Accepting here, after the save, clears the pending state so the copy matches
					// what was pushed to the shared table.
					m_DataTable.AcceptChanges();
					return true;
				}
				return false;
			}
			catch(ConstraintException ce)
			{
				// Only the local copy drops its pending edits here; rows already written into the
				// shared table stay as they are.
				m_DataTable.RejectChanges();
				throw ce ;
			}
			catch(Exception)
			{
				m_DataTable.RejectChanges();
				throw ;
			}
			finally
			{
				// Releases the lock only when this call obtained it.
				if (locked)
					m_DataAccessObject.ReleaseForSave();
			}
		}
		public override void ReInitialize(ITallalorFilterClause FilterClause)
		{
			m_FilterClauseString = FilterClause.GetFilterString();
			m_FilterClause = FilterClause;
			m_DataAccessObject = TallalorDataAccessManager.Instance().GetDataAccess(TallalorSeriesName.ADDUCTS.ToString());
			
			// Clone copies only the schema, including the primary key, so the copy can take the
			// filtered rows as separate row objects.
			m_DataTable = m_DataAccessObject.GetDataSet().Tables["Adduct"].Clone();

			DataRow[] tableRows = m_DataAccessObject.GetDataSet().Tables["Adduct"].Select(m_FilterClauseString);
			foreach(DataRow tableRow in tableRows)
			{
				m_DataTable.ImportRow(tableRow);
			}
			// Imported rows keep the shared rows' state, and AcceptChanges marks them unchanged so
			// only later edits count as changes.
			m_DataTable.AcceptChanges();
			m_TableDataView = m_DataTable.DefaultView;
		}

		public override DataView Refresh()
		{
			// clear the old data
			m_DataTable.Clear();
			DataRow[] tableRows = m_DataAccessObject.GetDataSet().Tables["Adduct"].Select(m_FilterClauseString);
			foreach(DataRow tableRow in tableRows)
			{
				m_DataTable.ImportRow(tableRow);
			}
			m_DataTable.AcceptChanges();
			m_TableDataView = m_DataTable.DefaultView;
			return m_TableDataView;
		}
		#region private methods
		/// <summary>
		/// Rows.Find uses the shared table's primary key, so AdductId must be that key; an id that
		/// another viewer removed from the shared table already is skipped.
		/// </summary>
		private void DeleteAdductTableRows()
		{
			DataTable deletedAdducttable = m_DataTable.GetChanges( DataRowState.Deleted );
			if( ( deletedAdducttable != null ) && ( deletedAdducttable.Rows.Count != 0 ) )
			{
				// A deleted row exposes only its Original version, so the select asks for original
				// rows.
				DataRow[] changedRows = deletedAdducttable.Select("", "", DataViewRowState.OriginalRows );
				foreach(DataRow changedRow in changedRows)
				{
					object DeletedID = changedRow["AdductId", DataRowVersion.Original];
					DataRow sharedRow = m_DataAccessObject.GetDataSet().Tables["Adduct"].Rows.Find(DeletedID);
					if(sharedRow != null)
						sharedRow.Delete();
				}
			}
		}
		private void UpdateAdductRows()
		{
			DataTable modifiedAdducttable = m_DataTable.GetChanges( DataRowState.Modified );
			if((modifiedAdducttable != null) && ( modifiedAdducttable.Rows.Count != 0 ))
			{
				DataRow[] ModifiedRows = modifiedAdducttable.Select();
				foreach(DataRow ModifiedRow in ModifiedRows)
				{
					// The original id is used so that a row whose AdductId was edited still finds
					// its shared row.
					object AdductID			= ModifiedRow["AdductId"	, DataRowVersion.Original];
					DataRow oAdductRow		= m_DataAccessObject.GetDataSet().Tables["Adduct"].Rows.Find(AdductID);
					// A shared row that another viewer removed or re-keyed has no place for the edit.
					if(oAdductRow == null)
						continue;
					foreach(DataColumn dColumn in modifiedAdducttable.Columns)
					{
						// Only columns whose value changed are copied; a row where just one column
						// went from 1 to 2 writes that single column.
						if(!(ModifiedRow[dColumn, DataRowVersion.Original]).Equals(ModifiedRow[dColumn, DataRowVersion.Current]))
						{
							oAdductRow[dColumn.ColumnName.ToString()] = ModifiedRow[dColumn.ColumnName.ToString()];
						}
					}

				}
			}
		}
		private void AddAdductTableRows()
		{
			DataTable newAdducttable = m_DataTable.GetChanges( DataRowState.Added );
			if( (newAdducttable != null) && ( newAdducttable.Rows.Count != 0 ) )
			{
				foreach( DataRow newRow in newAdducttable.Rows)
				{
					object AdductID = newRow["AdductId"];
					DataRow originalAdductRow = m_DataAccessObject.GetDataSet().Tables["Adduct"].Rows.Find(AdductID);
					// An added row whose id already exists in the shared table is merged column by
					// column, because ImportRow would clash with the primary key.
					if(originalAdductRow!= null)
					{
						foreach(DataColumn dColumn in newAdducttable.Columns)
						{
							if(!(originalAdductRow[dColumn.ColumnName.ToString()]).Equals(newRow[dColumn.ColumnName.ToString()]))
							{
								originalAdductRow[dColumn.ColumnName.ToString()] = newRow[dColumn.ColumnName.ToString()];
							}
						}
					}
					else
					{
						m_DataAccessObject.GetDataSet().Tables["Adduct"].ImportRow(newRow);
					}
				}
			}
		}
		#endregion


		#region ITallalorDataSource Members

		/// <summary>
		/// These interface members forward to the overrides above.
		/// </summary>
		DataView ITallalorDataViewerObject.GetDataView()
		{
			return GetDataView();
		}

		bool ITallalorDataViewerObject.Save()
		{
			return Save();
		}

		DataView ITallalorDataViewerObject.Refresh()
		{
			return Refresh();	
		}

		#endregion
	}
}
