namespace Agilent.MSAcquisition.MapFileGenerator
{
    /// <summary>
    /// Enumerates the supported file formats
    /// </summary>
    public enum FileFormat
    {
        /// <summary>
        /// Text files
        /// </summary>
        TXT = 0,
        /// <summary>
        /// XLSX
        /// </summary>
        XLSX,
        /// <summary>
        /// Excel 97-2003 files
        /// </summary>
        XLS,
        /// <summary>
        /// Comma-separated value
        /// </summary>
        CSV,
        /// <summary>
        /// XML File
        /// </summary>
        XML,
        /// <summary>
        /// XLSM (Excel Macro-Enabled Workbook)
        /// </summary>
        XLSM
    }
}
