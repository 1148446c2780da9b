namespace BrameVan.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BrameVan.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string Argument_Cannot_Be_Null { get { return ResourceManager.GetString("Argument_Cannot_Be_Null", resourceCulture); } }
        internal static string IDS_ABORT_RUN_FAIL { get { return ResourceManager.GetString("IDS_ABORT_RUN_FAIL", resourceCulture); } }
        internal static string IDS_CANNOT_LOAD_DEFAULT { get { return ResourceManager.GetString("IDS_CANNOT_LOAD_DEFAULT", resourceCulture); } }
        internal static string IDS_CONFIG_DEVICE_ERROR { get { return ResourceManager.GetString("IDS_CONFIG_DEVICE_ERROR", resourceCulture); } }
        internal static string IDS_CONNECTION_ERROR { get { return ResourceManager.GetString("IDS_CONNECTION_ERROR", resourceCulture); } }
        internal static string IDS_DEVICE_INCONSISTENCY { get { return ResourceManager.GetString("IDS_DEVICE_INCONSISTENCY", resourceCulture); } }
        internal static string IDS_DEVICE_MODULE_TYPES_NOT_FOUND { get { return ResourceManager.GetString("IDS_DEVICE_MODULE_TYPES_NOT_FOUND", resourceCulture); } }
        internal static string IDS_DIFFERENT_ARRAY_SIZE { get { return ResourceManager.GetString("IDS_DIFFERENT_ARRAY_SIZE", resourceCulture); } }
        internal static string IDS_DIRECT_CONTROL_EXCEPTION { get { return ResourceManager.GetString("IDS_DIRECT_CONTROL_EXCEPTION", resourceCulture); } }
        internal static string IDS_DOWNLOAD_METHOD_ERROR { get { return ResourceManager.GetString("IDS_DOWNLOAD_METHOD_ERROR", resourceCulture); } }
        internal static string IDS_DOWNLOAD_METHOD_ERROR_DETAIL { get { return ResourceManager.GetString("IDS_DOWNLOAD_METHOD_ERROR_DETAIL", resourceCulture); } }
        internal static string IDS_DOWNLOAD_PRETREAT_ERROR { get { return ResourceManager.GetString("IDS_DOWNLOAD_PRETREAT_ERROR", resourceCulture); } }
        internal static string IDS_DOWNLOAD_SETPOINT_ERROR { get { return ResourceManager.GetString("IDS_DOWNLOAD_SETPOINT_ERROR", resourceCulture); } }
        internal static string IDS_EMPTY_DEVICE_ID { get { return ResourceManager.GetString("IDS_EMPTY_DEVICE_ID", resourceCulture); } }
        internal static string IDS_EMPTY_LAST_LOADED_METHOD { get { return ResourceManager.GetString("IDS_EMPTY_LAST_LOADED_METHOD", resourceCulture); } }
        internal static string IDS_FAIL_LOAD_METHOD_FROM_DISK { get { return ResourceManager.GetString("IDS_FAIL_LOAD_METHOD_FROM_DISK", resourceCulture); } }
        internal static string IDS_FAIL_OVERLAPPED_METHOD_CHECK { get { return ResourceManager.GetString("IDS_FAIL_OVERLAPPED_METHOD_CHECK", resourceCulture); } }
        internal static string IDS_GET_DEVICE_CONFIG_XML_ERROR { get { return ResourceManager.GetString("IDS_GET_DEVICE_CONFIG_XML_ERROR", resourceCulture); } }
        internal static string IDS_GET_DEVICE_DRIVER_ERROR { get { return ResourceManager.GetString("IDS_GET_DEVICE_DRIVER_ERROR", resourceCulture); } }
        internal static string IDS_GET_DEVICE_STATUS_EXCEPTION { get { return ResourceManager.GetString("IDS_GET_DEVICE_STATUS_EXCEPTION", resourceCulture); } }
        internal static string IDS_GET_METHOD_META_DATA_ERROR_DETAIL { get { return ResourceManager.GetString("IDS_GET_METHOD_META_DATA_ERROR_DETAIL", resourceCulture); } }
        internal static string IDS_GET_METHOD_SETTING { get { return ResourceManager.GetString("IDS_GET_METHOD_SETTING", resourceCulture); } }
        internal static string IDS_GET_PLATEINFO_ERROR { get { return ResourceManager.GetString("IDS_GET_PLATEINFO_ERROR", resourceCulture); } }
        internal static string IDS_GET_SBS_ERROR { get { return ResourceManager.GetString("IDS_GET_SBS_ERROR", resourceCulture); } }
        internal static string IDS_GET_SETPOINT_IMO_ERROR { get { return ResourceManager.GetString("IDS_GET_SETPOINT_IMO_ERROR", resourceCulture); } }
        internal static string IDS_INCONSISTENT_METHOD { get { return ResourceManager.GetString("IDS_INCONSISTENT_METHOD", resourceCulture); } }
        internal static string IDS_INI_SAVE_FAILED { get { return ResourceManager.GetString("IDS_INI_SAVE_FAILED", resourceCulture); } }
        internal static string IDS_INIT_ERROR { get { return ResourceManager.GetString("IDS_INIT_ERROR", resourceCulture); } }
        internal static string IDS_INIT_LI_ERROR { get { return ResourceManager.GetString("IDS_INIT_LI_ERROR", resourceCulture); } }
        internal static string IDS_INJECTION_INFO_ERROR { get { return ResourceManager.GetString("IDS_INJECTION_INFO_ERROR", resourceCulture); } }
        internal static string IDS_INSTANTIATE_CONFIG_DRIVER_ERRROR { get { return ResourceManager.GetString("IDS_INSTANTIATE_CONFIG_DRIVER_ERRROR", resourceCulture); } }
        internal static string IDS_INSTANTIATE_DRIVER_ERROR { get { return ResourceManager.GetString("IDS_INSTANTIATE_DRIVER_ERROR", resourceCulture); } }
        internal static string IDS_INVALID_METHOD_TYPE { get { return ResourceManager.GetString("IDS_INVALID_METHOD_TYPE", resourceCulture); } }
        internal static string IDS_LI { get { return ResourceManager.GetString("IDS_LI", resourceCulture); } }
        internal static string IDS_LOAD_FILE_ERROR { get { return ResourceManager.GetString("IDS_LOAD_FILE_ERROR", resourceCulture); } }
        internal static string IDS_LOAD_INSTRCFG_ERROR { get { return ResourceManager.GetString("IDS_LOAD_INSTRCFG_ERROR", resourceCulture); } }
        internal static string IDS_LOAD_METHOD_ERROR { get { return ResourceManager.GetString("IDS_LOAD_METHOD_ERROR", resourceCulture); } }
        internal static string IDS_LOAD_METHOD_INTERNAL_ERROR { get { return ResourceManager.GetString("IDS_LOAD_METHOD_INTERNAL_ERROR", resourceCulture); } }
        internal static string IDS_LOAD_METHOD_META_DATA_ERROR { get { return ResourceManager.GetString("IDS_LOAD_METHOD_META_DATA_ERROR", resourceCulture); } }
        internal static string IDS_LOG_MESSAGE_EXCEPTION { get { return ResourceManager.GetString("IDS_LOG_MESSAGE_EXCEPTION", resourceCulture); } }
        internal static string IDS_METHOD_AUTO_RESOLVED { get { return ResourceManager.GetString("IDS_METHOD_AUTO_RESOLVED", resourceCulture); } }
        internal static string IDS_METHOD_MANUAL_RESOLVED { get { return ResourceManager.GetString("IDS_METHOD_MANUAL_RESOLVED", resourceCulture); } }
        internal static string IDS_METHOD_NOT_EXIST { get { return ResourceManager.GetString("IDS_METHOD_NOT_EXIST", resourceCulture); } }
        internal static string IDS_METHOD_NOT_RESOLVABLE { get { return ResourceManager.GetString("IDS_METHOD_NOT_RESOLVABLE", resourceCulture); } }
        internal static string IDS_MISSING_METHOD_SETTING { get { return ResourceManager.GetString("IDS_MISSING_METHOD_SETTING", resourceCulture); } }
        internal static string IDS_NO_DEVICE_STATUS { get { return ResourceManager.GetString("IDS_NO_DEVICE_STATUS", resourceCulture); } }
        internal static string IDS_NO_INSTRCFG { get { return ResourceManager.GetString("IDS_NO_INSTRCFG", resourceCulture); } }
        internal static string IDS_NO_LI { get { return ResourceManager.GetString("IDS_NO_LI", resourceCulture); } }
        internal static string IDS_NO_METHOD_SETTING_UPLOADED { get { return ResourceManager.GetString("IDS_NO_METHOD_SETTING_UPLOADED", resourceCulture); } }
        internal static string IDS_NO_RESPONSE { get { return ResourceManager.GetString("IDS_NO_RESPONSE", resourceCulture); } }
        internal static string IDS_NULL_PARAMETER { get { return ResourceManager.GetString("IDS_NULL_PARAMETER", resourceCulture); } }
        internal static string IDS_NULL_SBS { get { return ResourceManager.GetString("IDS_NULL_SBS", resourceCulture); } }
        internal static string IDS_OPERATION_ERROR { get { return ResourceManager.GetString("IDS_OPERATION_ERROR", resourceCulture); } }
        internal static string IDS_OVERLAP_INJECTION_RUN { get { return ResourceManager.GetString("IDS_OVERLAP_INJECTION_RUN", resourceCulture); } }
        internal static string IDS_POST_SCRIPT_PATH { get { return ResourceManager.GetString("IDS_POST_SCRIPT_PATH", resourceCulture); } }
        internal static string IDS_POST_SEQUENCE_ERROR { get { return ResourceManager.GetString("IDS_POST_SEQUENCE_ERROR", resourceCulture); } }
        internal static string IDS_POSTSCRIPT_ERROR { get { return ResourceManager.GetString("IDS_POSTSCRIPT_ERROR", resourceCulture); } }
        internal static string IDS_PRE_SCRIPT_PATH { get { return ResourceManager.GetString("IDS_PRE_SCRIPT_PATH", resourceCulture); } }
        internal static string IDS_PRESCRIPT_ERROR { get { return ResourceManager.GetString("IDS_PRESCRIPT_ERROR", resourceCulture); } }
        internal static string IDS_PRETREAT_AUTO_RESOLVED { get { return ResourceManager.GetString("IDS_PRETREAT_AUTO_RESOLVED", resourceCulture); } }
        internal static string IDS_PRETREAT_MANUAL_RESOLVED { get { return ResourceManager.GetString("IDS_PRETREAT_MANUAL_RESOLVED", resourceCulture); } }
        internal static string IDS_PRETREAT_NOT_RESOLVABLE { get { return ResourceManager.GetString("IDS_PRETREAT_NOT_RESOLVABLE", resourceCulture); } }
        internal static string IDS_REPARE_RUN_EXCEPTION { get { return ResourceManager.GetString("IDS_REPARE_RUN_EXCEPTION", resourceCulture); } }
        internal static string IDS_REQUEST_RESPONSE_EXCEPTION { get { return ResourceManager.GetString("IDS_REQUEST_RESPONSE_EXCEPTION", resourceCulture); } }
        internal static string IDS_RUN_COMPLETE { get { return ResourceManager.GetString("IDS_RUN_COMPLETE", resourceCulture); } }
        internal static string IDS_RUN_EXCEPTION { get { return ResourceManager.GetString("IDS_RUN_EXCEPTION", resourceCulture); } }
        internal static string IDS_RUN_IN_PROGRESS { get { return ResourceManager.GetString("IDS_RUN_IN_PROGRESS", resourceCulture); } }
        internal static string IDS_RUN_NOT_SUCCESSFUL { get { return ResourceManager.GetString("IDS_RUN_NOT_SUCCESSFUL", resourceCulture); } }
        internal static string IDS_RUN_PARAM_ERROR { get { return ResourceManager.GetString("IDS_RUN_PARAM_ERROR", resourceCulture); } }
        internal static string IDS_RUN_STOPPED { get { return ResourceManager.GetString("IDS_RUN_STOPPED", resourceCulture); } }
        internal static string IDS_SAMPLE_RUN_LOG_MSG { get { return ResourceManager.GetString("IDS_SAMPLE_RUN_LOG_MSG", resourceCulture); } }
        internal static string IDS_SAMPLERUN_EXCEPTION { get { return ResourceManager.GetString("IDS_SAMPLERUN_EXCEPTION", resourceCulture); } }
        internal static string IDS_SAVE_INSTR_CFG { get { return ResourceManager.GetString("IDS_SAVE_INSTR_CFG", resourceCulture); } }
        internal static string IDS_SAVE_METHOD_TO_DATA_FAIL { get { return ResourceManager.GetString("IDS_SAVE_METHOD_TO_DATA_FAIL", resourceCulture); } }
        internal static string IDS_SCRIPT_PRINT_END { get { return ResourceManager.GetString("IDS_SCRIPT_PRINT_END", resourceCulture); } }
        internal static string IDS_SET_DATA_FILE_PATH_ERROR { get { return ResourceManager.GetString("IDS_SET_DATA_FILE_PATH_ERROR", resourceCulture); } }
        internal static string IDS_SHUTDOWN_FAIL { get { return ResourceManager.GetString("IDS_SHUTDOWN_FAIL", resourceCulture); } }
        internal static string IDS_START_RUN_EXCEPTION { get { return ResourceManager.GetString("IDS_START_RUN_EXCEPTION", resourceCulture); } }
        internal static string IDS_STOP_RUN_FAIL { get { return ResourceManager.GetString("IDS_STOP_RUN_FAIL", resourceCulture); } }
        internal static string IDS_UPLOAD_METHOD_ERROR { get { return ResourceManager.GetString("IDS_UPLOAD_METHOD_ERROR", resourceCulture); } }
        internal static string IDS_UPLOAD_METHOD_ERROR_DETAIL { get { return ResourceManager.GetString("IDS_UPLOAD_METHOD_ERROR_DETAIL", resourceCulture); } }
        internal static string IDS_UPLOAD_METHOD_RETURN_NULL { get { return ResourceManager.GetString("IDS_UPLOAD_METHOD_RETURN_NULL", resourceCulture); } }
        internal static string IDS_UPLOAD_PRETREAT_ERROR { get { return ResourceManager.GetString("IDS_UPLOAD_PRETREAT_ERROR", resourceCulture); } }
        internal static string IDS_UPLOAD_PRETREAT_RETURN_NULL { get { return ResourceManager.GetString("IDS_UPLOAD_PRETREAT_RETURN_NULL", resourceCulture); } }
        internal static string IDS_USER_STOP_RUN { get { return ResourceManager.GetString("IDS_USER_STOP_RUN", resourceCulture); } }
        internal static string IDS_USER_STOP_RUN_BEFORE_RUN { get { return ResourceManager.GetString("IDS_USER_STOP_RUN_BEFORE_RUN", resourceCulture); } }
        internal static string IDS_USER_WORK_ITEM_FAIL { get { return ResourceManager.GetString("IDS_USER_WORK_ITEM_FAIL", resourceCulture); } }
        internal static string IDS_WORKLIST_RUN_LOG_MSG { get { return ResourceManager.GetString("IDS_WORKLIST_RUN_LOG_MSG", resourceCulture); } }
        internal static string IDS_WORKLIST_RUN_OVERLAP_INJECT_LOG_MSG { get { return ResourceManager.GetString("IDS_WORKLIST_RUN_OVERLAP_INJECT_LOG_MSG", resourceCulture); } }
        internal static string IDS_WORLIST_METHOD_HAS_BEEN_MODIFIED { get { return ResourceManager.GetString("IDS_WORLIST_METHOD_HAS_BEEN_MODIFIED", resourceCulture); } }
        internal static string Invalid_SampleInfo_From_SampleInfoRW { get { return ResourceManager.GetString("Invalid_SampleInfo_From_SampleInfoRW", resourceCulture); } }
        internal static string LI_Object_Is_Null { get { return ResourceManager.GetString("LI_Object_Is_Null", resourceCulture); } }
        internal static string MethodSaveFailed { get { return ResourceManager.GetString("MethodSaveFailed", resourceCulture); } }
        internal static string Null_Combined_Instr_Status_Obj { get { return ResourceManager.GetString("Null_Combined_Instr_Status_Obj", resourceCulture); } }
        internal static string RunTimeMethodSaveErrorMessage { get { return ResourceManager.GetString("RunTimeMethodSaveErrorMessage", resourceCulture); } }
        internal static string SampleInformation { get { return ResourceManager.GetString("SampleInformation", resourceCulture); } }
        internal static string UnexpectedError { get { return ResourceManager.GetString("UnexpectedError", resourceCulture); } }
        internal static string UnexpectedErrorCheckIfInstrIsOffline { get { return ResourceManager.GetString("UnexpectedErrorCheckIfInstrIsOffline", resourceCulture); } }
    }
}
