/*
 * Builds and refreshes the name/value actuals that the chip cube status view shows, one per
 * ChipCubeActualsEnum value. Init clears the list and the enum-to-index map, creates each actual
 * with its resource name, subscribes to its PropertyChanged, then calls Update to fill the values.
 * Update casts the status to ChipCubeStatus and writes each value as a string through the map.
 * Init must run before Update, because Update only visits actuals that are in the map.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.LCDrivers.Dashboard.ModulesUtilInterface;
using Agilent.LCDrivers.Dashboard.ChipCube.Properties;

namespace Agilent.LCDrivers.Dashboard.ChipCube
{
  internal class ChipCubeActualsCollection : ActualsCollection
  {
    /// <summary>
    /// Holds the position of each enum value's actual in the collection. Update relies on it, so it
    /// has to be rebuilt whenever the collection is refilled.
    /// </summary>
    private readonly Dictionary<ChipCubeActualsEnum, int> m_actualIndexMap =
      new Dictionary<ChipCubeActualsEnum, int>();

    /// <summary>
    /// Builds one actual for each ChipCubeActualsEnum value, in the enum's order, from the status.
    /// </summary>
    internal void Init(IGenericLCStatusBO statusBO)
    {
      // Both the collection and the map are emptied so that the indices recorded below start again
      // at zero and match the list.
      Clear();
      m_actualIndexMap.Clear();
      foreach (ChipCubeActualsEnum actualEnum in System.Enum.GetValues(typeof(ChipCubeActualsEnum)))
      {
        var actual = new Actual(GetName(actualEnum), string.Empty);
        actual.PropertyChanged += actual_PropertyChanged;
        // Count before Add is the index the new actual will take, so the first enum value maps to
        // 0, the second to 1, and so on.
        m_actualIndexMap[actualEnum] = Count;
        Add(actual);
      }
      // Values are filled right away, so a fresh collection never shows the empty strings it was
      // built with.
      Update(statusBO);
    }

    /// <summary>
    /// Refreshes the value of every actual from the status.
    /// </summary>
    internal void Update(IGenericLCStatusBO statusBO)
    {
      // This is a direct cast, so a status object of another type throws InvalidCastException
      // here.
      var status = (ChipCubeStatus)statusBO.Status;
      foreach (var entry in m_actualIndexMap)
      {
        this[entry.Value].Value = GetValue(entry.Key, status);
      }
    }

    private static string GetName(ChipCubeActualsEnum actualEnum)
    {
      switch (actualEnum)
      {
        case ChipCubeActualsEnum.ChipLoadState: return Resources.ChipLoadStateActualName;
        case ChipCubeActualsEnum.InnerChipPosition: return Resources.InnerValvePositionActualName;
        case ChipCubeActualsEnum.OuterChipPosition: return Resources.OuterValvePositionActualName;
        case ChipCubeActualsEnum.ChipId: return Resources.ChipTypeActualName;
        case ChipCubeActualsEnum.TimeInOperation: return Resources.TimeInOperate;
        case ChipCubeActualsEnum.TimeInCurrentPosition: return Resources.TimeInCurrentPos;
        case ChipCubeActualsEnum.IsTrappingInProgress: return Resources.IsTrappingInProgress;
        // Any enum value not listed above, including one added later, falls through to the
        // trapping volume name.
        default: return Resources.TrappingVolume;
      }
    }

    private static string GetValue(ChipCubeActualsEnum actualEnum, ChipCubeStatus status)
    {
      switch (actualEnum)
      {
        case ChipCubeActualsEnum.ChipLoadState: return ChipCubeStatus.GetEnumValue(status.ChipLoadState);
        case ChipCubeActualsEnum.InnerChipPosition: return status.InnerValvePositionName;
        case ChipCubeActualsEnum.OuterChipPosition: return status.OuterValvePositionName;
        // A null or empty chip id is shown as the not-available abbreviation instead of a blank
        // value.
        case ChipCubeActualsEnum.ChipId: return string.IsNullOrEmpty(status.ChipId) ? Resources.NotAvailableAbreviation : status.ChipId;
        case ChipCubeActualsEnum.TimeInOperation: return status.TotalOperationTimeOfChipWithUnit;
        // Numbers and booleans are formatted with the current UI culture.
        case ChipCubeActualsEnum.TimeInCurrentPosition: return status.ChipPositionDuration.ToString(CultureInfo.CurrentCulture);
        case ChipCubeActualsEnum.IsTrappingInProgress: return status.IsTrappingInProgress.ToString(CultureInfo.CurrentCulture);
        default: return status.ActualTrapVolume.ToString(CultureInfo.CurrentCulture);
      }
    }

    private void actual_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Re-raises each actual's change from the collection itself, so bindings on the collection
      // notice when any value changes.
      OnPropertyChanged(e);
    }
  }
}
