// Stand-in for the LC driver framework's XML data class LCCapabilitiesBaseType (outside code): the fields its generated serializers read and write.
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public class LCCapabilitiesBaseType : Agilent.DriverBase.DriverBaseBO.Serializer.CapabilitiesBaseType
    {
        public System.Collections.Generic.List<int> EMFEvents;
    }
}
