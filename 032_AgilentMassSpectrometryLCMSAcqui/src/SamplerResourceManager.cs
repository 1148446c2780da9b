/*
 * Migrates sampler settings read from a ChemData access object into key-value resource maps:
 * SetMethodSettings copies single method properties, GetPretreatmentData rebuilds the
 * injector-program instruction table, and GetMethodMetaData returns metadata XML telling whether
 * that table has rows. SetMethodSettings first runs GetConfigDetails, which stores two capability
 * flags and the external-contacts usage in fields. Output table rows are migrated only if that
 * usage was read as InjectorProgramOutput on this same instance. IsHPALS, set by the caller,
 * changes which column each parameter comes from, so it must be set before GetPretreatmentData.
 * Each table row is sent by its function code to one handler, and a failing row is dropped without
 * stopping the others.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.CybeVo
{
    /// <summary>
    /// class containing functions to set Sampler related resources
    /// </summary>
    class SamplerResourceManager
    {
        //
        // INTERNAL VARIABLES
        //
        private CommonResourceManager mDataManager;
        /// <summary>
        /// Set only through IsHPALS by the caller. When true, the table reader inserts a Param5
        /// column, which moves Command from temp[6] to temp[7]. Several code mappings also take
        /// their other branch: position code 1, needle-wash codes 0 and 2, and the Mix speed and
        /// repetition columns.
        /// </summary>
        private bool isHPALS = false;
        /// <summary>
        /// Filled by GetConfigDetails from the Capabilities_IsSampleFlushOutFactorSupported
        /// property. SetMethodSettings uses it as the write decision for
        /// Auxiliary_SampleFlushOutFactor, so that key keeps its current map value when the
        /// property is missing or false.
        /// </summary>
        private bool isSampleFlushOutFactorSupp = false;
        /// <summary>
        /// Filled by GetConfigDetails from Capabilities_IsDrawPositionDetectionSupported. It
        /// decides whether Auxiliary_DrawPositionDetectionEnabled is written in the same way as the
        /// flush-out flag above.
        /// </summary>
        private bool isDrawPositionDetectionSupp = false;
        
        
        // This string will be updated for logging a particular functionality
        private string strLog = string.Empty;
        /// <summary>
        /// Text of the ExternalContacts_Usage config property, stored by GetConfigDetails.
        /// GetOutputFunctionDetails compares it with InjectorProgramOutput, ignoring case, and adds
        /// no Output entry for any other value. That includes the empty default when
        /// SetMethodSettings has not yet run on this instance.
        /// </summary>
        private string externalContactsUsage = string.Empty;

        /// <summary>
        /// Sampler Resource Manager constructor
        /// </summary>
        public SamplerResourceManager()
        {
            TraceMe.TR_SET_MODULE("MethodMigrator");
            TraceMe.Entry(3, "SamplerResourceManager::SamplerResourceManager");
            // Initialize member
            this.mDataManager = new CommonResourceManager();
            TraceMe.Exit(3, "SamplerResourceManager::SamplerResourceManager");
        }

        /// <summary>
        /// Release log handler
        /// </summary>
        internal void Cleanup()
        {
            // The logger handle is released only when one exists; the lines after it clear the
            // reference whether or not it was present.
            if (null != this.mDataManager.mLogger)
            {
                this.mDataManager.mLogger.ReleaseLogHandler();
            }

            // After Cleanup, mDataManager is null. Any later migration call on this instance that
            // reaches mDataManager, for writing resources or fetching table entries, throws
            // NullReferenceException, so Cleanup must be the last call.
            this.mDataManager.mLogger = null;
            this.mDataManager = null;
        }

        /// <summary>
        /// Not read from configuration. The caller sets it to choose the HPALS column layout and
        /// code mappings; left false, every row is read with the non-HPALS positions.
        /// </summary>
        public bool IsHPALS
        {
            get { return isHPALS; }
            set { isHPALS = value; }
        }

        /// <summary>
        /// API to migrate Sampler settings
        /// </summary>
        /// <param name="icda">CDS ChemData Object</param>
        /// <param name="moduleType">Module Type String</param>
        /// <param name="configResources">Configuration Resources Object</param>
        /// <param name="methodResources">Method Resources Object</param>
        /// <param name="methodItemValueMap">Method Resource properties map</param>
        /// <param name="KeyVals"> stores the key,value pair to be mapped from the 3.4 XMLS</param>
        /// <returns>true on successfull migration; false on failure</returns>
        internal bool SetMethodSettings(HpChemIfc.IChemDataAccess icda,
            string moduleType,
            Agilent.RapidControl.ResourceInterfaces.IRCResources configResources,
            Agilent.RapidControl.ResourceInterfaces.IRCResources methodResources,
            Dictionary<string, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue> methodItemValueMap,
            List<KeyValueMapping> KeyVals)
        {
            TraceMe.Entry(3, "SamplerResourceManager::SetSamplerMethodSettings");


            // bRetVal serves two purposes. Inside the loop it is a per-key flag meaning "write
            // this key". After the loop it is forced to true, so a completed call returns true and
            // any failure that is not contained reaches the caller as an exception, never as
            // false.
            bool bRetVal = false;
            bool val = false;
            string strKeyName = string.Empty;
            string strValue = string.Empty;
            object objValue = null;
            Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue iRCKeyVal = null;
            // The key-value types named in each mapping's Datatype are looked up by name in the
            // RapidControlIF assembly loaded below. A Datatype name that the assembly does not
            // contain gives a null Type.
            System.Reflection.Assembly RC_Assembly = null;
            try
            {
                //  Load the RC assembly to get the type information
                RC_Assembly = System.Reflection.Assembly.Load("RapidControlIF");

                // Get the configuration details from the Config Data
                GetConfigDetails(configResources);

                // Mappings are handled in list order. kvm.Key names the target entry in
                // methodItemValueMap, and kvm.Value is the ChemData path to read. Order matters
                // for HighThroughput_OverlappedInjection_StartMode, which reads the Enabled entry
                // from the same map; that entry holds the migrated value only if its mapping came
                // earlier in the list.
                foreach (KeyValueMapping kvm in KeyVals)
                {
                    // Reset for every mapping, so a skip decided for one key never carries over to
                    // the next.
                    bRetVal = true;
                    strKeyName = kvm.Key;
                    strValue = kvm.Value;
                    strLog = String.Format("Migrating {0}", strKeyName);

                    // TimeTable mappings get no read and no write here; their target entries keep
                    // whatever the map already held.
                    if (strKeyName != "TimeTable")
                    {
                        try
                        {
                                // This first read is used to test for presence and supplies the
                                // value for every type other than string and int. The string and
                                // int branches below read the same path a second time to get their
                                // converted form.
                                objValue = icda.Get(strValue, "VARIANT", 0);
                        }
                        catch (COMException e)
                        {
                            TraceMe.TracePrint(3, "", Agilent.MassSpectrometry.LCMSAcquisition.CybeVo.Properties.Resources.IDS_EXCEPTION + e.Message);
                            // A COMException whose message contains the IDS_NDR_ABSENT resource
                            // text skips only this key. Any other COM failure is rethrown, ends
                            // the loop through the outer catch and prevents the final
                            // WriteResourceItems call.
                            if (e.Message.Contains(Agilent.MassSpectrometry.LCMSAcquisition.CybeVo.Properties.Resources.IDS_NDR_ABSENT))
                            {
                                strLog = string.Format(Agilent.MassSpectrometry.LCMSAcquisition.CybeVo.Properties.Resources.IDS_FAILED_MIGRATEPROPERTY, strKeyName, "Sampler");
                                continue;//continue for the other properties
                            }
                            else
                            {
                                throw;
                            }
                        }

                        // A null read leaves the target entry untouched, so it keeps the value the
                        // map held on entry.
                        if (objValue != null)
                        {
                            #region property setting

                            // Resolved for each mapping from its Datatype string. If the result is
                            // null, none of the type checks match and the reflective write further
                            // down throws, which the empty catch there contains, so the key is
                            // skipped.
                            Type type = RC_Assembly.GetType(kvm.Datatype);

                            // String and int targets are normalised here. For example, a variant
                            // 3.0 read for an int target becomes 3 through Convert.ToInt32, which
                            // rounds fractional numbers to the nearest even integer (2.5 becomes
                            // 2).
                            if (type == typeof(Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString))
                            {
                                objValue = icda.Get(strValue, "VARIANT", 0).ToString();
                            }
                            else if (type == typeof(Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt))
                            {
                                objValue = Convert.ToInt32(icda.Get(strValue, "VARIANT", 0));
                            }
                            else if (strKeyName.Contains("ValveSwitching_SwitchTime"))
                            {
                                // Because of the else-if chain, this branch is reached only when
                                // the target type is neither string nor int, for example bool or
                                // double. For the two module types matched here, every
                                // ValveSwitching_SwitchTime key is vetoed.
                                if (moduleType.Contains("G1313A") || moduleType.Contains("G1329A"))
                                {
                                    // For ALS, migration of Valve Injection Program is not required;
                                    // the upgraded method will contain default values for Valve Injection Program;
                                    // hence continuing without trying to migrate for ALS.
                                    bRetVal = false;
                                }
                                else 
                                {
                                    double swtime = Convert.ToDouble(objValue);
                                    if (swtime != 0)
                                    {
                                        if (strKeyName.Contains("Enabled"))
                                            objValue = true;
                                    }
                                    else
                                    {
                                        if (strKeyName.Contains("Enabled"))
                                            objValue = false;
                                        else
                                            bRetVal = false; // valve switch time is not supported for WPS devices
                                    }
                                }
                            }
                            // Key-specific rules run only for keys that are still marked for
                            // writing. For the two Auxiliary keys, the capability flag from
                            // GetConfigDetails replaces the write decision; other keys keep the
                            // decision made above.
                            if (bRetVal)
                            {
                                switch (strKeyName)
                                {
                                    case("Auxiliary_SampleFlushOutFactor"):
                                        bRetVal = isSampleFlushOutFactorSupp;
                                        break;
                                    case("Auxiliary_DrawPositionDetectionEnabled"):
                                        bRetVal = isDrawPositionDetectionSupp;
                                        break;
                                    // GetInjectionMode turns the raw value into Standard or
                                    // NeedleWash. That string is then written to whatever type the
                                    // mapping names.
                                    case ("Injection_Mode"):
                                        objValue = GetInjectionMode(objValue);
                                        break;
                                    // Any positive integer gives WashLocation; zero or a negative
                                    // number gives FlushPort. For example, 2 gives WashLocation
                                    // and 0 gives FlushPort. Text that is not an integer makes
                                    // Convert.ToInt32 throw out of the method.
                                    case ("NeedleWash_Mode"):
                                        if (Convert.ToInt32(objValue) > 0)
                                            objValue = "WashLocation";
                                        else
                                            objValue = "FlushPort";
                                        break;
                                    case ("HighThroughput_OverlappedInjection_StartMode"):
                                        // enhanced method migration
                                        methodItemValueMap.TryGetValue("HighThroughput_OverlappedInjection_Enabled", out iRCKeyVal);
                                        // If the map has no Enabled entry, the start mode is
                                        // written without conversion. If the entry exists and
                                        // reads false, the start mode is not written at all.
                                        if (iRCKeyVal != null)
                                        {
                                            // The Enabled entry is read through the bool
                                            // interface. Its Value reflects the migrated setting
                                            // only when the Enabled mapping came before this one
                                            // in KeyVals; otherwise it is the value the map held
                                            // on entry.
                                            val = ((iRCKeyVal as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueBool).Value);
                                            if (val) // enabled = true
                                            {
                                                // Worked case: raw 1 becomes PrefetchVial for the
                                                // two matched module types and
                                                // WhenSampleIsFlushedOut for the others. Raw 0
                                                // becomes an empty string in both cases.
                                                if (moduleType.Contains("G1313A") || moduleType.Contains("G1329A"))
                                                    objValue = GetOverlapInjModeALS(objValue);
                                                else
                                                    objValue = GetOverlapInjModeWPS(objValue);
                                            }
                                            else
                                            {
                                                bRetVal = false;
                                            }
                                        }
                                        break;
                                }

                            }

                            // Failures while writing one key are contained here, so the loop moves
                            // on to the next mapping.
                            try
                            {
                                // A key is written only if no rule above vetoed it and a value is
                                // still present.
                                if (bRetVal && objValue != null)
                                {
                                    // Bool targets are converted last, after the key rules. A
                                    // non-zero number gives true. A string must read True or False
                                    // in any case, or Convert.ToBoolean throws and the empty catch
                                    // below skips the key.
                                    if (type == typeof(Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueBool))
                                    {                                       
                                        objValue = Convert.ToBoolean(objValue);
                                    }
                                    // Sets the Value property by reflection on the type resolved
                                    // from Datatype, so this one call covers every key-value
                                    // interface. If the map has no entry named strKeyName, the
                                    // indexer throws KeyNotFoundException, which the empty catch
                                    // contains.
                                    type.InvokeMember("Value", System.Reflection.BindingFlags.SetProperty, null, methodItemValueMap[strKeyName], new Object[] { objValue });
                                }
                            }
                            catch (System.MissingMethodException me)
                            {
                                // MissingMethodException means the resolved type offers no
                                // settable Value that fits this argument. The trace and the status
                                // text record it, and the loop continues.
                                TraceMe.TracePrint(3, "", Agilent.MassSpectrometry.LCMSAcquisition.CybeVo.Properties.Resources.IDS_EXCEPTION + me.Message);
                                strLog = String.Format("Failed to migrate {0}, as the corresponding property does not exist for current device type.", strKeyName);
                            }
                            catch
                            {
                            }
                            #endregion
                        }
                    }
                }
                // All updated entries are written to the method resources once, after every
                // mapping has been handled. A throw anywhere above skips this write completely.
                this.mDataManager.WriteResourceItems(methodResources, methodItemValueMap);
                bRetVal = true;
            }
            catch (Exception xmlEx)
            {
                // Every failure not contained inside the loop ends here. It is traced, written to
                // mDataManager.mLogger and rethrown, so callers see the exception instead of a
                // false result.
                TraceMe.TracePrint(3, "",  Agilent.MassSpectrometry.LCMSAcquisition.CybeVo.Properties.Resources.IDS_EXCEPTION+xmlEx.Message);
                bRetVal = false;
                strLog = Agilent.MassSpectrometry.LCMSAcquisition.CybeVo.Properties.Resources.IDS_EXCEPTION + " " + xmlEx.Message;
                this.mDataManager.mLogger.WriteLog(strLog);
                throw;
            }
            finally
            {
                // Assigning null to the parameter clears only this method's copy of the reference;
                // the caller's object is left as it was.
                if (icda != null)
                    icda = null;

                RC_Assembly = null;

                TraceMe.Exit(3, "SamplerResourceManager::SetSamplerMethodSettings");
            }
            // Reached only after the loop and the write have succeeded, so the value here is true.
            return bRetVal;
        }
        /// <summary>
        /// API to get the configuration status of externalContacts
        /// </summary>
        /// <param name="configResources">Configuration Resources Object</param>
        /// <returns></returns>
        private void GetConfigDetails(Agilent.RapidControl.ResourceInterfaces.IRCResources configResources)
        {
            TraceMe.Entry(3, "SamplerResourceManager::GetConfigDetails");
            Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue objVal=null, objVal1=null;          
            try
            {

                // Each property is read only if the config holds it; if it is absent, the matching
                // field keeps its earlier value, which is empty or false on a new instance.
                configResources.GetResourceProperty("ExternalContacts_Usage", out objVal);
                if (objVal != null)
                {
                    // Whatever the key-value object's ToString returns is stored as the usage text
                    // that GetOutputFunctionDetails compares.
                    externalContactsUsage = (objVal).ToString();
                }
                // objVal is reused for the flush-out capability after the usage read, so the check
                // below tests this property and not the usage one.
                configResources.GetResourceProperty("Capabilities_IsSampleFlushOutFactorSupported", out objVal);
                configResources.GetResourceProperty("Capabilities_IsDrawPositionDetectionSupported", out objVal1);
                if (objVal != null)
                {
                    // Both capability values must implement the bool interface. Any other type
                    // makes the as-cast null and the Value access throw; the error is traced here
                    // and rethrown to SetMethodSettings.
                    isSampleFlushOutFactorSupp= (objVal as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueBool).Value;
                }
                if (objVal1 != null)
                {
                    isDrawPositionDetectionSupp = (objVal1 as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueBool).Value;
                }
            }
            catch (Exception xmlEx)
            {
                TraceMe.TracePrint(3, "",  Agilent.MassSpectrometry.LCMSAcquisition.CybeVo.Properties.Resources.IDS_EXCEPTION+xmlEx.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "SamplerResourceManager::GetConfigDetails");
                objVal = null;
                objVal1 = null;
            }
        }
        
        /// <summary>
        /// Get Overlap Injection mode WPS Method
        /// </summary>
        /// <param name="objVal"></param>
        /// <returns></returns>
        private static object GetOverlapInjModeWPS(object objVal)
        {
            // if v3-4 present, convert it into equivalent v4, else send ""
            // 0=none; 1=wsif; 2=FixedTime
            if (objVal.ToString() == "0")
                objVal = "";
            else if (objVal.ToString() == "1")
                objVal = "WhenSampleIsFlushedOut";
            else if (objVal.ToString() == "2")
                objVal = "AfterPeriodOfTime";

            // Codes other than 0, 1 and 2 come back as the original object. For example, 3 stays 3
            // and is written to the target as is.
            return objVal;
        }

        /// <summary>
        /// Get Overlap Injection mode ALS Method
        /// </summary>
        /// <param name="objVal"></param>
        /// <returns></returns>
        private static object GetOverlapInjModeALS(object objVal)
        {
            // if v3-4 present, convert it into equivalent v4, else send ""
            // 0=none; 1=prefetch vial; 2=overlap injection cycle
            if (objVal.ToString() == "0")
                objVal = "";
            else if (objVal.ToString() == "1")
                objVal = "PrefetchVial";
            else if (objVal.ToString() == "2")
                objVal = "OverlapInjectionCycle";

            // Worked case: 2 becomes OverlapInjectionCycle. Any code outside 0-2, such as 5,
            // passes through unchanged.
            return objVal;
        }
           
        /// <summary>
        /// The comparison is on exact text, so only a value whose ToString is exactly -4 gives
        /// Standard. The result is always one of the two strings and never the input object.
        /// </summary>
        private static object GetInjectionMode(object objVal)
        {
            // if vial location equals -4 injection mode is standard else  it is Needlewash
            if (objVal.ToString() == "-4")
                 objVal = "Standard";
            else
                objVal = "NeedleWash";

            return objVal;
        }
      
        
        /// <summary>
        /// API to get the Method Metadata
        /// </summary>
        /// <param name="icda">CDS Chemdata Object</param>
        /// <returns></returns>
        internal string GetMethodMetaData(HpChemIfc.IChemDataAccess icda)
        {
            TraceMe.Entry(3, "SamplerResourceManager::GetMethodMetaData");

            string sMethodMetaData = string.Empty;
            int bUseInjectorProgram = 0;
            object BinaryDataTemp = null;
            XmlDocument sMethodMetaDataXMLDoc = new XmlDocument();
            string strValue;
            try
            {
                // The row count in the injector-program table header is the only ChemData input.
                // The metadata records only whether that count is positive.
                strValue = "reg[setpoint].obj[1].ndr[InjProgram].tabhdr[NumberOfRows]";

                BinaryDataTemp = icda.Get(strValue, "VARIANT", 0);
                // Worked case: a row count of 5 gives 1, and 0 gives 0. A null read or text that
                // is not an integer also leaves 0, because TryParse writes 0 when it fails.
                if( BinaryDataTemp != null && int.TryParse(BinaryDataTemp.ToString(), out bUseInjectorProgram))
                { 
                   bUseInjectorProgram = (bUseInjectorProgram>0) ? 1:0;
                }
                
                // Nothing assigns sMethodMetaData before this check, so the default metadata XML
                // from the resources is what gets loaded and edited.
                if (String.IsNullOrEmpty(sMethodMetaData))
                {
                    // Assign default MetaData XML
                    sMethodMetaData = Agilent.MassSpectrometry.LCMSAcquisition.CybeVo.Properties.Resources.METHOD_METADATA_XML;
                }
                sMethodMetaDataXMLDoc.LoadXml(sMethodMetaData);
                // The XPath // finds the first PretreatmentSetting element anywhere in the
                // document. If there is none, searchNode is null and the loop below throws, which
                // the catch turns into an empty result.
                XmlNode searchNode = sMethodMetaDataXMLDoc.SelectSingleNode("//PretreatmentSetting");

                foreach (XmlNode childNode in searchNode.ChildNodes)
                {
                    // Child elements are handled as name/value pairs in document order. An element
                    // whose text is UseInjectorProgram, in any letter case, is the name, and its
                    // next sibling receives the value. Every matching name is updated, not only
                    // the first.
                    if (childNode.InnerText.Equals("UseInjectorProgram", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // When the matching element is the last child, NextSibling is null and
                        // this throws, which again ends in an empty string.
                        childNode.NextSibling.InnerText = bUseInjectorProgram.ToString();
                    }
                }
                // The whole edited document is returned as a string, including the updated flag.
                sMethodMetaData = sMethodMetaDataXMLDoc.InnerXml;

                return sMethodMetaData;
            }
            catch(Exception ex)
            {
                // ignore any error as it is optional to have validation flag
                TraceMe.TracePrint(3, "SamplerResourceManager::GetMethodMetaData", Agilent.MassSpectrometry.LCMSAcquisition.CybeVo.Properties.Resources.IDS_EXCEPTION + ex.Message);
                // Any failure returns an empty string, including a failed ChemData read, so
                // callers must treat empty as "no metadata".
                return string.Empty;
            }
            finally
            {
                sMethodMetaDataXMLDoc = null;

                if (icda != null)
                    icda = null;

                TraceMe.Exit(3, "SamplerResourceManager::GetMethodMetaData");
            }
        }
        /// <summary>
        /// API to get the Pretreatment function data
        /// </summary>
        /// <param name="icda">CDS Chemdata Object</param>
        /// <param name="pretreatmentResources">Pretreatment Method Resources Object</param>
        /// <param name="pretreatmentItemValueMap">Pretreatment Method Resource properties map</param>
        /// <returns></returns>
        internal bool GetPretreatmentData(HpChemIfc.IChemDataAccess icda,
            Agilent.RapidControl.ResourceInterfaces.IRCResources pretreatmentResources,
            Dictionary<string, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue> pretreatmentItemValueMap,
            bool bWellPlate)
        {
            object objValue = null;
            string strKeyName = string.Empty;
            int nTreatRows = 0;
            int nTreatCols = 0;

            // Keys lists the column names in column order: column n of the table reads the cell
            // named Keys[n-1]. Without HPALS the list is FunctionCode, Param0-Param4 and Command,
            // 7 keys. With HPALS, Param5 is inserted before Command, making 8 keys.
            List<string> Keys = new List<string>();
            try
            {              
                Keys.Add("FunctionCode");
                Keys.Add("Param0");
                Keys.Add("Param1");
                Keys.Add("Param2");
                Keys.Add("Param3");
                Keys.Add("Param4");               
                if (isHPALS)
                    Keys.Add("Param5");
                Keys.Add("Command");
               
                // Both table dimensions come from the table header. A null read leaves the count
                // at 0, and a row count of 0 means nothing is added and nothing is written.
                strKeyName = "reg[setpoint].obj[1].ndr[InjProgram].tabhdr[NumberOfRows]";
                objValue = icda.Get(strKeyName, "VARIANT", 0);
                if (objValue != null)
                {
                    nTreatRows = Convert.ToInt32(objValue);
                }
               
                // NumberOfCol must not exceed Keys.Count, because each column index picks its cell
                // name from Keys. A larger count throws ArgumentOutOfRangeException on the first
                // row, and that exception reaches the caller.
                strKeyName = "reg[setpoint].obj[1].ndr[InjProgram].tabhdr[NumberOfCol]";
                objValue = icda.Get(strKeyName, "VARIANT", 0);
                if (objValue != null)
                {
                    nTreatCols = Convert.ToInt32(objValue);
                }

                // Both return paths give true; the resources are written only when at least one
                // row exists.
                if (nTreatRows > 0)
                {
                    string KeyValueColName =  "InstructionTable";

                    // The target collection is looked up under the fixed name InstructionTable. A
                    // missing key throws to the caller. A value that is not a collection gives
                    // null, and then every row handler fails on AddNewEntry and its row is
                    // dropped.
                    Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection InjInst_t = 
                        pretreatmentItemValueMap[KeyValueColName] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection;

                    // Rows and columns are 1-based in the ChemData cell path but 0-based in temp.
                    for (int nRow=1; nRow<=nTreatRows;nRow++)
                    {
                        // A new array for each row keeps one row's values out of the next. A cell
                        // whose read returns null stays null; the later Convert calls turn a null
                        // string into 0, and the switches send it to their default case.
                        string[] temp = new string[nTreatCols];
                    
                        for(int nCol=1; nCol<=nTreatCols; nCol++)
                        {                            
                            // Worked case: row 2, column 3 reads the cell tabcell[2,Param1] and
                            // stores its text in temp[2].
                            strKeyName = "reg[setpoint].obj[1].ndr[InjProgram].tabcell[" + nRow.ToString() + "," + Keys[nCol-1] + "]";
                            objValue = icda.Get(strKeyName, "VARIANT", 0);
                            if (objValue != null)
                            {
                                temp[nCol-1] = objValue.ToString();
                            }
                        }

                      

                         // Test for Pretreatment
                        GetPretreatFunctionDetails(temp,InjInst_t, bWellPlate);
                    }

                    // The updated instruction table is written once, after all rows. A row failure
                    // contained in GetPretreatFunctionDetails does not prevent this write.
                    this.mDataManager.WriteResourceItems(pretreatmentResources, pretreatmentItemValueMap);
                    return true;
                }
            }
            catch
            {
                // Exceptions from the header reads, the collection lookup or the write pass to the
                // caller unchanged; the finally block still runs.
                throw;
            }
            finally
            {
                if (icda != null)
                    icda = null;
            }
            return true;
        }

      /// <summary>
      /// Function details for Pretreatment
      /// </summary>
      /// <param name="temp"></param>
      /// <param name="pretreatTable"></param>
        private void GetPretreatFunctionDetails(string[] temp, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection pretreatTable, bool bWellPlate)
        {
            // Every handler except Move traces and rethrows. Catching here means a malformed row
            // loses only itself, and the loop in GetPretreatmentData carries on with the next row.
            // An entry the handler already appended with AddNewEntry is not removed here.
            try
            {
                // temp[0] is the FunctionCode column, compared as text. A code rendered
                // differently, such as 3.0, or an unknown code matches no case, and the row adds
                // nothing.
                switch (temp[0])
                {
                    case "0":
                        GetDrawFunctionDetails(temp, pretreatTable);
                        break;
                    case "1":
                        GetEjectFunctionDetails(temp, pretreatTable);
                        break;
                    case "2":
                        GetMixFunctionDetails(temp, pretreatTable);
                        break;
                    case "3":
                        GetInjectFunctionDetails(temp, pretreatTable);
                        break;
                    case "4":
                        GetWaitFunctionDetails(temp, pretreatTable);
                        break;
                    case "5":
                        GetValveFunctionDetails(temp, pretreatTable);
                        break;
                    case "6":
                        GetNeedleFunctionDetails(temp, pretreatTable);
                        break;
                    case "7":
                        GetRemoteFunctionDetails(temp, pretreatTable);
                        break;
                    case "8":
                        GetWaitForFunctionDetails(temp, pretreatTable);
                        break;
                    case "9":
                        GetRepeatFunctionDetails(temp, pretreatTable);
                        break;
                    case "10":
                        GetEndRepeatFunctionDetails(temp, pretreatTable);
                        break;
                    case "11":
                        GetCommentFunctionDetails(temp, pretreatTable);
                        break;
                    // Code 12 has two meanings, chosen by the caller's bWellPlate flag: an
                    // external-contact step when true, and a vial move otherwise.
                    case "12":
                        if (bWellPlate)
                            GetContactFunctionDetails(temp, pretreatTable);
                        else
                            GetMoveFunctionDetails(temp, pretreatTable);
                        break;
                    case "13":
                        GetOutputFunctionDetails(temp, pretreatTable);
                       break;
                    // Codes 14 and 15 both become a wash step; the handler never checks which of
                    // the two it received.
                    case "14":
                    case "15":
                        GetNeedleWashFunctionDetails(temp, pretreatTable);
                        break;
                    default:
                        break;
                } 
           }
           catch
             {
              //  ignore any exception and continue migration
               return;
             }
       }
        /// <summary>
        /// Move Function details for Pretreatment
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="pretreatTable"></param>
        private void GetMoveFunctionDetails(string[] temp, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection pretreatTable)
        {
            try
            {
                // Move reads FromVial from temp[1] (Param0) and ToVial from temp[2] (Param1), both
                // as integers, with a null cell giving 0.
                Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection SingleInst = (Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection)pretreatTable.AddNewEntry("Move");
                Dictionary<string, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue> Instrow;

                Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                if (Instrow != null)
                {
                    (Instrow["FromVial"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(temp[1]);
                    (Instrow["ToVial"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(temp[2]);
                }
            }
            catch
            {
                // Unlike the other handlers, this one neither traces nor rethrows. A failure
                // leaves the Move entry with only the fields set before the throw.
                return;
            }
        }
        
        /// <summary>
        /// Needle Wash Function details for Pretreatment
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="pretreatTable"></param>
      private void GetNeedleWashFunctionDetails(string[] temp, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection pretreatTable)
        {
            TraceMe.Entry(3, "SamplerResourceManager::GetNeedleWashFunctionDetails");
            try
            {
            //needlewashmode - FlushPort, Location, AsMethod, Seat
            string strNeedleMode = string.Empty;
                // The Wash entry is added before the mode is known; the mode-specific fields are
                // added to it afterwards as sub-entries.
                Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection SingleInst = (Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection)pretreatTable.AddNewEntry("Wash");
            Dictionary<string, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue> Instrow;

            Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);

                if (Instrow != null)
                {

                    // temp[1] (Param0) chooses the mode. Without HPALS, 0 gives AsMethod and 2
                    // gives Location; with HPALS, 0 gives FlushPort and 2 gives Seat. Code 1 and
                    // any other value except -987654321, such as 37, give Location.
                    switch (temp[1])
                    {
                        case "0":
                            if (isHPALS)
                                strNeedleMode = "FlushPort";
                            else
                                strNeedleMode = "AsMethod";
                            break;
                        // For -987654321 the mode stays an empty string. It is still written, but
                        // it matches neither follow-up block, so no further fields are added.
                        case "-987654321":
                            break;
                        case "1":
                            strNeedleMode = "Location";
                        break;
                        case "2":
                            if (isHPALS)
                                strNeedleMode = "Seat";
                            else
                                strNeedleMode = "Location";
                            break;
                        default: strNeedleMode = "Location";
                            break;
                    }
                    (Instrow["Mode"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = strNeedleMode;

                    // Location mode adds Location and Cycles sub-entries. Cycles is always taken
                    // from temp[2] (Param1) as an integer.
                    if (strNeedleMode == "Location")
                    {
                        //1 to 140
                        //add location - string (only numbers)
                        //add cycles - int
                        SingleInst.AddNewEntry("Location");
                        SingleInst.AddNewEntry("Cycles");

                        // Fetched again after AddNewEntry, so the lookups below can find the
                        // entries just added.
                        Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                        // With HPALS, the location text is taken from temp[3] (Param2) as it
                        // stands, without any range check.
                        if (isHPALS)
                        {
                            (Instrow["Location"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = temp[3];
                        }
                        else
                        {
                            // Wellplate - legacy support
                            int val;
                            // Without HPALS, the location is the mode value from temp[1] itself
                            // and is kept only if it parses to 1-140. Worked case: 37 gives
                            // Location 37; 200 leaves Location unset. 0 never gets here, because
                            // it maps to AsMethod.
                            bool succ = Int32.TryParse(temp[1], out val);
                            if (succ && val > 0 && val <= 140)
                            {
                                (Instrow["Location"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = temp[1];
                            }
                        }
                        (Instrow["Cycles"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(temp[2]);
                    }

                    // FlushPort (HPALS code 0) and Seat (HPALS code 2) add a Time sub-entry read
                    // from temp[5] (Param4) as a double. AsMethod and Location add no time.
                    if (strNeedleMode == "FlushPort" || strNeedleMode == "Seat")
                    {
                        //add time - double
                        SingleInst.AddNewEntry("Time");
                        Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                        (Instrow["Time"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueDouble).Value = Convert.ToDouble(temp[5]);
                    }


                }
            }
            catch (Exception ex)
            {
                 // The trace and the status text are set, then the exception goes to
                 // GetPretreatFunctionDetails, which drops the row.
                 TraceMe.TracePrint(3, "", "Exception while migrating NeedleWash Injector Program:- " + ex.Message);
                strLog = "Failed to migrate NeedleWash Injector Program."; 
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "SamplerResourceManager::GetNeedleWashFunctionDetails");
            }
        }

      /// <summary>
      /// Output Function details for Pretreatment
      /// </summary>
      /// <param name="temp"></param>
      /// <param name="pretreatTable"></param>
      private void GetOutputFunctionDetails(string[] temp, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection pretreatTable)
      {
          TraceMe.Entry(3, "SamplerResourceManager::GetOutputFunctionDetails");
          try
          {
              // Output rows are created only when the stored external-contacts usage equals
              // InjectorProgramOutput, ignoring case. For any other usage, no entry is appended
              // and the row is left out of the migrated table.
              if (String.Compare(externalContactsUsage, "InjectorProgramOutput", true) == 0)
              {
                  Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection SingleInst = (Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection)pretreatTable.AddNewEntry("Output");
                  Dictionary<string, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue> Instrow;

                  Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);

                  // OutputValue is temp[1] (Param0) as an integer. A null cell gives 0; text that
                  // is not an integer throws, and the row is dropped.
                  if (Instrow != null)
                  {
                      (Instrow["OutputValue"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(temp[1]);
                  }
              }
          }
          catch (Exception ex)
          {
              TraceMe.TracePrint(3, "", "Exception while migrating Comment Injector Program:- " + ex.Message);
              strLog = "Failed to migrate Output Function for Injector Program.";
              throw;
          }
          finally
          {
              TraceMe.Exit(3, "SamplerResourceManager::GetOutputFunctionDetails");
          }
    }
        /// <summary>
        /// Contact Function details for Pretreatment
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="pretreatTable"></param>
      private void GetContactFunctionDetails(string[] temp, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection pretreatTable)
      {
            TraceMe.Entry(3, "SamplerResourceManager::GetContactFunctionDetails");
            try
          {
              Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection SingleInst = (Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection)pretreatTable.AddNewEntry("ExternalContact");
              Dictionary<string, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue> Instrow;

              Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);

              if (Instrow != null)
              {
                  // temp[1] codes 0-3 select Contact1 to Contact4. Any other code sets no contact.
                  switch (temp[1])
                  {
                      case "0":
                          (Instrow["Contact"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = "Contact1";
                          break;
                      case "1":
                          (Instrow["Contact"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = "Contact2";
                          break;
                      case "2":
                          (Instrow["Contact"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = "Contact3";
                          break;
                      case "3":
                          (Instrow["Contact"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = "Contact4";
                          break;
                      default:
                          break;
                  }
                  // temp[2]: 0 gives Open and 1 gives Closed; other values set no state.
                  switch (temp[2])
                  {
                      case "0":
                          (Instrow["ContactState"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = "Open";
                          break;
                      case "1":
                          (Instrow["ContactState"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = "Closed";
                          break;
                      default:
                          break;
                  }
              }

          }
          catch (Exception ex)
          {
              TraceMe.TracePrint(3, "", "Exception while migrating ExternalContact Injector Program:- " + ex.Message);
              strLog = "Failed to migrate ExternalContact Injector Program.";
              throw;
          }
          finally
          {
              TraceMe.Exit(3, "SamplerResourceManager::GetContactFunctionDetails");
          }
      }
      /// <summary>
      /// Comment Function details for Pretreatment
      /// </summary>
      /// <param name="temp"></param>
      /// <param name="pretreatTable"></param>
      private void GetCommentFunctionDetails(string[] temp, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection pretreatTable)
      {
          TraceMe.Entry(3, "SamplerResourceManager::GetCommentFunctionDetails");
          try
          {
              Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection SingleInst = (Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection)pretreatTable.AddNewEntry("Comment");
              Dictionary<string, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue> Instrow;

              Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);

              if (Instrow != null)
              {
                  // The comment text is in the Command column. That is temp[7] when the Param5
                  // column is present (HPALS) and temp[6] otherwise. A table with fewer columns
                  // throws IndexOutOfRangeException, and the row is dropped.
                  if (isHPALS)
                  { 
                      (Instrow["Comment"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = temp[7];

                  }
                  else
                  { 
                      (Instrow["Comment"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = temp[6];
                  }
                 
              }
          }
          catch (Exception ex)
          {
              TraceMe.TracePrint(3, "", "Exception while migrating Comment Injector Program:- " + ex.Message);
              strLog = "Failed to migrate Comment Injector Program.";
              throw;
          }
          finally
          {
              TraceMe.Exit(3, "SamplerResourceManager::GetCommentFunctionDetails");
          }
      }

      /// <summary>
      /// Endrepeat Function details for Pretreatment
      /// </summary>
      /// <param name="temp"></param>
      /// <param name="pretreatTable"></param>
      private void GetEndRepeatFunctionDetails(string[] temp, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection pretreatTable)
      {
          TraceMe.Entry(3, "SamplerResourceManager::GetEndRepeatFunctionDetails");
          try
          {
              // RepeatEnd has no parameters, so appending the entry is all this step needs; the
              // map fetched below is not used.
              Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection SingleInst = (Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection)pretreatTable.AddNewEntry("RepeatEnd");
              Dictionary<string, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue> Instrow;

              Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);

          }
          catch (Exception ex)
          {
              TraceMe.TracePrint(3, "", "Exception while migrating RepeatEnd Injector Program:- " + ex.Message);
              strLog = "Failed to migrate RepeatEnd Injector Program.";
              throw;
          }
          finally
          {
              TraceMe.Exit(3, "SamplerResourceManager::GetEndRepeatFunctionDetails");
          }
      }

      /// <summary>
      /// Repeat Function details for Pretreatment
      /// </summary>
      /// <param name="temp"></param>
      /// <param name="pretreatTable"></param>
      private void GetRepeatFunctionDetails(string[] temp, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection pretreatTable)
      {
          TraceMe.Entry(3, "SamplerResourceManager::GetRepeatFunctionDetails");
          try
          {
              Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection SingleInst = (Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection)pretreatTable.AddNewEntry("Repeat");
              Dictionary<string, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue> Instrow;

              Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);

              // Repetitions is temp[1] (Param0) as an integer. A null cell gives 0; text that is
              // not an integer throws, and the row is dropped.
              if (Instrow != null)
              {

                  (Instrow["Repetitions"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(temp[1]);

              }
          }
          catch (Exception ex)
          {
              TraceMe.TracePrint(3, "", "Exception while migrating Repeat Injector Program:- " + ex.Message);
              strLog = "Failed to migrate Repeat Injector Program."; 
              throw;
          }
          finally
          {
              TraceMe.Exit(3, "SamplerResourceManager::GetRepeatFunctionDetails");
          }

      }
      /// <summary>
      /// WaitFor Function details for Pretreatment
      /// </summary>
      /// <param name="temp"></param>
      /// <param name="pretreatTable"></param>
        private void GetWaitForFunctionDetails(string[] temp, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection pretreatTable)
        {
            TraceMe.Entry(3, "SamplerResourceManager::GetWaitForFunctionDetails");
            try
            {

                Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection SingleInst = (Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection)pretreatTable.AddNewEntry("WaitFor");
                Dictionary<string, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue> Instrow;

                Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                if (Instrow != null)
                {

                    // temp[1] codes 3, 8 and 9 select Start, Stop and StartRequest. Any other code
                    // sets no line, but Timeout is still set from temp[2] (Param1) as a double.
                    switch (temp[1])
                    {
                        case "3":
                            (Instrow["Line"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = "Start";
                            break;
                        case "8":
                            (Instrow["Line"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = "Stop";
                            break;
                        case "9":
                            (Instrow["Line"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = "StartRequest";
                            break;
                        default:
                            break;
                    }

                    (Instrow["Timeout"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueDouble).Value = Convert.ToDouble(temp[2]);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "", "Exception while migrating WaitFor Injector Program:- " + ex.Message);
                strLog = "Failed to migrate WaitFor Injector Program.";
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "SamplerResourceManager::GetWaitForFunctionDetails");
            }
        }
        /// <summary>
        /// Remote Function details for Pretreatment
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="pretreatTable"></param>
        private void GetRemoteFunctionDetails(string[] temp, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection pretreatTable)
        {
            TraceMe.Entry(3, "SamplerResourceManager::GetRemoteFunctionDetails");
            try
            {
                Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection SingleInst = (Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection)pretreatTable.AddNewEntry("Remote");
                Dictionary<string, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue> Instrow;

                Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);

                if (Instrow != null)
                {

                    // temp[1] chooses the line: 3 Start, 8 Stop, 2 Prepare, 9 StartRequest. Code 7
                    // also reads temp[2]: 0 gives NotReady, 1 gives PowerOn, and any other value
                    // sets nothing.
                    switch (temp[1])
                    {
                        case "7":
                            if (temp[2] == "0")
                            {
                                (Instrow["Line"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = "NotReady";
                            }
                            else if (temp[2] == "1")
                            {
                                (Instrow["Line"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = "PowerOn";
                            }
 
                            break;
                        case "3":
                            (Instrow["Line"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = "Start";
                            break;
                        case "8":
                             (Instrow["Line"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = "Stop";
                            break;
                        case "2":
                            (Instrow["Line"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = "Prepare";
                            break;
                        case "9":
                             (Instrow["Line"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = "StartRequest";
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "", "Exception while migrating Remote Injector Program:- " + ex.Message);
                strLog = "Failed to migrate Remote Injector Program."; 
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "SamplerResourceManager::GetRemoteFunctionDetails");
            }

        }
        /// <summary>
        /// Needle Function details for Pretreatment
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="pretreatTable"></param>
        private void GetNeedleFunctionDetails(string[] temp, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection pretreatTable)
        {
            TraceMe.Entry(3, "SamplerResourceManager::GetNeedleFunctionDetails");
            try
            {
                string strNeedlePosition = string.Empty;
                string strSourcePosition = string.Empty;
                string strFunction = string.Empty;

                Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection SingleInst = (Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection)pretreatTable.AddNewEntry("Needle");
                Dictionary<string, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue> Instrow;

                Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);

                if (Instrow != null)
                {
                    // temp[1]: 0 gives Up, 1 Seat and 2 Vial. An unknown code writes an empty
                    // Function. Only Vial reads further columns.
                    switch (temp[1])
                    {
                        case "0":
                            strFunction = "Up";
                            break;
                        case "1":
                            strFunction = "Seat";
                            break;
                        case "2":
                            strFunction = "Vial";
                            break;
                        default:
                            break;
                    }
                    (Instrow["Function"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = strFunction;
                    if (strFunction == "Vial")
                    {
                        // temp[2] chooses the destination. Code 1 gives ActualPositionPlusLocation
                        // with HPALS and ActualPositionPlusVial without; code 5 gives
                        // ActualPositionPlusVial on both. Unknown codes fall back to
                        // ActualPosition here, whereas Valve, Mix, Eject and Draw leave the value
                        // empty.
                        switch (temp[2])
                        {
                            case "0":
                                strSourcePosition = "ActualPosition";
                                break;
                            case "1":
                                if (isHPALS)
                                    strSourcePosition = "ActualPositionPlusLocation";
                                else
                                    strSourcePosition = "ActualPositionPlusVial";
                                break;
                            case "2":
                                strSourcePosition = "Location";
                                break;
                            case "5":
                                strSourcePosition = "ActualPositionPlusVial";
                                break;
                            default: strSourcePosition = "ActualPosition";
                                break;
                        }
                        (Instrow["Destination"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = strSourcePosition;
                        // Each destination kind adds its own sub-entries, filled from temp[3]
                        // (Param2); ActualPosition adds none. Each addition fetches Instrow again
                        // so the new names can be found.
                        if (strSourcePosition == "ActualPositionPlusVial")
                        {
                            SingleInst.AddNewEntry("VialPlus");// Vial type for needle can only be VialPlus not Vial
                            Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                            (Instrow["VialPlus"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(temp[3]);
                        }
                        else if (strSourcePosition == "Location")
                        {
                            SingleInst.AddNewEntry("Location");
                            Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                            (Instrow["Location"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = temp[3];
                        }
                        else if (strSourcePosition == "ActualPositionPlusLocation")
                        {
                            // The HPALS location text must hold at least four comma-separated
                            // integers. Worked case: 1,2,3,4 gives Tray 1, Unit 2, Row 3, Column
                            // 4. Extra parts are ignored; fewer parts throw
                            // IndexOutOfRangeException, and the row is dropped.
                            string[] locParams = temp[3].Split(',');
                            SingleInst.AddNewEntry("LocationPlus_Tray");
                            SingleInst.AddNewEntry("LocationPlus_Unit");
                            SingleInst.AddNewEntry("LocationPlus_Row");
                            SingleInst.AddNewEntry("LocationPlus_Column");

                            Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                            (Instrow["LocationPlus_Tray"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(locParams[0]);
                            (Instrow["LocationPlus_Unit"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(locParams[1]);
                            (Instrow["LocationPlus_Row"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(locParams[2]);
                            (Instrow["LocationPlus_Column"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(locParams[3]);
                        }

                        // temp[4] (Param3) chooses the offset mode by exact text: -10.1 or -2.6
                        // give Default, -987654321 gives Method, and anything else gives Set, with
                        // that same text parsed as the offset. Worked case: 1.5 gives Set and
                        // Offset_Value 1.5; a null cell gives Set with offset 0.
                        switch (temp[4])
                        {
                            case "-10.1": // legacy support
                            case "-2.6":
                                strNeedlePosition = "Default";
                                break;
                            case "-987654321":
                                strNeedlePosition = "Method";
                                break;
                            default:
                                strNeedlePosition = "Set";
                                break;
                        }
                        (Instrow["Offset_Mode"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = strNeedlePosition;
                        // Only Set adds an Offset_Value; Default and Method record the mode alone.
                        if (strNeedlePosition == "Set")
                        {
                            SingleInst.AddNewEntry("Offset_Value");
                            Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                            (Instrow["Offset_Value"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueDouble).Value = Convert.ToDouble(temp[4]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "", "Exception while migrating Needle Injector Program:- " + ex.Message); 
                strLog = "Failed to migrate Needle Injector Program.";
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "SamplerResourceManager::GetNeedleFunctionDetails");
            }
        }
        /// <summary>
        /// Valve Function details for Pretreatment
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="pretreatTable"></param>
        private void GetValveFunctionDetails(string[] temp, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection pretreatTable)
        {
            
            TraceMe.Entry(3, "SamplerResourceManager::GetValveFunctionDetails");
            try
            {
                string strValvePosition = string.Empty;
                string strSourcePosition = string.Empty;
                string strFunction = string.Empty;

                Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection SingleInst = (Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection)pretreatTable.AddNewEntry("Valve");
                Dictionary<string, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue> Instrow;

                Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);

                if (Instrow != null)
                {
                    // temp[1]: 0 gives Mainpass, 1 MainpassStartPulse, 2 Bypass, 3 MainpassTime.
                    // Unknown codes write an empty Function. Only MainpassTime reads further
                    // columns.
                    switch (temp[1])
                    {
                        case "0":
                        strFunction = "Mainpass";
                        break;
                        case "1":
                        strFunction = "MainpassStartPulse";
                        break;
                        case "2":
                        strFunction = "Bypass";
                        break;
                        case "3":
                        strFunction = "MainpassTime";
                        break;
                        default:
                        break;
                    }
                    (Instrow["Function"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = strFunction;
                    if (strFunction == "MainpassTime")
                    {
                        // temp[2] chooses the source with the same codes as the needle step, plus
                        // 3 for Seat and 4 for Air. Unknown codes leave Source empty and add no
                        // sub-entries.
                        switch (temp[2])
                        {
                            case "0":
                                strSourcePosition = "ActualPosition";
                                break;
                            case "1":
                                if (isHPALS)
                                    strSourcePosition = "ActualPositionPlusLocation";
                                else
                                    strSourcePosition = "ActualPositionPlusVial";
                                break;
                            case "2":
                                strSourcePosition = "Location";
                                break;
                            case "3":
                                strSourcePosition = "Seat";
                                break;
                            case "4":
                                strSourcePosition = "Air";
                                break;
                            case "5":
                                strSourcePosition = "ActualPositionPlusVial";
                                break;
                            default:
                                break;
                        }
                        (Instrow["Source"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = strSourcePosition;
                        // Location sub-entries come from temp[3] (Param2), as in the other steps.
                        // Time is then set from temp[5] (Param4) for every MainpassTime source,
                        // through the most recently fetched Instrow.
                        if (strSourcePosition == "ActualPositionPlusVial")
                        {
                            SingleInst.AddNewEntry("VialPlus");// Vial type for Valve can only be VialPlus not Vial
                            Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                            (Instrow["VialPlus"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(temp[3]);
                        }
                        else if (strSourcePosition == "Location")
                        {
                            SingleInst.AddNewEntry("Location");
                            Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                            (Instrow["Location"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = temp[3];
                        }
                        else if (strSourcePosition == "ActualPositionPlusLocation")
                        {
                            string[] locParams= temp[3].Split(',');
                            SingleInst.AddNewEntry("LocationPlus_Tray");
                            SingleInst.AddNewEntry("LocationPlus_Unit");
                            SingleInst.AddNewEntry("LocationPlus_Row");
                            SingleInst.AddNewEntry("LocationPlus_Column");

                            Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                            (Instrow["LocationPlus_Tray"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(locParams[0]);
                            (Instrow["LocationPlus_Unit"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(locParams[1]);
                            (Instrow["LocationPlus_Row"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(locParams[2]);
                            (Instrow["LocationPlus_Column"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(locParams[3]);
                        }

                        (Instrow["Time"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueDouble).Value = Convert.ToDouble(temp[5]);

                        // The offset is read only for Seat and Air sources, from temp[4] (Param3),
                        // with the same Default/Method/Set mapping as the needle step.
                        if (strSourcePosition == "Seat" || strSourcePosition == "Air")
                        {
                           
                            switch (temp[4])
                            {
                                case "-10.1": // legacy support
                                case "-2.6":
                                    strValvePosition = "Default";
                                    break;
                                case "-987654321":
                                    strValvePosition = "Method";
                                    break;
                                default:
                                    strValvePosition = "Set";
                                    break;
                            }
                            (Instrow["Offset_Mode"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = strValvePosition;
                            if (strValvePosition == "Set")
                            {
                                SingleInst.AddNewEntry("Offset_Value");
                                Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                                (Instrow["Offset_Value"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueDouble).Value = Convert.ToDouble(temp[4]);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "", "Exception while migrating Valve Injector Program:- " + ex.Message);
                strLog = "Failed to migrate Valve Injector Program.";
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "SamplerResourceManager::GetValveFunctionDetails");
            }
        }
        /// <summary>
        /// Inject Function details for Pretreatment
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="pretreatTable"></param>
        private void GetInjectFunctionDetails(string[] temp, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection pretreatTable)
        {
            TraceMe.Entry(3, "SamplerResourceManager::GetInjectFunctionDetails");
            try
            {
                // Inject has no parameters in this mapping, so only the entry itself is appended.
                Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection SingleInst = (Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection)pretreatTable.AddNewEntry("Inject");
                Dictionary<string, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue> Instrow;

                Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);

                // Nothing to do here...
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "", "Exception while migrating Inject Injector Program:- " + ex.Message);
                strLog = "Failed to migrate Inject Injector Program.";
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "SamplerResourceManager::GetInjectFunctionDetails");
            }

        }
        /// <summary>
        /// Wait Function details for Pretreatment
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="pretreatTable"></param>
        private void GetWaitFunctionDetails(string[] temp, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection pretreatTable)
        {
            TraceMe.Entry(3, "SamplerResourceManager::GetWaitFunctionDetails");
           
           
            
           
            try
            {
                Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection SingleInst = (Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection)pretreatTable.AddNewEntry("Wait");
                Dictionary<string, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue> Instrow;

                Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
               
                if (Instrow != null)
                {
                    (Instrow["Time"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueDouble).Value = Convert.ToDouble(temp[1]);

                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "", "Exception while migrating Wait Injector Program:- " + ex.Message);
                strLog = "Failed to migrate Wait Injector Program."; 
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "SamplerResourceManager::GetWaitFunctionDetails");
            }
        }
        /// <summary>
        /// Mix Function details for Pretreatment
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="pretreatTable"></param>
        private void GetMixFunctionDetails(string[] temp, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection pretreatTable)
        {
            TraceMe.Entry(3, "SamplerResourceManager::GetMIXFunctionDetails");
            try
            {
                string strSourcePosition = string.Empty;
                string strVolume = string.Empty;
                string strSpeed = string.Empty;
               

                Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection SingleInst = (Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection)pretreatTable.AddNewEntry("Mix");
                Dictionary<string, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue> Instrow;

                Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);

                if (Instrow != null)
                {
                    

                    // Mix takes its source from temp[2] (Param1), where code 4 means Washport.
                    // Unknown codes write an empty Source and add no sub-entries.
                    switch (temp[2])
                    {
                        case "0":
                            strSourcePosition = "ActualPosition";
                            break;
                        case "1":
                            if (isHPALS)
                                strSourcePosition = "ActualPositionPlusLocation";
                            else
                                strSourcePosition = "ActualPositionPlusVial";
                            break;
                        case "2":
                            strSourcePosition = "Location";
                            break;
                        case "3":
                            strSourcePosition = "Seat";
                            break;
                        case "4":
                            strSourcePosition = "Washport";
                            break;
                        case "5":
                            strSourcePosition = "ActualPositionPlusVial";
                            break;
                        default:
                            break;
                    }
                    (Instrow["Source"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = strSourcePosition;
                    // The location sub-entries follow the same pattern as the other steps, filled
                    // from temp[3] (Param2), with Instrow fetched again after each addition.
                    if (strSourcePosition == "ActualPositionPlusVial")
                    {
                        SingleInst.AddNewEntry("VialPlus");// Vial type for Mix can only be VialPlus not Vial
                        Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                        (Instrow["VialPlus"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(temp[3]);
                    }
                    else if (strSourcePosition == "Location")
                    {
                        SingleInst.AddNewEntry("Location");
                        Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                        (Instrow["Location"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = temp[3];
                    }
                    else if (strSourcePosition == "ActualPositionPlusLocation")
                    {
                        string[] locParams = temp[3].Split(',');
                        SingleInst.AddNewEntry("LocationPlus_Tray");
                        SingleInst.AddNewEntry("LocationPlus_Unit");
                        SingleInst.AddNewEntry("LocationPlus_Row");
                        SingleInst.AddNewEntry("LocationPlus_Column");

                        Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                        (Instrow["LocationPlus_Tray"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(locParams[0]);
                        (Instrow["LocationPlus_Unit"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(locParams[1]);
                        (Instrow["LocationPlus_Row"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(locParams[2]);
                        (Instrow["LocationPlus_Column"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(locParams[3]);
                    }

                    // The volume is temp[1] (Param0), matched as exact text: -0.02 or -0.2 give
                    // Maximum, -0.01 or -0.1 give Default, and anything else gives Set and is
                    // parsed as the volume. Worked case: 5 gives Set with Volume_Value 5, while
                    // -0.20 matches no case and becomes Set with -0.2.
                    switch (temp[1])
                    {
                        case "-0.02": // legacy support
                        case "-0.2":
                            strVolume = "Maximum";
                            break;
                        case "-0.01":
                        case "-0.1":
                            strVolume = "Default";
                            break;
                          default:
                            strVolume = "Set";
                            break;
                    }

                    (Instrow["Volume_Mode"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = strVolume;
                    if (strVolume == "Set")
                    {
                        SingleInst.AddNewEntry("Volume_Value");
                        Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                        (Instrow["Volume_Value"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueDouble).Value = Convert.ToDouble(temp[1]);

                    }

                    // Column positions shift with HPALS. The speed mode comes from temp[4]
                    // (Param3) with HPALS and from temp[3] (Param2) without; in the second case
                    // that is the same column the location or vial number was read from.
                    string temp3 = isHPALS ? temp[4] : temp[3];

                    // Speed text 8 or 0.5 gives Maximum, 9 or 0.6 gives Default, and anything else
                    // gives Set.
                    switch (temp3)
                    {
                        case "0.5": // legacy support
                        case "8":
                            strSpeed = "Maximum";
                            break;
                        case "0.6": // legacy support
                        case "9":
                            strSpeed = "Default";
                            break;
                        default:
                            strSpeed = "Set";
                            break;
                    }

                    (Instrow["Speed_Mode"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = strSpeed;
                    if (strSpeed == "Set")
                    {
                        SingleInst.AddNewEntry("Speed_Value");
                        Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                        // With HPALS, the speed value comes from temp[5] (Param4), a different
                        // column from the one that chose the mode; without HPALS, both use
                        // temp[3].
                        string temp1 = isHPALS ? temp[5] : temp[3];
                        (Instrow["Speed_Value"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueDouble).Value = Convert.ToDouble(temp1);
                    }
                    // Repetitions comes from temp[6] (Param5) with HPALS and from temp[4] (Param3)
                    // without, and it is written for every Mix row that reaches this point.
                    string temp2 = isHPALS ? temp[6] : temp[4];
                    (Instrow["Repetitions"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(temp2);


                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "", "Exception while migrating MIX Injector Program:- " + ex.Message);
                strLog = "Failed to migrate MIX Injector Program."; 
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "SamplerResourceManager::GetMIXFunctionDetails");
            }
        }
        
        /// <summary>
        /// Eject Function details for Pretreatment
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="pretreatTable"></param>
        private void GetEjectFunctionDetails(string[] temp, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection pretreatTable)
        {
            TraceMe.Entry(3, "SamplerResourceManager::GetEjectFunctionDetails");
            try
            {
                string strSourcePosition = string.Empty;
                string strVolume = string.Empty;
                string strSpeed = string.Empty;
                string strOffsetMode = string.Empty;

                Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection SingleInst = (Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection)pretreatTable.AddNewEntry("Eject");
                Dictionary<string, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue> Instrow;

                Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);

                if (Instrow != null)
                {
                   
                    // Eject's destination uses the same codes as Draw's source, except that 4
                    // means Waste. Unknown codes leave the destination empty.
                    switch (temp[2])
                    {
                        case "0":
                            strSourcePosition = "ActualPosition";
                            break;
                        case "1":
                            if (isHPALS)
                                strSourcePosition = "ActualPositionPlusLocation";
                            else
                                strSourcePosition = "ActualPositionPlusVial";
                            break;
                        case "2":
                            strSourcePosition = "Location";
                            break;
                        case "3":
                            strSourcePosition = "Seat";
                            break;
                        case "4":
                            strSourcePosition = "Waste";
                            break;
                        case "5":
                            strSourcePosition = "ActualPositionPlusVial";
                            break;
                        default:
                            break;
                    }
                    (Instrow["Destination"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = strSourcePosition;
                    // The location sub-entries are filled from temp[3] (Param2), as in Draw, with
                    // Instrow fetched again after each addition.
                    if (strSourcePosition == "ActualPositionPlusVial")
                    {
                        SingleInst.AddNewEntry("VialPlus");// Vial type for Eject can only be VialPlus not Vial
                        Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                        (Instrow["VialPlus"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(temp[3]);
                    }
                    else if (strSourcePosition == "Location")
                    {
                        SingleInst.AddNewEntry("Location");
                        Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                        (Instrow["Location"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = temp[3];
                    }
                    else if (strSourcePosition == "ActualPositionPlusLocation")
                    {
                        string[] locParams = temp[3].Split(',');
                        SingleInst.AddNewEntry("LocationPlus_Tray");
                        SingleInst.AddNewEntry("LocationPlus_Unit");
                        SingleInst.AddNewEntry("LocationPlus_Row");
                        SingleInst.AddNewEntry("LocationPlus_Column");

                        Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                        (Instrow["LocationPlus_Tray"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(locParams[0]);
                        (Instrow["LocationPlus_Unit"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(locParams[1]);
                        (Instrow["LocationPlus_Row"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(locParams[2]);
                        (Instrow["LocationPlus_Column"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(locParams[3]);
                    }

                    // The volume follows the same exact-text rules as in Mix: -0.02 or -0.2 give
                    // Maximum, -0.01 or -0.1 give Default, and any other text gives Set and is
                    // parsed from temp[1].
                    switch (temp[1])
                    {
                        case "-0.02": // legacy support
                        case "-0.2":
                            strVolume = "Maximum";
                            break;
                        case "-0.01":
                        case "-0.1":
                            strVolume = "Default";
                            break;
                        default:
                            strVolume = "Set";
                            break;
                    }

                    (Instrow["Volume_Mode"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = strVolume;
                    if (strVolume == "Set")
                    {
                        SingleInst.AddNewEntry("Volume_Value");
                        Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                        (Instrow["Volume_Value"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueDouble).Value = Convert.ToDouble(temp[1]);

                    }

                    // Unlike Mix, the speed here is always temp[4] (Param3) for both the mode and
                    // the value, whatever the HPALS setting.
                    switch (temp[4])
                    {
                        case "0.5": // legacy support
                        case "8":
                            strSpeed = "Maximum";
                            break;
                        case "0.6": // legacy support
                        case "9":
                            strSpeed = "Default";
                            break;
                        default: 
                            strSpeed = "Set";
                            break;

                    }

                    (Instrow["Speed_Mode"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = strSpeed;
                    if (strSpeed == "Set")
                    {
                        SingleInst.AddNewEntry("Speed_Value");
                        Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                        (Instrow["Speed_Value"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueDouble).Value = Convert.ToDouble(temp[4]);

                    }

                    // An offset applies only to Seat and Waste destinations and comes from temp[5]
                    // (Param4). Worked case: -987654321 gives Method, and 0.8 gives Set with
                    // Offset_Value 0.8.
                    if (strSourcePosition == "Seat" || strSourcePosition == "Waste")
                    {

                        switch (temp[5])
                        {
                            case "-10.1": // legacy support
                            case "-2.6":
                                strOffsetMode = "Default";
                                break;
                            case "-987654321":
                                strOffsetMode = "Method";
                                break;
                            default:
                                strOffsetMode = "Set";
                                break;
                        }
                        (Instrow["Offset_Mode"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = strOffsetMode;
                        if (strOffsetMode == "Set")
                        {
                            SingleInst.AddNewEntry("Offset_Value");
                            Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                            (Instrow["Offset_Value"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueDouble).Value = Convert.ToDouble(temp[5]);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception goes on to GetPretreatFunctionDetails after tracing, so only this
                // row is lost.
                TraceMe.TracePrint(3, "", "Exception while migrating Eject Injector Program:- " + ex.Message);
                strLog = "Failed to migrate  Eject Injector Program."; 
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "SamplerResourceManager::GetEjectFunctionDetails");
            }
        }
        /// <summary>
        /// Draw Function details for Pretreatment
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="pretreatTable"></param>
        private void GetDrawFunctionDetails(string[] temp, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection pretreatTable)
        {
            TraceMe.Entry(3, "SamplerResourceManager::GetDrawFunctionDetails");
            try
            {
                string strSourcePosition = string.Empty;
                string strVolume = string.Empty;
                string strSpeed = string.Empty;
                string strOffsetMode = string.Empty;

                Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection SingleInst = (Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueCollection)pretreatTable.AddNewEntry("Draw");
                Dictionary<string, Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue> Instrow;

                Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);


                if (Instrow != null)
                {
                    
                    // temp[2] chooses the source, where 3 is Seat and 4 is Air. Unknown codes
                    // leave Source empty and add no sub-entries.
                    switch (temp[2])
                    {
                        case "0":
                        strSourcePosition = "ActualPosition";
                        break;
                        case "1":
                        if (isHPALS)
                            strSourcePosition = "ActualPositionPlusLocation";
                        else
                            strSourcePosition = "ActualPositionPlusVial";
                        break;
                        case "2":
                        strSourcePosition = "Location";
                        break;
                        case "3":
                        strSourcePosition = "Seat";
                        break;
                        case "4":
                        strSourcePosition = "Air";
                        break;
                        case "5":
                        strSourcePosition = "ActualPositionPlusVial";
                        break;
                        default:
                        break;
                    }
                    (Instrow["Source"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = strSourcePosition;
                    // The same location handling as the other steps, written as a switch. Each
                    // source kind adds its own fields from temp[3] (Param2) and fetches Instrow
                    // again.
                    switch(strSourcePosition)
                    {
                        case "ActualPositionPlusLocation":
                            string[] locParams= temp[3].Split(',');
                            SingleInst.AddNewEntry("LocationPlus_Tray");
                            SingleInst.AddNewEntry("LocationPlus_Unit");
                            SingleInst.AddNewEntry("LocationPlus_Row");
                            SingleInst.AddNewEntry("LocationPlus_Column");

                            Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                            (Instrow["LocationPlus_Tray"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(locParams[0]);
                            (Instrow["LocationPlus_Unit"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(locParams[1]);
                            (Instrow["LocationPlus_Row"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(locParams[2]);
                            (Instrow["LocationPlus_Column"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(locParams[3]);
                            break;

                        case "Location":
                            SingleInst.AddNewEntry("Location");
                            Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                            (Instrow["Location"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = temp[3];
                            break;
                        
                        case "ActualPositionPlusVial":
                            SingleInst.AddNewEntry("VialPlus"); // Vial type for Draw can only be VialPlus not Vial
                            Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                            (Instrow["VialPlus"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt).Value = Convert.ToInt32(temp[3]);
                       
                            break;
                        default:
                            break;
                    }

                    // The volume comes from temp[1] (Param0), with the exact-text mapping shared
                    // with Mix and Eject. Only Set adds a Volume_Value.
                    switch (temp[1])
                    {
                        case "-0.02": // legacy support
                        case "-0.2":
                            strVolume = "Maximum";
                            break;
                        case "-0.01":
                        case "-0.1":
                            strVolume = "Default";
                            break;
                        default:
                            strVolume = "Set";
                            break;
                    }

                    (Instrow["Volume_Mode"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = strVolume;
                    if (strVolume == "Set")
                    {
                        SingleInst.AddNewEntry("Volume_Value");
                        Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                        (Instrow["Volume_Value"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueDouble).Value = Convert.ToDouble(temp[1]);

                    }

                    // The speed comes from temp[4] (Param3) for both the mode and the value: 8 or
                    // 0.5 give Maximum, 9 or 0.6 give Default, and any other text is parsed as the
                    // speed.
                    switch (temp[4])
                    {
                        case "0.5": // legacy support
                        case "8":
                            strSpeed = "Maximum";
                            break;
                         case "0.6": // legacy support
                        case "9":
                            strSpeed = "Default";
                            break;
                        default: 
                            strSpeed = "Set";
                            break;

                    }

                    (Instrow["Speed_Mode"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = strSpeed;
                    if (strSpeed == "Set")
                    {
                        SingleInst.AddNewEntry("Speed_Value");
                        Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                        (Instrow["Speed_Value"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueDouble).Value = Convert.ToDouble(temp[4]);

                    }

                    // An offset is read only for Seat and Air sources, from temp[5] (Param4).
                    // Worked case: -10.1 gives Default with no Offset_Value added.
                    if (strSourcePosition == "Seat" || strSourcePosition == "Air")
                    {

                        switch (temp[5])
                        {
                            case "-10.1": // legacy support
                            case "-2.6":
                                strOffsetMode = "Default";
                                break;
                            case "-987654321":
                                strOffsetMode = "Method";
                                break;
                            default:
                                strOffsetMode = "Set";
                                break;
                        }
                        (Instrow["Offset_Mode"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString).Value = strOffsetMode;
                        if (strOffsetMode == "Set")
                        {
                            SingleInst.AddNewEntry("Offset_Value");
                            Instrow = mDataManager.GetTimeTableElementEntries(SingleInst);
                            (Instrow["Offset_Value"] as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueDouble).Value = Convert.ToDouble(temp[5]);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // After tracing, the exception goes to GetPretreatFunctionDetails, which drops
                // this row and lets the remaining rows migrate.
                TraceMe.TracePrint(3, "", "Exception while migrating  Draw Injector Program:- " + ex.Message); 
                strLog = "Failed to migrate  Draw Injector Program."; 
                throw;
             }
            finally
            {
                TraceMe.Exit(3, "SamplerResourceManager::GetDrawFunctionDetails");
            }

        }
    }
}
