// Stand-in for the device-control framework's early maintenance feedback state reported by a plug-in (outside code).
namespace Agilent.RapidControl.UI.DashboardPlugInInterfaces
{
    public enum EMFStateEnum
    {
        Ok,
        Warning,
        Unspecified,
        Protected
    }
}
