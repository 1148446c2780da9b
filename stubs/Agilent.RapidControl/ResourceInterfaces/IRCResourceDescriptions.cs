// Stand-in for the device-control framework's resources (outside code): the keys a resource container holds.
using Agilent.RapidControl.KeyValueIdentificationInterfaces;

namespace Agilent.RapidControl.ResourceInterfaces
{
    public interface IRCResourceDescriptions
    {
        /// <summary>The keys of the container whose ID starts with the filter (all of them for an empty filter).</summary>
        IRCKeyIdentification[] GetResourceDescriptions(string filter);
    }
}
