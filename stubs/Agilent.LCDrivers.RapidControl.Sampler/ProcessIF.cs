// Stand-in for the LC autosampler driver's process interface (outside code): its configuration and method resources (see SamplerKeys);
// a method is consistent when it names only the sampler's keys.
using System;
using Agilent.LCDrivers.RapidControl.RCDriverBase;
using Agilent.RapidControl.ProcessInterfaces;

namespace Agilent.LCDrivers.RapidControl.Sampler
{
    public class ProcessIF : RCKeyValueProcessIF, IRCProcessIFMethodResolution
    {
        protected override RCKeyValueBase[] DefineKeys(string containerID)
        {
            return SamplerKeys.Define(containerID, null);
        }

        public EConsistentMethod IsConsistentMethod(string methodSettings, out string inconsistencies)
        {
            try
            {
                NewContainer(MethodContainer).Load(methodSettings);
                inconsistencies = string.Empty;
                return EConsistentMethod.Consistent;
            }
            catch (ArgumentException e)
            {
                inconsistencies = e.Message;
                return EConsistentMethod.INCONSISTENT;
            }
        }

        /// <summary>A method that cannot be taken as it stands is resolved to the sampler's defaults.</summary>
        public void AutomaticallyResolveMethod(string methodSettings, out string resolvedSettings)
        {
            resolvedSettings = NewContainer(MethodContainer).Save();
        }
    }
}
