// Stand-in for the LC driver framework's XML data class TimeTableEntryBaseType (outside code): the fields its generated serializers read and write.
namespace Agilent.DriverBase.DriverBaseBO.Serializer
{
    public class TimeTableEntryBaseType
    {
        public string ObjectID;
        public double Time;
    }
}
