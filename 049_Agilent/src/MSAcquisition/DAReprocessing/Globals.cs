/*
 * Holds the constants shared by the reprocessing utility: a registry key and its value names,
 * folder and file names, file-dialog filters, the XML pieces for the worklist pane settings file,
 * an XPath and a help ID.
 */
namespace Agilent.MSAcquisition.DAReprocessing
{
    class Globals
    {
        /// <summary>
        /// Verbatim string, so each backslash is a literal path separator.
        /// </summary>
        public const string AGTPIC_VERSION_REGISTRY_KEY     = @"SOFTWARE\Agilent\MassHunter\Workstation\Acq\Version";
        public const string AGTPIC_RELEASE_NAME             = "Release Name";
        public const string AGTPIC_RELEASE                  = "Release";
        /// <summary>
        /// Relative folder path with a subfolder; the backslash stays literal because of the
        /// verbatim string.
        /// </summary>
        public const string AGTPIC_WORKLIST_TEMPLATE_FOLDERNAME = @"Worklist Templates\DAReprocessing";
        public const string AGTPIC_WORKLIST_FOLDERNAME      = "Worklists";
        public const string AGTPIC_WORKLISTUI_PROGID        = @"agtpicworklistui.WorklistUIControl";
        public const string AGTPIC_LOGBOOK_VIEWER_EXE       = @"SystemLogbookViewer.exe";
        public const string AGTPIC_BUILD_VERSION_FILE       = @"Offline Utilities Version.txt";
        

        //Properties for Selection of Template filenames
        public const string DAREPROCESSING_DEFAULT_TEMPLATE = "DAReprocessing_default";
        /// <summary>
        /// File-dialog filter in "description|pattern" form; the text before the bar is what the
        /// user sees.
        /// </summary>
        public const string DAREPROCESSING_WKLST_FILTER = "Worklist Files (*.wkl) |*.wkl";
        public const string DAREPROCESSING_WKLST_DEFAULT_EXTENSION = "wkl";

        //Worklist Pane Settings
        public const string DAOFFLINEDIR                = @"appstore\_default\DAReprocessor\";
        /// <summary>
        /// XPath to the root element of the settings document; it matches the root element that
        /// SETTINGXML creates.
        /// </summary>
        public const string OFFLINESETTINGSNODE         = @"//ApplicationSettings";
        public const string SETTINGSFILE                = @"WorklistPaneSettings.xml";
        /// <summary>
        /// Starting document for a new settings file, with a root element and a Version child of
        /// 1.0.
        /// </summary>
        public const string SETTINGXML                  = @"<ApplicationSettings><Version>1.0</Version></ApplicationSettings>";
        /// <summary>
        /// Element names used for the key/value settings stored under the root.
        /// </summary>
        public const string KEY                         = @"Key";
        public const string VALUE                       = @"Value";
        public const string SETTING                     = "Setting";
        public const string MRUWORKLISTS                = "MRUWorklists";
        /// <summary>
        /// Upper bound on the number of recent worklists kept, here 6.
        /// </summary>
        public const int    MRUWORKLISTSLIMIT           = 6;

        /// <summary>
        /// Same filter text and extension as the DAReprocessing pair above.
        /// </summary>
        public const string WKLST_FILTER                = @"Worklist Files (*.wkl) |*.wkl";
        public const string WKLST_DEFAULT_EXTENSION     = @"wkl";
        /// <summary>
        /// Ends with a backslash, so a file name can be appended directly.
        /// </summary>
        public const string AGTVOY_SYS_WORKLISTS_DIR    = @"Worklists\";

        //Constants to get control name from parent node
        public const string ControlNodeXPath            = @"//Pane/Control";

        // Help ID for the utility in .chm file
        public const string HELP_ID                     = "56151";        
    }
}
