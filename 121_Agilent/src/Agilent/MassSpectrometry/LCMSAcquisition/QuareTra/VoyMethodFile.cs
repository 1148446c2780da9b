/*
 * Loads per-device method, pretreatment and method metadata XML from a method folder, checks each
 * against the device's process interface, and packs the results into one method set per device. It
 * also reports inconsistencies and devices that lack files. GetMethodFromFile and
 * GetDevicesInconsistent both drive ExecuteLoadMethod. It runs method handling, then metadata,
 * then pretreatment handling; for loading only, it then reads setpoint IMOs for non-RC devices,
 * loads method info and packs the sets. The two lists and the Utility that Init creates are shared
 * across these steps, so Init must run before any load or query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.ProcessInterfaces;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.DravoVia;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using AGTPICSYSSERVICESLib;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using AgtVoyException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
using AgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;
using IAgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex;
using AgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;

namespace Agilent.MassSpectrometry.LCMSAcquisition.QuareTra
{
    // Inside the namespace, so that it is found before the Agilent.MassSpectrometry.Properties namespace of part 075.
    using Properties = global::QuareTra.Properties;

    /// <summary>
    /// This class implements the IVoyMethodFile interface.
    /// It provides the methods to load method files.
    /// </summary>
    public class VoyMethodFile : IVoyMethodFile
    {
        /// <summary>
        /// Filled by AddToInconsistencyList during an inconsistency query and read back by
        /// GetDevicesInconsistent. ExecuteLoadMethod clears it at the start of each run, so it only
        /// ever holds entries from the latest run.
        /// </summary>
        private List<IncosistentMethods> m_IncosistentMethodsList;
        /// <summary>
        /// Metadata XML for each RC device, keyed by resource name. HandleLoadingMethodMetaData
        /// fills it and PutInMethodSet reads it. SortedList.Add throws on a duplicate key, so the
        /// clear at the start of ExecuteLoadMethod is what lets a second load with the same devices
        /// succeed.
        /// </summary>
        private SortedList<string, ModuleMethod> m_MethodMetaDataList;

        /// <summary>
        /// Reader created on first use in DoLoadMethodInfo and reused by later loads on this
        /// instance.
        /// </summary>
        private IDravoViaRW m_methodInfoRW = null;
        /// <summary>
        /// Result of the last successful DoLoadMethodInfo. GetMethodFromFile hands it out, and it
        /// is not reset between loads.
        /// </summary>
        private IDravoVia m_methInfo = null;
        /// <summary>
        /// Created once by Init. The setpoint IMO lookups, SPIMO existence checks and ReleaseIMO
        /// all use it; the last two use it without a null check, so they require Init to have run.
        /// </summary>
        private Utility m_sysUtil = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public VoyMethodFile()
        {
            // Only selects the trace module. The lists and the Utility are created in Init, not
            // here, so a new instance cannot load anything until Init is called.
            TraceMe.TR_SET_MODULE(TraceMe.Module.MethodFile);
        }


        /// <summary>
        ///  Init instance variables
        /// </summary>
        public void Init()
        {
            // Calling Init again replaces both lists with new empty ones, which drops earlier
            // inconsistency and metadata entries. The existing Utility is kept.
            m_IncosistentMethodsList = new List<IncosistentMethods>();
            m_MethodMetaDataList = new SortedList<string, ModuleMethod>();

            if (m_sysUtil == null)
            {
                // The utility is created once and kept for the life of this object; the setpoint and
                // IMO calls depend on it. The ProgID "agtpic.agtpicsysservices.utility" names the
                // Utility coclass; Mono has no activation by ProgID, so the coclass is created directly.
                m_sysUtil = new Utility();
            }
        }

        #region  method
        /// <summary>
        /// This method loads methods from XXX.X files.
        /// If missing method metadata file, then the methodSets output will be null.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="deviceObjs"></param>
        /// <param name="allowDefaultsSettings"></param>
        /// <param name="missingMethodSettings"></param>
        /// <param name="inconsistent"></param>
        /// <param name="methodSets"></param>
        /// <param name="methodInfo"></param>

        public void GetMethodFromFile(string path, IDeviceObj[] deviceObjs, bool allowDefaultsSettings, 
            out bool missingMethodSettings, out bool inconsistent, out IMethodSet[] methodSets, out IDravoVia methodInfo)
        {
            // The flags and methodInfo get defined values before the load starts. methodSets needs
            // no default here, because ExecuteLoadMethod sets it to null before doing anything
            // else.
            missingMethodSettings = false;
            inconsistent = false;
            methodInfo = null;
            try
            {
                TraceMe.Entry(5, "VoyMethodFile::GetMethodFromFile");
                
                // When settings are missing and defaults are not allowed, ExecuteLoadMethod
                // returns before packing. In that case methodSets comes back null and
                // missingMethodSettings comes back true, and callers detect the case through these
                // outs.
                ExecuteLoadMethod(CommonEnum.APIType.eLoadMethod, path, deviceObjs, allowDefaultsSettings,
                    out missingMethodSettings, out inconsistent, out methodSets);

                // m_methInfo is only replaced when DoLoadMethodInfo finds the folder valid. If the
                // folder is not valid, this returns the object from an earlier load on this
                // instance, or null if there was none.
                methodInfo = m_methInfo;

            }
            catch (COMException COMError)
            {
                // COM errors and other errors are traced and rethrown unchanged, so callers see
                // the exception type that was raised. The finally block still writes the exit
                // trace.
                TraceMe.TracePrint(TraceMe.Severity.Error, "VoyMethodFile::TestMethod", COMError.Message);
                throw;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(5, "VoyMethodFile::GetMethodFromFile", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "VoyMethodFile::GetMethodFromFile");
            }
        }

        #endregion

        #region private method- common for loadmethodapi and getinconsistentapi
        /// <summary>
        /// Load method or pretreatment from the output file path
        /// </summary>
        /// <param name="sPath"></param>
        /// <param name="sResourceName"></param>
        /// <param name="sFilePostfix"></param>
        /// <param name="loadedXmlStr"></param>
        public void LoadMethodOrPretreatmentFromFile(string sPath, string[] psFileList, string sResourceName,
            string sPostFixName, out string loadedXmlStr)
        {
            // Declared outside the try so the catch can name the file that failed.
            string path = string.Empty;
            try
            {
                TraceMe.Entry(TraceMe.EntryPoint.Interface, "VoyMethodFile::LoadMethodOrPretreatmentFromFile");

                // Both handlers test the result with Equals(""), so an empty string is the "not
                // found" result. It is set before any early return so every exit leaves a defined
                // value.
                loadedXmlStr = string.Empty;

                // Without a folder nothing can be found, so the result stays empty. A null sPath
                // throws inside the try and comes out as the wrapped load error below.
                if (sPath.Equals(""))
                {
                    return;
                }

                //use [[Module name_MethodType]] to form filename.
                path = System.IO.Path.Combine(sPath, sResourceName + sPostFixName);
                // The candidate path is matched against the folder listing instead of being tested
                // with File.Exists. For example, folder "Methods", resource "Pump1" and postfix
                // "_Pretreatment.XML" give "Methods" plus a separator plus
                // "Pump1_Pretreatment.XML". That matches a listed "Pump1_pretreatment.xml",
                // because the comparison ignores case. When the caller passes a list whose only
                // entry is an empty string, nothing can match.
                foreach (string psFileName in psFileList)
                {
                    if (string.Compare(psFileName, path, true) == 0)
                    {
                        XmlDocument doc = new XmlDocument();
                        // With no resolver, the loader does not fetch external DTDs or entities
                        // that the file references, so the result depends only on the file's own
                        // content.
                        doc.XmlResolver = null;
                        doc.Load(path);
                        // The XML is re-serialised by XmlDocument, which by default drops
                        // insignificant whitespace. The string handed on can therefore differ in
                        // layout from the file while carrying the same content.
                        loadedXmlStr = doc.InnerXml;
                        return;
                    }
                }

                // No listed file matched, so the empty result tells the caller the file is absent.
                return;
            }
            catch (System.Exception e)
            {
                // Every failure, including XML parse and I/O errors, is replaced by a plain
                // Exception that carries only the formatted message with the path. The caught
                // exception's type and stack are not kept, so callers cannot catch XmlException or
                // IOException from this method.
                string error_message = string.Format(Properties.Resources.IDS_LOAD_FILE_ERROR, path, e.Message);

                TraceMe.TracePrint(TraceMe.Severity.Error, "VoyMethodFile::LoadMethodOrPretreatmentFromFile", error_message);
                System.Exception ex = new Exception(error_message);
                throw ex;
            }
            finally
            {
                TraceMe.Exit(TraceMe.EntryPoint.Interface, "VoyMethodFile::LoadMethodOrPretreatmentFromFile");
            }
        }

        /// <summary>
        ///  Change method/pretreatment xml string to user-need pair, 
        /// </summary>
        /// <param name="devName"></param>
        /// <param name="modName"></param>
        /// <param name="sueFilePreFix"></param>
        /// <param name="loadedMethodOrPretreatXMLstring"></param>
        /// <param name="methodOrPretreatList"></param>
        public void AddToMethodListPretreatList(IDeviceObj devObj, ref SortedList<string, ModuleMethod> methodsList, string loadedXmlStr)
        {
            try
            {
                TraceMe.Entry(TraceMe.EntryPoint.Interface, "VoyMethodFile::AddToMethodListPretreatList");

                //Use the correct module name recorded in ResourceInformation.db
                //  instead of parsing the file name for the module name

                IRCConfigOptions rcCnfgOpts = devObj.ConfigOption as IRCConfigOptions;
                // The module name comes from the device's configuration options, while the list
                // key is the resource name. ConfigOption must implement IRCConfigOptions;
                // otherwise the cast yields null and the property access throws, and the catch
                // below traces and rethrows that.
                string moduleName = rcCnfgOpts.UniqueStorageName;

                // SortedList.Add throws ArgumentException if the resource name is already a key.
                // Two devices that share a resource name, or a second add for the same device in
                // one run, therefore fail the whole load.
                methodsList.Add(devObj.sResourceName, new ModuleMethod(moduleName, devObj.sResourceName, loadedXmlStr, devObj.OrderNumber));
                return;
            }
            catch ( Exception e )
            {
                TraceMe.TracePrint(TraceMe.Severity.Error, "VoyMethodFile::AddToMethodListPretreatList", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.EntryPoint.Interface, "VoyMethodFile::AddToMethodListPretreatList");
            }
        }


        /// <summary>
        /// Tests the method settings of a module and resolves them when possible.
        /// </summary>
        /// <param name="methodType"></param>
        /// <param name="inconsistencies"></param>
        /// <param name="returnCode"></param>
        /// <param name="bAllowToLog"></param>
        public void TestMethod(object processIF, string devName, ref string xmlString, out string inconsistencies, out EConsistentMethod returnCode, bool bAllowToLog)
        {
            try
            {
                TraceMe.Entry(TraceMe.EntryPoint.Interface, "VoyMethodFile::TestMethod");

                // processIF must implement IRCProcessIFMethodResolution. Otherwise myIF is null
                // and the next call throws, which the catch below traces and rethrows.
                IRCProcessIFMethodResolution myIF = processIF as IRCProcessIFMethodResolution;

                // The device's own interface decides consistency. It fills inconsistencies with
                // its description, and that text goes straight back to the caller.
                returnCode = myIF.IsConsistentMethod(xmlString, out inconsistencies);

                // Both resolved variants mean the interface can produce a valid method. The
                // resolved XML replaces the caller's string through the ref parameter, so the
                // caller stores the resolved text and not the file contents.
                if (returnCode == EConsistentMethod.WasNotConsistentButConsistencyWasResolved
                    || returnCode == EConsistentMethod.WasNotConsistentButConsistencyWasResolvedEvenUncritically)
                {
                    //resolve to a valid one
                    string resolved;
                    myIF.AutomaticallyResolveMethod(xmlString, out resolved);
                    xmlString = resolved;
                }
                else if (returnCode == EConsistentMethod.NoMethodsAvailable)
                {
                    // A device with no methods available stops the caller: an AgtVoyException with
                    // a user message is thrown. It is raised inside the try, so it also passes
                    // through the generic catch and is traced a second time before being rethrown.
                    // Any other code, such as an inconsistency that was not resolved, returns
                    // normally with xmlString unchanged.
                    string msg = string.Format(Properties.Resources.IDS_METHOD_NOT_RESOLVABLE, devName);
                    TraceMe.TracePrint(5, "VoyMethodFile::TestMethod", msg);
                    throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error, msg), -2147217499);
                }
            }
            catch (COMException COMError)
            {
                TraceMe.TracePrint(TraceMe.Severity.Error, "VoyMethodFile::TestMethod", COMError.Message);
                throw;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.Severity.Error, "VoyMethodFile::TestMethod", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.EntryPoint.Interface, "VoyMethodFile::TestMethod");
            }
        }

        /// <summary>
        /// Tests the pretreatment settings in the system.
        /// </summary>
        /// <param name="processIF"></param>
        /// <param name="devName"></param>
        /// <param name="xmlString"></param>
        /// <param name="inconsistencies"></param>
        /// <param name="returnCode"></param>
        /// <param name="bAllowToLog"></param>
        public void TestPretreatment(object processIF, string devName, ref string xmlString, out string inconsistencies, out EConsistentPretreat returnCode, bool bAllowToLog)
        {
            try
            {
                TraceMe.Entry(TraceMe.EntryPoint.Interface, "VoyMethodFile::TestPretreatment");

                // These defaults are what is reported when processIF supports pretreatment but not
                // its resolution interface, or supports neither. Such a device counts as
                // consistent, and xmlString keeps the loaded text.
                inconsistencies = "";
                returnCode = EConsistentPretreat.Consistent;

                IRCProcessIFPretreat myProcessIFPreTreat = processIF as IRCProcessIFPretreat;
                if (myProcessIFPreTreat != null)
                {
                    //handles pretreatment
                    IRCProcessIFPretreatResolution pretreatment = myProcessIFPreTreat as IRCProcessIFPretreatResolution;

                    // A test happens only when both casts succeed. A device that exposes
                    // IRCProcessIFPretreat without the resolution interface also keeps the
                    // consistent defaults.
                    if (pretreatment != null)
                    {
                        returnCode = pretreatment.IsConsistentPretreat(xmlString, out inconsistencies);
                        // Unlike TestMethod, only this one resolved code triggers automatic
                        // resolution here. The resolved XML replaces the caller's string through
                        // the ref parameter.
                        if (returnCode == EConsistentPretreat.WasNotConsistentButConsistencyWasResolved)
                        {
                            string resolved;
                            pretreatment.AutomaticallyResolvePretreat(xmlString, out resolved);
                            xmlString = resolved;
                        }
                        else if (returnCode == EConsistentPretreat.NoPretreatmentsAvailable)
                        {
                            // The pretreatment case reuses the method-not-resolvable message with
                            // the device name. The catch below traces the thrown exception and
                            // rethrows it.
                            string msg = string.Format(Properties.Resources.IDS_METHOD_NOT_RESOLVABLE, devName);
                            throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error, msg), -2147217499);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.Severity.Error, "VoyMethodFile::TestPretreatment", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.EntryPoint.Interface, "VoyMethodFile::TestPretreatment");
            }
        }

        #endregion

        #region private method-loadmethodapi
        /// <summary>
        ///  Consistent method and  add to list.Only this module is a RC module.
        /// </summary>
        /// <param name="methodType"></param>
        /// <param name="devList"></param>
        /// <param name="psueFilePreFix"></param>
        /// <param name="bAllowDefaultsSettings"></param>
        /// <param name="methodOrPretreatList"></param>
        /// <param name="bMissingMethodSettings"></param>
        /// <param name="bInconsistent"></param>
        /// <returns></returns>
        public bool HandleLoadingRCMethodOrPretreatmentForLoadMethod(CommonEnum.MethodType methodType, string sPath, IDeviceObj[] devList, string[] psFileList,
            ref SortedList<string, ModuleMethod> methodOrPretreatList, bool bAllowDefaultsSettings, out bool bMissingMethodSettings, out bool bInconsistent)
        {
            // Set to false when any device ends up missing or inconsistent. The out flags carry
            // the same information split by cause.
            bool retVal = true;

            //inital
            bMissingMethodSettings = false;
            bInconsistent = false;
            string loadedXmlStr = string.Empty;

            try
            {
                TraceMe.Entry(TraceMe.EntryPoint.Interface, "VoyMethodFile::HandleLoadingRCMethodOrPretreatmentForLoadMethod");
                // The postfix is appended to the resource name. For example, resource "Pump1"
                // gives "Pump1.XML" for a method and "Pump1_Pretreatment.XML" for a pretreatment.
                string psueFilePreFix = null;
                if (methodType == CommonEnum.MethodType.eMethod)
                {
                    psueFilePreFix = ".XML";
                }
                else if (methodType == CommonEnum.MethodType.ePretreatment)
                {
                    psueFilePreFix = "_Pretreatment.XML";
                }
                else
                {
                    // Only eMethod and ePretreatment are accepted. Any other type fails before any
                    // device is read.
                    throw new System.Exception(Properties.Resources.IDS_INVALID_METHOD_TYPE);
                }

                //method and pretreatment method
                for (int index = 0; index < devList.Length; index++)
                {
                    // Only RC devices are handled here. Non-RC devices get their setpoint IMO
                    // later in ExecuteLoadMethod, from DoSCICLoadMethodFromFile.
                    if (devList[index].IsRCDevice)
                    {
                        // A pretreatment is only looked for on devices whose process interface
                        // supports pretreatment. Other devices are skipped without setting any
                        // flag, so they never count as missing a pretreatment.
                        if (methodType == CommonEnum.MethodType.ePretreatment)
                        {
                            IRCProcessIFPretreat procIncPre = devList[index].ProcessIF as IRCProcessIFPretreat;
                            if (procIncPre == null)
                            {
                                continue;
                            }
                        }

                        LoadMethodOrPretreatmentFromFile(sPath, psFileList, devList[index].sResourceName, psueFilePreFix, out loadedXmlStr);

                        // An empty string means no matching file was found, or no folder was
                        // given. With defaults allowed, the device's default settings are added;
                        // otherwise the device is flagged as missing and left out of the list.
                        if (loadedXmlStr.Equals(""))
                        {
                            //handle missing
                            if (bAllowDefaultsSettings)
                            {
                                if (methodType == CommonEnum.MethodType.eMethod)
                                {
                                    IRCProcessIFMethod methIncPre = devList[index].ProcessIF as IRCProcessIFMethod;
                                    // A device without IRCProcessIFMethod cannot supply defaults,
                                    // so it is flagged as missing even when defaults are allowed.
                                    // Loading of the other devices continues.
                                    if (methIncPre == null)
                                    {
                                        bMissingMethodSettings = true;
                                        retVal = false;
                                    }
                                    else
                                    {
                                        // Default settings are stored exactly as the device
                                        // returns them, without a consistency test.
                                        methIncPre.GetDefaultMethodSettings(out loadedXmlStr);
                                        AddToMethodListPretreatList(devList[index], ref methodOrPretreatList, loadedXmlStr);
                                    }
                                }
                                else if (methodType == CommonEnum.MethodType.ePretreatment)
                                {
                                    IRCProcessIFPretreat myProcessIFPreTreat = devList[index].ProcessIF as IRCProcessIFPretreat;
                                    // Always non-null here, because devices without this interface
                                    // were skipped at the start of this loop pass.
                                    if (myProcessIFPreTreat != null)
                                    {
                                        myProcessIFPreTreat.GetDefaultPretreatSettings(out loadedXmlStr);
                                        AddToMethodListPretreatList(devList[index], ref methodOrPretreatList, loadedXmlStr);
                                    }
                                }
                                else
                                {
                                    throw new System.Exception(Properties.Resources.IDS_INVALID_METHOD_TYPE);
                                }

                            }
                            else
                            {
                                bMissingMethodSettings = true;
                                retVal = false;
                            }
                        }
                        else
                        {
                            //handle inconsistent
                            String sInconString = string.Empty;
                            // Set only for a consistent or resolved result. For any other result
                            // the file's settings are dropped and the device is flagged
                            // inconsistent.
                            bool bFindLatestSetting = false;
                            if (methodType == CommonEnum.MethodType.eMethod)
                            {
                                EConsistentMethod returnCode;
                                // TestMethod may replace loadedXmlStr with resolved XML. It throws
                                // for NoMethodsAvailable, and that aborts loading of all remaining
                                // devices through the catch below.
                                TestMethod(devList[index].ProcessIF, devList[index].sResourceName, ref loadedXmlStr, out sInconString, out returnCode, true);
                                // Any other code, for example an inconsistency the device could
                                // not resolve, leaves the device out of the list and sets
                                // bInconsistent. The loop still moves on to the next device.
                                if (returnCode == EConsistentMethod.Consistent
                                    || returnCode == EConsistentMethod.WasNotConsistentButConsistencyWasResolved
                                    || returnCode == EConsistentMethod.WasNotConsistentButConsistencyWasResolvedEvenUncritically)
                                {
                                    bFindLatestSetting = true;
                                }
                                else
                                {
                                    bInconsistent = true;
                                    retVal = false;
                                }
                            }
                            else if (methodType == CommonEnum.MethodType.ePretreatment)
                            {
                                EConsistentPretreat returnCode;
                                // Only Consistent and the single resolved code count as usable
                                // here. A device without the resolution interface comes back as
                                // Consistent from TestPretreatment, so its file is taken as
                                // loaded.
                                TestPretreatment(devList[index].ProcessIF, devList[index].sResourceName, ref loadedXmlStr, out sInconString, out returnCode, true);
                                if (returnCode == EConsistentPretreat.Consistent
                                    || returnCode == EConsistentPretreat.WasNotConsistentButConsistencyWasResolved)
                                {
                                    bFindLatestSetting = true;
                                }
                                else
                                {
                                    bInconsistent = true;
                                    retVal = false;
                                }
                            }

                            if (bFindLatestSetting)
                            {
                                // The stored XML is the text that came out of the test, which may
                                // be the resolved version. It is keyed by resource name.
                                AddToMethodListPretreatList(devList[index], ref methodOrPretreatList, loadedXmlStr);
                            }
                        }
                    }
                }
                return retVal;
            }
            catch (COMException COMError)
            {
                // COM errors are traced and rethrown as they are. The catch below only adds the
                // method type to the trace text and then rethrows the caught exception, so its
                // formatted message never reaches the caller.
                TraceMe.TracePrint(TraceMe.Severity.Error, "VoyMethodFile::OnLoadMethod", COMError.Message);
                throw;
            }
            catch (Exception e)
            {
                string sMethodType = null;
                if (methodType == CommonEnum.MethodType.ePretreatment)
                {
                    sMethodType = "pretreatment";
                }
                else if (methodType == CommonEnum.MethodType.eMethod)
                {
                    sMethodType = "method";
                }
                else
                {
                    sMethodType = "unknow method type";
                }
                string sMessage = string.Format("API LoadMethod for {0} has exception: {1}\n", sMethodType, e.Message);

                TraceMe.TracePrint(TraceMe.Severity.Error, "VoyMethodFile::HandleLoadingRCMethodOrPretreatmentForLoadMethod", sMessage);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.EntryPoint.Interface, "VoyMethodFile::HandleLoadingRCMethodOrPretreatmentForLoadMethod");
            }

        }

        /// <summary>
        /// Add device which need resolve consistent to list
        /// </summary>
        /// <param name="methodType"></param>
        /// <param name="sResourceName"></param>
        /// <param name="currConsistentCode"></param>
        /// <param name="currentLoadedXMLString"></param>
        /// <param name="inConsistencyString"></param>
        public void AddToInconsistencyList(CommonEnum.MethodType methodType, string sResourceName, long currConsistentCode, string currentLoadedXMLString, string inConsistencyString)
        {
            try
            {
                TraceMe.Entry(TraceMe.EntryPoint.Interface, "VoyMethodFile::AddToInconsistencyList");
                // Each call appends one entry. Nothing checks for an existing entry with the same
                // resource and type, so the list keeps every entry in the order the handlers add
                // them.
                IncosistentMethods aInconstItem = new IncosistentMethods();
                aInconstItem.MethodType = methodType;
                aInconstItem.OrigMethodString = currentLoadedXMLString;
                // Stored as a long. It holds enum results cast to Int32, 0 for device defaults, or
                // -1 for metadata entries, and GetDevicesInconsistent casts it back to int.
                aInconstItem.InconsistencyRes = currConsistentCode;
                aInconstItem.InConsistentString = inConsistencyString;
                aInconstItem.ResourceName = sResourceName;
                m_IncosistentMethodsList.Add(aInconstItem);

                string msg =string.Format("Add to inconsistent list for device {0}: inconsistent code:{1}",sResourceName, currConsistentCode);
                TraceMe.TracePrint(TraceMe.Severity.Information, "VoyMethodFile::AddToInconsistencyList", msg);
        }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.Severity.Error, "VoyMethodFile::AddToInconsistencyList", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.EntryPoint.Interface, "VoyMethodFile::AddToInconsistencyList");
            }
        }

        #endregion

        #region private method-getinconsistentapi
        /// <summary>
        /// Execute TestMethod and add device to inconsistency list.Only this module is a RC module.
        /// </summary>
        /// <param name="methodType"></param>
        /// <param name="devList"></param>
        /// <param name="psueFilePreFix"></param>
        /// <param name="methodOrPretreatList"></param>
        /// <returns></returns>
        public bool HandleLoadingRCMethodOrPretreatmentForGetInconsistency(CommonEnum.MethodType methodType, string sPath, IDeviceObj[] devList, string[] psFileList, ref SortedList<string, ModuleMethod> methodOrPretreatList)
        {
            // This value is what is returned; failures come out as exceptions instead.
            bool retval = true;
            string loadedXMLstring = string.Empty;
            // Declared outside the loop, but assigned in every branch that reaches
            // AddToInconsistencyList. No device therefore inherits the previous device's code.
            long currConsistentCode = 0;
            try
            {
                TraceMe.Entry(TraceMe.EntryPoint.Interface, "VoyMethodFile::HandleLoadingRCMethodOrPretreatmentForGetInconsistency");

                //add prefix
                string psueFilePreFix = null;
                if (methodType == CommonEnum.MethodType.eMethod)
                {
                    psueFilePreFix = ".XML";
                }
                else if (methodType == CommonEnum.MethodType.ePretreatment)
                {
                    psueFilePreFix = "_Pretreatment.XML";
                }
                else
                {
                    throw new System.Exception(Properties.Resources.IDS_INVALID_METHOD_TYPE);
                }

                for (int index = 0; index < devList.Length; index++)
                {
                    // Unlike the load handler, pretreatment is not skipped up front for devices
                    // without a pretreatment interface. If a file is present it is still tested,
                    // and TestPretreatment then reports Consistent for it.
                    if (devList[index].IsRCDevice)
                    {
                        // Same lookup as the load path: an empty folder or an unmatched name
                        // yields an empty string.
                        LoadMethodOrPretreatmentFromFile(sPath, psFileList, devList[index].sResourceName, psueFilePreFix, out loadedXMLstring);

                        string sInconString = string.Empty;

                        // A missing file is not reported as missing in this path. The device's
                        // default settings are loaded instead and recorded with code 0, so the
                        // query always behaves as if defaults were allowed.
                        if (loadedXMLstring.Equals(""))
                        {
                            //handle missing
                            if (methodType == CommonEnum.MethodType.eMethod)
                            {
                                IRCProcessIFMethod methIncPre = devList[index].ProcessIF as IRCProcessIFMethod;
                                // A device that cannot supply default method settings aborts the
                                // whole query, and the catch below wraps its message.
                                if (methIncPre == null)
                                {
                                    string errorMsg = string.Format(Properties.Resources.IDS_CANNOT_LOAD_DEFAULT, devList[index].sResourceName);
                                    throw new System.Exception(errorMsg);
                                }
                                else
                                {
                                    // Default method settings are recorded as returned, without a
                                    // consistency test.
                                    methIncPre.GetDefaultMethodSettings(out  loadedXMLstring);
                                }
                            }
                            else if (methodType == CommonEnum.MethodType.ePretreatment)
                            {
                                IRCProcessIFPretreat myProcessIFPreTreat = devList[index].ProcessIF as IRCProcessIFPretreat;
                                if (myProcessIFPreTreat == null)
                                {
                                    // A device without pretreatment support and without a
                                    // pretreatment file gets no pretreatment entry at all.
                                    continue;
                                }
                                else
                                {
                                    myProcessIFPreTreat.GetDefaultPretreatSettings(out loadedXMLstring);
                                }
                            }
                            else
                            {
                                throw new System.Exception(Properties.Resources.IDS_INVALID_METHOD_TYPE);
                            }

                            //XML string from system set the consistent code->OK
                            if (methodType == CommonEnum.MethodType.eMethod)
                            {
                                currConsistentCode = 0;
                            }
                            else if (methodType == CommonEnum.MethodType.ePretreatment)
                            {
                                currConsistentCode = 0;
                            }
                        }
                        else
                        {
                            if (methodType == CommonEnum.MethodType.eMethod)
                            {
                                EConsistentMethod returnCode = EConsistentMethod.Consistent;
                                // TestMethod may replace loadedXMLstring with resolved XML, so the
                                // recorded entry holds the resolved text and not the file's text.
                                // A NoMethodsAvailable result throws and ends the query.
                                TestMethod(devList[index].ProcessIF, devList[index].sResourceName, ref loadedXMLstring, out sInconString, out returnCode, false);
                                // The enum is cast to Int32 and widened into the long code that
                                // AddToInconsistencyList stores.
                                currConsistentCode = (Int32)returnCode;

                                string msg = string.Format("TestMethod for device {0}: inconsistent code ={1}",
                                    devList[index].sResourceName, currConsistentCode);
                                TraceMe.TracePrint(TraceMe.Severity.Information, "VoyMethodFile::HandleLoadingRCMethodOrPretreatmentForGetInconsistency", msg);

                            }
                            else if (methodType == CommonEnum.MethodType.ePretreatment)
                            {
                                EConsistentPretreat returnCode;
                                TestPretreatment(devList[index].ProcessIF, devList[index].sResourceName, ref loadedXMLstring,
                                    out sInconString, out returnCode, false);
                                currConsistentCode = (Int32)returnCode;
                            }
                        }

                        //add to list
                        AddToInconsistencyList(methodType,  devList[index].sResourceName, currConsistentCode,
                            loadedXMLstring, sInconString);
                    }
                }

                return retval;
            }
            catch (Exception e)
            {
                string sMethodType = null;
                if (methodType == CommonEnum.MethodType.ePretreatment)
                {
                    sMethodType = "pretreatment";
                }
                else if (methodType == CommonEnum.MethodType.eMethod)
                {
                    sMethodType = "method";
                }
                else
                {
                    sMethodType = "unknow method type";
                }
                // Unlike the load handler, this path replaces the caught exception with a new
                // Exception. The new message holds the method type and the caught message, but the
                // caller loses the caught exception's type and stack trace.
                string sMessage = string.Format(Properties.Resources.IDS_DEVICE_INCONSISTENCY, sMethodType, e.Message);

                TraceMe.TracePrint(TraceMe.Severity.Error, "VoyMethodFile::HandleLoadingRCMethodOrPretreatmentForGetInconsistency", sMessage);
                Exception ex = new Exception(sMessage);
                throw ex;
            }
            finally
            {
                TraceMe.Exit(TraceMe.EntryPoint.Interface, "VoyMethodFile::HandleLoadingRCMethodOrPretreatmentForGetInconsistency");
            }
        }
        #endregion


        #region private method- scic
        /// <summary>
        /// Get setpoint type id on DDIMO
        /// </summary>
        /// <param name="DDIMO"></param>
        /// <returns></returns>
        private string GetSCICSetPointTypeIDFromDDIMO(Object DDIMO)
        {
            // Stays empty when Init has not created the Utility. The callers' TryParse then yields
            // setpoint type 0.
            string setpointTypeID = string.Empty;
            try
            {
                TraceMe.Entry(5, "VoyMethodFile::GetSCICSetPointTypeIDFromDDIMO");
                
                Object device;
                Object spImo, objtype;
                HpChemIfc.IChemDataAccess spImoDispatch;

                device = DDIMO;

                if (m_sysUtil != null)
                {
                    spImo = null;
                    spImoDispatch = null;
                    objtype = null;

                    // The DDIMO is passed on as IChemDataAccess. An object that does not implement
                    // that interface is passed as null.
                    HpChemIfc.IChemDataAccess idevice = device as HpChemIfc.IChemDataAccess;

                    //Prepare an empty setpoint IMO to build it's default
                    m_sysUtil.GetSetpointIMOfromDDIMO("", idevice, IMO_ACCESS_MODE_ENUM.IMO_DEFAULT, ref spImo);

                    //Get access to the data of the empty setpoint IMO
                    spImoDispatch = spImo as HpChemIfc.IChemDataAccess;

                    //Read out objtype
                    objtype = spImoDispatch.Get("objtype", "VARIANT", 0);

                    //Setpoint type ID = objtype
                    setpointTypeID = Convert.ToInt32(objtype).ToString();
                }

                // The type ID makes a round trip through a string. An objtype of 7 becomes "7"
                // here, and the callers parse it back to 7.
                return setpointTypeID;
            }
            catch (Exception e)
            {
                string err = e.Message;
                TraceMe.TracePrint(TraceMe.Severity.Error, "AgtVoyAcgEngOperation::GetSCICSetPointTypeIDFromDDIMO", err);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "VoyMethodFile::GetSCICSetPointTypeIDFromDDIMO");
            }
        }


        /// <summary>
        /// Load methods for scic modules
        /// </summary>
        /// <param name="sPath"></param>
        /// <param name="devList"></param>
        /// <param name="methodsList"></param>
        /// <param name="missingMethod"></param>
        private void DoSCICLoadMethodFromFile(string sPath, IDeviceObj[] devList, SortedList<string, ModuleMethod> methodsList, bool allowDefault, out bool missingMethod)
        {
            try
            {
                TraceMe.Entry(5, "AgtVoyAcgEngOperation::DoSCICLoadMethod");
                missingMethod = false;

                // When ExecuteLoadMethod was given a folder, it has already checked that folder.
                // This check matters for the default method path that ExecuteLoadMethod
                // substitutes, and for any direct caller.
                if (!System.IO.Directory.Exists(sPath))
                {
                    string msg = string.Format(Properties.Resources.IDS_METHOD_NOT_EXIST, sPath);

                    TraceMe.TracePrint(TraceMe.Severity.Error, "AgtVoyAcgEngOperation::DoSCICLoadMethod", msg);
                    throw new System.Exception(msg);
                }

                string[] psaStgFiles = System.IO.Directory.GetFiles(sPath, "*.stg");

                for (int index = 0; index < devList.Length; index++)
                {
                    // Starts as the folder for each device. It is replaced by the default file
                    // only for the device currently being processed.
                    string path = sPath;

                    // Only non-RC devices are loaded here; RC devices were already handled from
                    // the XML files.
                    if (!devList[index].IsRCDevice)
                    {
                        // Without a Utility, no non-RC device is loaded and no missing flag is
                        // set.
                        if (m_sysUtil != null)
                        {
                            object spIMOdispath = null;
                            string MethodType = GetSCICSetPointTypeIDFromDDIMO(devList[index].IChemDastaAccess);
                            int setPointType = 0;
                            // A non-numeric or empty type string leaves setPointType at 0.
                            Int32.TryParse(MethodType, out setPointType);
                           
                            // The Utility is asked whether the setpoint exists, using the folder,
                            // the setpoint type and the device's order number; the .stg listing is
                            // not consulted.
                            if (!m_sysUtil.DoesSPIMOExist(sPath, setPointType, devList[index].OrderNumber))
                            {
                                if (allowDefault)
                                {
                                    // With defaults allowed, the setpoint IMO comes from
                                    // default.m. Its path is built by plain concatenation: a
                                    // customer home of "X\" gives "X\methods\default.m".
                                    path = m_sysUtil.GetPicardCustomerHome() + "methods\\" + "default.m";
                                }
                                else
                                {
                                    // Returns at the first non-RC device that lacks a setpoint
                                    // IMO, so later non-RC devices are not loaded in this call.
                                    // Defaults are not allowed in this branch, so
                                    // ExecuteLoadMethod then returns false without building method
                                    // sets.
                                    missingMethod = true;
                                    return;
                                }
                            }

                            int typeID = devList[index].typeID;
                            string resName = devList[index].sResourceName;
                            int orderNumber = devList[index].OrderNumber;
                            try
                            {
                                // path is either the folder or the default file chosen above. The
                                // IMO that comes back is stored with the resource name and order
                                // number. methodsList already holds the RC methods, so the
                                // duplicate-key rule of SortedList.Add applies across RC and
                                // non-RC devices.
                                m_sysUtil.GetSetpointIMOfromDDIMO(path, devList[index].IChemDastaAccess, IMO_ACCESS_MODE_ENUM.IMO_DEFAULT, ref spIMOdispath);

                                methodsList.Add(resName, new ModuleMethod(resName, spIMOdispath, orderNumber));
                            }
                            catch (System.Exception e)
                            {
                                string sErrMessage = e.Message;
                                TraceMe.TracePrint(TraceMe.Severity.Error, "AgtVoyAcgEngOperation::DoSCICLoadMethod", sErrMessage);
                                throw;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                string sErrMessage = e.Message;
                TraceMe.TracePrint(TraceMe.Severity.Error, "AgtVoyAcgEngOperation::DoSCICLoadMethod", sErrMessage);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "AgtVoyAcgEngOperation::DoSCICLoadMethod");
            }
        }
        #endregion




        #region private method- load meta data
        /// <summary>
        /// collect method meta data info.
        /// Puts method meta data info into local member vars m_MethodMetaDataList.
        /// </summary>
        /// <param name="sPath"></param>
        /// <param name="devList"></param>
        public void HandleLoadingMethodMetaData(string sPath, IDeviceObj[] devList, CommonEnum.APIType callerAPI)
        {
            string resName = string.Empty;
            
            try
            {
                TraceMe.Entry(TraceMe.EntryPoint.Interface, "VoyMethodFile::HandleLoadingMethodMetaData");

                // A new helper is created on each call. It is only used when no folder is given.
                IAgtVoySystemHelper systemHelper = new AgtVoySystemHelper();

                string metaDataFullPath = string.Empty;

                for (int index = 0; index < devList.Length; index++)
                {
                    if (devList[index].IsRCDevice)
                    {
                        resName = devList[index].sResourceName;

                        string path = sPath;
                        // ExecuteLoadMethod has already substituted the default path, so this
                        // fallback only applies to direct callers.
                        if ( string.IsNullOrEmpty(path))
                        {
                            // use the default method path
                            path = systemHelper.GetDefaultMethodPath();
                        }
                        // For example, resource "Pump1" gives "Pump1_MethodMetaData.XML" in the
                        // folder.
                        metaDataFullPath = System.IO.Path.Combine(path, resName + "_MethodMetaData.XML");

                        // Fallback metadata for a device without a metadata file: one pretreatment
                        // setting, UseInjectorProgram, with value 0.
                        string dftMethodMetaDataString =
                            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                            "<MethodMetaData>" +
                            "<PretreatmentSetting>" +
                            "<Name>UseInjectorProgram</Name>" +
                            "<Value>0</Value>" +
                            "</PretreatmentSetting>" +
                            "</MethodMetaData>";

                        string methodMetaDataString = string.Empty;
                        // File.Exists is used directly here, so the metadata file is found without
                        // the folder listing that the method files rely on. This includes the case
                        // where no folder was given and the default path is used.
                        if (System.IO.File.Exists(metaDataFullPath))
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.XmlResolver = null;
                            doc.Load(metaDataFullPath);
                            methodMetaDataString = doc.InnerXml;
                        }
                        else
                        {
                            methodMetaDataString = dftMethodMetaDataString;
                        }

                        // Only ModuleName and Method are set on this entry.
                        ModuleMethod curMethodMetaData = new ModuleMethod();
                        curMethodMetaData.ModuleName = resName;
                        curMethodMetaData.Method = methodMetaDataString;

                        // For an inconsistency query, the metadata goes to the inconsistency list
                        // with code -1 and no inconsistency text, and not to the metadata list.
                        // Any other API type reads the file but stores nothing.
                        if (callerAPI == CommonEnum.APIType.eLoadMethod)
                        {
                            // Duplicate resource names throw here as well, from SortedList.Add.
                            m_MethodMetaDataList.Add(resName, curMethodMetaData);
                        }
                        else if (callerAPI == CommonEnum.APIType.eGetDeviceInconsistent)
                        {
                            AddToInconsistencyList(CommonEnum.MethodType.eMethodMetaData,
                                resName, -1, methodMetaDataString, "");

                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The new exception names the device being processed, through resName. resName is
                // set before any file access for that device.
                TraceMe.TracePrint(TraceMe.Severity.Error, "VoyMethodFile::HandleLoadingMethodMetaData", e.Message);
                string msg=string.Format(Properties.Resources.IDS_LOAD_METHOD_META_DATA_ERROR,resName, e.Message);
                Exception ex = new Exception(msg);
                throw ex;
            }
            finally
            {
                TraceMe.Exit(TraceMe.EntryPoint.Interface, "VoyMethodFile::HandleLoadingMethodMetaData");
            }
        }
        #endregion


        #region private method- methodinfo

        /// <summary>
        /// This method loads single method information from file
        /// </summary>       
        private void DoLoadMethodInfo(string sMethodPath)
        {
            try
            {
                TraceMe.Entry(5, "VoyMethodFile::DoLoadMethodInfo");
                string sFilePath = sMethodPath;

                //load method info
                if (m_methodInfoRW == null)
                {
                    m_methodInfoRW = new DravoViaRW();
                }

                // The whole method folder path is passed in. When it is not valid, nothing is
                // loaded and m_methInfo keeps its previous value.
                if (m_methodInfoRW.IsMethodValid(sFilePath))
                {
                    try
                    {
                        m_methodInfoRW.LoadMethodInfo(sFilePath);
                        object loadedMethodInfo = m_methodInfoRW.GetMethodInfo();
                        // If the loaded object does not implement IDravoVia, m_methInfo becomes
                        // null.
                        m_methInfo = loadedMethodInfo as IDravoVia;
                    }
                    catch (System.Exception ex)
                    {
                        string error_message = ex.Message;
                        TraceMe.TracePrint(TraceMe.Severity.Error, "AgtVoyAcgEngOperation::DoLoadMethodInfo", error_message);
                        throw;
                    }
                }
            }
            catch (System.Exception e)
            {
                string sMessage = e.Message;
                TraceMe.TracePrint(TraceMe.Severity.Error, "AgtVoyAcgEngOperation::DoLoadMethodInfo", sMessage);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "VoyMethodFile::DoLoadMethodInfo");
            }
        }

        #endregion

        #region method set
        /// <summary>
        ///  Packing methodsList and pretreatmentList to methodSets.
        /// </summary>
        /// <param name="deviceObjs"></param>
        /// <param name="methodsList"></param>
        /// <param name="pretreatmentList"></param>
        /// <param name="methodSets"></param>
        public void PutInMethodSet(IDeviceObj[] deviceObjs, SortedList<string, ModuleMethod> methodList, SortedList<string, ModuleMethod> pretreatmentList, out IMethodSet[] methodSets)
        {
            // One set per device, in the same order as deviceObjs, including devices that have no
            // entry in any of the lists.
            methodSets = new IMethodSet[deviceObjs.Length];
            for (int i = 0; i < deviceObjs.Length; i++)
            {
                string method = string.Empty;
                string pretreatment = string.Empty;
                object setpointIMO = null;
                string methodMetaData = string.Empty;

                string resName = deviceObjs[i].sResourceName;

                // A device without an entry falls back to empty strings and a null setpoint IMO.
                // RC entries were built from method XML and non-RC entries from a setpoint IMO,
                // and both properties are read for every entry.
                if (methodList.ContainsKey(resName))
                {
                    method = methodList[resName].Method;
                    setpointIMO = methodList[resName].SetpointIMO;
                }

                if (pretreatmentList.ContainsKey(resName))
                {
                    pretreatment = pretreatmentList[resName].Method;
                }

                // Relies on HandleLoadingMethodMetaData having filled this member earlier in the
                // same ExecuteLoadMethod run.
                if (m_MethodMetaDataList.ContainsKey(resName))
                {
                    methodMetaData = m_MethodMetaDataList[resName].Method;
                }

                MethodSet methSet = new MethodSet(method, pretreatment, setpointIMO, methodMetaData);
                methodSets[i] = methSet;
            }
        }

        #endregion



        #region executeloadmethod and getinconsistent
        /// <summary>
        ///  Loads methods from method files
        /// </summary>
        /// <param name="bAllowDefaultsSettings"></param>
        /// <param name="psaMethodSettings"></param>
        /// <param name="paiMethodSettingType"></param>
        /// <param name="bMissingMethodSettings"></param>
        /// <param name="bInconsistent"></param>
        /// <returns></returns>
        public bool ExecuteLoadMethod(CommonEnum.APIType callerAPI, string sPath, IDeviceObj[] deviceObjs,
            bool bAllowDefaultsSettings, out bool bMissingMethodSettings, out bool bInconsistent, out IMethodSet[] methodSets)
        {
            // Only the early return below yields false. Every other completed run returns this
            // value.
            bool bRetVal = true;

            bMissingMethodSettings = false;
            bInconsistent = false;

            // Pretreatment and SCIC results are collected in separate locals. They are merged into
            // the two out flags only after all steps have run.
            bool bMissingPretreatSettings = false;
            bool bMissingSCICMethod = false;
            bool bInconsistentPretreat = false;

            methodSets = null;
            
            try
            {
                TraceMe.Entry(1, "VoyMethodFile::ExecuteLoadMethod");
                // Clearing first keeps entries from an earlier run on this instance out of the
                // result, and avoids duplicate-key failures in the metadata list. Both lists must
                // already have been created by Init.
                m_IncosistentMethodsList.Clear();
                // Placeholder listing used when no folder is given. Its only entry is an empty
                // string, which matches no combined file path, so every RC device is then treated
                // as having no method or pretreatment file.
                string[] psaFiles = new string[] { "" };
                m_MethodMetaDataList.Clear();


                string info = string.Format("Current intent loading path={0}", sPath);
                TraceMe.TracePrint(TraceMe.Severity.Error, "VoyMethodFile::ExecuteLoadMethod", info);


                if (!string.IsNullOrEmpty(sPath))               //this should be folder
                {
                    // A named folder that does not exist fails with a user message; it does not
                    // fall back to defaults.
                    if (!System.IO.Directory.Exists(sPath))
                    {
                        string errorMessage = string.Format(Properties.Resources.IDS_METHOD_NOT_EXIST, sPath);
                        TraceMe.TracePrint(TraceMe.Severity.Error, "VoyMethodFile::ExecuteLoadMethod", errorMessage);

                        AgtVoyUserMessage userMessage = new AgtVoyUserMessage(UserMessageType.Error, errorMessage);
                        AgtVoyException aldqError = new AgtVoyException(userMessage);
                        throw aldqError;
                    }

                    //find the files
                    psaFiles = System.IO.Directory.GetFiles(sPath, "*.xml");
                }
                else
                {
                    IAgtVoySystemHelper pSysHelper = new AgtVoySystemHelper();
                    // The default path is used for metadata, SCIC loading and method info. The
                    // file listing stays as the placeholder.
                    sPath = pSysHelper.GetDefaultMethodPath();
                }

                // Two separate instrument methods supply fresh lists. Methods and pretreatments
                // are therefore keyed independently, and a device can appear in both.
                InstrumentMethod instruMethod = new InstrumentMethod();
                InstrumentMethod prectreatMethod = new InstrumentMethod();
                //============================method================================
                SortedList<string, ModuleMethod> methodsList = instruMethod.ModuleMethods;
                SortedList<string, ModuleMethod> pretreatList = prectreatMethod.ModuleMethods;

                if (callerAPI == CommonEnum.APIType.eLoadMethod)
                {
                    // The order of these steps sets the order of entries in the inconsistency
                    // list: method entries first, then metadata, then pretreatment.
                    HandleLoadingRCMethodOrPretreatmentForLoadMethod(CommonEnum.MethodType.eMethod, sPath, deviceObjs, psaFiles, ref methodsList,
                        bAllowDefaultsSettings, out bMissingMethodSettings, out bInconsistent);
                }
                else
                {
                    // The query handlers write to the shared inconsistency list, so methodsList
                    // and pretreatList stay empty on this path.
                    HandleLoadingRCMethodOrPretreatmentForGetInconsistency(CommonEnum.MethodType.eMethod, sPath, deviceObjs, psaFiles, ref methodsList);
                }


                // Metadata must be loaded before PutInMethodSet reads m_MethodMetaDataList.
                HandleLoadingMethodMetaData(sPath, deviceObjs, callerAPI);
                //end meta data

                //===========================pretreatment==========================
                if (callerAPI == CommonEnum.APIType.eLoadMethod)
                {
                    // The pretreatment flags go to their own locals so they do not overwrite the
                    // method results before the merge.
                    HandleLoadingRCMethodOrPretreatmentForLoadMethod(CommonEnum.MethodType.ePretreatment, sPath, deviceObjs, psaFiles,
                        ref pretreatList, bAllowDefaultsSettings, out bMissingPretreatSettings, out bInconsistentPretreat);
                }
                else
                {
                    HandleLoadingRCMethodOrPretreatmentForGetInconsistency(CommonEnum.MethodType.ePretreatment, sPath, deviceObjs, psaFiles, ref pretreatList);
                }


                //end of inconsitency

                if (callerAPI == CommonEnum.APIType.eLoadMethod)
                {
                    //===========================scic method =========================
                    //Need to load scic methods to the methods list for api session persistence
                    DoSCICLoadMethodFromFile(sPath, deviceObjs, methodsList, bAllowDefaultsSettings, out bMissingSCICMethod);

                    //decide the returning settings
                    if (bMissingMethodSettings || bMissingPretreatSettings || bMissingSCICMethod)
                    {
                        // With defaults allowed, bMissingSCICMethod cannot become true, because
                        // the default file is used instead. In that case only RC method or
                        // pretreatment gaps can raise the merged flag.
                        bMissingMethodSettings = true;
                    }
                    if (bInconsistent || bInconsistentPretreat)
                    {
                        bInconsistent = true;
                    }

                    // With defaults disallowed, any missing setting stops the load here:
                    // methodSets stays null and m_methInfo is not refreshed. With defaults
                    // allowed, the run continues even when a device without IRCProcessIFMethod was
                    // flagged missing, and that device gets an empty method string in its set.
                    if (bMissingMethodSettings)
                    {
                        if (!bAllowDefaultsSettings)
                        {
                            return false;
                        }
                    }


                    //===========================loadmethod info  one time=========================
                    DoLoadMethodInfo(sPath);

                    //==============================pack to method set ===========================
                    PutInMethodSet(deviceObjs, methodsList, pretreatList, out methodSets);
                }
            }
            catch (COMException COMError)
            {
                TraceMe.TracePrint(TraceMe.Severity.Error, "VoyMethodFile::TestMethod", COMError.Message);
                throw;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.Severity.Error, "VoyMethodFile::ExecuteLoadMethod", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.EntryPoint.Interface, "VoyMethodFile::ExecuteLoadMethod");
            }
            // Reached for a completed load and for every inconsistency query. A query leaves
            // methodSets null and both flags false.
            return bRetVal;
        }


        #endregion

#region IMethodInstallationRW Members

        /// <summary>
        /// Gets inconsistencies between the loaded methods and installed methods.
        /// </summary>
        /// <param name="sPath"></param>
        /// <param name="deviceObjs"></param>
        /// <param name="psaDeviceIDs"></param>
        /// <param name="plaMethodType"></param>
        /// <param name="plaInconsistencyRes"></param>
        /// <param name="psaMethodSettings"></param>
        /// <param name="psaInconsistencies"></param>
        public void GetDevicesInconsistent(string sPath, IDeviceObj[] deviceObjs, out string[] psaDeviceIDs, out int[] plaMethodType, out int[] plaInconsistencyRes, out string[] psaMethodSettings,
            out string[] psaInconsistencies)
        {
            psaDeviceIDs = null;
            plaMethodType = null;
            plaInconsistencyRes = null;
            psaMethodSettings = null;
            psaInconsistencies = null;

            try
            {
                TraceMe.Entry(TraceMe.EntryPoint.Interface, "VoyMethodFile::OnGetDevicesInConsistent");
                           
                bool missSetting;
                bool inconsistent;
                IMethodSet[] methodSet = null;
                // Defaults are passed as allowed. The query handler loads device defaults for
                // missing files either way, and the query path leaves methodSet null.
                ExecuteLoadMethod(CommonEnum.APIType.eGetDeviceInconsistent, sPath, deviceObjs, true, out missSetting, out inconsistent, out methodSet);
                    
                // ExecuteLoadMethod filled this list during this call. Within each step its
                // entries follow device order, and the steps run as methods, then metadata, then
                // pretreatments.
                int vlInconsisSize = m_IncosistentMethodsList.Count;

                // With no RC devices the list is empty, and all five arrays have length zero.
                psaDeviceIDs = new string[vlInconsisSize];
                plaMethodType = new int[vlInconsisSize];
                plaInconsistencyRes = new int[vlInconsisSize];
                psaMethodSettings = new string[vlInconsisSize];
                psaInconsistencies = new string[vlInconsisSize];

                // For example, two RC devices A and B that both support pretreatment give six
                // entries. These are the methods for A and B, then the metadata for A and B with
                // code -1, then the pretreatments for A and B. The five arrays are parallel and
                // share the same index.
                for (int i = 0; i < m_IncosistentMethodsList.Count; i++)
                {
                    psaDeviceIDs[i] = m_IncosistentMethodsList[i].ResourceName;
                    plaMethodType[i] = (Int32)m_IncosistentMethodsList[i].MethodType;
                    // The stored long code is narrowed back to int.
                    plaInconsistencyRes[i] = (Int32)m_IncosistentMethodsList[i].InconsistencyRes;
                    psaMethodSettings[i] = m_IncosistentMethodsList[i].OrigMethodString;
                    psaInconsistencies[i] = m_IncosistentMethodsList[i].InConsistentString;
                }

            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.Severity.Error, "VoyMethodFile::OnGetDevicesInConsistent", e.Message);
                string sErrorMsg = e.Message;
                TraceMe.TracePrint(TraceMe.Severity.Error, "VoyMethodFile::OnGetDevicesInConsistent", sErrorMsg);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.EntryPoint.Interface, "VoyMethodFile::OnGetDevicesInConsistent");
            }
        }

        #endregion




        #region IMethodInstallationRW Members

        /// <summary>
        /// Gets the list of devices who don't have method installed.
        /// </summary>
        /// <param name="sPath"></param>
        /// <param name="devList"></param>
        /// <param name="psaDevList"></param>
        /// <param name="pslMethodType"></param>
        public void GetDevicesWithNoMethod(string sPath, IDeviceObj[] devList, out string[] psaDevList, out int[] pslMethodType)
        {
            psaDevList = null;
            pslMethodType = null;

            try
            {
                TraceMe.Entry(5, "VoyMethodFile::GetDevicesWithNoMethod");

                List<string> devWithNoMethodList = new List<string>();
                List<string> devWithNoPretreatList = new List<string>();
                string currentResName = null;

                // Reset before each existence check, once for the method and once for the
                // pretreatment.
                bool bMethodPreset = false;
                // An empty path falls back to the default method path, and that folder must exist
                // as well.
                if (string.IsNullOrEmpty(sPath))
                {
                    //use the default method path
                    IAgtVoySystemHelper pSysHelper = new AgtVoySystemHelper();
                    sPath = pSysHelper.GetDefaultMethodPath();
                }

                if (!System.IO.Directory.Exists(sPath))
                {
                    string msg = string.Format(Properties.Resources.IDS_METHOD_NOT_EXIST, sPath);

                    TraceMe.TracePrint(TraceMe.Severity.Error, "VoyMethodFile::GetDevicesWithNoMethod", msg);

                    AgtVoyUserMessage userMessage = new AgtVoyUserMessage(UserMessageType.Error, msg);
                    AgtVoyException aldqError = new AgtVoyException(userMessage);
                    throw aldqError;
                }

                // Only the folder listing is checked. Nothing is loaded or tested for consistency
                // here.
                string[] psaMethodFiles = System.IO.Directory.GetFiles(sPath, "*.xml");
                string[] psaStgFiles = System.IO.Directory.GetFiles(sPath, "*.stg");

                for (int i = 0; i < devList.Length; i++)
                {
                    if (devList[i].IsRCDevice)
                    {
                        bMethodPreset = false;
                        currentResName = devList[i].sResourceName;
                        // Built as GetFiles builds the names it returns (folder, separator, file),
                        // so that the comparison below can match.
                        String sDestFilePreFixMethod = System.IO.Path.Combine(sPath, currentResName + ".XML");
                        foreach (string s in psaMethodFiles)
                        {
                            // The comparison ignores case, so "pump1.xml" on disk counts as the
                            // method of resource "Pump1".
                            if (string.Compare(s, sDestFilePreFixMethod, true) == 0)
                            {
                                bMethodPreset = true;
                                break;
                            }
                        }

                        if (!bMethodPreset)
                        {
                            devWithNoMethodList.Add(currentResName);
                        }

                        //same logic for pretreatment
                        bMethodPreset = false;
                        // A pretreatment is only expected from devices whose process interface
                        // supports it. Other devices never appear in the pretreatment list.
                        IRCProcessIFPretreat IProcIFPre = devList[i].ProcessIF as IRCProcessIFPretreat;
                        if (IProcIFPre != null)
                        {
                            String sDestFilePreFixPretreatment = System.IO.Path.Combine(sPath, currentResName + "_Pretreatment.XML");
                            foreach (string s in psaMethodFiles)
                            {
                                if (string.Compare(s, sDestFilePreFixPretreatment, true) == 0)
                                {
                                    bMethodPreset = true;
                                    break;
                                }
                            }

                            if (!bMethodPreset)
                            {
                                devWithNoPretreatList.Add(currentResName);
                            }
                        }
                    }
                    else
                    {
                        bMethodPreset = false;
                        currentResName = devList[i].sResourceName;
                        
                        //Verify that the SCIC method exists
                        string SCICMethodType = string.Empty;
                        // Non-RC devices are checked through the Utility using their setpoint type
                        // and order number. For them only a method can be missing, never a
                        // pretreatment.
                        SCICMethodType = GetSCICSetPointTypeIDFromDDIMO(devList[i].IChemDastaAccess);

                        int setPointType = 0;
                        Int32.TryParse(SCICMethodType, out setPointType);

                        // m_sysUtil is used without a null check, so Init must have run before
                        // this query reaches a non-RC device.
                        bool bSPExist = m_sysUtil.DoesSPIMOExist(sPath, setPointType, devList[i].OrderNumber);
                        if (bSPExist)
                        {
                            bMethodPreset = true;
                        }

                        if (!bMethodPreset)
                        {
                            devWithNoMethodList.Add(currentResName);
                        }
                    }
                }
                
                //combine devWithNoMethodList and devWithNoPretreatList
                int v = devWithNoMethodList.Count + devWithNoPretreatList.Count;
                // For example, RC device A supports pretreatment and lacks both files, and non-RC
                // device B lacks a setpoint IMO. The result is names {A, B, A} with types
                // {eMethod, eMethod, ePretreatment}. j runs across both loops, so every method gap
                // comes first in device order, followed by the pretreatment gaps.
                psaDevList = new string[v];
                pslMethodType = new int[v];

                int j = 0;
                for (int i = 0; i < devWithNoMethodList.Count; i++)
                {
                    psaDevList[j] = devWithNoMethodList[i];
                    pslMethodType[j] = (Int32)CommonEnum.MethodType.eMethod;
                    j++;
                }
                for (int i = 0; i < devWithNoPretreatList.Count; i++)
                {
                    psaDevList[j] = devWithNoPretreatList[i];
                    pslMethodType[j] = (Int32)CommonEnum.MethodType.ePretreatment;
                    j++;
                }
            }
            catch (Exception e)
            {
                string sErrMessage = e.Message;
                TraceMe.TracePrint(TraceMe.Severity.Error, "VoyMethodFile::GetDevicesWithNoMethod", sErrMessage);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "VoyMethodFile::GetDevicesWithNoMethod");
            }
        }

        /// <summary>
        /// Depreciated
        /// </summary>
        /// <param name="methodSets"></param>
        public void ReleaseIMO(IMethodSet[] methodSets)
        {
            try
            {
                TraceMe.Entry(1, "VoyMethodFile::ReleaseIMO");
                
                for (int Index = 0; Index < methodSets.Length; Index++)
                {
                    // Only entries whose Method object implements IChemDataAccess are released;
                    // all other entries are skipped.
                    HpChemIfc.IChemDataAccess imo = methodSets[Index].Method as HpChemIfc.IChemDataAccess;
                    if (imo != null)
                    {
                        // Needs the Utility created by Init whenever at least one entry matches.
                        m_sysUtil.ReleaseIMO(imo);
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.Severity.Error, "VoyMethodFile::ReleaseIMO", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "VoyMethodFile::ReleaseIMO");
            }
        }


        #endregion

    }
}
