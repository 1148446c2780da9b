/*
 * Copies a valve module's method settings from a source read through IChemDataAccess into
 * RapidControl method resources. SetMethodSettings first fills the "TimeTable" collection from the
 * source setpoint timetable, then reads the configured position count. It then walks the
 * KeyValueMapping list, converting each source value and setting it on the matching
 * methodItemValueMap entry by reflection. Keys for positions beyond the configured count are not
 * written, and Position_Number depends on the Position_SwitchMode value already in the map. The
 * filled map is written to the method resources in one call at the end, and Cleanup must be the
 * last call on an instance.
 */
using System;
using HpChemIfc;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.CybeVo
{
    /// <summary>
    /// Keeps one CommonResourceManager for logging, time table entry lookup and resource writing.
    /// It also holds the position count, which GetConfigDetails refreshes before each key loop.
    /// </summary>
    class ValveResourceManager
    {
        #region "Global Declarations"
        CommonResourceManager mDataManager = null;
        private string strLog = string.Empty;
        /// <summary>
        /// Stays 0 on a new instance when the configuration has no NumberOfPositions property, so
        /// every key containing Position2 through Position12 is then skipped.
        /// </summary>
        private int mMaxPositions;
        #endregion

        #region "Constructor"
        public ValveResourceManager()
        {
            TallalorVoyTrace.TraceMe.TR_SET_MODULE("MethodMigrator");
            TraceMe.Entry((int)EtraceID.MIGRATION_LAYER, "ValveResourceManager::ValveResourceManager");
            mDataManager = new CommonResourceManager();
            TraceMe.Exit((int)EtraceID.MIGRATION_LAYER, "ValveResourceManager::ValveResourceManager");
        }
        #endregion "Constructor"

        #region "Cleanup routine"
        /// <summary>
        /// Releases the logger's handle, then drops both references. After this call mDataManager
        /// is null, so no other member can run on this instance.
        /// </summary>
        internal void Cleanup()
        {
            if (mDataManager.mLogger != null)
            {
                mDataManager.mLogger.ReleaseLogHandler();
            }

            mDataManager.mLogger = null;

            mDataManager = null;
        }
        #endregion "Cleanup routine"

        #region "Migration to RC-SM methods"

        /// <summary>
        /// Returns true whenever it finishes. Timetable, configuration and unexpected COM failures
        /// are traced, logged and rethrown, so the caller sees a failure only as an exception.
        /// </summary>
        internal bool SetMethodSettings(IChemDataAccess icda, string moduleType, IRCResources configResources, IRCResources methodResources, Dictionary<string, IRCKeyValue> methodItemValueMap, List<KeyValueMapping> KeyVals)
        {
            TraceMe.Entry((int)EtraceID.MIGRATION_LAYER, "ValveResourceManager::SetValveMethodSettings");
            bool retStatus = false;

            string reqKey = string.Empty;
            string sKey = string.Empty;
            string sValue = string.Empty;
            Object oValue = null;
            IRCKeyValue posMode = null;

            try
            {
                // Datatype names in the mapping are resolved in this assembly and compared with
                // the key-value interfaces to pick a conversion.
                Assembly asbly = Assembly.Load("RapidControlIF");

                // A timetable failure is rethrown here, so it aborts the migration before any key
                // is migrated.
                GetPositionTimeTable(icda, methodItemValueMap);

                // Reads the configured number of valve positions before any position key is checked.
                GetConfigDetails(configResources);

                foreach (KeyValueMapping keyval in KeyVals)
                {
                    // Reset for each key, so a skipped position key does not block later keys.
                    retStatus = true;

                    sKey = keyval.Key;
                    sValue = keyval.Value;

                    strLog = string.Format("Migrating {0}", sKey);

                    // "TimeTable" is filled by GetPositionTimeTable, so its mapping is skipped
                    // here.
                    if (sKey != "TimeTable")
                    {
                        try
                        {
                            oValue = icda.Get(sValue, "VARIANT", 0);
                        }
                        catch (COMException comExp)
                        {
                            TraceMe.TracePrint((int)EtraceID.MIGRATION_LAYER, "ValveResourceManager::SetValveMethodSettings", Properties.Resources.IDS_EXCEPTION + comExp.Message);
                            // Only a COM error whose message contains the absent-node resource
                            // text skips this key. Any other COM error ends the migration through
                            // the outer catch.
                            if (comExp.Message.Contains(Properties.Resources.IDS_NDR_ABSENT))
                            {
                                strLog = string.Format(Properties.Resources.IDS_FAILED_MIGRATEPROPERTY, sKey, "Valve");
                                continue;
                            }
                            else
                            {
                                throw;
                            }
                        }

                        // A null source value leaves the target entry unchanged.
                        if (oValue != null)
                        {
                            Type t1 = asbly.GetType(keyval.Datatype);

                            // String and int targets read the source again and convert it. Bool
                            // targets are converted later, and other types pass the raw value
                            // through.
                            if (t1 == typeof(IRCKeyValueString))
                            {
                                oValue = icda.Get(sValue, "VARIANT", 0).ToString();
                            }
                            else if (t1 == typeof(IRCKeyValueInt))
                            {
                                oValue = Convert.ToInt32(icda.Get(sValue, "VARIANT", 0));
                            }

                            // A position key beyond the configured position count is left out.
                            // mMaxPositions is set by GetConfigDetails, which is called before
                            // the loop. For example, a key containing "Position10"
                            // also contains "Position1", but no branch tests Position1, so it
                            // still reaches the Position10 check. "Position11" and "Position12"
                            // behave the same way.
                            if (sKey.Contains("Position2"))
                            {
                                // For example, with mMaxPositions 4, a key containing "Position5"
                                // sets retStatus false and is not written, while a "Position4" key
                                // passes.
                                if (this.mMaxPositions < 2)
                                {
                                    retStatus = false;
                                }
                            }
                            else if (sKey.Contains("Position3"))
                            {
                                if (this.mMaxPositions < 3)
                                {
                                    retStatus = false;
                                }
                            }
                            else if (sKey.Contains("Position4"))
                            {
                                if (this.mMaxPositions < 4)
                                {
                                    retStatus = false;
                                }
                            }
                            else if (sKey.Contains("Position5"))
                            {
                                if (this.mMaxPositions < 5)
                                {
                                    retStatus = false;
                                }
                            }
                            else if (sKey.Contains("Position6"))
                            {
                                if (this.mMaxPositions < 6)
                                {
                                    retStatus = false;
                                }
                            }
                            else if (sKey.Contains("Position7"))
                            {
                                if (this.mMaxPositions < 7)
                                {
                                    retStatus = false;
                                }
                            }
                            else if (sKey.Contains("Position8"))
                            {
                                if (this.mMaxPositions < 8)
                                {
                                    retStatus = false;
                                }
                            }
                            else if (sKey.Contains("Position9"))
                            {
                                if (this.mMaxPositions < 9)
                                {
                                    retStatus = false;
                                }
                            }
                            else if (sKey.Contains("Position10"))
                            {
                                if (this.mMaxPositions < 10)
                                {
                                    retStatus = false;
                                }
                            }
                            else if (sKey.Contains("Position11"))
                            {
                                if (this.mMaxPositions < 11)
                                {
                                    retStatus = false;
                                }
                            }
                            else if (sKey.Contains("Position12"))
                            {
                                if (this.mMaxPositions < 12)
                                {
                                    retStatus = false;
                                }
                            }
                            // When retStatus is false, both the value rewrites below and the final
                            // set are skipped, but the loop still goes on to the next key.
                            if (retStatus)
                            {
                                switch (sKey)
                                {

                                    case "Position_SwitchMode":
                                        // Source value 0 becomes "DontChange", and any other
                                        // value, such as 2, becomes "Set".
                                        if ((oValue.ToString()) == "0")
                                        {
                                            oValue = "DontChange";
                                        }
                                        else
                                        {
                                            oValue = "Set";
                                        }
                                        break;
                                    case "Position_Number":
                                        {
                                            // Reads the entry as it stands in the map, so the
                                            // result depends on order. If Position_SwitchMode
                                            // comes earlier in KeyVals, its migrated value is
                                            // seen; otherwise the map's prior value is used. When
                                            // that value is "DontChange", the position number is
                                            // not written.
                                            methodItemValueMap.TryGetValue("Position_SwitchMode", out posMode);
                                            if (posMode != null)
                                            {
                                                if ((posMode as IRCKeyValueString).Value == "DontChange")
                                                {
                                                    retStatus = false;
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                            
                            try
                            {
                                t1.GetProperties(System.Reflection.BindingFlags.SetProperty);

                                if (retStatus)
                                {
                                    if (oValue != null)
                                    {
                                        // Bool targets are converted only here, after all skip
                                        // checks have passed.
                                        if (t1 == typeof(IRCKeyValueBool))
                                        {
                                            oValue = Convert.ToBoolean(icda.Get(sValue, "VARIANT", 0));
                                        }

                                        // Sets Value on the map entry through the resolved type. A
                                        // key missing from methodItemValueMap raises
                                        // KeyNotFoundException, and only that key is skipped.
                                        t1.InvokeMember("Value", System.Reflection.BindingFlags.SetProperty, null, methodItemValueMap[sKey], new object[] { oValue });
                                    }
                                }
                            }
                            catch (MissingMethodException mmExp)
                            {
                                TraceMe.TracePrint((int)EtraceID.MIGRATION_LAYER, "ValveResourceManager::SetValveMethodSettings", Properties.Resources.IDS_EXCEPTION + mmExp.Message);
                            }
                            catch (KeyNotFoundException keyExp)
                            {
                                TraceMe.TracePrint((int)EtraceID.MIGRATION_LAYER, "ValveResourceManager::SetValveMethodSettings", Properties.Resources.IDS_EXCEPTION + keyExp.Message);
                                strLog = string.Format("Failed to migrate {0}, as the corresponding property does not exist for current device type.", sKey);
                                continue;
                            }
                            catch
                            {
                                // Any other failure while setting is ignored, and the loop moves
                                // to the next key.
                                continue;
                            }
                        }
                    }
                }

                // Commits all entries, including the position timetable rows added first, to the
                // method resources.
                mDataManager.WriteResourceItems(methodResources, methodItemValueMap);
                retStatus = true;
            }
            catch (Exception exception)
            {
                TraceMe.TracePrint((int)EtraceID.MIGRATION_LAYER, "ValveResourceManager::SetValveMethodSettings", Properties.Resources.IDS_EXCEPTION + exception.Message);
                retStatus = false;
                strLog = Properties.Resources.IDS_EXCEPTION + " " + exception.Message;
                // Traced and logged before the exception is rethrown to the caller.
                mDataManager.mLogger.WriteLog(strLog);
                throw;
            }
            finally
            {
                if (icda != null)
                {
                    icda = null;
                }

                TraceMe.Exit((int)EtraceID.MIGRATION_LAYER, "ValveResourceManager::SetValveMethodSettings");
            }

            return retStatus;
        }

        //Position Time Table migration
        private void GetPositionTimeTable(IChemDataAccess icda, Dictionary<string, IRCKeyValue> methodItemValueMap)
        {
            // Appends one TimeTable_Position entry per source setpoint timetable row. Each entry
            // holds the row's time, a switch mode and, for a plain set, the position.
            TraceMe.Entry((int)EtraceID.MIGRATION_LAYER, "ValveResourceManager::GetPositionTimeTable");

            try
            {
                int numTableRows = 0;
                int position = 0;
                string resourceItemKey = "TimeTable";
                string switchMode = string.Empty;
                // A missing "TimeTable" key throws here. A non-collection entry gives null and
                // fails at the first AddNewEntry. The catch below rethrows both failures.
                IRCKeyValueCollection positiontimeTable = (methodItemValueMap[resourceItemKey] as IRCKeyValueCollection);

                double inTime;

                // A row count of zero or less adds nothing. Otherwise rows are read from 1 through
                // numTableRows.
                numTableRows = Convert.ToInt32(icda.Get("reg[setpoint].obj[1].ndr[SetpointTimetable].tabhdr[NumberOfRows]", "VARIANT", 0));
                if (numTableRows > 0)
                {
                    string reqKey = string.Empty;
                    Object oValue = null;

                    for (int j = 1; j <= numTableRows; j++)
                    {
                        inTime = 0;
                        position = 0;
                        switchMode = string.Empty;

                        // The entry is added before its cells are read, so a failed read leaves it
                        // in the collection, and the rethrow stops all later rows.
                        IRCKeyValueCollection ptt = (IRCKeyValueCollection)positiontimeTable.AddNewEntry("TimeTable_Position");
                        Dictionary<string, IRCKeyValue> cdataPositionPTT = mDataManager.GetTimeTableElementEntries(ptt);

                        reqKey = "reg[setpoint].obj[1].ndr[SetpointTimetable].tabcell[" + j + ",Time]";
                        oValue = icda.Get(reqKey, "VARIANT", 0);
                        inTime = Convert.ToDouble(oValue);

                        reqKey = "reg[setpoint].obj[1].ndr[SetpointTimetable].tabcell[" + j + ",Position]";
                        oValue = icda.Get(reqKey, "VARIANT", 0);
                        position = Convert.ToInt32(oValue);

                        // Position -11 maps to "Increase", -12 maps to "Decrease", and any other
                        // value maps to "Set".
                        if (position == -11)
                        {
                            switchMode = "Increase";
                        }
                        else if (position == -12)
                        {
                            switchMode = "Decrease";
                        }
                        else
                        {
                            switchMode = "Set";
                        }

                        if (cdataPositionPTT != null)
                        {
                            ((IRCKeyValueDouble)cdataPositionPTT["Time"]).Value = inTime;
                            ((IRCKeyValueString)cdataPositionPTT["PositionSwitchMode"]).Value = switchMode;
                            // Only a "Set" row with a position of 0 or more gets a Position value.
                            // For example, position 3 gives {Time, "Set", 3}, position -11 gives
                            // {Time, "Increase"} with no Position, and position -1 gives "Set"
                            // with no Position.
                            if (switchMode == "Set")
                            {
                                if (position >= 0)
                                {
                                    ((IRCKeyValueInt)cdataPositionPTT["Position"]).Value = position;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                TraceMe.TracePrint((int)EtraceID.MIGRATION_LAYER, "ValveResourceManager::GetPositionTimeTable", "Exception while migrating Position timetable:- " + exception.Message);
                strLog = "Failed to migrate Position timetable.";
                // Rethrown so that SetMethodSettings logs the failure and aborts.
                throw;
            }
            finally
            {
                if (icda != null)
                {
                    icda = null;
                }

                TraceMe.Exit((int)EtraceID.MIGRATION_LAYER, "ValveResourceManager::GetPositionTimeTable");
            }
        }

        //Reads the configuration resources to get the number of valve positions
        private void GetConfigDetails(IRCResources configResources)
        {
            TraceMe.Entry((int)EtraceID.MIGRATION_LAYER, "ValveResourceManager::GetConfigDetails");

            IRCKeyValue resourcePropKeyVal = null;

            try
            {
                // A missing property leaves mMaxPositions at its previous value.
                configResources.GetResourceProperty("NumberOfPositions", out resourcePropKeyVal);

                if (resourcePropKeyVal != null)
                {
                    this.mMaxPositions = (resourcePropKeyVal as IRCKeyValueInt).Value;
                }                
            }
            catch (Exception exception)
            {
                TraceMe.TracePrint((int)EtraceID.MIGRATION_LAYER, "ValveResourceManager::GetConfigDetails", Properties.Resources.IDS_EXCEPTION + exception.Message);
                // Rethrown so that the migration stops before the key loop.
                throw;
            }
            finally
            {
                resourcePropKeyVal = null;
                TraceMe.Exit((int)EtraceID.MIGRATION_LAYER, "ValveResourceManager::GetConfigDetails");
            }
        }
        #endregion "Migration to RC-SM methods"
    }
}
