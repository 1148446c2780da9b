// Stand-in for the RC driver framework's direct control service (outside code): sends a command business object to the module.
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public interface ICommandService
    {
        void DoDirectControl(ICommand command);
    }
}
