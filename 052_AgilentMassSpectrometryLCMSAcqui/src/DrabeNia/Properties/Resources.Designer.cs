// The part's string resources (Resources.resx beside this file), read by name.
namespace Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia.Properties
{
    using System.Globalization;
    using System.Resources;

    internal class Resources
    {
        static ResourceManager resourceMan;
        static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string IDS_CANNOT_ADD_NULL_SAMPLECONTAINER
        {
            get { return ResourceManager.GetString("IDS_CANNOT_ADD_NULL_SAMPLECONTAINER", resourceCulture); }
        }

        internal static string IDS_COLUMNS
        {
            get { return ResourceManager.GetString("IDS_COLUMNS", resourceCulture); }
        }

        internal static string IDS_CONTAINER_GROUP_NAME
        {
            get { return ResourceManager.GetString("IDS_CONTAINER_GROUP_NAME", resourceCulture); }
        }

        internal static string IDS_CONTAINER_GROUP_NUMBER
        {
            get { return ResourceManager.GetString("IDS_CONTAINER_GROUP_NUMBER", resourceCulture); }
        }

        internal static string IDS_CONTAINER_GROUP_TYPE
        {
            get { return ResourceManager.GetString("IDS_CONTAINER_GROUP_TYPE", resourceCulture); }
        }

        internal static string IDS_CONTAINER_NAME
        {
            get { return ResourceManager.GetString("IDS_CONTAINER_NAME", resourceCulture); }
        }

        internal static string IDS_COULD_NOT_GET_CONTAINER_ROWS
        {
            get { return ResourceManager.GetString("IDS_COULD_NOT_GET_CONTAINER_ROWS", resourceCulture); }
        }

        internal static string IDS_COULD_NOT_GET_CONTAINER_TYPE_ROWS
        {
            get { return ResourceManager.GetString("IDS_COULD_NOT_GET_CONTAINER_TYPE_ROWS", resourceCulture); }
        }

        internal static string IDS_COULD_NOT_GET_FIX_CONTAINERS
        {
            get { return ResourceManager.GetString("IDS_COULD_NOT_GET_FIX_CONTAINERS", resourceCulture); }
        }

        internal static string IDS_COULD_NOT_GET_LOCATION_ROWS
        {
            get { return ResourceManager.GetString("IDS_COULD_NOT_GET_LOCATION_ROWS", resourceCulture); }
        }

        internal static string IDS_IS_VIAL
        {
            get { return ResourceManager.GetString("IDS_IS_VIAL", resourceCulture); }
        }

        internal static string IDS_LOCATION
        {
            get { return ResourceManager.GetString("IDS_LOCATION", resourceCulture); }
        }

        internal static string IDS_NO_PLATE_CONFIGURED
        {
            get { return ResourceManager.GetString("IDS_NO_PLATE_CONFIGURED", resourceCulture); }
        }

        internal static string IDS_NULL_PLATE_INFO
        {
            get { return ResourceManager.GetString("IDS_NULL_PLATE_INFO", resourceCulture); }
        }

        internal static string IDS_ROWS
        {
            get { return ResourceManager.GetString("IDS_ROWS", resourceCulture); }
        }

        internal static string IDS_SHAPE
        {
            get { return ResourceManager.GetString("IDS_SHAPE", resourceCulture); }
        }

        internal static string IDS_STR_NOTRAY
        {
            get { return ResourceManager.GetString("IDS_STR_NOTRAY", resourceCulture); }
        }

        internal static string IDS_TRAY_NAME_CANNOT_BE_EMPTY
        {
            get { return ResourceManager.GetString("IDS_TRAY_NAME_CANNOT_BE_EMPTY", resourceCulture); }
        }

        internal static string IDS_TRAY_NUMBER_CANNOT_BE_EMPTY
        {
            get { return ResourceManager.GetString("IDS_TRAY_NUMBER_CANNOT_BE_EMPTY", resourceCulture); }
        }
    }
}
