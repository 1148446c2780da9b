namespace Agilent.MassSpectrometry.LCMSAcquisition.RalveRel.Properties
{
    /// <summary>
    /// Strongly-typed resource class for the worklist menu strings.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class WorklistMenuResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal WorklistMenuResources()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Agilent.MassSpectrometry.LCMSAcquisition.RalveRel.Properties.WorklistMenuResources", typeof(WorklistMenuResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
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

        internal static string IDS_STR_MNU_ADDCOLUMNS
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_ADDCOLUMNS", resourceCulture); }
        }

        internal static string IDS_STR_MNU_ADDMULTISAMPLES
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_ADDMULTISAMPLES", resourceCulture); }
        }

        internal static string IDS_STR_MNU_ADDREPLICATE
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_ADDREPLICATE", resourceCulture); }
        }

        internal static string IDS_STR_MNU_ADDSAMPLE
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_ADDSAMPLE", resourceCulture); }
        }

        internal static string IDS_STR_MNU_ADDSCRIPT
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_ADDSCRIPT", resourceCulture); }
        }

        internal static string IDS_STR_MNU_ADDWORKLIST
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_ADDWORKLIST", resourceCulture); }
        }

        internal static string IDS_STR_MNU_DELETECOLUMNS
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_DELETECOLUMNS", resourceCulture); }
        }

        internal static string IDS_STR_MNU_DELETEROWS
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_DELETEROWS", resourceCulture); }
        }

        internal static string IDS_STR_MNU_IMPORTWORKLIST
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_IMPORTWORKLIST", resourceCulture); }
        }

        internal static string IDS_STR_MNU_INSERTCOLUMNS
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_INSERTCOLUMNS", resourceCulture); }
        }

        internal static string IDS_STR_MNU_INSERTSAMPLE
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_INSERTSAMPLE", resourceCulture); }
        }

        internal static string IDS_STR_MNU_INSERTSCRIPT
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_INSERTSCRIPT", resourceCulture); }
        }

        internal static string IDS_STR_MNU_MODIFYCOLUMNS
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_MODIFYCOLUMNS", resourceCulture); }
        }

        internal static string IDS_STR_MNU_SHOWHIDECOLUMNS
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_SHOWHIDECOLUMNS", resourceCulture); }
        }

        internal static string IDS_STR_MNU_TRACKWORKLISTRUN
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_TRACKWORKLISTRUN", resourceCulture); }
        }

        internal static string IDS_STR_MNU_TT_ADDCOLUMNS
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_TT_ADDCOLUMNS", resourceCulture); }
        }

        internal static string IDS_STR_MNU_TT_ADDMULTISAMPLES
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_TT_ADDMULTISAMPLES", resourceCulture); }
        }

        internal static string IDS_STR_MNU_TT_ADDREPLICATE
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_TT_ADDREPLICATE", resourceCulture); }
        }

        internal static string IDS_STR_MNU_TT_ADDSAMPLE
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_TT_ADDSAMPLE", resourceCulture); }
        }

        internal static string IDS_STR_MNU_TT_ADDSCRIPT
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_TT_ADDSCRIPT", resourceCulture); }
        }

        internal static string IDS_STR_MNU_TT_ADDWORKLIST
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_TT_ADDWORKLIST", resourceCulture); }
        }

        internal static string IDS_STR_MNU_TT_DELETECOLUMNS
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_TT_DELETECOLUMNS", resourceCulture); }
        }

        internal static string IDS_STR_MNU_TT_DELETEROWS
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_TT_DELETEROWS", resourceCulture); }
        }

        internal static string IDS_STR_MNU_TT_IMPORTWORKLIST
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_TT_IMPORTWORKLIST", resourceCulture); }
        }

        internal static string IDS_STR_MNU_TT_INSERTCOLUMNS
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_TT_INSERTCOLUMNS", resourceCulture); }
        }

        internal static string IDS_STR_MNU_TT_INSERTSAMPLE
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_TT_INSERTSAMPLE", resourceCulture); }
        }

        internal static string IDS_STR_MNU_TT_INSERTSCRIPT
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_TT_INSERTSCRIPT", resourceCulture); }
        }

        internal static string IDS_STR_MNU_TT_MODIFYCOLUMNS
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_TT_MODIFYCOLUMNS", resourceCulture); }
        }

        internal static string IDS_STR_MNU_TT_SHOWHIDECOLUMNS
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_TT_SHOWHIDECOLUMNS", resourceCulture); }
        }

        internal static string IDS_STR_MNU_TT_TRACKWORKLISTRUN
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_TT_TRACKWORKLISTRUN", resourceCulture); }
        }

        internal static string IDS_STR_MNU_TT_WORKLISTREPORT
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_TT_WORKLISTREPORT", resourceCulture); }
        }

        internal static string IDS_STR_MNU_TT_WORKLISTRUNPARAMETERS
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_TT_WORKLISTRUNPARAMETERS", resourceCulture); }
        }

        internal static string IDS_STR_MNU_WORKLISTREPORT
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_WORKLISTREPORT", resourceCulture); }
        }

        internal static string IDS_STR_MNU_WORKLISTRUNPARAMETERS
        {
            get { return ResourceManager.GetString("IDS_STR_MNU_WORKLISTRUNPARAMETERS", resourceCulture); }
        }
    }
}
