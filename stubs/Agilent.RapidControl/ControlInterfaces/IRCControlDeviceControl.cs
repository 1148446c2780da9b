// Stand-in for the device-control framework's direct control side of a module driver: direct-control and request strings (outside code).
namespace Agilent.RapidControl.ControlInterfaces
{
    public interface IRCControlDeviceControl
    {
        void DoDirectControl(string directControlStr);

        void DoRequestResponse(string requestStr, out string responseStr);
    }
}
