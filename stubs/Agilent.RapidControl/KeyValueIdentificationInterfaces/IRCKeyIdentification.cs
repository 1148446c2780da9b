// Stand-in for the device-control framework's key identification interfaces (outside code): a key a driver names, by its ID and display name.
namespace Agilent.RapidControl.KeyValueIdentificationInterfaces
{
    public interface IRCKeyIdentification
    {
        string ID { get; }
        string Name { get; }
    }
}
