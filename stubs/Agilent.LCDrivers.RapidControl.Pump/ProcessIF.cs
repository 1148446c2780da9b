// Stand-in for the LC pump driver's process interface (outside code): its configuration and method resources (see PumpKeys).
using Agilent.LCDrivers.RapidControl.RCDriverBase;

namespace Agilent.LCDrivers.RapidControl.Pump
{
    public class ProcessIF : RCKeyValueProcessIF
    {
        protected override RCKeyValueBase[] DefineKeys(string containerID)
        {
            return PumpKeys.Define(containerID, null);
        }
    }
}
