// Stand-in for the third-party docking library's unpinned tab area: the strip at one side of the host that shows the
// tabs of the owner's unpinned (auto-hidden) panes. The stand-in dock manager does not unpin panes, so it shows none.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
    public class UnpinnedTabArea : Control
    {
        public UltraDockManager Owner { get; set; }
    }
}
