// Stand-in for the device-control framework's key value interfaces (outside code): a value of a key, named by the key's ID.
namespace Agilent.RapidControl.KeyValueInterfaces
{
    public interface IRCKeyValue
    {
        string ID { get; }
    }
}
