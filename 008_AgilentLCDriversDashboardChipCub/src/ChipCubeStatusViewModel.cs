/*
 * Status view model for the chip cube dashboard. It owns sub-view models, created once with the
 * object, for external contacts, actuals, chip tag, valve position and linked pumps. OnInitialized
 * passes the config and status objects to them and empties the actuals. OnUpdateConfiguration
 * reconfigures the contacts, valve position and linked pumps. OnUpdateStatus builds the actuals
 * when the collection is empty and otherwise only refreshes their values. Device actions come from
 * ChipCubeDeviceActions.
 */
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.Dashboard.LCDriversModulesUtil;
using Agilent.LCDrivers.RapidControl.ChipCube;

namespace Agilent.LCDrivers.Dashboard.ChipCube
{
  internal class ChipCubeStatusViewModel : StatusViewModelBase
  {
    private readonly ExternalContactsViewModel m_externalContactsViewModel = new ExternalContactsViewModel();
    private readonly ChipCubeActualsCollection m_chipCubeActuals = new ChipCubeActualsCollection();
    private readonly ChipTagViewModel m_chipTagViewModel = new ChipTagViewModel();
    private readonly ValvePositionViewModel m_valvePositionViewModel = new ValvePositionViewModel();
    private readonly LinkedPumpsViewModel m_linkedPumpsViewModel = new LinkedPumpsViewModel();

    /// <summary>
    /// The constructor only passes both business objects to the base class; the sub-view models are
    /// already built by the field initializers.
    /// </summary>
    public ChipCubeStatusViewModel(LCBaseBO.IGenericLCConfigBO configBo, LCBaseBO.IGenericLCStatusBO statusBo)
      : base(configBo, statusBo)
    {}

    /// <summary>
    /// Supplies the chip cube command sink so the base class can offer the chip-specific actions.
    /// </summary>
    protected override PlugInCommandSink CreateDeviceActions()
    {
      return new ChipCubeDeviceActions();
    }

    /// <summary>
    /// Gets the external contacts view model.
    /// </summary>
    /// <value>The external contacts view model.</value>
    public ExternalContactsViewModel ExternalContactsViewModel
    {
      get { return m_externalContactsViewModel; }
    }

    #region Properties

    /// <summary>
    /// Gets the Actuals.
    /// </summary>
    public ChipCubeActualsCollection Actuals
    {
      get { return m_chipCubeActuals; }
    }

    public ChipTagViewModel ChipTagViewModel
    {
      get { return m_chipTagViewModel; }
    }

    public ValvePositionViewModel ValvePositionViewModel
    {
      get { return m_valvePositionViewModel; }
    }

    public LinkedPumpsViewModel LinkedPumpsViewModel
    {
      get { return m_linkedPumpsViewModel; }
    }

    #endregion

    #region Overrides

    protected override void OnInitialized()
    {
      base.OnInitialized();

      ExternalContactsViewModel.UpdateConfiguration(ConfigBO);

      // The chip tag is set up only here, from the status object, and is not refreshed again when
      // the configuration changes.
      ChipTagViewModel.SetConfiguration((ChipCubeStatus)StatusBO.Status);
      // Both casts throw if the config or status object is not of the chip cube types.
      ValvePositionViewModel.SetConfiguration((IChipCubeConfiguration)ConfigBO.Config, (IChipCubeStatus)StatusBO.Status);
      LinkedPumpsViewModel.Configure((IChipCubeConfiguration)ConfigBO.Config);

      // Emptying the actuals makes the next status update call Init, which rebuilds the names and
      // index map.
      Actuals.Clear();
    }

    protected override void OnUpdateConfiguration()
    {
      base.OnUpdateConfiguration();
      ExternalContactsViewModel.UpdateConfiguration(ConfigBO);

      ValvePositionViewModel.UpdateConfiguration((IChipCubeConfiguration)ConfigBO.Config, (IChipCubeStatus)StatusBO.Status);
      LinkedPumpsViewModel.Configure((IChipCubeConfiguration)ConfigBO.Config);
    }

    protected override void OnUpdateStatus()
    {
      base.OnUpdateStatus();

      // Count is zero on the first status update and after OnInitialized. In that case Init
      // creates the actuals; otherwise Update writes new values into the existing ones.
      if (Actuals.Count == 0)
      {
        Actuals.Init(StatusBO);
      }
      else
      {
        Actuals.Update(StatusBO);
      }
    }

    protected override object GetDeviceIcon(IConfiguration configuration)
    {
      // No device icon is supplied; null is returned for every configuration.
      return null;
    }

    #endregion
  }
}
