/*
 * Gathers the fixed strings and numbers shared by the data-analysis automation code: relative
 * folder and file names, file suffixes, registry-style key paths and value names, XPath queries,
 * and command-line argument templates with {0} placeholders. The class holds no state and no
 * methods, and every member is a compile-time constant. Related paths are written out separately
 * rather than derived from one another.
 */
namespace Agilent.MSAcquisition.DAAutomation
{
    internal class Globals
    {
        public const string TRACEKEY_DAAUTOMATION = "DAAutomation";

        /// <summary>
        /// Flags are stored as strings, following the "0"/"1" convention also used by
        /// TDA_DISABLE_VALUE, TDA_ENABLE_VALUE and TRUE_STR.
        /// </summary>
        public const string NOWKLSTAUTOMATION = "0";
        public const string WKLSTAUTOMATIONNODE = "WorklistAutomation";
        public const string COLUMNINPUTNODE = "ColumnInput";
        public const string PROGRAMEXECUTIONNODE = "ProgramExecution";
        public const string WKLSTCOLUMNNODE = "WklstColumns";
        public const string COLUMNNAME = "Name";
        public const string BACK_SLASH = "\\";
        public const string FRWD_SLASH = "//";
        public const string METHODDA = "MethodDA";
        /// <summary>
        /// A wildcard pattern that matches any name ending in .m, not a bare extension like
        /// EXT_XLS.
        /// </summary>
        public const string METHODEXT = "*.m";
        public const string DAMETHOD = "DAMethod";
        public const string INFOFILE = "info.xml";
        public const string REPROCESSING = "Reprocessing";
        public const string ASSEMBLYPATH = "AssemblyPath";
        public const string ACQDATA = "AcqData";
        /// <summary>
        /// Folder names are relative and use Windows backslash separators, so they only form a full
        /// path once joined to a base folder.
        /// </summary>
        public const string DIR_LOG = @"Log";
        public const string DIR_DAMETHOD_QUANT = @"DaMethod\Quant";
        public const string DIR_DAMETHOD_QUAL = @"DaMethod\Qual";

        public const string DIR_AUTOMATIONSTATUS = @"AutomationStatus";
        public const string DIR_QUANTRESULTS = @"QuantResults";
        public const string DIR_QUANTREPORTS = @"QuantReports";

        /// <summary>
        /// These combinations are spelled out literally: DIR_RESULTS_QUANT_QUANTRESULTS is
        /// DIR_RESULTS_QUANT, a backslash, then DIR_QUANTRESULTS, so renaming a folder means
        /// editing every constant that contains it.
        /// </summary>
        public const string DIR_RESULTS_QUANT = @"Results\Quant";
        public const string DIR_RESULTS_QUANT_QUANTRESULTS = @"Results\Quant\QuantResults";
        public const string DIR_RESULTS_QUANT_AUTOMATIONSTATUS = @"Results\Quant\AutomationStatus";

        public const string FILE_DAAUTOMATION_LOG = @"DAAutomation.txt";
        public const string FILE_QUANTMETHOD_XML = @"quantitative.quantmethod.xml";

        public const string FILE_QUALMETHOD_XML = @"qualitative.xml";
        /// <summary>
        /// Likewise written out by hand as DIR_DAMETHOD_QUAL, a backslash and FILE_QUALMETHOD_XML,
        /// so the three must be kept in step.
        /// </summary>
        public const string FILE_QUAL_DAMETHOD_XML = @"DaMethod\Qual\qualitative.xml";

        /// <summary>
        /// Each suffix includes its leading dot and has two parts, so appending
        /// EXT_QUANT_ANALYSIS_RESULT to a batch name B gives B.batch.bin.
        /// </summary>
        public const string EXT_QUANT_ANALYZE_STATUS = ".analyze.xml";
        public const string EXT_QUANT_ANALYSIS_RESULT = ".batch.bin";
        public const string EXT_QUANT_AUDIT_FILE = ".audit.xml";
        public const string EXT_QUANT_REPORT_STATUS = ".report.xml";

        public const string EXT_XLS = ".xls";

        #region Constants
        /// <summary>
        /// Key paths in registry subkey form; SOFTWARE and Software differ only in case, which
        /// Windows registry lookups ignore.
        /// </summary>
        public const string CUSTOMERHOMEKEY = @"SOFTWARE\Agilent\MassHunter";
        public const string CUSTOMERHOME = "CustomerHome";
        /// <summary>
        /// INSTALLHOMEKEY, ACQKEY and TDAKEY are separate constants holding the identical path, so
        /// editing one leaves the other two unchanged.
        /// </summary>
        public const string INSTALLHOMEKEY = @"Software\Agilent\MassHunter\WorkStation\Acq";
        public const string QUALKEY = @"Software\Agilent\MassHunter\WorkStation\Qual";
        public const string HOME = "Home";
        public const string AUTOMATIONHOME = "AutomationHome";
        public const string SETUP = "Setup";
        public const string QUALEXE = "QualAutomation.exe";
        public const string WKLST_COLUMN = @"Configuration\wklst_column";
        /// <summary>
        /// The NEW_ and OLD_ schema constants point to different relative folders, schemas\default
        /// and Schema\DaAutomation.
        /// </summary>
        public const string NEW_DAINFOSCHEMA = @"schemas\default\da_automation_info.xsd";
        public const string OLD_DAINFOSCHEMA = @"Schema\DaAutomation\info.xsd";
        public const string CUSTOMCOLUMNSCHEMA = @"schemas\default\wklst_column.xsd";
        public const string PROGREGKEY = "ProgramRegistryKeyValue";
        public const string PROGRAMPATH = "ProgramPath";
        public const string PROGPARAMS = "ProgramParameters";
        public const string TIMEOUT = "Timeout";
        public const string BIN = "Bin";
        public const string ACQKEY = @"Software\Agilent\MassHunter\WorkStation\Acq";
        /// <summary>
        /// Ends with a colon and a space so a list can be appended directly.
        /// </summary>
        public const string ERRORMESSAGE = "Data Analysis failed for following operations: ";
        public const string ERRORSTART = "ERROR START";
        public const string ERROREND = "ERROR END";
        public const string AGTPIC_AGILENT_MASSHUNTER_QUANT = @"SOFTWARE\Agilent\MassHunter\Workstation\Quant";
        public const string AGTPIC_HOME = @"Home";
        public const string STR_QUANT_BIN = @"bin";
        public const string STR_QUANTCONSOLE_EXE = @"QuantConsole.exe";
        /// <summary>
        /// 60 minutes × 60 seconds × 1000 = 3,600,000, so the value is in milliseconds.
        /// </summary>
        public const int DEFAULTTIMEOUT = 3600000; //(One hour)
        public const int ERROR_MAX_LEN = 1000;
        /// <summary>
        /// Equals the length of ERRORSTART: "ERROR START" is five letters, a space and five
        /// letters, 11 characters.
        /// </summary>
        public const int ERRORSTARTLEN = 11;

        public const int QUANT_ERR_COMPLIANCE_LOGIN_NOT_REQUIRED = 131074;
        public const int QUANT_ERR_COMPLIANCE_LOGIN_REQUIRED = 131075;
        public const int QUANT_ERR_COMPLIANCE_LOGIN_ERROR = 131076;

        #endregion Constants


        #region NewDataAnalysisAutomation

        // Constants in DAOperations.xml file
        // DA Operation names
        public const string DAOperation_Qual = @"Qual";
        public const string DAOperation_Quant = @"Quant";
        public const string DAOperation_TDA = @"TDAConversion";
        public const string MethodExecutionType_AcqOnly = @"Acquisition Only";

        public const string TDAKEY = @"Software\Agilent\MassHunter\WorkStation\Acq";
        public const string TDAHOME = @"TDAConversion";
        /// <summary>
        /// The two WHENTOEXECUTE values are exact text, with MethodBased written as one word.
        /// </summary>
        public const string WHENTOEXECUTE_ALWAYS = @"Always";
        public const string WHENTOEXECUTE_MB = @"MethodBased";
        public const string TDA_DISABLE_VALUE = @"0";
        public const string TDA_ENABLE_VALUE = @"1";

        /// <summary>
        /// Link and Copy are the two values defined here for the field named by FIELD_METHODOPTION.
        /// </summary>
        public const string METHODOPTION_LINK = @"Link";
        public const string METHODOPTION_COPY = @"Copy";
        public const string FIELD_METHODOPTION = @"MethodOption";
        public const string FIELD_CHANGETOMETHOD = @"ChangeToMethod";
        public const string FIELD_GENERATEREPORT = @"GenerateReport";
        public const string FIELD_TEMPLATEFILE = @"TemplateFile";
        public const string FIELD_PRINT = @"Print";
        public const string FIELD_PUBLISH = @"Publish";
        public const string FIELD_PUBLISHOPTION = @"PublishOption";
        /// <summary>
        /// True is represented as the string "1", not as a bool.
        /// </summary>
        public const string TRUE_STR = @"1";
        public const string DEFAULT_PRINTER = @"Default";

        public const string AUTOMATIONSTATUS_SUCCESS = "Success";
        /// <summary>
        /// A leading // makes the XPath select Status children of any SequenceAutomationStatus
        /// element at any depth, not only at the root.
        /// </summary>
        public const string XPATH_AUTOMATIONSTATUS =
                "//SequenceAutomationStatus/Status";

        public const string XPATH_AUTOMATIONSTATUS_ERRMSG =
             "//SequenceAutomationStatus/ErrorMessage";

        public const string QUANTAUTOMATION_SCRIPT_ANALYZESINGLESAMPLE =
             @"Scripts\Quant\Automation\AnalyzeSingleSample.automation.quant.script";
        public const string QUANTAUTOMATION_SCRIPT_REPORTSINGLESAMPLE =
            @"Scripts\Quant\Automation\ReportSingleSample.automation.quant.script";
        public const string DEFAULT_LOCALE = "en-US";
        public const string PATH_DAOPERATIONS = @"Configuration\DA_Operations";
        public const string XPATH_DAOP_NAME =
                    "//DAOperation/Name";

        /// <summary>
        /// MethodRW and MethodExecution each have their own AssemblyName and ClassName queries, so
        /// the two blocks can name different assemblies and classes.
        /// </summary>
        public const string XPATH_METHODRW =
                    "//DAOperation/MethodRW";

        public const string XPATH_DAOPRW_ASSEMBLYNAME =
                "//DAOperation/MethodRW/AssemblyName";

        public const string XPATH_DAOPRW_CLASSNAME =
                "//DAOperation/MethodRW/ClassName";

        public const string XPATH_METHODEXECUTION =
                "//DAOperation/MethodExecution";

        public const string XPATH_DAOPME_ASSEMBLYNAME =
                "//DAOperation/MethodExecution/AssemblyName";

        public const string XPATH_DAOPME_CLASSNAME =
                "//DAOperation/MethodExecution/ClassName";

        public const string XPATH_DAOPME_PROGRAMREGISTRYKEYVALUE =
                "//DAOperation/MethodExecution/ProgramRegistryKeyValue";

        public const string XPATH_DAOPME_ASSEMBLYPATH =
                "//DAOperation/MethodExecution/AssemblyPath";

        public const string XPATH_DAOPME_PARAMETERS =
                "//DAOperation/MethodExecution/Parameters";

        /// <summary>
        /// Timeout, Priority and Parameters are queried only under MethodExecution; MethodRW has
        /// just assembly and class queries.
        /// </summary>
        public const string XPATH_DAOPME_TIMEOUT =
                "//DAOperation/MethodExecution/Timeout";

        public const string XPATH_DAOPME_PRIORITY =
                "//DAOperation/MethodExecution/Priority";

        /// <summary>
        /// A single space; of the templates below, only the -DefineConstant ones put their value
        /// inside double quotes, while -script, -user and -password do not.
        /// </summary>
        public const string QUANT_PARAM_SEPERATOR = " ";
        /// <summary>
        /// Formatting with QUANTAUTOMATION_SCRIPT_ANALYZESINGLESAMPLE gives
        /// -script=Scripts\Quant\Automation\AnalyzeSingleSample.automation.quant.script.
        /// </summary>
        public const string QUANT_PARAM_SCRIPT = @"-script={0}";
        /// <summary>
        /// In a verbatim string a doubled quote is one quote, so formatting with S1.d gives
        /// -DefineConstant="DataFileName=S1.d".
        /// </summary>
        public const string QUANT_PARAM_DATAFILENAME = @"-DefineConstant=""DataFileName={0}""";
        public const string QUANT_PARAM_DATAPATHNAME = @"-DefineConstant=""DataPathName={0}""";
        public const string QUANT_PARAM_DAMETHODPATHNAME = @"-DefineConstant=""DAMethodPathName={0}""";
        public const string QUANT_PARAM_DAMETHODFILENAME = @"-DefineConstant=""DAMethodFileName={0}""";
        public const string QUANT_PARAM_DABATCHPATHNAME = @"-DefineConstant=""DABatchPathName={0}""";
        public const string QUANT_PARAM_DABATCHFILENAME = @"-DefineConstant=""DABatchFileName={0}""";
        public const string QUANT_PARAM_DAREPORTPATHFILENAME = @"-DefineConstant=""DAReportPathFileName={0}""";
        public const string QUANT_PARAM_OUTPUTEXCELFILE = @"-DefineConstant=""OutputExcelFile={0}""";
        public const string QUANT_PARAM_PRINTER = @"-DefineConstant=""Printer={0}""";
        public const string QUANT_PARAM_PUBLISH = @"-DefineConstant=""Publish={0}""";
        public const string QUANT_PARAM_USER = @"-DefineConstant=""User={0}""";
        public const string QUANT_PARAM_CODEX = @"-DefineConstant=""Password={0}""";
        public const string QUANT_PARAM_REASON = @"-DefineConstant=""Reason={0}""";
        /// <summary>
        /// These two use a bare -user= or -password= form without the -DefineConstant wrapper used
        /// by User and Password above.
        /// </summary>
        public const string QUANT_USER = @"-user={0}";
        public const string QUANT_CODEX = @"-password={0}";
        #endregion

    }
}
