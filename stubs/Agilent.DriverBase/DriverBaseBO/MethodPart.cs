// Stand-in for the LC driver framework's method part base (outside code): root method, limits and
// defaults, and the hooks that check and adapt a method against its configuration.
using System.Collections.Generic;

namespace Agilent.DriverBase.DriverBaseBO
{
    public abstract class MethodPart : BusinessObject, IMethodPart, IBusinessObjectWithDefault, IBusinessObjectWithFullDefault, IBusinessObjectWithLimits, IBusinessObjectWithUnits, IConfigDependentBusinessObject
    {
        public enum DataType
        {
            Default,
            FullDefault,
            Lower,
            Upper
        }

        private readonly MethodBaseType m_root;
        private readonly bool m_isInfrastructure;
        private readonly DataType m_type;
        private readonly MethodPart m_lower;
        private readonly MethodPart m_upper;
        private readonly MethodPart m_fullDefault;
        private readonly MethodPart m_default;

        /// <summary>A template (limit or default) part, read from the driver's own data.</summary>
        protected MethodPart(MethodBaseType root, DataType type)
        {
            m_root = root;
            m_type = type;
            m_isInfrastructure = true;
        }

        /// <summary>A user part, checked against the given limits and defaults.</summary>
        protected MethodPart(MethodBaseType root, MethodPart lower, MethodPart upper, MethodPart fullDefault, MethodPart defaultData)
        {
            m_root = root;
            m_type = DataType.Default;
            m_lower = lower;
            m_upper = upper;
            m_fullDefault = fullDefault;
            m_default = defaultData;
        }

        public MethodBaseType Root
        {
            get { return m_root ?? this as MethodBaseType; }
        }

        public DataType Type
        {
            get { return m_type; }
        }

        public DataType TypeOfData
        {
            get { return m_type; }
        }

        public bool ContainsInfrastructureData
        {
            get { return m_isInfrastructure; }
        }

        public MethodPart LowerLimit { get { return m_lower; } }
        public MethodPart UpperLimit { get { return m_upper; } }
        public MethodPart FullDefault { get { return m_fullDefault; } }
        public MethodPart Default { get { return m_default; } }

        protected internal virtual ResolutionEnum OnIsConsistentWithConfig(IList<BOValidationError> inconsistencies)
        {
            return ResolutionEnum.Resolved;
        }

        protected internal virtual void OnAdaptToConfig()
        {
        }

        protected internal virtual void OnConfigChange()
        {
        }

        /// <summary>A part the configuration asks for but the method lacks.</summary>
        protected void CheckIfMissing(string propertyName, string displayName, bool specified, bool valid,
            IList<BOValidationError> inconsistencies, ref ResolutionEnum result, ResolutionEnum resolution)
        {
            if (specified && !valid)
            {
                inconsistencies.Add(new BOValidationError(propertyName, propertyName, null, displayName, this, Root));
                if (resolution > result)
                    result = resolution;
            }
        }

        /// <summary>A part the method holds but the configuration no longer asks for.</summary>
        protected void CheckIfUnnecessary(string propertyName, string displayName, bool specified, bool valid,
            IList<BOValidationError> inconsistencies, ref ResolutionEnum result, ResolutionEnum resolution)
        {
            if (!specified && valid)
            {
                inconsistencies.Add(new BOValidationError(propertyName, propertyName, null, displayName, this, Root));
                if (resolution > result)
                    result = resolution;
            }
        }
    }
}
