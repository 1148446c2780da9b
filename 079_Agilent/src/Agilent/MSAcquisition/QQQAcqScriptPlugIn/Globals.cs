/*
 * Holds the shared string constants for the acquisition script plug-in. QuantScript builds the
 * QuantConsole command line from the QUANT_PARAM fragments. It uses the registry and path
 * constants to locate QuantConsole.exe, and the status file names and XPaths to read the run
 * result.
 */
namespace Agilent.MSAcquisition.QQQAcqScriptPlugIn
{
    class Globals
    {
        public const string SCP_MSDIVERTERVALVETOMS = "SCP_MSDiverterValveToMS";
        public const string SCP_MSDIVERTERVALVETOWASTE = "SCP_MSDiverterValveToWaste";
        public const string SCP_LCCONDITION = "SCP_LCCondition";
        public const string SCP_MSCALIBVALVEOFF = "SCP_MSCalibValveOff";
        public const string SCP_MSCALIBVALVEON = "SCP_MSCalibValveOn";
        public const string SCP_PUMPSALLANDMSCALIBVALVEOFF = "SCP_PumpsAllAndMSCalibValveOff";
        public const string SCP_OPT_WAIT = "SCP_Opt_Wait";
        public const string SCP_OPT_QUANTSCRIPT = "SCP_Opt_Quant";
        public const string TO_MS = "TOMS";
        public const string TO_WASTE = "TOWASTE";
        public const string NAMENODE = "Name";
        public const string DISPLAYNAMENODE = "DisplayName";
        public const string VALUENODE = "Value";
        public const string DATATYPENODE = "DataType";
        public const string UNITSNODE = "Units";
        public const string FILEDTYPENODE = "FieldType";
        public const string QQQ_DEVNAME = "MSQQQ";
        public const string ISOPUMP_DEVNAME = "ISOPUMP";
        public const string BINPUMP_DEVNAME = "BINPUMP";
        public const string QUATPUMP_DEVNAME = "QUATPUMP";
        public const string CAPPUMP_DEVNAME = "CAPPUMP";
        public const string LC = "LC";
        public const string METHODSFOLDER = "methods\\";
        /// <summary>
        /// This fragment has no leading space, so it must come first. Each later fragment begins
        /// with a space and is appended after the quoted script path.
        /// </summary>
        public const string QUANT_PARAM_SCRIPT = "-script=";
        public const string QUANT_PARAM_DATAPATHNAME = " -DefineConstant=\"DataPathName={0}\"";
        public const string QUANT_PARAM_OUTPUTEXCELFILE = " -DefineConstant=\"OutputExcelFile={0}\"";
        public const string DIR_AUTOMATIONSTATUS = "AutomationStatus";
        /// <summary>
        /// The file name is the data folder name without its extension plus this suffix. For
        /// example, "Run1.d" gives "Run1.analyze.xml" inside AutomationStatus.
        /// </summary>
        public const string EXT_QUANT_ANALYZE_STATUS = ".analyze.xml";
        public const string DIR_QUANTRESULTS = "QuantResults";
        public const string EXT_QUANT_ANALYSIS_RESULT = ".batch.bin";
        public const string EXT_QUANT_AUDIT_FILE = ".audit.xml";
        /// <summary>
        /// The Status text is compared with this value case-insensitively. Any other value raises
        /// an ApplicationException carrying the ErrorMessage text.
        /// </summary>
        public const string AUTOMATIONSTATUS_SUCCESS = "Success";
        public const string XPATH_AUTOMATIONSTATUS = "//SequenceAutomationStatus/Status";
        public const string XPATH_AUTOMATIONSTATUS_ERRMSG = "//SequenceAutomationStatus/ErrorMessage";
        /// <summary>
        /// This key is read under HKLM first, then under its Wow6432Node twin, then through the
        /// 64-bit registry view.
        /// </summary>
        public const string AGTPIC_AGILENT_MASSHUNTER_QUANT = @"SOFTWARE\Agilent\MassHunter\Workstation\Quant";
        public const string AGTPIC_HOME = "Home";
        public const string STR_ARCHER_BIN = @"bin";
        public const string STR_QUANT_EXE = "QuantConsole.exe";
        /// <summary>
        /// {0} is the first calibration position found in the worklist, or -1 when the worklist
        /// file is missing.
        /// </summary>
        public const string QUANT_PARAM_CALIBRATION = " -DefineConstant=\"CalibrationAt={0}\"";
    }
}
