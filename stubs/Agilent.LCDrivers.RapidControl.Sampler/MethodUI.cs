// Stand-in for the LC autosampler driver's method editor (outside code): the sampler's method keys (see SamplerKeys), edited in a grid.
using Agilent.LCDrivers.RapidControl.RCDriverBase;

namespace Agilent.LCDrivers.RapidControl.Sampler
{
    public class MethodUI : RCKeyValueMethodUI
    {
        public MethodUI()
            : base(new ProcessIF())
        {
        }
    }
}
