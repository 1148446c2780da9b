// Stand-in for the third-party UI suite's grid event data: the column headers about to be moved; cancelling keeps them.
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    public class BeforeColPosChangedEventArgs : CancelEventArgs
    {
        public BeforeColPosChangedEventArgs(params ColumnHeader[] columnHeaders) { ColumnHeaders = columnHeaders; }

        public ColumnHeader[] ColumnHeaders { get; private set; }
    }

    public delegate void BeforeColPosChangedEventHandler(object sender, BeforeColPosChangedEventArgs e);
}
