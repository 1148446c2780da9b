/*
 * Shared constants for the acquisition console: relative folder and file names, XML templates and
 * XPaths for settings, command and menu identifiers, control names, image file names and default
 * font values, plus one reflection helper that creates an object from a type in an assembly file.
 * Apart from the mutable static DEF_FONT_COLOR, nothing here holds state. Several constants carry
 * identical text under different names, so changing one does not carry over to its twin.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.Remoting;
using System.IO;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition
{
  /// <summary>
  /// All members are static or const; no instance state exists.
  /// </summary>
  internal class Globals
    {

        #region CLR Methods

        /// <summary>
        /// Creates an object of the named type from an assembly file: Activator.CreateInstanceFrom
        /// loads the file and runs the type's public parameterless constructor, and a missing file,
        /// unknown type name or absent constructor throws to the caller.
        /// </summary>
        public static object CreateInstanceFrom(string assemblyFile, string typeName)
        {
            string assemblyPath = assemblyFile;
            if (!Path.IsPathRooted(assemblyPath))
            {
                // A relative file is resolved against the folder of the entry assembly, falling
                // back to the calling and then the executing assembly when there is no entry
                // assembly, so Foo.dll with the entry at C:\App\Console.exe becomes
                // C:\App\Foo.dll.
                string callingDir = Path.GetDirectoryName((Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly() ?? Assembly.GetExecutingAssembly()).Location);
                assemblyPath = Path.Combine(callingDir, assemblyPath);
            }

            // typeName must be the namespace-qualified name; the call returns an ObjectHandle,
            // which is unwrapped to the live object.
            ObjectHandle objHandle = Activator.CreateInstanceFrom(assemblyPath, typeName);
            //Unwrap() returns the "real" object that ObjectHandle encapsulates.
            return objHandle.Unwrap();
        }

        #endregion


        /// <summary>
        /// The directory which holds the Console
        /// </summary>
        public const string CONSOLEDIR = @"appstore\_default\Console\";
        /// <summary>
        /// setting file for Disk threshold
        /// </summary>
        public const string SETTINGSFILE = @"DiskSettings.xml";
        /// <summary>
        /// Template with empty OnlineSettings and OfflineSettings sections; ONLINESETTINGSNODE
        /// selects the first of these, and its Version text duplicates CUR_VER as a literal.
        /// </summary>
        public const string SETTINGXMLSCHEMA = @"<ApplicationSettings><Version>1.0</Version><OnlineSettings/><OfflineSettings/></ApplicationSettings>";
        /// <summary>
        /// Node which holds Online settings
        /// </summary>
        public const string ONLINESETTINGSNODE = "//ApplicationSettings/OnlineSettings";
       
        /// <summary>
        /// The two context names; TUNE_PANE_ID carries the same text as the Tune context.
        /// </summary>
        public const string AcquisitionContext = "Acquisition";
        public const string TuneConstext = "Tune";
        /// <summary>
        /// key
        /// </summary>
        public const string KEY = "Key";
        /// <summary>
        /// value
        /// </summary>
        public const string VALUE = "Value";
        /// <summary>
        /// Setting
        /// </summary>
        public const string SETTING = "Setting";
        /// <summary>
        /// Drive Name
        /// </summary>
        public const string DISKNAME = "DiskName";
        /// <summary>
        /// Threshold
        /// </summary>
        public const string THRESHOLD = "Threshold";

        /// <summary>
        /// Element name matching the root of SETTINGXMLSCHEMA and DEF_APP_SETTINGS_XML.
        /// </summary>
        public const string APP_SETTINGS_NODE_NAME = "ApplicationSettings";
        public const string LOCK_PANES = "LockPanes";
        public const string LOCKED_MODE = "LockedMode";

        public const string LAST_CONTEXT = "LastContext";
        public const string LAST_LAYOUT = "LastLayout";
        /// <summary>
        /// DEF_LAYOUT_FILE repeats the .lyt extension as a literal, so changing LAYOUT_EXT leaves
        /// it unchanged.
        /// </summary>
        public const string SYS_LAYOUT = "(sys)";
        public const string LAYOUT_EXT = ".lyt";


        /// <summary>
        /// Color cannot be const, so this is a plain static field; any assignment changes the
        /// default for every reader in the process.
        /// </summary>
        public static Color DEF_FONT_COLOR = Color.White;
        /// <summary>
        /// Relative paths with backslashes and no leading separator, so they need a base folder to
        /// be combined onto; PATH_CONFIGXMLPATH, CUSTOM_MENU_PATH and CONFIG_SYSTEM_DIR share the
        /// Configuration\System prefix as separate literals.
        /// </summary>
        public const string PATH_CONFIGXMLPATH= "Configuration\\System\\Console\\console_config.xml";
        public const string DEFAULT_CONTEXT_APPSTORE_FILE = "DefaultContext.xml";
        /// <summary>
        /// Ends with a backslash, as does CONSOLEDIR, which repeats this prefix, so a file name can
        /// be appended by plain concatenation.
        /// </summary>
        public const string APPSTORE_DEFAULT_PATH = @"appstore\_default\";
        public const string APP_SETTINGS_FILE = "AppSettings.xml";

        public const string CONFIG_SYSTEM_DIR = "Configuration\\System";
        public const string CONTEXT_FILE = "contexts.xml";
        public const string CONTEXT_DIR = "Contexts";
        public const string CUSTOM_MENU_PATH = "Configuration\\System\\Console\\CustomMenus";
        public const string CUSTOM_MENU_XSD = "CustomMenu.xsd";
        public const string XML_EXT = ".xml";

        public const string VERSION = "Version";
        public const string CUR_VER = "1.0";
        /// <summary>
        /// Same root and Version as SETTINGXMLSCHEMA but without the online and offline sections;
        /// both embed 1.0 literally rather than using CUR_VER.
        /// </summary>
        public const string DEF_APP_SETTINGS_XML = "<ApplicationSettings><Version>1.0</Version></ApplicationSettings>";
        /// <summary>
        /// Same 1024^3 bytes-per-gigabyte divisor as the private copy in DiskSettings; the two are
        /// independent literals.
        /// </summary>
        public const double GBCONVERSIONCONST = 1073741824;
        /// <summary>
        /// Both match the Win32 values of the same names: 8 selects size-change notifications for a
        /// directory change watch, and -1 is the infinite wait timeout.
        /// </summary>
        public const int FILE_NOTIFY_CHANGE_SIZE = 8;
        public const int INFINITE = -1;
        
        /// <summary>
        /// Command identifiers are an area name, a dot and a control or feature name, for example
        /// Console plus tsBtnSaveLayout; the Tools entries follow the same pattern.
        /// </summary>
        public const string COMMAND_LOCKED_MODE = "Console.LockedMode";
        public const string COMMAND_SAMPLERUN_PANE = "Console.SampleRunPane";
        public const string COMMAND_METHOD_PANE = "Console.MethodPane";
        public const string COMMAND_WORKLIST_PANE = "Console.WorklistPane";
        public const string COMMAND_CHROMATOGRAM_PANE = "Console.ChromatogramPane";
        public const string COMMAND_SPECTRUM_PANE = "Console.SpectrumPane";
        public const string COMMAND_ISP_PANE = "Console.InstrStatusPane";
        public const string COMMAND_ACTUALS_PANE = "Console.ActualsPane";
        public const string COMMAND_SAVE_LAYOUT = "Console.tsBtnSaveLayout";
        public const string COMMAND_CONTEXT_COMBO = "Console.comboContext";
        public const string COMMAND_LAYOUT_COMBO = "Console.comboLayout";
        public const string COMMAND_DDLMETHOD_COMBO = "Console.ddlMethod";
        public const string COMMAND_DDLWORKLIST_COMBO = "Console.ddlWorklist";
        public const string COMMAND_METHOD_REPORT = "Console.MethodReport";
        public const string COMMAND_WORKLIST_REPORT = "Console.WorklistReport";
        public const string COMMAND_RTP_REPORT = "Console.RTPReport";
        public const string COMMAND_COLUMN_SETUP = "Tools.ColumnSetup";
        public const string COMMAND_SOFT_CONFIG = "Tools.SoftConfigUI";

        public const string TRUE_VALUE = "TRUE";

        public const string METHOD_SOURCEID = "Method";
        public const string PRETREATMENT_SOURCEID = "Pretreatment";

        /// <summary>
        /// Descendant XPaths that match an element of that name at any depth; EVENTMSG_XPATH
        /// targets EventMsg while EVENT_MESSAGE names EventMessage, so they do not address the same
        /// element.
        /// </summary>
        public const string EVENTTYPE_XPATH = "//EventType";
        public const string EVENTMSG_XPATH = "//EventMsg";
        /// <summary>
        /// Same text as CONFIG_SYSTEM_DIR; CORE_PANELIST_XML includes a Core subfolder, while
        /// APP_PANELIST_XML is a bare file name.
        /// </summary>
        public const string CONFIG_SYSTEM_FOLDER = "Configuration\\System";
        public const string CORE_PANELIST_XML = "Core\\Core_Panelist.xml";
        public const string APP_PANELIST_XML = "App_Panelist.xml";

        /// <summary>
        /// EXE name of the Logbook viewer
        /// </summary>
        public const string LOGBOOK_VIEWER_EXE = "SystemLogbookViewer.exe";
        /// <summary>
        /// EXE name of the Audit viewer
        /// </summary>
        public const string AUDITTRAIL_EXE = "AgtAuditTrailViewer.exe";
        
        /// <summary>
        /// Together these describe a 12-point bold Arial default font, paired with DEF_FONT_COLOR
        /// for its colour.
        /// </summary>
        public const string DEF_FONT_FAMILY = "Arial";
        public const int DEF_FONT_SIZE = 12;
        public const FontStyle DEF_FONT_STYLE= FontStyle.Bold;
        
        /// <summary>
        /// Same text as NO_PARENT further down.
        /// </summary>
        public const string NO_PARENT_MENU = "NoParent";
        public const string METHOD_PANE_ID = "MethodPane";
        public const string WORKLIST_PANE_ID = "WorklistPane";
        public const string TUNE_PANE_ID = "Tune";
        public const string DEF_LAYOUT_FILE = "Default.lyt";

        public const string SPLASH_EXT = ".splash";
        public const string UNDERSCORE = "_";
        /// <summary>
        /// application configuration extension
        /// </summary>
        public const string APP_CONFIG_EXTN = ".appconfig";
        public const int END_MENU_STARTS_ON = 1000;

        /// <summary>
        /// Menu item keys in groups: each head (FILE, TOOL, VIEW, HELP) is followed by the keys of
        /// its items, with numbered separator keys between them.
        /// </summary>
        public const string FILE = "File";
        public const string SAVELAYOUT = "SaveLayout";
        public const string SAVEASLAYOUT = "SaveAsLayout";
        public const string LOADLAYOUT = "LoadLayout";
        public const string FILESEPARATOR1 = "FileSeparator1";
        public const string PRINT = "Print";
        public const string FILESEPARATOR2 = "FileSeparator2";
        public const string RTPREPORT = "RTPReport";
        public const string FILESEPARATOR3 = "FileSeparator3";
        public const string LOCKSESSION = "LockSession";
        public const string EXIT = "Exit";
        public const string TOOL = "Tool";
        public const string SYSTEM_LOGBOOK = "SystemLogbook";
        public const string AUDIT_TRAIL = "AuditTrail";
        public const string TOOLSEPARATOR1 = "ToolSeparator1";
        public const string VIEW = "View";
        public const string LOCKPANE = "LockPane";
        public const string STATUS_BAR = "StatusBar";
        public const string VIEWSEPARATOR1 = "ViewSeprator1";
        public const string HELP = "Help";
        public const string CONTENTS = "Contents";
        public const string INDEX = "Index";
        public const string SEARCH = "Search";
        public const string HELPSEPARATOR1 = "HelpSeparator1";
        public const string ABOUT = "About";

        /// <summary>
        /// Same text as LOCKED_MODE_BTN below.
        /// </summary>
        public const string LOCKEDMODE_BUTTON = "tsBtnLockedMode";
        
        public const string NO_PARENT = "NoParent";
        public const string NO_EVENT_MESSAGES = "NoEventMessages";
        public const string CONSOLE = "Console";
        
        /// <summary>
        /// Constant denoting MethodEditor
        /// </summary>
        public const string OFFLINE_METHOD_EDITOR = "OfflineMethodEditor";
       /// <summary>
        /// Constant denoting Worklist
        /// </summary>
        public const string WORKLIST_EDITOR = "WklstEditor";
        
        public const string METHOD_INFO_LABEL = "lblMethodInfo";
        public const string WORKLIST_INFO_LABEL = "lblWorklistInfo";
        public const string DISK_INFO_LABEL = "lblDiskInfo";
        
        /// <summary>
        /// EVENT_TYPE has the same element name that EVENTTYPE_XPATH searches for.
        /// </summary>
        public const string EVENT_TYPE = "EventType";
        public const string EVENT_MESSAGE = "EventMessage";
        
        /// <summary>
        /// EventType send after acceptance of worklist
        /// receiving by UCC from the Worklist editor
        /// </summary>
        public const string ON_LOADED_WORKLIST_CHANGE_EVENT = "OnLoadedWorklistChange";
        public const string EVENT_PARAM1 = "EventParam1";
        
        /// <summary>
        /// This block repeats the text of SAVELAYOUT, SAVEASLAYOUT, LOADLAYOUT, RTPREPORT,
        /// CONTENTS, INDEX, SEARCH, ABOUT, SYSTEM_LOGBOOK and EXIT under other names, so both sets
        /// have to change together.
        /// </summary>
        public const string SAVE_LAYOUT = "SaveLayout";
        public const string SAVEAS_LAYOUT = "SaveAsLayout";
        public const string LOAD_LAYOUT = "LoadLayout";
        public const string RTP_REPORT ="RTPReport";
        public const string CONTENTS_MENU = "Contents";
        public const string INDEX_MENU = "Index";
        public const string SEARCH_MENU = "Search";
        public const string ABOUT_MENU = "About";
        public const string SYSTEM_LOGBOOK_MENU = "SystemLogbook";
        public const string EXIT_MENU = "Exit";
        public const string LOCKED_MODE_BTN = "tsBtnLockedMode";
        /// <summary>
        /// Slash-prefixed switches; PARAM_NO_EVENT_MESSAGES is NO_EVENT_MESSAGES with a leading
        /// slash.
        /// </summary>
        public const string READONLY = "/ReadOnly";
        
        public const string PARAM_NO_EVENT_MESSAGES = "/NoEventMessages";
        /// <summary>
        /// Bitmap file names carry no folder, so a base path has to be combined with them before
        /// loading.
        /// </summary>
        public const string IMG_SAVE_LAYOUT = "ConsoleSaveLayout.bmp";
        public const string IMG_LOCKED_MODE = "ConsoleLockedMode.bmp";
        public const string IMG_UNLOCKED_MODE = "ConsoleUnlockedMode.bmp";
        
        public const string IMG_CONSOLE_VIEW_LOGBOOK = "ViewLogbook.bmp";

    }
}
