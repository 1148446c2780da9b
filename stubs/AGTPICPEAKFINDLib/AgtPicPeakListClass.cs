// Stand-in for the peak list COM object of the peak finder: a list of found peaks.
using RTCSpecificationsLib;

namespace AGTPICPEAKFINDLib
{
    public class AgtPicPeakListClass : RTCPeakList
    {
    }
}
