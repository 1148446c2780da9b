// Stand-in for the third-party UI suite's arguments of an edit tool (text box) that is about to leave edit mode.
using System.ComponentModel;

namespace Infragistics.Win.UltraWinToolbars
{
    public class BeforeToolExitEditModeEventArgs : CancelEventArgs
    {
        public BeforeToolExitEditModeEventArgs(ToolBase tool) { Tool = tool; }

        public ToolBase Tool { get; private set; }
    }
}
