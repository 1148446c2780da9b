/*
 * Builds a typed data set of three unrelated tables that feed a plot image report. HeaderInfo
 * holds the method, data file and instrument names; ReportInfo holds a title and a decimal
 * version; RtpPane holds one row per pane image with its descriptive text. No keys or relations
 * are set, so duplicate rows are accepted and nothing links a pane to a header. Callers create
 * rows with the New…Row methods, set their properties, then add them with the matching Add…Row
 * method.
 */
using System.Data;

namespace Agilent.MassSpectrometry.Reporting.RdlReports
{
    /// <summary>
    /// Typed data set of the plot image reports (real-time plot, chromatogram, spectrum): the run's header,
    /// the report's title and version, and one row for each plot pane image.
    /// </summary>
    public class RTP : DataSet
    {
        public RTP()
        {
            DataSetName = "RTP";
            Tables.Add(new HeaderInfoDataTable());
            Tables.Add(new ReportInfoDataTable());
            Tables.Add(new RtpPaneDataTable());
        }

        public HeaderInfoDataTable HeaderInfo { get { return (HeaderInfoDataTable)Tables["HeaderInfo"]; } }

        public ReportInfoDataTable ReportInfo { get { return (ReportInfoDataTable)Tables["ReportInfo"]; } }

        public RtpPaneDataTable RtpPane { get { return (RtpPaneDataTable)Tables["RtpPane"]; } }

        public class HeaderInfoDataTable : TypedTable<HeaderInfoRow>
        {
            public HeaderInfoDataTable() : base("HeaderInfo", "MethodName", typeof(string), "DataFileName", typeof(string), "InstrumentName", typeof(string)) { }

            /// <summary>
            /// The new row is detached and belongs to no table's rows until AddHeaderInfoRow adds
            /// it.
            /// </summary>
            public HeaderInfoRow NewHeaderInfoRow() { return (HeaderInfoRow)NewRow(); }

            public void AddHeaderInfoRow(HeaderInfoRow row) { Rows.Add(row); }
        }

        public class HeaderInfoRow : TypedRow
        {
            internal HeaderInfoRow(DataRowBuilder builder) : base(builder) { }

            public string MethodName { get { return Get<string>(); } set { Set(value); } }

            public string DataFileName { get { return Get<string>(); } set { Set(value); } }

            public string InstrumentName { get { return Get<string>(); } set { Set(value); } }
        }

        public class ReportInfoDataTable : TypedTable<ReportInfoRow>
        {
            public ReportInfoDataTable() : base("ReportInfo", "Title", typeof(string), "Version", typeof(decimal)) { }

            public ReportInfoRow NewReportInfoRow() { return (ReportInfoRow)NewRow(); }

            /// <summary>
            /// ReportInfo has no key, so nothing stops a second row from being added.
            /// </summary>
            public void AddReportInfoRow(ReportInfoRow row) { Rows.Add(row); }
        }

        public class ReportInfoRow : TypedRow
        {
            internal ReportInfoRow(DataRowBuilder builder) : base(builder) { }

            public string Title { get { return Get<string>(); } set { Set(value); } }

            public decimal Version { get { return Get<decimal>(); } set { Set(value); } }
        }

        public class RtpPaneDataTable : TypedTable<RtpPaneRow>
        {
            public RtpPaneDataTable() : base("RtpPane", "PaneId", typeof(string), "PaneType", typeof(string), "ImagePath", typeof(string),
                "Title", typeof(string), "Technique", typeof(string), "Details", typeof(string)) { }

            public RtpPaneRow NewRtpPaneRow() { return (RtpPaneRow)NewRow(); }

            /// <summary>
            /// Rows keep the order they were added in. The same PaneId may be added twice, since
            /// PaneId is not a key.
            /// </summary>
            public void AddRtpPaneRow(RtpPaneRow row) { Rows.Add(row); }
        }

        public class RtpPaneRow : TypedRow
        {
            internal RtpPaneRow(DataRowBuilder builder) : base(builder) { }

            public string PaneId { get { return Get<string>(); } set { Set(value); } }

            public string PaneType { get { return Get<string>(); } set { Set(value); } }

            public string ImagePath { get { return Get<string>(); } set { Set(value); } }

            public string Title { get { return Get<string>(); } set { Set(value); } }

            public string Technique { get { return Get<string>(); } set { Set(value); } }

            public string Details { get { return Get<string>(); } set { Set(value); } }
        }
    }
}
