/*
 * Extends the common timetable handling with the chip cube's inner and outer valve switches.
 * GetInstruction turns a valve entry into an AT:VIP or AT:VOP command and leaves every other entry
 * to the base class. GetTimeTableEntry does the reverse: it first collects the base class's
 * entries for a key, then appends valve entries for those two keys. Valve entries are kept only
 * when the current chip type specifies positions for that valve.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.Common.ModuleAccess;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.Shared.CustomEnterpriseLogging;

namespace Agilent.LCDrivers.ChipCube.ModuleAccess
{
    public class TimeTableInstructions : CommonTimetableInstructions<ChipCubeMethod>
    {
        private const string INSTRUCTION_PREFIX = "AT:";

        public override string GetInstruction(TimeTableEntryBaseType timeTableEntry)
        {
            string instructionStr;
            
            //inner valve timetable entry
            if (timeTableEntry is ChangeInnerValvePositionType)
            {
                // Inner and outer entries share one formatter and differ only in the command name.
                instructionStr = GetChangeValvePositionInstruction((ChangeValvePosition)timeTableEntry, "VIP");
            }
            else if (timeTableEntry is ChangeOuterValvePositionType) // outer valve timetable entry
            {
                instructionStr = GetChangeValvePositionInstruction((ChangeValvePosition)timeTableEntry, "VOP");
            }
            else
            {
                instructionStr = base.GetInstruction(timeTableEntry);
            }
            return instructionStr;
        }

        private static string GetChangeValvePositionInstruction(ChangeValvePosition timeTableEntry, string baseCommand)
        {
            // Time uses two decimals and the invariant culture, so an outer entry at time 1.5 with
            // position 2 becomes "AT:VOP 1.50,2".
            return INSTRUCTION_PREFIX + baseCommand + " " + ((TimeTableEntryBaseType)timeTableEntry).Time.ToString("f2", CultureInfo.InvariantCulture) + "," + timeTableEntry.Position.ToString(CultureInfo.InvariantCulture);
        }

        public override List<TimeTableEntryBaseType> GetTimeTableEntry(string key, string[] parameters, MethodBaseTypeTimetable defaultTimetable)
        {
            List<TimeTableEntryBaseType> ttEntries = base.GetTimeTableEntry(key, parameters, defaultTimetable);

            // Base entries are always kept. The prefix test matches AT: anywhere in the key, and
            // the device config is fetched only then. Only the exact keys AT:VOP and AT:VIP add
            // valve entries.
            int pos = key.IndexOf(INSTRUCTION_PREFIX);
            if (pos >= 0)
            {
                var config = (ChipCubeConfig)base.ModuleAccess.GetDeviceConfig();
                switch (key)
                {
                    case INSTRUCTION_PREFIX + "VOP":
                        ttEntries.AddRange(GetValvePositionTimeTableEntries<ChangeOuterValvePositionType>(config, parameters, defaultTimetable));
                        break;
                    case INSTRUCTION_PREFIX + "VIP":
                        ttEntries.AddRange(GetValvePositionTimeTableEntries<ChangeInnerValvePositionType>(config, parameters, defaultTimetable));
                        break;
                }
            }
            return ttEntries;
        }

        private static IEnumerable<TimeTableEntryBaseType> GetValvePositionTimeTableEntries<T>(IChipCubeConfiguration config, ICollection<string> parameters, MethodBaseTypeTimetable defaultTimetable) where T:ChangeValvePosition
        {
            // Each parameter is one entry of the form time,position. An empty collection throws,
            // and an entry without a comma throws on subparams[1].
            if (parameters.Count == 0)
            {
                throw new ArgumentOutOfRangeException("parameters", "parameters are not allowed to be empty");
            }
            var result = new List<TimeTableEntryBaseType>();
            bool chipSupportsValvePositions = false;
            // Only the two valve types map to a chip flag. Any other T leaves the flag false, so
            // every entry is skipped.
            if (typeof(T) == typeof(ChangeOuterValvePositionType))
            {
                chipSupportsValvePositions = config.ChipType.OuterValvePositionsSpecified;
            }
            else if (typeof(T) == typeof(ChangeInnerValvePositionType))
            {
                chipSupportsValvePositions = config.ChipType.InnerValvePositionsSpecified;
            }
            foreach (string entryString in parameters)
            {
                // When the chip does not specify positions for this valve, each entry is logged
                // and dropped, so the result can be empty.
                if (!chipSupportsValvePositions)
                {
                    CustomLogger.AddDebugLog(
                        string.Format("Ignore TimeTable {0} entry since Current chip {1} does not support outer valves",
                        entryString, config.ChipType.ChipId), LoggingPriorities.Low);
                    continue;
                }
                string[] subparams = entryString.Split(',');
                // Entries are created through the default timetable and then filled in, so
                // "1.50,2" gives Time 1.5 and Position 2.
                var instruction = (T)defaultTimetable.CreateInstruction(typeof(T));
                    instruction.Time = Convert.ToDouble(subparams[0], CultureInfo.InvariantCulture);
                    instruction.Position = Convert.ToInt32(subparams[1], CultureInfo.InvariantCulture);
                    result.Add(instruction);
            }
            return result;
        }

    }
}
