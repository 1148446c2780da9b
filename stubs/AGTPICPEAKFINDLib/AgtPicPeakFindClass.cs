// Stand-in for the peak finder COM server: finds the peaks of evenly spaced data with the QQQ peak finder stand-in.
using System;
using AgtQQQTestPeakFinderVC7;
using RTCSpecificationsLib;

namespace AGTPICPEAKFINDLib
{
    public class AgtPicPeakFindClass : IRTCPeakFind
    {
        readonly CAgtQQQTestPeakFinVC7Class finder = new CAgtQQQTestPeakFinVC7Class();

        public void FindPeaksFull(ref Array psaData, double xStart, double xInterval, int lSet, ref IRTCPeakList pPeakList)
        {
            finder.FindPeaksFull(ref psaData, xStart, xInterval, lSet, ref pPeakList);
        }
    }
}
