// Stand-in for the LC base business objects' contract ILCDeviceCapability (outside code).
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public interface ILCDeviceCapability : IDeviceCapability
    {
    }
}
