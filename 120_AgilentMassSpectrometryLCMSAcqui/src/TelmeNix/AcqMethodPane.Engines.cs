namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
    public sealed partial class AcqMethodPane
    {
        /// <summary>
        /// Lets go of the engines the pane got from the launcher in InitilizeEngines: stops listening to their events
        /// and drops the references (the worklist engine may already be gone through CleanUp).
        /// </summary>
        private void ShutEng()
        {
            if (m_AcqEngine != null)
            {
                m_AcqEngine.NotifyMsgChanges -= m_AcqEngine_NotifyMsgChanges;
                m_AcqEngine = null;
            }

            var worklistEvents = m_wklstEng as AgtVoyWklsEngLib.IAgtVoyWklsEngEvents_Event;
            if (worklistEvents != null)
                worklistEvents.OnExecutionComplete -= wklsEng_OnExecutionComplete;
            m_wklstEng = null;
        }
    }
}
