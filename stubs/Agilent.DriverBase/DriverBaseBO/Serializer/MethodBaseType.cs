// Stand-in for the LC driver framework's XML data class MethodBaseType (outside code): the fields its generated serializers read and write.
namespace Agilent.DriverBase.DriverBaseBO.Serializer
{
    public class MethodBaseType
    {
        public string ModuleType;
        public string schemaVersion;
        public string ConfigurationXml;
        public MethodBaseTypeTimetable Timetable;
    }
}
