namespace Agilent.MassSpectrometry.LCMSAcquisition.DravoVia.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
    internal class Resource
    {
        private static CultureInfo resourceCulture;
        private static ResourceManager resourceMan;

        internal Resource()
        {
        }

        internal static string CorruptPropertiesFile =>
            ResourceManager.GetString("CorruptPropertiesFile", resourceCulture);

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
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

        internal static string IDS_ACQ_PART =>
            ResourceManager.GetString("IDS_ACQ_PART", resourceCulture);

        internal static string IDS_CAPTION =>
            ResourceManager.GetString("IDS_CAPTION", resourceCulture);

        internal static string IDS_DA_PART =>
            ResourceManager.GetString("IDS_DA_PART", resourceCulture);

        internal static string IDS_ERR_CANNOTOPENFILE =>
            ResourceManager.GetString("IDS_ERR_CANNOTOPENFILE", resourceCulture);

        internal static string IDS_ERR_FAILEDTOINITIALZE =>
            ResourceManager.GetString("IDS_ERR_FAILEDTOINITIALZE", resourceCulture);

        internal static string IDS_ERR_FILECORRUPT =>
            ResourceManager.GetString("IDS_ERR_FILECORRUPT", resourceCulture);

        internal static string IDS_ERR_INVALIDDATA =>
            ResourceManager.GetString("IDS_ERR_INVALIDDATA", resourceCulture);

        internal static string IDS_ERR_INVALIDPARAM =>
            ResourceManager.GetString("IDS_ERR_INVALIDPARAM", resourceCulture);

        internal static string IDS_ERR_METHODFAILED =>
            ResourceManager.GetString("IDS_ERR_METHODFAILED", resourceCulture);

        internal static string IDS_ERR_METHODTYPEMISMATCH =>
            ResourceManager.GetString("IDS_ERR_METHODTYPEMISMATCH", resourceCulture);

        internal static string IDS_ERR_NLSLOADFAIL =>
            ResourceManager.GetString("IDS_ERR_NLSLOADFAIL", resourceCulture);

        internal static string IDS_ERR_SYSTEMHELPER =>
            ResourceManager.GetString("IDS_ERR_SYSTEMHELPER", resourceCulture);

        internal static string IDS_NULL_CONTEXT_OBJECT =>
            ResourceManager.GetString("IDS_NULL_CONTEXT_OBJECT", resourceCulture);

        internal static string IDS_NULL_METHOD_PROPERTIES =>
            ResourceManager.GetString("IDS_NULL_METHOD_PROPERTIES", resourceCulture);

        internal static string IDS_STR_CONTROL_NODE =>
            ResourceManager.GetString("IDS_STR_CONTROL_NODE", resourceCulture);

        internal static string IDS_STR_HELP_UNAVAILABLE =>
            ResourceManager.GetString("IDS_STR_HELP_UNAVAILABLE", resourceCulture);

        internal static string IDS_STR_TITLE =>
            ResourceManager.GetString("IDS_STR_TITLE", resourceCulture);

        internal static string MethodDoesNotExistOrInaccessible =>
            ResourceManager.GetString("MethodDoesNotExistOrInaccessible", resourceCulture);

        internal static string MethodParamEnumValueNotSupported =>
            ResourceManager.GetString("MethodParamEnumValueNotSupported", resourceCulture);

        internal static string MethodSaveFailed_NoMethodLoaded =>
            ResourceManager.GetString("MethodSaveFailed_NoMethodLoaded", resourceCulture);

        internal static string mthodInfoPane =>
            ResourceManager.GetString("mthodInfoPane", resourceCulture);

        internal static string NullOrEmptyMethodPath =>
            ResourceManager.GetString("NullOrEmptyMethodPath", resourceCulture);

        internal static string PostRunScriptSelectionFailed =>
            ResourceManager.GetString("PostRunScriptSelectionFailed", resourceCulture);

        internal static string PreRunScriptSelectionFailed =>
            ResourceManager.GetString("PreRunScriptSelectionFailed", resourceCulture);

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("Agilent.MassSpectrometry.LCMSAcquisition.DravoVia.Properties.Resource", typeof(Resource).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }
    }
}
