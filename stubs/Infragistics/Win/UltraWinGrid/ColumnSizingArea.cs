// Stand-in for the third-party UI suite's grid setting of where the user may drag to size a column.
namespace Infragistics.Win.UltraWinGrid
{
    public enum ColumnSizingArea
    {
        Default,
        HeadersOnly,
        CellsOnly,
        EntireColumn
    }
}
