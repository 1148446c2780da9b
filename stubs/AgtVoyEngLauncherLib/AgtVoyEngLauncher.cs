// Stand-in for the engine launcher's coclass interface (a COM server): `new AgtVoyEngLauncher()` makes an AgtVoyEngLauncherClass.
using System.Runtime.InteropServices;

namespace AgtVoyEngLauncherLib
{
    [ComImport, Guid("5B0C7E0A-3F1D-4C59-9A5E-0E1B6C2D7A41"), CoClass(typeof(AgtVoyEngLauncherClass))]
    public interface AgtVoyEngLauncher : IAgtVoyEngLauncher, IAgtVoyEngLauncherEvents_Event
    {
    }
}
