namespace Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik
{
    /// <summary>A TCC offered for a column's assignment: its serial number (Key), device ID (Value) and the text shown.</summary>
    public class DeviceList
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public string DisplayText { get; set; }
    }
}
