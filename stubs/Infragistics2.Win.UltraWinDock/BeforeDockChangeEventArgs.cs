// Stand-in for the third-party docking library's event data: the pane about to be docked elsewhere; cancelling keeps it.
using System.ComponentModel;

namespace Infragistics.Win.UltraWinDock
{
    public class BeforeDockChangeEventArgs : CancelEventArgs
    {
        public BeforeDockChangeEventArgs(DockablePaneBase pane) { Pane = pane; }

        public DockablePaneBase Pane { get; private set; }
    }

    public delegate void BeforeDockChangeEventHandler(object sender, BeforeDockChangeEventArgs e);
}
