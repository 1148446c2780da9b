/*
 * Picks which chip valve diagram to show and whether sample markers appear, from the chip's type
 * of use, inner and outer valve positions, load state, run state and trapping flag.
 * SetConfiguration stores the type of use, subscribes to the status and sets the template;
 * UpdateConfiguration refreshes type of use and template only. Load state and valve notifications
 * recompute the template and both sample visibilities; run state and trapping notifications
 * recompute only the visibilities. For type 5 the m_mAbGlycoReactorFilled flag carries state
 * between notifications, so the marker shown depends on the order in which valve changes arrive.
 */
using System.ComponentModel;
using Agilent.DriverBase.DriverBaseBO;
using System.Windows;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.LCDrivers.Dashboard.ModulesUtilInterface;

namespace Agilent.LCDrivers.Dashboard.ChipCube
{
  /// <summary>
  /// One entry per valve diagram; GetControlTemplateEnum picks it from type of use, load state and
  /// the inner and outer valve positions.
  /// </summary>
  internal enum ChipControlTemplateEnum
  {
    NoChipLoaded,
    ChipTypeOfUse1Standby,
    ChipTypeOfUse1EnrichmentForwardFlush,
    ChipTypeOfUse1AnalysisForwardFlush,
    ChipTypeOfUse2,
    ChipTypeOfUse5Standby,
    ChipTypeOfUse5EnrichmentBypass,
    ChipTypeOfUse5EnrichmentInline,
    ChipTypeOfUse5AnalysisBypass,
    ChipTypeOfUse5AnalysisInline
  }

  internal enum ChipCubeActualsEnum
  {
    ChipLoadState,
    InnerChipPosition,
    OuterChipPosition,
    ChipId,
    TimeInOperation,
    TimeInCurrentPosition,
    IsTrappingInProgress,
    ActualTrapVolume
  }

  internal class ValvePositionViewModel : NotifyPropertyChangedImpl
  {
    /// <summary>
    /// Type of use from the chip configuration; only 1, 2 and 5 map to a diagram other than
    /// NoChipLoaded.
    /// </summary>
    private int m_typeOfUse;
    /// <summary>
    /// Records, for type 5 in DEVRUN_INIT, that inner 1 with outer 1 was already shown as reactor
    /// filling; RunState and IsTrappingInProgress notifications clear it, as does type 1 when it
    /// shows the sample.
    /// </summary>
    private bool m_mAbGlycoReactorFilled;
    private ChipControlTemplateEnum m_chipControlTemplateEnum;
    private Visibility m_sampleVisibility;
    private Visibility m_sampleVisibilityReactor;

    /// <summary>
    /// Removing before adding subscribes once per status. Only the template is computed here, so
    /// the sample visibilities keep their field default, Visibility.Visible, until a status
    /// notification arrives.
    /// </summary>
    internal virtual void SetConfiguration(IChipCubeConfiguration config, IChipCubeStatus status)
    {
      m_typeOfUse = config.ChipType.TypeOfUse;
      status.PropertyChanged -= StatusPropertyChanged;
      status.PropertyChanged += StatusPropertyChanged;
      ChipControlTemplateEnum = GetControlTemplateEnum(m_typeOfUse, status.InnerValvePosition, status.OuterValvePosition, status.ChipLoadState);
    }

    /// <summary>
    /// Refreshes type of use and template for a status that SetConfiguration already subscribed to,
    /// leaving the subscription as it is.
    /// </summary>
    internal virtual void UpdateConfiguration(IChipCubeConfiguration config, IChipCubeStatus status)
    {
      m_typeOfUse = config.ChipType.TypeOfUse;
      ChipControlTemplateEnum = GetControlTemplateEnum(m_typeOfUse, status.InnerValvePosition, status.OuterValvePosition, status.ChipLoadState);
    }

    public ChipControlTemplateEnum ChipControlTemplateEnum
    {
      get
      {
        return m_chipControlTemplateEnum;
      }
      // Notifies only on an actual change, so repeated events with the same positions cause no
      // template switch.
      set
      {
        if (m_chipControlTemplateEnum != value)
        {
          m_chipControlTemplateEnum = value;
          OnPropertyChanged("ChipControlTemplateEnum");
        }
      }
    }

    public Visibility SampleVisibility
    {
      get
      {
        return m_sampleVisibility;
      }
      set
      {
        SetProperty(ref m_sampleVisibility, value, "SampleVisibility");
      }
    }

    public Visibility SampleVisibilityReactor
    {
      get
      {
        return m_sampleVisibilityReactor;
      }
      set
      {
        SetProperty(ref m_sampleVisibilityReactor, value, "SampleVisibilityReactor");
      }
    }

    private void StatusPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // The sender is cast directly, so anything other than a ChipCubeStatus throws an
      // InvalidCastException.
      ChipCubeStatus status = (ChipCubeStatus)sender;
      switch (e.PropertyName)
      {
        case "ChipLoadState":
        case "InnerValvePosition":
        case "OuterValvePosition":
          ChipControlTemplateEnum = GetControlTemplateEnum(m_typeOfUse, status.InnerValvePosition, status.OuterValvePosition, status.ChipLoadState);
          SetSampleVisibility(m_typeOfUse, status.InnerValvePosition, status.OuterValvePosition, status.ChipLoadState, status.RunState, status.IsTrappingInProgress);
          return;
        case "RunState":
        case "IsTrappingInProgress":
          // Clearing the flag before recomputing means a run state change into DEVRUN_INIT starts
          // the type 5 sequence again with the reactor stage.
          this.m_mAbGlycoReactorFilled = false;
          SetSampleVisibility(m_typeOfUse, status.InnerValvePosition, status.OuterValvePosition, status.ChipLoadState, status.RunState, status.IsTrappingInProgress);
          break;
      }
    }

    /// <summary>
    /// Both SampleVisibility and SampleVisibilityReactor raise change notification. Any
    /// type-of-use other than 1, 2 or 5 leaves both values as
    /// they were.
    /// </summary>
    private void SetSampleVisibility(int typeOfUse, int innerValvePosition, int outerValvePosition, StatusChipLoadStateEnum statusChipLoadStateEnum, DeviceRunStates runStateEnum, bool isTrappingInProgress)
    {
      if (statusChipLoadStateEnum != StatusChipLoadStateEnum.Operate)
      {
        // SampleVisibility is written to its field and announced with an explicit
        // OnPropertyChanged, so that notification is raised even when the value did not change.
        m_sampleVisibility = Visibility.Collapsed;
        SampleVisibilityReactor = Visibility.Collapsed;
        OnPropertyChanged("SampleVisibility");
        return;
      }

      switch (typeOfUse)
      {
        case 1:
          SetChipTypeOfUse1SampelVisibility(runStateEnum, isTrappingInProgress);
          break;
        case 2:
          m_sampleVisibility = Visibility.Collapsed;
          SampleVisibilityReactor = Visibility.Collapsed;
          break;
        case 5:
          SetChipTypeOfUse5SampelVisibility(innerValvePosition, outerValvePosition, runStateEnum);
          break;
      }
      OnPropertyChanged("SampleVisibility");
    }

    /// <summary>
    /// Type 1 never shows the reactor marker. The sample marker is visible while trapping or in
    /// DEVRUN_INIT, e.g. not trapping in any other run state collapses it.
    /// </summary>
    private void SetChipTypeOfUse1SampelVisibility(DeviceRunStates runStateEnum, bool isTrappingInProgress)
    {
      SampleVisibilityReactor = Visibility.Collapsed;
      if (isTrappingInProgress || (runStateEnum == DeviceRunStates.DEVRUN_INIT))
      {
        m_mAbGlycoReactorFilled = false;
        m_sampleVisibility = Visibility.Visible;
      }
      else
      {
        m_sampleVisibility = Visibility.Collapsed;
      }
    }

    private void SetChipTypeOfUse5SampelVisibility(int innerValvePosition, int outerValvePosition, DeviceRunStates runStateEnum)
    {
      // There are 3 fill stages:
      // Loading, ie. the enrichment column is loaded with the sample
      // First reactor filling
      // Second reactor filling

      // SampleVisibility: visible during column loading and second reactor filling
      // SampleVisibilityReactor: visible during first reactor filling

      if (runStateEnum != DeviceRunStates.DEVRUN_INIT)
      {
        SampleVisibilityReactor = Visibility.Collapsed;
        m_sampleVisibility = Visibility.Collapsed;
      }
      else
      {
        // With inner 1 and outer 1, the first notification shows the reactor and sets the flag;
        // any later notification, even for the same positions, switches to the sample marker. E.g.
        // at INIT, inner moving to 1 with outer already 1 shows the reactor; outer then moving to
        // 0 finds the flag set and shows the sample.
        if ((innerValvePosition == 1) && (outerValvePosition == 1))
        {
          if (m_mAbGlycoReactorFilled == false)
          {
            SampleVisibilityReactor = Visibility.Visible;
            m_sampleVisibility = Visibility.Collapsed;
            m_mAbGlycoReactorFilled = true;
          }
          else
          {
            SampleVisibilityReactor = Visibility.Collapsed;
            m_sampleVisibility = Visibility.Visible;
          }
        }
        else
        {
          if (m_mAbGlycoReactorFilled == false)
          {
            SampleVisibilityReactor = Visibility.Collapsed;
            m_sampleVisibility = Visibility.Collapsed;
          }
          else
          {
            SampleVisibilityReactor = Visibility.Collapsed;
            m_sampleVisibility = Visibility.Visible;
          }
        }
      }
    }

    /// <summary>
    /// Unload gives no diagram. Any other state that is not Standby counts as loaded and
    /// uses the valves. Inner 0 means enrichment and 1 analysis; for type 5, outer 0 means bypass
    /// and anything else inline. E.g. type 5 with inner 1 and outer 0 gives AnalysisBypass.
    /// </summary>
    private static ChipControlTemplateEnum GetControlTemplateEnum(int typeOfUse, int innerValvePosition, int outerValvePosition, StatusChipLoadStateEnum statusChipLoadStateEnum)
    {
      // Checked first, so an unloaded chip shows no diagram for any type of use.
      if (statusChipLoadStateEnum == StatusChipLoadStateEnum.Unload)
        return ChipControlTemplateEnum.NoChipLoaded;

      switch (typeOfUse)
      {
        case 1:
          // E.g. type 1 in Operate with inner 0 gives EnrichmentForwardFlush; any nonzero inner
          // gives AnalysisForwardFlush.
          return statusChipLoadStateEnum == StatusChipLoadStateEnum.Standby ? ChipControlTemplateEnum.ChipTypeOfUse1Standby : innerValvePosition == 0 ? ChipControlTemplateEnum.ChipTypeOfUse1EnrichmentForwardFlush : ChipControlTemplateEnum.ChipTypeOfUse1AnalysisForwardFlush;
        case 2:
          // Type 2 has a single diagram, whatever the Standby state or valve positions.
          return ChipControlTemplateEnum.ChipTypeOfUse2;
        case 5:
          return statusChipLoadStateEnum == StatusChipLoadStateEnum.Standby ? ChipControlTemplateEnum.ChipTypeOfUse5Standby : innerValvePosition == 0 ? outerValvePosition == 0 ? ChipControlTemplateEnum.ChipTypeOfUse5EnrichmentBypass : ChipControlTemplateEnum.ChipTypeOfUse5EnrichmentInline : outerValvePosition == 0 ? ChipControlTemplateEnum.ChipTypeOfUse5AnalysisBypass : ChipControlTemplateEnum.ChipTypeOfUse5AnalysisInline;
        default:
          return ChipControlTemplateEnum.NoChipLoaded;
      }
    }
  }
}
