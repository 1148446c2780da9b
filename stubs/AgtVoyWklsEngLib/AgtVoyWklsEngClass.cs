// Stand-in for the worklist engine (a COM server that runs worklists on the instrument): a connected, idle engine with
// no instrument attached. A worklist (or a single sample) it is told to run stays running (where no acquisition is joined) until
// it is aborted or paused, which ends the execution with that result; it tells the start and the end of each execution.
// Where the samples are acquired (AcquireSample, joined by the launcher to the acquisition engine), the worklist runs them in
// turn on the engine's own thread and then completes (fails where an acquisition fails, as for a sample no device acquires);
// so does a single sample. An abort or pause ends the sample being acquired (AbortSample). Each run drives the project's sample
// data manager (067), which makes each sample's data file, and the worklist engine's manager (072, given the acquisition engine,
// which loads each sample's method before the sample runs).
using IAgtVoySampleDataMgr = Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.IAgtVoySampleDataMgr;
using TallalorVoyWorklistEngMgr = Agilent.MassSpectrometry.LCMSAcquisition.MidaZo.TallalorVoyWorklistEngMgr;

namespace AgtVoyWklsEngLib
{
    public class AgtVoyWklsEngClass : AgtVoyWklsEng
    {
        object running;
        int runs; // the number of the latest run: a run's own thread ends only that run (not one started after it was aborted or paused)
        EnumPauseStatus pauseStatus = EnumPauseStatus.NotPaused;

        public event IAgtVoyWklsEngEvents_NotifyChangeEventHandler NotifyChange;
        public event IAgtVoyWklsEngEvents_OnRunStartEventHandler OnRunStart;
        public event IAgtVoyWklsEngEvents_OnJobRunStartEventHandler OnJobRunStart;
        public event IAgtVoyWklsEngEvents_OnAcquisitionSampleRunEndEventHandler OnAcquisitionSampleRunEnd;
        public event IAgtVoyWklsEngEvents_OnExecutionCompleteEventHandler OnExecutionComplete;

        public void RunWorklist(object pWorklistDataManager)
        {
            if (running != null)
                throw new System.InvalidOperationException("A worklist is already running.");
            running = pWorklistDataManager;
            int run = ++runs;
            pauseStatus = EnumPauseStatus.NotPaused;
            IAgtVoyWklsEngEvents_OnRunStartEventHandler handler = OnRunStart;
            if (handler != null)
                handler(0);
            var worklist = pWorklistDataManager as AGTPICWORKLISTLib.IAgtPicWklDataManager;
            System.Func<string, string, bool> acquire = AcquireSample;
            if (acquire != null && worklist != null)
                System.Threading.ThreadPool.QueueUserWorkItem(delegate
                {
                    try
                    {
                        var data = DataManager();
                        var manager = Manager();
                        data.SetWorklistDataManager(worklist);
                        int jobs = worklist.GetJobCount(1);
                        for (int job = 1; job <= jobs; job++)
                        {
                            if (!Runs(run))
                                return;
                            AGTPICWORKLISTLib.SWkl_SampleInfo sample = worklist.get_Sample(1, job);
                            if (!Job(data, manager, 0, job, sample.m_bstrAcqMethod, sample.m_bstrDataFileName))
                            {
                                data.ExecutionCompleted(false);
                                return;
                            }
                        }
                        data.ExecutionCompleted(true);
                        if (jobs > 0 && Runs(run))
                            End(EnumWklRunResultState.Normal);
                    }
                    catch (System.Exception)
                    {
                        if (Runs(run))
                            End(EnumWklRunResultState.Failed);
                    }
                });
        }

        /// <summary>Acquires a sample's method (folder) into its data file on a device, telling whether one acquired it.</summary>
        public System.Func<string, string, bool> AcquireSample;

        /// <summary>Ends the acquisition of the sample being acquired.</summary>
        public System.Action AbortSample;

        /// <summary>The acquisition engine, handed to the worklist engine's manager at a run's start.</summary>
        public System.Func<object> AcquisitionEngine;

        static IAgtVoySampleDataMgr DataManager()
        {
            IAgtVoySampleDataMgr data = new Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.AgtVoySampleDataMgr();
            data.Initialize();
            return data;
        }

        TallalorVoyWorklistEngMgr Manager()
        {
            var manager = new TallalorVoyWorklistEngMgr();
            Record(() => manager.Init(AcquisitionEngine == null ? null : AcquisitionEngine()));
            return manager;
        }

        /// <summary>What the manager could not do (no data store running, say) goes to the engine's log; the sample still runs.</summary>
        static void Record(System.Action call)
        {
            try { call(); }
            catch (System.Exception e) { System.Diagnostics.Trace.TraceWarning("Worklist engine manager: " + e.Message); }
        }

        /// <summary>One sample job: the acquisition engine loads the sample's method (where it names one), the sample data manager
        /// makes its data file, the manager saves the devices' values and the loaded method's report into it, a device acquires it
        /// (acquiring, then acquired) and the job ends; false when stopped.</summary>
        bool Job(IAgtVoySampleDataMgr data, TallalorVoyWorklistEngMgr manager, int batch, int job, string method, string dataFile)
        {
            var engine = AcquisitionEngine == null ? null : AcquisitionEngine() as AgtVoyAcgEngLib.IAgtVoyAcqEng;
            bool migrated = false, pretreatMigrated = false;
            if (engine != null && !string.IsNullOrEmpty(method))
                engine.LoadMethod(method, true, ref migrated, ref pretreatMigrated);
            data.JobRunStarted(batch, job);
            Record(() => manager.SaveDataFileInfo(dataFile, "Start"));
            Record(() => manager.SaveReportXml(dataFile));
            data.SetAcquisitionTime(dataFile, System.DateTime.UtcNow);
            data.SetAcquisitionState(dataFile, 1);
            if (!AcquireSample(method, dataFile))
                return false;
            data.SetAcquisitionState(dataFile, 2);
            data.JobRunEnded(batch, job);
            return true;
        }

        public void RunWorklistEx2(object pWorklistDataManager, bool bLockedMode, object pCompliance, object pSecurity) { RunWorklist(pWorklistDataManager); }

        /// <summary>Ends the sample being acquired (its run's thread no longer ends the run), then tells the end (whose listeners
        /// may wait on the user).</summary>
        public void AbortExecution()
        {
            runs++;
            if (AbortSample != null)
                AbortSample();
            End(EnumWklRunResultState.Abort);
        }

        public void AbortExecutionEx2(object pCompliance, object pSecurity) { AbortExecution(); }

        public void PauseExecution() { PauseExecutionEx2(null, null); }

        /// <summary>No sample is being acquired, so the pause takes effect at once.</summary>
        public void PauseExecutionEx2(object pCompliance, object pSecurity)
        {
            if (running == null)
                return;
            pauseStatus = EnumPauseStatus.PauseCompleted;
            End(EnumWklRunResultState.Paused);
            if (AbortSample != null)
                AbortSample();
        }

        public EnumPauseStatus GetPauseStatus() { return pauseStatus; }

        public bool IsRunning() { return running != null; }

        public bool IsThisWorklistRunning(object pWorklistDataManager) { return running != null && ReferenceEquals(running, pWorklistDataManager); }

        object dataManager;

        /// <summary>The running worklist's data manager, else the engine's own (made on first request).</summary>
        public object GetWorklistDataManager() { return running ?? (dataManager ?? (dataManager = new AGTPICWORKLISTLib.AgtPicWklDataManagerClass())); }

        /// <summary>No worklist is loaded in the engine: no worklist name.</summary>
        public string GetWorklistNameLoaded() { return string.Empty; }

        /// <summary>No sample is being acquired: no sample identifier and no information.</summary>
        public void GetCurrentAcquisitionSampleInfo2(out object pvSampleIdentifier, out string pbstrSampleInfo)
        {
            bool sampleRunning = running != null && ReferenceEquals(running, runningSampleInfo);
            pvSampleIdentifier = sampleRunning ? (object)(-1) : null;
            pbstrSampleInfo = sampleRunning ? runningSampleInfo : string.Empty;
        }

        /// <summary>The engine lets go of the worklist it runs, telling no one.</summary>
        public void Shutdown() { running = null; }

        string runningSampleInfo;

        /// <summary>Runs one sample (batch 1, job 1, a sample job), its sample information the current acquisition's: the
        /// sample starts on the engine's own thread after the call returns, which tells its start from there, and is acquired
        /// (its Method and Data File fields) by a device, then completes; where no device acquires it, it stays running until
        /// it is aborted.</summary>
        public void RunSampleEx2(string bstrSampleInfoXml, string bstrRunExecInfoXml, bool bLockedMode, object pCompliance, object pSecurity)
        {
            if (running != null)
                throw new System.InvalidOperationException("A worklist is already running.");
            running = runningSampleInfo = bstrSampleInfoXml ?? string.Empty;
            pauseStatus = EnumPauseStatus.NotPaused;
            int run = ++runs;
            System.Threading.ThreadPool.QueueUserWorkItem(delegate
            {
                if (!Runs(run)) // aborted before it started
                    return;
                if (OnRunStart != null)
                    OnRunStart(1);
                if (OnJobRunStart != null)
                    OnJobRunStart(1, 1, EnumJobType.Sample);
                string sample = runningSampleInfo, method = null, dataFile = null;
                try
                {
                    if (AcquireSample == null)
                        return;
                    foreach (System.Xml.Linq.XElement field in System.Xml.Linq.XElement.Parse(sample == string.Empty ? "<SampleInfo/>" : sample).Descendants("Field"))
                        if ((string)field.Element("Name") == "Method")
                            method = (string)field.Element("Value");
                        else if ((string)field.Element("Name") == "Data File")
                            dataFile = (string)field.Element("Value");
                    var data = DataManager();
                    data.SetSampleInfo(sample, bstrRunExecInfoXml);
                    bool acquired = Job(data, Manager(), -1, 1, method, dataFile);
                    data.ExecutionCompleted(acquired);
                    if (acquired && Runs(run))
                        End(EnumWklRunResultState.Normal);
                }
                catch (System.Exception)
                {
                    if (Runs(run))
                        End(EnumWklRunResultState.Failed);
                }
            });
        }

        /// <summary>The running job: 0 when idle, 1 (a sample job) while a run goes on.</summary>
        public void GetCurrentJobID(out object pvJobID, out EnumJobType penumJobType)
        {
            pvJobID = running == null ? 0 : 1;
            penumJobType = EnumJobType.Sample;
        }

        /// <summary>The running job's index in its batch (-1 when idle).</summary>
        public int GetCurrentJobIndex(ref object pvJobID) { return running == null ? -1 : 0; }

        /// <summary>Whether the given run is the one going on.</summary>
        bool Runs(int run) { return run == runs && running != null; }

        void End(EnumWklRunResultState result)
        {
            if (System.Threading.Interlocked.Exchange(ref running, null) == null) // ended once, by whichever thread comes first
                return;
            IAgtVoyWklsEngEvents_OnExecutionCompleteEventHandler handler = OnExecutionComplete;
            if (handler != null)
                handler(result, 0, string.Empty);
        }
    }
}
