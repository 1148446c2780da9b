// Stand-in for the report viewer's rendering warning: a message about a part of the report that could not be processed.
namespace Microsoft.Reporting.WinForms
{
    public class Warning
    {
        public Warning(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
