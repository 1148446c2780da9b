// Stand-in for the third-party UI suite's grid row sizing modes.
namespace Infragistics.Win.UltraWinGrid
{
    public enum RowSizing
    {
        Default,
        Fixed,
        Free,
        AutoFixed,
        AutoFree,
        Sychronized,
    }
}
