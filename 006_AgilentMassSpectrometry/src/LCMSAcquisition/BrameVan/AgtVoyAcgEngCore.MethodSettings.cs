/*
 * Moves instrument method data between the acquisition engine, its devices and disk. OnSaveMethod
 * writes the module methods, pretreatment methods and method metadata held for the current run as
 * XML files in one folder, then has each non-RC device save its own setpoints into that folder.
 * The upload and download entry points route each device ID to a method or pretreatment transfer
 * by a numeric type code. They match IDs against devList by resource name, ignoring case, and call
 * the Do* plugin routines only when logicalCotrl is set. Metadata text lives in
 * mMethodMetaDataList, set and read by ID. Most On* entry points hold m_commandLockObj, while the
 * *Main helpers take no lock and are also called from inside those locked methods.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin;
using Agilent.MassSpectrometry.LCMSAcquisition.DravoVia;
using Agilent.MassSpectrometry.LCMSAcquisition.TormeZa;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using AGTPICSYSSERVICESLib;
using HpChemIfc;
using INSTIFACETYPELIBLib;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.ProcessInterfaces;
using Agilent.RapidControl.UnifiedControlInterfaces;
using AgtVoyException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
using AgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;
using IAgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.ITallalorVoyUserMessage;

namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan
{
    public partial class AgtVoyAcgEngCore : IHelperInterface
    {
        #region Method Handling Operations
      /// <summary>
      /// Save the method info in the specified path
      /// </summary>
      /// <param name="sPath">Directory to save the method</param>
      /// <returns>True if sucessful, flase otherwise</returns>
        public bool OnSaveMethod(string sPath)
        {
            string funcName = "AgtVoyAcgEngCore.OnSaveMethod";
            TraceMe.Entry((int)AgtVoyTrcLevels.AgtVoyTraceError, funcName);

            // bret is set to false only just before a rethrow, so a normal return always yields
            // true; every failure reaches the caller as an exception instead.
            bool bret = true;
            try
            {
                // Times the whole save so the elapsed seconds can be traced at the end; for
                // example, 1234 ms is reported as 1.23.
                System.Diagnostics.Stopwatch stw = new System.Diagnostics.Stopwatch();
                stw.Start();
                try
                {
                    string AcqLogBookName;
                    string methodName = "";

                    // Reads the process's current directory and sets it again unchanged; every
                    // file path below is built from sPath rather than from this directory.
                    AcqLogBookName = Directory.GetCurrentDirectory();
                    if (AcqLogBookName != null)
                    {
                        String path = AcqLogBookName;
                        Directory.SetCurrentDirectory(path);

                        //Loop through the module method arrary and save all the methods in the method
                        if (m_currentMethodForRun != null)
                        {
                            // Writes one file per module method, named after its ModuleName; for
                            // example, sPath "C:\M" and module "Pump" give C:\M\Pump.XML. A later
                            // module with the same name overwrites the earlier file, because
                            // XmlDocument.Save replaces an existing file.
                            for (int nItem = 0; nItem < m_currentMethodForRun.ModuleMethods.Count; nItem++)
                            {
                                //create a one folder to store the method file
                                if (!Directory.Exists(sPath))
                                {
                                    // The folder is created only when there is something to write;
                                    // the repeated Directory.Exists checks in the later loops make
                                    // creating it more than once harmless.
                                    Directory.CreateDirectory(sPath);
                                }

                                methodName = (m_currentMethodForRun.ModuleMethods[nItem]).ModuleName;

                                methodName = sPath + "\\" + methodName + ".XML";

                                /*create xmlDocument and get method part pre xml info
                                 * save to method file
                                 */
                                XmlDocument XmlDoc = new XmlDocument();
                                // A null resolver keeps LoadXml from fetching any external DTD or
                                // entity that the method text refers to.
                                XmlDoc.XmlResolver = null;
                                try
                                {
                                    // Unlike the pretreatment and metadata loops, this loop does
                                    // not check the module method text for empty; empty text makes
                                    // LoadXml throw, and that stops the whole save.
                                    XmlDoc.LoadXml(m_currentMethodForRun.ModuleMethods[nItem].Method);
                                    XmlDoc.Save(methodName);
                                }
                                catch (Exception e)
                                {
                                    bret = false;
                                    TraceMe.TraceException((int)AgtVoyTrcLevels.AgtVoyTraceError, funcName, "Method part has exception:{0}", e.Message);
                                    // Rethrowing stops the remaining parts, including the metadata
                                    // files and the SCIC save.
                                    throw;
                                }
                            }
                        }

                        if (m_currentMethodForRun != null)
                        {
                            for (int nItem = 0; nItem < m_currentMethodForRun.Pretreatment.Count; nItem++)
                            {
                                //create a one folder to store the method file
                                if (!Directory.Exists(sPath))
                                {
                                    Directory.CreateDirectory(sPath);
                                }

                                // The _Pretreatment suffix keeps these files from colliding with
                                // the module method file of the same module name.
                                methodName = (m_currentMethodForRun.Pretreatment[nItem]).ModuleName + "_Pretreatment";
                                methodName = sPath + "\\" + methodName + ".XML";
                                /*create xmlDocument and get method part pre xml info
                                 * save to method file
                                 */
                                XmlDocument XmlDoc = new XmlDocument();
                                XmlDoc.XmlResolver = null;
                                try
                                {
                                    // Empty pretreatment text is skipped, so that module leaves no
                                    // file rather than failing the save.
                                    if (!(m_currentMethodForRun.Pretreatment[nItem]).Method.Equals(""))
                                    {
                                        XmlDoc.LoadXml((m_currentMethodForRun.Pretreatment[nItem]).Method);
                                        XmlDoc.Save(methodName);
                                    }
                                }
                                catch (Exception e)
                                {
                                    bret = false;
                                    TraceMe.TraceException((int)AgtVoyTrcLevels.AgtVoyTraceError, funcName, "Pretreatment part has exception: {0}", e.Message);
                                    throw;
                                }
                            }
                        }

                        //method meta data
                        try
                        {
                            // The metadata comes from mMethodMetaDataList, which
                            // OnSetMethodMetaDataSetting fills, not from the run's method, so it
                            // is written even when m_currentMethodForRun is null.
                            for (int nItem = 0; nItem < mMethodMetaDataList.Count; nItem++)
                            {
                                //create a one folder to store the method file
                                if (!Directory.Exists(sPath))
                                {
                                    Directory.CreateDirectory(sPath);
                                }

                                methodName = (mMethodMetaDataList[nItem]).ModuleName + "_MethodMetaData";
                                methodName = sPath + "\\" + methodName + ".XML";
                                XmlDocument XmlDoc = new XmlDocument();
                                XmlDoc.XmlResolver = null;
                                // Entries with empty metadata text produce no file, matching how
                                // OnSetMethodMetaDataSetting skips empty input.
                                if (!mMethodMetaDataList[nItem].Method.Equals(""))
                                {
                                    XmlDoc.LoadXml(mMethodMetaDataList[nItem].Method);
                                    XmlDoc.Save(methodName);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            bret = false;
                            TraceMe.TraceException((int)AgtVoyTrcLevels.AgtVoyTraceError, funcName, "Method Meta Data part has exception: {0}", e.Message);
                            throw;
                        }
                    }
                }
                catch (Exception exp)
                {
                    // Any failure from the three XML parts is traced again here and rethrown, so
                    // the SCIC save below runs only if all of them succeeded.
                    TraceMe.TraceException((int)AgtVoyTrcLevels.AgtVoyTraceError, funcName, exp);
                    throw;
                }

                //Save the SCIC method.
                try
                {
                    // The folder is created here as well because DoSCICSaveMethod throws if it is
                    // missing, and the loops above create it only when they had entries to write.
                    if (!Directory.Exists(sPath))
                    {
                        Directory.CreateDirectory(sPath);
                    }
                    // Runs after the XML files, so if a device save fails, the files already
                    // written stay on disk.
                    DoSCICSaveMethod(sPath);
                }
                catch (Exception exp)
                {
                    // The message for a SCIC failure is traced before the outer catch adds the
                    // logbook entry.
                    TraceMe.TraceError((int)AgtVoyTrcLevels.AgtVoyTraceError, funcName, "SCICSave Method part has exception: {0}", exp.Message);
                    throw;
                }
                stw.Stop();
                double dTimePassed = (double)stw.ElapsedMilliseconds / 1000;
                TraceMe.TraceInfo((int)AgtVoyTrcLevels.AgtVoyTraceError, funcName, "OnSaveMethod (second): {0}", dTimePassed.ToString("N2"));

                return bret;

            }
            catch (Exception e)
            {
                TraceMe.TraceException((int)AgtVoyTrcLevels.AgtVoyTraceError, funcName, e);
                // Any failure in the save is recorded in the logbook as an error with an empty
                // user, then rethrown to the caller.
                LogEnumObj logEnumObj = new LogEnumObj();
                logEnumObj.eventUser = string.Empty;
                logEnumObj.Msg = string.Format(global::BrameVan.Properties.Resources.IDS_SAVE_METHOD_TO_DATA_FAIL);
                logEnumObj.logType = LogEnumObj.LogType.EVT_ERROR;
                logEnumObj.logCateg = LogEnumObj.LogCategory.CAT_EMPTY;

                LogMessageToLogBook.LogMessage(logEnumObj);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)AgtVoyTrcLevels.AgtVoyTraceError, funcName);
            }
        }
        /// <summary>
        /// Downloads pretreatment methods to RC devices. Entries of Pretreat.ModuleMethods are
        /// matched to a device by comparing ModuleType with the device's UniqueStorageName,
        /// ignoring case. Devices without a matching entry are skipped. Returns true when the loop
        /// completes; failures are traced and rethrown.
        /// </summary>
        public bool SetPretreatment(InstrumentMethod Pretreat)
        {
            /*
             * Version 1: support use rc driver method to download method
             */
            bool bret = true;
            try
            {
                TraceMe.Entry((int)AgtVoyTrcLevels.AgtVoyTraceCall, "AgtVoyAcgEngCore::SetPretreatment");
                IRCControlAutosampler rcControlIF;
                IRCUnifiedControlAutosampler pretreatMonitorIF;
                IRCProcessIFPretreat rcProcessIF;

                rcControlIF = null;
                pretreatMonitorIF = null;
                rcProcessIF = null;
                
                //make a copy of the modulemethod of pretreat
                ModuleMethod[] cmdArray = new ModuleMethod[Pretreat.ModuleMethods.Count];
                // Works on a copy so that matched entries can be removed without changing
                // Pretreat.ModuleMethods itself.
                Pretreat.ModuleMethods.CopyTo(cmdArray); 
                List<ModuleMethod> command_queue = new List<ModuleMethod>(cmdArray); 

                // Devices are visited in devList order, so when two devices share a storage name,
                // the earlier device takes the matching entry.
                for (int i = 0; i < devList.Count; i++)
                {
                    if (devList[i].IsRCDevice)
                    {
                        //get the device's rcControlIF or rcProcessIF handler
                        if (devList[i].UnifiedControlIF != null)
                        {
                            pretreatMonitorIF = devList[i].UnifiedControlIF as IRCUnifiedControlAutosampler;
                        }
                        if (devList[i].ControlIF != null)
                        {
                            rcControlIF = devList[i].ControlIF as IRCControlAutosampler;
                        }
                        rcProcessIF = devList[i].ProcessIF as IRCProcessIFPretreat;
                        // A device qualifies only if it has an autosampler control or
                        // unified-control interface and also a pretreatment process interface.
                        if (rcControlIF != null || pretreatMonitorIF != null)
                        {
                            if (rcProcessIF != null)
                            {
                                //get device configInfo
                                IRCConfigOptions rcConfigInfo = devList[i].ConfigOption as IRCConfigOptions;

                                //get device name from configInfo
                                string uniqName = rcConfigInfo.UniqueStorageName;

                                //find devName method from methodArray
                                string sDeviceName = string.Empty;
                                string deviceMethod = null;
                                // A matching entry is removed from the queue so that no later
                                // device receives the same method; if several entries match one
                                // device, the values of the last one taken are used.
                                for (int j = 0; j < command_queue.Count; j++)
                                {
                                    //make the comparing ignore case
                                    if (string.Compare(command_queue[j].ModuleType, uniqName, true) == 0)
                                    {
                                        deviceMethod = command_queue[j].Method;
                                        sDeviceName = command_queue[j].ModuleName;
                                        command_queue.RemoveAt(j);
                                    }
                                }
                                //if can't find method for the device, continue
                                if (deviceMethod == null)
                                {
                                    // A device without a method in the queue is left untouched
                                    // rather than treated as an error.
                                    continue;
                                }
                                // When no logical control is loaded, the match is still consumed
                                // but nothing is downloaded, and the method still returns true.
                                if (logicalCotrl != null)
                                {
                                    DoDownloadPretrement(sDeviceName, deviceMethod);
                                }
                            }
                        }
                    }
                }//end for
                return bret;
           
            }

            catch (Exception e)
            {
                string msg = e.Message;
                TraceMe.TracePrint((int)AgtVoyTrcLevels.AgtVoyTraceError, "AgtVoyAcgEngCore::SetPretreatment", msg);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)AgtVoyTrcLevels.AgtVoyTraceCall, "AgtVoyAcgEngCore::SetPretreatment");
            }
        }
        /// <summary>
        /// Get the pretreatment method from all the acquisition devices.
        /// </summary>
        public bool GetPretreatment(ref InstrumentMethod Method)
        {

            // Uploads the pretreatment XML of each RC device and appends one ModuleMethod per
            // non-empty result to Method.Pretreatment. Existing entries are kept, so calling this
            // twice on the same object adds the entries twice.
            bool bret = true;
            try
            {
                TraceMe.Entry((int)AgtVoyTrcLevels.AgtVoyTraceCall, "AgtVoyAcgEngCore::GetPretreatment");
                
                string strXmlDoc = string.Empty;

                // Only RC devices are asked for pretreatment; other devices contribute nothing
                // here.
                for (int i = 0; i < devList.Count; i++)
                {
                    if (devList[i].IsRCDevice)
                    {
                        if (logicalCotrl != null)
                        {
                            DoUploadPretrement(devList[i].sResourceName, out strXmlDoc);
                        }
                        
                        // Empty text means the device returned no pretreatment, so no entry is
                        // added for it.
                        if (!strXmlDoc.Equals(""))
                        {
                            IRCConfigOptions rcConfigInfo = devList[i].ConfigOption as IRCConfigOptions;
                            string uniqName = rcConfigInfo.UniqueStorageName;
                            // The entry carries the UniqueStorageName and the XML. Its ModuleName
                            // is set to the resource name, which OnSaveMethod later uses in the
                            // _Pretreatment file name.
                            ModuleMethod theModuleMethodForPretreatment = new ModuleMethod(uniqName, strXmlDoc);
                            theModuleMethodForPretreatment.ModuleName = devList[i].sResourceName;
                            Method.Pretreatment.Add(theModuleMethodForPretreatment);
                        }
                    }
                }
                return bret;
            }
            catch (Exception e)
            {
                string msg = e.Message;
                TraceMe.TracePrint((int)AgtVoyTrcLevels.AgtVoyTraceError, "AgtVoyAcgEngCore::GetPretreatment", msg);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)AgtVoyTrcLevels.AgtVoyTraceCall, "AgtVoyAcgEngCore::GetPretreatment");
            }
        }

        //Upload methodsetting from device[sID] to xmlSetting
        private bool OnGetMethodSetting(string sID, out string xmlSetting)
        {
            // Returns true only when an RC device whose resource name equals sID, ignoring case,
            // is found and the upload produced non-null XML; non-RC devices are never matched.
            bool bSucc = false;
            try
            {
                TraceMe.Entry((int)AgtVoyTrcLevels.AgtVoyTraceCall, "AgtVoyAcgEngCore::OnGetMethodSetting");
                xmlSetting = null;
                // The first device that matches ends the search, so duplicate resource names
                // resolve to the earliest device.
                for (int i = 0; i < devList.Count; i++)
                {
                    if (devList[i].IsRCDevice)
                    {
                        string sDeviceID = devList[i].sResourceName;
                        //Find the device based on ID
                        if (string.Compare(sID, sDeviceID, true) == 0)
                        {
                            //if LogicCtrl has been loaded, call the plugin function
                            if (logicalCotrl != null)
                            {
                                // When no logical control is loaded, xmlSetting stays null, and
                                // the check below turns the result into false.
                                DoUploadMethod(sID, out xmlSetting);
                            }
                            
                            bSucc = true;
                            break;
                        }
                    }
                }
                if (!bSucc || xmlSetting == null)
                {
                    bSucc = false;
                }
                return bSucc;
            }
            catch (Exception e)
            {
                // The out value is cleared before rethrowing; when the caller passed an array
                // element, that element is left null.
                xmlSetting = null;
                string msg = e.Message;
                TraceMe.TracePrint((int)AgtVoyTrcLevels.AgtVoyTraceError, "AgtVoyAcgEngCore::OnGetMethodSetting", msg);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)AgtVoyTrcLevels.AgtVoyTraceCall, "AgtVoyAcgEngCore::OnGetMethodSetting");
            }
        }

        /// <summary>
        /// Fills psaMethodSettings with one uploaded setting per device ID. Type 0 uploads the
        /// method setting, type 1 uploads the pretreatment setting, and any other type leaves the
        /// entry null. For example, IDs {"A","B"} with types {0,7} return {xmlA, null}. The
        /// helpers' results are not checked, so an unknown device also yields null, and the return
        /// code is 1 unless an exception is thrown.
        /// </summary>
        public int OnUploadMethodSettings(string[] psaDeviceIDs, int[] plaMethodType, out string[] psaMethodSettings)
        {
            int retcode = 1;

            string sErrorDevID = string.Empty;
            psaMethodSettings = null;
            try
            {
                lock (m_commandLockObj)
                {
                    TraceMe.Entry((int)AgtVoyTrcLevels.AgtVoyTraceInfo, "AgtVoyAcgEngCore::OnUploadMethodSettings");


                    // The two arrays are parallel, so unequal lengths are rejected before any
                    // upload starts, and psaMethodSettings stays null.
                    if (psaDeviceIDs.Length != plaMethodType.Length)
                    {
                        TraceMe.TracePrint((int)AgtVoyTrcLevels.AgtVoyTraceCall, "AgtVoyAcgEngCore::OnUploadMethodSettings", global::BrameVan.Properties.Resources.IDS_DIFFERENT_ARRAY_SIZE);
                        Exception exp = new Exception(global::BrameVan.Properties.Resources.IDS_DIFFERENT_ARRAY_SIZE);
                        throw exp;
                    }

                    int nLen = psaDeviceIDs.Length;
                    // The output array has the same length as the ID array and starts with every
                    // entry null.
                    psaMethodSettings = new string[nLen];
                    for (int i = 0; i < nLen; i++)
                    {
                        // Kept outside the loop so that the catch block can name the device that
                        // failed.
                        sErrorDevID = psaDeviceIDs[i];
                        if (plaMethodType[i] == 0)
                        {
                            // Passing the array element as the out argument writes the result
                            // directly into it.
                            OnGetMethodSetting(sErrorDevID, out psaMethodSettings[i]);
                        }
                        else if (plaMethodType[i] == 1)
                        {
                            GetPretreatmentSettingMain(sErrorDevID, out psaMethodSettings[i]);
                        }
                    }

                    return retcode;
                }
            }
            catch (Exception e)
            {
                string strErr = String.Format(global::BrameVan.Properties.Resources.IDS_UPLOAD_METHOD_ERROR_DETAIL, sErrorDevID, e.Message);
                TraceMe.TracePrint((int)AgtVoyTrcLevels.AgtVoyTraceError, "AgtVoyAcgEngCore::OnUploadMethodSettings", strErr);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)AgtVoyTrcLevels.AgtVoyTraceInfo, "AgtVoyAcgEngCore::OnUploadMethodSettings");
            }
        }


        /// <summary>
        /// Downloads psaMethodSettings[i] to psaDeviceIDs[i] according to plaMethodType[i]: 0 for
        /// the method and 1 for pretreatment. Every item is attempted, and a failure only clears
        /// the return code; for example, with IDs A, B and C where B fails, C is still downloaded
        /// and 0 is returned. The loop length comes from psaDeviceIDs, so the other two arrays must
        /// be at least as long.
        /// </summary>
        public int OnDownloadMethodSettings(string[] psaDeviceIDs, int[] plaMethodType, string[] psaMethodSettings)
        {
            int nOperation = psaDeviceIDs.Length;
            int retcode = 1;
            bool ret = true;
            string sErrorDevID = string.Empty;

            try
            {
                lock (m_commandLockObj)
                {
                    TraceMe.Entry((int)AgtVoyTrcLevels.AgtVoyTraceInfo, "AgtVoyAcgEngCore::OnDownloadMethodSettings");
                    
                    for (int i = 0; i < nOperation; i++)
                    {
                        sErrorDevID = psaDeviceIDs[i];
                        if (plaMethodType[i] == 0)
                        {
                            ret = OnSetMethodSetting(psaDeviceIDs[i], psaMethodSettings[i]);
                        }
                        else if (plaMethodType[i] == 1)
                        {
                            //The SetPretreatmentSetting can't be reset to async call. After SetPretreatmentSetting directly
                            //changed to async call, this function will return false though downloading process is working.
                            int ncode = SetPretreatmentSettingMain(psaDeviceIDs[i], psaMethodSettings[i]);
                            // SetPretreatmentSettingMain reports 0 only for null or empty XML, so
                            // a pretreatment item fails here only when its setting is empty.
                            if (ncode == 0)
                            {
                                ret = false;
                            }
                            else
                            {
                                ret = true;
                            }
                        }
                        // Once retcode drops to 0 it stays 0 for the rest of the loop.
                        if (!ret)
                        {
                            retcode = 0;
                        }
                    }
                    return retcode;
                }
            }
            catch (Exception e)
            {
                string strErr = String.Format(global::BrameVan.Properties.Resources.IDS_DOWNLOAD_METHOD_ERROR_DETAIL, sErrorDevID, e.Message);
                TraceMe.TracePrint((int)AgtVoyTrcLevels.AgtVoyTraceError, "AgtVoyAcgEngCore::OnDownloadMethodSettings", strErr);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)AgtVoyTrcLevels.AgtVoyTraceInfo, "AgtVoyAcgEngCore::OnDownloadMethodSettings");
            }
        }

        //Super set method ID and corresponding methodsetting
        //for stage method, ID is modulename,methodsetting is pre xml
        private bool OnSetMethodSetting(string sID, string xmlSetting)
        {
            // Matches sID against every device in devList, not only RC devices. Returns true only
            // if a device matched and xmlSetting is not null; a null setting is still handed to
            // the download before it is reported as a failure.
            bool bSucc = false;
            try
            {
                TraceMe.Entry((int)AgtVoyTrcLevels.AgtVoyTraceCall, "AgtVoyAcgEngCore::OnSetMethodSetting");
                for (int i = 0; i < devList.Count; i++)
                {
                    string sDeviceID = devList[i].sResourceName;
                    //Find the device based on ID
                    if (string.Compare(sID, sDeviceID, true) == 0)
                    {
                        //if LogicCtrl has been loaded, call the plugin function
                        // Download 
                        if (logicalCotrl != null)
                        {
                            DoDownloadMethod(sID, xmlSetting);
                        }
                        // Success means the device was found; without a loaded logical control
                        // nothing is downloaded, but true is still returned when the XML is not
                        // null.
                        bSucc = true;  
                        break;
                    }
                }
                if (!bSucc || xmlSetting == null)
                {
                    bSucc = false;
                }
                return bSucc;
            }
            catch (Exception e)
            {
                string msg = e.Message;
                TraceMe.TracePrint((int)AgtVoyTrcLevels.AgtVoyTraceError, "AgtVoyAcgEngCore::OnSetMethodSetting", msg);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)AgtVoyTrcLevels.AgtVoyTraceCall, "AgtVoyAcgEngCore::OnSetMethodSetting");
            }
        }

        /// <summary>
        /// Runs one pretreatment download under m_commandLockObj and returns
        /// SetPretreatmentSettingMain's code unchanged.
        /// </summary>
        public int OnSetPretreatmentSetting(string sID, string xmlSetting)
        {
            int retcode = 1;

            try
            {
                lock (m_commandLockObj)
                {
                    TraceMe.Entry((int)AgtVoyTrcLevels.AgtVoyTraceInfo, "AgtVoyAcgEngOperation::OnSetPretreatmentSetting");
                    retcode = SetPretreatmentSettingMain(sID, xmlSetting);

                    return retcode;
                }
            }
            catch (Exception e)
            {
                string msg = e.Message;
                TraceMe.TracePrint((int)AgtVoyTrcLevels.AgtVoyTraceError, "AgtVoyAcgEngOperation::OnSetPretreatmentSetting", msg);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)AgtVoyTrcLevels.AgtVoyTraceInfo, "AgtVoyAcgEngOperation::OnSetPretreatmentSetting");
            }
        }
        /// <summary>
        /// Downloads pretreatment XML to the device whose resource name equals sID, ignoring case,
        /// whether or not it is an RC device. No lock is taken here. Returns 0 only for null or
        /// empty XML and 1 otherwise, including when no device matches; for example, an sID of "X"
        /// with no such device returns 1 without downloading anything.
        /// </summary>
        public int SetPretreatmentSettingMain(string sID, string xmlSetting)
        {
            int retcode = 1;
            try
            {
                TraceMe.Entry((int)AgtVoyTrcLevels.AgtVoyTraceInfo, "AgtVoyAcgEngOperation::SetPretreatmentSettingMain");
                // The empty check runs before any device lookup, so an empty setting never reaches
                // a device.
                if (xmlSetting == null || xmlSetting.Equals(""))
                {
                    retcode = 0;
                    return retcode;
                }
                // The first matching device gets the download, and the loop then stops.
                for (int i = 0; i < devList.Count; i++)
                {
                    string sDeviceID = devList[i].sResourceName;

                    //Find the device based on ID
                    if (string.Compare(sID, sDeviceID, true) == 0)
                    {
                        //if LogicCtrl has been loaded, call the plugin function
                        // Download 
                        if (logicalCotrl != null)
                        {
                            DoDownloadPretrement(sID, xmlSetting);
                        }
                        retcode = 1;
                        break;
                    }
                }
                return retcode;
            }
            catch (Exception e)
            {
                string msg = e.Message;
                TraceMe.TracePrint((int)AgtVoyTrcLevels.AgtVoyTraceError, "AgtVoyAcgEngOperation::SetPretreatmentSettingMain", msg);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)AgtVoyTrcLevels.AgtVoyTraceInfo, "AgtVoyAcgEngOperation::SetPretreatmentSettingMain");
            }
        }
        /// <summary>
        /// Locked wrapper around GetPretreatmentSettingMain. The out value is null whenever the
        /// code is 0.
        /// </summary>
        public int OnGetPretreatmentSetting(string sID, out string xmlSetting)
        {
            xmlSetting = null;
            int retcode;

            try
            {
                lock (m_commandLockObj)
                {
                    TraceMe.Entry((int)AgtVoyTrcLevels.AgtVoyTraceInfo, "AgtVoyAcgEngOperation::OnGetPretreatmentSetting");

                    retcode = GetPretreatmentSettingMain(sID, out xmlSetting);

                    return retcode;
                }
            }
            catch (Exception e)
            {
                string msg = e.Message;
                TraceMe.TracePrint((int)AgtVoyTrcLevels.AgtVoyTraceError, "AgtVoyAcgEngOperation::OnGetPretreatmentSetting", msg);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)AgtVoyTrcLevels.AgtVoyTraceInfo, "AgtVoyAcgEngOperation::OnGetPretreatmentSetting");
            }
        }
        /// <summary>
        /// Uploads pretreatment XML from the RC device whose resource name equals sID, ignoring
        /// case. Returns 1 only when such a device exists and the upload set xmlSetting to a
        /// non-null value; with no logical control loaded, the setting stays null and 0 is
        /// returned.
        /// </summary>
        public int GetPretreatmentSettingMain(string sID, out string xmlSetting)
        {
            xmlSetting = null;
            try
            {
                TraceMe.Entry((int)AgtVoyTrcLevels.AgtVoyTraceInfo, "AgtVoyAcgEngOperation::GetPretreatmentSettingMain");
                int retcode = 0;
                for (int i = 0; i < devList.Count; i++)
                {
                    if (devList[i].IsRCDevice)
                    {
                        String sDeviceID = devList[i].sResourceName;
                        //Find the device based on ID
                        if (string.Compare(sID, sDeviceID, true) == 0)
                        {
                            //if LogicCtrl has been loaded, call the plugin function
                            if (logicalCotrl != null)
                            {
                                DoUploadPretrement(sID, out xmlSetting);
                            }
                            retcode = 1;
                            break;
                        }
                    }
                }
                // An empty but non-null string still counts as success; only null turns the code
                // back to 0.
                if (xmlSetting == null)
                {
                    retcode = 0;
                }
                return retcode;
            }
            catch (Exception e)
            {
                string msg = e.Message;
                TraceMe.TracePrint((int)AgtVoyTrcLevels.AgtVoyTraceError, "AgtVoyAcgEngOperation::GetPretreatmentSettingMain", msg);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)AgtVoyTrcLevels.AgtVoyTraceInfo, "AgtVoyAcgEngOperation::GetPretreatmentSettingMain");
            }
        }

        #endregion

        #region Method Meta Data Actions
        /// <summary>
        /// Stores metadata text per ID in mMethodMetaDataList. It replaces the entry whose
        /// ModuleName equals the ID, ignoring case, or appends a new one. That list is what
        /// OnSaveMethod writes out as _MethodMetaData files. psaMethodSettings is indexed by the ID
        /// loop, so it must be at least as long as psaDeviceIDs.
        /// </summary>
        public int OnSetMethodMetaDataSetting(string[] psaDeviceIDs, string[] psaMethodSettings)
        {
            string sMethodMetaDataName = string.Empty;
            try
            {
                lock (m_commandLockObj)
                {
                    bool bFound = false;
                    TraceMe.Entry((int)AgtVoyTrcLevels.AgtVoyTraceInfo, "AgtVoyAcgEngOperation::OnSetMethodMetaDataSetting");
                    int retcode = 0;

                    for (int nItem = 0; nItem < psaDeviceIDs.Length; nItem++)
                    {
                        // Kept outside the loop so that the catch block can name the item being
                        // stored.
                        sMethodMetaDataName = psaDeviceIDs[nItem];
                        bFound = false;

                        //We don't throw exception if psaMethodSettings is null or empty. User can first add lc method meta
                        //data for acquisition, but leave the pretreatment method meta data null.
                        if (psaMethodSettings[nItem] == null || psaMethodSettings[nItem].Equals(""))
                        {
                            // A null or empty setting is skipped, and later items are still
                            // processed. Example: IDs A, B, C with B empty stores A and C and
                            // returns 1. If every item is empty, 0 is returned.
                            continue;
                        }
                        // Only the first entry with a matching name is updated, and the new text
                        // replaces the old text entirely.
                        for (int i = 0; i < mMethodMetaDataList.Count; i++)
                        {
                            string sMetaName = mMethodMetaDataList[i].ModuleName;
                            if (string.Compare(sMethodMetaDataName, sMetaName, true) == 0)
                            {
                                mMethodMetaDataList[i].Method = psaMethodSettings[nItem];
                                bFound = true;
                                retcode = 1;
                                break;
                            }
                        }
                        // An appended entry keeps the ID's casing as given, and later lookups in
                        // any casing find it.
                        if (!bFound)
                        {
                            ModuleMethod methodmeta = new ModuleMethod();
                            methodmeta.ModuleName = sMethodMetaDataName;
                            methodmeta.Method = psaMethodSettings[nItem];
                            mMethodMetaDataList.Add(methodmeta);
                            retcode = 1;
                        }
                    }
                    return retcode;
                }
            }
            catch (Exception e)
            {
                string msg = string.Format("SetMethodMetaDataSetting has exception on device {0}: {1}", sMethodMetaDataName, e.Message);
                TraceMe.TracePrint((int)AgtVoyTrcLevels.AgtVoyTraceError, "AgtVoyAcgEngOperation::OnSetMethodMetaDataSetting", msg);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)AgtVoyTrcLevels.AgtVoyTraceInfo, "AgtVoyAcgEngOperation::OnSetMethodMetaDataSetting");
            }
        }



        /// <summary>
        /// Returns the stored metadata for each ID in order, with an empty string for IDs that have
        /// none. The code is always 1 when no exception occurs. For example, IDs {"LC","MS"} with
        /// only "lc" stored give {lcText, ""}.
        /// </summary>
        public int OnGetMethodMetaDataSetting(string[] psaDeviceIDs, out string[] psaMethodSettings)
        {
            psaMethodSettings = null;
            string sMethodMetaDataName = string.Empty;

            try
            {
                lock (m_commandLockObj)
                {
                    TraceMe.Entry((int)AgtVoyTrcLevels.AgtVoyTraceInfo, "AgtVoyAcgEngOperation::OnGetMethodMetaDataSetting");
                    int retcode = 1;

                    //This arrary doesn't need to have the same length as psaMethodSettings because for some devices, there
                    //may no meta data info.
                    int nLen = psaDeviceIDs.Length;
                    psaMethodSettings = new string[nLen];
                    for (int nItem = 0; nItem < psaDeviceIDs.Length; nItem++)
                    {
                        sMethodMetaDataName = psaDeviceIDs[nItem];
                        // Defaulting to empty means callers get "" rather than null for an ID
                        // without metadata.
                        psaMethodSettings[nItem] = string.Empty;

                        for (int i = 0; i < mMethodMetaDataList.Count; i++)
                        {
                            string sMetaName = mMethodMetaDataList[i].ModuleName;
                            if (string.Compare(sMethodMetaDataName, sMetaName, true) == 0)
                            {
                                // The first entry whose name matches, ignoring case, supplies the
                                // text.
                                psaMethodSettings[nItem] = mMethodMetaDataList[i].Method;
                                break;
                            }
                        }
                    }
                    return retcode;
                }
            }
            catch (Exception e)
            {
                string strErr = String.Format(global::BrameVan.Properties.Resources.IDS_GET_METHOD_META_DATA_ERROR_DETAIL, sMethodMetaDataName, e.Message);
                TraceMe.TracePrint((int)AgtVoyTrcLevels.AgtVoyTraceError, "AgtVoyAcgEngOperation::OnGetMethodMetaDataSetting", strErr);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)AgtVoyTrcLevels.AgtVoyTraceInfo, "AgtVoyAcgEngOperation::OnGetMethodMetaDataSetting");
            }
        }
        #endregion

        #region Public Property
        /// <summary>
        /// Returns sMethodPath, read while m_commandLockObj is held through Globals.AcquireLock;
        /// the finally block releases the lock only if it was acquired.
        /// </summary>
        [ComVisible(true)]
        public void GetLastMethodNameLoaded(out string sMethPath)
        {
            bool bSynchronized = false;
            string funcName = "AgtVoyAcgEngOperation.GetLastMethodNameLoaded";
            TraceMe.Entry((int)AgtVoyTrcLevels.AgtVoyTraceInfo, funcName);

            try
            {
                bSynchronized = Globals.AcquireLock(m_commandLockObj);

                sMethPath = this.sMethodPath;
            }
            catch (Exception e)
            {
                TraceMe.TraceException((int)AgtVoyTrcLevels.AgtVoyTraceInfo, funcName, e);
                throw;
            }
            finally
            {
                if (bSynchronized)
                    Globals.ReleaseLock(m_commandLockObj);
                TraceMe.Exit((int)AgtVoyTrcLevels.AgtVoyTraceInfo, funcName);
            }
        }

        /// <summary>
        /// Save the SCIC method.
        /// </summary>
        private void DoSCICSaveMethod(string sPath)
        {
            // Asks each non-RC device to write its setpoints into sPath; RC devices are skipped
            // here. The folder must already exist; otherwise a user-message exception is raised
            // before any device is touched.
            string funcName = "AgtVoyAcgEngOperation.DoSCICSaveMethod";
            TraceMe.Entry((int)AgtVoyTrcLevels.AgtVoyTraceCall, funcName);
            try
            {
                if (!Directory.Exists(sPath))
                {
                    TraceMe.TraceError((int)AgtVoyTrcLevels.AgtVoyTraceError, funcName, "Method path '{0}' does not exisit", sPath);
                    string IDS_METHOD_NOT_EXIST = global::BrameVan.Properties.Resources.IDS_METHOD_NOT_EXIST;
                    IAgtVoyUserMessage agtVoyUserMessage = new AgtVoyUserMessage(UserMessageType.AGT_MT_OK, IDS_METHOD_NOT_EXIST);
                    AgtVoyException ex = new AgtVoyException(agtVoyUserMessage);
                    throw ex;
                }

                for (int nID = 0; nID < devList.Count; nID++)
                {
                    if (!devList[nID].IsRCDevice)
                    {
                        try
                        {
                            IChemDataAccess obj_ch_ifc = null, des_ch_ifc = null;
                            object obj_dest = null;
                            object obj_objtype = null;
                            object cmd_doc = null, cmd_type = null, results_data = null, results_type = null;
                            obj_ch_ifc = devList[nID].IChemDastaAccess as IChemDataAccess;
                            // Creates a new setpoint object of the device's type to receive the
                            // saved settings.
                            sysUtil.GetSetpointIMOfromDDIMO("", obj_ch_ifc, IMO_ACCESS_MODE_ENUM.IMO_CREATE_NEW_TYPE, ref obj_dest);
                            des_ch_ifc = obj_dest as IChemDataAccess;
                            // The object's "objtype" value is passed along with it as the command
                            // type of the save operation.
                            obj_objtype = des_ch_ifc.Get("objtype", "VARIANT", 0);

                            IChemInstrumentComponent SCICComp = obj_ch_ifc as IChemInstrumentComponent;

                            cmd_doc = des_ch_ifc;
                            cmd_type = obj_objtype;
                            // The device fills cmd_doc, which refers to des_ch_ifc, through the
                            // SaveMethod operation; the results outputs are not read.
                            SCICComp.DoOperation(devList[nID].sResourceName,
                                ACQ_OpCodes.OPC_SaveMethod, ref cmd_doc,
                                ref cmd_type, ref results_data,
                                ref results_type);

                            // The filled object is written into sPath, then released.
                            sysUtil.SaveAsSetpointIMO(sPath, des_ch_ifc);
                            sysUtil.ReleaseIMO(des_ch_ifc);
                        }
                        catch (Exception e)
                        {
                            // A failure on one device stops the loop, so devices after it are not
                            // saved.
                            TraceMe.TraceException((int)AgtVoyTrcLevels.AgtVoyTraceError, funcName, e);
                            throw;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException((int)AgtVoyTrcLevels.AgtVoyTraceError, funcName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)AgtVoyTrcLevels.AgtVoyTraceCall, funcName);
            }
        }
#endregion

    }

}
