// Stand-in for the LC dashboard's status view model contract (outside code): what the dashboard drives a module tile's view model with.
namespace Agilent.LCDrivers.Dashboard.LCDriversModulesUtil
{
    public interface IStatusViewModel
    {
        void Initialize();
        void UpdateConfiguration();
        void UpdateStatus();
    }
}
