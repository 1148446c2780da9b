// Stand-in for the LC base business objects' timetable (outside code): adds the external contacts entry common to LC modules.
using System;
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public abstract class LCTimetable : MethodBaseTypeTimetable
    {
        protected LCTimetable(MethodBaseType root, DataType type)
            : base(root, type)
        {
        }

        protected LCTimetable(MethodBaseType root, LCTimetable lower, LCTimetable upper, LCTimetable fullDefault, LCTimetable defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
        }

        protected override TimeTableEntryBaseType OnCreateTimeTableEntry(Type t, MethodBaseType root, DataType type)
        {
            if (t == typeof(ChangeExternalContacts))
                return new ChangeExternalContacts(root, type);
            return base.OnCreateTimeTableEntry(t, root, type);
        }

        protected override TimeTableEntryBaseType OnCreateTimeTableEntry(Type t, MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper, TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
        {
            if (t == typeof(ChangeExternalContacts))
                return new ChangeExternalContacts(root, (ChangeExternalContacts)lower, (ChangeExternalContacts)upper, (ChangeExternalContacts)fullDefault, (ChangeExternalContacts)defaultData);
            return base.OnCreateTimeTableEntry(t, root, lower, upper, fullDefault, defaultData);
        }

        protected override Type OnGetTimeTableEntryTypeFromSerializer(Type t)
        {
            if (t == typeof(Serializer.ChangeExternalContacts))
                return typeof(ChangeExternalContacts);
            return base.OnGetTimeTableEntryTypeFromSerializer(t);
        }
    }
}
