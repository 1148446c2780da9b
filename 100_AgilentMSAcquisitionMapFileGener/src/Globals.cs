/*
 * Holds the shared constants of the map file generator. These include file dialog filters,
 * bracketed section tag strings, configuration file paths relative to the install root, registry
 * locations, XPath expressions, and element and attribute names for the map document, the worklist
 * columns file and the map configuration file. They also include display labels for tabs, field
 * types and compound fields. DataProvider joins WKLSCOLUMNSXML with the install root read through
 * CUSTOMERHOMEKEY and CUSTOMERHOME, and MapConfigRW does the same with MAP_CONFIG_XML. XML names
 * and XPaths match case-sensitively, so any value changed here must still match the files that are
 * read.
 */
using System;
using System.Drawing;
using System.Security.Policy;

namespace Agilent.MSAcquisition.MapFileGenerator
{
    internal static class Globals
    {
        //FileDialog Filters
        public const string MAPFILTER = "Map files (*.xml)|*.xml|Map files (*.csv)|*.csv|All files (*.*)|*.*";
        /// <summary>
        /// Filters alternate a description and a pattern, separated by vertical bars. The save
        /// filter leaves out the CSV entry that the open filter above offers, so saving only
        /// proposes XML map files.
        /// </summary>
        public const string MAPFILTER_SAVE = "Map files (*.xml)|*.xml|All files (*.*)|*.*";

        //Char constants
        public const char CHARSEPARATOR_COMMA = ',';
        /// <summary>
        /// Section tags are compared as literal strings. FILE_END_TAG below has no brackets, so
        /// code that matches it cannot assume the bracket form.
        /// </summary>
        public const string STATIC_MAPPING_TAG = "[Static Mapping]";
        public const string DYNAMIC_MAPPING_TAG = "[Dynamic Mapping]";
        public const string DATAVALUE_MAPPING_TAG = "[DataValue Mapping]";
        public const string SAMPLE_TABLE_TAG = "[Sample Table]";
        public const string BATCH_PARAMS_TAG = "[Batch Parameters]";
        public const string BATCH_START_TAG =  "[Batch Start]";
        public const string BATCH_END_TAG = "[Batch End]";
        public const string FILE_END_TAG = "File End";
        public const string COMMENT_TAG = "[Comment]";
        
        public const string FIRST_LINE_AS_COMMENT = "First_lines_as_comment";
        public const string COMMENT_CHAR = "Character_to_mark_as_comment";

        /// <summary>
        /// Both paths are relative to the install root returned by
        /// DataProvider.GetValueFromRegistry and are appended to it with Path.Combine; the doubled
        /// backslashes are escaped Windows path separators.
        /// </summary>
        public const string WKLSCOLUMNSXML = "configuration\\system\\default\\WklsColumns.xml";
        public const string MAP_CONFIG_XML = "configuration\\system\\default\\MapGen_Config.xml";
        /// <summary>
        /// GetHeaderNameOfSystemColumn uses these crosswise: when it matches on DisplayName it
        /// reads the sibling NAME_NODE, and when it matches on Name it reads DISPLAYNAME_NODE.
        /// </summary>
        public const string STATIC_COLUMN_DISPLAYNAME_XPATH = "//StaticColumn/DisplayName";
        public const string STATIC_COLUMN_NAME_XPATH = "//StaticColumn/Name";
        public const string NAME_NODE = "Name";
        public const string DISPLAYNAME_NODE = "DisplayName";
        
        public const string CUSTOM_COLUMN_XPATH = "//CustomColumn";
        public const string MASS_PARAM_XPATH = "//MassParam";
        /// <summary>
        /// This is the attribute spelling in lower camel case, distinct from the DisplayName
        /// element names here. Because XML names are case-sensitive, the two cannot be swapped.
        /// </summary>
        public const string DISPLAYNAME_ATTRIB = "displayName";
        /// <summary>
        /// These are subkey paths under HKEY_LOCAL_MACHINE, opened by GetValueFromRegistry.
        /// CUSTOMERHOME is the value name read from the first key to get the install root.
        /// </summary>
        public const string CUSTOMERHOMEKEY = @"SOFTWARE\Agilent\MassHunter";
        public const string CUSTOMERHOME = "CustomerHome";
        public const string PICARDHOMEKEY = @"SOFTWARE\Agilent\MassHunter\Workstation\Acq";
        public const string HOME = "Home";
        public const string TRACEKEY = "MapGen";
        public const string COMMAND_LINE_STANDARD = "/Standard";
        public const string COMMAND_LINE_ADME = "/ADME";

        // Comment char is put in front of comment line by default.
        public const string DEFAULT_COMMENT_CHAR = "//";

        /// <summary>
        /// Template for an empty map document: a MapInfo root holding Settings, plus SampleList and
        /// Compound sections that each contain empty ColumnMappings and DataValueMappings. The
        /// MapInfo XPaths further down address exactly these elements, so renaming an element here
        /// means changing them too.
        /// </summary>
        public const string DEFAULT_MAP_INFO_XML = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
        "<MapInfo><Settings></Settings><SampleList><ColumnMappings></ColumnMappings><DataValueMappings></DataValueMappings></SampleList>" +
        "<Compound><ColumnMappings></ColumnMappings><DataValueMappings></DataValueMappings></Compound></MapInfo>";

        /// <summary>
        /// The single ExampleImportPath element of this settings document is found by
        /// EXAMPLE_IMPORT_PATH_XPATH. That path has no leading slash, so it resolves from the
        /// document node down through the MapGenSettings root.
        /// </summary>
        public const string DEFAULT_MAP_GEN_SETTINGS = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<MapGenSettings><ExampleImportPath></ExampleImportPath></MapGenSettings>";
        public const string EXAMPLE_IMPORT_PATH_XPATH = "MapGenSettings/ExampleImportPath";
        public const int MAX_CAHRS_FOR_MAP_FILE_PATH = 50;
        public const string REPLACE_CHARS = "...";
        public const string DEFAULT_DATATYPE = "8";
        public const string DEFAULT_MAPFILE_NAME = "MapFile1.xml";
        public const string HELP_FILE_NAme = "acq.chm";
        public const string CORE_BUILD_NUM_FILE = "msacq_buildnum.txt";
        public const string WORKLIST_IMPORT = "worklist_import";
        public const string APPSTORE = "appstore";
        /// <summary>
        /// Relative path that places the settings file inside the folder named by APPSTORE.
        /// </summary>
        public const string MAP_GEN_SETTINGS_FILE = "appstore\\MapGenSettings.xml";
        public const string CSV_WORKSHEET = "<CSV>";
        public const string TXT_WORKSHEET = "<TXT>";
        public const string XML_WORKSHEET = "<XML>";

        /// <summary>
        /// Absolute XPaths into a map document shaped like DEFAULT_MAP_INFO_XML.
        /// </summary>
        public const string SAMPLELIST_COLUMNMAPPINGS_XPATH = "//MapInfo/SampleList/ColumnMappings";
        public const string SAMPLELIST_DATAVALUEMAPPINGS_XPATH = "//MapInfo/SampleList/DataValueMappings";
        public const string COMPOUND_COLUMNMAPPINGS_XPATH = "//MapInfo/Compound/ColumnMappings";
        public const string COMPOUND_DATAVALUEMAPPINGS_XPATH = "//MapInfo/Compound/DataValueMappings";
        public const string SETTINGS_XPATH = "//MapInfo/Settings";
        public const string MAPINFO_XPATH = "//MapInfo";
        /// <summary>
        /// Relative XPaths that resolve only from a context node such as a SampleList or Compound
        /// element. They select the individual ColumnMapping and DataValueMapping entries inside
        /// their container elements.
        /// </summary>
        public const string COLUMNMAPPING_XPATH = "ColumnMappings/ColumnMapping";
        public const string DATAVALUEMAPPING_XPATH = "DataValueMappings/DataValueMapping";

        // Xml Node names
        public const string SETTINGS_NODE = "Settings";
        /// <summary>
        /// Child element names of a single mapping entry in the map document.
        /// </summary>
        public const string WORKSHEET_NODE = "Worksheet";
        public const string INPUTCOLUMN_NODE = "InputColumn";
        public const string MAPCOLUMNNAME_NODE = "MapColumnName";
        public const string MAPCOLUMN_DISPLAYNAME_NODE = "MapColumnDisplayName";
        public const string MAPCOLUMN_DATATYPE_NODE = "MapColumnDataType";
        public const string MAPCOLUMN_UNITS_NODE = "MapColumnUnits";
        public const string MAPCOLUMN_FIELDTYPE_NODE = "MapColumnFieldType";
        public const string MAPCOLUMN_DEFAULTVALUE_NODE = "MapColumnDefaultValue";
        public const string IMPORT_DATASTRING_NODE = "ImportDataString";
        public const string MAPTO_NODE = "MapTo";

        //Tab names
        public const string MAP_CATEGORY = "MapCategory";
        public const string COLUMN_CATEGORY = "ColumnMapping";
        public const string FIELD_TYPE = "FieldType";
        public const string MAP_COLUMN = "MapColumn";
        /// <summary>
        /// These tab names are returned by DataProvider.GetMapCategories. The compound tab text
        /// "CompoundList" differs from the COMPOUND value "Compound", so the two cannot be swapped.
        /// </summary>
        public const string SAMPLELIST_TAB = "SampleList";
        public const string COMPOUND_TAB = "CompoundList";
        public const string COMPOUND = "Compound";
        public const string DATAVALUE_MAPPING_TAB = "DataValueMapping";

        /// <summary>
        /// DataProvider.GetFieldTypes returns these labels in this order for DDS; Worklist takes
        /// only the first four.
        /// </summary>
        public const string SYSTEM_TYPE = "System";
        public const string USER_DEFINED_TYPE = "User Defined";
        public const string CUSTOM_PARAMETER_TYPE = "Custom Parameter";
        public const string MS_PARAMETER_TYPE = "MS Parameter";
        public const string PARTIAL_SAMPLE_INFO_TYPE = "Partial Sample Information";
        public const string STUDY_TYPE = "Study";

        // Constants related to compound lit groups
        public const string SAMPLE_POSITION = "Sample Position";
        /// <summary>
        /// DataProvider.GetCompoundMapValues returns these display labels. Each label has a
        /// counterpart with the same prefix and a _MAP suffix below, for example COMPOUND_MASS and
        /// COMPOUND_MASS_MAP ("NominalMass").
        /// </summary>
        public const string COMPOUND_NAME = "Compound Name";
        public const string COMPOUND_GROUP = "Compound Group";
        public const string COMPOUND_FORMULA = "Compound Formula";
        public const string COMPOUND_MASS = "Compound Mass";
        public const string ISTDFLAG = "ISTD Flag";

        public const string SAMPLE_POSITION_MAP = "SamplePosition";
        public const string COMPOUND_NAME_MAP = "CompoundName";
        public const string COMPOUND_GROUP_MAP = "CompoundGroup";
        public const string COMPOUND_FORMULA_MAP = "Formula";
        public const string COMPOUND_MASS_MAP = "NominalMass";
        public const string ISTDFLAG_MAP = "ISTDFlag";

        /// <summary>
        /// Declared static rather than const because Color is not a compile-time constant type.
        /// FromArgb with three components gives an opaque color with red 255 and green and blue
        /// 192.
        /// </summary>
        public static Color ERROR_COLOR = Color.FromArgb(255, 192, 192);

        //Study type Global constants
        public const string WORKLIST_STUDYTYPE = "Worklist";
        public const string DDS_STUDYTYPE = "DDS";
        public const string OPT_STUDYTYPE = "Optimizer Automation";

        // ADME constants
        // xml document constants
        public const string WORKSHEET = "Worksheet";
        /// <summary>
        /// Names used for the configuration XML. MapConfigRW reads the attributes name, colType,
        /// required, readOnly and supportSections, and the paths AVAILABLEMAPPINGS, COLUMN_XPATH,
        /// SUPPORTED_MAPPINGS and COLUMN_PROCESS_INFO_COL.
        /// </summary>
        public const string INPUTCOLUMN = "InputColumn";
        public const string MAPCATEGORY = "MapCategory";
        public const string MAPCOLUMN = "MapColumn";
        public const string DISPLAYNAME = "DisplayName";
        public const string DATATYPE = "DataType";
        public const string UNITS = "Units";
        public const string FIELDTYPE = "FieldType";
        public const string DEFAULTVALUE = "DefaultValue";
        public const string IMPORTDATASTRING = "ImportDataString";
        public const string MAPTO = "MapTo";
        /// <summary>
        /// Without leading slashes, this path matches from the document node only when
        /// Configurations is the root element, whereas STUDYTYPE_XPATH searches at any depth.
        /// </summary>
        public const string AVAILABLEMAPPINGS = "Configurations/AvailableMappings";
        public const string SUPPORT_SECTIONS = "supportSections";
        public const string COLUMN_XPATH = "SupportedColumns/Column";
        public const string NAME = "name";
        public const string COLTYPE = "colType";
        public const string STUDYTYPE_XPATH = "//Configurations/SupportedStudyTypes/StudyType";
        public const string SUPPORTED_MAPPINGS = "SupportedMappings/SupportedMapping";
        public const string COLUMN_PROCESS_INFO_COL = "ColumnProcessInfo/Column";
        public const string REQUIRED = "required";
        public const string READONLY = "readOnly";

        // custom columns
        public const string QUANT_REFERENCE_FLAG = "Quant Reference Flag";
        /// <summary>
        /// DataProvider.GetStudyColumns returns these two labels together.
        /// </summary>
        public const string CONCENTRATION = "Concentration";

        public const string ACQ_VERSION_REG_KEY = @"SOFTWARE\Agilent\MassHunter\Workstation\Acq\Version";
        public const string Version = "Version";
        public const string PLATFORM = "PLATFORM";
        public const string BUILD = "Build";
    }
}
