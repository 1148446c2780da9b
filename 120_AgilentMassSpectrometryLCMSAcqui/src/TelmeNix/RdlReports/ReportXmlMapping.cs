using System.Data;
using System.Linq;
using Agilent.MassSpectrometry.Reporting;
using Agilent.MassSpectrometry.Reporting.XmlTransform;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.RdlReports
{
    /// <summary>
    /// The mapping of an SCIC device's set-point XML to report sections, as the SCIC transformer reads it from
    /// &lt;set-point type id&gt;.xml: the report XML mapping of the reporting part (118) with the device's own
    /// description (where its type, module type and display name are found) and key lookups by key and table.
    /// </summary>
    public class ReportXmlMapping : ReportXmlConfig
    {
        public ReportXmlMapping()
        {
            Tables.Remove("KeyInfo");
            Tables.Add(new KeyInfoDataTable());
            Tables.Add(new DeviceInfoDataTable());
            Init();
        }

        public new KeyInfoDataTable KeyInfo { get { return (KeyInfoDataTable)Tables["KeyInfo"]; } }

        public DeviceInfoDataTable DeviceInfo { get { return (DeviceInfoDataTable)Tables["DeviceInfo"]; } }

        /// <summary>Key translations, found by the key text and the table the value belongs to.</summary>
        public new class KeyInfoDataTable : ReportXmlConfig.KeyInfoDataTable
        {
            public KeyInfoRow FindByKeyStringParentTable(string keyString, string parentTable)
            {
                return this.FirstOrDefault(r => Equals(r["Key"], keyString) && Equals(r["TableName"], parentTable));
            }
        }

        public class DeviceInfoDataTable : TypedTable<DeviceInfoRow>
        {
            public DeviceInfoDataTable() : base("DeviceInfo", "DeviceTypeXPath", typeof(string), "ModuleTypeXPath", typeof(string),
                "DisplayName", typeof(string), "DisplayNameXPath", typeof(string)) { }

            public DeviceInfoRow this[int index] { get { return (DeviceInfoRow)Rows[index]; } }
        }

        public class DeviceInfoRow : TypedRow
        {
            internal DeviceInfoRow(DataRowBuilder builder) : base(builder) { }

            public string DeviceTypeXPath { get { return Get<string>(); } set { Set(value); } }
            public string ModuleTypeXPath { get { return Get<string>(); } set { Set(value); } }
            public string DisplayName { get { return Get<string>(); } set { Set(value); } }
            public string DisplayNameXPath { get { return Get<string>(); } set { Set(value); } }

            public bool IsDeviceTypeXPathNull() { return IsNull("DeviceTypeXPath"); }
            public bool IsModuleTypeXPathNull() { return IsNull("ModuleTypeXPath"); }
            public bool IsDisplayNameNull() { return IsNull("DisplayName"); }
            public bool IsDisplayNameXPathNull() { return IsNull("DisplayNameXPath"); }
        }
    }
}
