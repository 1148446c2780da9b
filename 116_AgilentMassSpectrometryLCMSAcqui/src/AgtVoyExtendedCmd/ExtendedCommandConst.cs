/*
 * Holds integer command codes as compile-time constants starting at 1000; because const values are
 * copied into the code that uses them, renumbering one means rebuilding that code too.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyExtendedCmd

{
    internal class ExtendedCommandConst
    {
        public const int XCMD_START                      = 1000;
        public const int XCMD_AcqToTune                  = 1001;
        public const int XCMD_TuneToAcq                  = 1002;
        public const int XCMD_TuneExiting                = 1003;
        public const int XCMD_LoadTuneFile               = 1004;
        /// <summary>
        /// No constant in this class takes a value from 1005 to 1009.
        /// </summary>
        public const int XCMD_MSStandby					 = 1010;
        public const int XCMD_MSOff						 = 1011;
		/// <summary>
		/// On and Off pairs sit on consecutive values with On first, so the two codes of a pair
		/// differ by one.
		/// </summary>
		public const int XCMD_CollisionGasState_On		 = 1012;
        public const int XCMD_CollisionGasState_Off		 = 1013;
        public const int XCMD_Calibration_On             = 1014;
        public const int XCMD_Calibration_Off            = 1015;
        public const int XCMD_DiverterValveState_MS      = 1016;
        public const int XCMD_DiverterValveState_Waste   = 1017;
        public const int XCMD_Vent                       = 1018;
        public const int XCMD_PumpDown                   = 1019;
        public const int XCMD_Appi_UV_Lamp_On		     = 1020;
        public const int XCMD_Appi_UV_Lamp_Off		     = 1021;
        public const int XCMD_RESET_IONSOURCE_TYPE       = 1022;
        /// <summary>
        /// This pair reverses that order: Off has the lower value.
        /// </summary>
        public const int XCMD_MSCalibValveOff            = 1023;
        public const int XCMD_MSCalibValveOn             = 1024;
        public const int XCMD_RunSingleSample            = 1025;
        public const int XCMD_AcquireCalibrantData       = 1026;
        public const int XCMD_CalibrateTOFMassAxis       = 1027;
        public const int XCMD_MSRefOff					 = 1028;
        public const int XCMD_MSOn						 = 1029;
    }
}
