/*
 * Holds an XML data store's items in one DataItem table keyed by DataItemID. Each row carries the
 * item's content as a string, plus who created and last changed it and when.
 */
using System;
using System.Data;

namespace Agilent.DataStore.Xml
{
    /// <summary>
    /// Typed data set of an XML data store's file: one DataItem row an item, keyed by its id.
    /// </summary>
    public class DSXml : DataSet
    {
        public DSXml()
        {
            DataSetName = "DSXml";
            Tables.Add(new DataItemDataTable());
            // While constraints are enforced, a second item with an existing DataItemID is
            // refused.
            DataItem.PrimaryKey = new[] { DataItem.Columns["DataItemID"] };
        }

        public DataItemDataTable DataItem { get { return (DataItemDataTable)Tables["DataItem"]; } }

        public override SchemaSerializationMode SchemaSerializationMode { get; set; }

        public class DataItemDataTable : TypedTable<DataItemRow>
        {
            public DataItemDataTable() : base("DataItem", "DataItemID", typeof(string), "DataItemString", typeof(string), "CreationDate", typeof(DateTime),
                "LastModificationDate", typeof(DateTime), "CreatedBy", typeof(string), "LastModifiedBy", typeof(string)) { }

            public DataItemRow NewDataItemRow() { return (DataItemRow)NewRow(); }

            public void AddDataItemRow(DataItemRow row) { Rows.Add(row); }
        }

        public class DataItemRow : TypedRow
        {
            internal DataItemRow(DataRowBuilder builder) : base(builder) { }

            public string DataItemID { get { return Get<string>(); } set { Set(value); } }

            public string DataItemString { get { return Get<string>(); } set { Set(value); } }

            /// <summary>
            /// An unset date reads as DateTime.MinValue, because Get returns default(DateTime) for
            /// DBNull, so IsCreationDateNull is the only way to tell it apart from a stored value.
            /// </summary>
            public DateTime CreationDate { get { return Get<DateTime>(); } set { Set(value); } }

            public DateTime LastModificationDate { get { return Get<DateTime>(); } set { Set(value); } }

            public string CreatedBy { get { return Get<string>(); } set { Set(value); } }

            public string LastModifiedBy { get { return Get<string>(); } set { Set(value); } }

            /// <summary>
            /// Setting a date through its property always stores a value, since a boxed DateTime is
            /// never null.
            /// </summary>
            public bool IsCreationDateNull() { return IsNull("CreationDate"); }

            public bool IsLastModificationDateNull() { return IsNull("LastModificationDate"); }

            /// <summary>
            /// For the string columns this is the same as the property returning null.
            /// </summary>
            public bool IsCreatedByNull() { return IsNull("CreatedBy"); }

            public bool IsLastModifiedByNull() { return IsNull("LastModifiedBy"); }
        }
    }
}
