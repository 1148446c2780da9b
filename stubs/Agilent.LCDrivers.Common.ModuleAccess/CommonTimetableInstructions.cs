// Stand-in for the LC driver framework's timetable instructions common to LC modules (outside code):
// turns timetable entries into "AT:" instructions and back; here the external contacts entry.
using System.Collections.Generic;
using System.Globalization;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.LCBaseBO;

namespace Agilent.LCDrivers.Common.ModuleAccess
{
    public class CommonTimetableInstructions<TMethod> where TMethod : LCMethodBaseType
    {
        private const string ExternalContactsInstruction = "AT:CONT";

        /// <summary>The module access the instructions are used for; null when replies are read without a module.</summary>
        public ModuleAccessBase ModuleAccess { get; set; }

        /// <summary>The instruction of one entry, e.g. "AT:CONT 1.00,0,1"; null for entries it does not know.</summary>
        public virtual string GetInstruction(TimeTableEntryBaseType timeTableEntry)
        {
            var contacts = timeTableEntry as ChangeExternalContacts;
            if (contacts == null)
                return null;
            return string.Format(CultureInfo.InvariantCulture, "{0} {1:f2},{2},{3}", ExternalContactsInstruction,
                contacts.Time, (int)contacts.Contact, contacts.ContactState == LCBaseBO.Serializer.ExtContactsModeEnum.ExtCont_Closed ? 1 : 0);
        }

        /// <summary>The entries of one instruction name, one parameter string ("time,...") each.</summary>
        public virtual List<TimeTableEntryBaseType> GetTimeTableEntry(string key, string[] parameters, MethodBaseTypeTimetable defaultTimetable)
        {
            var entries = new List<TimeTableEntryBaseType>();
            if (key != ExternalContactsInstruction)
                return entries;
            foreach (string parameter in parameters)
            {
                string[] fields = parameter.Split(',');
                var entry = (ChangeExternalContacts)defaultTimetable.CreateInstruction(typeof(ChangeExternalContacts));
                entry.Time = double.Parse(fields[0], CultureInfo.InvariantCulture);
                entry.Contact = (LCBaseBO.Serializer.ExtContactsEnum)int.Parse(fields[1], CultureInfo.InvariantCulture);
                entry.ContactState = fields[2].Trim() == "1" ? LCBaseBO.Serializer.ExtContactsModeEnum.ExtCont_Closed : LCBaseBO.Serializer.ExtContactsModeEnum.ExtCont_Open;
                entries.Add(entry);
            }
            return entries;
        }
    }
}
