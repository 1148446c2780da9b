// Stand-in for the LC dashboard's module header of a plug-in (outside code): the module's description from its configuration.
using Agilent.LCDrivers.LCBaseBO;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;

namespace Agilent.LCDrivers.Dashboard.LCDriversModulesUtil
{
    internal class PluginDeviceHeaderInformation : IRCDeviceHeaderInformation, IRCConfigModuleDescriptionDriverVersion
    {
        private readonly IGenericLCConfigBO m_configBO;

        public PluginDeviceHeaderInformation(IGenericLCConfigBO configBO, object deviceIcon)
        {
            m_configBO = configBO;
            DeviceIcon = deviceIcon;
            PluginAreaVisibility = PluginAreaVisibilityEnum.ShowPluginAreaAndStatusBar;
        }

        public object DeviceIcon { get; private set; }
        public IRCConfigModuleDescriptionDriverVersion ModuleDescription { get { return this; } }
        public IRCConfigModuleDescriptionDriverVersion[] SubModuleDescriptions { get { return new IRCConfigModuleDescriptionDriverVersion[0]; } }
        public PluginAreaVisibilityEnum PluginAreaVisibility { get; set; }

        public string ModuleID { get { return m_configBO.Config.ModuleType; } }
        public string ModuleDisplayName { get { return m_configBO.Config.DisplayName; } }
        public string DriverVersion { get { return GetType().Assembly.GetName().Version.ToString(); } }
        public string FirmwareRevision { get { return string.Empty; } }
        public string SerialNumber { get { return m_configBO.Config.SerialNumber; } }
        public string Vendor { get { return string.Empty; } }
        public IRCConnectionInfo ConnectionInfo { get { return null; } }
        public IRCKeyValueString[] AdditionalDescriptions { get { return new IRCKeyValueString[0]; } }
    }
}
