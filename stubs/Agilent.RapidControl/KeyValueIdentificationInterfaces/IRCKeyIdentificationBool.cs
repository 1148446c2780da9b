// Stand-in for the device-control framework's key identification interfaces (outside code): a key whose values are of type Bool.
namespace Agilent.RapidControl.KeyValueIdentificationInterfaces
{
    public interface IRCKeyIdentificationBool : IRCKeyIdentification
    {
    }
}
