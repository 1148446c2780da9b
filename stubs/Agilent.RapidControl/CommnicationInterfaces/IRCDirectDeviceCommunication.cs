// Stand-in for the device-control framework's direct communication with a module's firmware (outside code).
namespace Agilent.RapidControl.CommnicationInterfaces
{
    public interface IRCDirectDeviceCommunication
    {
        string Execute(string command);
    }
}
