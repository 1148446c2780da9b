/*
 * Holds one column mapping for data import: the source worksheet and input column, the target
 * column, and that column's display name, data type, units, field type and default value. The
 * constructor sets all eight fields to empty strings, so none starts out null.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.SolveRia
{
    class ColumnMappingInfo
    {
        internal string m_WorksheetName;
        internal string m_InputColumnName;
        internal string m_MappedColumnName;
        internal string m_MapColumnDisplayName;
        internal string m_MapColumnDataType;
        internal string m_MapColumnUnits;
        internal string m_MapColumnFieldType;
        internal string m_MapColumnDefaultValue;

        internal ColumnMappingInfo()
        {
            m_WorksheetName = string.Empty;
            m_InputColumnName = string.Empty;
            m_MappedColumnName = string.Empty;
            m_MapColumnDisplayName = string.Empty;
            m_MapColumnDataType = string.Empty;
            m_MapColumnUnits = string.Empty;
            m_MapColumnFieldType = string.Empty;
            m_MapColumnDefaultValue = string.Empty;
        }
    }
}
