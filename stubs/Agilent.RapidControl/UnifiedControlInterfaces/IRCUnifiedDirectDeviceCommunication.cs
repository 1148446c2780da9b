// Stand-in for the device-control framework's direct device communication of a unified driver (outside code): commands as XML strings, device events through the callback.
namespace Agilent.RapidControl.UnifiedControlInterfaces
{
    public delegate void UnifiedDirectDeviceCommunicationCallback(int deviceNum, string eventData);

    public interface IRCUnifiedDirectDeviceCommunication
    {
        event UnifiedDirectDeviceCommunicationCallback Callback;

        string Execute(int deviceNum, string command);
    }
}
