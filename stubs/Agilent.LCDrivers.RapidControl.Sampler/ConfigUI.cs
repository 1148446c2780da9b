// Stand-in for the LC autosampler driver's configuration editor (outside code): the sampler's configuration keys (see SamplerKeys), edited in a grid.
using Agilent.LCDrivers.RapidControl.RCDriverBase;

namespace Agilent.LCDrivers.RapidControl.Sampler
{
    public class ConfigUI : RCKeyValueConfigUI
    {
        public ConfigUI()
            : base(new ConfigIF())
        {
        }
    }
}
