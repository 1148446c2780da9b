// Stand-in for the third-party UI suite's grid cell: the value of a column in a bound row, and how it is drawn.
namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridCell
    {
        internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
        {
            Row = row;
            Column = column;
        }

        public UltraGridRow Row { get; private set; }
        public UltraGridColumn Column { get; private set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance SelectedAppearance { get; set; } = new Appearance();

        /// <summary>The row's value of the column's field (null while the column is bound to none).</summary>
        public object Value
        {
            get { return Column.Property == null ? null : Column.Property.GetValue(Row.ListObject); }
            set
            {
                Column.Property.SetValue(Row.ListObject, value);
                var edited = Row.ListObject as System.ComponentModel.IEditableObject;
                if (edited != null)
                    edited.EndEdit();
            }
        }

        /// <summary>The value as the cell shows it.</summary>
        public string Text { get { return System.Convert.ToString(Value); } }
    }
}
