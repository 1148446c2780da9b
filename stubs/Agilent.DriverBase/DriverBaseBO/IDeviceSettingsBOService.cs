// Stand-in for the LC driver framework's device settings business object factory (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IDeviceSettingsBOService
    {
        IGenericDeviceSettingsBO Create(IGenericConfigBO configBO);
    }
}
