// Stand-in for the LC driver framework's XML data class LCConfigBaseType (outside code): the fields its generated serializers read and write.
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public class LCConfigBaseType : Agilent.DriverBase.DriverBaseBO.Serializer.ConfigBaseType
    {
        public ConnectionInfoType ConnectionInfo;
        public string FirmwareRevision;
        public string FirmwareRevisionOfHostedModule;
    }
}
