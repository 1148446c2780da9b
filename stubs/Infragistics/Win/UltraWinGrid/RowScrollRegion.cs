// Stand-in for the third-party UI suite's grid row scroll region: scrolls the grid's rows.
namespace Infragistics.Win.UltraWinGrid
{
    public class RowScrollRegion
    {
        readonly UltraGrid grid;

        internal RowScrollRegion(UltraGrid grid) { this.grid = grid; }

        public void ScrollRowIntoView(UltraGridRow row)
        {
            grid.ScrollToRow(row.Index);
        }

        public void Scroll(RowScrollAction action)
        {
            grid.ScrollToRow(action == RowScrollAction.Top ? 0 : grid.Rows.Count - 1);
        }

        /// <summary>The first row shown; setting it scrolls the grid to that row.</summary>
        public UltraGridRow FirstRow
        {
            get { return grid.Rows.Count == 0 ? null : grid.Rows[System.Math.Min(grid.Rows.Count - 1, System.Math.Max(0, -grid.AutoScrollPosition.Y / grid.RowHeight - 1))]; }
            set { if (value != null) grid.ScrollToRow(value.Index); }
        }
    }
}
