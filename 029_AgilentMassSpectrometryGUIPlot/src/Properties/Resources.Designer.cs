namespace Agilent.MassSpectrometry.GUI.Plot.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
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
                    resourceMan = new global::System.Resources.ResourceManager("Agilent.MassSpectrometry.GUI.Plot.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
        
        internal static string Exp_ArgumentMustBeGreaterThanZero {
            get { return ResourceManager.GetString("Exp_ArgumentMustBeGreaterThanZero", resourceCulture); }
        }
        
        internal static string Exp_AnchorRows {
            get { return ResourceManager.GetString("Exp_AnchorRows", resourceCulture); }
        }
        
        internal static string Exp_AnchorCols {
            get { return ResourceManager.GetString("Exp_AnchorCols", resourceCulture); }
        }
        
        internal static string Exp_InvalidRowIndex {
            get { return ResourceManager.GetString("Exp_InvalidRowIndex", resourceCulture); }
        }
        
        internal static string Exp_InvalidColumnIndex {
            get { return ResourceManager.GetString("Exp_InvalidColumnIndex", resourceCulture); }
        }
    }
}
