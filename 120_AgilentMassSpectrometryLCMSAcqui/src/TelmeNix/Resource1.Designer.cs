namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The method pane's strings and toolbar image (Resource1.resx beside this file).
    /// </summary>
    internal class Resource1
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.Resource1", typeof(Resource1).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap Report
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Report", resourceCulture); }
        }

        internal static string ApplyMethodTooltip
        {
            get { return ResourceManager.GetString("ApplyMethodTooltip", resourceCulture); }
        }

        internal static string AuditTrailViewer_FileNotFound
        {
            get { return ResourceManager.GetString("AuditTrailViewer_FileNotFound", resourceCulture); }
        }

        internal static string Cancel_Save_Operation
        {
            get { return ResourceManager.GetString("Cancel_Save_Operation", resourceCulture); }
        }

        internal static string ContextShouldNotBeNull
        {
            get { return ResourceManager.GetString("ContextShouldNotBeNull", resourceCulture); }
        }

        internal static string DA_Tab_Name
        {
            get { return ResourceManager.GetString("DA_Tab_Name", resourceCulture); }
        }

        internal static string DA_Tab_Tooltip
        {
            get { return ResourceManager.GetString("DA_Tab_Tooltip", resourceCulture); }
        }

        internal static string DeviceIDShouldNotBeNullOrEmpty
        {
            get { return ResourceManager.GetString("DeviceIDShouldNotBeNullOrEmpty", resourceCulture); }
        }

        internal static string Error_InstrumentConnectionFailed
        {
            get { return ResourceManager.GetString("Error_InstrumentConnectionFailed", resourceCulture); }
        }

        internal static string Error_InstrumentNotConfigured
        {
            get { return ResourceManager.GetString("Error_InstrumentNotConfigured", resourceCulture); }
        }

        internal static string IDS_ACQENG_NULL
        {
            get { return ResourceManager.GetString("IDS_ACQENG_NULL", resourceCulture); }
        }

        internal static string IDS_APPLYMETHOD_MENU_NAME
        {
            get { return ResourceManager.GetString("IDS_APPLYMETHOD_MENU_NAME", resourceCulture); }
        }

        internal static string IDS_CONFIGHELPER_NULL
        {
            get { return ResourceManager.GetString("IDS_CONFIGHELPER_NULL", resourceCulture); }
        }

        internal static string IDS_COULD_NOT_OBTAIN_IVOYRCMODULETYPE
        {
            get { return ResourceManager.GetString("IDS_COULD_NOT_OBTAIN_IVOYRCMODULETYPE", resourceCulture); }
        }

        internal static string IDS_COULD_NOT_SET_METHODSETTINGS
        {
            get { return ResourceManager.GetString("IDS_COULD_NOT_SET_METHODSETTINGS", resourceCulture); }
        }

        internal static string IDS_CREATE_ACQENG_FAILED
        {
            get { return ResourceManager.GetString("IDS_CREATE_ACQENG_FAILED", resourceCulture); }
        }

        internal static string IDS_DEFAULT_METHOD_LOAD_FAILED
        {
            get { return ResourceManager.GetString("IDS_DEFAULT_METHOD_LOAD_FAILED", resourceCulture); }
        }

        internal static string IDS_DEFAULT_METHOD_WILLLOAD
        {
            get { return ResourceManager.GetString("IDS_DEFAULT_METHOD_WILLLOAD", resourceCulture); }
        }

        internal static string IDS_DEF_METHOD_PATH_NULL
        {
            get { return ResourceManager.GetString("IDS_DEF_METHOD_PATH_NULL", resourceCulture); }
        }

        internal static string IDS_DIALOG_TITLE_OPEN
        {
            get { return ResourceManager.GetString("IDS_DIALOG_TITLE_OPEN", resourceCulture); }
        }

        internal static string IDS_DIALOG_TITLE_SAVE
        {
            get { return ResourceManager.GetString("IDS_DIALOG_TITLE_SAVE", resourceCulture); }
        }

        internal static string IDS_ERR_CONFIG_OBJECT_NULL
        {
            get { return ResourceManager.GetString("IDS_ERR_CONFIG_OBJECT_NULL", resourceCulture); }
        }

        internal static string IDS_ERR_NULL_SPIMO
        {
            get { return ResourceManager.GetString("IDS_ERR_NULL_SPIMO", resourceCulture); }
        }

        internal static string IDS_ERR_SETCONTEXT_FAILED
        {
            get { return ResourceManager.GetString("IDS_ERR_SETCONTEXT_FAILED", resourceCulture); }
        }

        internal static string IDS_ERR_VOYMETHOD_FILE_OBJ_NULL
        {
            get { return ResourceManager.GetString("IDS_ERR_VOYMETHOD_FILE_OBJ_NULL", resourceCulture); }
        }

        internal static string IDS_FACTORY_METHODS_CANNOT_OVERWRITE
        {
            get { return ResourceManager.GetString("IDS_FACTORY_METHODS_CANNOT_OVERWRITE", resourceCulture); }
        }

        internal static string IDS_FAILED_GET_DEFAULT_SETTINGS
        {
            get { return ResourceManager.GetString("IDS_FAILED_GET_DEFAULT_SETTINGS", resourceCulture); }
        }

        internal static string IDS_FAILED_INSTRCONFIG_RW
        {
            get { return ResourceManager.GetString("IDS_FAILED_INSTRCONFIG_RW", resourceCulture); }
        }

        internal static string IDS_FAILED_TO_CREATE_METHODUI
        {
            get { return ResourceManager.GetString("IDS_FAILED_TO_CREATE_METHODUI", resourceCulture); }
        }

        internal static string IDS_FAILED_TO_CREATE_QTOF_DDIMO
        {
            get { return ResourceManager.GetString("IDS_FAILED_TO_CREATE_QTOF_DDIMO", resourceCulture); }
        }

        internal static string IDS_FAILED_TO_LOAD_LASTUSED_METHOD
        {
            get { return ResourceManager.GetString("IDS_FAILED_TO_LOAD_LASTUSED_METHOD", resourceCulture); }
        }

        internal static string IDS_FAILED_TO_SET_SETTINGS
        {
            get { return ResourceManager.GetString("IDS_FAILED_TO_SET_SETTINGS", resourceCulture); }
        }

        internal static string IDS_GETDEFAULTINSTRPATH_FAILED
        {
            get { return ResourceManager.GetString("IDS_GETDEFAULTINSTRPATH_FAILED", resourceCulture); }
        }

        internal static string IDS_GETSCICDDIMO_FAILED
        {
            get { return ResourceManager.GetString("IDS_GETSCICDDIMO_FAILED", resourceCulture); }
        }

        internal static string IDS_GET_METHOD_METADAT_SETTINGS_FAILED
        {
            get { return ResourceManager.GetString("IDS_GET_METHOD_METADAT_SETTINGS_FAILED", resourceCulture); }
        }

        internal static string IDS_GET_RESOURCENAME_FAILED
        {
            get { return ResourceManager.GetString("IDS_GET_RESOURCENAME_FAILED", resourceCulture); }
        }

        internal static string IDS_INCONSISTENT_PROMPT_1
        {
            get { return ResourceManager.GetString("IDS_INCONSISTENT_PROMPT_1", resourceCulture); }
        }

        internal static string IDS_INCONSISTENT_PROMPT_2
        {
            get { return ResourceManager.GetString("IDS_INCONSISTENT_PROMPT_2", resourceCulture); }
        }

        internal static string IDS_INSTRCONFIG_FILENOTFOUND
        {
            get { return ResourceManager.GetString("IDS_INSTRCONFIG_FILENOTFOUND", resourceCulture); }
        }

        internal static string IDS_INVALID_COMMAND
        {
            get { return ResourceManager.GetString("IDS_INVALID_COMMAND", resourceCulture); }
        }

        internal static string IDS_LOAD_METHOD_FAILED
        {
            get { return ResourceManager.GetString("IDS_LOAD_METHOD_FAILED", resourceCulture); }
        }

        internal static string IDS_MANUAL_RES_REAUIRED1
        {
            get { return ResourceManager.GetString("IDS_MANUAL_RES_REAUIRED1", resourceCulture); }
        }

        internal static string IDS_MANUAL_RES_REAUIRED2
        {
            get { return ResourceManager.GetString("IDS_MANUAL_RES_REAUIRED2", resourceCulture); }
        }

        internal static string IDS_MENUMANAGER_NULL
        {
            get { return ResourceManager.GetString("IDS_MENUMANAGER_NULL", resourceCulture); }
        }

        internal static string IDS_METHODINFORW_NULL
        {
            get { return ResourceManager.GetString("IDS_METHODINFORW_NULL", resourceCulture); }
        }

        internal static string IDS_METHODINFO_UC_NULL
        {
            get { return ResourceManager.GetString("IDS_METHODINFO_UC_NULL", resourceCulture); }
        }

        internal static string IDS_METHOD_CANNOT_BE_RESOLVED
        {
            get { return ResourceManager.GetString("IDS_METHOD_CANNOT_BE_RESOLVED", resourceCulture); }
        }

        internal static string IDS_METHOD_CANNOT_BE_RESOLVED_LOAD_FAILED
        {
            get { return ResourceManager.GetString("IDS_METHOD_CANNOT_BE_RESOLVED_LOAD_FAILED", resourceCulture); }
        }

        internal static string IDS_METHOD_INVALID_FOR_DEVICE
        {
            get { return ResourceManager.GetString("IDS_METHOD_INVALID_FOR_DEVICE", resourceCulture); }
        }

        internal static string IDS_METHOD_MENU
        {
            get { return ResourceManager.GetString("IDS_METHOD_MENU", resourceCulture); }
        }

        internal static string IDS_METHOD_NOT_EXIST
        {
            get { return ResourceManager.GetString("IDS_METHOD_NOT_EXIST", resourceCulture); }
        }

        internal static string IDS_METHOD_NOT_IMPLEMENTED
        {
            get { return ResourceManager.GetString("IDS_METHOD_NOT_IMPLEMENTED", resourceCulture); }
        }

        internal static string IDS_METHOD_NOT_SAVED
        {
            get { return ResourceManager.GetString("IDS_METHOD_NOT_SAVED", resourceCulture); }
        }

        internal static string IDS_METHOD_RESOLUTION
        {
            get { return ResourceManager.GetString("IDS_METHOD_RESOLUTION", resourceCulture); }
        }

        internal static string IDS_MIGRATE_OLDER_METHOD
        {
            get { return ResourceManager.GetString("IDS_MIGRATE_OLDER_METHOD", resourceCulture); }
        }

        internal static string IDS_NEWMETHOD_MENU_NAME
        {
            get { return ResourceManager.GetString("IDS_NEWMETHOD_MENU_NAME", resourceCulture); }
        }

        internal static string IDS_NOSP_IN_DEFMETHOD
        {
            get { return ResourceManager.GetString("IDS_NOSP_IN_DEFMETHOD", resourceCulture); }
        }

        internal static string IDS_NO_CONFIGURED_DEVICES
        {
            get { return ResourceManager.GetString("IDS_NO_CONFIGURED_DEVICES", resourceCulture); }
        }

        internal static string IDS_NULL_SPIMO
        {
            get { return ResourceManager.GetString("IDS_NULL_SPIMO", resourceCulture); }
        }

        internal static string IDS_OPENMETHOD_MENU_NAME
        {
            get { return ResourceManager.GetString("IDS_OPENMETHOD_MENU_NAME", resourceCulture); }
        }

        internal static string IDS_PRETREATMENT_CREATE_FAILED
        {
            get { return ResourceManager.GetString("IDS_PRETREATMENT_CREATE_FAILED", resourceCulture); }
        }

        internal static string IDS_PRETREATMENT_INVALID_FOR_DEVICE
        {
            get { return ResourceManager.GetString("IDS_PRETREATMENT_INVALID_FOR_DEVICE", resourceCulture); }
        }

        internal static string IDS_PROCESSIF_CANNOT_BE_CREATED
        {
            get { return ResourceManager.GetString("IDS_PROCESSIF_CANNOT_BE_CREATED", resourceCulture); }
        }

        internal static string IDS_PT_IS_NULL
        {
            get { return ResourceManager.GetString("IDS_PT_IS_NULL", resourceCulture); }
        }

        internal static string IDS_RCDEVICE_MODULE_NULL
        {
            get { return ResourceManager.GetString("IDS_RCDEVICE_MODULE_NULL", resourceCulture); }
        }

        internal static string IDS_READ_ONLY_METHOD
        {
            get { return ResourceManager.GetString("IDS_READ_ONLY_METHOD", resourceCulture); }
        }

        internal static string IDS_RESETMETHOD_MENU_NAME
        {
            get { return ResourceManager.GetString("IDS_RESETMETHOD_MENU_NAME", resourceCulture); }
        }

        internal static string IDS_RESOLVE_METHOD
        {
            get { return ResourceManager.GetString("IDS_RESOLVE_METHOD", resourceCulture); }
        }

        internal static string IDS_RES_MSG1
        {
            get { return ResourceManager.GetString("IDS_RES_MSG1", resourceCulture); }
        }

        internal static string IDS_RES_MSG2
        {
            get { return ResourceManager.GetString("IDS_RES_MSG2", resourceCulture); }
        }

        internal static string IDS_RES_MSG3
        {
            get { return ResourceManager.GetString("IDS_RES_MSG3", resourceCulture); }
        }

        internal static string IDS_RES_MSG4
        {
            get { return ResourceManager.GetString("IDS_RES_MSG4", resourceCulture); }
        }

        internal static string IDS_SAVEAS_METHOD_MENU_NAME
        {
            get { return ResourceManager.GetString("IDS_SAVEAS_METHOD_MENU_NAME", resourceCulture); }
        }

        internal static string IDS_SAVE_CURRENT_METHOD
        {
            get { return ResourceManager.GetString("IDS_SAVE_CURRENT_METHOD", resourceCulture); }
        }

        internal static string IDS_SAVE_METHOD_MENU_NAME
        {
            get { return ResourceManager.GetString("IDS_SAVE_METHOD_MENU_NAME", resourceCulture); }
        }

        internal static string IDS_STR_CONTROL_NODE
        {
            get { return ResourceManager.GetString("IDS_STR_CONTROL_NODE", resourceCulture); }
        }

        internal static string IDS_STR_ERROR
        {
            get { return ResourceManager.GetString("IDS_STR_ERROR", resourceCulture); }
        }

        internal static string IDS_STR_FILTERSTRING
        {
            get { return ResourceManager.GetString("IDS_STR_FILTERSTRING", resourceCulture); }
        }

        internal static string IDS_STR_HELP_UNAVAILABLE
        {
            get { return ResourceManager.GetString("IDS_STR_HELP_UNAVAILABLE", resourceCulture); }
        }

        internal static string IDS_STR_PRETREATMENT
        {
            get { return ResourceManager.GetString("IDS_STR_PRETREATMENT", resourceCulture); }
        }

        internal static string IDS_STR_SYSTEM_LOGBOOK
        {
            get { return ResourceManager.GetString("IDS_STR_SYSTEM_LOGBOOK", resourceCulture); }
        }

        internal static string IDS_STR_TITLE
        {
            get { return ResourceManager.GetString("IDS_STR_TITLE", resourceCulture); }
        }

        internal static string IDS_USEDEFAULTSP1
        {
            get { return ResourceManager.GetString("IDS_USEDEFAULTSP1", resourceCulture); }
        }

        internal static string IDS_USEDEFAULTSP2
        {
            get { return ResourceManager.GetString("IDS_USEDEFAULTSP2", resourceCulture); }
        }

        internal static string Invalid_Argument
        {
            get { return ResourceManager.GetString("Invalid_Argument", resourceCulture); }
        }

        internal static string MethodLoadFailedOnAcqEng
        {
            get { return ResourceManager.GetString("MethodLoadFailedOnAcqEng", resourceCulture); }
        }

        internal static string MethodOptionsControl_FailedToGetDefaultSerializedSettings
        {
            get { return ResourceManager.GetString("MethodOptionsControl_FailedToGetDefaultSerializedSettings", resourceCulture); }
        }

        internal static string MethodOptionsControl_FailedToGetSerializedSettings
        {
            get { return ResourceManager.GetString("MethodOptionsControl_FailedToGetSerializedSettings", resourceCulture); }
        }

        internal static string MethodOptionsControl_Title
        {
            get { return ResourceManager.GetString("MethodOptionsControl_Title", resourceCulture); }
        }

        internal static string MethodPane
        {
            get { return ResourceManager.GetString("MethodPane", resourceCulture); }
        }

        internal static string MethodPane_ReportGeneration_Failed
        {
            get { return ResourceManager.GetString("MethodPane_ReportGeneration_Failed", resourceCulture); }
        }

        internal static string MethodPane_ReportNameNullOrEmpty
        {
            get { return ResourceManager.GetString("MethodPane_ReportNameNullOrEmpty", resourceCulture); }
        }

        internal static string MethodPane_ReportNotSupported
        {
            get { return ResourceManager.GetString("MethodPane_ReportNotSupported", resourceCulture); }
        }

        internal static string MethodPane_ReportOptionsControl_NotFound
        {
            get { return ResourceManager.GetString("MethodPane_ReportOptionsControl_NotFound", resourceCulture); }
        }

        internal static string MethodReportTitle
        {
            get { return ResourceManager.GetString("MethodReportTitle", resourceCulture); }
        }

        internal static string MethodReport_Failed
        {
            get { return ResourceManager.GetString("MethodReport_Failed", resourceCulture); }
        }

        internal static string Method_Info_Null_From_AcqEng
        {
            get { return ResourceManager.GetString("Method_Info_Null_From_AcqEng", resourceCulture); }
        }

        internal static string Method_Info_Null_Offline
        {
            get { return ResourceManager.GetString("Method_Info_Null_Offline", resourceCulture); }
        }

        internal static string Method_Report_Tooltip
        {
            get { return ResourceManager.GetString("Method_Report_Tooltip", resourceCulture); }
        }

        internal static string Msg_CheckLogbook
        {
            get { return ResourceManager.GetString("Msg_CheckLogbook", resourceCulture); }
        }

        internal static string NewMethodTooltip
        {
            get { return ResourceManager.GetString("NewMethodTooltip", resourceCulture); }
        }

        internal static string OpenMethodTooltip
        {
            get { return ResourceManager.GetString("OpenMethodTooltip", resourceCulture); }
        }

        internal static string Properties_Tab_Name
        {
            get { return ResourceManager.GetString("Properties_Tab_Name", resourceCulture); }
        }

        internal static string Properties_Tab_Tooltip
        {
            get { return ResourceManager.GetString("Properties_Tab_Tooltip", resourceCulture); }
        }

        internal static string ResetConfirmMessage
        {
            get { return ResourceManager.GetString("ResetConfirmMessage", resourceCulture); }
        }

        internal static string ResetMethodToolTip
        {
            get { return ResourceManager.GetString("ResetMethodToolTip", resourceCulture); }
        }

        internal static string SaveAsMethodTooltip
        {
            get { return ResourceManager.GetString("SaveAsMethodTooltip", resourceCulture); }
        }

        internal static string SaveMethodTooltip
        {
            get { return ResourceManager.GetString("SaveMethodTooltip", resourceCulture); }
        }

        internal static string WorklistEngineCannotBeNull
        {
            get { return ResourceManager.GetString("WorklistEngineCannotBeNull", resourceCulture); }
        }

        internal static string WorklistEngineInstanaceNull
        {
            get { return ResourceManager.GetString("WorklistEngineInstanaceNull", resourceCulture); }
        }
    }
}
