namespace Agilent.MassSpectrometry.LCMSAcquisition.SCICDriverAdapter
{
    /// <summary>
    /// Where and how one actual value of a device is read: its location string in the driver's
    /// data, the enum texts and values (bit mask when the values are hexadecimal) and its format.
    /// </summary>
    public class IActualItemInfo
    {
        public string LocStrForValue;
        public string[] EnumString;
        public long[] EnumValues;
        public bool IsBitmask;
        public string Format;
    }
}
