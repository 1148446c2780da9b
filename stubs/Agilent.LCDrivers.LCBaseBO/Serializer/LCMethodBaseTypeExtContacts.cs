// Stand-in for the LC driver framework's XML data class LCMethodBaseTypeExtContacts (outside code): the fields its generated serializers read and write.
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public class LCMethodBaseTypeExtContacts
    {
        public ExtContactsModeEnum Contact1;
        public ExtContactsModeEnum Contact2;
        public ExtContactsModeEnum Contact3;
        public ExtContactsModeEnum Contact4;
    }
}
