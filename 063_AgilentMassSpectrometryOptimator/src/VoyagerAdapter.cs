/*
 * Connects the optimizer to the instrument's acquisition engines and a triple-quad driver.
 * InitAdapter resolves the install and customer paths and the MS model; online it also starts any
 * stopped engines, finds the driver, and subscribes to the driver's scan events, the DDIMO's state
 * changes and the worklist engine's completion event. A run follows a fixed call order:
 * CreateNewWorklist, AddSample, SetDataBuffer, then StartRun, which prepares the instrument, waits
 * until it is ready and hands the worklist to the engine. While the run state reports a run, each
 * scan is decoded into QQQData and written to the data buffer. The readiness and run flags are
 * shared between the event handlers and the polling wait, and ReleaseAll returns the driver to its
 * starting mode and releases the COM objects, from Dispose or from the finalizer.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Threading;
using System.Collections;
using Excel = Microsoft.Office.Interop.Excel;
using System.Xml;
using AGTQQQDEVICEINFOLib;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.SamplePositionValidator;



namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
    partial class VoyagerAdapter : IOptVoyagerAdapter, IOptVoyagerWorklist, IDisposable
    {
        #region Constants

        private const long QQQDeviceDriver = 443;

        // AcqumpColInfo_GroupID enumeration member
        private const long ColumnGroupID = 0;

        // AcqumpColInfo_CategoryID enumeration member
        private const long ColumnTypeID = 1;

        // AcqumpColInfo_Model enumeration member
        private const long ColumnModel = 2;

        // AcqumpColInfo_Ordinal enumeration member
        private const long ColumnOrdinal = 3;

        // AcqumpColInfo_InstrConfigStr enumeration member
        private const long ColumnDDICDA = 4;

        /// <summary>
        /// Counts one-second polls, not seconds directly: each wait loop sleeps 1000 ms per pass,
        /// so 600 passes give the noted span.
        /// </summary>
        private const int InstrumentReadyTimeout = 600; // 10 minutes

        /// <summary>
        /// IsMSReady compares the NRdystate value against this, so only 0 means ready and any other
        /// value means not ready.
        /// </summary>
        private const int Ready = 0;
        private const int NotReady = 1;
        /// <summary>
        /// Fixed text stored in m_errorInAcqRun whenever the worklist engine reports that a run
        /// completed in error; the engine's own message is not kept.
        /// </summary>
        private const string ERROR_IN_OPTZN = "Acquisition run error";
        private const string ERROR_INVALID_TEMPLATE_METHOD = "Template method may be invalid.";

        private const String TRACEKEY_VOYAGERADAPTER = "VoyagerAdapter";

        #endregion

        #region VoyagerAdapter Event
        /// <summary>
        /// Raised from engineProcess_Exited when the acquisition engine's process ends, so
        /// subscribers learn that the engines under this adapter are gone.
        /// </summary>
        public event EventAfterWklEngineKilled AfterWklEngineKilled;
        #endregion

        #region instance member variables

        #region Voyager core components

        /// <summary>
        /// Taken from the launcher under the name "AcqEng"; it supplies the instrument status,
        /// direct commands, the DDIMO lookup and the process ID that is watched for exit.
        /// </summary>
        private AgtVoyAcgEngLib.IAgtVoyAcqEng m_AcqEngine;             // Engine interface

        private AgtVoyEngLauncherLib.IAgtVoyEngLauncher m_engLauncher;  // EngLauncher interface

        /// <summary>
        /// Reached through the DDIMO's supplemental interface in GetQQQDriver; it stays null when
        /// no configured module matches, and InitAdapter then throws.
        /// </summary>
        private DalneRix.TallalorQqQDriver pDriver; // Handle to QQQDriver

        /// <summary>
        /// GetSBS returns this field as it stands; ReleaseAll releases it if it is a COM object.
        /// </summary>
        private SIGNALBUFFERSERVICELib.IChemSignalBuffer pSBS;  // Signal buffer service

        /// <summary>
        /// The same driver object viewed as its device-information interface; it supplies the mass
        /// range, parameter ranges and source lists.
        /// </summary>
        private AGTQQQDEVICEINFOLib.IAgtQqQInfo pDevInfo;  // QQq device information

        private CalveRa.TallalorQqQDDIMO pDDIMO;   // Handle to DDI MS controller

        /// <summary>
        /// Assigned from pDDIMO each time a standby or prepare operation runs in MS-only mode.
        /// </summary>
        private INSTIFACETYPELIBLib.IChemInstrumentComponent pICIC;    // Handle to DDI MS controller

        /// <summary>
        /// Reassigned from pDDIMO on every IsMSReady call to read the not-ready value.
        /// </summary>
        private HpChemIfc.IChemDataAccess pICDA;   // Handle to DDI MS controller

        /// <summary>
        /// The engine's OS process, looked up by PID so that its exit can raise
        /// AfterWklEngineKilled.
        /// </summary>
        private Process engineProcess;

        /// <summary>
        /// Created on the first ValidateVialPositionString call and reused for later calls.
        /// </summary>
        private ISamplePosValidator m_posValidator;

        /// <summary>
        /// Built by CreateNewWorklist, filled by AddSample, emptied by ClearWorklist and run by
        /// StartRun; AddSample and ClearWorklist need CreateNewWorklist to have run first.
        /// </summary>
        private AGTPICWORKLISTLib.AgtPicWklDataManager pWDM;    // Worklist table handle

        /// <summary>
        /// The worklist engine object, held under its class type so that OnExecutionComplete can be
        /// subscribed.
        /// </summary>
        private AgtVoyWklsEngLib.AgtVoyWklsEng m_WCM;    // Worklist Manager
        /// <summary>
        /// The same engine object as m_WCM, cast to the interface used for IsRunning, RunWorklist
        /// and AbortExecution.
        /// </summary>
        private AgtVoyWklsEngLib.IAgtVoyWklsEng m_wklEngine;    // Worklist Engine

        #endregion

        #region Paths
        /// <summary>
        /// The paths are static, so every adapter instance shares them, and the last InitAdapter
        /// call decides their values.
        /// </summary>
        internal static String voyagerHome;

        internal static String voyagerCustomerHome;

        internal static String voyagerMethodHome;

        internal static String voyagerDataHome;

        /// <summary>
        /// This path, the database, configuration and method paths are derived from the customer
        /// home in GetVoyagerCustomerHome; the templates path is derived from the acquisition home
        /// in GetVoyagerHome.
        /// </summary>
        internal static string optimatorDataHome;

        internal static string optimatorTemplatesHome;

        internal static string optimatorDatabaseHome;

        internal static string optimatorConfigHome;
        #endregion

        #region Acquisition fields
        /// <summary>
        /// Read from the system helper during InitAdapter; GetTuneFilePath uses it to choose the
        /// tune folder for this model.
        /// </summary>
        internal static string msModel;

        /// <summary>
        /// True only while the DDIMO's RunState notification reports the run state;
        /// pDriver_OnDataAtomAvailable keeps scans only while it is set.
        /// </summary>
        private bool bInRun;

        /// <summary>
        /// True from the moment StartRun hands the worklist to the engine until the engine's
        /// completion event; it can differ from bInRun, which follows the instrument's reported
        /// state.
        /// </summary>
        private bool bRunRequested;

        // In MS only run, bypass instrument check !
        // Only waits for MS to be ready
        private bool bMSOnlyRun;

        // To differentiate if acquisition run was completed or terminated (by user or driver error).
        private bool bErrorInAcqRun;

        //monitor system state
        private bool bInstrReady;

        /// <summary>
        /// Written both by IsMSReady polls in WaitForInstrumentReadyState and by
        /// pDDIMO_NotifyChanged, so either path can change it at any time.
        /// </summary>
        private bool bMSReady;

        /// <summary>
        /// Set only at the end of an online InitAdapter, after the worklist engine has been
        /// obtained.
        /// </summary>
        private bool bEnginesRunning;

        // Set these accordingly in order to signal an acqn termination by the user
        internal bool bAbort;
        internal bool bStop;

        /// <summary>
        /// The driver mode captured before StartRun changes it; ReleaseAll restores it and
        /// IsAcquisitionInTuneMode checks it.
        /// </summary>
        private DalneRix.DriverMode m_oldMode;
        
        /// <summary>
        /// Read once from the device information during initialisation and not refreshed
        /// afterwards.
        /// </summary>
        private AGTQQQSHAREDTYPESLib.SteppedRange m_instMassRange;

        /// <summary>
        /// The location strings in this group are compared case-insensitively against change
        /// notifications; the not-ready location is also read directly by IsMSReady.
        /// </summary>
        private const string NDR_RUNSTATE = "actual.ndr[RunState]";

        private const string NDR_NRDY = "actual.ndr[NRdystate]";

        private const string NDR_CDS = "actual.ndr[CDS]";

        // Data Buffer for scan data

        private DataBuffer pDB;

        // Instrument Configuration

        private IFensaVanRW m_InstrConfigRW;

        /// <summary>
        /// Cleared at each StartRun and set only by an error completion, so it describes the latest
        /// run alone.
        /// </summary>
        private string m_errorInAcqRun = String.Empty;

        //VoyagerSystemHelper

        private IPelriBex m_systemHelper;
        #endregion

        #endregion AdapterProperties
        #region instance AdapterProperties

        #region System Paths
        /// <summary>
        /// The path properties only expose the static fields; they are null until InitAdapter has
        /// set them.
        /// </summary>
        public String VoyagerHome
        {
            get { return VoyagerAdapter.voyagerHome; }
        }

        public String VoyagerCustomerHome
        {
            get { return VoyagerAdapter.voyagerCustomerHome; }
        }

        public String VoyagerMethodHome
        {
            get { return VoyagerAdapter.voyagerMethodHome; }
        }

        public String VoyagerDataHome
        {
            get { return VoyagerAdapter.voyagerDataHome; }
        }

        public String MSModel
        {
            get { return VoyagerAdapter.msModel; }
        }

        public String OptimatorDataHome
        {
            get { return VoyagerAdapter.optimatorDataHome; }
        }

        public String OptimatorConfigHome
        {
            get { return VoyagerAdapter.optimatorConfigHome; }
        }

        public String OptimatorTemplatesHome
        {
            get { return VoyagerAdapter.optimatorTemplatesHome; }
        }

        public String OptimatorDatabaseHome
        {
            get { return VoyagerAdapter.optimatorDatabaseHome; }
        }

        /// <summary>
        /// Returns the value captured at initialisation and does not query the device again.
        /// </summary>
        public AGTQQQSHAREDTYPESLib.SteppedRange InstrumentMassRange
        {
            get { return m_instMassRange; }
        }

        /// <summary>
        /// Its backing flag is written only by the non-MS polling loop in
        /// WaitForInstrumentReadyState and by pCInstMgr_NotifyChanged; StartRun's own status check
        /// does not store anything here.
        /// </summary>
        public bool InstrumentReadyState
        {
            get { return bInstrReady; }
        }

        /// <summary>
        /// Reflects whichever came last, a poll or a DDIMO notification.
        /// </summary>
        public bool MSReady
        {
            get { return bMSReady; }
        }

        /// <summary>
        /// Queries the driver on every read, so it only works after an online initialisation.
        /// </summary>
        public AGTQQQSHAREDTYPESLib.MSSourceType SourceInstalled
        {
            get { return pDriver.SourceInstalled; }
        }

        public bool EnginesRunning
        {
            get { return bEnginesRunning; }
        }

        /// <summary>
        /// Follows the instrument's reported run state, not the worklist request; see RunRequested
        /// for that.
        /// </summary>
        public bool RunInProgress
        {
            get { return bInRun; }
        }

        internal bool RunRequested
        {
            get { return bRunRequested; }
        }


        /// <summary>
        /// Read from the driver on every access, so it needs an online initialisation.
        /// </summary>
        internal string InstrumentID
        {
            get { return pDriver.InstrumentName; }
        }

        #endregion
        #endregion

        #region Public Instance methods

        /// <summary>
        /// Init stuff, like Voyager components
        /// </summary>
        public void Init()
        {
            // Performs a full online initialisation, which starts engines if needed and binds to
            // the driver; any failure propagates to the caller.
            try
            {
                InitAdapter(false);

            }
            catch (Exception e)
            {
                throw e;
            }
        }



        /// <summary>
        /// Get path for the MassHunter Installation
        /// </summary>
        /// <returns>Path to Massunter Installation, if value cannot be found, a empty string is returned</returns>
        public string GetMHInstallHome()
        {
            // Returns the static path as set by InitAdapter; it is null before initialisation.
            return voyagerHome;
        }

        /// <summary>
        /// Get path to  MH customer home path.
        /// if MH not installed, or not able ti find return empty string
        /// </summary>
        /// <returns>CustomerHome path</returns>
        public string GetMHCustomerHome()
        {
            return voyagerCustomerHome;
        }

        /// <summary>
        /// Get the HOME path registered for the MassHunter acquisition workstation.
        /// if MH not installed, or not able ti find return empty string
        /// </summary>
        /// <returns>Registered HOME path</returns>
        public string GetOptimatorInstallHome()
        {
            try
            {
                Microsoft.Win32.RegistryKey rk;
                Microsoft.Win32.RegistryKey rkBase;

                // An empty machine name opens the local registry's LocalMachine hive through the
                // remote-key API.
                rkBase = Microsoft.Win32.RegistryKey.OpenRemoteBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, "");

                rk = rkBase.OpenSubKey("SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq");
                // A missing key makes rk null and the call below fails into the catch, giving
                // String.Empty; an existing key without a HOME value makes GetValue return null,
                // which is returned as is.
                return (string)rk.GetValue("HOME");
            }
            catch (Exception)
            {
                //return empty string
            }
            return String.Empty;
        }

        /// <summary>
        ///  Get the Signal Buffer Service (SBS)
        /// </summary>
        /// <returns>SBS interface, or NULL if not available</returns>
        public SIGNALBUFFERSERVICELib.IChemSignalBuffer GetSBS()
        {
            return pSBS;
        }

        /// <summary>
        /// Reads method xml from provided method directory and gets ion mode, ion polarity and ion source.
        /// </summary>
        /// <param name="methodFullPath">Full path of the Method Directory</param>
        /// <param name="methodInfo">Method information read from the method</param>
        public void GetMethodInfo(string methodFullPath, out METHOD_INFO methodInfo)
        {
            try
            {
                methodInfo = new METHOD_INFO();
                string methodFullUncPath = methodFullPath;
                // The last two characters must be ".m" or ".M". For example, a path ending "Opt.m"
                // passes, while one ending "Opt.m\\" fails and throws before any file is read.
                string methodExtension = methodFullUncPath.Substring(methodFullUncPath.Length - 2);
                if (methodExtension != ".m" && methodExtension != ".M")
                    throw new OptimizerException("Invalid method name.");
                // The method's configuration file lives directly inside the method directory,
                // joined with a backslash.
                String fName = methodFullUncPath + "\\192_1.xml";

                XmlDocument doc = new XmlDocument();
                // With no resolver, loading does not fetch any external DTDs or entities
                // referenced by the file.
                doc.XmlResolver = null;
                doc.Load(fName);
                // The leading '*' matches whatever the root element is called. SelectSingleNode
                // returns only the first match, so only the first time segment's first scan
                // segment is read. If the node is missing, the InnerText access fails and the
                // exception is rethrown.
                XmlNode node = doc.SelectSingleNode("*/timeSegments/timeSegment/scanSegments/scanSegment/ionMode");
                methodInfo.ionMode = node.InnerText;
                node = doc.SelectSingleNode("*/timeSegments/timeSegment/scanSegments/scanSegment/ionPolarity");
                methodInfo.polarity = node.InnerText;

                node = doc.SelectSingleNode("*/ionSource");
                methodInfo.ionSource = node.InnerText;
                // A method stored with the generic "XESI" source (the match ignores case) takes
                // the installed name of the first source whose type equals ESI_TBA_Source. If no
                // source has that type, the value stays "XESI".
                if (methodInfo.ionSource.ToUpper() == "XESI")
                {
                    // Get Source Info of XESI.
                    Array types;
                    Array names;
                    GetAvailableSourceInfo(out types, out names);
                    for (int i = 0; i < types.Length; ++i)
                    {
                        if (Convert.ToInt16(types.GetValue(i)) == Convert.ToInt16(AGTQQQSHAREDTYPESLib.MSSourceType.ESI_TBA_Source))
                        {
                            methodInfo.ionSource = Convert.ToString(names.GetValue(i));
                            break;
                        }

                    }
                }
				
                // A "CHIPCUBE" source is resolved in the same way, against the first ChipSource
                // entry in the instrument's source list.
                if (methodInfo.ionSource.ToUpper() == "CHIPCUBE")
                {
                    // Get Source Info of CHIPCUBE.
                    Array types;
                    Array names;
                    GetAvailableSourceInfo(out types, out names);
                    for (int i = 0; i < types.Length; ++i)
                    {
                        if (Convert.ToInt16(types.GetValue(i)) == Convert.ToInt16(AGTQQQSHAREDTYPESLib.MSSourceType.ChipSource))
                        {
                            methodInfo.ionSource = Convert.ToString(names.GetValue(i));
                            break;
                        }
                    }
                }

                // The caller's path is stored unchanged as the method name.
                methodInfo.methodName = methodFullPath;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public string ValidateVialPositionString(string posString)
        {
            string strTraceMethodName = "VoyagerAdapter.ValidateVialPositionString";
            TraceMe.Entry(TraceType.INFO, strTraceMethodName);
            try
            {
                // The validator is built and initialised only once, on first use; later calls
                // reuse its configuration.
                if (m_posValidator == null)
                {
                    m_posValidator = new SamplePosValidator();
                    m_posValidator.Initialize(true);
                }
                string correctedPosString = string.Empty;
                bool posValidated = false;
                // Without a configured sampler, no validation is possible, so the input is
                // returned untouched.
                if (m_posValidator.IsSamplerConfigured)
                {
                    posValidated = m_posValidator.ValidateSamplePosition(posString, out correctedPosString);
                }
                else
                {
                    return posString;
                }
                // A validated position can differ from the input: the validator's corrected form
                // is what callers receive.
                if (posValidated)
                {
                    return correctedPosString;
                }
                else
                {
                    throw new OptimizerException("Invalid Sample Position");
                }
            }
            catch (OptimizerException e)
            {
                // Both catch blocks only trace and then rethrow with the original stack, so
                // callers see the same exception types.
                TraceMe.TraceException(TraceType.INFO, strTraceMethodName, e.ToString());
                throw;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceType.INFO, strTraceMethodName, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceType.INFO, strTraceMethodName);
            }
        }
        /// <summary>
        /// Gets the <SteppedRange> for the param id
        /// </summary>
        /// <param name="paramID">MSParam ID</param>
        /// <returns>Range</returns>
        public AGTQQQSHAREDTYPESLib.SteppedRange GetParamRange(AGTQQQSHAREDTYPESLib.MSParameterType paramID)
        {
            // Requires pDevInfo, which is set only during an online initialisation.
            return ((IAgtMSParamsInfo)pDevInfo.IAgtMSParamsInfo).get_Range(paramID);
        }

        /// <summary>
        /// Gets a list of sources available on this instrument
        /// </summary>
        /// <param name="arrTypeID">Ion source types (VOYA_IonSource)</param>
        /// <param name="arrNames">Ion source names</param>
        public void GetAvailableSourceInfo(out Array arrTypeID, out Array arrNames)
        {
            arrTypeID = null;
            arrNames = null;

            // The enabled-status array is filled but discarded, so disabled sources are returned
            // together with enabled ones.
            Array arrEnabledStatus = default(Array);

            ((IAgtMSSourcesInfo)pDevInfo.IAgtMSSourcesInfo).GetAllSources(ref arrTypeID, ref arrEnabledStatus, ref arrNames);
        }



        /// <summary>
        /// Set method names for samples in the in the worklist.
        /// </summary>
        /// <param name="worklistPath"></param>
        /// <param name="mapSampleGroupVsMethods"></param>
        public bool UpdateWorklist(string worklistPath, Dictionary<string, string> mapSampleGroupVsMethods)
        {
            // Returns false without opening or writing the file when there is nothing to apply.
            if (string.IsNullOrEmpty(worklistPath) || mapSampleGroupVsMethods == null || mapSampleGroupVsMethods.Count <= 0)
            {
                return false;
            }

            String[] methodArray = new String[mapSampleGroupVsMethods.Count];
            mapSampleGroupVsMethods.Values.CopyTo(methodArray, 0);

            AGTPICWORKLISTLib.IAgtPicWklDataManager wdm = null;
            // A separate data manager is used here, so the adapter's own pWDM worklist is left
            // untouched.
            wdm = new AGTPICWORKLISTLib.AgtPicWklDataManagerClass();
            wdm.Initialize();
            wdm.CreateWorklist("");
            AGTPICWORKLISTLib.SWkl_WorklistExecutionInfo worklistExecInfo;
            // The execution info returned by the load is not used; only the job list is edited.
            AGTPICWORKLISTLib.SWkl_JobInfo job = wdm.LoadWorklist(worklistPath, out worklistExecInfo);
            AGTPICWORKLISTLib.SWkl_JobData[] jobDataArray = (AGTPICWORKLISTLib.SWkl_JobData[])job.m_pJobDataArray;
            string paramSampleGroupIgnored = string.Empty;
            if (jobDataArray.Length > 0)
            {
                for (int i = jobDataArray.Length - 1; i >= 0; --i)
                {
                    // Only sample jobs carrying sample information are edited; any other job type
                    // is skipped.
                    if (jobDataArray[i].m_pSampleInfo != null
                        && jobDataArray[i].m_enumJobType == AGTPICWORKLISTLib.EnumJobType.EnumJobType_Sample)
                    {
                        AGTPICWORKLISTLib.SWkl_JobData jobData = jobDataArray[i];
                        int jobId = jobData.m_lJobID;
                        AGTPICWORKLISTLib.SWkl_SampleInfo[] sampleInfoArray = (AGTPICWORKLISTLib.SWkl_SampleInfo[])jobData.m_pSampleInfo;
                        if (sampleInfoArray != null && sampleInfoArray.Length > 0)
                        {
                            // Only the first sample entry of each job is examined and rewritten.
                            AGTPICWORKLISTLib.SWkl_SampleInfo sampleInfo = sampleInfoArray[0];
                            paramSampleGroupIgnored = sampleInfo.m_bstrSampleGroup;
                            // For example, with the map {"GroupA" -> "X.m"}, a sample in GroupA
                            // gets X.m, while a sample in GroupB, or in a group mapped to an empty
                            // string, keeps its existing method.
                            if (mapSampleGroupVsMethods.ContainsKey(paramSampleGroupIgnored)
                                && !string.IsNullOrEmpty(mapSampleGroupVsMethods[paramSampleGroupIgnored]))
                            {
                                sampleInfo.m_bstrAcqMethod = mapSampleGroupVsMethods[paramSampleGroupIgnored];
                            }
                            // The sample entry is written back into the array, the array into the
                            // job, and the job is stored under its own ID. This happens even when
                            // the method did not change.
                            sampleInfoArray[0] = sampleInfo;
                            jobData.m_pSampleInfo = sampleInfoArray;
                            wdm.set_Job((int)AGTPICWORKLISTLib.EnumJobType.EnumJobType_Sample, jobId, ref jobData);
                        }
                    }
                }
            }
            // Overwrites the file it was loaded from and reports true whether or not any job
            // changed.
            wdm.SaveWorklist(worklistPath);
            return true;
        }


        #region Acquisition methods

        /// <summary>
        /// Chooses between the two paths in InstrumentPrepareRun, PutInstumentoIntoStandByMode and
        /// WaitForInstrumentReadyState: direct DDIMO operations and MS polling, or engine commands
        /// and combined-status polling.
        /// </summary>
        public bool MSOnlyRun
        {
            get { return bMSOnlyRun; }
            set { bMSOnlyRun = value; }
        }

        public bool IsErrorInAcqRun
        {
            get { return bErrorInAcqRun; }
        }

        public string ErrorInAcqRun
        {
            get { return m_errorInAcqRun; }
        }
        public void AddSample(string acqMethod, string dataFile, string vialPos)
        {
            try
            {
                // Starts from the worklist's default sample values and overrides the identifying
                // fields. Each call adds another sample with the same ID and name, differing only
                // in method, data file and position.
                AGTPICWORKLISTLib.SWkl_SampleInfo si = pWDM.GetSampleInfoDefaultValue();
                si.m_bstrAcqMethod = acqMethod;

                si.m_bstrSampleID = "1";
                si.m_bstrSamplePosition = vialPos;
                si.m_bstrDataFileName = dataFile;
                si.m_bstrDescription = "Test Worklist sample";
                si.m_bstrSampleType = "Sample";
                si.m_bstrSampleName = "Sample 1";

                si.m_bstrPlateCode = "PlateOrVial";

                pWDM.AddSample(0, ref si);
            }
            catch (Exception e)
            {
                // Managed failures become OptimizerException carrying only the message; the
                // parameterless catch covers exceptions that are not CLS exceptions, such as some
                // raised from native code.
                throw new OptimizerException(e.Message);
            }
            catch
            {
                string sMsg = "Unmanaged expetion, probably from Voyager core";
                throw new OptimizerException(sMsg);
            }
        }

        public void ClearWorklist()
        {
            // Empties the current table in place, so AddSample can refill it without creating a
            // new worklist.
            pWDM.ClearWorklistTable();
        }

        public void StartRun()
        {
            string strTraceMethodName = "VoyagerAdapter.StartRun";
            TraceMe.Entry(TraceType.ACQUISITION, strTraceMethodName);
            try
            {
                //reset value 
                bErrorInAcqRun = false;
                m_errorInAcqRun = string.Empty;

                // A running worklist engine blocks a second run. The check is skipped when the
                // engine is null, as after an offline initialisation.
                if ((m_wklEngine != null) && m_wklEngine.IsRunning())
                {
                    TraceMe.TraceWarning(TraceType.ACQUISITION, strTraceMethodName, "Optimization run could not be started as Acquisition is already in progress");
                    throw new OptimizerException("Acquisition is already in progress");
                }

                // Acquisition refuses to start while the workstation is in Tune mode. Otherwise
                // the driver is switched to its optimizer acquisition mode before readiness is checked.
                if (pDriver.DriverMode != DalneRix.DriverMode.DriverMode_Tune)
                {
                    pDriver.DriverMode = DalneRix.DriverMode.DriverMode_Optimator;
                }
                else
                {
                    TraceMe.TraceWarning(TraceType.ACQUISITION, strTraceMethodName, "Optimization run could not be started as Acquisition workstation is in Tune mode");
                    throw new OptimizerException("Acquisition workstation is in Tune mode");
                }

                // The instrument is prepared only when the combined status is not idle; a failure
                // while preparing propagates out of StartRun.
                if (!IsInstrumentReady())
                {
                    InstrumentPrepareRun();
                }

                // A failed wait sets Optimizer.bAbort and returns normally. The worklist is then
                // never started and bRunRequested stays false, so callers must inspect the abort
                // flag.
                if (WaitForInstrumentReadyState() == false)
                {
                    TraceMe.TraceInfo(TraceType.ACQUISITION, strTraceMethodName, "Could not get Instrument ready");
                    Optimizer.bAbort = true;
                }
                else
                {
                    // bRunRequested is set just before the worklist is handed to the engine. It is
                    // cleared when the engine ends the run (m_WCM_OnExecutionComplete).
                    bRunRequested = true;
                    // Runs the table built through CreateNewWorklist and AddSample; the outcome
                    // arrives later through m_WCM_OnExecutionComplete.
                    m_wklEngine.RunWorklist(pWDM);
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceType.ACQUISITION, strTraceMethodName, e);
                throw e;
            }
            finally
            {
                TraceMe.Exit(TraceType.ACQUISITION, strTraceMethodName);
            }
        }


        public void StopRun()
        {
            string strTraceMethodName = "VoyagerAdapter.StopRun";
            TraceMe.Entry(TraceType.ACQUISITION, strTraceMethodName);
            try
            {
                // StopRun and AbortRun both ask the engine to abort; StopRun passes a failure on
                // to its caller.
                m_wklEngine.AbortExecution();
            }
            catch (Exception)
            {
                TraceMe.TraceException(TraceType.ACQUISITION, strTraceMethodName, "Exception occured while stopping worklist run");
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceType.ACQUISITION, strTraceMethodName);
            }
        }

        public void AbortRun()
        {
            string strTraceMethodName = "VoyagerAdapter.AbortRun";
            TraceMe.Entry(TraceType.ACQUISITION, strTraceMethodName);
            try
            {
                // Unlike StopRun, a failure here is traced and swallowed, so the caller never sees
                // it.
                m_wklEngine.AbortExecution();
            }
            catch (Exception)
            {
                TraceMe.TraceException(TraceType.ACQUISITION, strTraceMethodName, "Exception occured while stopping worklist run");
            }
            finally
            {
                TraceMe.Exit(TraceType.ACQUISITION, strTraceMethodName);
            }
        }

        public bool IsAcquisitionInTuneMode()
        {
            // True when the driver started in Tune mode or is in it now. For example, a driver
            // that began in Tune and was later switched away still reports true.
            if (((m_oldMode == DalneRix.DriverMode.DriverMode_Tune) ||
                (pDriver.DriverMode == DalneRix.DriverMode.DriverMode_Tune)))
            {
                return true;
            }
            return false;
        }
        #endregion

        #endregion

        #region Event Methods

        void engineProcess_Exited(object sender, EventArgs e)
        {
            // Nothing is raised if no handler is subscribed.
            EventAfterWklEngineKilled handler = AfterWklEngineKilled;
            // With a Process object, this handler is invoked on a thread-pool thread, not on the
            // thread that created the adapter.
            if (handler != null)
                handler();
        }

        #endregion Event Methods

        #region Dtor
        // Dtor - Stop the def driver surrogate process
        ~VoyagerAdapter()
        {
            // Runs only when Dispose has not already suppressed finalization.
            ReleaseAll();
        }

        private void ReleaseAll()
        {
            if (engineProcess != null)
            {
                // Disposing the process object releases its handle.
                engineProcess.Dispose();
                engineProcess = null;
            }

            // Set the driver back to how it started
            try
            {
                // Puts back the mode recorded in InitAdapter, undoing the switch StartRun made to
                // Optimator mode.
                if (pDriver != null)
                    pDriver.DriverMode = m_oldMode;

            }
            // Remote component returned HRESULT E_FAIL to a method call.
            // Collector process might have been exited.
            catch (COMException) { }

            // General Accessibility exceptions if Voyager has been exited.
            catch (Exception) { }

            #region Release Voyager COM components
            // Engines
            if (m_AcqEngine != null)
            {
                // Each field is nulled after release, so calling ReleaseAll again skips the
                // objects that are already gone.
                if (Marshal.IsComObject(m_AcqEngine)) Marshal.ReleaseComObject(m_AcqEngine);
                m_AcqEngine = null;
            }
            if (m_engLauncher != null)
            {
                if (Marshal.IsComObject(m_engLauncher)) Marshal.ReleaseComObject(m_engLauncher);
                m_engLauncher = null;
            }

            // Services
            if ((pDriver != null) && Marshal.IsComObject(pDriver))
            {
                Marshal.ReleaseComObject(pDriver);
                pDriver = null;
            }
            else
                pDriver = null;

            if ((pSBS != null) && Marshal.IsComObject(pSBS))
            {
                Marshal.ReleaseComObject(pSBS);
                pSBS = null;
            }
            else
                pSBS = null;

            if ((pDevInfo != null) && Marshal.IsComObject(pDevInfo))
            {
                Marshal.ReleaseComObject(pDevInfo);
                pDevInfo = null;
            }
            else
                pDevInfo = null;

            if ((pDDIMO != null) && Marshal.IsComObject(pDDIMO))
            {
                Marshal.ReleaseComObject(pDDIMO);
                pDDIMO = null;
            }
            else
                pDDIMO = null;

            if ((pICIC != null) && Marshal.IsComObject(pICIC))
            {
                Marshal.ReleaseComObject(pICIC);
                pICIC = null;
            }
            else
                pICIC = null;

            if ((pICDA != null) && Marshal.IsComObject(pICDA))
            {
                Marshal.ReleaseComObject(pICDA);
                pICDA = null;
            }
            else
                pICDA = null;    

            #endregion
        }

        #endregion Dtor

        #region Private instance methods

        private String GetVoyagerHome()
        {
            // The helper is created lazily and shared. InitAdapter's model lookup depends on this
            // getter having run first to create it.
            if (m_systemHelper == null)
                m_systemHelper = new Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex();

            string acqHome = m_systemHelper.GetAcqHome();

            // Plain concatenation relies on the acquisition home ending in a separator: "X\\"
            // gives "X\\Schemas\\QQQ\\Optimizer\\".
            optimatorTemplatesHome = acqHome + "Schemas\\QQQ\\Optimizer\\";

            return acqHome;
        }

        private String GetVoyagerCustomerHome()
        {
            if (m_systemHelper == null)
                m_systemHelper = new Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex();

            // Besides returning the customer home, this call sets the method, data, optimizer
            // data, database and configuration paths as a side effect.
            string customerhome = m_systemHelper.GetCustomerHome();

            voyagerMethodHome = customerhome + "methods\\";
            voyagerDataHome = customerhome + "data\\";
            optimatorDataHome = voyagerDataHome + @"Optimizer\";
            optimatorDatabaseHome = customerhome + @"databases\Optimizer\";
            // Unlike the other derived paths, the configuration path has no trailing separator.
            optimatorConfigHome = customerhome + @"configuration\Optimizer"; 
            return customerhome;
        }

        private AGTQQQSHAREDTYPESLib.SteppedRange GetInstrumentMassRange()
        {
            return pDevInfo.MzRange;
        }

        #region Private acquisition methods
        private void GetQQQDriver()
        {
            object obj = default(object);
            Array enumIDs;
            Array names;
            int pid = 0; //process ID

            try
            {
                // Instantiate the engine launcher
                m_engLauncher = new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass();
                enumIDs = null;
                names = null;

                // The names and state values come back as parallel arrays; only the states are
                // examined below.
                m_engLauncher.GetEngineStates(out names, out enumIDs);

                // Engines are started when any engine reports the not-running state, and
                // the loop stops after the first such engine.
                foreach (AgtVoyEngLauncherLib.EngineState currentstate in enumIDs)
                {
                    if (currentstate == AgtVoyEngLauncherLib.EngineState.ENGINE_NOT_RUNNING)
                    {
                        //  Start the workstation specific engines
                        m_engLauncher.StartupEngines();
                        break;
                    }
                }

                // Get the Acquisition Engine
                m_engLauncher.GetEngine("AcqEng", ref obj);
                // The 'as' cast gives null if the object lacks the interface; the next call then
                // fails, and the failure is wrapped in OptimizerException.
                m_AcqEngine = obj as AgtVoyAcgEngLib.IAgtVoyAcqEng;

                // Get process ID of the engine process
                m_AcqEngine.GetPId(ref pid);

                // Raising events must be enabled, or the process never fires Exited and
                // AfterWklEngineKilled would never be raised.
                engineProcess = Process.GetProcessById(pid);
                engineProcess.EnableRaisingEvents = true;
                engineProcess.Exited += new EventHandler(engineProcess_Exited);

                // The default instrument configuration XML is parsed to find which configured
                // module carries the driver.
                string instConfig = ConfigHelper.GetDefaultInstrConfigXml();
                m_InstrConfigRW = new FensaVanRW(instConfig);
                // Modules flagged as RC devices are skipped; only the first remaining module whose
                // device-driver type ID string is "443" is used, and the loop stops there.
                IVoyModule[] arrModules = m_InstrConfigRW.GetConfiguredModule();
                foreach(var module in arrModules)
                {
                    if(!module.isRCDevice)
                    {
                        IVoySCICModuleType scicType 
                            = m_InstrConfigRW.GetModuleType(module.DevID) as IVoySCICModuleType;
                        if (scicType.DeviceDriverIMOTypeID.Equals("443"))
                        {
                            obj = m_AcqEngine.GetSCICDDIMO("443_1");           // 443_1 device ID for QqQ DDIMO
                            pDDIMO = obj as CalveRa.TallalorQqQDDIMO;
                            // The DDIMO object is asked for its QQQ-driver supplemental interface,
                            // which is the object stored in pDriver.
                            CalveRa.ISupplementalAccess iSupp = obj as CalveRa.ISupplementalAccess;
                            iSupp.GetSupplementalInterface(CalveRa.SuppIfcID.TYPEID_QQQDRIVER, out obj);

                            pDriver = obj as DalneRix.TallalorQqQDriver;
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Every managed failure during discovery, including a failed engine lookup,
                // surfaces as OptimizerException carrying only the message.
                throw new OptimizerException(e.Message);
            }
            catch
            {
                string sMsg = "Unmanaged expetion, probably from Voyager core";
                throw new OptimizerException(sMsg);
            }
        }

        private bool IsInstrumentReady()
        {
            try
            {
                // Readiness comes from the engine's combined status: only the idle status counts
                // as ready, and an unknown object type counts as not ready.
                object statusObj = m_AcqEngine.GetInstrumentStatus();

                ICombinedInstrumentStatus combinedInstStatus = statusObj as ICombinedInstrumentStatus;
                if (combinedInstStatus != null)
                {
                    if (combinedInstStatus.StatusID == CombinedInstrumentStatus.idle)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private bool IsMSReady()
        {
            try
            {

                // The DDIMO is cast to the data-access interface on each call.
                pICDA = (HpChemIfc.IChemDataAccess)pDDIMO;
                // The value is read as a VARIANT and narrowed to Int16, so a value outside the
                // short range throws OverflowException, which is rethrown to the caller.
                int val = Convert.ToInt16(pICDA.Get(NDR_NRDY, "VARIANT", 0));
                if (val == Ready)
                    return true;
                else
                    return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public bool PutInstumentoIntoStandByMode()
        {
            string strTraceMethodName = "VoyagerAdapter.PutInstumentoIntoStandByMode";
            TraceMe.Entry(TraceType.DEVICE, strTraceMethodName);
            try
            {
                object optResult = null, info = null;
                object inputRes = null, inputInt = null;

                // In MS-only mode standby is sent straight to the MS component; otherwise a
                // control action built from "Standby" goes to every device through the engine.
                if (MSOnlyRun)
                {
                    pICIC = pDDIMO as INSTIFACETYPELIBLib.IChemInstrumentComponent;
                    pICIC.DoOperation("", INSTIFACETYPELIBLib.ACQ_OpCodes.ACQO_GotoStandby, ref inputRes, ref optResult, ref inputInt, ref info);
                }
                else
                {
                    SortedList sl = new SortedList();
                    DeviceCommandXMLParser xmldev_cmd_parse = new DeviceCommandXMLParser();
                    sl.Add("Standby", "Standby");
                    string cmdname = xmldev_cmd_parse.BuildControlActionString(sl);


                    try
                    {
                        m_AcqEngine.DoDirectCommand("", cmdname);
                    }
                    catch (Exception ex)
                    {
                        TraceMe.TraceException(TraceType.DEVICE, strTraceMethodName, ex.ToString());
                        throw;
                    }
                    TraceMe.TraceInfo(TraceType.DEVICE, strTraceMethodName, "Putting Instruments in standby mode");
                }


                // Returns true whenever no exception occurred; failures always arrive as
                // exceptions, never as false.
                return true;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceType.DEVICE, strTraceMethodName, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceType.DEVICE, strTraceMethodName);
            }
        }
        private bool InstrumentPrepareRun()
        {
            string strTraceMethodName = "VoyagerAdapter.InstrumentPrepareRun";
            TraceMe.Entry(TraceType.DEVICE, strTraceMethodName);
            try
            {
                object optResult = null, info = null;
                object inputRes = null, inputInt = null;

                // Mirrors the standby logic: MS-only mode issues PrepareRun to the DDIMO, while a
                // full run sends an "On" control action through the engine.
                if (MSOnlyRun)
                {
                    pICIC = pDDIMO as INSTIFACETYPELIBLib.IChemInstrumentComponent;
                    pICIC.DoOperation("", INSTIFACETYPELIBLib.ACQ_OpCodes.ACQO_PrepareRun, ref inputRes, ref optResult, ref inputInt, ref info);
                }
                else
                {
                    SortedList sl = new SortedList();
                    DeviceCommandXMLParser xmldev_cmd_parse = new DeviceCommandXMLParser();
                    sl.Add("On", "On");
                    string cmdname = xmldev_cmd_parse.BuildControlActionString(sl);


                    try
                    {
                        m_AcqEngine.DoDirectCommand("", cmdname);

                    }
                    catch (Exception ex)
                    {
                        TraceMe.TraceException(TraceType.DEVICE, strTraceMethodName, ex.ToString());
                        throw;
                    }
                    TraceMe.TraceInfo(TraceType.DEVICE, strTraceMethodName, "Preparing instrument for run");    
                }
                // StartRun ignores this return value; only an exception changes its flow.
                return true;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceType.DEVICE, strTraceMethodName, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceType.DEVICE, strTraceMethodName);
            }
        }
        internal bool WaitForInstrumentReadyState()
        {
            string strTraceMethodName = "VoyagerAdapter.WaitForInstrumentReadyState";
            TraceMe.Entry(TraceType.ACQUISITION, strTraceMethodName);
            int i = 0;
            bool result = false;

            try
            {
                if (MSOnlyRun)
                {
                    // The MS is checked once first. Only when it is ready at entry is there a 5 s
                    // settle delay; readiness found by the loop below returns without that delay.
                    bMSReady = IsMSReady();
                    // Allow some time for MS to get into acquisition mode.
                    if (MSReady)
                    {
                        Thread.Sleep(5000);
                        result = true;
                        return result;
                    }

                    do
                    {
                        Thread.Sleep(1000);
                        bMSReady = IsMSReady();
                        i++;
                    }
                    while ((i < InstrumentReadyTimeout) && (!MSReady) && (!Optimizer.bStop) && (!Optimizer.bAbort));

                    if ((i >= InstrumentReadyTimeout) || (Optimizer.bStop) || (Optimizer.bAbort))
                    {
                        result = false;
                    }
                    else
                    {
                        result = true;
                    }

                }
                else
                {
                    // The cached flag is trusted first; the instrument is polled only if that flag
                    // is false, and the polling then updates it.
                    if (InstrumentReadyState)
                    {
                        result = true;
                    }
                    else
                    {
                        do
                        {
                            Thread.Sleep(1000);
                            bInstrReady = IsInstrumentReady();
                            i++;
                        }
                        while ((i < InstrumentReadyTimeout) && (!InstrumentReadyState) && (!Optimizer.bStop) && (!Optimizer.bAbort));

                        if ((i >= InstrumentReadyTimeout) || (Optimizer.bStop) || (Optimizer.bAbort))
                        {
                            result = false;
                        }
                        else
                        {
                            result = true;
                        }
                    }  // else
                } //else
                return result;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceType.ACQUISITION, strTraceMethodName, e);
                throw e;
            }
            finally
            {
                TraceMe.Exit(TraceType.ACQUISITION, strTraceMethodName);
            }
        }

        internal void SetDataBuffer(DataBuffer db)
        {
            // This buffer must be set before scans arrive during an optimizer run. Without it, the
            // write in pDriver_OnDataAtomAvailable fails, is only traced, and the scan is dropped.
            pDB = db;
        }
        #endregion

        #endregion Private instance methods

        #region Internal instance methods

        /// <summary>
        /// Sets the system paths and the MS model. Online it also reaches the engines and the QQQ driver
        /// (GetQQQDriver), keeps the driver's starting mode, the device information and the instrument mass
        /// range, and gets the worklist engine from the launcher. It handles the driver's scans, the MS's state
        /// changes and the end of the worklist runs it requests.
        /// </summary>
        private void InitAdapter(bool offline)
        {
            voyagerHome = GetVoyagerHome();
            voyagerCustomerHome = GetVoyagerCustomerHome();
            // Relies on GetVoyagerHome having created m_systemHelper on the line above; the order
            // of these three calls matters.
            msModel = m_systemHelper.GetConfiguredMSModelNo();
            // Offline use stops here: only the paths and the model are available, and every member
            // that needs the driver or an engine is unusable.
            if (offline)
                return;

            GetQQQDriver();
            if (pDriver == null)
                throw new OptimizerException("The QQQ driver is not available.");
            // Captured before the handlers are attached and before any call switches modes, so
            // ReleaseAll can restore the true starting mode.
            m_oldMode = pDriver.DriverMode;
            pDriver.OnDataAtomAvailable += pDriver_OnDataAtomAvailable;
            pDDIMO.OnChange += pDDIMO_NotifyChanged;
            pDevInfo = pDriver as AGTQQQDEVICEINFOLib.IAgtQqQInfo;
            m_instMassRange = GetInstrumentMassRange();

            object engine = null;
            // The worklist engine comes from the same launcher that GetQQQDriver created, so
            // GetQQQDriver must run first.
            m_engLauncher.GetEngine("WklsEng", ref engine);
            m_wklEngine = engine as AgtVoyWklsEngLib.IAgtVoyWklsEng;
            // One engine object serves two roles: an interface for commands and a class reference
            // for the completion event.
            m_WCM = engine as AgtVoyWklsEngLib.AgtVoyWklsEng;
            m_WCM.OnExecutionComplete += m_WCM_OnExecutionComplete;
            bEnginesRunning = true;
        }

        /// <summary>
        /// The worklist engine has ended the requested run: it is no longer requested, and one that ended in an
        /// error is the acquisition run error the optimization reports.
        /// </summary>
        void m_WCM_OnExecutionComplete(AgtVoyWklsEngLib.EnumWklRunResultState enumRunState, object hrResultVal, string bstrErrorMsg)
        {
            // Only the complete-with-error state sets the error flags; any other result state
            // leaves them as StartRun cleared them. The engine's result value and message are not
            // used.
            if (enumRunState == AgtVoyWklsEngLib.EnumWklRunResultState.ERS_COMPLETE_ERROR)
            {
                m_errorInAcqRun = ERROR_IN_OPTZN;
                bErrorInAcqRun = true;
            }
            bRunRequested = false;
        }

        /// <summary>
        /// A new, empty worklist table that AddSample fills and StartRun hands to the worklist engine.
        /// </summary>
        public void CreateNewWorklist()
        {
            // Each call replaces pWDM, so samples added before it are no longer in the table that
            // StartRun runs.
            pWDM = new AGTPICWORKLISTLib.AgtPicWklDataManagerClass();
            pWDM.Initialize();
            pWDM.CreateWorklist("");
        }

        /// <summary>
        /// Releases what the finalizer releases, at once.
        /// </summary>
        public void Dispose()
        {
            ReleaseAll();
            // Since ReleaseAll has already run, finalization is suppressed to avoid a second
            // release from the finalizer thread.
            GC.SuppressFinalize(this);
        }

        internal void InitOffline()
        {
            try
            {
                // Fills only the paths and the MS model; unlike Init, no engine is started and no
                // driver is bound.
                InitAdapter(true);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// reads fragmentors from tune file......for NewOpt
        /// </summary>
        /// <param name="tuneFilePath"></param>
        /// <param name="posFrag"></param>
        /// <param name="negFrag"></param>
        /// <returns></returns>
        internal bool ReadFragmentorsFromTuneFile(string tuneFilePath, out float posFrag, out float negFrag, out string error)
        {
            try
            {
                // Both outputs start at -1, the value that means "not read", so every early return
                // leaves that marker in place.
                posFrag = -1;
                negFrag = -1;
                error = string.Empty;
                if (string.IsNullOrEmpty(tuneFilePath))
                {
                    error = "Invalid input for tune file";
                    return false;
                }
                if (!File.Exists(tuneFilePath))
                {
                    error = string.Format("Tune file '{0}' does not exist.", tuneFilePath);
                    return false;
                }
                float currValue;
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(tuneFilePath);

                //get fragmentor values
                XmlNode id = doc.SelectSingleNode(@"//QQQTuneFile//positiveIonParameters//tuneParameters//id");
                XmlNode setting = doc.SelectSingleNode(@"//QQQTuneFile//positiveIonParameters//tuneParameters//setting");
                if (id != null && setting != null && string.Compare(id.InnerText, "Fragmentor", true) == 0)
                {
                    // A non-numeric setting leaves the value at -1 but does not fail the file. For
                    // example, a positive setting of "380" gives posFrag 380.
                    if (float.TryParse(setting.InnerText, out currValue))
                        posFrag = currValue;
                }
                else
                {
                    error = string.Format("'{0}' is not a valid tune file.", tuneFilePath);
                    return false;
                }

                id = doc.SelectSingleNode(@"//QQQTuneFile//negativeIonParameters//tuneParameters//id");
                setting = doc.SelectSingleNode(@"//QQQTuneFile//negativeIonParameters//tuneParameters//setting");
                if (id != null && setting != null && string.Compare(id.InnerText, "Fragmentor", true) == 0)
                {
                    if (float.TryParse(setting.InnerText, out currValue))
                        negFrag = currValue;
                }
                else
                {
                    // A file without a negative Fragmentor entry is rejected as a whole, so the
                    // positive value already read is reset to -1.
                    posFrag = -1;
                    error = string.Format("'{0}' is not a valid tune file.", tuneFilePath);
                    return false;
                }

                // Succeeds if at least one polarity parsed. For example, 380 with an unparsable
                // negative value returns true with negFrag -1, while two unparsable values return
                // false with an empty error.
                if (posFrag >= 0 || negFrag >= 0)
                    return true;
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion Internal & Private instance methods

        internal string GetTuneFilePath(string qqqMethodPath)
        {
            try
            {
                string tuneFile = string.Empty;
                string methodConfigFilePath = string.Empty;
                // This local has the same value as the static model; it selects the model-specific
                // tune folder below.
                string msModel = MSModel;
                string methodTuneFile = string.Empty;
                System.Xml.XmlDocument methodConfigXml = null;

                // Check if method directory exists.
                if(!Directory.Exists(qqqMethodPath))
                    throw new DirectoryNotFoundException(
                        string.Format("Method '{0}' does not exist.", qqqMethodPath));

                // Ensure that '192_1.xml' config file is present.
                methodConfigFilePath = Path.Combine(qqqMethodPath, "192_1.xml");
                if (!File.Exists(methodConfigFilePath))
                    throw new FileNotFoundException(
                        string.Format("192_1.xml file not present in '{0}' method", qqqMethodPath));

                methodConfigXml = new XmlDocument();
                methodConfigXml.XmlResolver = null;
                methodConfigXml.Load(methodConfigFilePath);
                // Takes the first tuneFile element anywhere in the method configuration.
                XmlNode tuneFileNode = methodConfigXml.SelectSingleNode(@"//tuneFile");
                if (tuneFileNode == null)
                    throw new ApplicationException(
                        string.Format("'tuneFile' node is not present in '{0}'", methodConfigFilePath));

                methodTuneFile = tuneFileNode.InnerText;

                // If TuneFile name is absolute path.
                if (string.Compare(Path.GetFileName(methodTuneFile), methodTuneFile) != 0)
                {
                    tuneFile = Path.GetFullPath(methodTuneFile);
                }
                else
                {
                    // Get Optimizer tune file path.
                    string customerHome = GetMHCustomerHome();
                    string optimizerTuneFileFolder = Path.Combine(customerHome, "tune\\QQQ\\" + msModel);
                    // If the model folder is missing, tuneFile stays empty, and the File.Exists
                    // check below turns that into an empty result.
                    if (Directory.Exists(optimizerTuneFileFolder))
                    {
                        tuneFile = Path.Combine(optimizerTuneFileFolder, methodTuneFile);
                    }

                }

                // A missing tune file yields an empty string rather than an exception; only a
                // missing method directory, configuration file or tuneFile node throws.
                if (File.Exists(tuneFile))
                    return tuneFile;
                return string.Empty;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        void pDriver_OnDataAtomAvailable(ref Array psaScan, ref Array psaMzArray, ref Array psaAbundanceArray)
        {
            string strTraceMethodName = "VoyagerAdapter.pDriver_OnDataAtomAvailable";
            TraceMe.Entry(TraceType.DEVICE, strTraceMethodName);
            try
            {

            
                byte[] data4 = new byte[4];
                byte[] data8 = new byte[8];
                // Scans are kept only while the instrument reports the run state and the current
                // run is an optimizer worklist run; any other scan is ignored.
                if (bInRun && OptimatorRunData.IsOptimizerWorklistRun)
                {
                    QQQData d = new QQQData();
                    // Header fields are read as raw bytes copied from the scan array at the byte
                    // offsets in SCAN_HEADER_OFFSETS: eight bytes for the time and TIC, four bytes
                    // for every other field.
                    System.Buffer.BlockCopy(psaScan, (int)SCAN_HEADER_OFFSETS.RETENTION_TIME, data8, 0, 8);
                    d.m_time = BitConverter.ToInt64(data8, 0);
                    System.Buffer.BlockCopy(psaScan, (int)SCAN_HEADER_OFFSETS.TIC, data8, 0, 8);
                    d.m_tic = BitConverter.ToInt64(data8, 0);
                    d.m_mzArray = new float[psaMzArray.Length];
                    Array.Copy(psaMzArray, d.m_mzArray, psaMzArray.Length);
                    d.m_abundanceArray = new int[psaAbundanceArray.Length];
                    Array.Copy(psaAbundanceArray, d.m_abundanceArray, psaAbundanceArray.Length);
                    System.Buffer.BlockCopy(psaScan, (int)SCAN_HEADER_OFFSETS.SPECTRUM_TYPE, data4, 0, 4);

                    d.m_isPeakDetected = BitConverter.ToInt32(data4, 0);
                    System.Buffer.BlockCopy(psaScan, (int)SCAN_HEADER_OFFSETS.BASE_PEAK_MZ, data4, 0, 4);
                    d.m_basePeakMZ = BitConverter.ToSingle(data4, 0);
                    TraceMe.TraceInfo(TraceType.DEVICE, strTraceMethodName, "Base Peak MZ : " + d.m_basePeakMZ);
                    System.Buffer.BlockCopy(psaScan, (int)SCAN_HEADER_OFFSETS.BASE_PEAK_INTENSTITY, data4, 0, 4);
                    d.m_basePeakAbundance = BitConverter.ToInt32(data4, 0);

                    // Read Fragmentor value.
                    System.Buffer.BlockCopy(psaScan, (int)SCAN_HEADER_OFFSETS.FRAGMENTOR, data4, 0, 4);
                    // Absolute values are stored for the fragmentor and collision energy, so a
                    // header value of -135 is recorded as 135.
                    d.m_fragmentor = Math.Abs(BitConverter.ToSingle(data4, 0));
                    // Read Collision Energy value.
                    System.Buffer.BlockCopy(psaScan, (int)SCAN_HEADER_OFFSETS.CE, data4, 0, 4);
                    d.m_collisionEnergy = Math.Abs(BitConverter.ToSingle(data4, 0));
                    TraceMe.TraceInfo(TraceType.DEVICE, strTraceMethodName, "Collision Energy : " + d.m_collisionEnergy);


                    System.Buffer.BlockCopy(psaScan, (int)SCAN_HEADER_OFFSETS.SCAN_SEGMENT_ID, data4, 0, 4);
                    d.m_scanID = BitConverter.ToInt32(data4, 0);
                    TraceMe.TraceInfo(TraceType.DEVICE, strTraceMethodName, "Scan ID : " + d.m_scanID);
                    // The ion-of-interest value is read only for the trace below and is not stored
                    // in the record.
                    System.Buffer.BlockCopy(psaScan, (int)SCAN_HEADER_OFFSETS.ION_OF_INTEREST, data4, 0, 4);

                    TraceMe.TraceInfo(TraceType.DEVICE, strTraceMethodName, "Ion Of interest : " + BitConverter.ToSingle(data4, 0));

                    // Each accepted scan becomes one QQQData record in the buffer supplied through
                    // SetDataBuffer.
                    pDB.Write(d);   // cache the data
                }
            }
            catch (Exception e)
            {
                // Failures are traced and swallowed here, so the driver's event call never
                // receives an exception and the faulty scan is skipped.
                TraceMe.TraceException(TraceType.DEVICE, strTraceMethodName, e);
            }
            finally
            {
                TraceMe.Exit(TraceType.DEVICE, strTraceMethodName);
            }
        }


        void pDDIMO_NotifyChanged(int dwCookie, string location, string format, object value)
        {
            string strTraceMethodName = "VoyagerAdapter.pDDIMO_NotifyChanged";

            try
            {
                // A not-ready value of 0 marks the MS ready; any other value clears the flag.
                if (location.ToLower() == NDR_NRDY.ToLower())
                {
                    int val = Convert.ToInt16(value);
                    if (val == 0)
                        bMSReady = true;
                    else
                        bMSReady = false;
                }
                // The run-state value is checked twice. The pre-run state alone marks the MS
                // ready, and every other state, the run state included, clears that flag. The run
                // state alone sets bInRun, which gates scan capture.
                if (location.ToLower() == NDR_RUNSTATE.ToLower())
                {
                    int val = Convert.ToInt16(value);
                    if (val == Convert.ToInt16(ACQ_ResourceState.ACQRS_PRERUN))
                        bMSReady = true;
                    else
                        bMSReady = false;

                    if (val == Convert.ToInt16(ACQ_ResourceState.ACQRS_RUN))
                        bInRun = true;
                    else
                        bInRun = false;              
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceType.INFO, strTraceMethodName, e);
                // Unlike the scan handler, failures here are passed back to the notifying
                // component.
                throw e;
            }
        }


        void pCInstMgr_NotifyChanged(int dwCookie, string location, string format, ref object value)
        {

            try
            {

                // Maps the same two locations as pDDIMO_NotifyChanged, but onto bInstrReady, and
                // never touches bInRun.
                if (location.ToLower() == NDR_NRDY.ToLower())
                {
                    int val = Convert.ToInt16(value);
                    if (val == 0)
                        bInstrReady = true;
                    else
                        bInstrReady = false;
                }
                if (location.ToLower() == NDR_RUNSTATE.ToLower())
                {
                    int val = Convert.ToInt16(value);
                    if (val == Convert.ToInt16(ACQ_ResourceState.ACQRS_PRERUN))
                        bInstrReady = true;
                    else
                        bInstrReady = false;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Byte offsets into the scan header array; the scan handler reads from them with
        /// Buffer.BlockCopy.
        /// </summary>
        private enum SCAN_HEADER_OFFSETS
        {
            LENGTH = 0,
            SCAN_TYPE = 8,
            SPECTRUM_TYPE = 12,
            SCAN_SEGMENT_ID = 24,
            ION_OF_INTEREST = 28,
            HIGH_MASS = 32,
            LOW_MASS = 36,
            BASE_PEAK_MZ = 44,
            BASE_PEAK_INTENSTITY = 48,
            NUM_PEAKS = 60,
            RETENTION_TIME = 80,
            TIC = 88,
            POLARITY = 96,
            CE = 108,
            FRAGMENTOR = 116
        }
    };
}
