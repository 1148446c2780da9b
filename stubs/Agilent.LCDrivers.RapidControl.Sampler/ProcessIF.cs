// Stand-in for the LC autosampler driver's process interface (outside code): its configuration and method resources (see SamplerKeys).
using Agilent.LCDrivers.RapidControl.RCDriverBase;

namespace Agilent.LCDrivers.RapidControl.Sampler
{
    public class ProcessIF : RCKeyValueProcessIF
    {
        protected override RCKeyValueBase[] DefineKeys(string containerID)
        {
            return SamplerKeys.Define(containerID, null);
        }
    }
}
