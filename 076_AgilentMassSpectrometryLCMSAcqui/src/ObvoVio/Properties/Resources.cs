/*
 * A typed accessor for a second resource table, read through its own lazily created
 * ResourceManager whose base name differs from the console's, with a culture shared by all its
 * properties.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.ObvoVio.Properties
{
    /// <summary>Strings and images of the console, read from Resources.resx.</summary>
    internal class Resources
    {
        /// <summary>
        /// Created on the first read of ResourceManager and reused for every later lookup in this
        /// class.
        /// </summary>
        static System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Null by default, which makes lookups use the calling thread's CurrentUICulture.
        /// </summary>
        static System.Globalization.CultureInfo resourceCulture;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("Agilent.MassSpectrometry.LCMSAcquisition.ObvoVio.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Setting this affects every later property read in this class only, since the other
        /// accessor keeps its own culture field.
        /// </summary>
        internal static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        /// Shares its key with the console accessor but is read from a different resource, so the
        /// two values can differ.
        /// </summary>
        internal static string Console { get { return ResourceManager.GetString("Console", resourceCulture); } }
        internal static string Error_UnhandledAppDomainException { get { return ResourceManager.GetString("Error_UnhandledAppDomainException", resourceCulture); } }
        internal static string IDS_ENTER_CORRECT_FILE_NAME { get { return ResourceManager.GetString("IDS_ENTER_CORRECT_FILE_NAME", resourceCulture); } }
        internal static string IDS_LAYOUT_TITLE { get { return ResourceManager.GetString("IDS_LAYOUT_TITLE", resourceCulture); } }
        internal static string IDS_STR_DIALOGLAYOUT_NODE { get { return ResourceManager.GetString("IDS_STR_DIALOGLAYOUT_NODE", resourceCulture); } }
        internal static string IDS_STR_HELP_UNAVAILABLE { get { return ResourceManager.GetString("IDS_STR_HELP_UNAVAILABLE", resourceCulture); } }
        internal static string IDS_STR_LAYOUTFILEPRESENT { get { return ResourceManager.GetString("IDS_STR_LAYOUTFILEPRESENT", resourceCulture); } }
        internal static string IDS_STR_MODE_LOAD { get { return ResourceManager.GetString("IDS_STR_MODE_LOAD", resourceCulture); } }
        internal static string IDS_STR_MODE_LOAD_CAPTION { get { return ResourceManager.GetString("IDS_STR_MODE_LOAD_CAPTION", resourceCulture); } }
        internal static string IDS_STR_MODE_LOAD_TEXT { get { return ResourceManager.GetString("IDS_STR_MODE_LOAD_TEXT", resourceCulture); } }
        internal static string IDS_STR_MODE_SAVE { get { return ResourceManager.GetString("IDS_STR_MODE_SAVE", resourceCulture); } }
        internal static string IDS_STR_MODE_SAVE_CAPTION { get { return ResourceManager.GetString("IDS_STR_MODE_SAVE_CAPTION", resourceCulture); } }
        internal static string IDS_STR_MODE_SAVE_TEXT { get { return ResourceManager.GetString("IDS_STR_MODE_SAVE_TEXT", resourceCulture); } }
        /// <summary>
        /// Returned as stored; an absent entry yields null.
        /// </summary>
        internal static string IDS_STR_MUTEX { get { return ResourceManager.GetString("IDS_STR_MUTEX", resourceCulture); } }
        internal static string IDS_STR_TITLE { get { return ResourceManager.GetString("IDS_STR_TITLE", resourceCulture); } }
    }
}
