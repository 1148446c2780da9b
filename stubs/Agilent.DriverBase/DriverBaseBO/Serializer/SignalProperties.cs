// Stand-in for the LC driver framework's XML data class SignalProperties (outside code): the fields its generated serializers read and write.
namespace Agilent.DriverBase.DriverBaseBO.Serializer
{
    public class SignalProperties
    {
        public int RawdataChannel;
        public bool TraceTypeSpecified;
        public int TraceType;
        public string DetectorName;
        public string TraceName;
        public UnitEnum YAxisUnit;
        public double YAxisMultiplier;
        public bool CollectTraceSpecified;
        public bool CollectTrace;
        public bool SampleIntervalSpecified;
        public double SampleInterval;
        public bool SignalIndexSpecified;
        public int SignalIndex;
    }
}
