// Stand-in for the third-party docking library's event data: a pane about to be docked elsewhere; cancelling keeps it.
using System.ComponentModel;

namespace Infragistics.Win.UltraWinDock
{
    public class BeforeDockChangeEventArgs : CancelEventArgs
    {
    }
}
