// Stand-in for the real-time plot specifications type library (COM): the record of one dynamic toolbar button; no caller reads a field.
namespace RTCSpecificationsLib
{
    public struct SRTCPaneDynToolbarButton
    {
    }
}
