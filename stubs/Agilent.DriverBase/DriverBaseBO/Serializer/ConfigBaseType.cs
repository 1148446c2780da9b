// Stand-in for the LC driver framework's XML data class ConfigBaseType (outside code): the fields its generated serializers read and write.
namespace Agilent.DriverBase.DriverBaseBO.Serializer
{
    public class ConfigBaseType
    {
        public string schemaVersion;
        public string DisplayName;
        public string SerialNumber;
        public string ModuleType;
        public string ModuleDisplayType;
        public System.Collections.Generic.List<DiagTraceProperty> DiagTraceProperties;
    }
}
