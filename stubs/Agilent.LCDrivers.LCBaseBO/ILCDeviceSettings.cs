// Stand-in for the LC base business objects' contract ILCDeviceSettings (outside code).
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public interface ILCDeviceSettings : IBusinessObject
    {
    }
}
