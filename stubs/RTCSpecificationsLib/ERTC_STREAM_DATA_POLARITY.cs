// Stand-in for the real-time plot specifications type library (COM): stream polarities; no caller names a member.
namespace RTCSpecificationsLib
{
    public enum ERTC_STREAM_DATA_POLARITY
    {
    }
}
