// Stand-in for the third-party UI suite's grid tab key navigation modes.
namespace Infragistics.Win.UltraWinGrid
{
    public enum TabNavigation
    {
        NextCell,
        NextControl,
        NextControlOnLastCell,
    }
}
