/*
 * Keeps an editable copy of the shared MSFragmentor table, limited to rows matching a filter
 * string, and writes the user's edits back into it. ReInitialize gets the data access object,
 * clones the shared table's schema and imports the filtered rows; Refresh repeats that import into
 * the same table. Save takes the save lock and pushes local deletions, edits and additions into
 * the shared table by a four-column key. It then has the data access object save and accepts the
 * local changes.
 */
using System;
using System.Data;
using Agilent.MassSpectrometry.Optimator.DataAccessManager;

namespace Agilent.MassSpectrometry.Optimator.DataSourceManager
{
	internal sealed class MSFragmentorViewer: TallalorBaseViewManager, ITallalorDataViewerObject
	{
		#region constructor
		public MSFragmentorViewer(ITallalorFilterClause FilterClause) : base(FilterClause)
		{

		}
		#endregion constructor

		#region methods ---------------------------------

		public override DataView GetDataView()
		{
			return m_TableDataView; 
		}

		/// <summary>
		/// Save the data
		/// </summary>
		/// <returns></returns>
		public override bool Save()
		{
			bool locked = false;
			try
			{
				// If the lock is refused, Save returns false and neither table is touched.
				locked = m_DataAccessObject.LockForSave();
				if(locked)
				{				

					// Each helper reads pending local changes through GetChanges, so all three
					// must run before AcceptChanges clears them.
					DeleteMSFragmentorTableRows();
					UpdateMSFragmentorTableRows();
					AddMSFragmentorTableRows();
					
					m_DataAccessObject.Save();
					m_DataTable.AcceptChanges();
					m_DataAccessObject.ReleaseForSave();
					// The lock is already released, so clearing the flag stops the finally block
					// from releasing it twice.
					locked = false;
					return true;
				}
				else
					return false;
			}
			catch(System.Data.ConstraintException)
			{
				// RejectChanges returns the local copy to its last accepted rows, dropping the
				// unsaved edits, before the exception reaches the caller.
				m_DataTable.RejectChanges();
				throw;
			}
			catch(System.Exception )
			{	
				m_DataTable.RejectChanges();
				throw;
			}
			finally
			{
				// The save lock is released here if it is still held.
				if(locked)
					m_DataAccessObject.ReleaseForSave();
			}
		}

		/// <summary>
		/// Creates the new table with specified filter, fetches the rows from the complete dataset.
		/// </summary>
		/// <param name="FilterClause"></param>
		public override void ReInitialize(ITallalorFilterClause FilterClause)
		{
			m_FilterClauseString = FilterClause.GetFilterString();
			m_FilterClause = FilterClause;
			m_DataAccessObject = TallalorDataAccessManager.Instance().GetDataAccess("MSFRAGMENTOR");
			m_DataTable = (m_DataAccessObject.GetDataSet()).Tables["MSFragmentor"].Clone();

			DataRow [] rows = ((m_DataAccessObject.GetDataSet())).Tables["MSFragmentor"].Select(m_FilterClauseString);
			foreach (DataRow ro in rows)
			{
				// AcceptChanges below marks every imported row Unchanged, so only edits made
				// afterwards count as changes at Save.
				m_DataTable.ImportRow(ro);
			}

			m_DataTable.AcceptChanges();
			m_TableDataView = m_DataTable.DefaultView;
		}
		public override DataView Refresh()
		{
			// Clear also drops unsaved local additions, edits and deletions; the view then shows
			// only what the shared table holds now.
			m_DataTable.Clear();
			DataRow [] rows = ((m_DataAccessObject.GetDataSet())).Tables["MSFragmentor"].Select(m_FilterClauseString);
			foreach (DataRow ro in rows)
			{
				m_DataTable.ImportRow(ro);
			}

			m_DataTable.AcceptChanges();
			m_TableDataView = m_DataTable.DefaultView;		
			return m_TableDataView;	
		}
		#endregion methods

		#region private methods
		private void DeleteMSFragmentorTableRows()
		{
			//MS Fragmentor Table
			DataTable dTable;
			dTable = m_DataTable.GetChanges(DataRowState.Deleted);

			if( dTable != null && dTable.Rows.Count != 0 )
			{	   
				DataRow [] dRows ;
				// Deleted rows have no current version, so they are selected as original rows and
				// keyed by their Original values.
				dRows = dTable.Select("","", DataViewRowState.OriginalRows );

				// The values must follow the order of the shared table's primary key columns,
				// because Rows.Find matches the array position by position.
				object[] delKey = new object[4];
				foreach(DataRow dRow in dRows)
				{
					delKey[0] = dRow["CompoundID",DataRowVersion.Original];
					delKey[1] = dRow["ProjectMethodID",DataRowVersion.Original];
					delKey[2] = dRow["PrecursorIon",DataRowVersion.Original];
					delKey[3] = dRow["Fragmentor",DataRowVersion.Original];
					// A shared row that another viewer removed already is left as it is.
					DataRow sharedRow = m_DataAccessObject.GetDataSet().Tables["MSFragmentor"].Rows.Find(delKey);
					if(sharedRow != null)
						sharedRow.Delete();
				}
			}
		}

		private void UpdateMSFragmentorTableRows()
		{
			
			DataTable dTable;
			
			dTable = m_DataTable.GetChanges(DataRowState.Modified);

			if(  dTable != null && dTable.Rows.Count != 0 )
			{
				DataRow [] rows  = dTable.Select();
				object[] dKey = new object[4];
				DataRow dRow ;
				foreach(DataRow dr in rows)
				{
					// Original values are used so an edited key still finds its shared row:
					// Fragmentor changed from 100 to 120 is looked up under 100, and the column
					// loop then writes 120.
					dKey[0] = dr["CompoundID", DataRowVersion.Original];
					dKey[1] = dr["ProjectMethodID", DataRowVersion.Original];
					dKey[2] = dr["PrecursorIon", DataRowVersion.Original];
					dKey[3] = dr["Fragmentor", DataRowVersion.Original];
					dRow = m_DataAccessObject.GetDataSet().Tables["MSFragmentor"].Rows.Find(dKey);
					// A shared row that another viewer removed or re-keyed has no place for the edit.
					if(dRow == null)
						continue;
	
					foreach(DataColumn dCol in dTable.Columns)
					{	
						// Only changed columns are copied, leaving other columns of the shared row
						// as they are; two DBNull values compare equal.
						if(!dr[dCol,DataRowVersion.Original].Equals(dr[dCol,DataRowVersion.Current]))
						{
								dRow[dCol.ColumnName.ToString()] = dr[dCol.ColumnName.ToString()]; 
						}
					}
				}	
			}
		}

		private void AddMSFragmentorTableRows()
		{
			DataTable addedDt = m_DataTable.GetChanges( DataRowState.Added );
			if( addedDt != null && addedDt.Rows.Count != 0 )
			{
				DataRow borrowedDr;
				object[] dKey = new object[4];
				DataRow existingDr;
				foreach (DataRow dr in addedDt.Rows)
				{
					borrowedDr = dr;
					dKey[0] = borrowedDr["CompoundID"];
					dKey[1] = borrowedDr["ProjectMethodID"];
					dKey[2] = borrowedDr["PrecursorIon"];
					dKey[3] = borrowedDr["Fragmentor"];
					// Added rows have only current values; when the shared table already holds the
					// key, its differing columns are overwritten instead of importing a duplicate.
					existingDr = m_DataAccessObject.GetDataSet().Tables["MSFragmentor"].Rows.Find(dKey);
					if(existingDr!=null)
					{
						foreach(DataColumn dCol in addedDt.Columns)
						{
							if(!existingDr[dCol.ColumnName.ToString()].Equals(borrowedDr[dCol.ColumnName.ToString()]))
							{
								existingDr[dCol.ColumnName.ToString()] = borrowedDr[dCol.ColumnName.ToString()]; 
							}
						}
					}
					else
					{
						m_DataAccessObject.GetDataSet().Tables["MSFragmentor"].ImportRow(borrowedDr);
					}
				}
			}
		}
		#endregion private methods

        #region ITallalorDataViewerObject Members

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
