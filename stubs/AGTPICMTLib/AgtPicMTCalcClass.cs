// Stand-in for the mass/time calculator COM server: created and handed to the signal buffer service, which calls no member of it here.
using RTCSpecificationsLib;

namespace AGTPICMTLib
{
    public class AgtPicMTCalcClass : IRTCMTCalc
    {
    }
}
