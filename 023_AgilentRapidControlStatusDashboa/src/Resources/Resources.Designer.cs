namespace Agilent.RapidControl.StatusDashboard.Resources {
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources {
        #region Fields (2)

        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        #endregion Fields 

        #region Constructors (1)

        internal Resources() {
        }

        #endregion Constructors 

        #region Properties (33)

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Agilent.RapidControl.StatusDashboard.Resources.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string ApplicationType_ColComp {
            get {
                return ResourceManager.GetString("ApplicationType_ColComp", resourceCulture);
            }
        }
        internal static string ApplicationType_Detector {
            get {
                return ResourceManager.GetString("ApplicationType_Detector", resourceCulture);
            }
        }
        internal static string ApplicationType_Pump {
            get {
                return ResourceManager.GetString("ApplicationType_Pump", resourceCulture);
            }
        }
        internal static string ApplicationType_Sampler {
            get {
                return ResourceManager.GetString("ApplicationType_Sampler", resourceCulture);
            }
        }
        internal static string ApplicationType_Undefined {
            get {
                return ResourceManager.GetString("ApplicationType_Undefined", resourceCulture);
            }
        }
        internal static string ApplicationType_Valve {
            get {
                return ResourceManager.GetString("ApplicationType_Valve", resourceCulture);
            }
        }
        internal static string ConnectionCondition {
            get {
                return ResourceManager.GetString("ConnectionCondition", resourceCulture);
            }
        }
        internal static string ErrorCondition {
            get {
                return ResourceManager.GetString("ErrorCondition", resourceCulture);
            }
        }
        internal static string FailedToLoadPlugin {
            get {
                return ResourceManager.GetString("FailedToLoadPlugin", resourceCulture);
            }
        }
        internal static string ModuleListDialogTitle {
            get {
                return ResourceManager.GetString("ModuleListDialogTitle", resourceCulture);
            }
        }
        internal static string NoModuleTypeInConfigXml {
            get {
                return ResourceManager.GetString("NoModuleTypeInConfigXml", resourceCulture);
            }
        }
        internal static string NotreadyCondition {
            get {
                return ResourceManager.GetString("NotreadyCondition", resourceCulture);
            }
        }
        internal static string resError {
            get {
                return ResourceManager.GetString("resError", resourceCulture);
            }
        }
        internal static string resIdle {
            get {
                return ResourceManager.GetString("resIdle", resourceCulture);
            }
        }
        internal static string resInfintiy {
            get {
                return ResourceManager.GetString("resInfintiy", resourceCulture);
            }
        }
        internal static string resInitRuntimeTooltip {
            get {
                return ResourceManager.GetString("resInitRuntimeTooltip", resourceCulture);
            }
        }
        internal static string resInjecting {
            get {
                return ResourceManager.GetString("resInjecting", resourceCulture);
            }
        }
        internal static string resMinutes {
            get {
                return ResourceManager.GetString("resMinutes", resourceCulture);
            }
        }
        internal static string resModuleList {
            get {
                return ResourceManager.GetString("resModuleList", resourceCulture);
            }
        }
        internal static string resNotready {
            get {
                return ResourceManager.GetString("resNotready", resourceCulture);
            }
        }
        internal static string resOffline {
            get {
                return ResourceManager.GetString("resOffline", resourceCulture);
            }
        }
        internal static string resPostrun {
            get {
                return ResourceManager.GetString("resPostrun", resourceCulture);
            }
        }
        internal static string resPostrun1 {
            get {
                return ResourceManager.GetString("resPostrun1", resourceCulture);
            }
        }
        internal static string resPostRuntime {
            get {
                return ResourceManager.GetString("resPostRuntime", resourceCulture);
            }
        }
        internal static string resPrerun {
            get {
                return ResourceManager.GetString("resPrerun", resourceCulture);
            }
        }
        internal static string resRestore {
            get {
                return ResourceManager.GetString("resRestore", resourceCulture);
            }
        }
        internal static string resRun {
            get {
                return ResourceManager.GetString("resRun", resourceCulture);
            }
        }
        internal static string resRun1 {
            get {
                return ResourceManager.GetString("resRun1", resourceCulture);
            }
        }
        internal static string resRuntime {
            get {
                return ResourceManager.GetString("resRuntime", resourceCulture);
            }
        }
        internal static string resSeconds {
            get {
                return ResourceManager.GetString("resSeconds", resourceCulture);
            }
        }
        internal static string resStandby {
            get {
                return ResourceManager.GetString("resStandby", resourceCulture);
            }
        }

        #endregion Properties 
    }
}
