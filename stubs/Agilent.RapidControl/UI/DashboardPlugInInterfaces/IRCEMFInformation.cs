// Stand-in for the device-control framework's early maintenance feedback of a device (outside code).
namespace Agilent.RapidControl.UI.DashboardPlugInInterfaces
{
    public interface IRCEMFInformation
    {
        string Description { get; }

        EMFStateEnum EMFState { get; }
    }
}
