// Stand-in for the device-control framework's configuration options of a module (outside code); callers only hand it on.
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCConfigOptions
    {
    }
}
