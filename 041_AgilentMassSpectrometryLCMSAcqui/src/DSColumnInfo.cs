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

        public class ColumnInfoDataTable : TypedTableBase<ColumnInfoRow>
        {
            public ColumnInfoDataTable()
            {
                TableName = "ColumnInfo";
                foreach (string name in new[] { "DeviceID", "DeviceName", "DeviceSerialNumber", "Position", "ProductNumber", "SerialNumber",
                    "BatchNumber", "Description", "ColumnLength", "ColumnDiameter", "ParticleSize", "MaxPressure", "MaxTemperature",
                    "MaxpH", "VoidVolume", "Comment", "IncrementCounter" })
                    Columns.Add(name, typeof(string));
                Columns.Add("NoOfInjections", typeof(int)).DefaultValue = 0;
                Columns.Add("Tagged", typeof(bool)).DefaultValue = false;
                Columns.Add("IsDirty", typeof(bool)).DefaultValue = false;
            }

            protected override DataTable CreateInstance() { return new ColumnInfoDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ColumnInfoRow(builder); }

            protected override Type GetRowType() { return typeof(ColumnInfoRow); }
        }

        public class ColumnInfoRow : DataRow
        {
            internal ColumnInfoRow(DataRowBuilder rb) : base(rb) { }

            public string DeviceSerialNumber
            {
                get { return (string)this["DeviceSerialNumber"]; }
                set { this["DeviceSerialNumber"] = value; }
            }

            public string IncrementCounter
            {
                get { return (string)this["IncrementCounter"]; }
                set { this["IncrementCounter"] = value; }
            }

            public int NoOfInjections
            {
                get { return (int)this["NoOfInjections"]; }
                set { this["NoOfInjections"] = value; }
            }

            public bool Tagged
            {
                get { return (bool)this["Tagged"]; }
                set { this["Tagged"] = value; }
            }

            public bool IsDeviceSerialNumberNull() { return IsNull("DeviceSerialNumber"); }
            public bool IsIncrementCounterNull() { return IsNull("IncrementCounter"); }
            public bool IsTaggedNull() { return IsNull("Tagged"); }
        }
    }
}
