// Stand-in for the LC driver framework's XML data class LCSelectedDeviceType (outside code): the fields its generated serializers read and write.
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public class LCSelectedDeviceType : LCDeviceType
    {
        public bool IsSelected;
    }
}
