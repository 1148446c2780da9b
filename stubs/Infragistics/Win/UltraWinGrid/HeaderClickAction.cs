// Stand-in for the third-party UI suite's grid's action on a header click.
namespace Infragistics.Win.UltraWinGrid
{
    public enum HeaderClickAction
    {
        Default,
        Select,
        SortSingle,
        SortMulti
    }
}
