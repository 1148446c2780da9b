// Stand-in for the third-party UI suite's merged-cell evaluator: decides whether a column's cells of two adjacent rows
// are drawn as one.
namespace Infragistics.Win.UltraWinGrid
{
    public interface IMergedCellEvaluator
    {
        bool ShouldCellsBeMerged(UltraGridRow row1, UltraGridRow row2, UltraGridColumn column);
    }
}
