// Stand-in for the LC driver framework's XML data class LCDeviceCapabilityBaseType (outside code): the fields its generated serializers read and write.
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public class LCDeviceCapabilityBaseType : Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType
    {
        public FirmwarePlatformEnum FirmwarePlatform;
        public string MinimumRequiredFirmwareRevision;
        public DeviceSeriesEnum DeviceSeries;
    }
}
