// Stand-in for the device-control framework's description of an injector: its inject locations (outside code).
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCInjectorInfo
    {
        IRCInjectLocation[] InjectLocation { get; }
    }
}
