// Stand-in for the third-party UI suite's grid event data: a row about to be changed; cancelling keeps it as it was.
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    public class CancelableRowEventArgs : CancelEventArgs
    {
        public CancelableRowEventArgs(UltraGridRow row) { Row = row; }

        public UltraGridRow Row { get; private set; }
    }

    public delegate void CancelableRowEventHandler(object sender, CancelableRowEventArgs e);
}
