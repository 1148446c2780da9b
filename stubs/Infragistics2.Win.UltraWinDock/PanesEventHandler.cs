// Stand-in for the third-party docking library's panes event delegate.
namespace Infragistics.Win.UltraWinDock
{
    public delegate void PanesEventHandler(object sender, PanesEventArgs e);
}
