namespace Agilent.MassSpectrometry.CommonControls.LansaLio.Properties {

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	[System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Resources {
		
		private static global::System.Resources.ResourceManager resourceMan;
		
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resources() {
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Agilent.MassSpectrometry.CommonControls.LansaLio.Properties.Resources"
					                                                                                             , typeof(Resources).Assembly);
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
		
		internal static string AgilentMassHunter {
			get {
				return ResourceManager.GetString("AgilentMassHunter", resourceCulture);
			}
		}
		
		internal static string Build {
			get {
				return ResourceManager.GetString("Build", resourceCulture);
			}
		}
		
		internal static string ChemstationWebsite {
			get {
				return ResourceManager.GetString("ChemstationWebsite", resourceCulture);
			}
		}
		
		internal static string CopyRightFrom {
			get {
				return ResourceManager.GetString("CopyRightFrom", resourceCulture);
			}
		}
		
		internal static string CopyRightStart {
			get {
				return ResourceManager.GetString("CopyRightStart", resourceCulture);
			}
		}
		
		internal static System.Drawing.Bitmap Default_SplashScreen {
			get {
				object obj = ResourceManager.GetObject("Default_SplashScreen", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static string File {
			get {
				return ResourceManager.GetString("File", resourceCulture);
			}
		}
		
		internal static string For {
			get {
				return ResourceManager.GetString("For", resourceCulture);
			}
		}
		
		internal static string NotFound {
			get {
				return ResourceManager.GetString("NotFound", resourceCulture);
			}
		}
		
		internal static string ServicePack {
			get {
				return ResourceManager.GetString("ServicePack", resourceCulture);
			}
		}
		
		internal static string SplashConfigExtension {
			get {
				return ResourceManager.GetString("SplashConfigExtension", resourceCulture);
			}
		}
		
		internal static string Version {
			get {
				return ResourceManager.GetString("Version", resourceCulture);
			}
		}
		
		internal static string WorkstationSoftware {
			get {
				return ResourceManager.GetString("WorkstationSoftware", resourceCulture);
			}
		}
	}
}
