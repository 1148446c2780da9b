// Stand-in for the real-time plot specifications type library (COM): stream plotting styles.
namespace RTCSpecificationsLib
{
    public enum ERTC_PLOTTING_STYLE
    {
        ERTC_PLOTTING_UNKNOWN
    }
}
