// Stand-in for the real-time plot specifications type library (COM): the record of a peak's extended annotation; no caller reads a field.
namespace RTCSpecificationsLib
{
    public struct RTC_PFSPeakAttributes
    {
    }
}
