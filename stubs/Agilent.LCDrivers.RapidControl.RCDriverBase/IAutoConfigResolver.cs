// Stand-in for the RC driver framework's auto-configuration resolver contract (outside code).
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public interface IAutoConfigResolver
    {
        void Resolve(AutoConfigResultType autoConfigResult, IConfiguration config);
    }
}
