// Stand-in for the third-party UI suite's grid cell element: one drawn cell, whose context is the cell, its row and
// its column.
namespace Infragistics.Win.UltraWinGrid
{
    public class CellUIElement : UIElement
    {
        internal CellUIElement(UIElement parent, UltraGridCell cell) : base(parent)
        {
            Cell = cell;
            Contexts.Add(cell);
            Contexts.Add(cell.Row);
            Contexts.Add(cell.Column);
        }

        public UltraGridCell Cell { get; private set; }

        /// <summary>The cell's area inside its one-pixel border.</summary>
        public System.Drawing.Rectangle RectInsideBorders { get { var r = Rect; r.Inflate(-1, -1); return r; } }

        /// <summary>Redraws the cell's area of its grid.</summary>
        public override void Invalidate(bool recursive) { Cell.Row.Grid.Invalidate(Rect); }
    }
}
