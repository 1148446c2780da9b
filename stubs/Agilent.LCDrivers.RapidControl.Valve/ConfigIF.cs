// Stand-in for the LC valve driver's configuration interface (outside code): its "config" resources (see ValveKeys).
using Agilent.LCDrivers.RapidControl.RCDriverBase;

namespace Agilent.LCDrivers.RapidControl.Valve
{
    public class ConfigIF : RCKeyValueConfigIF
    {
        public ConfigIF()
            : base(null)
        {
        }

        protected override RCKeyValueBase[] DefineKeys(string containerID)
        {
            return ValveKeys.Define(containerID, ModuleType);
        }
    }
}
