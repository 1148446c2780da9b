// The driver's event interface, which the type library's import holds and the part's files lack. Its members stay
// undeclared: its provider implements it with add_/remove_ methods (_ITallalorQqQDriverEvents_EventProvider) and the
// coclass not at all, which only an imported assembly, not C#, binds to events.
namespace DalneRix
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    [ComEventInterface(typeof(_ITallalorQqQDriverEvents), typeof(_ITallalorQqQDriverEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _ITallalorQqQDriverEvents_Event
    {
    }
}
