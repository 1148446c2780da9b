/*
 * Defines constants: one COM ProgID string, used for both TOF and Q-TOF, and numeric type ids, one
 * for the singleton instrument component and the rest for device types.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyInstrCfg
{
    internal static class MS_progid
    {
        // TOF
        public const string TOF_PROGID = "Agtqtofdrv.AgtQTofDrv";
        // Q-TOF
        public const string QTOF_PROGID = "Agtqtofdrv.AgtQTofDrv";
    }

    internal static class imo_type_id
    {
        /// <summary>
        /// This id is a long, while the device type ids below are int.
        /// </summary>
        public const long INSTR_IMO = 25; // identify singleton instrument component

        // ADC type ids
        public const int LC1100_CLUSTER_DD = 407;
        public const int TOF_DD = 427;
        public const int QTOF_DD = 442;
        public const int QQQ_DD = 443;
        public const int TELBEZO_PAL_DD = 446;
        public const int ADC35900E_SP = 85;
        public const int ADC35900E_DD = 402;
    }
}
