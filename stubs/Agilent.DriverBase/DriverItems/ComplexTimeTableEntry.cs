// Stand-in for the LC driver framework's automation item of one timetable entry type (outside code): its arguments.
using System.Collections.Generic;

namespace Agilent.DriverBase.DriverItems
{
    public abstract class ComplexTimeTableEntry
    {
        private readonly List<AutomationItemArgumentDescriptorDouble> m_elements = new List<AutomationItemArgumentDescriptorDouble>();

        public abstract string ID { get; }

        public abstract string Name { get; }

        public IList<AutomationItemArgumentDescriptorDouble> Elements
        {
            get { return m_elements; }
        }

        protected void AddElement(AutomationItemArgumentDescriptorDouble descriptor)
        {
            m_elements.Add(descriptor);
        }

        protected virtual void OnInit()
        {
        }

        public virtual IAutomationItemValue CreateElementValue(string entryID)
        {
            return null;
        }
    }
}
