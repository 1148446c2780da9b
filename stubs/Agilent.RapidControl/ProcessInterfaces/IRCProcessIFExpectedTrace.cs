// Stand-in for the device-control framework's expected trace side of a driver's process object (outside code): the curve a method makes a trace follow.
namespace Agilent.RapidControl.ProcessInterfaces
{
    public interface IRCProcessIFExpectedTrace
    {
        bool GetExpectedTraceData(int traceNumber, out double[] dTime, out double[] dData);
        void GetExpectedTraceScaling(int traceNumber, out int nScaleType, out double dMinScaleRange, out double dMaxScaleRange);
    }
}
