// Stand-in for the LC driver framework's access to a driver's XML resources (outside code).
using System.Resources;

namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IGetXmlResourceManagerService
    {
        ResourceManager XmlResourceManager { get; }
    }
}
