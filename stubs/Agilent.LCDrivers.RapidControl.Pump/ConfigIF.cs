// Stand-in for the LC pump driver's configuration interface (outside code): its "config" resources (see PumpKeys).
using Agilent.LCDrivers.RapidControl.RCDriverBase;

namespace Agilent.LCDrivers.RapidControl.Pump
{
    public class ConfigIF : RCKeyValueConfigIF
    {
        public ConfigIF(string moduleType)
            : base(moduleType)
        {
        }

        protected override RCKeyValueBase[] DefineKeys(string containerID)
        {
            return PumpKeys.Define(containerID, ModuleType);
        }
    }
}
