// Stand-in for the third-party UI suite's grid event data: the column headers that were moved or sized.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public class AfterColPosChangedEventArgs : EventArgs
    {
        public AfterColPosChangedEventArgs(params ColumnHeader[] columnHeaders) { ColumnHeaders = columnHeaders; }

        public ColumnHeader[] ColumnHeaders { get; private set; }
    }

    public delegate void AfterColPosChangedEventHandler(object sender, AfterColPosChangedEventArgs e);
}
