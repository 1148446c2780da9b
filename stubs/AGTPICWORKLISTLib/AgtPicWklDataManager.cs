// Stand-in for the worklist type library's (COM) data manager coclass interface: `new AgtPicWklDataManager()` makes an AgtPicWklDataManagerClass.
using System.Runtime.InteropServices;

namespace AGTPICWORKLISTLib
{
    [ComImport, Guid("3C1F4A5E-8B2D-4E6F-9A71-2D5B8C0E4F13"), CoClass(typeof(AgtPicWklDataManagerClass))]
    public interface AgtPicWklDataManager : IAgtPicWklDataManager
    {
    }
}
