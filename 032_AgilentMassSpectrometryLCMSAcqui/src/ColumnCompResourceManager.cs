/*
 * Migrates one column compartment (TCC) method from values read through IChemDataAccess into
 * RapidControl key-value items. SetMethodSettings must read the device capabilities first through
 * GetConfigDetails, because the flags and zone count it stores decide which timetable entries
 * GetTempTimeTable adds and which scalar keys get written. It then walks the KeyValueMapping list
 * in order, reading each source value, translating mode and valve codes into target strings, and
 * setting the matching map item by reflection. Some keys are gated on values other items in the
 * map hold at that moment, so the order of the list matters. The filled map is written back
 * through the shared CommonResourceManager, whose logger Cleanup releases.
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
using Agilent.MassSpectrometry.LCMSAcquisition.CybeVo;

namespace Agilent.MassSpectrometry.LCMSAcquisition.CybeVo
{
    /// <summary>
    /// This class is used to migrate the Column Comp method parameters 
    /// from 5000 to 6000 format.
    /// </summary>
    class ColumnCompResourceManager
    {
        /// <summary>
        /// Shared helper that builds timetable entry maps and writes resource items. It is created
        /// in the constructor and nulled by Cleanup.
        /// </summary>
        CommonResourceManager mDataManager;
        /// <summary>
        /// The capability fields are filled by GetConfigDetails. Because they default to false and
        /// 0, a capability missing from the config counts as unsupported.
        /// </summary>
        bool isTempCorrectionSupp = false;
        bool isRemoteTempCtrlSupp = false;
        /// <summary>
        /// Gates whether the NotReadyLimit_Active keys of either zone are written.
        /// </summary>
        bool isNotReadyLimitSupp = false;
        /// <summary>
        /// Both this flag and the next must be true before the timetable gets ColumnSwitchingValve
        /// entries.
        /// </summary>
        bool isColumnSwitchingValveSupp = false;
        bool isColumnSwitchingValveInstalled = false;
        /// <summary>
        /// Number of temperature zones. A value of 2 or more enables the TemperatureControl2 keys
        /// and the second-zone timetable entries.
        /// </summary>
        private int NumTempControls = 0;
        /// <summary>
        /// Latest progress or failure message, overwritten at each step.
        /// </summary>
        private string strLog = string.Empty;

        public ColumnCompResourceManager()
        {
            TraceMe.TR_SET_MODULE("MethodMigrator");
            TraceMe.Entry(3, "ColumnCompResourceManager::ColumnCompResourceManager");
            mDataManager = new CommonResourceManager();
            TraceMe.Exit(3, "ColumnCompResourceManager::ColumnCompResourceManager");
        }

        /// <summary>
        /// This function performs the cleanup of all class variables.
        /// </summary>
        /// 
        internal void Cleanup()
        {
            // The log handler is released only when a logger exists. Both references are nulled
            // either way, so any later migration call that reaches mDataManager throws
            // NullReferenceException.
            if (mDataManager.mLogger != null)
            {
                mDataManager.mLogger.ReleaseLogHandler();
            }
            mDataManager.mLogger = null;
            mDataManager = null;
        }

        /// <summary>
        /// This function is used to Migrate Method Parameters specific toTCC module,
        /// from 5000 to 6000 format
        /// </summary>
        internal bool SetMethodSettings(IChemDataAccess icda, string moduleType, IRCResources configResources,
            IRCResources methodResources, Dictionary<string, IRCKeyValue> methodItemValueMap, List<KeyValueMapping> KeyVals)
        {
            TraceMe.Entry(3, "ColumnCompResourceManager::SetColumnCompMethodSettings");

            // Per-key write gate: true means the converted value is written to the map, false
            // means the item keeps its current value.
            bool bStatus = true;
            // Holds the NotReadyLimit_Active value read back from the map, so that a max deviation
            // is migrated only when its limit is active.
            bool bNotReady = false;

            string _deviceName = string.Empty;
            string strTempControl = string.Empty;
            string strKey = string.Empty;
            string strValue = string.Empty;
            object compVal = null;
            IRCKeyValue pKeyValue = null;

            try
            {
                //To create a new instance of Type class using reflection  
                System.Reflection.Assembly assembly = System.Reflection.Assembly.Load("RapidControlIF");

                // The order is required: GetTempTimeTable reads NumTempControls and the valve
                // flags that GetConfigDetails sets. A config failure is rethrown and aborts the
                // method before the timetable is touched.
                GetConfigDetails(configResources);
                GetTempTimeTable(icda, methodItemValueMap);

                foreach (KeyValueMapping keyval in KeyVals)
                {
                    // Reset for each mapping so that a gate closed by the previous key does not
                    // carry over.
                    bStatus = true;
                    strKey = keyval.Key;
                    strValue = keyval.Value;
                    strLog = string.Format("Migrating {0}", strKey);
                    // The "TimeTable" mapping is skipped because GetTempTimeTable has already
                    // filled that collection.
                    if (strKey != "TimeTable")
                    {
                        try
                        {
                            compVal = icda.Get(strValue, "VARIANT", 0);
                        }
                        catch (System.Runtime.InteropServices.COMException exp)
                        {
                            TraceMe.TracePrint(3, "", Properties.Resources.IDS_EXCEPTION + exp.Message);
                            // A COM error containing the IDS_NDR_ABSENT text means the source item
                            // does not exist, so only this key is skipped. Any other COM error
                            // propagates and aborts the migration.
                            if (exp.Message.Contains(Properties.Resources.IDS_NDR_ABSENT))
                            {
                                strLog = string.Format(Properties.Resources.IDS_FAILED_MIGRATEPROPERTY, strKey, "TCC");
                                continue;
                            }
                            else
                            {
                                throw;
                            }
                        }

                        if (compVal != null)
                        {
                            // If Datatype names no type in RapidControlIF, type is null. The first
                            // use of type inside the try below then throws into the bare catch,
                            // and the key is skipped.
                            Type type = assembly.GetType(keyval.Datatype);

                            // String and int targets re-read the source and convert it. Other
                            // types keep the VARIANT as first read.
                            if (type == typeof(IRCKeyValueString))
                            {
                                compVal = icda.Get(strValue, "VARIANT", 0).ToString();
                            }
                            else if (type == typeof(IRCKeyValueInt))
                            {
                                compVal = Convert.ToInt32(icda.Get(strValue, "VARIANT", 0));
                            }
                            if (bStatus)
                            {
                                // Each case either replaces the raw value with the string the
                                // target expects or closes the gate so the item is left as it is.
                                // Keys not listed fall to the default case and are written as
                                // read.
                                switch (strKey)
                                {
                                    case "ColumnSwitchingValve_Position":
                                        // Maps the stored valve code to a target position name.
                                        // Bypass becomes "NextAfterRun", and any code that is not
                                        // listed falls back to "DontChange".
                                        switch (Convert.ToInt32(compVal))
                                        {
                                            case (int)Constants.ColumnCompETCPosition.Bypass:
                                                compVal = "NextAfterRun";
                                                break;
                                            case (int)Constants.ColumnCompETCPosition.DontChange:
                                                compVal = "DontChange";
                                                break;
                                            case (int)Constants.ColumnCompETCPosition.Position1:
                                                compVal = "Position1";
                                                break;
                                            case (int)Constants.ColumnCompETCPosition.Position2:
                                                compVal = "Position2";
                                                break;
                                            default:
                                                compVal = "DontChange";
                                                break;
                                        }
                                        break;

                                    case "TemperatureControl_Mode":
                                        // A negative raw mode means the zone is not controlled.
                                        // For example, -1 gives "NotControlled", while 0 or any
                                        // higher value gives "Set".
                                        int iTemp = Convert.ToInt32(compVal);
                                        if (iTemp < 0)
                                        {
                                            compVal = "NotControlled";
                                        }
                                        else
                                        {
                                            compVal = "Set";
                                        }
                                        break;

                                    case "TemperatureControl_Temperature":
                                        // The temperature is written only when the map's
                                        // TemperatureControl_Mode item currently reads "Set",
                                        // compared without regard to case, so that mapping must
                                        // come earlier in the list. That item must be a string
                                        // item; any other type makes the cast null and the read
                                        // throws, aborting the migration.
                                        methodItemValueMap.TryGetValue("TemperatureControl_Mode", out pKeyValue);
                                        if (pKeyValue != null)
                                        {
                                            strTempControl = (pKeyValue as IRCKeyValueString).Value;
                                            if (string.Compare(strTempControl, "Set", true) != 0)
                                            {
                                                bStatus = false; ;
                                            }
                                        }
                                        else
                                        {
                                            bStatus = false;
                                        }
                                        break;

                                    case "TemperatureControl_NotReadyLimit_Active":
                                        // The active flag is written only when the device reports
                                        // not-ready-limit support.
                                        bStatus = isNotReadyLimitSupp;
                                        break;

                                    case "TemperatureControl_NotReadyLimit_MaxDeviation":
                                        // The max deviation is written only when the map's Active
                                        // item is true. A missing Active item closes the gate.
                                        methodItemValueMap.TryGetValue("TemperatureControl_NotReadyLimit_Active", out pKeyValue);
                                        if (pKeyValue != null)
                                        {
                                            bNotReady = (pKeyValue as IRCKeyValueBool).Value;
                                            bStatus = bNotReady;
                                        }
                                        else
                                        {
                                            bStatus = false;
                                        }
                                        break;

                                    case "TemperatureControl2_Mode":
                                        // Second-zone keys are written only on devices with at
                                        // least two temperature controls; otherwise the gate
                                        // closes.
                                        if (NumTempControls >= 2)
                                        {
                                            int index = Convert.ToInt32(compVal);
                                            // A zero TwoTemperatures setting means both zones run
                                            // together, so the mode is "Combined" whatever the
                                            // index is. For example, TwoTemperatures 0 with index
                                            // 35 gives "Combined", and TwoTemperatures 1 with
                                            // index -1 gives "NotControlled".
                                            bool isTwoTemperatures = Convert.ToInt32(icda.Get("reg[setpoint].obj[1].ndr[TwoTemperatures]",
                                                 "VARIANT", 0)) != 0;
                                            if (!isTwoTemperatures)
                                            {
                                                compVal = "Combined";
                                            }
                                            else if (index < 0)
                                            {
                                                compVal = "NotControlled";
                                            }
                                            else
                                            {
                                                compVal = "Set";
                                            }
                                        }
                                        else
                                        {
                                            bStatus = false;
                                        }
                                        break;

                                    case "TemperatureControl2_Temperature":
                                        // Same rule as the first zone: written only when the map's
                                        // TemperatureControl2_Mode item currently reads "Set". A
                                        // "Combined" mode therefore leaves the second temperature
                                        // untouched.
                                        if (NumTempControls >= 2)
                                        {
                                            methodItemValueMap.TryGetValue("TemperatureControl2_Mode", out pKeyValue);
                                            if (pKeyValue != null)
                                            {
                                                strTempControl = (pKeyValue as IRCKeyValueString).Value;
                                                if (string.Compare(strTempControl, "Set", true) != 0)
                                                {
                                                    bStatus = false; ;
                                                }
                                            }
                                            else
                                            {
                                                bStatus = false;
                                            }
                                        }
                                        else
                                        {
                                            bStatus = false;
                                        }
                                        break;

                                    case "TemperatureControl2_NotReadyLimit_Active":
                                        // Needs both a second zone and not-ready-limit support.
                                        if (NumTempControls >= 2)
                                        {
                                            bStatus = isNotReadyLimitSupp;
                                        }
                                        else
                                        {
                                            bStatus = false;
                                        }
                                        break;

                                    case "TemperatureControl2_NotReadyLimit_MaxDeviation":
                                        // Needs a second zone and a true
                                        // TemperatureControl2_NotReadyLimit_Active item in the
                                        // map.
                                        if (NumTempControls >= 2)
                                        {
                                            methodItemValueMap.TryGetValue("TemperatureControl2_NotReadyLimit_Active", out pKeyValue);
                                            if (pKeyValue != null)
                                            {
                                                bNotReady = (pKeyValue as IRCKeyValueBool).Value;
                                                bStatus = bNotReady;
                                            }
                                            else
                                            {
                                                bStatus = false;
                                            }
                                        }
                                        else
                                        {
                                            bStatus = false;
                                        }
                                        break;
                                    default:
                                        bStatus = true;
                                        break;
                                }
                            }
                            try
                            {
                                PropertyInfo[] properties = type.GetProperties(BindingFlags.SetProperty);
                                // Both the gate and a non-null value are required. Bool targets go
                                // through Convert.ToBoolean, so 0 becomes false and any other
                                // number becomes true.
                                if (bStatus && (compVal != null))
                                {
                                    if (type == typeof(IRCKeyValueBool))
                                    {
                                        compVal = Convert.ToBoolean(compVal);
                                    }
                                    // A key absent from the map throws KeyNotFoundException, which
                                    // falls to the bare catch below, so that key is skipped
                                    // without a trace line.
                                    type.InvokeMember("Value", System.Reflection.BindingFlags.SetProperty, null, methodItemValueMap[strKey], new object[] { compVal });
                                }
                            }
                            catch (MissingMethodException mExp)
                            {
                                // The resolved type has no settable Value member, so only a trace
                                // line is written and the loop continues.
                                TraceMe.TracePrint(3, "", Properties.Resources.IDS_EXCEPTION + mExp.Message);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                // Writes all map items, including the timetable entries added earlier, in a single
                // call.
                mDataManager.WriteResourceItems(methodResources, methodItemValueMap);
                // Reaching this line means the run succeeded. Failures leave through the rethrow
                // below, so false is never returned.
                bStatus = true;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(3, "", Properties.Resources.IDS_EXCEPTION + exp.Message);
                bStatus = false;
                strLog = Properties.Resources.IDS_EXCEPTION + " " + exp.Message;
                // Traced and rethrown, so nothing is written to methodResources.
                throw;
            }
            finally
            {
                if (icda != null)
                    icda = null;

                TraceMe.Exit(3, "ColumnCompResourceManager::SetColumnCompMethodSettings");
            }
            return bStatus;
        }

        /// <summary>
        /// This function is used to get the column/ temperature control timetable.
        /// </summary>
        private void GetTempTimeTable(IChemDataAccess icda, Dictionary<string, IRCKeyValue> methodItemValueMap)
        {
            TraceMe.Entry(3, "ColumnCompResourceManager::GetTempTimeTable");
            try
            {
                int numRows = 0;
                int iValvePos = 0;
                double time;
                double temp1;
                double temp2;
                const string uppertableName = "TimeTable";
                string Mode = string.Empty;

                // The map must contain a "TimeTable" collection entry. If it does not, the error
                // is caught below and the timetable is left unmigrated.
                IRCKeyValueCollection pTimeTable = methodItemValueMap[uppertableName] as IRCKeyValueCollection;

                // Rows are 1-based, and a count of 0 or less adds no entries.
                numRows = Convert.ToInt32(icda.Get("reg[setpoint].obj[1].ndr[TemperatureTimetable].tabhdr[NumberOfRows]", "VARIANT", 0));
                if (numRows > 0)
                {
                    string strTempTableRow = string.Empty;
                    object compVal = null;

                    for (int cnt = 1; cnt <= numRows; cnt++)
                    {
                        time = 0;

                        // The entry is added before the row is read, so a failed read leaves it in
                        // the table with its default fields.
                        IRCKeyValueCollection pTempTmLineItemColl = (IRCKeyValueCollection)pTimeTable.AddNewEntry("TemperatureControl");
                        Dictionary<string, IRCKeyValue> pTmLineItemMap = mDataManager.GetTimeTableElementEntries(pTempTmLineItemColl);
                        //get time and fill in the data structure
                        strTempTableRow = "reg[setpoint].obj[1].ndr[TemperatureTimetable].tabcell[" + (cnt.ToString()) + ",Time]";
                        compVal = icda.Get(strTempTableRow, "VARIANT", 0);
                        // Any read or conversion failure ends the loop at that row. The catch
                        // below swallows it, so earlier rows stay and SetMethodSettings carries on
                        // with the scalar keys.
                        time = Convert.ToDouble(compVal);

                        //get Temp1 and fill in the data structure
                        strTempTableRow = "reg[setpoint].obj[1].ndr[TemperatureTimetable].tabcell[" + (cnt.ToString()) + ",LeftTemp]";
                        compVal = icda.Get(strTempTableRow, "VARIANT", 0);
                        temp1 = Convert.ToDouble(compVal);

                        // A negative temperature marks the zone as uncontrolled, yet the negative
                        // value is still stored. For example, LeftTemp -1 gives Mode
                        // "NotControlled" with Temperature -1, while 40 gives "Set" with 40.
                        if (temp1 < 0)
                        {
                            Mode = "NotControlled";
                        }
                        else
                        {
                            Mode = "Set";
                        }

                        if (pTmLineItemMap != null)
                        {
                            ((IRCKeyValueDouble)pTmLineItemMap["Time"]).Value = time;
                            ((IRCKeyValueString)pTmLineItemMap["Mode"]).Value = Mode;
                            ((IRCKeyValueDouble)pTmLineItemMap["Temperature"]).Value = temp1;
                        }

                        //If two temp controls are supported...add the items to the time table
                        if (NumTempControls > 1)
                        {
                            // A second TemperatureControl2 entry is added for each row only when
                            // more than one zone exists, reading RightTemp with the same sign rule
                            // and sharing the row's time.
                            IRCKeyValueCollection pTempTmLineItemColl2 = (IRCKeyValueCollection)pTimeTable.AddNewEntry("TemperatureControl2");
                            Dictionary<string, IRCKeyValue> pTmLineItemMap2 = mDataManager.GetTimeTableElementEntries(pTempTmLineItemColl2);
                            //get Temp2 and fill in the data structure
                            strTempTableRow = "reg[setpoint].obj[1].ndr[TemperatureTimetable].tabcell[" + (cnt.ToString()) + ",RightTemp]";
                            compVal = icda.Get(strTempTableRow, "VARIANT", 0);
                            temp2 = Convert.ToDouble(compVal);

                            if (temp2 < 0)
                            {
                                Mode = "NotControlled";
                            }
                            else
                            {
                                Mode = "Set";
                            }

                            if (pTmLineItemMap2 != null)
                            {
                                ((IRCKeyValueDouble)pTmLineItemMap2["Time"]).Value = time;
                                ((IRCKeyValueString)pTmLineItemMap2["Mode"]).Value = Mode;
                                ((IRCKeyValueDouble)pTmLineItemMap2["Temperature"]).Value = temp2;
                            }
                        }

                        // Valve entries are added only when the valve is both supported and
                        // installed, as read by GetConfigDetails.
                        if (isColumnSwitchingValveSupp && isColumnSwitchingValveInstalled)
                        {
                            IRCKeyValueCollection pTimeTmLineItemColl2 = (IRCKeyValueCollection)pTimeTable.AddNewEntry("ColumnSwitchingValve");
                            Dictionary<string, IRCKeyValue> pTmLineItemMap2 = mDataManager.GetTimeTableElementEntries(pTimeTmLineItemColl2);
                            strTempTableRow = "reg[setpoint].obj[1].ndr[TemperatureTimetable].tabcell[" + (cnt.ToString()) + ",ColumnValve]";
                            compVal = icda.Get(strTempTableRow, "VARIANT", 0);
                            iValvePos = Convert.ToInt32(compVal);

                            // Codes matching POS_ONE or POS_TWO become "Position1" or "Position2";
                            // any other code becomes "NextPosition".
                            switch (Convert.ToInt32(iValvePos))
                            {
                                case (int)UCCPositions.POS_ONE:
                                    compVal = "Position1";
                                    break;
                                case (int)UCCPositions.POS_TWO:
                                    compVal = "Position2";
                                    break;
                                default:
                                    compVal = "NextPosition";
                                    break;
                            }
                            if (pTmLineItemMap2 != null)
                            {
                                ((IRCKeyValueDouble)pTmLineItemMap2["Time"]).Value = time;
                                ((IRCKeyValueString)pTmLineItemMap2["Position"]).Value = compVal.ToString();
                            }
                        }

                    }
                }
            }
            catch (Exception exp)
            {
                // The failure is only traced and not rethrown, so the table keeps the rows added
                // so far.
                TraceMe.TracePrint(3, "", "Exception while migrating Temperature timetable:- " + exp.Message);
                strLog = "Failed to migrate Temperature timetable.";
            }
            finally
            {
                if (icda != null)
                    icda = null;

                TraceMe.Exit(3, "ColumnCompResourceManager::GetTempTimeTable");
            }
        }

        /// <summary>
        /// This function is used to get the config details specific to Column Comp Module.
        /// </summary>
        private void GetConfigDetails(IRCResources configResources)
        {
            TraceMe.Entry(3, "ColumnCompResourceManager::GetConfigDetails");
            IRCKeyValue keyVal;
            try
            {
                //Capabilities_IsTemperatureCorrectionSupported
                configResources.GetResourceProperty("Capabilities_IsTemperatureCorrectionSupported",
                    out keyVal);
                // Each capability is optional, and a missing one leaves the field at its current
                // value. Boolean capabilities must be IRCKeyValueBool; any other type makes the
                // cast null and the read throws.
                if (keyVal != null)
                {
                    isTempCorrectionSupp = (keyVal as IRCKeyValueBool).Value;
                }

                //Capabilities_IsRemoteTemperatureControlSupported
                configResources.GetResourceProperty("Capabilities_IsRemoteTemperatureControlSupported",
                    out keyVal);
                if (keyVal != null)
                {
                    isRemoteTempCtrlSupp = (keyVal as IRCKeyValueBool).Value;
                }

                //Capabilities_IsNotReadyLimitSupported
                configResources.GetResourceProperty("Capabilities_IsNotReadyLimitSupported",
                    out keyVal);
                if (keyVal != null)
                {
                    isNotReadyLimitSupp = (keyVal as IRCKeyValueBool).Value;
                }

                //Capabilities_NumberOfTemperatureControlsSupported
                configResources.GetResourceProperty("Capabilities_NumberOfTemperatureControlsSupported",
                    out keyVal);
                if (keyVal != null)
                {
                    // Must be an IRCKeyValueInt; the value decides whether second-zone keys and
                    // timetable entries are migrated.
                    NumTempControls = (keyVal as IRCKeyValueInt).Value;
                }

                //Capabilities_ColumnSwitchingValve_IsSupported
                configResources.GetResourceProperty("Capabilities_ColumnSwitchingValve_IsSupported",
                    out keyVal);
                if (keyVal != null)
                {
                    isColumnSwitchingValveSupp = (keyVal as IRCKeyValueBool).Value;
                }

                //ColumnSwitchingValve_IsInstalled
                configResources.GetResourceProperty("ColumnSwitchingValve_IsInstalled",
                    out keyVal);
                if (keyVal != null)
                {
                    isColumnSwitchingValveInstalled = (keyVal as IRCKeyValueBool).Value;
                }

            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(3, "", Properties.Resources.IDS_EXCEPTION + exp.Message);
                // Rethrown so that SetMethodSettings aborts before the timetable or any key is
                // migrated.
                throw;
            }
            finally
            {
                // Clears only the local reference; the resource items themselves are not affected.
                keyVal = null;
                TraceMe.Exit(3, "ColumnCompResourceManager::GetConfigDetails");
            }
        }
    }
}
