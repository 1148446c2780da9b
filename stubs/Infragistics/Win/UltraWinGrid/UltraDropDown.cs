// Stand-in for the third-party UI suite's drop-down grid (a grid shown as a cell's list): a grid over a bound list with
// the row picked last and the close-up event.
namespace Infragistics.Win.UltraWinGrid
{
    public class UltraDropDown : UltraGrid, IValueList
    {
        /// <summary>The display value (first column) of a row of the list; null outside it.</summary>
        public object GetValue(int index)
        {
            return index < 0 || index >= Rows.Count ? null : Rows[index].Cells[0].Value;
        }

        /// <summary>The index of the row picked last (-1: none).</summary>
        public int SelectedItemIndex
        {
            get { return SelectedRow == null ? -1 : SelectedRow.Index; }
            set { SelectedRow = value < 0 || value >= Rows.Count ? null : Rows[value]; }
        }

        /// <summary>The bound field the list shows, and the one a picked row gives the cell.</summary>
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }

        /// <summary>The row picked from the list; null until one is.</summary>
        public UltraGridRow SelectedRow { get; set; }

        /// <summary>Raised when the list closes.</summary>
        public event DropDownEventHandler AfterCloseUp;

        /// <summary>Picks a row (null for none) and closes the list, as a user's click does (owner: the grid whose cell shows it).</summary>
        public void CloseUp(UltraGridRow row, UltraGrid owner = null)
        {
            SelectedRow = row;
            if (AfterCloseUp != null)
                AfterCloseUp(this, new DropDownEventArgs(owner));
        }

        /// <summary>Binds the list to a data source (the data member names a table of a data set).</summary>
        public void SetDataBinding(object dataSource, string dataMember)
        {
            DataMember = dataMember ?? "";
            DataSource = dataSource;
        }
    }
}
