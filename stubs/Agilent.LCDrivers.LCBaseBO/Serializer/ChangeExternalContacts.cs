// Stand-in for the LC driver framework's XML data class ChangeExternalContacts (outside code): the fields its generated serializers read and write.
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public class ChangeExternalContacts : Agilent.DriverBase.DriverBaseBO.Serializer.TimeTableEntryBaseType
    {
        public ExtContactsEnum Contact;
        public ExtContactsModeEnum ContactState;
    }
}
