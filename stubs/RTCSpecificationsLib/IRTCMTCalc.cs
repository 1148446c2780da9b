// Stand-in for the real-time plot specifications type library (COM): the mass/time calculator contract handed to the signal buffer service; no caller calls a member.
namespace RTCSpecificationsLib
{
    public interface IRTCMTCalc
    {
    }
}
