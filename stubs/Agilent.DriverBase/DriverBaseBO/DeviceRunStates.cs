// Stand-in for the LC driver framework's module run states (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public enum DeviceRunStates
    {
        Unknown,
        DEVRUN_INIT,
        NotReady,
        Ready,
        PreRun,
        Run,
        PostRun,
        Error
    }
}
