// Stand-in for the LC variable wavelength detector driver's configuration interface (outside code): its "config" resources (see VwdKeys).
using Agilent.LCDrivers.RapidControl.RCDriverBase;

namespace Agilent.LCDrivers.RapidControl.Vwd
{
    public class ConfigIF : RCKeyValueConfigIF
    {
        public ConfigIF(string moduleType)
            : base(moduleType)
        {
        }

        protected override RCKeyValueBase[] DefineKeys(string containerID)
        {
            return VwdKeys.Define(containerID, ModuleType);
        }
    }
}
