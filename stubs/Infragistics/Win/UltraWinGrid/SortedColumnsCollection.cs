// Stand-in for the third-party UI suite's sorted columns of a grid band: adding a column sets its sort indicator and
// sorts the grid's rows by it (as the grid does when it binds).
namespace Infragistics.Win.UltraWinGrid
{
    public class SortedColumnsCollection
    {
        readonly ColumnsCollection columns;

        internal SortedColumnsCollection(ColumnsCollection columns)
        {
            this.columns = columns;
        }

        /// <summary>Sorts by no column.</summary>
        public void Clear()
        {
            foreach (UltraGridColumn column in columns)
                column.SortIndicator = SortIndicator.None;
        }

        public UltraGridColumn Add(string key, bool descending)
        {
            UltraGridColumn column = columns[key];
            column.SortIndicator = descending ? SortIndicator.Descending : SortIndicator.Ascending;
            UltraGrid grid = columns.Band == null ? null : columns.Band.Grid;
            if (grid != null)
            {
                grid.Sort();
                grid.UpdateView();
            }
            return column;
        }
    }
}
