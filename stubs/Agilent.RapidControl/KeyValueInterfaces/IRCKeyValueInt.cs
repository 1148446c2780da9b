// Stand-in for the device-control framework's key value interfaces (outside code): a value of type int.
namespace Agilent.RapidControl.KeyValueInterfaces
{
    public interface IRCKeyValueInt : IRCKeyValue
    {
        int Value { get; set; }
    }
}
