/*
 * Holds the constants the sample run pane shares: XML file, node and XPath names, default worklist
 * values, file-dialog filter pieces, regular expressions, command strings and image names, plus
 * two small enums. Nothing here runs, and every value is a compile-time const, so its text is
 * copied into each caller when compiled and a change takes effect only once those callers are
 * rebuilt.
 */
using System;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane
{
    /// <summary>
    /// There are four kinds of pane information. With no explicit values, SampleInfo is 0 and
    /// WorklistInfo is 3, so reordering the members changes any number stored from them.
    /// </summary>
    public enum InfoType
    {
        SampleInfo,
        RunExecInfo,
        ShowHideInfo,
        WorklistInfo
    }

    public enum CustomColumnSubtype
    {
        CustomColumnNormal,
        CustomColumnFileFolderBrowser
    }

    /// <summary>
    /// The class stores the global constants to be used in the namespace
    /// </summary>
    internal static class GlobalConstants
    {
        #region tracekey

        public const string TRACEKEY = "SampleRunPane";

        #endregion

        #region column name 
        public const string ColumnParamDisplayName = "Parameter Name";
        public const string ColumnValue = "Parameter Value";
        public const string ColumnName = "Name";

        /// <summary>
        /// Device Column
        /// </summary>
        public const string DeviceColumn = "DeviceColumn";

        #endregion

        #region constants

        public const string SYSTEM = "SYSTEM";
        public const string RUNEXEC = "RUNEXEC";
        public const string CUSTOM = "CUSTOM";
        public const string USER = "USER";
        public const string COMMAND_RUN_SAMPLE = "RunSample";
        public const string COMMAND_STOP_SAMPLE = "StopSample";
        public const string RUNEXECFILENAME = "RunExecInfo.xml";
        public const string SAMPLEINFOFILENAME = "SampleInfo.xml";
        public const string SHOWHIDEFILENAME = "ShowHideInfo.xml";
        public const string WKLSCOL_SCHEMAFILE = "wklst_column.xsd";
        /// <summary>
        /// A leading // in XPath selects matching elements at any depth, so "//Field" finds every
        /// Field element, not only children of the root.
        /// </summary>
        public const string WKLSTCOLUMNS_NODE = "//WklstColumns";
        public const string EVENTTYPE_XPATH = "//EventType";
        public const string EVENTMSG_XPATH = "//EventMsg";
        public const string NAMENODEXPATH = "//Name";
        public const string FIELD_XPATH = "//Field";

        /// <summary>
        /// Maximum size of a custom header
        /// </summary>
        public const int MAX_COL_HDR_SIZE = 64;

        /// <summary>
        /// Maximum size of the column values in custom columns.
        /// </summary>
        public const int MAX_CUSTOM_COL_VAL_LIMIT = 5000;

        /// <summary>
        /// These are bare element names for building or matching single nodes. NameNode and
        /// FieldNode hold the same words that NAMENODEXPATH and FIELD_XPATH search for, without the
        /// // prefix.
        /// </summary>
        public const string NameNode = "Name";

        public const string DisplayNameNode = "DisplayName";

        public const string ValueNode = "Value";

        public const string DataTypeNode = "DataType";

        public const string UnitsNode = "Units";

        public const string FieldTypeNode = "FieldType";

        public const string FieldNode = "Field";

        public const string EXECUTION_INFO_NODE = "ExecutionInfo";

        public const string SAMPLE_INFO_NODE = "SampleInfo";

        public const string KEY = "Key";

        /// <summary>
        /// It has the same text as ValueNode but is a separate constant, so changing one leaves the
        /// other as it was.
        /// </summary>
        public const string VALUE = "Value";

        /// <summary>
        /// Default values for TELBEZO Devices' Dual Dispense
        /// </summary>
        public const string TELBEZO_PAL_DD = "446";

        public const int XCMD_VALIDATE_SAMPLEPOS = 1001;
        public const int XCMD_VALIDATE_INJVOL = 1002;

        public const string DATAFILEEXT = ".d";
        public const string XML_SERACH_STRING = "*.xml";
        public const string FILEBROWSETYPE = "File";
        public const string TRUE_VALUE = "True";
        public const string FALSE_VALUE = "False";
        public const string STRINGDATATYPE = "8";
        public const string NUMERICDATATYPE = "5";
        /// <summary>
        /// The value is kept as text so its four digits survive; parsed as a number it would become
        /// 1.
        /// </summary>
        public const string DEFAULT_SUFFIX_COUNTER = "0001";
        public const string USERDEFCOL = "User Defined Column";
        /// <summary>
        /// The value ends in a backslash, so a file name can be appended by plain concatenation
        /// with no extra separator.
        /// </summary>
        public const string DATA_DIR = "Data\\";
        /// <summary>
        /// These pieces are the separators of the FileDialog.Filter layout shown in
        /// ALLFILE_FILTER_STRING, where display text and wildcard are split by a pipe, as in "All
        /// Files(*.*)" followed by "*.*".
        /// </summary>
        public const string PIPE = "|";
        public const string STAR = "*";
        public const string LEFT_PARENTHESIS = "(";
        public const char SEMICOLON = ';';
        public const string STAR_DOT = "*.";
        public const string RIGHT_PARENTHESIS_PIPE = ")|";
        public const string ALLFILE_FILTER_STRING = "All Files(*.*)|*.*";
        public const string BACKSLASH = "\\";
        public const string DOT = ".";
        /// <summary>
        /// Matches any single character that is neither a digit nor a dot, such as the "a" in
        /// "1a2".
        /// </summary>
        public const string REGEX_NOTPOSITIVE_NUMERIC = "[^0-9.]";
        /// <summary>
        /// There are two alternatives: "^[.][0-9]+$" accepts text such as ".5", and the other
        /// accepts text ending in digits, such as "12.5" or "7".
        /// </summary>
        public const string REGEX_POSITIVE_NUMERIC = @"^[.][0-9]+$|[0-9]*[.]*[0-9]+$";
        public const string REGEX_TWODOT_NUMERIC = "[0-9]*[.][0-9]*[.][0-9]*";
        /// <summary>
        /// The doubled backslash becomes a single one at compile time, so the pattern is [^\d] and
        /// matches any one non-digit character.
        /// </summary>
        public const string REGEX_LAST_NUMBER = "[^\\d]";
        /// <summary>
        /// Accepts only word characters and spaces from start to end, and the * also lets an empty
        /// string match.
        /// </summary>
        public const string REGEXP_ALPHANUMERIC = @"^[\w ]*$";
        public const string OBJTYPE = "ObjType";
        public const string VARIANT = "VARIANT";

        /// <summary>
        /// The context/command action used by the sample pane to run sample
        /// </summary>
        public const string RUN_SAMPLE_CONTEXT_ACTION = "SampleRunPane.RunSample";

        /// <summary>
        /// The context/command action used by the sample pane to stop sample run
        /// </summary>
        public const string STOP_SAMPLE_CONTEXT_ACTION = "Console.Stop";

        /// <summary>
        ///  Default datafile name for manualrun/samplerun
        /// </summary>
        public const string DEFAULT_DATAFILE_NAME = "Sample.d";

        /// <summary>
        /// Every default is stored as text, so callers must parse it; for example, int.Parse on
        /// DEFAULT_INJ_VOL gives -1.
        /// </summary>
        public const string DEFAULT_SAMPLE_NAME = "Sample1";

        public const string DEFAULT_SAMPLE_POSITION = "Vial1";

        public const string DEFAULT_INJ_VOL = "-1";

        public const string DEFAULT_RUN_TYPE = "0";

        public const string DEFAULT_READYTIMEOUT = "2";

        public const string DEFAULT_AUTO_INCR = "true";

        public const string DEFAULT_OVERWRITE_DATAFILE = "true";

        public const string DEFAULT_EQUILIB_TIME = "0";

        public const string DEFAULT_DILUTION = "1";

        public const string DEFAULT_WEIGHT_PER_VOL = "0";

        public const string WKLSTFILE_FOLDER_BROWSE_COLUMN = "WklstFileFolderBrowserColumn";

        // Strings used in configuration parser
        public const string DESCRIPTION = "Description";

        public const string VALIDATION_PROGID = "ValidationProgID";

        public const string INPUT_PROGID = "InputProgId";

        public const string INPUT_MENUNAME = "InputMenuName";

        public const string FILE_SELECTION = "FileSelection";

        /// <summary>
        /// This value is lowercase, unlike the PascalCase names around it. XML names are
        /// case-sensitive, so it matches "type" and not "Type".
        /// </summary>
        public const string TYPE = "type";

        public const string CUSTHOME_PLACEHOLDER = "[CustomerHome]";

        public const string BASE_FOLDER = "BaseFolder";

        public const string EXTENSION = "Extension";

        public const string DESC = "desc";

        public const string INSTALLHOME_PLACEHOLDER = "[PicardHome]";

        public const string CONTROLTEXT = "ControlText";

        public const string PASSALLCELLSINCOLUMN = "PassAllCellsInColumn";

        /// <summary>
        /// This is a different truth text from TRUE_VALUE: here "1" is the value that counts, so
        /// "True" would not equal it.
        /// </summary>
        public const string OPERATE_ON_COL_TRUE_VALUE = "1";

        public const string PLATE_OR_VIAL = "PlateOrVial";

        public const string NONE = "None";

        public const string NO_OVERRIDE = "No Override";

        public const string DO_BALANCE = "Do Balance";

        public const string NO_BALANCE = "No Balance";

        public const string RUN_SAMPLE_SHORTCUT = "F5";

        public const string STOP_SAMPLE_SHORTCUT = "Shift+F5";

        public const string IMG_SAMPLE_RUN = "SampleRun.bmp";

        public const string IMG_SAMPLE_STOP = "SampleStop.bmp";

        public const string IMG_CONSOLE_SAMPLE_RUN="ConsoleSampleRun.bmp";

        public const string CE_AUTO_CONFIG_ID = "9";

        #endregion
    }
}
