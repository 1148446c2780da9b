// Stand-in for the device-control framework's key identification interfaces (outside code): a key whose values are of type String.
namespace Agilent.RapidControl.KeyValueIdentificationInterfaces
{
    public interface IRCKeyIdentificationString : IRCKeyIdentification
    {
    }
}
