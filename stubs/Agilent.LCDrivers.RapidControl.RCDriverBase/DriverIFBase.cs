// Stand-in for the RC driver framework's common base of a driver's interface objects (outside code): the module type, the driver's business object
// service and the services the interface registers (the host serves the driver data through its events).
using System;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.RapidControl.DriverStorageInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class DriverIFBase : IRCDriverDataEventsIF
    {
        private ServiceProvider m_serviceProvider;

        protected DriverIFBase(string moduleType)
        {
            ModuleType = moduleType;
        }

        public string ModuleType { get; private set; }

        private readonly DriverDataEventsStorage m_driverData = new DriverDataEventsStorage();

        /// <summary>The driver data the host serves: registered as IDriverStorageService.</summary>
        public event RequestDriverDataEventHandler RequestDriverData
        {
            add { m_driverData.RequestDriverData += value; }
            remove { m_driverData.RequestDriverData -= value; }
        }

        public event StoreDriverDataEventHandler StoreDriverData
        {
            add { m_driverData.StoreDriverData += value; }
            remove { m_driverData.StoreDriverData -= value; }
        }

        public event UnlockDriverDataEventHandler UnlockDriverData
        {
            add { m_driverData.UnlockDriverData += value; }
            remove { m_driverData.UnlockDriverData -= value; }
        }

        protected abstract IBOService BOService { get; }

        /// <summary>The interface's services, made on first use by OnAddServices.</summary>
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
            provider.Add(typeof(IDriverStorageService), m_driverData);
        }

        internal static TConfigBO CreateConfigBO<TConfigBO>(IBOService service, IServiceProvider provider, string moduleType)
        {
            return (TConfigBO)((IConfigBOService)service).Create(provider, moduleType);
        }
    }
}
