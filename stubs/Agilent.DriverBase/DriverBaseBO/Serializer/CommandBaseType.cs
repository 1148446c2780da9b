// Stand-in for the LC driver framework's XML data class CommandBaseType (outside code): the fields its generated serializers read and write.
namespace Agilent.DriverBase.DriverBaseBO.Serializer
{
    public class CommandBaseType
    {
    }
}
