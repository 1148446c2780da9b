// Stand-in for the LC base business objects' contract ILCDiag (outside code).
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public interface ILCDiag : IDiag
    {
    }
}
