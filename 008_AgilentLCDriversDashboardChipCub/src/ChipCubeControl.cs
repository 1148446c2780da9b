using Agilent.DriverBase.DriverBaseBO;

using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.Dashboard.LCDriversModulesUtil;
using Agilent.LCDrivers.Dashboard.PluginInterfaces;
using Agilent.LCDrivers.LCBaseBO;

namespace Agilent.LCDrivers.Dashboard.ChipCube
{
  /// <summary>
  /// ChipCubeControl class holds methods which control the Dashboard ChipCube UI and perform the ChipCube actions. 
  /// It inherits from base class 'DashboardPluginWithPower' and uses its services/utilities.
  /// </summary>
  public class ChipCubeControl : DashboardPluginWithPower
  {
    public ChipCubeControl(string xmlconfigsetting, IPlugInProvider myContainer) : base(xmlconfigsetting, myContainer)
    {
    }

    /// <summary>
    /// Adds the chip type definitions service to the services the base plug-in registers.
    /// </summary>
    protected override void OnAddServices(ServiceProvider provider)
    {
      base.OnAddServices(provider);
      var driverStorage = (IDriverStorageService)provider.GetService(typeof(IDriverStorageService));
      // Needs the driver storage service registered by the base call above, so this line must stay
      // after base.OnAddServices.
      provider.Add(typeof(IChipTypeDefinitionsService), new ChipTypeDefinitionsService(driverStorage));
    }

    protected override IBOService BOService
    {
      get { return Services.Service; }
    }

    /// <summary>
    /// Gets the status view model.
    /// </summary>
    /// <param name="configBo">The config bo.</param>
    /// <param name="statusBo">The status bo.</param>
    protected override IStatusViewModel CreateStatusViewModel(IGenericLCConfigBO configBo, IGenericLCStatusBO statusBo)
    {
      // Each call returns a new view model bound to the given configuration and status objects.
      return new ChipCubeStatusViewModel(configBo, statusBo);
    }

    protected override System.Windows.ResourceDictionary PluginView
    {
      // A new resource dictionary is built on every read of this property.
      get { return new ChipCubeExternalResources(); }
    }

    protected override void OnGetEnuHelpInformation(IConfiguration configuration, out string helpFileName, out string helpLink)
    {
      //Placeholder implemented: Documentation wasn't provided
      helpFileName = string.Empty;
      // Both outputs are empty strings, so no help file or link is offered for this module.
      helpLink = string.Empty;
    }
  }
}
