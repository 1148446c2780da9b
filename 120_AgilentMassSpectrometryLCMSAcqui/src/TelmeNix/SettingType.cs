/*
 * Kinds of setting: Method is 0, and the rest follow implicitly as 1, 2 and 3.
 */
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
    public enum SettingType
    {
        Method = 0,
        Pretreatement,
        DeviceConfig,
        MethodMetadata
    }
}
