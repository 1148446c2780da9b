// Stand-in for the device-control framework's device header information of a dashboard plug-in: module description, icon, sub-modules (outside code).
using Agilent.RapidControl.ConfigInterfaces;

namespace Agilent.RapidControl.UI.DashboardPlugInInterfaces
{
    public interface IRCDeviceHeaderInformation
    {
        object DeviceIcon { get; }

        IRCConfigModuleDescriptionDriverVersion ModuleDescription { get; }

        IRCConfigModuleDescriptionDriverVersion[] SubModuleDescriptions { get; }

        PluginAreaVisibilityEnum PluginAreaVisibility { get; set; }
    }
}
