// Stand-in for the LC driver framework's XML data class DiagBaseType (outside code): the fields its generated serializers read and write.
namespace Agilent.DriverBase.DriverBaseBO.Serializer
{
    public class DiagBaseType
    {
        public string schemaVersion;
        public bool MethodChangeExpected;
    }
}
