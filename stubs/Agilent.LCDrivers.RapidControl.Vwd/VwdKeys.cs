// Stand-in for the LC variable wavelength detector driver's settings (outside code): the keys of its resource containers, with their defaults.
using System.Linq;
using Agilent.LCDrivers.RapidControl.RCDriverBase;
using static Agilent.LCDrivers.RapidControl.RCDriverBase.RCKeys;

namespace Agilent.LCDrivers.RapidControl.Vwd
{
    internal static class VwdKeys
    {
        internal static RCKeyValueBase[] Define(string containerID, string moduleType)
        {
            switch (containerID)
            {
                case RCKeyValueDriverIF.ConfigContainer:
                    return ModuleConfig(moduleType).Concat(new RCKeyValueBase[] { Int("Capabilities_NumberOfAnalogOutputsSupported", 1) }).ToArray();
                case RCKeyValueDriverIF.MethodContainer:
                    return MethodTimes().Concat(new RCKeyValueBase[] { Double("Wavelength", 254),
                        Table("TimeTable", Kind("Signal", Double("Time", 0), Double("Wavelength", 254)), Kind("Balance", Double("Time", 0), Bool("Balance", true)),
                              Kind("Scan", Double("Time", 0), Double("From", 190), Double("To", 600), Double("Step", 2))) }).ToArray();

                default:
                    return null;
            }
        }
    }
}
