// Stand-in for the LC driver framework's XML data class DeviceSettingsBaseType (outside code): the fields its generated serializers read and write.
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public class DeviceSettingsBaseType
    {
        public AutomaticTurnOnType AutomaticTurnOn;
    }
}
