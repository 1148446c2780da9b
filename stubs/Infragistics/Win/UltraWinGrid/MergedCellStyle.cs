// Stand-in for the third-party UI suite's grid setting: when the grid merges a column's cells.
namespace Infragistics.Win.UltraWinGrid
{
    public enum MergedCellStyle
    {
        Default,
        Never,
        Always,
        OnlyWhenSorted
    }
}
