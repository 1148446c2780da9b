// Stand-in for the RC driver framework's trace descriptions of a configuration (outside code): an LC module reports the expected traces of its
// capabilities and no chromatogram, auxiliary, monitor or spectrum traces.
using System;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.DriverBase.DriverLibrary;
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public class ConfigIFTraceImpl
    {
        private readonly ConfigBaseType m_config;

        public ConfigIFTraceImpl(ConfigBaseType config)
        {
            m_config = config;
        }

        private class TraceInfo : IRCChromTraceInfo, IRCAuxTraceInfo, IRCMonitorTraceInfo, IRCUVSpectrumTraceInfo, IRCExpectedTraceInfo
        {
            public string TraceName { get; set; }
            public string Unit { get; set; }
            public string DetectorName { get; set; }
            public string YAxisTitle { get { return Unit; } }
            public double YAxisMult { get; set; } = 1;
        }

        public int GetTotalNumberOfExpectedTraces()
        {
            return m_config.ExpectedTraces.Count;
        }

        public void GetExpectedTraceInfo(int traceNumber, out IRCExpectedTraceInfo traceConfig)
        {
            var trace = m_config.ExpectedTraces[traceNumber];
            traceConfig = new TraceInfo { TraceName = trace.TraceName, Unit = UnitHelper.GetUnitString(trace.YAxisUnit) };
        }

        public int GetTotalNumberOfChromTraces() { return 0; }
        public int GetTotalNumberOfAuxTraces() { return 0; }
        public int GetTotalNumberOfMonitorTraces() { return 0; }
        public int GetTotalNumberOfUVSpectrumTraces() { return 0; }
        public int GetTotalNumberOfSpectraMonitorTraces() { return 0; }

        public void GetChromTraceInfo(int traceNumber, out IRCChromTraceInfo traceConfig) { throw NoTrace(traceNumber); }
        public void GetAuxTraceInfo(int traceNumber, out IRCAuxTraceInfo traceConfig) { throw NoTrace(traceNumber); }
        public void GetMonitorTraceInfo(int traceNumber, out IRCMonitorTraceInfo traceConfig) { throw NoTrace(traceNumber); }
        public void GetUVSpectrumTraceInfo(int traceNumber, out IRCUVSpectrumTraceInfo traceConfig) { throw NoTrace(traceNumber); }
        public void GetSpectraMonitorTraceInfo(int traceNumber, out IRCTraceInfoBase traceConfig) { throw NoTrace(traceNumber); }

        private static Exception NoTrace(int traceNumber)
        {
            return new ArgumentOutOfRangeException("traceNumber", traceNumber, "The module has no trace of this kind.");
        }
    }
}
