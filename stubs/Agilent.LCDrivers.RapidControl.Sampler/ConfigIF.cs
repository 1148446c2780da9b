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

        /// <summary>As the engine creates it from the module catalog: the module type stays that of the configuration it is given.</summary>
        public ConfigIF()
            : this(null)
        {
        }

        protected override RCKeyValueBase[] DefineKeys(string containerID)
        {
            return SamplerKeys.Define(containerID, ModuleType);
        }
    }
}
