// Stand-in for the device-control framework's key value interfaces (outside code): a value of type double.
namespace Agilent.RapidControl.KeyValueInterfaces
{
    public interface IRCKeyValueDouble : IRCKeyValue
    {
        double Value { get; set; }
    }
}
