// Stand-in for the third-party UI suite's option set: one radio button an item (Items, or a bound DataSource with Display-/ValueMember) and the chosen Value.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraOptionSet : FlowLayoutPanel, System.ComponentModel.ISupportInitialize
    {
        /// <summary>
        /// Stored only: no text indentation or item spacing is applied here, and the
        /// FlowLayoutPanel's own flow sets where the items go.
        /// </summary>
        public int TextIndentation { get; set; }
        public int ItemSpacingVertical { get; set; }
        private object m_dataSource;
        private object m_value;

        public event EventHandler ValueChanged;

        /// <summary>
        /// Items added straight to Items do not show here, because the radio buttons are rebuilt
        /// only when DataSource is set, or when DisplayMember or ValueMember is set with a source;
        /// the real option set shows every item in Items.
        /// </summary>
        public ValueListItemsCollection Items { get; } = new ValueListItemsCollection();
        private string m_displayMember;
        private string m_valueMember;
        public string DisplayMember { get { return m_displayMember; } set { m_displayMember = value; if (m_dataSource != null) DataSource = m_dataSource; } }
        public string ValueMember { get { return m_valueMember; } set { m_valueMember = value; if (m_dataSource != null) DataSource = m_dataSource; } }
        public new UIElementBorderStyle BorderStyle { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public bool UseAppStyling { get; set; } = true;

        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                Items.Clear();
                var list = value as IEnumerable;
                if (list != null)
                    foreach (var item in list)
                        Items.Add(new ValueListItem(Read(item, ValueMember), Convert.ToString(Read(item, DisplayMember))));
                Rebuild();
            }
        }

        public object Value
        {
            get { return m_value; }
            set
            {
                if (Equals(m_value, value))
                    return;
                m_value = value;
                foreach (RadioButton button in Controls)
                    button.Checked = Same(((ValueListItem)button.Tag).DataValue, value);
                if (ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>An item's value matches the bound one also as its number (an enum item for an int member).</summary>
        private static bool Same(object dataValue, object value)
        {
            return Equals(dataValue, value) || (dataValue is Enum && value != null && value.GetType().IsPrimitive && Equals(Convert.ChangeType(dataValue, value.GetType()), value));
        }

        private static object Read(object item, string member)
        {
            if (string.IsNullOrEmpty(member))
                return item;
            var property = TypeDescriptor.GetProperties(item)[member];
            return property == null ? item : property.GetValue(item);
        }

        private void Rebuild()
        {
            Controls.Clear();
            foreach (var item in Items)
            {
                var button = new RadioButton { Text = item.DisplayText, Tag = item, AutoSize = true, Checked = Same(item.DataValue, m_value) };
                button.CheckedChanged += (s, e) => { if (((RadioButton)s).Checked && !Same(((ValueListItem)((RadioButton)s).Tag).DataValue, m_value)) Value = ((ValueListItem)((RadioButton)s).Tag).DataValue; };
                Controls.Add(button);
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
