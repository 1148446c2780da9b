// Stand-in for the real-time plot specifications type library (COM): a creatable list of found peaks.
using System;
using System.Collections.Generic;

namespace RTCSpecificationsLib
{
    public class RTCPeakList : IRTCPeakList
    {
        readonly List<RTC_PFSPeakAttributes> peaks = new List<RTC_PFSPeakAttributes>();

        /// <summary>Adds a peak; the list keeps the strongest first.</summary>
        public void AddPeak(RTC_PFSPeakAttributes peak)
        {
            int index = peaks.FindIndex(p => p.pkHeight < peak.pkHeight);
            peaks.Insert(index < 0 ? peaks.Count : index, peak);
        }

        public void GetPeakAttributeArray(int lSet, ref Array ppsaPeakAttributes)
        {
            ppsaPeakAttributes = peaks.Count == 0 ? null : peaks.ToArray();
        }
    }
}
