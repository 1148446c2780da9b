// Stand-in for the LC driver framework's XML enumeration ConnectionTypeEnum (outside code).
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public enum ConnectionTypeEnum
    {
        ConnectionType_Hostname, ConnectionType_IPAddress
    }
}
