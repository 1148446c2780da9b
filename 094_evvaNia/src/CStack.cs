// The zoom stack's coclass interface, which the type library's import holds and the first commit's files lack.
namespace evvaNia
{
    using System.Runtime.InteropServices;

    [ComImport, Guid("8B8DE70A-2770-4F91-BEAB-AA9A3C0A1E31"), CoClass(typeof(CStackClass))]
    public interface CStack : _CStack
    {
    }
}
