// Stand-in for the device-control framework's one injector type (outside code).
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCInjectorDescription
    {
        int ID { get; }
    }
}
