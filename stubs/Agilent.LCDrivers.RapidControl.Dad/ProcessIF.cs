// Stand-in for the LC diode array detector driver's process interface (outside code): its configuration and method resources (see DadKeys).
using Agilent.LCDrivers.RapidControl.RCDriverBase;

namespace Agilent.LCDrivers.RapidControl.Dad
{
    public class ProcessIF : RCKeyValueProcessIF
    {
        protected override RCKeyValueBase[] DefineKeys(string containerID)
        {
            return DadKeys.Define(containerID, null);
        }
    }
}
