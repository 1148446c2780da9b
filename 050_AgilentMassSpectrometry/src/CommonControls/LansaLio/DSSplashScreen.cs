/*
 * Wraps the splash configuration in a typed DataSet whose one SplashScreenInfo table holds only
 * text columns. The row type exposes read-only properties, so values reach the table through
 * DataSet loading or the base DataRow indexer. Readers get rows as SplashScreenInfoRow objects
 * through the table's int indexer.
 */
namespace Agilent.MassSpectrometry.CommonControls.LansaLio {
    using System;
    using System.Data;

    /// <summary>
    /// Typed DataSet of the splash configuration file: one SplashScreenInfo table of text columns.
    /// </summary>
    public class DSSplashScreen : DataSet {
        private readonly SplashScreenInfoDataTable tableSplashScreenInfo = new SplashScreenInfoDataTable();

        public DSSplashScreen() {
            // The data set name becomes the root element name when the set is written as XML.
            DataSetName = "DSSplashScreen";
            Tables.Add(tableSplashScreenInfo);
        }

        public SplashScreenInfoDataTable SplashScreenInfo {
            get { return tableSplashScreenInfo; }
        }

        public class SplashScreenInfoDataTable : DataTable {
            public SplashScreenInfoDataTable() : base("SplashScreenInfo") {
                foreach (string name in new[] { "ProductFamily", "ProductSubFamily", "SoftwareName", "HardwareSeries",
                                                "Version", "BuildNumber", "CopyRightFrom", "CopyRightTo" })
                    Columns.Add(name, typeof(string));
            }

            /// <summary>
            /// The cast holds because NewRowFromBuilder creates SplashScreenInfoRow. An index
            /// outside 0 to Count-1 throws, just as Rows[index] does.
            /// </summary>
            public SplashScreenInfoRow this[int index] {
                get { return (SplashScreenInfoRow)Rows[index]; }
            }

            protected override Type GetRowType() { return typeof(SplashScreenInfoRow); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SplashScreenInfoRow(builder); }
        }

        public class SplashScreenInfoRow : DataRow {
            internal SplashScreenInfoRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Each getter casts directly, so reading a DBNull column throws InvalidCastException;
            /// check the matching Is…Null method first. ProductFamily has no such method, so a row
            /// without it throws when ProductFamily is read.
            /// </summary>
            public string ProductFamily { get { return (string)this["ProductFamily"]; } }
            public string ProductSubFamily { get { return (string)this["ProductSubFamily"]; } }
            public string SoftwareName { get { return (string)this["SoftwareName"]; } }
            public string HardwareSeries { get { return (string)this["HardwareSeries"]; } }
            public string Version { get { return (string)this["Version"]; } }
            public string BuildNumber { get { return (string)this["BuildNumber"]; } }
            public string CopyRightFrom { get { return (string)this["CopyRightFrom"]; } }
            public string CopyRightTo { get { return (string)this["CopyRightTo"]; } }

            public bool IsProductSubFamilyNull() { return IsNull("ProductSubFamily"); }
            public bool IsSoftwareNameNull() { return IsNull("SoftwareName"); }
            public bool IsHardwareSeriesNull() { return IsNull("HardwareSeries"); }
            public bool IsVersionNull() { return IsNull("Version"); }
            public bool IsBuildNumberNull() { return IsNull("BuildNumber"); }
            public bool IsCopyRightFromNull() { return IsNull("CopyRightFrom"); }
            public bool IsCopyRightToNull() { return IsNull("CopyRightTo"); }
        }
    }
}
