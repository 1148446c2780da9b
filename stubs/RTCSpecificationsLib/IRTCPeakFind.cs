// Stand-in for the real-time plot specifications type library (COM): the peak finder contract.
using System;

namespace RTCSpecificationsLib
{
    public interface IRTCPeakFind
    {
        /// <summary>Finds the peaks of evenly spaced data (x = xStart + i * xInterval) and puts them in the list.</summary>
        void FindPeaksFull(ref Array psaData, double xStart, double xInterval, int lSet, ref IRTCPeakList pPeakList);
    }
}
