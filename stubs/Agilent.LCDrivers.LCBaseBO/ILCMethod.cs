// Stand-in for the LC base business objects' contract ILCMethod (outside code).
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public interface ILCMethod : IMethod
    {
    }
}
