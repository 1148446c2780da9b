// Stand-in for the LC driver framework's business object contract IGenericDeviceSettingsBO (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IGenericDeviceSettingsBO
    {
        IBusinessObject DeviceSettings { get; }
    }
}
