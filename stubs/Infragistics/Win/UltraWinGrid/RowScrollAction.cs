// Stand-in for the third-party UI suite's grid's row scroll actions.
namespace Infragistics.Win.UltraWinGrid
{
    public enum RowScrollAction
    {
        Top,
        Bottom
    }
}
