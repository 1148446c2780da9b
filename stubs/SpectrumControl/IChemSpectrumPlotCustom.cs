// Stand-in for the spectrum plot control's type library (COM): the plot's custom interface; only its ZoomPeak is named.
using RTCSpecificationsLib;
namespace SpectrumControl
{
    public interface IChemSpectrumPlotCustom
    {
        void ZoomPeak(int lDeviceId, short sStreamId, double dblXVal, ref ERTC_XAXIS_MODE pEMode, double dblXLow = -1d, double dblXHigh = -1d);
    }
}
