// Stand-in for the third-party UI suite's grid's action on a cell click.
namespace Infragistics.Win.UltraWinGrid
{
    public enum CellClickAction
    {
        Default,
        Edit,
        RowSelect,
        CellSelect,
        EditAndSelectText
    }
}
