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
    }
}
