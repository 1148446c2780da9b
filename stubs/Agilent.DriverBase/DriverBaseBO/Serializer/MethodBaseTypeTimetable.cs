// Stand-in for the LC driver framework's XML data class MethodBaseTypeTimetable (outside code): the fields its generated serializers read and write.
namespace Agilent.DriverBase.DriverBaseBO.Serializer
{
    public class MethodBaseTypeTimetable
    {
        public System.Collections.Generic.List<TimeTableEntryBaseType> TimetableEntry;
    }
}
