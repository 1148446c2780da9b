// Stand-in for the LC driver framework's XML data class DeviceCapabilityBaseType (outside code): the fields its generated serializers read and write.
namespace Agilent.DriverBase.DriverBaseBO.Serializer
{
    public class DeviceCapabilityBaseType
    {
        public string ModuleType;
        public XMLResourcesType XMLResources;
        public string ModuleShortName;
        public int MaxTimeTableEntries;
        public System.Collections.Generic.List<SignalProperties> ChromTraces;
        public System.Collections.Generic.List<SignalProperties> AuxTraces;
        public System.Collections.Generic.List<SignalProperties> MonitorTraces;
        public System.Collections.Generic.List<ExpectedTracesProperties> ExpectedTraces;
    }
}
