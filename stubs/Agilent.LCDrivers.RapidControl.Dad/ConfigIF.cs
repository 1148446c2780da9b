// Stand-in for the LC diode array detector driver's configuration interface (outside code): its "config" resources (see DadKeys).
using Agilent.LCDrivers.RapidControl.RCDriverBase;

namespace Agilent.LCDrivers.RapidControl.Dad
{
    public class ConfigIF : RCKeyValueConfigIF
    {
        public ConfigIF(string moduleType)
            : base(moduleType)
        {
        }

        protected override RCKeyValueBase[] DefineKeys(string containerID)
        {
            return DadKeys.Define(containerID, ModuleType);
        }
    }
}
