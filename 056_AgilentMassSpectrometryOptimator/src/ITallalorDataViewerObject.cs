using System.Data;

namespace Agilent.MassSpectrometry.Optimator.DataSourceManager
{
    /// <summary>
    /// defines the methods that the clients can use to get contents from viewer and to save data to database.
    /// </summary>
    public interface ITallalorDataViewerObject
    {
        /// <summary>
        /// Gets the data view.
        /// </summary>
        /// <returns>returns the data view</returns>
        DataView GetDataView();

        /// <summary>
        /// Saves the data to database table.
        /// </summary>
        /// <returns>returns true, if save is sucessfull, false,otherwise</returns>
        bool Save();

        /// <summary>
        /// Refreshes the contents into the viewers.
        /// </summary>
        DataView Refresh();
    }
}
