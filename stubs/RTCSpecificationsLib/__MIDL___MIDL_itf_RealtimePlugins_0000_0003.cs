// Stand-in for the real-time plot specifications type library (COM): the X axis display modes as the plot's events carry them (same values as ERTC_XAXIS_MODE).
namespace RTCSpecificationsLib
{
    public enum __MIDL___MIDL_itf_RealtimePlugins_0000_0003
    {
        SCA_X_DISPLAY_MASS = 0
    }
}
