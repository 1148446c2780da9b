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

        /// <summary>The element where this region meets the row region: beside it, the grid's shown scroll bars.</summary>
        public RowColRegionIntersectionUIElement GetUIElement(RowScrollRegion rowScrollRegion)
        {
            var area = new UIElement(grid.DisplayLayout.UIElement) { Rect = grid.ClientRectangle };
            if (grid.HorizontalScroll.Visible)
                area.ChildElements.Add(new ColScrollbarUIElement(area));
            if (grid.VerticalScroll.Visible)
                area.ChildElements.Add(new RowScrollbarUIElement(area));
            var intersection = new RowColRegionIntersectionUIElement(area) { Rect = grid.ClientRectangle };
            area.ChildElements.Add(intersection);
            return intersection;
        }

        public int Position
        {
            get { return grid == null ? position : -grid.AutoScrollPosition.X; }
            set { if (grid == null) position = value; else grid.ScrollTo(value); }
        }
    }
}
