// Stand-in for the real-time plot specifications type library (COM): the X axis display modes of a spectrum plot.
namespace RTCSpecificationsLib
{
    public enum ERTC_XAXIS_MODE
    {
        SCA_X_DISPLAY_MASS = 0,
        ERTC_XAXIS_FIXED_WAVELENGTH
    }
}
