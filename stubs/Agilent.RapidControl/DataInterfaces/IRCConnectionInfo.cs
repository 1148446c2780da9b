// Stand-in for the device-control framework's connection of a device (outside code).
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCConnectionInfo
    {
        string Address { get; set; }

        string Details { get; }

        bool SharedPort { get; }

        string SubAddress { get; }

        string Type { get; set; }
    }
}
