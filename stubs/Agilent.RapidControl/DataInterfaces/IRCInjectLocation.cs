// Stand-in for the device-control framework's one inject location of an injector and the injector types it takes (outside code).
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCInjectLocation
    {
        IRCInjectorDescription[] InjectorDescriptions { get; }
    }
}
