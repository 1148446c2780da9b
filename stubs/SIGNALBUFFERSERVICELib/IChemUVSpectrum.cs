// Stand-in for the signal buffer service's type library (COM): the UV spectrum side of the service (spectrum devices, streams and data).
using RTCSpecificationsLib;

namespace SIGNALBUFFERSERVICELib
{
    public interface IChemUVSpectrum
    {
        void AddSpectrumDevice(string bstrDeviceName, short sModuleNumber, int lDeviceId);

        void AddSpectrumStream(int lDeviceId, short sSpectrumId, ERTC_SPECTRUM_TYPE eSpectrumType, ERTC_STREAM_DATA_TYPE eStreamDataType, string bstrStreamTitle, ERTC_PLOTTING_STYLE ePlotStyle);

        void SetDeviceAxisData(int lDeviceId, ERTC_XAXIS_MODE eXAxisMode, object varXAxisSettings, object varYAxisSettings);

        void AddSpectrumData(int lDeviceId, short sSpectrumId, double dWavelengthStart, double dWavelengthStep, double[] data, string[] notes);
    }
}
