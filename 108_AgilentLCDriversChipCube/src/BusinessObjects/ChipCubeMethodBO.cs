/*
 * This is the method business object for the chip cube. Beyond providing the serializer, schema
 * and a configuration-aware resource mapper, it keeps inner and outer valve-position timetable
 * entries within the counts the device capability allows. OnMakePlausible resets out-of-range
 * positions to their defaults when the chip type marks the positions as specified, and the
 * per-entry DoPlausibilityCheck reports any position that is still out of range. Valve-position
 * properties are left out of reports and produce no audit trail text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Xml.Serialization;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.BusinessObjects.Resources;
using Agilent.LCDrivers.ChipCube.Serializer;
using Agilent.LCDrivers.LCBaseBO;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    /// <summary>
    /// Business object for methods
    /// </summary>
    public sealed class ChipCubeMethodBO : LCMethodBaseBO<ChipCubeMethod, ChipCubeConfig>
    {
        /// <summary>
        /// This mapper is built with the configuration, unlike the plain ResourceMapper used by the
        /// configuration business object, and it also resolves timetable function names.
        /// </summary>
        private readonly ChipCubeMethodResourceMapper m_resourceMapper;


        internal ChipCubeMethodBO(ChipCubeConfig chipCubeConfig)
            : base(chipCubeConfig)
        {
            // The mapper is created after the base constructor has finished, so it is still null
            // during any base-constructor call to ResourceMapper or GetResourceString.
            m_resourceMapper = new ChipCubeMethodResourceMapper(ChipCubeMethodResources.ResourceManager, chipCubeConfig);
        }

        protected override IMethodConfiguration CreateMethodConfiguration(ChipCubeConfig config)
        {
            // Delegates to a static factory on ChipCubeMethod and passes this business object and
            // the configuration.
            return ChipCubeMethod.CreateMethodConfiguration(this, config);
        }

        #region IXmlSchemaString implementation
        protected override string GetXmlSchemaString()
        {
            return CurrentXmlSchemaResources.CHIPCUBEMETHOD_XSD;
        }

        protected override List<ResourceManager> GetXmlSchemaResources()
        {
            return ResourceHierarchy.GetXmlSchemaResources();
        }
        #endregion

        protected override ResourceManager GetXmlResourceManager()
        {
            return XmlResources.ResourceManager;
        }

        protected override XmlSerializer CreateXMLSerializer()
        {
            return GeneratedSerializers.ChipCubeMethodSerializer.Create();
        }

        public override string GetResourceString(string resourceName)
        {
            return m_resourceMapper.GetString(resourceName);
        }

        protected override ResourceMapper ResourceMapper
        {
            get { return m_resourceMapper; }
        }

        /// <summary>
        /// Valve-position entries yield empty audit trail text, consistent with their exclusion
        /// from reports. All other entries use the base text.
        /// </summary>
        protected override string GetMethodAuditTrailText(AuditTrailEntryType entry, ResourceMapper oldMapper, ResourceMapper newMapper)
        {
            switch (entry.ID)
            {
                case "InnerValvePosition":
                case "OuterValvePosition":
                    return String.Empty;
            }
            return base.GetMethodAuditTrailText(entry, oldMapper, newMapper);
        }

        public override void GetReportPropertyAttributes(string propertyName, object value, string formatString,
                                                         out string localizedName, out string localizedValue, out bool bExcludeFromReport)
        {
            m_resourceMapper.GetPropertyStrings(propertyName, value, -1, formatString, out localizedName, out localizedValue);
            bExcludeFromReport = false;
            // For timetable function properties, the value text from the general lookup is
            // replaced by the mapper's function text. A value that is not a string is passed on as
            // null.
            if (propertyName == "Timetable_TimetableEntry_Function")
            {
                localizedValue = m_resourceMapper.GetTimetableFunction(value as string);
            }
        }

        public override void GetReportPropertyName(string propertyName, out string localizedName, out bool bExcludeFromReport)
        {
            // Inner and outer valve positions are marked as excluded and get an empty name. Every
            // other property is included under its mapped name.
            switch (propertyName)
            {
                case "InnerValvePosition":
                case "OuterValvePosition":
                    bExcludeFromReport = true;
                    localizedName = String.Empty;
                    return;
            }
            bExcludeFromReport = false;
            localizedName = m_resourceMapper.GetPropertyName(propertyName);
        }

        /// <summary>
        /// The format receives the localized property name, the first three entries of error.Values
        /// and the unit. An error with fewer than three values makes GetValue throw
        /// IndexOutOfRangeException.
        /// </summary>
        protected override string GetLimitErrorText(BOValidationError error)
        {
            return String.Format(CultureInfo.CurrentCulture,
                                 ChipCubeMethodResources.Validation_ErrorEntryLimit,
                                 m_resourceMapper.GetPropertyName(error.PropertyPath),
                                 error.Values.GetValue(0),
                                 error.Values.GetValue(1),
                                 error.Values.GetValue(2),
                                 error.Unit);
        }

        /// <summary>
        /// Adds no chip cube checks at method level. The valve checks run per timetable entry in
        /// the overload below.
        /// </summary>
        protected override void DoPlausibilityCheck(IValidationContext context, List<BOValidationError> errors, ChipCubeMethod method)
        {
            base.DoPlausibilityCheck(context, errors, method);
        }

        /// <summary>
        /// Runs the base adjustments first, then walks every timetable entry and handles only the
        /// inner and outer valve-position types.
        /// </summary>
        protected override void OnMakePlausible()
        {
            base.OnMakePlausible();
            foreach (var ttEntry in this.Method.Timetable.TimetableEntry)
            {
                if (ttEntry is ChangeInnerValvePositionType)
                {
                    // The limit is the device capability's maximum inner position count, not a
                    // value taken from the chip type.
                    if (!IsValvePositionValid(base.Method.Configuration.DeviceCapability.SupportedChipCubeCapabilities.MaxNumberOfInnerValvePositions, ((ChangeValvePosition)ttEntry).Position))
                    {
                        // The reset happens only when the chip type flags inner positions as
                        // specified. Otherwise the invalid position stays and is reported later by
                        // the per-entry check.
                        if (((ChipCubeConfig)ttEntry.Root.Configuration).ChipType.InnerValvePositionsSpecified)
                        {
                            ((ChangeValvePosition)ttEntry).Position = ((ChangeInnerValvePositionType)ttEntry.Default).Position;
                        }
                    }
                }
                else if (ttEntry is ChangeOuterValvePositionType)
                {
                    // This is the same pattern for outer positions: the limit is taken from the
                    // capability, and the reset to the entry's default depends on the chip type's
                    // OuterValvePositionsSpecified flag.
                    if (!IsValvePositionValid(base.Method.Configuration.DeviceCapability.SupportedChipCubeCapabilities.MaxNumberOfOuterValvePositions, ((ChangeValvePosition)ttEntry).Position))
                    {
                        if (((ChipCubeConfig)ttEntry.Root.Configuration).ChipType.OuterValvePositionsSpecified)
                        {
                            ((ChangeValvePosition)ttEntry).Position = ((ChangeOuterValvePositionType)ttEntry.Default).Position;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the base checks first, then adds one validation error for each valve-position entry
        /// that is out of range.
        /// </summary>
        protected override void DoPlausibilityCheck(IValidationContext context, List<BOValidationError> errors, TimeTableEntryBaseType ttEntry, Int32 idx)
        {
            base.DoPlausibilityCheck(context, errors, ttEntry, idx);
            // The entry's root is taken as the method, so its configuration's ChipId can appear in
            // the message.
            var method = (ChipCubeMethod)ttEntry.Root;
            if (ttEntry is ChangeInnerValvePositionType)
            {
                if (!IsValvePositionValid(Method.Configuration.DeviceCapability.SupportedChipCubeCapabilities.MaxNumberOfInnerValvePositions, ((ChangeValvePosition)ttEntry).Position))
                {
                    double[] errorValue = new double[] { ((ChangeValvePosition)ttEntry).Position };
                    var errorText = String.Format(CultureInfo.CurrentCulture, ChipCubeMethodResources.Validation_ErrorTTEntryInnerValvePosition, ((ChangeValvePosition)ttEntry).Position, method.Configuration.ChipType.ChipId);
                    // The error carries the offending position as a one-element value array, along
                    // with the timetable property path used for reports.
                    errors.Add(new BOValidationError("InnerValvePosition", "Timetable_TimetableEntry_InnerValvePosition", errorValue, errorText, ttEntry, method));
                }
            }
            else if (ttEntry is ChangeOuterValvePositionType)
            {
                if (!IsValvePositionValid(Method.Configuration.DeviceCapability.SupportedChipCubeCapabilities.MaxNumberOfOuterValvePositions, ((ChangeValvePosition)ttEntry).Position))
                {
                    double[] errorValue = new double[] { ((ChangeValvePosition)ttEntry).Position };
                    var errorText = String.Format(CultureInfo.CurrentCulture, ChipCubeMethodResources.Validation_ErrorTTEntryOuterValvePosition, ((ChangeValvePosition)ttEntry).Position, method.Configuration.ChipType.ChipId);
                    errors.Add(new BOValidationError("OuterValvePosition", "Timetable_TimetableEntry_OuterValvePosition", errorValue, errorText, ttEntry, method));
                }
            }
        }

        /// <summary>
        /// The position is 0-based against a count. For example, with a count of 6, positions 0 to
        /// 5 pass and position 6 fails.
        /// </summary>
        private static bool IsValvePositionValid(int valvePositionCount, int currentValvePosition)
        {
            return currentValvePosition < valvePositionCount;
        }
    }
}
