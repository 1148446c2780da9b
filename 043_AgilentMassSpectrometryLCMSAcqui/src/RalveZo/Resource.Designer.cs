namespace Agilent.MassSpectrometry.LCMSAcquisition.RalveZo {
    using System.ComponentModel;
    using System.Globalization;
    using System.Resources;

    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    internal class Resource {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resource() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Agilent.MassSpectrometry.LCMSAcquisition.RalveZo.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string IDS_DLG_TITLE_DAMETHOD_OPEN {
            get {
                return ResourceManager.GetString("IDS_DLG_TITLE_DAMETHOD_OPEN", resourceCulture);
            }
        }

        internal static string IDS_ERR_HELP_NOT_INSTALLED {
            get {
                return ResourceManager.GetString("IDS_ERR_HELP_NOT_INSTALLED", resourceCulture);
            }
        }

        internal static string IDS_ERR_METH_DELETE {
            get {
                return ResourceManager.GetString("IDS_ERR_METH_DELETE", resourceCulture);
            }
        }

        internal static string IDS_ERR_MSG_QUAL_METH_EMPTY {
            get {
                return ResourceManager.GetString("IDS_ERR_MSG_QUAL_METH_EMPTY", resourceCulture);
            }
        }

        internal static string IDS_ERR_MSG_QUAL_METH_NOT_EXIST {
            get {
                return ResourceManager.GetString("IDS_ERR_MSG_QUAL_METH_NOT_EXIST", resourceCulture);
            }
        }

        internal static string IDS_ERR_MSG_QUAL_METH_XML_NOT_EXIST {
            get {
                return ResourceManager.GetString("IDS_ERR_MSG_QUAL_METH_XML_NOT_EXIST", resourceCulture);
            }
        }

        internal static string IDS_ERR_QUAL_NOT_INSTALLED {
            get {
                return ResourceManager.GetString("IDS_ERR_QUAL_NOT_INSTALLED", resourceCulture);
            }
        }

        internal static string IDS_ERR_QUALMETH_NOT_EXIST {
            get {
                return ResourceManager.GetString("IDS_ERR_QUALMETH_NOT_EXIST", resourceCulture);
            }
        }

        internal static string IDS_MSG_METH_DELETE_CONFIRM {
            get {
                return ResourceManager.GetString("IDS_MSG_METH_DELETE_CONFIRM", resourceCulture);
            }
        }

        internal static string IDS_STR_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("IDS_STR_DIALOG_TITLE", resourceCulture);
            }
        }

        internal static string IDS_STR_METHMSG_METHCOPIED {
            get {
                return ResourceManager.GetString("IDS_STR_METHMSG_METHCOPIED", resourceCulture);
            }
        }

        internal static string IDS_STR_METHMSG_METHLINKED {
            get {
                return ResourceManager.GetString("IDS_STR_METHMSG_METHLINKED", resourceCulture);
            }
        }

        internal static string IDS_STR_METHMSG_SELECTMETHOD {
            get {
                return ResourceManager.GetString("IDS_STR_METHMSG_SELECTMETHOD", resourceCulture);
            }
        }

        internal static string Info {
            get {
                return ResourceManager.GetString("Info", resourceCulture);
            }
        }

        internal static string Method {
            get {
                return ResourceManager.GetString("Method", resourceCulture);
            }
        }
    }
}
