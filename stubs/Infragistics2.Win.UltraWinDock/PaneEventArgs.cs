// Stand-in for the third-party docking library's event data naming the pane concerned.
using System;

namespace Infragistics.Win.UltraWinDock
{
    public class PaneEventArgs : EventArgs
    {
        public PaneEventArgs(DockablePaneBase pane) { Pane = pane; }

        public DockablePaneBase Pane { get; private set; }
    }
}
