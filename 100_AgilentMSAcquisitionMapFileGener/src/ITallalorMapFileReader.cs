namespace Agilent.MSAcquisition.MapFileGenerator
{
    /// <summary>
    /// Reads data from a map file for use in the winodows Forms Map File Generator WinUI
    /// </summary>
    public interface ITallalorMapFileReader
    {
        /// <summary>
        /// Character used to represent comments in the map file.
        /// </summary>
        string CommentCharacter { get; set; }

        /// <summary>
        /// The number of lines to skip at the beginning of the file.
        /// </summary>
        int SkipNLines { get; set; }

        /// <summary>
        /// Format of the map file being read.
        /// </summary>
        FileFormat FileFormat { set; }

        /// <summary>
        /// What program the map file is meant to be used in.
        /// </summary>
        /// <remarks>
        /// This allows ok data filtering for good format, and more appropriate defaults.
        /// </remarks>
        MapApplication MapFileGeneratorFormat { set; }

        /// <summary>
        /// Field delimiter used when the map file is a delimited text file.
        /// </summary>
        char Separator { set; }

        /// <summary>
        /// Must succeed before the mapping getters below can return the loaded entries.
        /// </summary>
        bool LoadMapFile(string filePath);
        
        /// <summary>
        /// Value mappings from the map file loaded last.
        /// </summary>
        void GetDataValueMappings(out ITallalorDataValueMapEntry[] dataValueMap);

        /// <summary>
        /// Column mappings from the map file loaded last.
        /// </summary>
        void GetColumnMappings(out ITallalorColumnMapEntry[] columnMap);
    }
}
