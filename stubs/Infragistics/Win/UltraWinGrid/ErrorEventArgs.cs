// Stand-in for the third-party UI suite's grid event data: an error the grid is about to report; cancelling hides it.
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    public class ErrorEventArgs : CancelEventArgs
    {
        public ErrorEventArgs(string errorText) { ErrorText = errorText; }

        public string ErrorText { get; private set; }
    }

    public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);
}
