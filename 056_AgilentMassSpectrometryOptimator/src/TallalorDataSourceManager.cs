/*
 * Hands out one long-lived viewer per table, each reloaded with the caller's filter on request.
 * The constructor builds every viewer up front and wires AfterDataChanged events among the
 * compounds table, compounds results and method viewers. Each view getter returns null until
 * SetDatabasePath has accepted a path, then calls RecallDB, reinitializes its viewer with the
 * given filter and returns that same instance. The remaining members pass straight through to the
 * TallalorDataAccessManager singleton.
 */
using System.Data.SqlClient;
using Agilent.MassSpectrometry.Optimator.DataAccessManager;
namespace Agilent.MassSpectrometry.Optimator.DataSourceManager
{
    public class TallalorDataSourceManager : ITallalorDataSourceManager 
    {
        /// <summary>
        /// Static, so a path accepted through any instance enables the view getters of every
        /// instance; it stays empty until SetDatabasePath succeeds.
        /// </summary>
        private static string m_DatabasePath = string.Empty;
        private CompoundsTableViewer m_CompoundsTableViewer = null;
        private CompoundsResultsViewer m_CompoundsResultsViewer = null;
        private ProjectTableViewer m_ProjectTableViewer = null;
        private AdductTableViewer m_AdductTableViewer = null;
        private ExclusionTableViewer m_ExclusionTableViewer = null;
        private MSFragmentorViewer m_MSFragmentorViewer = null;
        private MSMSCollisionEnergyViewer m_MSMSCollisionEnergyViewer = null;
        private MethodTableViewer m_MethodTableViewer = null;

        public TallalorDataSourceManager()
        {
            // One empty filter object is passed to every viewer built here; the getters later hand
            // each viewer the caller's filter through ReInitialize.
            ITallalorFilterClause initFilterClause = new TallalorFilterClause();
            m_CompoundsTableViewer = new CompoundsTableViewer(initFilterClause);
            m_CompoundsResultsViewer = new CompoundsResultsViewer(initFilterClause);
            m_MethodTableViewer = new MethodTableViewer(initFilterClause);

            // Events link the viewers both ways: compounds table changes reach the results viewer,
            // results changes reach the compounds table and method viewers, and method changes
            // reach the results viewer.
            m_CompoundsTableViewer.AfterDataChanged += new EventAfterDataChanged(m_CompoundsResultsViewer.CompoundsResultsViewer_AfterDataChanged);
            m_CompoundsResultsViewer.AfterDataChanged += new EventAfterDataChanged(m_CompoundsTableViewer.CompoundsTableViewer_AfterDataChanged);

            m_CompoundsResultsViewer.AfterDataChanged += new EventAfterDataChanged(m_MethodTableViewer.MethodTableViewer_AfterDataChanged);

            m_MethodTableViewer.AfterDataChanged += new EventAfterDataChanged(m_CompoundsResultsViewer.CompoundsResultsViewer_AfterDataChanged);

            // These viewers get no event links, so changes in them notify no other viewer.
            m_ProjectTableViewer = new ProjectTableViewer(initFilterClause);
            m_AdductTableViewer = new AdductTableViewer(initFilterClause);
            m_ExclusionTableViewer = new ExclusionTableViewer(initFilterClause);
            m_MSFragmentorViewer = new MSFragmentorViewer(initFilterClause);
            m_MSMSCollisionEnergyViewer = new MSMSCollisionEnergyViewer(initFilterClause);
        }

        #region ITallalorDataSourceManager Members

        ITallalorDataViewerObject ITallalorDataSourceManager.GetProjectView(ITallalorFilterClause FilterClause)
        {
            // An empty path means no database has been accepted yet, so callers must handle a null
            // viewer.
            if (string.IsNullOrEmpty(m_DatabasePath))
            {
                return null;
            }

            // RecallDB is called before the reload, so the viewer's ReInitialize reads whatever
            // the data access manager holds after that call.
            TallalorDataAccessManager.RecallDB();

            m_ProjectTableViewer.ReInitialize(FilterClause);
            // The same viewer instance comes back on each call, so a later call reloads it with a
            // new filter under any earlier holder of the reference.
            return (ITallalorDataViewerObject)m_ProjectTableViewer;
        }

        ITallalorDataViewerObject ITallalorDataSourceManager.GetAdductsView(ITallalorFilterClause FilterClause)
        {
            if (string.IsNullOrEmpty(m_DatabasePath))
            {
                return null;
            }

            TallalorDataAccessManager.RecallDB();

            m_AdductTableViewer.ReInitialize(FilterClause);
            return (ITallalorDataViewerObject)m_AdductTableViewer;
        }

        ITallalorDataViewerObject ITallalorDataSourceManager.GetExclusionView(ITallalorFilterClause FilterClause)
        {
            if (string.IsNullOrEmpty(m_DatabasePath))
            {
                return null;
            }

            TallalorDataAccessManager.RecallDB();

            // Rebuilds the local copy from the central Exclusion table, dropping any unsaved edits
            // in the previous copy.
            m_ExclusionTableViewer.ReInitialize(FilterClause);
            return (ITallalorDataViewerObject)m_ExclusionTableViewer;
        }

        ITallalorDataViewerObject ITallalorDataSourceManager.GetCompoundsView(ITallalorFilterClause FilterClause)
        {
            if (string.IsNullOrEmpty(m_DatabasePath))
            {
                return null;
            }

            TallalorDataAccessManager.RecallDB();

            m_CompoundsTableViewer.ReInitialize(FilterClause);
            return (ITallalorDataViewerObject)m_CompoundsTableViewer;
        }

        ITallalorDataViewerObject ITallalorDataSourceManager.GetFragmentorRampView(ITallalorFilterClause FilterClause)
        {
            if (string.IsNullOrEmpty(m_DatabasePath))
            {
                return null;
            }

            TallalorDataAccessManager.RecallDB();

            m_MSFragmentorViewer.ReInitialize(FilterClause);
            return (ITallalorDataViewerObject)m_MSFragmentorViewer;
        }

        ITallalorDataViewerObject ITallalorDataSourceManager.GetCollisionEnergyRampView(ITallalorFilterClause FilterClause)
        {
            if (string.IsNullOrEmpty(m_DatabasePath))
            {
                return null;
            }

            TallalorDataAccessManager.RecallDB();

            m_MSMSCollisionEnergyViewer.ReInitialize(FilterClause);
            return (ITallalorDataViewerObject)m_MSMSCollisionEnergyViewer;
        }

        ITallalorDataViewerObject ITallalorDataSourceManager.GetMethodView(ITallalorFilterClause FilterClause)
        {
            if (string.IsNullOrEmpty(m_DatabasePath))
            {
                return null;
            }

            TallalorDataAccessManager.RecallDB();

            m_MethodTableViewer.ReInitialize(FilterClause);
            return (ITallalorDataViewerObject)m_MethodTableViewer;
        }

        ITallalorDataViewerObject ITallalorDataSourceManager.GetCompoundsSummaryResultsView(ITallalorFilterClause FilterClause)
        {
            if (string.IsNullOrEmpty(m_DatabasePath))
            {
                return null;
            }

            TallalorDataAccessManager.RecallDB();

            m_CompoundsResultsViewer.ReInitialize(FilterClause);
            return (ITallalorDataViewerObject)m_CompoundsResultsViewer;
        }

        bool ITallalorDataSourceManager.SetDatabasePath(string databasePath)
        {
            // A path that fails validation returns false and leaves the previously stored path in
            // place.
            if (!TallalorDataAccessManager.Instance().ValidateDatabase(databasePath))
            {
                return false;
            }
            // The stored path is what the view getters test; the data access manager receives the
            // same path.
            m_DatabasePath = databasePath;
            TallalorDataAccessManager.Instance().SetDatabasePath(m_DatabasePath);
            return true;
        }

        string ITallalorDataSourceManager.GetDatabasePath()
        {
            return m_DatabasePath;
        }

        bool ITallalorDataSourceManager.IsReadOnlyDatabase()
        {
            return (TallalorDataAccessManager.Instance().IsReadOnlyDatabase());
        }

        bool ITallalorDataSourceManager.CopyDatabase(string sourcePath, string destinationPath)
        {
            return TallalorDataAccessManager.Instance().CopyDatabase(sourcePath, destinationPath);
        }

        /// <summary>
        /// Only checks the path; unlike SetDatabasePath it stores nothing.
        /// </summary>
        bool ITallalorDataSourceManager.ValidateDatabase(string databasePath)
        {
            return TallalorDataAccessManager.Instance().ValidateDatabase(databasePath);
        }

        #endregion
    }
}
