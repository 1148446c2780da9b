// Stand-in for the spectrum plot control's type library (COM): what a host sets and asks of a spectrum plot (type, axis mode, enabling, signal buffer, zoom, report image).
using RTCSpecificationsLib;
namespace SpectrumControl
{
    public interface IChemSpectrumPlotContainer
    {
        ERTC_XAXIS_MODE DefaultXAxisMode { get; set; }

        bool EnablePlot { get; set; }

        void SetDefaultSpectrumType(ERTC_SPECTRUM_TYPE eSpectrumType, ERTC_STREAM_DATA_TYPE eStreamDataType);

        /// <summary>The plot shows the spectra the signal buffer service holds and receives.</summary>
        void ConnectToSignalBuffer(object pIDispSBS);

        void Disconnect();

        /// <summary>Zooms the X axis onto dblXVal (or onto dblXLow..dblXHigh when both are given, not -1).</summary>
        void ZoomPeak(int lDeviceId, short sStreamId, double dblXVal, ref ERTC_XAXIS_MODE pEMode, double dblXLow = -1d, double dblXHigh = -1d);

        /// <summary>Draws the plot (lXExt by lYExt) into the image files and returns its titles in pvarWindowAnns.</summary>
        void GetReportInfo(int lPrinterDC, string bstrDisplayMetafile, string bstrPrinterMetafile, ref object pvarWindowAnns, ref object pvarSpectrumAnns, int lXExt = 600, int lYExt = 400);
    }
}
