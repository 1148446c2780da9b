/*
 * Process-wide default addresses and a COM port for each device kind. All start empty, and any
 * code can overwrite them.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyInstrCfg
{
    static class device_default_IP
    {
        public static string TOF_IP = string.Empty;
        public static string QTOF_IP = string.Empty;
        public static string QQQ_IP = string.Empty;
        public static string LC_IP = string.Empty;
        public static string ADC_IP = string.Empty;
        public static string TELBEZO_COMPORT = string.Empty;
    }
}
