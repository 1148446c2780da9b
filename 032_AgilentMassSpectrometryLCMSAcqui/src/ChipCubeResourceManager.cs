/*
 * Migrates one Chip Cube method from values read through IChemDataAccess into RapidControl
 * key-value items. SetMethodSettings first fills the method's TimeTable collection through
 * GetPositionTimeTable. It then walks the KeyValueMapping list, reading each mapping's Value path
 * from icda, converting the result to the type named by its Datatype, and setting it by reflection
 * on the entry with the same key in methodItemValueMap. The filled map is then written back to
 * methodResources through the shared CommonResourceManager. Cleanup must come last, because it
 * nulls mDataManager and every migration step relies on it.
 */
using HpChemIfc;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.MassSpectrometry.LCMSAcquisition.ObdeVex;
using System.Collections.Generic;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.CybeVo
{
    /// <summary>
    /// This class is used to migrate the Chip Cube method parameters 
    /// from 5000 to 6000 format.
    /// </summary>
    class ChipCubeResourceManager
    {
        /// <summary>
        /// Shared helper that creates timetable entry maps, writes the resource items and holds the
        /// logger. It is created in the constructor and dropped by Cleanup.
        /// </summary>
        CommonResourceManager mDataManager;
        /// <summary>
        /// Position count read from the config resource "NumberOfPositions" by GetConfigDetails; it
        /// stays 0 until that read succeeds.
        /// </summary>
        private int mMaxPositions;
        /// <summary>
        /// Latest progress or failure message, overwritten at each step; it reaches the logger only
        /// in SetMethodSettings' outer catch.
        /// </summary>
        private string strLog = string.Empty;
        public ChipCubeResourceManager()
        {
            // Sets the trace module before the entry trace so that this object's trace lines are
            // tagged with the migrator module.
            TraceMe.TR_SET_MODULE("MethodMigrator");
            TraceMe.Entry(3, "ChipCubeResourceManager::ChipCubeResourceManager");
            mDataManager = new CommonResourceManager();
            TraceMe.Exit(3, "ChipCubeResourceManager::ChipCubeResourceManager");
        }

        /// <summary>
        /// This function performs the cleanup of all class variables.
        /// </summary>
        /// 
        internal void Cleanup()
        {
            // The log handler is released only when a logger exists. Both references are nulled in
            // any case, so a later call that reaches mDataManager throws NullReferenceException.
            if (mDataManager.mLogger != null)
            {
                mDataManager.mLogger.ReleaseLogHandler();
            }
            mDataManager.mLogger = null;
            mDataManager = null;
        }

        /// <summary>
        /// This function is used to Migrate Method Parameters specific to Chip Cube module,
        /// from 5000 to 6000 format
        /// </summary>
        internal bool SetMethodSettings(IChemDataAccess icda, string moduleType, IRCResources configResources,
            IRCResources methodResources, Dictionary<string, IRCKeyValue> methodItemValueMap, List<KeyValueMapping> KeyVals)
        {
            TraceMe.Entry(3, "ChipCubeResourceManager::SetMethodSettings");

            bool bStatus = false;

            string _deviceName = string.Empty;
            string strKey = string.Empty;
            string strValue = string.Empty;
            object compVal = null;

            try
            {
                //To create a new instance of Type class using reflection  
                Assembly assembly = Assembly.Load("RapidControlIF");

                // The RapidControlIF assembly loaded just above supplies the key-value types that
                // each mapping's Datatype names. The timetable is migrated before the scalar keys,
                // and a failure there leaves through the outer catch, so no scalar key is migrated
                // and nothing is written.
                GetPositionTimeTable(icda, methodItemValueMap);
                foreach (KeyValueMapping keyval in KeyVals)
                {
                    // Reset for each mapping, so the write gate below starts open for every key.
                    bStatus = true;
                    strKey = keyval.Key;
                    strValue = keyval.Value;
                    strLog = string.Format("Migrating {0}", strKey);
                    // The "TimeTable" mapping is skipped because GetPositionTimeTable has already
                    // filled that collection row by row.
                    if (strKey != "TimeTable")
                    {
                        try
                        {
                            // Reads the raw source value as a VARIANT from the path stored in the
                            // mapping's Value.
                            compVal = icda.Get(strValue, "VARIANT", 0);
                        }
                        catch (COMException exp)
                        {
                            TraceMe.TraceException(3, "ChipCubeResourceManager::SetMethodSettings", exp.ToString());
                            // A COM error whose message contains the IDS_NDR_ABSENT text means the
                            // source item does not exist in this method. Only that key is skipped,
                            // and its target item keeps whatever value it already had. Any other
                            // COM error propagates and aborts the whole migration.
                            if (exp.Message.Contains(Properties.Resources.IDS_NDR_ABSENT))
                            {
                                strLog = string.Format(Properties.Resources.IDS_FAILED_MIGRATEPROPERTY, strKey, "ChipCube");
                                continue;
                            }
                            else
                            {
                                throw;
                            }
                        }

                        // A null read leaves the target item untouched.
                        if (compVal != null)
                        {
                            // If Datatype names no type in RapidControlIF, type is null and both
                            // comparisons below fail. The first use of type inside the try then
                            // throws, the bare catch absorbs it, and the key is skipped.
                            Type type = assembly.GetType(keyval.Datatype);
                            if (type == typeof(IRCKeyValueString))
                            {
                                // String and int targets re-read the source and convert it. Other
                                // types keep the VARIANT exactly as it was first read.
                                compVal = icda.Get(strValue, "VARIANT", 0).ToString();
                            }
                            else if (type == typeof(IRCKeyValueInt))
                            {
                                compVal = Convert.ToInt32(icda.Get(strValue, "VARIANT", 0));
                            }
                            try
                            {
                                PropertyInfo[] properties = type.GetProperties(BindingFlags.SetProperty);
                                if (bStatus)
                                {
                                    if (compVal != null)
                                    {
                                        // Convert.ToBoolean turns a numeric VARIANT into false for
                                        // 0 and true for any other value.
                                        if (type == typeof(IRCKeyValueBool))
                                        {
                                            compVal = Convert.ToBoolean(compVal);
                                        }
                                        // Sets the item's Value property through reflection. A key
                                        // that is absent from the map throws KeyNotFoundException,
                                        // which is handled below.
                                        type.InvokeMember("Value", System.Reflection.BindingFlags.SetProperty, null, methodItemValueMap[strKey], new object[] { compVal });
                                    }
                                }
                            }
                            catch (MissingMethodException mExp)
                            {
                                // The resolved type has no settable Value member, so the key is
                                // traced and skipped.
                                TraceMe.TraceException(3, "ChipCubeResourceManager::SetMethodSettings", mExp.ToString());
                            }
                            catch (KeyNotFoundException keyEx)
                            {
                                TraceMe.TracePrint(3, "ChipCubeResourceManager::SetMethodSettings", keyEx.ToString());
                                // A mapping key with no entry in the map means the current device
                                // type lacks that property, so only the message is recorded.
                                strLog = string.Format("Failed to migrate {0}, as the corresponding property does not exist for current device type.", strKey);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                // Writes every item in the map in one call, including the timetable entries added
                // by GetPositionTimeTable.
                mDataManager.WriteResourceItems(methodResources, methodItemValueMap);
                // Reaching this line means every mapping was migrated or skipped, so the result is
                // true. Failures leave through the rethrow below, never as a false return.
                bStatus = true;
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(3, "ChipCubeResourceManager::SetMethodSettings", exp.ToString());
                bStatus = false;
                strLog = Properties.Resources.IDS_EXCEPTION + " " + exp.Message;
                // Writing to the log requires mDataManager and its logger to be live, so Cleanup
                // must not have run yet.
                mDataManager.mLogger.WriteLog(strLog);
                throw;
            }
            finally
            {
                // Clearing the parameter affects only this method's copy of the reference; the
                // caller's object is untouched.
                if (icda != null)
                    icda = null;

                TraceMe.Exit(3, "ChipCubeResourceManager::SetMethodSettings");
            }
            return bStatus;
        }

        /// <summary>
        /// This function is used to get the position timetable.Make entries AND populate RC datastructure.
        /// </summary>
        private void GetPositionTimeTable(IChemDataAccess icda, Dictionary<string, IRCKeyValue> methodItemValueMap)
        {
            TraceMe.Entry(3, "ChipCubeResourceManager::GetPositionTimeTable");
            try
            {
                int numRows = 0;
                double outerValvePos;
                double innerValvePos;
                double time;
                bool isMultiPos = false;
                const string uppertableName = "TimeTable";
                string strLog = string.Empty;

                // The map must contain a "TimeTable" entry. If it is missing, KeyNotFoundException
                // is rethrown below. If it is not a collection, pTimeTable is null and the first
                // AddNewEntry throws.
                IRCKeyValueCollection pTimeTable = methodItemValueMap[uppertableName] as IRCKeyValueCollection;

                try
                {
                    // More than one row in the outer valve table marks the device as
                    // multi-position, which adds outer valve entries below. Any failure in this
                    // read is ignored and leaves isMultiPos false.
                    numRows = Convert.ToInt32(icda.Get("reg[setpoint].obj[1].ndr[OuterValvePosTable].tabhdr[NumberOfRows]", "VARIANT", 0));
                    if (numRows > 1)
                    {
                        isMultiPos = true;
                    }
                }
                catch
                {
                }
                // numRows is reused for the setpoint timetable. Rows are 1-based, so the loop runs
                // from 1 to numRows; a count of 0 or less adds nothing.
                numRows = Convert.ToInt32(icda.Get("reg[setpoint].obj[1].ndr[SetpointTimetable].tabhdr[NumberOfRows]", "VARIANT", 0));
                if (numRows > 0)
                {
                    string strPositionTimeTable = string.Empty;
                    object compVal = null;

                    for (int cnt = 1; cnt <= numRows; cnt++)
                    {
                        time = 0;
                        innerValvePos = 0;
                        strLog = string.Empty;
                        compVal = 0;
                        strPositionTimeTable = "reg[setpoint].obj[1].ndr[SetpointTimetable].tabcell[" + cnt.ToString() + ",Time]";
                        compVal = icda.Get(strPositionTimeTable, "VARIANT", 0);
                        // A time that cannot be converted throws out of the loop; the exception is
                        // rethrown and SetMethodSettings aborts.
                        time = Convert.ToDouble(compVal);

                        strPositionTimeTable = "reg[setpoint].obj[1].ndr[SetpointTimetable].tabcell[" + cnt.ToString() + ",InnerValvePos]";
                        compVal = icda.Get(strPositionTimeTable, "VARIANT", 0);
                        try
                        {
                            // A value that cannot be cast becomes -1, which the check below treats
                            // as "no position".
                            innerValvePos = Convert.ToDouble(compVal);
                        }
                        catch (InvalidCastException)
                        {
                            innerValvePos = -1;
                        }
                        // Example: a row with Time 2.5 and InnerValvePos 3 adds one
                        // InnerValvePosition entry with those two values, while a position of -1
                        // or lower adds nothing. The target table can therefore hold fewer inner
                        // entries than there are source rows.
                        if (innerValvePos > -1)
                        {
                            // AddNewEntry adds the entry to the table even when
                            // GetTimeTableElementEntries returns null, in which case the entry
                            // keeps its default fields.
                            IRCKeyValueCollection innPosTmLineItemColl = (IRCKeyValueCollection)pTimeTable.AddNewEntry("InnerValvePosition");
                            Dictionary<string, IRCKeyValue> innPosTmLineItemMap = mDataManager.GetTimeTableElementEntries(innPosTmLineItemColl);
                            if (innPosTmLineItemMap != null)
                            {
                                ((IRCKeyValueDouble)innPosTmLineItemMap["Time"]).Value = time;
                                ((IRCKeyValueDouble)innPosTmLineItemMap["InnerValvePosition"]).Value = innerValvePos;
                            }
                        }

                        // Only multi-position devices migrate the outer valve column. It follows
                        // the same -1 rule and gets its own OuterValvePosition entry with the
                        // row's time.
                        if (isMultiPos)
                        {
                            strPositionTimeTable = "reg[setpoint].obj[1].ndr[SetpointTimetable].tabcell[" + cnt.ToString() + ",OuterValvePos]";
                            compVal = icda.Get(strPositionTimeTable, "VARIANT", 0);
                            try
                            {
                                outerValvePos = Convert.ToDouble(compVal);
                            }
                            catch (InvalidCastException)
                            {
                                outerValvePos = -1;
                            }
                            if (outerValvePos > -1)
                            {
                                IRCKeyValueCollection outPosTmLineItemColl = (IRCKeyValueCollection)pTimeTable.AddNewEntry("OuterValvePosition");
                                Dictionary<string, IRCKeyValue> outPosTmLineItemMap = mDataManager.GetTimeTableElementEntries(outPosTmLineItemColl);
                                if (outPosTmLineItemMap != null)
                                {
                                    ((IRCKeyValueDouble)outPosTmLineItemMap["Time"]).Value = time;
                                    ((IRCKeyValueDouble)outPosTmLineItemMap["OuterValvePosition"]).Value = outerValvePos;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(3, "ChipCubeResourceManager::GetPositionTimeTable", exp.ToString());
                strLog = "Failed to migrate Position timetable.";
                // Rethrown so that SetMethodSettings stops before any scalar key is migrated.
                throw;
            }
            finally
            {
                if (icda != null)
                    icda = null;

                TraceMe.Exit(3, "ChipCubeResourceManager::GetPositionTimeTable");
            }
        }
        /// <summary>
        /// This function is used to get the config details specific to Chip Cube.
        /// </summary>
        private void GetConfigDetails(IRCResources configResources)
        {
            TraceMe.Entry(3, "ChipCubeResourceManager::GetConfigDetails");
            IRCKeyValue keyVal;
            try
            {
                // A missing property leaves mMaxPositions unchanged. A value that is not an
                // IRCKeyValueInt makes the cast null, and the read throws; the exception is traced
                // and rethrown.
                configResources.GetResourceProperty("NumberOfPositions", out keyVal);
                if (keyVal != null)
                {
                    mMaxPositions = (keyVal as IRCKeyValueInt).Value;
                }
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(3, "ChipCubeResourceManager::GetConfigDetails", exp.ToString());
                throw;
            }
            finally
            {
                keyVal = null;
                TraceMe.Exit(3, "ChipCubeResourceManager::GetConfigDetails");
            }
        }
    }
}
