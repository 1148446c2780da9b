// Stand-in for the LC driver framework's contract IDeviceCapability (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IDeviceCapability : IBusinessObject
    {
    }
}
