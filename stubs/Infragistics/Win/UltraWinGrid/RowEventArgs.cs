// Stand-in for the third-party UI suite's grid event data: the row an event is about.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(UltraGridRow row) { Row = row; }

        public UltraGridRow Row { get; private set; }
    }

    public delegate void RowEventHandler(object sender, RowEventArgs e);
}
