// Stand-in for the RC driver framework's key-value editor of an LC module driver (outside code): a control showing the keys of one of the
// driver's resources (its method or its configuration), one row each ("grid": the key and its value; a table shows its number of entries),
// whose values the user edits (Enter or leaving the cell ends the edit): a value of the key's type is taken into the resource, another is marked on its row.
using System.Linq;
using System.Windows.Forms;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.Types;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class RCKeyValueGridUI : UserControl
    {
        private readonly DataGridView m_grid = new DataGridView
        {
            Name = "grid", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };
        private bool m_dirty, m_loading;

        protected RCKeyValueGridUI()
        {
            m_grid.Columns.Add("Key", "Setting");
            m_grid.Columns.Add("Value", "Value");
            m_grid.Columns[0].ReadOnly = true;
            m_grid.CellValueChanged += (s, e) => { if (e.RowIndex >= 0 && e.ColumnIndex == 1) Edited(m_grid.Rows[e.RowIndex]); };
            Controls.Add(m_grid);
        }

        /// <summary>The resource whose keys the grid shows.</summary>
        protected abstract IRCResources Keys { get; }

        /// <summary>Told of a value the user typed that the key refused.</summary>
        protected virtual void OnRefused(string error)
        {
        }

        /// <summary>Told of a value the user typed that the key took.</summary>
        protected virtual void OnTaken()
        {
        }

        private void Edited(DataGridViewRow row)
        {
            if (m_loading)
                return;
            IRCKeyValue value;
            Keys.GetResourceProperty((string)row.Tag, out value);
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
                OnRefused(row.ErrorText);
                return;
            }
            m_dirty = true;
            OnTaken();
        }

        /// <summary>Enter ends the edit of a value (the value typed is taken), then goes on to the host.</summary>
        protected override bool ProcessCmdKey(ref Message msg, System.Windows.Forms.Keys keyData)
        {
            if (keyData == System.Windows.Forms.Keys.Return && m_grid.IsCurrentCellInEditMode)
                m_grid.EndEdit();
            return base.ProcessCmdKey(ref msg, keyData);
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

        /// <summary>Shows the resource's keys; the editor is no longer dirty.</summary>
        protected void ShowKeys()
        {
            m_loading = true;
            m_grid.Rows.Clear();
            IRCResources keys = Keys;
            foreach (string id in ((IRCResourceDescriptions)keys).GetResourceDescriptions(null).Select(d => d.ID))
            {
                IRCKeyValue value;
                keys.GetResourceProperty(id, out value);
                var collection = value as RCKeyValueCollection;
                int index = m_grid.Rows.Add(id, collection == null ? ((RCKeyValueBase)value).Text : collection.Entries.Length + " entries");
                m_grid.Rows[index].Tag = id;
                m_grid.Rows[index].Cells[1].ReadOnly = collection != null;
            }
            m_loading = false;
            m_dirty = false;
        }

        /// <summary>Valid when every value typed was taken.</summary>
        protected bool AllTaken()
        {
            return m_grid.Rows.Cast<DataGridViewRow>().All(r => string.IsNullOrEmpty(r.ErrorText));
        }

        /// <summary>Shows the keys and their values.</summary>
        protected void ShowKeyList(string caption)
        {
            MessageBox.Show(this, string.Join("\n", m_grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + ": " + r.Cells[1].Value)), caption);
        }
    }
}
