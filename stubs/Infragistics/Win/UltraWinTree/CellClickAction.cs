// Stand-in for the third-party UI suite's tree's action on a node click.
namespace Infragistics.Win.UltraWinTree
{
    public enum CellClickAction
    {
        Default,
        Editable
    }
}
