// Stand-in for the LC driver framework's timetable function mapping (outside code): an entry type, its display name and the editor control a method UI shows for it.
using System;

namespace Agilent.DriverBase.DriverBaseBO
{
    public class TimetableFunctionMapping
    {
        public TimetableFunctionMapping(Type entryType, string displayName)
        {
            FunctionType = entryType;
            DisplayName = displayName;
        }

        public Type FunctionType { get; private set; }
        public string DisplayName { get; private set; }
        public Type FunctionEditor { get; set; }
    }
}
