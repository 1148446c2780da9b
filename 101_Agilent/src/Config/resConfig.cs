using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Security;

namespace Agilent.Config
{
    /// <summary>
    /// A class that backs resource string.
    /// </summary>
    [DebuggerNonUserCode]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
    [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "resourceMan", Justification = "Auto-generated code.")]
    internal class resConfig
    {
        #region Private Data

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        #endregion Private Data

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="T:resConfig"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal resConfig()
        {
        }

        #endregion Construction

        #region Properties

        /// <summary>
        /// Gets the cached ResourceManager instance used by this class.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("Agilent.Config.resConfig", typeof(resConfig).Assembly);
                    resourceMan = temp;
                }

                return resourceMan;
            }
        }

        /// <summary>
        /// Gets or sets the culture used for all resource lookups of this class.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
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

        /// <summary>
        /// Gets Localized resource message is similar to Configuration file {0} has no pathresolver sections defined.
        /// </summary>
        internal static string PathResolver_ConfigFileHasNoPathResolversDefined
        {
            get
            {
                return ResourceManager.GetString("PathResolver_ConfigFileHasNoPathResolversDefined", resourceCulture);
            }
        }

        /// <summary>
        /// Gets Localized resource message is similar to File or folder path name is empty or null. Please refer to the documentation for proper usage.
        /// </summary>
        internal static string PathResolver_FileOrFolderPathNullOrEmpty
        {
            get
            {
                return ResourceManager.GetString("PathResolver_FileOrFolderPathNullOrEmpty", resourceCulture);
            }
        }

        /// <summary>
        /// Gets Localized resource message is similar to PathResolverName: '{0}': Type: '{1}': Assembly '{2}': Invocation of the path resolution method '{3}' failed.
        /// {4}.
        /// </summary>
        internal static string PathResolver_MethodInvocationFailed
        {
            get
            {
                return ResourceManager.GetString("PathResolver_MethodInvocationFailed", resourceCulture);
            }
        }

        /// <summary>
        /// Gets Localized resource message is similar to PathResolverName: '{0}': Type: '{1}' found in assembly '{2}', however method '{3}' is invalid or does not exist..
        /// </summary>
        internal static string PathResolver_MethodNotFound
        {
            get
            {
                return ResourceManager.GetString("PathResolver_MethodNotFound", resourceCulture);
            }
        }

        /// <summary>
        /// Gets Localized resource message is similar to PathResolverName: '{0}': Type: '{1}' found in assembly '{2}', however method '{3}' has invalid signature..
        /// </summary>
        internal static string PathResolver_MethodSignatureInvalid
        {
            get
            {
                return ResourceManager.GetString("PathResolver_MethodSignatureInvalid", resourceCulture);
            }
        }

        /// <summary>
        /// Gets Localized resource message is similar to Path Resolver with PathResolver name: {0} not found. Make sure that the configuration file contains Path Resolver. PathResolver names are case sensitive..
        /// </summary>
        internal static string PathResolver_NotFound
        {
            get
            {
                return ResourceManager.GetString("PathResolver_NotFound", resourceCulture);
            }
        }

        /// <summary>
        /// Gets Localized resource message is similar to No path key '{1}' defined for PathResolver '{0}'.
        /// </summary>
        internal static string PathResolver_PathKeyNotDefined
        {
            get
            {
                return ResourceManager.GetString("PathResolver_PathKeyNotDefined", resourceCulture);
            }
        }

        /// <summary>
        /// Gets Localized resource message is similar to pathResolverName name is empty or null. Please refer to the documentation for proper usage.
        /// </summary>
        internal static string PathResolver_ResolverNameNullOrEmpty
        {
            get
            {
                return ResourceManager.GetString("PathResolver_ResolverNameNullOrEmpty", resourceCulture);
            }
        }

        /// <summary>
        /// Gets Localized resource message is similar to PathResolverName: '{0}': Failed to create PathProviderType instance. Type: '{1}' not found in assembly '{2}'..
        /// </summary>
        internal static string PathResolver_TypeNotFound
        {
            get
            {
                return ResourceManager.GetString("PathResolver_TypeNotFound", resourceCulture);
            }
        }

        #endregion Properties
    }
}
