// Stand-in for the third-party docking library's dock area: the group of panes docked at one side of the host (or floating).
namespace Infragistics.Win.UltraWinDock
{
    public class DockAreaPane : DockableGroupPane
    {
        public DockAreaPane(DockedLocation location) { DockedLocation = location; }

        public DockedLocation DockedLocation { get; private set; }

        public new UltraDockManager Manager { get; internal set; }
    }
}
