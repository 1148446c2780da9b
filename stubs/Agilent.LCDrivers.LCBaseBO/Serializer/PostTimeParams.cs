// Stand-in for the LC driver framework's XML data class PostTimeParams (outside code): the fields its generated serializers read and write.
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public class PostTimeParams
    {
        public PostTimeMode PostTimeMode;
        public bool PostTimeValueSpecified;
        public double PostTimeValue;
    }
}
