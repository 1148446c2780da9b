// Stand-in for the device-control framework's injection information handed to the injecting modules at run start (outside code).
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCInjectionInfo
    {
        IRCInjectorType[] Injectors { get; set; }
    }
}
