// Stand-in for the device-control framework's event delegate (outside code): an editor's entry for the logbook.
namespace Agilent.RapidControl.Types
{
    public delegate void LogEntryEventHandler(string logMessage, string localizedMessage);
}
