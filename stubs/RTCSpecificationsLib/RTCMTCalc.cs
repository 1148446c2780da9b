// Stand-in for the real-time plot specifications type library (COM): a TOF mass/time calculator handed to a plot; no caller reads a member.
namespace RTCSpecificationsLib
{
    public interface RTCMTCalc
    {
    }
}
