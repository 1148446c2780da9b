// Stand-in for the device-control framework's request a plug-in provider sends its device through the host, answered by ReturnedRequestResponse (outside code).
namespace Agilent.RapidControl.UI.PlugInProviderInterfaces
{
    public delegate void UnifiedRequestResponseEventHandler(int deviceNumber, string xmlData);
}
