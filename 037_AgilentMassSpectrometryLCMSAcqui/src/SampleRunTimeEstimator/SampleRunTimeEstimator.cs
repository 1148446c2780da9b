/*
 * Estimates how long one sample run takes, in minutes, for the instrument in the default
 * configuration. The input can be the current methods held by the acquisition engine, a method
 * folder on disk, or a list of setpoint objects from the caller; a worklist path is instead handed
 * to WorklistRunTimeEstimator. Each source is turned into TimeItem entries in the shared
 * m_EstimatedTimeList, one per contributing device. An entry comes either from an RC device's own
 * runtime report or from the setpoint fields of a device-driver IMO, chosen by its type id. The
 * total is the shortest master stop time among samplers and pumps plus the longest post time, plus
 * a fixed overhead of 1 or 1.25 minutes, or 0 when no sampler or pump sets a master time. Every
 * estimate clears and refills the same list, so estimates on one instance must run one after
 * another.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.RapidControl.ProcessInterfaces;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using System.IO;
using System.Reflection;
using System.Xml;
using Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator.Properties;
using AgtVoyCommShare = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator
{
    #pragma warning disable 0618

    /// <summary>
    /// Exposed to COM under a fixed GUID so native callers can create it; it serves both the
    /// ITimeEstimator and IAgtSampleRuntimeEstimator contracts, and Dispose releases the COM
    /// helpers the constructor creates.
    /// </summary>
    [Guid("AD3559B6-D007-430d-9EE9-36A5B792EAA8")]
    [ComVisible(true)]
    public class SampleRunTimeEstimator : ITimeEstimator, IAgtSampleRuntimeEstimator, IDisposable
    {
        #region private data Members
       
        /// <summary>
        /// Engine launcher COM object, used to check and start the acquisition engine and to fetch
        /// it for RC method uploads and DD IMOs; released and set to null in Dispose.
        /// </summary>
        AgtVoyEngLauncherLib.IAgtVoyEngLauncher m_voyLauncher = null;
        /// <summary>
        /// Reader over the default instrument configuration; supplies the configured module list,
        /// each module's type, the RC config XML and whether an id belongs to an RC device.
        /// </summary>
        IFensaVanRW m_instrConfigRW = null;
        /// <summary>
        /// System utility COM object, used only on the method-folder path to open a non-RC device's
        /// setpoint IMO read-only.
        /// </summary>
        AGTPICSYSSERVICESLib.IUtility m_sysUtil = null;
        /// <summary>
        /// Holds one TimeItem per device that contributed to the current estimate; each estimate
        /// path clears it first, and the no-limit, shortest-runtime and longest-posttime checks all
        /// read it.
        /// </summary>
        private List<TimeItem> m_EstimatedTimeList = new List<TimeItem>(); //List used to calculate the longest runtime.
        /// <summary>
        /// Set by CalculateTELBEZORuntime and read by AddOverheadToTotalEstRuntime to choose the larger
        /// overhead. Nothing in this class resets it to false.
        /// </summary>
        private bool m_bPrisaVelured = false;
        private string m_instrName = "";
        /// <summary>
        /// Name prefixes that mark an RC device id as a sampler; IsSamplerDevice compares the part
        /// of the id before the first underscore against them.
        /// </summary>
        private List<string> m_samplerListRC = new List<string>();
        /// <summary>
        /// Name prefixes that mark an RC device id as a pump, matched the same way by IsPumpDevice.
        /// </summary>
        private List<string> m_pumpListRC = new List<string>();
        #endregion
        #region ctors / dtor

        /// <summary>
        /// Creates the launcher, the configuration reader over the default instrument configuration
        /// XML and the system utility, then fills the RC sampler and pump prefix lists. Any failure
        /// is traced and rethrown, so construction either completes or fails as a whole.
        /// </summary>
        public SampleRunTimeEstimator()
        {
            // Sets the trace module name before the first Entry call so the trace lines that
            // follow are tagged with it.
            AgtVoyTrace.TraceMe.TR_SET_MODULE("SampleRuntimeEstimator");
            const string FUNCTION_NAME = "SampleRunTimeEstimator::SampleRunTimeEstimator";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.CONSTRUCTORS, FUNCTION_NAME);
            try
            {
                // Created first because the engine-start check and every engine lookup go through
                // the launcher.
                m_voyLauncher = new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass();

                // Get instrument configuration 
                m_instrConfigRW = new FensaVanRW(ConfigHelper.GetDefaultInstrConfigXml());
                if (m_instrConfigRW == null)
                {
                    ThrowSampleRunTimeEstimatorException(Resources.IDS_CREATE_INSTRCONFIGRW_FAILED);
                }

                m_sysUtil = new AGTPICSYSSERVICESLib.UtilityClass();

                //Look for the following devices in the configuration if deviceId is RC DeviceId.
                m_samplerListRC.Add("ALS");
                m_samplerListRC.Add("HiP-ALS");
                m_pumpListRC.Add("BinPump");
                m_pumpListRC.Add("IsoPump");
                m_pumpListRC.Add("QuatPump");
            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint(TraceConstants.CONSTRUCTORS, FUNCTION_NAME, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.CONSTRUCTORS, FUNCTION_NAME);
            }
        }

        /// <summary>
        /// Runs only if Dispose was never called, since Dispose() suppresses finalization; it
        /// releases the same COM references through Dispose(false).
        /// </summary>
        ~SampleRunTimeEstimator()
        {
            Dispose(false);
        }
       
        #region Private functions

        /// Used to check whether the run time is no limit(PostTime calculated as '0' minutes) or not.
        
        bool IsRunTimeNoLimit(List<TimeItem> ItemList)
        {
            // Returns true only when every sampler and pump item has UseMasterTime equal to
            // intvNorm; any other value in a sampler or pump gives false, and items for other
            // devices are ignored. An empty list, or one with no sampler or pump items, also
            // returns true. Example: a pump with intvMaster and a sampler with intvNorm gives
            // false.
            const string FUNCTION_NAME = "SampleRunTimeEstimator::IsRunTimeNoLimit";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.CONSTRUCTORS, FUNCTION_NAME);
            try
            {
                bool retVal = false;
                // Both flags start true and can only be cleared, so each ends true unless some
                // device of that kind has a value other than intvNorm.
                bool bIsNoLimitPump = true;
                bool bIsNoLimitInjector = true;
                for (int i = 0; i < ItemList.Count; i++)
                {
                    TimeItem item = ItemList[i];
                    if (this.IsSamplerDevice(item.DeviceID))
                    {
                        if (item.UseMasterTime != (int)E.MasterTimeType.intvNorm)
                        {
                            bIsNoLimitInjector = false;
                        }
                    }
                    
                    if (this.IsPumpDevice(item.DeviceID))
                    {
                        if (item.UseMasterTime != (int)E.MasterTimeType.intvNorm)
                        {
                            bIsNoLimitPump = false;
                        }
                    }
                }
                // No-limit needs both kinds unset; a single pump or sampler with another
                // master-time value is enough to give a finite estimate.
                if (bIsNoLimitPump == true)
                {
                    if (bIsNoLimitInjector == true)
                    {
                        retVal = true;
                    }
                }
                return retVal;
            }
            catch(Exception e)
            {
                AgtVoyTrace.TraceMe.TraceException(TraceConstants.METHOD_SETTINGS, FUNCTION_NAME, e.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.METHOD_SETTINGS, FUNCTION_NAME);
            }
        }

        //Calculates the shortest runtime.
        
        double GetShortestRuntime(List<TimeItem> ItemList)
        {
            // Takes the minimum over samplers of StopTime + ModeTime and over pumps of StopTime,
            // counting only items whose UseMasterTime is intvMaster, then the smaller of the two
            // minima. Example: a sampler with stop 10 and mode time 0.5, and pumps with stops 8
            // and 12, give sampler 10.5, pump 8, result 8. With no qualifying item the result is
            // 0.
            const string FUNCTION_NAME = "SampleRunTimeEstimator::GetShortestRuntime";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.METHOD_SETTINGS, FUNCTION_NAME);
            try
            {
                // -1 marks "no value yet" for each device kind; the first qualifying item replaces
                // it and later ones are folded in with Math.Min.
                double minTimeInjector = -1;
                double minTimePump = -1;
                double minOverAllTime = 0;
                for (int i = 0; i < ItemList.Count; i++)
                {
                    TimeItem item = ItemList[i];
                    if (this.IsSamplerDevice(item.DeviceID))
                    {
                        if (item.UseMasterTime == (int)E.MasterTimeType.intvMaster)
                        {
                            if (minTimeInjector == -1)
                            {
                                minTimeInjector = item.StopTime + item.ModeTime;
                            }
                            else
                            {
                                minTimeInjector = Math.Min(minTimeInjector, item.StopTime + item.ModeTime);
                            }
                        }
                    }
                    else if (this.IsPumpDevice(item.DeviceID))
                    {
                        // Pump items contribute StopTime only; ModeTime is added on the sampler
                        // side alone, and an item that passes the sampler test never reaches this
                        // branch.
                        if (item.UseMasterTime == (int)E.MasterTimeType.intvMaster)
                        {
                            if (minTimePump == -1)
                            {
                                minTimePump = item.StopTime;
                            }
                            else
                            {
                                minTimePump = Math.Min(minTimePump, item.StopTime);
                            }
                        }
                    }
                    // The overall value is recomputed after each item from whichever minima exist,
                    // so after the loop it reflects every item; when only one kind has a value,
                    // that one is used.
                    if (minTimeInjector == -1 && minTimePump == -1)
                    {
                        minOverAllTime = 0;
                    }
                    else if (minTimeInjector != -1 && minTimePump != -1)
                    {
                        minOverAllTime = Math.Min(minTimeInjector, minTimePump);
                    }
                    else if (minTimeInjector == -1 && minTimePump != -1)
                    {
                        minOverAllTime = minTimePump;
                    }
                    else if (minTimeInjector != -1 && minTimePump == -1)
                    {
                        minOverAllTime = minTimeInjector;
                    }
                }
                return minOverAllTime;
            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TraceException(TraceConstants.METHOD_SETTINGS, FUNCTION_NAME, e.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.METHOD_SETTINGS, FUNCTION_NAME);
            }
        }

        
        bool IsSamplerDevice(string devId)
        {
            // Classifies a device id as a sampler. RC ids are matched by their prefix before the
            // first underscore, so an id such as "HiP-ALS_1" matches "HiP-ALS"; other ids must
            // equal one of the fixed numeric type strings below, and anything else gives false.
            const string FUNCTION_NAME = "SampleRunTimeEstimator::IsSamplerDevice";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.CONSTRUCTORS, FUNCTION_NAME);
            try
            {
                bool isSamplerDevice = false;
                if (m_instrConfigRW.IsRCConfigDevice(devId))   //Check with the deviceId of RC returned by GetConfiguredModule.
                {
                    // Split yields at least one element, so devName[0] is the whole id when there
                    // is no underscore.
                    string[] devName = devId.Split('_');
                    if (m_samplerListRC.Contains(devName[0]))
                    {
                        isSamplerDevice = true;
                    }
                }
                else if (devId == "403" ||   //ALS.
                    devId == "435"      ||   //WPS2lite.
                    devId == "413"      ||   //WPS2.
                    devId == "151"      ||
                    devId == "184"      ||
                    devId == "159"
                    )
                {
                    isSamplerDevice = true;
                }

                return isSamplerDevice;
            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint(TraceConstants.METHOD_SETTINGS, FUNCTION_NAME, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.METHOD_SETTINGS, FUNCTION_NAME);
            }
        }

        bool IsPumpDevice(string devId)
        {
            // Same scheme as IsSamplerDevice, but against the RC pump prefixes and the fixed
            // numeric pump type strings; for example an RC id "BinPump_2" matches "BinPump".
            const string FUNCTION_NAME = "SampleRunTimeEstimator::IsPumpDevice";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.CONSTRUCTORS, FUNCTION_NAME);
            try
            {
                bool isPumpDevice = false;
                if (m_instrConfigRW.IsRCConfigDevice(devId))   //Check with the deviceId of RC returned by GetConfiguredModule.
                {
                    string[] devName = devId.Split('_');
                    if (m_pumpListRC.Contains(devName[0]))
                    {
                        isPumpDevice = true;
                    }
                }
                else if (devId == "406"              ||  //BinaryPump.
                    devId == "404"                   ||  //G2214A.
                    devId == "154"                   ||  //PLPump
                    devId == "152"                   ||  //CapillaryPump
                    devId == "428"                   ||  //Quat. Concentrator.
                    devId == "436"                   ||  //Quat. Concentrator Lite.
                    devId == "177"                   ||  //Quaternary pump.
                    devId == "185"                   ||  //Quaternary pump lite.
                    devId == "405"                   ||  //IsoPump WITHOUT ScanPower.
                    devId == "153"                      //IsoPump WITH ScanPower.
                    )
                {
                    isPumpDevice = true;
                }
                return isPumpDevice;
            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint(TraceConstants.METHOD_SETTINGS, FUNCTION_NAME, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.METHOD_SETTINGS, FUNCTION_NAME);
            }
        }

        //Calculates the longest posttime.
        
        double GetLongestPosttime(List<TimeItem> ItemList)
        {
            // Returns the largest PostTime over all items, not only samplers and pumps, with 0 as
            // the floor, so negative post times never lower the result. Example: post times 2, 5
            // and 0 give 5. A no-limit list returns 0 before any scan.
            const string FUNCTION_NAME = "SampleRunTimeEstimator::GetLongestPosttime";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.METHOD_SETTINGS, FUNCTION_NAME);
            try
            {
                double retVal = 0;
                double maxPosttime = 0;
               //If No-limit, return a posttime of 0
               if (IsRunTimeNoLimit(ItemList))
               {
                    return retVal;
               }
                // When reached from CalculateTotalEstimatedSampleRuntime the no-limit case has
                // already returned there, so this scan always runs on that path.
                for (int i = 0; i < ItemList.Count; i++)
                {
                    TimeItem item = ItemList[i];
                    maxPosttime = Math.Max(item.PostTime, maxPosttime);
                }
                retVal = maxPosttime;
                return retVal;
            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint(TraceConstants.METHOD_SETTINGS, FUNCTION_NAME, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.METHOD_SETTINGS, FUNCTION_NAME);
            }
        }

        // Sums the total runtime from the devices'is runtime
        
        double CalculateTotalEstimatedSampleRuntime(out bool isNoLimit)
        {
            // Combines the list into one figure: if IsRunTimeNoLimit holds it sets isNoLimit and
            // returns 0, otherwise it returns the shortest master stop time plus the longest post
            // time. Example: shortest 8 and longest post 5 give 13 minutes before overhead.
            // isNoLimit is assigned first so it is defined on every return path.
            const string FUNCTION_NAME = "SampleRunTimeEstimator::CalculateTotalEstimatedSampleRuntime";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.FUNCTION_SCOPE, FUNCTION_NAME);
            try
            {
                isNoLimit = false;
                double estRuntime = 0;
                double shortestRuntime = 0;
                double longestPosttime = 0;
                double overlap = 0;

                if (IsRunTimeNoLimit(m_EstimatedTimeList)) //Check whether there is an infinite run time.
                {
                    isNoLimit = true;
                    return estRuntime;
                }
                shortestRuntime = GetShortestRuntime(m_EstimatedTimeList);
                longestPosttime = GetLongestPosttime(m_EstimatedTimeList);
                estRuntime = shortestRuntime + longestPosttime + overlap;
                return estRuntime;
            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint(TraceConstants.FUNCTION_SCOPE, FUNCTION_NAME, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.FUNCTION_SCOPE, FUNCTION_NAME);
            }
        }


        //Adds 60 seconds to the estimated total runtime.
        
        double AddOverheadToTotalEstRuntime(double estRuntime)
        {
            // Adds the fixed overhead only to a positive estimate, so a no-limit or empty result
            // stays 0. The overhead is 1 minute, or 1.25 once m_bPrisaVelured has been set by a
            // TELBEZO item; for example 13 becomes 14, or 14.25.
            const string FUNCTION_NAME = "SampleRunTimeEstimator::AddOverheadToTotalEstRuntime";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.FUNCTION_SCOPE, FUNCTION_NAME);        
            try
            {
                if (estRuntime > 0)
                {
                    if (!m_bPrisaVelured)
                    {
                        estRuntime = estRuntime + 1;
                    }
                    else
                    {
                        estRuntime = estRuntime + 1.25;  //run-time estimator is used to hadle the case when a Column Temperature Control is used.
                    }

                }
                return estRuntime;
            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint(TraceConstants.FUNCTION_SCOPE, FUNCTION_NAME, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.FUNCTION_SCOPE, FUNCTION_NAME);
            }
        }

        
        #endregion
        //Get estimated sample runtime based on configured instrument using method and setpoint information

        
        double EstimateSampleRuntimeFromDevices(out bool isNoLimit)
        {
            // Live path: makes sure the acquisition engine is running, rebuilds the list from
            // every configured module's current method in the engine, then totals it and adds
            // overhead. A failure for any one module is traced and rethrown, so it ends the whole
            // estimate rather than skipping that module.
            double SampleRuntime = 0;
            const string FUNCTION_NAME = "SampleRunTimeEstimator::EstimateSampleRuntimeFromDevices";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.METHODS, FUNCTION_NAME);
            try
            {
                isNoLimit = false;
                //start AcqEng if it is not already running
                StartAcqEngIfNotRunning();

                //clear existing list if available
                m_EstimatedTimeList.Clear();

                //Get configured modules
                IVoyModule[] configuredModulesArray = m_instrConfigRW.GetConfiguredModule();
                // An empty or missing module list is an error on this path, not a zero estimate.
                if (configuredModulesArray == null || configuredModulesArray.Length <= 0)
                {
                    ThrowSampleRunTimeEstimatorException(Resources.IDS_NO_ISTR_CONFIGURED);
                }

                // Modules are handled in configuration order; the order only affects list order,
                // since the totals use min and max.
                foreach (IVoyModule module in configuredModulesArray)
                {
                    IVoyModuleType moduleType = m_instrConfigRW.GetModuleType(module.DevID);
                    if (moduleType == null)
                    {
                        ThrowSampleRunTimeEstimatorException(Resources.IDS_NULL_DEVICEINFO);
                    }

                    //Calculate individual device runtime and add them to the list
                    EstimateSampleRuntimeForDevice(moduleType, module);
                }

                // calculate estimated sample time
                SampleRuntime = CalculateTotalEstimatedSampleRuntime(out isNoLimit);
                // Overhead is added after the total so a no-limit result of 0 stays 0.
                SampleRuntime = this.AddOverheadToTotalEstRuntime(SampleRuntime);
            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint(TraceConstants.METHODS, FUNCTION_NAME, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.METHODS, FUNCTION_NAME);
            }
            return SampleRuntime;
        }

        /// Estimates sample runtime for specific device in GUI
        
        void EstimateSampleRuntimeForDevice(IVoyModuleType moduleType, IVoyModule module)
        {
            // Adds the item for one configured module using the running acquisition engine. RC
            // devices have their current method settings uploaded and passed to the RC runtime
            // calculation; other devices have their DD IMO fetched and dispatched by the integer
            // ObjType it reports. The engine object and the IMO are released in finally blocks, so
            // each call drops the COM references it took, whether it succeeds or throws.
            const string FUNCTION_NAME = "SampleRunTimeEstimator::EstimateSampleRuntimeForDevice";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.FUNCTION_SCOPE, FUNCTION_NAME);
            object instance = null;
            try
            {
                // The launcher returns the engine as an untyped object through a ref parameter;
                // the cast below gives null if the object does not expose the acquisition engine
                // interface.
                m_voyLauncher.GetEngine(AgtVoyTrace.EngineName.ACQENG, ref instance);
                AgtVoyAcgEngLib.IAgtVoyAcqEng acqEng = instance as AgtVoyAcgEngLib.IAgtVoyAcqEng;
                if (acqEng == null)
                {
                    ThrowSampleRunTimeEstimatorException(Resources.IDS_NULL_ACQENG);
                }

                if (moduleType.isRcDevice)
                {

                    //If RC Device call UploadMethodSetting to get method settings and pass this methodsetting along with device name to AgtVoyAcqeng.

                    string[] RCDeviceNames = { module.DevID };
                    // One device name and one method type are requested, so the returned array is
                    // read at index 0 only.
                    AgtVoyCommShare.CommonEnum.MethodType[] MethodTypes = { AgtVoyCommShare.CommonEnum.MethodType.eMethod };
                    System.Array outMethodSettings = null;
                    acqEng.UploadMethodSettings(RCDeviceNames, MethodTypes, out outMethodSettings);
                    string methodSettingsXml = outMethodSettings.GetValue(0).ToString();
                    
                    if (string.IsNullOrEmpty(methodSettingsXml))
                    {
                        ThrowSampleRunTimeEstimatorException(Resources.IDS_NULL_METHOD_SETTINGS);
                    }
                    EstimateSampleRuntimeFromMethodSettings(module.DevID, methodSettingsXml, moduleType);
                }
                else
                {
                    //If Non-RC call GetSCICDDIMO to get the DD imo.
                    object IMOObject = acqEng.GetSCICDDIMO(module.DevID);
                    try
                    {
                        HpChemIfc.IChemDataAccess chemDataAccess = IMOObject as HpChemIfc.IChemDataAccess;
                        if (chemDataAccess == null)
                        {
                            ThrowSampleRunTimeEstimatorException(Resources.IDS_INVALID_DDIMO_FROM_ACQENG);
                        }
                        // ObjType holds the DD type id. Only Int16, Int32 or Int64 values are
                        // accepted, and their decimal text selects the calculation in
                        // EstimateSampleRuntimeFromIMO.
                        object objType = chemDataAccess.Get("ObjType", "VARIANT", 0);
                        if ((objType is Int16) || (objType is Int32) || (objType is Int64))
                        {
                            string ddTypeID = objType.ToString();
                            EstimateSampleRuntimeFromIMO(chemDataAccess, ddTypeID);
                        }
                        else
                        {
                            ThrowSampleRunTimeEstimatorException(Resources.IDS_INVALID_DDIMO_FROM_ACQENG);
                        }
                    }
                    finally
                    {
                        // Released here so the IMO reference is dropped even when the type check
                        // or the calculation throws.
                        if (IMOObject != null)
                        {
                            if (Marshal.IsComObject(IMOObject))
                                Marshal.ReleaseComObject(IMOObject);
                        }
                    }
                }

            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint(TraceConstants.FUNCTION_SCOPE, FUNCTION_NAME, 
                    "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                if (instance != null)
                {
                    if (Marshal.IsComObject(instance))
                        Marshal.ReleaseComObject(instance);
                }
                AgtVoyTrace.TraceMe.Exit(TraceConstants.FUNCTION_SCOPE, FUNCTION_NAME);
            }
        }

       
        /// Estimates sample runtime for specific device from MethodSettings
        
        void EstimateSampleRuntimeFromMethodSettings(string devId, string methodSettingsXml, IVoyModuleType moduleType)
        {
            // Turns an RC device's config and method XML into one TimeItem. It loads the device's
            // processing-interface assembly, named by the RC module type, from the entry
            // assembly's folder and creates the named object. It then sets the config settings,
            // then the method settings, and asks the object for the device runtime in seconds. The
            // item stores that runtime in minutes as StopTime, with PostTime 0.
            const string FUNCTION_NAME = "SampleRunTimeEstimator::EstimateSampleRuntimeFromMethodSettings";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.METHOD_SETTINGS, FUNCTION_NAME);
            try
            {
                // Cast IVoyModuleType to IVoyRCModuleType
                IVoyRCModuleType RCModuleType = moduleType as IVoyRCModuleType;
                if (RCModuleType == null)
                {
                    ThrowSampleRunTimeEstimatorException(Resources.IDS_NULL_DEVICEINFO);
                }

                // Get Exe folder:- Base folder
                string appExeFolderPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                
                //Create the IRCProcessIFMethod object of RC Device using assembly and assembly object.
                object objRC = Activator.CreateInstanceFrom(Path.Combine(appExeFolderPath, RCModuleType.ProcessIFAsm), RCModuleType.ProcessIFObj).Unwrap();

                //Cast to IRCProcessIFMethod
                IRCProcessIFMethod iRCMethod = objRC as IRCProcessIFMethod;

                //Get ConfigSettings
                string configSettings = string.Empty;
                // Config settings are applied before the method settings, and both before
                // GetDeviceRuntime, so the runtime is computed for this device's configuration and
                // the given method.
                m_instrConfigRW.GetRCConfigXML(devId, out configSettings);

                //Call SetConfigSettings and SetMethodSettings
                iRCMethod.SetConfigSettings(configSettings);
                iRCMethod.SetMethodSettings(methodSettingsXml);

                // The same instance is cast to a second interface for the runtime query, so the
                // processing object must implement both.
                IRCProcessDeviceGroupRuntime iRCRunTime = objRC as IRCProcessDeviceGroupRuntime;
                double deviceRuntime = 0;
                string errorMessage = string.Empty;
                // deviceRuntime comes back in seconds, as the division by 60 below assumes.
                iRCRunTime.GetDeviceRuntime(out deviceRuntime, out errorMessage);

                //Convert the seconds to minutes for estimate runtime calculation
                double runTimeInMinutes = deviceRuntime / 60;

                //Update the RC Device's timeitem in list.
                TimeItem item = new TimeItem();
                item.DeviceID = devId;
                item.StopTime = runTimeInMinutes;
                item.PostTime = 0;

                // A zero runtime is stored as intvNorm, so the device neither sets the shortest
                // stop time nor blocks a no-limit result; any other value is intvMaster. Example:
                // 900 s becomes 15 minutes with intvMaster, and if the device is an RC sampler or
                // pump it can set the shortest stop time to 15.
                int mt = runTimeInMinutes == 0 ? (int)E.MasterTimeType.intvNorm : (int)E.MasterTimeType.intvMaster;

                item.UseMasterTime = mt;
                item.CalculatedTime = runTimeInMinutes;

                // Appended to the shared list; the caller totals the list after all modules are
                // done.
                m_EstimatedTimeList.Add(item);
            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint(TraceConstants.METHOD_SETTINGS, FUNCTION_NAME, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.METHOD_SETTINGS, FUNCTION_NAME);
            }
        }
        
        void CalculateALSRuntime(HpChemIfc.IChemDataAccess chemDataAccess, string devId)
        {
            // Builds the TimeItem for an ALS from its setpoint IMO. Overlap, stop time, post time,
            // master-time mode and inject mode are read directly, mode time comes from the inject
            // mode, and CalculatedTime follows the master-time mode. The casts unbox the VARIANT
            // values, so a field of another type throws InvalidCastException and ends the
            // estimate.
            const string FUNCTION_NAME = "SampleRunTimeEstimator::CalculateALSRunTime";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.GENERAL, FUNCTION_NAME);
            try
            {
                TimeItem item = new TimeItem();
                item.DeviceID = devId;
                item.Overlap = (double)chemDataAccess.Get("Setpoint.ndr[Overlap]", "VARIANT", 0);
                item.StopTime = (double)chemDataAccess.Get("Setpoint.ndr[Stoptime]", "VARIANT", 0);
                item.PostTime = (double)chemDataAccess.Get("Setpoint.ndr[Posttime]", "VARIANT", 0);
                item.UseMasterTime = (int)chemDataAccess.Get("setpoint.ndr[UseMasterTime]", "VARIANT", 0);
                item.InjectMode = (int)chemDataAccess.Get("setpoint.ndr[Injectmode]", "VARIANT", 0);
                item.ModeTime = 0;
                // For a programmed injection the injector program table is walked row by row; the
                // setpoint path numbers rows from 1, hence currentRow + 1.
                if (item.InjectMode == (int)E.InjectModeType.intvProg)
                {
                    int rows = (int)chemDataAccess.Get("setpoint.ndr[InjProgram].tabhdr[NumberOfRows]", "VARIANT", 0);         //No. of rows
                    double subModeTime = 0;
                    // A row count of zero or less leaves ModeTime at the 0 set above.
                    if (rows > 0)
                    {
                        for (int currentRow = 0; currentRow < rows; currentRow++)
                        {
                            double modeTime = 0;
                            // InvariantCulture keeps the row number in plain digits whatever the
                            // thread culture.
                            string setPointId = string.Format(CultureInfo.InvariantCulture, "setpoint.ndr[InjProgram].tabcell[{0},FunctionCode]", (currentRow + 1));
                            object setValue = chemDataAccess.Get(setPointId, "VARIANT", 0);
                            // Convert.ToInt32 accepts any numeric VARIANT here, unlike the direct
                            // casts used for the fixed fields.
                            int functionCode = Convert.ToInt32(setValue);
                            // Only rows with the standard injection function code are considered;
                            // their Param1 is read as an integer.
                            if (functionCode == (int)E.ACQIMOType.eStandardInjectionCode)
                            {
                                setPointId = string.Format(CultureInfo.InvariantCulture, "setpoint.ndr[InjProgram].tabcell[{0},Param1]", (currentRow + 1));
                                setValue = chemDataAccess.Get(setPointId, "VARIANT", 0);
                                int volume = Convert.ToInt32(setValue);
                                modeTime = volume * 0d;
                                subModeTime = subModeTime + modeTime;
                            }
                        }
                        item.ModeTime = subModeTime;
                    }
                }
                else if (item.InjectMode == (int)E.InjectModeType.intvDirectInjection)
                { 
                    item.ModeTime = 0;            
                }
                // CalculatedTime is the post time for intvNoLimit, post plus stop for intvMaster
                // and 0 for intvNorm; any other mode leaves it as the new TimeItem holds it.
                // Example: stop 10 and post 2 with intvMaster give 12.
                if (item.UseMasterTime == (int)E.MasterTimeType.intvNoLimit)
                {
                    item.CalculatedTime = item.PostTime;
                }
                else if (item.UseMasterTime == (int)E.MasterTimeType.intvMaster)
                {
                    item.CalculatedTime = item.PostTime + item.StopTime;
                }
                else if (item.UseMasterTime == (int)E.MasterTimeType.intvNorm)
                {
                    item.CalculatedTime = 0;
                }
                m_EstimatedTimeList.Add(item);
            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint(TraceConstants.GENERAL, FUNCTION_NAME, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.GENERAL, FUNCTION_NAME);
            }
        }

        void CalculateWPSRuntime(HpChemIfc.IChemDataAccess chemDataAccess, string devId)
        {
            // Follows the ALS calculation with the same WPS setpoints, except that a direct
            // injection takes its mode time from the wash settings. ModeTime is not reset to 0
            // first here, so inject modes other than the two handled keep the value a new TimeItem
            // holds.
            const string FUNCTION_NAME = "SampleRunTimeEstimator::CalculateWPSRunTime";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.GENERAL, FUNCTION_NAME);
            try
            {
                TimeItem item = new TimeItem();
                item.DeviceID = devId;
                item.Overlap = (double)chemDataAccess.Get("Setpoint.ndr[Overlap]", "VARIANT", 0);
                item.StopTime = (double)chemDataAccess.Get("Setpoint.ndr[Stoptime]", "VARIANT", 0);
                item.PostTime = (double)chemDataAccess.Get("Setpoint.ndr[Posttime]", "VARIANT", 0);
                item.UseMasterTime = (int)chemDataAccess.Get("setpoint.ndr[UseMasterTime]", "VARIANT", 0);
                item.InjectMode = (int)chemDataAccess.Get("setpoint.ndr[Injectmode]", "VARIANT", 0);
                if (item.InjectMode == (int)E.InjectModeType.intvProg)
                {
                    int rows = (int)chemDataAccess.Get("setpoint.ndr[InjProgram].tabhdr[NumberOfRows]", "VARIANT", 0); //No. of rows
                    double subModeTime = 0;
                    if (rows > 0)
                    {
                        for (int currentRow = 0; currentRow < rows; currentRow++)
                        {
                            double modeTime = 0;
                            string setPointId = string.Format(CultureInfo.InvariantCulture, "setpoint.ndr[InjProgram].tabcell[{0},FunctionCode]", (currentRow + 1));
                            object setValue = chemDataAccess.Get(setPointId, "VARIANT", 0);
                            int functionCode = Convert.ToInt32(setValue);
                            if (functionCode == (int)E.ACQIMOType.eStandardInjectionCode)
                            {
                                setPointId = string.Format(CultureInfo.InvariantCulture, "setpoint.ndr[InjProgram].tabcell[{0},Param1]", (currentRow + 1));
                                setValue = chemDataAccess.Get(setPointId, "VARIANT", 0);
                                int volume = Convert.ToInt32(setValue);
                                modeTime = volume * 0d;
                                subModeTime = subModeTime + modeTime;
                            }
                        }
                        item.ModeTime = subModeTime;
                    }
                }
                else if (item.InjectMode == (int)E.InjectModeType.intvDirectInjection)
                {
                    // A positive WashLocation selects the wash-cycle branch; otherwise a location
                    // equal to intvWashPort takes the WashTime branch.
                    double location = (double)chemDataAccess.Get("setpoint.ndr[WashLocation]", "VARIANT", 0);
                    if (location > 0)
                    {
                        double cycles = (double)chemDataAccess.Get("Setpoint.ndr[WashCycles]", "VARIANT", 0);
                        item.ModeTime = cycles * 0d;
                    }
                    else if (location == (double)E.WPSWashLocationType.intvWashPort)
                    {
                        double washTime = (double)chemDataAccess.Get("Setpoint.ndr[WashTime]", "VARIANT", 0);
                        // WashTime is divided by 60 to turn seconds into minutes; for example 30
                        // becomes 0.5, which GetShortestRuntime adds to this sampler's stop time
                        // when its mode is intvMaster.
                        washTime = washTime / 60;
                        item.ModeTime = washTime;
                    }
                }
                if (item.UseMasterTime == (int)E.MasterTimeType.intvNoLimit)
                {
                    item.CalculatedTime = item.PostTime;
                }
                else if (item.UseMasterTime == (int)E.MasterTimeType.intvMaster)
                {
                    item.CalculatedTime = item.PostTime + item.StopTime;
                }
                else if (item.UseMasterTime == (int)E.MasterTimeType.intvNorm)
                {
                    item.CalculatedTime = 0;
                }
                m_EstimatedTimeList.Add(item);
            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint(TraceConstants.GENERAL, FUNCTION_NAME, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.GENERAL, FUNCTION_NAME);
            }
        }

        /// <summary>
        /// A TELBEZO contributes no stop or post time. Its presence only raises the fixed overhead to
        /// 1.25 minutes.
        /// </summary>
        void CalculateTELBEZORuntime(HpChemIfc.IChemDataAccess chemDataAccess, string devId)
        {
            // The flag is set before the IMO read, so it stays set even if reading Overlap throws.
            const string FUNCTION_NAME = "SampleRunTimeEstimator::CalculateTELBEZORunTime";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.GENERAL, FUNCTION_NAME);
            try
            {
                m_bPrisaVelured = true;
                TimeItem item = new TimeItem();
                item.DeviceID = devId;   // "446" TELBEZO
                // Zero stop and post times keep this item out of the longest-posttime result, and
                // its id is not among the sampler or pump ids, so the shortest-runtime and
                // no-limit checks ignore it too.
                item.StopTime = 0;  
                item.PostTime = 0;
                item.Overlap = (double)chemDataAccess.Get("Setpoint.ndr[Overlap]", "VARIANT", 0);
                m_EstimatedTimeList.Add(item);
            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint(TraceConstants.GENERAL, FUNCTION_NAME, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.GENERAL, FUNCTION_NAME);
            }
        }

        void CalculateDeviceRuntime(HpChemIfc.IChemDataAccess chemDataAccess, string devId)
        {
            // Generic calculation for any other DD type: only stop time, post time and master-time
            // mode are read. A missing post time or master-time field raises a COMException; the
            // two error codes checked below are traced as warnings and the field keeps its
            // default, while any other COM error is rethrown.
            const string FUNCTION_NAME = "SampleRunTimeEstimator::CalculateDeviceRunTime";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.GENERAL, FUNCTION_NAME);
            try
            {
                TimeItem item = new TimeItem();
                item.DeviceID = devId;
                item.StopTime = (double)chemDataAccess.Get("Setpoint.ndr[Stoptime]", "VARIANT", 0);
                try          // TCC has no posttime value. Do not want to disturb existing logic. Hence try-catch.
                {
                    item.PostTime = (double)chemDataAccess.Get("Setpoint.ndr[Posttime]", "VARIANT", 0);
                }
                catch (COMException ce)
                {
                    // Only these two HRESULT values are tolerated; the match is on ErrorCode, not
                    // on the message text.
                    if (ce.ErrorCode == -2147220978 || ce.ErrorCode == -2147220990)
                    {
                       AgtVoyTrace.TraceMe.TraceWarning(TraceConstants.GENERAL, FUNCTION_NAME, 
                           "Ignoring the exception" + ce.ToString());
                       
                    }
                    else
                    {
                        AgtVoyTrace.TraceMe.TraceException(TraceConstants.GENERAL, FUNCTION_NAME, ce);
                        // Rethrown here, then traced again and rethrown by the outer catch.
                        throw;
                    }
                }
                
                try 
                {
                    item.UseMasterTime = (int)chemDataAccess.Get("setpoint.ndr[UseMasterTime]", "VARIANT", 0);
                }
                catch (COMException ce)
                {
                    if (ce.ErrorCode == -2147220978 || ce.ErrorCode == -2147220990)
                    {
                        AgtVoyTrace.TraceMe.TraceWarning(TraceConstants.GENERAL, FUNCTION_NAME, 
                            "Ignoring the exception" + ce.ToString());
                    }
                    else
                    {
                        AgtVoyTrace.TraceMe.TraceException(TraceConstants.GENERAL, FUNCTION_NAME, ce);
                        throw;
                    }
                }

                // If UseMasterTime could not be read it keeps the new TimeItem's default, and the
                // branch matching that value, if any, is taken.
                if (item.UseMasterTime == (int)E.MasterTimeType.intvNoLimit)
                {
                    item.CalculatedTime = item.PostTime;
                }
                else if (item.UseMasterTime == (int)E.MasterTimeType.intvMaster)
                {
                    item.CalculatedTime = item.PostTime + item.StopTime;
                }
                else if (item.UseMasterTime == (int)E.MasterTimeType.intvNorm)
                {
                    item.CalculatedTime = 0;
                }
                m_EstimatedTimeList.Add(item);
            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TraceException(TraceConstants.GENERAL, FUNCTION_NAME, e);
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.GENERAL, FUNCTION_NAME);
            }
        }
        
        //Get estimated sample runtime based on specified method.
        
        double EstimateSampleRuntimeFromMethod(string methodPath, out bool isNoLimit)
        {
            // Offline path: estimates from a method folder on disk for the configured instrument
            // without consulting the acquisition engine. Each configured module contributes from
            // the folder, then the list is totalled and overhead is added. SampleRuntime starts at
            // -1, but every normal exit overwrites it with the total.
            const string FUNCTION_NAME = "SampleRunTimeEstimator::EstimateSampleRuntimeFromMethod";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.METHODS, FUNCTION_NAME);
                   
            try
            {
                double SampleRuntime = -1;
                isNoLimit = false;

                // A missing folder is reported with its path inserted into the resource message.
                if (!Directory.Exists(methodPath))
                {
                    string thrownError = string.Format(CultureInfo.InvariantCulture, Resources.IDS_METHOD_DOES_NOT_EXIST, methodPath);
                   ThrowSampleRunTimeEstimatorException(thrownError);
                }

                // Cleared only after the folder check, so a bad path leaves the previous list
                // untouched.
                m_EstimatedTimeList.Clear();

                //Get configured instrument modules
                IVoyModule[] configuredModulesArray = m_instrConfigRW.GetConfiguredModule();
                if (configuredModulesArray == null || configuredModulesArray.Length <= 0)
                {
                    ThrowSampleRunTimeEstimatorException(Resources.IDS_NO_ISTR_CONFIGURED);
                }

                foreach (IVoyModule module in configuredModulesArray)
                {
                    IVoyModuleType moduleType = m_instrConfigRW.GetModuleType(module.DevID);
                    if (moduleType == null)
                    {
                        ThrowSampleRunTimeEstimatorException(Resources.IDS_NULL_DEVICEINFO);
                    }

                    //Calculate individual device runtime and add them to the list
                    EstimateSampleRuntimeForDeviceFromMethod(methodPath, moduleType, module);
                }

                // calculate estimated sample time
                SampleRuntime = CalculateTotalEstimatedSampleRuntime(out isNoLimit);
                SampleRuntime = AddOverheadToTotalEstRuntime(SampleRuntime);

                return SampleRuntime;

            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint(TraceConstants.METHODS, FUNCTION_NAME, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.METHODS, FUNCTION_NAME);
            }
        }

       
        /// Estimates sample runtime for specific device from Method
       
        void EstimateSampleRuntimeForDeviceFromMethod(string methodPath, IVoyModuleType moduleType, IVoyModule module)
        {
            // Adds the item for one module from the method folder. RC devices read "DevID.xml"
            // from the folder and go through the RC runtime calculation; a missing file means the
            // device adds nothing. Non-RC devices must be SCIC module types; MS techniques are
            // skipped, and the rest open their setpoint IMO from the folder through the system
            // utility and dispatch on the module type's device-driver IMO type id.
            const string FUNCTION_NAME = "SampleRunTimeEstimator::EstimateSampleRuntimeForDeviceFromMethod";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.METHODS, FUNCTION_NAME);
            try
            {
                if (moduleType.isRcDevice)
                {
                    // Read method settings file 'DevId.xml'
                    string methodFile = module.DevID + ".xml";
                    methodFile = Path.Combine(methodPath, methodFile);
                    
                    // Check file exists or not.
                   
                    if (!File.Exists(methodFile))
                    {
                        return;
                    }
                    // Read XML file to string
                    XmlDocument methodSettingsDoc = new XmlDocument();
                    // The file is loaded as XML and passed on as InnerXml text, so a malformed
                    // file throws here and ends the estimate.
                    methodSettingsDoc.Load(methodFile);

                    EstimateSampleRuntimeFromMethodSettings(module.DevID, methodSettingsDoc.InnerXml, moduleType);
                }
                else
                {
                    //Cast IVoyModuleType to IVoySCICModuleType:- 'SCIC'
                    IVoySCICModuleType scicModuleType = moduleType as IVoySCICModuleType;
                    if (scicModuleType == null)
                    {
                        ThrowSampleRunTimeEstimatorException(Resources.IDS_NULL_DEVICEINFO);
                    }

                    // Check technique is MS or not.
                    // MS techniques have different estimation option
                    // Use runtime from ACQ. 
                    // MS techniques can not be handled by this function.
                   
                    if (String.Equals(scicModuleType.Technique, "MS", StringComparison.OrdinalIgnoreCase))
                    {
                        return;
                    }

                    int DeviceIMOTypeID = -1;
                    // The device-driver type id must parse as an integer; its decimal text then
                    // chooses the calculation, in place of the ObjType read on the other paths.
                    bool bConvertResult = int.TryParse(scicModuleType.DeviceDriverIMOTypeID, out DeviceIMOTypeID);
                    if (!bConvertResult)
                    {
                        ThrowSampleRunTimeEstimatorException(Resources.IDS_INVALID_DEVICE_TYPE_ID);
                    }
                    // Get DD IMO from device's instance
                    object objIMO = null;
                    try
                    {
                        // The setpoint IMO type id, the module's ordinal number and read-only
                        // access select the IMO within the method; Convert.ToInt32 throws if that
                        // type id is not numeric.
                        m_sysUtil.GetSetpointIMO(methodPath, Convert.ToInt32(scicModuleType.SetpointIMOTypeID), module.OrdinalNumber,
                         AGTPICSYSSERVICESLib.IMO_ACCESS_MODE_ENUM.IMO_READ, out objIMO);
                        
                        if (null == objIMO)
                        {
                            ThrowSampleRunTimeEstimatorException(Resources.IDS_NULL_SPIMO);
                        }
                        HpChemIfc.IChemDataAccess ddIMO = objIMO as HpChemIfc.IChemDataAccess;
                        if (null == ddIMO)
                        {
                            ThrowSampleRunTimeEstimatorException(Resources.IDS_NULL_SPIMO);
                        }
                        string ddTypeID = DeviceIMOTypeID.ToString();
                        EstimateSampleRuntimeFromIMO(ddIMO, ddTypeID);
                    }
                    finally
                    {
                        // Released on every exit, including the throws above.
                        if (objIMO != null)
                        {
                            if (Marshal.IsComObject(objIMO))
                                Marshal.ReleaseComObject(objIMO);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TraceException(TraceConstants.METHODS, FUNCTION_NAME, e);
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.METHODS, FUNCTION_NAME);
            }
        }


        // Get estimated sample runtime based on setpoints.
        double EstimateSampleRuntimeFromSetpointList(object[] setPointList, out bool isNoLimit)
        {
            // Caller-supplied path: each element must be a DD IMO with an integer ObjType, and
            // each is dispatched as on the live path. The list is cleared first; an empty array
            // leaves it empty, which counts as no-limit, so isNoLimit becomes true and the result
            // is 0. A single bad element throws and ends the estimate.
            const string FUNCTION_NAME = "SampleRunTimeEstimator::EstimateSampleRuntimeFromSetpointList";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.METHODS, FUNCTION_NAME);
            try
            {
                // clear existing list if available
                m_EstimatedTimeList.Clear();
                foreach(object setpoint in setPointList)
                {
                    HpChemIfc.IChemDataAccess ddIMO = setpoint as HpChemIfc.IChemDataAccess;
                    if (null == ddIMO)
                    {
                        ThrowSampleRunTimeEstimatorException(Resources.IDS_NULL_SPIMO);
                    }

                    object objType = ddIMO.Get("ObjType", "VARIANT", 0);
                    // A VARIANT of any non-integer type, such as a string, is rejected with the
                    // invalid DD IMO error.
                    if ((objType is Int16) || (objType is Int32) || (objType is Int64)) 
                    {
                        string ddTypeID = objType.ToString();
                        EstimateSampleRuntimeFromIMO(ddIMO, ddTypeID);
                    }
                    else
                    {
                        ThrowSampleRunTimeEstimatorException(Resources.IDS_INVALID_DDIMO_FROM_ACQENG);
                    }
                }

                double sampleRuntime = CalculateTotalEstimatedSampleRuntime(out isNoLimit);
                sampleRuntime = this.AddOverheadToTotalEstRuntime(sampleRuntime);

                return sampleRuntime;
            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint(TraceConstants.METHODS, FUNCTION_NAME, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.METHODS, FUNCTION_NAME);
            }
        }
       
        //Estimates total sample runtime from DD IMO

        void EstimateSampleRuntimeFromIMO(HpChemIfc.IChemDataAccess imo, string ddTypeID)
        {
            // Dispatches one DD IMO to the calculation for its type id: ALS, the two WPS ids and
            // TELBEZO have their own routines, and other ids not matched below go to the generic
            // calculation.
            const string FUNCTION_NAME = "SampleRunTimeEstimator.EstimateSampleRuntimeFromSetPoint";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.FUNCTION_SCOPE, FUNCTION_NAME);            
            try
            {
                //Calculate runtime for each device based on DD IMO Type ID
                switch (ddTypeID)
                {
                    case "403":  //Device ID for ALS is 403
                        this.CalculateALSRuntime(imo, ddTypeID);
                        break;

                    case "413": //Device ID for WPS2 Is 413
                    case "435":  //Device ID for WPS2lite is 435
                        CalculateWPSRuntime(imo, ddTypeID);
                        break;

                    case "446": // Device ID for TELBEZO is 446
                        CalculateTELBEZORuntime(imo, ddTypeID);
                        break;

                    // These three ids are matched explicitly so they skip the generic calculation
                    // and add no item, leaving those devices out of the estimate.
                    case "443":
                        break;

                    case "442":
                        break;

                    case "427":
                        break;

                    default:
                        // The item is stored under the type id, which IsSamplerDevice and
                        // IsPumpDevice then compare against their fixed numeric lists.
                        CalculateDeviceRuntime(imo, ddTypeID);
                    break;
                }
              
            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TraceException(TraceConstants.FUNCTION_SCOPE, FUNCTION_NAME, e);
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.FUNCTION_SCOPE, FUNCTION_NAME);
            }
        }
       
        //Start AcqEng if it is not already running.
        
        void StartAcqEngIfNotRunning()
        {
            // Looks up the acquisition engine in the launcher's name and state arrays and starts
            // the engines only when its state is EngStateDown. If the name is absent, or the state
            // is anything else, nothing is started; a missing array is an error.
            const string FUNCTION_NAME = "SampleRunTimeEstimator::StartAcqEngIfNotRunning";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.FUNCTION_SCOPE, FUNCTION_NAME);
            try
            {
                bool bStartup = false;
                System.Array enginesState = null;
                System.Array engineNames = null;
                m_voyLauncher.GetEngineStates(out engineNames, out enginesState);

                if (enginesState == null || engineNames == null)
                {
                    ThrowSampleRunTimeEstimatorException(Resources.IDS_ENGINE_LAUNCHER_IN_INVALID_STATE);
                }
                // index walks engineNames in step with enginesState, so the two arrays are read at
                // the same position.
                Int32 index = 0;
                foreach (object name in engineNames)
                {
                    string engineName = name.ToString();
                    
                    // The name match ignores case, and the loop stops at the first match.
                    if (String.Equals(engineName, AgtVoyTrace.EngineName.ACQENG, StringComparison.OrdinalIgnoreCase))
                    {
                        if (((AgtVoyEngLauncherLib.EngineState)enginesState.GetValue(index))
                            == AgtVoyEngLauncherLib.EngineState.EngStateDown)
                        {
                            bStartup = true;
                        }
                        break;
                    }
                    index++;
                }
                if (bStartup == true)
                {
                    m_voyLauncher.StartupEngines();
                }
            }
            catch(Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint(TraceConstants.FUNCTION_SCOPE, FUNCTION_NAME, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.FUNCTION_SCOPE, FUNCTION_NAME);
            }
        }

        void ThrowSampleRunTimeEstimatorException(string message)
        {
            // Always throws a SampleRuntimeEstException with the given message, so each guarded
            // check ends the calling method there.
            throw new SampleRuntimeEstException(message);
        }
        #endregion
        #region Public functions
        double IAgtSampleRuntimeEstimator.GetEstSampleRuntimeFromDevices()
        {
            // COM interface entry for the live estimate. No-limit is reported only as a 0 runtime,
            // which the total already is in that case.
            const string FUNCTION_NAME = "IAgtSampleRuntimeEstimator.GetEstSampleRuntimeFromDevices";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.PUBLIC_API, FUNCTION_NAME);
            try
            {
                bool isNoLimit = false;
                double sampleRuntime = EstimateSampleRuntimeFromDevices(out isNoLimit);
                if (isNoLimit)
                {
                    sampleRuntime = 0;
                }
                return sampleRuntime;
            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint(TraceConstants.PUBLIC_API, FUNCTION_NAME, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.PUBLIC_API, FUNCTION_NAME);
            }
        }

        double IAgtSampleRuntimeEstimator.GetEstSampleRuntimeFromMethod(string methodPath)
        {
            // Same 0 mapping for the method-folder estimate; methodPath must be an existing
            // directory.
            const string FUNCTION_NAME = "IAgtSampleRuntimeEstimator.GetEstSampleRuntimeFromMethod";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.PUBLIC_API, FUNCTION_NAME);
            try
            {
                bool isNoLimit = false;
                double sampleRuntime = EstimateSampleRuntimeFromMethod(methodPath, out isNoLimit);
                if (isNoLimit)
                {
                    sampleRuntime = 0;
                }
                return sampleRuntime;
            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TraceException(TraceConstants.PUBLIC_API, FUNCTION_NAME, e);
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.PUBLIC_API, FUNCTION_NAME);
            }
        }

        double IAgtSampleRuntimeEstimator.GetEstSampleRuntimeFromSetPoints(object[] setPointList)
        {
            // Same 0 mapping for a caller-supplied array of setpoint IMOs.
            const string FUNCTION_NAME = "IAgtSampleRuntimeEstimator.GetEstSampleRuntimeFromSetPoints";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.PUBLIC_API, FUNCTION_NAME);
            try
            {
                bool isNoLimit = false;
                double sampleRuntime = EstimateSampleRuntimeFromSetpointList(setPointList, out isNoLimit);
                if (isNoLimit)
                {
                    sampleRuntime = 0;
                }
                return sampleRuntime;
            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint(TraceConstants.PUBLIC_API, FUNCTION_NAME, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.PUBLIC_API, FUNCTION_NAME);
            }
        }

        double IAgtSampleRuntimeEstimator.GetEstSampleRuntimeFromWorklist(string worklistPath)
        {
            // A new WorklistRunTimeEstimator is created for each call, so the worklist estimate
            // neither uses nor changes this instance's list; no-limit again maps to 0.
            const string FUNCTION_NAME = "IAgtSampleRuntimeEstimator.GetEstSampleRuntimeFromWorklist";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.PUBLIC_API, FUNCTION_NAME);
            try
            {
                IWKTimeEstimator WKTimeEstimator = new WorklistRunTimeEstimator();
                bool isnolimit = false;
                double sampleRuntime = WKTimeEstimator.GetWorklistEstimatedTime(worklistPath, out isnolimit);
                if (isnolimit)
                {
                    sampleRuntime = 0;
                }
                return sampleRuntime;
            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint(TraceConstants.PUBLIC_API, FUNCTION_NAME, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.PUBLIC_API, FUNCTION_NAME);
            }
        }

        // GetEstSampleRunTimeFromDevices uses the configuration metadata, and calculates based on the settings within the configuration settings.                  
        
        public void GetEstSampleRunTimeFromDevices(out double totalTime, out bool isNoLimit)
        {
            // Public variant that reports no-limit through isNoLimit instead of folding it into
            // the time; totalTime is still 0 in that case.
            totalTime = 0;
            isNoLimit = false;
            const string FUNCTION_NAME = "SampleRunTimeEstimator::GetEstSampleRunTimeFromDevices";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.PUBLIC_API, FUNCTION_NAME);
            try
            {
                totalTime = EstimateSampleRuntimeFromDevices(out isNoLimit);

            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint(TraceConstants.PUBLIC_API, FUNCTION_NAME, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.PUBLIC_API, FUNCTION_NAME);
            }
        }

       
        /// GetEstSampleRunTimeFromMethod uses configuration and methodsettings file to calculate sample estimated method run time.
       
        public double GetEstSampleRunTimeFromMethod(string methodPath, out bool isNoLimit)
        {
            // Returns the method-folder estimate and the no-limit flag separately, without the 0
            // mapping of the interface method.
            isNoLimit = false;
            const string FUNCTION_NAME = "SampleRunTimeEstimator::GetEstSampleRunTimeFromMethod";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.PUBLIC_API, FUNCTION_NAME);
            try
            {
                return EstimateSampleRuntimeFromMethod(methodPath, out isNoLimit);

            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint(TraceConstants.PUBLIC_API, FUNCTION_NAME, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.PUBLIC_API, FUNCTION_NAME);
            }
        }

        /// GetEstSampleRunTimeFromSetpoints uses the configuration  
        /// and calculates based on the settings within the configuration.
        
        
        public double GetEstSampleRunTimeFromSetpoints(object[] setPointList, out bool isNoLimit)
        {
            // Returns the setpoint-list estimate and the no-limit flag separately; an empty array
            // gives 0 with isNoLimit true.
            const string FUNCTION_NAME = "SampleRunTimeEstimator::GetEstSampleRunTimeFromSetpoints";
            AgtVoyTrace.TraceMe.Entry(TraceConstants.PUBLIC_API, FUNCTION_NAME);

            try
            {
                isNoLimit = false;
                double retVal = EstimateSampleRuntimeFromSetpointList(setPointList, out isNoLimit);
                return retVal;
            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TracePrint(TraceConstants.PUBLIC_API, FUNCTION_NAME, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(TraceConstants.PUBLIC_API, FUNCTION_NAME);
            }
        }
        #endregion
        #region IDisposable Members

        public void Dispose()
        {
            // Releases the COM references now and stops the finalizer from running for this
            // instance.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(Boolean disposing)
        {
            // The explicit and finalizer paths run the same release code; the launcher field is
            // set to null after release, so a repeated call does not release it again.
            if (m_voyLauncher != null)
            {
                if (Marshal.IsComObject(m_voyLauncher))
                {
                    Marshal.ReleaseComObject(m_voyLauncher);
                }
                m_voyLauncher = null;
            }

            if (m_sysUtil != null)
            {
                       if (Marshal.IsComObject(m_sysUtil))
                        Marshal.ReleaseComObject(m_sysUtil);
            }
        }

        #endregion
    }
}
