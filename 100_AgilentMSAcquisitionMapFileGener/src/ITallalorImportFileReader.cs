namespace Agilent.MSAcquisition.MapFileGenerator
{
    /// <summary>
    /// This interface is implemented by algorithims for reading imported file data.
    /// </summary>
    public interface ITallalorImportFileReader
    {
        /// <summary>
        /// Single character representing comments in the file.
        /// </summary>
        string CommentCharacter { set;  }

        /// <summary>
        /// Number of leading lines to ignore before reading the data.
        /// </summary>
        int SkipNLines { set; }

        /// <summary>
        /// Chooses how the file is read; the text formats use the separator and the workbook
        /// formats use worksheets.
        /// </summary>
        FileFormat FileFormat { set; }

        /// <summary>
        /// Field delimiter for the delimited text formats.
        /// </summary>
        char Separator { set; }

        /// <summary>
        /// The returned count is meant to match the length of the worksheets array.
        /// </summary>
        int GetWorksheets(string filePath, out string[] worksheets);

        /// <summary>
        /// Header names for one worksheet of the file.
        /// </summary>
        void GetColumnHeaders(string filePath, string worksheet, out string[] arrHeaders);
    }
}
