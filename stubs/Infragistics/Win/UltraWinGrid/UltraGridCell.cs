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
                if (!Row.Grid.OnBeforeCellUpdate(this, value))
                    return;
                try
                {
                    Column.Property.SetValue(Row.ListObject, value);
                }
                catch (System.Exception error) when (error is System.FormatException || error is System.ArgumentException || error is System.InvalidCastException)
                {
                    Row.Grid.OnCellDataError(this, error);
                    return;
                }
                var edited = Row.ListObject as System.ComponentModel.IEditableObject;
                if (edited != null)
                    edited.EndEdit();
                Row.Grid.OnAfterCellUpdate(this);
            }
        }

        /// <summary>The cell's own list of values (a drop-down grid or value list); null: none.</summary>
        public IValueList ValueList { get; set; }

        /// <summary>How the cell is edited.</summary>
        public ColumnStyle Style { get; set; }

        public object Tag { get; set; }

        /// <summary>Whether the cell can be edited.</summary>
        public Activation Activation { get; set; }

        /// <summary>The cell is as wide as its column.</summary>
        public int Width { get { return Column.Width; } }

        /// <summary>The value as the cell shows it.</summary>
        public string Text { get { return System.Convert.ToString(Value); } }
    }
}
