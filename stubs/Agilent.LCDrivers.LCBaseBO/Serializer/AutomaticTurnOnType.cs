// Stand-in for the LC driver framework's XML data class AutomaticTurnOnType (outside code): the fields its generated serializers read and write.
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public class AutomaticTurnOnType
    {
        public bool TurnOn;
        public System.DateTime DateTime;
    }
}
