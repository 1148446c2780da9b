// Stand-in for the device-control framework's one injector of an injection: this and the next injection, and the injector type (outside code).
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCInjectorType
    {
        IRCInjectionType Injection { get; set; }

        IRCInjectionType NextInjection { get; set; }

        int InjectorTypeID { get; set; }
    }
}
