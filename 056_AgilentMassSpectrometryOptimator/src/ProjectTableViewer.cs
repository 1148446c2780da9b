using System;
using System.Data;
using Agilent.MassSpectrometry.Optimator.DataAccessManager;

namespace Agilent.MassSpectrometry.Optimator.DataSourceManager
{
	/// <summary>
	/// Viewer over the filtered "Project" table, keyed on ProjectName alone.
	/// </summary>
	internal sealed class ProjectTableViewer: TallalorBaseViewManager, ITallalorDataViewerObject
	{
		#region constructor
		public ProjectTableViewer(ITallalorFilterClause FilterClause) : base(FilterClause){}
		#endregion constructor ---------------------------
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
				// Nothing is written back unless the shared data access object grants the save
				// lock; false means the lock was refused.
				locked = m_DataAccessObject.LockForSave();
				if(locked)
				{				

					// Deletes run before updates and additions so that a re-added name does not
					// collide with a row still due for removal.
					DeleteProjectTableRows();
					UpdateProjectTableRows();
					AddProjectTableRows();
					
					// Local changes are accepted only after the helpers have read them through
					// GetChanges and the data access Save succeeded.
					m_DataAccessObject.Save();
					m_DataTable.AcceptChanges();
					m_DataAccessObject.ReleaseForSave();
					locked = false;
					return true;
				}
				else
					return false;
			}
			catch(System.Data.ConstraintException)
			{
				// Local edits are rolled back on any failure and the exception is rethrown.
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
            // Only a TallalorFilterClause is accepted here; any other implementation gives null
            // and the next line throws.
            TallalorFilterClause ClauseRef = FilterClause as TallalorFilterClause;
            m_FilterClauseString = ClauseRef.GetFilterString();
			m_FilterClause = FilterClause;
			m_DataAccessObject = TallalorDataAccessManager.Instance().GetDataAccess("PROJECT");
			// Clone copies only the schema, so edits stay in this view until Save copies them
			// across.
			m_DataTable = (m_DataAccessObject.GetDataSet()).Tables["Project"].Clone();

			DataRow [] rows = ((m_DataAccessObject.GetDataSet())).Tables["Project"].Select(m_FilterClauseString);
			foreach (DataRow ro in rows)
			{
				m_DataTable.ImportRow(ro);
			}

			m_DataTable.AcceptChanges();
			m_TableDataView = m_DataTable.DefaultView;
		}
		public override DataView Refresh()
		{
			// Unsaved local edits are discarded when the rows are reloaded.
			m_DataTable.Clear();
			DataRow [] rows = ((m_DataAccessObject.GetDataSet())).Tables["Project"].Select(m_FilterClauseString);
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

		private void DeleteProjectTableRows()
		{
			DataTable proDt;
			proDt = m_DataTable.GetChanges(DataRowState.Deleted);

			if( proDt != null && proDt.Rows.Count != 0 )
			{	   
				DataRow [] proDRs ;
				proDRs = proDt.Select("","", DataViewRowState.OriginalRows );

				object proDelKey;
				foreach(DataRow dRow in proDRs)
				{
					// A project is found by its original name, which also covers a deleted row
					// whose name had been edited; one another viewer removed already is skipped.
					proDelKey = dRow["ProjectName",DataRowVersion.Original];
					DataRow proDelRow = m_DataAccessObject.GetDataSet().Tables["Project"].Rows.Find(proDelKey);
					if(proDelRow != null)
						proDelRow.Delete();
				}
			}
		}

		private void UpdateProjectTableRows()
		{			
			DataTable proDt;
			
			proDt = m_DataTable.GetChanges(DataRowState.Modified);

			if(  proDt != null && proDt.Rows.Count != 0 )
			{
				DataRow [] proRows  = proDt.Select();
				object proModtKey ;
				DataRow proMDRow ;
				foreach(DataRow proDr in proRows)
				{
					// A renamed project is still located through its original name.
					proModtKey = proDr["ProjectName", DataRowVersion.Original];
					proMDRow = m_DataAccessObject.GetDataSet().Tables["Project"].Rows.Find(proModtKey);
					// A shared row that another viewer removed or re-keyed has no place for the edit.
					if(proMDRow == null)
						continue;
	
					foreach(DataColumn dCol in proDt.Columns)
					{	
						// Only changed columns are copied, so other edits to the shared row
						// survive.
						if(!proDr[dCol,DataRowVersion.Original].Equals(proDr[dCol,DataRowVersion.Current]))
						{
							proMDRow[dCol.ColumnName.ToString()] = proDr[dCol.ColumnName.ToString()]; 
						}
					}
				}	
			}
		}

		private void AddProjectTableRows()
		{
			DataTable proAddedDt = m_DataTable.GetChanges( DataRowState.Added );
			if( proAddedDt != null && proAddedDt.Rows.Count != 0 )
			{
				DataRow proBorrowedDr;
				object proDKey;
				DataRow proExistingDr;
				foreach (DataRow dr in proAddedDt.Rows)
				{
					proBorrowedDr = dr;
					proDKey = proBorrowedDr["ProjectName"];
					proExistingDr = m_DataAccessObject.GetDataSet().Tables["Project"].Rows.Find(proDKey);
					// A name that already exists in the shared table is overwritten column by
					// column instead of added twice.
					if(proExistingDr!=null)
					{
						foreach(DataColumn dCol in proAddedDt.Columns)
						{
							if(!proExistingDr[dCol.ColumnName.ToString()].Equals(proBorrowedDr[dCol.ColumnName.ToString()]))
							{
								proExistingDr[dCol.ColumnName.ToString()] = proBorrowedDr[dCol.ColumnName.ToString()]; 
							}
						}
					}
					else
					{
						m_DataAccessObject.GetDataSet().Tables["Project"].ImportRow(proBorrowedDr);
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
