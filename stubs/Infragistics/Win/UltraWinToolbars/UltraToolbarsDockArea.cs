// Stand-in for the third-party UI suite's toolbar dock area: a panel docked at one edge of the form where the manager shows its ribbon (top) .
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    public class UltraToolbarsDockArea : Panel
    {
        DockedPosition position;

        public UltraToolbarsDockArea() { Height = 0; Width = 0; }

        public UltraToolbarsManager ToolbarsManager { get; set; }
        public int InitialResizeAreaExtent { get; set; }

        public DockedPosition DockedPosition
        {
            get { return position; }
            set
            {
                position = value;
                Dock = value == DockedPosition.Top ? DockStyle.Top : value == DockedPosition.Bottom ? DockStyle.Bottom : value == DockedPosition.Left ? DockStyle.Left : DockStyle.Right;
            }
        }
    }
}
