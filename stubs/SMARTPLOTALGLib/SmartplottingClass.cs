// Stand-in for the smart-plotting algorithm COM server: created and handed to the signal buffer service, which calls no member of it here.
using RTCSpecificationsLib;

namespace SMARTPLOTALGLib
{
    public class SmartplottingClass : IRTCSmartplotting
    {
    }
}
