// Stand-in for the worklist type library's (COM) data manager coclass interface.
namespace AGTPICWORKLISTLib
{
    public interface AgtPicWklDataManager : IAgtPicWklDataManager
    {
    }
}
