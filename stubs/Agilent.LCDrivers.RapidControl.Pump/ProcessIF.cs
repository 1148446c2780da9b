// Stand-in for the LC pump driver's process interface (outside code): its configuration and method resources, run time, sample checks and
// traces (see PumpKeys); a method is consistent when it names only the pump's keys and its flow lies within the pump's maximum.
using System;
using Agilent.LCDrivers.RapidControl.RCDriverBase;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ProcessInterfaces;

namespace Agilent.LCDrivers.RapidControl.Pump
{
    public class ProcessIF : RCKeyValueProcessIF, IRCProcessIFMethodResolution
    {
        protected override RCKeyValueBase[] DefineKeys(string containerID)
        {
            return PumpKeys.Define(containerID, null);
        }

        protected override RCTraceDescription[] DefineTraces()
        {
            return PumpKeys.Traces();
        }

        /// <summary>A sample's flow lies between 0 and the pump's maximum flow.</summary>
        protected override string CheckSampleValue(string keyID, double value)
        {
            double maximum = ConfigValue("Capabilities_MaximumFlow");
            return value >= 0 && value <= maximum ? string.Empty : string.Format(System.Globalization.CultureInfo.InvariantCulture, "The flow must lie between 0 and {0} mL/min.", maximum);
        }

        public EConsistentMethod IsConsistentMethod(string methodSettings, out string inconsistencies)
        {
            RCKeyValueContainer method = NewContainer(MethodContainer);
            try
            {
                method.Load(methodSettings);
            }
            catch (ArgumentException e)
            {
                inconsistencies = e.Message;
                return EConsistentMethod.INCONSISTENT;
            }
            IRCKeyValue flow;
            method.GetResourceProperty("Flow", out flow);
            inconsistencies = CheckSampleValue("Flow", ((IRCKeyValueDouble)flow).Value);
            return inconsistencies.Length == 0 ? EConsistentMethod.Consistent : EConsistentMethod.INCONSISTENT;
        }

        /// <summary>A method out of step with the pump is resolved to the pump's defaults.</summary>
        public void AutomaticallyResolveMethod(string methodSettings, out string resolvedSettings)
        {
            resolvedSettings = NewContainer(MethodContainer).Save();
        }
    }
}
