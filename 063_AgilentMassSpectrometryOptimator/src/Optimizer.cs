/*
 * Drives automated tuning of a triple-quadrupole mass spectrometer. For each optimization phase it
 * builds an acquisition method, runs it as a single sample through the instrument adapter, reads
 * the returned scans, and stores the best fragmentor voltages, precursors, product ions and
 * collision energies for each compound. Init or InitOffline must run first, because they create
 * the adapter, peak finder, configuration, status object and reports that every later call uses.
 * Optimize starts StartOptimization on a worker thread, which picks one workflow and calls the
 * DoPhase methods in order; each phase blocks while a reader thread drains the shared DataBuffer
 * into the compound's ramp arrays through the Fill methods. Reader threads report success only
 * through ThreadFinished and failure through m_Exception, which the starting method rethrows after
 * Join, while Stop and Abort set static flags that every polling loop checks.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AGTQQQSHAREDTYPESLib;
using RTCSpecificationsLib;
using Agilent.MassSpectrometry.Optimator.Shared;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.SamplePositionValidator;
using Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator;

namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
    /// <summary>
    /// Implements IOptOptimizer for the host application and IDisposable for the adapter. Most
    /// fields hold the state of the compound and phase being run, so an instance serves one
    /// optimization at a time. Several members, including the adapter, the configuration and the
    /// stop flags, are static and are therefore shared by every instance in the process.
    /// </summary>
    public class Optimizer : IOptOptimizer, IDisposable
    {
        #region Internal Declarations

        /// <summary>
        /// Subfolder names created under the run data directory when a run starts; every phase's .d
        /// data file path is built inside DataFiles, and the methods folder is created alongside
        /// it.
        /// </summary>
        internal const string DIR_DATAFILES = "DataFiles";
        internal const string DIR_METHODS = "methods";

        /// <summary>
        /// Log and output folder names, created next to the data folder; the debug files written by
        /// the read and fill methods are opened in the LogFiles folder.
        /// </summary>
        internal static string DIR_LOG = "LogFiles";
        internal static string DIR_OUTXML = "OutputXmls";

        #endregion

        /// <summary>
        /// Module key given to TraceMe in the constructor, so trace output from this class is
        /// grouped under one name.
        /// </summary>
        private const string TRACEKEY_OPTIMIZER = "Optimizer";

        // Run data containing all the information that is required to run the optimization.
        // Through the set and get methods only a subset is made visible to the user. All members
        // are made visible to Optimizer and its related classes.
        internal OptimatorRunData pOptRunData = new OptimatorRunData();
        /// <summary>
        /// Raised through OnOptimatorStatusEvent from whichever thread is running at the time: the
        /// optimization worker, a reader thread, or the adapter's engine-killed callback. Handlers
        /// that touch Windows Forms controls must marshal to the UI thread themselves.
        /// </summary>
        public event OptimatorStatusEventHandler OptimatorStatusEvent;
        /// <summary>
        /// Holds the exception a reader thread caught, or the last one StartOptimization caught;
        /// the phase methods rethrow it after Join when the success flag was not set. It starts as
        /// a plain Exception, so the field is never null.
        /// </summary>
        private System.Exception m_Exception = new System.Exception();

        // Event arguments for the optimization engine event
        public class OptimatorStatusEventArgs : EventArgs
        {
            /// <summary>
            /// Status delivered to handlers, built from the shared pOptStatus at the moment the
            /// event is raised.
            /// </summary>
            public readonly OptimatorStatus pStatus;
            public OptimatorStatusEventArgs(OptimatorStatus objStatus)
                : base()
            {
                // A new OptimatorStatus object is constructed from the argument, so the handler
                // holds a different object from pOptStatus, which the worker keeps changing for
                // later events.
                pStatus = new OptimatorStatus(objStatus);
            }
        }

        /// <summary>
        /// Signature of ThreadFinished; the reader threads create an instance of it at the end of
        /// their normal path and invoke it directly on the reader thread.
        /// </summary>
        private delegate void DelegateThreadFinished();
        public delegate void OptimatorStatusEventHandler(object sender, OptimatorStatusEventArgs args);

        /// <summary>
        /// Set by Abort and cleared at the start of Optimize and in InitOptimizer. Being static, it
        /// is shared by every instance and read by the worker and reader threads, which end the
        /// current acquisition with AbortRun when they see it.
        /// </summary>
        internal static bool bAbort;
        internal static bool bPause;
        /// <summary>
        /// Set by Stop. The worker then starts no further phases or compounds, and the reader loops
        /// end the current acquisition with StopRun.
        /// </summary>
        internal static bool bStop;
        /// <summary>
        /// True from Optimize until the finally block of StartOptimization; IsOptimizationRunning
        /// exposes it.
        /// </summary>
        internal static bool bOptimizationRunning;

        /// <summary>
        /// The single status object reused for every event. Each report overwrites only the fields
        /// it needs, so fields a given report does not set keep the values from earlier reports.
        /// </summary>
        internal OptimatorStatus pOptStatus;
        /// <summary>
        /// Application mode from Init or InitOffline; it is passed to ConfigParams.Init and decides
        /// whether the instrument mass range is copied into the run data.
        /// </summary>
        internal OPTIMIZER_APPMODE m_optimizerMode;

        /// <summary>
        /// Set only by IonBreakdownProfile and cleared in the finally block of StartOptimization;
        /// while true, the normal workflow shows the ion breakdown graph for each compound and
        /// leaves result generation to that step.
        /// </summary>
        bool bIonBreakdownProfileMode;

        /// <summary>
        /// Peak finder object created in InitOptimizer; the PI scan code calls it through the
        /// IRTCPeakFind reference below.
        /// </summary>
        AgtQQQTestPeakFinderVC7.CAgtQQQTestPeakFinVC7 pPeakFinder;
        /// <summary>
        /// Same object as pPeakFinder seen through IRTCPeakFind; FillPIScanData,
        /// FillPIScanNarrowData and FindCandidateProductIons call FindPeaksFull on it.
        /// </summary>
        private RTCSpecificationsLib.IRTCPeakFind pRTCPeakFinder;

        // Interface for raw data manipulations.
        internal static VoyagerAdapter pAdapter = null;

        //Peak finding related variables.
        private RTCSpecificationsLib.IRTCPeakList pPeakList;
        /// <summary>
        /// Peak attributes from the most recent FindPeaksFull call; each PI scan method overwrites
        /// it before reading peaks from it.
        /// </summary>
        private RTCSpecificationsLib.RTC_PFSPeakAttributes[] pInfoArray = null;

        private QQQMethodFactory pMethodFactory;
        private string m_tempDir = string.Empty;
        //All compounds in the 'multi compound tuning' workflow
        private List<CompoundInfo> m_cmpdInfoList;

        /// <summary>
        /// Candidate precursor m/z values for the compound being processed; the SIM fill methods
        /// match scan peaks against it and ReadData sizes the fragmentor ramp rows from its length.
        /// </summary>
        private float[] arrPrecIons;
        /// <summary>
        /// Count paired with arrPrecIons, set by GeneratePrecursorIons, or set to 1 where the
        /// precursor is known.
        /// </summary>
        private int numIons;

        /// <summary>
        /// Hastable to find the steps
        /// </summary>
        private Hashtable pMap;
        /// <summary>
        /// Method paths and data file paths of the latest acquisition of each phase; each DoPhase
        /// method overwrites its pair before queuing the sample, and the narrow PI scan reuses the
        /// phase 2 pair.
        /// </summary>
        private string ph1MethodName;
        private string ph2MethodName;
        private string ph3MethodName;
        private string ph1DataFileName;
        private string ph2DataFileName;
        private string ph3DataFileName;

        /// <summary>
        /// Product ion count for the compound. StartOptimization seeds it with the configured
        /// number, FindCandidateProductIons treats that as its capacity, and the PI scan reader
        /// replaces it with the number found. The MRM fill methods use it as a loop bound.
        /// </summary>
        private int numProdIons;

        /// <summary>
        /// Results of the active compound in the per-compound workflow; StartOptimization points it
        /// at pCmpdInfo.OptResults, and the phase and fill methods write through it.
        /// </summary>
        private OptimizerResults pResults;
        private OptimizerReports pReports;

        /// <summary>
        /// PI scan accumulation: arrX is the m/z axis of the scans, arrY the latest scan's
        /// abundances, arrAvg the running per-point sum that ReadData divides by numDataRecords,
        /// the count of scans that passed the signal threshold.
        /// </summary>
        private float[] arrX;
        private long[] arrY;
        private long[] arrAvg;
        private int numDataRecords;

        // NP data related variables.
        private float[] arrNarrowProductIons;
        /// <summary>
        /// Per selected product ion, the highest narrow-scan abundance seen; FillPIScanNarrowData
        /// updates it and the ion list above in place.
        /// </summary>
        private float[] arrNarrowAbund;

        /// <summary>
        /// Phase whose data the reader threads expect; each DoPhase method sets it before starting
        /// its acquisition, and the switch in ReadData and the multi-compound fill methods branch
        /// on it.
        /// </summary>
        private OPTIMATOR_PHASE activePhase;

        /// <summary>
        /// Method and compound being optimized. Many methods read these fields instead of taking
        /// parameters, so they must be set before a phase runs.
        /// </summary>
        private MethodInfo pMethodInfo;
        private CompoundInfo pCmpdInfo;

        /// <summary>
        /// Config Params
        /// </summary>
        public static ConfigParams pConfig;

        //Internal variables.
        private string reason;

        /// <summary>
        /// Reader thread objects; each phase creates a new thread and joins it before returning.
        /// </summary>
        private ThreadStart thSt = null;
        private Thread dataReaderThread = null;
        /// <summary>
        /// Worker thread started by Optimize to run StartOptimization; it is never joined, so
        /// Optimize returns while the run continues.
        /// </summary>
        private ThreadStart optThreadStart;
        private Thread optMainThread;

        private int cntFragSteps;
        private int cntCESteps;
        /// <summary>
        /// Fragmentor coarse and fine step arrays, refilled from pOptRunData by the SIM readers and
        /// fill methods for the compound being read.
        /// </summary>
        private float[] frSteps;
        private float[] frFineSteps;
        /// <summary>
        /// ceSteps holds the PI scan collision energies; ceFineSteps is indexed [product ion, step]
        /// and holds the fine collision energies of the MRM phase.
        /// </summary>
        private float[] ceSteps;
        private float[,] ceFineSteps;

        /// <summary>
        /// Buffer created anew by each Optimize call and handed to the adapter. Reader threads Read
        /// scans from it and Clear it to drop data they do not want, such as scans arriving while
        /// no acquisition is in progress.
        /// </summary>
        private DataBuffer pDB;
        /// <summary>
        /// Phase 2 output per product ion: m/z, collision energy and abundance.
        /// FindCandidateProductIons fills them, as do the known-product-ion paths, before
        /// SetPhase2Results receives them.
        /// </summary>
        private float[] maxIonList;
        private float[] maxCEList;
        private long[] maxAbund;
        private int[] maxIonIndices;
        /// <summary>
        /// Cleared before each reader thread starts and set only by ThreadFinished, so a false
        /// value after Join means the reader ended early or failed.
        /// </summary>
        private bool m_ReadDataSuccessfully;

        /// <summary>
        /// Holds the ThreadFinished delegate for the moment the reader invokes it; the readers'
        /// finally blocks clear it.
        /// </summary>
        private DelegateThreadFinished m_DelegateThreadFinished;

        #region Initialization

        /// <summary>
        /// Only registers the trace module. Init or InitOffline must run before any other member,
        /// because they create the status, configuration and adapter objects.
        /// </summary>
        public Optimizer()
        {
            TraceMe.TR_SET_MODULE(TRACEKEY_OPTIMIZER);
        }

        /// <summary>
        /// Online setup: creates and initialises the instrument adapter, listens for the
        /// acquisition engine being killed, then performs the shared setup, which includes reading
        /// the device driver files.
        /// </summary>
        public void Init(OPTIMIZER_APPMODE optimizerMode)
        {
            try
            {
                this.m_optimizerMode = optimizerMode;
                pAdapter = new VoyagerAdapter();
                pAdapter.Init();
                // Lets the optimizer report ENGINE_SHUTDOWNED through OptimatorStatusEvent when
                // the adapter raises AfterWklEngineKilled.
                pAdapter.AfterWklEngineKilled += new EventAfterWklEngineKilled(pAdapter_AfterWklEngineKilled);
                this.InitOptimizer(false);
            }
            catch (NullReferenceException ex)
            {
                // A null reference is mapped to a reason by checking which object is still
                // missing; if neither is null, reason keeps whatever it held before and is passed
                // on as it is.
                if (pAdapter == null)
                {
                    reason = "Could not create Adapter object";
                }
                else if (pPeakFinder == null)
                {
                    reason = "Could not create peakfinder object";
                }
                throw new OptimizerException(ex.Message, reason);
            }
            catch (System.Exception ex)
            {
                // Any other failure is wrapped in OptimizerException carrying the original
                // message.
                throw new OptimizerException(ex.Message);
            }
        }

        /// <summary>
        /// Runs on whichever thread the adapter raises its event from, and reuses pOptStatus,
        /// setting only the status type and the compound percentage before raising the event.
        /// </summary>
        void pAdapter_AfterWklEngineKilled()
        {
            pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.ENGINE_SHUTDOWNED;
            pOptStatus.cmpdPercentComplete = 0;
            OptimatorStatusEventArgs eventArgs = new OptimatorStatusEventArgs(pOptStatus);
            OnOptimatorStatusEvent(eventArgs);
        }

        /// <summary>
        /// Offline setup: like Init, but calls InitOffline on the adapter, does not subscribe to
        /// the engine-killed event, and skips reading the device driver files.
        /// </summary>
        public void InitOffline(OPTIMIZER_APPMODE optimizerMode)
        {
            try
            {
                this.m_optimizerMode = optimizerMode;
                pAdapter = new VoyagerAdapter();
                pAdapter.InitOffline();
                this.InitOptimizer(true);
            }
            catch (NullReferenceException ex)
            {
                if (pAdapter == null)
                {
                    reason = "Could not create Adapter object";
                }
                else if (pPeakFinder == null)
                {
                    reason = "Could not create peakfinder object";
                }
                throw new OptimizerException(ex.Message, reason);
            }
            catch (System.Exception ex)
            {
                throw new OptimizerException(ex.Message);
            }
        }

        /// <summary>
        /// Shared setup for Init and InitOffline. It needs pAdapter already created, because it
        /// reads the instrument model, the mass range and the customer home folder from it.
        /// </summary>
        private void InitOptimizer(bool offline)
        {
            try
            {
                pPeakFinder = new AgtQQQTestPeakFinderVC7.CAgtQQQTestPeakFinVC7Class();
                // The as cast yields null if the object does not implement IRTCPeakFind; the PI
                // scan code calls through this reference.
                pRTCPeakFinder = pPeakFinder as RTCSpecificationsLib.IRTCPeakFind;
                pOptRunData.DetailedReport = false;
                // Hydrogen mass used by GeneratePrecursorIons for multiply charged precursors; for
                // example a neutral mass of 1000 at charge 2 gives (1000 + 2 × 1.00794) / 2 =
                // 501.00794 in positive mode.
                pOptRunData.Hydrogen_mz = 1.00794f;
                pReports = new OptimizerReports();
                pReports.RunData = pOptRunData;
                pOptStatus = new OptimatorStatus();
                m_cmpdInfoList = new List<CompoundInfo>();
                pMethodFactory = new QQQMethodFactory();
                pConfig = new ConfigParams();
                // Configuration depends on the app mode and on the instrument model reported by
                // the adapter.
                pConfig.Init(m_optimizerMode, pAdapter.MSModel);
                SteppedRange massRange = pAdapter.InstrumentMassRange;
                // Only small-molecule mode copies the instrument mass range into MinMass and
                // MaxMass, which bound the multiply charged precursors that GeneratePrecursorIons
                // keeps.
                if (m_optimizerMode == OPTIMIZER_APPMODE.SMALL_MOLECULE)
                {
                    pOptRunData.MaxMass = massRange.high;
                    pOptRunData.MinMass = massRange.low;
                }
                // The configuration stores this as an integer; only 1 enables the rule, any other
                // value disables it.
                if (pConfig.requireProductIonGreaterThanPrecursor == 1)
                {
                    pOptRunData.RequireProductIonsGreaterThanPrecursor = true;
                }
                else
                {
                    pOptRunData.RequireProductIonsGreaterThanPrecursor = false;
                }
                pReports.PrintDetailedReport = pConfig.bPrintDetailedReport;
                // Resets the static flags and the breakdown mode, so a new instance does not
                // inherit a stop or abort left by an earlier run.
                bAbort = false;
                bPause = false;
                bStop = false;
                bIonBreakdownProfileMode = false;
                // Reads the SIM overhead time in two steps: the device driver XML under the
                // customer home names a device info file, which is then loaded from the same
                // folder and queried for its SIMOverheadTime element.
                if (!offline)
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    string deviceFile = Path.Combine(pAdapter.VoyagerCustomerHome, "instr\\default\\qqqdevicedriver.xml");
                    xmlDoc.Load(deviceFile);
                    deviceFile = xmlDoc.SelectSingleNode("//deviceInfoFile").InnerText;
                    if (!string.IsNullOrEmpty(deviceFile))
                    {
                        deviceFile = Path.Combine(pAdapter.VoyagerCustomerHome, "instr\\default\\" + deviceFile);
                    }
                    xmlDoc.Load(deviceFile);
                    string simOverheadTime = xmlDoc.SelectSingleNode("//SIMOverheadTime").InnerText;
                    // Empty text leaves the run data's SIMOverheadTime as it was; otherwise the
                    // text is parsed with Convert.ToDecimal under the current culture, so "5"
                    // becomes 5.0f.
                    if (!string.IsNullOrEmpty(simOverheadTime))
                    {
                        pOptRunData.SIMOverheadTime = (float)Convert.ToDecimal(simOverheadTime);
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Releases the step arrays and the phase 2 arrays by setting every reference to null.
        /// </summary>
        private void CleanupArrays()
        {
            frSteps = null;
            frFineSteps = null;

            ceSteps = null;
            ceFineSteps = null;

            maxIonList = null;
            maxCEList = null;
            maxAbund = null;
            maxIonIndices = null;
        }

        #endregion Initialization

        /// <summary>
        /// Returns the live run data object held in the field, so settings the caller makes through
        /// IOptRunData are the ones the next run uses.
        /// </summary>
        public IOptRunData GetOptimatorRunDataObject()
        {
            return pOptRunData;
        }

        /// <summary>
        /// Starts a run and returns at once: the flags are reset, a fresh DataBuffer is given to
        /// the adapter, and StartOptimization runs on a new thread. Results, stops and failures
        /// arrive later as status events; only failures while setting up the thread are thrown
        /// here.
        /// </summary>
        public void Optimize()
        {
            string func = "Optimizer.Optimize";
            TraceMe.Entry(1, func);

            try
            {
                bOptimizationRunning = true;
                bAbort = false;
                bStop = false;
                bPause = false;

                // A new buffer per run means scans left in the previous run's buffer are never
                // read.
                pDB = new DataBuffer();
                pDB.init();
                pAdapter.SetDataBuffer(pDB);

                optThreadStart = new ThreadStart(StartOptimization);
                optMainThread = new Thread(optThreadStart);
                optMainThread.Start();
             }
            catch (Exception ex)
            {
                // Failures while creating the buffer or the thread are traced and rethrown as
                // OptimizerException; failures during the run itself are reported by
                // StartOptimization as events.
                TraceMe.TraceException(1, func, ex);
                throw new OptimizerException(ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, func);
            }
        }

        /// <summary>
        /// Checks every method, last to first, against the configured segment limit: two SIM
        /// counts, with the second argument false and then true, and one MRM count. The first count
        /// over the limit ends the check with false and a message naming the limit, and any
        /// exception also yields false with its message. Example: with a limit of 100, a method
        /// giving 120 MRM transitions returns false.
        /// </summary>
        public bool ValidateScanSegments(out string error)
        {
            error = String.Empty;
            try
            {
                int NoSegments=0;
                MethodInfo pMInfo=null;
                for (int i = pOptRunData.Methods.Count - 1; i >= 0; i--)
                {
                    pMInfo = pOptRunData.Methods.GetMethodInfo(i);
                    pOptRunData.GetMaxSIMScanSegmentCount(ref pMInfo, false,
                                                          pOptRunData.PerformMultiCompoundMRMRun,
                                                          out NoSegments);
                    if (NoSegments > pConfig.MaxScanGegmentAllowed)
                    {
                        error = string.Format("Optimization can not proceed. There are more than {0} SIM ions in the resulting optimization method",
                                      pConfig.MaxScanGegmentAllowed);
                        return false;
                    }
                    pOptRunData.GetMaxSIMScanSegmentCount(ref pMInfo, true,
                                                          pOptRunData.PerformMultiCompoundMRMRun,
                                                          out NoSegments);
                    if (NoSegments > pConfig.MaxScanGegmentAllowed)
                    {
                        error = string.Format("Optimization can not proceed. There are more than {0} SIM ions in the resulting optimization method",
                                      pConfig.MaxScanGegmentAllowed);
                        return false;
                    }
                    pOptRunData.GetMaxMRMScanSegmentCount(ref pMInfo, 
                                                          pOptRunData.PerformMultiCompoundMRMRun,
                                                          out NoSegments);
                    if (NoSegments > pConfig.MaxScanGegmentAllowed)
                    {
                        error = string.Format("Optimization can not proceed. There are more than {0} MRM transitions in the resulting optimization method",
                                                              pConfig.MaxScanGegmentAllowed);
                        return false;
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                error = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns the static adapter shared by all instances; it is null before Init and after
        /// Dispose.
        /// </summary>
        public IOptVoyagerAdapter GetVoyagerAdapter()
        {
            return pAdapter;
        }

        /// <summary>
        /// Runs the normal workflow with the ion breakdown graph shown for every compound that
        /// completes; the flag is cleared again when StartOptimization ends.
        /// </summary>
        public void IonBreakdownProfile()
        {
            this.bIonBreakdownProfileMode = true;
            Optimize();
        }

        /// <summary>
        /// Only requests a stop: the worker and reader threads see bStop at their next poll, so the
        /// instrument run ends within about one polling interval. IsOptimizerWorklistRun, set true
        /// when StartOptimization begins, is cleared here at once.
        /// </summary>
        public void Stop()
        {
            OptimatorRunData.IsOptimizerWorklistRun = false;
            bStop = true;
        }
        public void Pause()
        {

        }
        /// <summary>
        /// Like Stop, only sets a flag; the reader loops that check it separately end the
        /// acquisition with AbortRun rather than StopRun.
        /// </summary>
        public void Abort()
        {
            bAbort = true;
        }
        public void Restart()
        {

        }

        /// <summary>
        /// These read the static pConfig, so they throw NullReferenceException until Init or
        /// InitOffline has run.
        /// </summary>
        public int MaxFragmentorSteps
        {
            get
            {
                return pConfig.maxFragmentorSteps;
            }
        }

        public int MaxCESteps
        {
            get
            {
                return pConfig.maxCESteps;
            }
        }
        int IOptOptimizer.MaxScanSegmentsAllowed
        {
            get
            {
                return pConfig.MaxScanGegmentAllowed;
            }
        }

        /// <summary>
        /// Reads the static flag, so it reflects a run started by any instance.
        /// </summary>
        public bool IsOptimizationRunning
        {
            get
            {
                return bOptimizationRunning;
            }
        }

        #region MultiCompunoud run
        /// <summary>
        /// SIM pass of the multi-compound workflow: chooses the method, prepares a fragmentor ramp
        /// for each compound with a known precursor, then runs one combined SIM acquisition. It
        /// reads activePhase to choose coarse or fine fragmentor steps, so the caller sets the
        /// phase first.
        /// </summary>
        private void StartMultiCompoundSIMRun()
        {
            int m_cmpdIndex = 0;
            CompoundInfo pCompoundInfo = null;
            // Without a chosen multi-compound method, the first active method that has compounds
            // is used; otherwise the method with MultiCompoundMethodId is used.
            if (!pOptRunData.MultiCompoundMultiMethodRun)
            {
                pMethodInfo = pOptRunData.Methods.GetActiveMethodInfo();
                while (pMethodInfo != null)
                {
                    if (pMethodInfo.Compounds.Count > 0)
                        break;
                    pMethodInfo = pOptRunData.Methods.GetNextActiveMethodInfo();
                }
                if (pMethodInfo != null)
                    pOptRunData.OptimatorMethod = pMethodInfo.Method.methodName;
            }
            else
            {
                pMethodInfo = pOptRunData.Methods.GetMethodInfo(pOptRunData.MultiCompoundMethodId);
                pOptRunData.OptimatorMethod = pMethodInfo.Method.methodName;
            }
            pMethodInfo.Compounds.ResetActiveCompoundInfo();
            m_cmpdIndex = pMethodInfo.Compounds.Count;
            // A method with no compounds ends the pass without any acquisition.
            if (m_cmpdIndex <= 0)
                return;
            for (int i = 0; i < m_cmpdIndex; i++)
            {
                pCompoundInfo = null;
                pCompoundInfo = pMethodInfo.Compounds.GetCompoundInfo(i);
                // Clears the per-ion collision energy map so the MRM fill code builds a new one
                // when it next runs.
                pCompoundInfo.OptResults.pArrMap = null;

                // Only compounds with a known precursor get a ramp here; the others keep whatever
                // arrFragRamp they had.
                if (pCompoundInfo.CompInfo.bKnownPrecursorIon)
                {
                    pCompoundInfo.OptResults.SelectedPrecursor = pCompoundInfo.CompInfo.precIon;
                    arrPrecIons = new float[1];
                    arrPrecIons[0] = pCompoundInfo.CompInfo.precIon;
                    numIons = 1;
                    pCompoundInfo.OptResults.SetPrecursorIons(arrPrecIons);
                    float[] arrSteps;
                    if (activePhase == OPTIMATOR_PHASE.MS2SIM_PHASE)
                    {
                        pOptRunData.GetFragSteps(ref pCompoundInfo, ref pMethodInfo, out frSteps);
                        arrSteps = new float[frSteps.Length];
                        frSteps.CopyTo(arrSteps, 0);
                    }
                    else
                    {
                        pOptRunData.GetFragmentorFineSteps(out frFineSteps, pCompoundInfo);
                        arrSteps = new float[frFineSteps.Length];
                        frFineSteps.CopyTo(arrSteps, 0);
                    }
                    // One row for the single known precursor and one column per step, the shape
                    // FillMultiCompoundSIMData writes into; five coarse steps, for example, give a
                    // 1 × 5 ramp.
                    pCompoundInfo.OptResults.arrFragRamp = new float[1, arrSteps.Length];
                }
            }
            // Clears the step map left by an earlier phase before the combined sweep.
            pMap = null;
            // The caller passes the pMethodInfo field itself, so the callee's parameter and the
            // field refer to the same method.
            DoPhase1ForUnknowFragmentorOptimization(ref pMethodInfo);
        }

        /// <summary>
        /// MRM pass of the multi-compound workflow: fixes each compound's fragmentor, loads known
        /// precursors and product ions into the results, and runs the combined MRM or dynamic MRM
        /// acquisition through DoPhase3Optimization.
        /// </summary>
        private void StartMultiCompoundRMRRun()
        {
            string func = "Optimizer.StartMultiCompoundRMRRun";
            TraceMe.Entry(3, func);
            try
            {
                if (!pOptRunData.MultiCompoundMultiMethodRun)
                {
                    pMethodInfo = pOptRunData.Methods.GetActiveMethodInfo();
                    while (pMethodInfo != null)
                    {
                        if (pMethodInfo.Compounds.Count > 0)
                            break;
                        pMethodInfo = pOptRunData.Methods.GetNextActiveMethodInfo();
                    }
                }
                else
                {
                    pMethodInfo = pOptRunData.Methods.GetMethodInfo(pOptRunData.MultiCompoundMethodId);
                }
                CompoundInfo pCompoundInfo = null;
                pMethodInfo.Compounds.ResetActiveCompoundInfo();
                int count = pMethodInfo.Compounds.Count;
                if (count <= 0)
                    return;
                for (int i = 0; i < count; i++)
                {
                    pCompoundInfo = null;
                    pCompoundInfo = pMethodInfo.Compounds.GetCompoundInfo(i);
                    // A compound without a known fragmentor takes the one the SIM pass selected
                    // and is then marked known, so the SIM pass must run before this one.
                    if (!pCompoundInfo.CompInfo.bKnownFragmentor)
                    {
                        pCompoundInfo.CompInfo.fragmentor = pCompoundInfo.OptResults.SelectedFragmentor;
                        pCompoundInfo.CompInfo.bKnownFragmentor = true;
                    }
                }

                pMap = null;

                for (int i = 0; i < count; i++)
                {
                    pCompoundInfo = null;
                    pCompoundInfo = pMethodInfo.Compounds.GetCompoundInfo(i);
                    pCompoundInfo.OptResults.pArrMap = null;
                    if (pCompoundInfo.CompInfo.bKnownPrecursorIon)
                    {
                        pCompoundInfo.OptResults.SelectedPrecursor = pCompoundInfo.CompInfo.precIon;
                        arrPrecIons = new float[1];
                        arrPrecIons[0] = pCompoundInfo.CompInfo.precIon;
                        numIons = 1;
                        pCompoundInfo.OptResults.SetPrecursorIons(arrPrecIons);
                    }
                    // A known fragmentor gets a 1 × 1 fragmentor ramp and becomes both the
                    // selected and the final fragmentor.
                    if (pCompoundInfo.CompInfo.bKnownFragmentor)
                    {
                        pCompoundInfo.OptResults.arrFragRamp = new float[1, 1];
                        pCompoundInfo.OptResults.SelectedFragmentor = pCompoundInfo.CompInfo.fragmentor;
                        pCompoundInfo.OptResults.FinalFragmentor = pCompoundInfo.OptResults.SelectedFragmentor;
                    }
                    // Known product ions are handed over as phase 2 results without a PI scan.
                    // Collision energies are copied only when they are known as well, otherwise
                    // they stay 0, and abundances stay 0. New arrays are allocated for every
                    // compound before being passed on.
                    if (pCompoundInfo.CompInfo.bKnownProductIons)
                    {
                        int nKnownProductIons = pCompoundInfo.CompInfo.prodIons.Count;
                        maxIonList = new float[nKnownProductIons];
                        maxCEList = new float[nKnownProductIons];
                        maxAbund = new long[nKnownProductIons];
                        for (int k = 0; k < nKnownProductIons; k++)
                        {
                            maxIonList[k] = pCompoundInfo.CompInfo.prodIons[k];
                            if (pCompoundInfo.CompInfo.bKnownCollisionEnergy)
                            {
                                maxCEList[k] = pCompoundInfo.CompInfo.collisionEnergy[k];
                            }
                        }
                        pCompoundInfo.OptResults.SetPhase2Results(maxIonList, maxCEList, maxAbund, nKnownProductIons);
                    }
                }
                // Reads the selected precursor, fragmentor and product ions from every compound's
                // results to build one combined acquisition.
                DoPhase3Optimization(false);
            }
            catch (Exception ex)
            {
                // Failures go to the console and the trace, then are rethrown to
                // StartMultiSIMMultiMRMRun.
                System.Console.WriteLine(ex.Message);
                TraceMe.TraceException(3, func, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, func);
            }
        }

        #endregion MultiComound run

        #region MultiSIMMultimethod MRM

        /// <summary>
        /// Full multi-compound workflow: merges compounds into one method, runs the SIM fragmentor
        /// pass, optionally the fine SIM pass, then the MRM pass, and finally reports each compound
        /// and the run as a whole. It raises its own STOPPED or DONE events, so StartOptimization
        /// returns straight after calling it.
        /// </summary>
        private void StartMultiSIMMultiMRMRun()
        {
            string func = "Optimizer.StartMultiSIMMultiMRMRun";
            TraceMe.Entry(1, func);
            try
            {
                int cmpdCounter = -1;
                int numCompounds = 0;
                OptimatorStatusEventArgs eventArgs = null;
                pOptRunData.Methods.ResetActiveMethodInfo();
                //get number of methods having compounds
                for (int i = pOptRunData.Methods.Count - 1; i >= 0; i--)
                {
                    // Counts methods that have compounds, not compounds; this count is the divisor
                    // for optPercentComplete below.
                    if (pOptRunData.Methods.GetMethodInfo(i).Compounds.Count > 0)
                        numCompounds++;
                }

                //collect list of compounds to optimize 
                MethodInfo runMethodInfo = null;
                CompoundInfo currCpmdInfo = null;
                // Only a multi-method run merges compounds: every compound of another active
                // method whose ID is not yet in the target method is collected, keyed by compound
                // ID, so a compound listed in several methods is taken only the first time it is
                // met.
                if (pOptRunData.MultiCompoundMultiMethodRun)
                    runMethodInfo = pOptRunData.Methods.GetMethodInfo(pOptRunData.MultiCompoundMethodId);
                m_cmpdInfoList.Clear();
                int nCount = 0;
                if (runMethodInfo != null)
                {
                    List<string> tmpcmpdList = new List<string>();
                    nCount = runMethodInfo.Compounds.Count;
                    for (int i = 0; i < nCount; i++)
                    {
                        tmpcmpdList.Add(runMethodInfo.Compounds.GetCompoundID(i));
                    }
                    pMethodInfo = pOptRunData.Methods.GetActiveMethodInfo();
                    while (pMethodInfo != null)
                    {
                        nCount = pMethodInfo.Compounds.Count;
                        if (nCount > 0)
                        {
                            for (int i = 0; i < nCount; i++)
                            {
                                currCpmdInfo = null;
                                currCpmdInfo = pMethodInfo.Compounds.GetCompoundInfo(i);
                                string strId = pMethodInfo.Compounds.GetCompoundID(i);
                                //add compounds from other methods only if they are not already present.
                                if (!tmpcmpdList.Contains(strId))
                                {
                                    m_cmpdInfoList.Add(currCpmdInfo);
                                    tmpcmpdList.Add(strId);
                                }
                            }
                        }
                        pMethodInfo = pOptRunData.Methods.GetNextActiveMethodInfo();
                    }
                }

                if (!pOptRunData.MultiCompoundMultiMethodRun)
                {
                    pMethodInfo = pOptRunData.Methods.GetActiveMethodInfo();
                    while (pMethodInfo != null)
                    {
                        if (pMethodInfo.Compounds.Count > 0)
                            break;
                        pMethodInfo = pOptRunData.Methods.GetNextActiveMethodInfo();
                    }
                    TraceMe.TraceInfo(1, func, "Multi compound Single method run");
                    if (pMethodInfo != null)
                        pOptRunData.OptimatorMethod = pMethodInfo.Method.methodName;
                    else
                        TraceMe.TraceError(2, "Optimizer.StartMultiSIMMultiMRMRun", "Method info is null");
                }
                else
                {
                    TraceMe.TraceInfo(1, func, "Multi compound Multi method run");
                    pMethodInfo = pOptRunData.Methods.GetMethodInfo(pOptRunData.MultiCompoundMethodId);
                    if (pMethodInfo != null)
                    {
                        TraceMe.TraceInfo(1, func, "Method used for optimization : " + pMethodInfo.Method.methodName);
                        pOptRunData.OptimatorMethod = pMethodInfo.Method.methodName;
                        // The collected compounds are added only when the target method is the one
                        // they were collected against, and each is retagged with the target
                        // method's ID.
                        if (runMethodInfo != null && runMethodInfo.Method.methodID == pMethodInfo.Method.methodID)
                        {
                            for (int i = 0; i < m_cmpdInfoList.Count; i++)
                            {
                                if (!pMethodInfo.Compounds.Contains(m_cmpdInfoList[i]))
                                {
                                    pMethodInfo.Compounds.Add(m_cmpdInfoList[i]);
                                    m_cmpdInfoList[i].CompInfo.projectMethodID = pMethodInfo.Method.methodID;
                                    TraceMe.TraceInfo(1,
                                        func,
                                        "Method : " + pMethodInfo.Method.methodName + " is added to compound : " + m_cmpdInfoList[i].CompInfo.name);
                                }


                            }
                        }
                    }
                    else
                        TraceMe.TraceError(2, "Optimizer.StartMultiSIMMultiMRMRun", "Method info is null");

                }
                // Taken after the merge, so the count includes the compounds just added; it sizes
                // the reporting loop below.
                nCount = pMethodInfo.Compounds.Count;

                //stop the optimization if the stop checkbox checked
                if (bStop || bAbort)
                {
                    TraceMe.TraceInfo(1, func, "Optimization stopped by user");
                    pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.STOPPED;
                    pOptStatus.ErrorText = String.Empty;
                    eventArgs = new OptimatorStatusEventArgs(pOptStatus);
                    OnOptimatorStatusEvent(eventArgs);
                    return;
                }

                cmpdCounter++;
                pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.PROGRESS_UPDATE;
                pOptStatus.cmpdPercentComplete = 20;
                // cmpdCounter is 0 here, so optPercentComplete stays 0 while cmpdPercentComplete
                // moves through 20, 50 and 80 as the passes finish.
                pOptStatus.optPercentComplete = cmpdCounter * 100 / numCompounds;
                pOptStatus.activeCompoundID = "";
                pOptStatus.activeMethodID = "";
                pOptStatus.precursorIon = 0;
                eventArgs = new OptimatorStatusEventArgs(pOptStatus);
                OnOptimatorStatusEvent(eventArgs);

                // The phase must be set before StartMultiCompoundSIMRun, which picks coarse or
                // fine steps from it, and before the reader thread, which branches on it.
                activePhase = OPTIMATOR_PHASE.MS2SIM_PHASE;
                // I. SIM optimization
                // Phase 1 for MultiCompound optimization.
                StartMultiCompoundSIMRun();
                pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.PROGRESS_UPDATE;
                pOptStatus.cmpdPercentComplete = 50;
                pOptStatus.optPercentComplete = cmpdCounter * 100 / numCompounds;
                pOptStatus.activeCompoundID = "";
                pOptStatus.activeMethodID = "";
                pOptStatus.precursorIon = 0;
                eventArgs = new OptimatorStatusEventArgs(pOptStatus);
                OnOptimatorStatusEvent(eventArgs);

                if (pOptRunData.EnableFineFragOptimization)
                {
                    activePhase = OPTIMATOR_PHASE.MS2SIM_FINE_PHASE;

                    // Phase 1 fine for MultiCompound optimization.
                    StartMultiCompoundSIMRun();
                    pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.PROGRESS_UPDATE;
                    pOptStatus.cmpdPercentComplete = 80;
                    pOptStatus.optPercentComplete = cmpdCounter * 100 / numCompounds;
                    pOptStatus.activeCompoundID = "";
                    pOptStatus.activeMethodID = "";
                    pOptStatus.precursorIon = 0;
                    eventArgs = new OptimatorStatusEventArgs(pOptStatus);
                    OnOptimatorStatusEvent(eventArgs);
                }

                // Checked between acquisitions, so a stop ends the workflow with a STOPPED event
                // before the next pass starts.
                if (bStop || bAbort)
                {
                    TraceMe.TraceInfo(1, func, "Optimization stopped by user");
                    pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.STOPPED;
                    pOptStatus.ErrorText = String.Empty;
                    eventArgs = new OptimatorStatusEventArgs(pOptStatus);
                    OnOptimatorStatusEvent(eventArgs);
                    return;
                }
                // Setting this flag steers DoPhase3Optimization, ReadData and the MRM fill code
                // onto their multi-compound paths.
                pOptRunData.PerformMultiCompoundMRMRun = true;
                StartMultiCompoundRMRRun();

                if (bStop || bAbort)
                {
                    TraceMe.TraceInfo(1, func, "Optimization stopped by user");
                    pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.STOPPED;
                    pOptStatus.ErrorText = String.Empty;
                    eventArgs = new OptimatorStatusEventArgs(pOptStatus);
                    OnOptimatorStatusEvent(eventArgs);
                    return;
                }
                string[] arrResults = new string[nCount];

                float[,] pCeRampNormalized = null;
                float[,] pIonsAndCe = null;
                string strxmlresult = string.Empty;
                for (int i_cmpdIndex = 0; i_cmpdIndex < nCount; i_cmpdIndex++)
                {
                    currCpmdInfo = null;
                    currCpmdInfo = pMethodInfo.Compounds.GetCompoundInfo(i_cmpdIndex);

                    // activePhase still holds the last MRM phase here, so every CSV is written for
                    // that phase.
                    currCpmdInfo.OptResults.SaveResultsToCSV(currCpmdInfo.OptResults.arrPrecursorIons, activePhase, 
                        pOptRunData.arrFragmentorSteps,
                        pOptRunData.arrFragmentorFineSteps);

                    arrResults[i_cmpdIndex] = currCpmdInfo.OptResults.GenerateResultsForCurrentCompound();

                    currCpmdInfo.OptResults.GetResults(out strxmlresult, out pCeRampNormalized, out pIonsAndCe);
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.LoadXml(strxmlresult);
                    // A result document whose root has no children means no ion was optimized for
                    // that compound; the whole run then fails instead of reporting partial
                    // results.
                    if (xmldoc.FirstChild.ChildNodes.Count <= 0)
                    {
                        TraceMe.TraceError(1, func, "Result is empty");
                        throw new OptimizerException("Results are empty, could not obtain optimized ions for multi-compound run.");
                    }
                    pReports.AddCompoundResults(currCpmdInfo, strxmlresult,
                                                   pCeRampNormalized, pIonsAndCe);
                    pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.RESULTS_READY;
                    pOptStatus.cmpdPercentComplete = 100;
                    pOptStatus.activeCompoundID = currCpmdInfo.CompInfo.cmpdID;
                    pOptStatus.activeMethodID = pMethodInfo.Method.methodID;
                    pOptStatus.precursorIon = currCpmdInfo.CompInfo.precIon;
                    eventArgs = new OptimatorStatusEventArgs(pOptStatus);
                    OnOptimatorStatusEvent(eventArgs);
                }


                // On a normal end the instrument is optionally put into standby, the report is
                // generated and its path stored, then DONE is raised; in an interactive run a
                // message box then blocks the worker until it is dismissed.
                if (!bStop && !bAbort)
                {
                    if (pOptRunData.GoIntoStandbyModeAfterOptimization)
                    {
                        pAdapter.PutInstumentoIntoStandByMode();
                    }
                    pOptRunData.strReportPath = pReports.GenerateReport();
                    //report generation done, put the result for raising done event.
                    pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.DONE;
                    pOptStatus.cmpdPercentComplete = 100;
                    pOptStatus.optPercentComplete = 100;
                    TraceMe.TraceInfo(1, func, "Raising DONE status event");
                    eventArgs = new OptimatorStatusEventArgs(pOptStatus);
                    OnOptimatorStatusEvent(eventArgs);
                    if (pConfig.interactiveRun == 1)
                    {
                        MessageBox.Show("Done");
                    }
                }
                else
                {
                    pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.STOPPED;
                    eventArgs = new OptimatorStatusEventArgs(pOptStatus);
                    OnOptimatorStatusEvent(eventArgs);
                }
            }
            catch (Exception ex)
            {
                // Standby is applied on failure too, and the exception is rethrown so
                // StartOptimization reports it as an ERROR status.
                if (pOptRunData.GoIntoStandbyModeAfterOptimization)
                {
                    pAdapter.PutInstumentoIntoStandByMode();
                }
                TraceMe.TraceException(1, func, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, func);
            }
        }

        #endregion Multisim MultiMethod MRM

        #region SIM Optimization

        /// <summary>
        /// Main optimization
        /// </summary>
        private void StartOptimization()
        {
            // Worker-thread body started by Optimize. It announces BEGIN, creates the run folders,
            // prepares every compound, then runs exactly one workflow: multi-SIM plus multi-MRM,
            // multi-compound MRM, multi-charged, or the normal per-compound sequence of phases.
            // Every exception ends in the catch below and is reported as an ERROR event, or as
            // STOPPED when a stop or abort was requested, so no exception leaves the thread.
            string func = "Optimizer.StartOptimization";
            TraceMe.Entry(1, func);
            try
            {
                // Stop clears this flag again.
                OptimatorRunData.IsOptimizerWorklistRun = true;
                int cmpdCounter = -1;
                int numCompounds = 0;

                bOptimizationRunning = true;
                pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.BEGIN;
                pOptStatus.ErrorText = String.Empty;
                pOptStatus.cmpdPercentComplete = 0;
                pOptStatus.optPercentComplete = 0;
                // The multi-SIM multi-MRM workflow runs only when the multi-compound MRM flag is
                // set as well.
                pOptRunData.PerformMultiSIMMultiMRMRun = (pOptRunData.PerformMultiSIMMultiMRMRun) && (pOptRunData.PerformMultiCompoundMRMRun);
                OptimatorStatusEventArgs eventArgs = new OptimatorStatusEventArgs(pOptStatus);
                OnOptimatorStatusEvent(eventArgs);

                // Every data file, log and output XML of the run goes under this directory, and
                // each compound's results receive the same path below.
                pOptRunData.OptimatorRunDataDirectory = this.m_tempDir;
                Directory.CreateDirectory(pOptRunData.OptimatorRunDataDirectory);
                Directory.CreateDirectory(Path.Combine(pOptRunData.OptimatorRunDataDirectory, DIR_METHODS));
                Directory.CreateDirectory(Path.Combine(pOptRunData.OptimatorRunDataDirectory, DIR_LOG));
                Directory.CreateDirectory(Path.Combine(pOptRunData.OptimatorRunDataDirectory, DIR_OUTXML));
                Directory.CreateDirectory(Path.Combine(pOptRunData.OptimatorRunDataDirectory, DIR_DATAFILES));

                // The report object is pointed at the run directory before Init is called on it.
                pReports.ReportsParentDirectory = pOptRunData.OptimatorRunDataDirectory;
                pReports.Init();


                pOptRunData.Methods.ResetActiveMethodInfo();
                numCompounds = 0;
                cmpdCounter = 0;
                MethodInfo currMethodInfo = null;
                CompoundInfo currCmpdInfo = null;
                // Fragmentor values are read from each method's tune file only for the instrument
                // model tested here.
                bool ismodel6490 = pAdapter.MSModel.Contains("6490");
                bool hasTuneFile = false;
                float tuneFileFragLowUnit = 0.0F;
                float tuneFileFragHighUnit = 0.0F;
                string tunefilePath=string.Empty;
                string tunefileFragunit = string.Empty;
                //get count of all compounds for progress update
                for (int i_method = pOptRunData.Methods.Count - 1; i_method >= 0; i_method--)
                {
                    // Every method and compound is walked, last to first, to count compounds for
                    // progress and to copy the run-wide fine-optimization settings into each
                    // compound's results.
                    currMethodInfo = pOptRunData.Methods.GetMethodInfo(i_method);
                    hasTuneFile = false;
                    if (ismodel6490)
                    {
                        tunefilePath = pAdapter.GetTuneFilePath(currMethodInfo.Method.methodName);
                        hasTuneFile = pAdapter.ReadFragmentorsFromTuneFile(tunefilePath, out tuneFileFragLowUnit,
                                                                            out tuneFileFragHighUnit,
                                                                            out tunefileFragunit);
                    }
                    for (int i_cmpd = currMethodInfo.Compounds.Count - 1; i_cmpd >= 0; i_cmpd--)
                    {
                        currCmpdInfo = currMethodInfo.Compounds.GetCompoundInfo(i_cmpd);
                        // Copy the run directory path to the results of each compound
                        currCmpdInfo.OptResults.OptimatorRunDataDirectory = pOptRunData.OptimatorRunDataDirectory;
                        // When the tune file supplied fragmentors, the precursor and fragmentor
                        // are fixed before any acquisition. GeneratePrecursorIons reads pCmpdInfo,
                        // hence the assignment, and also sets the run data's
                        // MultiChargeOptimization flag as a side effect.
                        if (hasTuneFile)
                        {
                            pCmpdInfo = currCmpdInfo;
                            float[] arrprecIons=null;
                            float[] mzArray=null;
                            
                            int n=0;
                            int cntSelectedPrecursor = -1;
                            GeneratePrecursorIons(out n, out arrprecIons);
                            mzArray = new float[n];
                            for (int cnt = mzArray.Length - 1; cnt >= 0; cnt--)
                            {
                                // No measured abundances exist yet, so every candidate gets the
                                // same value, the minimum precursor abundance plus the product ion
                                // threshold.
                                mzArray[cnt] = pOptRunData.MinimumPrecursorAbundance + pConfig.productIonAbundThreshold;
                            }
                            // Most-abundant selection is switched off for this call only and
                            // restored afterwards, also when the call throws, because its
                            // exceptions are swallowed.
                            bool UseMostAbundantPrecursorIon = pOptRunData.UseMostAbundantPrecursorIon;
                            try
                            {
                                pOptRunData.UseMostAbundantPrecursorIon = false;
                                pOptRunData.ApplyPrecursorSelectionRules(arrprecIons, mzArray, out cntSelectedPrecursor);
                            }
                            catch (Exception)
                            {
                            }
                            pOptRunData.UseMostAbundantPrecursorIon = UseMostAbundantPrecursorIon;
                            // A negative index means no candidate was selected, and precIon keeps
                            // its earlier value.
                            if(cntSelectedPrecursor >=0)
                                currCmpdInfo.CompInfo.precIon = arrprecIons[cntSelectedPrecursor];
                            // Polarity is compared case-insensitively with the enum names:
                            // positive methods take the tune file's low-unit fragmentor, negative
                            // ones the high-unit value, and other polarities leave the fragmentor
                            // as it was.
                            if (String.Compare(currMethodInfo.Method.polarity, IonPolarity.Positive.ToString(), true) == 0)
                            {
                                currCmpdInfo.CompInfo.bKnownFragmentor = true;
                                currCmpdInfo.CompInfo.fragmentor = tuneFileFragLowUnit;
                            }
                            else if (String.Compare(currMethodInfo.Method.polarity, IonPolarity.Negative.ToString(), true) == 0)
                            {
                                currCmpdInfo.CompInfo.bKnownFragmentor = true;
                                currCmpdInfo.CompInfo.fragmentor = tuneFileFragHighUnit;
                            }

                        }
                        currCmpdInfo.OptResults.EnableFineFragOptimization = pOptRunData.EnableFineFragOptimization;
                        currCmpdInfo.OptResults.EnableFineCEOptimization = pOptRunData.EnableFineCEOptimization;
                        numCompounds++;
                    }
                }
                // In multi-compound MRM runs the progress divisor becomes the method count,
                // because results are reported per method.
                if (pOptRunData.PerformMultiCompoundMRMRun)
                {
                    numCompounds = pOptRunData.Methods.Count;
                }
                // Profile-mode narrow scans are turned off for multi-compound runs; the flag is a
                // static setting of Utilities.
                if (pOptRunData.PerformMultiCompoundMRMRun)//multicompound run
                    Utilities.DO_PROFILE = false;
                //Begin optimization
                if (pOptRunData.PerformMultiSIMMultiMRMRun)
                {
                    // This workflow raises its own final event; the finally block below still runs
                    // after the return.
                    StartMultiSIMMultiMRMRun();
                    return;
                }
                else if (pOptRunData.PerformMultiCompoundMRMRun)
                {
                    TraceMe.TraceInfo(1, func, "Performing Multi compound optimization");


                    MethodInfo tempMethodInfo = null;
                    // Same merge as in StartMultiSIMMultiMRMRun: compounds of other active methods
                    // are collected once each, by compound ID, and later added to the chosen
                    // method.
                    if (pOptRunData.MultiCompoundMultiMethodRun)
                        tempMethodInfo = pOptRunData.Methods.GetMethodInfo(pOptRunData.MultiCompoundMethodId);
                    m_cmpdInfoList.Clear();
                    Int32 n = 0;
                    if (tempMethodInfo != null)
                    {
                        List<string> tempidlist = new List<string>();
                        n = tempMethodInfo.Compounds.Count;
                        for (int i = 0; i < n; i++)
                        {
                            tempidlist.Add(tempMethodInfo.Compounds.GetCompoundID(i));
                        }
                        pMethodInfo = pOptRunData.Methods.GetActiveMethodInfo();
                        while (pMethodInfo != null)
                        {
                            n = pMethodInfo.Compounds.Count;
                            if (n > 0)
                            {
                                for (int i = 0; i < n; i++)
                                {
                                    currCmpdInfo = null;
                                    currCmpdInfo = pMethodInfo.Compounds.GetCompoundInfo(i);
                                    string strId = pMethodInfo.Compounds.GetCompoundID(i);
                                    if (!tempidlist.Contains(strId))
                                    {
                                        m_cmpdInfoList.Add(currCmpdInfo);
                                        tempidlist.Add(strId);
                                        TraceMe.TraceInfo(3, func, "Compound Name : " + currCmpdInfo.CompInfo.name + " , Compound Id : " + currCmpdInfo.CompInfo.cmpdID);
                                    }
                                }
                            }
                            pMethodInfo = pOptRunData.Methods.GetNextActiveMethodInfo();
                        }
                    }
                    // The counter becomes 1 before the first report, so with two methods the
                    // progress update below shows 50 percent.
                    cmpdCounter++;
                    if (tempMethodInfo == null)
                    {
                        TraceMe.TraceInfo(1, func, "Multi compound Single method run");
                        pMethodInfo = pOptRunData.Methods.GetActiveMethodInfo();
                        while (pMethodInfo != null)
                        {
                            if (pMethodInfo.Compounds.Count > 0)
                                break;
                            pMethodInfo = pOptRunData.Methods.GetNextActiveMethodInfo();
                        }
                        if (pMethodInfo != null)
                        {
                            pOptRunData.OptimatorMethod = pMethodInfo.Method.methodName;
                            TraceMe.TraceInfo(1, func, "Method used for optimization : " + pMethodInfo.Method.methodName);
                            TraceMe.TraceInfo(1, func, "No of compounds : " + pMethodInfo.Compounds.Count.ToString());
                        }
                        else
                            TraceMe.TraceError(2, func, "Method info is null");
                    }
                    else
                    {
                        pMethodInfo = pOptRunData.Methods.GetMethodInfo(pOptRunData.MultiCompoundMethodId);
                        TraceMe.TraceInfo(1, func, "Multi compound Multi method run");
                        if (pMethodInfo != null)
                        {
                            TraceMe.TraceInfo(1, func, "Method used for optimization : " + pMethodInfo.Method.methodName);
                            pOptRunData.OptimatorMethod = pMethodInfo.Method.methodName;
                            if (tempMethodInfo != null && tempMethodInfo.Method.methodID == pMethodInfo.Method.methodID)
                            {
                                for (int i = 0; i < m_cmpdInfoList.Count; i++)
                                {
                                    if (!pMethodInfo.Compounds.Contains(m_cmpdInfoList[i]))
                                    {
                                        pMethodInfo.Compounds.Add(m_cmpdInfoList[i]);
                                        m_cmpdInfoList[i].CompInfo.projectMethodID = pMethodInfo.Method.methodID;
                                        TraceMe.TraceInfo(1, func,
                                            "Method : " + pMethodInfo.Method.methodName + " is added to compound : " + m_cmpdInfoList[i].CompInfo.name);
                                    }


                                }
                            }
                        }
                        else
                            TraceMe.TraceError(2, func, "Method info is null");

                    }
                    // Every compound's results are loaded from what is already known, because this
                    // workflow runs no SIM or PI scan phase: a known precursor, a known fragmentor
                    // with a 1 × 1 ramp, and known product ions with collision energies only where
                    // those are known.
                    pMethodInfo.Compounds.ResetActiveCompoundInfo();
                    n = pMethodInfo.Compounds.Count;
                    if (n > 0)
                    {
                        for (int i = 0; i < n; i++)
                        {
                            currCmpdInfo = null;
                            currCmpdInfo = pMethodInfo.Compounds.GetCompoundInfo(i);
                            currCmpdInfo.OptResults.pArrMap = null;
                            if (currCmpdInfo.CompInfo.bKnownPrecursorIon)
                            {
                                currCmpdInfo.OptResults.SelectedPrecursor = currCmpdInfo.CompInfo.precIon;
                                arrPrecIons = new float[1];
                                arrPrecIons[0] = currCmpdInfo.CompInfo.precIon;
                                numIons = 1;
                                currCmpdInfo.OptResults.SetPrecursorIons(arrPrecIons);
                            }
                            if (currCmpdInfo.CompInfo.bKnownFragmentor)
                            {
                                currCmpdInfo.OptResults.arrFragRamp = new float[1, 1];
                                currCmpdInfo.OptResults.SelectedFragmentor = currCmpdInfo.CompInfo.fragmentor;
                                currCmpdInfo.OptResults.FinalFragmentor = currCmpdInfo.OptResults.SelectedFragmentor;
                            }
                            if (currCmpdInfo.CompInfo.bKnownProductIons)
                            {
                                int nKnownProductIons = currCmpdInfo.CompInfo.prodIons.Count;
                                maxIonList = new float[nKnownProductIons];
                                maxCEList = new float[nKnownProductIons];
                                maxAbund = new long[nKnownProductIons];
                                for (int k = 0; k < nKnownProductIons; k++)
                                {
                                    maxIonList[k] = currCmpdInfo.CompInfo.prodIons[k];
                                    if (currCmpdInfo.CompInfo.bKnownCollisionEnergy)
                                    {
                                        maxCEList[k] = currCmpdInfo.CompInfo.collisionEnergy[k];
                                    }
                                }
                                currCmpdInfo.OptResults.SetPhase2Results(maxIonList, maxCEList, maxAbund, nKnownProductIons);
                            }
                        }
                    }
                    pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.PROGRESS_UPDATE;
                    pOptStatus.ErrorText = String.Empty;
                    pOptStatus.cmpdPercentComplete = 30;
                    pOptStatus.optPercentComplete = (cmpdCounter * 100) / numCompounds;
                    eventArgs = new OptimatorStatusEventArgs(pOptStatus);
                    OnOptimatorStatusEvent(eventArgs);
                    pMap = null;
                    // One combined acquisition covers every compound of the method.
                    DoPhase3Optimization(false);
                    if (!bStop && !bAbort)
                    {

                        string[] arrResults = new string[n];

                        // The first loop writes each compound's CSV and generates its results; the
                        // second, run over the count read again afterwards, loads each result XML
                        // and adds it to the report, failing the run if any compound's result is
                        // empty.
                        for (int i_Cmpd = 0; i_Cmpd < n; i_Cmpd++)
                        {
                            currCmpdInfo = null;
                            currCmpdInfo = pMethodInfo.Compounds.GetCompoundInfo(i_Cmpd);
                            
                            currCmpdInfo.OptResults.SaveResultsToCSV(currCmpdInfo.OptResults.arrPrecursorIons, activePhase, 
                                pOptRunData.arrFragmentorSteps,
                                pOptRunData.arrFragmentorFineSteps);

                            arrResults[i_Cmpd] = currCmpdInfo.OptResults.GenerateResultsForCurrentCompound();
                        }

                        n = pMethodInfo.Compounds.Count;

                        CompoundInfo pCurrCmpdInfo = null;
                        float[,] pCeRampNormalized = null;
                        float[,] pIonsAndCe = null;
                        string strxmlresult = string.Empty;
                        for (int i_Cmpd = 0; i_Cmpd < n; i_Cmpd++)
                        {
                            pCurrCmpdInfo = null;
                            pCurrCmpdInfo = pMethodInfo.Compounds.GetCompoundInfo(i_Cmpd);
                            pCurrCmpdInfo.OptResults.GetResults(out strxmlresult, out pCeRampNormalized, out pIonsAndCe);
                            XmlDocument xmldoc = new XmlDocument();
                            xmldoc.LoadXml(strxmlresult);
                            if (xmldoc.FirstChild.ChildNodes.Count <= 0)
                            {
                                TraceMe.TraceError(1, func, "Result is empty");
                                throw new OptimizerException("Results are empty, could not obtain optimized ions for multi-compound run.");
                            }
                            pReports.AddCompoundResults(pCurrCmpdInfo, strxmlresult,
                                                           pCeRampNormalized, pIonsAndCe);
                        }
                        //set the results of current method
                        pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.RESULTS_READY;
                        pOptStatus.ErrorText = String.Empty;
                        pOptStatus.cmpdPercentComplete = 100;
                        pOptStatus.optPercentComplete = (cmpdCounter * 100) / numCompounds;
                        pOptStatus.activeCompoundID = "";
                        string s = pMethodInfo.Method.methodID;
                        pOptStatus.activeMethodID = s;
                        // -1 marks that the event carries a method-level result rather than one
                        // precursor.
                        pOptStatus.precursorIon = -1;
                        eventArgs = new OptimatorStatusEventArgs(pOptStatus);
                        OnOptimatorStatusEvent(eventArgs);
                        cmpdCounter++;
                    }
                }
                //process all methods and perform multicharged optimization
                else if (pOptRunData.PerformMultiChargedOptimization)
                {
                    // Multi-charged workflow: each active method is processed in turn, compounds
                    // with the same name are grouped, and each group gets one MRM acquisition
                    // covering all its charge states.
                    int nCompounds = 0;
                    TraceMe.TraceInfo(1, func, "Performing Multi charged optimization");
                    pMethodInfo = pOptRunData.Methods.GetActiveMethodInfo();
                    while (pMethodInfo != null)
                    {
                        //stop the optimization process if the stop checkbox is checked
                        if (bStop || bAbort)
                            break;
                        pMethodInfo = pOptRunData.Methods.GetActiveMethodInfo();
                        pOptRunData.OptimatorMethod = pMethodInfo.Method.methodName;
                        pMethodInfo.Compounds.ResetActiveCompoundInfo();
                        nCompounds = pMethodInfo.Compounds.Count;
                        // Same loading of known precursors, fragmentors and product ions as in the
                        // multi-compound branch.
                        for (int i = 0; i < nCompounds; i++)
                        {
                            currCmpdInfo = null;
                            currCmpdInfo = pMethodInfo.Compounds.GetCompoundInfo(i);
                            currCmpdInfo.OptResults.pArrMap = null;
                            if (currCmpdInfo.CompInfo.bKnownPrecursorIon)
                            {
                                currCmpdInfo.OptResults.SelectedPrecursor = currCmpdInfo.CompInfo.precIon;
                                arrPrecIons = new float[1];
                                arrPrecIons[0] = currCmpdInfo.CompInfo.precIon;
                                numIons = 1;
                                currCmpdInfo.OptResults.SetPrecursorIons(arrPrecIons);
                            }
                            if (currCmpdInfo.CompInfo.bKnownFragmentor)
                            {
                                currCmpdInfo.OptResults.arrFragRamp = new float[1, 1];
                                currCmpdInfo.OptResults.SelectedFragmentor = currCmpdInfo.CompInfo.fragmentor;
                                currCmpdInfo.OptResults.FinalFragmentor = currCmpdInfo.OptResults.SelectedFragmentor;
                            }
                            if (currCmpdInfo.CompInfo.bKnownProductIons)
                            {
                                int nKnownProductIons = currCmpdInfo.CompInfo.prodIons.Count;
                                maxIonList = new float[nKnownProductIons];
                                maxCEList = new float[nKnownProductIons];
                                maxAbund = new long[nKnownProductIons];
                                for (int k = 0; k < nKnownProductIons; k++)
                                {
                                    maxIonList[k] = currCmpdInfo.CompInfo.prodIons[k];
                                    if (currCmpdInfo.CompInfo.bKnownCollisionEnergy)
                                    {
                                        maxCEList[k] = currCmpdInfo.CompInfo.collisionEnergy[k];
                                    }
                                }
                                currCmpdInfo.OptResults.SetPhase2Results(maxIonList, maxCEList, maxAbund, nKnownProductIons);
                            }
                        }

                        // Groups adjacent compounds that share a name; a null from
                        // GetCompoundInfo(i + 1) is treated as the end of the list. For names A,
                        // A, B the groups are [A, A] and [B]; the same name appearing again after
                        // a different one starts a new group.
                        List<List<CompoundInfo>> cmpoundsToOptimize = new List<List<CompoundInfo>>();
                        List<CompoundInfo> sameIonsDiffCharge = new List<CompoundInfo>();
                        for (int i = 0; i < nCompounds; i++)
                        {
                            currCmpdInfo = pMethodInfo.Compounds.GetCompoundInfo(i);
                            CompoundInfo tmpInfo = pMethodInfo.Compounds.GetCompoundInfo(i + 1);
                            sameIonsDiffCharge.Add(currCmpdInfo);
                            if (tmpInfo == null || currCmpdInfo.CompInfo.name != tmpInfo.CompInfo.name)
                            {
                                cmpoundsToOptimize.Add(sameIonsDiffCharge);
                                sameIonsDiffCharge = new List<CompoundInfo>();
                            }
                        }
                        for (int nToOpt = 0; nToOpt < cmpoundsToOptimize.Count; nToOpt++)
                        {
                            pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.PROGRESS_UPDATE;
                            pOptStatus.ErrorText = String.Empty;
                            pOptStatus.cmpdPercentComplete = 30;
                            pOptStatus.optPercentComplete = (cmpdCounter * 100) / numCompounds;
                            eventArgs = new OptimatorStatusEventArgs(pOptStatus);
                            OnOptimatorStatusEvent(eventArgs);
                            // One MRM acquisition per group; it throws instead of returning false,
                            // so a failure ends the whole run.
                            DoPhase3MultiChargedOptimization(pMethodInfo, cmpoundsToOptimize[nToOpt]);
                            string[] arrResults = new string[nCompounds];
                            for (int i_Cmpd = 0; i_Cmpd < cmpoundsToOptimize[nToOpt].Count; i_Cmpd++)
                            {
                                // The counter advances before the report, so each compound's
                                // RESULTS_READY event already counts that compound.
                                cmpdCounter++;
                                currCmpdInfo = null;
                                currCmpdInfo = cmpoundsToOptimize[nToOpt][i_Cmpd];
                                pOptRunData.PrepareStructuresForNextCompound();
                                float[] frFineSteps;
                                pOptRunData.GetFragmentorFineSteps(out frFineSteps, currCmpdInfo);
                                currCmpdInfo.OptResults.SaveResultsToCSV(currCmpdInfo.OptResults.arrPrecursorIons, activePhase, 
                                    pOptRunData.arrFragmentorSteps,
                                    pOptRunData.arrFragmentorFineSteps);

                                arrResults[i_Cmpd] = currCmpdInfo.OptResults.GenerateResultsForCurrentCompound();
                                pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.RESULTS_READY;
                                pOptStatus.ErrorText = String.Empty;
                                pOptStatus.cmpdPercentComplete = 100;
                                pOptStatus.optPercentComplete = (cmpdCounter * 100) / numCompounds;
                                pOptStatus.activeCompoundID = currCmpdInfo.CompInfo.cmpdID;
                                string s = pMethodInfo.Method.methodID;
                                pOptStatus.activeMethodID = s;
                                pOptStatus.precursorIon = currCmpdInfo.CompInfo.precIon;
                                eventArgs = new OptimatorStatusEventArgs(pOptStatus);
                                OnOptimatorStatusEvent(eventArgs);
                            }
                        }
                        // After every group, each compound of the method is loaded from its result
                        // XML into the report, and an empty result fails the run.
                        nCompounds = pMethodInfo.Compounds.Count;

                        CompoundInfo pCurrCmpdInfo = null;
                        float[,] pCeRampNormalized = null;
                        float[,] pIonsAndCe = null;
                        string strxmlresult = string.Empty;
                        for (int i_Cmpd = 0; i_Cmpd < nCompounds; i_Cmpd++)
                        {
                            pCurrCmpdInfo = null;
                            pCurrCmpdInfo = pMethodInfo.Compounds.GetCompoundInfo(i_Cmpd);
                            pCurrCmpdInfo.OptResults.GetResults(out strxmlresult, out pCeRampNormalized, out pIonsAndCe);
                            XmlDocument xmldoc = new XmlDocument();
                            xmldoc.LoadXml(strxmlresult);
                            if (xmldoc.FirstChild.ChildNodes.Count <= 0)
                            {
                                TraceMe.TraceError(1, func, "Result is empty");
                                throw new OptimizerException("Results are empty, could not obtain optimized ions for multi-charged optimization.");
                            }
                            pReports.AddCompoundResults(pCurrCmpdInfo, strxmlresult,
                                                           pCeRampNormalized, pIonsAndCe);
                        }
                        pMethodInfo = pOptRunData.Methods.GetNextActiveMethodInfo();
                    }
                }
                else
                {
                    // Normal workflow: for each active method and each of its compounds in order,
                    // the phases run one after another, each skipped once a stop is requested or
                    // the compound is flagged: fragmentor sweep, optional fine sweep, PI scan or
                    // known product ions, optional fine collision energy MRM, optional narrow PI
                    // scan, the optional ion breakdown graph, then the final results.
                    TraceMe.TraceInfo(1, func, "Performing normal optimization");
                    string strxmlresult;
                    float[,] pCeRampNormalized;
                    float[,] pIonsAndCe;
                    pOptRunData.Methods.ResetActiveMethodInfo();
                    pMethodInfo = pOptRunData.Methods.GetActiveMethodInfo();
                    while (pMethodInfo != null)
                    {
                        //stop the optimization process if the stop checkbox is checked
                        if (bStop || bAbort)
                            break;
                        pOptRunData.OptimatorMethod = pMethodInfo.Method.methodName;
                        pMethodInfo.Compounds.ResetActiveCompoundInfo();
                        pCmpdInfo = pMethodInfo.Compounds.GetActiveCompoundInfo();
                        while (pCmpdInfo != null)
                        {
                            //stop the optimization process if the stop checkbox is checked
                            if (bStop || bAbort)
                                break;
                            // Per-compound run data is reset before the compound's status is
                            // announced.
                            pOptRunData.PrepareStructuresForNextCompound();
                            pCmpdInfo = pMethodInfo.Compounds.GetActiveCompoundInfo();
                            // pResults aliases the compound's results for the phase and fill
                            // methods.
                            pResults = pCmpdInfo.OptResults;
                            pOptStatus.activeCompoundName = pCmpdInfo.CompInfo.name;
                            pOptStatus.activeCompoundID = pCmpdInfo.CompInfo.cmpdID;


                            pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.NEW_COMPOUND_BEGIN;
                            pOptStatus.activeCompoundID = pCmpdInfo.CompInfo.cmpdID;
                            pOptStatus.activeCompoundName = pCmpdInfo.CompInfo.name;
                            pOptStatus.activeMethodID = pMethodInfo.Method.methodID;
                            pOptStatus.ErrorText = String.Empty;
                            pOptStatus.cmpdPercentComplete = 10;
                            // Progress counts compounds finished before this one; the third of
                            // four compounds, for example, starts at 2 × 100 / 4 = 50 percent.
                            pOptStatus.optPercentComplete = (cmpdCounter * 100) / numCompounds;
                            eventArgs = new OptimatorStatusEventArgs(pOptStatus);
                            OnOptimatorStatusEvent(eventArgs);
                            pCmpdInfo.OptResults.pArrMap = null;
                            // Clearing both maps makes the fill code build them from this
                            // compound's steps and ions on the first scan.
                            pMap = null;
                            pResults.EnableFineFragOptimization = pOptRunData.EnableFineFragOptimization;
                            pResults.EnableFineCEOptimization = pOptRunData.EnableFineCEOptimization;
                            float[] arrCharges;
                            pOptRunData.GetChargeStates(out arrCharges);
                            float[] arrAdducts, arrMyStream;
                            pOptRunData.GetAdductIons(out arrAdducts, out arrMyStream);

                            // The coarse sweep is skipped only when the fragmentor is known and
                            // there is exactly one charge state, exactly one adduct and at most
                            // one entry in arrMyStream; the single known precursor and fragmentor
                            // are then stored as the selection directly.
                            if (pCmpdInfo.CompInfo.bKnownFragmentor &&
                                arrCharges != null && arrCharges.Length == 1 &&
                                (arrAdducts != null && arrAdducts.Length == 1) &&
                                (arrMyStream != null && arrMyStream.Length <= 1))
                            {
                                pResults.arrFragRamp = new float[1, 1];
                                arrPrecIons = new float[1];
                                arrPrecIons[0] = pCmpdInfo.CompInfo.precIon;
                                numIons = 1;
                                pResults.SetPrecursorIons(arrPrecIons);
                                pResults.selectedFragmentor = pCmpdInfo.CompInfo.fragmentor;
                                pResults.SelectedPrecursor = pCmpdInfo.CompInfo.precIon;
                            }
                            else if (!bStop && !bAbort)
                            {

                                // Otherwise the coarse sweep selects the precursor and fragmentor,
                                // flagging the compound when no precursor passes the selection
                                // rules.
                                DoPhase1Optimization(false);
                            }
                            if (!bStop && !bAbort)
                            {
                                pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.PROGRESS_UPDATE;
                                pOptStatus.activeCompoundID = pCmpdInfo.CompInfo.cmpdID;
                                pOptStatus.activeCompoundName = pCmpdInfo.CompInfo.name;
                                pOptStatus.activeMethodID = pMethodInfo.Method.methodID;
                                pOptStatus.ErrorText = String.Empty;
                                pOptStatus.cmpdPercentComplete = 25;
                                pOptStatus.optPercentComplete = (cmpdCounter * 100) / numCompounds;
                                eventArgs = new OptimatorStatusEventArgs(pOptStatus);
                                OnOptimatorStatusEvent(eventArgs);
                            }
                            // The fine sweep uses arrPrecIons and SelectedPrecursor from the
                            // coarse pass, so it must follow it.
                            if (!bStop && !bAbort && !pCmpdInfo.CompInfo.bFlagged && pOptRunData.EnableFineFragOptimization)
                            {
                                pCmpdInfo.OptResults.pArrMap = null;
                                pMap = null;
                                DoPhase1Optimization(true);
                                if (!bStop && !bAbort)
                                {
                                    // Save Results
                                    pResults.SaveResultsToCSV(arrPrecIons, activePhase, 
                                        pOptRunData.arrFragmentorSteps,
                                                    pOptRunData.arrFragmentorFineSteps);
                                }
                            }
                            if (!bStop && !bAbort && !pCmpdInfo.CompInfo.bFlagged)
                            {
                                //show ask for DO phase 2 dialog if the interactive run is checked
                                DialogResult dgRes;
                                // In interactive runs a Yes/No box on the worker thread asks
                                // before phase 2; otherwise the answer is taken as Yes.
                                if (pConfig.interactiveRun == 1)
                                    dgRes = MessageBox.Show("do you want to proceed with Phase 2 ?", "Optimator", MessageBoxButtons.YesNo);
                                else
                                    dgRes = DialogResult.Yes;
                                if (dgRes == DialogResult.Yes)
                                {
                                    // Seeding numProdIons from the configuration tells
                                    // FindCandidateProductIons how many ions to collect; known
                                    // product ions replace both the count and the PI scan.
                                    numProdIons = pConfig.numProductIons;
                                    pCmpdInfo.OptResults.pArrMap = null;
                                    pMap = null;
                                    if (pCmpdInfo.CompInfo.bKnownProductIons)
                                    {
                                        numProdIons = pCmpdInfo.CompInfo.prodIons.Count;
                                        maxIonList = new float[numProdIons];
                                        maxCEList = new float[numProdIons];
                                        maxAbund = new long[numProdIons];
                                        for (int i = 0; i < numProdIons; i++)
                                        {
                                            maxIonList[i] = pCmpdInfo.CompInfo.prodIons[i];
                                            // Collision energies are read for every known product
                                            // ion here, so the compound's collisionEnergy list
                                            // needs at least as many entries as prodIons.
                                            maxCEList[i] = pCmpdInfo.CompInfo.collisionEnergy[i];
                                        }
                                        pResults.SetPhase2Results(maxIonList, maxCEList, maxAbund, numProdIons);
                                        // The CE ramp is sized as the number of ions by the number
                                        // of coarse CE steps in the run data.
                                        pResults.arrCERamp = new float[numProdIons, pOptRunData.arrCESteps.Length];
                                    }
                                    else
                                    {
                                        DoPhase2Optimization();
                                    }
                                    // Raised only when the percentage is not already 50, which
                                    // keeps the fine collision energy branch below from repeating
                                    // the same update.
                                    if (pOptStatus.cmpdPercentComplete != 50)
                                    {
                                        pOptStatus.cmpdPercentComplete = 50;
                                        pOptStatus.optPercentComplete = (cmpdCounter * 100) / numCompounds;
                                        pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.PROGRESS_UPDATE;
                                        pOptStatus.activeCompoundID = pCmpdInfo.CompInfo.cmpdID;
                                        pOptStatus.activeCompoundName = pCmpdInfo.CompInfo.name;
                                        pOptStatus.activeMethodID = pMethodInfo.Method.methodID;
                                        pOptStatus.ErrorText = String.Empty;
                                        eventArgs = new OptimatorStatusEventArgs(pOptStatus);
                                        OnOptimatorStatusEvent(eventArgs);
                                    }
                                }
                            }

                            if (!bStop && !bAbort && !pCmpdInfo.CompInfo.bFlagged)
                            {
                                if (pOptRunData.EnableFineCEOptimization)
                                {
                                    // When phase 2 already reported 50 percent this guard
                                    // suppresses a second identical update; it fires only when
                                    // phase 2 was declined.
                                    if (pOptStatus.cmpdPercentComplete != 50)
                                    {
                                        pOptStatus.cmpdPercentComplete = 50;
                                        pOptStatus.optPercentComplete = (cmpdCounter * 100) / numCompounds;
                                        pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.PROGRESS_UPDATE;
                                        pOptStatus.activeCompoundID = pCmpdInfo.CompInfo.cmpdID;
                                        pOptStatus.activeCompoundName = pCmpdInfo.CompInfo.name;
                                        pOptStatus.activeMethodID = pMethodInfo.Method.methodID;
                                        pOptStatus.ErrorText = String.Empty;
                                        eventArgs = new OptimatorStatusEventArgs(pOptStatus);
                                        OnOptimatorStatusEvent(eventArgs);
                                    }
                                }
                                else
                                {
                                    // Without fine collision energy tuning, results are generated
                                    // straight after phase 2; in ion breakdown mode the graph step
                                    // generates them instead.
                                    if (!bIonBreakdownProfileMode)
                                    {
                                        pResults.GenerateResultsForCurrentCompound();
                                    }
                                    
                                    pOptStatus.cmpdPercentComplete = 100;
                                    pOptStatus.optPercentComplete = (cmpdCounter * 100) / numCompounds;
                                    pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.PROGRESS_UPDATE;
                                    pOptStatus.activeCompoundID = pCmpdInfo.CompInfo.cmpdID;
                                    pOptStatus.activeCompoundName = pCmpdInfo.CompInfo.name;
                                    pOptStatus.activeMethodID = pMethodInfo.Method.methodID;
                                    pOptStatus.ErrorText = String.Empty;
                                    eventArgs = new OptimatorStatusEventArgs(pOptStatus);
                                    OnOptimatorStatusEvent(eventArgs);
                                }
                            }
                            if (!bStop && !bAbort && !pCmpdInfo.CompInfo.bFlagged && pOptRunData.EnableFineCEOptimization)
                            {
                                // Phase 3 if required
                                pResults.FinalFragmentor = pResults.SelectedFragmentor;

                                //show ask for DO phase 3 dialog
                                DialogResult dgResP3;
                                if (pConfig.interactiveRun == 1)
                                    dgResP3 = MessageBox.Show("do you want to proceed with CE fine tuning?", "Optimator", MessageBoxButtons.YesNo);
                                else
                                    dgResP3 = DialogResult.Yes;
                                if ((dgResP3 == DialogResult.Yes) && pOptRunData.EnableFineCEOptimization)
                                {
                                    pCmpdInfo.OptResults.pArrMap = null;
                                    pMap = null;
                                    // Single-compound MRM over the fine CE steps of every selected
                                    // product ion; its reader flags the compound NO_RESULT when
                                    // FindOptimumIons finds no ion.
                                    DoPhase3Optimization(false);
                                    if (!bStop && !bAbort)
                                    {
                                        // Save Results
                                        pResults.SaveResultsToCSV(arrPrecIons, activePhase, 
                                            pOptRunData.arrFragmentorSteps,
                                                    pOptRunData.arrFragmentorFineSteps);
                                        // With profile mode on, results are generated after the
                                        // narrow scan instead.
                                        if (!Utilities.DO_PROFILE)
                                        {
                                            pResults.GenerateResultsForCurrentCompound();
                                        }
                                        pOptStatus.cmpdPercentComplete = 75;
                                        pOptStatus.optPercentComplete = (cmpdCounter * 100) / numCompounds;
                                        pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.PROGRESS_UPDATE;
                                        pOptStatus.activeCompoundID = pCmpdInfo.CompInfo.cmpdID;
                                        pOptStatus.activeCompoundName = pCmpdInfo.CompInfo.name;
                                        pOptStatus.activeMethodID = pMethodInfo.Method.methodID;
                                        pOptStatus.ErrorText = String.Empty;
                                        eventArgs = new OptimatorStatusEventArgs(pOptStatus);
                                        OnOptimatorStatusEvent(eventArgs);
                                    }
                                }
                            }

                            //Do the Narrow PIScan step if MS scan mode = Profile
                            if (Utilities.DO_PROFILE)
                            {
                                // Narrow PI scan in profile mode: rechecks each selected product
                                // ion and keeps its strongest peak seen; compounds with known
                                // product ions skip the scan but still get results generated.
                                if (!bStop && !bAbort && !pCmpdInfo.CompInfo.bFlagged)
                                {
                                    pCmpdInfo.OptResults.pArrMap = null;
                                    pMap = null;
                                    if (!pCmpdInfo.CompInfo.bKnownProductIons)
                                    {
                                        pResults.GetSelectedProductIons(out arrNarrowProductIons);
                                        // One zeroed abundance slot per selected ion;
                                        // FillPIScanNarrowData keeps the highest value seen for
                                        // each.
                                        arrNarrowAbund = new float[arrNarrowProductIons.Length];
                                        DoNarrowPIScanPhaseOptimization();
                                        // Save Results
                                        if (!bStop && !bAbort)
                                        {
                                            pResults.SaveResultsToCSV(arrPrecIons, activePhase, 
                                                pOptRunData.arrFragmentorSteps,
                                                                                        pOptRunData.arrFragmentorFineSteps
                                                                                       );

                                        }
                                    }

                                    if (!bIonBreakdownProfileMode)
                                    {
                                        pResults.GenerateResultsForCurrentCompound();
                                    }
                                }
                                if (!pCmpdInfo.CompInfo.bFlagged)
                                {
                                    pOptStatus.cmpdPercentComplete = 100;
                                    pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.PROGRESS_UPDATE;
                                    pOptStatus.activeCompoundID = pCmpdInfo.CompInfo.cmpdID;
                                    pOptStatus.activeCompoundName = pCmpdInfo.CompInfo.name;
                                    pOptStatus.activeMethodID = pMethodInfo.Method.methodID;
                                    pOptStatus.ErrorText = String.Empty;
                                    eventArgs = new OptimatorStatusEventArgs(pOptStatus);
                                    OnOptimatorStatusEvent(eventArgs);
                                }
                            }
                            // Hands the step arrays of this run to the compound's results, whether
                            // or not the compound was flagged.
                            pResults.SetParameter(pOptRunData.arrFragmentorSteps, pOptRunData.arrFragmentorFineSteps,
                                                pOptRunData.arrCESteps, pOptRunData.arrCEFineSteps);
                            // Ion breakdown mode: a graph shows, per selected product ion,
                            // abundance against fine collision energy. X values come from the
                            // first row of ceFineSteps, the array DoPhase3Optimization last
                            // filled, and Y values from pIonsAndCe shifted by one row and one
                            // column, so ion 0 at step 0 reads pIonsAndCe[1, 1]. The user's
                            // choices replace the results, which are then regenerated.
                            if (!bStop && !bAbort &&
                                bIonBreakdownProfileMode &&
                                !pCmpdInfo.CompInfo.bFlagged)
                            {
                                IBPGraph pGraph = new IBPGraph();
                                pGraph.HelpRequested += new HelpEventHandler(pGraph_HelpRequested);
                                pGraph.Init();
                                pResults.GetResults(out strxmlresult, out pCeRampNormalized, out pIonsAndCe);
                                for (int i = 0; i < pResults.arrSelectedProductIons.GetLength(0); i++)
                                {
                                    PointF[] arrPoints = new PointF[ceFineSteps.GetLength(1)];
                                    for (int j = 0; j < ceFineSteps.GetLength(1); j++)
                                    {
                                        arrPoints[j].X = ceFineSteps[0, j];
                                        arrPoints[j].Y = pIonsAndCe[i + 1, j + 1];
                                    }
                                    pGraph.AddSeries(pResults.arrFinalresults[i, 0], pResults.arrFinalresults[i, 1],
                                                    pResults.arrFinalresults[i, 2], arrPoints);
                                }
                                pGraph.Display();
                                // ShowDialog blocks the worker thread until the user closes the
                                // graph.
                                pGraph.ShowDialog();
                                float[] arrFragmentorRamp;
                                float[] arrCERamp;
                                long[] arrIonBrkdowns;
                                pGraph.GetResults(out arrFragmentorRamp, out arrCERamp, out arrIonBrkdowns);
                                pResults.SetIBPResults(arrFragmentorRamp, arrCERamp, arrIonBrkdowns);
                                pResults.GenerateResultsForCurrentCompound();
                                pOptStatus.cmpdPercentComplete = 100;
                                pOptStatus.optPercentComplete = (cmpdCounter * 100) / numCompounds;
                                pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.PROGRESS_UPDATE;
                                pOptStatus.activeCompoundID = pCmpdInfo.CompInfo.cmpdID;
                                pOptStatus.activeCompoundName = pCmpdInfo.CompInfo.name;
                                pOptStatus.activeMethodID = pMethodInfo.Method.methodID;
                                pOptStatus.ErrorText = String.Empty;
                                eventArgs = new OptimatorStatusEventArgs(pOptStatus);
                                OnOptimatorStatusEvent(eventArgs);
                            }
                            // Flagged compounds skipped the later phases, so their CSV and results
                            // are produced here; every compound then gets RESULTS_READY, and its
                            // results are added to the report.
                            if (!bStop && !bAbort)
                            {
                                // Finish compound
                                if (pCmpdInfo.CompInfo.bFlagged)
                                {
                                    // Save Results
                                    pResults.SaveResultsToCSV(arrPrecIons, activePhase, 
                                        pOptRunData.arrFragmentorSteps, 
                                        pOptRunData.arrFragmentorFineSteps);
                                    pResults.GenerateResultsForCurrentCompound();
                                }
                                pOptStatus.activeCompoundID = pCmpdInfo.CompInfo.cmpdID;
                                pOptStatus.activeMethodID = pMethodInfo.Method.methodID;

                                // The precursor is reported only when it was given; otherwise -1
                                // tells the handler it is not known.
                                if (pCmpdInfo.CompInfo.bKnownPrecursorIon)//known ion
                                    pOptStatus.precursorIon = pCmpdInfo.CompInfo.precIon;
                                else
                                    pOptStatus.precursorIon = -1;//reset the pOptStatus to unknown
                                pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.RESULTS_READY;
                                pOptStatus.ErrorText = String.Empty;
                                pOptStatus.cmpdPercentComplete = 100;
                                pOptStatus.optPercentComplete = (cmpdCounter * 100) / numCompounds;
                                eventArgs = new OptimatorStatusEventArgs(pOptStatus);
                                OnOptimatorStatusEvent(eventArgs);
                                // Incremented after the report, so a compound's own events show
                                // progress for the compounds before it; with four compounds the
                                // first reports 0 percent.
                                cmpdCounter++;

                                pResults.GetResults(out strxmlresult, out pCeRampNormalized, out pIonsAndCe);
                                pReports.AddCompoundResults(pCmpdInfo, strxmlresult,
                                                                pCeRampNormalized, pIonsAndCe);
                            }

                            pCmpdInfo = pMethodInfo.Compounds.GetNextActiveCompoundInfo();
                        }

                        pMethodInfo = pOptRunData.Methods.GetNextActiveMethodInfo();

                    }
                }

                // Normal end: optional standby, report generation, the DONE event, and in
                // interactive runs a blocking message box.
                if (!bStop && !bAbort)
                {
                    if (pOptRunData.GoIntoStandbyModeAfterOptimization)
                    {
                        pAdapter.PutInstumentoIntoStandByMode();
                    }
                    pOptRunData.strReportPath = pReports.GenerateReport();
                    //report generation done, put the result for raising done event.
                    pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.DONE;
                    pOptStatus.ErrorText = String.Empty;
                    pOptStatus.cmpdPercentComplete = 100;
                    pOptStatus.optPercentComplete = 100;
                    eventArgs = new OptimatorStatusEventArgs(pOptStatus);
                    OnOptimatorStatusEvent(eventArgs);
                    if (pConfig.interactiveRun == 1)
                    {
                        MessageBox.Show("Done");
                    }
                }
                else
                {
                    TraceMe.TraceInfo(1, func, "Optimization stopped by user");
                    pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.STOPPED;
                    pOptStatus.ErrorText = String.Empty;
                    eventArgs = new OptimatorStatusEventArgs(pOptStatus);
                    OnOptimatorStatusEvent(eventArgs);
                }
            }
            catch (Exception ex)
            {
                // Catches every failure of the worker thread. Standby is still applied; when no
                // stop or abort was requested the exception is kept and reported as ERROR with its
                // message, otherwise the failure is reported as an ordinary STOPPED.
                if (pOptRunData.GoIntoStandbyModeAfterOptimization)
                {
                    pAdapter.PutInstumentoIntoStandByMode();
                }
                TraceMe.TraceException(1, func, ex);
                if (!bStop && !bAbort)
                {
                    m_Exception = ex;
                    pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.ERROR;
                    pOptStatus.cmpdPercentComplete = 0;
                    pOptStatus.ErrorText = ex.Message;
                    OptimatorStatusEventArgs tempEventArgs = new OptimatorStatusEventArgs(pOptStatus);
                    OnOptimatorStatusEvent(tempEventArgs);
                }
                else
                {
                    pOptStatus.statusType = OPTIMATOR_STATUS_TYPE.STOPPED;
                    pOptStatus.ErrorText = String.Empty;
                    OnOptimatorStatusEvent(new OptimatorStatusEventArgs(pOptStatus));
                }
            }
            finally
            {
                // Cleared on every exit path, including the early return after the multi-SIM
                // workflow.
                bIonBreakdownProfileMode = false;
                m_DelegateThreadFinished = null;
                bOptimizationRunning = false;
                TraceMe.Exit(1, func);
            }
        }

        /// <summary>
        /// Opens the compiled help file under the install folder at a fixed topic when help is
        /// requested on the breakdown graph; any failure to show help is ignored.
        /// </summary>
        void pGraph_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                Help.ShowHelp(((Control)sender), Path.Combine(pAdapter.GetOptimatorInstallHome(),
                    @"Help\EN-US\Optimizer.chm"), HelpNavigator.TopicId, "56913");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Combined fragmentor sweep for the multi-compound workflow: every compound without a
        /// known fragmentor is added to one MS2SIM method under its own index, and a single
        /// acquisition covers them all. Compounds whose fragmentor is known are left out. The
        /// reader thread then picks each swept compound's fragmentor.
        /// </summary>
        private void DoPhase1ForUnknowFragmentorOptimization(ref MethodInfo methodInfo)
        {
            try
            {
                string strVial = "";
                ph1MethodName = pOptRunData.OptimatorMethod;
                QQQMS2SIMMethod msSimMethod = null;
                int index = -1;
                int nCmpdCount = pMethodInfo.Compounds.Count;
                for (int i = 0; i < nCmpdCount; i++)
                {
                    CompoundInfo pCompoundInfo = pMethodInfo.Compounds.GetCompoundInfo(i);
                    if (!pCompoundInfo.CompInfo.bKnownFragmentor)
                    {
                        arrPrecIons = new float[1];
                        // index is the compound's position among those added, so the first one
                        // added gets 0, and the method is created and named for it.
                        index++;

                        if (index == 0)
                        {
                            // The method is named after the phase and the source method; the first
                            // added compound's vial is used for the whole sample.
                            msSimMethod = pMethodInfo.CreateQQQMethod(QQQMethodType.MS2SIM) as QQQMS2SIMMethod;
                            if (activePhase == OPTIMATOR_PHASE.MS2SIM_PHASE)
                                msSimMethod.RenameQQQMethod("MultiCompoundSIM_" + Path.GetFileNameWithoutExtension(methodInfo.Method.methodName) + ".m");
                            if (activePhase == OPTIMATOR_PHASE.MS2SIM_FINE_PHASE)
                                msSimMethod.RenameQQQMethod("MultiCompoundSIMFine_" + Path.GetFileNameWithoutExtension(methodInfo.Method.methodName) + ".m");
                            strVial = pCompoundInfo.CompInfo.vialPosition;
                        }
                        // The fine pass sweeps the precursor the coarse pass selected; the coarse
                        // pass uses the compound's given precursor.
                        if (activePhase == OPTIMATOR_PHASE.MS2SIM_FINE_PHASE)
                        {
                            arrPrecIons[0] = pCompoundInfo.OptResults.SelectedPrecursor;
                            float[] arrfragFine;
                            pOptRunData.GetFragmentorFineSteps(out arrfragFine, pCompoundInfo);
                            msSimMethod.SetParameters(ref pCompoundInfo, arrPrecIons, arrfragFine, pCompoundInfo.CompInfo.cellAccelV,
                                                    index);
                        }
                        else
                        {
                            arrPrecIons[0] = pCompoundInfo.CompInfo.precIon;
                            float[] arrFrags;
                            pOptRunData.GetFragSteps(ref pCompoundInfo, ref methodInfo, out arrFrags);
                            msSimMethod.SetParameters(ref pCompoundInfo, arrPrecIons, arrFrags, pCompoundInfo.CompInfo.cellAccelV,
                                                    index);
                        }
                    }
                }
                // Nothing to sweep when every compound already has a fragmentor, so no acquisition
                // is run.
                if (index < 0)
                {
                    return;
                }
                // The data file takes the method's name with a .d extension inside the DataFiles
                // folder.
                ph1DataFileName = Path.Combine(Path.Combine(pOptRunData.OptimatorRunDataDirectory, DIR_DATAFILES), Path.GetFileNameWithoutExtension(msSimMethod.QQQMethodName) + ".d");
                //set MS only run or not
                if (pOptRunData.SampleIntroductionMethod == SampleIntroductionMethod.ChromatographicInjection ||
                    pOptRunData.SampleIntroductionMethod == SampleIntroductionMethod.LoopInjection)
                {
                    // Chromatographic and loop injection are not MS-only runs; manual infusion is;
                    // any other introduction method leaves the adapter setting as it was.
                    pAdapter.MSOnlyRun = false;
                }
                else if (pOptRunData.SampleIntroductionMethod == SampleIntroductionMethod.ManualInfusion)
                {
                    pAdapter.MSOnlyRun = true;
                }

                if (pConfig.interactiveRun == 1)
                {
                    MessageBox.Show("Begin Phase 1");
                }

                // Each phase uses a fresh worklist holding exactly one sample, then starts it.
                pAdapter.CreateNewWorklist();
                pAdapter.ClearWorklist();
                ph1MethodName = msSimMethod.QQQMethodPath;
                pAdapter.AddSample(ph1MethodName, ph1DataFileName, strVial);
                pAdapter.StartRun();
                // When a stop arrived while the acquisition was starting, no reader is started and
                // the phase simply returns.
                if (!bAbort && !bStop)
                {
                    // The dedicated multi-compound reader is used here instead of ReadData.
                    thSt = new ThreadStart(ReadDataForFragmentorOptimization);
                    dataReaderThread = new Thread(thSt);
                    m_ReadDataSuccessfully = false;
                    dataReaderThread.Start();
                    // The reader thread is joined at once, so the phase runs synchronously. Its
                    // failure is stored in m_Exception and rethrown here.
                    dataReaderThread.Join();
                    // A stop or abort suppresses the rethrow; this also covers the reader giving
                    // up when the instrument never becomes ready, since it sets bAbort before
                    // returning.
                    if (!m_ReadDataSuccessfully && !bAbort && !bStop)
                        throw m_Exception;
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept, with the phase text appended directly to it.
                throw new OptimizerException(ex.Message + "Phase 1 Optimization failed.");
            }
            catch
            {
                throw new OptimizerException("Unmanaged Exception - probably from core");
            }
        }

        /// <summary>
        /// Phase 1 optimization. Sweep the fragmentor voltage across 5 steps and determine the optimum value for the precursor
        /// </summary>
        private void DoPhase1Optimization(bool bFine)
        {
            // Coarse sweep: one MS2SIM method with every candidate precursor across the coarse
            // fragmentor steps. Fine sweep: only the selected precursor across the fine steps.
            // Both use the run-wide fixed cell accelerator voltage, run one sample, and block in
            // StartReadingData until ReadData has chosen the fragmentor and precursor.
            string func = "Optimizer.DoPhase1Optimization";
            TraceMe.Entry(1, func);
            try
            {
                if (bFine)
                {
                    TraceMe.TraceInfo(1, func, "MS2SIM_FINE run");
                    activePhase = OPTIMATOR_PHASE.MS2SIM_FINE_PHASE;
                }
                else
                {
                    TraceMe.TraceInfo(1, func, "MS2SIM run");
                    activePhase = OPTIMATOR_PHASE.MS2SIM_PHASE;
                }
                ph1MethodName = pOptRunData.OptimatorMethod;
                // Candidates come from the given precursor, the charge states or the adducts;
                // having none is a hard error.
                GeneratePrecursorIons(out numIons, out arrPrecIons);
                if (numIons <= 0)
                {
                    throw new OptimizerException("Too few precursor ions to continue. Process will abort.");
                }
                QQQMS2SIMMethod msSimMethod = null;
                msSimMethod = pMethodInfo.CreateQQQMethod(QQQMethodType.MS2SIM) as QQQMS2SIMMethod;
                float[] arrFrags;
                if (activePhase == OPTIMATOR_PHASE.MS2SIM_FINE_PHASE)
                {
                    // The fine method gets a _P2 suffix, so its data file name differs from the
                    // coarse pass's file.
                    msSimMethod.RenameQQQMethod(pCmpdInfo.CompInfo.name + "_" + Path.GetFileNameWithoutExtension(pCmpdInfo.CompInfo.methodName) + "_P2.m");
                    float[] arrPrecursorIon = new float[1];
                    arrPrecursorIon[0] = pResults.SelectedPrecursor;
                    float[] arrfragFine;
                    pOptRunData.GetFragmentorFineSteps(out arrfragFine, pCmpdInfo);
                    msSimMethod.SetParameters(ref pCmpdInfo, arrPrecursorIon,
                                                arrfragFine, pOptRunData.fixedCellAccelV);
                }
                else
                {
                    msSimMethod.RenameQQQMethod(pCmpdInfo.CompInfo.name + "_" + Path.GetFileNameWithoutExtension(pCmpdInfo.CompInfo.methodName) + "_" +
                                                msSimMethod.QQQMethodName);

                    pOptRunData.GetFragSteps(ref pCmpdInfo, ref pMethodInfo, out arrFrags);
                    msSimMethod.SetParameters(ref pCmpdInfo, arrPrecIons,
                                                arrFrags, pOptRunData.fixedCellAccelV);
                }
                // The data file takes the method's name with a .d extension inside the DataFiles
                // folder.
                ph1DataFileName = Path.Combine(Path.Combine(pOptRunData.OptimatorRunDataDirectory, DIR_DATAFILES), Path.GetFileNameWithoutExtension(msSimMethod.QQQMethodName) + ".d");
                //set MS only run or not
                if (pOptRunData.SampleIntroductionMethod == SampleIntroductionMethod.ChromatographicInjection ||
                    pOptRunData.SampleIntroductionMethod == SampleIntroductionMethod.LoopInjection)
                {
                    pAdapter.MSOnlyRun = false;
                }
                else if (pOptRunData.SampleIntroductionMethod == SampleIntroductionMethod.ManualInfusion)
                {
                    pAdapter.MSOnlyRun = true;
                }

                if (pConfig.interactiveRun == 1)
                {
                    MessageBox.Show("Begin Phase 1");
                }

                pAdapter.CreateNewWorklist();
                pAdapter.ClearWorklist();
                ph1MethodName = msSimMethod.QQQMethodPath;
                pAdapter.AddSample(ph1MethodName, ph1DataFileName, pCmpdInfo.CompInfo.vialPosition);
                pAdapter.StartRun();
                if (!bAbort && !bStop)
                {
                    StartReadingData();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, func, ex);
                // The original message is kept, with the phase text appended to it.
                throw new OptimizerException(ex.Message + "Phase 1 Optimization failed.");
            }
            catch
            {
                TraceMe.TraceException(1, func, "Unmanaged Exception - probably from core");
                throw new OptimizerException("Unmanaged Exception - probably from core");
            }
            finally
            {
                TraceMe.Exit(1, func);
            }

        }

        /// <summary>
        /// Phase 2 optimization. Sweep collision energy across the 'n' PIs to obtain 'm' (m <= n) product ions with adequate abundance
        /// </summary>
        private void DoPhase2Optimization()
        {

            // Product ion scan at the selected precursor and fragmentor across the coarse
            // collision energies; ReadData averages the qualifying scans and
            // FindCandidateProductIons picks up to numProdIons product ions from that average.
            string func = "Optimizer.DoPhase2Optimization";
            TraceMe.Entry(1, func);
            try
            {
                TraceMe.TraceInfo(1, func, "PISCAN run");
                activePhase = OPTIMATOR_PHASE.PISCAN_PHASE;
                float[] arrCEsTemp;
                pOptRunData.GetCESteps(out arrCEsTemp);

                QQQPIScanMethod qqq_PIScanMethod = null;
                qqq_PIScanMethod = pMethodInfo.CreateQQQMethod(QQQMethodType.PISCAN) as QQQPIScanMethod;
                qqq_PIScanMethod.RenameQQQMethod(pCmpdInfo.CompInfo.name + "_" + Path.GetFileNameWithoutExtension(pCmpdInfo.CompInfo.methodName) + "_" +
                                                qqq_PIScanMethod.QQQMethodName);
                // The path is read after renaming, so the sample points at the renamed method.
                ph2MethodName = qqq_PIScanMethod.QQQMethodPath;
                qqq_PIScanMethod.SetParameters(ref pCmpdInfo, arrCEsTemp, pResults.SelectedPrecursor,
                                                pResults.SelectedFragmentor);
                ph2DataFileName = Path.Combine(Path.Combine(pOptRunData.OptimatorRunDataDirectory, DIR_DATAFILES), Path.GetFileNameWithoutExtension(qqq_PIScanMethod.QQQMethodName) + ".d");
                //set MS only run or not
                if (pOptRunData.SampleIntroductionMethod == SampleIntroductionMethod.ChromatographicInjection ||
                    pOptRunData.SampleIntroductionMethod == SampleIntroductionMethod.LoopInjection)
                {
                    pAdapter.MSOnlyRun = false;
                }
                else if (pOptRunData.SampleIntroductionMethod == SampleIntroductionMethod.ManualInfusion)
                {
                    pAdapter.MSOnlyRun = true;
                }

                pAdapter.CreateNewWorklist();
                pAdapter.ClearWorklist();
                pAdapter.AddSample(ph2MethodName, ph2DataFileName, pCmpdInfo.CompInfo.vialPosition);
                pAdapter.StartRun();
                if (!bAbort && !bStop)
                {
                    StartReadingData();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, func, ex);
                throw new OptimizerException(ex.Message, "Phase 2 Optimization failed");
            }
            finally
            {
                TraceMe.Exit(1, func);

            }

        }

        private void DoNarrowPIScanPhaseOptimization()
        {

            // Narrow product ion scan built from the result array of selected ions and their
            // collision energies; FillPIScanNarrowData refines each ion's m/z from the peaks it
            // sees.
            string func = "Optimizer.DoNarrowPIScanPhaseOptimization";
            TraceMe.Entry(1, func);
            try
            {
                TraceMe.TraceInfo(1, func, "PISCAN_NARROW run");
                activePhase = OPTIMATOR_PHASE.PISCAN_NARROW_PHASE;
                // Overwritten with the renamed method's path below; the data file path shares the
                // phase 2 field.
                ph2MethodName = pOptRunData.OptimatorMethod;
                QQQPIScanNarrowMethod qqq_PIScanNarrowMethod = null;
                qqq_PIScanNarrowMethod = pMethodInfo.CreateQQQMethod(QQQMethodType.PISCAN_NARROW) as QQQPIScanNarrowMethod;
                qqq_PIScanNarrowMethod.RenameQQQMethod(pCmpdInfo.CompInfo.name + "_" + Path.GetFileNameWithoutExtension(pCmpdInfo.CompInfo.methodName) + "_" +
                                                qqq_PIScanNarrowMethod.QQQMethodName);
                float[,] arrRefMassCESteps;
                pResults.GetResultArray(out arrRefMassCESteps);
                qqq_PIScanNarrowMethod.SetParameters(ref pCmpdInfo, arrRefMassCESteps, pResults.SelectedPrecursor,
                                                pResults.SelectedFragmentor, 0, 1);
                ph2DataFileName = Path.Combine(Path.Combine(pOptRunData.OptimatorRunDataDirectory, DIR_DATAFILES), Path.GetFileNameWithoutExtension(qqq_PIScanNarrowMethod.QQQMethodName) + ".d");
                //set MS only run or not
                if (pOptRunData.SampleIntroductionMethod == SampleIntroductionMethod.ChromatographicInjection ||
                    pOptRunData.SampleIntroductionMethod == SampleIntroductionMethod.LoopInjection)
                {
                    pAdapter.MSOnlyRun = false;
                }
                else if (pOptRunData.SampleIntroductionMethod == SampleIntroductionMethod.ManualInfusion)
                {
                    pAdapter.MSOnlyRun = true;
                }

                pAdapter.CreateNewWorklist();
                pAdapter.ClearWorklist();
                ph2MethodName = qqq_PIScanNarrowMethod.QQQMethodPath;
                pAdapter.AddSample(ph2MethodName, ph2DataFileName, pCmpdInfo.CompInfo.vialPosition);
                pAdapter.StartRun();
                if (!bAbort && !bStop)
                {
                    StartReadingData();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, func, ex);
                throw new OptimizerException(ex.Message, "Phase 4 Optimization failed");
            }
            finally
            {
                TraceMe.Exit(1, func);

            }
        }

        /// <summary>
        /// Phase 3 optimization. Sweep collision energy for each of the "m" product ions to obtain optimal CE for transitions to each.
        /// </summary>
        private void DoPhase3Optimization(bool bKnownIonsMRM)
        {
            // Builds and runs the collision energy acquisition. A multi-compound run whose
            // IsMultiCompoundMRMRun is false gets a dynamic MRM method with retention windows;
            // every other case gets a plain MRM method, combined over all compounds of the method
            // or for the single active compound. The reader then records CE ramps and
            // FindOptimumIons picks the best energy per product ion.
            string func = "Optimizer.DoPhase3Optimization";
            TraceMe.Entry(1, func);

            try
            {
                string strVial = "";
                bool bpisScanNotDone = false;
                string strMethodVTune = "";
                bool bOldMultiCompoundMode = false;
                // In a multi-method run pMethodInfo is switched to the chosen method, as the
                // reader also does, so both see the merged compound list.
                if (pOptRunData.MultiCompoundMultiMethodRun)
                {
                    bOldMultiCompoundMode = true;
                    pMethodInfo = pOptRunData.Methods.GetMethodInfo(pOptRunData.MultiCompoundMethodId);
                }
                else
                {
                    bOldMultiCompoundMode = false;
                }
                // Dynamic MRM path: each compound whose rTime text is empty gets rTime 0 and a
                // window of twice the method's estimated run time, so an estimate of 5 gives a
                // window of 10, unless the estimator reported no limit.
                if (pOptRunData.PerformMultiCompoundMRMRun && !pOptRunData.IsMultiCompoundMRMRun)
                {
                    bpisScanNotDone = false;
                    CompoundInfo mycmpdinfo = null;
                    SampleRunTimeEstimator mySREstimator = new SampleRunTimeEstimator();
                    bool isnolimit = false;
                    double estimatedtime = mySREstimator.GetEstSampleRunTimeFromMethod(pMethodInfo.Method.methodName, out isnolimit);
                    TraceMe.TraceInfo(1, func, "Estimated run time : " + estimatedtime.ToString());

                    int n = pMethodInfo.Compounds.Count;
                    for (int i = 0; i < n; i++)
                    {
                        mycmpdinfo = pMethodInfo.Compounds.GetCompoundInfo(i);
                        string str = mycmpdinfo.CompInfo.rTime.ToString();
                        if (String.IsNullOrEmpty(str))
                        {
                            mycmpdinfo.CompInfo.rTime = 0.0f;
                            if (!isnolimit)
                                mycmpdinfo.CompInfo.rtWindow = (float)(2 * estimatedtime);
                            else
                            {
                                TraceMe.TraceWarning(1, func, "Estimated time calculated is No limit");
                            }
                        }
                    }
                }
                else
                {
                    bpisScanNotDone = true;
                }

                if (bpisScanNotDone)
                {
                    // Plain MRM path; setting the phase here sends ReadData to its MRM branch.
                    activePhase = OPTIMATOR_PHASE.MRM_PHASE;
                    ph3MethodName = pOptRunData.OptimatorMethod;
                    QQQMRMMethod qqq_MRMMethod = null;
                    qqq_MRMMethod = pMethodInfo.CreateQQQMethod(QQQMethodType.MRM) as QQQMRMMethod;
                    if (pOptRunData.PerformMultiCompoundMRMRun)
                    {
                        if (bOldMultiCompoundMode)
                        {
                            // Naming differs by mode: the older multi-method mode uses
                            // OptimatorMethod, otherwise the currently active method's name is
                            // used.
                            qqq_MRMMethod.RenameQQQMethod("MultiCompoundMRM_" + Path.GetFileNameWithoutExtension(ph3MethodName) + "_" + qqq_MRMMethod.QQQMethodName);
                        }
                        else
                        {
                            qqq_MRMMethod.RenameQQQMethod("MultiCompoundMRM_" + Path.GetFileNameWithoutExtension(pOptRunData.Methods.GetActiveMethodInfo().Method.methodName) + "_" +
                                                qqq_MRMMethod.QQQMethodName);
                        }

                    }
                    else
                    {
                        qqq_MRMMethod.RenameQQQMethod(pCmpdInfo.CompInfo.name + "_" + Path.GetFileNameWithoutExtension(pCmpdInfo.CompInfo.methodName) + "_" +
                                                    qqq_MRMMethod.QQQMethodName);
                    }
                    if (activePhase == OPTIMATOR_PHASE.MRM_PHASE)
                    {
                        if (pOptRunData.PerformMultiCompoundMRMRun)
                        {
                            TraceMe.TraceInfo(1, func, "Multi compound MRM run");
                            int nCompounds = pMethodInfo.Compounds.Count;
                            TraceMe.TraceInfo(1, func, "No of compounds for Optimization : " + nCompounds.ToString());
                            // Each compound is added at its own index with its fine CE steps per
                            // product ion. Ramps are sized rows × (steps + 1), because column 0
                            // holds the matched product m/z and the CE map stores step j as column
                            // j + 1.
                            for (int i = 0; i < nCompounds; i++)
                            {
                                CompoundInfo tempInfo = pMethodInfo.Compounds.GetCompoundInfo(i);
                                pOptRunData.GetCEFineStepsForAllProductIons(out ceFineSteps, tempInfo);
                                tempInfo.OptResults.GetSelectedProductIons(out tempInfo.OptResults.tempArrProductIons);
                                qqq_MRMMethod.SetParameters(ref tempInfo, tempInfo.OptResults.tempArrProductIons, ceFineSteps,
                                                        tempInfo.OptResults.SelectedPrecursor,
                                                        tempInfo.OptResults.SelectedFragmentor,
                                                        tempInfo.CompInfo.cellAccelV, i);
                                // The first compound's vial is used for the single combined
                                // sample.
                                if (i == 0)
                                {
                                    strVial = tempInfo.CompInfo.vialPosition;
                                }
                                tempInfo.OptResults.SetParameter(pOptRunData.arrFragmentorSteps, pOptRunData.arrFragmentorFineSteps,
                                                pOptRunData.arrCESteps, ceFineSteps);
                                cntCESteps = ceFineSteps.GetLength(1);
                                tempInfo.OptResults.tempArrCERamp = new float[ceFineSteps.GetLength(0), cntCESteps + 1];
                                tempInfo.OptResults.arrCEFineRamp = new float[ceFineSteps.GetLength(0), cntCESteps];
                            }
                            ph3DataFileName = Path.Combine(Path.Combine(pOptRunData.OptimatorRunDataDirectory, DIR_DATAFILES), Path.GetFileNameWithoutExtension(qqq_MRMMethod.QQQMethodName) + ".d");
                        }
                        else
                        {
                            TraceMe.TraceInfo(1, func, "MRM run");
                            // Single-compound MRM: same sizing using pCmpdInfo; FillMRMData
                            // rebuilds these on the first scan, since pArrMap was cleared before
                            // the call.
                            pOptRunData.GetCEFineStepsForAllProductIons(out ceFineSteps, pCmpdInfo);
                            pResults.GetSelectedProductIons(out pCmpdInfo.OptResults.tempArrProductIons);
                            cntCESteps = ceFineSteps.GetLength(1);
                            pResults.tempArrCERamp = new float[ceFineSteps.GetLength(0), cntCESteps + 1];
                            pResults.arrCEFineRamp = new float[ceFineSteps.GetLength(0), cntCESteps];
                            qqq_MRMMethod.SetParameters(ref pCmpdInfo, pCmpdInfo.OptResults.tempArrProductIons, ceFineSteps,
                                                    pCmpdInfo.OptResults.SelectedPrecursor,
                                                    pCmpdInfo.OptResults.SelectedFragmentor,
                                                    pCmpdInfo.CompInfo.cellAccelV, 0);
                            ph3DataFileName = Path.Combine(Path.Combine(pOptRunData.OptimatorRunDataDirectory, DIR_DATAFILES), Path.GetFileNameWithoutExtension(qqq_MRMMethod.QQQMethodName) + ".d");
                            strVial = pCmpdInfo.CompInfo.vialPosition;
                        }

                    }
                    strMethodVTune = qqq_MRMMethod.QQQMethodPath;

                }
                else if (pOptRunData.PerformMultiCompoundMRMRun)
                {
                    activePhase = OPTIMATOR_PHASE.DYNAMICMRM_PHASE;
                    ph3MethodName = pOptRunData.OptimatorMethod;
                    QQQDynamicMRMMethod qqq_DynamicMRMMethod = null;
                    qqq_DynamicMRMMethod = pMethodInfo.CreateQQQMethod(QQQMethodType.DYNAMICMRM) as QQQDynamicMRMMethod;
                    if (bOldMultiCompoundMode)
                    {
                        qqq_DynamicMRMMethod.RenameQQQMethod("MultiCompoundDynamicMRM_" + Path.GetFileNameWithoutExtension(ph3MethodName) + "_" + qqq_DynamicMRMMethod.QQQMethodName);
                    }
                    else
                    {
                        qqq_DynamicMRMMethod.RenameQQQMethod("MultiCompoundDynamicMRM_" + Path.GetFileNameWithoutExtension(pOptRunData.Methods.GetActiveMethodInfo().Method.methodName) + "_" +
                                            qqq_DynamicMRMMethod.QQQMethodName);
                    }

                    // Same per-compound setup as the MRM path, with each compound's retention time
                    // and window passed to the method as well.
                    if (activePhase == OPTIMATOR_PHASE.DYNAMICMRM_PHASE)
                    {
                        TraceMe.TraceInfo(1, func, "Multi compound DMRM run");
                        int nCompounds = pMethodInfo.Compounds.Count;
                        TraceMe.TraceInfo(1, func, "No of compounds for Optimization : " + nCompounds.ToString());
                        for (int i = 0; i < nCompounds; i++)
                        {
                            CompoundInfo tempInfo = pMethodInfo.Compounds.GetCompoundInfo(i);
                            pOptRunData.GetCEFineStepsForAllProductIons(out ceFineSteps, tempInfo);
                            tempInfo.OptResults.GetSelectedProductIons(out tempInfo.OptResults.tempArrProductIons);
                            qqq_DynamicMRMMethod.SetParameters(ref tempInfo, tempInfo.OptResults.tempArrProductIons, ceFineSteps,
                                                    tempInfo.OptResults.SelectedPrecursor, tempInfo.OptResults.SelectedFragmentor,
                                                    tempInfo.CompInfo.cellAccelV, i, tempInfo.CompInfo.rTime, tempInfo.CompInfo.rtWindow);
                            if (i == 0)
                            {
                                strVial = tempInfo.CompInfo.vialPosition;
                            }
                            tempInfo.OptResults.SetParameter(pOptRunData.arrFragmentorSteps, pOptRunData.arrFragmentorFineSteps,
                                                pOptRunData.arrCESteps, ceFineSteps);
                            cntCESteps = ceFineSteps.GetLength(1);
                            tempInfo.OptResults.tempArrCERamp = new float[ceFineSteps.GetLength(0), cntCESteps + 1];
                            tempInfo.OptResults.arrCEFineRamp = new float[ceFineSteps.GetLength(0), cntCESteps];
                        }
                        ph3DataFileName = Path.Combine(Path.Combine(pOptRunData.OptimatorRunDataDirectory, DIR_DATAFILES), Path.GetFileNameWithoutExtension(qqq_DynamicMRMMethod.QQQMethodName) + ".d");
                    }

                    strMethodVTune = qqq_DynamicMRMMethod.QQQMethodPath;
                }



                //set MS only run or not
                if (pOptRunData.SampleIntroductionMethod == SampleIntroductionMethod.ChromatographicInjection ||
                    pOptRunData.SampleIntroductionMethod == SampleIntroductionMethod.LoopInjection)
                {
                    pAdapter.MSOnlyRun = false;
                }
                else if (pOptRunData.SampleIntroductionMethod == SampleIntroductionMethod.ManualInfusion)
                {
                    pAdapter.MSOnlyRun = true;
                }

                pAdapter.CreateNewWorklist();
                pAdapter.ClearWorklist();
                // Whichever method was built, its path, data file and vial go into one sample.
                ph3MethodName = strMethodVTune;
                pAdapter.AddSample(ph3MethodName, ph3DataFileName, strVial);
                pAdapter.StartRun();
                if (!bAbort && !bStop)
                {
                    StartReadingData();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, func, ex);
                // Wraps the failure with the phase name as the reason.
                throw new OptimizerException(ex.Message, "Phase 3 Optimization failed");
            }
            finally
            {
                TraceMe.Exit(1, func);
            }
        }

        /// <summary>
        /// One MRM acquisition for a group of charge states of the same compound: each compound is
        /// added at its own index with its fine CE steps, the first compound names the method and
        /// supplies the vial, and after reading, each compound's optimum energies are found using
        /// its known product ion count. It returns true or throws; it never returns false.
        /// </summary>
        private bool DoPhase3MultiChargedOptimization(MethodInfo currentMethodInfo, List<CompoundInfo> listCompounds)
        {
            bool bSuccess;
            QQQMRMMethod qqq_MRMMethod = null;
            CompoundInfo pCompoundInfo = null;
            string strVial = "";
            try
            {
                activePhase = OPTIMATOR_PHASE.MRM_PHASE;
                ph3MethodName = pOptRunData.OptimatorMethod;
                qqq_MRMMethod = currentMethodInfo.CreateQQQMethod(QQQMethodType.MRM) as QQQMRMMethod;
                qqq_MRMMethod.RenameQQQMethod(listCompounds[0].CompInfo.name + "_" + Path.GetFileNameWithoutExtension(listCompounds[0].CompInfo.methodName) + "_" +
                                                        qqq_MRMMethod.QQQMethodName);
                float[,] arrCEFineSteps;
                float[] arrProdIons;
                for (int i = 0; i < listCompounds.Count; i++)
                {
                    pCompoundInfo = listCompounds[i];
                    pOptRunData.GetCEFineStepsForAllProductIons(out arrCEFineSteps, pCompoundInfo);
                    pCompoundInfo.OptResults.GetSelectedProductIons(out arrProdIons); //Get product ions from results.
                    qqq_MRMMethod.SetParameters(ref pCompoundInfo,
                                                arrProdIons,
                                                arrCEFineSteps,//no of transitions is based on this
                                                pCompoundInfo.OptResults.SelectedPrecursor,
                                                pCompoundInfo.OptResults.SelectedFragmentor,
                                                pCompoundInfo.CompInfo.cellAccelV, i);
                    pCompoundInfo.OptResults.SetParameter(pOptRunData.arrFragmentorSteps, pOptRunData.arrFragmentorFineSteps,
                                                 pOptRunData.arrCESteps, arrCEFineSteps);
                }
                strVial = listCompounds[0].CompInfo.vialPosition;

                ph3DataFileName = Path.Combine(Path.Combine(pOptRunData.OptimatorRunDataDirectory, DIR_DATAFILES), Path.GetFileNameWithoutExtension(qqq_MRMMethod.QQQMethodName) + ".d");
                //set MS only run or not
                if (pOptRunData.SampleIntroductionMethod == SampleIntroductionMethod.ChromatographicInjection ||
                    pOptRunData.SampleIntroductionMethod == SampleIntroductionMethod.LoopInjection)
                {
                    pAdapter.MSOnlyRun = false;
                }
                else if (pOptRunData.SampleIntroductionMethod == SampleIntroductionMethod.ManualInfusion)
                {
                    pAdapter.MSOnlyRun = true;
                }
                pAdapter.CreateNewWorklist();
                pAdapter.ClearWorklist();
                ph3MethodName = qqq_MRMMethod.QQQMethodPath;
                pAdapter.AddSample(ph3MethodName, ph3DataFileName, strVial);
                pAdapter.StartRun();
                // Reading is skipped when a stop arrived during start-up; the optimum search below
                // still runs on whatever ramps exist.
                if (!bAbort && !bStop)
                {
                    m_ReadDataSuccessfully = true;
                    // Reader dedicated to multi-charged MRM data; it is joined at once, so this
                    // method blocks until the acquisition has been read.
                    ThreadStart thSt = new ThreadStart(ReadDataForPhase3MultiChargedOptimization);
                    dataReaderThread = new Thread(thSt);
                    m_ReadDataSuccessfully = false;
                    dataReaderThread.Start();
                    dataReaderThread.Join();
                    if (!m_ReadDataSuccessfully)
                        throw m_Exception;
                }
                for (int i = 0; i < listCompounds.Count; i++)
                {
                    pCompoundInfo = listCompounds[i];
                    pOptRunData.GetCEFineStepsForAllProductIons(out arrCEFineSteps, pCompoundInfo);
                    int nProductNum = pCompoundInfo.CompInfo.prodIons.Count;
                    // Optimum CE search per compound, using the number of its known product ions
                    // as the number of ions to find.
                    pCompoundInfo.OptResults.FindOptimumIons(nProductNum, arrCEFineSteps, pOptRunData.OptimatorRunDataDirectory);
                }
                bSuccess = true;
            }
            catch (Exception ex)
            {
                throw new OptimizerException(ex.Message, "Phase 3 MultiCharged Optimization failed");
            }
            finally
            {
                qqq_MRMMethod = null;
                pCompoundInfo = null;
            }
            return bSuccess;
        }

        #endregion SIM Optimization

        /// <summary>
        /// Generates the candidate precursor ions for the active compound from the adduct ions or charge states.
        /// </summary>
        private void GeneratePrecursorIons(out int numIons, out float[] arrIons)
        {
            // Known precursor: a single candidate. Otherwise candidates come from the charge
            // states when MultipleChargeStates reports several or a charge above 1, and from the
            // adduct offsets otherwise, with the second adduct array used for negative polarity.
            // The multi-charge decision is also stored in pOptRunData.MultiChargeOptimization.
            try
            {
                numIons = 0;
                if (pCmpdInfo.CompInfo.bKnownPrecursorIon)
                {
                    arrIons = new float[1];
                    arrIons[0] = pCmpdInfo.CompInfo.precIon;
                    numIons = 1;
                }
                else
                {
                    float[] arrAdducts = null;
                    float[] arrAlsoAdducts = null;
                    pOptRunData.GetAdductIons(out arrAdducts, out arrAlsoAdducts);
                    float[] arrCharges;
                    pOptRunData.GetChargeStates(out arrCharges);
                    if (MultipleChargeStates(arrCharges))
                        pOptRunData.MultiChargeOptimization = true;
                    else
                        pOptRunData.MultiChargeOptimization = false;
                    if (pCmpdInfo.CompInfo.polarity == IonPolarity.Positive)
                    {
                        if (pOptRunData.MultiChargeOptimization)
                        {
                            numIons = arrCharges.Length;
                            List<float> arrIonsList = new List<float>();
                            for (int i = 0; i < arrCharges.Length; i++)
                            {
                                // Positive charge z: (M + z·H) / z, so M 1000 at z 2 gives
                                // 501.00794; values outside MinMass..MaxMass are dropped.
                                float tmpMz = (pCmpdInfo.CompInfo.mz + (arrCharges[i] * pOptRunData.Hydrogen_mz)) / arrCharges[i];
                                if ((tmpMz <= pOptRunData.MaxMass) && (tmpMz >= pOptRunData.MinMass))
                                    arrIonsList.Add(tmpMz);
                            }
                            arrIons = arrIonsList.ToArray();
                        }
                        else
                        {
                            // Single charge, positive: each adduct offset is added to the compound
                            // m/z, so offset 1.007 on 300 gives 301.007; no adducts raises "too
                            // few adduct ions".
                            if (arrAdducts != null)
                            {
                                numIons = arrAdducts.Length;
                            }
                            if (numIons == 0)
                            {
                                throw new OptimizerException("too few adduct ions");
                            }
                            arrIons = new float[numIons];
                            for (int i = 0; i < arrAdducts.Length; i++)
                            {
                                arrIons[i] = arrAdducts[i] + pCmpdInfo.CompInfo.mz;
                            }
                        }
                    }
                    else if (pCmpdInfo.CompInfo.polarity == IonPolarity.Negative)
                    {
                        if (pOptRunData.MultiChargeOptimization)
                        {
                            numIons = arrCharges.Length;
                            List<float> arrIonsList = new List<float>();
                            for (int i = 0; i < arrCharges.Length; i++)
                            {
                                // Negative charge z: (M − z·H) / z, so M 1000 at z 2 gives
                                // 498.99206, filtered to the same mass range.
                                float tmpMz = (pCmpdInfo.CompInfo.mz - arrCharges[i] * pOptRunData.Hydrogen_mz) / arrCharges[i];
                                if ((tmpMz <= pOptRunData.MaxMass) && (tmpMz >= pOptRunData.MinMass))
                                    arrIonsList.Add(tmpMz);
                            }
                            arrIons = arrIonsList.ToArray();
                        }
                        else
                        {
                            // Negative single charge uses the second adduct array in the same way.
                            if (arrAlsoAdducts != null)
                            {
                                numIons = arrAlsoAdducts.Length;
                            }
                            if (numIons == 0)
                            {
                                throw new OptimizerException("too few adduct ions");
                            }
                            arrIons = new float[numIons];
                            for (int i = 0; i < arrAlsoAdducts.Length; i++)
                            {
                                arrIons[i] = arrAlsoAdducts[i] + pCmpdInfo.CompInfo.mz;
                            }
                        }
                    }
                    else
                    {
                        // A polarity other than Positive or Negative cannot produce candidates.
                        throw new OptimizerException("Invalid polarity for compound : " + pCmpdInfo.CompInfo.name);
                    }
                }

            }
            catch (OptimizerException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        #region read data

        /// <summary> 
        /// Kicks off the thread to read data from the Buffer object.
        /// </summary>
        private void ReadDataForFragmentorOptimization()
        {

            // Reader for the combined multi-compound SIM sweep. It waits for the acquisition to
            // start, feeds every scan to FillMultiCompoundSIMData until the run is no longer
            // requested, then picks each compound's fragmentor from its ramp. Reaching
            // ThreadFinished is the only way the caller learns of success.
            try
            {
                // Start-up loop: sleeps 10 s per round for chromatographic or loop injection and 2
                // s otherwise, then checks in turn for a stop or abort, an acquisition error, and
                // a requested run that has not begun, for which it waits for the instrument ready
                // state.
                do
                {
                    //wait longer in loop injection or chromatographic injection mode
                    if (pOptRunData.SampleIntroductionMethod == SampleIntroductionMethod.ChromatographicInjection ||
                        pOptRunData.SampleIntroductionMethod == SampleIntroductionMethod.LoopInjection)
                        Thread.Sleep(10000);
                    else
                        Thread.Sleep(2000);
                    if (bAbort || bStop)
                    {
                        pDB.Clear();
                        pAdapter.StopRun();
                        return;
                    }
                    else if (pAdapter.IsErrorInAcqRun)
                    {
                        throw new OptimizerException(pAdapter.ErrorInAcqRun);
                    }
                    else if ((pAdapter.RunRequested) && (!pAdapter.RunInProgress))
                    {
                        // If the instrument never becomes ready, the run is stopped, the user is
                        // told in a message box, and bAbort is set so the rest of the workflow
                        // winds down; ThreadFinished is not reached.
                        if (!pAdapter.WaitForInstrumentReadyState())
                        {
                            pDB.Clear();
                            pAdapter.StopRun();
                            MessageBox.Show("Could not get instrument to ready state. Please check the instrument");
                            bAbort = true;
                            return;
                        }
                    }
                } while ((pAdapter.RunRequested) && (!pAdapter.RunInProgress));
                // A stop or abort noticed as the run starts ends it with StopRun or AbortRun
                // respectively.
                if (bStop)
                {
                    pDB.Clear();
                    pAdapter.StopRun();
                    return;
                }
                if (bAbort)
                {
                    pDB.Clear();
                    pAdapter.AbortRun();
                    return;
                }
                // Only the SIM phases are handled; for any other phase the reader goes straight to
                // ThreadFinished.
                switch (activePhase)
                {
                    case OPTIMATOR_PHASE.MS2SIM_PHASE:
                    case OPTIMATOR_PHASE.MS2SIM_FINE_PHASE:
                        {
                            do
                            {
                                // Scans arriving while no acquisition is in progress are
                                // discarded.
                                if (!pAdapter.RunInProgress)
                                {
                                    pDB.Clear();
                                    Thread.Sleep(2000);
                                    continue;
                                }
                                QQQData qqq_data = pDB.Read();
                                if ((qqq_data != null) && pAdapter.RunInProgress)
                                {
                                    FillMultiCompoundSIMData(qqq_data);
                                    qqq_data = null;
                                }

                            } while (pAdapter.RunRequested && (!bAbort && !bStop));
                            if (pAdapter.IsErrorInAcqRun == true)
                            {
                                throw new OptimizerException(pAdapter.ErrorInAcqRun);
                            }
                            // Stop and abort break out of the switch, so ThreadFinished still runs
                            // and the caller sees success.
                            if (bStop)
                            {
                                pDB.Clear();
                                pAdapter.StopRun();
                                break;
                            }
                            if (bAbort)
                            {
                                pDB.Clear();
                                pAdapter.AbortRun();
                                break;
                            }
                            pDB.Clear();
                            float max = 0.0F;
                            string msg;
                            // maxValue and maxSteps use slot 0 only here, one compound at a time.
                            float[] maxValue = new float[arrPrecIons.Length];
                            float[] maxSteps = new float[arrPrecIons.Length];
                            float[] arrCurSteps;
                            int nCnt = pMethodInfo.Compounds.Count;
                            Utilities.OpenDebugFile(activePhase, "", Path.Combine(pOptRunData.OptimatorRunDataDirectory, DIR_LOG));
                            for (int i = 0; i < nCnt; ++i)
                            {
                                CompoundInfo cmpdInfo = pMethodInfo.Compounds.GetCompoundInfo(i);
                                // Only compounds without a known fragmentor get a selection, and
                                // only when most-abundant mode is on or the precursor is known.
                                if (!cmpdInfo.CompInfo.bKnownFragmentor)
                                {
                                    if (pOptRunData.UseMostAbundantPrecursorIon || cmpdInfo.CompInfo.bKnownPrecursorIon)
                                    {
                                        if (activePhase == OPTIMATOR_PHASE.MS2SIM_PHASE)
                                        {
                                            pOptRunData.GetFragSteps(ref cmpdInfo, ref pMethodInfo, out frSteps);
                                            arrCurSteps = new float[frSteps.Length];
                                            frSteps.CopyTo(arrCurSteps, 0);
                                        }
                                        else
                                        {
                                            pOptRunData.GetFragmentorFineSteps(out frFineSteps, cmpdInfo);
                                            arrCurSteps = new float[frFineSteps.Length];
                                            frFineSteps.CopyTo(arrCurSteps, 0);

                                        }
                                        max = 0.0F;
                                        // Picks the step with the highest abundance in row 0; the
                                        // comparison is strict, so on a tie the earlier step wins.
                                        // Example: a ramp of 10, 40, 40, 20 over steps 80, 100,
                                        // 120, 140 selects 100.
                                        for (int j = 0; j < cmpdInfo.OptResults.arrFragRamp.GetLength(1); j++)
                                        {
                                            msg = cmpdInfo.OptResults.SelectedPrecursor.ToString();
                                            msg += "," + arrCurSteps[j].ToString();
                                            msg += "," + cmpdInfo.OptResults.arrFragRamp[0, j].ToString();
                                            Utilities.WriteDebugString(msg);
                                            if (cmpdInfo.OptResults.arrFragRamp[0, j] > max)
                                            {
                                                max = cmpdInfo.OptResults.arrFragRamp[0, j];
                                                maxValue[0] = max;
                                                maxSteps[0] = arrCurSteps[j];
                                            }
                                        }
                                        cmpdInfo.OptResults.SelectedFragmentor = maxSteps[0];
                                        msg = "Selected Frag = " + cmpdInfo.OptResults.SelectedFragmentor;
                                        Utilities.WriteDebugString(msg);
                                    }
                                }
                            }
                            Utilities.CloseDebugFile();
                            break;
                        }
                }
                m_DelegateThreadFinished = new DelegateThreadFinished(ThreadFinished);
                m_DelegateThreadFinished();
            }
            catch (Exception ex)
            {
                Utilities.CloseDebugFile();
                // Failures are stored for the caller to rethrow after Join; the debug file is
                // closed first so it is not left open.
                m_Exception = ex;
            }
            finally
            {
                m_DelegateThreadFinished = null;
            }
        }

        /// <summary>
        /// Reader for a multi-charged MRM group: same start-up loop as the other readers, then only
        /// scans whose peak-detected flag is 1 are passed to FillMultiCompoundMRMData, and the
        /// buffer is cleared for the others. It ends with ThreadFinished even after a stop or abort
        /// noticed during reading.
        /// </summary>
        private void ReadDataForPhase3MultiChargedOptimization()
        {
            try
            {
                do
                {
                    if (pOptRunData.SampleIntroductionMethod == SampleIntroductionMethod.ChromatographicInjection ||
                        pOptRunData.SampleIntroductionMethod == SampleIntroductionMethod.LoopInjection)
                        Thread.Sleep(10000);
                    else
                        Thread.Sleep(2000);
                    if (bAbort || bStop)
                    {
                        pDB.Clear();
                        pAdapter.StopRun();
                        return;
                    }
                    if (pAdapter.IsErrorInAcqRun)
                    {
                        throw new OptimizerException(pAdapter.ErrorInAcqRun);
                    }
                    if ((pAdapter.RunRequested) && (!pAdapter.RunInProgress))
                    {
                        if (!pAdapter.WaitForInstrumentReadyState())
                        {
                            pDB.Clear();
                            pAdapter.StopRun();
                            MessageBox.Show("Could not get instrument to ready state. Please check the instrument");
                            bAbort = true;
                            return;
                        }
                    }
                } while ((pAdapter.RunRequested) && (!pAdapter.RunInProgress));

                // activePhase is set to MRM_PHASE by DoPhase3MultiChargedOptimization just before
                // this thread starts.
                if (OPTIMATOR_PHASE.MRM_PHASE != activePhase)
                    return;

                do
                {
                    if (!pAdapter.RunInProgress)
                    {
                        pDB.Clear();
                        Thread.Sleep(2000);
                        continue;
                    }
                    QQQData qqq_data = pDB.Read();
                    if (qqq_data != null)
                    {
                        if (qqq_data.m_isPeakDetected == 1)
                        {
                            if ((qqq_data != null) && pAdapter.RunInProgress)
                            {
                                FillMultiCompoundMRMData(qqq_data);
                                qqq_data = null;
                            }
                        }
                        else
                        {
                            pDB.Clear();
                        }
                    }

                } while (pAdapter.RunRequested && (!bAbort && !bStop));
                if (pAdapter.IsErrorInAcqRun == true)
                {
                    throw new OptimizerException(pAdapter.ErrorInAcqRun);
                }
                if (bStop)
                {
                    pDB.Clear();
                    pAdapter.StopRun();
                }
                if (bAbort)
                {
                    pDB.Clear();
                    pAdapter.AbortRun();
                }
                pDB.Clear();
                m_DelegateThreadFinished = new DelegateThreadFinished(ThreadFinished);
                m_DelegateThreadFinished();
            }
            catch (Exception ex)
            {
                Utilities.CloseDebugFile();
                m_Exception = ex;
            }
            finally
            {
                m_DelegateThreadFinished = null;
            }
        }
        /// <summary>
        /// Kicks off the thread to read data from the Buffer object.
        /// The data collected is analysed by different phases differently.
        /// </summary>
        private void ReadData()
        {
            // Reader for the single-compound phases and the multi-compound MRM pass. After the
            // start-up loop it switches on activePhase: SIM sweeps pick the fragmentor and
            // precursor, the PI scan averages qualifying scans and picks product ions, the narrow
            // scan refines product m/z, and MRM phases record CE ramps and find optimum energies.
            // Every path that does not throw ends in ThreadFinished, including stops and aborts.
            string func = "Optimizer.ReadData";
            TraceMe.Entry(1, func);

            try
            {
                do
                {
                    if (pOptRunData.SampleIntroductionMethod == SampleIntroductionMethod.ChromatographicInjection ||
                        pOptRunData.SampleIntroductionMethod == SampleIntroductionMethod.LoopInjection)
                        Thread.Sleep(10000);
                    else
                        Thread.Sleep(2000);
                    if (pAdapter.IsErrorInAcqRun)
                    {
                        throw new OptimizerException(pAdapter.ErrorInAcqRun);
                    }
                    // In this reader a stop or abort during start-up still reports success, so
                    // StartReadingData does not throw on a user stop.
                    if (bAbort || bStop)
                    {
                        pDB.Clear();
                        pAdapter.StopRun();
                        ThreadFinished();
                        return;
                    }

                    if ((pAdapter.RunRequested) && (!pAdapter.RunInProgress))
                    {
                        // Readiness failure also reports success before setting bAbort, so the
                        // caller sees an abort rather than an exception.
                        if (!pAdapter.WaitForInstrumentReadyState())
                        {
                            pDB.Clear();
                            pAdapter.StopRun();
                            ThreadFinished();
                            MessageBox.Show("Could not get instrument to ready state. Please check the instrument");
                            bAbort = true;
                            return;
                        }
                    }
                } while ((pAdapter.RunRequested) && (!pAdapter.RunInProgress));
                if (pAdapter.IsErrorInAcqRun)
                {
                    throw new OptimizerException(pAdapter.ErrorInAcqRun);
                }
                switch (activePhase)
                {
                    case OPTIMATOR_PHASE.MS2SIM_PHASE:
                    case OPTIMATOR_PHASE.MS2SIM_FINE_PHASE:
                        {
                            float[] arrCurSteps;
                            if (activePhase == OPTIMATOR_PHASE.MS2SIM_PHASE)
                            {
                                TraceMe.TraceInfo(1, func, "Reading Data for MS2SIM_PHASE");
                                pOptRunData.GetFragSteps(ref pCmpdInfo, ref pMethodInfo, out frSteps);
                                arrCurSteps = new float[frSteps.Length];
                                frSteps.CopyTo(arrCurSteps, 0);
                            }
                            else
                            {
                                TraceMe.TraceInfo(1, func, "Reading Data for MS2SIM_FINE_PHASE");
                                pOptRunData.GetFragmentorFineSteps(out frFineSteps, pCmpdInfo);
                                arrCurSteps = new float[frFineSteps.Length];
                                frFineSteps.CopyTo(arrCurSteps, 0);
                            }
                            TraceMe.TraceInfo(5, func, "Setting-up fragmenter steps");
                            if (arrCurSteps != null)
                            {
                                TraceMe.TraceInfo(5, func, "Allocating memory for fragmenter steps results");
                                // Ramp rows follow the candidate precursors and columns the steps,
                                // so three candidates over five steps give 3 × 5; FillSIMData
                                // fills each cell with the best base peak abundance seen.
                                pResults.arrFragRamp = new float[arrPrecIons.Length, arrCurSteps.Length];
                            }
                            else
                            {
                                throw new OptimizerException("Too few fragmentor steps to proceed");
                            }
                            do
                            {
                                if (!pAdapter.RunInProgress)
                                {
                                    pDB.Clear();
                                    Thread.Sleep(2000);
                                    continue;
                                }
                                QQQData qqq_data = pDB.Read();
                                if ((qqq_data != null) && pAdapter.RunInProgress)
                                {
                                    FillSIMData(qqq_data, arrCurSteps);
                                    qqq_data = null;
                                }
                                else
                                {
                                    TraceMe.TracePrint(9, func, "No data item: Run in progress flag is " + pAdapter.RunInProgress.ToString());
                                }
                            } while (pAdapter.RunRequested && (!bAbort && !bStop));
                            if (pAdapter.IsErrorInAcqRun)
                            {
                                throw new OptimizerException(pAdapter.ErrorInAcqRun);
                            }

                            if (bStop)
                            {
                                pDB.Clear();
                                pAdapter.StopRun();
                                break;
                            }
                            if (bAbort)
                            {
                                pDB.Clear();
                                pAdapter.AbortRun();
                                break;
                            }
                            pDB.Clear();
                            float max = 0.0F;
                            string msg;
                            float[] maxValue = new float[arrPrecIons.Length];
                            float[] maxSteps = new float[arrPrecIons.Length];
                            int i, j;
                            Utilities.OpenDebugFile(activePhase, pCmpdInfo.CompInfo.name, Path.Combine(pOptRunData.OptimatorRunDataDirectory, DIR_LOG));
                            Utilities.WriteDebugString("Fragmentor Ramps : Phase 1");
                            pResults.SetPrecursorIons(arrPrecIons);
                            // With most-abundant mode or a known precursor, each candidate's
                            // maximum abundance and the step giving it are found; a known
                            // precursor then takes candidate 0, while an unknown one goes through
                            // the precursor selection rules.
                            if (pOptRunData.UseMostAbundantPrecursorIon || pCmpdInfo.CompInfo.bKnownPrecursorIon)
                            {
                                for (i = 0; i < pResults.arrFragRamp.GetLength(0); i++)
                                {
                                    max = 0.0F;
                                    for (j = 0; j < pResults.arrFragRamp.GetLength(1); j++)
                                    {
                                        msg = arrPrecIons[i].ToString();
                                        msg += "," + arrCurSteps[j].ToString();
                                        msg += "," + pResults.arrFragRamp[i, j].ToString();
                                        Utilities.WriteDebugString(msg);
                                        if (pResults.arrFragRamp[i, j] > max)
                                        {
                                            max = pResults.arrFragRamp[i, j];
                                            maxValue[i] = max;
                                            maxSteps[i] = arrCurSteps[j];
                                        }
                                        if (pResults.arrFragRamp[i, j] > maxValue[i])
                                        {
                                            maxValue[i] = pResults.arrFragRamp[i, j];
                                        }
                                    }
                                }
                                if (!pCmpdInfo.CompInfo.bKnownPrecursorIon)
                                {
                                    int selIndex = -1;
                                    // The rules choose among candidates using their maximum
                                    // abundances; -1 flags the compound NO_PRECURSOR with -1
                                    // selections, which makes the later phases skip it.
                                    pOptRunData.ApplyPrecursorSelectionRules(arrPrecIons, maxValue, out selIndex);

                                    if (selIndex != -1)
                                    {
                                        pResults.SelectedFragmentor = maxSteps[selIndex];
                                        // The selected precursor is rounded to one decimal, so
                                        // 301.0073 becomes 301.0; the fragmentor is the step at
                                        // which that candidate peaked.
                                        pResults.SelectedPrecursor = (float)Math.Round(arrPrecIons[selIndex],1);
                                    }
                                    else
                                    {
                                        pCmpdInfo.CompInfo.bFlagged = true;
                                        pCmpdInfo.CompInfo.flagID = OPT_ERROR_FLAG_ID.NO_PRECURSOR;
                                        pResults.SelectedFragmentor = -1;
                                        pResults.SelectedPrecursor = -1;
                                    }
                                }
                                else
                                {
                                    pResults.SelectedPrecursor = (float)Math.Round(arrPrecIons[0],1);
                                    pResults.SelectedFragmentor = maxSteps[0];
                                }
                                msg = "Selected Frag = " + pResults.SelectedFragmentor.ToString();
                                Utilities.WriteDebugString(msg);
                                msg = "Selected Ion  = " + pResults.SelectedPrecursor.ToString();
                                Utilities.WriteDebugString(msg);
                            }
                            else
                            {
                                //Select Fragmenter based on max abundance.
                                maxValue = new float[arrPrecIons.Length];
                                // Otherwise the same per-candidate maxima are computed afresh and
                                // passed to the selection rules, with the same flagging when none
                                // is chosen.
                                maxSteps = new float[arrPrecIons.Length];
                                for (i = 0; i < pResults.arrFragRamp.GetLength(0); i++)
                                {
                                    max = 0.0F;
                                    for (j = 0; j < pResults.arrFragRamp.GetLength(1); j++)
                                    {
                                        msg = arrPrecIons[i].ToString();
                                        msg += "," + arrCurSteps[j].ToString();
                                        msg += "," + pResults.arrFragRamp[i, j].ToString();
                                        Utilities.WriteDebugString(msg);
                                        if (pResults.arrFragRamp[i, j] > max)
                                        {
                                            max = pResults.arrFragRamp[i, j];
                                            maxValue[i] = max;
                                            maxSteps[i] = arrCurSteps[j];
                                        }
                                    }
                                }
                                int selIndex = -1;
                                pOptRunData.ApplyPrecursorSelectionRules(arrPrecIons, maxValue, out selIndex);
                                if (selIndex != -1)
                                {
                                    pResults.SelectedFragmentor = maxSteps[selIndex];
                                    pResults.SelectedPrecursor = (float)Math.Round(arrPrecIons[selIndex],1);
                                }
                                else
                                {
                                    pCmpdInfo.CompInfo.bFlagged = true;
                                    pCmpdInfo.CompInfo.flagID = OPT_ERROR_FLAG_ID.NO_PRECURSOR;
                                    pResults.SelectedFragmentor = -1;
                                    pResults.SelectedPrecursor = -1;
                                }
                            }
                            arrCurSteps = null;
                            Utilities.CloseDebugFile();
                            break;
                        }
                    case OPTIMATOR_PHASE.PISCAN_NARROW_PHASE:
                        {
                            try
                            {
                                // Only scans whose peak-detected flag is 0 are used; others clear
                                // the buffer. After the acquisition the best m/z and abundance per
                                // selected product ion are stored in the results.
                                TraceMe.TraceInfo(1, func, "Reading data for PISCAN_NARROW_PHASE");
                                Utilities.OpenDebugFile(activePhase, pCmpdInfo.CompInfo.name, Path.Combine(pOptRunData.OptimatorRunDataDirectory, DIR_LOG));
                                Utilities.WriteDebugString(DateTime.Now.ToString());
                                do
                                {
                                    if (!pAdapter.RunInProgress)
                                    {
                                        pDB.Clear();
                                        Thread.Sleep(2000);
                                        continue;
                                    }
                                    QQQData qqq_data = pDB.Read();
                                    if (qqq_data != null)
                                    {
                                        if (qqq_data.m_isPeakDetected == 0)
                                        {
                                            if ((qqq_data != null) && pAdapter.RunInProgress)
                                            {
                                                FillPIScanNarrowData(qqq_data);
                                                qqq_data = null;
                                            }
                                        }
                                        else
                                        {
                                            pDB.Clear();
                                        }
                                    }

                                } while (pAdapter.RunRequested && (!bAbort && !bStop));
                                if (pAdapter.IsErrorInAcqRun)
                                {
                                    throw new OptimizerException(pAdapter.ErrorInAcqRun);
                                }
                                if (bStop)
                                {
                                    pDB.Clear();
                                    pAdapter.StopRun();
                                    break;
                                }
                                if (bAbort)
                                {
                                    pDB.Clear();
                                    pAdapter.AbortRun();
                                    break;
                                }
                                pDB.Clear();
                                pResults.SetNarrowPIScanResults(arrNarrowProductIons, arrNarrowAbund);
                                Utilities.CloseDebugFile();

                            }
                            catch (Exception)
                            {
                                throw;
                            }
                            break;
                        }
                    case OPTIMATOR_PHASE.PISCAN_PHASE:
                        {
                            TraceMe.TraceInfo(1, func, "Reading data for PISCAN_PHASE");

                            // PI scan: the CE ramp gets PIScanMaxPeaks rows and one column more
                            // than the CE steps, and the accumulators are reset so FillPIScanData
                            // starts with new arrays sized by the first scan.
                            pOptRunData.GetCESteps(out ceSteps);
                            if (ceSteps != null)
                            {
                                pCmpdInfo.OptResults.tempArrCERamp = new float[pConfig.PIScanMaxPeaks, ceSteps.Length + 1];
                                cntCESteps = ceSteps.Length;
                            }
                            else
                            {
                                throw new OptimizerException("Too few Collision Energy steps to proceed in PIScan Phase");
                            }
                            pCmpdInfo.OptResults.currMaxIonsIndex = 0;
                            numDataRecords = 0;
                            arrX = null;
                            arrY = null;
                            arrAvg = null;
                            do
                            {
                                if (!pAdapter.RunInProgress)
                                {
                                    pDB.Clear();
                                    Thread.Sleep(2000);
                                    continue;
                                }
                                QQQData qqq_data = pDB.Read();
                                if (qqq_data != null)
                                {
                                    // Scans with peak-detected flag 0 are accumulated; an empty
                                    // read waits 2 s before polling again.
                                    if (qqq_data.m_isPeakDetected == 0)
                                    {
                                        if ((qqq_data != null) && pAdapter.RunInProgress)
                                        {
                                            FillPIScanData(qqq_data);
                                            qqq_data = null;
                                        }
                                    }
                                    else
                                    {
                                        pDB.Clear();
                                    }
                                }
                                else
                                    Thread.Sleep(2000);

                            } while (pAdapter.RunRequested && (!bAbort && !bStop));
                            if (pAdapter.IsErrorInAcqRun)
                            {
                                throw new OptimizerException(pAdapter.ErrorInAcqRun);
                            }
                            if (bStop)
                            {
                                pDB.Clear();
                                pAdapter.StopRun();
                                break;
                            }
                            if (bAbort)
                            {
                                pDB.Clear();
                                pAdapter.AbortRun();
                                break;
                            }
                            pDB.Clear();
                            int i, j;
                            // No qualifying scan flags the compound NO_PRODUCT and skips the
                            // averaging, so no division by zero occurs.
                            if (numDataRecords <= 0)
                            {
                                pCmpdInfo.CompInfo.bFlagged = true;
                                pCmpdInfo.CompInfo.flagID = OPT_ERROR_FLAG_ID.NO_PRODUCT;
                            }
                            if (!pCmpdInfo.CompInfo.bFlagged)
                            {
                                // Integer average per point: sums of 300 and 601 over 3 scans give
                                // 100 and 200.
                                for (i = 0; i < arrAvg.Length; i++)
                                {
                                    arrAvg[i] = arrAvg[i] / numDataRecords;
                                }
                                // numProdIons, seeded from the configuration, caps how many ions
                                // are collected and is then replaced by the number actually found.
                                numProdIons = FindCandidateProductIons(arrAvg);
                            }
                            else
                            {
                                numProdIons = 0;
                            }
                            if (numProdIons <= 0)
                            {
                                pCmpdInfo.CompInfo.bFlagged = true;
                                pCmpdInfo.CompInfo.flagID = OPT_ERROR_FLAG_ID.NO_PRODUCT;
                            }
                            else
                            {
                                // Every CE ramp cell starts at -1 to mark energies not yet
                                // measured.
                                pResults.arrCERamp = new float[numProdIons, cntCESteps];
                                for (i = 0; i < numProdIons; i++)
                                {
                                    for (j = 0; j < cntCESteps; j++)
                                    {
                                        pResults.arrCERamp[i, j] = -1;
                                    }
                                }
                                pResults.SetPhase2Results(this.maxIonList, this.maxCEList, this.maxAbund, this.numProdIons);
                            }
                            break;
                        }
                    case OPTIMATOR_PHASE.MRM_PHASE:
                    case OPTIMATOR_PHASE.DYNAMICMRM_PHASE:
                        TraceMe.TraceInfo(1, func, "Reading data for MRM/DMRM PHASE");
                        // Multi-method runs read from the chosen method, as DoPhase3Optimization
                        // did.
                        if (pOptRunData.MultiCompoundMultiMethodRun)
                        {
                            pMethodInfo = pOptRunData.Methods.GetMethodInfo(pOptRunData.MultiCompoundMethodId);
                        }
                        do
                        {
                            if (!pAdapter.RunInProgress)
                            {
                                pDB.Clear();
                                Thread.Sleep(2000);
                                continue;
                            }
                            QQQData qqq_data = pDB.Read();
                            if (qqq_data != null)
                            {
                                // MRM scans are used only when the peak-detected flag is 1, the
                                // opposite of the PI scan phases.
                                if (qqq_data.m_isPeakDetected == 1)
                                {
                                    if ((qqq_data != null) && pAdapter.RunInProgress)
                                    {
                                        if (pOptRunData.PerformMultiCompoundMRMRun)
                                        {
                                            FillMultiCompoundMRMData(qqq_data);
                                        }
                                        else
                                        {
                                            FillMRMData(qqq_data);
                                        }
                                        qqq_data = null;
                                    }
                                }
                                else
                                {
                                    pDB.Clear();
                                }
                            }

                        } while (pAdapter.RunRequested && (!bAbort && !bStop));
                        if (pAdapter.IsErrorInAcqRun)
                        {
                            throw new OptimizerException(pAdapter.ErrorInAcqRun);
                        }
                        if (bStop)
                        {
                            pDB.Clear();
                            pAdapter.StopRun();
                        }
                        else if (bAbort)
                        {
                            pDB.Clear();
                            pAdapter.AbortRun();
                        }
                        else
                        {
                            pDB.Clear();
                            // Multi-compound: every compound's optimum is found with its known
                            // product ion count. Single compound: finding zero ions flags it
                            // NO_RESULT.
                            if (pOptRunData.PerformMultiCompoundMRMRun)
                            {
                                int nCompounds = pMethodInfo.Compounds.Count;
                                for (int i = 0; i < nCompounds; i++)
                                {
                                    CompoundInfo currCompoundInfo = pMethodInfo.Compounds.GetCompoundInfo(i);
                                    float[,] arrCEFineSteps;
                                    pOptRunData.GetCEFineStepsForAllProductIons(out arrCEFineSteps, currCompoundInfo);
                                    int nProductNum = currCompoundInfo.CompInfo.prodIons.Count;
                                    currCompoundInfo.OptResults.FindOptimumIons(nProductNum, arrCEFineSteps, pOptRunData.OptimatorRunDataDirectory);
                                }
                            }
                            else
                            {
                                int numFoundIons = pCmpdInfo.OptResults.FindOptimumIons(numProdIons, ceFineSteps, pOptRunData.OptimatorRunDataDirectory);
                                if (numFoundIons <= 0)
                                {
                                    pCmpdInfo.CompInfo.bFlagged = true;
                                    pCmpdInfo.CompInfo.flagID = OPT_ERROR_FLAG_ID.NO_RESULT;
                                }
                            }

                        }
                        break;
                }
                // Normal end of every phase branch, including stops and aborts, which only break
                // out of the switch.
                m_DelegateThreadFinished = new DelegateThreadFinished(ThreadFinished);
                m_DelegateThreadFinished();
            }
            catch (Exception ex)
            {
                Utilities.CloseDebugFile();
                // Stored for StartReadingData to rethrow; ThreadFinished was not reached, so the
                // success flag stays false.
                m_Exception = ex;
                TraceMe.TraceException(1, func, ex);
            }
            finally
            {
                m_DelegateThreadFinished = null;
                TraceMe.Exit(1, func);
            }
        }

        /// <summary>
        /// Runs ReadData on a new thread and joins it at once, so the calling phase blocks until
        /// the acquisition has been read. A false success flag afterwards means ReadData threw, and
        /// its stored exception is rethrown here.
        /// </summary>
        private void StartReadingData()
        {
            thSt = new ThreadStart(ReadData);
            dataReaderThread = new Thread(thSt);
            m_ReadDataSuccessfully = false;
            dataReaderThread.Start();
            dataReaderThread.Join();
            if (!m_ReadDataSuccessfully)
                throw m_Exception;

        }

        /// <summary>
        /// The only place the success flag is set to true; it runs on the reader thread just before
        /// that thread exits.
        /// </summary>
        void ThreadFinished()
        {
            m_ReadDataSuccessfully = true;
        }
        #endregion read data

        #region fill data

        /// <summary>
        /// Handles one SIM scan of the combined run: the scan ID gives the compound key, a step map
        /// is rebuilt from that compound's coarse or fine fragmentor steps, and the scan's base
        /// peak abundance is stored at the column of the scan's fragmentor when it exceeds the
        /// value there. Step values must be distinct, since Hashtable.Add throws on a duplicate
        /// key.
        /// </summary>
        private void FillMultiCompoundSIMData(QQQData pData)
        {
            try
            {
                CompoundInfo cmpdInfo;
                string strKey = pOptRunData.GetCmpdKeyForScanNo(pData.m_scanID);
                cmpdInfo = pMethodInfo.Compounds.GetCompoundInfo(strKey);
                float[] arrSteps;
                if (activePhase == OPTIMATOR_PHASE.MS2SIM_PHASE)
                {
                    pOptRunData.GetFragSteps(ref cmpdInfo, ref pMethodInfo, out frSteps);
                    arrSteps = new float[frSteps.Length];
                    frSteps.CopyTo(arrSteps, 0);
                }
                else
                {
                    pOptRunData.GetFragmentorFineSteps(out frFineSteps, cmpdInfo);
                    arrSteps = new float[frFineSteps.Length];
                    frFineSteps.CopyTo(arrSteps, 0);
                }
                int cntFragSteps = arrSteps.Length;
                int nIndex = -1;
                pMap = new Hashtable(cntFragSteps);
                for (int i = 0; i < cntFragSteps; ++i)
                {
                    pMap.Add(arrSteps[i], i);
                }

                for (int i = 0; i < pData.m_mzArray.Length; ++i)
                {
                    float baseMass = (float)pData.m_mzArray.GetValue(i);
                    int abundance = (int)pData.m_abundanceArray.GetValue(i);
                    // The candidate loop is bounded by the field arrPrecIons, which the combined
                    // sweep leaves as a one-element array, and compares against the compound's own
                    // stored precursors.
                    for (int j = 0; j < arrPrecIons.Length; ++j)
                    {
                        if (Math.Abs(baseMass - cmpdInfo.OptResults.arrPrecursorIons[j]) <= pConfig.amuWindowPrecIon)
                        {
                            nIndex = j;
                            break;
                        }
                    }
                    if (nIndex != -1)
                    {
                        // The map is keyed by the step values, so the scan's fragmentor must match
                        // a step exactly to find its column.
                        int tempIndex = Convert.ToInt32(pMap[pData.m_fragmentor]);
                        // Keeps the maximum; the value recorded is the scan's base peak abundance,
                        // not the matched peak's own abundance.
                        if (cmpdInfo.OptResults.arrFragRamp[nIndex, tempIndex] < pData.m_basePeakAbundance)
                        {
                            cmpdInfo.OptResults.arrFragRamp[nIndex, tempIndex] = pData.m_basePeakAbundance;
                        }
                    }
                }

            }
            catch (OptimizerException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Single-compound SIM scan handler: builds the step map on first use, maps peaks to the
        /// first candidate precursor within amuWindowPrecIon, and keeps the largest base peak
        /// abundance for that candidate and fragmentor. Example: with candidates 301.0 and 323.0
        /// and a window of 0.5, a peak at 301.2 maps to row 0.
        /// </summary>
        private void FillSIMData(QQQData pData, float[] steps)
        {
            string func = "Optimizer.FillSIMData";
            TraceMe.Entry(5, func);
            int cntFragSteps = steps.Length;
            int nIndex = -1;
            try
            {
                // Built only when null; callers null pMap before each phase so the map matches the
                // current steps.
                if (pMap == null)
                {
                    TraceMe.TraceInfo(9, func, "Initializing hashtable for fragmentor steps");
                    pMap = new Hashtable(cntFragSteps);
                    for (int i = 0; i < cntFragSteps; ++i)
                    {
                        pMap.Add(steps[i], i);
                    }
                }
                for (int i = 0; i < pData.m_mzArray.Length; ++i)
                {
                    float baseMass = (float)pData.m_mzArray.GetValue(i);
                    int abundance = (int)pData.m_abundanceArray.GetValue(i);
                    TraceMe.TraceInfo(9, func, "Peak Index " + i.ToString() + ": " +
                        baseMass.ToString() + "," + abundance.ToString());
                    for (int j = 0; j < arrPrecIons.Length; ++j)
                    {
                        if (Math.Abs(baseMass - arrPrecIons[j]) <= pConfig.amuWindowPrecIon)
                        {
                            nIndex = j;
                            break;
                        }
                    }
                    if (nIndex != -1)
                    {
                        int index = Convert.ToInt32(pMap[pData.m_fragmentor]);
                        TraceMe.TraceInfo(9, func, "foundIndex = " + nIndex.ToString() + "; basePeakAbundance = " + pData.m_basePeakAbundance.ToString());
                        if (pResults.arrFragRamp[nIndex, index] < pData.m_basePeakAbundance)
                        {
                            pResults.arrFragRamp[nIndex, index] = pData.m_basePeakAbundance;
                        }
                    }
                }
            }
            catch (OptimizerException ex)
            {
                TraceMe.TraceException(5, func, ex);
                throw;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(5, func, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, func);
            }
        }

        /// <summary>
        /// Adds a PI scan to the average only when it carries signal: the first scan fixes the
        /// array sizes, each scan is copied in, peaks are found, and the scan is summed into arrAvg
        /// and counted only if the first reported peak is higher than averageSpectrumThreshold, as
        /// 1500 is against a threshold of 1000.
        /// </summary>
        private void FillPIScanData(QQQData pData)
        {
            int cntDataItems;
            bool bScan;
            try
            {
                cntDataItems = pData.m_mzArray.Length;
                // Sized by the first scan only; later scans are copied into the same arrays, so
                // they must not be longer, or CopyTo throws.
                if (arrX == null)
                {
                    arrX = new float[cntDataItems];
                }
                pData.m_mzArray.CopyTo(arrX, 0);
                if (arrY == null)
                {
                    arrY = new long[cntDataItems];
                    arrAvg = new long[cntDataItems];
                }
                pData.m_abundanceArray.CopyTo(arrY, 0);

                bScan = false;
                pPeakList = null;
                pPeakList = new RTCPeakList();
                // The peak finder needs a start and a constant spacing, taken from the first two
                // m/z points, so scans need at least two points.
                double xstart = (float)arrX[0];
                double xinterval = (float)(arrX[1] - arrX[0]);
                // Abundances are narrowed from long to int for the peak finder.
                Array dataArray = new int[arrY.Length];
                int[] tmpArrInt = new int[arrY.Length];
                int tmpCounter;
                for (tmpCounter = 0; tmpCounter < arrY.Length; ++tmpCounter)
                {
                    tmpArrInt[tmpCounter] = (Int32)arrY[tmpCounter];
                }
                Array.Copy(tmpArrInt, dataArray, arrY.Length);
                pRTCPeakFinder.FindPeaksFull(ref dataArray, xstart, xinterval, 1, ref pPeakList);
                int numPeaks = 0;
                if (pPeakList != null)
                {
                    Array MyArr = null;
                    pPeakList.GetPeakAttributeArray(0, ref MyArr);
                    if (MyArr != null)
                    {
                        pInfoArray = MyArr as RTC_PFSPeakAttributes[];
                        numPeaks = pInfoArray.Length;
                    }
                }
                if ((numPeaks > 0) &&
                    (pInfoArray[0].pkHeight > pConfig.averageSpectrumThreshold))
                {
                    bScan = true;
                }
                if (bScan)
                {
                    for (int i = 0; i < cntDataItems; i++)
                    {
                        arrAvg[i] = arrAvg[i] + arrY[i];
                    }
                    numDataRecords++;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Refines selected product ions from a narrow scan: peaks are found on the raw abundances,
        /// the first reported peak is used, or the second when the first lies within the precursor
        /// window and another exists. It is matched to the first selected ion within
        /// amuWindowProductIon, and its m/z, rounded to one decimal, and abundance are stored when
        /// higher than before; a peak at 150.04 with abundance 5000 matching ion 150.0 stores 150.0
        /// and 5000.
        /// </summary>
        private void FillPIScanNarrowData(QQQData pData)
        {
            int arrIndex = -1;
            int i = 0;
            Array abundanceArray = default(Array);

            try
            {
                double xstart = (float)pData.m_mzArray.GetValue(0);
                double xinterval = (float)pData.m_mzArray.GetValue(1) - xstart;
                pPeakList = null;
                pPeakList = new RTCPeakList();
                pRTCPeakFinder.FindPeaksFull(ref pData.m_abundanceArray, xstart, xinterval, 1, ref pPeakList);

                if (pPeakList != null)
                {
                    pPeakList.GetPeakAttributeArray(0, ref abundanceArray);
                    int numPeaks = 0;
                    if (abundanceArray != null)
                    {
                        pInfoArray = abundanceArray as RTC_PFSPeakAttributes[];
                        numPeaks = pInfoArray.Length;
                    }
                    if (numPeaks > 0)
                    {
                        float massValue = Convert.ToSingle(pInfoArray[0].pkApexX);
                        int abundanceValue = Convert.ToInt32(pInfoArray[0].pkHeight);
                        string perr = massValue.ToString() + "," + abundanceValue.ToString();
                        if ((Math.Abs(massValue - pResults.SelectedPrecursor) <= pConfig.amuWindowPrecIon)
                            && numPeaks > 1)
                        {
                            massValue = Convert.ToSingle(pInfoArray[1].pkApexX);
                            abundanceValue = Convert.ToInt32(pInfoArray[1].pkHeight);
                        }
                        for (i = 0; i < pResults.arrSelectedProductIons.GetLength(0); i++)
                        {
                            if (Math.Abs(massValue - pResults.arrSelectedProductIons[i, 0]) <= pConfig.amuWindowProductIon)
                            {
                                arrIndex = i;
                                break;
                            }
                        }
                        if (arrIndex != -1)
                        {
                            if (arrNarrowAbund[arrIndex] < abundanceValue)
                            {
                                arrNarrowProductIons[arrIndex] = (float)Math.Round(massValue, 1);
                                arrNarrowAbund[arrIndex] = abundanceValue;
                                perr = perr + ",Updated";
                                // Written to the debug file that ReadData opened for the narrow
                                // phase.
                                Utilities.WriteDebugString(perr);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Processes results from a phase 3 optimization. Populates temp structures as well as a map, according to the product
        /// ion list in results.
        /// </summary>
        private void FillMRMData(QQQData pData)
        {
            // On the first scan after the map is cleared, loads the compound's fine CE steps and
            // selected product ions, allocates the ramps, and builds for each product ion a map
            // from collision energy to ramp column.
            try
            {
                int arrIndex = -1;
                if (pCmpdInfo.OptResults.pArrMap == null)
                {
                    pCmpdInfo.OptResults.tempArrCERamp = null;
                    pCmpdInfo.OptResults.currMaxIonsIndex = 0;
                    if (activePhase == OPTIMATOR_PHASE.MRM_PHASE || activePhase == OPTIMATOR_PHASE.DYNAMICMRM_PHASE)
                    {
                        pOptRunData.GetCEFineStepsForAllProductIons(out ceFineSteps, pCmpdInfo);
                        pCmpdInfo.OptResults.GetSelectedProductIons(out pCmpdInfo.OptResults.tempArrProductIons);
                    }
                    if (ceFineSteps != null)
                    {
                        cntCESteps = ceFineSteps.GetLength(1);
                        pCmpdInfo.OptResults.tempArrCERamp = new float[ceFineSteps.GetLength(0), cntCESteps + 1];
                        pCmpdInfo.OptResults.arrCEFineRamp = new float[ceFineSteps.GetLength(0), cntCESteps];
                    }
                    else
                    {
                        throw new OptimizerException("Too few fragmentor steps to proceed");
                    }
                    pCmpdInfo.OptResults.pArrMap = new Dictionary<float, float>[pCmpdInfo.OptResults.tempArrProductIons.Length];
                    for (int i = 0; i < pCmpdInfo.OptResults.tempArrProductIons.Length; i++)
                    {
                        pCmpdInfo.OptResults.pArrMap[i] = new Dictionary<float, float>();
                        // Column 0 of each ramp row holds the ion's m/z, so step j maps to column
                        // j + 1: steps 10, 15, 20 map to 1, 2, 3. A repeated CE value maps to its
                        // last column.
                        for (int j = 0; j < cntCESteps; j++)
                        {
                            if (pCmpdInfo.OptResults.pArrMap[i].ContainsKey(ceFineSteps[i, j]))
                            {
                                pCmpdInfo.OptResults.pArrMap[i][ceFineSteps[i, j]] = j + 1;
                            }
                            else
                            {
                                pCmpdInfo.OptResults.pArrMap[i].Add(ceFineSteps[i, j], j + 1);
                            }
                        }
                    }
                }
                // Every iteration uses the scan's base peak m/z and abundance, so only the base
                // peak is recorded from each scan.
                for (int i = 0, arrSize = pData.m_mzArray.Length; i < arrSize; ++i)
                {
                    float baseMass = Convert.ToSingle(pData.m_basePeakMZ);
                    int abundance = Convert.ToInt32(pData.m_basePeakAbundance);

                    // Rows already holding an ion are searched first; a match within
                    // amuWindowProductIon keeps the larger abundance at that energy's column.
                    for (int j = 0; j < pCmpdInfo.OptResults.currMaxIonsIndex; ++j)
                    {
                        if (Math.Abs(baseMass - pCmpdInfo.OptResults.tempArrCERamp[j, 0]) <= pConfig.amuWindowProductIon)
                        {
                            arrIndex = j;
                            break;
                        }
                    }
                    int cePosition = -1;
                    if (arrIndex != -1)
                    {
                        cePosition = Convert.ToInt32(pCmpdInfo.OptResults.pArrMap[arrIndex][pData.m_collisionEnergy]);
                        if (pCmpdInfo.OptResults.tempArrCERamp[arrIndex, cePosition] < abundance)
                        {
                            pCmpdInfo.OptResults.tempArrCERamp[arrIndex, cePosition] = abundance;
                        }
                    }
                    else
                    {
                        // An unseen mass is checked against the selected product ions with a
                        // strict window; when one matches and a free row remains, the mass and
                        // abundance go into the next free row.
                        int index = -1;
                        for (index = 0; index < numProdIons; index++)
                        {
                            if (Math.Abs(baseMass - pCmpdInfo.OptResults.tempArrProductIons[index]) < pConfig.amuWindowProductIon)
                                break;
                        }
                        if (index < numProdIons)
                        {
                            if (pCmpdInfo.OptResults.currMaxIonsIndex < pCmpdInfo.OptResults.tempArrCERamp.GetLength(0))
                            {
                                if (pCmpdInfo.OptResults.pArrMap[index].ContainsKey(pData.m_collisionEnergy))
                                {
                                    cePosition = Convert.ToInt32(pCmpdInfo.OptResults.pArrMap[index][pData.m_collisionEnergy]);
                                    pCmpdInfo.OptResults.tempArrCERamp[pCmpdInfo.OptResults.currMaxIonsIndex, 0] = baseMass;
                                    pCmpdInfo.OptResults.tempArrCERamp[pCmpdInfo.OptResults.currMaxIonsIndex, cePosition] = abundance;

                                    pCmpdInfo.OptResults.currMaxIonsIndex++;
                                }
                                else
                                {
                                    // A collision energy missing from the map is logged with the
                                    // map's keys and values to the phase debug file, and the scan
                                    // is otherwise ignored.
                                    string errmsg;
                                    errmsg = "Collision Energy " + pData.m_collisionEnergy.ToString() + "  Is not present for MassIndex " +
                                               index.ToString() + "  Mass Value  = " +
                                               pCmpdInfo.OptResults.tempArrProductIons[index].ToString();

                                    Utilities.OpenDebugFile(activePhase, pCmpdInfo.CompInfo.name, Path.Combine(pOptRunData.OptimatorRunDataDirectory, DIR_LOG));
                                    Utilities.WriteDebugString(errmsg);
                                    errmsg = "Mass =, " + pData.m_basePeakMZ.ToString() + ",Collision Energy = ," +
                                    pData.m_collisionEnergy.ToString();
                                    Utilities.WriteDebugString(errmsg);
                                    ICollection cekeys = pCmpdInfo.OptResults.pArrMap[index].Keys;
                                    errmsg = "Keys = ,";
                                    foreach (float key in cekeys)
                                    {
                                        errmsg += key.ToString() + ",";
                                    }
                                    Utilities.WriteDebugString(errmsg);

                                    ICollection cevalues = pCmpdInfo.OptResults.pArrMap[index].Values;
                                    errmsg = "Values = ,";
                                    foreach (float value in cevalues)
                                    {
                                        errmsg += value.ToString() + ",";
                                    }
                                    Utilities.WriteDebugString(errmsg);
                                    Utilities.CloseDebugFile();

                                }
                            }
                            else
                            {
                                // All rows in use: the row masses, the current peak and the
                                // product ions are logged, and the scan is ignored.
                                Utilities.OpenDebugFile(activePhase, pCmpdInfo.CompInfo.name, Path.Combine(pOptRunData.OptimatorRunDataDirectory, DIR_LOG));
                                Utilities.WriteDebugString("Too many masses");
                                string perr = "";
                                for (int tempIndex = 0; tempIndex < pCmpdInfo.OptResults.tempArrCERamp.GetLength(0); tempIndex++)
                                {
                                    perr += pCmpdInfo.OptResults.tempArrCERamp[tempIndex, 0].ToString() + ",";
                                }
                                Utilities.WriteDebugString(perr);
                                perr = "";
                                perr = baseMass.ToString();
                                Utilities.WriteDebugString("Curent Peak value =   ," + perr);
                                Utilities.WriteDebugString("Product ions");
                                perr = "";
                                for (index = 0; index < numProdIons; index++)
                                {
                                    perr += pCmpdInfo.OptResults.tempArrProductIons[index].ToString() + ",";
                                }
                                Utilities.WriteDebugString(perr);
                                Utilities.CloseDebugFile();

                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }

        }
        /// <summary>
        /// Multi-compound MRM scan handler: the scan ID selects the compound, whose own results and
        /// known product ion count are used. The CE map is built on first use, leaving out negative
        /// CE entries, and each ion is stored in the row equal to its product ion index, so rows
        /// and maps line up.
        /// </summary>
        private void FillMultiCompoundMRMData(QQQData pData)
        {
            string func = "Optimizer.FillMultiCompoundMRMData";
            TraceMe.Entry(3, func);
            try
            {
                int arrIndex = -1;
                CompoundInfo pCompourdInfo;
                string strKey = pOptRunData.GetCmpdKeyForScanNo(pData.m_scanID);
                TraceMe.TraceInfo(3, func, "Scan ID used to get compound : " + pData.m_scanID.ToString());
                pCompourdInfo = pMethodInfo.Compounds.GetCompoundInfo(strKey);

                OptimizerResults pResults = pCompourdInfo.OptResults;
                // Overwrites the shared numProdIons with this compound's count for the loops
                // below.
                numProdIons = pCompourdInfo.CompInfo.prodIons.Count;
                TraceMe.TraceInfo(3, func, "No of product ions : " + numProdIons.ToString());
                if (pResults.pArrMap == null)
                {
                    if (activePhase == OPTIMATOR_PHASE.MRM_PHASE || activePhase == OPTIMATOR_PHASE.DYNAMICMRM_PHASE)
                    {
                        pOptRunData.GetCEFineStepsForAllProductIons(out ceFineSteps, pCompourdInfo);
                        pResults.GetSelectedProductIons(out pResults.tempArrProductIons);
                    }
                    if (ceFineSteps != null)
                    {
                        cntCESteps = ceFineSteps.GetLength(1);
                        pResults.tempArrCERamp = new float[ceFineSteps.GetLength(0), cntCESteps + 1];
                        pResults.arrCEFineRamp = new float[ceFineSteps.GetLength(0), cntCESteps];
                    }
                    else
                    {
                        throw new OptimizerException("Too few fragmentor steps to proceed");
                    }
                    pResults.pArrMap = new Dictionary<float, float>[pResults.tempArrProductIons.Length];
                    TraceMe.TraceInfo(3, func, "Value saved in CE ramp dictionary; for compound : " + pCompourdInfo.CompInfo.name);
                    for (int i = 0; i < pResults.tempArrProductIons.Length; i++)
                    {
                        pResults.pArrMap[i] = new Dictionary<float, float>();
                        for (int j = 0; j < cntCESteps; j++)
                        {
                            // Only non-negative CE values are mapped; Dictionary.Add throws if a
                            // value repeats for the same ion.
                            if (ceFineSteps[i, j] >= 0)
                            {
                                TraceMe.TraceInfo(3, func, 
                                    "Precursor Ion: " + pCompourdInfo.CompInfo.precIon.ToString()
                                    + ", Product Ion: " + pResults.tempArrProductIons[i].ToString()
                                    + ", Product Ion Index - " + i.ToString()
                                    + ", CE value: " + ceFineSteps[i, j].ToString()
                                    + ", CE step value: " + j.ToString());
                                pResults.pArrMap[i].Add(ceFineSteps[i, j], j + 1);
                            }
                        }
                    }
                }
                int arrSize = pData.m_mzArray.Length;
                TraceMe.TraceInfo(3, func, "CurrMaxIonsIndex : " + pResults.currMaxIonsIndex.ToString());
                for (int i = 0; i < arrSize; ++i)
                {
                    float baseMass = Convert.ToSingle(pData.m_basePeakMZ);
                    int abundance = Convert.ToInt32(pData.m_basePeakAbundance);

                    for (int j = 0; j < numProdIons; ++j)
                    {
                        // A zero in column 0 marks a row not yet assigned, so only filled rows are
                        // compared.
                        if (pResults.tempArrCERamp[j, 0] != 0)
                        {
                            if (Math.Abs(baseMass - pResults.tempArrCERamp[j, 0]) <= pConfig.amuWindowProductIon)
                            {
                                arrIndex = j;
                                break;
                            }
                        }
                    }
                    int cePosition = -1;
                    // A match updates the maximum only when the scan's collision energy is in that
                    // ion's map.
                    if (arrIndex != -1 && pResults.pArrMap[arrIndex].ContainsKey(pData.m_collisionEnergy))
                    {
                        TraceMe.TraceInfo(3, func,
                            "Key used for getting CE index: Product ion index-" + arrIndex.ToString() +
                                ", CE value- " + pData.m_collisionEnergy.ToString() +
                                " ; for Compound : " + pCompourdInfo.CompInfo.name);
                        cePosition = Convert.ToInt32(pResults.pArrMap[arrIndex][pData.m_collisionEnergy]);
                        if (pResults.tempArrCERamp[arrIndex, cePosition] < abundance)
                        {
                            pResults.tempArrCERamp[arrIndex, cePosition] = abundance;
                            TraceMe.TraceInfo(3, func,
                            "TempArrCeRamp Value for " + arrIndex.ToString() + " and " + cePosition.ToString() +
                                " : " + abundance.ToString());
                        }
                    }
                    else
                    {
                        int index = -1;
                        for (index = 0; index < numProdIons; index++)
                        {
                            if (Math.Abs(baseMass - pResults.tempArrProductIons[index]) < pConfig.amuWindowProductIon)
                                break;
                        }
                        if (index < numProdIons)
                        {
                            if (pResults.currMaxIonsIndex < pResults.tempArrCERamp.GetLength(0))
                            {
                                if (pResults.pArrMap[index].ContainsKey(pData.m_collisionEnergy))
                                {
                                    TraceMe.TraceInfo(3, func,
                                    "Key used for getting CE index: Mass index-" + index.ToString() + ", CE value- " + pData.m_collisionEnergy.ToString());
                                    cePosition = Convert.ToInt32(pResults.pArrMap[index][pData.m_collisionEnergy]);

                                    // The new mass goes into the product ion's own row, index,
                                    // rather than the next free row as in FillMRMData;
                                    // currMaxIonsIndex only counts the entries made.
                                    pResults.tempArrCERamp[index, 0] = baseMass;
                                    pResults.tempArrCERamp[index, cePosition] = abundance;
                                    TraceMe.TraceInfo(3, func,
                                    "Value stored in TempArrCERamp for " + pResults.currMaxIonsIndex.ToString() + " is " + baseMass.ToString());                                    
                                    pResults.currMaxIonsIndex++;
                                }
                                else
                                {
                                    string errmsg;
                                    errmsg = "Collision Energy " + pData.m_collisionEnergy.ToString() + "  Is not present for MassIndex " +
                                               index.ToString() + "  Mass Value  = " +
                                               pResults.tempArrProductIons[index].ToString();

                                    Utilities.OpenDebugFile(activePhase, pCompourdInfo.CompInfo.name,
                                                            Path.Combine(pOptRunData.OptimatorRunDataDirectory, DIR_LOG));
                                    Utilities.WriteDebugString(errmsg);
                                    errmsg = "Mass =, " + pData.m_basePeakMZ.ToString() + ",Collision Energy = ," +
                                    pData.m_collisionEnergy.ToString();
                                    Utilities.WriteDebugString(errmsg);
                                    ICollection cekeys = pResults.pArrMap[index].Keys;
                                    errmsg = "Keys = ,";
                                    foreach (float key in cekeys)
                                    {
                                        errmsg += key.ToString() + ",";
                                    }
                                    Utilities.WriteDebugString(errmsg);

                                    ICollection cevalues = pResults.pArrMap[index].Values;
                                    errmsg = "Values = ,";
                                    foreach (float value in cevalues)
                                    {
                                        errmsg += value.ToString() + ",";
                                    }
                                    Utilities.WriteDebugString(errmsg);
                                    Utilities.CloseDebugFile();

                                }
                            }
                            else
                            {
                                Utilities.OpenDebugFile(activePhase, pCompourdInfo.CompInfo.name, 
                                    Path.Combine(pOptRunData.OptimatorRunDataDirectory, DIR_LOG));
                                Utilities.WriteDebugString("Too many masses");
                                string perr = "";
                                for (int tempIndex = 0; tempIndex < pResults.tempArrCERamp.GetLength(0); tempIndex++)
                                {
                                    perr += pResults.tempArrCERamp[tempIndex, 0].ToString() + ",";
                                }
                                Utilities.WriteDebugString(perr);
                                perr = "";
                                perr = baseMass.ToString();
                                Utilities.WriteDebugString("Curent Peak value =   ," + perr);
                                Utilities.WriteDebugString("Product ions");
                                perr = "";
                                for (index = 0; index < numProdIons; index++)
                                {
                                    perr += pResults.tempArrProductIons[index].ToString() + ",";
                                }
                                Utilities.WriteDebugString(perr);
                                Utilities.CloseDebugFile();

                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                TraceMe.TraceException(3, func, ex);
                Console.WriteLine(ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, func);
            }
        }

        /// <summary>
        /// Processes accumulated data from phase 2 to find the collision energy with the highest product ion abundance for candidate
        /// product ions to analyse.
        /// </summary>
        private int FindCandidateProductIons(long[] arrData)
        {
            // Picks product ions from the averaged PI spectrum. Arrays are sized by numProdIons
            // and preset to -1, the averaged spectrum is logged, and peaks are found on it. Up to
            // PIScanMaxPeaks peaks are walked: those within the precursor window are skipped, the
            // walk ends at the first peak below productIonAbundThreshold or when numProdIons ions
            // are held, and peaks passing the product rules and not near a held ion are kept with
            // CE 0. Returns the count kept; later slots stay -1.
            int numIons;
            int arrIndex, index;
            Array pInfo = null;
            double xStart, xInterval;
            Array dataArray;
            int[] tmpArrInt;
            int tmpCounter;
            int numPeaks;
            float mzValue;
            long abundance;
            bool bGetValue;
            float mzInt, mzDecimal, mzEstimated;
            try
            {
                numIons = 0;
                maxIonList = new float[numProdIons];
                maxCEList = new float[numProdIons];
                maxAbund = new long[numProdIons];
                for (int i = 0; i < numProdIons; i++)
                {
                    maxIonList[i] = -1;
                    maxCEList[i] = -1;
                    maxAbund[i] = -1;
                }
                Utilities.OpenDebugFile(activePhase, pCmpdInfo.CompInfo.name, Path.Combine(pOptRunData.OptimatorRunDataDirectory, DIR_LOG));

                Utilities.WriteDebugString("DataRecords Used:," + Convert.ToString(numDataRecords));
                Utilities.WriteDebugString("X, AvgY");
                pPeakList = null;
                pPeakList = new RTCPeakList();
                // Start and spacing come from the stored m/z axis, as in FillPIScanData.
                xStart = (float)arrX[0];
                xInterval = (float)(arrX[1] - arrX[0]);
                dataArray = new int[arrData.Length];
                tmpArrInt = new int[arrData.Length];
                for (tmpCounter = 0; tmpCounter < arrData.Length; ++tmpCounter)
                {
                    Utilities.WriteDebugString(arrX[tmpCounter].ToString() + "," + arrData[tmpCounter].ToString());
                    tmpArrInt[tmpCounter] = (Int32)arrData[tmpCounter];
                }
                Array.Copy(tmpArrInt, dataArray, arrData.Length);
                pRTCPeakFinder.FindPeaksFull(ref dataArray, xStart, xInterval, 1, ref pPeakList);

                if (pPeakList != null)
                {
                    pPeakList.GetPeakAttributeArray(0, ref pInfo);
                    if (pInfo != null)
                    {
                        pInfoArray = pInfo as RTC_PFSPeakAttributes[];
                    }
                    numPeaks = pInfoArray.Length;
                    if (numPeaks > pConfig.PIScanMaxPeaks)
                    {
                        numPeaks = pConfig.PIScanMaxPeaks;
                    }
                    if (numPeaks > 0)
                    {
                        Utilities.WriteDebugString("Fragment Ion Info");
                        Utilities.WriteDebugString("mz , preMD, proNM, mz estimated");

                        for (index = 0; index < numPeaks; index++)
                        {
                            if (numIons == numProdIons)
                            {
                                break;
                            }
                            mzValue = (float)pInfoArray[index].pkApexX;
                            abundance = (long)pInfoArray[index].pkHeight;
                            if (Math.Abs(mzValue - pResults.SelectedPrecursor) <= pConfig.amuWindowPrecIon)
                            {
                                continue;
                            }

                            // break rather than continue: no peak listed after the first weak one
                            // is examined.
                            if (abundance < pConfig.productIonAbundThreshold)
                            {
                                break;
                            }
                            pOptRunData.ApplyProductSelectionRules(mzValue, abundance, out bGetValue);
                            if (bGetValue)
                            {
                                //check if the ion is already present.
                                bGetValue = true;
                                // Rejects a peak within amuWindowProductIon of an ion already
                                // kept.
                                for (arrIndex = 0; arrIndex < numIons; arrIndex++)
                                {
                                    if (Math.Abs(maxIonList[arrIndex] - mzValue) < pConfig.amuWindowProductIon)
                                    {
                                        bGetValue = false;
                                    }
                                }
                                if (bGetValue)
                                {
                                    // Estimated m/z: mzInt is the precursor's offset from its
                                    // nearest integer, scaled by the product to precursor ratio
                                    // and added to the product's nearest integer, then rounded.
                                    // Example: precursor 301.14 and peak 150.07 give 0.14 and 150,
                                    // and 150 + 0.0698 rounds to 150.1.
                                    mzInt = (float)(pResults.SelectedPrecursor - Math.Round(pResults.SelectedPrecursor, 0, MidpointRounding.AwayFromZero));
                                    mzDecimal = (float)Math.Round(mzValue, 0, MidpointRounding.AwayFromZero);
                                    mzEstimated = (mzValue / pResults.SelectedPrecursor) * mzInt;
                                    mzEstimated = (float)Math.Round(mzDecimal + mzEstimated, 1, MidpointRounding.AwayFromZero);
                                    Utilities.WriteDebugString(mzValue.ToString() + "," + mzInt.ToString() + "," + mzDecimal.ToString() + "," + mzEstimated.ToString());
                                    numIons++;
                                    // The estimate replaces the measured value only when
                                    // bUseEstimatedMZ is set; either way the stored m/z is rounded
                                    // to one decimal.
                                    if (pConfig.bUseEstimatedMZ)
                                    {
                                        mzValue = mzEstimated;
                                    }
                                    maxIonList[numIons - 1] = (float)Math.Round(mzValue, 1);
                                    maxAbund[numIons - 1] = abundance;
                                    maxCEList[numIons - 1] = 0;
                                }
                            }
                        }
                    }
                }
                Utilities.CloseDebugFile();

            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return numIons;
        }

        /// <summary>
        /// True when more than one charge state is given or the single one is above 1: [1] gives
        /// false, [2] and [1, 2] give true, and null gives false. An empty array reaches charges[0]
        /// and throws IndexOutOfRangeException, which is rethrown.
        /// </summary>
        private bool MultipleChargeStates(float[] charges)
        {
            try
            {
                if (charges == null)
                    return false;
                if (charges.Length > 1)
                    return true;
                if (charges[0] > 1)
                    return true;
                return false;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

        }
        #endregion fill data
        /// <summary>
        /// Reads a fixed text file into arrData in two passes: the first counts lines to size the
        /// array, the second parses each line with Convert.ToInt64, which throws FormatException on
        /// a non-numeric line.
        /// </summary>
        private void ReadDataFromFile(out long[] arrData)
        {
            arrData = null;
            StreamReader sr = new StreamReader("C:\\temp\\datafile.txt");
            string str;
            long count = 0;
            while (true)
            {
                if (sr.EndOfStream)
                {
                    break;
                }
                sr.ReadLine();
                count++;
            }
            arrData = new long[count];
            long index = 0;
            sr.Close();
            sr = new StreamReader("C:\\temp\\datafile.txt");
            while (true)
            {
                if (sr.EndOfStream)
                {
                    break;
                }
                str = sr.ReadLine();
                arrData[index] = Convert.ToInt64(str);
                index++;
            }
        }

        /// <summary>
        /// Raises the event synchronously on the calling thread; with no subscribers the status is
        /// dropped.
        /// </summary>
        protected virtual void OnOptimatorStatusEvent(OptimatorStatusEventArgs e)
        {
            if (OptimatorStatusEvent != null)
                OptimatorStatusEvent(this, e);
        }
        #region IDisposable Members

        /// <summary>
        /// Disposes the static adapter and clears it, so every instance is without an adapter until
        /// Init or InitOffline runs again.
        /// </summary>
        public void Dispose()
        {
            pAdapter.Dispose();
            pAdapter = null;
        }

        #endregion
    }
}
