// Stand-in for the real-time plot specifications type library (COM): a list of detected peaks handed along with spectrum data; no caller reads a member.
namespace RTCSpecificationsLib
{
    public interface IRTCPeakList
    {
    }
}
