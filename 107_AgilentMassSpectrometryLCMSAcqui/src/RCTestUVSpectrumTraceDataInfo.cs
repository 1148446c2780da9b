/*
 * Settable holder that implements IRCUVSpectrumTraceDataInfo. It has the same three flags plus the
 * trace name, the Y-axis title and the multiplier as the other trace-info holders. Every accessor
 * just reads or writes one field, with no checks.
 */
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SelleDor
{
    /// <summary>
    /// uv signal data information info
    /// </summary>
    class RCTestUVSpectrumTraceDataInfo : IRCUVSpectrumTraceDataInfo
    {
        /// <summary>
        /// Fields stay at their defaults (false, null, 0) until a caller assigns them.
        /// </summary>
        bool m_endOfData;
        bool m_containsStart;
        bool m_resetData;

        string m_traceName;
        string m_yAxisTitle;
        double m_yAxisMult;

        public bool EndOfData
        {
            get { return m_endOfData; }
            set { m_endOfData = value; }
        }

        public bool ContainsStart
        {
            get { return m_containsStart; }
            set { m_containsStart = value; }
        }

        public bool ResetData
        {
            get { return m_resetData; }
            set { m_resetData = value; }
        }


        public string TraceName
        {
            get { return m_traceName; }
            set { m_traceName = value; }
        }

        public string YAxisTitle
        {
            get { return m_yAxisTitle; }
            set { m_yAxisTitle = value; }
        }
        // get/set y axis multiplier
        public double YAxisMult
        {
            get { return m_yAxisMult; }
            set { m_yAxisMult = value; }
        }

    }
}
