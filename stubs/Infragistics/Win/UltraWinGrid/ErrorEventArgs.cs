// Stand-in for the third-party UI suite's grid event data: an error the grid is about to report; cancelling hides it.
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    public class ErrorEventArgs : CancelEventArgs
    {
        public ErrorEventArgs(string errorText) { ErrorText = errorText; }

        public string ErrorText { get; private set; }

        public ErrorEventArgs(string errorText, DataErrorInfo dataErrorInfo) : this(errorText)
        {
            ErrorType = ErrorType.Data;
            DataErrorInfo = dataErrorInfo;
        }

        public ErrorType ErrorType { get; private set; }

        /// <summary>The refused cell of a data error; null for other errors.</summary>
        public DataErrorInfo DataErrorInfo { get; private set; }

        /// <summary>The operation of a multi-cell error; null for other errors.</summary>
        public MultiCellOperationErrorInfo MultiCellOperationErrorInfo { get; private set; }
    }

    public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);
}
