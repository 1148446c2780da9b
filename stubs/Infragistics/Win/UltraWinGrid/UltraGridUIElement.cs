// Stand-in for the third-party UI suite's element of a whole grid: the element drawn at a point is the grid's header or
// cell element there.
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridUIElement : UIElement
    {
        readonly UltraGrid grid;

        internal UltraGridUIElement(UltraGrid grid) : base(null)
        {
            this.grid = grid;
        }

        public override UIElement ElementFromPoint(Point point)
        {
            return grid.ElementAt(point);
        }
    }
}
