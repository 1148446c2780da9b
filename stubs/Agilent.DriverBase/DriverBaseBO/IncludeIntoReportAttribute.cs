// Stand-in for the LC driver framework's report attribute (outside code): whether a property shows in reports.
using System;

namespace Agilent.DriverBase.DriverBaseBO
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IncludeIntoReportAttribute : Attribute
    {
        public IncludeIntoReportAttribute(bool include)
        {
            Include = include;
        }

        public bool Include { get; private set; }
    }
}
