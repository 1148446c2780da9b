// Stand-in for the LC driver framework's values of one timetable entry for automation (outside code).
using System.Collections.Generic;

namespace Agilent.DriverBase.DriverItems
{
    public class ComplexTimeTableEntryValue
    {
        private readonly Dictionary<string, IAutomationItemValue> m_entries = new Dictionary<string, IAutomationItemValue>();

        public ComplexTimeTableEntryValue(string entryId)
        {
            EntryID = entryId;
        }

        public string EntryID { get; private set; }

        public IDictionary<string, IAutomationItemValue> Entries
        {
            get { return m_entries; }
        }

        public void AddEntry(IAutomationItemValue value)
        {
            m_entries[value.ID] = value;
        }
    }
}
