// The tune, tune parameter set and quadrupole setup coclass interfaces and their event interfaces, which the type
// library's import holds and the first commit's files lack. The event interfaces stay empty: the sink helpers and the
// event providers declare no event.
namespace DrasaRix
{
    using System.Runtime.InteropServices;

    [ComImport, Guid("90062E18-B09F-45F7-8742-6C9C63DADEA5"), CoClass(typeof(AgtQqQTuneClass))]
    public interface AgtQqQTune : ITallalorQqQTune, _IAgtQqQTuneEvents_Event
    {
    }

    [ComImport, Guid("F17F3AD2-D613-461D-A1C0-ADFE134F262D"), CoClass(typeof(AgtQqQTuneParamSetClass))]
    public interface AgtQqQTuneParamSet : ITallalorQqQTuneParamSet, _IAgtQqQTuneParamSetEvents_Event
    {
    }

    [ComImport, Guid("60E22A28-38EB-4128-9CD7-380E31DC6612"), CoClass(typeof(TallalorQuadSetupClass))]
    public interface TallalorQuadSetup : ITallalorQuadSetup, _ITallalorQuadSetupEvents_Event
    {
    }

    [ComImport, Guid("9B67DDDE-73EB-4447-8708-1F515C991B4F"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _IAgtQqQTuneEvents
    {
    }

    [ComImport, Guid("55C9960C-4262-4A46-9EB4-9295605E8F37"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _IAgtQqQTuneParamSetEvents
    {
    }

    [ComImport, Guid("B4370CE2-FA32-4572-9DEF-4396B8D8050C"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _ITallalorQuadSetupEvents
    {
    }

    [ComVisible(false), ComEventInterface(typeof(_IAgtQqQTuneEvents), typeof(_IAgtQqQTuneEvents_EventProvider))]
    public interface _IAgtQqQTuneEvents_Event
    {
    }

    [ComVisible(false), ComEventInterface(typeof(_IAgtQqQTuneParamSetEvents), typeof(_IAgtQqQTuneParamSetEvents_EventProvider))]
    public interface _IAgtQqQTuneParamSetEvents_Event
    {
    }

    [ComVisible(false), ComEventInterface(typeof(_ITallalorQuadSetupEvents), typeof(_IAgtQuadSetupEvents_EventProvider))]
    public interface _ITallalorQuadSetupEvents_Event
    {
    }
}
