/*
 * Defines the typed tables that report output is collected into, built on TypedTable and TypedRow.
 * The constructor adds SectionInfo and ReportInfo, and the two properties find them again by name
 * and cast them. The name given to each table's base constructor must therefore stay equal to the
 * lookup string, or the property returns null. Rows come from NewSectionInfoRow or
 * NewReportInfoRow, and they only join the table once they are passed to the matching Add method.
 */
using System.Data;

namespace Agilent.MassSpectrometry.Reporting.XmlTransform
{
    /// <summary>
    /// Typed data set of report data made from device XML: one SectionInfo row for each section, repeater,
    /// parameter, table and table cell, and the report's version and footer (ReportInfo).
    /// </summary>
    public class DSRdlReport : DataSet
    {
        public DSRdlReport()
        {
            DataSetName = "DSRdlReport";
            // Tables are added in this order, so SectionInfo sits at index 0 of Tables and
            // ReportInfo at index 1.
            Tables.Add(new SectionInfoDataTable());
            Tables.Add(new ReportInfoDataTable());
        }

        /// <summary>
        /// The indexer returns null when no table has that name, and the cast passes null through,
        /// so a renamed table makes this property return null instead of throwing.
        /// </summary>
        public SectionInfoDataTable SectionInfo { get { return (SectionInfoDataTable)Tables["SectionInfo"]; } }

        public ReportInfoDataTable ReportInfo { get { return (ReportInfoDataTable)Tables["ReportInfo"]; } }

        public class SectionInfoDataTable : TypedTable<SectionInfoRow>
        {
            /// <summary>
            /// After the table name, the arguments alternate a column name and its type, giving 17
            /// columns in this order. RowIndex is long, while VisibleOrder and ColumnIndex are int,
            /// so values set through a row must fit those types.
            /// </summary>
            public SectionInfoDataTable() : base("SectionInfo", "ID", typeof(string), "Name", typeof(string), "Value", typeof(string), "Unit", typeof(string),
                "SectionType", typeof(string), "NameAlignment", typeof(string), "ValueAlignment", typeof(string), "VisibleOrder", typeof(int),
                "ParentID", typeof(string), "ParentName", typeof(string), "ParentType", typeof(string), "RowIndex", typeof(long), "ColumnIndex", typeof(int),
                "RepeaterId1", typeof(string), "RepeaterId2", typeof(string), "RepeaterId3", typeof(string), "RepeaterId4", typeof(string)) { }

            /// <summary>
            /// NewRow gives a detached row with this table's columns. The cast to SectionInfoRow
            /// throws InvalidCastException unless the base table creates rows of its type argument.
            /// </summary>
            public SectionInfoRow NewSectionInfoRow() { return (SectionInfoRow)NewRow(); }

            /// <summary>
            /// Rows.Add throws for a row made by another table or one that is already added, so
            /// each row goes through NewSectionInfoRow of this same table and is added once.
            /// </summary>
            public void AddSectionInfoRow(SectionInfoRow row) { Rows.Add(row); }
        }

        public class SectionInfoRow : TypedRow
        {
            /// <summary>
            /// The constructor is internal and needs a DataRowBuilder, so rows can only be made
            /// through the table, never with new from outside.
            /// </summary>
            internal SectionInfoRow(DataRowBuilder builder) : base(builder) { }

            public string ID { get { return Get<string>(); } set { Set(value); } }

            public string Name { get { return Get<string>(); } set { Set(value); } }

            public string Value { get { return Get<string>(); } set { Set(value); } }

            public string Unit { get { return Get<string>(); } set { Set(value); } }

            public string SectionType { get { return Get<string>(); } set { Set(value); } }

            public string NameAlignment { get { return Get<string>(); } set { Set(value); } }

            public string ValueAlignment { get { return Get<string>(); } set { Set(value); } }

            public int VisibleOrder { get { return Get<int>(); } set { Set(value); } }

            public string ParentID { get { return Get<string>(); } set { Set(value); } }

            public string ParentName { get { return Get<string>(); } set { Set(value); } }

            public string ParentType { get { return Get<string>(); } set { Set(value); } }

            public long RowIndex { get { return Get<long>(); } set { Set(value); } }

            public int ColumnIndex { get { return Get<int>(); } set { Set(value); } }

            /// <summary>
            /// RepeaterId1 to RepeaterId4 are four separate string columns, so one row holds at
            /// most four repeater ids.
            /// </summary>
            public string RepeaterId1 { get { return Get<string>(); } set { Set(value); } }

            public string RepeaterId2 { get { return Get<string>(); } set { Set(value); } }

            public string RepeaterId3 { get { return Get<string>(); } set { Set(value); } }

            public string RepeaterId4 { get { return Get<string>(); } set { Set(value); } }
        }

        public class ReportInfoDataTable : TypedTable<ReportInfoRow>
        {
            public ReportInfoDataTable() : base("ReportInfo", "Version", typeof(string), "FooterText", typeof(string)) { }

            public ReportInfoRow NewReportInfoRow() { return (ReportInfoRow)NewRow(); }

            /// <summary>
            /// Nothing here limits ReportInfo to one row; every row added stays in the table.
            /// </summary>
            public void AddReportInfoRow(ReportInfoRow row) { Rows.Add(row); }
        }

        public class ReportInfoRow : TypedRow
        {
            internal ReportInfoRow(DataRowBuilder builder) : base(builder) { }

            public string Version { get { return Get<string>(); } set { Set(value); } }

            public string FooterText { get { return Get<string>(); } set { Set(value); } }
        }
    }
}
