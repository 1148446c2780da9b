// Stand-in for the LC dashboard's plug-in provider contract (outside code): what the host hands a plug-in: its driver data storage and
// the module's direct control.
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.RapidControl.RCDriverBase;

namespace Agilent.LCDrivers.Dashboard.PluginInterfaces
{
    public interface IPlugInProvider
    {
        IDriverStorageService DriverStorage { get; }
        ICommandService CommandService { get; }
    }
}
