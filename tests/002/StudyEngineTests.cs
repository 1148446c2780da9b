using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using AgtVoyEngLauncherLib;
using StudyEng;
using TelriVio;
using Xunit;

namespace Tests.P002
{
    public class StudyEngineTests
    {
        readonly string root = TestUtil.TempDir();
        readonly List<string> events = new List<string>();

        /// <summary>A study folder with system/study.xml as the submitter writes it.</summary>
        string Study(string name, string plate)
        {
            string folder = Path.Combine(root, name);
            Directory.CreateDirectory(Path.Combine(folder, "system"));
            File.WriteAllText(Path.Combine(folder, "system", "study.xml"), "<StudyInfo><Parameters><StudyName>" + name +
                "</StudyName><StudyPath>" + root + "</StudyPath><PlateLocation>" + plate + "</PlateLocation></Parameters></StudyInfo>");
            return folder;
        }

        TallalorStudyEng Engine(params string[] studies)
        {
            TallalorStudyEng engine = new StudyEngine();
            foreach (string study in studies)
                engine.AddStudy(Study(study, "P" + study));
            engine.NotifyChanged += xml => events.Add(xml);
            return engine;
        }

        static string Name(string studyXml) { return Xml(studyXml, "//StudyName"); }

        static string Xml(string xml, string xpath)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.SelectSingleNode(xpath).InnerText;
        }

        static string[] Queue(ITallalorStudyEng engine, bool completed = false)
        {
            Array ids = null, xmls = null;
            if (completed) engine.GetCompletedStudies(ref ids, ref xmls);
            else engine.GetStudyQueue(ref ids, ref xmls);
            return xmls.Cast<string>().Select(Name).ToArray();
        }

        string[] EventTypes() { return events.Select(e => Xml(e, "//EventType")).ToArray(); }

        [Fact]
        public void LauncherHandsOutOneStudyEngineThatKeepsSettingsAndStopsOnShutdown()
        {
            IAgtVoyEngLauncher launcher = new AgtVoyEngLauncherClass();
            launcher.StartupEngines();
            object first = null, second = null;
            launcher.GetEngine("StudyEng", ref first);
            new AgtVoyEngLauncherClass().GetEngine("StudyEng", ref second);
            Assert.Same(first, second);
            Assert.True(((StudyEngine)first).Initialized);

            var engine = (ITallalorStudyEng)first;
            engine.SetStudyEngSettings("<StudyEngineConfiguration><StopQueueOnStudyError>-1</StopQueueOnStudyError></StudyEngineConfiguration>");
            string settings;
            engine.GetStudyEngSettings(out settings);
            Assert.Equal("-1", Xml(settings, "//StudyEngineConfiguration/StopQueueOnStudyError"));

            engine.AddStudy(Study("S1", "P1"));
            engine.StartStudyQueue(EnumQueueStartType.QueueStartType_Manual);
            engine.Shutdown();
            Assert.Equal(EnumQueueStatus.QUEUESTATUS_STOPPED, engine.QueueStatus);
            Assert.Throws<ArgumentException>(() => launcher.GetEngine("NoSuchEng", ref first));
        }

        [Fact]
        public void PendingQueueIsEditedByIdAndReportsEachChange()
        {
            var engine = Engine("A", "B", "C");
            Array ids = null, xmls = null;
            engine.GetStudyQueue(ref ids, ref xmls);
            string[] id = ids.Cast<string>().ToArray();

            engine.MoveStudyUp(id[2]);
            engine.MoveStudyUp(id[0]);
            Assert.Equal(new[] { "A", "C", "B" }, Queue(engine));
            engine.MoveStudyDown(id[0]);
            engine.DeleteStudy(id[1]);
            Assert.Equal(new[] { "C", "A" }, Queue(engine));

            File.WriteAllText(Path.Combine(root, "A", "system", "study.xml"), "<StudyInfo><Parameters><StudyName>A2</StudyName></Parameters></StudyInfo>");
            engine.UpdateStudy(Path.Combine(root, "A") + "/");
            Assert.Equal(new[] { "C", "A2" }, Queue(engine));
            Assert.Equal(4, EventTypes().Count(t => t == "PendingStudyQueueUpdated"));
            Assert.Throws<ArgumentException>(() => engine.DeleteStudy(id[1]));
        }

        [Fact]
        public void QueueStartsAndStopsWithTheStartAndStopTypesCallersPass()
        {
            var engine = Engine("A", "B", "C");
            engine.StartStudyQueueEx(EnumQueueStartType.agtstudyStartResume, null, null);
            Assert.Equal(EnumQueueStatus.agtstudyStatusRunning, engine.QueueStatus);
            Assert.Equal("A", Name(Xml(events.Last(), "//Parameters/Parameter")));
            Assert.Equal(new[] { "PendingStudyQueueUpdated", "QueueStatusChanged", "QueueStarted", "StudyStarted" }, EventTypes());

            engine.StopStudyQueueEx(EnumQueueStopType.agtstudyStopImmediately, null, null);
            Assert.Equal(EnumQueueStatus.QUEUE_STOPPED, engine.QueueStatus);
            Assert.Equal("A", Name(engine.GetCurrentStudy()));

            engine.StartStudyQueueEx(EnumQueueStartType.agtstudyStartNextStudy, null, null);
            Assert.Equal("B", Name(engine.GetCurrentStudy()));
            engine.StopStudyQueueEx(EnumQueueStopType.agtstudyStopAfterStudy, null, null);
            Assert.Equal(new[] { "B", "A" }, Queue(engine, true));
            Assert.Equal(new[] { "C" }, Queue(engine));
            Assert.Equal("", engine.GetCurrentStudy());
        }

        [Fact]
        public void QueriesAnswerFromTheQueues()
        {
            var engine = Engine();
            Assert.False(engine.CanBeStarted());
            Assert.Equal(EnumQueueStatus.agtstudyStatusIdle, engine.QueueStatus);
            engine.AddStudy(Study("A", "P1"));
            engine.AddStudy(Study("B", "P2"));
            engine.AddStudy(Study("C", "P1"));
            engine.StartStudyQueue(EnumQueueStartType.QUEUESTART_CURRSTUDY_BEG);
            Assert.True(engine.CanBeStopped());
            Assert.False(engine.CanBeStarted());

            Array plates = null;
            engine.GetPlatesInUse(ref plates);
            Assert.Equal(new[] { "P1", "P2" }, (string[])plates);
            Assert.True(engine.IsStudyInPendingQueue(Path.Combine(root, "B").ToUpperInvariant()));
            Assert.False(engine.IsStudyInPendingQueue(Path.Combine(root, "A")));

            engine.Lock = true;
            Assert.True(engine.Lock);
            Assert.Equal("True", Xml(events.Last(), "//Parameters/Parameter"));
        }

        [Fact]
        public void CompletedStudiesAreDeletedOrResubmittedWithTheirStudyReadAgain()
        {
            var engine = Engine("A", "B");
            engine.StartStudyQueue(EnumQueueStartType.QUEUESTART_RESUME_NXTSMP_IN_STUDY);
            engine.StopStudyQueue(EnumQueueStopType.QUEUESTOP_CURRENT_STUDY);
            engine.StartStudyQueue(EnumQueueStartType.QUEUESTART_RESUME_NXTSMP_IN_STUDY);
            engine.StopStudyQueue(EnumQueueStopType.QUEUESTOP_CURRENT_STUDY);
            Array ids = null, xmls = null;
            engine.GetCompletedStudies(ref ids, ref xmls);

            engine.DeleteCompletedStudy((string)ids.GetValue(0));
            File.WriteAllText(Path.Combine(root, "A", "system", "study.xml"), "<StudyInfo><Parameters><StudyName>A2</StudyName></Parameters></StudyInfo>");
            engine.ResubmitCompletedStudy((string)ids.GetValue(1), EnumStudyStartType.ENUM_NEW_START);
            Assert.Empty(Queue(engine, true));
            Assert.Equal(new[] { "A2" }, Queue(engine));
            Assert.Contains("CompletedStudyQueueUpdated", EventTypes());
        }

        /// <summary>A connection point container and point as the engine's COM object offers them.</summary>
        class ConnectionPoint : IConnectionPointContainer, IConnectionPoint
        {
            public Guid Asked;
            public readonly Dictionary<int, object> Sinks = new Dictionary<int, object>();
            public void EnumConnectionPoints(out IEnumConnectionPoints e) { e = null; }
            public void FindConnectionPoint(ref Guid riid, out IConnectionPoint cp) { Asked = riid; cp = this; }
            public void GetConnectionInterface(out Guid iid) { iid = Asked; }
            public void GetConnectionPointContainer(out IConnectionPointContainer c) { c = this; }
            public void Advise(object sink, out int cookie) { cookie = Sinks.Count + 1; Sinks.Add(cookie, sink); }
            public void Unadvise(int cookie) { Sinks.Remove(cookie); }
            public void EnumConnections(out IEnumConnections e) { e = null; }
        }

        [Fact]
        public void EventProviderAdvisesOneSinkPerHandlerAndDeliversNotifyChanged()
        {
            var point = new ConnectionPoint();
            var provider = (ITallalorStudyEngEvents_Event)Activator.CreateInstance(
                typeof(TallalorStudyEng).Assembly.GetType("TelriVio.ITallalorStudyEngEvents_EventProvider"), point);
            var first = new List<string>();
            var second = new List<string>();
            ITallalorStudyEngEvents_NotifyChangedEventHandler h1 = first.Add, h2 = second.Add;
            provider.NotifyChanged += h1;
            provider.NotifyChanged += h2;
            Assert.Equal(typeof(ITallalorStudyEngEvents).GUID, point.Asked);
            Assert.Equal(2, point.Sinks.Count);

            provider.NotifyChanged -= h1;
            foreach (ITallalorStudyEngEvents sink in point.Sinks.Values)
                sink.NotifyChanged("<EventType>QueueStarted</EventType>");
            Assert.Empty(first);
            Assert.Equal(new[] { "<EventType>QueueStarted</EventType>" }, second);
        }
    }
}
