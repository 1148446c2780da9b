// Stand-in for the third-party UI suite's grid setting: how the grid's columns may be sized.
namespace Infragistics.Win.UltraWinGrid
{
    public enum AllowColSizing
    {
        Default,
        None,
        Free,
        Synchronized
    }
}
