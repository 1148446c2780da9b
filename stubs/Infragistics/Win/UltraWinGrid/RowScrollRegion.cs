// Stand-in for the third-party UI suite's grid row scroll region: scrolls the grid's rows.
namespace Infragistics.Win.UltraWinGrid
{
    public class RowScrollRegion
    {
        readonly UltraGrid grid;

        internal RowScrollRegion(UltraGrid grid) { this.grid = grid; }

        public void Scroll(RowScrollAction action)
        {
            grid.ScrollToRow(action == RowScrollAction.Top ? 0 : grid.Rows.Count - 1);
        }
    }
}
