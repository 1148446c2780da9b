// Stand-in for the device-control framework's resources of a driver (outside code): named properties (DisplayName, SerialNumber, ModuleType) read and written as key values.
using Agilent.RapidControl.KeyValueInterfaces;

namespace Agilent.RapidControl.ResourceInterfaces
{
    public interface IRCResources
    {
        IRCResourceResult GetResourceProperty(string propertyID, out IRCKeyValue value);
        IRCResourceResult SetResourceProperty(IRCKeyValue value);
    }
}
