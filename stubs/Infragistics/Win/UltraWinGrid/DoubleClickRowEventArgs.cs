// Stand-in for the third-party UI suite's grid event data: the row that was double-clicked.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public class DoubleClickRowEventArgs : EventArgs
    {
        public DoubleClickRowEventArgs(UltraGridRow row) { Row = row; }

        public UltraGridRow Row { get; private set; }
    }
}
