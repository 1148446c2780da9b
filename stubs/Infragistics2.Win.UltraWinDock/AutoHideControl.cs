// Stand-in for the third-party docking library's auto-hide control: the window in which an unpinned pane slides out.
// The stand-in dock manager does not unpin panes, so nothing slides out of it.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
    public class AutoHideControl : Control
    {
        public UltraDockManager Owner { get; set; }
    }
}
