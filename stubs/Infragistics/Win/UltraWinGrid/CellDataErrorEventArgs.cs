// Stand-in for the third-party UI suite's grid event data: a value the cell's field refused; what the grid does next.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public class CellDataErrorEventArgs : EventArgs
    {
        public CellDataErrorEventArgs(UltraGridCell cell) { Cell = cell; }

        public UltraGridCell Cell { get; private set; }

        /// <summary>Whether the grid raises its Error event next.</summary>
        public bool RaiseErrorEvent { get; set; } = true;
        public bool StayInEditMode { get; set; } = true;
        public bool RestoreOriginalValue { get; set; } = true;
    }

    public delegate void CellDataErrorEventHandler(object sender, CellDataErrorEventArgs e);
}
