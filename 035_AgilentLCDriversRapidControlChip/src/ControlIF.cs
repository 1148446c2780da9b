/*
 * Builds the control interface for the chip cube module on top of the generic base, which is typed
 * with the chip cube business objects and module access. It passes a fixed identifier to the base
 * and supplies the module access object from the device driver and the current config. While
 * services are added, it also registers a chip type definitions service. When config changes are
 * merged, it copies the new config over the current one.
 */
using System.Windows.Forms;
using Agilent.LCDrivers.RapidControl.RCDriverBase;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.ChipCube.ModuleAccess;

namespace Agilent.LCDrivers.RapidControl.ChipCube
{
    public class ControlIF :
         ControlIFBase<ChipCubeConfigBO, ChipCubeMethodBO, ChipCubeStatusBO, ChipCubeModuleAccess>
    {
        #region construction
        public ControlIF()
            : base("G4240A")
        {
        }
        #endregion

        protected override Agilent.DriverBase.DriverBaseBO.IBOService BOService
        {
            get { return Services.Service; }
        }

        protected override ChipCubeModuleAccess CreateModuleAccess()
        {
            // The module access receives the live ConfigBO, so later merges into that object are
            // what it sees.
            return new ChipCubeModuleAccess(m_LCDevDrv, base.ConfigBO);
        }

        protected override void OnAddServices(Agilent.DriverBase.DriverBaseBO.ServiceProvider provider)
        {
            base.OnAddServices(provider);
            // The storage service is fetched only after the base has added its services. It is
            // then passed into the chip type definitions service.
            Agilent.DriverBase.DriverBaseBO.IDriverStorageService driverStorageSvc = (Agilent.DriverBase.DriverBaseBO.IDriverStorageService)provider.GetService(typeof(Agilent.DriverBase.DriverBaseBO.IDriverStorageService));
            provider.Add(typeof(IChipTypeDefinitionsService), new ChipTypeDefinitionsService(driverStorageSvc));
        }

        protected override void OnMergeConfigChanges(ChipCubeConfigBO newConfigBo)
        {
            base.OnMergeConfigChanges(newConfigBo);
            // The copy runs after the base merge, so the values from newConfigBo end up in the
            // current config.
            base.ConfigBO.Config.CopyFrom(newConfigBo.Config);            
        }
    }
}
