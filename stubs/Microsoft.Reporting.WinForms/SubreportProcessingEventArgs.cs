// Stand-in for the report viewer's subreport event data: the subreport's data set names; the handler adds their data sources.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Reporting.WinForms
{
    public class SubreportProcessingEventArgs : EventArgs
    {
        public SubreportProcessingEventArgs(IList<string> dataSourceNames)
        {
            DataSourceNames = dataSourceNames;
            DataSources = new Collection<ReportDataSource>();
        }

        public IList<string> DataSourceNames { get; private set; }

        public Collection<ReportDataSource> DataSources { get; private set; }
    }
}
