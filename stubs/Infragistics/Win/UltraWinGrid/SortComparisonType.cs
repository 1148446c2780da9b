// Stand-in for the third-party UI suite's grid's sort comparison.
namespace Infragistics.Win.UltraWinGrid
{
    public enum SortComparisonType
    {
        Default,
        CaseInsensitive
    }
}
