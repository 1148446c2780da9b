// Stand-in for the real-time plot specifications type library (COM): a list of detected peaks handed along with spectrum data.
using System;

namespace RTCSpecificationsLib
{
    public interface IRTCPeakList
    {
        /// <summary>The peaks of the list (RTC_PFSPeakAttributes, strongest first); the set number is not used here.</summary>
        void GetPeakAttributeArray(int lSet, ref Array ppsaPeakAttributes);
    }
}
