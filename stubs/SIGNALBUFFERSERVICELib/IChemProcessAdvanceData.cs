// Stand-in for the signal buffer service's type library (COM): the optional processing helpers a service takes (smart plotting, peak finding, mass calibration).
using RTCSpecificationsLib;

namespace SIGNALBUFFERSERVICELib
{
    public interface IChemProcessAdvanceData
    {
        void SetSmartPlot(IRTCSmartplotting smartPlot);

        void SetPeakFind(IRTCPeakFind peakFind);

        void SetMassCal(IRTCMTCalc massCal);

        void SetPeakList(IRTCPeakList peakList);
    }
}
