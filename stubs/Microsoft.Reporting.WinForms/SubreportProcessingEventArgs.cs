// Stand-in for the report viewer's subreport event data: the subreport's name and data set names; the handler adds their data sources.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Reporting.WinForms
{
    public class SubreportProcessingEventArgs : EventArgs
    {
        public SubreportProcessingEventArgs(string reportPath, IList<string> dataSourceNames)
        {
            ReportPath = reportPath;
            DataSourceNames = dataSourceNames;
            DataSources = new Collection<ReportDataSource>();
        }

        public string ReportPath { get; private set; }

        public IList<string> DataSourceNames { get; private set; }

        public Collection<ReportDataSource> DataSources { get; private set; }
    }
}
