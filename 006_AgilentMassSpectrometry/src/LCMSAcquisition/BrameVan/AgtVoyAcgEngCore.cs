/*
 * Loads instrument methods from a method path and sends them to the configured devices, and passes
 * driver-data store, request and unlock events on to an RCDataStore. LoadMethodMain reads one
 * method set per device through m_methodFileObj, in the same order as devList, and rebuilds
 * mMethodMetaDataList. It then either downloads the RC method and pretreatment strings at once or,
 * for a worklist run, keeps them in m_currentMethodForRun for BrameVanRunner. Non-RC devices get
 * their method object through logicalCotrl.DoOperation, which a worklist run skips while the
 * method's info.xml path and timestamp match the previous load. OnLoadMethod and
 * OnGetDevicesInConsistent hold m_commandLockObj, SetMethod and GetMethod match RC device methods
 * by each driver's UniqueStorageName, and completed loads are announced as serialized events
 * through OnAgtVoyEngStrEvent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;


using Agilent.MassSpectrometry.LCMSAcquisition;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using BrameVan.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;

using Agilent.MassSpectrometry.LCMSAcquisition.QuareTra;
using InstrumentMethod = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.InstrumentMethod;
using ModuleMethod = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.ModuleMethod;
using Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;


using AGTPICSYSSERVICESLib;

using HpChemIfc;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.ProcessInterfaces;

using Agilent.MassSpectrometry.LCMSAcquisition.TormeZa;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using AgtVoyEvents = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.TallalorVoyEvents;


namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan
{
    /// <summary>
    /// this class is exposed to external programs
    /// </summary>
    public partial class AgtVoyAcgEngCore : IHelperInterface
    {
        #region PrivateMethod

        /// <summary>
        /// Hands an unlock request for driver data to a new RCDataStore; the three driverDataEvents
        /// handlers share one pattern of trace entry, delegation, logbook error entry on failure,
        /// rethrow and trace exit.
        /// </summary>
        private void driverDataEvents_UnlockDriverData(string strID, IRCDriverDataOptions options, int cookie)
        {            
           try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(5, "AgtVoyAcgEngCore::driverDataEvents_UnlockDriverData");
                // A new RCDataStore is created per call, so this handler holds no store state of
                // its own between events.
                RCDataStore dStore = new RCDataStore();
                dStore.UnlockDriverData(strID, options, cookie);
            }
            catch (Exception e)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(5, "AgtVoyAcgEngCore::driverDataEvents_UnlockDriverData", e.Message);
                // The failure is written to the logbook as an instrument-manager error before it
                // is rethrown, so the caller still sees the original exception.
                LogEnumObj logObj = new LogEnumObj();
                logObj.eventUser = string.Empty;
                logObj.Msg = e.Message;
                logObj.helpID = 0;
                logObj.logCateg = LogEnumObj.LogCategory.CAT_EMPTY;
                logObj.logSource = LogEnumObj.LogSource.SRC_INSTRMGR;
                logObj.logType = LogEnumObj.LogType.EVT_ERROR;
                LogMessageToLogBook.LogMessage(logObj);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(5, "AgtVoyAcgEngCore::driverDataEvents_UnlockDriverData");
            }
        }

        /// <summary>
        /// Forwards driver data to be stored, together with the caller's options and cookie, to a
        /// fresh RCDataStore.
        /// </summary>
        private void driverDataEvents_StoreDriverData(string strID, IRCDriverDataOptions options, IRCDriverData data, int cookie)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(5, "AgtVoyAcgEngCore::driverDataEvents_StoreDriverData");
                RCDataStore dStore = new RCDataStore();
                dStore.StoreDriverData(strID, options, data, cookie);
            }
            catch (Exception e)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(5, "AgtVoyAcgEngCore::driverDataEvents_StoreDriverData", e.Message);
                LogEnumObj logObj = new LogEnumObj();
                logObj.eventUser = string.Empty;
                logObj.Msg = e.Message;
                logObj.helpID = 0;
                logObj.logCateg = LogEnumObj.LogCategory.CAT_EMPTY;
                logObj.logSource = LogEnumObj.LogSource.SRC_INSTRMGR;
                logObj.logType = LogEnumObj.LogType.EVT_ERROR;
                LogMessageToLogBook.LogMessage(logObj);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(5, "AgtVoyAcgEngCore::driverDataEvents_StoreDriverData");
            }
        }

        /// <summary>
        /// Fetches driver data through RCDataStore; data and cookie are passed by ref, so whatever
        /// the store writes into them goes straight back to the event's raiser.
        /// </summary>
        private void driverDataEvents_RequestDriverData(string strID, IRCDriverDataOptions options, ref IRCDriverData data, ref int cookie)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(5, "AgtVoyAcgEngCore::driverDataEvents_RequestDriverData");
                RCDataStore dStore = new RCDataStore();
                // If the store throws, the catch below rethrows, so the ref arguments are not
                // guaranteed to have been filled.
                dStore.RequestDriverData(strID, options, ref data, ref cookie);
            }
            catch (Exception e)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(5, "AgtVoyAcgEngCore::driverDataEvents_RequestDriverData", e.Message);
                LogEnumObj logObj = new LogEnumObj();
                logObj.eventUser = string.Empty;
                logObj.Msg = e.Message;
                logObj.helpID = 0;
                logObj.logCateg = LogEnumObj.LogCategory.CAT_EMPTY;
                logObj.logSource = LogEnumObj.LogSource.SRC_INSTRMGR;
                logObj.logType = LogEnumObj.LogType.EVT_ERROR;
                LogMessageToLogBook.LogMessage(logObj);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(5, "AgtVoyAcgEngCore::driverDataEvents_RequestDriverData");
            }
        }

        /// <summary>
        /// response to RequestEngineStrEvent
        /// </summary>
        /// <param name="eventType">eventTypes</param>
        private void ResponseToRequestEngineStrEvent(eventTypes eventType)
        {
            // Only the event type is meaningful here; source, state and message are sent empty or
            // zero.
            AgtVoyEvents evtSeq = new AgtVoyEvents();
            evtSeq.EventSourceID = string.Empty;
            evtSeq.EventType = (int)eventType;
            evtSeq.EventState = 0;
            evtSeq.EventMsg = string.Empty;
            string strEvtSeq = evtSeq.Serialize();
            // An injected or begun run sets m_LIReceiveRunCommand before the event is raised, and
            // it is set even when nobody is subscribed.
            if (eventType == eventTypes.PICEVENT_RUN_INJECTED || eventType == eventTypes.PICEVENT_RUN_BEGUN)
            {
                m_LIReceiveRunCommand = true;
            }
            if (OnAgtVoyEngStrEvent != null)
            {
                // The sender name is an empty string, unlike LoadMethodMain, which sends "Method".
                OnAgtVoyEngStrEvent("", strEvtSeq);
            }
        }

        #endregion

        #region OnLoadMethod

        /// <summary>
        /// Interactive entry point for loading a method: it runs LoadMethodMain with
        /// loadMethodForWorklistRun false, so settings are downloaded to the devices at once, and
        /// returns 1 on success or 0 when the file yields no method sets.
        /// </summary>
        public int OnLoadMethod(string sPath, bool bAllowDefaultsSettings, out bool bMissingMethodSettings, out bool bInconsistent)
        {
            int retVal = 1;
            bMissingMethodSettings = false;
            bInconsistent = false;
            try
            {
                // Holding m_commandLockObj keeps this load from running alongside other commands
                // that take the same lock, such as OnGetDevicesInConsistent.
                lock (m_commandLockObj)
                {
                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, "AgtVoyAcgEngCore::OnLoadMethod");
                    retVal = LoadMethodMain(sPath, bAllowDefaultsSettings,
                        false,
                        out bMissingMethodSettings, out bInconsistent);
                    return retVal;
                }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "AgtVoyAcgEngCore::OnLoadMethod", ex.Message);
                throw;
            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "AgtVoyAcgEngCore::OnLoadMethod", ex.Message);
                // The resource prefix is only joined to the message for the trace; the exception
                // rethrown is the original one.
                string errStr =
                    Resources.IDS_LOAD_METHOD_ERROR + ex.Message;
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "AgtVoyAcgEngCore::OnLoadMethod", errStr);
                throw;
            }
            finally
            {
                // The exit trace runs after the lock is released, because the finally block sits
                // outside the lock statement.
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, "AgtVoyAcgEngCore::OnLoadMethod");
            }
        }


        /// <summary>
        /// Store the method to memory
        /// </summary>
        /// <param name="devListArr">Device List</param>
        /// <param name="methodSets">Method Sets</param>
        public void StoreMethodToMemory(IDeviceObj[] devListArr, IMethodSet[] methodSets)
        {
            // m_currentMethodForRun is reused across worklist loads, so its module and
            // pretreatment lists are emptied first to drop entries from the previous method.
            if (null == m_currentMethodForRun)
            {
                m_currentMethodForRun = new InstrumentMethod();
            }
            else
            {
                if (m_currentMethodForRun.ModuleMethods != null)
                {
                    m_currentMethodForRun.ModuleMethods.Clear();
                }
                if (m_currentMethodForRun.Pretreatment != null)
                {
                    m_currentMethodForRun.Pretreatment.Clear();
                }
            }

            // The loop runs over methodSets.Length and indexes devListArr with the same index, so
            // entry i of both arrays must describe the same device.
            for (int iIdx = 0; iIdx < methodSets.Length; iIdx++)
            {
                // Only RC devices are buffered; non-RC devices are downloaded separately through
                // DownloadSCICSPIMOToDevice.
                if (devListArr[iIdx].IsRCDevice)
                {
                    // Despite its variable name, this entry carries the main method string and
                    // goes into ModuleMethods; the explicit cast expects Method to hold a string
                    // for RC devices.
                    ModuleMethod pretreament = new ModuleMethod(devListArr[iIdx].sDeviceName,
                        devListArr[iIdx].sResourceName,
                        (string)methodSets[iIdx].Method,
                        devListArr[iIdx].OrderNumber
                        );
                    m_currentMethodForRun.ModuleMethods.Add(pretreament);
                    // A pretreatment entry is added only when the device's pretreatment text is
                    // non-empty, so Pretreatment can hold fewer entries than ModuleMethods.
                    if (!string.IsNullOrEmpty(methodSets[iIdx].Pretreatment))
                    {
                        ModuleMethod modMethod = new ModuleMethod(devListArr[iIdx].sDeviceName,
                            devListArr[iIdx].sResourceName,
                            methodSets[iIdx].Pretreatment,
                            devListArr[iIdx].OrderNumber
                            );
                        m_currentMethodForRun.Pretreatment.Add(modMethod);
                    }
                }
            }
        }


        /// <summary>
        /// the main function to load a method 
        /// </summary>
        /// <param name="sPath">method path</param>
        /// <param name="bAllowDefaultsSettings">flag to indicate the method corresponds to the current configuration</param>
        /// <param name="loadMethodForWorklistRun">whether LoadMethod function will be called as part of the worklist run</param>
        /// <param name="bMissingMethodSettings">true if any method settings are missing</param>
        /// <param name="bInconsistent">true if any inconsistencies are found</param>
        public int LoadMethodMain(string sPath, bool bAllowDefaultsSettings,
            bool loadMethodForWorklistRun,
            out bool bMissingMethodSettings, out bool bInconsistent)
        {
            // Returns 1 when the method was applied or buffered and 0 when the method file
            // produced no method sets; every other failure is thrown.
            int retVal = 1;
            bMissingMethodSettings = false;
            bInconsistent = false;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, "AgtVoyAcgEngCore::LoadMethodMain");
                IMethodSet[] methodSets = null;
                IDeviceObj[] devListArr = null;



                // A snapshot of devList is taken so the arrays passed to the method file object
                // have a fixed length and order.
                devListArr = devList.ToArray();

                IDravoVia methodInfoObj = null;
                m_methodFileObj.GetMethodFromFile(sPath, devListArr, bAllowDefaultsSettings,
                out bMissingMethodSettings, out bInconsistent, out methodSets, out methodInfoObj);

                // m_methInfoObj is replaced even when the load ends early because methodSets is
                // null.
                m_methInfoObj = methodInfoObj;

                if (null == methodSets)
                {
                    // Returning 0 here skips the downloads, the metadata rebuild, the path update
                    // and both loaded events.
                    retVal = 0;
                    return retVal;
                }

                // Every later loop pairs methodSets[i] with device i, so a count mismatch is
                // treated as an internal error instead of risking misaligned downloads.
                if (methodSets.Length != devListArr.Length)
                {
                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "AgtVoyAcgEngCore::LoadMethodMain", "methodSets should have the same number of the configured devices");
                    throw new Exception(
                        Resources.IDS_LOAD_METHOD_INTERNAL_ERROR);
                }

                //To populate the method metadata
                mMethodMetaDataList.Clear();
                // Metadata is kept only for RC devices and is keyed by resource name; the list is
                // cleared first, so it always reflects the latest successful load.
                for (int iResourceIDX = 0; iResourceIDX < methodSets.Length; iResourceIDX++)
                {
                    if (devListArr[iResourceIDX].IsRCDevice)
                    {
                        ModuleMethod modMethod = new ModuleMethod();
                        modMethod.ModuleName = devListArr[iResourceIDX].sResourceName;
                        modMethod.Method = methodSets[iResourceIDX].MethodMetaData;
                        mMethodMetaDataList.Add(modMethod);
                    }
                }

                // Interactive loads send method and then pretreatment to the devices now; worklist
                // loads only buffer them and hand the buffer to the BrameVanRunner singleton for
                // the run command.
                if (!loadMethodForWorklistRun)
                {
                    //Download method settings to devices
                    DownloadRCMethodToDevice(methodSets);

                    //Download pretreatment settings to devices
                    DownloadRCPretreatmentToDevice(methodSets);
                }
                else
                {
                    //Store the complete method to memory buffer for later use in RUN COMMAND
                    StoreMethodToMemory(devListArr, methodSets);

                    // The runner receives the same InstrumentMethod object, so a later
                    // StoreMethodToMemory clears and refills what the runner holds.
                    BrameVanRunner runner = BrameVanRunner.Instance;
                    runner.CurrentMethodForRun = m_currentMethodForRun;
                }

                // On worklist runs the non-RC download happens only when MethodHasBeenChanged
                // reports a new path or timestamp, so repeated rows with an unchanged method skip
                // it; interactive loads always download.
                if (loadMethodForWorklistRun)
                {
                    // MethodHasBeenChanged records the path and timestamp as a side effect, so it
                    // must be called once per worklist load; a second call would report no change.
                    if (MethodHasBeenChanged(sPath))
                    {
                        DownloadSCICSPIMOToDevice(methodSets);
                    }
                }
                else
                {
                    DownloadSCICSPIMOToDevice(methodSets);
                }

                // methodSets goes back to m_methodFileObj only after both download paths have used
                // it, so any new code that reads methodSets belongs above this call.
                m_methodFileObj.ReleaseIMO(methodSets);


                //Record the method path
                if (string.IsNullOrEmpty(sPath))
                {
                    PelriBex.PelriBex sysHelper = new PelriBex.PelriBex();
                    sMethodPath = sysHelper.GetDefaultMethodPath();
                }
                else
                {
                    sMethodPath = sPath;
                }
                //Notify UI the method loaded event
                if (OnAgtVoyEngStrEvent != null)
                {
                    AgtVoyEvents evt = new AgtVoyEvents();
                    // The events carry the path exactly as passed in, which can be empty, not the
                    // resolved sMethodPath.
                    evt.EventMsg = sPath;
                    evt.EventSourceID = string.Empty;
                    evt.EventType = (int)eventTypes.PICEVENT_METHOD_LOADED;
                    evt.EventState = 0;
                    string seq = evt.Serialize();
                    // Two events are raised in a fixed order, method loaded first and pretreatment
                    // loaded second, each under the source name "Method".
                    OnAgtVoyEngStrEvent("Method", seq);
                }

                //Notify UI the method pretreatment loaded event
                if (OnAgtVoyEngStrEvent != null)
                {
                    AgtVoyEvents evt = new AgtVoyEvents();
                    evt.EventMsg = sPath;
                    evt.EventSourceID = string.Empty;
                    evt.EventType = (int)eventTypes.PICEVENT_METHODPRETREATMENT_LOADED;
                    evt.EventState = 0;
                    string seq = evt.Serialize();
                    OnAgtVoyEngStrEvent("Method", seq);
                }

                return retVal;
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "AgtVoyAcgEngCore::LoadMethodMain", ex.Message);
                LogEnumObj logObj = new LogEnumObj();
                logObj.eventUser = string.Empty;
                logObj.Msg = ex.Message;
                logObj.logType = LogEnumObj.LogType.EVT_ERROR;
                throw;
            }

            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "AgtVoyAcgEngCore::LoadMethodMain", ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, "AgtVoyAcgEngCore::LoadMethodMain");
            }
        }

        /// <summary>
        /// Reports whether a worklist method differs from the last one seen here, comparing the
        /// method folder path and the last write time of its info.xml.
        /// </summary>
        public bool MethodHasBeenChanged(string methodPath)
        {
            try
            {
                bool hasChanged = false;
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(5, "AgtVoyAcgEngCore::MethodHasBeenChanged");
                // Only info.xml's timestamp is checked, so edits to other files in the method
                // folder are not detected.
                string fullInfoPath = methodPath + "\\info.xml";

                // File.GetLastWriteTime does not throw for a missing file; it returns a fixed
                // placeholder time, so a folder without info.xml compares as unchanged on repeat
                // calls with the same path.
                DateTime lastWriteTime = System.IO.File.GetLastWriteTime(fullInfoPath);

                // The path comparison is ordinal and case-sensitive: loading "A" twice with the
                // same info.xml time gives false, while "A" then "a", or "A" after info.xml was
                // saved again, gives true.
                if (m_prevWorklistMethodPath.Equals(methodPath))
                {
                    if (lastWriteTime.Equals(m_prevWorklistMethodTimeStamp))
                    {
                        hasChanged = false;
                    }
                    else
                    {
                        hasChanged = true;
                    }
                }
                else
                {
                    hasChanged = true;
                }

                // The path and timestamp are stored on every call, so the next call compares
                // against this one whatever the result was.
                m_prevWorklistMethodTimeStamp = lastWriteTime;
                m_prevWorklistMethodPath = methodPath;

                return hasChanged;
            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(5, "AgtVoyAcgEngCore::MethodHasBeenChanged", ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(5, "AgtVoyAcgEngCore::MethodHasBeenChanged");
            }
        }
        /// <summary>
        /// paramters get devices that have inconsistencies with method
        /// </summary>
        public int OnGetDevicesInConsistent(string sPath, out string[] psaDeviceIDs, out int[] plaMethodType, out int[] plaInconsistencyRes,
            out string[] psaMethodSettings, out string[] psaInconsistencies)
        {
            // Returns 1 whenever the lookup completes; the details come back through the five out
            // arrays, which stay null if the lookup throws.
            int retVal = 1;
            psaDeviceIDs = null;
            plaMethodType = null;
            plaInconsistencyRes = null;
            psaMethodSettings = null;
            psaInconsistencies = null;
            try
            {
                lock (m_commandLockObj)
                {
                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, "AgtVoyAcgEngCore::OnGetDevicesInConsistent");
                    IDeviceObj[] devListArr = null;

                    // The device snapshot is taken inside the lock so the list cannot change while
                    // the inconsistency check reads it.
                    devListArr = devList.ToArray();

                    m_methodFileObj.GetDevicesInconsistent(sPath, devListArr,
                        out psaDeviceIDs, out plaMethodType, out plaInconsistencyRes,
                        out psaMethodSettings, out psaInconsistencies);
                    return retVal;
                }
            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "AgtVoyAcgEngCore::OnGetDevicesInConsistent", ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, "AgtVoyAcgEngCore::OnGetDevicesInConsistent");
            }
        }

        #endregion

        #region PrivateOnLoadMethod
        /// <summary>
        /// Add metadata of the module to the methodlist and the pretreatmentlist
        /// </summary>
        public void AddToMethodListPretreaList(DeviceObj devObj, ref List<ModuleMethod> methodsList, string loadedXmlStr)
        {
            // Adds one ModuleMethod to the caller's list, using the device's UniqueStorageName as
            // the module type and its resource name as the module name.
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, "AgtVoyAcgEngCore::AddToMethodListPretreaList");
                // If ConfigOption is not an IRCConfigOptions, cfgOptions is null and the next line
                // throws; that exception is traced and rethrown.
                IRCConfigOptions cfgOptions = devObj.ConfigOption as IRCConfigOptions;
                string driver = cfgOptions.UniqueStorageName;
                methodsList.Add(new ModuleMethod(driver, devObj.sResourceName, loadedXmlStr, devObj.OrderNumber));
            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "AgtVoyAcgEngCore::AddToMethodListPretreaList", ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, "AgtVoyAcgEngCore::AddToMethodListPretreaList");
            }
        }

        #endregion

        #region PrivateWriteOrTransferMethodToInstr

        /// <summary>
        /// Sends each RC device its method string through DoDownloadMethod, addressed by resource
        /// name; it expects one method set per entry in devList.
        /// </summary>
        public void DownloadRCMethodToDevice(IMethodSet[] methodSets)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, "AgtVoyAcgEngCore::DownloadRCMethodToDevice");
                // This check guards the index pairing in the loop; a null array or a length
                // different from devList.Count raises the internal load error.
                if (null == methodSets || methodSets.Length != devList.Count)
                {
                    throw new Exception(
                            Resources.IDS_LOAD_METHOD_INTERNAL_ERROR);
                }
                for (int iIdx = 0; iIdx < devList.Count; iIdx++)
                {
                    if (devList[iIdx].IsRCDevice)
                    {
                        // The as cast turns a non-string method into null, and such a device, like
                        // one with an empty method, is skipped without error.
                        string methodStr = methodSets[iIdx].Method as string;
                        // When logicalCotrl is null, nothing is downloaded and no error is raised.
                        if (!string.IsNullOrEmpty(methodStr) && null != logicalCotrl)
                        {
                            // The first device whose download throws stops the loop, so later
                            // devices keep their previous settings.
                            DoDownloadMethod(devList[iIdx].sResourceName, methodStr);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string errStr = ex.Message;
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "AgtVoyAcgEngCore::DownloadRCMethodToDevice", errStr);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, "AgtVoyAcgEngCore::DownloadRCMethodToDevice");
            }
        }

        /// <summary>
        /// Works like DownloadRCMethodToDevice but sends each RC device's pretreatment text through
        /// DoDownloadPretrement.
        /// </summary>
        public void DownloadRCPretreatmentToDevice(IMethodSet[] methodSets)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, "AgtVoyAcgEngCore::DownloadRCPretreatmentToDevice");
                if (null == methodSets || methodSets.Length != devList.Count)
                {
                    throw new Exception(
                        Resources.IDS_LOAD_METHOD_INTERNAL_ERROR);
                }
                for (int iIdx = 0; iIdx < devList.Count; iIdx++)
                {
                    if (devList[iIdx].IsRCDevice)
                    {
                        string methodStr = methodSets[iIdx].Pretreatment;
                        if (!string.IsNullOrEmpty(methodStr) && null != logicalCotrl)
                        {
                            DoDownloadPretrement(devList[iIdx].sResourceName, methodStr);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string errStr = ex.Message;
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "AgtVoyAcgEngCore::DownloadRCPretreatmentToDevice", errStr);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, "AgtVoyAcgEngCore::DownloadRCPretreatmentToDevice");
            }
        }

        /// <summary>
        /// Downloads method objects to the non-RC devices through logicalCotrl.DoOperation, passing
        /// the set-point type ID read from each device alongside the method.
        /// </summary>
        public void DownloadSCICSPIMOToDevice(IMethodSet[] methodSets)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(5, "AgtVoyAcgEngCore::DownloadSCICSPIMOToDevice");
                if (null == methodSets || methodSets.Length != devList.Count)
                {
                    throw new Exception(
                            Resources.IDS_LOAD_METHOD_INTERNAL_ERROR);
                }
                for (int iIdx = 0; iIdx < devList.Count; iIdx++)
                {
                    if (!devList[iIdx].IsRCDevice)
                    {
                        object method = null;
                        object valueStr = null;
                        object errMsg = null;
                        object msec = null;
                        // A device is downloaded only when both sysUtil and logicalCotrl are
                        // non-null; otherwise it is skipped without error.
                        if (null != sysUtil)
                        {
                            // The set-point type ID goes to DoOperation as the original string in
                            // valueStr, not as the parsed number.
                            string SCICSPTypeStr = GetSCICSetPointTypeIDFromDDIMO(devList[iIdx].IChemDastaAccess);
                            int SCICSPType = 0;
                            int.TryParse(SCICSPTypeStr, out SCICSPType);
                            if (null != logicalCotrl)
                            {
                                try
                                {
                                    // The as cast gives null when the method set does not hold an
                                    // IChemDataAccess, and DoOperation then receives a null
                                    // method.
                                    method = methodSets[iIdx].Method as IChemDataAccess;
                                    valueStr = SCICSPTypeStr;
                                    logicalCotrl.DoOperation(devList[iIdx].sResourceName,
                                        CommonEnum.OpCode.OpCode_InstrumentMethodDownload,
                                        ref method,
                                        ref valueStr,
                                        ref errMsg,
                                        ref msec);
                                }
                                catch (Exception ex)
                                {
                                    string errStr = ex.Message;
                                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "AgtVoyAcgEngCore::DownloadSCICSPIMOToDevice", errStr);
                                    // A failure is traced here and again by the outer catch, then
                                    // stops the loop for the remaining devices.
                                    throw;
                                }
                                finally
                                {
                                    // The ref slots are cleared after each device so no value from
                                    // one DoOperation call carries into the next.
                                    msec = null;
                                    errMsg = null;
                                    valueStr = null;
                                    method = null;
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                string errStr = ex.Message;
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "AgtVoyAcgEngCore::DownloadSCICSPIMOToDevice", errStr);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(5, "AgtVoyAcgEngCore::DownloadSCICSPIMOToDevice");
            }

        }

        #endregion

        #region PublicLoadMethod

        /// <summary>
        /// Sends the RC module methods of an InstrumentMethod to the matching devices, matching
        /// each device by its driver's UniqueStorageName against the ModuleType of the entries.
        /// </summary>
        public bool SetMethod(InstrumentMethod Method)
        {
            bool retVal = true;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, "AgtVoyAcgEngCore::SetMethod");
                IRCProcessIFMethod pif = null;

                // A working copy is made so matched entries can be removed without changing the
                // caller's InstrumentMethod.
                List<ModuleMethod> methodList = new List<ModuleMethod>(Method.ModuleMethods);

                for (int iIdx = 0; iIdx < devList.Count; iIdx++)
                {
                    if (devList[iIdx].IsRCDevice)
                    {
                        pif = (devList[iIdx].ProcessIF as IRCProcessIFMethod);
                        var cif = devList[iIdx].ControlIF;
                        var ocif = devList[iIdx].ControlIF;
                        // Returning false here ends the call at the first RC device without a
                        // method process interface, and devices earlier in the list have already
                        // been downloaded.
                        if (pif == null)
                            return false;
                        IRCConfigOptions cfgOptions = devList[iIdx].ConfigOption as IRCConfigOptions;
                        string driver = cfgOptions.UniqueStorageName;
                        string methodStr = null;
                        string moduleStr = null;
                        for (int idx = 0; idx < methodList.Count; idx++)
                        {
                            // Matching ignores case; if several entries match in one pass, the
                            // last one matched supplies methodStr, and every matched entry is
                            // removed so later devices do not see it.
                            if (string.Compare(methodList[idx].ModuleType, driver, true) == 0)
                            {
                                methodStr = methodList[idx].Method;
                                moduleStr = methodList[idx].ModuleType;
                                methodList.RemoveAt(idx);
                            }
                        }
                        // A device with no matching entry is left as it is and the call still
                        // returns true.
                        if (null == methodStr)
                        {
                            string.Format("No maching settings found for module {0}", driver);
                        }
                        else
                        {
                            if (null != logicalCotrl)
                            {
                                // The download is addressed by the device's resource name, not by
                                // the matched ModuleType.
                                moduleStr = devList[iIdx].sResourceName;
                                DoDownloadMethod(moduleStr, methodStr);
                            }
                        }
                    }
                }
                return retVal;
            }
            catch (Exception ex)
            {
                retVal = false;
                string errStr = ex.Message;
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "AgtVoyAcgEngCore::SetMethod", errStr);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, "AgtVoyAcgEngCore::SetMethod");
            }
        }

        /// <summary>
        /// This function reads the methods from devices and returns to UI.
        /// </summary>
        public bool GetMethod(ref InstrumentMethod Method)
        {
            // Returns true when every RC device was read; any failure is rethrown instead of
            // returning false.
            bool retVal = true;
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, "AgtVoyAcgEngCore::GetMethod");
                // The caller's reference is replaced with a new InstrumentMethod, so the object it
                // passed in is not filled or changed.
                Method = new InstrumentMethod();

                string xmlStr = string.Empty;
                for (int iIdx = 0; iIdx < devList.Count; iIdx++)
                {
                    if (devList[iIdx].IsRCDevice)
                    {
                        string xmlValue = null;
                        // Without logicalCotrl, xmlValue stays null, yet an entry is still added,
                        // so each RC device always gets one ModuleMethod, possibly with a null
                        // method.
                        if (null != logicalCotrl)
                        {
                            DoUploadMethod(devList[iIdx].sResourceName, out xmlValue);
                        }
                        IRCConfigOptions cfgOptions = devList[iIdx].ConfigOption as IRCConfigOptions;
                        string driver = cfgOptions.UniqueStorageName;
                        // Each entry records the driver's storage name, the resource name and the
                        // order number, the same fields SetMethod later matches on.
                        Method.ModuleMethods.Add(new ModuleMethod(driver, devList[iIdx].sResourceName, xmlValue, devList[iIdx].OrderNumber));
                    }
                }
                return retVal;
            }
            catch (Exception ex)
            {
                string errStr = ex.Message;
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "AgtVoyAcgEngCore::GetMethod", errStr);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, "AgtVoyAcgEngCore::GetMethod");
            }
        }

        #endregion
    }
}
