// Stand-in for the device-control framework's resource provider (outside code): a driver's config object hands out its resources by name (e.g. "config").
namespace Agilent.RapidControl.ResourceInterfaces
{
    public interface IRCResourcesProvider
    {
        void GetResourceInterface(string resourceID, out IRCResources resources);
    }
}
