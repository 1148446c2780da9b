// Stand-in for the LC autosampler driver's settings (outside code): the keys of its resource containers, with their defaults.
using System.Linq;
using Agilent.LCDrivers.RapidControl.RCDriverBase;
using static Agilent.LCDrivers.RapidControl.RCDriverBase.RCKeys;

namespace Agilent.LCDrivers.RapidControl.Sampler
{
    internal static class SamplerKeys
    {
        internal static RCKeyValueBase[] Define(string containerID, string moduleType)
        {
            switch (containerID)
            {
                case RCKeyValueDriverIF.ConfigContainer:
                    return ModuleConfig(moduleType).Concat(new RCKeyValueBase[] { Bool("Capabilities_IsSampleFlushOutFactorSupported", false),
                        Double("Capabilities_MinimumInjectionVolume", 0.1), Double("Capabilities_MaximumInjectionVolume", 100),
                        String("Tray_Type", "WellPlateTray"), String("Tray_Wellplate_Identifier", "WellPlate96"), Int("Tray_Wellplate_NumberOfRows", 8), Int("Tray_Wellplate_NumberOfColumns", 12),
                        String("Tray_Wellplate2_Identifier", "WellPlate96"), Int("Tray_Wellplate2_NumberOfRows", 8), Int("Tray_Wellplate2_NumberOfColumns", 12) }).ToArray();
                case RCKeyValueDriverIF.MethodContainer:
                    return MethodTimes().Concat(new RCKeyValueBase[] { Double("InjectionVolume", 1.0) }).ToArray();
                case RCKeyValueDriverIF.SampleContainer:
                    return new[] { Double("InjectionVolume", 1.0) };
                case RCKeyValueDriverIF.PretreatmentContainer:
                    return new[] { Table("TimeTable", Kind("Draw", String("Volume_Mode", "Default"), Double("Volume_Value", 0), String("Source", string.Empty), String("Location", string.Empty)),
                                                    Kind("Inject"), Kind("Wait", Double("Time", 0)), Kind("Comment", String("Comment", string.Empty))) };
                default:
                    return null;
            }
        }
    }
}
