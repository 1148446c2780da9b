// Stand-in for the real-time plot specifications type library (COM): the kinds of spectrum a plot shows.
namespace RTCSpecificationsLib
{
    public enum ERTC_SPECTRUM_TYPE
    {
        SPT_SPECTRUM = 0,
        ERTC_LC_UV_SPECTRUM
    }
}
