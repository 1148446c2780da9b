// Stand-in for the RC driver framework's trace data information (outside code): what comes with one block of a trace's points.
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public class RCChromTraceDataInfo : IRCChromTraceDataInfo
    {
        public RCChromTraceDataInfo(RCTraceDescription trace, bool endOfData, bool containsStart)
        {
            TraceName = trace.TraceName;
            YAxisTitle = trace.YAxisTitle;
            YAxisMult = trace.YAxisMult;
            EndOfData = endOfData;
            ContainsStart = containsStart;
        }

        public bool EndOfData { get; set; }

        public bool ContainsStart { get; set; }

        public bool ResetData { get; set; }

        public string TraceName { get; set; }

        public string YAxisTitle { get; set; }

        public double YAxisMult { get; set; }
    }
}
