// Stand-in for the LC dashboard's actuals table of a module tile (outside code): the readings it shows, in order.
using System.Collections.ObjectModel;

namespace Agilent.LCDrivers.Dashboard.ModulesUtilInterface
{
    public class ActualsCollection : ObservableCollection<Actual>
    {
    }
}
