// Stand-in for the QQQ peak finder (a COM server): the coclass interface of the peak finder.
namespace AgtQQQTestPeakFinderVC7
{
    public interface CAgtQQQTestPeakFinVC7 : RTCSpecificationsLib.IRTCPeakFind
    {
    }
}
