// Stand-in for the third-party UI suite's tool event arguments: the tool whose value changed.
using System;

namespace Infragistics.Win.UltraWinToolbars
{
    public class ToolEventArgs : EventArgs
    {
        public ToolEventArgs(ToolBase tool) { Tool = tool; }

        public ToolBase Tool { get; private set; }
    }
}
