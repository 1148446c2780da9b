// Stand-in for the LC base business objects' post time modes (outside code), in the order of the XML's.
namespace Agilent.LCDrivers.LCBaseBO
{
    public enum PostTimeModeEnum
    {
        PostTime_Off, PostTime_Set
    }
}
