namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane
{
    using System;
    using AgtVoyAcgEngLib;
    using AgtVoyEngLauncherLib;
    using AgtVoyWklsEngLib;
    using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
    using IAgtVoyConsolePane = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePane;

    /// <summary>
    /// The pane's engine connection, which Init opens (InitEngines) after closing the previous one (ClosePane): the
    /// acquisition and worklist engines from the engine launcher, with the run events the pane follows.
    /// </summary>
    public sealed partial class SampleRunControl
    {
        /// <summary>
        /// Gets the acquisition and worklist engines from the launcher and follows the worklist engine's run events
        /// and the acquisition engine's method messages.
        /// </summary>
        private void InitEngines()
        {
            const string TRACE_SOURCE = "SampleRunControl.InitEngines";
            TraceMe.Entry(EvriTra.SampleRunEvent, TRACE_SOURCE);
            AgtVoyEngLauncherClass launcher = null;
            try
            {
                launcher = new AgtVoyEngLauncherClass();
                object engine = null;
                launcher.GetEngine("AcqEng", ref engine);
                m_acqEng = engine as AgtVoyAcqEng;
                engine = null;
                launcher.GetEngine("WklsEng", ref engine);
                m_wklsEng = engine as AgtVoyWklsEng;
                m_pWklsEng = m_wklsEng;

                if (m_wklsEng != null)
                {
                    m_wklsEng.OnRunStart += m_WklsEng_OnRunStart;
                    m_wklsEng.OnJobRunStart += m_WklsEng_OnJobRunStart;
                    m_wklsEng.OnExecutionComplete += m_WklsEng_OnExecutionComplete;
                }

                if (m_acqEng != null)
                {
                    m_acqEng.NotifyMsgChanges += m_AcqEng_NotifyMsgChanges;
                }
            }
            finally
            {
                ReleaseComObject(launcher);
                TraceMe.Exit(EvriTra.SampleRunEvent, TRACE_SOURCE);
            }
        }

        /// <summary>
        /// Stops following the engines and lets them go; the pane can be initialized again.
        /// </summary>
        void IAgtVoyConsolePane.ClosePane()
        {
            const string TRACE_SOURCE = "SampleRunControl.ClosePane";
            TraceMe.Entry(EvriTra.SampleRunEvent, TRACE_SOURCE);
            try
            {
                if (m_wklsEng != null)
                {
                    m_wklsEng.OnRunStart -= m_WklsEng_OnRunStart;
                    m_wklsEng.OnJobRunStart -= m_WklsEng_OnJobRunStart;
                    m_wklsEng.OnExecutionComplete -= m_WklsEng_OnExecutionComplete;
                    ReleaseComObject(m_wklsEng);
                }

                if (m_acqEng != null)
                {
                    m_acqEng.NotifyMsgChanges -= m_AcqEng_NotifyMsgChanges;
                    ReleaseComObject(m_acqEng);
                }
            }
            finally
            {
                m_wklsEng = null;
                m_pWklsEng = null;
                m_acqEng = null;
                TraceMe.Exit(EvriTra.SampleRunEvent, TRACE_SOURCE);
            }
        }
    }
}
