// Stand-in for the device-control framework's resources of the modules of a unified driver (outside code).
using Agilent.RapidControl.ResourceInterfaces;

namespace Agilent.RapidControl.UnifiedControlInterfaces
{
    public interface IRCUnifiedControlResourcesProvider
    {
        void GetResourceInterface(int deviceNum, string resourceID, out IRCResources resources);
    }
}
