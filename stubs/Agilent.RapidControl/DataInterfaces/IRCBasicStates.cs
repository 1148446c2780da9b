// Stand-in for the device-control framework's basic states of a device (outside code).
using Agilent.RapidControl.Types;

namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCBasicStates
    {
        EDeviceConnectionStates ConnectionState { get; }

        EDeviceErrorStates ErrorState { get; }

        EDeviceReadyStates ReadyState { get; }

        EDeviceRunStates RunState { get; }
    }
}
