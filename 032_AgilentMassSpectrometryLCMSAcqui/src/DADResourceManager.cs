/*
 * Migrates one DAD method's settings from a chemistry data access object into method resources.
 * SetMethodSettings first has GetConfigDetails load the detector's capabilities from the config
 * resources into fields. It then walks the key mappings, reads each source value and converts it
 * to the target key-value type, which it resolves by name from the RapidControlIF assembly. It
 * drops a value when the device capabilities or the spectra mode rule it out. Accepted values are
 * set on the objects already held in methodItemValueMap, and the shared CommonResourceManager then
 * writes that whole map to the method resources in one call. Cleanup releases the manager, so it
 * must come after the last migration on an instance.
 */
using System;
using System.Collections.Generic ;
using System.Linq ;

using System.Reflection ;
using System.Resources ;
using System.Runtime.InteropServices;

using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ResourceInterfaces ;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.CybeVo
{
    // This class is used to migrate and save the DAD resources
    class DADResourceManager
    {
        #region Member_Variables
        /// <summary>
        /// Created in the constructor and set to null by Cleanup. SetMethodSettings writes through
        /// it, so a migration started after Cleanup fails.
        /// </summary>
        CommonResourceManager mDataManager = null ;
        /// <summary>
        /// The capability flags and counts are filled by GetConfigDetails. A capability absent from
        /// the config keeps the value from an earlier call, or false and zero on a fresh instance.
        /// </summary>
        private bool isSlitWidthSupported ;
        private bool isVisLampSupported ;
        private bool isSpectraAcquisitionSupported;
        private Int32 numSignalsSupported ;
        private Int32 numAnalogOutputsSupp;
        private string strLog = String.Empty;

        #endregion
        #region Internal_Methods
        public DADResourceManager()
        {
            TraceMe.TR_SET_MODULE("MethodMigrator");
            TraceMe.Entry((int)enTcMasks.TC_LOAD, "DADResourceManager::DADResourceManager");

            mDataManager = new CommonResourceManager();
            
            TraceMe.Exit((int)enTcMasks.TC_LOAD, "DADResourceManager::DADResourceManager");
        }

        /// <summary>
        /// Releases the shared logger and drops the manager. Calling it a second time throws,
        /// because mDataManager is already null when its logger is checked.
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

        /// <summary>
        /// Sets the method settings
        /// </summary>
        /// <param name="icda">ichemdataaccess object of the method</param>
        /// <param name="moduleType">moduleType of the method</param>
        /// <param name="configResources">config resources </param>
        /// <param name="methodResources">method resources</param>
        /// <param name="methodItemValueMap">Map between methodItemValueMap is getting migrated into</param>
        /// <param name="KeyVals">List of key value pairs indicating what is being migrated into what</param>
        /// <returns></returns>
        internal bool SetMethodSettings(HpChemIfc.IChemDataAccess icda, 
                                        string moduleType,
                                        IRCResources configResources,
                                        IRCResources methodResources,
                                        Dictionary<string, IRCKeyValue> methodItemValueMap,
                                        List<KeyValueMapping> KeyVals)
        {
            TraceMe.Entry((int)enTcMasks.TC_LOAD, "DADResourceManager::SetDADMethodSettings");

            bool retVal = false;
            string spectraAcquisitionMode = String.Empty;
            string methodkey = String.Empty;
            string icdakey = String.Empty;
            object NDRValue = null;
            IRCKeyValue ndrType = null;
            try
            {
                // Loaded on each call so that each mapping's Datatype string can be resolved to a
                // key-value interface type by name.
                Assembly rcIF = Assembly.Load(Globals.RapidControlIF);

                // Capabilities must be read before the loop, because the switch below tests the
                // fields this call sets.
                GetConfigDetails(configResources);
                foreach (KeyValueMapping KeyValue in KeyVals)
                {
                    // Reset for each key so that the rejection of the previous key does not carry
                    // over. The checks below can only turn it false.
                    retVal = true;

                    methodkey = KeyValue.Key;

                    icdakey = KeyValue.Value;

                    strLog = String.Format("Migrating {0}", methodkey);
                    // Timetable keys are not migrated here, and they are skipped before the source
                    // is even read.
                    if (methodkey.Equals(Globals.TimeTable) == true)
                        continue;

                    //Get the method settings from the ICDA
                    try
                    {
                        // Read as a VARIANT. For string and int targets the same key is read again
                        // below.
                        NDRValue = icda.Get(icdakey, Globals.VARIANT, 0);
                    }
                    catch (COMException comEx)
                    {
                        // A missing source entry only skips this key. Any other COM failure
                        // escapes to the outer catch and aborts the whole migration before
                        // anything is written.
                        if (comEx.Message.Contains(Properties.Resources.IDS_NDR_ABSENT) == true)
                        {

                            strLog = String.Format(Properties.Resources.IDS_FAILED_MIGRATEPROPERTY,
                                                             methodkey, "DAD");
                            continue;
                        }
                        else
                        {
                            throw;
                        }
                    }

                    // A null source value leaves the target object untouched, so the key is
                    // neither converted nor written.
                    if (NDRValue != null)
                    {
                        //Do the Data type conversion

                        Type type = rcIF.GetType(KeyValue.Datatype);
                        if (type == typeof(IRCKeyValueString))
                        {
                            // String and int types are converted here. Keys with these types
                            // still go through the spectra and signal checks below.
                            NDRValue = icda.Get(icdakey, Globals.VARIANT, 0).ToString();
                        }
                        else if (type == typeof(IRCKeyValueInt))
                        {
                            NDRValue = Convert.ToInt32(icda.Get(icdakey, Globals.VARIANT, 0));
                        }

                        // The test is a substring match, so every key containing the prefix counts
                        // as a spectra setting. The mode is read from the object in
                        // methodItemValueMap. That object already holds the migrated value when
                        // the Mode mapping came earlier in KeyVals, so mapping order decides which
                        // mode is seen.
                        if (methodkey.Contains(Globals.SpectraAcquisition) == true)
                        {
                            //Spectra settings are skipped when the spectra acquisition mode is none or missing
                            if (methodkey != Globals.SpectraAcquisition_Mode)
                            {
                                methodItemValueMap.TryGetValue(Globals.SpectraAcquisition_Mode, out ndrType);

                                if (ndrType != null)
                                {
                                    spectraAcquisitionMode = (ndrType as IRCKeyValueString).Value;
                                    // Case-insensitive, so the "None" written by the Mode case
                                    // below is matched here.
                                    if (string.Compare(spectraAcquisitionMode, "none", true) == 0)
                                    {
                                        retVal = false;
                                    }
                                }
                                else
                                {
                                    retVal = false;
                                }
                            }
                        }
                        else if (methodkey.Contains("Signal2"))
                        {
                            // Each SignalN key needs at least N supported signals. For example,
                            // with numSignalsSupported = 3 a key containing Signal4 is dropped,
                            // while Signal2 and Signal3 pass. Keys matching none of Signal2 to
                            // Signal8 are not limited by the signal count.
                            if (numSignalsSupported < 2)
                                retVal = false;
                        }
                        else if (methodkey.Contains("Signal3"))
                        {
                            if (numSignalsSupported < 3)
                                retVal = false;
                        }
                        else if (methodkey.Contains("Signal4"))
                        {
                            if (numSignalsSupported < 4)
                                retVal = false;
                        }
                        else if (methodkey.Contains("Signal5"))
                        {
                            if (numSignalsSupported < 5)
                                retVal = false;
                        }
                        else if (methodkey.Contains("Signal6"))
                        {
                            if (numSignalsSupported < 6)
                                retVal = false;
                        }
                        else if (methodkey.Contains("Signal7"))
                        {
                            if (numSignalsSupported < 7)
                                retVal = false;
                        }
                        else if (methodkey.Contains("Signal8"))
                        {
                            if (numSignalsSupported < 8)
                                retVal = false;
                        }


                        if (retVal == true)
                        {
                            // Runs only for keys not already rejected. For a capability-bound key,
                            // the support flag becomes the verdict.
                            switch (methodkey)
                            {
                                case Globals.Slitwidth :
                                    retVal = isSlitWidthSupported;
                                    break;
                                case Globals.VisLampRequired:
                                    retVal = isVisLampSupported;
                                    break;

                                case Globals.SpectraAcquisition_Mode:
                                    retVal = isSpectraAcquisitionSupported;
                                    if (retVal == true)
                                    {
                                     //if Spectra Acqusition is available, then set the value of the NDR as
                                     // either all or  none

                                        Int32 specAcquisitionVal = Convert.ToInt32(NDRValue);
                                        // The numeric source becomes the string the target
                                        // expects: 0 gives "None", and any other number, such as
                                        // 2, gives "All".
                                        if (specAcquisitionVal == 0)
                                        {
                                            NDRValue = "None";
                                        }
                                        else
                                        {
                                            NDRValue = "All";
                                        }
                                    }
                                    
                                    break;

                                default:
                                    //This is the case where the properties are common
                                    //and don't depend on any capabilities
                                    retVal = true;
                                    break;
                                
                            }
                        }

                        // An unresolvable Datatype leaves type null, so the reflection call here
                        // throws into the bare catch and the key is skipped. A key missing from
                        // methodItemValueMap is skipped the same way when the indexer throws.
                        try
                        {
                            type.GetProperties(BindingFlags.SetProperty);
                            if (retVal == true && NDRValue != null)
                            {
                                if (type == typeof(IRCKeyValueBool))
                                {
                                    // Bool targets are converted only here, after the capability
                                    // checks. For example, a source of 1 becomes true.
                                    NDRValue = Convert.ToBoolean(NDRValue);
                                }
                                // Sets the Value property on the existing object in the map rather
                                // than replacing the entry, so the final write and later spectra
                                // checks see the new value.
                                type.InvokeMember("Value",
                                    BindingFlags.SetProperty,
                                    null,
                                    methodItemValueMap[methodkey],
                                    new object[] { NDRValue });
                            }
                        }
                        catch (MissingMethodException exMs)
                        {
                            TraceMe.TracePrint((int)enTcMasks.TC_LOAD, "", Properties.Resources.IDS_EXCEPTION + exMs.Message);
                            continue;
                        }
                        catch
                        {
                            continue;
                        }

                    }
                }
                // Runs once after all keys and writes every entry in the map, including unchanged
                // ones. Skipped keys do not make the result false.
                mDataManager.WriteResourceItems(methodResources, methodItemValueMap);
                retVal = true;
            }
            catch (Exception ex)
            {
                // Failures are traced and then rethrown, so callers see the exception rather than
                // a false return.
                TraceMe.TracePrint((int)enTcMasks.TC_LOAD, "", Properties.Resources.IDS_EXCEPTION + ex.Message);
                retVal = false;
                strLog = Properties.Resources.IDS_EXCEPTION + " "+ ex.Message;
                throw; 

            }
            finally
            {
                if (icda != null)
                {
                   
                    icda = null;
                }
                TraceMe.Exit((int)enTcMasks.TC_LOAD, "DADResourceManager::SetDADMethodSettings");
            }
            return retVal;
        }
        #endregion

        #region Private_Methods

        /// <summary>
        /// Gets the configuration resources to determine whether a feature is supported or not
        /// </summary>
        /// <param name="configResources">config resources</param>
        private void GetConfigDetails(IRCResources configResources)
        {
            TraceMe.Entry((int)enTcMasks.TC_LOAD, "DADResourceManager::GetConfigDetails");
            IRCKeyValue keyValue;

            try
            {
                // Each capability is read with a literal that equals a Globals constant. A null
                // result keeps the field's current value.
                configResources.GetResourceProperty("Capabilities_IsSlitWidthSupported",out keyValue);
                if (keyValue != null)
                {
                    // If the property has another key-value type, the as-cast gives null and this
                    // read throws. The exception is traced and rethrown into SetMethodSettings.
                    isSlitWidthSupported = (keyValue as IRCKeyValueBool).Value;
                }

                configResources.GetResourceProperty("Capabilities_IsVisLampSupported", out keyValue);
                if (keyValue != null)
                {
                    isVisLampSupported = (keyValue as IRCKeyValueBool).Value;
                }

                configResources.GetResourceProperty("Capabilities_IsSpectraAcquisitionSupported", out keyValue);
                if (keyValue != null)
                {
                    isSpectraAcquisitionSupported = (keyValue as IRCKeyValueBool).Value;
                }

                configResources.GetResourceProperty("Capabilities_NumberOfSignalsSupported", out keyValue);
                if (keyValue != null)
                {
                    numSignalsSupported = (keyValue as IRCKeyValueInt).Value;
                }

                configResources.GetResourceProperty("Capabilities_NumberOfAnalogOutputsSupported", out keyValue);
                if (keyValue != null)
                {
                    numAnalogOutputsSupp = (keyValue as IRCKeyValueInt).Value;
                }
 
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int)enTcMasks.TC_LOAD, "", Properties.Resources.IDS_EXCEPTION + ex.Message);
                throw;
            }
            finally
            {
                keyValue = null;
                TraceMe.Exit((int)enTcMasks.TC_LOAD, "DADResourceManager::GetConfigDetails");
            }
        }
        #endregion
    }
}
