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
            base.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public UltraGridLayout DisplayLayout { get; private set; }
        public new UltraComboStyle DropDownStyle { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public bool UseAppStyling { get; set; } = true;

        public object Value
        {
            get { return SelectedValue; }
            set { SelectedValue = value; }
        }

        protected override void OnDataSourceChanged(System.EventArgs e)
        {
            base.OnDataSourceChanged(e);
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
    }
}
