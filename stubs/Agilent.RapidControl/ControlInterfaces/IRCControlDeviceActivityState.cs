// Stand-in for the device-control framework's activity state (on, standby) of a module driver (outside code).
using Agilent.RapidControl.Types;

namespace Agilent.RapidControl.ControlInterfaces
{
    public interface IRCControlDeviceActivityState
    {
        void SetDeviceActivityState(ERCDeviceActivityState state);
    }
}
