// Stand-in for the worklist engine (a COM server that runs worklists on the instrument): a connected, idle engine with
// no instrument attached. A worklist it is told to run stays running (no sample is acquired) until it is aborted or
// paused, which ends the execution with that result; it records the worklists it was given and raises its events.
using System.Collections.Generic;
using System.Xml.Linq;

namespace AgtVoyWklsEngLib
{
    public class AgtVoyWklsEngClass : AgtVoyWklsEng
    {
        object running;
        EnumPauseStatus pauseStatus = EnumPauseStatus.NotPaused;

        /// <summary>The worklists the engine was told to run, in order.</summary>
        public readonly List<object> RunWorklists = new List<object>();

        /// <summary>The console's worklist data manager the engine holds (none until one is handed to it).</summary>
        public object WorklistDataManager { get; set; }

        string worklistName = string.Empty;

        /// <summary>The path of the worklist loaded in the engine; a change is told to the listeners.</summary>
        public string WorklistName
        {
            get { return worklistName; }
            set
            {
                worklistName = value ?? string.Empty;
                IAgtVoyWklsEngEvents_NotifyChangeEventHandler handler = NotifyChange;
                if (handler != null)
                    handler(string.Empty, new XElement("Event", Item("EventType", "OnLoadedWorklistChange"), Item("EventMessage", string.Empty),
                        Item("EventParam1", worklistName)).ToString(SaveOptions.DisableFormatting));
            }
        }

        public event IAgtVoyWklsEngEvents_NotifyChangeEventHandler NotifyChange;
        public event IAgtVoyWklsEngEvents_OnJobRunStartEventHandler OnJobRunStart;
        public event IAgtVoyWklsEngEvents_OnAcquisitionSampleRunEndEventHandler OnAcquisitionSampleRunEnd;
        public event IAgtVoyWklsEngEvents_OnExecutionCompleteEventHandler OnExecutionComplete;

        public void RunWorklist(object pWorklistDataManager)
        {
            if (running != null)
                throw new System.InvalidOperationException("A worklist is already running.");
            RunWorklists.Add(pWorklistDataManager);
            running = pWorklistDataManager;
            pauseStatus = EnumPauseStatus.NotPaused;
        }

        public void RunWorklistEx2(object pWorklistDataManager, bool bLockedMode, object pCompliance, object pSecurity) { RunWorklist(pWorklistDataManager); }

        public void AbortExecution() { End(EnumWklRunResultState.Abort); }

        public void AbortExecutionEx2(object pCompliance, object pSecurity) { AbortExecution(); }

        /// <summary>No sample is being acquired, so the pause takes effect at once.</summary>
        public void PauseExecutionEx2(object pCompliance, object pSecurity)
        {
            if (running == null)
                return;
            pauseStatus = EnumPauseStatus.PauseCompleted;
            End(EnumWklRunResultState.Paused);
        }

        public EnumPauseStatus GetPauseStatus() { return pauseStatus; }

        public bool IsRunning() { return running != null; }

        public bool IsThisWorklistRunning(object pWorklistDataManager) { return running != null && ReferenceEquals(running, pWorklistDataManager); }

        public object GetWorklistDataManager() { return WorklistDataManager; }

        public string GetWorklistNameLoaded() { return worklistName; }

        /// <summary>No sample is being acquired: no sample identifier and no information.</summary>
        public void GetCurrentAcquisitionSampleInfo2(out object pvSampleIdentifier, out string pbstrSampleInfo)
        {
            pvSampleIdentifier = null;
            pbstrSampleInfo = string.Empty;
        }

        /// <summary>Event XML items as the callers read them: a Name and its Value.</summary>
        static XElement Item(string name, string value) { return new XElement("Item", new XElement("Name", name), new XElement("Value", value)); }

        void End(EnumWklRunResultState result)
        {
            if (running == null)
                return;
            running = null;
            IAgtVoyWklsEngEvents_OnExecutionCompleteEventHandler handler = OnExecutionComplete;
            if (handler != null)
                handler(result, 0, string.Empty);
        }
    }
}
