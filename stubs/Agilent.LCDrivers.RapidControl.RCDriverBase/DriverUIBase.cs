// Stand-in for the RC driver framework's base of its driver user controls (outside code): the driver's service, its services, read-only state and
// binding sources; the host serves the driver data through its events.
using System;
using System.Windows.Forms;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.RapidControl.DriverStorageInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class DriverUIBase : UserControl, IRCDriverDataEventsIF, System.ComponentModel.ISupportInitialize
    {
        private ServiceProvider m_serviceProvider;
        private bool m_readOnly;

        protected DriverUIBase(string moduleType)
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

        public bool ReadOnly
        {
            get { return m_readOnly; }
            set { m_readOnly = value; OnUpdateReadOnlyState(); }
        }

        protected virtual void OnUpdateReadOnlyState()
        {
        }

        protected BindingSource CreateBindingSource(Type dataType)
        {
            return UIBinding.Create(dataType);
        }

        protected BindingSource CreateBindingSource(BindingSource parent, string dataMember)
        {
            return UIBinding.Create(parent, dataMember);
        }

        protected string HelpFile { get; private set; }
        protected string HelpTopic { get; private set; }

        protected void InitHelp(HelpProvider helpProvider, string helpFile, string topic)
        {
            HelpFile = helpFile;
            HelpTopic = topic;
            UIBinding.InitHelp(helpProvider, helpFile, topic);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
