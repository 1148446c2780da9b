/*
 * Settable holder that implements IRCMonitorTraceDataInfo. In place of an end-of-data flag it
 * carries an integer StartIndex, the field that MonitorTraceAcquireEngin.CollectTraces reads from
 * the info a monitor-trace call returns. Properties are plain field access.
 */
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SelleDor
{
    /// <summary>
    /// monitor trace data information info
    /// </summary>
    public class RCTestMonitorTraceDataInfo : IRCMonitorTraceDataInfo
    {
        /// <summary>
        /// Starts at 0 unless set. CollectTraces passes it on unchanged as the start index of the
        /// data it forwards.
        /// </summary>
        int m_startIndex;
        bool m_containsStart;
        bool m_resetData;

        string m_traceName;
        string m_yAxisTitle;
        double m_yAxisMult;

        public int StartIndex
        {
            get { return m_startIndex; }
            set { m_startIndex = value; }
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
