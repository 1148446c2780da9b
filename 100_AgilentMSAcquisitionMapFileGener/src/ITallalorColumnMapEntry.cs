namespace Agilent.MSAcquisition.MapFileGenerator
{
    /// <summary>
    /// Represents one column mapping configured by a user.
    /// </summary>
    public interface ITallalorColumnMapEntry
    {
        /// <summary>
        /// Imported worksheet name
        /// </summary>
        string Worksheet { get; set; }

        /// <summary>
        /// Column to map (i.e. imported column name)
        /// </summary>
        string InputColumn { get; set; }

        /// <summary>
        /// Map category for the column
        /// </summary>
        string MapCategory { get; set; }

        /// <summary>
        /// Name of the column that <see cref="InputColumn"/> maps to.
        /// </summary>
        string MapColumnName { get; set; }
        /// <summary>
        /// Display name for the map column
        /// </summary>
        string MapColumnDisplayName { get; set; }

        /// <summary>
        /// Data type for the map column
        /// </summary>
        string MapColumnDataType { get; set; }

        /// <summary>
        /// Units text for the map column.
        /// </summary>
        string MapColumnUnits { get; set; }

        /// <summary>
        /// default value for the map column
        /// </summary>
        string MapColumnDefaultValue { get; set; }

        /// <summary>
        /// Field type of the map column, held as free text like the other map column properties.
        /// </summary>
        string MapColumnFieldType { get; set; }
    }
}
