// Stand-in for the chemistry interface type library's (COM) event interface of IChemNotifySink: an instrument object raises OnChange when a value at a location changes.
namespace HpChemIfc
{
    public delegate void IChemNotifySink_OnChangeEventHandler(int dwCookie, string location, string format, object value);

    public interface IChemNotifySink_Event
    {
        event IChemNotifySink_OnChangeEventHandler OnChange;
    }
}
