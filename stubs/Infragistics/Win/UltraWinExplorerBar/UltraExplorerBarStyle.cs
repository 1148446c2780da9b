// Stand-in for the third-party UI suite's explorer bar styles.
namespace Infragistics.Win.UltraWinExplorerBar
{
    public enum UltraExplorerBarStyle
    {
        Default,
        ExplorerBar,
        Listbar,
        OutlookNavigationPane
    }
}
