// Stand-in for the LC column compartment driver's settings (outside code): the keys of its resource containers, with their defaults.
using System.Linq;
using Agilent.LCDrivers.RapidControl.RCDriverBase;
using static Agilent.LCDrivers.RapidControl.RCDriverBase.RCKeys;

namespace Agilent.LCDrivers.RapidControl.ColumnComp
{
    internal static class ColumnCompKeys
    {
        internal static RCKeyValueBase[] Define(string containerID, string moduleType)
        {
            switch (containerID)
            {
                case RCKeyValueDriverIF.ConfigContainer:
                    return ModuleConfig(moduleType).Concat(new RCKeyValueBase[] { Int("Capabilities_NumberOfTemperatureControlsSupported", 2) }).ToArray();
                case RCKeyValueDriverIF.MethodContainer:
                    return MethodTimes().Concat(new RCKeyValueBase[] { Double("Temperature", 25), Double("Temperature2", 25),
                        Table("TimeTable", Kind("TemperatureControl", Double("Time", 0), Double("Temperature", 25)), Kind("TemperatureControl2", Double("Time", 0), Double("Temperature", 25)),
                              Kind("ColumnSwitchingValve", Double("Time", 0), String("Position", "Position1"))) }).ToArray();

                default:
                    return null;
            }
        }
    }
}
