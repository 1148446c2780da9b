// Stand-in for the third-party docking library's group pane: a pane that holds other panes.
namespace Infragistics.Win.UltraWinDock
{
    public class DockableGroupPane : DockablePaneBase
    {
        public DockableGroupPane() { Panes = new DockablePanesCollection(this); }

        public DockablePanesCollection Panes { get; private set; }
    }
}
