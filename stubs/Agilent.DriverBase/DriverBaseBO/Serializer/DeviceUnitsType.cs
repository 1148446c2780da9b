// Stand-in for the LC driver framework's XML data class DeviceUnitsType (outside code): the fields its generated serializers read and write.
namespace Agilent.DriverBase.DriverBaseBO.Serializer
{
    public class DeviceUnitsType
    {
        public UnitDictionaryType DefaultUnits;
        public System.Collections.Generic.List<DeviceUnitsTypeModuleUnits> ModuleUnits;
    }
}
