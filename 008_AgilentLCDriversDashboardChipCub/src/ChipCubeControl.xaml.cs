/*
 * Code-behind for the chip cube dashboard view; the constructor only loads the content defined in
 * the matching XAML.
 */
using System.Windows.Controls;
using Agilent.RapidControl.StatusDashboard;
using Agilent.LCDrivers.Dashboard.ChipCube.Properties;
using Agilent.LCDrivers.RapidControl.ChipCube;

namespace Agilent.LCDrivers.Dashboard.ChipCube
{
  /// <summary>
  /// Interaction logic for ChipCubeControl.xaml
  /// </summary>
  public partial class ChipCubeControlUI : UserControl
  {
    public ChipCubeControlUI()
    {
      InitializeComponent();
    }
  }
}
