namespace SCICDriverAdapter.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SCICDriverAdapter.Properties.Resources", typeof(Resources).Assembly);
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

        internal static string IDS_ADC_TIMEOUT {
            get {
                return ResourceManager.GetString("IDS_ADC_TIMEOUT", resourceCulture);
            }
        }

        internal static string IDS_TELBEZO_INJECTION_CYCLE {
            get {
                return ResourceManager.GetString("IDS_TELBEZO_INJECTION_CYCLE", resourceCulture);
            }
        }

        internal static string IDS_NEED_LOAD_DEVICEIMAGECONFIG {
            get {
                return ResourceManager.GetString("IDS_NEED_LOAD_DEVICEIMAGECONFIG", resourceCulture);
            }
        }

        internal static string IDS_OPERATION_ERROR {
            get {
                return ResourceManager.GetString("IDS_OPERATION_ERROR", resourceCulture);
            }
        }

        internal static string IDS_INVALID_COMMAND_TYPE {
            get {
                return ResourceManager.GetString("IDS_INVALID_COMMAND_TYPE", resourceCulture);
            }
        }

        internal static string IDS_CAN_NOT_RECEIVE_EVENT {
            get {
                return ResourceManager.GetString("IDS_CAN_NOT_RECEIVE_EVENT", resourceCulture);
            }
        }
    }
}
