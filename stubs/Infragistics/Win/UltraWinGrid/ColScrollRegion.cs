// Stand-in for the third-party UI suite's grid column scroll region: the grid's horizontal scroll position.
namespace Infragistics.Win.UltraWinGrid
{
    public class ColScrollRegion
    {
        readonly UltraGrid grid;

        internal ColScrollRegion(UltraGrid grid) { this.grid = grid; }

        /// <summary>A scroll position not yet taken (handed to BeforeColRegionScroll).</summary>
        internal ColScrollRegion(int position) { this.position = position; }

        int position;

        public int Position
        {
            get { return grid == null ? position : -grid.AutoScrollPosition.X; }
            set { if (grid == null) position = value; else grid.ScrollTo(value); }
        }
    }
}
