// Stand-in for the LC driver framework's XML data class ExpectedTracesProperties (outside code): the fields its generated serializers read and write.
namespace Agilent.DriverBase.DriverBaseBO.Serializer
{
    public class ExpectedTracesProperties
    {
        public string TTEntryType;
        public string TTEntryProperty;
        public string MethodProperty_Home;
        public ExpectedTracesPropertiesTraceRampType TraceRampType;
        public string TraceName;
        public UnitEnum YAxisUnit;
        public double YAxisMultiplier;
    }
}
