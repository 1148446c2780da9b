/*
 * Keeps an editable copy of the shared Method table, filtered by a filter string, and answers
 * data-change requests from the summary view. ReInitialize and Refresh import the filtered rows
 * into a table cloned from the shared one. Save takes the save lock and applies local deletions,
 * edits and additions to the shared table by ProjectMethodID. It then saves through the data
 * access object and accepts the local changes. MethodTableViewer_AfterDataChanged answers a
 * summary view request by raising AfterDataChanged with a copy of the local table.
 */
using System;
using System.Data;
using Agilent.MassSpectrometry.Optimator.DataAccessManager;

namespace Agilent.MassSpectrometry.Optimator.DataSourceManager
{
	internal sealed class MethodTableViewer: TallalorBaseViewManager, ITallalorDataViewerObject, IDataChangeEvent
	{
		#region constructor ---------------------------------
		public MethodTableViewer(ITallalorFilterClause FilterClause) : base(FilterClause)
		{

		}
		#endregion constructor 
		#region IDataChangeEvent Members
		/// <summary>
		/// event delegate for data change.
		/// </summary>
		private EventAfterDataChanged d;
		
		/// <summary>
		/// signifies that data has been changed
		/// </summary>
		public event EventAfterDataChanged AfterDataChanged
		{
			add
			{
				// Subscriptions are added and removed under a lock on this instance, so concurrent
				// subscribers do not overwrite each other's changes to the delegate.
				lock(this)
				{
					d += value;
				}
			}
			remove
			{
				lock(this)
				{
					d -= value;
				}
			}
		}

		#endregion IDataChangeEvent


		#region methods ---------------------------------

		public override DataView GetDataView()
		{
			return m_TableDataView; 
		}

		/// <summary>
		/// delegate for settingup data change.
		/// </summary>
		public void MethodTableViewer_AfterDataChanged(object sender, DataChangedArgs e)
		{
			try
			{
				// Only a REQUEST aimed at the method view from the summary view is answered; a
				// SENT message, such as the reply raised below, falls through without action.
				if(e.TargetTableObject!= TABLE_VIEW_OBJECT.METHOD_VIEW)
					return;
				if(e.CommunicationMode == COMMUNICATION_MODE.REQUEST)
				{
					if(e.SourceTableObject == TABLE_VIEW_OBJECT.SUMMARY_VIEW)
					{
						DataSet dSet = new DataSet();
						// The clone keeps the table name Method, which is why the merge below can
						// find it; Merge copies the local rows with their states, so the reply
						// holds its own rows rather than those of m_DataTable.
						dSet.Tables.Add(m_DataTable.Clone());
						dSet.Tables["Method"].Merge(m_DataTable,true, MissingSchemaAction.Ignore);
						DataChangedArgs dcArg = new DataChangedArgs(COMMUNICATION_MODE.SENT,TABLE_VIEW_OBJECT.METHOD_VIEW,TABLE_VIEW_OBJECT.SUMMARY_VIEW, dSet);
						// With no subscriber d is null and this call throws; the catch below, like
						// any other failure here, only writes the message to the console.
						d(this,dcArg);
					}

				}
			}
			catch(System.Exception eSys)
			{
                    System.Console.WriteLine(eSys.Message);
			}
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
				// If the lock is refused, Save returns false and leaves both tables unchanged.
				locked = m_DataAccessObject.LockForSave();
				if(locked)
				{
					DeleteMethodTableRows();
					UpdateMethodRows();
					AddMethodTableRows();

					// Local changes are accepted only after they are copied into the shared table
					// and saved, because the three helpers read them through GetChanges.
					m_DataAccessObject.Save();
					m_DataTable.AcceptChanges();
					return true;
				}
				else
					return false;
			}
			catch(System.Data.ConstraintException cEx)
			{
				// RejectChanges drops the unsaved local edits, returning the copy to its last
				// accepted rows before the exception is rethrown.
				m_DataTable.RejectChanges();
				throw(cEx);
			}
			catch(System.Exception)
			{	
				m_DataTable.RejectChanges();
				throw;
			}
			finally
			{
				// The save lock is released only when this call was granted it.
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
			m_DataAccessObject = TallalorDataAccessManager.Instance().GetDataAccess("METHOD");
			m_DataTable = (m_DataAccessObject.GetDataSet()).Tables["Method"].Clone();

			DataRow [] rows = ((m_DataAccessObject.GetDataSet())).Tables["Method"].Select(m_FilterClauseString);
			foreach (DataRow ro in rows)
			{
				m_DataTable.ImportRow(ro);
			}

			// Marking imported rows Unchanged means Save later pushes only what the user changed
			// afterwards.
			m_DataTable.AcceptChanges();
			m_TableDataView = m_DataTable.DefaultView;
		}

		public override DataView Refresh()
		{
			// Clearing discards any unsaved local changes before the filtered rows are imported
			// again.
			m_DataTable.Clear();
			DataRow [] rows = ((m_DataAccessObject.GetDataSet())).Tables["Method"].Select(m_FilterClauseString);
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
		private void DeleteMethodTableRows()
		{
			//Method Table
			DataTable dTable;
			dTable = m_DataTable.GetChanges(DataRowState.Deleted);

			if( dTable != null && dTable.Rows.Count != 0 )
			{	   
				DataRow [] dRows ;
				// Deleted rows only have original values, so they are selected with
				// DataViewRowState.OriginalRows.
				dRows = dTable.Select("","", DataViewRowState.OriginalRows );

				object delKey;
				foreach(DataRow dRow in dRows)
				{
					// The Method table is keyed by ProjectMethodID alone, so a single value is
					// passed to Rows.Find.
					delKey = dRow["ProjectMethodID",DataRowVersion.Original];
					// A shared row that another viewer removed already is left as it is.
					DataRow sharedRow = m_DataAccessObject.GetDataSet().Tables["Method"].Rows.Find(delKey);
					if(sharedRow != null)
						sharedRow.Delete();
				}
			}
		}

		private void UpdateMethodRows()
		{	
			DataTable dTable;
			
			dTable = m_DataTable.GetChanges(DataRowState.Modified);

			if(  dTable != null && dTable.Rows.Count != 0 )
			{
				DataRow [] rows  = dTable.Select();
				object dKey ;
				DataRow dRow ;
				foreach(DataRow dr in rows)
				{
					// The Original ID finds the shared row even if ProjectMethodID itself was
					// edited, after which the changed ID is copied over like any other column.
					dKey = dr["ProjectMethodID", DataRowVersion.Original];
					dRow = m_DataAccessObject.GetDataSet().Tables["Method"].Rows.Find(dKey);
					// A shared row that another viewer removed or re-keyed has no place for the edit.
					if(dRow == null)
						continue;
	
					foreach(DataColumn dCol in dTable.Columns)
					{	
						// Only columns whose value changed are copied; two DBNull values count as
						// equal, so null columns are not rewritten.
						if(!dr[dCol,DataRowVersion.Original].Equals(dr[dCol,DataRowVersion.Current]))
						{
								dRow[dCol.ColumnName.ToString()] = dr[dCol.ColumnName.ToString()]; 
						}
					}
				}	
			}
		}

		private void AddMethodTableRows()
		{
			DataTable addedDt = m_DataTable.GetChanges( DataRowState.Added );
			if( addedDt != null && addedDt.Rows.Count != 0 )
			{
				DataRow borrowedDr;
				object dKey;
				DataRow existingDr;
				foreach (DataRow dr in addedDt.Rows)
				{
					borrowedDr = dr;
					dKey = borrowedDr["ProjectMethodID"];
					existingDr = m_DataAccessObject.GetDataSet().Tables["Method"].Rows.Find(dKey);
					// An added row whose ID already exists in the shared table overwrites that
					// row's differing columns instead of being imported again.
					if(existingDr != null)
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
						// ImportRow keeps the Added state, so the row is new in the shared table
						// as well.
						m_DataAccessObject.GetDataSet().Tables["Method"].ImportRow(borrowedDr);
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
