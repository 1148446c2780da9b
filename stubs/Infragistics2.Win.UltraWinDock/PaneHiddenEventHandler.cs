// Stand-in for the third-party docking library's pane event delegate.
namespace Infragistics.Win.UltraWinDock
{
    public delegate void PaneHiddenEventHandler(object sender, PaneHiddenEventArgs e);
}
