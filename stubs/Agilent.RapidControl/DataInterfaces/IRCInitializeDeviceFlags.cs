// Stand-in for the device-control framework's flags of a device initialization (outside code).
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCInitializeDeviceFlags
    {
        bool BaselineCheck { get; set; }

        bool Preview { get; set; }

        bool Shutdown { get; set; }
    }
}
