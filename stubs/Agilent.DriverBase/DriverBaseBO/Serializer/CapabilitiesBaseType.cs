// Stand-in for the LC driver framework's XML data class CapabilitiesBaseType (outside code): the fields its generated serializers read and write.
namespace Agilent.DriverBase.DriverBaseBO.Serializer
{
    public class CapabilitiesBaseType
    {
        public string schemaVersion;
        public DeviceUnitsType DeviceUnits;
        public System.Collections.Generic.List<DeviceCapabilityBaseType> DeviceCapability;
    }
}
