// Stand-in for the LC driver framework's XML data class LCMethodBaseType (outside code): the fields its generated serializers read and write.
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public class LCMethodBaseType : Agilent.DriverBase.DriverBaseBO.Serializer.MethodBaseType
    {
        public string ModuleOptions;
        public StopTimeParams StopTime;
        public PostTimeParams PostTime;
        public bool MainSpecified;
        public int Main;
        public LCMethodBaseTypeExtContacts ExtContacts;
    }
}
