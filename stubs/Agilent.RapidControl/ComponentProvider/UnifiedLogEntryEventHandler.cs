// Stand-in for the device-control framework's log entry a component provider hands its host (outside code).
namespace Agilent.RapidControl.ComponentProvider
{
    public delegate void UnifiedLogEntryEventHandler(int deviceNumber, string xmlLogEntry);
}
