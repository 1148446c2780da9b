// Stand-in for the device-control framework's request of a component provider to its device's driver (outside code).
namespace Agilent.RapidControl.ComponentProvider
{
    public delegate void UnifiedDriverRequestEventHandler(int deviceNumber, string xmlRequest);
}
