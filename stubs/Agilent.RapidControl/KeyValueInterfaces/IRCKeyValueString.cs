// Stand-in for the device-control framework's key value interfaces (outside code): a value of type string.
namespace Agilent.RapidControl.KeyValueInterfaces
{
    public interface IRCKeyValueString : IRCKeyValue
    {
        string Value { get; set; }
    }
}
