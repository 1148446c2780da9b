/*
 * Holds the two entry types that the map file reader fills and the writer turns into XML, one for
 * a column mapping and one for a data value mapping. Each is a set of strings with no checks, so
 * any value, null included, is kept as given.
 */
namespace Agilent.MSAcquisition.MapFileGenerator
{
    /// <summary>
    /// Plain property holder for one column mapping. Members are reachable only through
    /// ITallalorColumnMapEntry because they are implemented explicitly. Fields not set stay null.
    /// </summary>
    class ColumnMapEntry : ITallalorColumnMapEntry
    {
        /// <summary>
        /// When read from CSV, Worksheet is "&lt;CSV&gt;", units are empty and the category is
        /// "SampleList". When read from XML, every field is set from element text.
        /// </summary>
        string m_Worksheet;
        string m_InputColumn;
        string m_MapCategory;
        /// <summary>
        /// When read from CSV, MapColumnName and MapColumnFieldType hold the same token.
        /// </summary>
        string m_MapColumnName;
        string m_MapColumnDisplayName;
        string m_MapColumnDataType;
        string m_MapColumnUnits;
        /// <summary>
        /// When read from CSV, this field and the display name stay null if the matching token on
        /// the line is empty.
        /// </summary>
        string m_MapColumnDefaultValue;
        string m_MapColumnFieldType;

        #region ITallalorColumnMapEntry
        string ITallalorColumnMapEntry.Worksheet
        {
            get { return m_Worksheet; }
            set { m_Worksheet = value; }
        }

        string ITallalorColumnMapEntry.InputColumn
        {
            get { return m_InputColumn; }
            set { m_InputColumn = value; }
        }

        string ITallalorColumnMapEntry.MapCategory
        {
            get { return m_MapCategory; }
            set { m_MapCategory = value; }
        }

        string ITallalorColumnMapEntry.MapColumnName
        {
            get { return m_MapColumnName; }
            set { m_MapColumnName = value; }
        }

        string ITallalorColumnMapEntry.MapColumnDisplayName
        {
            get { return m_MapColumnDisplayName; }
            set { m_MapColumnDisplayName = value; }
        }

        string ITallalorColumnMapEntry.MapColumnDataType
        {
            get { return m_MapColumnDataType; }
            set { m_MapColumnDataType = value; }
        }

        string ITallalorColumnMapEntry.MapColumnUnits
        {
            get { return m_MapColumnUnits; }
            set { m_MapColumnUnits = value; }
        }

        string ITallalorColumnMapEntry.MapColumnDefaultValue
        {
            get { return m_MapColumnDefaultValue; }
            set { m_MapColumnDefaultValue = value; }
        }

        string ITallalorColumnMapEntry.MapColumnFieldType
        {
            get { return m_MapColumnFieldType; }
            set { m_MapColumnFieldType = value; }
        }
        #endregion
    }

    /// <summary>
    /// Plain property holder for one data value mapping, reachable only through
    /// ITallalorDataValueMapEntry. On load, MapCategory is "SampleList" or "CompoundList" for XML
    /// entries and empty for CSV entries.
    /// </summary>
    class DataValueMapEntry : ITallalorDataValueMapEntry
    {
        string m_MapCategory;
        /// <summary>
        /// When read from CSV, InputColumn is empty, and ImportDataString and MapTo hold the first
        /// two tokens of the line.
        /// </summary>
        string m_InputColumn;
        string m_ImportDataString;
        string m_MapTo;

        #region ITallalorDataValueMapEntry
        /// <summary>
        /// Passes the value straight through, so the category the loader sets is what
        /// SaveColumnMappings switches on.
        /// </summary>
        string ITallalorDataValueMapEntry.MapCategory
        {
            get { return m_MapCategory; }
            set { m_MapCategory = value; }
        }

        string ITallalorDataValueMapEntry.InputColumn
        {
            get { return m_InputColumn; }
            set { m_InputColumn = value; }
        }

        string ITallalorDataValueMapEntry.ImportDataString
        {
            get { return m_ImportDataString; }
            set { m_ImportDataString = value; }
        }

        string ITallalorDataValueMapEntry.MapTo
        {
            get { return m_MapTo; }
            set { m_MapTo = value; }
        }
        #endregion
    }

}
