/*
 * Holds the column setup as a typed DataSet with a single ColumnInfo table. Callers create rows
 * with NewColumnInfoRow, fill them through the typed properties, and add or remove them through
 * the table. ColumnInfoDataTable overrides NewRowFromBuilder, GetRowType and CreateInstance so
 * that every row, and every new table instance, stays typed.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.FenroMex
{
    using System;
    using System.Data;

    /// <summary>
    /// Typed data set of the analytical columns kept in the data store under "ColumnSetupConfig": one ColumnInfo row a
    /// column, with the TCC it is tagged to (DeviceSerialNumber), its valve positions that count an injection
    /// (IncrementCounter, a comma list of positions and/or "Always") and the injections counted so far. The column
    /// names double as the resource IDs of the TCC's "columntags" resource.
    /// </summary>
    [Serializable]
    public class DSColumnInfo : DataSet
    {
        /// <summary>
        /// Created once in the constructor and exposed read-only through ColumnInfo.
        /// </summary>
        private ColumnInfoDataTable tableColumnInfo;

        public DSColumnInfo()
        {
            DataSetName = "DSColumnInfo";
            tableColumnInfo = new ColumnInfoDataTable();
            Tables.Add(tableColumnInfo);
        }

        public ColumnInfoDataTable ColumnInfo
        {
            get { return tableColumnInfo; }
        }

        /// <summary>
        /// Deriving from TypedTableBase lets callers enumerate the table directly as ColumnInfoRow
        /// items, for example with LINQ.
        /// </summary>
        public class ColumnInfoDataTable : TypedTableBase<ColumnInfoRow>
        {
            public ColumnInfoDataTable()
            {
                TableName = "ColumnInfo";
                foreach (string name in new[] { "DeviceID", "DeviceName", "DeviceSerialNumber", "Position", "ProductNumber", "SerialNumber",
                    "BatchNumber", "Description", "Comment", "IncrementCounter" })
                    Columns.Add(name, typeof(string));
                foreach (string name in new[] { "ColumnLength", "ColumnDiameter", "ParticleSize", "MaxPressure", "MaxTemperature", "MaxpH", "VoidVolume" })
                    Columns.Add(name, typeof(double));
                // These three columns have defaults, so a row from NewColumnInfoRow reads 0
                // injections, untagged and not dirty without being set. All other columns start as
                // DBNull.
                Columns.Add("NoOfInjections", typeof(int)).DefaultValue = 0;
                Columns.Add("Tagged", typeof(bool)).DefaultValue = false;
                Columns.Add("IsDirty", typeof(bool)).DefaultValue = false;
            }

            /// <summary>
            /// Counts every entry in Rows, including rows marked Deleted that have not yet been
            /// accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public ColumnInfoRow NewColumnInfoRow() { return (ColumnInfoRow)NewRow(); }

            public void AddColumnInfoRow(ColumnInfoRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove drops the row from the collection at once instead of marking it Deleted,
            /// so no deletion is left for change tracking to report.
            /// </summary>
            public void RemoveColumnInfoRow(ColumnInfoRow row) { Rows.Remove(row); }

            /// <summary>
            /// Lets DataTable create a new ColumnInfoDataTable, with all its columns, when it needs
            /// a fresh instance of this table.
            /// </summary>
            protected override DataTable CreateInstance() { return new ColumnInfoDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ColumnInfoRow(builder); }

            protected override Type GetRowType() { return typeof(ColumnInfoRow); }
        }

        /// <summary>A column's row: a field not set reads as an empty text or zero.</summary>
        public class ColumnInfoRow : DataRow
        {
            internal ColumnInfoRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// Text getters map DBNull to an empty string, so an empty value and an unset one read
            /// alike. Use IsDeviceIDNull and the similar methods where the difference matters.
            /// </summary>
            public string DeviceID { get { return IsNull("DeviceID") ? string.Empty : (string)this["DeviceID"]; } set { this["DeviceID"] = value; } }
            public string DeviceName { get { return IsNull("DeviceName") ? string.Empty : (string)this["DeviceName"]; } set { this["DeviceName"] = value; } }
            public string DeviceSerialNumber { get { return IsNull("DeviceSerialNumber") ? string.Empty : (string)this["DeviceSerialNumber"]; } set { this["DeviceSerialNumber"] = value; } }
            public string Position { get { return IsNull("Position") ? string.Empty : (string)this["Position"]; } set { this["Position"] = value; } }
            public string ProductNumber { get { return IsNull("ProductNumber") ? string.Empty : (string)this["ProductNumber"]; } set { this["ProductNumber"] = value; } }
            public string SerialNumber { get { return IsNull("SerialNumber") ? string.Empty : (string)this["SerialNumber"]; } set { this["SerialNumber"] = value; } }
            public string BatchNumber { get { return IsNull("BatchNumber") ? string.Empty : (string)this["BatchNumber"]; } set { this["BatchNumber"] = value; } }
            public string Description { get { return IsNull("Description") ? string.Empty : (string)this["Description"]; } set { this["Description"] = value; } }
            public string Comment { get { return IsNull("Comment") ? string.Empty : (string)this["Comment"]; } set { this["Comment"] = value; } }
            public string IncrementCounter { get { return IsNull("IncrementCounter") ? string.Empty : (string)this["IncrementCounter"]; } set { this["IncrementCounter"] = value; } }
            /// <summary>
            /// Numeric getters read DBNull as 0, and no IsNull helpers exist for these columns, so
            /// 0 and unset cannot be told apart through the properties.
            /// </summary>
            public double ColumnLength { get { return IsNull("ColumnLength") ? 0 : (double)this["ColumnLength"]; } set { this["ColumnLength"] = value; } }
            public double ColumnDiameter { get { return IsNull("ColumnDiameter") ? 0 : (double)this["ColumnDiameter"]; } set { this["ColumnDiameter"] = value; } }
            public double ParticleSize { get { return IsNull("ParticleSize") ? 0 : (double)this["ParticleSize"]; } set { this["ParticleSize"] = value; } }
            public double MaxPressure { get { return IsNull("MaxPressure") ? 0 : (double)this["MaxPressure"]; } set { this["MaxPressure"] = value; } }
            public double MaxTemperature { get { return IsNull("MaxTemperature") ? 0 : (double)this["MaxTemperature"]; } set { this["MaxTemperature"] = value; } }
            public double MaxpH { get { return IsNull("MaxpH") ? 0 : (double)this["MaxpH"]; } set { this["MaxpH"] = value; } }
            public double VoidVolume { get { return IsNull("VoidVolume") ? 0 : (double)this["VoidVolume"]; } set { this["VoidVolume"] = value; } }
            /// <summary>
            /// These three getters cast without a null check and rely on the column defaults. A row
            /// holding a null in one of them throws InvalidCastException when that property is
            /// read.
            /// </summary>
            public int NoOfInjections { get { return (int)this["NoOfInjections"]; } set { this["NoOfInjections"] = value; } }
            public bool Tagged { get { return (bool)this["Tagged"]; } set { this["Tagged"] = value; } }
            public bool IsDirty { get { return (bool)this["IsDirty"]; } set { this["IsDirty"] = value; } }

            public bool IsDeviceIDNull() { return IsNull("DeviceID"); }
            public bool IsDeviceSerialNumberNull() { return IsNull("DeviceSerialNumber"); }
            public bool IsIncrementCounterNull() { return IsNull("IncrementCounter"); }
            /// <summary>
            /// This can be true only if Tagged was set or loaded as null, because the column
            /// defaults to false.
            /// </summary>
            public bool IsTaggedNull() { return IsNull("Tagged"); }
        }
    }
}
