/*
 * Keeps an editable, filtered copy of the compound-related tables and writes the edits back to the
 * shared data access objects. ReInitialize copies the Compound, Method, CompoundResult, MSResult,
 * MSMSResult and ProjectCompound tables into m_DataSet. CreateCompoundSetupViewFromTables then
 * trims those tables with the filter clause and builds two join tables, and callers edit through
 * the DefaultView of one of them. Save takes a lock on every data access object and pushes the
 * pending deletes, updates and adds, with deletes handled children before parents. It then mirrors
 * the same edits into the local base tables and saves. Refresh and
 * CompoundsTableViewer_AfterDataChanged exchange the base tables with the summary view through the
 * AfterDataChanged event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

namespace Agilent.MassSpectrometry.Optimator.DataSourceManager
{
    /// <summary>
    /// Save and the REQUEST branch of the event handler depend on state that only ReInitialize (or
    /// a SENT event) sets up: the six data access fields and the tables in m_DataSet. Before that,
    /// Save throws on the first LockForSave call, and the handler's table lookups return null,
    /// which ends in an exception the handler swallows.
    /// </summary>
    internal sealed class CompoundsTableViewer : TallalorBaseViewManager, ITallalorDataViewerObject, IDataChangeEvent
    {
        /// <summary>
        /// Names of the relations and join tables that CreateCompoundSetupViewFromTables adds to
        /// m_DataSet. The save and sync methods look the two join tables up through
        /// TAB_COMP_PROJECTCOMP and TAB_COMPRESULT_METHOD, so renaming a constant changes both ends
        /// at once.
        /// </summary>
        const string REL_COMP_PROJECTCOMP = "Rel_Comp_ProjComp";
        const string TAB_COMP_PROJECTCOMP = "Tab_Comp_ProjComp";
        const string REL_COMPRESULT_METHOD = "Rel_CompResult_Method";
        const string TAB_COMPRESULT_METHOD = "Tab_CompResult_Method";
        const string REL_COMPPROJ_COMPRESULTMETHOD = "Rel_Comp_CompResultMethod";
        const string REL_COMPRESULTMETHOD_MSRESULT = "Rel_CompResultMethod_MSResult";
        const string REL_MSRESULT_MSMSRESULT = "Rel_MSResult_MSMSResult";
        const string REL_MS_MSMS = "REL_MS_MSMS";
        const string REL_COMPRESULT_MS_MSMS = "REL_COMPRESULT_MS_MSMS";
        const string REL_PROJCOMP_METHOD = "REL_PROJCOMP_METHOD";
        const string REL_PROJCOMP_METHOD_COMPRESULT_MS_MSMS = "REL_PROJCOMP_METHOD_COMPRESULT_MS_MSMS";
        const string REL_COMP_PROJCOMP_METHOD_COMPRESULT_MS_MSMS = "REL_COMP_PROJCOMP_METHOD_COMPRESULT_MS_MSMS";
        const string TAB_MS_MSMS = "TAB_MS_MSMS";
        const string TAB_COMPRESULT_MS_MSMS = "TAB_COMPRESULT_MS_MSMS";
        const string TAB_PROJCOMP_METHOD = "TAB_PROJCOMP_METHOD";
        const string TAB_PROJCOMP_METHOD_COMPRESULT_MS_MSMS = "TAB_PROJCOMP_METHOD_COMPRESULT_MS_MSMS";
        const string TAB_COMP_PROJCOMP_METHOD_COMPRESULT_MS_MSMS = "TAB_COMP_PROJCOMP_METHOD_COMPRESULT_MS_MSMS";
        const string FULL_TAB_COMP_PROJECTCOMP = "Full_Tab_Comp_ProjectComp";

        /// <summary>
        /// Comma-separated Compound column names, rebuilt by ReInitialize from the loaded Compound
        /// table. The save and sync methods split it to decide which join-table columns to copy
        /// into Compound rows, so every name in it must also exist in TAB_COMP_PROJECTCOMP.
        /// </summary>
        private string m_CompoundsColumn = string.Empty;
        /// <summary>
        /// Starts with a fixed list, but ReInitialize replaces it with every column of the loaded
        /// CompoundResult table. It drives both the columns given to the left outer join and the
        /// column copying for CompoundResult rows.
        /// </summary>
        private string m_CompoundsResultColumn = "CompoundID,ProjectMethodID,Flagged,FlagID,DateOptimized,InstrumentID";
        /// <summary>
        /// Never rebuilt. These three columns are copied whenever a join-table row creates or
        /// updates a ProjectCompound row. ProjectName and CompoundID together form the key the
        /// ProjectCompound lookups use.
        /// </summary>
        private string m_ProjectCompColumn = "ProjectName,CompoundID,VialNumber";

        /// <summary>
        /// Handles to the shared tables, assigned in ReInitialize. Save locks all six, writes into
        /// the DataSets they return from GetDataSet, then saves them. The local m_DataSet holds
        /// copies, so edits reach these objects only through Save.
        /// </summary>
        private DataAccessManager.ITallalorDataAccessObject m_CompoundsDataAccessObj;
        private DataAccessManager.ITallalorDataAccessObject m_CompoundsResultDataAccessObj;
        private DataAccessManager.ITallalorDataAccessObject m_ProjectCompoundInfoListObj;
        private DataAccessManager.ITallalorDataAccessObject m_MSDataAccessObj;
        private DataAccessManager.ITallalorDataAccessObject m_MSMSDataAccessObj;
        private DataAccessManager.ITallalorDataAccessObject m_MethodDataAccessObj;

        /// <summary>
        /// Local working set: copies of the six base tables plus the join tables and relations
        /// added by CreateCompoundSetupViewFromTables. Save reads its pending row states, so
        /// AcceptChanges on it must come only after the writes to the data access objects.
        /// </summary>
        DataSet m_DataSet;
        /// <summary>
        /// Comma-separated MSResult and MSMSResult column names, built in ReInitialize and used to
        /// copy changed values into the data access result rows.
        /// </summary>
        string m_MSResultsColumn;
        string m_MSMSResultsColumn;

        /// <summary>
        /// Raised to talk to the summary view: Refresh raises a REQUEST, and the handler raises a
        /// SENT carrying the base tables. It is invoked without a null check, so the call throws
        /// NullReferenceException when nothing is subscribed.
        /// </summary>
        public event EventAfterDataChanged AfterDataChanged;

        /// <summary>
        /// Only passes the filter clause to the base class and creates an empty working set. The
        /// tables, column lists and data access handles are filled in by ReInitialize.
        /// </summary>
        public CompoundsTableViewer(ITallalorFilterClause FilterClause)
            : base(FilterClause)
        {
            m_DataSet = new DataSet();
        }

        /// <summary>
        /// Handles both halves of the exchange with the summary view. A REQUEST from that view is
        /// answered with the current base tables, pending edits included. A SENT from it replaces
        /// the working set and rebuilds the views. Every exception is swallowed, including failures
        /// while building the reply, so the raiser never sees an error from here.
        /// </summary>
        public void CompoundsTableViewer_AfterDataChanged(object sender, DataChangedArgs e)
        {
            try
            {
                // Events aimed at any other view end the call here.
                if (e.TargetTableObject != TABLE_VIEW_OBJECT.COMPOUND_VIEW)
                {
                    return;
                }
                // A REQUEST from the summary view is answered by sending back copies of the six
                // base tables.
                if (e.CommunicationMode == COMMUNICATION_MODE.REQUEST && e.SourceTableObject == TABLE_VIEW_OBJECT.SUMMARY_VIEW)
                {
                    DataSet ds = new DataSet();
                    // Folds the edits made in the join tables back into the local base tables so
                    // the tables sent below reflect them. Errors here are swallowed, and the reply
                    // is still sent with whatever was synced. No AcceptChanges follows, so the
                    // edits stay pending and a later Save still sees them.
                    try
                    {
                        UpdateCompoundSetupTableRowsLocally();
                        DeleteCompoundSetupTableRowsLocally();
                        AddCompoundSetupTableRowsLocally();

                    }
                    catch (Exception)
                    {
                    }
                    // Clone copies only each table's schema. The join tables and relations are not
                    // sent, only the six base tables.
                    ds.Tables.Add(m_DataSet.Tables["Compound"].Clone());
                    ds.Tables.Add(m_DataSet.Tables["Method"].Clone());
                    ds.Tables.Add(m_DataSet.Tables["CompoundResult"].Clone());
                    ds.Tables.Add(m_DataSet.Tables["MSResult"].Clone());
                    ds.Tables.Add(m_DataSet.Tables["MSMSResult"].Clone());
                    ds.Tables.Add(m_DataSet.Tables["ProjectCompound"].Clone());

                    // Merge fills each empty clone with the rows of the matching working table,
                    // carrying their pending states along. The copies are separate row objects, so
                    // the receiver cannot change the local rows through them.
                    ds.Tables["Compound"].Merge(m_DataSet.Tables["Compound"], true, MissingSchemaAction.Ignore);
                    ds.Tables["Method"].Merge(m_DataSet.Tables["Method"], true, MissingSchemaAction.Ignore);
                    ds.Tables["CompoundResult"].Merge(m_DataSet.Tables["CompoundResult"], true, MissingSchemaAction.Ignore);
                    ds.Tables["MSResult"].Merge(m_DataSet.Tables["MSResult"], true, MissingSchemaAction.Ignore);
                    ds.Tables["MSMSResult"].Merge(m_DataSet.Tables["MSMSResult"], true, MissingSchemaAction.Ignore);
                    ds.Tables["ProjectCompound"].Merge(m_DataSet.Tables["ProjectCompound"], true, MissingSchemaAction.Ignore);
                    // The reply is marked SENT and goes from COMPOUND_VIEW to SUMMARY_VIEW, the
                    // reverse direction of the request.
                    DataChangedArgs args = new DataChangedArgs(COMMUNICATION_MODE.SENT, TABLE_VIEW_OBJECT.COMPOUND_VIEW,
                       TABLE_VIEW_OBJECT.SUMMARY_VIEW, ds);
                    // With no subscriber this call throws NullReferenceException, which the outer
                    // catch swallows.
                    AfterDataChanged(this, args);
                }
                if (e.CommunicationMode == COMMUNICATION_MODE.SENT && e.SourceTableObject == TABLE_VIEW_OBJECT.SUMMARY_VIEW)
                {
                    // The incoming set replaces the working set wholesale, so any unsaved local
                    // edits are dropped. Unlike in ReInitialize, no AcceptChanges follows the
                    // rebuild, so values written while rebuilding remain pending changes.
                    m_DataSet.Clear();
                    m_DataSet = e.DataSet.Copy();
                    // Applies the filter to the new set and rebuilds the join tables, relations
                    // and m_TableDataView on it.
                    CreateCompoundSetupViewFromTables();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the view set by the last CreateCompoundSetupViewFromTables, which is the
        /// DefaultView of TAB_COMP_PROJECTCOMP; callers edit the join table through it.
        /// </summary>
        public override DataView GetDataView()
        {
            return m_TableDataView;
        }

        /// <summary>
        /// Writes the pending edits of m_DataSet to the six data access objects under their save
        /// locks and returns true. It returns false without writing when any lock is refused. On an
        /// exception the local pending edits are rejected and the exception is rethrown, but edits
        /// already copied into the data access DataSets are left there. The locks are released in
        /// every case.
        /// </summary>
        public override bool Save()
        {
            try
            {
                bool bSaveLocked = false;
                // Because && short-circuits, locking stops at the first object that refuses, and
                // the later objects are not asked. The order of this chain is the order in which
                // locks are taken.
                if (m_CompoundsDataAccessObj.LockForSave() && m_MSDataAccessObj.LockForSave() && m_MSMSDataAccessObj.LockForSave() &&
                    m_ProjectCompoundInfoListObj.LockForSave() && m_MethodDataAccessObj.LockForSave() && m_CompoundsResultDataAccessObj.LockForSave())
                {
                    bSaveLocked = true;
                }
                if (bSaveLocked == true)
                {
                    // DeleteCompoundSetupTableRows removes MSMS, MS and CompoundResult rows before
                    // Compound and ProjectCompound rows, so children leave the data access tables
                    // before their parents. All three methods find their work through GetChanges,
                    // so they must run before AcceptChanges.
                    DeleteCompoundSetupTableRows();
                    UpdateCompoundSetupTableRows();
                    AddCompoundSetupTableRows();

                    // Mirrors the same edits into the local base tables so they agree with the
                    // join tables once changes are accepted. This must run before AcceptChanges,
                    // because each method finds its work through GetChanges, which is empty
                    // afterwards. Errors here are swallowed so the data access saves below still
                    // run.
                    try
                    {
                        DeleteCompoundSetupTableRowsLocally();
                        UpdateCompoundSetupTableRowsLocally();
                        AddCompoundSetupTableRowsLocally();
                    }
                    catch (Exception)
                    {
                    }

                    // Local changes are accepted only after every data access Save succeeds. If a
                    // Save throws, RejectChanges in the catch undoes the pending local edits.
                    m_CompoundsDataAccessObj.Save();
                    m_MSDataAccessObj.Save();
                    m_MSMSDataAccessObj.Save();
                    m_ProjectCompoundInfoListObj.Save();
                    m_MethodDataAccessObj.Save();
                    m_CompoundsResultDataAccessObj.Save();
                    // Everything local is marked unchanged only after all six Save calls have
                    // returned, so a later Save does not push the same edits again.
                    m_DataSet.AcceptChanges();
                    return true;
                }
                else
                {
                    // At least one lock was refused, so nothing was written. The finally block
                    // below also calls ReleaseForSave on all six.
                    m_CompoundsDataAccessObj.ReleaseForSave();
                    m_MSDataAccessObj.ReleaseForSave();
                    m_MSMSDataAccessObj.ReleaseForSave();
                    m_ProjectCompoundInfoListObj.ReleaseForSave();
                    m_MethodDataAccessObj.ReleaseForSave();
                    m_CompoundsResultDataAccessObj.ReleaseForSave();
                    return false;
                }

            }
            catch (ConstraintException x)
            {
                Console.WriteLine(x.Message);
                // RejectChanges restores every local table, join tables included, to its last
                // accepted state.
                m_DataSet.RejectChanges();
                throw;
            }
            catch (Exception)
            {
                m_DataSet.RejectChanges();
                throw;
            }
            finally
            {
                // Runs on every exit, including the successful return and the false branch, so
                // each of the six objects gets ReleaseForSave whether or not its lock was taken.
                m_CompoundsDataAccessObj.ReleaseForSave();
                m_MSDataAccessObj.ReleaseForSave();
                m_MSMSDataAccessObj.ReleaseForSave();
                m_ProjectCompoundInfoListObj.ReleaseForSave();
                m_MethodDataAccessObj.ReleaseForSave();
                m_CompoundsResultDataAccessObj.ReleaseForSave();
            }
        }

        /// <summary>
        /// Rebuilds everything for a new filter. It fetches the six data access objects, copies
        /// their tables into a new working set, derives the column lists, strips constraints and
        /// builds the join views. It then accepts all changes so the rebuilt state counts as
        /// unedited. Exceptions propagate to the caller.
        /// </summary>
        public override void ReInitialize(ITallalorFilterClause FilterClause)
        {
            try
            {
                m_FilterClauseString = FilterClause.GetFilterString();
                m_FilterClause = FilterClause;

                // The handles come from the data access manager singleton, keyed by the name of
                // each table enum value. Every later Save goes through these same objects.
                m_CompoundsDataAccessObj = DataAccessManager.TallalorDataAccessManager.Instance().GetDataAccess(DataAccessManager.TABLE_DATA_OBJECT.COMPOUND.ToString());
                m_MethodDataAccessObj = DataAccessManager.TallalorDataAccessManager.Instance().GetDataAccess(DataAccessManager.TABLE_DATA_OBJECT.METHOD.ToString());
                m_CompoundsResultDataAccessObj = DataAccessManager.TallalorDataAccessManager.Instance().GetDataAccess(DataAccessManager.TABLE_DATA_OBJECT.COMPOUNDRESULT.ToString());
                m_MSDataAccessObj = DataAccessManager.TallalorDataAccessManager.Instance().GetDataAccess(DataAccessManager.TABLE_DATA_OBJECT.MSRESULTS.ToString());
                m_ProjectCompoundInfoListObj = DataAccessManager.TallalorDataAccessManager.Instance().GetDataAccess(DataAccessManager.TABLE_DATA_OBJECT.PROJECTCOMPOUND.ToString());
                m_MSMSDataAccessObj = DataAccessManager.TallalorDataAccessManager.Instance().GetDataAccess(DataAccessManager.TABLE_DATA_OBJECT.MSMSRESULTS.ToString());

                // Copy gives each local table its own rows, so edits made in the viewer stay out
                // of the data access tables until Save pushes them. A missing table name makes the
                // indexer return null, and the Copy call then throws.
                m_DataSet = new DataSet();
                m_DataSet.Tables.Add(m_CompoundsDataAccessObj.GetDataSet().Tables["Compound"].Copy());
                m_DataSet.Tables.Add(m_MethodDataAccessObj.GetDataSet().Tables["Method"].Copy());
                m_DataSet.Tables.Add(m_CompoundsResultDataAccessObj.GetDataSet().Tables["CompoundResult"].Copy());
                m_DataSet.Tables.Add(m_MSDataAccessObj.GetDataSet().Tables["MSResult"].Copy());
                m_DataSet.Tables.Add(m_MSMSDataAccessObj.GetDataSet().Tables["MSMSResult"].Copy());
                m_DataSet.Tables.Add(m_ProjectCompoundInfoListObj.GetDataSet().Tables["ProjectCompound"].Copy());

                // Each list is built as a comma plus the caption for every column, then trimmed.
                // For example, captions CompoundID and Name give ",CompoundID,Name" and then
                // "CompoundID,Name". The lists are later used as column names, which relies on
                // each caption matching its column name, as it does by DataColumn default.
                StringBuilder builder = new StringBuilder();
                m_CompoundsColumn = string.Empty;
                builder = new StringBuilder();
                foreach (DataColumn tbColumn in m_DataSet.Tables["Compound"].Columns)
                {
                    builder.Append("," + tbColumn.Caption);
                }
                m_CompoundsColumn = builder.ToString().Trim(new char[] { ',' });

                m_CompoundsResultColumn = "";
                builder = new StringBuilder();
                foreach (DataColumn tbColumn in m_DataSet.Tables["CompoundResult"].Columns)
                {
                    builder.Append("," + tbColumn.Caption);
                }
                m_CompoundsResultColumn = builder.ToString().Trim(new char[] { ',' });

                m_MSResultsColumn = "";
                builder = new StringBuilder();
                foreach (DataColumn tbColumn in m_DataSet.Tables["MSResult"].Columns)
                {
                    builder.Append("," + tbColumn.Caption);
                }
                m_MSResultsColumn = builder.ToString().Trim(new char[] { ',' });

                m_MSMSResultsColumn = "";
                builder = new StringBuilder();
                foreach (DataColumn tbColumn in m_DataSet.Tables["MSMSResult"].Columns)
                {
                    builder.Append("," + tbColumn.Caption);
                }
                m_MSMSResultsColumn = builder.ToString().Trim(new char[] { ',' });


                // Local tables keep no constraints, and every column accepts DBNull, so the viewer
                // can hold partial rows and rows whose parents were filtered away. The Locally
                // methods search with sorted DefaultView.FindRows and row scans instead of
                // Rows.Find.
                int tableCount;
                for (tableCount = m_DataSet.Tables.Count - 1; tableCount >= 0; tableCount--)
                {
                    m_DataSet.Tables[tableCount].Constraints.Clear();
                    foreach (DataColumn dc in m_DataSet.Tables[tableCount].Columns)
                    {
                        dc.AllowDBNull = true;
                    }
                }
                // The AcceptChanges after the view is built makes the join rows, and the default
                // flags written into MSMSResult, part of the baseline. As a result, Save does not
                // treat any of them as an edit.
                CreateCompoundSetupViewFromTables();
                m_DataSet.AcceptChanges();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Asks the summary view for data by raising a REQUEST with an empty DataSet, then returns
        /// m_TableDataView as it stands once the subscribers return. If a subscriber answers
        /// synchronously with a SENT event to this class's handler, the view has already been
        /// rebuilt on that data; otherwise the old view is returned. With no subscriber the raise
        /// throws and the exception is rethrown.
        /// </summary>
        public override DataView Refresh()
        {
            try
            {
                DataChangedArgs args = new DataChangedArgs(COMMUNICATION_MODE.REQUEST, TABLE_VIEW_OBJECT.COMPOUND_VIEW,
                    TABLE_VIEW_OBJECT.SUMMARY_VIEW, new DataSet());
                AfterDataChanged(this, args);

                return m_TableDataView;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Applies the pending deletions of the working set to the data access tables in this
        /// order: MSMSResult, MSResult, CompoundResult through the TAB_COMPRESULT_METHOD join
        /// table, then the Compound and ProjectCompound rows behind deleted TAB_COMP_PROJECTCOMP
        /// rows. Rows are located with Rows.Find, so each data access table needs a primary key
        /// whose columns follow the order of the key arrays. A row that is not found is skipped.
        /// </summary>
        private void DeleteCompoundSetupTableRows()
        {
            //First delete the MSMS rows as they are children of the MS Rows.
            DataTable tb = m_DataSet.Tables["MSMSResult"].GetChanges(DataRowState.Deleted);
            if (!(tb == null) && tb.Rows.Count != 0)
            {
                // Deleted rows have only an Original version, so they are read with
                // DataViewRowState.OriginalRows, and every value is taken with
                // DataRowVersion.Original.
                DataRow[] rodrRows = tb.Select("", "", DataViewRowState.OriginalRows);
                foreach (DataRow odrRow in rodrRows)
                {
                    object[] objArray = new object[] { 
                        odrRow["CompoundID", DataRowVersion.Original], odrRow["ProjectMethodID", DataRowVersion.Original], odrRow["PrecursorIon", DataRowVersion.Original], odrRow["ProductIon", DataRowVersion.Original]
                     };
                    // The key is CompoundID, ProjectMethodID, PrecursorIon and ProductIon, in that
                    // order. Find returns null when nothing matches, and the row is then skipped.
                    DataRow row = m_MSMSDataAccessObj.GetDataSet().Tables["MSMSResult"].Rows.Find(objArray);
                    if (!(row == null))
                    {
                        row.Delete();
                    }
                }
            }

            //Delete the MS Rows first as they are children of the CompoundResult Rows.
            tb = m_DataSet.Tables["MSResult"].GetChanges(DataRowState.Deleted);
            if (!(tb == null) && tb.Rows.Count != 0)
            {
                DataRow[] rodrRows = tb.Select("", "", DataViewRowState.OriginalRows);
                foreach (DataRow odrRow in rodrRows)
                {
                    object[] objArray = new object[] { 
                        odrRow["CompoundID", DataRowVersion.Original], odrRow["ProjectMethodID", DataRowVersion.Original], odrRow["PrecursorIon", DataRowVersion.Original]
                     };
                    DataRow row = m_MSDataAccessObj.GetDataSet().Tables["MSResult"].Rows.Find(objArray);
                    if (!(row == null))
                    {
                        row.Delete();
                    }
                }
            }

            //TAB_COMPRESULT_METHOD view keys change and the primary key is not part of the view. 
            //The underlying table should be deleted using the keys in the deleted rows with row version.
            tb = m_DataSet.Tables[TAB_COMPRESULT_METHOD].GetChanges(DataRowState.Deleted);
            if (!(tb == null) && tb.Rows.Count != 0)
            {
                DataRow[] rodrRows = tb.Select("", "", DataViewRowState.OriginalRows);
                foreach (DataRow odrRow in rodrRows)
                {
                    object[] objArray = new object[] { 
                        odrRow["CompoundID", DataRowVersion.Original], odrRow["ProjectMethodID", DataRowVersion.Original]
                     };
                    // The CompoundResult row is keyed by CompoundID and ProjectMethodID, both read
                    // from the original values of the deleted join row.
                    DataRow row = m_CompoundsResultDataAccessObj.GetDataSet().Tables["CompoundResult"].Rows.Find(objArray);
                    if (!(row == null))
                    {
                        row.Delete();
                    }
                }
            }

            //Do the Compound Project Name mapping
            tb = m_DataSet.Tables[TAB_COMP_PROJECTCOMP].GetChanges(DataRowState.Deleted);
            if (!(tb == null) && tb.Rows.Count != 0)
            {
                DataRow[] rodrRows = tb.Select("", "", DataViewRowState.OriginalRows);
                foreach (DataRow odrRow in rodrRows)
                {
                    ITallalorFilterClause clause = new TallalorFilterClause();
                    // The values are wrapped in single quotes, with embedded single quotes
                    // doubled, and placed into the filter text.
                    clause.AddFilter("CompoundID", OperatorType.EQUAL, "'" + odrRow["CompoundID", DataRowVersion.Original].ToString().Replace("'", "''") + "'",
                        ClauseCombinationOperator.NONE);

                    clause.AddFilter("ProjectName", OperatorType.NOT_EQUAL, "'" + odrRow["ProjectName", DataRowVersion.Original].ToString().Replace("'", "''") + "'",
                        ClauseCombinationOperator.AND);

                    // The filter selects the compound's links to other projects. For compound C1
                    // linked to P1 and P2, deleting the P1 row finds P2, so only the P1 link goes.
                    // Deleting the last remaining link finds nothing, and the Compound row is
                    // deleted as well.
                    string sClause = clause.GetFilterString();
                    DataRow[] rArray = m_ProjectCompoundInfoListObj.GetDataSet().Tables["ProjectCompound"].Select(sClause);
                    DataRow compoundRow = null;
                    if (rArray.Length == 0)
                    {
                        object[] strArray = new object[] { odrRow["CompoundID", DataRowVersion.Original] };
                        compoundRow = m_CompoundsDataAccessObj.GetDataSet().Tables["Compound"].Rows.Find(strArray);
                        if (!(compoundRow == null))
                        {
                            compoundRow.Delete();
                        }
                    }
                    // The link row itself is looked up by its original ProjectName and CompoundID
                    // and deleted when present, whether or not the compound survives.
                    object[] keyArray = new object[] { odrRow["ProjectName", DataRowVersion.Original], odrRow["CompoundID", DataRowVersion.Original] };
                    compoundRow = m_ProjectCompoundInfoListObj.GetDataSet().Tables["ProjectCompound"].Rows.Find(keyArray);
                    if (!(compoundRow == null))
                    {
                        compoundRow.Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Copies edited values from modified join and result rows into the matching data access
        /// rows. Each target is found by the original key, so a row whose key column was changed is
        /// still matched and then overwritten. Only columns whose original and current values
        /// differ are written. The catch only rethrows, so errors reach Save.
        /// </summary>
        private void UpdateCompoundSetupTableRows()
        {
            //First update the Compound and ProjectCompound records with the changed column data in the View.
            try
            {
                string[] CompoundColumns;

                DataTable tb = m_DataSet.Tables[TAB_COMP_PROJECTCOMP].GetChanges(DataRowState.Modified);
                if (!(tb == null) && tb.Rows.Count != 0)
                {
                    foreach (DataRow odrRow in tb.Rows)
                    {
                        CompoundColumns = m_CompoundsColumn.Split(',');
                        object CompoundID = odrRow["CompoundID", DataRowVersion.Original];
                        DataRow CompoundRow = m_CompoundsDataAccessObj.GetDataSet().Tables["Compound"].Rows.Find(CompoundID);
                        if (CompoundRow != null)
                        {
                            for (int i = 0; i < CompoundColumns.Length; i++)
                            {
                                // Values are compared with object.Equals, so DBNull against DBNull
                                // counts as unchanged and DBNull against a value counts as
                                // changed. If CompoundID was edited from C1 to C2, Find used C1,
                                // and this loop writes C2 into the found row.
                                if (!odrRow[CompoundColumns[i], DataRowVersion.Original].Equals(odrRow[CompoundColumns[i], DataRowVersion.Current]))
                                {
                                    CompoundRow[CompoundColumns[i]] = odrRow[CompoundColumns[i]];
                                }
                            }
                        }

                        // ProjectCompound is matched by the original ProjectName and CompoundID.
                        // An empty current ProjectName removes the link. Otherwise the link is
                        // updated in place, or created from the three m_ProjectCompColumn columns
                        // when no link was found.
                        object[] ProjectCompoundKey = new object[2];
                        ProjectCompoundKey[0] = odrRow["ProjectName", DataRowVersion.Original];
                        ProjectCompoundKey[1] = odrRow["CompoundID", DataRowVersion.Original];
                        DataRow ProjectCompoundRow = m_ProjectCompoundInfoListObj.GetDataSet().Tables["ProjectCompound"].Rows.Find(ProjectCompoundKey);

                        // ToString of DBNull is empty, so a null ProjectName also counts as empty
                        // here. Spaces do not, because this path does not trim.
                        if (string.IsNullOrEmpty(odrRow["ProjectName", DataRowVersion.Current].ToString()))
                        {
                            if (ProjectCompoundRow != null)
                            {
                                ProjectCompoundRow.Delete();
                            }
                        }
                        else
                        {
                            string[] ProjectCompoundColumns = m_ProjectCompColumn.Split(',');
                            if (ProjectCompoundRow != null)
                            {
                                for (int i = 0; i < ProjectCompoundColumns.Length; i++)
                                {
                                    if (!odrRow[ProjectCompoundColumns[i], DataRowVersion.Original].Equals(odrRow[ProjectCompoundColumns[i], DataRowVersion.Current]))
                                    {
                                        ProjectCompoundRow[ProjectCompoundColumns[i]] = odrRow[ProjectCompoundColumns[i]];
                                    }
                                }
                            }
                            else
                            {
                                DataRow rowNew = m_ProjectCompoundInfoListObj.GetDataSet().Tables["ProjectCompound"].NewRow();
                                for (int i = 0; i < ProjectCompoundColumns.Length; i++)
                                {
                                    rowNew[ProjectCompoundColumns[i]] = odrRow[ProjectCompoundColumns[i]];
                                }
                                m_ProjectCompoundInfoListObj.GetDataSet().Tables["ProjectCompound"].Rows.Add(rowNew);
                            }
                        }
                    }
                }

                //Update the Compound Result Table
                tb = m_DataSet.Tables[TAB_COMPRESULT_METHOD].GetChanges(DataRowState.Modified);
                if (!(tb == null) && tb.Rows.Count != 0)
                {
                    foreach (DataRow odrRow in tb.Rows)
                    {
                        string[] Columns;
                        Columns = m_CompoundsResultColumn.Split(',');

                        // The key is CompoundID then ProjectMethodID, taken from original values
                        // as in the delete path. Every column of m_CompoundsResultColumn is
                        // compared, so the join row must carry all of the CompoundResult columns.
                        object[] Key = new object[2];
                        Key[0] = odrRow["CompoundID", DataRowVersion.Original];
                        Key[1] = odrRow["ProjectMethodID", DataRowVersion.Original];
                        DataRow row = m_CompoundsResultDataAccessObj.GetDataSet().Tables["CompoundResult"].Rows.Find(Key);
                        if (row != null)
                        {
                            for (int i = 0; i < Columns.Length; i++)
                            {
                                if (!odrRow[Columns[i], DataRowVersion.Original].Equals(odrRow[Columns[i], DataRowVersion.Current]))
                                {
                                    row[Columns[i]] = odrRow[Columns[i]];
                                }
                            }
                        }
                    }
                }

                //Update the MS Result Rows.
                tb = m_DataSet.Tables["MSResult"].GetChanges(DataRowState.Modified);
                if (!(tb == null) && tb.Rows.Count != 0)
                {
                    foreach (DataRow odrRow in tb.Rows)
                    {
                        // MSResult rows are edited directly in the local MSResult table rather
                        // than through a join table, and they are matched on CompoundID,
                        // ProjectMethodID and PrecursorIon.
                        object[] objArray = new object[] { 
                            odrRow["CompoundID", DataRowVersion.Original], odrRow["ProjectMethodID", DataRowVersion.Original], odrRow["PrecursorIon", DataRowVersion.Original]
                         };
                        DataRow row = m_MSDataAccessObj.GetDataSet().Tables["MSResult"].Rows.Find(objArray);
                        if (!(row == null))
                        {
                            string[] strArray = m_MSResultsColumn.Split(new char[] { ',' });
                            for (int i = 0; i < strArray.Length; i++)
                            {
                                if (!odrRow[strArray[i], DataRowVersion.Original].Equals(odrRow[strArray[i], DataRowVersion.Current]))
                                {
                                    row[strArray[i]] = odrRow[strArray[i]];
                                }
                            }
                        }
                    }
                }

                //Update the MSMS Result Rows.
                tb = m_DataSet.Tables["MSMSResult"].GetChanges(DataRowState.Modified);
                if (!(tb == null) && tb.Rows.Count != 0)
                {
                    foreach (DataRow odrRow in tb.Rows)
                    {
                        // MSMSResult uses the MSResult key plus ProductIon.
                        object[] objArray = new object[] { 
                            odrRow["CompoundID", DataRowVersion.Original], odrRow["ProjectMethodID", DataRowVersion.Original], odrRow["PrecursorIon", DataRowVersion.Original], odrRow["ProductIon", DataRowVersion.Original]
                         };
                        DataRow row = m_MSMSDataAccessObj.GetDataSet().Tables["MSMSResult"].Rows.Find(objArray);
                        if (!(row == null))
                        {
                            string[] strArray = m_MSMSResultsColumn.Split(new char[] { ',' });
                            for (int i = 0; i < strArray.Length; i++)
                            {
                                if (!odrRow[strArray[i], DataRowVersion.Original].Equals(odrRow[strArray[i], DataRowVersion.Current]))
                                {
                                    row[strArray[i]] = odrRow[strArray[i]];
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Pushes rows added in the working set to the data access tables. MSMS and MS rows are
        /// appended as copies. Rows added to the two join tables act as upserts: an existing
        /// Compound or CompoundResult row with the same key has its differing columns overwritten,
        /// and otherwise a new row is created. Added rows have no Original version, so every value
        /// here is a current one.
        /// </summary>
        private void AddCompoundSetupTableRows()
        {
            try
            {
                //Add the MSMS rows as they are child of the MSResult rows.
                DataTable tb = m_DataSet.Tables["MSMSResult"].GetChanges(DataRowState.Added);
                if (!(tb == null) && tb.Rows.Count != 0)
                {
                    foreach (DataRow odrRow in tb.Rows)
                    {
                        DataRow row = m_MSMSDataAccessObj.GetDataSet().Tables["MSMSResult"].NewRow();
                        // ItemArray copies values by position, so the local and data access
                        // MSMSResult tables must have the same columns in the same order. The copy
                        // made in ReInitialize has that order.
                        row.ItemArray = odrRow.ItemArray;
                        m_MSMSDataAccessObj.GetDataSet().Tables["MSMSResult"].Rows.Add(row);
                    }
                }
                tb = m_DataSet.Tables["MSResult"].GetChanges(DataRowState.Added);
                if (!(tb == null) && tb.Rows.Count != 0)
                {
                    foreach (DataRow odrRow in tb.Rows)
                    {
                        DataRow row = m_MSDataAccessObj.GetDataSet().Tables["MSResult"].NewRow();
                        row.ItemArray = odrRow.ItemArray;
                        m_MSDataAccessObj.GetDataSet().Tables["MSResult"].Rows.Add(row);
                    }
                }

                string[] Columns;
                tb = m_DataSet.Tables[TAB_COMP_PROJECTCOMP].GetChanges(DataRowState.Added);
                if (!(tb == null) && tb.Rows.Count != 0)
                {
                    foreach (DataRow odrRow in tb.Rows)
                    {

                        Columns = m_CompoundsColumn.Split(',');
                        object CompoundID = odrRow["CompoundID"];
                        DataRow CompoundRow = m_CompoundsDataAccessObj.GetDataSet().Tables["Compound"].Rows.Find(CompoundID);
                        // An added join row can name a CompoundID the data source already has. In
                        // that case its differing columns are overwritten, and the link for the
                        // row's ProjectName is updated, created or, for a blank ProjectName,
                        // deleted.
                        if (CompoundRow != null)
                        {
                            for (int i = 0; i < Columns.Length; i++)
                            {
                                if (!odrRow[Columns[i]].Equals(CompoundRow[Columns[i]]))
                                {
                                    CompoundRow[Columns[i]] = odrRow[Columns[i]];
                                }
                            }
                            object[] ProjectCompoundKey = new object[2];
                            ProjectCompoundKey[0] = odrRow["ProjectName"];
                            ProjectCompoundKey[1] = odrRow["CompoundID"];
                            DataRow ProjectCompoundRow = m_ProjectCompoundInfoListObj.GetDataSet().Tables["ProjectCompound"].Rows.Find(ProjectCompoundKey);

                            // Here ProjectName is trimmed before the test, so a name made only of
                            // spaces counts as blank.
                            if (string.IsNullOrEmpty(odrRow["ProjectName"].ToString().Trim()))
                            {
                                if (ProjectCompoundRow != null)
                                {
                                    ProjectCompoundRow.Delete();
                                }
                            }
                            else
                            {
                                string[] ProjectCompoundColumns = m_ProjectCompColumn.Split(',');
                                if (ProjectCompoundRow != null)
                                {
                                    for (int i = 0; i < ProjectCompoundColumns.Length; i++)
                                    {
                                        if (!odrRow[ProjectCompoundColumns[i]].Equals(ProjectCompoundRow[ProjectCompoundColumns[i]]))
                                        {
                                            ProjectCompoundRow[ProjectCompoundColumns[i]] = odrRow[ProjectCompoundColumns[i]];
                                        }
                                    }
                                }
                                else
                                {
                                    DataRow rowNew = m_ProjectCompoundInfoListObj.GetDataSet().Tables["ProjectCompound"].NewRow();
                                    for (int i = 0; i < ProjectCompoundColumns.Length; i++)
                                    {
                                        rowNew[ProjectCompoundColumns[i]] = odrRow[ProjectCompoundColumns[i]];
                                    }
                                    m_ProjectCompoundInfoListObj.GetDataSet().Tables["ProjectCompound"].Rows.Add(rowNew);
                                }
                            }
                        }
                        else
                        {
                            // For a new compound, every listed column is copied into a fresh
                            // Compound row, and a link row is added only when ProjectName is not
                            // blank.
                            DataRow rowNew = m_CompoundsDataAccessObj.GetDataSet().Tables["Compound"].NewRow();
                            for (int i = 0; i < Columns.Length; i++)
                            {
                                rowNew[Columns[i]] = odrRow[Columns[i]];
                            }
                            m_CompoundsDataAccessObj.GetDataSet().Tables["Compound"].Rows.Add(rowNew);

                            string[] ProjectCompoundColumns = m_ProjectCompColumn.Split(',');
                            if (!string.IsNullOrEmpty(odrRow["ProjectName"].ToString().Trim()))
                            {
                                DataRow rowNew1 = m_ProjectCompoundInfoListObj.GetDataSet().Tables["ProjectCompound"].NewRow();

                                for (int i = 0; i < ProjectCompoundColumns.Length; i++)
                                {
                                    rowNew1[ProjectCompoundColumns[i]] = odrRow[ProjectCompoundColumns[i]];
                                }
                                m_ProjectCompoundInfoListObj.GetDataSet().Tables["ProjectCompound"].Rows.Add(rowNew1);
                            }
                        }
                    }
                }

                tb = m_DataSet.Tables[TAB_COMPRESULT_METHOD].GetChanges(DataRowState.Added);
                if (!(tb == null) && tb.Rows.Count != 0)
                {
                    foreach (DataRow odrRow in tb.Rows)
                    {
                        Columns = m_CompoundsResultColumn.Split(',');
                        object[] Key = new object[2];
                        Key[0] = odrRow["CompoundID"];
                        Key[1] = odrRow["ProjectMethodID"];
                        // CompoundResult rows added in the join table are upserted the same way,
                        // keyed on the current CompoundID and ProjectMethodID.
                        DataRow row = m_CompoundsResultDataAccessObj.GetDataSet().Tables["CompoundResult"].Rows.Find(Key);
                        if (row != null)
                        {
                            for (int i = 0; i < Columns.Length; i++)
                            {
                                if (!odrRow[Columns[i]].Equals(row[Columns[i]]))
                                {
                                    row[Columns[i]] = odrRow[Columns[i]];
                                }
                            }
                        }
                        else
                        {
                            DataRow rowNew = m_CompoundsResultDataAccessObj.GetDataSet().Tables["CompoundResult"].NewRow();
                            for (int i = 0; i < Columns.Length; i++)
                            {
                                rowNew[Columns[i]] = odrRow[Columns[i]];
                            }
                            m_CompoundsResultDataAccessObj.GetDataSet().Tables["CompoundResult"].Rows.Add(rowNew);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Mirrors modified join rows into the local Compound, ProjectCompound and CompoundResult
        /// tables so the base tables match what was edited in the views. Lookups use the original
        /// key values. An exception in the Compound and ProjectCompound part ends the method
        /// silently; in the CompoundResult part it only skips the current join row.
        /// </summary>
        private void UpdateCompoundSetupTableRowsLocally()
        {
            try
            {
                string[] CompoundColumns;
                int iSearchCount;

                DataTable odtChanges = m_DataSet.Tables[TAB_COMP_PROJECTCOMP].GetChanges(DataRowState.Modified);
                if (!(odtChanges == null) && odtChanges.Rows.Count != 0)
                {
                    foreach (DataRow odrRow in odtChanges.Rows)
                    {
                        CompoundColumns = m_CompoundsColumn.Split(',');

                        object CompoundID = odrRow["CompoundID", DataRowVersion.Original];
                        // Setting Sort on the shared DefaultView lets FindRows search by
                        // CompoundID, and the sort stays on the view after the method returns.
                        // FindRows returns an empty array when nothing matches, so the loop then
                        // runs zero times.
                        m_DataSet.Tables["Compound"].DefaultView.Sort = "CompoundID";
                        DataRowView[] CompoundRow = m_DataSet.Tables["Compound"].DefaultView.FindRows(CompoundID);
                        if (CompoundRow != null)
                        {
                            for (iSearchCount = 0; CompoundRow != null && iSearchCount < CompoundRow.Length; iSearchCount++)
                            {
                                for (int i = 0; i < CompoundColumns.Length; i++)
                                {
                                    if (!odrRow[CompoundColumns[i], DataRowVersion.Original].Equals(odrRow[CompoundColumns[i], DataRowVersion.Current]))
                                    {
                                        CompoundRow[iSearchCount][CompoundColumns[i]] = odrRow[CompoundColumns[i]];
                                    }
                                }
                            }
                        }

                        object[] ProjectCompoundKey = new object[2];
                        ProjectCompoundKey[0] = odrRow["ProjectName", DataRowVersion.Original];
                        ProjectCompoundKey[1] = odrRow["CompoundID", DataRowVersion.Original];
                        // The sort order, ProjectName then CompoundID, matches the order of the
                        // key array built above, because FindRows compares the key values by
                        // position.
                        m_DataSet.Tables["ProjectCompound"].DefaultView.Sort = "ProjectName,CompoundID";
                        DataRowView[] ProjectCompoundRow = m_DataSet.Tables["ProjectCompound"].DefaultView.FindRows(ProjectCompoundKey);
                        string[] ProjectCompoundColumns = m_ProjectCompColumn.Split(',');
                        if (ProjectCompoundRow != null && ProjectCompoundRow.Length > 0)
                        {
                            // When the current ProjectName is empty, every matching link is
                            // deleted; otherwise the changed columns are copied into each of them.
                            for (iSearchCount = ProjectCompoundRow.Length - 1; iSearchCount >= 0; iSearchCount--)
                            {
                                if (string.IsNullOrEmpty(odrRow["ProjectName", DataRowVersion.Current].ToString()))
                                {
                                    ProjectCompoundRow[iSearchCount].Delete();
                                }
                                else
                                {

                                    for (int i = 0; i < ProjectCompoundColumns.Length; i++)
                                    {
                                        if (!odrRow[ProjectCompoundColumns[i], DataRowVersion.Original].Equals(odrRow[ProjectCompoundColumns[i], DataRowVersion.Current]))
                                        {
                                            ProjectCompoundRow[iSearchCount][ProjectCompoundColumns[i]] = odrRow[ProjectCompoundColumns[i]];
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // When no link matches, a new local ProjectCompound row is built from
                            // the three m_ProjectCompColumn columns of the join row.
                            DataRow rowNew = m_DataSet.Tables["ProjectCompound"].NewRow();
                            for (int i = 0; i < ProjectCompoundColumns.Length; i++)
                            {
                                rowNew[ProjectCompoundColumns[i]] = odrRow[ProjectCompoundColumns[i]];
                            }
                            m_DataSet.Tables["ProjectCompound"].Rows.Add(rowNew);
                        }
                    }
                }

                odtChanges = m_DataSet.Tables[TAB_COMPRESULT_METHOD].GetChanges(DataRowState.Modified);
                if (!(odtChanges == null) && odtChanges.Rows.Count != 0)
                {
                    foreach (DataRow odrRow in odtChanges.Rows)
                    {
                        try
                        {
                            string[] Columns;
                            Columns = m_CompoundsResultColumn.Split(',');

                            object[] Key = new object[2];
                            Key[0] = odrRow["CompoundID", DataRowVersion.Original];
                            Key[1] = odrRow["ProjectMethodID", DataRowVersion.Original];

                            // CompoundResult is scanned row by row from the end instead of through
                            // a sorted view. Added rows have no Original version, so their Current
                            // values are compared. Other rows use Original, so a row whose key was
                            // already changed still matches its old key.
                            for (iSearchCount = m_DataSet.Tables["CompoundResult"].Rows.Count - 1; iSearchCount >= 0; iSearchCount--)
                            {
                                DataRowVersion ovVersion = m_DataSet.Tables["CompoundResult"].Rows[iSearchCount].RowState == DataRowState.Added ? DataRowVersion.Current : DataRowVersion.Original;
                                // ovProjectID holds the CompoundID and ovCompoundID holds the
                                // ProjectMethodID, and the test below pairs them with Key[0] and
                                // Key[1] accordingly. Comparing through ToString lets values of
                                // different types match, such as an int 5 and a string "5".
                                object ovCompoundID = m_DataSet.Tables["CompoundResult"].Rows[iSearchCount]["ProjectMethodID", ovVersion];
                                object ovProjectID = m_DataSet.Tables["CompoundResult"].Rows[iSearchCount]["CompoundID", ovVersion];

                                if (ovProjectID.ToString() == Key[0].ToString() && ovCompoundID.ToString() == Key[1].ToString())
                                {
                                    for (int i = 0; i < Columns.Length; i++)
                                    {
                                        // For a match, every column in the list is written,
                                        // changed or not. If the matching row is in Deleted state,
                                        // the write throws, and the catch below skips the rest of
                                        // this join row.
                                        m_DataSet.Tables["CompoundResult"].Rows[iSearchCount][Columns[i]] = odrRow[Columns[i]];
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Mirrors rows added to the join tables into the local Compound, ProjectCompound and
        /// CompoundResult tables as upserts. Existing rows with the same key get their differing
        /// columns overwritten, and missing ones are created. Only current values are read, since
        /// added rows have no Original version. Any exception ends the method silently.
        /// </summary>
        private void AddCompoundSetupTableRowsLocally()
        {
            try
            {
                string[] Columns;

                int iSearchCount;
                int iProjectCount;

                DataTable tb = m_DataSet.Tables[TAB_COMP_PROJECTCOMP].GetChanges(DataRowState.Added);
                if (!(tb == null) && tb.Rows.Count != 0)
                {
                    foreach (DataRow odrRow in tb.Rows)
                    {
                        Columns = m_CompoundsColumn.Split(',');
                        object CompoundID = odrRow["CompoundID"];
                        // All local Compound rows with this CompoundID are updated, and for each
                        // of them the ProjectCompound link for the row's ProjectName is updated or
                        // added.
                        m_DataSet.Tables["Compound"].DefaultView.Sort = "CompoundID";
                        DataRowView[] CompoundRow = m_DataSet.Tables["Compound"].DefaultView.FindRows(CompoundID);
                        if (CompoundRow != null && CompoundRow.Length > 0)
                        {
                            for (iSearchCount = CompoundRow.Length - 1; iSearchCount >= 0; iSearchCount--)
                            {
                                for (int i = 0; i < Columns.Length; i++)
                                {
                                    if (!odrRow[Columns[i]].Equals(CompoundRow[iSearchCount][Columns[i]]))
                                    {
                                        CompoundRow[iSearchCount][Columns[i]] = odrRow[Columns[i]];
                                    }
                                }

                                object[] ProjectCompoundKey = new object[2];
                                ProjectCompoundKey[0] = odrRow["ProjectName"];
                                ProjectCompoundKey[1] = odrRow["CompoundID"];
                                m_DataSet.Tables["ProjectCompound"].DefaultView.Sort = "ProjectName,CompoundID";
                                DataRowView[] ProjectCompoundRow = m_DataSet.Tables["ProjectCompound"].DefaultView.FindRows(ProjectCompoundKey);
                                string[] ProjectCompoundColumns = m_ProjectCompColumn.Split(',');

                                if (ProjectCompoundRow != null && ProjectCompoundRow.Length > 0)
                                {
                                    for (iProjectCount = ProjectCompoundRow.Length - 1; iProjectCount >= 0; iProjectCount--)
                                    {
                                        for (int i = 0; i < ProjectCompoundColumns.Length; i++)
                                        {
                                            if (!odrRow[ProjectCompoundColumns[i]].Equals(ProjectCompoundRow[iProjectCount][ProjectCompoundColumns[i]]))
                                            {
                                                ProjectCompoundRow[iProjectCount][ProjectCompoundColumns[i]] = odrRow[ProjectCompoundColumns[i]];
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    DataRow rowNew = m_DataSet.Tables["ProjectCompound"].NewRow();
                                    for (int i = 0; i < ProjectCompoundColumns.Length; i++)
                                    {
                                        rowNew[ProjectCompoundColumns[i]] = odrRow[ProjectCompoundColumns[i]];
                                    }
                                    m_DataSet.Tables["ProjectCompound"].Rows.Add(rowNew);
                                }
                            }
                        }
                        else
                        {
                            // When no local compound has this CompoundID, a new row is added. If
                            // ProjectName is not blank after trimming, a link row is then updated
                            // or added.
                            DataRow rowNew = m_DataSet.Tables["Compound"].NewRow();
                            for (int i = 0; i < Columns.Length; i++)
                            {
                                rowNew[Columns[i]] = odrRow[Columns[i]];
                            }
                            m_DataSet.Tables["Compound"].Rows.Add(rowNew);
                            string[] ProjectCompoundColumns = m_ProjectCompColumn.Split(',');

                            if (!string.IsNullOrEmpty(odrRow["ProjectName"].ToString().Trim()))
                            {
                                object[] ProjectCompoundKey = new object[2];
                                ProjectCompoundKey[0] = odrRow["CompoundID"];
                                ProjectCompoundKey[1] = odrRow["ProjectName"];
                                m_DataSet.Tables["ProjectCompound"].DefaultView.Sort = "ProjectName,CompoundID";
                                DataRowView[] ProjectCompoundRow = m_DataSet.Tables["ProjectCompound"].DefaultView.FindRows(ProjectCompoundKey);

                                if (ProjectCompoundRow != null && ProjectCompoundRow.Length > 0)
                                {
                                    for (iSearchCount = ProjectCompoundRow.Length - 1; iSearchCount >= 0; iSearchCount--)
                                    {
                                        for (int i = 0; i < ProjectCompoundColumns.Length; i++)
                                        {
                                            if (!odrRow[Columns[i]].Equals(ProjectCompoundRow[iSearchCount][Columns[i]]))
                                            {
                                                ProjectCompoundRow[iSearchCount][ProjectCompoundColumns[i]] = odrRow[ProjectCompoundColumns[i]];
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    DataRow rowNew1 = m_DataSet.Tables["ProjectCompound"].NewRow();
                                    for (int i = 0; i < ProjectCompoundColumns.Length; i++)
                                    {
                                        rowNew1[ProjectCompoundColumns[i]] = odrRow[ProjectCompoundColumns[i]];
                                    }
                                    m_DataSet.Tables["ProjectCompound"].Rows.Add(rowNew1);
                                }
                            }
                        }
                    }
                }

                tb = m_DataSet.Tables[TAB_COMPRESULT_METHOD].GetChanges(DataRowState.Added);
                if (!(tb == null) && tb.Rows.Count != 0)
                {
                    Columns = m_CompoundsResultColumn.Split(',');
                    foreach (DataRow odrRow in tb.Rows)
                    {
                        object[] Key = new object[2];
                        Key[0] = odrRow["CompoundID"];
                        Key[1] = odrRow["ProjectMethodID"];

                        // The default view shows current rows only, so a previously deleted row
                        // with this key does not stop a new one from being added.
                        m_DataSet.Tables["CompoundResult"].DefaultView.Sort = "CompoundID,ProjectMethodID";
                        DataRowView[] CompoundResultRow = m_DataSet.Tables["CompoundResult"].DefaultView.FindRows(Key);
                        if (CompoundResultRow != null && CompoundResultRow.Length > 0)
                        {
                            for (iSearchCount = CompoundResultRow.Length - 1; iSearchCount >= 0; iSearchCount--)
                            {
                                for (int i = 0; i < Columns.Length; i++)
                                {
                                    if (!odrRow[Columns[i]].Equals(CompoundResultRow[iSearchCount][Columns[i]]))
                                    {
                                        CompoundResultRow[iSearchCount][Columns[i]] = odrRow[Columns[i]];
                                    }
                                }
                            }
                        }
                        else
                        {
                            DataRow rowNew = m_DataSet.Tables["CompoundResult"].NewRow();
                            for (int i = 0; i < Columns.Length; i++)
                            {
                                rowNew[Columns[i]] = odrRow[Columns[i]];
                            }
                            m_DataSet.Tables["CompoundResult"].Rows.Add(rowNew);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Mirrors deletions from the join tables into the local CompoundResult, Compound and
        /// ProjectCompound tables. When TAB_COMPRESULT_METHOD has no deleted rows, it instead
        /// removes added CompoundResult rows that no join row refers to. Every exception is
        /// swallowed; in the CompoundResult delete loop, only the current join row is skipped.
        /// </summary>
        private void DeleteCompoundSetupTableRowsLocally()
        {
            try
            {
                DataTable odtChanges = m_DataSet.Tables[TAB_COMPRESULT_METHOD].GetChanges(DataRowState.Deleted);

                //The actual row may have already been removed in the deleted rows for the insert join view
                //In the who case we cannot really use the deleted changes as the delete is already propoagated to underlying table.
                //This can happen when the local table was recreated after a save failed as the original deleted records are no longer available
                //from the underlying tables in the local memory
                if (odtChanges == null)
                {
                    //First find if the CompoundResult rows are already in Added State i.e not mapped to TAB_COMPRESULT_METHOD table
                    //So this is already removed from the underlying table due to save error.
                    //This block of code will ensure that there is no invalid CompoundResult Added row.
                    string sEV = string.Empty;
                    DataRow[] rows;
                    // Delete on an Added row removes it from the table at once instead of marking
                    // it. The scan therefore runs from the last index down, so the shrinking
                    // collection does not cause rows to be skipped.
                    for (int i = m_DataSet.Tables["CompoundResult"].Rows.Count - 1; i >= 0; i--)
                    {
                        if (m_DataSet.Tables["CompoundResult"].Rows[i].RowState == DataRowState.Added)
                        {
                            // Builds a filter such as CompoundID='C1' and ProjectMethodID='7',
                            // with embedded quotes doubled. If no join row has both values, the
                            // added result row is removed.
                            sEV = "CompoundID='" + m_DataSet.Tables["CompoundResult"].Rows[i]["CompoundID"].ToString().Replace("'", "''") + "'";
                            sEV += " and ProjectMethodID='" + m_DataSet.Tables["CompoundResult"].Rows[i]["ProjectMethodID"].ToString().Replace("'", "''") + "'";

                            rows = m_DataSet.Tables[TAB_COMPRESULT_METHOD].Select(sEV);
                            if (rows == null || rows.Length <= 0)
                            {
                                m_DataSet.Tables["CompoundResult"].Rows[i].Delete();
                            }
                        }
                    }
                }
                else if (!(odtChanges == null) && odtChanges.Rows.Count != 0)
                {
                    // Each deleted join row removes every local CompoundResult row whose key
                    // matches its original CompoundID and ProjectMethodID, using a reverse scan
                    // for the same reason as above.
                    DataRow[] rodrRows = odtChanges.Select("", "", DataViewRowState.OriginalRows);
                    foreach (DataRow odrRow in rodrRows)
                    {
                        try
                        {
                            object[] Key = new object[2];
                            Key[0] = odrRow["CompoundID", DataRowVersion.Original];
                            Key[1] = odrRow["ProjectMethodID", DataRowVersion.Original];
                            for (int iCount = m_DataSet.Tables["CompoundResult"].Rows.Count - 1; iCount >= 0; iCount--)
                            {
                                object ovProjectID;
                                object ovCompoundID;

                                // Added rows have only Current values, and other rows are matched
                                // by Original values, as in the update path. Here ovProjectID
                                // holds the ProjectMethodID and ovCompoundID holds the CompoundID.
                                if (m_DataSet.Tables["CompoundResult"].Rows[iCount].RowState == DataRowState.Added)
                                {
                                    ovProjectID = m_DataSet.Tables["CompoundResult"].Rows[iCount]["ProjectMethodID", DataRowVersion.Current];
                                    ovCompoundID = m_DataSet.Tables["CompoundResult"].Rows[iCount]["CompoundID", DataRowVersion.Current];
                                }
                                else
                                {
                                    ovProjectID = m_DataSet.Tables["CompoundResult"].Rows[iCount]["ProjectMethodID", DataRowVersion.Original];
                                    ovCompoundID = m_DataSet.Tables["CompoundResult"].Rows[iCount]["CompoundID", DataRowVersion.Original];
                                }

                                if (ovCompoundID.ToString() == Key[0].ToString() && ovProjectID.ToString() == Key[1].ToString())
                                {
                                    m_DataSet.Tables["CompoundResult"].Rows[iCount].Delete();
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                // Each deleted TAB_COMP_PROJECTCOMP row removes its local link rows. The local
                // Compound rows are removed too when no other project links the compound.
                odtChanges = m_DataSet.Tables[TAB_COMP_PROJECTCOMP].GetChanges(DataRowState.Deleted);
                if (!(odtChanges == null) && odtChanges.Rows.Count != 0)
                {
                    DataRow[] rodrRows = odtChanges.Select("", "", DataViewRowState.OriginalRows);
                    foreach (DataRow odrRow in rodrRows)
                    {
                        ITallalorFilterClause clause = new TallalorFilterClause();
                        clause.AddFilter("CompoundID", OperatorType.EQUAL, "'" + odrRow["CompoundID", DataRowVersion.Original].ToString() + "'",
                            ClauseCombinationOperator.NONE);

                        clause.AddFilter("ProjectName", OperatorType.NOT_EQUAL, "'" + odrRow["ProjectName", DataRowVersion.Original].ToString() + "'",
                            ClauseCombinationOperator.AND);

                        string sClause = clause.GetFilterString();
                        // The other-project check reads the data access ProjectCompound table, not
                        // the local copy. During Save the data access delete has already run by
                        // this point, and the ProjectName inequality leaves out the link being
                        // deleted either way.
                        DataRow[] rArray = m_ProjectCompoundInfoListObj.GetDataSet().Tables["ProjectCompound"].Select(sClause);

                        if (rArray.Length == 0)
                        {
                            object CompoundID = odrRow["CompoundID", DataRowVersion.Original];
                            m_DataSet.Tables["Compound"].DefaultView.Sort = "CompoundID";
                            DataRowView[] CompoundRowList = m_DataSet.Tables["Compound"].DefaultView.FindRows(CompoundID);
                            if (CompoundRowList != null)
                            {
                                // Every local Compound row with this ID is deleted, starting from
                                // the last.
                                for (int i = CompoundRowList.Length - 1; i >= 0; i--)
                                {
                                    CompoundRowList[i].Delete();
                                }
                            }
                        }

                        // The link rows are found by original ProjectName and CompoundID through
                        // the view sorted in that order, and each is deleted.
                        object[] keyArray = new object[] { odrRow["ProjectName", DataRowVersion.Original], odrRow["CompoundID", DataRowVersion.Original] };

                        m_DataSet.Tables["ProjectCompound"].DefaultView.Sort = "ProjectName,CompoundID";
                        DataRowView[] ProjectCompoundRowList = m_DataSet.Tables["ProjectCompound"].DefaultView.FindRows(keyArray);
                        if (ProjectCompoundRowList != null)
                        {
                            for (int i = ProjectCompoundRowList.Length - 1; i >= 0; i--)
                            {
                                ProjectCompoundRowList[i].Delete();
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Filters the working set and builds the join tables and relations that the views are
        /// bound to. Rows of Compound, ProjectCompound, CompoundResult, MSMSResult and MSResult
        /// that fail the filter are removed; Method is not filtered. The join tables, relations and
        /// m_TableDataView are created afterwards. Exceptions are printed and rethrown.
        /// </summary>
        private void CreateCompoundSetupViewFromTables()
        {
            try
            {
                TallalorFilterClause resultClause = new TallalorFilterClause();
                string sEval = string.Empty;
                // The filter must be a TallalorFilterClause. With any other implementation this
                // cast yields null, and the first GetFilterString call throws.
                TallalorFilterClause CompoundsFilterClause = m_FilterClause as TallalorFilterClause;

                List<string> columnList = new List<string>();
                columnList.Clear();
                foreach (DataColumn column in m_DataSet.Tables["Compound"].Columns)
                {
                    columnList.Add(column.Caption.ToUpper());
                }
                // GetFilterString receives the table's captions in upper case. When the result is
                // not blank, it is wrapped in not ( ... ) as a DataTable.Select expression, so it
                // must be written in that expression syntax.
                sEval = CompoundsFilterClause.GetFilterString(columnList);
                if (!string.IsNullOrEmpty(sEval.Trim()))
                {
                    // Rows.Remove drops the rows for good rather than marking them Deleted. They
                    // therefore never show up in GetChanges, and Save never deletes them from the
                    // data source.
                    DataRow[] rowTemp = m_DataSet.Tables["Compound"].Select("not ( " + sEval + " ) ");
                    foreach (DataRow row in rowTemp)
                    {
                        m_DataSet.Tables["Compound"].Rows.Remove(row);
                    }
                }

                columnList.Clear();
                foreach (DataColumn column in m_DataSet.Tables["ProjectCompound"].Columns)
                {
                    columnList.Add(column.Caption.ToUpper());
                }
                sEval = CompoundsFilterClause.GetFilterString(columnList);
                if (!string.IsNullOrEmpty(sEval.Trim()))
                {
                    DataRow[] rowTemp = m_DataSet.Tables["ProjectCompound"].Select("not ( " + sEval + " ) ");
                    foreach (DataRow row in rowTemp)
                    {
                        m_DataSet.Tables["ProjectCompound"].Rows.Remove(row);
                    }
                }

                columnList.Clear();
                foreach (DataColumn column in m_DataSet.Tables["CompoundResult"].Columns)
                {
                    columnList.Add(column.Caption.ToUpper());
                }
                sEval = CompoundsFilterClause.GetFilterString(columnList);
                if (!string.IsNullOrEmpty(sEval.Trim()))
                {
                    DataRow[] rowTemp = m_DataSet.Tables["CompoundResult"].Select("not ( " + sEval + " ) ");
                    foreach (DataRow row in rowTemp)
                    {
                        m_DataSet.Tables["CompoundResult"].Rows.Remove(row);
                    }
                }

                columnList.Clear();
                foreach (DataColumn column in m_DataSet.Tables["MSMSResult"].Columns)
                {
                    columnList.Add(column.Caption.ToUpper());
                }
                sEval = CompoundsFilterClause.GetFilterString(columnList);
                if (!string.IsNullOrEmpty(sEval.Trim()))
                {
                    DataRow[] rowTemp = m_DataSet.Tables["MSMSResult"].Select("not ( " + sEval + " ) ");
                    foreach (DataRow row in rowTemp)
                    {
                        m_DataSet.Tables["MSMSResult"].Rows.Remove(row);
                    }
                }

                columnList.Clear();
                foreach (DataColumn column in m_DataSet.Tables["MSResult"].Columns)
                {
                    columnList.Add(column.Caption.ToUpper());
                }
                sEval = CompoundsFilterClause.GetFilterString(columnList);
                if (!string.IsNullOrEmpty(sEval.Trim()))
                {
                    DataRow[] rowTemp = m_DataSet.Tables["MSResult"].Select("not ( " + sEval + " ) ");
                    foreach (DataRow row in rowTemp)
                    {
                        m_DataSet.Tables["MSResult"].Rows.Remove(row);
                    }
                }

                // Every relation here is created with createConstraints false, so no unique or
                // foreign-key constraints are added, and rows without a parent remain allowed.
                m_DataSet.Relations.Add(REL_COMP_PROJECTCOMP, m_DataSet.Tables["Compound"].Columns["CompoundID"], m_DataSet.Tables["ProjectCompound"].Columns["CompoundID"], false);
                string sOriginalTable = "ProjectName,VialNumber";
                // The utility is given the relation, the target table name, the Compound table,
                // the m_CompoundsColumn list and the extra columns ProjectName and VialNumber. The
                // code below depends on the result having CompoundID and ProjectName columns, and
                // the table's constraints are cleared right after it is built.
                TallalorUtility.CreateInsertInnerJoinTable(ref m_DataSet, REL_COMP_PROJECTCOMP, TAB_COMP_PROJECTCOMP,
                    m_DataSet.Tables["Compound"], m_CompoundsColumn, sOriginalTable);

                m_DataSet.Tables[TAB_COMP_PROJECTCOMP].Constraints.Clear();

                string sOriginalTable1 = "MethodName,Polarity,IonSource,ProjectName";
                // Here CompoundResult is the parent and Method the child on ProjectMethodID. The
                // left outer join table is given MethodName, Polarity, IonSource and ProjectName
                // as extra columns, and its ProjectName is used by the next relation.
                m_DataSet.Relations.Add(REL_COMPRESULT_METHOD, m_DataSet.Tables["CompoundResult"].Columns["ProjectMethodID"],
                    m_DataSet.Tables["Method"].Columns["ProjectMethodID"], false);
                TallalorUtility.CreateInsertLeftOuterJoinTable(ref m_DataSet, REL_COMPRESULT_METHOD, TAB_COMPRESULT_METHOD,
                    m_DataSet.Tables["CompoundResult"], m_CompoundsResultColumn, sOriginalTable1);

                m_DataSet.Tables[TAB_COMPRESULT_METHOD].Constraints.Clear();

                // Links each compound-project row to its result rows on CompoundID and
                // ProjectName, so a compound's results are grouped per project.
                DataColumn[] ColumnParent = new DataColumn[2];
                ColumnParent[0] = m_DataSet.Tables[TAB_COMP_PROJECTCOMP].Columns["CompoundID"];
                ColumnParent[1] = m_DataSet.Tables[TAB_COMP_PROJECTCOMP].Columns["ProjectName"];

                DataColumn[] ColumnChild = new DataColumn[2];
                ColumnChild[0] = m_DataSet.Tables[TAB_COMPRESULT_METHOD].Columns["CompoundID"];
                ColumnChild[1] = m_DataSet.Tables[TAB_COMPRESULT_METHOD].Columns["ProjectName"];

                m_DataSet.Relations.Add(REL_COMPPROJ_COMPRESULTMETHOD, ColumnParent, ColumnChild, false);

                // Links each result row to its MS results on CompoundID and ProjectMethodID.
                ColumnParent = new DataColumn[2];
                ColumnParent[0] = m_DataSet.Tables[TAB_COMPRESULT_METHOD].Columns["CompoundID"];
                ColumnParent[1] = m_DataSet.Tables[TAB_COMPRESULT_METHOD].Columns["ProjectMethodID"];

                ColumnChild = new DataColumn[2];
                ColumnChild[0] = m_DataSet.Tables["MSResult"].Columns["CompoundID"];
                ColumnChild[1] = m_DataSet.Tables["MSResult"].Columns["ProjectMethodID"];

                m_DataSet.Relations.Add(REL_COMPRESULTMETHOD_MSRESULT, ColumnParent, ColumnChild, false);

                // Links MS results to MSMS results on CompoundID, PrecursorIon and
                // ProjectMethodID, with the columns on both sides paired by position.
                ColumnParent = new DataColumn[3];
                ColumnParent[0] = m_DataSet.Tables["MSResult"].Columns["CompoundID"];
                ColumnParent[1] = m_DataSet.Tables["MSResult"].Columns["PrecursorIon"];
                ColumnParent[2] = m_DataSet.Tables["MSResult"].Columns["ProjectMethodID"];

                ColumnChild = new DataColumn[3];
                ColumnChild[0] = m_DataSet.Tables["MSMSResult"].Columns["CompoundID"];
                ColumnChild[1] = m_DataSet.Tables["MSMSResult"].Columns["PrecursorIon"];
                ColumnChild[2] = m_DataSet.Tables["MSMSResult"].Columns["ProjectMethodID"];

                m_DataSet.Relations.Add(REL_MSRESULT_MSMSRESULT, ColumnParent, ColumnChild, false);
                try
                {
                    // MSMS rows with a null or empty IsPrimaryMRM get true, and those with a null
                    // or empty IsTriggerMRM get false. A failure here, such as a missing column,
                    // is printed, and the view is still set.
                    foreach (DataRow dr in m_DataSet.Tables["MSMSResult"].Rows)
                    {
                        if (string.IsNullOrEmpty(dr["IsPrimaryMRM"].ToString()))
                        {
                            dr["IsPrimaryMRM"] = true;
                        }
                        if (string.IsNullOrEmpty(dr["IsTriggerMRM"].ToString()))
                        {
                            dr["IsTriggerMRM"] = false;
                        }
                    }
                }
                catch (Exception x)
                {
                    Console.WriteLine(x.Message);
                }

                // The editable view handed to callers is the DefaultView of the compound-project
                // join table.
                m_TableDataView = m_DataSet.Tables[TAB_COMP_PROJECTCOMP].DefaultView;
            }
            catch (Exception x)
            {
                Console.WriteLine(x.Message);
                throw;
            }
        }

        #region ITallalorDataViewerObject Members

        /// <summary>
        /// The explicit interface members forward to the public overrides, so both call paths
        /// behave the same.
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
