// Stand-in for the LC driver framework's capabilities contract (outside code): the capabilities of each module type a driver serves.
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface ICapabilities
    {
        DeviceCapabilityBaseType GetDeviceCapability(string moduleType);
    }
}
