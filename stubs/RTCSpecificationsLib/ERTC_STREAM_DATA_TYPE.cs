// Stand-in for the real-time plot specifications type library (COM): the kinds of data a spectrum stream carries.
namespace RTCSpecificationsLib
{
    public enum ERTC_STREAM_DATA_TYPE
    {
        ERTC_STREAM_BASIC = 0,
        ERTC_SPECTRUM_CT
    }
}
