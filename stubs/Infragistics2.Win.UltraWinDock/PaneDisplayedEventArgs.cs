// Stand-in for the third-party docking library's event data naming the pane concerned.
using System;

namespace Infragistics.Win.UltraWinDock
{
    public class PaneDisplayedEventArgs : EventArgs
    {
        public PaneDisplayedEventArgs(DockablePaneBase pane) { Pane = pane; }

        public DockablePaneBase Pane { get; private set; }
    }
}
