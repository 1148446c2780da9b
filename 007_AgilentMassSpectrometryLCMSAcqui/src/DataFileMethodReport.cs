/*
 * Defines a typed data set with two tables. MethodReport carries a method's name, path, version
 * and its RC and SCIC report XML as text. Devices lists each device by id and display name, with
 * an RC flag and the error text of a report that could not be made. Columns are declared as name
 * and type pairs in each table's constructor, and the row properties read and write the column of
 * the same name through their base type's Get and Set.
 */
using System.Data;
using Agilent.MassSpectrometry.Reporting;

namespace Agilent.MassSpectrometry.LCMSAcquisition.MethodReportPlugin
{
    /// <summary>
    /// Typed data set of the method report saved into a data file (AcqData\AcqMethod.xml): the method and its RC and
    /// SCIC report XML (MethodReport), and each device of the report with the error that kept it out, if any (Devices).
    /// </summary>
    public class DataFileMethodReport : DataSet
    {
        public DataFileMethodReport()
        {
            DataSetName = "DataFileMethodReport";
            Tables.Add(new MethodReportDataTable());
            Tables.Add(new DevicesDataTable());
        }

        /// <summary>
        /// Both getters look tables up by the names passed to their base constructors, so those
        /// names and these strings must change together.
        /// </summary>
        public MethodReportDataTable MethodReport { get { return (MethodReportDataTable)Tables["MethodReport"]; } }

        public DevicesDataTable Devices { get { return (DevicesDataTable)Tables["Devices"]; } }

        public class MethodReportDataTable : TypedTable<MethodReportRow>
        {
            /// <summary>
            /// Arguments after the table name are name and type pairs; their order is the column
            /// order.
            /// </summary>
            public MethodReportDataTable() : base("MethodReport", "MethodName", typeof(string), "MethodPath", typeof(string), "Version", typeof(string),
                "RCDevicesXml", typeof(string), "SCICDevicesXml", typeof(string)) { }

            /// <summary>
            /// Indexes rows by position, so an index outside the row count throws.
            /// </summary>
            public MethodReportRow this[int index] { get { return (MethodReportRow)Rows[index]; } }

            /// <summary>
            /// The cast holds only while the table builds MethodReportRow objects for NewRow.
            /// </summary>
            public MethodReportRow NewMethodReportRow() { return (MethodReportRow)NewRow(); }

            public void AddMethodReportRow(MethodReportRow row) { Rows.Add(row); }
        }

        public class MethodReportRow : TypedRow
        {
            internal MethodReportRow(DataRowBuilder builder) : base(builder) { }

            public string MethodName { get { return Get<string>(); } set { Set(value); } }

            public string MethodPath { get { return Get<string>(); } set { Set(value); } }

            public string Version { get { return Get<string>(); } set { Set(value); } }

            public string RCDevicesXml { get { return Get<string>(); } set { Set(value); } }

            public string SCICDevicesXml { get { return Get<string>(); } set { Set(value); } }

            /// <summary>
            /// The two XML columns can be empty cells; these checks let a caller see that before
            /// reading the text.
            /// </summary>
            public bool IsRCDevicesXmlNull() { return IsNull("RCDevicesXml"); }

            public bool IsSCICDevicesXmlNull() { return IsNull("SCICDevicesXml"); }
        }

        public class DevicesDataTable : TypedTable<DevicesRow>
        {
            /// <summary>
            /// IsRCDevice is a string column, so callers compare its text instead of reading a
            /// boolean.
            /// </summary>
            public DevicesDataTable() : base("Devices", "DeviceId", typeof(string), "DisplayName", typeof(string), "IsRCDevice", typeof(string),
                "ReportCreationError", typeof(string)) { }

            /// <summary>
            /// A new row joins the table only through AddDevicesRow.
            /// </summary>
            public DevicesRow NewDevicesRow() { return (DevicesRow)NewRow(); }

            public void AddDevicesRow(DevicesRow row) { Rows.Add(row); }
        }

        public class DevicesRow : TypedRow
        {
            internal DevicesRow(DataRowBuilder builder) : base(builder) { }

            public string DeviceId { get { return Get<string>(); } set { Set(value); } }

            public string DisplayName { get { return Get<string>(); } set { Set(value); } }

            public string IsRCDevice { get { return Get<string>(); } set { Set(value); } }

            public string ReportCreationError { get { return Get<string>(); } set { Set(value); } }
        }
    }
}
