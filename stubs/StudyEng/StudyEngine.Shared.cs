// Stand-in for the study engine's being one server for every program (a COM server outside the programs' processes):
// when the setting STUDYENG_QUEUE_FILE names a file, each program's engine writes its queues, queue status, lock and settings
// there after each change, and takes on the changes another program's engine writes, telling its listeners.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using TelriVio;

namespace StudyEng
{
    public partial class StudyEngine
    {
        readonly string sharedFile = Environment.GetEnvironmentVariable("STUDYENG_QUEUE_FILE");
        FileSystemWatcher watcher;
        string written;

        public StudyEngine()
        {
            if (string.IsNullOrEmpty(sharedFile))
                return;
            sharedFile = Path.GetFullPath(sharedFile);
            Directory.CreateDirectory(Path.GetDirectoryName(sharedFile));
            Load();
            watcher = new FileSystemWatcher(Path.GetDirectoryName(sharedFile), Path.GetFileName(sharedFile));
            watcher.Changed += (s, e) => ThreadPool.QueueUserWorkItem(o => TakeOn());
            watcher.Created += (s, e) => ThreadPool.QueueUserWorkItem(o => TakeOn());
            watcher.EnableRaisingEvents = true;
        }

        static XElement Studies(string name, params StudyEntry[] studies)
        {
            return new XElement(name, studies.Where(s => s != null).Select(s => new XElement("Study", new XAttribute("Id", s.Id), new XAttribute("Folder", s.Folder))));
        }

        /// <summary>Writes the queues, status, lock and settings to the shared file.</summary>
        void Save()
        {
            if (string.IsNullOrEmpty(sharedFile))
                return;
            lock (sharedFile)
            {
                written = new XElement("StudyEngine", new XAttribute("LastId", lastId), new XAttribute("Status", status), new XAttribute("Lock", locked), new XElement("Settings", settings),
                    Studies("Current", current), Studies("Pending", pending.ToArray()), Studies("Completed", completed.ToArray())).ToString();
                File.WriteAllText(sharedFile, written);
            }
        }

        /// <summary>Reads the shared file written by another program's engine; false when it holds what this engine wrote.</summary>
        bool Load()
        {
            lock (sharedFile)
            {
                string text;
                try { text = File.ReadAllText(sharedFile); }
                catch (IOException) { return false; }
                if (text.Length == 0 || text == written)
                    return false;
                XElement state = XElement.Parse(text);
                Func<string, StudyEntry[]> read = name => state.Element(name).Elements("Study")
                    .Where(e => File.Exists(Path.Combine(Path.Combine((string)e.Attribute("Folder"), "system"), "study.xml")))
                    .Select(e => new StudyEntry((string)e.Attribute("Id"), (string)e.Attribute("Folder"))).ToArray();
                lastId = (int)state.Attribute("LastId");
                status = (EnumQueueStatus)Enum.Parse(typeof(EnumQueueStatus), (string)state.Attribute("Status"));
                locked = (bool)state.Attribute("Lock");
                settings = (string)state.Element("Settings") ?? settings;
                current = read("Current").FirstOrDefault();
                pending.Clear();
                pending.AddRange(read("Pending"));
                completed.Clear();
                completed.AddRange(read("Completed"));
                written = text;
                return true;
            }
        }

        /// <summary>Takes on another program's change and tells this engine's listeners of it.</summary>
        void TakeOn()
        {
            try
            {
                if (!Load())
                    return;
            }
            catch (Exception)
            {
                return;
            }
            foreach (string eventType in new[] { "QueueStatusChanged", "PendingStudyQueueUpdated", "CompletedStudyQueueUpdated" })
                Tell(new XElement("EventMessage", new XElement("EventType", eventType)).ToString(SaveOptions.DisableFormatting));
            if (current != null)
                Tell(new XElement("EventMessage", new XElement("EventType", "StudyStarted"), new XElement("Parameters", new XElement("Parameter", current.Xml))).ToString(SaveOptions.DisableFormatting));
        }
    }
}
