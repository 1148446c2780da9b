// Stand-in for the device-control framework's direct control command a plug-in provider sends its device through the host (outside code).
namespace Agilent.RapidControl.UI.PlugInProviderInterfaces
{
    public delegate void UnifiedDirectControlEventHandler(int deviceNumber, string xmlData);
}
