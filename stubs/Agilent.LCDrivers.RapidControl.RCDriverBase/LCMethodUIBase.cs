// Stand-in for the RC driver framework's LC method editor base (outside code): takes the configuration, status and method settings, keeps their
// business objects and hands the edited method back as XML (a method whose values lie outside their limits is refused, with the driver's
// message); tells the host of an edit (dirty until the next method settings) and takes its read-only mode.
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.RapidControl.UI.MethodInterfaces;
using Infragistics.Win.UltraWinExplorerBar;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class LCMethodUIBase : MethodUIBase, IRCUIMethodBase, IRCUIMethodModifyState
    {
        private bool m_configSet, m_dirty, m_taking;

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
            ((BusinessObject)MethodBO.Method).ObjectChanged += (s, e) => Edited();
            bool first = !m_configSet;
            m_configSet = true;
            m_taking = true;
            OnConfigChanged(first);
            m_taking = m_dirty = false;
        }

        public void SetMethodSettings(string methodSettings)
        {
            m_taking = true;
            MethodBO.Deserialize(methodSettings);
            OnConfigChanged(false);
            m_taking = m_dirty = false;
        }

        /// <summary>A change of the method the user made (not one taken from the host) makes the editor dirty.</summary>
        private void Edited()
        {
            if (m_taking)
                return;
            m_dirty = true;
            DirtyEvent?.Invoke();
        }

        public event Agilent.RapidControl.Types.DirtyEventHandler DirtyEvent;

        public bool IsDirty()
        {
            return m_dirty;
        }

        public void SetReadOnlyMode(bool readOnly)
        {
            ReadOnly = readOnly;
        }

        public void GetMethodSettings(out string methodSettings)
        {
            Validate();
            methodSettings = MethodBO.Serialize();
        }

        /// <summary>Takes the edited values, then checks the method (its values against their limits): errors are shown and logged, and it is not valid.</summary>
        public bool ValidateMethodSettings()
        {
            if (!Validate())
                return false;
            var errors = MethodBO.CheckPlausibility(null);
            if (errors.Count == 0)
                return true;
            string text = string.Join(System.Environment.NewLine, errors.ConvertAll(e => e.Message).ToArray());
            OnLogEntry(text, text);
            System.Windows.Forms.MessageBox.Show(this, text, ModuleType, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            return false;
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
