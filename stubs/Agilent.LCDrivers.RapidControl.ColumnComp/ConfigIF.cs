// Stand-in for the LC column compartment driver's configuration interface (outside code): its "config" resources (see ColumnCompKeys).
using Agilent.LCDrivers.RapidControl.RCDriverBase;

namespace Agilent.LCDrivers.RapidControl.ColumnComp
{
    public class ConfigIF : RCKeyValueConfigIF
    {
        public ConfigIF(string moduleType)
            : base(moduleType)
        {
        }

        protected override RCKeyValueBase[] DefineKeys(string containerID)
        {
            return ColumnCompKeys.Define(containerID, ModuleType);
        }
    }
}
