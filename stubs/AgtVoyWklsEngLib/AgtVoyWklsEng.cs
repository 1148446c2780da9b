// Stand-in for the worklist engine's coclass interface (a COM server): its interface together with its notifications.
namespace AgtVoyWklsEngLib
{
    public interface AgtVoyWklsEng : IAgtVoyWklsEng, IAgtVoyWklsEngEvents_Event
    {
    }
}
