// The XML handler's event interface, which the type library's import holds and the first commit's file lacks. Its
// member stays undeclared: the file implements it with add_/remove_ methods (__cxmlHandler_EventProvider), which only
// an imported assembly, not C#, binds to an event.
namespace garbeVio
{
    using System.Runtime.InteropServices;

    [ComVisible(false), ComEventInterface(typeof(__cxmlHandler), typeof(__cxmlHandler_EventProvider))]
    public interface __cxmlHandler_Event
    {
    }
}
