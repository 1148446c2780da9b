/*
 * Declares a map-file writer with set-only settings and one call that saves column and data-value
 * mappings together.
 */
namespace Agilent.MSAcquisition.MapFileGenerator
{
    /// <summary>
    /// Interface most write methods implement
    /// </summary>
    public interface ITallalorMapFileWriter
    {
        string CommentCharacter { set; }

        int SkipNLines { set; }

        FileFormat FileFormat { set; }

        /// <summary>
        /// Set-only, so callers cannot read the chosen application back.
        /// </summary>
        MapApplication MapFileGenerator { set; }

        void SaveColumnMappings(string filePath, ITallalorColumnMapEntry[] columnMap, ITallalorDataValueMapEntry[] dataValueMap);
    }
}
