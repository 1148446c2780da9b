// Stand-in for the third-party UI suite's tree selection event data: the nodes selected after the change.
using System;

namespace Infragistics.Win.UltraWinTree
{
    public class SelectEventArgs : EventArgs
    {
        public SelectEventArgs(SelectedNodesCollection newSelections) { NewSelections = newSelections; }

        public SelectedNodesCollection NewSelections { get; private set; }
    }
}
