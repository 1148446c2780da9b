// Stand-in for the real-time plot specifications type library (COM): stream plotting styles; no caller names a member.
namespace RTCSpecificationsLib
{
    public enum ERTC_PLOTTING_STYLE
    {
    }
}
