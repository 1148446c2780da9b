// Stand-in for the report viewer's rendering warning; the stand-in processor reports a missing subreport in the output instead.
namespace Microsoft.Reporting.WinForms
{
    public class Warning
    {
    }
}
