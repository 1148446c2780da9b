/*
 * Builds the in-memory form of a report mapping. Four node tables (Repeater, Parameter, TableInfo,
 * Section) share the column list made by NodeColumns and a common NodeRow base, ColumnInfo lists
 * the columns of each mapped table, and KeyInfo maps keys to display text. The constructor only
 * adds the six tables. Init must be called afterwards, before KeyInfo rows are found by key or
 * GetColumnInfoRows is used, because it adds the KeyInfo primary key and the TableInfo_ColumnInfo
 * relation. NodeRow's Is...Null checks let a reader tell an absent value from a type default
 * before it reads the typed property.
 */
using System;
using System.Data;

namespace Agilent.MassSpectrometry.Reporting.XmlTransform
{
    /// <summary>
    /// Typed data set of a report XML mapping file: which nodes of the device XML become sections, repeaters,
    /// parameters and tables (by XPath, nested through ParentId/ParentTable), the columns of each table, and
    /// the text that key values translate to (KeyInfo: Key, TableName and OwnerId of the owning row, Value).
    /// </summary>
    public class ReportXmlConfig : DataSet
    {
        public ReportXmlConfig()
        {
            DataSetName = "ReportXmlConfig";
            // Adding order sets each table's index in Tables. The properties below look tables up
            // by name instead, so the order itself is not relied on.
            Tables.Add(new RepeaterDataTable());
            Tables.Add(new ParameterDataTable());
            Tables.Add(new TableInfoDataTable());
            Tables.Add(new ColumnInfoDataTable());
            Tables.Add(new SectionDataTable());
            Tables.Add(new KeyInfoDataTable());
        }

        /// <summary>
        /// Each property returns null if no table of that name exists, because the indexer yields
        /// null and the cast passes it through.
        /// </summary>
        public RepeaterDataTable Repeater { get { return (RepeaterDataTable)Tables["Repeater"]; } }

        public ParameterDataTable Parameter { get { return (ParameterDataTable)Tables["Parameter"]; } }

        public TableInfoDataTable TableInfo { get { return (TableInfoDataTable)Tables["TableInfo"]; } }

        public SectionDataTable Section { get { return (SectionDataTable)Tables["Section"]; } }

        public KeyInfoDataTable KeyInfo { get { return (KeyInfoDataTable)Tables["KeyInfo"]; } }

        /// <summary>
        /// Sets the lookups: key translations by (Key, TableName, OwnerId), where a translation for every
        /// table leaves TableName and OwnerId empty (so constraints are not enforced), and a table's columns.
        /// </summary>
        public void Init()
        {
            // This is turned off before the key and the relation are added, so rows that break
            // them, such as repeated keys or ColumnInfo rows whose TableInfoId has no TableInfo
            // row, do not throw while loading. The constraints are only checked if
            // EnforceConstraints is set back to true.
            EnforceConstraints = false;
            // With this key, KeyInfo.Rows.Find(new object[] { key, tableName, ownerId }) returns
            // the one matching row or null. All three parts must be given, in this column order.
            // For example, Find(new object[] { "On", "Parameter", 3 }) looks for the translation
            // of key On owned by row 3 of Parameter.
            KeyInfo.PrimaryKey = new[] { KeyInfo.Columns["Key"], KeyInfo.Columns["TableName"], KeyInfo.Columns["OwnerId"] };
            // This overload of Relations.Add also creates a unique constraint on
            // TableInfo.TableInfoId and a foreign key on ColumnInfo.TableInfoId. GetColumnInfoRows
            // asks for the relation by this name. A second call to Init throws, because the name
            // is already taken.
            Relations.Add("TableInfo_ColumnInfo", TableInfo.Columns["TableInfoId"], Tables["ColumnInfo"].Columns["TableInfoId"]);
        }

        /// <summary>Columns of a mapped node kind: its id, parent, XPath, report id, display name, ShowAlways, order, title alignment, then more.</summary>
        private static object[] NodeColumns(string tableName, params object[] more)
        {
            // The base list has nine name/type pairs, 18 entries, and its first name comes from
            // tableName. For example, "Parameter" gives ParameterId. Parameter passes six more
            // pairs (12 entries), so the result has 30 entries, with its own columns starting at
            // index 18.
            var columns = new object[] { tableName + "Id", typeof(int), "ParentId", typeof(int), "ParentTable", typeof(string), "XPath", typeof(string),
                "RdlReportId", typeof(string), "DisplayName", typeof(string), "ShowAlways", typeof(bool), "VisibleOrder", typeof(int), "TitleAlignment", typeof(string) };
            // Resize keeps the 18 base entries and adds room for more. With no extra columns the
            // length stays 18 and nothing is copied. A null array passed for more throws at
            // more.Length.
            Array.Resize(ref columns, columns.Length + more.Length);
            // The copy starts at the first new slot, columns.Length - more.Length. For Parameter
            // that is 30 - 12 = 18.
            more.CopyTo(columns, columns.Length - more.Length);
            return columns;
        }

        public class NodeRow : TypedRow
        {
            internal NodeRow(DataRowBuilder builder) : base(builder) { }

            public string XPath { get { return Get<string>(); } set { Set(value); } }

            public string DisplayName { get { return Get<string>(); } set { Set(value); } }

            public bool ShowAlways { get { return Get<bool>(); } set { Set(value); } }

            public int VisibleOrder { get { return Get<int>(); } set { Set(value); } }

            public string TitleAlignment { get { return Get<string>(); } set { Set(value); } }

            /// <summary>
            /// DataRow.IsNull with a column name throws ArgumentException when the row's table has
            /// no column of that name, so each helper only works on tables that carry the column it
            /// checks.
            /// </summary>
            public bool IsParentIdNull() { return IsNull("ParentId"); }

            public bool IsShowAlwaysNull() { return IsNull("ShowAlways"); }

            public bool IsVisibleOrderNull() { return IsNull("VisibleOrder"); }

            public bool IsDisplayNameNull() { return IsNull("DisplayName"); }
        }

        public class RepeaterDataTable : TypedTable<RepeaterRow>
        {
            /// <summary>
            /// NodeColumns("Repeater") names the key column RepeaterId, the same name as the
            /// RepeaterRow.RepeaterId property.
            /// </summary>
            public RepeaterDataTable() : base("Repeater", NodeColumns("Repeater")) { }
        }

        public class RepeaterRow : NodeRow
        {
            internal RepeaterRow(DataRowBuilder builder) : base(builder) { }

            public int RepeaterId { get { return Get<int>(); } set { Set(value); } }
        }

        public class ParameterDataTable : TypedTable<ParameterRow>
        {
            /// <summary>
            /// Parameter adds six columns after the shared nine, so ValueAlignment through Unit
            /// take positions 9 to 14. RowIndex is long and ColumnIndex is int.
            /// </summary>
            public ParameterDataTable() : base("Parameter", NodeColumns("Parameter", "ValueAlignment", typeof(string),
                "ColumnIndex", typeof(int), "RowIndex", typeof(long), "StaticValue", typeof(string), "HasValueKeyString", typeof(bool), "Unit", typeof(string))) { }
        }

        public class ParameterRow : NodeRow
        {
            internal ParameterRow(DataRowBuilder builder) : base(builder) { }

            public int ParameterId { get { return Get<int>(); } set { Set(value); } }

            public string ValueAlignment { get { return Get<string>(); } set { Set(value); } }

            public int ColumnIndex { get { return Get<int>(); } set { Set(value); } }

            public long RowIndex { get { return Get<long>(); } set { Set(value); } }

            public string StaticValue { get { return Get<string>(); } set { Set(value); } }

            public bool HasValueKeyString { get { return Get<bool>(); } set { Set(value); } }

            public string Unit { get { return Get<string>(); } set { Set(value); } }

            /// <summary>
            /// ColumnIndex and RowIndex are value types, so these checks are the way to see that a
            /// parameter has no index before the typed property is read.
            /// </summary>
            public bool IsColumnIndexNull() { return IsNull("ColumnIndex"); }

            public bool IsRowIndexNull() { return IsNull("RowIndex"); }

            public bool IsHasValueKeyStringNull() { return IsNull("HasValueKeyString"); }
        }

        public class TableInfoDataTable : TypedTable<TableInfoRow>
        {
            public TableInfoDataTable() : base("TableInfo", NodeColumns("TableInfo")) { }
        }

        public class TableInfoRow : NodeRow
        {
            internal TableInfoRow(DataRowBuilder builder) : base(builder) { }

            public int TableInfoId { get { return Get<int>(); } set { Set(value); } }

            /// <summary>
            /// This reads children through the relation that Init adds, so before Init it throws
            /// ArgumentException because no relation has that name. A table with no ColumnInfo rows
            /// gives an empty array.
            /// </summary>
            public ColumnInfoRow[] GetColumnInfoRows() { return (ColumnInfoRow[])GetChildRows("TableInfo_ColumnInfo"); }
        }

        /// <summary>Columns of a table (by TableInfoId); ColumnXPath is relative to the table's row node, or a {EXP}/{KEY} expression.</summary>
        public class ColumnInfoDataTable : TypedTable<ColumnInfoRow>
        {
            /// <summary>
            /// ColumnInfo has its own column list rather than NodeColumns: it has TableInfoId where
            /// the node tables have ParentId, and VisibleIndex where they have VisibleOrder.
            /// </summary>
            public ColumnInfoDataTable() : base("ColumnInfo", "ColumnInfoId", typeof(int), "TableInfoId", typeof(int), "ColumnXPath", typeof(string),
                "XPath", typeof(string), "RdlReportId", typeof(string), "DisplayName", typeof(string), "ShowAlways", typeof(bool), "VisibleIndex", typeof(int),
                "TitleAlignment", typeof(string), "ValueAlignment", typeof(string), "DataType", typeof(string), "HasValueKeyString", typeof(bool)) { }
        }

        public class ColumnInfoRow : NodeRow
        {
            internal ColumnInfoRow(DataRowBuilder builder) : base(builder) { }

            public int ColumnInfoId { get { return Get<int>(); } set { Set(value); } }

            public string ColumnXPath { get { return Get<string>(); } set { Set(value); } }

            public int VisibleIndex { get { return Get<int>(); } set { Set(value); } }

            public string ValueAlignment { get { return Get<string>(); } set { Set(value); } }

            public string DataType { get { return Get<string>(); } set { Set(value); } }

            public bool HasValueKeyString { get { return Get<bool>(); } set { Set(value); } }

            public bool IsVisibleIndexNull() { return IsNull("VisibleIndex"); }

            public bool IsHasValueKeyStringNull() { return IsNull("HasValueKeyString"); }
        }

        public class SectionDataTable : TypedTable<SectionRow>
        {
            public SectionDataTable() : base("Section", NodeColumns("Section")) { }
        }

        public class SectionRow : NodeRow
        {
            internal SectionRow(DataRowBuilder builder) : base(builder) { }

            public int SectionId { get { return Get<int>(); } set { Set(value); } }
        }

        public class KeyInfoDataTable : TypedTable<KeyInfoRow>
        {
            /// <summary>
            /// OwnerId is int while Key and TableName are strings, so the third part of a Find key
            /// must be an int.
            /// </summary>
            public KeyInfoDataTable() : base("KeyInfo", "Key", typeof(string), "TableName", typeof(string), "OwnerId", typeof(int), "Value", typeof(string)) { }
        }

        public class KeyInfoRow : TypedRow
        {
            internal KeyInfoRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Only Value has a typed property. Key, TableName and OwnerId are reached through the
            /// primary key lookup that Init sets up.
            /// </summary>
            public string Value { get { return Get<string>(); } set { Set(value); } }
        }
    }
}
