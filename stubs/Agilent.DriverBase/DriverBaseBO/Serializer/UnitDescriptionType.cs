// Stand-in for the LC driver framework's XML data class UnitDescriptionType (outside code): the fields its generated serializers read and write.
namespace Agilent.DriverBase.DriverBaseBO.Serializer
{
    public class UnitDescriptionType
    {
        public UnitEnum Unit;
        public string FormatString;
        public string MaskString;
        public string FirmwareFormatString;
    }
}
