// Stand-in for the RC driver framework's LC configuration UI base (outside code): binds the shared identity controls (device name, module type, serial
// number, firmware) to the configuration and creates the driver's option bindings once the configuration is set.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class LCConfigUIBase : ConfigUIBase
    {
        private UltraTextEditor m_deviceName;
        private UltraComboEditor m_typeId;
        private UltraTextEditor m_serialNumber;
        private List<string> m_moduleTypeIdsToBeRemoved = new List<string>();

        protected LCConfigUIBase(string moduleType)
            : base(moduleType)
        {
        }

        protected void Initialize(bool showConnectionSettings, HelpProvider helpProvider, string helpFile, string topic,
            UltraTextEditor deviceName, UltraLabel typeIdLabel, UltraComboEditor typeId, UltraLabel serialNumberLabel,
            UltraTextEditor serialNumber, UltraLabel firmwareLabel, UltraTextEditor firmwareRevision,
            UltraButton connectionSettings, List<string> moduleTypeIdsToBeRemoved)
        {
            InitHelp(helpProvider, helpFile, topic);
            m_deviceName = deviceName;
            m_typeId = typeId;
            m_serialNumber = serialNumber;
            m_moduleTypeIdsToBeRemoved = moduleTypeIdsToBeRemoved ?? new List<string>();
            firmwareRevision.ReadOnly = true;
            connectionSettings.Visible = showConnectionSettings;
        }

        /// <summary>The module types offered: the configured one, less those the driver removes.</summary>
        public IList<string> ModuleTypeIds
        {
            get { return new[] { ConfigBO.Config.ModuleType }.Where(t => !m_moduleTypeIdsToBeRemoved.Contains(t)).ToList(); }
        }

        internal override void OnConfigSet()
        {
            m_deviceName.DataBindings.Clear();
            m_deviceName.DataBindings.Add("Text", ConfigBO.Config, "DisplayName", true, DataSourceUpdateMode.OnPropertyChanged);
            m_serialNumber.DataBindings.Clear();
            m_serialNumber.DataBindings.Add("Text", ConfigBO.Config, "SerialNumber", true, DataSourceUpdateMode.OnPropertyChanged);
            m_typeId.DataSource = ModuleTypeIds;
            OnCreateOptionBindings();
        }

        protected virtual void OnCreateOptionBindings()
        {
        }
    }
}
