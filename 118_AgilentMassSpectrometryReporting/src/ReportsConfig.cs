/*
 * Builds a typed data set of the reports configuration. RdlReport has one row per report, keyed by
 * Name; XsdInfo rows link to a report through ReportName. The constructor sets the key before
 * adding the relation, so FindByName works and XsdInfo rows must name an existing report. From a
 * report row, GetXsdInfoRows follows the relation to rows that hold template file names and an XSD
 * file name as text.
 */
using System.Data;

namespace Agilent.MassSpectrometry.Reporting
{
    /// <summary>
    /// Typed data set of the reports configuration file: the reports (RdlReport) and the XSD that each report's templates use (XsdInfo).
    /// </summary>
    public class ReportsConfig : DataSet
    {
        public ReportsConfig()
        {
            DataSetName = "ReportsConfig";
            Tables.Add(new RdlReportDataTable());
            Tables.Add(new XsdInfoDataTable());
            RdlReport.PrimaryKey = new[] { RdlReport.NameColumn };
            // This also creates a foreign key constraint with default cascade rules. An XsdInfo
            // row naming an unknown report is refused, and deleting a report or changing its Name
            // carries through to its XsdInfo rows.
            Relations.Add("RdlReport_XsdInfo", RdlReport.NameColumn, XsdInfo.Columns["ReportName"]);
        }

        public RdlReportDataTable RdlReport { get { return (RdlReportDataTable)Tables["RdlReport"]; } }

        public XsdInfoDataTable XsdInfo { get { return (XsdInfoDataTable)Tables["XsdInfo"]; } }

        public class RdlReportDataTable : TypedTable<RdlReportRow>
        {
            public RdlReportDataTable() : base("RdlReport", "Name", typeof(string), "DisplayTitle", typeof(string), "DefaultTemplateName", typeof(string),
                "RdlFolderPath", typeof(string), "DefaultReportOutputFolder", typeof(string), "ReportOptionControlAssembly", typeof(string),
                "ReportOptionControlClass", typeof(string), "DefaultSourceXmlProviderAssembly", typeof(string), "DefaultSourceXmlProviderClass", typeof(string),
                "ReportOptionsUIHelpId", typeof(string), "DisplayOnTop", typeof(bool)) { }

            public DataColumn NameColumn { get { return Columns["Name"]; } }

            /// <summary>
            /// Finds the row by the Name primary key and returns null when none matches. Comparison
            /// follows the data set's CaseSensitive setting, false by default, so FindByName("tic")
            /// finds a row named "TIC".
            /// </summary>
            public RdlReportRow FindByName(string name) { return (RdlReportRow)Rows.Find(name); }

            public RdlReportRow NewRdlReportRow() { return (RdlReportRow)NewRow(); }

            public void AddRdlReportRow(RdlReportRow row) { Rows.Add(row); }
        }

        public class RdlReportRow : TypedRow
        {
            internal RdlReportRow(DataRowBuilder builder) : base(builder) { }

            public string Name { get { return Get<string>(); } set { Set(value); } }

            public string DisplayTitle { get { return Get<string>(); } set { Set(value); } }

            public string DefaultTemplateName { get { return Get<string>(); } set { Set(value); } }

            public string RdlFolderPath { get { return Get<string>(); } set { Set(value); } }

            public string DefaultReportOutputFolder { get { return Get<string>(); } set { Set(value); } }

            public string ReportOptionControlAssembly { get { return Get<string>(); } set { Set(value); } }

            public string ReportOptionControlClass { get { return Get<string>(); } set { Set(value); } }

            public string DefaultSourceXmlProviderAssembly { get { return Get<string>(); } set { Set(value); } }

            public string DefaultSourceXmlProviderClass { get { return Get<string>(); } set { Set(value); } }

            public string ReportOptionsUIHelpId { get { return Get<string>(); } set { Set(value); } }

            public bool DisplayOnTop { get { return Get<bool>(); } set { Set(value); } }

            /// <summary>
            /// Only these two columns get null checks. Callers use them to tell an absent help id
            /// or DisplayOnTop value from a set one.
            /// </summary>
            public bool IsReportOptionsUIHelpIdNull() { return IsNull("ReportOptionsUIHelpId"); }

            public bool IsDisplayOnTopNull() { return IsNull("DisplayOnTop"); }

            public XsdInfoRow[] GetXsdInfoRows() { return (XsdInfoRow[])GetChildRows("RdlReport_XsdInfo"); }
        }

        public class XsdInfoDataTable : TypedTable<XsdInfoRow>
        {
            /// <summary>
            /// XsdInfo has no key, so one report may own several XSD rows. The table has no New or
            /// Add methods of its own.
            /// </summary>
            public XsdInfoDataTable() : base("XsdInfo", "ReportName", typeof(string), "TemplateFileNames", typeof(string), "XsdFileName", typeof(string)) { }
        }

        public class XsdInfoRow : TypedRow
        {
            internal XsdInfoRow(DataRowBuilder builder) : base(builder) { }

            public string TemplateFileNames { get { return Get<string>(); } set { Set(value); } }

            public string XsdFileName { get { return Get<string>(); } set { Set(value); } }
        }
    }
}
