// Stand-in for the LC driver framework's XML data class StopTimeParams (outside code): the fields its generated serializers read and write.
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public class StopTimeParams
    {
        public StopTimeModeEnum StopTimeMode;
        public bool StopTimeValueSpecified;
        public double StopTimeValue;
    }
}
