// Stand-in for the report viewer's report parameter: a name and the values handed to a report definition's parameter.
namespace Microsoft.Reporting.WinForms
{
    public class ReportParameter
    {
        public ReportParameter(string name, string value) : this(name, new[] { value }, true) { }

        public ReportParameter(string name, string[] values, bool visible)
        {
            Name = name;
            Values = values;
        }

        public string Name { get; set; }

        public string[] Values { get; set; }
    }
}
