#region Imports

using System;

#endregion Imports

namespace Agilent.MassSpectrometry.LCMSAcquisition.RalveRel
{
    /// <summary>
    /// Path and Location Globals
    /// </summary>
    internal class Globals
    {
        #region Settings

        /// <summary>
        /// Registry key path relative to a hive. The two value names below are read under this key.
        /// </summary>
        public const string AGTPIC_VERSION_REGISTRY_KEY = @"SOFTWARE\Agilent\MassHunter\Workstation\Acq\Version";
        public const string AGTPIC_RELEASE_NAME = "Release Name";
        public const string AGTPIC_RELEASE = "Release";

        #endregion

        #region Variables

        public const string WORKLIST_TEMPLATE_FOLDERNAME = "Worklist Templates";
        public const string AGTPIC_WORKLIST_FOLDERNAME = "Worklists";
        /// <summary>
        /// COM ProgID used to create the worklist UI control. It must match the registered name
        /// exactly.
        /// </summary>
        public const string AGTPIC_WORKLISTUI_PROGID = "agtpicworklistui.WorklistUIControl";
        public const string AGTPIC_LOGBOOK_VIEWER_EXE = "SystemLogbookViewer.exe";
        public const string AGTPIC_BUILD_VERSION_FILE = "Offline Utilities Version.txt";
        public const string Wklst_DEFAULT_TEMPLATE = "default";
        /// <summary>
        /// File dialog filter in "description|pattern" form. The text before the pipe is shown to
        /// the user, and the text after it is the match pattern.
        /// </summary>
        public const string WKLST_FILTER = @"Worklist Files (*.wkl) |*.wkl";
        /// <summary>
        /// Extension given without a leading dot, as the file dialog DefaultExt property takes it.
        /// </summary>
        public const string WKLST_DEFAULT_EXTENSION = "wkl";
        /// <summary>
        /// Relative path built from the template folder name, the default template name and a .wkt
        /// extension. Keep it in step with WORKLIST_TEMPLATE_FOLDERNAME and Wklst_DEFAULT_TEMPLATE.
        /// </summary>
        public const string WKLS_DEF_TEMPLATE = @"Worklist Templates\default.wkt";
        /// <summary>
        /// Element or attribute names used for each entry in the pane's XML settings. Changing them
        /// would stop existing settings files from being read.
        /// </summary>
        public const string KEY = @"Key";
        public const string VALUE = @"Value";
        public const string SETTING = @"Setting";
        /// <summary>
        /// Name under which the most recently used worklist list is stored in the settings.
        /// </summary>
        public const string MRUWORKLISTS = @"MRUWorklists";
        /// <summary>
        /// Identifier of the menu separator. It must be unique among the menu item identifiers.
        /// </summary>
        public const string MENUSEP = @"WorklistPane.menuSeparator";
        /// <summary>
        /// Path separator used when joining folder and file names by string concatenation.
        /// </summary>
        public const string BACKSLASH = "\\";
        /// <summary>
        /// Upper bound on the number of most recently used worklists kept. With 6, opening a
        /// seventh would be expected to drop the oldest entry.
        /// </summary>
        public const Int32 MRUWORKLISTSLIMIT = 6;

        /// <summary>
        /// XML File
        /// </summary>
        public const string ONLINESETTINGSNODE = "//ApplicationSettings/OnlineSettings";
        /// <summary>
        /// XPath from the document root. Its element names must match those in SETTINGXML.
        /// </summary>
        public const string OFFLINESETTINGSNODE = "//ApplicationSettings/OfflineSettings";
        /// <summary>
        /// Relative path ending in a backslash, so SETTINGSFILE can be appended directly without a
        /// separator.
        /// </summary>
        public const string CONSOLEDIR = "appstore\\_default\\Console\\";
        public const string SETTINGSFILE = "WorklistPaneSettings.xml";
        /// <summary>
        /// Seed document for a new settings file. It must keep the OnlineSettings and
        /// OfflineSettings elements, or the two XPath constants above select nothing.
        /// </summary>
        public const string SETTINGXML = @"<ApplicationSettings><Version>1.0</Version><OnlineSettings/><OfflineSettings/></ApplicationSettings>";

        /// <summary>
        /// Menu identifier for the report command.
        /// </summary>
        public const string MenuId = "WorklistReport";

        /// <summary>
        /// The Application ID
        /// </summary>
        public const string ApplicationID = "Console";

        /// <summary>
        /// Constant used for tracing.
        /// </summary>
        public const string TRACEKEY = "WorklistPane";

        /// <summary>
        /// Keyboard shortcut for open worklist.
        /// </summary>
        public const string OPEN_WORKLIST_SHORTCUT = "Ctrl+W";

        /// <summary>
        /// Keyboard shortcut for save worklist.
        /// </summary>
        public const string SAVE_WORKLIST_SHORTCUT = "Ctrl+L";

        /// <summary>
        /// Keyboard shortcut for run worklist.
        /// </summary>
        public const string RUN_WORKLIST_SHORTCUT = "F4";

        /// <summary>
        /// Keyboard shortcut for stop worklist run.
        /// </summary>
        public const string STOP_WORKLIST_SHORTCUT = "Ctrl+F5";

        /// <summary>
        /// Keyboard shortcut for pause worklist run.
        /// </summary>
        public const string PAUSE_WORKLIST_SHORTCUT = "Ctrl+F6";

        /// <summary>
        /// Constant to represent the OnLoadedWorklistChange event.
        /// </summary>
        public const string ON_LOADED_WORKLIST_CHANGE_EVENT = "OnLoadedWorklistChange";

        /// <summary>
        /// Constant to represent the DAJobRunStart event.
        /// </summary>
        public const string DA_JOB_RUN_START_EVENT = "DAJobRunStart";

        /// <summary>
        /// Constant to represent the DAJobRunEnd event.
        /// </summary>
        public const string DA_JOB_RUN_END_EVENT = "DAJobRunEnd";

        /// <summary>
        /// Constant to represent the event type.
        /// </summary>
        public const string EVENT_TYPE = "EventType";

        /// <summary>
        /// Constant to represent the event message.
        /// </summary>
        public const string EVENT_MESSAGE = "EventMessage";

        /// <summary>
        /// Constant to represent EventParam1 of the event.
        /// </summary>
        public const string EVENT_PARAM1 = "EventParam1";

        /// <summary>
        /// Constant to represent EventParam2 of the event.
        /// </summary>
        public const string EVENT_PARAM2 = "EventParam2";

        /// <summary>
        /// Constant to represent EventParam3 of the event.
        /// </summary>
        public const string EVENT_PARAM3 = "EventParam3";

        #endregion

        #region Images

        /// <summary>
        /// Internal WorklistNew Image File Names
        /// </summary>
        public const string IMG_WORKLIST_NEW = "WorklistNew.bmp";

        /// <summary>
        /// Internal WorklistOpen Image File Names
        /// </summary>
        public const string IMG_WORKLIST_OPEN = "WorklistOpen.bmp";

        /// <summary>
        /// Internal Save Image File Names
        /// </summary>
        public const string IMG_WORKLIST_SAVE = "WorklistSave.bmp";

        /// <summary>
        /// Internal SaveAs Image File Names
        /// </summary>
        public const string IMG_WORKLIST_SAVEAS = "WorklistSaveAs.bmp";

        /// <summary>
        /// Internal Run Image File Names
        /// </summary>
        public const string IMG_WORKLIST_RUN = "WorklistRun.bmp";

        /// <summary>
        /// Internal Stop Image File Names
        /// </summary>
        public const string IMG_WORKLIST_STOP = "WorklistStop.bmp";

        /// <summary>
        /// Internal Pause Image File Names
        /// </summary>
        public const string IMG_WORKLIST_PAUSE = "WorklistPause.bmp";

        /// <summary>
        /// Internal Run Image File Names
        /// </summary>
        public const string IMG_CONSOLE_WORKLIST_RUN = "ConsoleWorklistRun.bmp";

        /// <summary>
        /// Internal Stop Image File Names
        /// </summary>
        public const string IMG_CONSOLE_STOP_RUN = "ConsoleStopRun.bmp";

        /// <summary>
        /// Internal Pause Image File Names
        /// </summary>
        public const string IMG_CONSOLE_PAUSE_RUN = "ConsolePauseRun.bmp";

        /// <summary>
        /// Internal Generate Report Image File Names
        /// </summary>
        public const string IMG_WORKLIST_GENERATE_RPT = "GenerateReport.bmp";

        #endregion
    }
}
