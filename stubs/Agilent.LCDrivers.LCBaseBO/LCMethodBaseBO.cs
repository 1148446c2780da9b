// Stand-in for the LC base business objects' method business object (outside code): creates a method for
// a configuration, checks and corrects it, and writes it to and reads it from XML.
using System.Collections.Generic;
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public abstract class LCMethodBaseBO<TMethod, TConfig> : DriverBaseBO<TMethod>, IGenericMethodBO, ITemporaryMethodBOAccess
        where TMethod : LCMethodBaseType
        where TConfig : LCConfigBaseType
    {
        private readonly TConfig m_config;
        private readonly IMethodConfiguration m_methodConfiguration;
        private readonly TMethod m_method;

        protected LCMethodBaseBO(TConfig config)
        {
            m_config = config;
            m_methodConfiguration = CreateMethodConfiguration(config);
            m_method = (TMethod)m_methodConfiguration.CreateNewMethod();
        }

        protected abstract IMethodConfiguration CreateMethodConfiguration(TConfig config);

        public TConfig Config
        {
            get { return m_config; }
        }

        public TMethod Method
        {
            get { return m_method; }
        }

        IMethod IGenericMethodBO.Method
        {
            get { return m_method; }
        }

        public string Serialize()
        {
            return Serialize(m_method);
        }

        public void Deserialize(string xml)
        {
            Deserialize(m_method, xml);
        }

        /// <summary>The plausibility errors of the method and of each timetable entry.</summary>
        public List<BOValidationError> CheckPlausibility(IValidationContext context)
        {
            var errors = new List<BOValidationError>();
            DoPlausibilityCheck(context, errors, m_method);
            var entries = m_method.Timetable.TimetableEntry;
            for (int i = 0; i < entries.Count; i++)
                DoPlausibilityCheck(context, errors, entries[i], i);
            return errors;
        }

        protected virtual void DoPlausibilityCheck(IValidationContext context, List<BOValidationError> errors, TMethod method)
        {
        }

        protected virtual void DoPlausibilityCheck(IValidationContext context, List<BOValidationError> errors, TimeTableEntryBaseType ttEntry, int idx)
        {
        }

        /// <summary>Corrects what the plausibility check would report.</summary>
        public void MakePlausible()
        {
            OnMakePlausible();
        }

        protected virtual void OnMakePlausible()
        {
        }

        public ResolutionEnum CheckConsistencyWithConfig(IList<BOValidationError> inconsistencies)
        {
            return m_method.IsConsistentWithConfig(inconsistencies);
        }

        protected virtual string GetMethodAuditTrailText(AuditTrailEntryType entry, ResourceMapper oldMapper, ResourceMapper newMapper)
        {
            string name = newMapper != null ? newMapper.GetPropertyName(entry.ID) : entry.ID;
            return string.Format("{0}: {1} -> {2}", name, entry.OldValue, entry.NewValue);
        }

        protected virtual string GetLimitErrorText(BOValidationError error)
        {
            return error.Message;
        }

        void ITemporaryMethodBOAccess.LoadMethodTemplate(MethodBaseType template)
        {
            var capability = m_config.DeviceCapability;
            if (capability == null || capability.XMLResources == null)
                return;
            string resourceName;
            switch (template.Type)
            {
                case MethodPart.DataType.Lower: resourceName = capability.XMLResources.MethodLower; break;
                case MethodPart.DataType.Upper: resourceName = capability.XMLResources.MethodUpper; break;
                default: resourceName = capability.XMLResources.MethodDefault; break;
            }
            DeserializeFromXmlResource((TMethod)template, resourceName);
        }
    }
}
