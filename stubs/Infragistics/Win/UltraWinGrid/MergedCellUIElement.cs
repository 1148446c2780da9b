// Stand-in for the third-party UI suite's merged cell element: one drawn cell over a run of rows whose cells the
// column's merged-cell evaluator merges; its cell is the first of the run.
namespace Infragistics.Win.UltraWinGrid
{
    public class MergedCellUIElement : UIElement
    {
        internal MergedCellUIElement(UIElement parent, UltraGridCell cell) : base(parent)
        {
            Cell = cell;
            Contexts.Add(cell);
            Contexts.Add(cell.Column);
        }

        public UltraGridCell Cell { get; private set; }
    }
}
