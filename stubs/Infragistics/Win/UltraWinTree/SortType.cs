// Stand-in for the third-party UI suite's tree's node sort setting.
namespace Infragistics.Win.UltraWinTree
{
    public enum SortType
    {
        Default,
        Ascending
    }
}
