// Stand-in for the report viewer's error event data: the exception that stopped processing of the shown report.
using System;

namespace Microsoft.Reporting.WinForms
{
    public class ReportErrorEventArgs : EventArgs
    {
        public ReportErrorEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }
}
