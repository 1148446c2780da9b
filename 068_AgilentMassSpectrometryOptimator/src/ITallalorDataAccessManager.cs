namespace Agilent.MassSpectrometry.Optimator.DataAccessManager
{
    /// <summary>
    /// Reach this interface through TallalorDataAccessManager.Instance(); SetDatabasePath calls
    /// into that singleton.
    /// </summary>
    public interface ITallalorDataAccessManager
    {
       ITallalorDataAccessObject GetDataAccess(string TableName);
       bool SetDatabasePath(string databasePath);
       string GetDatabasePath();
       bool IsReadOnlyDatabase();
       bool CopyDatabase(string sourcePath, string destinationPath);
       bool ValidateDatabase(string databasePath);
    }
}
