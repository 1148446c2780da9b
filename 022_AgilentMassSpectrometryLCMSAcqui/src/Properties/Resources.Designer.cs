namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyContextInfo.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly-typed resource class for the messages of this assembly.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyContextInfo.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string InvalidFilePath
        {
            get { return ResourceManager.GetString("InvalidFilePath", resourceCulture); }
        }

        internal static string NullComplianceHandler
        {
            get { return ResourceManager.GetString("NullComplianceHandler", resourceCulture); }
        }

        internal static string InvalidPrivilegeSet
        {
            get { return ResourceManager.GetString("InvalidPrivilegeSet", resourceCulture); }
        }

        internal static string NullComplianceObject
        {
            get { return ResourceManager.GetString("NullComplianceObject", resourceCulture); }
        }
    }
}
