/*
 * Copies pump method settings from a register-style data source, read through IChemDataAccess,
 * into a dictionary of typed key-value items, then hands that dictionary to a shared resource
 * manager to write into the method resources. SetMethodSettings drives the work in a fixed order.
 * It first reads pump capabilities from the configuration resources into instance fields, then
 * fills the timetable collection from a flow/pressure table. It then walks the key mappings,
 * reading each source value, converting it to the target format and setting it on the matching
 * dictionary item. Cleanup releases the logger and drops the shared manager, so it has to come
 * after the last SetMethodSettings call.
 */
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.CybeVo.Properties;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using HpChemIfc;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
namespace Agilent.MassSpectrometry.LCMSAcquisition.CybeVo
{
    /// <summary>
    /// The Resource manager handles migration of Pump specific properties
    /// </summary>
    internal class PumpResourceManager
    {   //used for reading properties from source, writing to destination and lof file generation
        //Built on top of CommonResourceManager to have the common utilities
        private CommonResourceManager mDataManager;
        /// <summary>
        /// Both strings start empty rather than null. strLog holds the latest migration message; it
        /// is overwritten per item and on failures, and is passed to the logger only in the outer
        /// catch of SetMethodSettings.
        /// </summary>
        private string solventTypeDefSupp = String.Empty, strLog = String.Empty;
        /// <summary>
        /// Capability flags filled by GetConfigDetails. Each flag keeps its previous value (false
        /// on a new instance) when the configuration lacks the matching property. The two valve
        /// flags must both be true for valve positions to be written.
        /// </summary>
        private bool isPrimaryChannelSupp, isFRampDownSupp, IsStrokeSyncSupp, isSSVSupported, isSSVInstalled;
        /// <summary>
        /// Capability counts from the configuration. They default to zero, which makes every
        /// channel 2 to 4 check, the second compressibility check and the second stroke check fail,
        /// so those items are skipped until a configuration reports the counts.
        /// </summary>
        private int numCompress, numStrokeSettings, numPumpChannelsSupp;
        /// <summary>
        /// True when the configuration's ModuleType matches one of the two listed module types. It
        /// makes both the method flow items and the timetable flows divide by 1000.
        /// </summary>
        private bool isLowFlowPump;
        public PumpResourceManager()
        {
            // The module name is set before the first Entry call, so that call and the later trace
            // calls are recorded under it.
            TraceMe.TR_SET_MODULE("MethodMigrator");
            TraceMe.Entry(3, "PumpResourceManager::PumpResourceManager");
            // Each instance owns its own CommonResourceManager. Every write and log path goes
            // through it, so after Cleanup clears it this instance can no longer migrate settings.
            mDataManager = new CommonResourceManager();
            TraceMe.Exit(3, "PumpResourceManager::PumpResourceManager");
        }

        /// <summary>
        /// Cleaning up common resources
        /// </summary>
        internal void Cleanup()
        {
            // The logger is released only when one exists, but both references are cleared either
            // way. A second Cleanup call would therefore fail on the null mDataManager.
            if (mDataManager.mLogger != null)
            {
                mDataManager.mLogger.ReleaseLogHandler();
            }
            mDataManager.mLogger = null;
            mDataManager = null;
        }

        /// <summary>
        /// This function writes pump specific method settings for the Multi-format instruments
        /// </summary>
        /// <param name="icda"></param>
        /// <param name="moduleType"></param>
        /// <param name="configResources"></param>
        /// <param name="methodResources"></param>
        /// <param name="methodItemValueMap"></param>
        /// <param name="KeyVals"></param>
        /// <returns>SetMethodSettings status</returns>
        internal bool SetMethodSettings(IChemDataAccess icda, string moduleType, IRCResources configResources, IRCResources methodResources,
              Dictionary<string, IRCKeyValue> methodItemValueMap, List<KeyValueMapping> KeyVals)
        {
            string strTraceComp = "PumpResourceManager.SetPumpMethodSettings";
            TraceMe.Entry(3, strTraceComp);
            // bRet is set true at the top of each mapping and again after the final write, so a
            // call that completes returns true. Individual items are skipped by clearing bRet, not
            // by failing the call.
            bool bRet = false;
            string strCDAReg = String.Empty, strMMD = String.Empty, strRAP = String.Empty;
            object value = null;
            IRCKeyValue rckv = null;
            try
            {
                // The assembly is loaded so that each mapping's Datatype name can be resolved to a
                // type. That type drives both the conversion of the value read and the reflective
                // Value setter used to store it.
                Assembly asm = Assembly.Load("RapidControlIF");
                // Order matters here. The capability fields must be filled before GetFPTimeTable,
                // which scales flows and picks solvent columns from them, and before the loop,
                // which gates items on them.
                GetConfigDetails(configResources);
                // The timetable is filled directly into the TimeTable collection of
                // methodItemValueMap, which is why the loop skips the TimeTable mapping. Failures
                // inside it are traced and swallowed, so the remaining items still migrate.
                GetFPTimeTable(icda, methodItemValueMap);

                //setting the properties of methodResources resource to store in method file
                foreach (KeyValueMapping kvm in KeyVals)
                {
                    // bRet is reset for each mapping. Any check below that clears it only stops
                    // this one item from being written.
                    bRet = true;
                    strMMD = kvm.Key;
                    strRAP = kvm.Value;

                    strLog = String.Format("Migrating {0}", strMMD);

                    if (strMMD != "TimeTable")
                    {
                        //Get the value from the register for the given item
                        try
                        {
                            // Reads the source register addressed by the mapping's Value string. A
                            // COM error whose message contains the absent-property text skips just
                            // this item. Any other COM error is rethrown to the outer catch, which
                            // logs it and aborts the whole migration.
                            value = icda.Get(strRAP, "VARIANT", 0);
                        }
                        catch (COMException cEx)
                        {
                            TraceMe.TraceException(3, strTraceComp, cEx.ToString());
                            if (cEx.Message.Contains(Resources.IDS_NDR_ABSENT)) // Method(type) does not support this property.(NDR Absent)
                            {
                                strLog = string.Format(Resources.IDS_FAILED_MIGRATEPROPERTY, strMMD, "Pump");
                                continue; //to next kvm iteration
                            }
                            else
                            {
                                throw;
                            }
                        }

                        //Write to method file only if the value of the property is not null
                        if (value != null)
                        {
                            // For the string and int key types the register is read a second time
                            // and converted; for example, a raw 7 becomes "7" or 7. Every other
                            // type keeps the raw object as first read.
                            System.Type t = asm.GetType(kvm.Datatype);
                            if (t == typeof(IRCKeyValueString))
                            {
                                value = icda.Get(strRAP, "VARIANT", 0).ToString();
                            }
                            else if (t == typeof(IRCKeyValueInt))
                            {
                                value = Convert.ToInt32(icda.Get(strRAP, "VARIANT", 0));
                            }

                            #region NOT Supported by the device
                            // some instruments do not support IsUsed and SSV for pump channels
                            // dont write IsUsed and SSV for ch2-4 if only one channel is supported
                            // dont write these properties if configuration does not suppor them
                            if (strMMD.Contains("SolventSelectionValvePosition"))
                            {
                                // This branch is tested first, so the valve position keys for
                                // channels 2 to 4 are decided only by these two flags and never by
                                // the channel count checks below.
                                if ((!isSSVSupported) || (!isSSVInstalled))
                                {
                                    bRet = false;//Since the properties themselves are disabled/not displayed in method editor
                                }
                            }
                            else if (strMMD.Contains("PumpChannel2"))
                            {
                                // These are substring tests. With numPumpChannelsSupp = 2,
                                // PumpChannel2_IsUsed passes, but PumpChannel3_IsUsed and
                                // PumpChannel4_IsUsed are skipped. First-channel keys carry no
                                // digit, so they are never gated here.
                                if (numPumpChannelsSupp < 2)
                                {
                                    bRet = false;
                                }
                            }
                            else if (strMMD.Contains("PumpChannel3"))
                            {
                                if (numPumpChannelsSupp < 3)
                                {
                                    bRet = false;
                                }
                            }
                            else if (strMMD.Contains("PumpChannel4"))
                            {
                                if (numPumpChannelsSupp < 4)
                                {
                                    bRet = false;
                                }                                
                            }
                            #endregion

                            #region Fix values due to variation between MMD data format & Value validations
                            // Applies only to the two Position1 solvent type keys, compared
                            // case-insensitively. Any casing of H2O is replaced by the string H20
                            // before writing, and every other solvent string passes through
                            // unchanged.
                            if (String.Equals(strMMD, "PumpChannel_Position1_SolventType", StringComparison.OrdinalIgnoreCase)
                                 || String.Equals(strMMD, "PumpChannel2_Position1_SolventType", StringComparison.OrdinalIgnoreCase))
                            {
                                string strInput = value.ToString();
                                // if strInput contains H2O, vaule should be H20,o or vicevers
                                // for Spec Ver>0.004, H2O is not supported
                                if (String.Equals("H2O", strInput, StringComparison.OrdinalIgnoreCase))
                                    value = "H20";
                            }

                            #endregion

                            // Skipped items bypass the conversions below but still reach the write
                            // block, where bRet false prevents the setter call.
                            if (bRet)
                            {
                                switch (strMMD)
                                {
                                    /* low flow pump(G1376A) flow attrs has [ul/min] unit, while V2(MMD flow) is [nl/min] */
                                    case "Flow":                        
                                    case "PrimaryFlowRate":
                                        {
                                            // Only low-flow pumps are rescaled. The value must
                                            // parse as a positive number; for example, "500"
                                            // becomes 0.5. Zero, negative or non-numeric text is
                                            // not written. For other pumps the value passes
                                            // through unchanged.
                                            if (isLowFlowPump)
                                            {
                                                double flowVal = 0;
                                                //just handle FlowRate for positive numeric value; other cases, like "Pressure, CtrlOFF" are not written
                                                if (Double.TryParse(value.ToString(), out flowVal) && flowVal > 0)
                                                {
                                                    value = flowVal / 1000;
                                                }
                                                else
                                                {
                                                    bRet = false;
                                                }
                                            }
                                            break;
                                        }

                                    // Not Supported in some of the LIFSpecVer 3 drivers
                                    case "MaximumFlowRampDown":                        
                                        {
                                            // Written only when the configuration reports flow
                                            // ramp-down support. The value read is kept as is.
                                            bRet = isFRampDownSupp;
                                            break;
                                        }
                                        
                                    #region Write to modeled properties
                                    case "Compressibility2_Mode":
                                    case "Compressibility_Mode":
                                        {
                                            // A register value of "0" maps to NoCompensation.
                                            // Every other value, including non-numeric text, maps
                                            // to Set.
                                            if (value.ToString() == "0")
                                                value = "NoCompensation";
                                            else
                                                value = "Set";
                                        break;
                                        }
                                    case "Compressibility2_Value":
                                        {
                                            // The second compressibility value needs at least two
                                            // compressibility settings. With the default count of
                                            // zero it is never written.
                                            if (numCompress < 2)
                                            {
                                                bRet = false;
                                            }
                                            break;
                                        }
                                    case "Stroke2_AutomaticCalculation":
                                        {
                                            // Uses the same -1 test as
                                            // Stroke_AutomaticCalculation, but only when two
                                            // stroke settings are supported: "-1" becomes true and
                                            // anything else false. Stroke2_Value later reads this
                                            // bool from the map, so this mapping has to come
                                            // before it in KeyVals.
                                            if (numStrokeSettings >= 2)
                                            {
                                                if (value.ToString() == "-1")
                                                    value = true;
                                                else
                                                    value = false;
                                            }
                                            else
                                            {
                                                bRet = false;
                                            }
                                            break;
                                        }

                                    case "OperationMode":
                                        {
                                            // Only "1" and "0" are translated. Any other value is
                                            // left as read.
                                            if (value.ToString() == "1")
                                                value = "Micro_Mode";
                                            else if (value.ToString() == "0")
                                                value = "Normal_Mode";
                                            break;
                                        }
                                    case "ColumnFlowReadyCondition_ColumnFlowReadyConditionMode":
                                        {
                                            // A value of -1 gives Always_Ready, and any other
                                            // value gives Deviation_Set.
                                            // ColumnFlowReadyCondition_Deviation later reads this
                                            // string back from the map.
                                            if (value.ToString() == "-1") 
                                                value = "Always_Ready";
                                            else
                                                value = "Deviation_Set";

                                            break;
                                        }
                                    case "FastCompositionChange":
                                        {
                                            // Only "0" and "1" map to the off and on names. Other
                                            // values stay as read.
                                            if (value.ToString() == "0")
                                                value = "FastCompositionChange_Off";
                                            else if (value.ToString() == "1")
                                                value = "FastCompositionChange_On";
                                            break;
                                        }
                                    case "ColumnFlowReadyCondition_Deviation":
                                        {
                                            //Write the value only if ColumnFlowReadyConditionMode is not Always_Ready
                                            methodItemValueMap.TryGetValue("ColumnFlowReadyCondition_ColumnFlowReadyConditionMode", out rckv);
                                            if (rckv != null)
                                            {
                                                if (((IRCKeyValueString)rckv).Value == "Always_Ready")
                                                {
                                                    bRet = false;
                                                }
                                            }
                                            break;
                                        }
                                    case "FlowSensorSolventCalibration":
                                        {
                                            try
                                            {
                                                object atValue = string.Empty;
                                                String resEntryCDA = string.Empty;
                                                int iSCtabrows = 0;
                                                // The row count comes from the configuration
                                                // register. A non-numeric count leaves iSCtabrows at
                                                // 0, and the item is then not written.
                                                Int32.TryParse(icda.Get(@"reg[configuration].obj[1].ndr[SolvCalibration].tabhdr[NumberOfRows]", "VARIANT", 0).ToString(), out iSCtabrows);
                                                if (iSCtabrows > 0) // read only idx of current solvent entry if there is calibration table.
                                                {
                                                    // Rows are numbered from 1. The first row whose Idx
                                                    // cell equals the method's value, compared as text
                                                    // ignoring case, ends the search, and later matching
                                                    // rows are ignored.
                                                    for (int nRowIdx = 1; nRowIdx <= iSCtabrows; nRowIdx++)
                                                    {
                                                        strCDAReg = String.Format("reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},Idx]", nRowIdx);
                                                        atValue = icda.Get(strCDAReg, "VARIANT", 0);
                                                        double dOutRet = 0.0;
                                                        if (String.Compare(value.ToString(), atValue.ToString(), true) == 0)
                                                        {
                                                            // A positive numeric index yields fourteen
                                                            // semicolon-separated fields with no trailing
                                                            // separator: Idx, Name, Desc, then B0pct through
                                                            // B100pct in steps of ten, for example
                                                            // "2;name;desc;b0;...;b100". A zero, negative or
                                                            // non-numeric index yields only the index text.
                                                            if (Double.TryParse(atValue.ToString(), out dOutRet) && (dOutRet > 0))
                                                            {
                                                                resEntryCDA += atValue.ToString() + ";";

                                                                strCDAReg = String.Format("reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},Name]", nRowIdx);
                                                                atValue = icda.Get(strCDAReg, "VARIANT", 0);
                                                                resEntryCDA += atValue.ToString() + ";";

                                                                strCDAReg = String.Format("reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},Desc]", nRowIdx);
                                                                atValue = icda.Get(strCDAReg, "VARIANT", 0);
                                                                resEntryCDA += atValue.ToString() + ";";

                                                                strCDAReg = String.Format("reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},B0pct]", nRowIdx);
                                                                atValue = icda.Get(strCDAReg, "VARIANT", 0);
                                                                resEntryCDA += atValue.ToString() + ";";

                                                                strCDAReg = String.Format("reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},B10pct]", nRowIdx);
                                                                atValue = icda.Get(strCDAReg, "VARIANT", 0);
                                                                resEntryCDA += atValue.ToString() + ";";

                                                                strCDAReg = String.Format("reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},B20pct]", nRowIdx);
                                                                atValue = icda.Get(strCDAReg, "VARIANT", 0);
                                                                resEntryCDA += atValue.ToString() + ";";

                                                                strCDAReg = String.Format("reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},B30pct]", nRowIdx);
                                                                atValue = icda.Get(strCDAReg, "VARIANT", 0);
                                                                resEntryCDA += atValue.ToString() + ";";

                                                                strCDAReg = String.Format("reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},B40pct]", nRowIdx);
                                                                atValue = icda.Get(strCDAReg, "VARIANT", 0);
                                                                resEntryCDA += atValue.ToString() + ";";

                                                                strCDAReg = String.Format("reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},B50pct]", nRowIdx);
                                                                atValue = icda.Get(strCDAReg, "VARIANT", 0);
                                                                resEntryCDA += atValue.ToString() + ";";

                                                                strCDAReg = String.Format("reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},B60pct]", nRowIdx);
                                                                atValue = icda.Get(strCDAReg, "VARIANT", 0);
                                                                resEntryCDA += atValue.ToString() + ";";

                                                                strCDAReg = String.Format("reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},B70pct]", nRowIdx);
                                                                atValue = icda.Get(strCDAReg, "VARIANT", 0);
                                                                resEntryCDA += atValue.ToString() + ";";

                                                                strCDAReg = String.Format("reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},B80pct]", nRowIdx);
                                                                atValue = icda.Get(strCDAReg, "VARIANT", 0);
                                                                resEntryCDA += atValue.ToString() + ";";

                                                                strCDAReg = String.Format("reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},B90pct]", nRowIdx);
                                                                atValue = icda.Get(strCDAReg, "VARIANT", 0);
                                                                resEntryCDA += atValue.ToString() + ";";

                                                                strCDAReg = String.Format("reg[configuration].obj[1].ndr[SolvCalibration].tabcell[{0},B100pct]", nRowIdx);
                                                                atValue = icda.Get(strCDAReg, "VARIANT", 0);
                                                                resEntryCDA += atValue.ToString();
                                                            }
                                                            else
                                                            {
                                                                resEntryCDA += atValue.ToString();
                                                            }
                                                            break;
                                                        }
                                                    }
                                                }

                                                // When there are no table rows or no matching row,
                                                // the string stays empty and nothing is written.
                                                // Otherwise the assembled string replaces the plain
                                                // index as the value.
                                                if (string.IsNullOrEmpty(resEntryCDA))
                                                {
                                                    bRet = false;
                                                }
                                                else
                                                {
                                                    value = resEntryCDA;
                                                }
                                                break;
                                            }
                                            catch (Exception eGet)
                                            {
                                                // Any read failure while scanning the table skips
                                                // only this item. It is traced, and the rest of the
                                                // migration continues.
                                                bRet = false;
                                                TraceMe.TraceException(3, strTraceComp, eGet.ToString());
                                                strLog = "Failed to read Solvent calibration timetable.";
                                            }
                                            break;
                                        }
                                    case "Stroke_AutomaticCalculation":
                                        {
                                            // The register uses -1 for enabled: "-1" becomes true
                                            // and every other value becomes false. Stroke_Value
                                            // reads this converted bool later.
                                            if (value.ToString() == "-1")
                                                value = true;
                                            else
                                                value = false;
                                            break;
                                        }
                                    case "Stroke2_Value":
                                        {
                                            // Needs at least two stroke settings. When they exist,
                                            // the value is dropped if the stored
                                            // Stroke2_AutomaticCalculation is already true. With
                                            // fewer settings it is never written.
                                            if (numStrokeSettings >= 2)
                                            {
                                                methodItemValueMap.TryGetValue("Stroke2_AutomaticCalculation", out rckv);
                                                if (rckv != null)
                                                {
                                                    if (((IRCKeyValueBool)rckv).Value == true)
                                                    {
                                                        bRet = false;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                bRet = false;
                                            }
                                            break;
                                        }
                                    case "Stroke_Value":
                                        {
                                            // Same rule for the first stroke, but without a
                                            // settings count check: the value is written unless
                                            // the stored automatic flag is already true at this
                                            // point in the loop.
                                            methodItemValueMap.TryGetValue("Stroke_AutomaticCalculation", out rckv);
                                            if (rckv != null)
                                            {
                                                if (((IRCKeyValueBool)rckv).Value == true)
                                                {
                                                    bRet = false;
                                                }
                                            }
                                            break;
                                        }
                                    case "StrokeMode":
                                        {
                                            // Only "1" means Synchronized. Any other value becomes
                                            // NotSynchronized.
                                            if (value.ToString() == "1")
                                                value = "Synchronized";
                                            else
                                                value = "NotSynchronized";
                                            break;
                                        }
                                    case "PumpChannel_IsUsed":
                                    case "PumpChannel2_IsUsed":
                                    case "PumpChannel3_IsUsed":
                                    case "PumpChannel4_IsUsed":
                                        {
                                            // Any positive integer marks the channel as used, and
                                            // zero or a negative number marks it unused. A value
                                            // that Convert.ToInt32 cannot convert throws out to
                                            // the outer catch, which aborts the migration.
                                            if (Convert.ToInt32(value) > 0)
                                                value = true;
                                            else
                                                value = false;
                                            break;
                                        }
                                    case "PumpChannel_SolventSelectionValvePosition":
                                    case "PumpChannel2_SolventSelectionValvePosition":
                                    case "PumpChannel3_SolventSelectionValvePosition":
                                    case "PumpChannel4_SolventSelectionValvePosition":
                                        {
                                            // 0 and 1 map to Position1 and Position2, and any
                                            // other number is not written. These keys reach this
                                            // point only when the valve is both supported and
                                            // installed.
                                            if (Convert.ToInt32(value) == 0)
                                                value = "Position1";
                                            else if (Convert.ToInt32(value) == 1)
                                                value = "Position2";
                                            else
                                                bRet = false; // handle io error
                                            break;
                                        }
                                        #endregion

                                }
                            }

                            //Write the read property to method file.
                            try
                            {
                                // Sets the Value property of this key's map item by reflection
                                // with the converted object. A key absent from the map, or a type
                                // without a settable Value, is traced and recorded in strLog.
                                // Other setter errors are only traced. None of them stops the
                                // loop.
                                if (bRet && (value != null))
                                    t.InvokeMember("Value", BindingFlags.SetProperty, null, methodItemValueMap[strMMD], new Object[] { value });
                            }
                            catch (MissingMethodException missingMethodEx)
                            {
                                TraceMe.TraceException(3, strTraceComp, missingMethodEx.ToString());
                                strLog = string.Format(@"Failed to migrate {0}, as the corresponding property does not exist for current device type.", strMMD);
                            }
                            catch (KeyNotFoundException keyNotFoundEx)
                            {
                                TraceMe.TraceException(3, strTraceComp, keyNotFoundEx.ToString());
                                strLog = string.Format(@"Failed to migrate {0}, as the corresponding property does not exist for current device type.", strMMD);
                            }
                            catch(Exception ex)
                            {
                                TraceMe.TraceException(3, strTraceComp, ex.ToString());
                            }
                        }
                    }
                }
                // All items, including the timetable collection filled earlier, are written to
                // methodResources in one call after the loop. Items that were skipped were simply
                // not updated in the map.
                mDataManager.WriteResourceItems(methodResources, methodItemValueMap);
                // Reaching this line means the loop and the write finished, so the result is true
                // even if individual items were skipped.
                bRet = true;
            }
            catch (Exception e)
            {
                // Unhandled errors are traced, logged through the shared logger with the exception
                // message, and rethrown, so callers see an exception rather than a false result.
                TraceMe.TraceException(3, strTraceComp, e.ToString());
                bRet = false;
                strLog = Resources.IDS_EXCEPTION + " " + e.Message;
                mDataManager.mLogger.WriteLog(strLog);
                throw;
            }
            finally
            {
                if (icda != null)
                {
                    icda = null;
                }
                TraceMe.Exit(3, "PumpResourceManager::SetPumpMethodSettings");
            }
            return bRet;
        }

        /// <summary>
        /// Gets Flow Pressure TimeTable from the register
        /// </summary>
        /// <param name="icda"></param>
        /// <param name="methodItemValueMap"></param>
        private void GetFPTimeTable(IChemDataAccess icda, Dictionary<string, IRCKeyValue> methodItemValueMap)
        {
            string strTraceComponent = @"PumpResourceManager::GetFPTimeTable";
            TraceMe.Entry(3, strTraceComponent);
            try
            {
                // TimeTable count
                int iTabRows = 0;
                double fTime, fFlow, fPressure, fComposition, fCompositionC, fCompositionD;
                string sTimeTable = @"TimeTable";

                // A missing TimeTable key throws KeyNotFoundException. The catch below traces and
                // swallows it, leaving the method's timetable unfilled.
                IRCKeyValueCollection ttCol = methodItemValueMap[sTimeTable] as IRCKeyValueCollection;

                //Get FP timetable values
                iTabRows = Convert.ToInt32(icda.Get(@"reg[setpoint].obj[1].ndr[FPTimetable].tabhdr[NumberOfRows]", "VARIANT", 0));
                // A row count of zero or less adds nothing. Otherwise rows are read from 1 to
                // iTabRows inclusive, and each row can add up to three entries: flow, pressure and
                // solvent composition.
                if (iTabRows > 0)
                {
                    string resEntryCDA = string.Empty;
                    object atValue = null;

                    for (int nRowIdx = 1; nRowIdx <= iTabRows; nRowIdx++)
                    {
                        fTime = 0;
                        fFlow = 0;
                        fPressure = 0;
                        fComposition = 0;
                        fCompositionC = 0;
                        fCompositionD = 0;

                        resEntryCDA = @"reg[setpoint].obj[1].ndr[FPTimetable].tabcell[" + nRowIdx.ToString() + ",Time]";
                        atValue = icda.Get(resEntryCDA, "VARIANT", 0);
                        fTime = Convert.ToDouble(atValue);

                        resEntryCDA = @"reg[setpoint].obj[1].ndr[FPTimetable].tabcell[" + nRowIdx.ToString() + ",Flow]";
                        atValue = icda.Get(resEntryCDA, "VARIANT", 0);
                        fFlow = Convert.ToDouble(atValue);

                        resEntryCDA = @"reg[setpoint].obj[1].ndr[FPTimetable].tabcell[" + nRowIdx.ToString() + ",Pressure]";
                        atValue = icda.Get(resEntryCDA, "VARIANT", 0);
                        fPressure = Convert.ToDouble(atValue);

                        // add time table flow item, low flow pump should divid by 1000
                        if (fFlow >= 0)
                        {
                            // A negative flow cell adds no Flow entry for the row. For low-flow
                            // pumps the flow is divided by 1000 after the time is set; for
                            // example, 250 becomes 0.25, and zero is still written as 0.
                            IRCKeyValueCollection flowCol = (IRCKeyValueCollection)ttCol.AddNewEntry("Flow");
                            // GetTimeTableElementEntries exposes the new entry's fields by name.
                            // The Time and Flow names used below have to exist in that entry, or
                            // the lookup throws.
                            Dictionary<string, IRCKeyValue> flowCols = mDataManager.GetTimeTableElementEntries(flowCol);
                            ((IRCKeyValueDouble)flowCols["Time"]).Value = fTime;
                            if (isLowFlowPump)
                            {
                                fFlow /= 1000;
                            }
                            ((IRCKeyValueDouble)flowCols[@"Flow"]).Value = fFlow;
                        }

                        // add time table pressure item
                        if (fPressure >= 0)
                        {
                            // A negative pressure cell adds no entry. Otherwise the cell is stored
                            // as HighPressureLimit at the row's time.
                            IRCKeyValueCollection pressCol = (IRCKeyValueCollection)ttCol.AddNewEntry("Pressure");
                            Dictionary<string, IRCKeyValue> pressureCols = mDataManager.GetTimeTableElementEntries(pressCol);
                            ((IRCKeyValueDouble)pressureCols["Time"]).Value = fTime;
                            ((IRCKeyValueDouble)pressureCols["HighPressureLimit"]).Value = fPressure;
                        }

                        // get Solvent composition item
                        if (numPumpChannelsSupp >= 2)
                        {
                            IRCKeyValueCollection solverCol = null;
                            Dictionary<string, IRCKeyValue> solverCols = null;
                            
                            // Composition columns are read only for pumps with at least two
                            // channels. With three channels SolvRatioB and SolvRatioC are read,
                            // and with four, SolvRatioD as well.
                            resEntryCDA = @"reg[setpoint].obj[1].ndr[FPTimetable].tabcell[" + nRowIdx.ToString() + ",SolvRatioB]";
                            atValue = icda.Get(resEntryCDA, "VARIANT", 0);
                            fComposition = Convert.ToDouble(atValue);
                            // A negative B ratio creates no SolventComposition entry. solverCols
                            // then stays null, so the C and D columns are not read for that row
                            // either.
                            if (fComposition >= 0)
                            {
                                solverCol = (IRCKeyValueCollection)ttCol.AddNewEntry("SolventComposition");
                                solverCols = mDataManager.GetTimeTableElementEntries(solverCol);
                            }

                            if (solverCols != null)
                            {
                                ((IRCKeyValueDouble)solverCols["Time"]).Value = fTime;
                                ((IRCKeyValueDouble)solverCols["PumpChannel2_Percentage"]).Value = fComposition;

                                if (numPumpChannelsSupp > 2)
                                {
                                    resEntryCDA = @"reg[setpoint].obj[1].ndr[FPTimetable].tabcell[" + nRowIdx.ToString() + ",SolvRatioC]";
                                    atValue = icda.Get(resEntryCDA, "VARIANT", 0);
                                    fCompositionC = Convert.ToDouble(atValue);
                                    // A negative C or D ratio leaves that percentage field unset,
                                    // while the entry itself is kept.
                                    if (fCompositionC >= 0)
                                    {
                                        ((IRCKeyValueDouble)solverCols["PumpChannel3_Percentage"]).Value = fCompositionC;
                                    }
                                }

                                if (numPumpChannelsSupp > 3)
                                {
                                    resEntryCDA = @"reg[setpoint].obj[1].ndr[FPTimetable].tabcell[" + nRowIdx.ToString() + ",SolvRatioD]";
                                    atValue = icda.Get(resEntryCDA, "VARIANT", 0);
                                    fCompositionD = Convert.ToDouble(atValue);
                                    if (fCompositionD >= 0)
                                    {
                                        ((IRCKeyValueDouble)solverCols["PumpChannel4_Percentage"]).Value = fCompositionD;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are traced and swallowed here, so SetMethodSettings continues with the
                // item mappings even when the timetable is only partly filled or not filled at
                // all.
                TraceMe.TraceException(3, strTraceComponent, e.ToString());
                strLog = "Failed to migrate Pressure/Flow timetable.";
            }
            finally
            {
                if (icda != null)
                {
                    icda = null;
                }
                TraceMe.Exit(3, "PumpResourceManager::GetFPTimeTable");
            }
        }

        /// <summary>
        /// Gets pump configuration resources
        /// </summary>
        /// <param name="configResources"></param>
        private void GetConfigDetails(IRCResources configResources)
        {
            string strTraceComponent = @"PumpResourceManager::GetConfigDetails";
            TraceMe.Entry(3, strTraceComponent);
            IRCKeyValue smrckv = null;

            // Low flow pump: G1376A, G2226A
            try
            {
                // Each capability is read independently. A property the configuration lacks comes
                // back null and leaves the matching field at its prior value.
                configResources.GetResourceProperty("ModuleType", out smrckv);
                if (smrckv != null)
                {
                    string strModuleType = ((IRCKeyValueString)smrckv).Value;
                    // The module type is compared case-insensitively against the two listed types.
                    // Any other module clears the flag, but an absent ModuleType leaves it
                    // unchanged.
                    isLowFlowPump = (String.Compare(strModuleType, "G1376A", true) == 0 || String.Compare(strModuleType, "G2226A", true) == 0);
                }

                configResources.GetResourceProperty("Capabilities_NumberOfCompressibilitySettingsSupported", out smrckv);
                if (smrckv != null)
                {
                    // Each value is cast to the expected key type. A property stored under a
                    // different type throws InvalidCastException, which is traced and rethrown
                    // into the outer handler of SetMethodSettings, ending that migration before
                    // any item is written.
                    numCompress = ((IRCKeyValueInt)smrckv).Value;
                }

                configResources.GetResourceProperty("Capabilities_IsPrimaryChannelSupported", out smrckv);
                if (smrckv != null)
                {
                    isPrimaryChannelSupp = ((IRCKeyValueBool)smrckv).Value;
                }

                configResources.GetResourceProperty("Capabilities_NumberOfPumpChannelsSupported", out smrckv);
                if (smrckv != null)
                {
                    // This count gates the channel 2 to 4 item writes and decides how many solvent
                    // ratio columns the timetable reads.
                    numPumpChannelsSupp = ((IRCKeyValueInt)smrckv).Value;
                }

                configResources.GetResourceProperty("Capabilities_IsFlowRampDownSettingSupported", out smrckv);
                if (smrckv != null)
                {
                    isFRampDownSupp = ((IRCKeyValueBool)smrckv).Value;
                }

                configResources.GetResourceProperty("Capabilities_IsStrokeSynchronizationSupported", out smrckv);
                if (smrckv != null)
                {
                    IsStrokeSyncSupp = ((IRCKeyValueBool)smrckv).Value;
                }

                configResources.GetResourceProperty("Capabilities_NumberOfStrokeSettingsSupported", out smrckv);
                if (smrckv != null)
                {
                    numStrokeSettings = ((IRCKeyValueInt)smrckv).Value;
                }

                configResources.GetResourceProperty("Capabilities_SolventTypeDefinitionSupported", out smrckv);
                if (smrckv != null)
                {
                    solventTypeDefSupp = ((IRCKeyValueString)smrckv).Value;
                }

                configResources.GetResourceProperty("Capabilities_IsSolventSelectionValveSupported", out smrckv);
                if (smrckv != null)
                {
                    // Valve positions are written only when this flag and
                    // IsSolventSelectionValveInstalled are both true.
                    isSSVSupported = ((IRCKeyValueBool)smrckv).Value;
                }

                configResources.GetResourceProperty("IsSolventSelectionValveInstalled", out smrckv);
                if (smrckv != null)
                {
                    isSSVInstalled = ((IRCKeyValueBool)smrckv).Value;
                }               
            }
            catch (Exception e)
            {
                TraceMe.TraceException(3, strTraceComponent, e.ToString());
                throw;
            }
            finally
            {
                smrckv = null;
                TraceMe.Exit(3, "PumpResourceManager::GetConfigDetails");
            }
        }
    }
}
