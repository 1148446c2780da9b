/*
 * Checks the generated COM event provider of the study engine against a hand-made connection
 * point. The provider is built by reflection with the fake container. Each += asks the container
 * for the events interface's connection point and advises one sink, and -= unadvises that
 * handler's sink. Calls made through the sinks that are left reach only the handlers still
 * attached.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using TelriVio;
using Xunit;

namespace Tests.P002
{
    public class StudyEngineTests
    {
        /// <summary>A connection point container and point as the engine's COM object offers them.</summary>
        class ConnectionPoint : IConnectionPointContainer, IConnectionPoint
        {
            /// <summary>
            /// The IID passed to FindConnectionPoint. The test compares it with the GUID of the
            /// events interface.
            /// </summary>
            public Guid Asked;
            public readonly Dictionary<int, object> Sinks = new Dictionary<int, object>();
            public void EnumConnectionPoints(out IEnumConnectionPoints e) { e = null; }
            public void FindConnectionPoint(ref Guid riid, out IConnectionPoint cp) { Asked = riid; cp = this; }
            public void GetConnectionInterface(out Guid iid) { iid = Asked; }
            public void GetConnectionPointContainer(out IConnectionPointContainer c) { c = this; }
            /// <summary>
            /// Cookies are handed out as 1, 2, … in the order sinks are advised.
            /// </summary>
            public void Advise(object sink, out int cookie) { cookie = Sinks.Count + 1; Sinks.Add(cookie, sink); }
            public void Unadvise(int cookie) { Sinks.Remove(cookie); }
            public void EnumConnections(out IEnumConnections e) { e = null; }
        }

        [Fact]
        public void EventProviderAdvisesOneSinkPerHandlerAndDeliversNotifyChanged()
        {
            var point = new ConnectionPoint();
            // The provider type is looked up by name and built through its constructor that takes
            // the connection point container.
            var provider = (ITallalorStudyEngEvents_Event)Activator.CreateInstance(
                typeof(TallalorStudyEng).Assembly.GetType("TelriVio.ITallalorStudyEngEvents_EventProvider"), point);
            var first = new List<string>();
            var second = new List<string>();
            // Method-group conversions: each handler adds the event text to its own list.
            ITallalorStudyEngEvents_NotifyChangedEventHandler h1 = first.Add, h2 = second.Add;
            provider.NotifyChanged += h1;
            provider.NotifyChanged += h2;
            Assert.Equal(typeof(ITallalorStudyEngEvents).GUID, point.Asked);
            Assert.Equal(2, point.Sinks.Count);

            provider.NotifyChanged -= h1;
            // Only h2's sink is left after h1 was removed, so the one event fills second and
            // leaves first empty.
            foreach (ITallalorStudyEngEvents sink in point.Sinks.Values)
                sink.NotifyChanged("<EventType>QueueStarted</EventType>");
            Assert.Empty(first);
            Assert.Equal(new[] { "<EventType>QueueStarted</EventType>" }, second);
        }
    }
}
