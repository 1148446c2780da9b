// Stand-in for the device-control framework's identification of a key value that has a unit (outside code).
namespace Agilent.RapidControl.KeyValueIdentificationInterfaces
{
    public interface IRCKeyIdentificationUnit : IRCKeyIdentification
    {
        string Unit { get; }
    }
}
