// Stand-in for the device-control framework's visibility of a plug-in's area on the dashboard (outside code).
namespace Agilent.RapidControl.UI.DashboardPlugInInterfaces
{
    public enum PluginAreaVisibilityEnum
    {
        NotVisible,
        ShowPluginAreaOnly,
        ShowPluginAreaAndStatusBar
    }
}
