// Stand-in for the worklist type library's (COM) way a worklist or sample run is started.
namespace AGTPICWORKLISTLib
{
    public enum EnumRunType
    {
        EnumRunTypeOneSample
    }
}
