// Stand-in for the RC driver framework's module action item base (outside code): the item the host shows in a module's menu, given the module's
// configuration, status and services (the direct control service among them), enabled as the item decides.
using System;
using Agilent.LCDrivers.LCBaseBO;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase.UIControls.Base
{
    public abstract class ItemBase
    {
        private bool m_enabled;

        public event EventHandler EnabledChanged;

        protected IGenericLCConfigBO ConfigBO { get; private set; }
        protected IGenericLCStatusBO StatusBO { get; private set; }
        protected IServiceProvider ServiceProvider { get; private set; }

        protected ICommandService CommandService
        {
            get { return ServiceProvider == null ? null : (ICommandService)ServiceProvider.GetService(typeof(ICommandService)); }
        }

        /// <summary>Set by the host.</summary>
        public ManualControlModeEnum ManualControlMode { get; set; }

        public bool Enabled
        {
            get { return m_enabled; }
        }

        public virtual void Initialize(IGenericLCConfigBO configBO, IGenericLCStatusBO statusBO, IServiceProvider serviceProvider)
        {
            ConfigBO = configBO;
            StatusBO = statusBO;
            ServiceProvider = serviceProvider;
        }

        protected virtual bool IsEnabled()
        {
            return ConfigBO != null && StatusBO != null;
        }

        protected void UpdateEnabledState()
        {
            bool enabled = IsEnabled();
            if (enabled == m_enabled)
                return;
            m_enabled = enabled;
            if (EnabledChanged != null)
                EnabledChanged(this, EventArgs.Empty);
        }

        public virtual EItemCheckState CheckState
        {
            get { return EItemCheckState.Unchecked; }
        }

        public abstract string Name { get; }
        public abstract string Description { get; }
        public abstract bool IsCheckStyleItem { get; }
        public abstract bool IsStatusUpdateRequired { get; }
    }
}
