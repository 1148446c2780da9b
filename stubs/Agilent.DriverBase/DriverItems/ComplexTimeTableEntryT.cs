// Stand-in for the LC driver framework's automation item of one timetable entry type of a method (outside
// code): reads the method's entries of that type as values and adds entries from values.
using System.Collections.Generic;
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.DriverBase.DriverItems
{
    public abstract class ComplexTimeTableEntry<TConfig, TMethod, TEntry> : ComplexTimeTableEntry
        where TConfig : ConfigBaseType
        where TMethod : MethodBaseType
        where TEntry : TimeTableEntryBaseType
    {
        private TMethod m_method;
        private TEntry m_template;
        private AutomationItemArgumentDescriptorDouble m_timeDescriptor;

        /// <summary>Binds the item to a method and builds its argument descriptors from the method's limits.</summary>
        public void Init(TMethod method)
        {
            m_method = method;
            m_template = (TEntry)method.Timetable.CreateInstruction(typeof(TEntry));
            Elements.Clear();
            OnInit();
        }

        public TMethod Method
        {
            get { return m_method; }
        }

        protected TEntry LowerLimit { get { return (TEntry)(m_template.LowerLimit ?? m_template); } }
        protected TEntry UpperLimit { get { return (TEntry)(m_template.UpperLimit ?? m_template); } }
        protected TEntry FullDefault { get { return (TEntry)(m_template.FullDefault ?? m_template); } }

        protected override void OnInit()
        {
            base.OnInit();
            m_timeDescriptor = new AutomationItemArgumentDescriptorDouble(this, ID, "Time", "min", LowerLimit.Time, double.MaxValue, FullDefault.Time);
            AddElement(m_timeDescriptor);
        }

        /// <summary>The values of every entry of this type in the method's timetable.</summary>
        public List<ComplexTimeTableEntryValue> GetValues()
        {
            var values = new List<ComplexTimeTableEntryValue>();
            foreach (var entry in m_method.Timetable.TimetableEntry)
            {
                var typed = entry as TEntry;
                if (typed == null)
                    continue;
                var value = new ComplexTimeTableEntryValue(ID);
                GetValue(value, typed);
                values.Add(value);
            }
            return values;
        }

        /// <summary>Adds an entry of this type made from the given values to the method's timetable.</summary>
        public IAutomationItemResult AddEntry(Dictionary<string, IAutomationItemValue> values)
        {
            var entry = (TEntry)m_method.Timetable.CreateInstruction(typeof(TEntry));
            var parameters = new Dictionary<string, IAutomationItemValue>(values);
            var result = SetValue(entry, parameters, AutomationItemResultEnum.Error);
            if (result.Result != AutomationItemResultEnum.Error)
                m_method.Timetable.TimetableEntry.Add(entry);
            return result;
        }

        protected virtual IAutomationItemResult GetValue(ComplexTimeTableEntryValue entryValue, TEntry timeTableEntry)
        {
            entryValue.AddEntry(new AutomationItemValueDouble(m_timeDescriptor.ID, timeTableEntry.Time));
            return AutomationItemResult.Ok();
        }

        protected virtual IAutomationItemResult SetValue(TEntry timeTableEntry, Dictionary<string, IAutomationItemValue> paramDict, AutomationItemResultEnum rollbackSeverity)
        {
            IAutomationItemValue time;
            if (paramDict.TryGetValue(m_timeDescriptor.ID, out time))
            {
                timeTableEntry.Time = ((IAutomationItemValueDouble)time).Value;
                paramDict.Remove(m_timeDescriptor.ID);
            }
            return AutomationItemResult.Ok();
        }

        public override IAutomationItemValue CreateElementValue(string entryID)
        {
            if (m_timeDescriptor != null && entryID == m_timeDescriptor.ID)
                return new AutomationItemValueDouble(entryID, FullDefault.Time);
            return base.CreateElementValue(entryID);
        }
    }
}
