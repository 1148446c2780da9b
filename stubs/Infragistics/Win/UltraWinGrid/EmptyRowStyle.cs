// Stand-in for the third-party UI suite's grid empty row styles.
namespace Infragistics.Win.UltraWinGrid
{
    public enum EmptyRowStyle
    {
        Default,
        AlignWithDataRows,
        ExtendFirstCell,
        ExtendRowSelector,
        HideRowSelector,
        PrefixWithEmptyCell,
        ShowToFillWindow
    }
}
