// Stand-in for the LC base business objects' linked device contract (outside code): a module named by its identifier.
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public interface ILCDeviceType : IConfigPart
    {
        string ModuleIdentifier { get; set; }
    }
}
