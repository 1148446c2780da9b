// Stand-in for the real-time plot specifications type library (COM): a plot's dynamic toolbar buttons; no caller reaches it through this interface.
namespace RTCSpecificationsLib
{
    public interface IRTCDynamicToolbarButton
    {
    }
}
