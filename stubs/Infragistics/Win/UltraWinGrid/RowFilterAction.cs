// Stand-in for the third-party UI suite's grid setting: the grid's action on rows a column filter leaves out.
namespace Infragistics.Win.UltraWinGrid
{
    public enum RowFilterAction
    {
        Default,
        HideFilteredOutRows,
        DisableFilteredOutRows
    }
}
