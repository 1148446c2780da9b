// Stand-in for the LC driver framework's XML enumeration PostTimeMode (outside code).
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public enum PostTimeMode
    {
        PostTime_Off, PostTime_Set
    }
}
