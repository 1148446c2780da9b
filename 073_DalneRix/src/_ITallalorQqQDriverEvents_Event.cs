// The driver's event interface, which the type library's import holds and the part's files lack: the events its callers
// handle (the scan data atoms the optimizer's adapter buffers). Its provider implements them with add_/remove_ methods
// (_ITallalorQqQDriverEvents_EventProvider), joined to the events in the provider's other file.
namespace DalneRix
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    [ComEventInterface(typeof(_ITallalorQqQDriverEvents), typeof(_ITallalorQqQDriverEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _ITallalorQqQDriverEvents_Event
    {
        event _ITallalorQqQDriverEvents_OnDataAtomAvailableEventHandler OnDataAtomAvailable;
    }
}
