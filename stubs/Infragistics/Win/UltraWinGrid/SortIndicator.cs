// Stand-in for the third-party UI suite's grid's column sort setting (rows are sorted by the column on binding).
namespace Infragistics.Win.UltraWinGrid
{
    public enum SortIndicator
    {
        None,
        Ascending,
        Descending,
        Disabled
    }
}
