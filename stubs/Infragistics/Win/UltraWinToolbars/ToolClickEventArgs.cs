// Stand-in for the third-party UI suite's tool click arguments: the tool instance the user clicked.
using System;

namespace Infragistics.Win.UltraWinToolbars
{
    public class ToolClickEventArgs : EventArgs
    {
        public ToolClickEventArgs(ToolBase tool) { Tool = tool; }

        public ToolBase Tool { get; private set; }
    }
}
