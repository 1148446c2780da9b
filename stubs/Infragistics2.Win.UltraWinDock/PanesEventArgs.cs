// Stand-in for the third-party docking library's event data naming the panes concerned.
using System;

namespace Infragistics.Win.UltraWinDock
{
    public class PanesEventArgs : EventArgs
    {
        public PanesEventArgs(DockablePaneBase[] panes) { Panes = panes; }

        public DockablePaneBase[] Panes { get; private set; }
    }
}
