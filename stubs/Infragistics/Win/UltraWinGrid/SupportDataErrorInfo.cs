// Stand-in for the third-party UI suite's grid data error display settings.
namespace Infragistics.Win.UltraWinGrid
{
    public enum SupportDataErrorInfo
    {
        Default,
        None,
        RowsOnly,
        CellsOnly,
        RowsAndCells
    }
}
