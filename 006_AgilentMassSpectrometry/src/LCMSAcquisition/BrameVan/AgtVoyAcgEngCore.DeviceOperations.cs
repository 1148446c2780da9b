/*
 * Bridges the acquisition engine core to the device layer. Almost all work goes through
 * logicalCotrl.DoOperation, which takes an OpCode and four object slots passed by ref; these slots
 * carry inputs in and results back out, and which slot holds the result differs per opcode. Device
 * events become serialized outgoing notifications or are handed to the shared BrameVanRunner
 * instance. Method and pretreatment XML is downloaded to, or uploaded from, named devices.
 * DoSimpleRun prepares the devices in the static devList and then issues the repare and start-run
 * operations in that order. The public int-returning commands serialize their DoOperation calls
 * through m_commandLockObj, return 1 on success, and trace then rethrow any failure.
 */
using AgtpicLogbookData;
using AgtPicLogbookLib;
using AGTPICSYSSERVICESLib;
using Agilent.LCDrivers.RapidControl.DataHelper;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.QuareTra;
using Agilent.MassSpectrometry.LCMSAcquisition.DravoVia;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.RapidControl.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RTCIF = Agilent.RapidControl.DataInterfaces;
using RTC = Agilent.LCDrivers.RapidControl.DataHelper;
using OpCode = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.CommonEnum.OpCode;
using EDeviceRunStates = Agilent.RapidControl.Types.EDeviceRunStates;
using AgtVoyEvents = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.TallalorVoyEvents;
using IAgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex;


namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan
{
    // Inside the namespace: Agilent.MassSpectrometry.Properties (another part) would hide it outside.
    using Properties = global::BrameVan.Properties;
    public partial class AgtVoyAcgEngCore : IHelperInterface
    {
        #region Static member
        /// <summary>
        /// Devince list
        /// </summary>
        public static List<DeviceObj> devList = new List<DeviceObj>(); //modify for multiple method view mods expansion       
        #endregion
        #region Private member
        /// <summary>
        /// Static, so this flag is shared by every AgtVoyAcgEngCore instance in the process; it
        /// starts false.
        /// </summary>
        private static bool m_abortInProgress = false;//abort in progress
        /// <summary>
        /// Static and created unsignaled; as an AutoResetEvent it releases one waiting thread per
        /// Set and then resets itself, and the one event is shared across all instances.
        /// </summary>
        private static AutoResetEvent autoEvent = new AutoResetEvent(false);

        //Devices Status array
        public static int[] eStatusArray = new int[]{ 0, 1, 2, 3, 4, 5, 6 };
        #endregion
        #region Device Events
        /// <summary>
        /// Handler for a per-device pretreatment change. It packs the device's resource name and
        /// new pretreatment text into an event object, serializes it, and passes it to d under the
        /// tag "Pretreatment". When d is null the change is dropped with no error and no trace
        /// message beyond entry and exit.
        /// </summary>
        private void logicalCtrlEvent_FireSingleDevicePretreatMethodChanged(string resourceName, string newPretreatment)
        {
            try
            {
                TraceMe.Entry(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::logicalCtrlEvent_FireSingleDevicePretreatMethodChanged");
                if (d != null)
                {
                    AgtVoyEvents clsAgtVoyEvents = new AgtVoyEvents();
                    clsAgtVoyEvents.EventMsg = newPretreatment;
                    clsAgtVoyEvents.EventSourceID = resourceName;
                    // EventType marks this event as a pretreatment change, while EventState
                    // carries the general state-change value; both are stored as ints cast from
                    // eventTypes.
                    clsAgtVoyEvents.EventType = (int)eventTypes.ev_PretreatChanged;
                    clsAgtVoyEvents.EventState = (int)eventTypes.ev_stateChanges;
                    string serializedEvents = clsAgtVoyEvents.Serialize();
                    d("Pretreatment", serializedEvents);
                    string traceinfo = string.Format("New Pretreatment for device: {0} is {1}", resourceName,newPretreatment);
                    // Written only after d has returned, so if d throws, this message is skipped
                    // and only the catch trace records the failure.
                    TraceMe.TracePrint(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::logicalCtrlEvent_FireSingleDevicePretreatMethodChanged", traceinfo);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::logicalCtrlEvent_FireSingleDevicePretreatMethodChanged", ex.Message);
                // A bare throw keeps the original stack trace for the event source; the finally
                // block still records the exit trace.
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::logicalCtrlEvent_FireSingleDevicePretreatMethodChanged");
            }
        }

        /// <summary>
        /// Forwards the device's new configuration text unchanged to DistributeNewConfigSettings;
        /// any exception from there is traced with its message and rethrown to the event source.
        /// </summary>
        private void logicalCtrlEvent_FireSingleDeviceConfigChanged(string resourceName, string newConfig)
        {
            try
            {
                TraceMe.Entry(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::logicalCtrlEvent_FireSingleDeviceConfigChanged");
                DistributeNewConfigSettings(resourceName, newConfig);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::logicalCtrlEvent_FireSingleDeviceConfigChanged", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::logicalCtrlEvent_FireSingleDeviceConfigChanged");
            }
        }
        /// <summary>
        /// Device start a new run callback
        /// </summary>
        private void logicalCtrlEvent_DeviceHasStartedRun()
        {
            try
            {
                TraceMe.Entry(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::logicalCtrlEvent_DeviceHasStartedRun");
                // BrameVanRunner is reached through its static Instance, so the run-started flag
                // is set on that single shared runner rather than on this engine core.
                BrameVanRunner bramevanrunner = BrameVanRunner.Instance;
                // set run has started
                bramevanrunner.SetRunHasStarted(true);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::logicalCtrlEvent_DeviceHasStartedRun", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::logicalCtrlEvent_DeviceHasStartedRun");
            }
        }          
        #endregion
        #region private method

        /// <summary>
        /// Get SignalBuffer
        /// </summary>
        /// <param name="sClass">AgtVoySignalBufferAdapterClass</param>
        private void DoGetSignalBufferService(out object sClass)
        {
            try
            {
                TraceMe.Entry(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::DoGetSignalBufferService");
                object vResouceName = null;
                object vData = null;
                object vIFData = null;
                object vMoreParams = null;
                // Gives the out parameter a defined value before any operation runs, so every
                // normal return path has it assigned.
                sClass = null;
                try
                {
                    // Called with an empty device name and all slots null; the service object
                    // comes back in the first (resource-name) slot, not in vData.
                    logicalCotrl.DoOperation("", OpCode.CGet_SignalBufferService, ref vResouceName, ref vData, ref vIFData, ref vMoreParams);
                }
                catch (Exception ex)
                {
                    // The inner catch prefixes the resource message, traces at level 3 and
                    // rethrows; the outer catch then traces the same exception again, so one
                    // failure produces two trace lines.
                    string strTraceInfo = Properties.Resources.IDS_GET_SBS_ERROR + ex.Message;
                    TraceMe.TracePrint(3, "AgtVoyAcgEngCore::DoGetSignalBufferService", strTraceInfo);
                    throw;
                }

                // A null result is not handed back to the caller; it is reported through
                // EngCoreExceptionThrower as an exception-type user message.
                if (vResouceName != null)
                {
                    // On success the returned object is passed out as-is, with no check of its
                    // type.
                    sClass = vResouceName;
                }
                else
                {
                    using (EngCoreExceptionThrower excepionThrower = new EngCoreExceptionThrower())
                    {
                        string strInfo = Properties.Resources.IDS_NULL_SBS;
                        TraceMe.TracePrint(3, "AgtVoyAcgEngCore::DoGetSignalBufferService", strInfo);
                        excepionThrower.ThrowVoyagerMsgException(strInfo, UserMessageType.ThrowException);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::DoGetSignalBufferService", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::DoGetSignalBufferService");
            }
        }

        /// <summary>
        /// Download the method setting from agtvoymethod object to engine core
        /// </summary>
        /// <param name="sName"></param>
        /// <param name="xmlmethod"></param>
        private void DoDownloadMethod(String sName, String xmlMethod)
        {
            try
            {
                TraceMe.Entry(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::DoDownloadMethod");
                //get the resource name
                object vResouceName;
                object vData;
                object vIFData;
                object vMoreParams;

                vResouceName = null;
                vMoreParams = null;
                vIFData = null;
                vData = null;

                // The XML text travels in the resource-name slot, while the device name goes as
                // the first argument. vData is set to false here, whereas the upload methods pass
                // true.
                vResouceName = xmlMethod;
                vData = false;
                try
                {
                    logicalCotrl.DoOperation(sName, OpCode.CDown_LoadMethod, ref vResouceName, ref vData, ref vIFData, ref vMoreParams);
                }
                catch (Exception ex)
                {
                    // The format string receives the device name as {0} and the exception message
                    // as {1}.
                    string strTraceInfo = string.Format(Properties.Resources.IDS_DOWNLOAD_METHOD_ERROR, sName, ex.Message);
                    TraceMe.TracePrint(3, "AgtVoyAcgEngCore::DoDownloadMethod", strTraceInfo);
                    throw;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::DoDownloadMethod", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::DoDownloadMethod");
            }
        }

        /// <summary>
        /// Download the prtreatment setting from AgtVoyPretreatment object to engine core
        /// </summary>
        /// <param name="sName"></param>
        /// <param name="xmlrule"></param>
        private void DoDownloadPretrement(String sName, String xmlPretrement)
        {
            try
            {
                TraceMe.Entry(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::DoDownloadPretrement");
                //get the resource name
                object vResouceName;
                object vData;
                object vIFData;
                object vMoreParams;

                vResouceName = null;
                vMoreParams = null;
                vIFData = null;
                vData = null;

                // Uses the same slot layout as DoDownloadMethod: the XML goes in the resource slot
                // and false goes in vData. Only the opcode and the error resource differ.
                vResouceName = xmlPretrement;
                vData = false;
                try
                {
                    logicalCotrl.DoOperation(sName, OpCode.CDown_LoadPretreatment, ref vResouceName, ref vData, ref vIFData, ref vMoreParams);
                }
                catch (Exception ex)
                {
                    string strTraceInfo = string.Format(Properties.Resources.IDS_DOWNLOAD_PRETREAT_ERROR, sName, ex.Message);
                    TraceMe.TracePrint(3, "AgtVoyAcgEngCore::DoDownloadPretrement", strTraceInfo);
                    throw;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::DoDownloadPretrement", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::DoDownloadPretrement");
            }
        }

        /// <summary>
        /// Get the method setting from engine core and populate to the agtvoymetod object
        /// </summary>
        /// <param name="sName"></param>
        /// <param name="amethod"></param>
        private void DoUploadMethod(String sName, out string xmlMethod)
        {
            try
            {
                TraceMe.Entry(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::DoUploadMethod");
                //get the resource name
                object vResouceName;
                object vData;
                object vIFData;
                object vMoreParams;

                vResouceName = null;
                vMoreParams = null;
                vIFData = null;
                vData = null;

                // The device name is passed both as the first argument and in the resource slot,
                // and the uploaded XML replaces it in that same slot.
                vResouceName = sName;
                vData = true;
                xmlMethod = null;

                String strXmlMethod = null;
                try
                {
                    logicalCotrl.DoOperation(sName, OpCode.CUp_UploadMethod, ref vResouceName, ref vData, ref vIFData, ref vMoreParams);
                }
                catch (Exception ex)
                {
                    string strTraceInfo = Properties.Resources.IDS_UPLOAD_METHOD_ERROR + ex.Message;
                    TraceMe.TracePrint(3, "AgtVoyAcgEngCore::DoUploadMethod", strTraceInfo);
                    throw;
                }

                // If the slot comes back holding a non-string object, this cast throws
                // InvalidCastException, which the outer catch traces and rethrows.
                strXmlMethod = (string)vResouceName;
                // A null written back into the slot is reported through EngCoreExceptionThrower
                // rather than returned as a null string.
                if (strXmlMethod == null)
                {
                    using (EngCoreExceptionThrower excepionThrower = new EngCoreExceptionThrower())
                    {
                        string strInfo = Properties.Resources.IDS_UPLOAD_METHOD_RETURN_NULL;
                        TraceMe.TracePrint(3, "AgtVoyAcgEngCore::DoUploadMethod", strInfo);
                        excepionThrower.ThrowVoyagerMsgException(strInfo, UserMessageType.ThrowException);
                    }
                }

                xmlMethod = (string)vResouceName;
            }
            catch (Exception ex)
            {
                // Unlike the download methods, this outer catch traces with the literal level 3
                // instead of TraceFilter.TRACEENGCORE.
                TraceMe.TracePrint(3, "AgtVoyAcgEngCore::DoUploadMethod", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::DoUploadMethod");
            }
        }

        /// <summary>
        /// Get the prtreatment setting from engine core and populate to the AgtVoyPretreatment object
        /// </summary>
        /// <param name="sName"></param>
        /// <param name="xmlPretreat"></param>
        private void DoUploadPretrement(String sName, out string xmlPretrement)
        {
            try
            {
                TraceMe.Entry(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::DoUploadPretrement");
                //get the resource name
                object vResouceName;
                object vData;
                object vIFData;
                object vMoreParams;

                vResouceName = null;
                vMoreParams = null;
                vIFData = null;
                vData = null;

                // Mirrors DoUploadMethod with the pretreatment opcode. The result is read from the
                // resource slot into strPretreat and is copied to the out parameter only after the
                // null check.
                vResouceName = sName;
                vData = true;
                xmlPretrement = null;

                String strPretreat = null;
                try
                {
                    logicalCotrl.DoOperation(sName, OpCode.CUp_UploadPretreatment, ref vResouceName, ref vData, ref vIFData, ref vMoreParams);
                }
                catch (Exception ex)
                {
                    string strTraceInfo = Properties.Resources.IDS_UPLOAD_PRETREAT_ERROR + ex.Message;
                    TraceMe.TracePrint(3, "AgtVoyAcgEngCore::DoUploadPretrement", strTraceInfo);
                    throw;
                }

                strPretreat = (string)vResouceName;
                if (strPretreat == null)
                {
                    using (EngCoreExceptionThrower excepionThrower = new EngCoreExceptionThrower())
                    {
                        string strInfo = Properties.Resources.IDS_UPLOAD_PRETREAT_RETURN_NULL;
                        TraceMe.TracePrint(3, "AgtVoyAcgEngCore::DoUploadPretrement", strInfo);
                        excepionThrower.ThrowVoyagerMsgException(strInfo, UserMessageType.ThrowException);
                    }
                }
                xmlPretrement = strPretreat;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "AgtVoyAcgEngCore::DoUploadPretrement", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::DoUploadPretrement");
            }
        }
        /// <summary>
        /// Do simple run
        /// </summary>
        /// <param name="sSampInfo"></param>
        /// <param name="sExecParams"></param>
        /// <param name="sDAExecInfo"></param>
        private void DoSimpleRun(string sSampInfo, string sExecParams, string sDAExecInfo)
        {
            try
            {
                TraceMe.Entry(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::DoSimpleRun");

                // Declared once for the whole call, outside the device loop, and only ever set to
                // true, so its value carries over from one device to the next.
                bool bUseInjPrg = false;

                //get the resource name
                object vResouceName, vData, vIFData, vMoreParams;
                vResouceName = null;
                vMoreParams = null;
                vIFData = null;
                vData = null;

                // check if simple run has not already been called
                EDeviceRunStates restrID = (EDeviceRunStates)eStatusArray[5];
                // eStatusArray is public and static, so element 5 holds whatever any code last
                // stored there. When that value casts to RS_Error, RS_RunWithWarning or RS_Run,
                // the call is refused with a run-in-progress message before any device is touched.
                if (restrID == EDeviceRunStates.RS_Error
                    || restrID == EDeviceRunStates.RS_RunWithWarning
                    || restrID == EDeviceRunStates.RS_Run)
                {
                    using(EngCoreExceptionThrower excepionThrower = new EngCoreExceptionThrower())
                    {
                        string strInfo = Properties.Resources.IDS_RUN_IN_PROGRESS;
                        TraceMe.TracePrint(3, "AgtVoyAcgEngCore::DoSimpleRun", strInfo);
                        excepionThrower.ThrowVoyagerMsgException(strInfo, UserMessageType.ThrowSchnippOnlyException);
                    }
                }

                // Devices in the static devList are prepared in list order. An entry with neither
                // ControlIF nor UnifiedControlIF is skipped and gets no prepare call.
                for (int iDevicInstance = 0; iDevicInstance < devList.Count; iDevicInstance++)
                {
                    if (devList[iDevicInstance].ControlIF == null
                        && devList[iDevicInstance].UnifiedControlIF == null)
                    {
                        continue;
                    }

                    string strResource = devList[iDevicInstance].sResourceName;
                    // Builds a fresh injection description for each device: a single injector
                    // whose injection uses vial "1", volume 1.0, sample ID "test" and
                    // VolumeSpecified true, with the same fixed values for every device.
                    RTC::InjectionInfoHelper clsInjectInfo = new RTC::InjectionInfoHelper();

                    //Set injection 
                    RTCIF::IRCInjectionType injectionType = (RTCIF::IRCInjectionType)new RTC::InjectionType();
                    RTC::InjectorType[] injectors = new RTC::InjectorType[1];
                    injectors[0] = new RTC::InjectorType();
                    clsInjectInfo.Injectors = injectors;
                    clsInjectInfo.Injectors[0].Injection = injectionType;
                    clsInjectInfo.Injectors[0].Injection.InjectionVial = "1";
                    clsInjectInfo.Injectors[0].Injection.InjectionVolume = 1.0;
                    clsInjectInfo.Injectors[0].Injection.SampleID = "test";
                    clsInjectInfo.Injectors[0].Injection.VolumeSpecified = true;
                    if (clsInjectInfo != null)
                    {
                        string sInjPrgVal = string.Empty;

                        IAgtVoySystemHelper iSystemHelper = new PelriBex.PelriBex();
                        // Scans mMethodMetaDataList for an entry of this module with a non-empty
                        // method and reads its UseInjectorProgram value. An empty value keeps the
                        // scan going; 1 sets bUseInjPrg and stops; any other number stops without
                        // changing it. For example, "0" breaks at that entry, while "1" yields
                        // true.
                        for (int i = 0; i < mMethodMetaDataList.Count; i++)
                        {
                            if (!mMethodMetaDataList[i].Method.Equals("") &&
                                mMethodMetaDataList[i].ModuleName == strResource)
                            {
                                iSystemHelper.GetValueFromXmlString(mMethodMetaDataList[i].Method, "UseInjectorProgram", out sInjPrgVal);
                                if (!sInjPrgVal.Equals(""))
                                {
                                    // int.Parse throws FormatException on a non-numeric value,
                                    // which aborts the whole run through the outer catch before
                                    // this device is prepared.
                                    int iValue = int.Parse(sInjPrgVal);
                                    if (iValue != 1) break;
                                    bUseInjPrg = true;
                                    break;
                                }
                            }
                        }
                        try
                        {
                            // The injection info goes in the resource slot and the
                            // injector-program flag in vData. vIFData and vMoreParams are never
                            // reset inside this method, so whatever one DoOperation call leaves in
                            // them is passed into the next.
                            vResouceName = clsInjectInfo;
                            vData = bUseInjPrg;
                            logicalCotrl.DoOperation(strResource, OpCode.CExec_Prepare, ref vResouceName, ref vData, ref vIFData, ref vMoreParams);
                        }
                        catch (Exception ex)
                        {
                            string strTraceInfo = Properties.Resources.IDS_RUN_EXCEPTION + ex.Message;
                            TraceMe.TracePrint(3, "AgtVoyAcgEngCore::DoSimpleRun", strTraceInfo);
                            throw;
                        }
                    }
                }//end for
                // Repare run                           
                {
                    try
                    {
                        vData = null;
                        vResouceName = null;
                        // Runs once, after every eligible device has been prepared. Any prepare
                        // failure above has already left the method, so neither this step nor
                        // start-run happens in that case.
                        logicalCotrl.DoOperation("", OpCode.CExec_Repare, ref vResouceName, ref vData, ref vIFData, ref vMoreParams);
                    }
                    catch (Exception ex)
                    {
                        string strTraceInfo = Properties.Resources.IDS_REPARE_RUN_EXCEPTION + ex.Message;
                        TraceMe.TracePrint(3, "AgtVoyAcgEngCore::DoSimpleRun", strTraceInfo);
                        throw;
                    }
                    {
                        //start run
                        try
                        {
                            vData = null;
                            vResouceName = null;
                            // Start-run is issued only after the repare call has returned without
                            // throwing; both calls target an empty device name with the resource
                            // and data slots cleared.
                            logicalCotrl.DoOperation("", OpCode.CExec_StartRun, ref vResouceName, ref vData, ref vIFData, ref vMoreParams);
                        }
                        catch (Exception ex)
                        {
                            string strTraceInfo = Properties.Resources.IDS_START_RUN_EXCEPTION + ex.Message;
                            TraceMe.TracePrint(3, "AgtVoyAcgEngCore::DoSimpleRun", strTraceInfo);
                            throw;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "AgtVoyAcgEngCore::DoSimpleRun", ex.Message);
                throw ex;
            }
            finally
            {
                TraceMe.Exit(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::DoSimpleRun");
            }
        }

        //A new function to get multiple plate infomation
        /// <summary>
        /// Get Multiple Plate Info
        /// </summary>
        /// <param name="sPlateInfoXML"></param>
        /// <returns></returns>
	    public int GetPlateInfoListXML(string sDeviceID, string[] psaPlateInfoNames, out string sPlateInfoXML)
		{
			// Stays 0 unless DoOperation returns normally, in which case 1 is returned.
			int iRetVal = 0;
			
			try
			{
                // All use of logicalCotrl in this method happens under m_commandLockObj, the same
                // lock taken by the other public commands, so these calls never overlap with each
                // other.
                lock (this.m_commandLockObj)
                {
                    TraceMe.Entry(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::GetPlateInfoListXML");
                    
                    sPlateInfoXML =string.Empty;

                    // A null sDeviceID makes Equals throw NullReferenceException, which the catch
                    // traces and rethrows. An empty ID is rejected through
                    // EngCoreExceptionThrower, and the return of 0 is reached only if that call
                    // does not throw.
                    if (sDeviceID.Equals(""))
                    {
                        using (EngCoreExceptionThrower excepionThrower = new EngCoreExceptionThrower())
                        {
                            string strInfo = Properties.Resources.IDS_GET_PLATEINFO_ERROR;
                            excepionThrower.ThrowVoyagerMsgException(strInfo, UserMessageType.ThrowException);
                            return iRetVal;
                        }
                    }
                    // The literal "status" goes in the resource slot and the requested plate-info
                    // names in vData. The XML answer is read from the third slot, vIFData, and
                    // cast to string.
                    string sInfo = "status";
                    object vResouceName = sInfo;
                    object vData = psaPlateInfoNames;
                    object vIFData = null;
                    object vOutData = null;
                    logicalCotrl.DoOperation(sDeviceID, OpCode.CUp_PlateInfo, ref vResouceName, ref vData, ref vIFData, ref vOutData);
                    sPlateInfoXML = (string)vIFData;
                    iRetVal = 1;
                }
			}
			catch (Exception ex)
			{
				TraceMe.TracePrint(3, "AgtVoyAcgEngCore::GetPlateInfoListXML", ex.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::GetPlateInfoListXML");
			}
			return iRetVal;
		} 
        #endregion
        #region public methods
        //An Interface method exposed to the client:Used to get the Actual Info of the StickMethod
        /// <summary>
        /// Retreive the Actual info XML from the Monitor
        /// </summary>
        /// <param name="actualInfoXML">The excuted actual Info</param>
        /// <returns>If success return 1, if error return 0</returns>
        public int GetActaulInfoXML(string deviceID, out string actualInfoXML)
        {
            int iRetVal = 0;

            try
            {
                lock (this.m_commandLockObj)
                {
                    TraceMe.Entry(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::GetActaulInfoXML");

                    actualInfoXML = string.Empty;

                    // Nothing is sent in: all four slots start null, and the actual-info XML is
                    // read back from the resource slot. Unlike the resource-property methods,
                    // deviceID is not checked here.
                    object vOutData = null;
                    object vData = null, vResourceName = null, vIFData = null;

                    logicalCotrl.DoOperation(deviceID, OpCode.CUpActualInfo, ref vResourceName, ref vData, ref vIFData, ref vOutData);
                    // A non-string result makes this cast throw InvalidCastException. A null
                    // result is returned as a null string together with 1, replacing the earlier
                    // empty-string value.
                    actualInfoXML = (string)vResourceName;
                    iRetVal = 1;
                }
            }
            catch (System.Exception ex)
            {
                TraceMe.TracePrint(3, "AgtVoyAcgEngCore::GetActaulInfoXML", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::GetActaulInfoXML");
            }

            return iRetVal;
        }

        /// <summary>
        /// To retreive the Actual value form the Actual items sent via parameter
        /// </summary>
        /// <param name="actualItems">A string array containing the actualItems to be obtained</param>
        /// <param name="actualValues">The actualValues populated to the array supplied via the parameter</param>
        /// <returns>1 on success else 0</returns>
        public int GetActualValues(string deviceID, string[] actualItems, out string[] actualValues)
        {
            int iRetVal = 0;

            try
            {
                lock (this.m_commandLockObj)
                {
                    TraceMe.Entry(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::GetActualValues");
                    
                    actualValues = null;
                    object vIFData = null;
                    object vOutData = null;

                    // The requested item names go in the resource slot, and the values come back
                    // in vData, which is cast to a string array. The cast throws on any other
                    // non-null type.
                    object vResourceName = actualItems;
                    object vData = null;

                    logicalCotrl.DoOperation(deviceID, OpCode.CUpActualValues, ref vResourceName, ref vData, ref vIFData, ref vOutData);

                    actualValues = (string[])vData;            
                    iRetVal = 1;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "AgtVoyAcgEngCore::GetActaulValues", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::GetActualValues");
            }
            return iRetVal;
        }

        /// <summary>
        /// Get device resource property
        /// </summary>
        /// <param name="deviceID"></param>
        /// <param name="resourceName"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public int GetDeviceResourceProperty(string deviceID, string resourceName, ref string[] ids, out object[] values)
        {
            int iRetVal = 0;

            try
            {
                lock (this.m_commandLockObj)
                {
                    TraceMe.Entry(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::GetDeviceResourceProperty");

                    values = null;

                    // A null or empty deviceID is rejected with a plain Exception carrying the
                    // resource message before DoOperation runs, and values stays null.
                    if (deviceID == null || deviceID.Length == 0)
                    {
                        throw new Exception(Properties.Resources.IDS_EMPTY_DEVICE_ID);
                    }

                    object vResourceName = resourceName;
                    object vData = ids;
                    object vOutData = null, vIFData = null;

                    // The argument order differs here: vOutData is passed third and vIFData
                    // fourth, so the property values come back in the third slot. ids is passed by
                    // ref and is overwritten with whatever string array DoOperation leaves in
                    // vData, which may be null.
                    logicalCotrl.DoOperation(deviceID, OpCode.CGetDeviceResourceProperty, ref vResourceName, ref vData, ref vOutData, ref vIFData);
                    ids = (string[])vData;
                    values = (object[])vOutData;

                    iRetVal = 1;
                }
            }
            catch (System.Exception ex)
            {
                TraceMe.TracePrint(3, "AgtVoyAcgEngCore::GetDeviceResourceProperty", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::GetDeviceResourceProperty");
            }

            return iRetVal;
        }

        /// <summary>
        /// Set device resource property
        /// </summary>
        /// <param name="deviceID"></param>
        /// <param name="resourceName"></param>
        /// <param name="ids">PropertyNames</param>
        /// <param name="values">corresonding values</param>
        /// <returns></returns>
        public int SetDeviceResourceProperty(string deviceID, string resourceName, string[] ids, object[] values)
        {
            int iRetVal = 0;

            try
            {
                lock (this.m_commandLockObj)
                {
                    TraceMe.Entry(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::SetDeviceResourceProperty");

                    if (deviceID == null || deviceID.Length == 0)
                    {
                        throw new Exception(Properties.Resources.IDS_EMPTY_DEVICE_ID);
                    }

                    // Property names travel in vData and their values in the third slot, paired by
                    // index. Nothing is read back, so a return of 1 means only that DoOperation
                    // did not throw.
                    object vResourceName = resourceName;
                    object vData = ids;
                    object vIFData = values;
                    object vOutData = null;

                    logicalCotrl.DoOperation(deviceID, OpCode.CSetDeviceResourceProperty, ref vResourceName, ref vData, ref vIFData, ref vOutData);
                    iRetVal = 1;
                }
            }
            catch (System.Exception ex)
            {
                TraceMe.TracePrint(3, "AgtVoyAcgEngCore::SetDeviceResourceProperty", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::SetDeviceResourceProperty");
            }

            return iRetVal;
        }

        /// <summary>
        /// Notify status change
        /// </summary>
        /// <param name="stateArray"></param>
        /// <param name="eType"></param>
        /// <param name="iEvent"></param>
        private void NotifyStatusChange(int[] stateArray, eventTypes eType, int iEvent)
        {
            try
            {
                TraceMe.Entry(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::NotifyStatusChange");
                // Passes the state array, event type and event number unchanged to the shared
                // BrameVanRunner instance; this method adds only tracing around the call.
                BrameVanRunner bramevanrunner = BrameVanRunner.Instance;
                bramevanrunner.OnStateChanges(stateArray, eType, iEvent);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "AgtVoyAcgEngCore::NotifyStatusChange", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceFilter.TRACEENGCORE, "AgtVoyAcgEngCore::NotifyStatusChange");
            }
        }

        #endregion
        #region IHelperInterface
        /// <summary>
        /// To get an array of subis of Instrument Module statuses
        /// </summary>
        /// <returns>string array of statuses</returns>
        public object GetInstrumentStatus()
        {
            const string METHOD_NAME = "AgtVoyAcgEngCore.GetInstrumentStatus";
            // Traced under FilterLevel.LEVEL_CONTROLLER rather than TraceFilter.TRACEENGCORE, and
            // the entry is logged before the try, so the finally exit pairs with it on every path.
            TraceMe.Entry((Int32)FilterLevel.LEVEL_CONTROLLER, METHOD_NAME);
                 
            try
            {
                Object vResourceName = null;
                Object vData = null;
                Object vIFData = null;
                Object vMoreParams = null;
                lock (this.m_commandLockObj)
                {
                    // A missing logicalCotrl is not raised to the caller. It is traced as an error
                    // and null is returned, and the finally block still logs the exit.
                    if(this.logicalCotrl == null)
                    {
                        TraceMe.TraceError((Int32)FilterLevel.LEVEL_CONTROLLER, METHOD_NAME, "logicalCotrl==null");
                        return null;
                    }
                    this.logicalCotrl.DoOperation(string.Empty, OpCode.CUp_InstrumentState, ref vResourceName, ref vData, ref vIFData, ref vMoreParams);
                }
                // The status object is returned from the resource slot after the lock is released;
                // its type is whatever DoOperation placed there.
                return vResourceName;
            }
            catch (System.Exception ex)
            {
                TraceMe.TraceException((Int32)FilterLevel.LEVEL_CONTROLLER, METHOD_NAME, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit((Int32)FilterLevel.LEVEL_CONTROLLER, METHOD_NAME);
            }
        }

        #endregion
        #region Nested Types
        /// <summary>
        /// S_ScriptInfo to store script information
        /// </summary>
        private struct S_ScriptInfo
        {
            private string m_bstrEngineName;
            private string m_bstrProjectName;
            private string m_bstrModuleName;
            private string m_bstrProcedureName;
            private string m_bstrInParameter;
            private string m_bstrDisplayString;
        };
        #endregion
    }
}
