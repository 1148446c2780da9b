// The plate control's event interface, which the type library's import holds and the first commit's files lack. Its
// members stay undeclared: the files here implement it with add_/remove_ methods (_ITiterPlateControlEvents_EventProvider)
// or not at all (TiterPlateControlClass), which only an imported assembly, not C#, binds to events.
namespace TITERPLATELib
{
    using System.Runtime.InteropServices;

    [ComVisible(false), ComEventInterface(typeof(_ITiterPlateControlEvents), typeof(_ITiterPlateControlEvents_EventProvider))]
    public interface _ITiterPlateControlEvents_Event
    {
    }
}
