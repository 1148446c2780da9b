/*
 * Declares what a data source manager offers clients. Each Get...View method takes a filter clause
 * and returns an ITallalorDataViewerObject, and the remaining five members set, read, copy, check
 * or validate the database path or file.
 */
namespace Agilent.MassSpectrometry.Optimator.DataSourceManager
{
    public interface ITallalorDataSourceManager
    {
        ITallalorDataViewerObject GetProjectView(ITallalorFilterClause FilterClause);
        ITallalorDataViewerObject GetAdductsView(ITallalorFilterClause FilterClause);
        ITallalorDataViewerObject GetExclusionView(ITallalorFilterClause FilterClause);
        ITallalorDataViewerObject GetCompoundsView(ITallalorFilterClause FilterClause);
        ITallalorDataViewerObject GetFragmentorRampView(ITallalorFilterClause FilterClause);
        ITallalorDataViewerObject GetCollisionEnergyRampView(ITallalorFilterClause FilterClause);
        ITallalorDataViewerObject GetMethodView(ITallalorFilterClause FilterClause);
        ITallalorDataViewerObject GetCompoundsSummaryResultsView(ITallalorFilterClause FilterClause);
        bool SetDatabasePath(string databasePath);
        string GetDatabasePath();
        bool CopyDatabase(string sourcePath, string destinationPath);
        bool IsReadOnlyDatabase();
        bool ValidateDatabase(string databasePath);
    }
}
