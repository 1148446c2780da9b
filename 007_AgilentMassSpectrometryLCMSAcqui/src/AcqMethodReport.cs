/*
 * Defines a typed data set with a single table, Section. Each of its rows holds a section,
 * parameter or table cell together with the module and device it belongs to. The constructor
 * declares the columns as name and type pairs, and each row property reads and writes the column
 * of the same name through the Get and Set helpers of its base type. Callers take a row from
 * NewSectionRow, set its properties and then pass it to AddSectionRow.
 */
using System.Data;
using Agilent.MassSpectrometry.Reporting;

namespace Agilent.MassSpectrometry.LCMSAcquisition.MethodReportPlugin
{
    /// <summary>
    /// Typed data set of an RC device's method report, as the RC device transformer fills it: one Section row for each
    /// section, parameter and table cell of the driver's formatted settings XML, with the device it belongs to.
    /// </summary>
    internal class AcqMethodReport : DataSet
    {
        public AcqMethodReport()
        {
            DataSetName = "AcqMethodReport";
            Tables.Add(new SectionDataTable());
        }

        /// <summary>
        /// The lookup depends on the name Section given to the table's base constructor; renaming
        /// one without the other breaks this getter.
        /// </summary>
        public SectionDataTable Section { get { return (SectionDataTable)Tables["Section"]; } }

        public class SectionDataTable : TypedTable<SectionRow>
        {
            /// <summary>
            /// After the table name, the arguments come in name and type pairs, and their order
            /// fixes the column order.
            /// </summary>
            public SectionDataTable() : base("Section", "SectionName", typeof(string), "SectionID", typeof(string), "SectionType", typeof(string),
                "ParentSectionName", typeof(string), "ParentSectionID", typeof(string), "ParameterName", typeof(string), "ParameterID", typeof(string),
                "ParameterValue", typeof(string), "ParameterUnit", typeof(string), "TableName", typeof(string), "TableID", typeof(string),
                "RowIndex", typeof(long), "ModuleDisplayName", typeof(string), "ModuleType", typeof(string), "DeviceType", typeof(string),
                "Ordinal", typeof(int)) { }

            /// <summary>
            /// The cast holds only while the table builds SectionRow objects for NewRow.
            /// </summary>
            public SectionRow NewSectionRow() { return (SectionRow)NewRow(); }

            /// <summary>
            /// A row is part of the table only after it is added here.
            /// </summary>
            public void AddSectionRow(SectionRow row) { Rows.Add(row); }
        }

        public class SectionRow : TypedRow
        {
            internal SectionRow(DataRowBuilder builder) : base(builder) { }

            public string SectionName { get { return Get<string>(); } set { Set(value); } }

            public string SectionID { get { return Get<string>(); } set { Set(value); } }

            public string SectionType { get { return Get<string>(); } set { Set(value); } }

            public string ParentSectionName { get { return Get<string>(); } set { Set(value); } }

            public string ParentSectionID { get { return Get<string>(); } set { Set(value); } }

            public string ParameterName { get { return Get<string>(); } set { Set(value); } }

            public string ParameterID { get { return Get<string>(); } set { Set(value); } }

            public string ParameterValue { get { return Get<string>(); } set { Set(value); } }

            public string ParameterUnit { get { return Get<string>(); } set { Set(value); } }

            public string TableName { get { return Get<string>(); } set { Set(value); } }

            public string TableID { get { return Get<string>(); } set { Set(value); } }

            /// <summary>
            /// RowIndex is long and Ordinal is int, matching the types declared in the constructor;
            /// the property types must stay in step with those declarations.
            /// </summary>
            public long RowIndex { get { return Get<long>(); } set { Set(value); } }

            public string ModuleDisplayName { get { return Get<string>(); } set { Set(value); } }

            public string ModuleType { get { return Get<string>(); } set { Set(value); } }

            public string DeviceType { get { return Get<string>(); } set { Set(value); } }

            public int Ordinal { get { return Get<int>(); } set { Set(value); } }
        }
    }
}
