using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Agilent.MassSpectrometry.Reporting.Config
{
    [DebuggerNonUserCode()]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class resConfig
    {

        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal resConfig()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Agilent.MassSpectrometry.Reporting.Config.resConfig", typeof(resConfig).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string PathResolver_ConfigFileHasNoPathResolversDefined
        {
            get
            {
                return ResourceManager.GetString("PathResolver_ConfigFileHasNoPathResolversDefined", resourceCulture);
            }
        }

        internal static string PathResolver_FileOrFolderPathNullOrEmpty
        {
            get
            {
                return ResourceManager.GetString("PathResolver_FileOrFolderPathNullOrEmpty", resourceCulture);
            }
        }

        internal static string PathResolver_MethodInvocationFailed
        {
            get
            {
                return ResourceManager.GetString("PathResolver_MethodInvocationFailed", resourceCulture);
            }
        }

        internal static string PathResolver_MethodNotFound
        {
            get
            {
                return ResourceManager.GetString("PathResolver_MethodNotFound", resourceCulture);
            }
        }

        internal static string PathResolver_MethodSignatureInvalid
        {
            get
            {
                return ResourceManager.GetString("PathResolver_MethodSignatureInvalid", resourceCulture);
            }
        }

        internal static string PathResolver_NotFound
        {
            get
            {
                return ResourceManager.GetString("PathResolver_NotFound", resourceCulture);
            }
        }

        internal static string PathResolver_PathKeyNotDefined
        {
            get
            {
                return ResourceManager.GetString("PathResolver_PathKeyNotDefined", resourceCulture);
            }
        }

        internal static string PathResolver_ResolverNameNullOrEmpty
        {
            get
            {
                return ResourceManager.GetString("PathResolver_ResolverNameNullOrEmpty", resourceCulture);
            }
        }

        internal static string PathResolver_TypeNotFound
        {
            get
            {
                return ResourceManager.GetString("PathResolver_TypeNotFound", resourceCulture);
            }
        }
    }
}
