// Stand-in for the LC dashboard's device action that shows the module's method editor (outside code).
using System.Windows.Input;

namespace Agilent.LCDrivers.Dashboard.LCDriversModulesUtil
{
    public abstract class ShowMethodDeviceAction : DashboardDeviceAction
    {
        public static readonly RoutedUICommand ShowMethodCommand = new RoutedUICommand();

        public override ICommand Command
        {
            get { return ShowMethodCommand; }
        }
    }
}
