// Stand-in for the third-party UI suite's grid's scroll bounds.
namespace Infragistics.Win.UltraWinGrid
{
    public enum ScrollBounds
    {
        ScrollToLastItem,
        ScrollToFill
    }
}
