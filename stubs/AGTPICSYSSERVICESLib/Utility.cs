// Stand-in for the system services COM type library's Utility coclass interface (outside code): `new Utility()` makes a UtilityClass.
using System.Runtime.InteropServices;

namespace AGTPICSYSSERVICESLib
{
    [ComImport, Guid("2E8A4F1C-6B1D-4C8E-9A57-3D2F0B6C1E84"), CoClass(typeof(UtilityClass))]
    public interface Utility : IUtility
    {
    }
}
