// Stand-in for the QQQ peak finder (a COM server): finds the local maxima of evenly spaced data that stand above
// a noise threshold (the median of the points), each with its apex x and height.
using System;
using System.Linq;
using RTCSpecificationsLib;

namespace AgtQQQTestPeakFinderVC7
{
    public class CAgtQQQTestPeakFinVC7Class : CAgtQQQTestPeakFinVC7
    {
        public void FindPeaksFull(ref Array psaData, double xStart, double xInterval, int lSet, ref IRTCPeakList pPeakList)
        {
            RTCPeakList list = pPeakList as RTCPeakList ?? new RTCPeakList();
            pPeakList = list;
            if (psaData == null || psaData.Length == 0)
            {
                return;
            }
            double[] y = psaData.Cast<object>().Select(Convert.ToDouble).ToArray();
            double noise = y.OrderBy(v => v).ElementAt(y.Length / 2);
            for (int i = 0; i < y.Length; i++)
            {
                double left = i > 0 ? y[i - 1] : double.MinValue;
                double right = i < y.Length - 1 ? y[i + 1] : double.MinValue;
                if (y[i] > noise && y[i] > left && y[i] >= right)
                {
                    list.AddPeak(new RTC_PFSPeakAttributes { pkApexX = xStart + i * xInterval, pkHeight = y[i] });
                }
            }
        }
    }
}
