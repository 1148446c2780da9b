// Stand-in for the device-control framework's events a component provider raises to its host (outside code).
namespace Agilent.RapidControl.ComponentProvider
{
    public interface IRCComponentProviderBaseEvents
    {
        event UnifiedDriverRequestEventHandler DriverRequest;

        event UnifiedLogEntryEventHandler LogEntry;
    }
}
