namespace DalvoZo.DalvoZo.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DalvoZo.DalvoZo.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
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
        
        internal static string FAIL_SCHEMA_CHECKING {
            get {
                return ResourceManager.GetString("FAIL_SCHEMA_CHECKING", resourceCulture);
            }
        }
        
        internal static string FAIL_SCHEMA_VALIDATION {
            get {
                return ResourceManager.GetString("FAIL_SCHEMA_VALIDATION", resourceCulture);
            }
        }
        
        internal static string INVALID_ACTUALINFO_NODE {
            get {
                return ResourceManager.GetString("INVALID_ACTUALINFO_NODE", resourceCulture);
            }
        }
        
        internal static string INVALID_GROUP_NAME {
            get {
                return ResourceManager.GetString("INVALID_GROUP_NAME", resourceCulture);
            }
        }
        
        internal static string NO_INFO_ITEM_IN_XML {
            get {
                return ResourceManager.GetString("NO_INFO_ITEM_IN_XML", resourceCulture);
            }
        }
        
        internal static string NO_PLATE_INFO_ITEM_IN_XML {
            get {
                return ResourceManager.GetString("NO_PLATE_INFO_ITEM_IN_XML", resourceCulture);
            }
        }
        
        internal static string WARNING_SCHEMA_VALIDATION {
            get {
                return ResourceManager.GetString("WARNING_SCHEMA_VALIDATION", resourceCulture);
            }
        }
    }
}
