// Stand-in for the real-time plot specifications type library (COM): the record of a found peak (its apex and height).
namespace RTCSpecificationsLib
{
    public struct RTC_PFSPeakAttributes
    {
        public double pkApexX;
        public double pkHeight;
    }
}
