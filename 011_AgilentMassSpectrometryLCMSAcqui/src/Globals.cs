/*
 * Collects the shared constants that the study wizards use: XML element names, XPath queries and
 * empty XML templates for study data, file filters and extensions, import mapping keys, worksheet
 * and column header texts, and relative paths to quant tools and scripts. Nothing here runs code
 * or holds changing state except ERROR_COLOR, a static Color initialised once before it is first
 * read. Several constants share one value under different names, so a comparison against either
 * name gives the same result. Templates and XPath constants are written to match each other, and
 * those pairs are noted where they occur.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SolveRia
{
    class Globals
    {
        /// <summary>
        /// All five trace keys hold the same value, so the import, acquisition, quant, worklist and
        /// worklist-only pages all trace under one key.
        /// </summary>
        public const string TRACEKEY_IMPORTWIZARDPAGE = "CoreWizardPages";
        public const string TRACEKEY_ACQUISITIONWIZARDPAGE = "CoreWizardPages";
        public const string TRACEKEY_QUANTWIZARDPAGE = "CoreWizardPages";
        public const string TRACEKEY_WORKLISTWIZARDPAGE = "CoreWizardPages";
        public const string TRACEKEY_WORKLISTONLYWIZARDPAGE = "CoreWizardPages";

        /// <summary>
        /// In these .NET custom date formats case matters: MM is the two-digit month, dd the
        /// two-digit day and yy the last two digits of the year, so "MMddyy" always yields six
        /// digits; "mm" would mean minutes instead.
        /// </summary>
        public const string DATE_FORMAT_MMDDYY = "MMddyy";
        /// <summary>
        /// Gives eight digits with the year first, so sorting these strings as text puts them in
        /// date order, which the MMddyy form does not.
        /// </summary>
        public const string DATE_FORMAT_YYYYMMDD = "yyyyMMdd";
        public const string AGTSTUDYSYS_STUDIES_DIR = "studies";

        // These constants are for constructing the study folder path.
        public const string STUDY_DATA_CATEGORY_STUDYINFO = "StudyInfo";
        public const string STUDYDATACATEGORY_COMPOUNDLIST = "StudyCompoundList";
        public const string STUDYDATACATEGORY_SAMPLELIST = "StudySampleList";
        public const string STUDYDATACATEGORY_ACQUISITION = "StudyAcquisition";
        public const string STUDYDATACATEGORY_WORKLISTINFO = "WorklistInfo";

        public const string FILE_EXTENSION_XML = ".xml";

        public const string TEXT_FILES = "*.txt";
        public const string CSV_FILES = "*.csv";
        public const string XML_FILES = "*.xml";
        /// <summary>
        /// The trailing "*" lets this one pattern match .xls, .xlsx and .xlsm names alike, so it
        /// overlaps with XLSM_FILES.
        /// </summary>
        public const string XLS_FILIES = "*.xls*";
        public const string XLSM_FILES = "*.xlsm";
        public const string WKL_FILES = "*.wkl";
        /// <summary>
        /// File dialog filters use the "label|pattern" form, where the text before the bar is shown
        /// and the text after it does the matching.
        /// </summary>
        public const string QUANT_METHOD_FILTER = "Quant Methods (*.xml)|*.xml";
        public const string TemplateFileFilter = "Template File (*.xlt)|*.xlt";
        /// <summary>
        /// Each extension comes in a lower-case and an upper-case form, so a case-sensitive
        /// comparison can accept either spelling.
        /// </summary>
        public const string IDS_STR_METHOD_EXT_L = ".m";
        public const string IDS_STR_METHOD_EXT_U = ".M";
        public const string IDS_STR_DATAFILE_EXT_L = ".d";
        public const string IDS_STR_DATAFILE_EXT_U = ".D";
        public const string IDS_STR_STUDYNAME_EXT_L = ".s";
        public const string IDS_STR_STUDYNAME_EXT_U = ".S";
        
        // For Importing the data
        public const string IDS_STR_DATA_DIR = "data\\";
        /// <summary>
        /// The first eight keys, Worksheet through MapColumnDefaultValue, pair one for one with the
        /// eight fields of ColumnMappingInfo, and MapCategory, InputColumn, ImportDataString and
        /// MapTo pair with the four fields of DataValueMappingInfo.
        /// </summary>
        public const string IMPORT_CONST_WORKSHEET = "Worksheet";
        public const string IMPORT_CONST_INPUTCOLUMN = "InputColumn";
        public const string IMPORT_CONST_MAPCOLUMNNAME = "MapColumnName";
        public const string IMPORT_CONST_MAPCOLUMNDISPLAYNAME = "MapColumnDisplayName";
        public const string IMPORT_CONST_MAPCOLUMNDATATYPE = "MapColumnDataType";
        public const string IMPORT_CONST_MAPCOLUMNUNITS = "MapColumnUnits";
        public const string IMPORT_CONST_MAPCOLUMNFIELDTYPE = "MapColumnFieldType";
        public const string IMPORT_CONST_MAPCOLUMNDEFAULTVALUE = "MapColumnDefaultValue";
        public const string IMPORT_CONST_MAPCATEGORY = "MapCategory";
        public const string IMPORT_CONST_IMPORTDATASTRING = "ImportDataString";
        public const string IMPORT_CONST_MAPTO = "MapTo";
        /// <summary>
        /// TABLE_NAME is the column that holds each table's name in the OLE DB schema table of
        /// tables; a workbook sheet shows up there as a table whose name ends in "$".
        /// </summary>
        public const string IMPORT_CONST_TABLE_NAME = "TABLE_NAME";
        /// <summary>
        /// Each worksheet has a plain and a single-quoted spelling, because a sheet name that
        /// contains a space is reported with quotes around it; checking both forms covers either
        /// report.
        /// </summary>
        public const string IMPORT_CONST_COMPOUNDLIST_WORKSHEET1= "Compound List$";
        public const string IMPORT_CONST_COMPOUNDLIST_WORKSHEET2 = "'Compound List$'";
        public const string IMPORT_CONST_SAMPLELIST_WORKSHEET1 = "Sample List$";
        public const string IMPORT_CONST_SAMPLELIST_WORKSHEET2 = "'Sample List$'";
        public const string IMPORT_DATAVALUE_SAMPLELIST_MAPCATEGORY = "SampleList";
        public const string IDS_AVAILABLE_PLATE_LIST = "AvailablePlateList";
        /// <summary>
        /// "None" is a literal word rather than an empty string, so an unassigned plate carries
        /// real text.
        /// </summary>
        public const string IDS_NO_PLATE_ASSIGNMENT = "None";

        // These constants are for Workflow Data.
        public const string NODENAME_FIELD = "Field";
        /// <summary>
        /// These are the child element names inside each Field node; the Name and Value pair is the
        /// same shape that the acquisition and worklist templates below use.
        /// </summary>
        public const string NODENAME_NAME = "Name";
        public const string NODENAME_DISPLAYNAME = "DisplayName";
        public const string NODENAME_VALUE = "Value";
        public const string NODENAME_DATATYPE = "DataType";
        public const string NODENAME_UNITS = "Units";
        public const string NODENAME_FIELDTYPE = "FieldType";
        public const string NODENAME_COMPOUND = "Compound";
        public const string NODENAME_SAMPLEINFO = "SampleInfo";
        public const string NODENAME_PLATENUMBER = "PlateNumber";
        public const string NODENAME_ISVIAL = "IsVial";
        public const string NODENAME_PLATENAME = "PlateName";

        /// <summary>
        /// These texts equal the Name values of the Fields in ACQUISITIONINFO_XML_STRING, and
        /// NODENAME_WORKLIST_PATH equals the one in WORKLISTINFO_XML_STRING, so renaming only one
        /// side makes them stop matching.
        /// </summary>
        public const string NODENAME_METHOD = "Method";
        /// <summary>
        /// "Method Path" and "Worklist Path" contain a space, which XML forbids in element names,
        /// so they can appear only as element text such as a Field's Name.
        /// </summary>
        public const string NODENAME_METHOD_PATH = "Method Path";
        public const string NODENAME_WORKLIST_PATH = "Worklist Path";
        public const string NODENAME_OVERRIDEAQUISITIONDWELLTIME_PATH = "OverrideAcquisitionDwellTime";
        public const string NODENAME_AQUISITIONDWELLTIME_PATH = "AcquisitionDwellTime";
        public const string NODENAME_MAXTRANSITIONPERCOMPOUNDINMETHOD_PATH = "MaxTransPerCmpdInMethod";
        public const string NODENAME_WORKLIST_FILE = "WorkListFile";

        public const string NODENAME_GENERATEDATAFILESINSTUDY = "GenerateDataFilesInStudy";
        public const string NODENAME_COPYMETHODINSTUDY = "CopyMethodsInStudy";
        public const string NODENAME_STUDYNAME1 = "StudyName1";
        public const string NODENAME_STUDYNAME2 = "StudyName2";
        public const string NODENAME_CUSTOMNAME1 = "CustomName1";
        public const string NODENAME_CUSTOMNAME2 = "CustomName2";
        public const string NODENAME_CUSTOMNAME3 = "CustomName3";
        public const string NODENAME_DATAFILE1 = "DataFile1";
        public const string NODENAME_DATAFILE2 = "DataFile2";
        public const string NODENAME_DATAFILE3 = "DataFile3";
        /// <summary>
        /// The stored key text is spelled "Seperator", so anything that looks the key up has to use
        /// that exact spelling.
        /// </summary>
        public const string NODENAME_USESEPERATORBETWEENNAMEITEMS = "UseSeperatorBetweenNameItems";
        public const string NODENAME_SEPERATOR = "Seperator";
        public const string NODENAME_STUDYFILEPATH = "StudyFilePath";
        public const string NODENAME_SUBMITTER = "Submitter";

        // this constant used in worklist only study for choose the data file
        public const string NODENAME_REFERENCEDATAFILE = "ReferenceDataFile";


        /// <summary>
        /// This has the same value as NodeNameQuantMethodTemplateFile, so either name finds the
        /// same node.
        /// </summary>
        public const string NODENAME_QUANTMETHODTEMPLATE = "QuantMethodTemplate";
        public const string NODENAME_REFERENCEDATAFILEBYCALIBRATIONLEVEL = "ReferenceDataFilebyCalibrationLevel";
        public const string NODENAME_CHECKEDQUANTMETHODGENERATION = "CheckedQuantMethodGeneration";
        public const string NODENAME_GENERATELIMSOUTPUT = "GenerateLIMSOutput";
        public const string NODENAME_IMPORTFILENAME = "ImportFileName";
        public const string NODENAME_IMPORTFILEPATH = "ImportFilePath";
        public const string NODENAME_MAPFILE = "MapFile";
        public const string NODENAME_MAPFILEPATH = "MapFilePath";

        public const string NodeNameQuantAutomation = "QuantAutomation";
        public const string NodeNameQuantMethodFilePath = "QuantMethodFilePath";
        public const string NodeNameQuantMethodFileName = "QuantMethodFileName";
        public const string NodeNameGenerateQuantReport = "GenerateQuantReport";
        public const string NodeNameQuantMethodTemplateFile = "QuantMethodTemplate";
        public const string NodeNameDefauiltPrinter = "DefaultPrinter";
        public const string NodeNamePublish = "Publish";
        public const string NodeNamePublishType = "PublishType";
        /// <summary>
        /// A leading "//" selects matching elements at any depth, so XPATH_FIELD finds Field nodes
        /// under both parameter roots at once, while the last two paths each restrict the search to
        /// one root.
        /// </summary>
        public const string XPATH_FIELD = "//Field";
        public const string XPATH_COMPOUNDLIST = "//CompoundList";
        public const string XPATH_SAMPLELIST = "//SampleList";
        public const string XPATH_SAMPLEINFO = "//SampleInfo";
        /// <summary>
        /// Matches only SampleInfo elements that are direct children of a SampleList, unlike
        /// XPATH_SAMPLEINFO, which matches them anywhere.
        /// </summary>
        public const string XPATH_SAMPLELIST_SAMPLEINFO = "//SampleList/SampleInfo";
        public const string XPATH_PLATEINFOLIST_PLATEINFO = "//PlateInfoList/PlateInfo";
        public const string XPATH_STUDYACQUISITIONPARAMETERS_FIELD = "//StudyAcquisitionParameters/Field";
        public const string XPATH_WORKLISTONLYPARAMTERS_FIELD = "//WorklistOnlyParameters/Field";


        /// <summary>
        /// Unlike the other templates this one has no XML declaration; its root is SampleInfo with
        /// a Version child.
        /// </summary>
        public const string SAMPLEIFNO_XML_STRING = "<SampleInfo><Version>1.0</Version></SampleInfo>";

        /// <summary>
        /// This is an empty acquisition template: five Field entries whose Name texts equal
        /// NODENAME_METHOD, NODENAME_METHOD_PATH and the dwell-time and transition names, each with
        /// an empty Value, all selectable with XPATH_STUDYACQUISITIONPARAMETERS_FIELD.
        /// </summary>
        public const string ACQUISITIONINFO_XML_STRING = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>"
                                                        + "<StudyAcquisitionParameters><Field><Name>Method</Name><Value></Value></Field>"
                                                        + "<Field><Name>Method Path</Name><Value></Value></Field>"
                                                        + "<Field><Name>OverrideAcquisitionDwellTime</Name><Value></Value></Field>"
                                                        + "<Field><Name>AcquisitionDwellTime</Name><Value></Value></Field>"
                                                        + "<Field><Name>MaxTransPerCmpdInMethod</Name><Value></Value></Field></StudyAcquisitionParameters>";

        /// <summary>
        /// Holds a single Field named like NODENAME_WORKLIST_PATH with an empty Value, selectable
        /// with XPATH_WORKLISTONLYPARAMTERS_FIELD.
        /// </summary>
        public const string WORKLISTINFO_XML_STRING = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>"
                                                        + "<WorklistOnlyParameters>"
                                                        + "<Field><Name>Worklist Path</Name><Value></Value></Field>"
                                                        + "</WorklistOnlyParameters>";

        /// <summary>
        /// In the map file the Compound and SampleList sections share the same ColumnMappings and
        /// DataValueMappings shape, so these four paths differ only in the section name and in
        /// which mapping list they select.
        /// </summary>
        public const string XPATH_COLUMNMAPPING = "//MapInfo/Compound/ColumnMappings/ColumnMapping";
        public const string XPATH_SAMPLE_COLUMNMAPPING = "//MapInfo/SampleList/ColumnMappings/ColumnMapping";
        public const string XPATH_COMPUNDDATAVALUEMAPPING = "//MapInfo/Compound/DataValueMappings/DataValueMapping";
        public const string XPATH_SAMPLEDATAVALUEMAPPING = "//MapInfo/SampleList/DataValueMappings/DataValueMapping";

        /// <summary>
        /// The root is empty and is the element that XPATH_COMPOUNDLIST selects; the sample list
        /// template below works the same way with XPATH_SAMPLELIST.
        /// </summary>
        public const string COMPOUNDLIST_XML_STRING = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>"+"<CompoundList></CompoundList>";

        public const string SAMPLELIST_XML_STRING =  "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>"+"<SampleList></SampleList>";

        // this two constants are for import profile connection string
        public const String CONNECTION_STRING_PART1 = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=";
        /// <summary>
        /// The full connection string is PART1 + workbook path + PART2, which gives "...Data
        /// Source=&lt;path&gt;;Extended Properties=...". The escaped quotes are needed because the
        /// property list contains its own semicolons; HDR=YES treats the first row as column names
        /// and IMEX=1 reads mixed-type columns as text.
        /// </summary>
        public const String CONNECTION_STRING_PART2 = ";Extended Properties=\"Excel 12.0;HDR=YES;IMEX=1;MAXSCANROWS=0\"";

        public const string STUDYTYPE_WORKLISTONLY = "WorklistOnly";
        public const string STUDYTYPE_PKWITHLIMS = "PKwithLIMS";
        public const string STUDYTYPE_PKWITHOUTLIMS = "PKwithoutLIMS";
        public const string STUDYTYPE_OPTIMIZERONLY = "OptimizerOnly";
        public const string STUDYTYPE_ADME = "ADME";
        public const string STUDYTYPE_WORKLISTIMPORT = "WorklistImport";
        public const string STUDYTYPE_WORKLISTQUANT = "WorklistQuant";

        // This file is required for PK with LIMS workflows to generate the LIMS Output
        // files when automatic quantitation is run.  In the case of a complex PK with LIMS
        // study, this file would either be one that was imported for a PK with LIMS study
        // from LIMS or will be generated if it has been configured that way.
        public const string PKLIMS_MAP_FILE_NAME = "Bioanalysis.xml";

        //Common Column Name for Sample List 
        public const string SAMPLEINFO_COLUMN_SAMPLE_ID = "Sample ID";
        public const string SAMPLEINFO_COLUMN_SAMPLE_NAME = "Sample Name";
        public const string SAMPLEINFO_COLUMN_RACK_CODE = "Rack Code";
        public const string SAMPLEINFO_COLUMN_RACK_POSITION = "Rack Position";
        public const string SAMPLEINFO_COLUMN_PLATE_CODE = "Plate Code";
        public const string SAMPLEINFO_COLUMN_PLATE_POSITION = "Plate Position";
        public const string SAMPLEINFO_COLUMN_SAMPLEPOSITION = "Sample Position";
        public const string SAMPLEINFO_COLUMN_METHOD = "Method";
        /// <summary>
        /// SAMPLEINFO_DATAFILE and SAMPLEINFO_COLUMN_DATA_FILE hold the same "Data File" text, as
        /// do the two Level Name constants, so either name matches the same header.
        /// </summary>
        public const string SAMPLEINFO_DATAFILE = "Data File";
        public const string SAMPLEINFO_LEVELNAME = "Level Name";
        public const string SAMPLEINFO_COLUMN_OVERRIDE_DA_METHOD = "Override DA Method";
        public const string SAMPLEINFO_COLUMN_DATA_FILE = "Data File";
        public const string SAMPLEINFO_COLUMN_SAMPLE_TYPE = "Sample Type";
        public const string SAMPLEINFO_COLUMN_METHOD_TYPE = "Method Type";
        public const string SAMPLEINFO_COLUMN_BALANE_OVERRIDE = "Balance Override";
        /// <summary>
        /// The header contains the micro sign U+00B5; a header typed with the Greek mu U+03BC looks
        /// identical but does not compare equal.
        /// </summary>
        public const string SAMPLEINFO_COLUMN_INJ_VOL = "Inj Vol (µl)";
        public const string SAMPLEINFO_COLUMN_EQUILIB_TIME = "Equilib Time (min)";
        public const string SAMPLEINFO_COLUMN_DILUTION = "Dilution";
        public const string SAMPLEINFO_COLUMN_WT_VOL = "Wt/Vol";
        /// <summary>
        /// Despite the constant's name, the header text here is "Comment", not "Description".
        /// </summary>
        public const string SAMPLEINFO_COLUMN_DESCRIPTION = "Comment";
        public const string SAMPLEINFO_COLUMN_BARCODE = "Barcode";
        public const string SAMPLEINFO_COLUMN_LEVEL_NAME = "Level Name";
        public const string SAMPLEINFO_COLUMN_SAMPLEGROUP = "SampleGroup";
        public const string SAMPLEINFO_COLUMN_SAMPLEINFORMATION = "SampleInformation";
        /// <summary>
        /// There are six reserved column names, which is the same count as
        /// WKL_RESERVED_COLUMN_COUNT.
        /// </summary>
        public const string SAMPLEINFO_COLUMN_RESERVED1 = "Reserved1";
        public const string SAMPLEINFO_COLUMN_RESERVED2 = "Reserved2";
        public const string SAMPLEINFO_COLUMN_RESERVED3 = "Reserved3";
        public const string SAMPLEINFO_COLUMN_RESERVED4 = "Reserved4";
        public const string SAMPLEINFO_COLUMN_RESERVED5 = "Reserved5";
        public const string SAMPLEINFO_COLUMN_RESERVED6 = "Reserved6";

        //the Id String for Sample File Name(DataFile) format generation for Comparison study
        public const string IDS_DATAFILE_BLANK_ID = "Blank";
        /// <summary>
        /// These display texts and the IDS_DATAFILE_*_ID1 short codes further down name the same
        /// seven naming items: blank, counter, custom name, two date styles, method name and sample
        /// name.
        /// </summary>
        public const string IDS_DATAFILE_COUNTER_ID = "Counter";
        public const string IDS_DATAFILE_CUSTOM_ID = "Custom Name";
        /// <summary>
        /// The two date items correspond to DATE_FORMAT_MMDDYY and DATE_FORMAT_YYYYMMDD, whose
        /// patterns match the text shown in the parentheses.
        /// </summary>
        public const string IDS_DATAFILE_DATE_ID = "Date (MMDDYY)";
        public const string IDS_DATAFILE_DATE_2_ID = "Date (YYYYMMDD)";
        public const string IDS_DATAFILE_METHODNAME_ID = "Method Name";
        public const string IDS_DATAFILE_SAMPLENAME_ID = "Sample Name";

        //Common Column Name for Compound List 
        public const string COMPOUND_NAME_COLUMN = "~peaknam";
        /// <summary>
        /// Both compound header texts begin with "~", and COMPOUND_CONC_COLUMN and
        /// IDS_ISTD_COLUMN_NAME share the value "~peakcon".
        /// </summary>
        public const string COMPOUND_CONC_COLUMN = "~peakcon";

        public const string IDS_STR_QUANTMETHOD_BY_INPUTFILE = "MethodByInputFile.txt";

        public const string IDS_STR_SCRIPT_INFO_FILE = "ScriptInfo.xml";
        public const string IDS_STR_HOME_KEY = "Home";

        //for quant automation execution 
        public const string IDS_STR_QUNT_HOME_REG = "SOFTWARE\\Agilent\\MassHunter\\Workstation\\Quant";

        /// <summary>
        /// These paths have no leading separator and are meant to be joined to a base folder. The
        /// registry path above carries no hive prefix, so the caller supplies the root key;
        /// verbatim @ strings keep a single backslash, just as the doubled "\\" does in the regular
        /// literals.
        /// </summary>
        public const string IDS_STR_QNTCONSOLE_EXE = @"bin\QuantConsole.exe";
        public const string IDS_STR_QNTRPTGNRTR_EXE = @"bin\QuantReportGenerator.exe";
        public const string IDS_STR_QNTMETHBYINPTFILE_SCRIPT = @"scripts\GenerateMethodByInputFile.quant.script";
        public const string IDS_STR_QNT_RSTGEN_SCRIPT = @"scripts\gen_quant_results.quant.script";
        public const string IDS_STR_LIMS_RPT_TEMPLATE = @"report_templates\Bioanalysis.xltx";
        /// <summary>
        /// Each *_NAME constant is the last segment of the matching path constant above, for code
        /// that needs only the file name.
        /// </summary>
        public const string IDS_STR_QNTMETHBYINPTFILE_SCRIPTNAME = "GenerateMethodByInputFile.quant.script";
        public const string IDS_STR_QNT_RSTGEN_SCRIPT_NAME = "gen_quant_results.quant.script";
        public const string IDS_STR_LIMS_RPT_TEMPLATE_NAME = "Bioanalysis.xltx";
        /// <summary>
        /// This is a single file name, "generated.quantmethod.xml", that ends in
        /// FILE_EXTENSION_XML.
        /// </summary>
        public const string StrGeneratedQuantMethodFile = "generated.quantmethod.xml";

        /// <summary>
        /// These are bracketed section tags for the quant input file; the comma is the value
        /// separator and the semicolon the calibration-level separator, the same character as
        /// SplitChar_Semicolon but stored as a string.
        /// </summary>
        public const string QUANT_INPUT_FILE_TAG_DATAFILE = "[DataFile]";
        public const string QUANT_INPUT_FILE_TAG_METHODFILE = "[MethodFile]";
        public const string QUANT_INPUT_FILE_TAG_COMPOUND = "[Compound]";
        public const string QUANT_INPUT_FILE_TAG_ISTD_CONC_UNIT = "mg/l";
        public const string QUANT_INPUT_FILE_VALUE_SEPARATOR_CHAR = ",";
        public const string QUANT_INPUT_FILE_CALIBLEVEL_SEPARATOR_CHAR = ";";

        /// <summary>
        /// The root starts empty and carries a Version attribute; XPath_QuantExecutuionInfoList
        /// selects that root, and StrQunatExecutionInfo is the singular element name.
        /// </summary>
        public const string ScriptInfoXMLSTring = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                                                + "<QuantExecutionInfoList Version=\"1.0\"></QuantExecutionInfoList>";

        public const string XPath_QuantExecutuionInfoList = "//QuantExecutionInfoList";

        public const string AGTPIC_WORKLISTUI_PROGID = "agtpicworklistui.WorklistUIControl";
        /// <summary>
        /// This count matches the six SAMPLEINFO_COLUMN_RESERVED constants, and WKL_ZEROWKLBATCHID
        /// fixes the batch id at zero.
        /// </summary>
        public const int WKL_RESERVED_COLUMN_COUNT = 6;
        public const int WKL_DEFAULT_COLUMN_WIDTH = 3000;
        public const int WKL_ZEROWKLBATCHID = 0;

        /// <summary>
        /// Color cannot be a const, so this is a static field instead. FromArgb with three
        /// arguments means red 255, green 192 and blue 192 with full opacity, which gives a light
        /// red.
        /// </summary>
        public static Color ERROR_COLOR = Color.FromArgb(255, 192, 192);

        /// <summary>
        /// Each wizard gets an empty root element for its stored input parameters; the XML
        /// declaration here uses lower-case "utf-8", and WizardAppStoreFileSeperator is a single
        /// underscore.
        /// </summary>
        public const string WorkListOnlyWizardAppStoreXMLString = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                                                                + "<WorklistOnlyWizardInputParameter></WorklistOnlyWizardInputParameter>";

        public const string AcquisitionWizardAppStoreXMLString = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                                                                + "<AcquisitionWizardInputParameter></AcquisitionWizardInputParameter>";

        public const string ImportWizardAppStoreXMLString = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                                                                + "<ImportWizardInputParameter></ImportWizardInputParameter>";

        public const string QuantitionWizardAppStoreXMLString = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                                                                + "<QuantitationWizardInputParameter></QuantitationWizardInputParameter>";

        public const string WorklistQuantWizardAppStoreXMLString = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                                                                + "<WorklistQuantWizardInputParameter></WorklistQuantWizardInputParameter>";

        public const string XPathWorklistOnlyWizardInputParameter = "\\WorklistOnlyWizardInputParameter";
        public const string XPathAcquisitionWizardInputParameter = "\\AcquisitionWizardInputParameter";
        public const string XPathImportWizardInputParameter = "\\ImportWizardInputParameter";
        public const string XPathQuantitionWizardInputParameter = "\\QuantitationWizardInputParameter";
        public const string XPathWorklistQuantWizardInputParameter = "\\WorklistQuantWizardInputParameter";
        public const string WizardAppStoreFileSeperator = "_";

        /// <summary>
        /// These are the dwell-time bounds and default; the default of 50 lies between the minimum
        /// of 1 and the maximum of 1000.
        /// </summary>
        public const int MaximumDwellTime = 1000;
        public const int MinimumDwellTime = 1;
        public const int DefaultDwellTime = 50;
        /// <summary>
        /// Transitions per compound run from 1 to 4, and the default of 1 equals the minimum.
        /// </summary>
        public const int MaximumTransitionsPerCompoundInMethod = 4;
        public const int MinimumTransitionsPerCompoundInMethod = 1;
        public const int DefaultTransitionsPerCompoundInMethod = 1;

        /// <summary>
        /// The compound MAPCOLUMN keys have no spaces, such as "CompoundName", while the COLUMN
        /// forms are spaced header texts, such as "Compound Name"; the two forms never compare
        /// equal.
        /// </summary>
        public const string COMPOUNDINFO_MAPCOLUMN_COMPOUNDNAME = "CompoundName";
        public const string COMPOUNDINFO_MAPCOLUMN_SAMPLEPOSITION = "SamplePosition";
        public const string COMPOUNDINFO_MAPCOLUMN_COMPOUNDGROUP = "CompoundGroup";
        public const string COMPOUNDINFO_MAPCOLUMN_NOMINALMASS = "NominalMass";
        public const string COMPOUNDINFO_MAPCOLUMN_FORMULA = "Formula";
        public const string COMPOUNDINFO_COLUMN_COMPOUNDFORMULA = "Compound Formula";
        public const string COMPOUNDINFO_COLUMN_COMPOUNDMASS = "Compound Mass";
        public const string COMPOUNDINFO_COLUMN_COMPOUNDGROUP = "Compound Group";
        public const string COMPOUNDINFO_COLUMN_SAMPLEPOSITION = "Sample Position";
        public const string COMPOUNDINFO_COLUMN_COMOUNDNAME = "Compound Name";

        /// <summary>
        /// Unlike the compound keys, each sample MAPCOLUMN text here equals its COLUMN counterpart,
        /// for example both quant reference constants are "Quant Reference Flag".
        /// </summary>
        public const string SAMPLEINFO_MAPCOLUMN_QUANTREFERENCEFLAG = "Quant Reference Flag";
        public const string SAMPLEINFO_MAPCOLUMN_SAMPLENAME = "Sample Name";
        public const string SAMPLEINFO_MAPCOLUMN_SAMPLETYPE = "Sample Type";
        public const string SAMPLEINFO_MAPCOLUMN_SAMPLEGROUP = "SampleGroup";
        public const string SAMPLEINFO_MAPCOLUMN_CONCENTRATION = "Concentration";
        public const string SAMPLEINFO_COLUMN_QUANTREFERENCEFLAG = "Quant Reference Flag";
        public const string SAMPLEINFO_COLUMN_CONCENTRATION = "Concentration";
        public const string SAMPLEINFO_COLUMN_SAMPLENAME = "Sample Name";
        public const string SAMPLEINFO_COLUMN_SAMPLETYPE = "Sample Type";
        public const string SAMPLEINFO_MAPCOLUMN_SAMPLEPOSITION = "Sample Position";

        public const string SAMPLEINFO_COLUMN_SAMPLETYPEVALUE_CALIBRATION = "Calibration";
        public const string SAMPLEINFO_COLUMN_SAMPLETYPEVALUE_QC = "QC";
        /// <summary>
        /// This is a single space, not an empty string, so String.IsNullOrEmpty returns false for
        /// it.
        /// </summary>
        public const string STRING_BLANK = " ";
        /// <summary>
        /// These are three accepted spellings of a set quant reference flag; a case-sensitive
        /// comparison needs these exact upper-case forms.
        /// </summary>
        public const string IDS_STRING_QUANTREFERENCEFLAG_X = "X";
        public const string IDS_STRING_QUANTREFERENCEFLAG_TRUE = "TRUE";
        public const string IDS_STRING_QUANTREFERENCEFLAG_YES = "YES";

        // High Throughput Order wizard changes
        //the Id String for study name format generation for Comparison study
        public const string IDS_STUDYNAME_BLANK_ID = "BLK";
        /// <summary>
        /// The codes BLK, CTM, DAT and DT2 also appear unchanged in the data file code set below,
        /// so a code on its own does not show which list it came from.
        /// </summary>
        public const string IDS_STUDYNAME_DATE_ID = "DAT";
        public const string IDS_STUDYNAME_DATE_2_ID = "DT2";
        public const string IDS_STUDYNAME_CUSTOM_ID = "CTM";

        //the Id String for Sample File Name(DataFile) format generation for Comparison study
        public const string IDS_DATAFILE_BLANK_ID1 = "BLK";
        /// <summary>
        /// The data file codes vary in length, from three to seven letters, so they cannot be cut
        /// apart by a fixed width.
        /// </summary>
        public const string IDS_DATAFILE_COUNTER_ID1 = "CNTR";
        public const string IDS_DATAFILE_CUSTOM_ID1 = "CTM";
        public const string IDS_DATAFILE_DATE_ID1 = "DAT";
        public const string IDS_DATAFILE_DATE_2_ID1 = "DT2";
        public const string IDS_DATAFILE_METHODNAME_ID1 = "MNAMEID";
        public const string IDS_DATAFILE_SAMPLENAME_ID1 = "SPLNAME";
        /// <summary>
        /// This is a char rather than a string, like the two SplitChar constants below.
        /// </summary>
        public const char SUBMITTER_SEPARATOR_CHAR = ':';

        /// <summary>
        /// The label texts are the import name with a trailing colon, and PLATE_NUMBER and
        /// PLATE_NAME equal NODENAME_PLATENUMBER and NODENAME_PLATENAME.
        /// </summary>
        public const string WORKLIST_IMPORT = "Import File";
        public const string WORKLIST_IMPORT_LABEL = "Import File:";
        public const string WORKLIST_IMPORTFILEPATH_LABEL = "Import File Path:";
        public const string PLATE_NUMBER = "PlateNumber";
        public const string PLATE_TYPE = "PlateType";
        public const string PLATE_NAME = "PlateName";
        /// <summary>
        /// Like IDS_STR_DATA_DIR, this ends in a backslash, so a file name can be appended without
        /// adding a separator.
        /// </summary>
        public const string WORKLIST_IMPORT_DIR = @"worklist_import\";
        public const string IDS_ISTD_COLUMN_NAME = "~peakcon";

        public const string IDS_STR_QUANTREPORTEXE_PATH = "Bin\\QuantReport.exe";
        public const string StrQuantReportTemplateDir = @"Report Templates\Quant\";
        /// <summary>
        /// StrDAMethodPathNameEquals already ends in the same "=" character as SplitChar_Equals.
        /// </summary>
        public const char SplitChar_Semicolon = ';';
        public const char SplitChar_Equals = '=';

        // for quant automation
        public const string STR_DEFAULT_STUDY_TIMEOUT = "DefaultStudyOperationTimeout";
        public const string StrQuantitation = "QUANTITATION";
        public const string StrStudyFolder = "StudyFolder";
        public const string StrOperationMessage = "OperationMessage";
        public const string StrQuantOperation = "Quant Operation";
        public const string StrQunatExecutionInfo = "QuantExecutionInfo";
        public const string StrQuantProgram = "QuantProgram";
        public const string StrSubOperationMessage = "SubOperationMessage";
        public const string StrGeneratingQuantResults = "Generating Quant results";
        public const string StrGeneratingQuantReport = "Generating Quant report";
        public const string StrScript = "script";
        public const string StrParameterList = "ParameterList";
        public const string StrParameter = "Parameter";
        /// <summary>
        /// StrName and StrValue hold the same texts as NODENAME_NAME and NODENAME_VALUE.
        /// </summary>
        public const string StrName = "Name";
        public const string StrValue = "Value";
        public const string StrDefineConstant = "DefineConstant";
        public const string StrDAMethodPathNameEquals = "DAMethodPathName=";

        public const string StrUser = "user";
        public const string StrPassword = "password";
        public const string StrPrinter = "Printer";
        public const string StrDefault = "Default";
        public const string StrPublish = "Publish";

        public const string StrTxtFileExtenssion = ".txt";

        // Additional Constants
        public const string StrOutputExcelFile = "OutputExcelFile";
        public const string StrBatchPath = "BatchPath";
        public const string StrBatchFile = "BatchFile";
        public const string StrOutputPath = "OutputPath";
        public const string StrReports = "Reports";
        public const string StrTemplate = "Template";
        public const string StrQuantResults = "QuantResults";
        /// <summary>
        /// This is a two-part suffix, and Path.GetExtension returns only ".bin" for such names, so
        /// matching the whole suffix needs an ends-with test on the full string.
        /// </summary>
        public const string StrQuantResultFileExtenssion = ".batch.bin";
    }
}
