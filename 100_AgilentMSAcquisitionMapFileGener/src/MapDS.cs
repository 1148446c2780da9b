using System.Data;

namespace Agilent.MSAcquisition.MapFileGenerator
{
    /// <summary>
    /// The mappings data set: the form adds one table a mapping of the study type at run time; the worklist and compound
    /// column map tables name the columns that the grids' cells are looked up by.
    /// </summary>
    internal class MapDS : DataSet
    {
        public MapDS()
        {
            DataSetName = "MapDS";
            WklstColumnMap = new ColumnMapDataTable("WklstColumnMap");
            CompoundColumnMap = new ColumnMapDataTable("CompoundColumnMap");
        }

        public ColumnMapDataTable WklstColumnMap { get; private set; }

        public ColumnMapDataTable CompoundColumnMap { get; private set; }

        /// <summary>A column map table: worksheet, input column, category, field type, map column and display name.</summary>
        internal class ColumnMapDataTable : DataTable
        {
            public ColumnMapDataTable(string name) : base(name)
            {
                foreach (string column in new[] { "Worksheet", "InputColumn", "MapCategory", "FieldType", "MapColumn", "DisplayName" })
                {
                    Columns.Add(column);
                }
            }

            public DataColumn InputColumnColumn { get { return Columns["InputColumn"]; } }

            public DataColumn FieldTypeColumn { get { return Columns["FieldType"]; } }

            public DataColumn MapColumnColumn { get { return Columns["MapColumn"]; } }

            public DataColumn DisplayNameColumn { get { return Columns["DisplayName"]; } }
        }
    }
}
