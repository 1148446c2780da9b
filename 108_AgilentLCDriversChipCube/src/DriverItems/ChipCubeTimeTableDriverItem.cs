using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.DriverItems;
using System.Collections.Generic;

namespace Agilent.LCDrivers.ChipCube.DriverItems
{
    /// <summary>
    /// Driver item for Chip Cube Timetable.
    /// </summary>
    public sealed class ChipCubeTimeTableDriverItem : LCTimeTableDriverItem<ChipCubeConfig, ChipCubeMethod>
    {
        /// <summary>
        /// Fills all supported timetable entries for the ChipCube timetable.
        /// </summary>
        override protected List<DriverBase.DriverItems.ComplexTimeTableEntry> GetPossibleTableEntries()
        {
            // The base list is extended instead of replaced, so the generic LC entries stay
            // available.
            List<DriverBase.DriverItems.ComplexTimeTableEntry> possibleEntries = base.GetPossibleTableEntries();
            // Adding the entries in this order puts the inner valve entry before the outer one in
            // the list.
            possibleEntries.Add(new TimeTableDriverItemInnerValvePosition());
            possibleEntries.Add(new TimeTableDriverItemOuterValvePosition());
            return possibleEntries;
        }
    }
}
