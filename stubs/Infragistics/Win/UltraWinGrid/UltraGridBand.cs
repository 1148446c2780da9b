// Stand-in for the third-party UI suite's grid band: the columns of one level of bound rows and its display settings.
using System.Linq;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridBand
    {
        public bool ColHeadersVisible { get; set; } = true;
        public bool HeaderVisible { get; set; }
        public bool UseRowLayout { get; set; }
        public int ColHeaderLines { get; set; } = 1;
        public UltraGridBand(string key, int parentIndex)
        {
            Key = key;
            Columns = new ColumnsCollection { Band = this };
            Index = parentIndex + 1;
            Override = new UltraGridOverride();
            ColumnFilters = new ColumnFiltersCollection(this);
        }

        /// <summary>The filters of the columns: rows whose cells fail them are not shown.</summary>
        public ColumnFiltersCollection ColumnFilters { get; private set; }

        public string Key { get; private set; }
        public ColumnsCollection Columns { get; private set; }
        /// <summary>The columns the rows are sorted by (their sort indicators).</summary>
        public SortedColumnsCollection SortedColumns { get { return new SortedColumnsCollection(Columns); } }
        public UltraGridOverride Override { get; private set; }
        public bool GroupHeadersVisible { get; set; }

        /// <summary>The band's level: the bands of a grid form one chain, each the child of the one before.</summary>
        public int Index { get; private set; }

        internal UltraGrid Grid { get; set; }

        /// <summary>Adds a new item to the bound list and gives its row, made the active row with its first shown cell that
        /// can be updated the active cell.</summary>
        public UltraGridRow AddNew()
        {
            var item = ((System.ComponentModel.IBindingList)Grid.BoundList).AddNew();
            UltraGridRow row = Grid.Rows.Items.Find(r => Equals(r.ListObject, item));
            if (row == null)
                return null;
            Grid.ActiveRow = row;
            Grid.ActiveCell = Grid.VisibleColumns().Select(c => row.Cells[c.Key]).FirstOrDefault(Grid.CanUpdate);
            return row;
        }

        /// <summary>The width of the row selectors the grid draws before the first column.</summary>
        public int RowSelectorWidthResolved { get { return Grid == null ? 0 : Grid.RowSelectorWidth; } }
    }
}
