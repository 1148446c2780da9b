// Stand-in for the worklist engine's interface (a COM server that runs worklists of samples on the instrument).
namespace AgtVoyWklsEngLib
{
    public interface IAgtVoyWklsEng
    {
        void RunWorklist(object pWorklistDataManager);

        void RunWorklistEx2(object pWorklistDataManager, bool bLockedMode, object pCompliance, object pSecurity);

        void AbortExecution();

        void AbortExecutionEx2(object pCompliance, object pSecurity);

        void PauseExecution();

        void PauseExecutionEx2(object pCompliance, object pSecurity);

        EnumPauseStatus GetPauseStatus();

        bool IsRunning();

        bool IsThisWorklistRunning(object pWorklistDataManager);

        object GetWorklistDataManager();

        string GetWorklistNameLoaded();

        void GetCurrentAcquisitionSampleInfo2(out object pvSampleIdentifier, out string pbstrSampleInfo);

        void Shutdown();

        void RunSampleEx2(string bstrSampleInfoXml, string bstrRunExecInfoXml, bool bLockedMode, object pCompliance, object pSecurity);

        void GetCurrentJobID(out object pvJobID, out EnumJobType penumJobType);

        int GetCurrentJobIndex(ref object pvJobID);
    }
}
