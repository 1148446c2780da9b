// Stand-in for the LC base business objects' method business object (outside code): creates a method for
// a configuration, checks it (its values against its limits) and corrects it, and writes it to and reads it from XML.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public abstract class LCMethodBaseBO<TMethod, TConfig> : DriverBaseBO<TMethod>, IGenericLCMethodBO, ITemporaryMethodBOAccess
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
            CheckLimits(method, string.Empty, errors);
        }

        /// <summary>
        /// Each number of a part (unless marked NoLimitCheck, or its "...Specified" says it is not set) against the same number of the part's
        /// lower and upper limit (or those given), then the parts it holds, and each element of a list of parts against the same element of
        /// the limits' lists; an error carries its path ("StopTime_StopTimeValue"), the value, the limits, the unit (its "..._Unit") and the
        /// driver's text for it.
        /// </summary>
        private void CheckLimits(MethodPart part, string path, List<BOValidationError> errors, MethodPart lower = null, MethodPart upper = null)
        {
            lower = lower ?? (part == null ? null : part.LowerLimit);
            upper = upper ?? (part == null ? null : part.UpperLimit);
            if (part == null || lower == null || upper == null)
                return;
            var type = part.GetType();
            foreach (var property in type.GetProperties())
            {
                var specified = type.GetProperty(property.Name + "Specified");
                if (property.GetIndexParameters().Length > 0 || property.IsDefined(typeof(NoLimitCheckAttribute), true)
                    || property.DeclaringType == typeof(MethodPart) || property.DeclaringType == typeof(BusinessObject)
                    || (specified != null && !(bool)specified.GetValue(part, null)))
                    continue;
                if (typeof(MethodPart).IsAssignableFrom(property.PropertyType))
                    CheckLimits((MethodPart)property.GetValue(part, null), path + property.Name + "_", errors);
                else if (typeof(IEnumerable<MethodPart>).IsAssignableFrom(property.PropertyType))
                {
                    IList[] lists = { (IList)property.GetValue(part, null), (IList)property.GetValue(lower, null), (IList)property.GetValue(upper, null) };
                    for (int i = 0; i < System.Math.Min(lists[0].Count, System.Math.Min(lists[1].Count, lists[2].Count)); i++)
                        CheckLimits((MethodPart)lists[0][i], path + property.Name + "_", errors, (MethodPart)lists[1][i], (MethodPart)lists[2][i]);
                }
                else if (property.PropertyType == typeof(double) || property.PropertyType == typeof(int))
                {
                    double[] values = { System.Convert.ToDouble(property.GetValue(part, null)), System.Convert.ToDouble(property.GetValue(lower, null)),
                        System.Convert.ToDouble(property.GetValue(upper, null)) };
                    if (values[0] >= values[1] && values[0] <= values[2])
                        continue;
                    var unit = type.GetProperty(property.Name + "_Unit");
                    var error = new BOValidationError(property.Name, path + property.Name, values, null, part, m_method);
                    error.Unit = unit == null ? string.Empty : (string)unit.GetValue(part, null);
                    error.Message = GetLimitErrorText(error);
                    errors.Add(error);
                }
            }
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

        /// <summary>
        /// The curve a method makes the trace follow: it starts at the method's home property at time 0 and takes the
        /// value of each timetable entry of the trace's entry type at its time, in a step or a ramp.
        /// </summary>
        public void GetExpectedTraceData(Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesProperties trace, out double[] time, out double[] data)
        {
            var times = new List<double>();
            var values = new List<double>();
            double value = ReadNumber(m_method, trace.MethodProperty_Home);
            times.Add(0);
            values.Add(value);
            var entries = m_method.Timetable == null ? new List<TimeTableEntryBaseType>()
                : m_method.Timetable.TimetableEntry.Where(e => e.GetType().Name == trace.TTEntryType).OrderBy(e => e.Time).ToList();
            foreach (var entry in entries)
            {
                double next = ReadNumber(entry, trace.TTEntryProperty);
                if (trace.TraceRampType == Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesPropertiesTraceRampType.StepUp)
                {
                    times.Add(entry.Time);
                    values.Add(value);
                }
                times.Add(entry.Time);
                values.Add(next);
                value = next;
            }
            time = times.ToArray();
            data = values.ToArray();
        }

        private static double ReadNumber(object source, string propertyPath)
        {
            if (string.IsNullOrEmpty(propertyPath))
                return 0;
            object current = source;
            foreach (var name in propertyPath.Split('.'))
            {
                if (current == null)
                    return 0;
                var property = current.GetType().GetProperty(name);
                if (property == null)
                    throw new System.ArgumentException("No property " + name + " on " + current.GetType().Name);
                current = property.GetValue(current, null);
            }
            return current == null ? 0 : System.Convert.ToDouble(current, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
