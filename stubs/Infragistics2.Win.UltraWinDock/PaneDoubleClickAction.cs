// Stand-in for the third-party docking library's pane double-click actions.
namespace Infragistics.Win.UltraWinDock
{
    public enum PaneDoubleClickAction
    {
        Default,
        None
    }
}
