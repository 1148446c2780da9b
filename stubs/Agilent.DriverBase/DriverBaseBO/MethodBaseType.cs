// Stand-in for the LC driver framework's method base (outside code): the method's configuration and
// timetable, the walk over its parts to check and adapt it against the configuration, and its XML copy.
using System.Collections.Generic;

namespace Agilent.DriverBase.DriverBaseBO
{
    public abstract class MethodBaseType : MethodPart, IMethod
    {
        private readonly IMethodConfiguration m_methodConfiguration;
        private readonly MethodBaseTypeTimetable m_timetable;

        protected MethodBaseType(IMethodConfiguration configuration, DataType type)
            : base(null, type)
        {
            m_methodConfiguration = configuration;
            m_timetable = CreateTimeTable(this, type);
            RegisterNestedObject(m_timetable);
            SubscribeConfiguration();
        }

        protected MethodBaseType(IMethodConfiguration configuration, MethodBaseType lower, MethodBaseType upper, MethodBaseType fullDefault, MethodBaseType defaultData)
            : base(null, lower, upper, fullDefault, defaultData)
        {
            m_methodConfiguration = configuration;
            m_timetable = CreateTimeTable(this, lower.Timetable, upper.Timetable, fullDefault.Timetable, defaultData.Timetable);
            RegisterNestedObject(m_timetable);
            SubscribeConfiguration();
        }

        private void SubscribeConfiguration()
        {
            if (Configuration != null)
                Configuration.ObjectChanged += (s, e) => NotifyConfigChange();
        }

        public IMethodConfiguration MethodConfiguration
        {
            get { return m_methodConfiguration; }
        }

        public ConfigBaseType Configuration
        {
            get { return m_methodConfiguration == null ? null : m_methodConfiguration.Configuration; }
        }

        public MethodBaseTypeTimetable Timetable
        {
            get { return m_timetable; }
        }

        protected abstract MethodBaseTypeTimetable CreateTimeTable(MethodBaseType root, DataType type);

        protected abstract MethodBaseTypeTimetable CreateTimeTable(MethodBaseType root, MethodBaseTypeTimetable lower, MethodBaseTypeTimetable upper, MethodBaseTypeTimetable fullDefault, MethodBaseTypeTimetable defaultData);

        protected virtual bool IgnoreDuringConfigConsistencyCheck(MethodPart nestedObject)
        {
            return false;
        }

        private IEnumerable<MethodPart> AllParts()
        {
            var pending = new Stack<BusinessObject>();
            pending.Push(this);
            while (pending.Count > 0)
            {
                var current = pending.Pop();
                var part = current as MethodPart;
                if (part != null)
                    yield return part;
                foreach (var nested in current.GetNestedObjects())
                    pending.Push(nested);
                var timetable = current as MethodBaseTypeTimetable;
                if (timetable != null)
                    foreach (var entry in timetable.TimetableEntry)
                        pending.Push(entry);
            }
        }

        private void NotifyConfigChange()
        {
            foreach (var part in AllParts())
                part.OnConfigChange();
        }

        /// <summary>Collects what does not fit the configuration; returns the hardest resolution needed.</summary>
        public ResolutionEnum IsConsistentWithConfig(IList<BOValidationError> inconsistencies)
        {
            var result = ResolutionEnum.Resolved;
            foreach (var part in AllParts())
            {
                if (!ReferenceEquals(part, this) && IgnoreDuringConfigConsistencyCheck(part))
                    continue;
                var partResult = part.OnIsConsistentWithConfig(inconsistencies);
                if (partResult > result)
                    result = partResult;
            }
            return result;
        }

        /// <summary>Adapts every part of the method to the configuration.</summary>
        public void AdaptToConfig()
        {
            SuspendObjectChangedEvents();
            try
            {
                foreach (var part in AllParts())
                    part.OnAdaptToConfig();
            }
            finally
            {
                ResumeObjectChangedEvents();
            }
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            m_timetable.CopyFrom(((MethodBaseType)src).Timetable);
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            var ser = (Serializer.MethodBaseType)serObj;
            if (ser.Timetable != null)
                m_timetable.CopyFromSerializer(ser.Timetable);
            else
                m_timetable.TimetableEntry.Clear();
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            var ser = (Serializer.MethodBaseType)serObj;
            if (Configuration != null)
                ser.ModuleType = Configuration.ModuleType;
            ser.schemaVersion = "1.0";
            ser.Timetable = (Serializer.MethodBaseTypeTimetable)m_timetable.CopyToSerializer();
        }
    }
}
