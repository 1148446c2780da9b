// Stand-in for the LC driver framework's XML data class DiagTraceProperty (outside code): the fields its generated serializers read and write.
namespace Agilent.DriverBase.DriverBaseBO.Serializer
{
    public class DiagTraceProperty
    {
        public int RawdataChannel;
        public string TraceName;
        public double YAxisMultiplier;
        public double SampleInterval;
    }
}
