// Stand-in for the LC diode array detector driver's settings (outside code): the keys of its resource containers, with their defaults.
using System.Linq;
using Agilent.LCDrivers.RapidControl.RCDriverBase;
using static Agilent.LCDrivers.RapidControl.RCDriverBase.RCKeys;

namespace Agilent.LCDrivers.RapidControl.Dad
{
    internal static class DadKeys
    {
        internal static RCKeyValueBase[] Define(string containerID, string moduleType)
        {
            switch (containerID)
            {
                case RCKeyValueDriverIF.ConfigContainer:
                    return ModuleConfig(moduleType).Concat(new RCKeyValueBase[] { Int("Capabilities_NumberOfSignalsSupported", 8) }).ToArray();
                case RCKeyValueDriverIF.MethodContainer:
                    return MethodTimes().Concat(new RCKeyValueBase[] { Double("Signal_Wavelength", 254), Double("Signal_Bandwidth", 4), Double("PeakWidth", 0.1) }).ToArray();

                default:
                    return null;
            }
        }
    }
}
