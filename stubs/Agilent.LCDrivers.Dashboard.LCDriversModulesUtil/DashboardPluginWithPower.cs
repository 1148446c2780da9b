// Stand-in for the LC dashboard's module plug-in base (outside code): made by the dashboard host from the module's configuration XML and
// its provider; builds the configuration and status business objects through the driver's service, registers the
// plug-in's services, creates the status view model, takes status and configuration updates, and stands before
// the status dashboard as its plug-in (header from the configuration, the driver's view as resource dictionary).
using System;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.Dashboard.ModulesUtilInterface;
using Agilent.LCDrivers.Dashboard.PluginInterfaces;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.LCDrivers.RapidControl.RCDriverBase;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;

namespace Agilent.LCDrivers.Dashboard.LCDriversModulesUtil
{
    public abstract class DashboardPluginWithPower : IRCStatusDashboardPlugIn
    {
        private readonly IPlugInProvider m_container;
        private readonly string m_xmlConfigSetting;
        private ServiceProvider m_serviceProvider;
        private IGenericLCConfigBO m_configBO;
        private IGenericLCStatusBO m_statusBO;
        private IStatusViewModel m_statusViewModel;
        private PluginStatusBarInformation m_statusBar;

        protected DashboardPluginWithPower(string xmlconfigsetting, IPlugInProvider myContainer)
        {
            m_xmlConfigSetting = xmlconfigsetting;
            m_container = myContainer;
        }

        protected abstract IBOService BOService { get; }

        protected abstract System.Windows.ResourceDictionary PluginView { get; }

        protected abstract IStatusViewModel CreateStatusViewModel(IGenericLCConfigBO configBo, IGenericLCStatusBO statusBo);

        protected virtual void OnGetEnuHelpInformation(IConfiguration configuration, out string helpFileName, out string helpLink)
        {
            helpFileName = string.Empty;
            helpLink = string.Empty;
        }

        /// <summary>The plug-in's services: the provider's storage and direct control, and what the plug-in adds.</summary>
        public IServiceProvider ServiceProvider
        {
            get
            {
                if (m_serviceProvider == null)
                {
                    m_serviceProvider = new ServiceProvider();
                    OnAddServices(m_serviceProvider);
                }
                return m_serviceProvider;
            }
        }

        protected virtual void OnAddServices(ServiceProvider provider)
        {
            provider.Add(typeof(IBOService), BOService);
            if (m_container != null)
            {
                provider.Add(typeof(IDriverStorageService), m_container.DriverStorage);
                provider.Add(typeof(ICommandService), m_container.CommandService);
            }
        }

        public IGenericLCConfigBO ConfigBO
        {
            get
            {
                if (m_configBO == null)
                {
                    m_configBO = (IGenericLCConfigBO)((IConfigBOService)BOService).Create(ServiceProvider);
                    m_configBO.Deserialize(m_xmlConfigSetting);
                }
                return m_configBO;
            }
        }

        public IGenericLCStatusBO StatusBO
        {
            get { return m_statusBO ?? (m_statusBO = (IGenericLCStatusBO)((IStatusBOService)BOService).Create(ConfigBO)); }
        }

        /// <summary>The tile's view model, made and initialized on first use.</summary>
        public IStatusViewModel StatusViewModel
        {
            get
            {
                if (m_statusViewModel == null)
                {
                    m_statusViewModel = CreateStatusViewModel(ConfigBO, StatusBO);
                    var baseModel = m_statusViewModel as StatusViewModelBase;
                    if (baseModel != null)
                        baseModel.ServiceProvider = ServiceProvider;
                    m_statusViewModel.Initialize();
                }
                return m_statusViewModel;
            }
        }

        /// <summary>The module's status as the provider reports it (status XML).</summary>
        public void UpdateStatus(string statusXml)
        {
            var view = StatusViewModel;
            StatusBO.Deserialize(statusXml);
            view.UpdateStatus();
            if (m_statusBar != null)
                m_statusBar.RaiseStatusChanged();
            if (StatusBarInformationChangedEvent != null)
                StatusBarInformationChangedEvent(this, EventArgs.Empty);
        }

        /// <summary>A changed configuration of the module (configuration XML).</summary>
        public void UpdateConfiguration(string xmlConfigSetting)
        {
            var view = StatusViewModel;
            ConfigBO.Deserialize(xmlConfigSetting);
            view.UpdateConfiguration();
            if (HeaderInformationChangedEvent != null)
                HeaderInformationChangedEvent(this, EventArgs.Empty);
        }

        public void GetHelpInformation(out string helpFileName, out string helpLink)
        {
            OnGetEnuHelpInformation(ConfigBO.Config, out helpFileName, out helpLink);
        }

        #region IRCStatusDashboardPlugIn

        public int DeviceNumber { get; set; }

        public IRCDeviceHeaderInformation DeviceHeaderInformation
        {
            get
            {
                var baseModel = StatusViewModel as StatusViewModelBase;
                return new PluginDeviceHeaderInformation(ConfigBO, baseModel == null ? null : baseModel.DeviceIcon);
            }
        }

        public IRCDeviceStatusBarInformation StatusBarInformation
        {
            get { return m_statusBar ?? (m_statusBar = new PluginStatusBarInformation(StatusBO)); }
        }

        public object PluginResourceDictionary
        {
            get { return PluginView; }
        }

        public event EventHandler<EventArgs> HeaderInformationChangedEvent;

        public event EventHandler<EventArgs> StatusBarInformationChangedEvent;

        #endregion
    }
}
