// Stand-in for the RC driver framework's LC method editor base (outside code): takes the configuration, status and method settings, keeps their
// business objects and hands the edited method back as XML.
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.RapidControl.UI.MethodInterfaces;
using Infragistics.Win.UltraWinExplorerBar;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class LCMethodUIBase : MethodUIBase, IRCUIMethodBase
    {
        private bool m_configSet;

        protected LCMethodUIBase(string moduleType)
            : base(moduleType)
        {
        }

        protected IGenericLCConfigBO ConfigBO { get; private set; }
        protected IGenericLCMethodBO MethodBO { get; private set; }
        protected IGenericLCStatusBO StatusBO { get; private set; }

        /// <summary>The configuration: a new default method and status are made for it.</summary>
        public void SetConfigSettings(string configSettings)
        {
            var configBO = (IGenericLCConfigBO)((IConfigBOService)BOService).Create(ServiceProvider, ModuleType);
            configBO.Deserialize(configSettings);
            ConfigBO = configBO;
            MethodBO = (IGenericLCMethodBO)((IMethodBOService)BOService).Create(configBO.Config);
            StatusBO = (IGenericLCStatusBO)((IStatusBOService)BOService).Create(configBO);
            bool first = !m_configSet;
            m_configSet = true;
            OnConfigChanged(first);
        }

        public void SetMethodSettings(string methodSettings)
        {
            MethodBO.Deserialize(methodSettings);
            OnConfigChanged(false);
        }

        public void GetMethodSettings(out string methodSettings)
        {
            Validate();
            methodSettings = MethodBO.Serialize();
        }

        public bool ValidateMethodSettings()
        {
            return Validate();
        }

        /// <summary>The editor has no help file of its own here.</summary>
        public virtual void ShowHelp()
        {
        }

        public event Agilent.RapidControl.Types.LogEntryEventHandler LogEntry;

        /// <summary>Hands an entry to the host's logbook.</summary>
        protected void OnLogEntry(string logMessage, string localizedMessage)
        {
            LogEntry?.Invoke(logMessage, localizedMessage);
        }

        protected virtual void OnConfigChanged(bool firstSetConfigSettings)
        {
        }

        /// <summary>Names the timetable group by its key until the method names it.</summary>
        protected void InitTimeTableGroupHeaderNaming(UltraExplorerBarGroup group)
        {
            if (group != null && string.IsNullOrEmpty(group.Text))
                group.Text = group.Key;
        }
    }
}
