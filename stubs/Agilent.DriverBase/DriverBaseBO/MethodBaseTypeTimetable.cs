// Stand-in for the LC driver framework's method timetable (outside code): holds the entries, creates
// entries of the types the driver offers and copies them to and from the XML data class.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Agilent.DriverBase.DriverBaseBO
{
    public abstract class MethodBaseTypeTimetable : MethodPart
    {
        private readonly BindingList<TimeTableEntryBaseType> m_entries = new BindingList<TimeTableEntryBaseType>();

        protected MethodBaseTypeTimetable(MethodBaseType root, DataType type)
            : base(root, type)
        {
            RegisterNestedList(m_entries);
        }

        protected MethodBaseTypeTimetable(MethodBaseType root, MethodBaseTypeTimetable lower, MethodBaseTypeTimetable upper, MethodBaseTypeTimetable fullDefault, MethodBaseTypeTimetable defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
            RegisterNestedList(m_entries);
        }

        public BindingList<TimeTableEntryBaseType> TimetableEntry
        {
            get { return m_entries; }
        }

        public virtual List<TimetableFunctionMapping> GetFunctionMappings()
        {
            return new List<TimetableFunctionMapping>();
        }

        /// <summary>Creates (without adding it) an entry of the given type, with its limits where this timetable has them.</summary>
        public TimeTableEntryBaseType CreateInstruction(Type entryType)
        {
            TimeTableEntryBaseType entry;
            if (ContainsInfrastructureData)
            {
                entry = OnCreateTimeTableEntry(entryType, Root, Type);
            }
            else
            {
                var lower = OnCreateTimeTableEntry(entryType, Root, DataType.Lower);
                var upper = OnCreateTimeTableEntry(entryType, Root, DataType.Upper);
                var fullDefault = OnCreateTimeTableEntry(entryType, Root, DataType.FullDefault);
                var defaultData = OnCreateTimeTableEntry(entryType, Root, DataType.Default);
                entry = OnCreateTimeTableEntry(entryType, Root, lower, upper, fullDefault, defaultData);
                if (entry != null && defaultData != null)
                    entry.CopyFrom(defaultData);
            }
            if (entry == null)
                throw new ArgumentException("Timetable entry type not supported: " + entryType, "entryType");
            return entry;
        }

        protected virtual TimeTableEntryBaseType OnCreateTimeTableEntry(Type t, MethodBaseType root, DataType type)
        {
            return null;
        }

        protected virtual TimeTableEntryBaseType OnCreateTimeTableEntry(Type t, MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper, TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
        {
            return null;
        }

        /// <summary>Maps an XML data class of an entry to the entry type; null when unknown.</summary>
        protected virtual Type OnGetTimeTableEntryTypeFromSerializer(Type t)
        {
            return null;
        }

        protected override object CreateSerializerObject()
        {
            return new Serializer.MethodBaseTypeTimetable();
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            var source = (MethodBaseTypeTimetable)src;
            m_entries.Clear();
            foreach (var sourceEntry in source.TimetableEntry)
            {
                var entry = CreateInstruction(sourceEntry.GetType());
                entry.CopyFrom(sourceEntry);
                m_entries.Add(entry);
            }
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            var ser = (Serializer.MethodBaseTypeTimetable)serObj;
            m_entries.Clear();
            if (ser.TimetableEntry == null)
                return;
            foreach (var serEntry in ser.TimetableEntry)
            {
                Type entryType = OnGetTimeTableEntryTypeFromSerializer(serEntry.GetType());
                if (entryType == null)
                    continue;
                var entry = CreateInstruction(entryType);
                entry.CopyFromSerializer(serEntry);
                m_entries.Add(entry);
            }
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            var ser = (Serializer.MethodBaseTypeTimetable)serObj;
            ser.TimetableEntry = new List<Serializer.TimeTableEntryBaseType>();
            foreach (var entry in m_entries)
                ser.TimetableEntry.Add((Serializer.TimeTableEntryBaseType)entry.CopyToSerializer());
        }
    }
}
