// Stand-in for the LC valve driver's settings (outside code): the keys of its resource containers, with their defaults.
using System.Linq;
using Agilent.LCDrivers.RapidControl.RCDriverBase;
using static Agilent.LCDrivers.RapidControl.RCDriverBase.RCKeys;

namespace Agilent.LCDrivers.RapidControl.Valve
{
    internal static class ValveKeys
    {
        internal static RCKeyValueBase[] Define(string containerID, string moduleType)
        {
            switch (containerID)
            {
                case RCKeyValueDriverIF.ConfigContainer:
                    return ModuleConfig(moduleType).Concat(new RCKeyValueBase[] { Int("NumberOfPositions", 2) }).ToArray();
                case RCKeyValueDriverIF.MethodContainer:
                    return MethodTimes().Concat(new RCKeyValueBase[] { String("Position", "Position1"),
                        Table("TimeTable", Kind("TimeTable_Position", Double("Time", 0), String("Position", "Position1"), String("PositionSwitchMode", "Position"))) }).ToArray();

                default:
                    return null;
            }
        }
    }
}
