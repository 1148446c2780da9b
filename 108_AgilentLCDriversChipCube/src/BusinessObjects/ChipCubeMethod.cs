/*
 * Holds the settings of a chip-cube LC method: inner and outer valve positions, sample flush
 * volume, a gradient-delay-reduction flag, and two nested parts for carry-over reduction and
 * chip-type information. Both constructors build and register the nested parts and then call Init,
 * which subscribes to chip-type changes and loads the configuration-derived flags, valve position
 * lists and display names. Setting a valve position goes through the OnPropertyChanged override,
 * which rebuilds that valve's bindable list of named positions and its display name. A new chip id
 * clears and refills both lists. Private validity flags record which optional parts the loaded
 * data actually carried; the consistency check compares them with the configuration, and
 * OnAdaptToConfig fills gaps from FullDefault.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.DriverBase.DriverLibrary;
using System.ComponentModel;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.LCDrivers.ChipCube.BusinessObjects.Resources;
using Agilent.DriverBase.DriverLibrary.DataBindingHelper;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    /// <summary>
    /// Both constructors are internal; the base framework reaches them through the private
    /// MyMethodConfiguration factory returned by CreateMethodConfiguration.
    /// </summary>
    public sealed class ChipCubeMethod : LCMethodBaseType, IChipCubeMethod
    {
        /// <summary>
        /// Nested chip-type part, created in each constructor before Init runs, because Init and
        /// the valve-list updates read ChipType and its ChipId.
        /// </summary>
        private readonly MethodChipTypeInformation m_methodChipType;
        /// <summary>
        /// Nested carry-over reduction part; registered with the base as a nested object, and
        /// skipped by the configuration check when m_carryOverReductionValid is false.
        /// </summary>
        private readonly MethodCarryOverReduction m_carryOverReduction;

        #region Init
        /// <summary>
        /// Must run after both nested parts exist. The handler is attached first so any later
        /// ChipId change clears and rebuilds the lists. UpdateConfigBackingFields then pulls the
        /// Specified flags from the configuration, and the list and display-name calls after it
        /// refresh that state again with the current positions.
        /// </summary>
        private void Init()
        {
            ChipType.PropertyChanged += ChipType_PropertyChanged;
            UpdateConfigBackingFields();

            UpdateOuterValvePositionValueStringList();
            UpdateInnerValvePositionValueStringList();

            UpdateInnerValvePositionDisplayName();
            UpdateOuterValvePositionDisplayName();
        }
        #endregion

        #region Function Mapping
        /// <summary>
        /// Defines which functions are available in this prototype version, depending on chip type.
        /// </summary>
        /// <param name="configuration">The plugin configuration (containing chip type)</param>
        /// <returns>A list of available functions for timetable</returns>
        public static List<TimetableFunctionMapping> GetFunctionMappings(ChipCubeConfig configuration)
        {
            List<TimetableFunctionMapping> ret = new List<TimetableFunctionMapping>();

            // Each optional timetable function is offered only when the configuration supports it,
            // in the order inner valve, outer valve, external contacts. For example, a chip with
            // inner positions only and no contacts board yields a single inner-valve mapping; a
            // chip with neither valve and no board yields an empty list.
            IChipTypeDefinition chipTypeInfo = configuration.ChipType;

            if (chipTypeInfo.InnerValvePositionsSpecified)
                ret.Add(new TimetableFunctionMapping(typeof(ChangeInnerValvePositionType), ChipCubeMethodResources.TT_ChangeInnerValvePositionType));

            if (chipTypeInfo.OuterValvePositionsSpecified)
                ret.Add(new TimetableFunctionMapping(typeof(ChangeOuterValvePositionType), ChipCubeMethodResources.TT_ChangeOuterValvePositionType));

            if (configuration.IsExternalContactsBoardInstalled)
                ret.Add(new TimetableFunctionMapping(typeof(ChangeExternalContacts), ChipCubeMethodResources.TT_ChangeExternalContacts));

            return ret;
        }
        #endregion

        #region Method Creation, Copying, Access to all properties
        /// <summary>
        /// If a method is created without lower and upper limits and without full or default we are in the following scenario:
        /// We are producing a default method (e.g. method = fulldefault = default => method is a full default and default)
        /// or we are producing a full default (fulldefault = default)
        /// The ChipCubeMethod contructor will be called from the MethodConfigurationBase class when
        /// creating a new method.
        /// </summary>
        /// <param name="configuration">The configuration object for the plugin. This object contains all configuration parameters and data.</param>
        /// <param name="type">Describes which is the target data type of the object that is to be created.</param>
        internal ChipCubeMethod(IMethodConfiguration configuration, MethodPart.DataType type)
            : base(configuration, type)
        {
            // Both nested parts are built with the same data type as this method, so a limit or
            // default method gets limit or default children.
            m_carryOverReduction = new MethodCarryOverReduction(this, type);
            m_methodChipType = new MethodChipTypeInformation(this, type);

            // Registration hands the nested parts to the base class; Init comes last because it
            // subscribes to ChipType and reads Configuration.
            RegisterNestedObject(m_carryOverReduction);
            RegisterNestedObject(m_methodChipType);

            Init();
        }

        /// <summary>
        /// If a method is created We are in the following scenario:
        /// We are producing a method with limits or a fulldefault or a default (e.g. lower = method.Lowerlimit, upper = method.upperlimit, fulldefault = method.fulldefault, default = method.default => method is a normal method,)
        /// or we are producing a method (e.g. method = fulldefault = default => method is a full default and default)
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="lower"></param>
        /// <param name="upper"></param>
        /// <param name="fullDefault"></param>
        /// <param name="defaultData"></param>
        internal ChipCubeMethod(IMethodConfiguration configuration,
            ChipCubeMethod lower, ChipCubeMethod upper,
            ChipCubeMethod fullDefault, ChipCubeMethod defaultData)
            : base(configuration, lower, upper, fullDefault, defaultData)
        {
            // All four source methods are dereferenced, so none may be null; each nested part is
            // built from the matching nested parts of the limit and default methods.
            m_carryOverReduction = new MethodCarryOverReduction(this, lower.CarryOverReduction, upper.CarryOverReduction,
                                                                fullDefault.CarryOverReduction, defaultData.CarryOverReduction);

            m_methodChipType = new MethodChipTypeInformation(this, lower.ChipType, upper.ChipType, fullDefault.ChipType,
                defaultData.ChipType);

            RegisterNestedObject(m_carryOverReduction);
            RegisterNestedObject(m_methodChipType);

            Init();
        }

        /// <summary>
        /// This method constructs empty objects of the child-class ChipCubeTimetable
        /// </summary> 
        /// <param name="root">The root object</param>
        /// <param name="type">The target data type</param>
        /// <returns></returns>
        protected override MethodBaseTypeTimetable CreateTimeTable(MethodBaseType root, MethodPart.DataType type)
        {
            // The cast requires root to be a ChipCubeMethod; any other MethodBaseType throws
            // InvalidCastException.
            return new ChipCubeTimetable((ChipCubeMethod)root, type);
        }

        /// <summary>
        /// This method constructs filled objects of the class ChipCubeTimetable.
        /// </summary> 
        /// <param name="root">The root object</param>
        /// <param name="lower">The filled lower limit object</param>
        /// <param name="upper">The filled upper limit object</param>
        /// <param name="fullDefault">The filled full default object</param>
        /// <param name="defaultData">The filled default object</param>
        /// <returns></returns>
        protected override MethodBaseTypeTimetable CreateTimeTable(MethodBaseType root, MethodBaseTypeTimetable lower, MethodBaseTypeTimetable upper,
            MethodBaseTypeTimetable fullDefault, MethodBaseTypeTimetable defaultData)
        {
            // Every argument is cast to its chip-cube type, so the framework must pass a
            // ChipCubeMethod root and ChipCubeTimetable instances.
            return new ChipCubeTimetable((ChipCubeMethod)root, (ChipCubeTimetable)lower, (ChipCubeTimetable)upper,(ChipCubeTimetable)fullDefault,(ChipCubeTimetable)defaultData);
        }

        internal static IMethodConfiguration CreateMethodConfiguration(ITemporaryMethodBOAccess boAccess, ConfigBaseType config)
        {
            // Entry point for the framework: the returned configuration object creates
            // ChipCubeMethod instances through its two CreateMethod overrides.
            return new MyMethodConfiguration(boAccess, config);
        }

        /// <summary>
        /// This method updates all backing fields which hold values that are read from the plugin configuration
        /// </summary>
        private void UpdateConfigBackingFields()
        {
            // Order matters: the Specified flags come first, then the position lists, then the
            // display names. GetValvePositionName looks names up in those lists and would
            // otherwise fall back to the unsupported-position text.
            UpdateInnerValvePositionSpecified();
            UpdateOuterValvePositionSpecified();
            UpdateInnerValvePositionValueStringList();
            UpdateOuterValvePositionValueStringList();
            UpdateInnerValvePositionDisplayName();
            UpdateOuterValvePositionDisplayName();
            UpdateCarryOverReductionSpecified();
        }

        /// <summary>
        /// This method is called when the configuration object changes its properties, which only happens during "new method" or "load method".
        /// The properties here need updating according to the new configuration.
        /// </summary>
        protected override void OnConfigChange()
        {
            // Base handling runs first, so the new Configuration is in place before the flags and
            // lists are re-read from it.
            base.OnConfigChange();
            UpdateConfigBackingFields();
        }
        #endregion

        #region Valve position lists
        /// <summary>
        /// Fills the target list with the valve positions available on the chip and adds an entry for an unsupported current position.
        /// </summary>
        private static void UpdateValvePosValueStringList(string chipId, ICollection<IValvePositionType> valvePositionsOnChip,
            IList<EnumerationValue> targetList, int currentPosition)
        {
            // With no chip id or no positions defined for this valve, the list is replaced by a
            // single not-used entry with value 0, whatever the current position is.
            if (string.IsNullOrEmpty(chipId) || valvePositionsOnChip.Count == 0)
            {
                targetList.Clear();
                targetList.Add(new EnumerationValue(ChipCubeMethodResources.String_NotUsed, 0));
                return;
            }

            // On this path the list is never cleared. Positions already present by value are kept,
            // so entries from an earlier chip remain unless the caller clears first, as
            // ChipType_PropertyChanged does.
            bool currentPositionOnChip = false;
            foreach (IValvePositionType valvePosition in valvePositionsOnChip)
            {
                if (!targetList.Any(entry => (int)entry.Value == valvePosition.Position))
                    targetList.Add(new EnumerationValue(valvePosition.Name, valvePosition.Position));

                if (currentPosition == valvePosition.Position)
                    currentPositionOnChip = true;
            }

            // A current position the chip lacks gets one extra unsupported entry. Example: chip
            // positions 1 and 2, current position 5 and an empty list give entries 1, 2 and an
            // unsupported entry for 5. With current position 2, only the two chip entries are
            // added.
            if (!currentPositionOnChip && !targetList.Any(entry => (int)entry.Value == currentPosition))
            {
                string unsupported = string.Format(ChipCubeMethodResources.String_UnsupportedPosition, currentPosition);
                targetList.Add(new EnumerationValue(unsupported, currentPosition));
            }
        }

        internal void UpdateInnerValvePositionValueStringList(int currentPosition)
        {
            // Positions come from the configuration's chip definition, while the chip id comes
            // from this method's own ChipType part. The change notification is raised even when
            // the list did not change.
            IChipTypeDefinition chipTypeInfo = Configuration.ChipType;
            UpdateValvePosValueStringList(ChipType.ChipId, chipTypeInfo.InnerValvePositions, InnerValvePositionValueStringList, currentPosition);
            OnPropertyChanged("InnerValvePositionValueStringList");
        }

        internal void UpdateOuterValvePositionValueStringList(int currentPosition)
        {
            // Same as the inner variant, but for the outer valve's positions and list.
            IChipTypeDefinition chipTypeInfo = Configuration.ChipType;
            UpdateValvePosValueStringList(ChipType.ChipId, chipTypeInfo.OuterValvePositions, OuterValvePositionValueStringList, currentPosition);
            OnPropertyChanged("OuterValvePositionValueStringList");
        }

        /// <summary>
        /// Both name lookups read whatever entries the lists hold at the time, so they depend on
        /// the lists being current for the chip.
        /// </summary>
        public string GetInnerValvePositionName(int position)
        {
            return GetValvePositionName(InnerValvePositionValueStringList, position);
        }

        public string GetOuterValvePositionName(int position)
        {
            return GetValvePositionName(OuterValvePositionValueStringList, position);
        }

        /// <summary>
        /// Returns the display text of the first entry whose value equals position. For example,
        /// position 7 missing from the list yields the formatted unsupported-position text for 7
        /// rather than null.
        /// </summary>
        private static string GetValvePositionName(IEnumerable<EnumerationValue> enumStringList, int position)
        {
            foreach (EnumerationValue entry in enumStringList)
            {
                if ((int)entry.Value == position)
                    return entry.DisplayText;
            }
            return string.Format(ChipCubeMethodResources.String_UnsupportedPosition, position);
        }
        #endregion

        #region BusinessObject properties

        /// <summary>
        /// The same BindingList instance lives for the object's lifetime and is changed in place,
        /// so controls bound to it see additions and clears without re-binding.
        /// </summary>
        private readonly BindingList<EnumerationValue> m_outerValvePositionValueStringList = new BindingList<EnumerationValue>();
        [NoLimitCheck(true)] //technical
        [IncludeIntoReport(false)] //technical
        public BindingList<EnumerationValue> OuterValvePositionValueStringList
        {
            get { return m_outerValvePositionValueStringList; }
        }
        /// <summary>
        /// Parameterless form used by Init and the change handlers; it rebuilds with the currently
        /// stored outer position.
        /// </summary>
        private void UpdateOuterValvePositionValueStringList()
        {
            UpdateOuterValvePositionValueStringList(OuterValvePosition);
        }

        private readonly BindingList<EnumerationValue> m_innerValvePositionValueStringList = new BindingList<EnumerationValue>();
        [IncludeIntoReport(false)] //technical
        [NoLimitCheck(true)] //technical
        public BindingList<EnumerationValue> InnerValvePositionValueStringList
        {
            get { return m_innerValvePositionValueStringList; }
        }
        private void UpdateInnerValvePositionValueStringList()
        {
            UpdateInnerValvePositionValueStringList(InnerValvePosition);
        }

        private int m_innerValvePosition;
        [IncludeIntoReport(false)] //shown in table above
        public int InnerValvePosition
        {
            get { return m_innerValvePosition; }
            set
            {
                // Notification is raised only on a real change. The OnPropertyChanged override
                // then rebuilds the inner list and display name, so assigning the same value
                // refreshes nothing.
                if (m_innerValvePosition != value)
                {
                    m_innerValvePosition = value;
                    OnPropertyChanged("InnerValvePosition");
                }
            }
        }

        /// <summary>
        /// Derived value, recomputed from the inner list whenever the position or chip id changes
        /// or the configuration is reloaded.
        /// </summary>
        private void UpdateInnerValvePositionDisplayName()
        {
            InnerValvePositionDisplayName = GetInnerValvePositionName(InnerValvePosition);
        }

        private string m_innerValvePositionDisplayName;
        public string InnerValvePositionDisplayName
        {
            get
            {
                return m_innerValvePositionDisplayName;
            }
            private set
            {
                // Private setter that raises a change only when the text differs, so repeated
                // refreshes with the same name stay silent.
                if (value != m_innerValvePositionDisplayName)
                {
                    m_innerValvePositionDisplayName = value;
                    OnPropertyChanged("InnerValvePositionDisplayName");
                }
            }
        }

        /// <summary>
        /// Mirrors InnerValvePositionSpecified; its change notification is raised by the
        /// OnPropertyChanged override when that flag changes.
        /// </summary>
        public bool InnerValvePositionDisplayNameSpecified
        {
            get { return InnerValvePositionSpecified; }
        }

        private void UpdateInnerValvePositionSpecified()
        {
            // Configuration-derived: whether the configured chip defines inner valve positions at
            // all.
            InnerValvePositionSpecified = Configuration.ChipType.InnerValvePositionsSpecified;
        }

        /// <summary>
        /// Backing field for the configuration-derived flag; notifying through the setter also
        /// triggers the DisplayNameSpecified notification via the override.
        /// </summary>
        private bool m_innerValvePositionSpecified;
        public bool InnerValvePositionSpecified
        {
            get { return m_innerValvePositionSpecified; }

            private set
            {
                if (m_innerValvePositionSpecified != value)
                {
                    m_innerValvePositionSpecified = value;
                    OnPropertyChanged("InnerValvePositionSpecified");
                }
            }
        }

        private int m_outerValvePosition;
        [IncludeIntoReport(false)] //shown in table above
        public int OuterValvePosition
        {
            get { return m_outerValvePosition; }
            set
            {
                // Same notification pattern as InnerValvePosition; after a real change, the
                // override rebuilds the outer list and display name.
                if (m_outerValvePosition != value)
                {
                    m_outerValvePosition = value;
                    OnPropertyChanged("OuterValvePosition");
                }
            }
        }

        private void UpdateOuterValvePositionDisplayName()
        {
            OuterValvePositionDisplayName = GetOuterValvePositionName(OuterValvePosition);
        }

        private string m_outerValvePositionDisplayName;
        public string OuterValvePositionDisplayName
        {
            get
            {
                return m_outerValvePositionDisplayName;
            }
            private set
            {
                if (value != m_outerValvePositionDisplayName)
                {
                    m_outerValvePositionDisplayName = value;
                    OnPropertyChanged("OuterValvePositionDisplayName");
                }
            }
        }

        public bool OuterValvePositionDisplayNameSpecified
        {
            get { return OuterValvePositionSpecified; }
        }

        private void UpdateOuterValvePositionSpecified()
        {
            // Configuration-derived flag for the outer valve, refreshed on every configuration
            // change.
            OuterValvePositionSpecified = Configuration.ChipType.OuterValvePositionsSpecified;
        }

        private bool m_outerValvePositionSpecified;
        public bool OuterValvePositionSpecified
        {
            get { return m_outerValvePositionSpecified; }

            private set
            {
                if (m_outerValvePositionSpecified != value)
                {
                    m_outerValvePositionSpecified = value;
                    OnPropertyChanged("OuterValvePositionSpecified");
                }
            }
        }

        /// <summary>
        /// These record whether the method data actually carried an inner or an outer position.
        /// They are set from the serialized Specified flags, copied by OnCopyFrom and updated by
        /// OnAdaptToConfig. The consistency check compares them with the configuration-derived
        /// Specified flags.
        /// </summary>
        private bool m_innerValvePositionValid;
        private bool m_outerValvePositionValid;

        /// <summary>
        /// Plain value with no configuration dependency; it is read from and written to the
        /// serializer object unconditionally.
        /// </summary>
        private double m_sampleFlushVolume;
        public double SampleFlushVolume
        {
            get { return m_sampleFlushVolume; }
            set
            {
                if (m_sampleFlushVolume != value)
                {
                    m_sampleFlushVolume = value;
                    OnPropertyChanged("SampleFlushVolume");
                }
            }
        }

        /// <summary>
        /// Unit, format string and input mask are copied by OnCopyFrom, but neither serializer
        /// conversion method reads or writes them.
        /// </summary>
        private string m_sampleFlushVolume_Unit;
        [NoLimitCheck(true)] //technical
        [IncludeIntoReport(false)]
        public string SampleFlushVolume_Unit
        {
            get { return m_sampleFlushVolume_Unit; }
            set
            {
                if (m_sampleFlushVolume_Unit != value)
                {
                    m_sampleFlushVolume_Unit = value;
                    OnPropertyChanged("SampleFlushVolume_Unit");
                }
            }
        }

        private string m_sampleFlushVolume_FormatString;
        [NoLimitCheck(true)] //technical
        [IncludeIntoReport(false)]
        public string SampleFlushVolume_FormatString
        {
            get { return m_sampleFlushVolume_FormatString; }
            set
            {
                if (m_sampleFlushVolume_FormatString != value)
                {
                    m_sampleFlushVolume_FormatString = value;
                    OnPropertyChanged("SampleFlushVolume_FormatString");
                }
            }
        }

        private string m_sampleFlushVolume_InputMask;
        [NoLimitCheck(true)] //technical
        [IncludeIntoReport(false)]
        public string SampleFlushVolume_InputMask
        {
            get { return m_sampleFlushVolume_InputMask; }
            set
            {
                if (m_sampleFlushVolume_InputMask != value)
                {
                    m_sampleFlushVolume_InputMask = value;
                    OnPropertyChanged("SampleFlushVolume_InputMask");
                }
            }
        }

        /// <summary>
        /// Like SampleFlushVolume, this flag is copied and serialized without regard to the
        /// configuration.
        /// </summary>
        private bool m_useGradientDelayReduction;
        public bool UseGradientDelayReduction
        {
            get { return m_useGradientDelayReduction; }
            set
            {
                if (m_useGradientDelayReduction != value)
                {
                    m_useGradientDelayReduction = value;
                    OnPropertyChanged("UseGradientDelayReduction");
                }
            }
        }
        #endregion

        #region MethodPart Interface
        /// <summary>
        /// Explicit interface member that exposes the concrete nested part as its interface type.
        /// </summary>
        [NoLimitCheck(true)] //technical
        [IncludeIntoReport(false)] //technical
        IMethodCarryOverReduction IChipCubeMethod.CarryOverReduction
        {
            get { return CarryOverReduction; }
        }

        /// <summary>
        /// Gets the carry-over reduction settings
        /// </summary>
        public MethodCarryOverReduction CarryOverReduction
        {
            get
            {
                return m_carryOverReduction;
            }
        }

        private void UpdateCarryOverReductionSpecified()
        {
            // Carry-over settings count as available only when the configured chip type supports
            // carry-over reduction.
            CarryOverReductionSpecified = Configuration.ChipType.SupportsCarryOverReduction;
        }

        private bool m_carryOverReductionSpecified = false;
        /// <summary>
        /// Specifies whether carry-over reduction settings are available for the chip (set by the plug-in's configuration)
        /// </summary>
        public bool CarryOverReductionSpecified
        {
            get { return m_carryOverReductionSpecified; }
            private set
            {
                if (m_carryOverReductionSpecified != value)
                {
                    m_carryOverReductionSpecified = value;
                    OnPropertyChanged("CarryOverReductionSpecified");
                }
            }
        }
        /// <summary>
        /// Becomes true when loaded data contained a carry-over element (see OnCopyFromSerializer),
        /// or after OnAdaptToConfig fills it from FullDefault.
        /// </summary>
        private bool m_carryOverReductionValid = false;

        [NoLimitCheck(true)] //technical
        [IncludeIntoReport(false)] //technical
        IMethodChipTypeInformation IChipCubeMethod.ChipType
        {
            get { return ChipType; }
        }

        public MethodChipTypeInformation ChipType
        {
            get { return m_methodChipType; }
        }
        
        #endregion

        #region Events subscription and handling

        protected override void OnPropertyChanged(string propertyName)
        {
            // The base notification fires first, then dependent properties are refreshed. The
            // nested calls for the DisplayNameSpecified names match no case, so the cascade stops
            // after one level.
            base.OnPropertyChanged(propertyName);
            switch (propertyName)
            {
                // A position change rebuilds the list before the display name, since the name is
                // looked up in that list. For example, moving to a position the chip lacks first
                // adds its unsupported entry and then shows that entry's text.
                case "InnerValvePosition":
                    UpdateInnerValvePositionValueStringList();
                    UpdateInnerValvePositionDisplayName();
                    break;
                case "OuterValvePosition":
                    UpdateOuterValvePositionValueStringList();
                    UpdateOuterValvePositionDisplayName();
                    break;
                case "OuterValvePositionSpecified":
                    OnPropertyChanged("OuterValvePositionDisplayNameSpecified");
                    break;
                case "InnerValvePositionSpecified":
                    OnPropertyChanged("InnerValvePositionDisplayNameSpecified");
                    break;
            }
        }

        private void ChipType_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Only a new chip id is handled. The lists are cleared first because the rebuild
                // only adds missing entries and would otherwise keep the previous chip's
                // positions.
                case "ChipId":
                    InnerValvePositionValueStringList.Clear();
                    UpdateInnerValvePositionValueStringList();
                    UpdateInnerValvePositionDisplayName();

                    OuterValvePositionValueStringList.Clear();
                    UpdateOuterValvePositionValueStringList();
                    UpdateOuterValvePositionDisplayName();
                    break;
                default:
                    break;
            }
        }
        #endregion 

        #region ConsistencyChecks
        protected override bool IgnoreDuringConfigConsistencyCheck(MethodPart nestedObject)
        {
            // When the method holds no valid carry-over data, the nested carry-over part is
            // excluded from the base configuration check so its contents are not judged.
            if ((ReferenceEquals(nestedObject, CarryOverReduction)) && (m_carryOverReductionValid == false))
                return true;

            return base.IgnoreDuringConfigConsistencyCheck(nestedObject);
        }
        protected override ResolutionEnum OnIsConsistentWithConfig(IList<BOValidationError> inconsistencies)
        {
            // Starts from the base result and passes it by ref to each helper check, together with
            // the configuration's Specified flag, this method's validity flag and the resolution
            // to report.
            var res = base.OnIsConsistentWithConfig(inconsistencies);

            //compare properties of this object against settings in the plugin configuration
            CheckIfMissing("CarryOverReduction", ChipCubeMethodResources.Property_CarryOverReduction, CarryOverReductionSpecified, m_carryOverReductionValid,
                inconsistencies, ref res, ResolutionEnum.Resolved);
            // Carry-over data the configuration does not call for is reported with ConvertOther
            // only while it is enabled, and with Resolved when disabled. The missing-carry-over
            // check is given Resolved, while both valve position checks are given ConvertOther.
            var carryOverReductionEnabled = CarryOverReduction.Enabled;            
            //If Carry-Over reduction is not enabled it doesn't need to be adapted
            CheckIfUnnecessary("CarryOverReduction", ChipCubeMethodResources.Property_CarryOverReduction, CarryOverReductionSpecified, m_carryOverReductionValid,
                inconsistencies, ref res, carryOverReductionEnabled ? ResolutionEnum.ConvertOther : ResolutionEnum.Resolved);
            CheckIfMissing("InnerValvePosition", ChipCubeMethodResources.Property_InnerValvePositionDisplayName, InnerValvePositionSpecified, m_innerValvePositionValid,
                inconsistencies, ref res, ResolutionEnum.ConvertOther);
            CheckIfUnnecessary("InnerValvePosition", ChipCubeMethodResources.Property_InnerValvePositionDisplayName, InnerValvePositionSpecified, m_innerValvePositionValid,
                inconsistencies, ref res, ResolutionEnum.ConvertOther);
            CheckIfMissing("OuterValvePosition", ChipCubeMethodResources.Property_OuterValvePositionDisplayName, OuterValvePositionSpecified, m_outerValvePositionValid,
                inconsistencies, ref res, ResolutionEnum.ConvertOther);
            CheckIfUnnecessary("OuterValvePosition", ChipCubeMethodResources.Property_OuterValvePositionDisplayName, OuterValvePositionSpecified, m_outerValvePositionValid,
                inconsistencies, ref res, ResolutionEnum.ConvertOther);

            #region Check if valve positions are within range
            // Only an upper bound is checked: a position above the number of positions the chip
            // defines is an error. Example: with 4 inner positions, 4 passes, while 5 adds an
            // error and sets the result to Affected, replacing whatever the earlier checks
            // returned.
            if (InnerValvePositionSpecified &&
                (InnerValvePosition > Configuration.ChipType.InnerValvePositions.Count))
            {
                string err = string.Format(ChipCubeMethodResources.MethodVerificationError_TooManyInnerValvePositions,
                    InnerValvePositionDisplayName, Configuration.ChipType.InnerValvePositions.Count, ChipType.ChipId);
                inconsistencies.Add(new BOValidationError("InnerValvePosition", "Property_InnerValvePosition", null, err, this, Root));

                res = ResolutionEnum.Affected;
            }
            // Same upper-bound check for the outer valve, against the chip's outer position count.
            if (OuterValvePositionSpecified &&
                (OuterValvePosition > Configuration.ChipType.OuterValvePositions.Count))
            {
                string err = string.Format(ChipCubeMethodResources.MethodVerificationError_TooManyOuterValvePositions,
                    OuterValvePositionDisplayName, Configuration.ChipType.OuterValvePositions.Count, ChipType.ChipId);
                inconsistencies.Add(new BOValidationError("OuterValvePosition", "Property_OuterValvePosition", null, err, this, Root));

                res = ResolutionEnum.Affected;
            }
            #endregion

            return res;
        }

        /// <summary>
        /// Is called when the method is verified as adaptable to the new configuration. OnAdaptToConfig() then adapts the
        /// method to the configuration.
        /// </summary>
        protected override void OnAdaptToConfig()
        {
            // Missing parts that the configuration now supports are taken from FullDefault and
            // marked valid. Valve positions the configuration no longer specifies are marked
            // invalid, while their stored values are left as they are.
            base.OnAdaptToConfig();

            if (CarryOverReductionSpecified && !m_carryOverReductionValid)
            {
                CarryOverReduction.CopyFrom(FullDefault.CarryOverReduction);
                m_carryOverReductionValid = true;
            }

            if (InnerValvePositionSpecified && !m_innerValvePositionValid)
            {
                // The FullDefault position is assigned through the property, so the inner list and
                // display name refresh as well.
                InnerValvePosition = FullDefault.InnerValvePosition;
                m_innerValvePositionValid = true;
            }
            else if (!InnerValvePositionSpecified && m_innerValvePositionValid  )
            {
                m_innerValvePositionValid = false;
            }

            if (OuterValvePositionSpecified && !m_outerValvePositionValid)
            {
                OuterValvePosition = FullDefault.OuterValvePosition;
                m_outerValvePositionValid = true;
            }
            else if (!OuterValvePositionSpecified && m_outerValvePositionValid)
            {
                m_outerValvePositionValid = false;
            }

            // manually fiddling with a file shouldn't lead to constraint exceptions
            if (!ContainsInfrastructureData)
            {
                // For data without infrastructure content, positions beyond the chip's count are
                // reset to the FullDefault values after the validity updates. For example,
                // position 5 on a 4-position chip becomes the default, so the range check in
                // OnIsConsistentWithConfig no longer reports it.
                if (InnerValvePositionSpecified &&
                    (InnerValvePosition > Configuration.ChipType.InnerValvePositions.Count))
                    InnerValvePosition = FullDefault.InnerValvePosition;

                if (OuterValvePositionSpecified &&
                    (OuterValvePosition > Configuration.ChipType.OuterValvePositions.Count))
                    OuterValvePosition = FullDefault.OuterValvePosition;
            }            
            
        }
        #endregion

        #region Serialization
        protected override object CreateSerializerObject()
        {
            // Serializer counterpart that the two conversion methods below fill and read.
            return new Serializer.ChipCubeMethod();
        }

        /// <summary>
        /// Copies the data of another ChipCubeMethod object into this.
        /// </summary>
        /// <param name="src">Source BusinessOject</param>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);

            // The cast requires src to be a ChipCubeMethod. Positions are assigned through their
            // properties so lists and display names refresh, while the validity flags are copied
            // straight from the source's private fields.
            var srcTypeObj = (ChipCubeMethod)src;

            InnerValvePosition = srcTypeObj.InnerValvePosition;
            m_innerValvePositionValid = srcTypeObj.m_innerValvePositionValid;
            OuterValvePosition = srcTypeObj.OuterValvePosition;
            m_outerValvePositionValid = srcTypeObj.m_outerValvePositionValid;
            SampleFlushVolume = srcTypeObj.SampleFlushVolume;
            SampleFlushVolume_FormatString = srcTypeObj.SampleFlushVolume_FormatString;
            SampleFlushVolume_InputMask = srcTypeObj.SampleFlushVolume_InputMask;
            SampleFlushVolume_Unit = srcTypeObj.SampleFlushVolume_Unit;
            UseGradientDelayReduction = srcTypeObj.UseGradientDelayReduction;
            CarryOverReduction.CopyFrom(srcTypeObj.CarryOverReduction);
            m_carryOverReductionValid = srcTypeObj.m_carryOverReductionValid;
            // Chip-type information is copied last, after the positions and carry-over settings.
            ChipType.CopyFrom(srcTypeObj.ChipType);
        }

        /// <summary>
        /// Creates this business object out of a serialization object.
        /// </summary>
        /// <param name="serObject">Serialization object</param>
        protected override void OnCopyFromSerializer(object serObject)
        {
            base.OnCopyFromSerializer(serObject);

            var chSerObj = (Serializer.ChipCubeMethod)serObject;

            // Chip type is read first. Each validity flag records whether the serialized data
            // carried that optional element; a null carry-over element counts as absent.
            FromSerObject(ChipType, chSerObj.ChipType);
            m_innerValvePositionValid = chSerObj.InnerValvePositionSpecified;
            m_outerValvePositionValid = chSerObj.OuterValvePositionSpecified;
            m_carryOverReductionValid = chSerObj.CarryOverReduction != null;
            
            // Infrastructure data reads a value only when the current configuration specifies it.
            // Other data goes through overloads that also receive the FullDefault value and the
            // presence and validity flags.
            if (ContainsInfrastructureData)
            {
                if (InnerValvePositionSpecified)
                    InnerValvePosition = FromSerInt(chSerObj.InnerValvePosition);
                if (OuterValvePositionSpecified)
                    OuterValvePosition = FromSerInt(chSerObj.OuterValvePosition);
                if (CarryOverReductionSpecified)
                    FromSerObject(CarryOverReduction, chSerObj.CarryOverReduction);
            }
            else
            {
                InnerValvePosition = FromSerInt(chSerObj.InnerValvePosition, chSerObj.InnerValvePositionSpecified, FullDefault.InnerValvePosition, m_innerValvePositionValid);
                OuterValvePosition = FromSerInt(chSerObj.OuterValvePosition, chSerObj.OuterValvePositionSpecified, FullDefault.OuterValvePosition, m_outerValvePositionValid);
                FromSerObject(CarryOverReduction, chSerObj.CarryOverReduction, FullDefault.CarryOverReduction, m_carryOverReductionValid);
            }

            // Read regardless of configuration and infrastructure state.
            SampleFlushVolume = FromSerDouble(chSerObj.SampleFlushVolume);
            UseGradientDelayReduction = FromSerBool(chSerObj.UseGradientDelayReduction);
        }

        /// <summary>
        /// Converts this business object into a serialization object.
        /// </summary>
        /// <param name="serObj">Serialization object</param>
        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);

            var chSerObj = (Serializer.ChipCubeMethod)serObj;
            // The Specified flags written out come from the configuration rather than from the
            // validity flags. Carry-over is passed along with CarryOverReductionSpecified.
            chSerObj.ChipType = ToSerObject<Serializer.MethodChipTypeInformationType>(ChipType);
            chSerObj.InnerValvePositionSpecified = InnerValvePositionSpecified;
            chSerObj.InnerValvePosition = InnerValvePosition;
            chSerObj.OuterValvePositionSpecified = OuterValvePositionSpecified;
            chSerObj.OuterValvePosition = OuterValvePosition;
            chSerObj.SampleFlushVolume = SampleFlushVolume;
            chSerObj.UseGradientDelayReduction = UseGradientDelayReduction;
            chSerObj.CarryOverReduction = ToSerObject<Serializer.ChipCubeMethodCarryOverReduction>(CarryOverReduction, CarryOverReductionSpecified);
        }
        #endregion

        #region Access to the method configuration and all other methods
        [NoLimitCheck(true)] //technical
        [IncludeIntoReport(false)] //technical
        public new ChipCubeConfig Configuration
        {
            get
            {
                // Hides the base property with the chip-cube type; the cast throws if the base
                // configuration is of another type.
                return (ChipCubeConfig)base.Configuration;
            }
        }

        [NoLimitCheck(true)] //technical
        [IncludeIntoReport(false)] //technical
        public new ChipCubeMethod LowerLimit
        {
            get
            {
                // The limit and default accessors hide the base ones with casts to ChipCubeMethod,
                // the type that both MyMethodConfiguration.CreateMethod overrides produce.
                return (ChipCubeMethod)base.LowerLimit;
            }
        }

        [NoLimitCheck(true)] //technical
        [IncludeIntoReport(false)] //technical
        public new ChipCubeMethod UpperLimit
        {
            get
            {
                return (ChipCubeMethod)base.UpperLimit;
            }
        }

        [NoLimitCheck(true)] //technical
        [IncludeIntoReport(false)] //technical
        public new ChipCubeMethod FullDefault
        {
            get
            {
                return (ChipCubeMethod)base.FullDefault;
            }
        }

        [NoLimitCheck(true)] //technical
        [IncludeIntoReport(false)] //technical
        public new ChipCubeMethod Default
        {
            get
            {
                return (ChipCubeMethod)base.Default;
            }
        }
        #endregion

        #region MyMethodConfiguration Class
        /// <summary>
        /// An implementation of the MethodConfigurationBase that creates
        /// ChipCubeMethod objects.
        /// The MethodConfigurationBase creates MethodBaseType objects.
        /// </summary>
        private class MyMethodConfiguration : MethodConfigurationBase
        {
            public MyMethodConfiguration(ITemporaryMethodBOAccess boAccess, ConfigBaseType config)
                : base(boAccess, config)
            {
            }

            protected override MethodBaseType CreateMethod(MethodPart.DataType type)
            {
                // Used for methods built from a data type alone; it maps to the data-type
                // constructor.
                return new ChipCubeMethod(this, type);
            }

            protected override MethodBaseType CreateMethod(MethodBaseType lower, MethodBaseType upper, MethodBaseType fullDefault, MethodBaseType defaultData)
            {
                // All four inputs are cast, so they must be ChipCubeMethod instances; this maps to
                // the constructor that builds nested parts from theirs.
                return new ChipCubeMethod(this, (ChipCubeMethod)lower, (ChipCubeMethod)upper, (ChipCubeMethod)fullDefault, (ChipCubeMethod)defaultData);
            }
        }
        #endregion
    }
}
