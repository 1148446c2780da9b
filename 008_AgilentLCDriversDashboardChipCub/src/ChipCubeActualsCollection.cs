using System.Collections.Generic;
using System.ComponentModel;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.Dashboard.ModulesUtilInterface;
using Agilent.LCDrivers.Dashboard.ChipCube.Properties;

namespace Agilent.LCDrivers.Dashboard.ChipCube
{
  /// <summary>
  /// Holds the live readings shown in the actuals table; filled on the first status update and
  /// refreshed in place afterwards.
  /// </summary>
  internal class ChipCubeActualsCollection : ActualsCollection
  {
    private readonly Dictionary<ChipCubeActualsEnum, int> m_actualIndexMap =
      new Dictionary<ChipCubeActualsEnum, int>();

    private void actual_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Forwards each actual's change notification unchanged so bindings on the collection see
      // value changes of individual actuals.
      OnPropertyChanged(e);
    }
  }
}
