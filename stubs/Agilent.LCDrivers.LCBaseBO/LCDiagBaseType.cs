// Stand-in for the LC base business objects' diagnosis base (outside code).
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public abstract class LCDiagBaseType : DiagBaseType, ILCDiag
    {
        protected LCDiagBaseType(LCConfigBaseType configuration)
            : base(configuration)
        {
        }

        protected LCDiagBaseType(LCConfigBaseType configuration, LCDiagBaseType defaultData)
            : base(configuration, defaultData)
        {
        }
    }
}
