/*
 * Copies the VWD method settings from a source read through IChemDataAccess into RapidControl
 * method resources. SetMethodSettings first reads device capabilities from the configuration
 * resources, then fills the "TimeTable" collection from the source signal timetable, then walks
 * the KeyValueMapping list. For each mapping it reads the source path and sets the Value of the
 * matching methodItemValueMap entry by reflection. The filled map is written to the method
 * resources in one step at the end. The capability fields set by GetConfigDetails are shared state
 * that the loop reads, so that call must come first, and Cleanup must be the last call on an
 * instance.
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
    /// Holds one CommonResourceManager, used for logging, time table entry lookup and resource
    /// writing. The capability fields below are refreshed on each SetMethodSettings call and read
    /// during its key loop.
    /// </summary>
    class VWDResourceManager
    {
        #region "Global Declarations"
        /// <summary>
        /// Created in the constructor and set to null by Cleanup, so no other member may run after
        /// Cleanup.
        /// </summary>
        CommonResourceManager mDataManager = null;
        private string strLog = string.Empty;
        private int numAnalogOutputsSupp;
        /// <summary>
        /// Set from Capabilities_IsPrepareModeSupported. When the configuration lacks that
        /// property, the field keeps its earlier value, which is false on a new instance, so every
        /// key containing "Prepare" is then skipped.
        /// </summary>
        bool isPrepareModeSupported;
        #endregion

        #region "Constructor"
        public VWDResourceManager()
        {
            TallalorVoyTrace.TraceMe.TR_SET_MODULE("MethodMigrator");
            TraceMe.Entry((int)EtraceID.MIGRATION_LAYER, "VWDResourceManager::VWDResourceManager");
            mDataManager = new CommonResourceManager();
            TraceMe.Exit((int)EtraceID.MIGRATION_LAYER, "VWDResourceManager::VWDResourceManager");
        }
        #endregion "Constructor"

        #region "Cleanup routine"
        /// <summary>
        /// Releases the logger's handle, then drops both references. After this call mDataManager
        /// is null, so SetMethodSettings or GetSignalTimeTable would fail on this instance.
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

        #region "Migration for RC-SM methods"

        /// <summary>
        /// Returns true whenever it completes. Any failure that is not skipped per key reaches the
        /// outer catch, where it is traced, logged and rethrown, so the caller sees a failure only
        /// as an exception.
        /// </summary>
        internal bool SetMethodSettings(IChemDataAccess icda, string moduleType, IRCResources configResources, IRCResources methodResources, Dictionary<string, IRCKeyValue> methodItemValueMap, List<KeyValueMapping> KeyVals)
        {
            TraceMe.Entry((int)EtraceID.MIGRATION_LAYER, "VWDResourceManager::SetMethodSettings");
            bool retStatus = false;

            string reqKey = string.Empty;
            string sKey = string.Empty;
            string sValue = string.Empty;
            Object oValue = null;

            try
            {
                // The mapping's Datatype strings are type names resolved in this assembly, and
                // each resolved type is compared with the key-value interfaces to choose a
                // conversion.
                Assembly asbly = Assembly.Load("RapidControlIF");

                // Must run before the loop, because the "Prepare" check reads
                // isPrepareModeSupported.
                GetConfigDetails(configResources);

                // Fills the "TimeTable" collection directly. Its own failures are traced and
                // swallowed, so the key loop still runs when the timetable cannot be read.
                GetSignalTimeTable(icda, methodItemValueMap);

                foreach (KeyValueMapping keyval in KeyVals)
                {
                    // Reset for every key, so a key skipped because of an unsupported capability
                    // does not affect the next one.
                    retStatus = true;
                    sKey = keyval.Key;
                    sValue = keyval.Value;
                    strLog = string.Format("Migrating {0}", sKey);

                    // The "TimeTable" mapping is skipped here because GetSignalTimeTable has
                    // already filled that collection.
                    if (sKey != "TimeTable")
                    {
                        try
                        {
                            oValue = icda.Get(sValue, "VARIANT", 0);
                        }
                        catch (COMException comExp)
                        {
                            TraceMe.TracePrint((int)EtraceID.MIGRATION_LAYER, "VWDResourceManager::SetMethodSettings", Properties.Resources.IDS_EXCEPTION + comExp.Message);
                            // Only a COM error whose message contains the absent-node resource
                            // text skips the key. Any other COM error aborts the whole migration
                            // through the outer catch.
                            if (comExp.Message.Contains(Properties.Resources.IDS_NDR_ABSENT))
                            {
                                strLog = string.Format(Properties.Resources.IDS_FAILED_MIGRATEPROPERTY, sKey, "VWD");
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
                            // targets are converted only just before the set, and other types pass
                            // the raw value through.
                            if (t1 == typeof(IRCKeyValueString))
                            {
                                oValue = icda.Get(sValue, "VARIANT", 0).ToString();
                            }
                            else if (t1 == typeof(IRCKeyValueInt))
                            {
                                oValue = Convert.ToInt32(icda.Get(sValue, "VARIANT", 0));
                            }

                            // For example, with Prepare mode unsupported, a key containing
                            // "Prepare" gets retStatus false and is not written; retStatus is set
                            // to true again for the next key.
                            if (sKey.Contains("Prepare"))
                            {
                                retStatus = isPrepareModeSupported;
                            }

                            if (retStatus)
                            {
                                switch (sKey)
                                {

                                    // Source value 0 becomes "Positive", and any other value, such
                                    // as 1, becomes "Negative".
                                    case "Polarity":
                                        if ((oValue.ToString()) == "0")
                                        {
                                            oValue = "Positive";
                                        }
                                        else
                                        {
                                            oValue = "Negative";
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
                                        if (t1 == typeof(IRCKeyValueBool))
                                        {
                                            oValue = Convert.ToBoolean(icda.Get(sValue, "VARIANT", 0));
                                        }

                                        // Sets the Value property of the map entry through the
                                        // resolved type. A key absent from methodItemValueMap
                                        // throws KeyNotFoundException, which skips only this key.
                                        t1.InvokeMember("Value", System.Reflection.BindingFlags.SetProperty, null, methodItemValueMap[sKey], new object[] { oValue });
                                    }
                                }
                            }
                            catch (MissingMethodException mmExp)
                            {
                                TraceMe.TracePrint((int)EtraceID.MIGRATION_LAYER, "VWDResourceManager::SetMethodSettings", Properties.Resources.IDS_EXCEPTION + mmExp.Message);
                            }
                            catch (KeyNotFoundException keyExp)
                            {
                                TraceMe.TracePrint((int)EtraceID.MIGRATION_LAYER, "VWDResourceManager::SetMethodSettings", Properties.Resources.IDS_EXCEPTION + keyExp.Message);
                                strLog = string.Format("Failed to migrate {0}, as the corresponding property does not exist for current device type.", sKey);
                                continue;
                            }
                            catch
                            {
                                // Any other failure while setting the value is ignored, and the
                                // next key is processed.
                                continue;
                            }
                        }
                    }
                }

                // Writes every entry in the map, including the timetable rows added earlier, to
                // the method resources in one call after all keys are handled.
                mDataManager.WriteResourceItems(methodResources, methodItemValueMap);
                retStatus = true;
            }
            catch (Exception exception)
            {
                TraceMe.TracePrint((int)EtraceID.MIGRATION_LAYER, "VWDResourceManager::SetMethodSettings", Properties.Resources.IDS_EXCEPTION + exception.Message);
                retStatus = false;
                strLog = Properties.Resources.IDS_EXCEPTION + " " + exception.Message;
                // The message goes to both the trace and the log before the exception is rethrown
                // to the caller.
                mDataManager.mLogger.WriteLog(strLog);
                throw;
            }
            finally
            {
                if (icda != null)
                {
                    icda = null;
                }

                TraceMe.Exit((int)EtraceID.MIGRATION_LAYER, "VWDResourceManager::SetMethodSettings");
            }

            return retStatus;
        }

        //Signal timetable migration
        private void GetSignalTimeTable(IChemDataAccess icda, Dictionary<string, IRCKeyValue> methodItemValueMap)
        {
            // Reads the source signal timetable row by row and appends Balance, Signal and Scan
            // entries to the "TimeTable" collection in methodItemValueMap.
            TraceMe.Entry((int)EtraceID.MIGRATION_LAYER, "VWDResourceManager::GetSignalTimeTable");

            try
            {
                int numTableRows = 0;
                double inTime = 0;
                double wavelength = 0;
                double balance = 0;
                double from = 0;
                double to = 0;
                double step = 0;
                string resourceItemKey = "TimeTable";
                // A missing "TimeTable" key throws KeyNotFoundException, which the catch below
                // traces. A non-collection entry gives null here and fails at the first
                // AddNewEntry.
                IRCKeyValueCollection signalTimeTable = (methodItemValueMap[resourceItemKey] as IRCKeyValueCollection);

                // A row count of zero or less adds nothing. Source rows are numbered from 1, so
                // the loop runs for j = 1 through numTableRows.
                numTableRows = Convert.ToInt32(icda.Get("reg[setpoint].obj[1].ndr[SignalTimetable].tabhdr[NumberOfRows]", "VARIANT", 0));
                if (numTableRows > 0)
                {
                    string reqKey = string.Empty;
                    Object oValue = null;

                    for (int j = 1; j <= numTableRows; j++)
                    {
                        inTime = 0;
                        wavelength = 0;
                        balance = 0;
                        from = 0;
                        to = 0;
                        step = 0;

                        // Each row adds a Balance entry and a Signal entry that share the row's
                        // Time. For example, a row with Time 1.5, Wavelength 254 and Balance 0
                        // yields Balance {Time 1.5, Balance 0} and Signal {Time 1.5, Wavelength
                        // 254}.
                        IRCKeyValueCollection scan = (IRCKeyValueCollection)signalTimeTable.AddNewEntry("Balance");
                        Dictionary<string, IRCKeyValue> cdataBalance = mDataManager.GetTimeTableElementEntries(scan);

                        IRCKeyValueCollection wlengths = (IRCKeyValueCollection)signalTimeTable.AddNewEntry("Signal");
                        Dictionary<string, IRCKeyValue> cdataWavelength = mDataManager.GetTimeTableElementEntries(wlengths);

                        // If a read of Time, Wavelength or Balance fails, the entries just added
                        // are left without values, and the outer catch stops all remaining rows.
                        reqKey = "reg[setpoint].obj[1].ndr[SignalTimetable].tabcell[" + j + ",Time]";
                        oValue = icda.Get(reqKey, "VARIANT", 0);
                        inTime = Convert.ToDouble(oValue);

                        reqKey = "reg[setpoint].obj[1].ndr[SignalTimetable].tabcell[" + j + ",Wavelength]";
                        oValue = icda.Get(reqKey, "VARIANT", 0);
                        wavelength = Convert.ToDouble(oValue);

                        reqKey = "reg[setpoint].obj[1].ndr[SignalTimetable].tabcell[" + j + ",Balance]";
                        oValue = icda.Get(reqKey, "VARIANT", 0);
                        balance = Convert.ToDouble(oValue);

                        // A null lookup result leaves the added entry in the table without these
                        // values set.
                        if (cdataBalance != null)
                        {
                            ((IRCKeyValueDouble)cdataBalance["Time"]).Value = inTime;
                            ((IRCKeyValueDouble)cdataBalance["Balance"]).Value = balance;
                        }

                        if (cdataWavelength != null)
                        {
                            ((IRCKeyValueDouble)cdataWavelength["Time"]).Value = inTime;
                            ((IRCKeyValueDouble)cdataWavelength["Wavelength"]).Value = wavelength;
                        }

                        // Failures reading From, To or Step are swallowed per row, so the next row
                        // still runs. The Scan entry added before the reads stays in the table.
                        try
                        {
                            IRCKeyValueCollection scans = (IRCKeyValueCollection)signalTimeTable.AddNewEntry("Scan");
                            Dictionary<string, IRCKeyValue> cdataScan = mDataManager.GetTimeTableElementEntries(scans);

                            reqKey = "reg[setpoint].obj[1].ndr[SignalTimetable].tabcell[" + j + ",From]";
                            oValue = icda.Get(reqKey, "VARIANT", 0);
                            from = Convert.ToDouble(oValue);

                            reqKey = "reg[setpoint].obj[1].ndr[SignalTimetable].tabcell[" + j + ",To]";
                            oValue = icda.Get(reqKey, "VARIANT", 0);
                            to = Convert.ToDouble(oValue);

                            reqKey = "reg[setpoint].obj[1].ndr[SignalTimetable].tabcell[" + j + ",Step]";
                            oValue = icda.Get(reqKey, "VARIANT", 0);
                            step = Convert.ToDouble(oValue);                           

                            if (cdataScan != null)
                            {
                                ((IRCKeyValueDouble)cdataScan["Time"]).Value = inTime;
                                ((IRCKeyValueDouble)cdataScan["From"]).Value = from;
                                ((IRCKeyValueDouble)cdataScan["To"]).Value = to;
                                ((IRCKeyValueDouble)cdataScan["Step"]).Value = step;                             
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // The failure is only traced and recorded in strLog, not rethrown, so
                // SetMethodSettings goes on with the key loop.
                TraceMe.TracePrint((int)EtraceID.MIGRATION_LAYER, "VWDResourceManager::GetSignalTimeTable", "Exception while migrating Signals timetable:- " + exception.Message);
                strLog = "Failed to migrate Signals timetable.";
            }
            finally
            {
                if (icda != null)
                {
                    icda = null;
                }

                TraceMe.Exit((int)EtraceID.MIGRATION_LAYER, "VWDResourceManager::GetSignalTimeTable");
            }
        }

        //Reads the configuration resources to get the device capabilities
        private void GetConfigDetails(IRCResources configResources)
        {
            TraceMe.Entry((int)EtraceID.MIGRATION_LAYER, "VWDResourceManager::GetConfigDetails");

            IRCKeyValue resourcePropKeyVal = null;

            try
            {
                // A missing property returns null and leaves the matching field at its previous
                // value.
                configResources.GetResourceProperty("Capabilities_NumberOfAnalogOutputsSupported", out resourcePropKeyVal);

                if (resourcePropKeyVal != null)
                {
                    this.numAnalogOutputsSupp = (resourcePropKeyVal as IRCKeyValueInt).Value;
                }

                configResources.GetResourceProperty("Capabilities_IsPrepareModeSupported", out resourcePropKeyVal);

                if (resourcePropKeyVal != null)
                {
                    this.isPrepareModeSupported = (resourcePropKeyVal as IRCKeyValueBool).Value;
                }
            }
            catch (Exception exception)
            {
                TraceMe.TracePrint((int)EtraceID.MIGRATION_LAYER, "VWDResourceManager::GetConfigDetails", Properties.Resources.IDS_EXCEPTION + exception.Message);
                // Rethrown so that SetMethodSettings aborts, logging the failure, before its key
                // loop starts.
                throw;
            }
            finally
            {
                resourcePropKeyVal = null;
                TraceMe.Exit((int)EtraceID.MIGRATION_LAYER, "VWDResourceManager::GetConfigDetails");
            }
        }
        #endregion "Migration for RC-SM methods"
    }
}
