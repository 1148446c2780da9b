// Stand-in for the LC driver framework's XML data class LCDiagBaseType (outside code): the fields its generated serializers read and write.
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public class LCDiagBaseType : Agilent.DriverBase.DriverBaseBO.Serializer.DiagBaseType
    {
    }
}
