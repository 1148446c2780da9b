// The configuration control's event interface for .NET, which the type library's import holds and the first commit's
// files lack. Its member stays undeclared: the files implement it with add_/remove_ methods (__ctlConfig_EventProvider),
// which only an imported assembly, not C#, binds to an event.
namespace prisaVel
{
    using System.Runtime.InteropServices;

    [ComVisible(false), ComEventInterface(typeof(__ctlConfig), typeof(__ctlConfig_EventProvider))]
    public interface __ctlConfig_Event
    {
    }
}
