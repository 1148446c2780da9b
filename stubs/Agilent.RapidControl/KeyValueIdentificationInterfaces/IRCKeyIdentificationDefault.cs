// Stand-in for the device-control framework's key identification interfaces (outside code): a key that has a default value.
namespace Agilent.RapidControl.KeyValueIdentificationInterfaces
{
    public interface IRCKeyIdentificationDefault : IRCKeyIdentification
    {
        Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue CreateDefaultValue();
    }
}
