/*
 * Holds one value translation for import: within a category and input column, an imported string
 * and the string it maps to. All four fields start as empty strings, never null.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.SolveRia
{
    class DataValueMappingInfo
    {
        internal string MapCategory;

        internal string InputColumn;

        internal string ImportDataString;

        internal string MappedString;

        internal DataValueMappingInfo()
        {
            MapCategory = string.Empty;
            InputColumn = string.Empty;
            ImportDataString = string.Empty;
            MappedString = string.Empty;
        }

    }
}
