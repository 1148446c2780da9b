// Stand-in for the LC driver framework's XML data class EMFStatusType (outside code): the fields its generated serializers read and write.
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public class EMFStatusType
    {
        public EMFStateEnum EMFState;
        public string EMFStateDescription;
    }
}
