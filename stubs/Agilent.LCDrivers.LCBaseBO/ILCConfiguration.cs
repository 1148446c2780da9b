// Stand-in for the LC base business objects' contract ILCConfiguration (outside code).
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public interface ILCConfiguration : IConfiguration
    {
    }
}
