namespace Agilent.MSAcquisition.Compliance.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Agilent.MSAcquisition.Compliance.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string IDS_APPLICATION_IN_USE_AND_LOCKED {
            get {
                return ResourceManager.GetString("IDS_APPLICATION_IN_USE_AND_LOCKED", resourceCulture);
            }
        }

        internal static string IDS_APPLICATION_LOCKED {
            get {
                return ResourceManager.GetString("IDS_APPLICATION_LOCKED", resourceCulture);
            }
        }

        internal static string IDS_APPLICATION_UNLOCK_ERROR_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_APPLICATION_UNLOCK_ERROR_MESSAGE", resourceCulture);
            }
        }

        internal static string IDS_APPLICATION_UNLOCK_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_APPLICATION_UNLOCK_MESSAGE", resourceCulture);
            }
        }

        internal static string IDS_BLANK_PRIVILEGE {
            get {
                return ResourceManager.GetString("IDS_BLANK_PRIVILEGE", resourceCulture);
            }
        }

        internal static string IDS_ERR_FILE_CORRUPTED {
            get {
                return ResourceManager.GetString("IDS_ERR_FILE_CORRUPTED", resourceCulture);
            }
        }

        internal static string IDS_ERR_FILE_NOT_FOUND {
            get {
                return ResourceManager.GetString("IDS_ERR_FILE_NOT_FOUND", resourceCulture);
            }
        }

        internal static string IDS_ERR_NODE_NOT_PRESENT {
            get {
                return ResourceManager.GetString("IDS_ERR_NODE_NOT_PRESENT", resourceCulture);
            }
        }

        internal static string IDS_ERR_NO_PRIVILEGES_RETURNED {
            get {
                return ResourceManager.GetString("IDS_ERR_NO_PRIVILEGES_RETURNED", resourceCulture);
            }
        }

        internal static string IDS_ERR_OBJECT_NOT_INITIALIZED {
            get {
                return ResourceManager.GetString("IDS_ERR_OBJECT_NOT_INITIALIZED", resourceCulture);
            }
        }

        internal static string IDS_ERR_USER_NOT_LOGGED_IN {
            get {
                return ResourceManager.GetString("IDS_ERR_USER_NOT_LOGGED_IN", resourceCulture);
            }
        }

        internal static string IDS_ERR_USER_VALIDATION {
            get {
                return ResourceManager.GetString("IDS_ERR_USER_VALIDATION", resourceCulture);
            }
        }

        internal static string IDS_FAILED_TO_DECRYPT {
            get {
                return ResourceManager.GetString("IDS_FAILED_TO_DECRYPT", resourceCulture);
            }
        }

        internal static string IDS_FAILED_TO_ENCRYPT {
            get {
                return ResourceManager.GetString("IDS_FAILED_TO_ENCRYPT", resourceCulture);
            }
        }

        internal static string IDS_INVALID_APPNAME {
            get {
                return ResourceManager.GetString("IDS_INVALID_APPNAME", resourceCulture);
            }
        }

        internal static string IDS_LOCK_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("IDS_LOCK_DIALOG_TITLE", resourceCulture);
            }
        }

        internal static string IDS_LOGIN_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("IDS_LOGIN_DIALOG_TITLE", resourceCulture);
            }
        }

        internal static string IDS_LOGON_FAILURE {
            get {
                return ResourceManager.GetString("IDS_LOGON_FAILURE", resourceCulture);
            }
        }

        internal static string IDS_LOGON_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_LOGON_MESSAGE", resourceCulture);
            }
        }

        internal static string IDS_MASSHUNTER_COMPLIANCE {
            get {
                return ResourceManager.GetString("IDS_MASSHUNTER_COMPLIANCE", resourceCulture);
            }
        }

        internal static string IDS_REASON_NULL_OR_EMPTY {
            get {
                return ResourceManager.GetString("IDS_REASON_NULL_OR_EMPTY", resourceCulture);
            }
        }

        internal static string IDS_REAUTHENTICATION_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("IDS_REAUTHENTICATION_DIALOG_TITLE", resourceCulture);
            }
        }

        internal static string IDS_REPLACEABLE {
            get {
                return ResourceManager.GetString("IDS_REPLACEABLE", resourceCulture);
            }
        }

        internal static string IDS_UNLOCK_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("IDS_UNLOCK_DIALOG_TITLE", resourceCulture);
            }
        }

        internal static string IDS_UNLOCK_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_UNLOCK_MESSAGE", resourceCulture);
            }
        }
    }
}
