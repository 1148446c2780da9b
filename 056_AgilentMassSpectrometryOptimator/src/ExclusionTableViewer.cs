/*
 * Keeps a filtered local copy of the central Exclusion table for editing, and writes the edits
 * back to it. ReInitialize stores the filter, gets the EXCLUSION data access object, clones the
 * table schema and imports the matching rows. Refresh repeats that import with the stored filter
 * and data access object, so ReInitialize must have run first. Save takes the save lock, applies
 * local deletes, edits and inserts to the central table in that order (matched by ExclusionID),
 * asks the data access object to save, then accepts the local changes. The interface members
 * forward to the public overrides.
 */
using System;
using System.Linq;
using System.Data;
using Agilent.MassSpectrometry.Optimator.DataAccessManager;

namespace Agilent.MassSpectrometry.Optimator.DataSourceManager
{
    internal sealed class ExclusionTableViewer : TallalorBaseViewManager, ITallalorDataViewerObject
    {
        public ExclusionTableViewer(ITallalorFilterClause FilterClause) :
            base(FilterClause)
        {
        }

        public override DataView GetDataView()
        {
            return m_TableDataView;
        }

        public override bool Save()
        {
            // Records whether LockForSave succeeded, so the finally block releases the lock only
            // when it was taken; a refused lock returns false before anything is touched.
            bool lockTaken = false;
            try
            {
                if (!m_DataAccessObject.LockForSave())
                {
                    return false;
                }
                lockTaken = true;

                //////////////////////////////////////////////////////////////////////////////
                //Delete rows
                DataTable modifiedTable = m_DataTable.GetChanges(DataRowState.Deleted);
                if (null != modifiedTable && 0 != modifiedTable.Rows.Count)
                {
                    // Deleted rows have no Current version, so they are selected as original rows
                    // and their key is read from the Original version; reading Current on them
                    // would throw.
                    DataRow[] rows = modifiedTable.Select("", "", DataViewRowState.OriginalRows);
                    foreach (DataRow dr in rows)
                    {
                        //Get Primary Key;
                        Object keyField = dr["ExclusionID", DataRowVersion.Original];
                        // Find depends on the central Exclusion table having ExclusionID as its
                        // primary key; a key that another viewer removed there already is skipped.
                        DataRow delRow = m_DataAccessObject.GetDataSet().Tables["Exclusion"].Rows.Find(keyField);
                        if (null != delRow)
                        {
                            delRow.Delete();
                        }
                    }
                }
                // Only the change copy is emptied before the variable is reused; the local table
                // keeps its pending changes until AcceptChanges below.
                if (null != modifiedTable)
                {
                    modifiedTable.Clear();
                }

                //////////////////////////////////////////////////////////////////////////////
                //Update rows
                modifiedTable = m_DataTable.GetChanges(DataRowState.Modified);
                if (null != modifiedTable && 0 != modifiedTable.Rows.Count)
                {
                    // The key is taken from the Original version so that a row whose ExclusionID
                    // was edited still finds its central row; the new ID is then copied along with
                    // the other changed columns.
                    DataRow[] rows = modifiedTable.Select();
                    foreach (DataRow dr in rows)
                    {
                        //Get Primary Key;
                        Object keyField = dr["ExclusionID", DataRowVersion.Original];

                        //Find Row
                        DataRow currRow;
                        currRow = m_DataAccessObject.GetDataSet().Tables["Exclusion"].Rows.Find(keyField);
                        // A central row that another viewer removed or re-keyed has no place for the edit.
                        if (null == currRow)
                        {
                            continue;
                        }
                        //Update all the columns
                        foreach (DataColumn dc in modifiedTable.Columns)
                        {
                            // Only columns whose Original and Current values differ are written,
                            // so a column left alone here never overwrites the central value; e.g.
                            // a row that changed only column X from 5 to 7 writes just X = 7.
                            if (false ==
                                (dr[dc, DataRowVersion.Original]).Equals(dr[dc, DataRowVersion.Current]))
                            {
                                currRow[dc.ColumnName.ToString()] = dr[dc.ColumnName.ToString()];
                            }
                        }
                    }
                }
                if (null != modifiedTable)
                {
                    modifiedTable.Clear();
                }

                //////////////////////////////////////////////////////////////////////////////
                //Insert rows
                modifiedTable = m_DataTable.GetChanges(DataRowState.Added);
                if (null != modifiedTable && 0 != modifiedTable.Rows.Count)
                {
                    foreach(DataRow dr in modifiedTable.Rows)
                    {
                        //Check unique value
                        //Get the primary key field
                        Object keyField = dr["ExclusionID"];
                        DataRow existingRow;
                        existingRow = m_DataAccessObject.GetDataSet().Tables["Exclusion"].Rows.Find(keyField);
                        // An added row whose ExclusionID already exists centrally overwrites the
                        // differing columns of that row instead of importing a second row with the
                        // same primary key.
                        if (null != existingRow)
                        {
                            //Replace existing row
                            foreach (DataColumn dc in modifiedTable.Columns)
                            {
                                if (false ==
                                    (existingRow[dc.ColumnName.ToString()]).Equals(dr[dc.ColumnName.ToString()]))
                                {
                                    existingRow[dc.ColumnName.ToString()] = dr[dc.ColumnName.ToString()];
                                }
                            }
                        }
                        else
                        {
                            //Insert new row
                            m_DataAccessObject.GetDataSet().Tables["Exclusion"].ImportRow(dr);
                        }
                    }
                }
                if (null != modifiedTable)
                {
                    modifiedTable.Clear();
                }

                ////Save All the changes
                m_DataAccessObject.Save();

                /////////////////////////////////////////////////////////////////////////
                m_DataTable.AcceptChanges();

                m_DataAccessObject.ReleaseForSave();
                return true;
            }
            catch (System.Data.ConstraintException)
            {
                //Recover from error
                m_DataTable.RejectChanges();
                // All unsaved local edits are discarded before the original exception reaches the
                // caller, so the view falls back to the rows as last loaded or accepted.
                throw;
            }
            catch (System.Exception)
            {
                //Recover from error
                m_DataTable.RejectChanges();
                throw;
            }
            finally
            {
                if (lockTaken)
                {
                    m_DataAccessObject.ReleaseForSave();
                }
            }
        }

        public override void ReInitialize(ITallalorFilterClause FilterClause)
        {
            // The filter string is built once here, and Refresh reuses it without asking the
            // filter again.
            m_FilterClauseString = FilterClause.GetFilterString();
            m_FilterClause = FilterClause;

            //get data from Central database
            m_DataAccessObject = TallalorDataAccessManager.Instance().GetDataAccess("EXCLUSION");

            //Create Schemas
            m_DataTable = m_DataAccessObject.GetDataSet().Tables["Exclusion"].Clone();

            DataRow[] rows = m_DataAccessObject.GetDataSet().Tables["Exclusion"].Select(m_FilterClauseString);
            foreach (DataRow dr in rows)
            {
                m_DataTable.ImportRow(dr);
            }
            // ImportRow keeps each row's state, so AcceptChanges marks the imported rows Unchanged
            // and the next Save sends only edits made after loading.
            m_DataTable.AcceptChanges();
            m_TableDataView = m_DataTable.DefaultView;
        }

        public override DataView Refresh()
        {
            // Clearing drops local rows together with their pending changes, so unsaved edits are
            // lost on Refresh.
            m_DataTable.Clear();
            DataRow[] rows = m_DataAccessObject.GetDataSet().Tables["Exclusion"].Select(m_FilterClauseString);
            foreach (DataRow dr in rows)
            {
                m_DataTable.ImportRow(dr);
            }
            m_DataTable.AcceptChanges();
            m_TableDataView = m_DataTable.DefaultView;
            return m_TableDataView;
        }

        #region ITallalorDataViewerObject Members

        DataView ITallalorDataViewerObject.GetDataView()
        {
            return this.GetDataView();
        }

        bool ITallalorDataViewerObject.Save()
        {
            return this.Save();
        }

        DataView ITallalorDataViewerObject.Refresh()
        {
            return this.Refresh();
        }

        #endregion
    }
}
