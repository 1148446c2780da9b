// Stand-in for the LC dashboard's status view model base of a module tile (outside code): holds the configuration and status business
// objects, its menu (the device actions) and device icon, and lets the driver's view model follow initialization,
// configuration and status updates.
using System;
using System.Collections.Generic;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.Dashboard.ModulesUtilInterface;
using Agilent.LCDrivers.LCBaseBO;

namespace Agilent.LCDrivers.Dashboard.LCDriversModulesUtil
{
    public abstract class StatusViewModelBase : NotifyPropertyChangedImpl, IStatusViewModel
    {
        protected StatusViewModelBase(IGenericLCConfigBO configBo, IGenericLCStatusBO statusBo)
        {
            ConfigBO = configBo;
            StatusBO = statusBo;
        }

        protected IGenericLCConfigBO ConfigBO { get; private set; }
        protected IGenericLCStatusBO StatusBO { get; private set; }

        /// <summary>The services the device actions get (set by the plug-in).</summary>
        public IServiceProvider ServiceProvider { get; set; }

        public List<MenuItemModel> DeviceActions { get; private set; }

        public object DeviceIcon { get; private set; }

        protected abstract PlugInCommandSink CreateDeviceActions();

        protected virtual object GetDeviceIcon(IConfiguration configuration)
        {
            return null;
        }

        public void Initialize()
        {
            DeviceIcon = GetDeviceIcon(ConfigBO.Config);
            DeviceActions = CreateDeviceActions().CreateMenu(ConfigBO, StatusBO, ServiceProvider);
            OnInitialized();
        }

        public void UpdateConfiguration()
        {
            OnUpdateConfiguration();
        }

        public void UpdateStatus()
        {
            OnUpdateStatus();
        }

        protected virtual void OnInitialized()
        {
        }

        protected virtual void OnUpdateConfiguration()
        {
        }

        protected virtual void OnUpdateStatus()
        {
        }
    }
}
