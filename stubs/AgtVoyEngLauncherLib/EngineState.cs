// Stand-in for the engine launcher's (COM server) engine states. The callers spell the same state in several ways;
// each spelling is a member of the same value.
namespace AgtVoyEngLauncherLib
{
    public enum EngineState
    {
        NotRunning = 0,
        NOT_RUNNING = NotRunning,
        ENGINE_NOT_RUNNING = NotRunning,
        EngStateDown = NotRunning,
        STATE_STOPPED = NotRunning,
        Closed = NotRunning,
        Initializing = 1,
        Running = 2,
        enginesRunning = Running,
        Loaded = Running,
        Ready = Running,
        NotResponding = 3,
        NOT_RESPONDING = NotResponding,
        STATE_ERROR = NotResponding
    }
}
