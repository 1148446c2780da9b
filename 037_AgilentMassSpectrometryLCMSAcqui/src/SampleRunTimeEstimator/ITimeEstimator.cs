using System;
using System.Runtime.InteropServices;
using AGTPICSYSSERVICESLib;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator
{
    /// <summary>
    /// IMO type IDs are kept as strings because they are compared as text; each device pairs a DD
    /// and an SP ID.
    /// </summary>
    [ComVisible(false)]
    public static class IMO_TYPE_ID
    {
        public const string INSTR_IMO = "25";
        public const string CLUSTER_DD = "407";
        public const string ALS_DD = "403";
        public const string ALS_SP = "151";
        public const string WPS_DD = "413";
        public const string WPS_SP = "159";
        public const string MICRO_WPS_DD = "435";
        public const string MICRO_WPS_SP = "184";
        public const string ISOPUMP_DD = "404";
        public const string ISOPUMP_SP = "152";
        public const string QUARTPUMP_DD = "405";
        public const string QUARTPUMP_SP = "153";
        public const string BINARYPUMP_DD = "406";
        public const string BINARYPUMP_SP = "154";
        public const string MICROPUMP_DD = "428";
        public const string MICROPUMP_SP = "177";
        public const string NANOPUMP_DD = "436";
        public const string NANOPUMP_SP = "185";
        public const string THERMOCOLUMN_DD = "408";
        public const string THERMOCOLUMN_SP = "207";
        public const string CHIPCUBE_DD = "447";
        public const string CHIPCUBE_SP = "196";
        public const string CANVALVE_DD = "448";
        public const string CANVALVE_SP = "197";
        public const string COLUMN_DD = "421";
        /// <summary>
        /// The column has no SP type; "0" fills that place.
        /// </summary>
        public const string COLUMN_SP = "0";
        public const string DAD_DD = "409";
        public const string DAD_SP = "155";
        public const string VWD_DD = "401";
        public const string VWD_SP = "150";
        public const string MWD_DD = "410";
        public const string MWD_SP = "156";
        public const string FLD_DD = "411";
        public const string FLD_SP = "157";
        public const string TOF_DD = "427";
        public const string TOF_SP = "176";
        public const string QTOF_DD = "442";
        public const string QTOF_SP = "191";
        public const string QQQ_DD = "443";
        public const string QQQ_SP = "192";
        public const string TELBEZO_PAL_DD = "446";
        public const string TELBEZO_PAL_SP = "195";
        public const string ADC35900E_SP = "85";
        public const string ADC35900E_DD = "402";
    }

    #region ITimeEstimator
    /// <summary>
    /// the public interface for estimating the method run time from a xml file, or from deivices and setpoints.
    /// </summary>
    [ComVisible(true), System.Runtime.InteropServices.Guid("8EDDBE9C-0E38-4349-9CE6-7587065818D7")]
    public interface ITimeEstimator
    {
        /// <summary>
        /// Get the estimated method run time from devices.
        /// </summary>
        /// <returns>totaltime - Estimated method run time.</returns>
        void GetEstSampleRunTimeFromDevices(out double totaltime, out bool IsNoLimit);

        /// <summary>
        /// Get the estimated method run time from xml file.
        /// </summary>
        /// <param name="sMethodPath">method path</param>
        /// <returns>methodTime - Estimated method run time.</returns>
        double GetEstSampleRunTimeFromMethod(string sMethodPath, out bool IsNoLimit);

        /// <summary>
        /// Get the estimated method run time from setpoitn list.
        /// </summary>
        /// <returns>totaltime - Estimated method run time.</returns>
        double GetEstSampleRunTimeFromSetpoints(Object[] setPointList, out bool IsNoLimit);
    }
    #endregion

    #region ITimeItem

    /// <summary>
    /// Time item namely the device or columns specific setpoint time.
    /// </summary>
    [ComVisible(false)]
    internal interface ITimeItem 
    {
        // The unique id of setpoint device.
        string DeviceID { get; set; }

        // Stop time.
        double StopTime { get; set; }

        // Post time
        double PostTime { get; set; }

        // use master time.
        int UseMasterTime { get; set; }

        // injector mode.
        int InjectMode { get; set; }

        // injector
        double Overlap { get; set; }

        // device or column specific run time.
        double ModeTime { get; set; }

        // calculated Device or column  run time.
        double CalculatedTime { get; set; }
    }
    #endregion
}
