// Stand-in for the acquisition engine's coclass interface (a COM server): its interface together with its notifications.
namespace AgtVoyAcgEngLib
{
    public interface AgtVoyAcqEng : IAgtVoyAcqEng, IAgtVoyAcqEngEvents_Event
    {
    }
}
