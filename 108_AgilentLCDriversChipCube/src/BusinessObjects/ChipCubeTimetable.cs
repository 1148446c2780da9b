namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
   using System;
    using System.Collections.Generic;
    using Agilent.DriverBase.DriverBaseBO;
    using Agilent.LCDrivers.LCBaseBO;

    /// <summary>
    /// The timetable of the chip cube
    /// </summary>
    public sealed class ChipCubeTimetable : LCTimetable
    {
        ///--------------------------------------------------------------------
        /// <summary>   
        /// Initializes a new instance of the <see cref="ChipCubeTimetable"/> class.
        /// </summary>
        /// <param name="root">  The root of the method. </param>
        /// <param name="type">  The data type. </param>
        ///--------------------------------------------------------------------
        internal ChipCubeTimetable(ChipCubeMethod root, MethodPart.DataType type)
            : base(root, type)
        {
        }

        ///--------------------------------------------------------------------
        /// <summary>   
        /// Initializes a new instance of the <see cref="ChipCubeTimetable"/> class.
        /// </summary>
        /// <param name="root">         The root of the method. </param>
        /// <param name="lower">        The object containing the lower limits of the instrument. </param>
        /// <param name="upper">        The object containing the upper limits of the instrument. </param>
        /// <param name="fullDefault">  The object containing the default data of the instrument. </param>
        /// <param name="defaultData">  The default data. </param>
        ///--------------------------------------------------------------------  
        internal ChipCubeTimetable(ChipCubeMethod root, ChipCubeTimetable lower, ChipCubeTimetable upper, ChipCubeTimetable fullDefault, ChipCubeTimetable defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
        }

        /// <summary>
        /// Gets a list of timetable function mappings.
        /// </summary>
        /// <returns>The timetable function mapping list.</returns>
        public override List<TimetableFunctionMapping> GetFunctionMappings()
        {
            // The mappings depend on the method's current configuration, so they are rebuilt from
            // Root on every call rather than cached.
            return ChipCubeMethod.GetFunctionMappings(Root.Configuration);
        }

        /// <summary>
        /// Called when a timetable entry shall be created.
        /// </summary>
        /// <param name="t">The type of the new timetable entry.</param>
        /// <param name="root">The root of the method.</param>
        /// <param name="type">The data type of the timetable entry.</param>
        /// <returns>The timetable entry with type <paramref name="t"/></returns>
        protected override TimeTableEntryBaseType OnCreateTimeTableEntry(Type t, MethodBaseType root, MethodPart.DataType type)
        {
            // Each chip-cube entry type is matched exactly by Type; any other type, including
            // subclasses, falls through to the base factory.
            if (t == typeof(ChangeInnerValvePositionType))
            {
                // The cast assumes every root passed to this timetable is a ChipCubeMethod; any
                // other root throws InvalidCastException.
                return new ChangeInnerValvePositionType((ChipCubeMethod)root, type);
            }
            if (t == typeof(ChangeOuterValvePositionType))
            {
                return new ChangeOuterValvePositionType((ChipCubeMethod)root, type);
            }
            // Types not handled here are delegated so entries defined by the LC base still work.
            return base.OnCreateTimeTableEntry(t, root, type);
        }

        /// <summary>
        /// Called when a timetable entry shall be created.
        /// </summary>
        /// <param name="t">The type of the new timetable entry.</param>
        /// <param name="root">The root of the method.</param>
        /// <param name="lower">The lower limit of the timetable entry.</param>
        /// <param name="upper">The upper limit of the timetable entry.</param>
        /// <param name="fullDefault">The full default values of the timetable entry.</param>
        /// <param name="defaultData">The instrument specific default values of the timetable entry.</param>
        /// <returns>The timetable entry with type <paramref name="t"/></returns>
        protected override TimeTableEntryBaseType OnCreateTimeTableEntry(Type t, MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper, TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
        {
            // The limit and default objects must have the same concrete type as t, or the casts
            // below throw.
            if (t == typeof(ChangeInnerValvePositionType))
            {
                return new ChangeInnerValvePositionType((ChipCubeMethod)root, (ChangeInnerValvePositionType)lower, (ChangeInnerValvePositionType)upper, (ChangeInnerValvePositionType)fullDefault, (ChangeInnerValvePositionType)defaultData);
            }
            if (t == typeof(ChangeOuterValvePositionType))
            {
                return new ChangeOuterValvePositionType((ChipCubeMethod)root, (ChangeOuterValvePositionType)lower, (ChangeOuterValvePositionType)upper, (ChangeOuterValvePositionType)fullDefault, (ChangeOuterValvePositionType)defaultData);
            }
            // Types not handled here go to the base factory, which receives the limit and default
            // objects uncast.
            return base.OnCreateTimeTableEntry(t, root, lower, upper, fullDefault, defaultData);
        }

        /// <summary>
        /// Called when a timetable entry shall be created.
        /// </summary>
        /// <param name="t">The type of the new timetable entry.</param>
        /// <returns>The timetable entry with type <paramref name="t"/></returns>
        protected override Type OnGetTimeTableEntryTypeFromSerializer(Type t)
        {
            // Maps serializer entry classes to business entry classes; a new valve entry type
            // needs a case here and in both factory overloads.
            if (t == typeof(Serializer.ChangeInnerValvePositionType))
            {
                return typeof(ChangeInnerValvePositionType);
            }
            if (t == typeof(Serializer.ChangeOuterValvePositionType))
            {
                return typeof(ChangeOuterValvePositionType);
            }
            // Unknown serializer types are resolved by the base timetable.
            return base.OnGetTimeTableEntryTypeFromSerializer(t);
        }

        /// <summary>
        /// Gets the parent method of this time table
        /// </summary>
        [NoLimitCheck(true)]
        [IncludeIntoReport(false)]
        public ChipCubeMethod Root
        {
            get
            {
                // The constructors only accept a ChipCubeMethod root, so this cast holds for
                // instances built through them.
                return (ChipCubeMethod)base.Root;
            }
        }

        /// <summary>
        /// Gets the timetable object with lower limits
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new ChipCubeTimetable LowerLimit
        {
            get
            {
                // The limit and default objects are created as ChipCubeTimetable too, which makes
                // these downcasts hold.
                return (ChipCubeTimetable)base.LowerLimit;
            }
        }

        /// <summary>
        /// Gets the timetable object with upper limits
        /// </summary>
        [NoLimitCheck(true)]
        [IncludeIntoReport(false)]
        public new ChipCubeTimetable UpperLimit
        {
            get
            {
                return (ChipCubeTimetable)base.UpperLimit;
            }
        }

        /// <summary>
        /// Gets the timetable object with full default values
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new ChipCubeTimetable FullDefault
        {
            get
            {
                return (ChipCubeTimetable)base.FullDefault;
            }
        }

        /// <summary>
        /// Gets the timetable object with instrument default values
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new ChipCubeTimetable Default
        {
            get
            {
                return (ChipCubeTimetable)base.Default;
            }
        }
    }
}
