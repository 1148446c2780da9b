// Stand-in for the LC variable wavelength detector driver's process interface (outside code): its configuration and method resources (see VwdKeys).
using Agilent.LCDrivers.RapidControl.RCDriverBase;

namespace Agilent.LCDrivers.RapidControl.Vwd
{
    public class ProcessIF : RCKeyValueProcessIF
    {
        protected override RCKeyValueBase[] DefineKeys(string containerID)
        {
            return VwdKeys.Define(containerID, null);
        }
    }
}
