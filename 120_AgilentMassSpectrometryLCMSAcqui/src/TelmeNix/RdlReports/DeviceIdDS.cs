using System.Data;
using Agilent.MassSpectrometry.Reporting;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.RdlReports
{
    /// <summary>
    /// The devices the user chose for the method report, as the options control keeps them between reports (one Device row an ID).
    /// </summary>
    public class DeviceIdDS : DataSet
    {
        public DeviceIdDS()
        {
            DataSetName = "DeviceIdDS";
            Tables.Add(new DeviceDataTable());
        }

        public DeviceDataTable Device { get { return (DeviceDataTable)Tables["Device"]; } }

        public class DeviceDataTable : TypedTable<DeviceRow>
        {
            public DeviceDataTable() : base("Device", "ID", typeof(string)) { }

            public DeviceRow AddDeviceRow(string id)
            {
                var row = (DeviceRow)NewRow();
                row.ID = id;
                Rows.Add(row);
                return row;
            }
        }

        public class DeviceRow : TypedRow
        {
            internal DeviceRow(DataRowBuilder builder) : base(builder) { }

            public string ID { get { return Get<string>(); } set { Set(value); } }
        }
    }
}
