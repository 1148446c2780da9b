// Stand-in for the third-party UI suite's grid column auto-size modes.
namespace Infragistics.Win.UltraWinGrid
{
    public enum ColumnAutoSizeMode
    {
        Default,
        None,
        VisibleRows,
        SiblingRowsOnly,
        AllRowsInBand
    }
}
