// Stand-in for the device-control framework's description of a chrom trace (outside code).
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCChromTraceInfo : IRCTraceInfoBase
    {
    }
}
