/*
 * Declares a typed DataSet with one table, ResourceInfo, of seven string columns; the table is
 * created in the constructor and held in a field behind the ResourceInfo property. Rows come back
 * as ResourceInfoRow with read-only getters. Because those getters cast the cell directly, callers
 * should check the matching IsXNull method before reading a column that may be empty.
 */
using System;
using System.Data;

namespace Agilent.MassSpectrometry.LCMSAcquisition.MidaZo
{
    /// <summary>
    /// Typed data set of Configuration\System\DeviceConfigInfoSettings.xml: one ResourceInfo row per device resource
    /// value that is saved into each data file, with where it is read (Source "AcqEng" or "DataStore") and when
    /// (CaptureTime).
    /// </summary>
    [Serializable]
    public class DeviceConfigInfoSettings : DataSet
    {
        private ResourceInfoDataTable tableResourceInfo;

        public DeviceConfigInfoSettings()
        {
            DataSetName = "DeviceConfigInfoSettings";
            tableResourceInfo = new ResourceInfoDataTable();
            Tables.Add(tableResourceInfo);
        }

        public ResourceInfoDataTable ResourceInfo
        {
            get { return tableResourceInfo; }
        }

        public class ResourceInfoDataTable : TypedTableBase<ResourceInfoRow>
        {
            public ResourceInfoDataTable()
            {
                TableName = "ResourceInfo";
                foreach (string name in new[] { "DeviceName", "ResourceName", "ResourceId", "DisplayName", "Unit", "Source", "CaptureTime" })
                    Columns.Add(name, typeof(string));
            }

            /// <summary>
            /// Used when the table is cloned or copied, so the copy is again a
            /// ResourceInfoDataTable and produces ResourceInfoRow rows.
            /// </summary>
            protected override DataTable CreateInstance() { return new ResourceInfoDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ResourceInfoRow(builder); }

            protected override Type GetRowType() { return typeof(ResourceInfoRow); }
        }

        public class ResourceInfoRow : DataRow
        {
            internal ResourceInfoRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// Casting DBNull to string throws InvalidCastException, so an empty cell makes these
            /// getters throw.
            /// </summary>
            public string DeviceName { get { return (string)this["DeviceName"]; } }
            public string ResourceName { get { return (string)this["ResourceName"]; } }
            public string ResourceId { get { return (string)this["ResourceId"]; } }
            public string DisplayName { get { return (string)this["DisplayName"]; } }
            public string Unit { get { return (string)this["Unit"]; } }
            public string Source { get { return (string)this["Source"]; } }
            public string CaptureTime { get { return (string)this["CaptureTime"]; } }

            /// <summary>
            /// ResourceId has no helper of its own; IsNull("ResourceId") gives the same check.
            /// </summary>
            public bool IsDeviceNameNull() { return IsNull("DeviceName"); }
            public bool IsResourceNameNull() { return IsNull("ResourceName"); }
            public bool IsDisplayNameNull() { return IsNull("DisplayName"); }
            public bool IsUnitNull() { return IsNull("Unit"); }
            public bool IsSourceNull() { return IsNull("Source"); }
            public bool IsCaptureTimeNull() { return IsNull("CaptureTime"); }
        }
    }
}
