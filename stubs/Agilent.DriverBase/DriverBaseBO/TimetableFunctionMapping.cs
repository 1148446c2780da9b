// Stand-in for the LC driver framework's timetable function mapping (outside code): an entry type and its display name.
using System;

namespace Agilent.DriverBase.DriverBaseBO
{
    public class TimetableFunctionMapping
    {
        public TimetableFunctionMapping(Type entryType, string displayName)
        {
            EntryType = entryType;
            DisplayName = displayName;
        }

        public Type EntryType { get; private set; }
        public string DisplayName { get; private set; }
    }
}
