/*
 * Checks that an event message survives serialization to XML and back: the angle brackets in the
 * message are escaped in the XML text, and all four fields come back with their original values.
 */
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Xunit;

namespace Tests.P111
{
    public class EventsTests
    {
        [Fact]
        public void EventMessageRoundTripsThroughXml()
        {
            var message = new TallalorVoyEvents { EventSourceID = "AcqEng", EventType = 2, EventState = 3, EventMsg = "Pump <ready>" };
            string xml = message.Serialize();
            var back = new TallalorVoyEvents().Deserialize(xml);
            Assert.Contains("<EventMsg>Pump &lt;ready&gt;</EventMsg>", xml);
            Assert.Equal(new object[] { "AcqEng", 2, 3, "Pump <ready>" }, new object[] { back.EventSourceID, back.EventType, back.EventState, back.EventMsg });
        }
    }
}
