// The plate control's coclass interface, which the type library's import holds and the first commit's files lack.
namespace TITERPLATELib
{
    using System.Runtime.InteropServices;

    [ComImport, Guid("C41CD951-C921-11D5-BD42-0090278FB3CE"), CoClass(typeof(TiterPlateControlClass))]
    public interface TiterPlateControl : ITiterPlateControl, _ITiterPlateControlEvents_Event
    {
    }
}
