// Stand-in for the RC driver framework's configuration editor of an LC module driver (outside code): a control showing the keys of the
// module's configuration, one row each ("grid": the key and its value), whose values the user edits; the settings are kept by the driver's
// configuration interface.
using System.Linq;
using System.Windows.Forms;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.UI.ConfigInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class RCKeyValueConfigUI : UserControl, IRCUIConfigControl, IRCUIConfigModifyState
    {
        private readonly RCKeyValueConfigIF m_config;
        private readonly DataGridView m_grid = new DataGridView
        {
            Name = "grid", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };
        private bool m_dirty, m_loading;

        protected RCKeyValueConfigUI(RCKeyValueConfigIF config)
        {
            m_config = config;
            m_grid.Columns.Add("Key", "Setting");
            m_grid.Columns.Add("Value", "Value");
            m_grid.Columns[0].ReadOnly = true;
            m_grid.CellValueChanged += (s, e) => { if (e.RowIndex >= 0 && e.ColumnIndex == 1) Edited(m_grid.Rows[e.RowIndex]); };
            Controls.Add(m_grid);
        }

        private IRCResources Config
        {
            get
            {
                IRCResources config;
                m_config.GetResourceInterface(RCKeyValueDriverIF.ConfigContainer, out config);
                return config;
            }
        }

        /// <summary>A value the user typed: taken into the configuration when it is one of the key's type, else marked on its row.</summary>
        private void Edited(DataGridViewRow row)
        {
            if (m_loading)
                return;
            IRCKeyValue value;
            Config.GetResourceProperty((string)row.Tag, out value);
            var key = (RCKeyValueBase)value;
            string text = (string)row.Cells[1].Value ?? string.Empty;
            try
            {
                key.Text = text;
                row.ErrorText = string.Empty;
            }
            catch (System.FormatException)
            {
                row.ErrorText = "Not a valid " + key.TypeName + " value: " + text;
                return;
            }
            m_dirty = true;
        }

        public bool IsDirty()
        {
            return m_dirty;
        }

        public void SetReadOnlyMode(bool readOnly)
        {
            m_grid.ReadOnly = readOnly;
            m_grid.Columns[0].ReadOnly = true;
        }

        /// <summary>Takes the module's configuration (its defaults where the settings name no value) and shows its keys; not dirty.</summary>
        public void SetConfigSettings(string configSettings)
        {
            m_config.SetConfigSettings(configSettings);
            m_loading = true;
            m_grid.Rows.Clear();
            IRCResources config = Config;
            foreach (string id in ((IRCResourceDescriptions)config).GetResourceDescriptions(null).Select(d => d.ID))
            {
                IRCKeyValue value;
                config.GetResourceProperty(id, out value);
                int index = m_grid.Rows.Add(id, ((RCKeyValueBase)value).Text);
                m_grid.Rows[index].Tag = id;
            }
            m_loading = false;
            m_dirty = false;
        }

        public void GetConfigSettings(out string configSettings)
        {
            m_config.GetConfigSettings(out configSettings);
        }

        /// <summary>Valid when every value typed was taken.</summary>
        public bool ValidateConfigSettings()
        {
            return m_grid.Rows.Cast<DataGridViewRow>().All(r => string.IsNullOrEmpty(r.ErrorText));
        }

        /// <summary>Shows the configuration's keys and their values.</summary>
        public void ShowHelp()
        {
            MessageBox.Show(this, string.Join("\n", m_grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + ": " + r.Cells[1].Value)), "Configuration settings");
        }
    }
}
