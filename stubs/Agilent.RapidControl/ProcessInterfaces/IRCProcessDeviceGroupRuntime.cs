// Stand-in for the device-control framework's run-time query of a module driver (outside code): the run time (s) of its method settings.
namespace Agilent.RapidControl.ProcessInterfaces
{
    public interface IRCProcessDeviceGroupRuntime
    {
        void GetDeviceRuntime(out double runtime, out string errorMessage);
    }
}
