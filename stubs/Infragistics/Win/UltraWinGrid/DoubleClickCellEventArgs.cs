// Stand-in for the third-party UI suite's grid event data: the cell that was double-clicked.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public class DoubleClickCellEventArgs : EventArgs
    {
        public DoubleClickCellEventArgs(UltraGridCell cell) { Cell = cell; }

        public UltraGridCell Cell { get; private set; }
    }

    public delegate void DoubleClickCellEventHandler(object sender, DoubleClickCellEventArgs e);
}
