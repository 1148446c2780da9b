// Stand-in for the LC pump driver's settings (outside code): the keys of its resource containers, with their defaults.
using System.Linq;
using Agilent.LCDrivers.RapidControl.RCDriverBase;
using static Agilent.LCDrivers.RapidControl.RCDriverBase.RCKeys;

namespace Agilent.LCDrivers.RapidControl.Pump
{
    internal static class PumpKeys
    {
        internal static RCKeyValueBase[] Define(string containerID, string moduleType)
        {
            switch (containerID)
            {
                case RCKeyValueDriverIF.ConfigContainer:
                    return ModuleConfig(moduleType).Concat(new RCKeyValueBase[] { Int("Capabilities_NumberOfPumpChannelsSupported", 2), Double("Capabilities_MaximumFlow", 5) }).ToArray();
                case RCKeyValueDriverIF.MethodContainer:
                    return MethodTimes().Concat(new RCKeyValueBase[] { Double("Flow", 1.0), Double("HighPressureLimit", 400), Double("PumpChannel2_Percentage", 0),
                        Table("TimeTable", Kind("Flow", Double("Time", 0), Double("Flow", 0)), Kind("Pressure", Double("Time", 0), Double("HighPressureLimit", 0)),
                              Kind("SolventComposition", Double("Time", 0), Double("PumpChannel2_Percentage", 0), Double("PumpChannel3_Percentage", 0), Double("PumpChannel4_Percentage", 0))) }).ToArray();
                case RCKeyValueDriverIF.SampleContainer:
                    return new[] { Double("Flow", 1.0) };

                default:
                    return null;
            }
        }

        /// <summary>The pump's run traces: its flow and its channel B share, as its method sets them.</summary>
        internal static RCTraceDescription[] Traces()
        {
            return new[] { new RCTraceDescription("Pump", "Flow", "mL/min", "Flow", 1), new RCTraceDescription("Pump", "%B", "%", "PumpChannel2_Percentage", 1) };
        }
    }
}
