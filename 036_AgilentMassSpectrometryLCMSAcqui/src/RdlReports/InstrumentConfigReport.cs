/*
 * Builds the in-memory data set behind the instrument configuration report. Callers fill the
 * InstrumentInfo table and add one DeviceInfo row per device through the typed New…Row and Add…Row
 * methods. Each table overrides GetRowType and NewRowFromBuilder so that NewRow hands back the
 * typed row classes, whose properties read and write the named columns.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.WellaVel.RdlReports
{
    using System;
    using System.Data;

    /// <summary>
    /// The data set of the "InstrumentConfiguration" report: one InstrumentInfo row and a DeviceInfo row per configured
    /// device, written as the report's XML source.
    /// </summary>
    internal class InstrumentConfigReport : DataSet
    {
        /// <summary>
        /// Both tables are created with the data set and are readonly, so the same two table
        /// instances stay registered in Tables for the set's lifetime.
        /// </summary>
        public readonly InstrumentInfoDataTable InstrumentInfo = new InstrumentInfoDataTable();
        public readonly DeviceInfoDataTable DeviceInfo = new DeviceInfoDataTable();

        public InstrumentConfigReport()
        {
            // The data set name becomes the root element name when the set is written as XML.
            DataSetName = "InstrumentConfigReport";
            Tables.Add(InstrumentInfo);
            Tables.Add(DeviceInfo);
        }

        internal class InstrumentInfoDataTable : DataTable
        {
            public InstrumentInfoDataTable() : base("InstrumentInfo")
            {
                // Every info column is text, so the configuration date is held as a string in
                // whatever format the caller gives it.
                foreach (string name in new[] { "InstrumentId", "InstrumentName", "ConfigurationDate", "ConfiguredBy" })
                    Columns.Add(name, typeof(string));
            }

            /// <summary>
            /// The cast holds because NewRowFromBuilder below creates InstrumentInfoRow. A row made
            /// this way stays detached until AddInstrumentInfoRow adds it.
            /// </summary>
            public InstrumentInfoRow NewInstrumentInfoRow() { return (InstrumentInfoRow)NewRow(); }
            public void AddInstrumentInfoRow(InstrumentInfoRow row) { Rows.Add(row); }
            protected override Type GetRowType() { return typeof(InstrumentInfoRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new InstrumentInfoRow(builder); }
        }

        internal class InstrumentInfoRow : DataRow
        {
            internal InstrumentInfoRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Getters use 'as', so an unset column (DBNull) reads as null. Setters turn null back
            /// into DBNull, so a column can be cleared by assigning null.
            /// </summary>
            public string InstrumentId { get { return this["InstrumentId"] as string; } set { this["InstrumentId"] = (object)value ?? DBNull.Value; } }
            public string InstrumentName { get { return this["InstrumentName"] as string; } set { this["InstrumentName"] = (object)value ?? DBNull.Value; } }
            public string ConfigurationDate { get { return this["ConfigurationDate"] as string; } set { this["ConfigurationDate"] = (object)value ?? DBNull.Value; } }
            public string ConfiguredBy { get { return this["ConfiguredBy"] as string; } set { this["ConfiguredBy"] = (object)value ?? DBNull.Value; } }
        }

        internal class DeviceInfoDataTable : DataTable
        {
            public DeviceInfoDataTable() : base("DeviceInfo")
            {
                foreach (string name in new[] { "Name", "ShortName", "Model", "SerialNo", "FirmwareVersion", "HostNameOrIP", "TypeID", "CusterDeviceId" })
                    Columns.Add(name, typeof(string));
                // ComPort, IsRCDevice and IsSampler are typed rather than text. Their getters cast
                // directly, so reading one that was never set throws InvalidCastException on
                // DBNull.
                Columns.Add("ComPort", typeof(long));
                Columns.Add("IsRCDevice", typeof(bool));
                Columns.Add("IsSampler", typeof(bool));
            }

            public DeviceInfoRow NewDeviceInfoRow() { return (DeviceInfoRow)NewRow(); }
            public void AddDeviceInfoRow(DeviceInfoRow row) { Rows.Add(row); }
            protected override Type GetRowType() { return typeof(DeviceInfoRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DeviceInfoRow(builder); }
        }

        internal class DeviceInfoRow : DataRow
        {
            internal DeviceInfoRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Shared by the text properties, these helpers apply the same null and DBNull mapping
            /// as InstrumentInfoRow.
            /// </summary>
            string Get(string column) { return this[column] as string; }
            void Set(string column, string value) { this[column] = (object)value ?? DBNull.Value; }
            public string Name { get { return Get("Name"); } set { Set("Name", value); } }
            public string ShortName { get { return Get("ShortName"); } set { Set("ShortName", value); } }
            public string Model { get { return Get("Model"); } set { Set("Model", value); } }
            public string SerialNo { get { return Get("SerialNo"); } set { Set("SerialNo", value); } }
            public string FirmwareVersion { get { return Get("FirmwareVersion"); } set { Set("FirmwareVersion", value); } }
            public string HostNameOrIP { get { return Get("HostNameOrIP"); } set { Set("HostNameOrIP", value); } }
            /// <summary>
            /// These columns have no default value, so each numeric and flag column must be set
            /// before it is read back.
            /// </summary>
            public long ComPort { get { return (long)this["ComPort"]; } set { this["ComPort"] = value; } }
            public string TypeID { get { return Get("TypeID"); } set { Set("TypeID", value); } }
            public string CusterDeviceId { get { return Get("CusterDeviceId"); } set { Set("CusterDeviceId", value); } }
            public bool IsRCDevice { get { return (bool)this["IsRCDevice"]; } set { this["IsRCDevice"] = value; } }
            public bool IsSampler { get { return (bool)this["IsSampler"]; } set { this["IsSampler"] = value; } }
        }
    }
}
