// The set-points control's coclass and event interfaces, which the type library's import holds and the first commit's
// file lacks. The event interfaces stay empty: the sink helper and the event provider declare no event.
namespace EvriTra {
    using System.Runtime.InteropServices;

    [ComImport, Guid("95830646-1CEE-4F87-8387-97711B446D07"), CoClass(typeof(TuneSetpointsClass))]
    public interface TuneSetpoints : _TuneSetpoints, __TuneSetpoints_Event {
    }

    [ComImport, Guid("C31225F7-A62D-41AF-A7AE-CE0279E28BD2"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    public interface __TuneSetpoints {
    }

    [ComVisible(false), ComEventInterface(typeof(__TuneSetpoints), typeof(__TuneSetpoints_EventProvider))]
    public interface __TuneSetpoints_Event {
    }
}
