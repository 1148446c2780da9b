namespace Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik
{
    using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;

    /// <summary>
    /// Interface for Voy Column Information Manager.
    /// </summary>
    public interface IVoyColumnInfoManager
    {
        #region Methods

        /// <summary>
        /// This method will get the column details.
        /// </summary>
        /// <returns>Column Detail object</returns>
        DSColumnInfo.ColumnInfoDataTable GetColumnDetails();


        /// <summary>
        /// This method will save the column details.
        /// </summary>
        /// <param name="columnDetails">to be saved</param>
        void SaveColumnsDetails(DSColumnInfo.ColumnInfoDataTable columnDetails);

        #endregion
    }
}
