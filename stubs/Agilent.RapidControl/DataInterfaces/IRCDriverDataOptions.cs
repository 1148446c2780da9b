// Stand-in for the device-control framework's driver data options (outside code): how a driver asks for its data.
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCDriverDataOptions
    {
        int Scope { get; }

        EDriverDataMode Mode { get; }
    }
}
