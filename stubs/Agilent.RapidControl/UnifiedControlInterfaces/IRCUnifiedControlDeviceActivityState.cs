// Stand-in for the device-control framework's activity state of the modules of a unified driver (outside code).
using Agilent.RapidControl.Types;

namespace Agilent.RapidControl.UnifiedControlInterfaces
{
    public interface IRCUnifiedControlDeviceActivityState
    {
        void SetDeviceActivityState(int deviceNum, ERCDeviceActivityState state);
    }
}
