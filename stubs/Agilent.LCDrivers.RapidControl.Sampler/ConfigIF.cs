// Stand-in for the LC autosampler driver's configuration interface (outside code): its "config" resources (see SamplerKeys).
using Agilent.LCDrivers.RapidControl.RCDriverBase;

namespace Agilent.LCDrivers.RapidControl.Sampler
{
    public class ConfigIF : RCKeyValueConfigIF
    {
        public ConfigIF(string moduleType)
            : base(moduleType)
        {
        }

        protected override RCKeyValueBase[] DefineKeys(string containerID)
        {
            return SamplerKeys.Define(containerID, ModuleType);
        }
    }
}
