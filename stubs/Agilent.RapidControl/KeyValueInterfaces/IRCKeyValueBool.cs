// Stand-in for the device-control framework's key value interfaces (outside code): a value of type bool.
namespace Agilent.RapidControl.KeyValueInterfaces
{
    public interface IRCKeyValueBool : IRCKeyValue
    {
        bool Value { get; set; }
    }
}
