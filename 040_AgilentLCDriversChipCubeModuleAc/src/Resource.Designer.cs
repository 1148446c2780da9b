namespace Agilent.LCDrivers.ChipCube.ModuleAccess {
    using System;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Texts and firmware mappings of the chip module access (Resource.resx): the messages it logs
    /// and, for the instruction builder, how configuration, method and device settings map to
    /// firmware instructions.
    /// </summary>
    internal class Resource {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resource() {
        }

        internal static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new ResourceManager("Agilent.LCDrivers.ChipCube.ModuleAccess.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>Mapping of the chip module configuration to firmware instructions.</summary>
        internal static string ChipCubeConfig2FW {
            get { return ResourceManager.GetString("ChipCubeConfig2FW", resourceCulture); }
        }

        /// <summary>Mapping of the chip module method to firmware instructions.</summary>
        internal static string ChipCubeMethod2FW {
            get { return ResourceManager.GetString("ChipCubeMethod2FW", resourceCulture); }
        }

        /// <summary>Mapping of the chip module device settings to firmware instructions.</summary>
        internal static string ChipCubeDeviceSettings2FW {
            get { return ResourceManager.GetString("ChipCubeDeviceSettings2FW", resourceCulture); }
        }

        internal static string String_ConfigurationChanged {
            get { return ResourceManager.GetString("String_ConfigurationChanged", resourceCulture); }
        }

        internal static string String_ProtocolError {
            get { return ResourceManager.GetString("String_ProtocolError", resourceCulture); }
        }

        /// <summary>Message when a chip of unknown type is ejected; {0} is its chip id.</summary>
        internal static string String_EjectUnknownChip {
            get { return ResourceManager.GetString("String_EjectUnknownChip", resourceCulture); }
        }
    }
}
