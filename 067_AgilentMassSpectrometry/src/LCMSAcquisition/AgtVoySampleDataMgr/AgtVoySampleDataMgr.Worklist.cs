namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr
{
    /// <summary>
    /// The single (interactive) sample kept as a worklist of one sample in its data file, and the operator
    /// named in the worklists the data manager saves.
    /// </summary>
    public partial class AgtVoySampleDataMgr
    {
        /// <summary>
        /// Starts the interactive worklist afresh with the cached sample as its one job (job 1 of batch 0, as the
        /// run-state updates address it) and saves it beside the sample information of the data file.
        /// </summary>
        private void StoreInteractiveSampleAsWorklist()
        {
            string FUNC_NAME = "AgtVoySampleDataMgr::StoreInteractiveSampleAsWorklist";
            const int TR_MASK = 3;
            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TR_MASK, FUNC_NAME);
            try
            {
                if (null == m_WDMForInterActiveSample)
                {
                    return;
                }

                m_WDMForInterActiveSample.CreateWorklist(string.Empty);
                AGTPICWORKLISTLib.SWkl_SampleInfo sampleInfo = new AGTPICWORKLISTLib.SWkl_SampleInfo();
                AGTPICWORKLISTLib.SWkl_WorklistExecutionInfo execInfo = m_WDMForInterActiveSample.WorklistExecutionInfo;
                UpdateSampleAndExecInfo(ref sampleInfo, ref execInfo);
                m_WDMForInterActiveSample.WorklistExecutionInfo = execInfo;
                int jobId = m_WDMForInterActiveSample.AddSample(0, ref sampleInfo);
                m_WDMForInterActiveSample.set_SampleRunInLockedMode(0, jobId, m_LockedMode);
                m_WDMForInterActiveSample.set_SampleRunCompleted(0, jobId, false);

                string folder = (m_RunType == "DA Only") ? "Reprocessing" : "AcqData";
                string strWorkListInfo = System.IO.Path.Combine(System.IO.Path.Combine(m_CurrDataFilePath, folder), "Worklist.xml");
                UpdateUserName(ref m_WDMForInterActiveSample);
                m_WDMForInterActiveSample.SaveWorklist(strWorkListInfo);
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(TR_MASK, FUNC_NAME, ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(TR_MASK, FUNC_NAME);
            }
        }

        /// <summary>
        /// Names the operator in the worklist's execution information: the signed-in user when compliance is on,
        /// else the operator it already names, or failing that the operator of the running worklist or sample.
        /// </summary>
        private void UpdateUserName(ref AGTPICWORKLISTLib.IAgtPicWklDataManager wdm)
        {
            AGTPICWORKLISTLib.SWkl_WorklistExecutionInfo execInfo = wdm.WorklistExecutionInfo;
            if (m_complianceOn)
            {
                execInfo.m_bstrUserName = m_ComplianceUserName;
            }
            else if (string.IsNullOrEmpty(execInfo.m_bstrUserName))
            {
                execInfo.m_bstrUserName = (wdm != m_WDMForInterActiveSample && null != m_WDMFromWorklist)
                    ? m_WDMFromWorklist.WorklistExecutionInfo.m_bstrUserName : m_UserName;
            }

            wdm.WorklistExecutionInfo = execInfo;
        }
    }
}
