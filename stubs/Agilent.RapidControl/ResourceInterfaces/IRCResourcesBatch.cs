// Stand-in for the device-control framework's resources (outside code): reading and writing several properties in one call.
// Kept apart from IRCResources so that the containers written before it still compile; RCResourcesExtensions reaches it.
using Agilent.RapidControl.KeyValueInterfaces;

namespace Agilent.RapidControl.ResourceInterfaces
{
    public interface IRCResourcesBatch
    {
        void GetResourceProperties(string[] propertyIDs, out IRCKeyValue[] values, out IRCResourceResult[] results);
        bool SetResourceProperties(IRCKeyValue[] values, bool stopOnError, out IRCResourceResult[] results);
    }
}
