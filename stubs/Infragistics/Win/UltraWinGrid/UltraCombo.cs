// Stand-in for the third-party UI suite's drop-down grid combo: a WinForms combo box over a bound list whose layout has one band with a column for each
// field of the list's items (DisplayMember shown, ValueMember the Value).
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraCombo : ComboBox, ISupportInitialize
    {
        public bool LimitToList { get; set; }
        public string NullText { get; set; }
        public DefaultableBoolean AllowNull { get; set; }
        public UltraCombo()
        {
            DisplayLayout = new UltraGridLayout();
            DisplayLayout.Bands.Add(new UltraGridBand("Band 0", -1));
        }

        public UltraGridLayout DisplayLayout { get; private set; }
        UltraComboStyle style;

        /// <summary>Editable (any text may be typed or set) unless DropDownList (only the list's rows).</summary>
        public new UltraComboStyle DropDownStyle
        {
            get { return style; }
            set { style = value; base.DropDownStyle = value == UltraComboStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }
        public Appearance Appearance { get; set; } = new Appearance();
        public bool UseAppStyling { get; set; } = true;

        public object Value
        {
            get { return SelectedValue; }
            set { SelectedValue = value; }
        }

        /// <summary>Raised when the selected value changes (a binding of Value writes on it).</summary>
        public event System.EventHandler ValueChanged;

        protected override void OnSelectedValueChanged(System.EventArgs e)
        {
            base.OnSelectedValueChanged(e);
            ValueChanged?.Invoke(this, e);
        }

        protected override void OnDataSourceChanged(System.EventArgs e)
        {
            string text = Text;
            base.OnDataSourceChanged(e);
            // An editable combo keeps its text through a new list, the row matching it (if any) selected.
            if (style != UltraComboStyle.DropDownList)
            {
                SelectedIndex = FindStringExact(text);
                Text = text;
            }
            var band = DisplayLayout.Bands[0];
            foreach (PropertyDescriptor property in ListBindingHelper.GetListItemProperties(DataSource))
                if (!band.Columns.Contains(property.Name))
                    band.Columns.Add(new UltraGridColumn(property.Name));
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }

        /// <summary>Whether the combo's list is open.</summary>
        public bool IsDroppedDown { get { return DroppedDown; } }

        /// <summary>Opens or closes the list, as the keyboard does.</summary>
        public bool PerformAction(UltraComboAction action)
        {
            DroppedDown = action == UltraComboAction.Dropdown;
            return true;
        }

        /// <summary>Binds the combo to a list (the data member names a table of a data set).</summary>
        public void SetDataBinding(object dataSource, string dataMember)
        {
            DataSource = ListBindingHelper.GetList(dataSource, dataMember ?? "");
        }

        /// <summary>The case typed text is changed to.</summary>
        public CharacterCasing CharacterCasing { get; set; }
    }
}
