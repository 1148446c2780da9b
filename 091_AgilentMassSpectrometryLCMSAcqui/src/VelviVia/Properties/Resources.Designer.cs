namespace Agilent.MassSpectrometry.LCMSAcquisition.VelviVia.Properties {
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The discovery engine's messages, read from Resources.resx.
    /// </summary>
    internal class Resources {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Agilent.MassSpectrometry.LCMSAcquisition.VelviVia.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        private static string Get(string name) { return ResourceManager.GetString(name, Culture); }

        internal static string AUTO_CONFIG_EXCEPTION { get { return Get("AUTO_CONFIG_EXCEPTION"); } }
        internal static string CREATE_RC_DRIVER_EXCEPTION { get { return Get("CREATE_RC_DRIVER_EXCEPTION"); } }
        internal static string DeviceDisplayName_AppendOrdinalNumber { get { return Get("DeviceDisplayName_AppendOrdinalNumber"); } }
        internal static string Error_InstrConfigRW_Null { get { return Get("Error_InstrConfigRW_Null"); } }
        internal static string FAIL_GET_RC_MODULE_TYPE { get { return Get("FAIL_GET_RC_MODULE_TYPE"); } }
        internal static string IDS_NOT_SUPPORTED_DEVICE { get { return Get("IDS_NOT_SUPPORTED_DEVICE"); } }
    }
}
