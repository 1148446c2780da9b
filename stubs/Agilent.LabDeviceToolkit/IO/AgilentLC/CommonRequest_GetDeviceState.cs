// Stand-in for the LC device toolkit's device state request (outside code): asks the state of the configured module.
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LabDeviceToolkit.IO.AgilentLC
{
    public class CommonRequest_GetDeviceState : IRequest
    {
        public CommonRequest_GetDeviceState(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        public IConfiguration Configuration { get; private set; }
    }
}
