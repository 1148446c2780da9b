// Stand-in for the LC driver framework's XML data class LCDeviceType (outside code): the fields its generated serializers read and write.
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public class LCDeviceType
    {
        public string ModuleType;
        public string SerialNumber;
    }
}
