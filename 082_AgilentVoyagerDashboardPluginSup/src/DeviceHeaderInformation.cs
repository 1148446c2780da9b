/*
 * Holds what a dashboard header shows for a device: an icon, the main module description, the
 * descriptions of sub-modules and whether the plugin area is visible. DashboardPluginBase creates
 * one, and its SetDeviceInformation fills in the module description from the instrument
 * configuration.
 */
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using Agilent.RapidControl.Types;

namespace Agilent.Voyager.DashboardPluginSupport
{
    /// <summary>
    /// Device Information Class
    /// </summary>
    public class DeviceHeaderInformation : IRCDeviceHeaderInformation
    {
        /// <summary>
        /// Stored as given; the object type is left to whoever reads it.
        /// </summary>
        private object _deviceIcon;
        /// <summary>
        /// Null until a caller assigns a module description.
        /// </summary>
        private IRCConfigModuleDescriptionDriverVersion _configModuleDesc;
        private IRCConfigModuleDescriptionDriverVersion[] _subModuleDescriptions;

        /// <summary>
        /// Constructor
        /// </summary>
        public DeviceHeaderInformation()
        {
            // Enums are not defaulted do not assume somethign is displayed if not specified
            this.PluginAreaVisibility = PluginAreaVisibilityEnum.NotVisible;
            // Starts as an empty array so readers can enumerate sub-modules without a null check;
            // the setter takes any value, including null.
            _subModuleDescriptions = new IRCConfigModuleDescriptionDriverVersion[0];
        }

        /// <summary>
        /// DeviceIcon
        /// </summary>
        public object DeviceIcon 
        {
            get
            {
                return _deviceIcon;
            }
            set
            {
                _deviceIcon = value;
            }
        }

        /// <summary>
        /// ModuleDescription
        /// </summary>
        public IRCConfigModuleDescriptionDriverVersion ModuleDescription
        {
            get
            {
                return _configModuleDesc;
            }
            set
            {
                _configModuleDesc = value;
            }
        }

        /// <summary>
        /// PluginAreaVisibility
        /// </summary>
        public PluginAreaVisibilityEnum PluginAreaVisibility { get; set; }

        /// <summary>
        /// SubModuleDescriptions
        /// </summary>
        public IRCConfigModuleDescriptionDriverVersion[] SubModuleDescriptions
        {
            get
            {
                return _subModuleDescriptions;
            }
            set
            {
                _subModuleDescriptions = value;
            }
        }
    }
}
