// Stand-in for the RC driver framework's trace descriptions (outside code): a chromatogram trace an LC module records in a run, the value of
// one of its method's keys, sampled SampleFreq times a second.
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public class RCTraceDescription : IRCChromTraceInfo, IRCChromTraceRunInfo
    {
        public RCTraceDescription(string detectorName, string traceName, string unit, string keyID, double sampleFreq)
        {
            DetectorName = detectorName;
            TraceName = traceName;
            Unit = unit;
            KeyID = keyID;
            SampleFreq = sampleFreq;
        }

        /// <summary>The method key whose value the trace records.</summary>
        public string KeyID { get; private set; }

        public string TraceName { get; private set; }

        public string Unit { get; private set; }

        public string DetectorName { get; private set; }

        public string YAxisTitle
        {
            get { return Unit; }
        }

        public double YAxisMult
        {
            get { return 1.0; }
        }

        public bool Acquire
        {
            get { return true; }
        }

        public double SampleFreq { get; private set; }
    }
}
