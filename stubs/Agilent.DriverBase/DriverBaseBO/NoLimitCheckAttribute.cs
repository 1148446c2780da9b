// Stand-in for the LC driver framework's limit check attribute (outside code): a property left out of the limit check.
using System;

namespace Agilent.DriverBase.DriverBaseBO
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class NoLimitCheckAttribute : Attribute
    {
        public NoLimitCheckAttribute(bool doResetToDefault)
        {
            DoResetToDefault = doResetToDefault;
        }

        public bool DoResetToDefault { get; private set; }
    }
}
