// Stand-in for the third-party UI suite's grid event data: a cell about to be acted on; cancelling stops the action.
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    public class CancelableCellEventArgs : CancelEventArgs
    {
        public CancelableCellEventArgs(UltraGridCell cell) { Cell = cell; }

        public UltraGridCell Cell { get; private set; }
    }

    public delegate void CancelableCellEventHandler(object sender, CancelableCellEventArgs e);
}
