// Stand-in for the LC device toolkit's request contract (outside code): a question a driver's UI asks about a configured module.
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LabDeviceToolkit.IO.AgilentLC
{
    public interface IRequest
    {
        IConfiguration Configuration { get; }
    }
}
