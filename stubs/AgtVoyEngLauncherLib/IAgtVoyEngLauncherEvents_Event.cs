// Stand-in for the engine launcher's (COM server) outgoing event interface.
namespace AgtVoyEngLauncherLib
{
    public interface IAgtVoyEngLauncherEvents_Event
    {
        event IAgtVoyEngLauncherEvents_OnEngineStateChangedEventHandler OnEngineStateChanged;
    }
}
