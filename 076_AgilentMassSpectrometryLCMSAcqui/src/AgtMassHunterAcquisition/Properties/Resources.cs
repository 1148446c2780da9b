/*
 * A typed accessor over one embedded resource table: every property reads a single entry by its
 * literal name through one ResourceManager, which is created on first use and then reused. The
 * manager's base name ties it to the manifest resource named after this namespace in the assembly
 * that holds this class. Every lookup passes the shared culture field, so reads made after Culture
 * changes follow the new culture. Nothing is cached here, so each property read goes back to the
 * manager. A missing string entry comes back as null, and an image entry is cast to its declared
 * type.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Properties
{
    /// <summary>Strings and images of the console, read from Resources.resx.</summary>
    internal class Resources
    {
        /// <summary>
        /// Shared by every property in this class and null until the first read of ResourceManager,
        /// which sets it once.
        /// </summary>
        static System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Static, so one culture applies to all threads and all properties. While it is null, the
        /// manager resolves entries against the calling thread's CurrentUICulture.
        /// </summary>
        static System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// The base name must equal the embedded resource's full name. If no resource matches it
        /// for the neutral culture, each GetString or GetObject below throws
        /// MissingManifestResourceException rather than returning null.
        /// </summary>
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The null check makes creation happen once; after that the same manager and its
                // loaded resource sets serve every later lookup.
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// For example, after Culture is set to de-DE, a lookup tries de-DE, then de, then the
        /// neutral resources, and takes the first that holds the name. Assigning null returns to
        /// using the thread's UI culture.
        /// </summary>
        internal static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        /// Each string property passes its key verbatim and, by default, the lookup is
        /// case-sensitive, so the literal must match the resource entry character for character. An
        /// absent key yields null, not an empty string.
        /// </summary>
        internal static string AcqEngine { get { return ResourceManager.GetString("AcqEngine", resourceCulture); } }
        internal static string WorklistEngine { get { return ResourceManager.GetString("WorklistEngine", resourceCulture); } }
        internal static string CONSOLE_HELP_UNAVAILABLE { get { return ResourceManager.GetString("CONSOLE_HELP_UNAVAILABLE", resourceCulture); } }
        /// <summary>
        /// Keys are independent of the property names only in spelling; here and below each
        /// getter's literal equals its property name, so renaming a property without its literal
        /// keeps the old entry.
        /// </summary>
        internal static string CommandExecutionAborted_NoReasonByParticipantPanes { get { return ResourceManager.GetString("CommandExecutionAborted_NoReasonByParticipantPanes", resourceCulture); } }
        /// <summary>
        /// Inside this class, a bare Console refers to this string property, not System.Console,
        /// because member lookup finds the property first.
        /// </summary>
        internal static string Console { get { return ResourceManager.GetString("Console", resourceCulture); } }
        internal static string Console_AnotherWindowsOpen { get { return ResourceManager.GetString("Console_AnotherWindowsOpen", resourceCulture); } }
        internal static string Console_ContentsMenu_ToolTip { get { return ResourceManager.GetString("Console_ContentsMenu_ToolTip", resourceCulture); } }
        internal static string Console_IndexMenu_ToolTip { get { return ResourceManager.GetString("Console_IndexMenu_ToolTip", resourceCulture); } }
        internal static string Console_LockSessionMenu_Tooltip { get { return ResourceManager.GetString("Console_LockSessionMenu_Tooltip", resourceCulture); } }
        internal static string Console_MessageBoxTitle { get { return ResourceManager.GetString("Console_MessageBoxTitle", resourceCulture); } }
        internal static string Console_PaneCreationFailed { get { return ResourceManager.GetString("Console_PaneCreationFailed", resourceCulture); } }
        internal static string Console_PerformLoadOperationFailed { get { return ResourceManager.GetString("Console_PerformLoadOperationFailed", resourceCulture); } }
        internal static string Console_RTP_PrintMenu_Tooltip { get { return ResourceManager.GetString("Console_RTP_PrintMenu_Tooltip", resourceCulture); } }
        internal static string Console_RTP_ReportMenu_Tooltip { get { return ResourceManager.GetString("Console_RTP_ReportMenu_Tooltip", resourceCulture); } }
        internal static string Console_Stop_ToolBarBtn { get { return ResourceManager.GetString("Console_Stop_ToolBarBtn", resourceCulture); } }
        internal static string Disk_Settings_Error { get { return ResourceManager.GetString("Disk_Settings_Error", resourceCulture); } }
        internal static string Disk_Settings_Failed { get { return ResourceManager.GetString("Disk_Settings_Failed", resourceCulture); } }
        /// <summary>
        /// Error and message entries are returned as stored; any placeholders they hold are left
        /// for the caller to fill with string.Format.
        /// </summary>
        internal static string Error_Engine_NotReturnedByLauncher { get { return ResourceManager.GetString("Error_Engine_NotReturnedByLauncher", resourceCulture); } }
        internal static string Error_InstrumentConnectionFailed { get { return ResourceManager.GetString("Error_InstrumentConnectionFailed", resourceCulture); } }
        internal static string Error_InstrumentNotConfigured { get { return ResourceManager.GetString("Error_InstrumentNotConfigured", resourceCulture); } }
        /// <summary>
        /// The key is used exactly as written here, so the resource entry must carry the same
        /// spelling for the lookup to succeed.
        /// </summary>
        internal static string Error_Launcher_StatupEngineCallFailed { get { return ResourceManager.GetString("Error_Launcher_StatupEngineCallFailed", resourceCulture); } }
        internal static string Error_LoadLayoutFailed { get { return ResourceManager.GetString("Error_LoadLayoutFailed", resourceCulture); } }
        internal static string ExceptionString { get { return ResourceManager.GetString("ExceptionString", resourceCulture); } }
        internal static string IDS_ABOUT { get { return ResourceManager.GetString("IDS_ABOUT", resourceCulture); } }
        internal static string IDS_ABOUT_MASSHUNTER_DATA_ACQ { get { return ResourceManager.GetString("IDS_ABOUT_MASSHUNTER_DATA_ACQ", resourceCulture); } }
        internal static string IDS_ABOUT_OFFLINE_METHOD_EDITOR { get { return ResourceManager.GetString("IDS_ABOUT_OFFLINE_METHOD_EDITOR", resourceCulture); } }
        internal static string IDS_ABOUT_WKLST_EDITOR { get { return ResourceManager.GetString("IDS_ABOUT_WKLST_EDITOR", resourceCulture); } }
        internal static string IDS_APPCONFIGINFO_PROVIDE_CLASS_NOT_INITIALIZED { get { return ResourceManager.GetString("IDS_APPCONFIGINFO_PROVIDE_CLASS_NOT_INITIALIZED", resourceCulture); } }
        internal static string IDS_APP_MENU_MANAGER_CLASS_NOT_INITIALIZED { get { return ResourceManager.GetString("IDS_APP_MENU_MANAGER_CLASS_NOT_INITIALIZED", resourceCulture); } }
        internal static string IDS_ASK_SAVE_LAYOUT { get { return ResourceManager.GetString("IDS_ASK_SAVE_LAYOUT", resourceCulture); } }
        internal static string IDS_AUDIT_TRAIL { get { return ResourceManager.GetString("IDS_AUDIT_TRAIL", resourceCulture); } }
        internal static string IDS_CONTENTS { get { return ResourceManager.GetString("IDS_CONTENTS", resourceCulture); } }
        internal static string IDS_COULD_NOT_RETRIEVE_MENU_INFO { get { return ResourceManager.GetString("IDS_COULD_NOT_RETRIEVE_MENU_INFO", resourceCulture); } }
        /// <summary>
        /// Like every getter here, this performs a fresh lookup on each read, so a caller that
        /// reads it in a loop repeats the resource search each time.
        /// </summary>
        internal static string IDS_DISK_SPACE_IN_GB { get { return ResourceManager.GetString("IDS_DISK_SPACE_IN_GB", resourceCulture); } }
        internal static string IDS_ERROR_WHILE_LAUNCHING_OME { get { return ResourceManager.GetString("IDS_ERROR_WHILE_LAUNCHING_OME", resourceCulture); } }
        internal static string IDS_EXIT { get { return ResourceManager.GetString("IDS_EXIT", resourceCulture); } }
        internal static string IDS_FILE { get { return ResourceManager.GetString("IDS_FILE", resourceCulture); } }
        internal static string IDS_HELP { get { return ResourceManager.GetString("IDS_HELP", resourceCulture); } }
        internal static string IDS_HELP_FILE_NOT_INSTALLED { get { return ResourceManager.GetString("IDS_HELP_FILE_NOT_INSTALLED", resourceCulture); } }
        internal static string IDS_INDEX { get { return ResourceManager.GetString("IDS_INDEX", resourceCulture); } }
        internal static string IDS_INVALID_APPCONFIG_FILE { get { return ResourceManager.GetString("IDS_INVALID_APPCONFIG_FILE", resourceCulture); } }
        internal static string IDS_LOAD_LAYOUT { get { return ResourceManager.GetString("IDS_LOAD_LAYOUT", resourceCulture); } }
        internal static string IDS_LOCK_PANES { get { return ResourceManager.GetString("IDS_LOCK_PANES", resourceCulture); } }
        internal static string IDS_LOCK_SESSION { get { return ResourceManager.GetString("IDS_LOCK_SESSION", resourceCulture); } }
        internal static string IDS_MENU_ITEM_NOT_FOUND { get { return ResourceManager.GetString("IDS_MENU_ITEM_NOT_FOUND", resourceCulture); } }
        internal static string IDS_METHOD_LOAD_NOT_SUPPORTED { get { return ResourceManager.GetString("IDS_METHOD_LOAD_NOT_SUPPORTED", resourceCulture); } }
        internal static string IDS_METHOD_PANE_IS_NOT_CREATED { get { return ResourceManager.GetString("IDS_METHOD_PANE_IS_NOT_CREATED", resourceCulture); } }
        internal static string IDS_NO_METHOD_PATH { get { return ResourceManager.GetString("IDS_NO_METHOD_PATH", resourceCulture); } }
        internal static string IDS_NULL_ASSEMBLY_OR_CLASS_NAME { get { return ResourceManager.GetString("IDS_NULL_ASSEMBLY_OR_CLASS_NAME", resourceCulture); } }
        internal static string IDS_PRINT { get { return ResourceManager.GetString("IDS_PRINT", resourceCulture); } }
        internal static string IDS_RTP_REPORT { get { return ResourceManager.GetString("IDS_RTP_REPORT", resourceCulture); } }
        internal static string IDS_SAVE_LAYOUT { get { return ResourceManager.GetString("IDS_SAVE_LAYOUT", resourceCulture); } }
        internal static string IDS_SEARCH { get { return ResourceManager.GetString("IDS_SEARCH", resourceCulture); } }
        /// <summary>
        /// Returned as stored, so a caller that compares it with a menu caption gets a match only
        /// when both come from the same culture.
        /// </summary>
        internal static string IDS_SEPARATOR { get { return ResourceManager.GetString("IDS_SEPARATOR", resourceCulture); } }
        internal static string IDS_STATUS_BAR { get { return ResourceManager.GetString("IDS_STATUS_BAR", resourceCulture); } }
        internal static string IDS_STR_CONTROL_NODE { get { return ResourceManager.GetString("IDS_STR_CONTROL_NODE", resourceCulture); } }
        internal static string IDS_STR_CUSTOM_MENUFILEMISSING { get { return ResourceManager.GetString("IDS_STR_CUSTOM_MENUFILEMISSING", resourceCulture); } }
        internal static string IDS_STR_CUSTOM_MENUFILEMISSINGXSD { get { return ResourceManager.GetString("IDS_STR_CUSTOM_MENUFILEMISSINGXSD", resourceCulture); } }
        internal static string IDS_STR_CUSTOM_MENUFILEPATHMISSING { get { return ResourceManager.GetString("IDS_STR_CUSTOM_MENUFILEPATHMISSING", resourceCulture); } }
        internal static string IDS_STR_DIALOG_DISK_SETTING_NODE { get { return ResourceManager.GetString("IDS_STR_DIALOG_DISK_SETTING_NODE", resourceCulture); } }
        internal static string IDS_STR_DISKSETTINGS_CAPTION { get { return ResourceManager.GetString("IDS_STR_DISKSETTINGS_CAPTION", resourceCulture); } }
        internal static string IDS_STR_FREE_DISK_SPACE { get { return ResourceManager.GetString("IDS_STR_FREE_DISK_SPACE", resourceCulture); } }
        internal static string IDS_STR_HELP_UNAVAILABLE { get { return ResourceManager.GetString("IDS_STR_HELP_UNAVAILABLE", resourceCulture); } }
        internal static string IDS_STR_LAYOUTERROR { get { return ResourceManager.GetString("IDS_STR_LAYOUTERROR", resourceCulture); } }
        internal static string IDS_STR_NO_METHOD_LOADED { get { return ResourceManager.GetString("IDS_STR_NO_METHOD_LOADED", resourceCulture); } }
        internal static string IDS_STR_NO_WORKLIST_LOADED { get { return ResourceManager.GetString("IDS_STR_NO_WORKLIST_LOADED", resourceCulture); } }
        /// <summary>
        /// PROMPT1 and PROMPT2 are separate entries, each looked up on its own, so one can resolve
        /// in a given culture while the other falls back to the neutral resources.
        /// </summary>
        internal static string IDS_STR_OVERRIDE_LOCK_PROMPT1 { get { return ResourceManager.GetString("IDS_STR_OVERRIDE_LOCK_PROMPT1", resourceCulture); } }
        internal static string IDS_STR_OVERRIDE_LOCK_PROMPT2 { get { return ResourceManager.GetString("IDS_STR_OVERRIDE_LOCK_PROMPT2", resourceCulture); } }
        internal static string IDS_STR_RTP_REPORT_GENERATION_ERROR { get { return ResourceManager.GetString("IDS_STR_RTP_REPORT_GENERATION_ERROR", resourceCulture); } }
        internal static string IDS_STR_SELECT_DRIVE { get { return ResourceManager.GetString("IDS_STR_SELECT_DRIVE", resourceCulture); } }
        internal static string IDS_STR_THRESHOLD_GREATER_THAN_FREE_SPACE { get { return ResourceManager.GetString("IDS_STR_THRESHOLD_GREATER_THAN_FREE_SPACE", resourceCulture); } }
        internal static string IDS_STR_TITLE { get { return ResourceManager.GetString("IDS_STR_TITLE", resourceCulture); } }
        internal static string IDS_STR_TR_SET { get { return ResourceManager.GetString("IDS_STR_TR_SET", resourceCulture); } }
        internal static string IDS_SYSTEM_LOGBOOK_VIEWER { get { return ResourceManager.GetString("IDS_SYSTEM_LOGBOOK_VIEWER", resourceCulture); } }
        internal static string IDS_TOOLS { get { return ResourceManager.GetString("IDS_TOOLS", resourceCulture); } }
        internal static string IDS_VIEW { get { return ResourceManager.GetString("IDS_VIEW", resourceCulture); } }
        /// <summary>
        /// The layout save entries and their tooltips are independent keys; a missing tooltip entry
        /// returns null without affecting the caption.
        /// </summary>
        internal static string LayoutSave { get { return ResourceManager.GetString("LayoutSave", resourceCulture); } }
        internal static string LayoutSaveAs { get { return ResourceManager.GetString("LayoutSaveAs", resourceCulture); } }
        internal static string LayoutSaveAsTooltip { get { return ResourceManager.GetString("LayoutSaveAsTooltip", resourceCulture); } }
        internal static string LayoutSaveFailed { get { return ResourceManager.GetString("LayoutSaveFailed", resourceCulture); } }
        internal static string LayoutSaveTooltip { get { return ResourceManager.GetString("LayoutSaveTooltip", resourceCulture); } }
        /// <summary>
        /// A read of this property, like the others, throws only when the resource itself cannot be
        /// found, not when this single name is absent.
        /// </summary>
        internal static string MENU_NO_EVENT_MESSAGES { get { return ResourceManager.GetString("MENU_NO_EVENT_MESSAGES", resourceCulture); } }
        internal static string Msg_CheckLogbook { get { return ResourceManager.GetString("Msg_CheckLogbook", resourceCulture); } }
        internal static string NoRecentMethod { get { return ResourceManager.GetString("NoRecentMethod", resourceCulture); } }
        internal static string NoRecentWorklist { get { return ResourceManager.GetString("NoRecentWorklist", resourceCulture); } }
        internal static string PaneMgr_PaneControlBaseClassInvalid { get { return ResourceManager.GetString("PaneMgr_PaneControlBaseClassInvalid", resourceCulture); } }
        internal static string PaneMgr_PaneInitFailed { get { return ResourceManager.GetString("PaneMgr_PaneInitFailed", resourceCulture); } }
        internal static string PaneMgr_PaneInterfaceInvalid { get { return ResourceManager.GetString("PaneMgr_PaneInterfaceInvalid", resourceCulture); } }
        internal static string PaneMgr_PaneMenuCreateFailed { get { return ResourceManager.GetString("PaneMgr_PaneMenuCreateFailed", resourceCulture); } }
        /// <summary>
        /// GetObject returns the stored object typed as object, and the cast fixes its type. A
        /// missing entry passes null through the cast, and an entry of another type makes the cast
        /// throw InvalidCastException.
        /// </summary>
        internal static System.Drawing.Bitmap Floopy { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Floopy", resourceCulture); } }
        /// <summary>
        /// Locked and UnLocked are separate entries, so a caller switching between the two states
        /// reads a different key for each state.
        /// </summary>
        internal static System.Drawing.Bitmap Locked { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Locked", resourceCulture); } }
        internal static System.Drawing.Bitmap UnLocked { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("UnLocked", resourceCulture); } }
        /// <summary>
        /// Cast to Icon rather than Bitmap, so this entry must be stored as an icon for the
        /// property to return it.
        /// </summary>
        internal static System.Drawing.Icon ApplicationIcon { get { return (System.Drawing.Icon)ResourceManager.GetObject("ApplicationIcon", resourceCulture); } }
    }
}
