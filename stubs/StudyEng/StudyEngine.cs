// Stand-in for the study engine (a COM server that runs studies on the instrument): an idle engine with no instrument that keeps the pending and completed study queues, the current study, queue status, console lock and settings, and raises NotifyChanged for each change as the server's events reach a caller: on the message loop of the thread that listens, after the call has returned.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using TelriVio;

namespace StudyEng
{
    public partial class StudyEngine : TallalorStudyEng
    {
        readonly List<StudyEntry> pending = new List<StudyEntry>();
        readonly List<StudyEntry> completed = new List<StudyEntry>();
        StudyEntry current;
        int lastId;
        EnumQueueStatus status = EnumQueueStatus.QUEUESTATUS_IDLE;
        bool locked;
        /// <summary>The engine's configuration as it starts: nothing stops or locks, no standby script ("-1" is on, "0" off).</summary>
        string settings = "<StudyEngineConfiguration><StopQueueOnStudyError>0</StopQueueOnStudyError><LockConsoleOnQueueStart>0</LockConsoleOnQueueStart>" +
            "<AcquireDataInLockedMode>0</AcquireDataInLockedMode><StandbyScript><ExecuteScript>0</ExecuteScript><WaitTime>0</WaitTime><ScriptInfo>" +
            "<DisplayString /><EngineName /><ProjectName /><ModuleName /><ProcedureName /><InParameter /></ScriptInfo></StandbyScript></StudyEngineConfiguration>";

        /// <summary>Each listener with a window of the thread that joined, whose message loop hands it the events.</summary>
        readonly List<KeyValuePair<ITallalorStudyEngEvents_NotifyChangedEventHandler, Control>> listeners = new List<KeyValuePair<ITallalorStudyEngEvents_NotifyChangedEventHandler, Control>>();

        public event ITallalorStudyEngEvents_NotifyChangedEventHandler NotifyChanged
        {
            add
            {
                Control loop = new Control();
                GC.KeepAlive(loop.Handle);
                lock (listeners)
                    listeners.Add(new KeyValuePair<ITallalorStudyEngEvents_NotifyChangedEventHandler, Control>(value, loop));
            }
            remove
            {
                lock (listeners)
                {
                    int i = listeners.FindLastIndex(l => l.Key == value);
                    if (i < 0)
                        return;
                    listeners[i].Value.Dispose();
                    listeners.RemoveAt(i);
                }
            }
        }

        public void Initialize() { }

        public void Shutdown()
        {
            StopStudyQueue(EnumQueueStopType.QUEUESTOP_IMMEDIATE);
        }

        public void GetProcessID(out int lProcessID) { lProcessID = Process.GetCurrentProcess().Id; }

        public void SetLauncherDetails(object pUnknown) { }

        public void SetWklsEngDetails(object pUnknown) { }

        public void SetStudyEngSettings(string bstrStudyEngSettingsXML)
        {
            settings = bstrStudyEngSettingsXML;
            Save();
        }

        public void GetStudyEngSettings(out string pbstrStudyEngSettingsXML) { pbstrStudyEngSettingsXML = settings; }

        /// <summary>Queues the study in the given folder with a new ID; its study XML is read from the folder.</summary>
        public void AddStudy(string bstrStudyFilePath)
        {
            Queue(new StudyEntry((++lastId).ToString(), bstrStudyFilePath));
        }

        /// <summary>Adds the study to the pending queue; a queue that was empty can now be started, which the queue status tells.</summary>
        void Queue(StudyEntry study)
        {
            bool wasEmpty = !Queued().Any();
            pending.Add(study);
            Notify("PendingStudyQueueUpdated", null);
            if (wasEmpty)
                Notify("QueueStatusChanged", null);
        }

        public void DeleteStudy(string lStudyID)
        {
            pending.Remove(Find(pending, lStudyID));
            Notify("PendingStudyQueueUpdated", null);
        }

        public void MoveStudyUp(string lStudyID) { Move(lStudyID, -1); }

        public void MoveStudyDown(string lStudyID) { Move(lStudyID, 1); }

        void Move(string id, int by)
        {
            StudyEntry study = Find(pending, id);
            int to = pending.IndexOf(study) + by;
            if (to < 0 || to >= pending.Count)
                return;
            pending.Remove(study);
            pending.Insert(to, study);
            Notify("PendingStudyQueueUpdated", null);
        }

        /// <summary>Reads the study XML again for the pending or current study in that folder.</summary>
        public void UpdateStudy(string bstrStudyPath)
        {
            foreach (StudyEntry study in Queued().Where(s => s.IsAt(bstrStudyPath)))
                study.Reload();
            Notify("PendingStudyQueueUpdated", null);
        }

        public void GetStudyQueue(ref Array pStudyIDArray, ref Array pbstrStudyFilePathArray) { Fill(pending, ref pStudyIDArray, ref pbstrStudyFilePathArray); }

        /// <summary>Completed studies, the last one ended first.</summary>
        public void GetCompletedStudies(ref Array pStudyIDArray, ref Array pbstrStudyFilePathArray) { Fill(completed, ref pStudyIDArray, ref pbstrStudyFilePathArray); }

        /// <summary>
        /// Runs the stopped current study again (from its start or resumed: with no instrument no sample
        /// has been acquired, so both are the same), or skips it to the completed studies, or takes the
        /// first pending study. The study then stays current while the queue runs, until a stop.
        /// </summary>
        public void StartStudyQueue(EnumQueueStartType EnumQueueStartType)
        {
            if (status == EnumQueueStatus.QUEUESTATUS_RUNNING)
                return;
            if (current != null && EnumQueueStartType == EnumQueueStartType.QUEUESTART_SKIP_CURRSTUDY)
                EndCurrentStudy();
            if (current == null && pending.Count > 0)
            {
                current = pending[0];
                pending.RemoveAt(0);
                Notify("PendingStudyQueueUpdated", null);
            }
            if (current == null)
            {
                SetStatus(EnumQueueStatus.QUEUESTATUS_IDLE);
                return;
            }
            SetStatus(EnumQueueStatus.QUEUESTATUS_RUNNING);
            Notify("QueueStarted", null);
            Notify("StudyStarted", current.Xml);
        }

        /// <summary>
        /// No sample is being acquired, so every stop takes effect at once; stopping after the current
        /// study also ends that study. A stopped study stays current and can be started again.
        /// </summary>
        public void StopStudyQueue(EnumQueueStopType EnumQueueStopType)
        {
            if (status != EnumQueueStatus.QUEUESTATUS_RUNNING)
                return;
            if (EnumQueueStopType == EnumQueueStopType.QUEUESTOP_CURRENT_STUDY)
                EndCurrentStudy();
            SetStatus(EnumQueueStatus.QUEUESTATUS_STOPPED);
            Notify("QueueEnded", null);
        }

        public void StartStudyQueueEx(EnumQueueStartType EnumQueueStartType, object pCompliance, object pSecurity) { StartStudyQueue(EnumQueueStartType); }

        public void StopStudyQueueEx(EnumQueueStopType EnumQueueStopType, object pCompliance, object pSecurity) { StopStudyQueue(EnumQueueStopType); }

        public EnumQueueStatus QueueStatus { get { return status; } }

        public bool Lock
        {
            get { return locked; }
            set
            {
                if (locked == value)
                    return;
                locked = value;
                Notify("LockStatusChanged", value.ToString());
            }
        }

        public void DeleteCompletedStudy(string lStudyID)
        {
            completed.Remove(Find(completed, lStudyID));
            Notify("CompletedStudyQueueUpdated", null);
        }

        /// <summary>Puts a completed study back at the end of the pending queue, with its study XML read again.</summary>
        public void ResubmitCompletedStudy(string lStudyID, EnumStudyStartType EnumStudyStartType)
        {
            StudyEntry study = Find(completed, lStudyID);
            study.Reload();
            completed.Remove(study);
            Queue(study);
            Notify("CompletedStudyQueueUpdated", null);
        }

        public bool CanBeStarted() { return status != EnumQueueStatus.QUEUESTATUS_RUNNING && Queued().Any(); }

        public bool CanBeStopped() { return status == EnumQueueStatus.QUEUESTATUS_RUNNING; }

        public string GetCurrentStudy() { return current == null ? string.Empty : current.Xml; }

        /// <summary>The plate locations of the current and pending studies.</summary>
        public void GetPlatesInUse(ref Array pbstrPlatesInUse)
        {
            pbstrPlatesInUse = Queued().Select(s => Field(s.Xml, "PlateLocation")).Where(p => !string.IsNullOrEmpty(p)).Distinct().ToArray();
        }

        public bool IsStudyInPendingQueue(string bstrStudyFilePath) { return pending.Exists(s => s.IsAt(bstrStudyFilePath)); }

        IEnumerable<StudyEntry> Queued()
        {
            return new[] { current }.Where(s => s != null).Concat(pending);
        }

        void EndCurrentStudy()
        {
            StudyEntry study = current;
            current = null;
            completed.Insert(0, study);
            Notify("StudyEnded", study.Xml);
            Notify("CompletedStudyQueueUpdated", null);
        }

        void SetStatus(EnumQueueStatus value)
        {
            status = value;
            Notify("QueueStatusChanged", null);
        }

        static StudyEntry Find(List<StudyEntry> queue, string id)
        {
            StudyEntry study = queue.Find(s => s.Id == id);
            if (study == null)
                throw new ArgumentException("No study with ID " + id + " in the queue.", "lStudyID");
            return study;
        }

        static void Fill(List<StudyEntry> queue, ref Array ids, ref Array xmls)
        {
            ids = queue.Select(s => s.Id).ToArray();
            xmls = queue.Select(s => s.Xml).ToArray();
        }

        static string Field(string studyXml, string name)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(studyXml);
            XmlNode node = doc.SelectSingleNode("//StudyInfo/Parameters/" + name);
            return node == null ? null : node.InnerText;
        }

        /// <summary>Event XML as the callers read it: //EventType and //Parameters/Parameter.</summary>
        void Notify(string eventType, string parameter)
        {
            Save();
            XElement message = new XElement("EventMessage", new XElement("EventType", eventType));
            if (parameter != null)
                message.Add(new XElement("Parameters", new XElement("Parameter", parameter)));
            Tell(message.ToString(SaveOptions.DisableFormatting));
        }

        /// <summary>Posts the event to each listener's message loop: it arrives after the call that caused it has returned.</summary>
        void Tell(string message)
        {
            lock (listeners)
                foreach (KeyValuePair<ITallalorStudyEngEvents_NotifyChangedEventHandler, Control> listener in listeners)
                    listener.Value.BeginInvoke(listener.Key, message);
        }
    }
}
