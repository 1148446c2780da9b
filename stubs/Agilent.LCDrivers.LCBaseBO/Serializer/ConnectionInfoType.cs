// Stand-in for the LC driver framework's XML data class ConnectionInfoType (outside code): the fields its generated serializers read and write.
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public class ConnectionInfoType
    {
        public ConnectionTypeEnum ConnectionType;
        public string Hostname;
        public string IPAddress;
    }
}
