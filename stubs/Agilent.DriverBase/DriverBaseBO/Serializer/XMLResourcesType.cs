// Stand-in for the LC driver framework's XML data class XMLResourcesType (outside code): the fields its generated serializers read and write.
namespace Agilent.DriverBase.DriverBaseBO.Serializer
{
    public class XMLResourcesType
    {
        public string MethodDefault;
        public string MethodLower;
        public string MethodUpper;
        public string ConfigDefault;
        public string StatusDefault;
        public string ConfigDriverItems;
        public string DeviceCapabilityDriverItems;
        public string StatusDriverItems;
        public string DiagDriverItems;
        public string MethodDriverItems;
    }
}
