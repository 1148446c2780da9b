namespace Agilent.MassSpectrometry.LCMSAcquisition.TormeZa.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The part's messages, read from its Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Agilent.MassSpectrometry.LCMSAcquisition.TormeZa.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string DataStoreCanNotBeObtained { get { return ResourceManager.GetString("DataStoreCanNotBeObtained", Culture); } }

        internal static string DataStoreDataItemStoreError { get { return ResourceManager.GetString("DataStoreDataItemStoreError", Culture); } }

        internal static string DataStoreIRCDriverDataOptionsNull { get { return ResourceManager.GetString("DataStoreIRCDriverDataOptionsNull", Culture); } }

        internal static string DataStoreUnavailable { get { return ResourceManager.GetString("DataStoreUnavailable", Culture); } }

        internal static string DataStoreUnlockItemError { get { return ResourceManager.GetString("DataStoreUnlockItemError", Culture); } }
    }
}
