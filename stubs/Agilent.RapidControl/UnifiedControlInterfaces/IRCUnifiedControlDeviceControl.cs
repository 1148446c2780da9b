// Stand-in for the device-control framework's direct control side of a unified driver (outside code).
namespace Agilent.RapidControl.UnifiedControlInterfaces
{
    public interface IRCUnifiedControlDeviceControl
    {
        void DoDirectControl(int deviceNum, string directControlStr);

        void DoRequestResponse(int deviceNum, string requestStr, out string responseStr);
    }
}
