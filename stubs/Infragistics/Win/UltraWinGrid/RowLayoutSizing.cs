// Stand-in for the third-party UI suite's row layout sizing choices (whether the user may resize a cell).
namespace Infragistics.Win.UltraWinGrid
{
    public enum RowLayoutSizing
    {
        Default,
        None,
        Horizontal,
        Vertical,
        Both
    }
}
