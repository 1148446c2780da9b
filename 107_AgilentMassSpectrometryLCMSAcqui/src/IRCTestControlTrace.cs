/*
 * Produces synthetic trace data for tests. Each Get method fills fresh ten-point arrays from the
 * trace index and a call counter for that trace kind, so the same inputs always give the same
 * values. The Get methods only read their counter. A caller moves to the next block by calling the
 * matching Increase method, and ResetTraceCallIdx rewinds all four counters. Times step by 5
 * within a block, and each block starts 50 after the previous one, so consecutive blocks join
 * without gaps or overlap.
 */
using System;
using Agilent.RapidControl.DataInterfaces;
using Agilent.LCDrivers.RapidControl.DataHelper;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SelleDor
{
    public class IRCTestControlTrace
    {
        /// <summary>
        /// These call counters, one per trace kind, start at 0 and change only through the Increase
        /// methods and ResetTraceCallIdx.
        /// </summary>
        protected int m_MonitorTraceCallIdx;
        protected int m_ChromTraceCallIdx;
        protected int m_AuxTraceCallIdx;
        protected int m_UVSpectrumTraceCallIdx;
        public IRCTestControlTrace()
        {

   
        }
        public void GetMonitorTraceData(int traceIdx, out IRCMonitorTraceDataInfo TraceDataInfo, out double[] TimeData, out double[] SignalData)
        {
            TraceDataInfo = new RCTestMonitorTraceDataInfo();
            // StartIndex is 5 only on the first block, when the counter is 0, and -1 on every
            // later block.
            TraceDataInfo.StartIndex = -1;
            if (m_MonitorTraceCallIdx == 0)
            {
                TraceDataInfo.StartIndex = 5;
            }

            int totDataPts = 10;

            TimeData = new double[totDataPts];
            SignalData = new double[totDataPts];

            for (int i = 0; i < totDataPts; i++)
            {
                // Block k covers times 50k to 50k+45. For example, counter 1 gives 50, 55, ...,
                // 95.
                TimeData[i] = m_MonitorTraceCallIdx * totDataPts * 5 + 5 * i;
                // traceIdx/10 is integer division, so it adds an offset only from traceIdx 10
                // upward. With counter 0 and traceIdx 2 the signals are 0, 10, ..., 90.
                SignalData[i] = (m_MonitorTraceCallIdx * totDataPts + i * 5 * traceIdx + traceIdx / 10) % 100;
            }

        }

        public void GetChromTraceData(int traceIdx, out double[] TimeData, out double[] SignalData, out IRCChromTraceDataInfo TraceDataInfo)
        {
            TraceDataInfo = new RCTestChromTraceDataInfo();
            TraceDataInfo.EndOfData = false;

            // EndOfData ends up true on every call, so each block is reported as the last one.
            TraceDataInfo.EndOfData = true;

            int totDataPts = 10;

            TimeData = new double[totDataPts];
            SignalData = new double[totDataPts];

            for (int i = 0; i < totDataPts; i++)
            {
                TimeData[i] = m_ChromTraceCallIdx * totDataPts * 5 + 5 * i;
                // Values wrap at 100. Counter 0 and traceIdx 3 give 0, 30, 60, 90, 20, 50, and so
                // on. traceIdx/100 adds nothing below traceIdx 100.
                SignalData[i] = (m_ChromTraceCallIdx * totDataPts + 10 * i * traceIdx + traceIdx / 100) % 100;
            }
        }

        public void GetAuxTraceData(int traceIdx, out double[] TimeData, out double[] SignalData, out IRCAuxTraceDataInfo TraceDataInfo)
        {
            TraceDataInfo = new RCTestAuxTraceDataInfo();

            TraceDataInfo.EndOfData = false;

            TraceDataInfo.EndOfData = true;

            int totDataPts = 10;

            TimeData = new double[totDataPts];
            SignalData = new double[totDataPts];

            for (int i = 0; i < totDataPts; i++)
            {
                TimeData[i] = m_AuxTraceCallIdx * totDataPts * 5 + 5 * i;
                // This is the same formula as the chromatogram trace, but it uses the aux counter,
                // so the two advance independently.
                SignalData[i] = (m_AuxTraceCallIdx * totDataPts + 10 * i * traceIdx + traceIdx / 100) % 100;
            }
        }

        /// <summary>
        /// Builds two spectra of ten points each, using the chromatogram formula plus 500*i/100,
        /// which shifts the second spectrum by 5. Spectrum 0 sits at 0 ms and spans 100 to 200.
        /// Spectrum 1 sits at 5 ms and spans 200 to 1200. Both use step 5.
        /// </summary>
        public void GetUVSpectrumRunTraceData(int traceIdx, out IRCUVSpectra[] SignalData, out IRCUVSpectrumTraceDataInfo TraceDataInfo)
        {
            TraceDataInfo = new RCTestUVSpectrumTraceDataInfo();

            TraceDataInfo.EndOfData = false;
            try
            {
                TraceDataInfo.EndOfData = true;

                int numSpec = 2;
                int totDataPts = 10;

                SignalData = new IRCUVSpectra[numSpec];
                for (int i = 0; i < numSpec; i++)
                {
                    UVSpectaDataHelper ucHelper = new UVSpectaDataHelper();

                    ucHelper.DataStream = new Double[totDataPts];
                    SignalData[i] = ucHelper;

                    for (int j = 0; j < totDataPts; j++)
                    {
                        SignalData[i].DataStream[j] = (m_UVSpectrumTraceCallIdx * totDataPts + 10 * j * traceIdx + 500 * i / 100) % 100;
                    }
                    SignalData[i].MillisecondsSinceStartOfRun = (double)(i * 5);
                    SignalData[i].SpectrumWavelengthStart = (double)(100 + i * 100);
                    SignalData[i].SpectrumWavelengthTo = (double)(200 + i * 1000);
                    SignalData[i].SpectrumWavelengthStep = (double)(5);

                }
            }
            catch (Exception)
            {
                // If an exception occurs while the spectra are built, the method returns null data
                // instead of throwing, and TraceDataInfo is already marked EndOfData.
                SignalData = null;
            }

        }

        public void IncreaseChromCallIdx()
        {
            m_ChromTraceCallIdx++;
        }

        public void IncreaseMonitorCallIdx()
        {
            m_MonitorTraceCallIdx++;
        }

        public void IncreaseAuxCallIdx()
        {
            m_AuxTraceCallIdx++;
        }
        public void IncreaseUVSpectrumCallIdx()
        {
            m_UVSpectrumTraceCallIdx++;
        }

        /// <summary>
        /// Rewinds all four trace kinds together; there is no reset for a single kind.
        /// </summary>
        public void ResetTraceCallIdx()
        {
            m_ChromTraceCallIdx = 0;
            m_AuxTraceCallIdx = 0;
            m_MonitorTraceCallIdx = 0;
            m_UVSpectrumTraceCallIdx = 0;
        }

    }
}
