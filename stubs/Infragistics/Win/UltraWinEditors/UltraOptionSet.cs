// Stand-in for the third-party UI suite's option set: one radio button an item (Items, or a bound DataSource with Display-/ValueMember) and the chosen Value.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraOptionSet : FlowLayoutPanel, System.ComponentModel.ISupportInitialize
    {
        public int TextIndentation { get; set; }
        public int ItemSpacingVertical { get; set; }
        private object m_dataSource;
        private object m_value;

        public event EventHandler ValueChanged;

        public ValueListItemsCollection Items { get; } = new ValueListItemsCollection();
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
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
                    button.Checked = Equals(((ValueListItem)button.Tag).DataValue, value);
                if (ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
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
                var button = new RadioButton { Text = item.DisplayText, Tag = item, AutoSize = true, Checked = Equals(item.DataValue, m_value) };
                button.CheckedChanged += (s, e) => { if (((RadioButton)s).Checked) Value = ((ValueListItem)((RadioButton)s).Tag).DataValue; };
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
