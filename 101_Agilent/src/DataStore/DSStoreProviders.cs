/*
 * Sets up two tables, providers keyed by DataStoreProviderName and data stores keyed by
 * DataStoreName, joined by the DataStoreProviderInfo_DataStoreInfo relation so that each store row
 * names its provider. InitClass builds the tables and fills the two table fields. InitVars fills
 * those fields again from the Tables collection, and SchemaChanged calls it when a table is
 * removed, so the fields stop pointing at a dropped table. Both table classes can also be made
 * from a serialized form, which TypedTable passes on.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;

namespace Agilent.DataStore
{
    /// <summary>
    /// The rest of the typed data set of the DataStoreProviders configuration section: each data store provider
    /// (DataStoreProviderInfo) with the data stores it serves (DataStoreInfo).
    /// </summary>
    public partial class DSStoreProviders
    {
        /// <summary>
        /// Starts as IncludeSchema, so the schema travels with the serialized data unless a caller
        /// changes it.
        /// </summary>
        private SchemaSerializationMode _schemaSerializationMode = SchemaSerializationMode.IncludeSchema;

        public override SchemaSerializationMode SchemaSerializationMode
        {
            get { return _schemaSerializationMode; }
            set { _schemaSerializationMode = value; }
        }

        private void InitClass()
        {
            DataSetName = "DSStoreProviders";
            tableDataStoreProviderInfo = new DataStoreProviderInfoDataTable();
            tableDataStoreInfo = new DataStoreInfoDataTable();
            // The fields are set before the tables are added, so the key and relation code below
            // can use them.
            base.Tables.Add(tableDataStoreProviderInfo);
            base.Tables.Add(tableDataStoreInfo);
            tableDataStoreProviderInfo.PrimaryKey = new[] { tableDataStoreProviderInfo.Columns["DataStoreProviderName"] };
            // DataStoreName alone is the key, so a store name is unique across all providers, not
            // just within one.
            tableDataStoreInfo.PrimaryKey = new[] { tableDataStoreInfo.Columns["DataStoreName"] };
            // This also adds a foreign key: while constraints are enforced, a store row must name
            // an existing provider or none.
            Relations.Add("DataStoreProviderInfo_DataStoreInfo", tableDataStoreProviderInfo.Columns["DataStoreProviderName"], tableDataStoreInfo.Columns["DataStoreProviderName"]);
        }

        internal void InitVars()
        {
            InitVars(true);
        }

        internal void InitVars(bool initTable)
        {
            // A table missing from the collection leaves its field null.
            tableDataStoreProviderInfo = (DataStoreProviderInfoDataTable)base.Tables["DataStoreProviderInfo"];
            tableDataStoreInfo = (DataStoreInfoDataTable)base.Tables["DataStoreInfo"];
        }

        /// <summary>The XML read of the data set (ReadXmlSerializable) asks this: XML is never the binary form.</summary>
        private bool IsBinarySerialized(System.Xml.XmlReader reader)
        {
            return false;
        }

        private void SchemaChanged(object sender, CollectionChangeEventArgs e)
        {
            // Only removals matter here; adding a table does not change the fields.
            if (e.Action == CollectionChangeAction.Remove)
            {
                InitVars();
            }
        }

        [Serializable]
        public class DataStoreProviderInfoDataTable : TypedTable<DataStoreProviderInfoRow>
        {
            public DataStoreProviderInfoDataTable() : base("DataStoreProviderInfo", "DataStoreProviderName", typeof(string),
                "DefaultStoreLocation", typeof(string), "DefaultPathResolverName", typeof(string)) { }

            /// <summary>
            /// Takes only the given table's name; its columns come from the parameterless
            /// constructor and its rows are not copied.
            /// </summary>
            internal DataStoreProviderInfoDataTable(DataTable table) : this() { TableName = table.TableName; }

            protected DataStoreProviderInfoDataTable(SerializationInfo info, StreamingContext context) : base(info, context) { }

            /// <summary>
            /// Returns null when no provider has that name.
            /// </summary>
            public DataStoreProviderInfoRow FindByDataStoreProviderName(string dataStoreProviderName) { return (DataStoreProviderInfoRow)Rows.Find(dataStoreProviderName); }

            public DataStoreProviderInfoRow NewDataStoreProviderInfoRow() { return (DataStoreProviderInfoRow)NewRow(); }

            public void AddDataStoreProviderInfoRow(DataStoreProviderInfoRow row) { Rows.Add(row); }
        }

        public class DataStoreProviderInfoRow : TypedRow
        {
            internal DataStoreProviderInfoRow(DataRowBuilder builder) : base(builder) { }

            public string DataStoreProviderName { get { return Get<string>(); } set { Set(value); } }

            public string DefaultStoreLocation { get { return Get<string>(); } set { Set(value); } }

            public string DefaultPathResolverName { get { return Get<string>(); } set { Set(value); } }

            /// <summary>
            /// Returns the stores whose DataStoreProviderName equals this provider's name, found
            /// through the relation.
            /// </summary>
            public DataStoreInfoRow[] GetDataStoreInfoRows() { return (DataStoreInfoRow[])GetChildRows("DataStoreProviderInfo_DataStoreInfo"); }
        }

        [Serializable]
        public class DataStoreInfoDataTable : TypedTable<DataStoreInfoRow>
        {
            /// <summary>
            /// Every column is a string, so an unset column reads back as null.
            /// </summary>
            public DataStoreInfoDataTable() : base("DataStoreInfo", "DataStoreName", typeof(string), "DataStoreProviderName", typeof(string),
                "AssemblyName", typeof(string), "ClassName", typeof(string), "DataStoreScope", typeof(string), "Location", typeof(string),
                "PathResolverName", typeof(string), "ApplicationBase", typeof(string), "ConfigFilePath", typeof(string), "PrivateBinPath", typeof(string)) { }

            internal DataStoreInfoDataTable(DataTable table) : this() { TableName = table.TableName; }

            protected DataStoreInfoDataTable(SerializationInfo info, StreamingContext context) : base(info, context) { }

            public DataStoreInfoRow NewDataStoreInfoRow() { return (DataStoreInfoRow)NewRow(); }

            public void AddDataStoreInfoRow(DataStoreInfoRow row) { Rows.Add(row); }
        }

        public class DataStoreInfoRow : TypedRow
        {
            internal DataStoreInfoRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// As in every typed row here, a property finds its column by its own name, so the
            /// column list above and these names must match.
            /// </summary>
            public string DataStoreName { get { return Get<string>(); } set { Set(value); } }

            public string DataStoreProviderName { get { return Get<string>(); } set { Set(value); } }

            public string AssemblyName { get { return Get<string>(); } set { Set(value); } }

            public string ClassName { get { return Get<string>(); } set { Set(value); } }

            public string DataStoreScope { get { return Get<string>(); } set { Set(value); } }

            public string Location { get { return Get<string>(); } set { Set(value); } }

            public string PathResolverName { get { return Get<string>(); } set { Set(value); } }

            public string ApplicationBase { get { return Get<string>(); } set { Set(value); } }

            public string ConfigFilePath { get { return Get<string>(); } set { Set(value); } }

            public string PrivateBinPath { get { return Get<string>(); } set { Set(value); } }

            /// <summary>
            /// Null when no provider row matches this store's provider name.
            /// </summary>
            public DataStoreProviderInfoRow DataStoreProviderRow { get { return (DataStoreProviderInfoRow)GetParentRow("DataStoreProviderInfo_DataStoreInfo"); } }

            /// <summary>
            /// Because Set writes null as DBNull and Get reads DBNull as null, this is true exactly
            /// when ApplicationBase returns null.
            /// </summary>
            public bool IsApplicationBaseNull() { return IsNull("ApplicationBase"); }

            public bool IsConfigFilePathNull() { return IsNull("ConfigFilePath"); }

            public bool IsPrivateBinPathNull() { return IsNull("PrivateBinPath"); }
        }
    }
}
