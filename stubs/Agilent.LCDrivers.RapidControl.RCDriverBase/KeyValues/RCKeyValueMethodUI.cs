// Stand-in for the RC driver framework's method editor of an LC module driver (outside code): a control showing the keys of the driver's
// method, one row each ("grid": the key and its value; a table shows its number of entries), whose values the user edits; the method is
// kept by the driver's process interface, which takes the configuration.
using System.Linq;
using System.Windows.Forms;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.MethodInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class RCKeyValueMethodUI : UserControl, IRCUIMethodBase, IRCUIMethodModifyState
    {
        private readonly RCKeyValueProcessIF m_process;
        private readonly DataGridView m_grid = new DataGridView
        {
            Name = "grid", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };
        private bool m_dirty, m_loading;

        protected RCKeyValueMethodUI(RCKeyValueProcessIF process)
        {
            m_process = process;
            m_grid.Columns.Add("Key", "Setting");
            m_grid.Columns.Add("Value", "Value");
            m_grid.Columns[0].ReadOnly = true;
            m_grid.CellValueChanged += (s, e) => { if (e.RowIndex >= 0 && e.ColumnIndex == 1) Edited(m_grid.Rows[e.RowIndex]); };
            Controls.Add(m_grid);
            string defaults;
            process.GetDefaultMethodSettings(out defaults);
            SetMethodSettings(defaults);
        }

        public event DirtyEventHandler DirtyEvent;

        public event LogEntryEventHandler LogEntry;

        private IRCResources Method
        {
            get
            {
                IRCResources method;
                m_process.GetResourceInterface(RCKeyValueDriverIF.MethodContainer, out method);
                return method;
            }
        }

        /// <summary>A value the user typed: taken into the method when it is one of the key's type, else marked on its row.</summary>
        private void Edited(DataGridViewRow row)
        {
            if (m_loading)
                return;
            IRCKeyValue value;
            Method.GetResourceProperty((string)row.Tag, out value);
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
                if (LogEntry != null)
                    LogEntry(row.ErrorText, row.ErrorText);
                return;
            }
            m_dirty = true;
            if (DirtyEvent != null)
                DirtyEvent();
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

        public void SetConfigSettings(string configSettings)
        {
            m_process.SetConfigSettings(configSettings);
        }

        /// <summary>Takes the method and shows its keys; the editor is no longer dirty.</summary>
        public void SetMethodSettings(string methodSettings)
        {
            m_process.SetMethodSettings(methodSettings);
            m_loading = true;
            m_grid.Rows.Clear();
            IRCResources method = Method;
            foreach (string id in ((IRCResourceDescriptions)method).GetResourceDescriptions(null).Select(d => d.ID))
            {
                IRCKeyValue value;
                method.GetResourceProperty(id, out value);
                var collection = value as RCKeyValueCollection;
                int index = m_grid.Rows.Add(id, collection == null ? ((RCKeyValueBase)value).Text : collection.Entries.Length + " entries");
                m_grid.Rows[index].Tag = id;
                m_grid.Rows[index].Cells[1].ReadOnly = collection != null;
            }
            m_loading = false;
            m_dirty = false;
        }

        public void GetMethodSettings(out string methodSettings)
        {
            m_process.GetMethodSettings(out methodSettings);
        }

        /// <summary>Valid when every value typed was taken.</summary>
        public bool ValidateMethodSettings()
        {
            return m_grid.Rows.Cast<DataGridViewRow>().All(r => string.IsNullOrEmpty(r.ErrorText));
        }

        /// <summary>Shows the method's keys and their values.</summary>
        public void ShowHelp()
        {
            MessageBox.Show(this, string.Join("\n", m_grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + ": " + r.Cells[1].Value)), "Method settings");
        }
    }
}
