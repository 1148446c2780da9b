/*
 * Constants shared by the script code: folder and file names, device type IDs and device names,
 * the script names RunScript dispatches on, and the option words and device commands of the
 * automation-interface script.
 */
namespace Agilent.MSAcquisition.SharedScripts
{
    class Globals
    {
        public const string METHOD_FOLDER = "Methods";
        public const string BIN_FOLDER = "Bin";
        public const string DEBUG_FOLDER = "Debug";
        public const string RELEASE_FOLDER = "Release";
        public const string TRACE_EXE = "tracecfg.exe";
        public const string BACK_SLASH = "\\";

        public const int LC1100_ISOPUMP_DD = 404;
        public const int LC1100_QUARTPUMP_DD = 405;
        public const int LC1100_BINARYPUMP_DD = 406;
        public const int MICRO_PUMP_DD = 428;
        public const int NANO_PUMP_DD = 436;
        public const int CTCPAL_TYPEID = 446;

        public const int WPS_TYPE_ID = 413;
        public const int MICRO_WPS_TYPE_ID = 435;

        // Script Name
        public const string SCRIPT_SENDMODULE = "SCP_SendModule";
        /// <summary>
        /// These values match the case labels in RunScript, which compares the script name
        /// case-sensitively.
        /// </summary>
        public const string SCRIPT_CTCRESET = "SCP_TELBEZOReset";
        public const string SCRIPT_PROCESSQUANTREPORT = "SCP_ProcessQuantReport";
        public const string SCRIPT_CLEARTRACE = "SCP_ClearTrace";
        public const string SCRIPT_TRACEONOFF = "SCP_TraceOnOff";
        public const string SCRIPT_PUMPSALLOFF = "SCP_PumpsAllOff";
        public const string SCRIPT_LOADIDLEMETHOD = "SCP_LoadIdleMethod";
        public const string SCRIPT_INSTRUMENTSTANDBY = "SCP_InstrumentStandby";
        public const string SCRIPT_AIA_MovePlate = "SCP_ALS_Automation_Interface";

        /// <summary>
        /// IN and OUT are compared case-insensitively with the automation-interface option. IN
        /// selects the In command and OUT the Out command, and SCP_SendModule passes the chosen
        /// command to the HiP sampler unchanged.
        /// </summary>
        public const string SCRIPT_AIA_MovePlate_In = "IN";
        public const string SCRIPT_AIA_MovePlate_Out = "OUT";
        public const string SCRIPT_AIA_MovePlate_In_Command = "MAMI:PLTE 1";
        public const string SCRIPT_AIA_MovePlate_Out_Command = "MAMI:PLTE 0";

        //script - ProcessQuantReport
        public const string ANALYZEREPORTBATCHFILE = "AnalyzeSampleAndReport.bat";

        #region DeviceName

        public const string ISOPUMP_DEVNAME = "ISOPUMP";
        public const string BINPUMP_DEVNAME = "BINPUMP";
        public const string QUATPUMP_DEVNAME = "QUATPUMP";
        public const string CAPPUMP_DEVNAME = "CAPPUMP";
        public const string NANOPUMP_DEVNAME = "NANOPUMP";
        /// <summary>
        /// Compared case-insensitively with each configured module's DevName to find the sampler
        /// that the automation-interface script addresses.
        /// </summary>
        public const string HIPALS_DEVNAME = "HiP-ALS";

        #endregion DeviceName
        #region
        /// <summary>
        /// These are the same two words RunScript accepts for SCP_TraceOnOff, also in any letter
        /// case.
        /// </summary>
        public const string TRACE_ON = "ON";
        public const string TRACE_OFF = "OFF";
        #endregion
    }
}
