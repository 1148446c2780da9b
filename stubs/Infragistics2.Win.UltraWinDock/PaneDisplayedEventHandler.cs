// Stand-in for the third-party docking library's pane event delegate.
namespace Infragistics.Win.UltraWinDock
{
    public delegate void PaneDisplayedEventHandler(object sender, PaneDisplayedEventArgs e);
}
