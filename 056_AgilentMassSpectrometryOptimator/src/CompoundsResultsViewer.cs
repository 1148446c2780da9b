using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

using Agilent.MassSpectrometry.Optimator.DataAccessManager;

namespace Agilent.MassSpectrometry.Optimator.DataSourceManager
{
    // this is a derived class from the BaseViewerClass whichhas generic viewer
    //  functionality
    // this class when created automatically gets the reference to the actual
    // tables that are there in the local data set using the rules engine
    // within base class
    internal sealed class CompoundsResultsViewer : TallalorBaseViewManager,
        ITallalorDataViewerObject, IDataChangeEvent{
        //this is a reference to the local proxy DataAccessManager object that
        // talks to the results file
        #region Private Variables and Constants

        private EventAfterDataChanged m_AfterDataChanged;
 
        private const string REL_MS_MSMS = "REL_MS_MSMS";
        private const string REL_PROJCOMP_COMP = "REL_PROJCOMP_COMP";
        private const string REL_COMPRESULT_METHOD = "REL_COMPRESULT_METHOD";
        private const string REL_PROJCOMP_COMP_METHOD = "REL_PROJCOMP_COMP_METHOD";
        private const string REL_PROJCOMP_COMP_METHOD_COMPRESULT = "REL_PROJCOMP_COMP_METHOD_COMPRESULT";
        private const string REL_PROJCOMP_COMP_METHOD_COMPRESULT_MS_MSMS = "REL_PROJCOMP_COMP_METHOD_COMPRESULT_MS_MSMS";
        private const string TAB_MS_MSMS = "TAB_MS_MSMS";
        private const string TAB_PROJCOMP_COMP = "TAB_PROJCOMP_COMP";
        private const string TAB_COMPRESULT_METHOD = "TAB_COMPRESULT_METHOD";
        private const string TAB_PROJCOMP_COMP_METHOD = "TAB_PROJCOMP_COMP_METHOD";
        private const string TAB_PROJCOMP_COMP_METHOD_COMPRESULT = "TAB_PROJCOMP_COMP_METHOD_COMPRESULT";
        private const string TAB_SUMMARYVIEW = "TAB_SUMMARYVIEW";

        ITallalorDataAccessObject m_CompoundsDataAccessObj;
        ITallalorDataAccessObject m_CompoundsResultDataAccessObj;
        ITallalorDataAccessObject m_ProjectCompoundInfoListObj;
        ITallalorDataAccessObject m_MSDataAccessObj;
        ITallalorDataAccessObject m_MSMSDataAccessObj;
        ITallalorDataAccessObject m_MethodDataAccessObj;

        //Dataset to cache all the created tables for the the filter that has been currently applied
        private DataSet m_DataSet;
        private string m_CompoundColumn;
        private string m_CompResultColumn;
        private string m_MSResultsColumn;
        private string m_MSMSResultsColumn;
        private string m_MethodColumn;
        #endregion

        #region Public Event
        public event EventAfterDataChanged AfterDataChanged {
            // Synchronized accessors lock the instance, so handlers added or removed from
            // different threads do not lose updates to the delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                m_AfterDataChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                m_AfterDataChanged -= value;
            }
        }
        #endregion

        #region Default Constructors
        public CompoundsResultsViewer(ITallalorFilterClause FilterClause)
            : base(FilterClause) {
            // m_DataTable corresponds to the view table which is filtered and 
            // pushed to the data grid
            m_DataSet = new DataSet();            
            m_DataTable = null;
        }

        /// <summary>
        /// This method is Subscribed to the EventAfterDataChange defines what is 
        /// to be done before actually using it
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CompoundsResultsViewer_AfterDataChanged(object sender, DataChangedArgs e) {
            DataChangedArgs args;
            Thread Thread1;

            try {
                //if the user tries to change the data via results explorer data grid
                //after the viewer window is open
                // The CompoundResult Window also has a reference to the Compound viewer
                // The modification on any of the two data grids would be reported through
                // the same interface ITallalorDataViewerObject as this one
                // We would like to process modifications only if it has been performed in the filter
                // grid belonging to this (ie the compoundresult) viewer
                if (e.TargetTableObject != TABLE_VIEW_OBJECT.SUMMARY_VIEW) {
                    return;
                }

                // If the Modification is requested from High level table
                // And if the High level belongs to results explorer
                // Modify the changes in the summary table and propagate it
                if (e.CommunicationMode == COMMUNICATION_MODE.REQUEST
                    && e.SourceTableObject == TABLE_VIEW_OBJECT.COMPOUND_VIEW) {
                    // Save the changes to the local tables

                    try {
                        // Errors here are swallowed, so the reply still goes out, carrying
                        // whatever was applied before the failure.
                        UpdateSummaryTableRowsLocally();
                    } catch (Exception) {
                    }                    
                    DataSet DataSetForSending = new DataSet();
                    // Clone copies only the schema. The Merge calls below then fill each table.
                    DataSetForSending.Tables.Add(m_DataSet.Tables["Compound"].Clone());
                    DataSetForSending.Tables.Add(m_DataSet.Tables["Method"].Clone());
                    DataSetForSending.Tables.Add(m_DataSet.Tables["CompoundResult"].Clone());
                    DataSetForSending.Tables.Add(m_DataSet.Tables["MSResult"].Clone());
                    DataSetForSending.Tables.Add(m_DataSet.Tables["MSMSResult"].Clone());
                    DataSetForSending.Tables.Add(m_DataSet.Tables["ProjectCompound"].Clone());

                    // Merge with preserveChanges true keeps row states and original values, so the
                    // receiver can see what was added, changed or deleted. Columns unknown to the
                    // target are ignored.
                    DataSetForSending.Tables["Compound"].Merge(m_DataSet.Tables["Compound"],
                        true, MissingSchemaAction.Ignore);
                    DataSetForSending.Tables["Method"].Merge(m_DataSet.Tables["Method"],
                        true, MissingSchemaAction.Ignore);
                    DataSetForSending.Tables["CompoundResult"].Merge(m_DataSet.Tables["CompoundResult"],
                        true, MissingSchemaAction.Ignore);
                    DataSetForSending.Tables["MSResult"].Merge(m_DataSet.Tables["MSResult"],
                        true, MissingSchemaAction.Ignore);
                    DataSetForSending.Tables["MSMSResult"].Merge(m_DataSet.Tables["MSMSResult"],
                        true, MissingSchemaAction.Ignore);
                    DataSetForSending.Tables["ProjectCompound"].Merge(m_DataSet.Tables["ProjectCompound"],
                        true, MissingSchemaAction.Ignore);

                    DataChangedArgs DataChangedArgs1 = new DataChangedArgs(COMMUNICATION_MODE.SENT,
                            TABLE_VIEW_OBJECT.SUMMARY_VIEW, TABLE_VIEW_OBJECT.COMPOUND_VIEW, DataSetForSending);
                    // The event is raised without a null check. A viewer with no subscriber throws
                    // here, and the outer catch only writes the message to the console.
                    m_AfterDataChanged(this, DataChangedArgs1);
                                                            // return here because we do not have to populate the
                    // DataSetAfterFilter 
                    // (literally a copy of the events, ie a copy of the DataChangeArgs into a separate data set.
                    return;
                }
                //If the Modification is the method data grid
                //Update local caches, ie the method table cache, it requires no further tasks
                if (e.CommunicationMode == COMMUNICATION_MODE.SENT
                    && e.SourceTableObject == TABLE_VIEW_OBJECT.METHOD_VIEW) {
                    // A method table sent by the method view replaces the local method cache
                    // outright. The summary table already built is not rebuilt.
                    m_DataSet.Tables["Method"].Rows.Clear();
                    foreach (DataRow row in e.DataSet.Tables["Method"].Rows) {
                        m_DataSet.Tables["Method"].ImportRow(row);
                    }
                    return;
                }

                // When the filter string changes, the results explorer grid calls refresh, which sends the 
                // request to recreate a dataset (all the tables requested again)
                // Clear the cache first, copy the dataset pass to it
                // Modify the summary data grid for the new filterstring
                // create a dataset from tables and push to the summary data grid
                // cache the summary grid details(ie generate a datatable)
                // creating a new data table requires some time
                // delegate the tasks to a local function in another thread
                if (e.CommunicationMode == COMMUNICATION_MODE.SENT && e.SourceTableObject == TABLE_VIEW_OBJECT.COMPOUND_VIEW) {
                    // DataSetAfterFilter modified here
                    m_DataSet.Clear();
                    // The incoming data set replaces the cached one. The summary table is then
                    // rebuilt, because relations and join tables belong to the old data set.
                    m_DataSet = e.DataSet.Copy();
                    //ask for the method Table dataset, we have to show it in this viewer
                    args = new DataChangedArgs(COMMUNICATION_MODE.REQUEST,
                           TABLE_VIEW_OBJECT.SUMMARY_VIEW, TABLE_VIEW_OBJECT.METHOD_VIEW, new DataSet());
                    // The method table is requested before the joins are built, because the
                    // summary view joins on it.
                    m_AfterDataChanged(this, args);
                    // This throws if the copied data set already contains the relations or join
                    // tables it adds, and the outer catch only writes the message to the console.
                    CreateCompoundsResultsViewFromTables();

                    // ensure that the compoundsresult view table is created, ie my summary table is created
                    if (m_DataSet.Tables.Contains(TAB_SUMMARYVIEW)) {
                            // once the user hits the refresh, this thread is started to create a new datatable
                            // with the view result  to be pushed to the summary data grid
                        Thread1 = new Thread(new ThreadStart(AssignCurrentFilter), 4194304);
                        Thread1.Start();
                        Thread1.Join();
                            // ToTable on the default view copies only the rows that pass the
                            // RowFilter set just above, giving a detached table. Grid edits to it
                            // do not touch the summary table in the data set. The Clone on the
                            // previous line is replaced straight away by this result.
                            m_DataTable = m_DataSet.Tables[TAB_SUMMARYVIEW].Clone();
                            m_DataTable = m_DataSet.Tables[TAB_SUMMARYVIEW].DefaultView.ToTable();
                            // AcceptChanges makes every copied row Unchanged. Later
                            // GetChanges(Added/Modified/Deleted) calls then report only the edits
                            // made in the grid after this point.
                            m_DataTable.AcceptChanges();
                        m_TableDataView = m_DataTable.DefaultView;
                    }
                }
            } catch (Exception EX) {
                Console.WriteLine(EX.Message);
            }
        }
        #endregion

        /// <summary>
        /// This function assigns the rowfilter of m_Tabledata view
        /// </summary>
        private void AssignCurrentFilter() {
            string s;
            try {
                s = m_FilterClause.GetFilterString();
                // Setting RowFilter re-filters the default view immediately. A string that does
                // not parse throws, and the exception is swallowed below.
                m_DataSet.Tables[TAB_SUMMARYVIEW].DefaultView.RowFilter = s;
            } catch (Exception) {
            }
        }
        #region ITallalorDataViewerObject interface methods implementation
        /// <summary>
        /// returns the Default Dataview of the summary table
        /// </summary>
        /// <returns></returns>
        public override DataView GetDataView() {

            // This returns null until ReInitialize or a compound-view refresh has built the
            // summary table.
            return m_TableDataView;
        }

        /// <summary>
        /// Save the changes made to the summary table to the ms,msms etc
        /// </summary>
        /// <returns></returns>
        public override bool Save() {
            bool success = false;

            try {
                // lock for all the
                if (m_CompoundsDataAccessObj.LockForSave() && m_MSDataAccessObj.LockForSave()
                    && m_MSMSDataAccessObj.LockForSave() && m_ProjectCompoundInfoListObj.LockForSave()
                    && m_MethodDataAccessObj.LockForSave() && m_CompoundsResultDataAccessObj.LockForSave()) {
                    success = true;
                }
                if (success) {
                    //delete the summary table rows first
                    DeleteSummaryTableRows();
                    UpdateSummaryTableRows();
                    // now push the modifications made in the summary grid to the underlying tables
                    m_CompoundsDataAccessObj.Save();
                    m_MSDataAccessObj.Save();
                    m_MSMSDataAccessObj.Save();
                    m_ProjectCompoundInfoListObj.Save();
                    m_MethodDataAccessObj.Save();
                    m_CompoundsResultDataAccessObj.Save();

                    // Add acceptchanges on the local Tables                    
                    m_DataTable.AcceptChanges();
                    return true;

                } else {
                    //release the locks anyway
                    m_CompoundsDataAccessObj.ReleaseForSave();
                    m_MSDataAccessObj.ReleaseForSave();
                    m_MSMSDataAccessObj.ReleaseForSave();
                    m_ProjectCompoundInfoListObj.ReleaseForSave();
                    m_MethodDataAccessObj.ReleaseForSave();
                    m_CompoundsResultDataAccessObj.ReleaseForSave();
                    return false;
                }
            } catch (ConstraintException) {
                // On failure, RejectChanges rolls back uncommitted edits in the local data set
                // before the exception goes to the caller.
                m_DataSet.RejectChanges();
                throw;
            } catch (Exception) {
                m_DataSet.RejectChanges();
                throw;
            } finally {
                //release the locks anyway
                m_CompoundsDataAccessObj.ReleaseForSave();
                m_MSDataAccessObj.ReleaseForSave();
                m_MSMSDataAccessObj.ReleaseForSave();
                m_ProjectCompoundInfoListObj.ReleaseForSave();
                m_MethodDataAccessObj.ReleaseForSave();
                m_CompoundsResultDataAccessObj.ReleaseForSave();

            }
        }


        public override void ReInitialize(ITallalorFilterClause FilterClause) {
            Thread Thread1;
            try {
                // The filter is stored before any data is loaded, so AssignCurrentFilter sees the
                // new clause.
                this.m_FilterClauseString = FilterClause.GetFilterString();
                this.m_FilterClause = FilterClause;

                // This is the way to do it in a proxy we cannot create
                // a dataset connected to the underlying dataset in the actual results file
                // we have to create a copy, and then push the changes back into the actual file

                    //ask for the data access objects
                    m_CompoundsDataAccessObj
                        = TallalorDataAccessManager.Instance().GetDataAccess("COMPOUND");

                    m_MethodDataAccessObj
                       = TallalorDataAccessManager.Instance().GetDataAccess("METHOD");

                    m_CompoundsResultDataAccessObj
                        = TallalorDataAccessManager.Instance().GetDataAccess("COMPOUNDRESULT");

                    m_MSDataAccessObj
                        = TallalorDataAccessManager.Instance().GetDataAccess("MSRESULTS");

                    m_ProjectCompoundInfoListObj
                        = TallalorDataAccessManager.Instance().GetDataAccess("PROJECTCOMPOUND");

                    m_MSMSDataAccessObj
                        = TallalorDataAccessManager.Instance().GetDataAccess("MSMSRESULTS");


                    // Copies of the underlying tables are used. The grid works on detached data,
                    // and changes are pushed back explicitly by the update, delete and save
                    // methods.
                    m_DataSet = new DataSet();
                    m_DataSet.Tables.Add(m_CompoundsDataAccessObj.GetDataSet().Tables["Compound"].Copy());
                    m_DataSet.Tables.Add(m_MethodDataAccessObj.GetDataSet().Tables["Method"].Copy());
                    m_DataSet.Tables.Add(m_CompoundsResultDataAccessObj.GetDataSet().Tables["CompoundResult"].Copy());
                    m_DataSet.Tables.Add(m_MSDataAccessObj.GetDataSet().Tables["MSResult"].Copy());
                    m_DataSet.Tables.Add(m_MSMSDataAccessObj.GetDataSet().Tables["MSMSResult"].Copy());
                    m_DataSet.Tables.Add(m_ProjectCompoundInfoListObj.GetDataSet().Tables["ProjectCompound"].Copy());

                    StringBuilder s = new StringBuilder();

                    m_CompoundColumn = string.Empty;
                    s = new StringBuilder();
                    foreach (DataColumn c in m_DataSet.Tables["Compound"].Columns) {
                        s.Append("," + c.Caption);
                    }
                    // Each caption is added with a leading comma, and Trim drops it. For example,
                    // columns A and B give ",A,B", which becomes "A,B". These lists are later
                    // split on ',' to name columns, so a caption that contains a comma would break
                    // the split.
                    m_CompoundColumn = s.ToString().Trim(new char[] { ',' });

                    m_MethodColumn = string.Empty;
                    s = new StringBuilder();
                    foreach (DataColumn c in m_DataSet.Tables["Method"].Columns) {
                        s.Append("," + c.Caption);
                    }
                    m_MethodColumn = s.ToString().Trim(new char[] { ',' });

                    m_CompResultColumn = "";
                    s = new StringBuilder();
                    foreach (DataColumn c in m_DataSet.Tables["CompoundResult"].Columns) {
                        s.Append("," + c.Caption);
                    }
                    m_CompResultColumn = s.ToString().Trim(new char[] { ',' });

                    m_MSResultsColumn = "";
                    s = new StringBuilder();
                    foreach (DataColumn c in m_DataSet.Tables["MSResult"].Columns) {
                        s.Append("," + c.Caption);
                    }
                    m_MSResultsColumn = s.ToString().Trim(new char[] { ',' });

                    m_MSMSResultsColumn = "";
                    s = new StringBuilder();
                    foreach (DataColumn c in m_DataSet.Tables["MSMSResult"].Columns) {
                        s.Append("," + c.Caption);
                    }
                    m_MSMSResultsColumn = s.ToString().Trim(new char[] { ',' });



                    // remove all the constraints on all the tables, and make all of them allownulls
                    // since we would like to cache all the tables relatively independent of other tables
                    // (at least in the same instance of the forms window. But the caching would be respect 
                    // the filter text currently applied for the filterclause) 

                    for (int cnt = m_DataSet.Tables.Count - 1; cnt >= 0; cnt--) {
                        //ensure no constraints
                        m_DataSet.Tables[cnt].Constraints.Clear();
                        // Left outer joins leave DBNull in every column of the missing side, so
                        // each column must accept nulls.
                        foreach (DataColumn column in m_DataSet.Tables[cnt].Columns) {
                            column.AllowDBNull = true;
                        }
                    }

                    // here the app calls the engine to create a flat table for the viewer
                    //create the required datatable and load it to the dataset
                    // we create the view results table which is required for the summary table viewer
                    if (!m_DataSet.Tables.Contains(TAB_SUMMARYVIEW)) {
                        // The summary table is built only once per data set. A new data set is
                        // needed to rebuild it.
                        CreateCompoundsResultsViewFromTables();
                    }

                    // we have created the summary table

                    //do the task for this filterclause
                    
                    if (m_DataSet.Tables.Contains(TAB_SUMMARYVIEW)) {
                        // Same sequence as in the event handler: set the filter on a 4 MB-stack
                        // thread, wait for it, then take a filtered, change-free copy for the
                        // grid.
                        Thread1 = new Thread(new ThreadStart(AssignCurrentFilter), 4194304);
                        Thread1.Start();
                        Thread1.Join();
                        m_DataTable = m_DataSet.Tables[TAB_SUMMARYVIEW].Clone();
                        m_DataTable = m_DataSet.Tables[TAB_SUMMARYVIEW].DefaultView.ToTable();
                        m_DataTable.AcceptChanges();
                        m_TableDataView = m_DataTable.DefaultView;
                    }
                


            } catch (Exception) {
                throw;
            }
        }

        public override DataView Refresh() {
            try {
                DataChangedArgs DataChangedArgs1 = new DataChangedArgs(COMMUNICATION_MODE.REQUEST,
                    TABLE_VIEW_OBJECT.SUMMARY_VIEW, TABLE_VIEW_OBJECT.COMPOUND_VIEW, new DataSet());
                // The compound view answers this request through the same event, and the answer
                // rebuilds the summary view in the handler above. The view returned here is the
                // one current when the handler finishes.
                m_AfterDataChanged(this, DataChangedArgs1);
                // here we assume just the data grids are bound such that any modification within
                // data grid is automatically propagated to viewer.
                return m_TableDataView;
            } catch (Exception) {
                throw;
            }
        }
        #endregion

        #region TallalorBaseViewManager implementations

        private void CreateCompoundsResultsViewFromTables() {
            DataColumn[] ParentColumns;
            DataColumn[] ChildColumns;
            DataColumn[] ParentColumns1;
            DataColumn[] ChildColumns1;
            
            try {
                //create the relashionship between MS and MSMS tables
                ParentColumns = new DataColumn[3];
                // MS and MS/MS rows are linked on CompoundID, ProjectMethodID and PrecursorIon. An
                // MS/MS row is identified by those three plus ProductIon.
                ParentColumns[0] = m_DataSet.Tables["MSResult"].Columns["CompoundID"];
                ParentColumns[1] = m_DataSet.Tables["MSResult"].Columns["ProjectMethodID"];
                ParentColumns[2] = m_DataSet.Tables["MSResult"].Columns["PrecursorIon"];


                ChildColumns = new DataColumn[3];
                ChildColumns[0] = m_DataSet.Tables["MSMSResult"].Columns["CompoundID"];
                ChildColumns[1] = m_DataSet.Tables["MSMSResult"].Columns["ProjectMethodID"];
                ChildColumns[2] = m_DataSet.Tables["MSMSResult"].Columns["PrecursorIon"];

                // false means no constraints are created. The relations only drive the join
                // helpers and GetChildRows.
                m_DataSet.Relations.Add(REL_MS_MSMS, ParentColumns, ChildColumns, false);

                // The left outer join keeps MS rows that have no MS/MS rows, with the MS/MS
                // columns left as DBNull.
                TallalorUtility.CreateInsertLeftOuterJoinTable(ref m_DataSet, REL_MS_MSMS,
                    TAB_MS_MSMS, m_DataSet.Tables["MSResult"], m_MSResultsColumn, m_MSMSResultsColumn);


                m_DataSet.Relations.Add(REL_PROJCOMP_COMP, m_DataSet.Tables["ProjectCompound"].Columns["CompoundID"],
                    m_DataSet.Tables["Compound"].Columns["CompoundID"], false);

                // Only these three project columns are carried into the join, in addition to the
                // compound columns.
                string ProjectCompoundColumnNames = "CompoundID,ProjectName,VialNumber";
                // The inner join drops project entries with no matching compound, and compounds
                // that are in no project.
                TallalorUtility.CreateInsertInnerJoinTable(ref m_DataSet, REL_PROJCOMP_COMP,
                    TAB_PROJCOMP_COMP, m_DataSet.Tables["ProjectCompound"], ProjectCompoundColumnNames, m_CompoundColumn);

                m_DataSet.Relations.Add(REL_COMPRESULT_METHOD,
                    m_DataSet.Tables["Method"].Columns["ProjectMethodID"],
                    m_DataSet.Tables["CompoundResult"].Columns["ProjectMethodID"], false);
                // The inner join keeps only compound results that have a matching method.
                TallalorUtility.CreateInsertInnerJoinTable(ref m_DataSet, REL_COMPRESULT_METHOD,
                    TAB_COMPRESULT_METHOD, m_DataSet.Tables["Method"], m_MethodColumn, m_CompResultColumn);

                //create the relashionship between the result of the above-created table and the Sampmeth table
                ParentColumns1 = new DataColumn[2];
                // Project compounds and method results are linked per compound and per project.
                // The join table therefore needs CompoundID and ProjectName from both inputs.
                ParentColumns1[0] = m_DataSet.Tables[TAB_PROJCOMP_COMP].Columns["CompoundID"];
                ParentColumns1[1] = m_DataSet.Tables[TAB_PROJCOMP_COMP].Columns["ProjectName"];
                ChildColumns1 = new DataColumn[2];
                ChildColumns1[0] = m_DataSet.Tables[TAB_COMPRESULT_METHOD].Columns["CompoundID"];
                ChildColumns1[1] = m_DataSet.Tables[TAB_COMPRESULT_METHOD].Columns["ProjectName"];


                m_DataSet.Relations.Add(REL_PROJCOMP_COMP_METHOD, ParentColumns1, ChildColumns1, false);

                //create the join between the 4 tables
                //create the join between tables result and compoundResults tables
                string pc = "", Cmp = "";
                //set up column names for the new table
                StringBuilder s = new StringBuilder();
                foreach (DataColumn c in m_DataSet.Tables[TAB_PROJCOMP_COMP].Columns) {
                    s.Append("," + c.Caption);
                }
                pc = s.ToString().Trim(new char[] { ',' });


                //set up column names for the new table
                s = new StringBuilder();
                foreach (DataColumn c in m_DataSet.Tables[TAB_COMPRESULT_METHOD].Columns) {
                    s.Append("," + c.Caption);
                }
                Cmp = s.ToString().Trim(new char[] { ',' });

                // The outer join keeps project compounds that have no method result yet.
                TallalorUtility.CreateInsertLeftOuterJoinTable(ref m_DataSet,
                    REL_PROJCOMP_COMP_METHOD, TAB_PROJCOMP_COMP_METHOD, m_DataSet.Tables[TAB_PROJCOMP_COMP], pc, Cmp);
                                                
                //create the relationship between this result of the above and the compound result tables
                ParentColumns1 = new DataColumn[2];
                ParentColumns1[0] = m_DataSet.Tables[TAB_PROJCOMP_COMP_METHOD].Columns["CompoundID"];
                ParentColumns1[1] = m_DataSet.Tables[TAB_PROJCOMP_COMP_METHOD].Columns["ProjectMethodID"];

                ChildColumns1 = new DataColumn[2];
                ChildColumns1[0] = m_DataSet.Tables["CompoundResult"].Columns["CompoundID"];
                ChildColumns1[1] = m_DataSet.Tables["CompoundResult"].Columns["ProjectMethodID"];


                m_DataSet.Relations.Add(REL_PROJCOMP_COMP_METHOD_COMPRESULT, ParentColumns1, ChildColumns1, false);
                
                //create the join for the above defined relation, this would be the basis for the ms, msms tables join
                Cmp = string.Empty;
                s = new StringBuilder();
                foreach (DataColumn c in m_DataSet.Tables[TAB_PROJCOMP_COMP_METHOD].Columns) {
                    s.Append("," + c.Caption);
                }
                Cmp = s.ToString().Trim(new char[] { ',' });


                // The outer join keeps rows that have no compound result. These rows become
                // summary rows with empty result columns.
                TallalorUtility.CreateInsertLeftOuterJoinTable(ref m_DataSet,
                        REL_PROJCOMP_COMP_METHOD_COMPRESULT, TAB_PROJCOMP_COMP_METHOD_COMPRESULT, m_DataSet.Tables[TAB_PROJCOMP_COMP_METHOD], Cmp, m_CompResultColumn);

                
                //create the relationship between the result of the above and the ms, msms join table
                ParentColumns1 = new DataColumn[2];
                ParentColumns1[0] = m_DataSet.Tables[TAB_PROJCOMP_COMP_METHOD_COMPRESULT].Columns["CompoundID"];
                ParentColumns1[1] = m_DataSet.Tables[TAB_PROJCOMP_COMP_METHOD_COMPRESULT].Columns["ProjectMethodID"];

                ChildColumns1 = new DataColumn[2];
                ChildColumns1[0] = m_DataSet.Tables[TAB_MS_MSMS].Columns["CompoundID"];
                ChildColumns1[1] = m_DataSet.Tables[TAB_MS_MSMS].Columns["ProjectMethodID"];


                m_DataSet.Relations.Add(REL_PROJCOMP_COMP_METHOD_COMPRESULT_MS_MSMS, ParentColumns1, ChildColumns1, false);
                
                //create the join for the above defined relation
                Cmp = string.Empty;
                s = new StringBuilder();
                foreach (DataColumn c in m_DataSet.Tables[TAB_PROJCOMP_COMP_METHOD].Columns) {
                    s.Append("," + c.Caption);
                }
                Cmp = s.ToString().Trim(new char[] { ',' });


                string MsMsJoinColumns = string.Empty;
                s = new StringBuilder();
                foreach (DataColumn c in m_DataSet.Tables[TAB_MS_MSMS].Columns) {
                    s.Append("," + c.Caption);
                }
                MsMsJoinColumns = s.ToString().Trim(new char[] { ',' });


                //This should be the base table for all the tables
                TallalorUtility.CreateInsertLeftOuterJoinTable(ref m_DataSet,
                        REL_PROJCOMP_COMP_METHOD_COMPRESULT_MS_MSMS, TAB_SUMMARYVIEW,
                        m_DataSet.Tables[TAB_PROJCOMP_COMP_METHOD_COMPRESULT], Cmp, MsMsJoinColumns);

                return;

            } catch (Exception) {
                throw;
            }
        }

        private void UpdateSummaryTableRows() {
            try {

                DataTable Result = null;
                // Only rows edited in the grid are pushed. Added and deleted rows are handled
                // elsewhere.
                Result = m_DataTable.GetChanges(DataRowState.Modified);

                if (Result != null && Result.Rows.Count != 0) {
                    //ie, only look for modified rows
                    foreach (DataRow dr in Result.Rows) {
                        // Original values are used so that a key edited in the grid still finds
                        // the row stored under its old key.
                        object[] parentColumns = new object[3];
                        parentColumns[0] = dr["CompoundID", DataRowVersion.Original];
                        parentColumns[1] = dr["ProjectMethodID", DataRowVersion.Original];
                        parentColumns[2] = dr["PrecursorIon", DataRowVersion.Original];


                        // Rows.Find needs a primary key on the MSResult table of the data access
                        // object, with the three values in key-column order. Edits here go
                        // straight into that table, not into the local copy.
                        DataRow row = m_MSDataAccessObj.GetDataSet().Tables["MSResult"].Rows.Find(parentColumns);

                        if (row != null) {
                            string[] columnNames = m_MSResultsColumn.Split(new char[] { ',' });
                            for (int count = 0; count < columnNames.Length; count++) {
                                // Equals on boxed values compares by type and value. DBNull equals
                                // DBNull, so a cell left null is not written.
                                if (!dr[columnNames[count], DataRowVersion.Original].Equals(dr[columnNames[count], DataRowVersion.Current])) {
                                    row[columnNames[count]] = dr[columnNames[count]];
                                }
                            }

                        }
                    }

                }


                Result = m_DataTable.GetChanges(DataRowState.Modified);

                if (Result != null && Result.Rows.Count != 0) {
                    //ie, only look for modified rows
                    foreach (DataRow dr in Result.Rows) {
                        // MS/MS rows need the fourth key part, ProductIon, to be found in that
                        // table's primary key.
                        object[] parentColumns = new object[4];
                        parentColumns[0] = dr["CompoundID", DataRowVersion.Original];
                        parentColumns[1] = dr["ProjectMethodID", DataRowVersion.Original];
                        parentColumns[2] = dr["PrecursorIon", DataRowVersion.Original];
                        parentColumns[3] = dr["ProductIon", DataRowVersion.Original];

                        DataRow row = m_MSMSDataAccessObj.GetDataSet().Tables["MSMSResult"].Rows.Find(parentColumns);
                        if (row != null) {
                            string[] columnNames = m_MSMSResultsColumn.Split(new char[] { ',' });
                            for (int count = 0; count < columnNames.Length; count++) {
                                if (!dr[columnNames[count], DataRowVersion.Original].Equals(dr[columnNames[count], DataRowVersion.Current])) {
                                    row[columnNames[count]] = dr[columnNames[count]];
                                }
                            }

                        }
                    }

                }


            } catch (Exception) {
                throw;
            }
        }
        private void UpdateSummaryTableRowsLocally() {
            try {

                DataTable Result = null;
                DataTable ResultDefault = null;
                // Added summary rows are matched by their current values, since added rows have no
                // Original version. When no MS row has the key, a new MS row is created from the
                // summary columns.
                ResultDefault = m_DataTable.GetChanges(DataRowState.Added);

                if (ResultDefault != null && ResultDefault.Rows.Count != 0) {
                    //ie, only look for added rows
                    foreach (DataRow dr in ResultDefault.Rows) {
                        // Added rows are handled in both the MS and the MS/MS pass. A single new
                        // summary row can therefore produce both an MS row and an MS/MS row.
                        object[] parentColumns = new object[3];
                        parentColumns[0] = dr["CompoundID"];
                        parentColumns[1] = dr["ProjectMethodID"];
                        parentColumns[2] = dr["PrecursorIon"];
                        string[] columnNames = m_MSResultsColumn.Split(new char[] { ',' });

                        // DataView.FindRows searches on the view's Sort columns. The sort must
                        // list exactly the key parts in the same order as parentColumns, so the
                        // three values here match CompoundID, ProjectMethodID, PrecursorIon.
                        m_DataSet.Tables["MSResult"].DefaultView.Sort = "CompoundID,ProjectMethodID,PrecursorIon";
                        DataRowView[] findrows = m_DataSet.Tables["MSResult"].DefaultView.FindRows(parentColumns);
                        if (findrows != null && findrows.Length > 0) {
                            // More than one MS row can share this key because constraints were
                            // cleared. Every match is overwritten with the added summary row's
                            // values.
                            for (int i = findrows.Length - 1; i >= 0; i--) {
                                for (int count = 0; count < columnNames.Length; count++) {
                                    if (!dr[columnNames[count]].Equals(findrows[i][columnNames[count]])) {
                                        findrows[i][columnNames[count]] = dr[columnNames[count]];
                                    }
                                }
                            }
                        } else {
                            //child row does not exist, hence add it
                            DataRow newdr = m_DataSet.Tables["MSResult"].NewRow();
                            for (int count = 0; count < columnNames.Length; count++) {
                                newdr[columnNames[count]] = dr[columnNames[count]];
                            }
                            m_DataSet.Tables["MSResult"].Rows.Add(newdr);
                        }
                    }
                }


                    ResultDefault = m_DataTable.GetChanges(DataRowState.Added);
                    if (ResultDefault != null && ResultDefault.Rows.Count != 0) {
                        //ie, only look for added rows
                        foreach (DataRow dr in ResultDefault.Rows) {
                            object[] parentColumns = new object[4];
                            parentColumns[0] = dr["CompoundID"];
                            parentColumns[1] = dr["ProjectMethodID"];
                            parentColumns[2] = dr["PrecursorIon"];
                            parentColumns[3] = dr["ProductIon"];

                            // The four-part sort matches the four values in parentColumns, in the
                            // same order.
                            m_DataSet.Tables["MSMSResult"].DefaultView.Sort = "CompoundID,ProjectMethodID,PrecursorIon,ProductIon";
                            DataRowView[] findrows = m_DataSet.Tables["MSMSResult"].DefaultView.FindRows(parentColumns);

                            string[] columnNames = m_MSMSResultsColumn.Split(new char[] { ',' });
                            if (findrows != null && findrows.Length > 0) {
                                for (int i = findrows.Length - 1; i >= 0; i--) {
                                    for (int count = 0; count < columnNames.Length; count++) {
                                        if (!dr[columnNames[count]].Equals(findrows[i][columnNames[count]])) {
                                            findrows[i][columnNames[count]] = dr[columnNames[count]];
                                        }
                                    }
                                }
                            } else {
                                //child row does not exist, hence add it
                                DataRow newdr = m_DataSet.Tables["MSMSResult"].NewRow();
                                for (int count = 0; count < columnNames.Length; count++) {
                                    newdr[columnNames[count]] = dr[columnNames[count]];
                                }
                                m_DataSet.Tables["MSMSResult"].Rows.Add(newdr);
                            }
                        }
                    }




                    Result = m_DataTable.GetChanges(DataRowState.Modified);

                    if (Result != null && Result.Rows.Count != 0) {
                        //ie, only look for modified rows
                        foreach (DataRow dr in Result.Rows) {
                            // Modified rows are located by their Original key values, because the
                            // user may have edited the key columns themselves. Looking up by the
                            // current values would miss the existing MS row.
                            object[] parentColumns = new object[3];
                            parentColumns[0] = dr["CompoundID", DataRowVersion.Original];
                            parentColumns[1] = dr["ProjectMethodID", DataRowVersion.Original];
                            parentColumns[2] = dr["PrecursorIon", DataRowVersion.Original];
                            // A null original PrecursorIon means the summary row came from the
                            // outer join with no MS row behind it. Giving it a precursor now
                            // creates a new MS row instead of editing one.
                            if (parentColumns[2] == null || parentColumns[2] == DBNull.Value) {
                                if (dr["PrecursorIon", DataRowVersion.Current] != null && dr["PrecursorIon", DataRowVersion.Current] != DBNull.Value) {
                                    DataRow newdr = m_DataSet.Tables["MSResult"].NewRow();
                                    string[] columnNames = m_MSResultsColumn.Split(new char[] { ',' });
                                    for (int count = 0; count < columnNames.Length; count++) {
                                        // Abundance is not copied into the new MS row, so that
                                        // column keeps the table's default.
                                        if (string.Compare(columnNames[count], "Abundance") != 0) {
                                            newdr[columnNames[count]] = dr[columnNames[count], DataRowVersion.Current];
                                        }
                                    }
                                    m_DataSet.Tables["MSResult"].Rows.Add(newdr);
                                    continue;
                                }
                            }
                            //PrecursorIon is changing from a valid value to null, hence
                            // we have to delete the msmsresults for the ms result
                            // and the ms result
                            if (parentColumns[2] != null && parentColumns[2] != DBNull.Value) {
                                if (dr["PrecursorIon", DataRowVersion.Current] == null || dr["PrecursorIon", DataRowVersion.Current] == DBNull.Value) {
                                    //ie, precursorIon is no longer a valid entry so delete this from the
                                    //ms result table and the msms result table
                                    m_DataSet.Tables["MSResult"].DefaultView.Sort = "CompoundID,ProjectMethodID,PrecursorIon";
                                    DataRowView[] findrows = m_DataSet.Tables["MSResult"].DefaultView.FindRows(parentColumns);
                                    if (findrows != null && findrows.Length > 0) {
                                        for (int i = findrows.Length - 1; i >= 0; i--) {
                                            // Child MS/MS rows are deleted through the MSResult
                                            // table's first child relation. In this data set, the
                                            // first relation added with MSResult as parent is
                                            // REL_MS_MSMS. Adding another relation with MSResult
                                            // as parent ahead of it would change which rows are
                                            // deleted here.
                                            DataRow[] childrows = findrows[i].Row.GetChildRows(findrows[i].Row.Table.ChildRelations[0]);
                                            if (childrows != null) {
                                                for (int j = childrows.Length - 1; j >= 0; j--) {
                                                    childrows[j].Delete();
                                                }
                                            }
                                            findrows[i].Row.Delete();
                                        }
                                    }
                                    continue;
                                }
                            }
                            //these lines need to be hit for the case wherein there is initially
                            // some valid entry in the precursorIon
                            m_DataSet.Tables["MSResult"].DefaultView.Sort = "CompoundID,ProjectMethodID,PrecursorIon";
                            DataRowView[] rows = m_DataSet.Tables["MSResult"].DefaultView.FindRows(parentColumns);
                            if (rows != null && rows.Length > 0) {
                                for (int i = rows.Length - 1; i >= 0; i--) {
                                    string[] columnNames = m_MSResultsColumn.Split(new char[] { ',' });
                                    for (int count = 0; count < columnNames.Length; count++) {
                                        // Only columns whose value changed in the grid are written
                                        // back. Untouched columns keep whatever the local MS table
                                        // already holds.
                                        if (!dr[columnNames[count], DataRowVersion.Original].Equals(dr[columnNames[count], DataRowVersion.Current])) {
                                            rows[i][columnNames[count]] = dr[columnNames[count]];
                                        }
                                    }
                                }
                            }

                        }

                    }

                    Result = m_DataTable.GetChanges(DataRowState.Modified);

                    if (Result != null && Result.Rows.Count != 0) {
                        //ie, only look for modified rows
                        foreach (DataRow dr in Result.Rows) {
                            object[] parentColumns = new object[4];
                            parentColumns[0] = dr["CompoundID", DataRowVersion.Original];
                            parentColumns[1] = dr["ProjectMethodID", DataRowVersion.Original];
                            parentColumns[2] = dr["PrecursorIon", DataRowVersion.Original];
                            parentColumns[3] = dr["ProductIon", DataRowVersion.Original];
                            // Same rule as for MS: a null original ProductIon means there was no
                            // MS/MS row, so setting it adds one.
                            if (parentColumns[3] == null || parentColumns[3] == DBNull.Value) {
                                if (dr["ProductIon", DataRowVersion.Current] != null && dr["ProductIon", DataRowVersion.Current] != DBNull.Value) {
                                    string[] columnNames = m_MSMSResultsColumn.Split(new char[] { ',' });
                                    DataRow newdr = m_DataSet.Tables["MSMSResult"].NewRow();
                                    for (int count = 0; count < columnNames.Length; count++) {
                                        newdr[columnNames[count]] = dr[columnNames[count]];
                                    }
                                    m_DataSet.Tables["MSMSResult"].Rows.Add(newdr);
                                    continue;
                                }
                            }
                            //ProductIon is changing from a valid value to null, hence
                            // we have to delete the msmsresult
                            if (parentColumns[3] != null && parentColumns[3] != DBNull.Value) {
                                if (dr["ProductIon", DataRowVersion.Current] == null || dr["ProductIon", DataRowVersion.Current] == DBNull.Value) {
                                    //ie, productIon is no longer a valid entry so delete this from the
                                    //msms result table
                                    m_DataSet.Tables["MSMSResult"].DefaultView.Sort = "CompoundID,ProjectMethodID,PrecursorIon,ProductIon";
                                    DataRowView[] rows = m_DataSet.Tables["MSMSResult"].DefaultView.FindRows(parentColumns);
                                    if (rows != null && rows.Length > 0) {
                                        for (int i = rows.Length - 1; i >= 0; i--) {
                                            rows[i].Row.Delete();
                                        }
                                        continue;
                                    }
                                }
                            }
                            //these lines need to be hit for the case wherein there is initially
                            // some valid entry in the productIon
                            m_DataSet.Tables["MSMSResult"].DefaultView.Sort = "CompoundID,ProjectMethodID,PrecursorIon,ProductIon";
                            DataRowView[] findrows = m_DataSet.Tables["MSMSResult"].DefaultView.FindRows(parentColumns);
                            if (findrows != null && findrows.Length > 0) {
                                for (int i = findrows.Length - 1; i >= 0; i--) {
                                    string[] columnNames = m_MSMSResultsColumn.Split(new char[] { ',' });
                                    for (int count = 0; count < columnNames.Length; count++) {
                                        if (!dr[columnNames[count], DataRowVersion.Original].Equals(dr[columnNames[count], DataRowVersion.Current])) {
                                            findrows[i][columnNames[count]] = dr[columnNames[count]];
                                        }
                                    }
                                }
                            }
                        }
                    }
            } catch (Exception) {
                throw;
            }
        }
        private void DeleteSummaryTableRows() {
            try {
                // Deleted rows keep only their Original version. Every value read below uses
                // DataRowVersion.Original, because reading the current version of a deleted row
                // throws.
                DataTable Result = m_DataTable.GetChanges(DataRowState.Deleted);
                string RowFilter = string.Empty;
                string CompoundID = string.Empty;
                string ProjectMethodID = string.Empty;
                string PrecursorIon = string.Empty;
                string ProductIon = string.Empty;
                string ProjectName = string.Empty;

                // Deletion cascades upward one level at a time: MS/MS, then MS, then
                // CompoundResult, then ProjectCompound, then Compound. Each parent is removed only
                // after its last remaining child is gone.
                if (Result != null && Result.Rows.Count > 0) {
                    //cache the tables and their default views
                    //compoundid, projectmethodid, precursor, production decide the uniqueness of each net row
                    DataTable msmstable = m_MSMSDataAccessObj.GetDataSet().Tables["MSMSResult"];
                    DataTable mstable = m_MSDataAccessObj.GetDataSet().Tables["MSResult"];
                    DataTable comptable = m_CompoundsResultDataAccessObj.GetDataSet().Tables["CompoundResult"];
                    DataTable projctable = m_ProjectCompoundInfoListObj.GetDataSet().Tables["ProjectCompound"];
                    DataTable compTable = m_CompoundsDataAccessObj.GetDataSet().Tables["Compound"];

                    DataView msmsdefaultview = msmstable.DefaultView;
                    DataView msdefaultview = mstable.DefaultView;
                    DataView compresultdefaultview = comptable.DefaultView;
                    // These are the tables' shared DefaultViews. The RowFilters set below stay on
                    // those views after this method returns.
                    DataView projdefaultview = projctable.DefaultView;
                    DataView compdefaultview = compTable.DefaultView;


                    foreach (DataRow row in Result.Rows) {
                        // Single quotes are doubled because these values are placed inside quoted
                        // RowFilter literals. For example, O'Neil becomes O''Neil. ProductIon is
                        // not escaped because it is never put into a filter.
                        ProjectMethodID = row["ProjectMethodID", DataRowVersion.Original].ToString().Replace("'", "''");
                        CompoundID = row["CompoundID", DataRowVersion.Original].ToString().Replace("'", "''");
                        PrecursorIon = row["PrecursorIon", DataRowVersion.Original].ToString().Replace("'", "''");
                        ProductIon = row["ProductIon", DataRowVersion.Original].ToString();
                        ProjectName = row["ProjectName", DataRowVersion.Original].ToString().Replace("'", "''");
                        //we need to push the deletion in this datarow to the default table
                        //Find the row in the underlying data source

                        //msms related check
                        //retrieve the entry which needs to be deleted
                        DataRow deleteRow = msmstable.Rows.Find(new object[] {
                                            row["CompoundID", DataRowVersion.Original],
                                            row["ProjectMethodID", DataRowVersion.Original],
                                            row["PrecursorIon", DataRowVersion.Original],
                                            row["ProductIon", DataRowVersion.Original]});

                        //delete this msms entry (direct deletion of the entry)
                        if (deleteRow != null) {
                            deleteRow.Delete();
                        }

                        //see if there are rows more (ie, multiple msms entries for the msresult) for this ms result entry
                        RowFilter = "CompoundID='" + CompoundID + "' and ProjectMethodID='" +
                                ProjectMethodID + "' and PrecursorIon='" + PrecursorIon + "'";
                        // After the MS/MS row is deleted, the default view (CurrentRows) no longer
                        // shows it. A count of 0 means no MS/MS row is left for this compound,
                        // method and precursor, so the MS parent can be removed.
                        msmsdefaultview.RowFilter = RowFilter;
                        if (msmsdefaultview.Count <= 0) {
                            //none such entries currently for this msRow, hence delete this appropriately
                            //since the msms entries are set to zero for this ms result
                            deleteRow = mstable.Rows.Find(new object[] {
                                            row["CompoundID", DataRowVersion.Original],
                                            row["ProjectMethodID", DataRowVersion.Original],
                                            row["PrecursorIon", DataRowVersion.Original]});
                            //delete those entries now
                            if (deleteRow != null) {
                                deleteRow.Delete();
                            }
                            //since the underlying ms data was coming from immediate properties that
                            // could be obtained from different files(which means no single consistent view of the
                            //results), we would remove the compound if there no other ms entries for this compound(in other files)
                            //we would need an aggregation of msms, msresults for this
                            RowFilter = "CompoundID='" + CompoundID + "' and ProjectMethodID='" +
                                     ProjectMethodID + "'";
                            // The CompoundResult row is removed only when no MS row remains for
                            // this compound and method.
                            msdefaultview.RowFilter = RowFilter;

                            if (msdefaultview.Count <= 0) {
                                //find compoundresult
                                deleteRow = comptable.Rows.Find(new object[] {
                                            row["CompoundID", DataRowVersion.Original],
                                            row["ProjectMethodID", DataRowVersion.Original]});
                                //delete those entries now
                                if (deleteRow != null) {
                                    deleteRow.Delete();
                                }
                                //if none of the msms, ms, compoundresult entries exists for a
                                //compound delete the compound also
                                RowFilter = "CompoundID='" + CompoundID + "' and ProjectMethodID='" +
                                         ProjectMethodID + "'";
                                // This filter is the same compound and method filter. Because the
                                // CompoundResult row may have just been deleted, a count of 0 here
                                // means none is left.
                                comptable.DefaultView.RowFilter = RowFilter;
                                if (comptable.DefaultView.Count <= 0) {
                                    //delete from the Projectcompoundinfolist table
                                    deleteRow = projctable.Rows.Find(new object[] {
                                        row["ProjectName", DataRowVersion.Original],
                                        row["CompoundID", DataRowVersion.Original]});
                                    //delete those entries now
                                    if (deleteRow != null) {
                                        deleteRow.Delete();
                                    }
                                    RowFilter = "ProjectName='" + ProjectName + "' and CompoundID='" +
                                             CompoundID + "'";
                                    projdefaultview.RowFilter = RowFilter;
                                    // The Compound row itself is removed only when no MS/MS, MS,
                                    // CompoundResult or ProjectCompound row references this
                                    // CompoundID in any project or method. For example, a compound
                                    // still listed in a second project keeps its Compound row.
                                    if (projdefaultview.Count <= 0) {
                                        RowFilter = "CompoundID='" + CompoundID + "'";
                                        msmsdefaultview.RowFilter = RowFilter;
                                        if (msmsdefaultview.Count <= 0) {
                                            msdefaultview.RowFilter = RowFilter;
                                            if (msdefaultview.Count <= 0) {
                                                comptable.DefaultView.RowFilter = RowFilter;
                                                if (comptable.DefaultView.Count <= 0) {
                                                    projdefaultview.RowFilter = RowFilter;
                                                    if (projdefaultview.Count <= 0) {
                                                        //finally delete from the compound underlying data
                                                        deleteRow = compTable.Rows.Find(new object[] {
                                                        row["CompoundID", DataRowVersion.Original]});
                                                        if (deleteRow != null) {
                                                            deleteRow.Delete();
                                                        }

                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            } catch (Exception) {
                // if an exception is thrown ignore, the user has the option to
                // add the entry back again to the datagrid, wherein the values would get
                // refreshed
            }
        }

        /// <summary>
        /// The explicit interface members forward to the public overrides, so both call paths
        /// behave the same.
        /// </summary>
        DataView ITallalorDataViewerObject.GetDataView() {
            return GetDataView();
        }

        bool ITallalorDataViewerObject.Save() {
            return Save();
        }

        DataView ITallalorDataViewerObject.Refresh() {
            return Refresh();
        }


        #endregion
    }
}
