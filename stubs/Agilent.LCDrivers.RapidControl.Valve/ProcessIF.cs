// Stand-in for the LC valve driver's process interface (outside code): its configuration and method resources (see ValveKeys).
using Agilent.LCDrivers.RapidControl.RCDriverBase;

namespace Agilent.LCDrivers.RapidControl.Valve
{
    public class ProcessIF : RCKeyValueProcessIF
    {
        protected override RCKeyValueBase[] DefineKeys(string containerID)
        {
            return ValveKeys.Define(containerID, null);
        }
    }
}
