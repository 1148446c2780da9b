/*
 * Keeps a data file's device configuration as a DataSet of two tables: Device, keyed on DeviceID,
 * and Parameter, which has a DeviceID column in each row. The data moves to and from an XML file
 * inside the data file's AcqData folder. ReadDeviceConfig loads that file only when it exists and
 * then accepts the changes; WriteDeviceConfig creates the folder when needed and writes the
 * tables. Both go through PathOf, so they always use the same location.
 */
using System;
using System.Data;
using System.IO;

namespace Agilent.MSAcquisition.SampleInfoRW
{
    /// <summary>
    /// The device configuration kept in a data file (AcqData/DeviceConfigInfo.xml): the devices, and the
    /// configuration parameters read from each when the run started.
    /// </summary>
    internal class DeviceConfigInformation : DataSet
    {
        internal const string FileName = "DeviceConfigInfo.xml";

        public DeviceConfigInformation()
        {
            DataSetName = "DeviceConfigInformation";
            // Each table is stored in its property and added to the set in the same statement.
            // Device and Parameter therefore always refer to tables that belong to this set.
            Tables.Add(Device = new DeviceDataTable());
            Tables.Add(Parameter = new ParameterDataTable());
        }

        public DeviceDataTable Device { get; private set; }

        public ParameterDataTable Parameter { get; private set; }

        static string PathOf(string dataFilePath)
        {
            // For example, for the data path Sample1.d the file is
            // Sample1.d\AcqData\DeviceConfigInfo.xml.
            return Path.Combine(Path.Combine(dataFilePath, "AcqData"), FileName);
        }

        /// <summary>Reads the data file's device configuration, when it has one.</summary>
        public void ReadDeviceConfig(string dataFilePath)
        {
            string path = PathOf(dataFilePath);
            // A missing file is not an error; the tables keep whatever rows they already had.
            if (File.Exists(path))
            {
                // IgnoreSchema reads the data into the tables defined here and drops any elements
                // and columns they do not define.
                ReadXml(path, XmlReadMode.IgnoreSchema);
                // Marks the loaded rows as unchanged, so later change tracking shows only edits
                // made after reading.
                AcceptChanges();
            }
        }

        /// <summary>Writes the device configuration into the data file.</summary>
        public void WriteDeviceConfig(string dataFilePath)
        {
            string path = PathOf(dataFilePath);
            // The AcqData folder may not exist yet, and WriteXml fails without it. CreateDirectory
            // does nothing when the folder is already there.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            WriteXml(path);
        }

        public class DeviceDataTable : DataTable
        {
            public DeviceDataTable() : base("Device")
            {
                // Columns.Add returns the new column, which becomes the primary key, so DeviceIDs
                // are unique and cannot be null.
                PrimaryKey = new[] { Columns.Add("DeviceID", typeof(string)) };
                Columns.Add("DisplayName", typeof(string));
            }

            public DeviceRow NewDeviceRow() { return (DeviceRow)NewRow(); }

            public void AddDeviceRow(DeviceRow row) { Rows.Add(row); }

            public DeviceRow FindByDeviceID(string deviceID) { return (DeviceRow)Rows.Find(deviceID); }

            protected override Type GetRowType() { return typeof(DeviceRow); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DeviceRow(builder); }
        }

        public class DeviceRow : DataRow
        {
            internal DeviceRow(DataRowBuilder builder) : base(builder) { }

            public string DeviceID { get { return (string)this["DeviceID"]; } set { this["DeviceID"] = value; } }

            public string DisplayName { get { return this["DisplayName"] as string; } set { this["DisplayName"] = value; } }
        }

        public class ParameterDataTable : DataTable
        {
            public ParameterDataTable() : base("Parameter")
            {
                // This table has no primary key and no relation to Device. Duplicate rows, and
                // DeviceIDs absent from Device, are accepted.
                foreach (string name in new[] { "DeviceID", "ResourceID", "ResourceName", "DisplayName", "Value", "Units" })
                    Columns.Add(name, typeof(string));
            }

            public ParameterRow NewParameterRow() { return (ParameterRow)NewRow(); }

            public void AddParameterRow(ParameterRow row) { Rows.Add(row); }

            protected override Type GetRowType() { return typeof(ParameterRow); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ParameterRow(builder); }
        }

        public class ParameterRow : DataRow
        {
            internal ParameterRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// as string turns an empty cell into null instead of throwing.
            /// </summary>
            public string DeviceID { get { return this["DeviceID"] as string; } set { this["DeviceID"] = value; } }

            public string ResourceID { get { return this["ResourceID"] as string; } set { this["ResourceID"] = value; } }

            public string ResourceName { get { return this["ResourceName"] as string; } set { this["ResourceName"] = value; } }

            public string DisplayName { get { return this["DisplayName"] as string; } set { this["DisplayName"] = value; } }

            public string Value { get { return this["Value"] as string; } set { this["Value"] = value; } }

            public string Units { get { return this["Units"] as string; } set { this["Units"] = value; } }
        }
    }
}
